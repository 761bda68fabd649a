/*
 * Holds one channel and one service object for the whole program, and runs queued network packages
 * one at a time on a worker thread. sigleExec adds packages to a queue locked with Monitor and
 * starts a thread only when none is recorded. That thread drains the queue and clears its own
 * reference once the queue is empty.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Toolkit;

/**
 * 发送网络数据方法的汇总类。
 * */
public class Net
{
    private static CocChannel chn = new CocChannel();
    private static CocServiceImpl csi = new CocServiceImpl(chn);

    private static System.Collections.Queue SingleQ = new System.Collections.Queue();

    private static Thread t = null;

    public static CocServiceImpl Client()
    {
        // Each call attaches the shared service to the channel again before handing it out.
        chn._service = csi;
        return csi;
    }

    public static void sigleExec(NetworkPackage p)
    {
        Monitor.Enter(SingleQ);
        SingleQ.Enqueue(p);
        if (t == null)
        {
            t = new Thread(new ThreadStart(SendData));
            t.Start();
        }
        Monitor.Exit(SingleQ);
    }

    private static void SendData()
    {
        while (true)
        {
            Monitor.Enter(SingleQ);
            // Count is checked under the lock because clearSendData may have emptied the
            // queue.
            if (SingleQ.Count <= 0)
            {
                t = null;
                Monitor.Exit(SingleQ);
                return;
            }
            NetworkPackage p = null;
            try
            {
                Object obj = SingleQ.Dequeue();
                p = (NetworkPackage)obj;
            }
            catch (Exception)
            { }
            Monitor.Exit(SingleQ);
            if (p == null)
            {
                break;
            }
            // exec runs after the lock is released, so other threads can enqueue while a package
            // is running.
            p.exec();
        }
        t = null;
    }

    public static void clearSendData()
    {
        Monitor.Enter(SingleQ);
        SingleQ.Clear();
        Monitor.Exit(SingleQ);
    }
}
