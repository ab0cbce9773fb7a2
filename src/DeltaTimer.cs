/*
 * Tracks how far a wall-clock interval has run, as a whole percentage from 0 to 100. Init records
 * the start in milliseconds and the length. Update computes the percentage and sets the finished
 * flag that HasFinished reports. Restart keeps the old length.
 */
using System;
using System.Linq;

namespace DimTest
{
    public class DeltaTimer
    {
        protected long start;
        protected long duration;
        protected bool finished;
        public DeltaTimer()
        {
            start = 0;
            duration = 0;
            finished = false;
        }
        public long Update()
        {
            long progress = 0;

            // Before Init, start and duration are zero, so Update returns 0 and never finishes.
            if (start > 0 && duration > 0)
            {
                // This uses integer math. For example, with a duration of 350 and 175 ms elapsed,
                // 17500 / 350 gives 50, and remainders truncate down.
                progress = (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond - start) * 100 / duration;
                progress = Math.Min(Math.Max(progress, 0), 100);
                if (!finished && progress >= 100)
                {
                    finished = true;
                }
            }

            return progress;
        }
        public void Restart()
        {
            start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            this.finished = false;
        }
        public void Init(long duration)
        {
            start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            this.duration = duration;
            this.finished = false;
        }
        public bool HasFinished()
        {
            return this.finished;
        }
    }
}
