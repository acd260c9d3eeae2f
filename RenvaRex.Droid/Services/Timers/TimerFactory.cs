/*
 * Creates timers with the given interval, mode and thread choice, and starts them immediately only
 * when asked. Otherwise the caller must call Start.
 */
using System;
using RenvaRex.Core.Services.Timers;
using ITimer = RenvaRex.Core.Services.Timers.ITimer;
using MvvmCross;

namespace RenvaRex.Droid.Services.Timers
{
    public class TimerFactory : ITimerFactory
    {
        public ITimer Create(TimeSpan timeout, TimerModes mode = default(TimerModes), bool startIMediately = false, bool runOnMainThread=false)
        {
            var timer = new Timer(mode, runOnMainThread);
            timer.Interval = timeout;
            if (startIMediately)
                timer.Start();

            return timer;
        }
    }
}
