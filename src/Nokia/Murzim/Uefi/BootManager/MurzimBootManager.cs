/*
 * Drives a device's boot manager over a raw message channel. Each command sends a fixed four-byte
 * message, and the query methods read fields out of the reply by byte position. Initialize creates
 * the one IMurzimRawMessaging instance that every command uses, and Release frees it, so
 * Initialize must run before any command. Most commands use a 500 ms timeout, while InfoQuery uses
 * 2000 ms. Every command logs a failure through Tracer and then rethrows the original exception.
 */
using System;
using System.Globalization;
using System.Reflection;

using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.RawMessaging;
using Nokia.Murzim.Diagnostics;
using Nokia.Murzim.GenericBaseFeature;

using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Uefi.BootManager
{
    public class MurzimBootManager : GenericSingleton<IMurzimBootManager>, IMurzimBootManager
    {
        #region Constructors
        protected MurzimBootManager(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {
            // Does nothing.
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Hides the base CreateInstance and passes MurzimBootManager as the concrete type, so
        /// construction with the protected constructor goes through the generic base.
        /// </summary>
        public static new IMurzimBootManager CreateInstance(IMurzimConnection murzimConnection)
        {
            return GenericSingleton<IMurzimBootManager>.CreateInstance<MurzimBootManager>(murzimConnection);
        }
        #endregion

        /// <summary>
        /// Returns early when already initialized, so a second call does not create another raw
        /// messaging instance. base.Initialize runs first, and then the messaging instance is
        /// created on the same MurzimConnection and initialized.
        /// </summary>
        public void Initialize()
        {
            if (this.Initialized)
            {
                return;
            }
            base.Initialize();
            this.murzimRawMessaging = MurzimRawMessaging.CreateInstance(this.MurzimConnection);
            this.murzimRawMessaging.Initialize();
        }

        public void RebootToMassStorage()
        {
            // Send does not wait for a reply. Any failure is logged with the method name and
            // rethrown with throw;, so the caller sees the original exception and stack trace.
            try
            {
                this.murzimRawMessaging.Send(new byte[] { 78, 79, 75, 77 }, TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        public void RebootToFlashApp()
        {
            try
            {
                this.murzimRawMessaging.Send(new byte[] { 78, 79, 75, 83 }, TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }

        }

        public void RebootToPhoneInfoApp()
        {
            try
            {
                this.murzimRawMessaging.Send(new byte[] { 78, 79, 75, 80 }, TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }

        }

        public void ContinueBoot()
        {
            try
            {
                this.murzimRawMessaging.Send(new byte[] { 78, 79, 75, 65 }, TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        public void Reboot()
        {
            try
            {
                this.murzimRawMessaging.Send(new byte[] { 78, 79, 75, 82 }, TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        public void Shutdown()
        {
            try
            {
                // SendAndReceive returns the device reply, unlike the plain Send used by the
                // reboot commands.
                byte[] response = murzimRawMessaging.SendAndReceive(new byte[] { 78, 79, 75, 84 }, TimeSpan.FromMilliseconds(500.0));

                // Byte 3 is checked only for logging, and any other value is ignored. A reply
                // shorter than four bytes throws IndexOutOfRangeException, which the catch logs
                // and rethrows.
                if ((char)response[3] == 'T')
                {
                    Tracer<MurzimBootManager>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": USB cable removal indicated from device.");
                }
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        public void DisableTimeouts()
        {
            try
            {
                byte[] response = murzimRawMessaging.SendAndReceive(new byte[] { 78, 79, 75, 68 }, TimeSpan.FromMilliseconds(500.0));
                // Unlike BatteryStatus, a mismatch here is only logged as an error, and the method
                // still returns normally.
                if ((char)response[3] == 'D')
                {
                    Tracer<MurzimBootManager>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": DisableTimeouts command successful.");
                }
                else
                {
                    Tracer<MurzimBootManager>.WriteError(MethodBase.GetCurrentMethod().Name + ": DisableTimeouts command failed.");
                }
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        public BatteryStatus BatteryStatus()
        {
            // Created before the try and filled field by field as the reply is parsed.
            BatteryStatus batteryStatus = new BatteryStatus();
            try
            {
                byte[] response =
                    this.murzimRawMessaging.SendAndReceive(new byte[] { 78, 79, 75, 67 },
                                                           TimeSpan.FromMilliseconds(500.0));
                // This check throws inside the try, so the specific error is logged here and then
                // logged again by the catch below before it reaches the caller.
                if (response[3] != (byte)'C')
                {
                    Tracer<MurzimBootManager>.WriteError(MethodBase.GetCurrentMethod().Name + ": Invalid message id received. Id: " + response[3]);
                    throw new InvalidResponseException("Invalid response from device, incorrect message id");
                }

                // Byte 4 is a result code, and any nonzero value makes the query fail.
                if (response[4] != 0)
                {
                    Tracer<MurzimBootManager>.WriteError(MethodBase.GetCurrentMethod().Name + ": BatteryStatus query from BootMgr failed, result: " + response[4]);
                    throw new InvalidResponseException("Invalid response from device, BatteryStatus query failed");
                }

                // Formatting the byte as a decimal string and parsing it back gives the plain byte
                // value, 0 to 255. For example, byte 0x4B becomes 75.
                batteryStatus.ChargingPercent =
                    int.Parse(response[5].ToString(CultureInfo.InvariantCulture));

                // Bytes 6 to 9 hold a big-endian signed 32-bit value. On little-endian hosts they
                // are reversed in place so BitConverter reads it correctly: 00 00 01 F4 becomes F4
                // 01 00 00 and reads as 500. This changes the response array itself.
                if (BitConverter.IsLittleEndian)
                {
                    Array.Reverse(response, 6, 4);
                }
                batteryStatus.ChargingCurrent =
                    BitConverter.ToInt32(response, 6);

                return batteryStatus;
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }


        public BootManagerInfoQuery InfoQuery()
        {
            try
            {
                // Uses the 2000 ms SendAndReceiveTimeout, which is longer than the 500 ms used by
                // the other commands.
                byte[] response = this.murzimRawMessaging.SendAndReceive(new byte[] { 78, 79, 75, 86 }, TimeSpan.FromMilliseconds(SendAndReceiveTimeout));
                if (response[3] != (byte)'V')
                {
                    Tracer<MurzimBootManager>.WriteError(MethodBase.GetCurrentMethod().Name + ": Invalid message id received. Id: " + response[3]);
                    throw new InvalidResponseException("Invalid response from device, incorrect message id");
                }
                BootManagerInfoQuery bootManagerInfo = new BootManagerInfoQuery();
                // Byte 5 is cast straight to the enum, so a value the enum does not define is kept
                // as it is and raises no error.
                bootManagerInfo.UefiApp = ((WindowsPhone8UefiApp)response[5]);

                // Bytes 6 to 9 are single-byte major and minor numbers: first the boot manager
                // protocol version, then the application version.
                bootManagerInfo.BootManagerProtocolVersion.Major = int.Parse(response[6].ToString(CultureInfo.InvariantCulture));
                bootManagerInfo.BootManagerProtocolVersion.Minor = int.Parse(response[7].ToString(CultureInfo.InvariantCulture));
                bootManagerInfo.BootManagerApplicationVersion.Major = int.Parse(response[8].ToString(CultureInfo.InvariantCulture));
                bootManagerInfo.BootManagerApplicationVersion.Minor = int.Parse(response[9].ToString(CultureInfo.InvariantCulture));


                // Byte 10 gives the number of entries. Each entry starts at lastPosition with a
                // one-byte type and a two-byte big-endian payload length, then its payload.
                int lastPosition = 11;
                for (int pos1 = 0; pos1 < response[10]; pos1++)
                {
                    // An unknown entry type is skipped using its header length, so later entries
                    // are still parsed.
                    switch ((UefiValues)response[lastPosition])
                    {
                        case UefiValues.BootManagerBlockSize:
                            // Skips the one-byte type and the two-byte length, then reads a
                            // four-byte big-endian block size, reversed in place on little-endian
                            // hosts. The position then moves by the four bytes it read, not by the
                            // entry's length field.
                            lastPosition += 3;

                            if (BitConverter.IsLittleEndian)
                            {
                                Array.Reverse(response, lastPosition, 4);
                            }
                            bootManagerInfo.BlockTransferSize = BitConverter.ToInt32(response, lastPosition);
                            lastPosition += 4;
                            break;
                        case UefiValues.FlashProtocolVersion:
                            // After the header, four single bytes give the flash app protocol
                            // major and minor, then the application major and minor. Each read
                            // advances the position by one.
                            lastPosition += 3;
                            bootManagerInfo.FlashAppProtocolVersion.Major = short.Parse(response[lastPosition].ToString(CultureInfo.InvariantCulture));
                            ++lastPosition;
                            bootManagerInfo.FlashAppProtocolVersion.Minor = short.Parse(response[lastPosition].ToString(CultureInfo.InvariantCulture));
                            ++lastPosition;
                            bootManagerInfo.FlashAppApplicationVersion.Major = short.Parse(response[lastPosition].ToString(CultureInfo.InvariantCulture));
                            ++lastPosition;
                            bootManagerInfo.FlashAppApplicationVersion.Minor = short.Parse(response[lastPosition].ToString(CultureInfo.InvariantCulture));
                            ++lastPosition;
                            break;
                        default:
                            // The two length bytes are combined big-endian. For length bytes 0x01
                            // 0x02 the payload is 258 bytes, so the position moves by 3 + 258 =
                            // 261 to the next entry's type byte.
                            lastPosition += 3 + ((response[lastPosition + 1] << 8) | response[lastPosition + 2]);
                            break;

                    }

                }
                return bootManagerInfo;
            }
            catch (Exception exception)
            {
                Tracer<MurzimBootManager>.WriteError(exception, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        /// <summary>
        /// Returns at once if already released. The messaging instance is released only when
        /// releasing is true and the base allows it. The field is then set to null so a later call
        /// does not release it twice. base.Release runs on every path that gets past the first
        /// check.
        /// </summary>
        protected override void Release(bool releasing)
        {
            if (this.Released)
            {
                return;
            }
            if (releasing && (base.CanReleaseInheritedInstance))
            {
                if (murzimRawMessaging != null)
                {
                    this.murzimRawMessaging.Release();
                    this.murzimRawMessaging = null;
                }
            }
            base.Release(releasing);
        }
        /// <summary>
        /// The explicit IReleasable implementation forwards to the base class's parameterless
        /// Release rather than to the protected overload above.
        /// </summary>
        void IReleasable.Release()
        {
            base.Release();
        }

        #region Private constants
        /// <summary>
        /// Timeout in milliseconds for send and receive operations
        /// </summary>
        private const double SendAndReceiveTimeout = 2000.0;
        #endregion

        #region Private fields
        /// <summary>
        /// Null until Initialize and null again after Release. Every command dereferences it, so
        /// Initialize must run first.
        /// </summary>
        private IMurzimRawMessaging murzimRawMessaging;
        #endregion

    }
}
