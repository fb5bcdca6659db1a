// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Meshes
{
    public class ParticleMesh : Quasar.Meshes.Mesh
    {
        public ParticleMesh(Texture2D texture, int particleCount) { throw new NotImplementedException(); }
        public ParticleData[] ParticleData { get; }
        public int ParticleNumber { get; set; }
        public int TileCols { get; set; }
        public int TileRows { get; set; }
    }
}
