// Stand-in for the engine's task manager: runs a task on the calling thread, at most once in every `delay`
// milliseconds of the default timer (a call sooner after the task's last run does nothing).
using System;
using System.Collections.Generic;
using Quasar.Global;

namespace Quasar.GameUtils.Tasks
{
    public static class TaskManager
    {
        private static readonly Dictionary<Action<object>, long> lastRuns = new Dictionary<Action<object>, long>();

        public static void Exec(Action<object> task, object parameters, int delay)
        {
            long now = Timer.DefaultTimer.TotalTime;
            long lastRun;
            if (lastRuns.TryGetValue(task, out lastRun) && now >= lastRun && now - lastRun < delay)
                return;

            lastRuns[task] = now;
            task(parameters);
        }
    }
}
