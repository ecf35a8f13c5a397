using System;

namespace Shared
{
    /// <summary>
    ///     Ready once its interval has passed since it was last ready; then it starts again.
    /// </summary>
    internal sealed class AutoResetDelay
    {
        #region Internal Fields

        private readonly TimeSpan interval;
        private DateTime lastReady;

        #endregion Internal Fields

        #region Public Methods

        /// <param name="milliseconds">The interval</param>
        /// <param name="readyAtStart">Whether it is ready before the first interval has passed</param>
        public AutoResetDelay(int milliseconds, bool readyAtStart)
        {
            interval = TimeSpan.FromMilliseconds(milliseconds);
            lastReady = readyAtStart ? DateTime.MinValue : DateTime.UtcNow;
        }

        public bool IsReady
        {
            get
            {
                var now = DateTime.UtcNow;
                if (now - lastReady < interval)
                    return false;
                lastReady = now;
                return true;
            }
        }

        #endregion Public Methods
    }
}
