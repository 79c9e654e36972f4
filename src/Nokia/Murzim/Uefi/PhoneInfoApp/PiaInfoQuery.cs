/*
 * Holds InfoQuery's decoded reply: which UEFI application answered, plus its protocol and
 * application versions.
 */
using Nokia.Murzim.Uefi.BootManager;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Uefi.PhoneInfoApp
{
    public class PiaInfoQuery
    {
        /// <summary>
        /// Both versions start non-null, so InfoQuery can set their fields directly.
        /// </summary>
        public PiaInfoQuery()
        {
            PiaApplicationVersion = new Version();
            PiaProtocolVersion = new Version();
        }

        public WindowsPhone8UefiApp UefiApp { get; internal set; }

        public Version PiaProtocolVersion { get; internal set; }
        public Version PiaApplicationVersion { get; internal set; }
    }
}
