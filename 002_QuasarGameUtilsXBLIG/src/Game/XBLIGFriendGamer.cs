#region Using Directives

using Microsoft.Xna.Framework.GamerServices;

using Gs = Quasar.GameUtils.Game;

#endregion

namespace Quasar.GameUtils.XBLIG.Game
{
    /// <summary>
    /// Specialization of XBLIGGamer to encapsulate friend specific data and operations.
    /// </summary>
    public class XBLIGFriendGamer : XBLIGGamer, Gs.IFriendGamer 
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public XBLIGFriendGamer(FriendGamer fg) : base(fg) { }

    }
}
