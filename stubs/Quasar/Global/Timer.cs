// Stand-in for the engine's timer: time that advances only when it is clocked. The game loop
// clocks DefaultTimer once a frame with the frame's length; a stage clocks its own timer.
namespace Quasar.Global
{
    public class Timer
    {
        private static readonly Timer defaultTimer = new Timer();

        private double totalSeconds;
        private float lastIntervalSeconds;
        private bool paused;

        public static Timer DefaultTimer
        {
            get { return defaultTimer; }
        }

        /// <summary>Milliseconds of the last clocked interval (0 while paused).</summary>
        public long LastInterval
        {
            get { return (long)(lastIntervalSeconds * 1000f); }
        }

        public float LastIntervalSeconds
        {
            get { return lastIntervalSeconds; }
        }

        /// <summary>Milliseconds clocked since the last reset.</summary>
        public long TotalTime
        {
            get { return (long)(totalSeconds * 1000.0); }
        }

        public float TotalTimeSeconds
        {
            get { return (float)totalSeconds; }
        }

        public void Clock(float seconds)
        {
            lastIntervalSeconds = paused ? 0f : seconds;
            totalSeconds += lastIntervalSeconds;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        public void Reset()
        {
            totalSeconds = 0;
            lastIntervalSeconds = 0;
        }

        /// <summary>Milliseconds since a TotalTime value.</summary>
        public long TimeSince(long time)
        {
            return TotalTime - time;
        }

        /// <summary>Seconds since a TotalTimeSeconds value.</summary>
        public float TimeSince(float timeSeconds)
        {
            return TotalTimeSeconds - timeSeconds;
        }
    }
}
