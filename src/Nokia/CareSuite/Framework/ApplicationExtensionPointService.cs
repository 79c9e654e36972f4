using Nokia.CareSuite.Framework.Service;

namespace Nokia.CareSuite.Framework
{
    /// <summary>
    /// The service through which the main window offers its extension points; the main frame
    /// controller registers and starts it.
    /// </summary>
    public class ApplicationExtensionPointService : ServiceBase
    {
    }
}
