/*
 * Fire-and-forget helpers: exec starts a new dedicated thread, exec2 queues work onto the shared
 * thread pool; no handle is returned to join or cancel.
 */
using System.Threading;

public class ThreadEx
{

    public static void exec(ThreadStart fn)
    {
        Thread thrd = new Thread(fn);
        thrd.Start();
    }

    public static void exec(ParameterizedThreadStart fn)
    {
        Thread thrd = new Thread(fn);
        thrd.Start();
    }

    public static void exec2(WaitCallback fn)
    {
        ThreadPool.QueueUserWorkItem(fn);
    }

    public static void exec2(WaitCallback fn, object x)
    {
        ThreadPool.QueueUserWorkItem(fn, x);
    }
}
