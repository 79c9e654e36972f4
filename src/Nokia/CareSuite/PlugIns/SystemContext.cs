namespace Nokia.CareSuite.PlugIns
{
    using System;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// System context which hold system actions related to current host, i.e. thread pool and clip board.
    /// </summary>
    public sealed class SystemContext : ISystemContext
    {
        /// <inheritdoc />
        public bool QueueUserWorkItem(EventHandler callback)
        {
            // The handler always gets this context as sender and empty args; the return value says
            // whether the pool accepted the work.
            return ThreadPool.QueueUserWorkItem(new WaitCallback(_ => callback(this, EventArgs.Empty)));
        }

        /// <inheritdoc />
        public void SetClipboardDataObject(object data, bool copy, int retryTimes, int retryDelay)
        {
            // The clipboard can be held by another process, so the call is retried retryTimes
            // times, waiting retryDelay milliseconds between tries.
            Clipboard.SetDataObject(data, copy, retryTimes, retryDelay);
        }
    }
}
