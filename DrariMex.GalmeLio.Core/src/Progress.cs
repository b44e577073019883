/*
 * Tracks nested units of work per thread; each Progress registers itself on construction and must
 * be disposed in reverse order, normally through nested using blocks. ProgressManager keeps, per
 * thread, the outermost instance and the innermost active one. The first Progress made while a
 * thread has no root becomes that root and joins a list shared by all threads. Later instances
 * attach to the current one as its single child. Dispose unwinds one step and, for the root,
 * clears the thread's state and its list entry.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// internal static class holding information about progress calculation.
    /// </summary>
    internal static class ProgressManager
    {
        /// <summary>
        /// Root of thread started progresses.
        /// </summary>
        [ThreadStatic]
        internal static Progress ts_progressRoot = null;

        /// <summary>
        /// current active progress status.
        /// </summary>
        [ThreadStatic]
        internal static Progress ts_progressCurrent = null;

        /// <summary>
        /// List of all created progress roots.
        /// </summary>
        internal static List<Progress> s_allProgressRoots = new List<Progress>();
    }

    /// <summary>
    /// Progress publishes events to indicate that work is being done in the current thread.
    /// Work is performed in cooperative weise, that is, one method delegates work to another method by
    /// calling it using a reference to a Progress instance.
    /// Progress instances can be nested using the using statement:
    /// using (new Progress(...)) { ... }
    /// </summary>
    public class Progress : IDisposable
    {
        /// <summary>
        /// descriptive text of the current progress.
        /// </summary>
        private string m_description;

        /// <summary>
        /// maximum progress value.
        /// </summary>
        private double m_maxValue;

        /// <summary>
        /// current progress value.
        /// </summary>
        private double m_currentValue;

        /// <summary>
        /// indicates, that the process may be cancelable by the user.
        /// </summary>
        private bool m_cancelable;

        /// <summary>
        /// if set, user wants to cancel the process.
        /// </summary>
        private bool m_canceled;

        /// <summary>
        /// Set once by the constructor, true unless the four-argument constructor says otherwise,
        /// and afterwards only readable.
        /// </summary>
        private bool m_showChildProgress;

        /// <summary>
        /// Start time of the process.
        /// </summary>
        private DateTime m_startTime;

        /// <summary>
        /// Parent process if there is one, else Null.
        /// Constructor sees if there is already a parent.
        /// </summary>
        private Progress m_parent;

        /// <summary>
        /// We only record the direct child.
        /// This is an artifact of our nested structure, we never have two children from one parent.
        /// </summary>
        private Progress m_child;

        /// <summary>
        /// Standard constructor without maximum value.
        /// </summary>
        public Progress(string description)
            : this(description, -1, true, true)
        {
        }

        /// <summary>
        /// Standard constructor with maximum value.
        /// </summary>
        public Progress(string description, double maxValue)
            : this(description, maxValue, true, true)
        {
        }

        /// <summary>
        /// Standard constructor including cancelable value.
        /// </summary>
        public Progress(string description, double maxValue, bool cancelable)
            : this(description, maxValue, cancelable, true)
        {
        }

        /// <summary>
        /// Standard constructor including all custom values.
        /// </summary>
        public Progress(string description, double maxValue, bool cancelable, bool showChildProgress)
        {
            this.m_description = description;
            this.m_maxValue = maxValue;
            this.m_currentValue = 0;
            this.m_cancelable = cancelable;
            this.m_canceled = false;
            this.m_showChildProgress = showChildProgress;
            // Taken from the local clock, so Elapsed measures wall-clock time from construction.
            this.m_startTime = DateTime.Now;

            // store this instance as global root if
            // there is no parent.
            if (ProgressManager.ts_progressRoot == null)
            {
                // No root on this thread means this is the outermost progress. It is added under a
                // lock because other threads may add or remove their own roots at the same time.
                ProgressManager.ts_progressRoot = this;
                lock (ProgressManager.s_allProgressRoots)
                {
                    ProgressManager.s_allProgressRoots.Add(this);
                }
            }
            else
            {
                // else store it to the current process.
                m_parent = ProgressManager.ts_progressCurrent;
                // A root on this thread implies a current progress, which is innermost and so has
                // no child yet; the new instance becomes that child.
                m_parent.m_child = this;
            }
            // Every new instance becomes the innermost one, which is why disposal has to follow in
            // reverse order.
            ProgressManager.ts_progressCurrent = this;
        }

        /// <summary>
        /// Interface Fucntion for disposing the current process via using statement.
        /// </summary>
        public virtual void Dispose()
        {
            // if current process has a child, dispose is not done properly.
            if (m_child != null)
                throw new Exception("disposing Progress objects in wrong order");

            // Together with the child check above, this enforces last-in, first-out disposal. A
            // wrong order throws the library Exception before any link is changed, so the chain
            // stays as it was.
            if (ReferenceEquals(ProgressManager.ts_progressCurrent, this) == false)
                throw new Exception("disposing Progress objects in wrong order");

            // if this process was started from another one, just clear the reference
            // from the parent to this one.
            if (m_parent != null)
                m_parent.m_child = null;

            // The parent becomes innermost again; for the root this is null, leaving the thread
            // with no current progress.
            ProgressManager.ts_progressCurrent = m_parent;
            // Only the root clears the thread's root slot, so the next Progress on this thread
            // starts a new tree and a new list entry.
            if (ReferenceEquals(ProgressManager.ts_progressRoot, this))
            {
                ProgressManager.ts_progressRoot = null;
                lock (ProgressManager.s_allProgressRoots)
                {
                    ProgressManager.s_allProgressRoots.Remove(this);
                }
            }
        }

        /// <summary>
        /// Description of the work that is currently being done, e.g. "Reading File".
        /// </summary>
        public virtual string Description
        {
            get { return m_description; }
        }

        /// <summary>
        /// Maximum value of the progress data, e.g. fileSize. May be less or equal to 0 if the maximum is not known.
        /// </summary>
        public virtual double MaxValue
        {
            get { return m_maxValue; }
        }

        /// <summary>
        /// Read only access for the current progress value.
        /// </summary>
        public double CurrentValue
        {
            get { return m_currentValue; }
        }

        /// <summary>
        /// Gets or sets, if the user may cancel the running process.
        /// </summary>
        public bool Cancelable
        {
            get { return m_cancelable; }
            set { m_cancelable = value; }
        }

        /// <summary>
        /// Read/Write access to the state if the user has canceled the process or not.
        /// </summary>
        public bool Canceled
        {
            // Nothing in this class acts on the flag; the working code has to read Canceled and
            // stop by itself, and Cancelable is not consulted when it is set.
            get { return m_canceled; }
            set { m_canceled = value; }
        }

        public bool ShowChildProgress
        {
            get { return m_showChildProgress; }
        }

        /// <summary>
        /// Update method for the current value and the description.
        /// </summary>
        public void Update(double currentValue, string description)
        {
            // No range check against MaxValue is made, so Percent reports whatever ratio results.
            m_currentValue = currentValue;
            m_description = description;
        }

        /// <summary>
        /// Simple update method for calculated maxValue, specified maxValue less or equal to 0.
        /// </summary>
        public void Update(double currentValue)
        {
            // Keeps the current description.
            m_currentValue = currentValue;
        }

        /// <summary>
        /// Simple progress percentage calculation for processed work to complete work.
        /// </summary>
        public double Percent
        {
            get
            {
                // An unknown maximum (0 or below) gives -1 instead of dividing; otherwise 25 of
                // 200 gives 12.5.
                if (MaxValue <= 0)
                    return -1;
                return 100.0 * this.m_currentValue / this.m_maxValue;
            }
        }

        /// <summary>
        /// Start process date and time.
        /// </summary>
        public DateTime StartTime
        {
            get { return this.m_startTime; }
        }

        /// <summary>
        /// Process time elapsed.
        /// </summary>
        public TimeSpan Elapsed
        {
            // Recomputed from the clock on every read.
            get { return DateTime.Now - this.StartTime; }
        }
    }
}
