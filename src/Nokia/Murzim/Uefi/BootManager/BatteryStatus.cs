/*
 * Holds the battery charge percent and charging current parsed from a boot manager reply; only
 * code in this assembly can set them.
 */
using System;

namespace Nokia.Murzim.Uefi.BootManager
{
    public class BatteryStatus
    {
        public Int32 ChargingPercent
        {
            get;
            internal set;
        }

        public Int32 ChargingCurrent
        {
            get;
            internal set;
        }
    }
}
