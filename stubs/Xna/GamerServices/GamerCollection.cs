// SKELETON (generated from the inventory; to be filled in)
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerCollection<T> : System.Collections.ObjectModel.ReadOnlyCollection<T>
    {
        public GamerCollection(IList<T> list) : base(list) { }
    }
}
