// Stand-in for XNA's avatar renderer: ready as soon as it is made, and it draws nothing.
using System;

namespace Microsoft.Xna.Framework.GamerServices
{
    public class AvatarRenderer : IDisposable
    {
        public AvatarRenderer(AvatarDescription description)
        {
        }

        public bool IsLoaded
        {
            get { return true; }
        }

        public void Dispose()
        {
        }
    }
}
