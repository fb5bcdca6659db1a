// SKELETON (generated from the inventory; to be filled in)
namespace Quasar.Render.Sorters
{
    public class SimpleSorter
    {
        public static SimpleSorter Instance { get; }
    }
}
