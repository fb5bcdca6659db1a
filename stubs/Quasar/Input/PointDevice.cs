// Stand-in for the engine's pointing device (touch or mouse): nothing points here, so controls'
// CheckClick is never called.
namespace Quasar.Input
{
    public class PointDevice
    {
    }
}
