// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Input
{
    public class PointDevice
    {
    }
}
