/*
 * Carries the results of one info query: which UEFI app answered, the boot manager and flash app
 * versions, and the block transfer size. MurzimBootManager.InfoQuery fills it from a single reply,
 * and the query's own setters are internal, so outside callers only read it.
 */
using System;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Uefi.BootManager
{
    public class BootManagerInfoQuery
    {
        /// <summary>
        /// Each Version is created here because the parser writes Major and Minor straight into
        /// these objects. The flash app versions stay 0.0 when the reply has no flash version
        /// entry.
        /// </summary>
        public BootManagerInfoQuery()
        {
            this.FlashAppApplicationVersion = new Version();
            this.FlashAppProtocolVersion = new Version();
            this.BootManagerApplicationVersion = new Version();
            this.BootManagerProtocolVersion = new Version();

        }
        public WindowsPhone8UefiApp UefiApp
        {
            get;
            internal set;
        }

        public Version BootManagerProtocolVersion
        {
            get;
            internal set;
        }

        public Version BootManagerApplicationVersion
        {
            get;
            internal set;
        }

        public Version FlashAppProtocolVersion
        {
            get;
            internal set;
        }

        public Version FlashAppApplicationVersion
        {
            get;
            internal set;
        }

        /// <summary>
        /// Stays 0 when the reply carries no block size entry.
        /// </summary>
        public Int32 BlockTransferSize
        {
            get;
            internal set;
        }

    }

    public class Version
    {
        public Int32 Major
        {
            get;
            set;
        }

        public Int32 Minor
        {
            get;
            set;
        }
    }
}
