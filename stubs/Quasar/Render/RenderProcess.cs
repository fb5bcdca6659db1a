// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    public class RenderProcess : System.IDisposable
    {
        public RenderProcess(RenderPass2D pass) { throw new NotImplementedException(); }
        public RenderProcess(RenderTarget2D target, Scene scene) { throw new NotImplementedException(); }
        public bool Enabled { get; set; }
        public RenderPass2D FinalRenderPass { get; }
        public RenderTarget2D RenderTarget { get; }
        public void Dispose() { throw new NotImplementedException(); }
    }
}
