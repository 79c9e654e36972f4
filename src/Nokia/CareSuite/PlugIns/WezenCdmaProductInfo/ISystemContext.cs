/*
 * Puts two system services behind one interface: queuing a work item, and setting clipboard data
 * with retry count and delay.
 */
using System;
using System.Windows.Forms;
using Nokia.CareSuite.Plugins;

namespace Nokia.CareSuite.PlugIns.WezenCdmaProductInfo
{
    public interface ISystemContext
    {
        bool QueueUserWorkItem(EventHandler waitCallback);

        void SetClipboardDataObject(object data, bool copy, int retryTimes, int retryDelay);
    }
}
