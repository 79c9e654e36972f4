/*
 * Checks that OmsiLoader, pointed at a temporary module folder through the
 * SERVICETOOL_OMSI_MODULES variable, raises Loaded and then lists the support modules in the
 * subfolder named by a type designator.
 */
using System;
using System.IO;
using System.Threading;
using Nokia.ApplicationService.Services;
using Nokia.CareSuite.ProductAdaptation;
using Xunit;

namespace ServiceTool.Tests
{
    public class OmsiLoaderTests
    {
        [Fact]
        public void LoadRaisesLoadedAndSupportModulesAreFoundByTypeDesignator()
        {
            string folder = Path.Combine(Path.GetTempPath(), "OmsiModules-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(folder, "RM-123"));
            // Empty files are enough, because only the file names are compared below.
            File.WriteAllText(Path.Combine(folder, "RM-123", "SelfTest.dll"), string.Empty);
            File.WriteAllText(Path.Combine(folder, "RM-123", "PhoneInfo.dll"), string.Empty);
            Environment.SetEnvironmentVariable("SERVICETOOL_OMSI_MODULES", folder);

            using (var loader = new OmsiLoader())
            using (var loaded = new ManualResetEventSlim())
            {
                loader.SetApplicationService(new ApplicationServiceMain());
                loader.SetApplicationInfo("Tests", "1.0", "Vendor");
                loader.Loaded += (sender, e) => loaded.Set();
                loader.Load();

                Assert.True(loaded.Wait(TimeSpan.FromSeconds(10)));
                // Expected in alphabetical order, not the order the files were written; an unknown
                // designator gives an empty list.
                Assert.Equal(new[] { "PhoneInfo.dll", "SelfTest.dll" }, loader.LoadSupportModule("RM-123"));
                Assert.Empty(loader.LoadSupportModule("RM-999"));
            }
        }
    }
}
