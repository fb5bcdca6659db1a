// Stand-in for the engine's particle mesh: keeps its particles and tile grid; nothing is drawn.
using Microsoft.Xna.Framework.Graphics;

namespace Quasar.Meshes
{
    public class ParticleMesh : Quasar.Meshes.Mesh
    {
        private readonly ParticleData[] particleData;

        public ParticleMesh(Texture2D texture, int particleCount)
        {
            Texture = texture;
            particleData = new ParticleData[particleCount];
        }

        public ParticleData[] ParticleData
        {
            get { return particleData; }
        }

        public int ParticleNumber { get; set; }

        public int TileCols { get; set; }

        public int TileRows { get; set; }
    }
}
