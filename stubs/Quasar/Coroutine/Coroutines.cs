// Stand-in for the engine's ready-made coroutines, timed by Timer.DefaultTimer.
using System.Collections;
using Quasar.Global;
using Quasar.Meshes;

namespace Quasar.Coroutine
{
    public static class Coroutines
    {
        /// <summary>Runs the coroutines side by side until all have ended.</summary>
        public static IEnumerable Multiplex(params IEnumerable[] coroutines)
        {
            CoroutineDispatcher dispatcher = new CoroutineDispatcher();
            foreach (IEnumerable coroutine in coroutines)
            {
                dispatcher.Start(coroutine);
            }

            while (true)
            {
                dispatcher.Update();
                if (!dispatcher.Busy)
                {
                    yield break;
                }

                yield return null;
            }
        }

        /// <summary>Moves the mesh's alpha from one value to another over the given time.</summary>
        public static IEnumerable TransitionAlpha(Mesh mesh, float from, float to, float seconds)
        {
            float start = Timer.DefaultTimer.TotalTimeSeconds;
            while (true)
            {
                float amount = seconds > 0 ? Timer.DefaultTimer.TimeSince(start) / seconds : 1f;
                mesh.Alpha = GameMath.InterpolateClamp(from, to, amount);
                if (amount >= 1f)
                {
                    yield break;
                }

                yield return null;
            }
        }

        public static IEnumerable WaitTime(int milliseconds)
        {
            long start = Timer.DefaultTimer.TotalTime;
            while (Timer.DefaultTimer.TimeSince(start) < milliseconds)
            {
                yield return null;
            }
        }
    }
}
