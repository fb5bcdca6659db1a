// SKELETON (generated from the inventory; to be filled in)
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
