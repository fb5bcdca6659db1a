// Stand-in for the engine's particle: one billboard of a particle mesh.
using Microsoft.Xna.Framework;

namespace Quasar.Meshes
{
    public struct ParticleData
    {
        public float Alpha;
        public Vector3 Color;
        public Vector3 Position;
        public float Size;
        public int Tile;
    }
}
