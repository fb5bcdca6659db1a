// Stand-in for XNA's gamer privileges: a local profile may join sessions, which stay on this
// machine, but may not buy content.
namespace Microsoft.Xna.Framework.GamerServices
{
    public class GamerPrivileges
    {
        public bool AllowOnlineSessions
        {
            get { return true; }
        }

        public bool AllowPurchaseContent
        {
            get { return false; }
        }
    }
}
