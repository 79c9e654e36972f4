/*
 * Holds the resource id that SelftestResource.ResourceId returns, plus a version string.
 */
namespace Nokia.RD.MessageAPI.Selftest
{
    class ThisResource
    {
        internal static byte resourceId = 53;
        private static string versionId = "000.000";
    }
}
