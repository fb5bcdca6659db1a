// Stand-in for the engine's draw-order sorter (nothing is drawn, so it sorts nothing).
namespace Quasar.Render.Sorters
{
    public class SimpleSorter
    {
        private static readonly SimpleSorter instance = new SimpleSorter();

        public static SimpleSorter Instance
        {
            get { return instance; }
        }
    }
}
