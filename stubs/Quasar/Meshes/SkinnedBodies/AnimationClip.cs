// Stand-in for the engine's skinned animation clip; only its triggers are used: named moments of an
// animation (e.g. "Step") that the player of the animation reports when it passes them.
namespace Quasar.Meshes.SkinnedBodies
{
    public class AnimationClip
    {
        public class Trigger
        {
            /// <summary>The direction is stored in the data; nothing here plays backwards, so it is not kept.</summary>
            public Trigger(string name, float time, int direction)
            {
                Name = name;
                Time = time;
            }

            public string Name { get; }

            /// <summary>Seconds from the start of the animation.</summary>
            public float Time { get; }
        }
    }
}
