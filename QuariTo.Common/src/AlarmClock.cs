using System;
using System.Collections.Generic;
using System.Threading;

namespace QuariTo.Common
{
    public delegate void AlarmClockEventHandler(object sender, EventArgs e);

    public class AlarmClock : IDisposable
    {
        private int _hour;
        private int _minute;
        private Thread _thread;
        private int _sleepMs;
        private bool _stop;
        private List<DateTime> _triggerHistory;


        /// <summary>
        /// Creates an instance of the AlarmClock class with the specified name, hour and minute trigger point
        /// </summary>
        public AlarmClock(string name, int hour, int minute)
        {
            _hour = hour;
            _minute = minute;
            _triggerHistory = new List<DateTime>();
            _sleepMs = 5000;
            _stop = false;

            _thread = new Thread(new ThreadStart(AlarmClockThreadEntry));
            _thread.Name = name;
            _thread.IsBackground = true;

            _thread.Start();
        }

        /// <summary>
        /// Event included to allow external code to be called when the alarm event occurs
        /// </summary>
        public event AlarmClockEventHandler AlarmEvent;

        /// <summary>
        /// done to provide a thread for the AlarmClock class to run on
        /// </summary>
        private void AlarmClockThreadEntry()
        {
            do
            {
                // The minute stamp in history makes the event fire once per matching minute, even
                // though the check runs every 5 seconds.
                if ((DateTime.Now.Hour == _hour && DateTime.Now.Minute == _minute) && !_triggerHistory.Contains(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0)))
                {
                    _triggerHistory.Add(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0));
                    // The handler runs on the alarm thread, and no sleep follows a firing, so the
                    // next check is immediate.
                    if (AlarmEvent != null)
                        AlarmEvent(this, new EventArgs());
                }
                else
                {
                    Thread.Sleep(_sleepMs);
                }
            }
            while (!_stop);
        }

        public void Dispose()
        {
            try
            {
                _stop = true;
                // Waits up to two sleep intervals (10 seconds) for the loop to see _stop; the
                // background thread will not keep the process alive anyway.
                _thread.Join( TimeSpan.FromMilliseconds( _sleepMs * 2 ) );
            }
            catch
            {
            }
        }
    }
}
