// SKELETON (generated from the inventory; to be filled in)
using System;
using Microsoft.Xna.Framework;
using Quasar.Audios;
using Quasar.Elements;

namespace Quasar.Behaviors
{
    public class PositionalAudioBehavior : Quasar.Behavior
    {
        public static float PanDistanceScale { get; set; }
        public static void Calculate3DValues(Audio audio, Camera camera, Vector3 position, float minDistance, float maxDistance) { throw new NotImplementedException(); }
    }
}
