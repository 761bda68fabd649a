/*
 * Wraps System.Threading.Timer to call fn(v) once, periodically, or a fixed number of times, with
 * v captured by the closure rather than passed as timer state. The DateTime overloads turn the
 * target time into a millisecond delay and forward to the delay overloads.
 */
using System;
using System.Threading;

namespace Toolkit
{
    public class TimerEx
    {
        public TimerEx()
        {
        }

        //fn(v),t
        public static Timer schedule(TimerCallback fn, object v, DateTime t)
        {
            // A target time already past leaves the delay at 1 ms; a future one is converted to
            // whole milliseconds, e.g. 10.4 s ahead gives 10400.
            DateTime now = DateTime.Now;
            int ret = now.CompareTo(t);
            long tm = 1;
            if (ret <= 0)
            {
                TimeSpan ts = t.Subtract(now);
                double ms = ts.TotalMilliseconds;
                tm = Convert.ToInt64(ms);
                tm = tm < 0 ? 2 : tm;
            }
            return schedule(fn, v, tm);
        }

        //fn(v),initialDelay
        public static Timer schedule(TimerCallback fn, object v, long initialDelay)
        {
            Timer timer = null;
            TimerCallback cf = delegate(object o)
            {
                fn(v);
                timer.Dispose();
            };
            // The timer is created disabled so that timer is assigned before the callback can run
            // and dispose it; Change then starts it with no period, making it one-shot.
            timer = new Timer(cf, null, Timeout.Infinite, -1);
            timer.Change(initialDelay, -1);
            return timer;
        }
        //fn(v),t,delay
        public static Timer schedule(TimerCallback fn, object v, DateTime t, long delay)
        {
            DateTime now = DateTime.Now;
            int ret = now.CompareTo(t);
            long tm = 1;
            if (ret <= 0)
            {
                TimeSpan ts = t.Subtract(now);
                double ms = ts.TotalMilliseconds;
                tm = Convert.ToInt64(ms);
                tm = tm < 0 ? 2 : tm;
            }
            return schedule(fn, v, tm, delay);
        }

        //fn(v),initialDelay,delay
        public static Timer schedule(TimerCallback fn, object v, long initialDelay, long delay)
        {
            Timer timer = null;
            TimerCallback cf = delegate(object o)
            {
                fn(v);
            };
            // The callback never disposes this timer, so it repeats every delay ms until the
            // caller disposes the returned one.
            timer = new Timer(cf, null, initialDelay, delay);
            return timer;
        }
        //fn(v),initialDelay,delay,t
        public static Timer schedule(TimerCallback fn, object v, long initialDelay, long delay, int t)
        {
            Timer timer = null;
            TimerCallback cf = delegate(object o)
            {
                fn(v);
                // Counts down the captured t: t = 3 runs fn three times and then disposes; t of 0
                // or less still runs fn once.
                t--;
                if (t <= 0)
                    timer.Dispose();
            };
            timer = new Timer(cf, null, Timeout.Infinite, -1);
            timer.Change(initialDelay, delay);
            return timer;
        }

        public static void sample()
        {
            schedule(new TimerCallback(func), "date time", DateTime.Now.Add(new TimeSpan(0, 0, 10)));
        }

        public static void func(object o)
        {
            Console.WriteLine(o);
        }

    }
}
