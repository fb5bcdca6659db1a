// Stand-in for the engine's mesh: drawing state (colours, alpha, texture, shader, one material)
// kept for the game to read back; nothing is drawn.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Quasar.Shaders;

namespace Quasar.Meshes
{
    public abstract class Mesh
    {
        private readonly Material material = new Material();

        public float Alpha { get; set; } = 1f;

        public Vector3 Ambient { get; set; }

        public Vector3 Diffuse { get; set; } = Vector3.One;

        public Material FirstMaterial
        {
            get { return material; }
        }

        public Material Material
        {
            get { return material; }
        }

        public Shader Shader { get; set; }

        public Texture2D Texture { get; set; }

        /// <summary>The text a text mesh shows; null for other meshes.</summary>
        internal virtual string ShownText
        {
            get { return null; }
        }
    }
}
