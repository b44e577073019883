namespace DrariMex.GalmeLio.Core
{
    using System;

    /// <summary>
    /// class providing work progress information.
    /// </summary>
    public class ProgressData
    {
        /// <summary>
        /// current progress description text.
        /// </summary>
        public string description;

        /// <summary>
        /// current progress indicator.
        /// provided as current value of maxValue.
        /// </summary>
        public double currentValue;

        /// <summary>
        /// if set, user wants to cancel the process.
        /// </summary>
        public bool canceled;

        /// <summary>
        /// maximum progress vlaue.
        /// set this <= 0 if the maximum is not known.
        /// </summary>
        public double maxValue = -1;

        /// <summary>
        /// indicates, that the process may be cancelable by the user.
        /// </summary>
        public bool cancelable = true;

        /// <summary>
        /// Start time of the process.
        /// </summary>
        public DateTime startTime = DateTime.Now;

        /// <summary>
        /// Process time elapsed.
        /// </summary>
        public TimeSpan timeElapsed = TimeSpan.MinValue;
    }
}
