// Stand-in for the engine's particle system: an element that emits nothing, for any effect name.
using Microsoft.Xna.Framework;
using Quasar.Global;

namespace Quasar.Particles
{
    public class ParticleSystem : Quasar.Element
    {
        public bool EnableEmitters { get; set; } = true;

        public Timer Timer { get; set; } = Timer.DefaultTimer;

        public void Burst()
        {
        }

        public void Burst(Vector3 position)
        {
        }

        public static ParticleSystem Load(string name)
        {
            return new ParticleSystem();
        }
    }
}
