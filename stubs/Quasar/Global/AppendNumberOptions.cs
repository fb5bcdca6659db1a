// Stand-in for the engine's number-text options (GameMath.AppendNumber).
namespace Quasar.Global
{
    public enum AppendNumberOptions
    {
        SeparatorThousands,
    }
}
