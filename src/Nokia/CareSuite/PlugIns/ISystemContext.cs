/*
 * Abstracts thread-pool work queuing and clipboard writes with retry count and delay.
 */
using System;

namespace Nokia.CareSuite.PlugIns
{
    public interface ISystemContext
    {
        bool QueueUserWorkItem(EventHandler waitCallback);

        void SetClipboardDataObject(object data, bool copy, int retryTimes, int retryDelay);
    }
}
