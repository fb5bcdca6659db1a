// Stand-in for the state of a pointing device; only passed through by the code.
namespace Quasar.Input
{
    public enum PointStatus
    {
    }
}
