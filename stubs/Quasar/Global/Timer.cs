// SKELETON (generated from the inventory; to be filled in)
using System;

namespace Quasar.Global
{
    public class Timer
    {
        public Timer() { throw new NotImplementedException(); }
        public static Timer DefaultTimer { get; }
        public long LastInterval { get; }
        public float LastIntervalSeconds { get; }
        public long TotalTime { get; }
        public float TotalTimeSeconds { get; }
        public void Clock(float seconds) { throw new NotImplementedException(); }
        public void Pause() { throw new NotImplementedException(); }
        public void Reset() { throw new NotImplementedException(); }
        public void Resume() { throw new NotImplementedException(); }
        public long TimeSince(long time) { throw new NotImplementedException(); }
        public float TimeSince(float timeSeconds) { throw new NotImplementedException(); }
    }
}
