using System;
using System.Windows.Forms;

namespace Shared
{
    /// <summary>
    ///     Hooks a native window and hands each of its messages to a handler first.
    /// </summary>
    internal sealed class SubclassedWindow : NativeWindow
    {
        /// <summary>
        ///     Handles a message; returns 0 when the default handling should run
        /// </summary>
        internal delegate int WindowProcHandler(ref Message message);

        private WindowProcHandler handler;

        /// <param name="handle">The window</param>
        /// <param name="assign">Whether to hook the window now</param>
        public SubclassedWindow(IntPtr handle, bool assign)
        {
            if (assign)
                AssignHandle(handle);
        }

        /// <summary>
        ///     Sets the handler
        /// </summary>
        public void SetHandler(WindowProcHandler value)
        {
            handler = value;
        }

        protected override void WndProc(ref Message m)
        {
            if (handler == null || handler(ref m) == 0)
                base.WndProc(ref m);
        }
    }
}
