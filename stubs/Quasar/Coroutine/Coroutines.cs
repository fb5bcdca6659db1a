// SKELETON (generated from the inventory; to be filled in)
using System;
using System.Collections;
using Quasar.Meshes;

namespace Quasar.Coroutine
{
    public static class Coroutines
    {
        public static IEnumerable Multiplex(params IEnumerable[] coroutines) { throw new NotImplementedException(); }
        public static IEnumerable TransitionAlpha(Mesh mesh, float from, float to, float seconds) { throw new NotImplementedException(); }
        public static IEnumerable WaitTime(int milliseconds) { throw new NotImplementedException(); }
    }
}
