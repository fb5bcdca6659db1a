// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Trails
{
    public class PointTrail
    {
    }
}
