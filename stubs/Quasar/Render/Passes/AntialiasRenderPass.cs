// Stand-in for the engine's antialiased render pass and its render targets. Nothing is drawn, so
// no render target is made (that would need a graphics device): they are null.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render.Passes
{
    public class AntialiasRenderPass : Quasar.Render.RenderPass2D
    {
        public AntialiasRenderPass(Int2 size, int samples)
        {
        }

        public static RenderTarget2D CreatePreserveContentsRenderTarget(Color clearColor, Int2 size, int samples)
        {
            return null;
        }

        public static RenderTarget2D CreateRenderTarget(Int2 size, int samples)
        {
            return null;
        }
    }
}
