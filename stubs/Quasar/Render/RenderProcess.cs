// Stand-in for the engine's render process: a render pass run each frame while enabled (nothing
// is drawn).
using System;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    public class RenderProcess : IDisposable
    {
        private readonly RenderPass2D finalRenderPass;

        public RenderProcess(RenderPass2D pass)
        {
            finalRenderPass = pass;
        }

        public RenderProcess(RenderTarget2D target, Scene scene)
        {
            finalRenderPass = new RenderPass2D();
            finalRenderPass.SetRenderTarget(target);
            finalRenderPass.addSource(scene);
        }

        public bool Enabled { get; set; } = true;

        public RenderPass2D FinalRenderPass
        {
            get { return finalRenderPass; }
        }

        public RenderTarget2D RenderTarget
        {
            get { return finalRenderPass.RenderTarget; }
        }

        /// <summary>For the section that runs it each frame.</summary>
        internal void Render()
        {
            if (Enabled)
            {
                finalRenderPass.Render();
            }
        }

        public void Dispose()
        {
        }
    }
}
