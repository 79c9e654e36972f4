using System.Windows.Forms;

namespace Nokia.CareSuite.Framework
{
    /// <summary>
    /// The application context of a Care Suite application: the main form (first the splash
    /// form, then the main window) and the application core.
    /// </summary>
    public class CareSuiteApplicationContext : ApplicationContext
    {
        /// <summary>
        /// Gets or sets the application core.
        /// </summary>
        public ApplicationCore ApplicationCore { get; set; }
    }
}
