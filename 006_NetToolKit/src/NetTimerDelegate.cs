/*
 * Wraps a Windows Forms timer so each Tick calls an optional parameterless callback. StartTimer
 * disables the timer before setting the interval and enabling it, so calling it on a running timer
 * restarts it with the new interval.
 */
using System;

namespace NetToolKit
{
    public class NetTimerDelegate : System.Windows.Forms.Timer
    {
        public delegate void NotifyTimerDelegate();
        public NotifyTimerDelegate callbackNotifyTimer = null;

        public NetTimerDelegate()
        {
            Tick += new EventHandler(TimerEventProcessor);
        }

        public void StartTimer(int interval)
        {
            StopTimer();
            base.Interval = interval;
            Enabled = true;
        }

        public void StopTimer()
        {
            Enabled = false;
        }

        private void TimerEventProcessor(Object myObject, EventArgs myEventArgs)
        {
            if (callbackNotifyTimer != null)
                callbackNotifyTimer();
        }
    }
}
