// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Global
{
    public enum AppendNumberOptions
    {
        SeparatorThousands,
    }
}
