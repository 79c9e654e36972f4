// Part of the simulated phone (stand-in for a real phone): the raw commands of the UEFI Boot
// Manager, the Phone Info App and the flashing application, answered from the phone's state in
// the reply layouts the Murzim library reads.
using System;
using System.Globalization;
using System.Text;

namespace Stubs.Phone
{
    /// <summary>
    /// The UEFI applications' answers. The application numbers and info entry types are the
    /// values of the library's WindowsPhone8UefiApp and UefiValues enums.
    /// </summary>
    internal static class BootManagerServer
    {
        private const byte AppBootManager = 1;
        private const byte AppFlashApp = 2;
        private const byte AppPhoneInfoApp = 3;

        private const byte EntryBlockSize = 1;
        private const byte EntryFlashProtocolVersion = 2;

        internal static void Register(SimulatedPhone phone)
        {
            UefiDispatcher uefi = phone.Uefi;
            PhoneState state = phone.State;

            // Boot Manager: mode changes (no reply), reboot, shutdown, timeouts, battery, info.
            uefi.Register(PhoneMode.BootManager, 'M', ModeChange(uefi, PhoneMode.MassStorage));
            uefi.Register(PhoneMode.BootManager, 'S', ModeChange(uefi, PhoneMode.FlashApp));
            uefi.Register(PhoneMode.BootManager, 'P', ModeChange(uefi, PhoneMode.PhoneInfoApp));
            uefi.Register(PhoneMode.BootManager, 'C', request => Battery(state));
            uefi.Register(PhoneMode.BootManager, 'V', request => BootManagerInfo(state));

            foreach (PhoneMode mode in new[] { PhoneMode.BootManager, PhoneMode.PhoneInfoApp, PhoneMode.FlashApp })
            {
                uefi.Register(mode, 'A', ModeChange(uefi, PhoneMode.Os));
                uefi.Register(mode, 'R', request =>
                {
                    uefi.Mode = PhoneMode.BootManager;
                    return UefiDispatcher.Reply('R', 0);
                });
                uefi.Register(mode, 'T', request =>
                {
                    state.Set(MurzimValues.ShutDown, "true");
                    return UefiDispatcher.Reply('T', 0);
                });
                uefi.Register(mode, 'D', request =>
                {
                    state.Set(MurzimValues.TimeoutsDisabled, "true");
                    return UefiDispatcher.Reply('D', 0);
                });
            }

            // Phone Info App: info and the phone's variables.
            uefi.Register(PhoneMode.PhoneInfoApp, 'V', request => AppInfo(state, AppPhoneInfoApp, MurzimValues.PiaProtocolVersion, MurzimValues.PiaAppVersion));
            uefi.Register(PhoneMode.PhoneInfoApp, 'X', request => Variable(state, request));

            // Flashing application: info (the flashing protocol itself is in FlashAppServer).
            uefi.Register(PhoneMode.FlashApp, 'V', request => AppInfo(state, AppFlashApp, MurzimValues.FlashAppProtocolVersion, MurzimValues.FlashAppAppVersion));
        }

        private static UefiHandler ModeChange(UefiDispatcher uefi, PhoneMode mode)
        {
            return request =>
            {
                uefi.Mode = mode;
                return null;
            };
        }

        /// <summary>
        /// "NOKC", result (0 OK, 1 no battery values), percent, current (big-endian Int32).
        /// </summary>
        private static byte[] Battery(PhoneState state)
        {
            string percent = state.Get(MurzimValues.BatteryPercent);
            string current = state.Get(MurzimValues.BatteryCurrent);
            if (percent == null || current == null)
            {
                return UefiDispatcher.Reply('C', 1, 0, 0, 0, 0, 0);
            }

            byte[] payload = new byte[6];
            payload[1] = byte.Parse(percent, CultureInfo.InvariantCulture);
            PutInt32(payload, 2, int.Parse(current, CultureInfo.InvariantCulture));
            return UefiDispatcher.Reply('C', payload);
        }

        /// <summary>
        /// "NOKV", 0, application, protocol major/minor, application major/minor.
        /// </summary>
        private static byte[] AppInfo(PhoneState state, byte app, string protocolVersion, string appVersion)
        {
            byte[] protocol = Version(state, protocolVersion);
            byte[] application = Version(state, appVersion);
            return UefiDispatcher.Reply('V', 0, app, protocol[0], protocol[1], application[0], application[1]);
        }

        /// <summary>
        /// The application info followed by the number of entries and the entries, each
        /// [type][length, big-endian 16 bits][payload]: the block size and the flashing
        /// application's versions, where the profile has them.
        /// </summary>
        private static byte[] BootManagerInfo(PhoneState state)
        {
            byte[] head = AppInfo(state, AppBootManager, MurzimValues.BootManagerProtocolVersion, MurzimValues.BootManagerAppVersion);
            byte[] reply = new byte[head.Length + 1 + 7 + 7];
            Array.Copy(head, reply, head.Length);
            int position = head.Length + 1;
            int entries = 0;

            string blockSize = state.Get(MurzimValues.BlockTransferSize);
            if (blockSize != null)
            {
                reply[position] = EntryBlockSize;
                reply[position + 2] = 4;
                PutInt32(reply, position + 3, int.Parse(blockSize, CultureInfo.InvariantCulture));
                position += 7;
                entries++;
            }

            if (state.Get(MurzimValues.FlashAppProtocolVersion) != null && state.Get(MurzimValues.FlashAppAppVersion) != null)
            {
                byte[] protocol = Version(state, MurzimValues.FlashAppProtocolVersion);
                byte[] application = Version(state, MurzimValues.FlashAppAppVersion);
                reply[position] = EntryFlashProtocolVersion;
                reply[position + 2] = 4;
                reply[position + 3] = protocol[0];
                reply[position + 4] = protocol[1];
                reply[position + 5] = application[0];
                reply[position + 6] = application[1];
                position += 7;
                entries++;
            }

            reply[head.Length] = (byte)entries;
            byte[] result = new byte[position];
            Array.Copy(reply, result, position);
            return result;
        }

        /// <summary>
        /// "NOKX", two status bytes (0 0 found, 0 1 not), the text length (big-endian 16 bits)
        /// and the ASCII text of the variable named after "NOKX" (NUL-terminated).
        /// </summary>
        private static byte[] Variable(PhoneState state, byte[] request)
        {
            int end = Array.IndexOf(request, (byte)0, 4);
            string name = Encoding.ASCII.GetString(request, 4, (end < 0 ? request.Length : end) - 4);
            string value = null;
            switch (name)
            {
                case "PHVERSION":
                    value = state.Get(PhoneValues.SwVersion);
                    break;
                case "PHTYPE":
                    value = state.Get(PhoneValues.TypeDesignator);
                    break;
                case "PHBTR":
                    value = state.Get(PhoneValues.BasicProductCode);
                    break;
                case "PHLPSN":
                    value = state.Get(PhoneValues.Psn);
                    break;
                case "PHHWID":
                    value = state.Get(PhoneValues.HwVersion);
                    break;
                case "PHCTR":
                    value = state.Get(PhoneValues.ProductCode);
                    break;
                case "PHMC":
                    value = state.Get(PhoneValues.ModuleCode);
                    break;
                case "PHIMEI":
                    value = state.Get(PhoneValues.Imei);
                    break;
            }

            byte[] text = Encoding.ASCII.GetBytes(value ?? string.Empty);
            byte[] payload = new byte[4 + text.Length];
            payload[1] = (byte)(value == null ? 1 : 0);
            payload[2] = (byte)(text.Length >> 8);
            payload[3] = (byte)text.Length;
            Array.Copy(text, 0, payload, 4, text.Length);
            return UefiDispatcher.Reply('X', payload);
        }

        /// <summary>
        /// Reads a "major.minor" value as two bytes; 0.0 when the profile has none.
        /// </summary>
        private static byte[] Version(PhoneState state, string name)
        {
            string value = state.Get(name);
            if (value == null)
            {
                return new byte[2];
            }

            string[] parts = value.Split('.');
            return new[] { byte.Parse(parts[0], CultureInfo.InvariantCulture), byte.Parse(parts[1], CultureInfo.InvariantCulture) };
        }

        private static void PutInt32(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }
    }
}
