// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Net
{
    public class AvailableNetworkSessionCollection : System.Collections.ObjectModel.ReadOnlyCollection<Microsoft.Xna.Framework.Net.AvailableNetworkSession>, System.IDisposable
    {
        public AvailableNetworkSessionCollection(IList<AvailableNetworkSession> list) : base(list) { }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
