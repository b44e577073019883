/*
 * Runs independent work items either on the .NET system thread pool, counting those still
 * unfinished so JoinAll can wait for them, or synchronously on the caller's thread when
 * multithreading is off.
 */
using System.Globalization;
using System.Threading;

namespace DrariMex.GalmeLio.KMLCreator
{
    /// <summary>
    /// Thread pool that accepts work items to be processed.
    /// The work items need to me independent.
    /// </summary>
    public class ThreadPool
    {
        public delegate void Work();
        private long m_pendingWorkItems = 0;

        private bool m_useMultiThreading = true;

        public ThreadPool(bool useMultiThreading)
        {
            m_useMultiThreading = useMultiThreading;
        }

        /// <summary>
        /// Adds a work item to the pool.
        /// If there is an idle thread available, the work item is processed immediately by such a thread.
        /// Otherwise the item is processed at the time a new thread is started or when an processing thread becomes available.
        /// </summary>
        public void AddWork(Work work)
        {
            if (m_useMultiThreading)
            {
                // Incremented before queuing so JoinAll never sees zero while an item is queued
                // but not yet started.
                Interlocked.Increment(ref m_pendingWorkItems);
                System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(this.DoWork), work);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new CultureInfo("", false);
                work.Invoke();
            }
        }

        /// <summary>
        /// Waits until all pending work items are processed.
        /// </summary>
        public void JoinAll()
        {
            // Polls every 100 ms; returns at once when nothing was queued.
            while (Interlocked.Read(ref m_pendingWorkItems) > 0)
            {
                Thread.Sleep(100);
            }
        }

        private void DoWork(object state)
        {
            try
            {
                // Each item runs under the invariant culture, so number formatting does not depend
                // on the machine's locale.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("", false);
                Work work = (Work)state;
                work.Invoke();
            }
            finally
            {
                // In finally so an item that throws still lowers the count and JoinAll can finish.
                Interlocked.Decrement(ref m_pendingWorkItems);
            }
        }
    }
}
