using System;

namespace Nokia.RD.PlugIn.Attributes
{
    /// <summary>
    /// Marks a class as a plug-in that the plug-in manager finds when it scans.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class PlugInAttribute : Attribute
    {
    }
}
