// SKELETON (generated from the inventory; to be filled in)
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerPrivileges
    {
        public bool AllowOnlineSessions { get; }
        public bool AllowPurchaseContent { get; }
    }
}
