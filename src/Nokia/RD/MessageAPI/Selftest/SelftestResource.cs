/*
 * Exposes static settings that every caller in the process shares, including a switch that starts
 * as false.
 */
namespace Nokia.RD.MessageAPI.Selftest
{
    public class SelftestResource
    {
        private static bool canThrowValueOutOfRangeException = false;

        public static bool CanThrowValueOutOfRangeException
        {
            get
            {
                return SelftestResource.canThrowValueOutOfRangeException;
            }

            set
            {
                SelftestResource.canThrowValueOutOfRangeException = value;
            }
        }
        /// <summary>
        /// Reads ThisResource.resourceId on each access, so the value is never cached here.
        /// </summary>
        public static byte ResourceId
        {
            get { return ThisResource.resourceId; }
        }
    }
}
