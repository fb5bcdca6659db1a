// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Global;

namespace Quasar.Render
{
    public class SceneRenderData
    {
        public SceneRenderData(Scene scene) { throw new NotImplementedException(); }
        public Viewport Viewport { get; set; }
    }
}
