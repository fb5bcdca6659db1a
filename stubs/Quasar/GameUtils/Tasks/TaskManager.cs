// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.GameUtils.Tasks
{
    public static class TaskManager
    {
        public static void Exec(Action<object> task, object parameters, int delay) { throw new NotImplementedException(); }
    }
}
