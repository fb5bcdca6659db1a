// Stand-in for the engine's positional audio: sets a sound's volume and pan from where it is seen
// by a camera (the sounds themselves are silent).
using Microsoft.Xna.Framework;
using Quasar.Audios;
using Quasar.Elements;

namespace Quasar.Behaviors
{
    public class PositionalAudioBehavior : Quasar.Behavior
    {
        /// <summary>Sideways distance, in view space, that pans a sound fully to one side.</summary>
        public static float PanDistanceScale { get; set; } = 1f;

        /// <summary>
        /// Full volume up to minDistance from the camera, fading to silence at maxDistance.
        /// </summary>
        public static void Calculate3DValues(Audio audio, Camera camera, Vector3 position, float minDistance, float maxDistance)
        {
            Vector3 seen = Vector3.Transform(position, camera.View);
            float distance = seen.Length();
            audio.Volume = 1f - MathHelper.Clamp((distance - minDistance) / (maxDistance - minDistance), 0f, 1f);
            audio.Pan = MathHelper.Clamp(seen.X / PanDistanceScale, -1f, 1f);
        }
    }
}
