// Stand-in for the engine's gamer: any profile a platform knows.
namespace Quasar.GameUtils.Game
{
    public interface IGamer
    {
    }
}
