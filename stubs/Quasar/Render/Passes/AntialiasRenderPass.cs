// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render.Passes
{
    public class AntialiasRenderPass : Quasar.Render.RenderPass2D
    {
        public AntialiasRenderPass(Int2 size, int samples) { throw new NotImplementedException(); }
        public static RenderTarget2D CreatePreserveContentsRenderTarget(Color clearColor, Int2 size, int samples) { throw new NotImplementedException(); }
        public static RenderTarget2D CreateRenderTarget(Int2 size, int samples) { throw new NotImplementedException(); }
    }
}
