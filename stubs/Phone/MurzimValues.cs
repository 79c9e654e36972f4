// Part of the simulated phone (stand-in for a real phone): the names of the values a Murzim
// phone's UEFI applications and NV storage answer from.
namespace Stubs.Phone
{
    /// <summary>
    /// Names of the profile values of the UEFI servers; versions are written "major.minor".
    /// </summary>
    public static class MurzimValues
    {
        /// <summary>Boot Manager protocol version.</summary>
        public const string BootManagerProtocolVersion = "BootManagerProtocolVersion";

        /// <summary>Boot Manager application version.</summary>
        public const string BootManagerAppVersion = "BootManagerAppVersion";

        /// <summary>Phone Info App protocol version.</summary>
        public const string PiaProtocolVersion = "PiaProtocolVersion";

        /// <summary>Phone Info App application version.</summary>
        public const string PiaAppVersion = "PiaAppVersion";

        /// <summary>Flashing application protocol version.</summary>
        public const string FlashAppProtocolVersion = "FlashAppProtocolVersion";

        /// <summary>Flashing application version.</summary>
        public const string FlashAppAppVersion = "FlashAppAppVersion";

        /// <summary>Block transfer size of the Boot Manager, in bytes.</summary>
        public const string BlockTransferSize = "BlockTransferSize";

        /// <summary>Battery charge, percent.</summary>
        public const string BatteryPercent = "BatteryPercent";

        /// <summary>Charging current, mA (negative when discharging).</summary>
        public const string BatteryCurrent = "BatteryCurrent";

        /// <summary>"true" once a UEFI application's timeouts are disabled.</summary>
        public const string TimeoutsDisabled = "TimeoutsDisabled";

        /// <summary>"true" once the phone is shut down from a UEFI application.</summary>
        public const string ShutDown = "ShutDown";

        /// <summary>Prefix of an NV item's value (the item id follows), bytes in hex.</summary>
        public const string NvItemPrefix = "Nv.";

        /// <summary>Prefix of an EFS file's value (the path follows), bytes in hex.</summary>
        public const string EfsFilePrefix = "Efs:";

        /// <summary>Prefix of the item type (Item or Data) an EFS file was written as (the path follows).</summary>
        public const string EfsTypePrefix = "EfsType:";

        /// <summary>"true" once NV data is flushed.</summary>
        public const string NvFlushed = "NvFlushed";

        /// <summary>The last programmed image, bytes in hex.</summary>
        public const string ProgrammedImage = "ProgrammedImage";

        /// <summary>The kind of the last programmed image: File, SignedFfu or SdCard.</summary>
        public const string ProgrammedImageKind = "ProgrammedImageKind";

        /// <summary>The options the last signed FFU was programmed with.</summary>
        public const string ProgrammedImageOptions = "ProgrammedImageOptions";
    }
}
