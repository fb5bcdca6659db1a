// SKELETON (generated from the inventory; to be filled in)
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Shaders;

namespace Quasar.Meshes
{
    public abstract class Mesh
    {
        public float Alpha { get; set; }
        public Vector3 Ambient { get; set; }
        public Vector3 Diffuse { get; set; }
        public Material FirstMaterial { get; }
        public Material Material { get; }
        public Shader Shader { get; set; }
        public Texture2D Texture { get; set; }
    }
}
