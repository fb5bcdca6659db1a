// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Meshes;
using Quasar.Shaders;

namespace Quasar.Scenes
{
    public class PostprocessScene : Quasar.Global.Scene
    {
        public PostprocessScene(Texture2D source, Shader shader) { throw new NotImplementedException(); }
        public Mesh PostProcess { get; }
    }
}
