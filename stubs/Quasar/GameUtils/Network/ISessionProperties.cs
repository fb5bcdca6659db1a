// Stand-in for the engine's session properties (the values a session search matches).
namespace Quasar.GameUtils.Network
{
    public interface ISessionProperties
    {
    }
}
