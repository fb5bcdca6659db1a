// Stand-in for XNA's session properties: eight optional integers that a search matches.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.Net
{
    public class NetworkSessionProperties : List<int?>
    {
        private const int Slots = 8;

        public NetworkSessionProperties()
            : base(Slots)
        {
            for (int i = 0; i < Slots; i++)
                Add(null);
        }

        internal NetworkSessionProperties(NetworkSessionProperties properties)
            : this()
        {
            for (int i = 0; properties != null && i < Slots; i++)
                this[i] = properties[i];
        }

        /// <summary>True when every property the search sets has the same value here.</summary>
        internal bool Matches(NetworkSessionProperties search)
        {
            for (int i = 0; search != null && i < Slots; i++)
            {
                if (search[i] != null && search[i] != this[i])
                    return false;
            }
            return true;
        }
    }
}
