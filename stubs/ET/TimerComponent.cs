// Stand-in for the ET framework's TimerComponent, TimerAction and TimeInfo (library not available here): waits end on the engine's simulated clock, checked on each World.Update.
using System.Collections.Generic;
using System.Linq;

namespace ET
{
    public class TimeInfo : Singleton<TimeInfo>
    {
        // A fixed start, so times look like real epoch milliseconds.
        const long Epoch = 1_700_000_000_000;

        // Milliseconds on the simulated clock.
        internal long ClientNow() => Epoch + (long)(UnityEngine.Time.time * 1000);
    }

    // One pending wait.
    public class TimerAction
    {
        internal long Time;
        internal ETTask Task;
    }

    public class TimerComponent : Singleton<TimerComponent>, ISingletonUpdate
    {
        readonly List<TimerAction> timers = new List<TimerAction>();

        public async ETTask WaitAsync(long time, ETCancellationToken cancellationToken = null)
        {
            if (time <= 0) return;
            TimerAction timer = new TimerAction { Time = TimeInfo.Instance.ClientNow() + time, Task = ETTask.Create() };
            timers.Add(timer);
            // A cancel drops the wait and lets the awaiter go on at once.
            System.Action cancel = () =>
            {
                if (timers.Remove(timer)) timer.Task.SetResult();
            };
            cancellationToken?.Add(cancel);
            try
            {
                await timer.Task;
            }
            finally
            {
                cancellationToken?.Remove(cancel);
            }
        }

        // Ends on the next tick.
        public async ETTask WaitFrameAsync()
        {
            await WaitAsync(1);
        }

        // Ends every wait whose time has come, earliest first.
        void ISingletonUpdate.Update()
        {
            long now = TimeInfo.Instance.ClientNow();
            List<TimerAction> due = timers.Where(t => t.Time <= now).OrderBy(t => t.Time).ToList();
            foreach (TimerAction timer in due)
            {
                timers.Remove(timer);
                timer.Task.SetResult();
            }
        }

        protected override void Dispose() => timers.Clear();
    }
}
