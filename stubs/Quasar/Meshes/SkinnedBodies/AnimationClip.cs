// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Meshes.SkinnedBodies
{
    public class AnimationClip
    {

        public class Trigger
        {
            public Trigger(string name, float time, int direction) { throw new NotImplementedException(); }
        }
    }
}
