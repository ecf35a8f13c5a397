using System;

namespace Shared
{
    /// <summary>
    ///     Counts down a number of seconds from its start or last restart.
    /// </summary>
    internal sealed class PauseCountdown
    {
        #region Internal Fields

        private readonly TimeSpan duration;
        private DateTime start;

        #endregion Internal Fields

        #region Public Methods

        /// <param name="seconds">The length of the countdown</param>
        /// <param name="finishedAtStart">Whether it is finished before it is first restarted</param>
        /// <param name="name">What the countdown times</param>
        public PauseCountdown(int seconds, bool finishedAtStart, string name)
        {
            duration = TimeSpan.FromSeconds(seconds);
            start = finishedAtStart ? DateTime.MinValue : DateTime.UtcNow;
        }

        public bool IsFinished =>
            DateTime.UtcNow - start >= duration;

        /// <summary>
        ///     Starts the countdown over
        /// </summary>
        public void Restart()
        {
            start = DateTime.UtcNow;
        }

        #endregion Public Methods
    }
}
