using System;
using System.Windows.Forms;

namespace Nokia.CareSuite.ServiceTool
{
    /// <summary>
    /// The program's entry point.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Starts the service tool.
        /// </summary>
        /// <param name="args">The command line.</param>
        /// <returns>Zero if the program ran successfully.</returns>
        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            return new ServiceToolApplication().Start(args);
        }
    }
}
