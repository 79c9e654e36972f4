/*
 * A collection whose insert hook passes each trace source to TraceManager.SetListener before
 * storing it.
 */
namespace Nokia.Marvin.Utilities
{
    using System.Collections.ObjectModel;
    using System.Diagnostics;

    public class TraceSourceCollection : Collection<TraceSource>
    {
        protected override void InsertItem(int index, TraceSource item)
        {
            TraceManager.Instance.SetListener(item);
            
            base.InsertItem(index, item);
        }
    }
}
