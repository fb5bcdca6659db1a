// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Global
{
    public static class DelayedActionManager
    {
        public static void AddAction(int delayMilliseconds, Action action) { throw new NotImplementedException(); }
    }
}
