// Stand-in for XNA's read-only collection of gamers.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerCollection<T> : ReadOnlyCollection<T>
    {
        public GamerCollection(IList<T> list) : base(list) { }
    }
}
