// Stand-in for the engine's delayed actions: an action runs on the game loop once the default
// timer has gone on by its delay.
using System;
using System.Collections.Generic;

namespace Quasar.Global
{
    public static class DelayedActionManager
    {
        private static readonly List<KeyValuePair<long, Action>> actions = new List<KeyValuePair<long, Action>>();

        public static void AddAction(int delayMilliseconds, Action action)
        {
            actions.Add(new KeyValuePair<long, Action>(Timer.DefaultTimer.TotalTime + delayMilliseconds, action));
        }

        /// <summary>Runs the actions that are due, in the order they were added; the game loop calls it each frame.</summary>
        internal static void Update()
        {
            long now = Timer.DefaultTimer.TotalTime;
            foreach (KeyValuePair<long, Action> entry in actions.ToArray())
            {
                if (entry.Key <= now)
                {
                    actions.Remove(entry);
                    entry.Value();
                }
            }
        }
    }
}
