// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Particles
{
    public class ParticleSystem : Quasar.Element
    {
        public bool EnableEmitters { get; set; }
        public Timer Timer { get; set; }
        public void Burst() { throw new NotImplementedException(); }
        public void Burst(Vector3 position) { throw new NotImplementedException(); }
        public static ParticleSystem Load(string name) { throw new NotImplementedException(); }
    }
}
