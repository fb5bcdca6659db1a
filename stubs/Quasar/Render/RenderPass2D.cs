// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;
using Quasar.Render.Sorters;

namespace Quasar.Render
{
    public class RenderPass2D
    {
        public RenderPass2D() { throw new NotImplementedException(); }
        public Vector4 BackgroundColor { get; set; }
        public bool MustClearColor { get; set; }
        public bool MustClearDepth { get; set; }
        public RenderTarget2D RenderTarget { get; }
        public void Clear() { throw new NotImplementedException(); }
        public void Render() { throw new NotImplementedException(); }
        public void SetRenderTarget(RenderTarget2D target) { throw new NotImplementedException(); }
        public void addSource(SceneRenderData source) { throw new NotImplementedException(); }
        public void addSource(Scene scene) { throw new NotImplementedException(); }
        public void addSource(Scene scene, SimpleSorter sorter) { throw new NotImplementedException(); }
        public void insertSource(int index, Scene scene) { throw new NotImplementedException(); }
    }
}
