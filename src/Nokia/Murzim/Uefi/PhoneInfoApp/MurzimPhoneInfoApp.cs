/*
 * Queries a phone-side UEFI application over a raw messaging channel. A singleton is built from a
 * connection, and Initialize then creates the messaging instance that every command uses, so it
 * must run first. Each Read method sends a fixed ASCII query ending in a zero byte and passes the
 * reply to ReadVariable, which reads a big-endian length and the text after it. Two commands are
 * sent without awaiting a reply. InfoQuery decodes a reply read at fixed byte positions into a
 * PiaInfoQuery.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Nokia.Murzim.Connectivity;
using Nokia.Murzim.Connectivity.RawMessaging;
using Nokia.Murzim.Diagnostics;
using Nokia.Murzim.GenericBaseFeature;
using Nokia.Murzim.Uefi.BootManager;
using Nokia.WindowsPhone8.Definitions.Uefi;

namespace Nokia.Murzim.Uefi.PhoneInfoApp
{
    public interface IMurzimPhoneInfoApp : IInitializable, IReleasable
    {
        void ContinueBoot();
        void DisableTimeouts();
        string ReadVersion();
        string ReadTypeDesignator();
        string ReadBasicTransceiverCode();
        string ReadPsn();
        string ReadHwId();
        string ReadProductCode();
        string ReadModuleCode();
        string ReadImei();
        PiaInfoQuery InfoQuery();
    }

    /// <summary>
    /// Instances come from CreateInstance rather than the protected constructor, so
    /// GenericSingleton controls which instance exists.
    /// </summary>
    public class MurzimPhoneInfoApp : GenericSingleton<IMurzimPhoneInfoApp>, IMurzimPhoneInfoApp
    {
        /// <summary>
        /// Null until Initialize runs and again after Release; every command dereferences it.
        /// </summary>
        IMurzimRawMessaging murzimRawMessaging;

        protected MurzimPhoneInfoApp(IMurzimConnection murzimConnection)
            : base(murzimConnection)
        {}

        public static IMurzimPhoneInfoApp CreateInstance(IMurzimConnection murzimConnection)
        {
            return GenericSingleton<IMurzimPhoneInfoApp>.CreateInstance<MurzimPhoneInfoApp>(murzimConnection);
        }

        #region IInitializable

        /// <summary>
        /// Returns at once when already initialized, so repeated calls do not create a second
        /// messaging instance.
        /// </summary>
        public void Initialize()
        {
            if (Initialized)
                return;

            base.Initialize();

            // Uses the connection held by the base class, after base.Initialize has run.
            murzimRawMessaging = MurzimRawMessaging.CreateInstance(MurzimConnection);
            murzimRawMessaging.Initialize();
        }

        #endregion

        /// <summary>
        /// Sends a four-byte command and waits only for the send, up to 500 ms; no reply is read. A
        /// failure is logged and rethrown unchanged.
        /// </summary>
        public void ContinueBoot()
        {
            byte[] continueBootFromUefiApp = {(byte)'N',(byte)'O',(byte)'K',(byte)'A'};
            try
            {
                murzimRawMessaging.Send(continueBootFromUefiApp, TimeSpan.FromMilliseconds(500));
            }
            catch (Exception ex)
            {
                Tracer<MurzimPhoneInfoApp>.WriteError(ex, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        /// <summary>
        /// Same send-only pattern as ContinueBoot, differing only in the fourth byte.
        /// </summary>
        public void DisableTimeouts()
        {
            byte[] disableTimersCommand = {(byte)'N',(byte)'O',(byte)'K',(byte)'D'};
            try
            {
                murzimRawMessaging.Send(disableTimersCommand, TimeSpan.FromMilliseconds(500));
            }
            catch (Exception ex)
            {
                Tracer<MurzimPhoneInfoApp>.WriteError(ex, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        /// <summary>
        /// The trailing zero byte ends the name in the query; the other Read methods build their
        /// queries the same way.
        /// </summary>
        public string ReadVersion()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'V', (byte)'E', (byte)'R', (byte)'S', (byte)'I', (byte)'O', (byte)'N', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadTypeDesignator()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'T', (byte)'Y', (byte)'P', (byte)'E', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadBasicTransceiverCode()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'B', (byte)'T', (byte)'R', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadPsn()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'L', (byte)'P', (byte)'S', (byte)'N', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadHwId()
        {
            //N O K X P H H W I D.
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'H', (byte)'W', (byte)'I', (byte)'D', (byte)0x00 };
            return ReadVariable(query);
        }

        public string ReadProductCode()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'C', (byte)'T', (byte)'R', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadModuleCode()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'M', (byte)'C', (byte)0x00 };

            return ReadVariable(query);
        }

        public string ReadImei()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'X', (byte)'P', (byte)'H', (byte)'I', (byte)'M', (byte)'E', (byte)'I', (byte)0x00 };

            return ReadVariable(query);
        }

        /// <summary>
        /// Unlike the Read methods, this query has no zero terminator, and the reply is read at
        /// fixed offsets instead of through a length field.
        /// </summary>
        public PiaInfoQuery InfoQuery()
        {
            byte[] query = { (byte)'N', (byte)'O', (byte)'K', (byte)'V'};

            try
            {
                byte[] response = murzimRawMessaging.SendAndReceive(query, TimeSpan.FromMilliseconds(500));

                // Byte 3 of the reply must echo the last query byte; otherwise
                // InvalidResponseException is thrown, which the catch below logs again and
                // rethrows.
                if (response[3] != (byte)'V')
                {
                    Tracer<MurzimPhoneInfoApp>.WriteError(MethodBase.GetCurrentMethod().Name + ": Invalid message id received. Id: " + response[3]);
                    throw new InvalidResponseException("Invalid response from device, incorrect message id");
                }

                PiaInfoQuery info = new PiaInfoQuery();
                // Byte 5 is cast straight to the enum, so a value outside its defined members is
                // kept without error.
                info.UefiApp = (WindowsPhone8UefiApp)response[5];
                // Formatting the byte in invariant culture and parsing it back yields its numeric
                // value, e.g. byte 2 gives 2; bytes 6 to 9 fill protocol major, protocol minor,
                // application major and application minor in that order.
                info.PiaProtocolVersion.Major = int.Parse(response[6].ToString(CultureInfo.InvariantCulture));
                info.PiaProtocolVersion.Minor = int.Parse(response[7].ToString(CultureInfo.InvariantCulture));
                info.PiaApplicationVersion.Major = int.Parse(response[8].ToString(CultureInfo.InvariantCulture));
                info.PiaApplicationVersion.Minor = int.Parse(response[9].ToString(CultureInfo.InvariantCulture));

                return info;
            }
            catch (Exception ex)
            {
                Tracer<MurzimPhoneInfoApp>.WriteError(ex, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }
        }

        /// <summary>
        /// Sends the query with a 500 ms timeout and returns the reply's text payload.
        /// </summary>
        private string ReadVariable(byte[] variable)
        {
            byte[] response;
            int variableLength;

            try
            {
                response = murzimRawMessaging.SendAndReceive(variable, TimeSpan.FromMilliseconds(500));

                // Bytes 6 and 7 form a big-endian length: 0x00 and 0x0C give 12, so bytes 8 to 19
                // are decoded below.
                variableLength = response[6] << 8 | response[7];

                // Both bytes are unsigned, so only a zero length reaches this branch.
                if (variableLength <= 0)
                {
                    Tracer<MurzimPhoneInfoApp>.WriteInformation(MethodBase.GetCurrentMethod().Name + ": Invalid response from device, incorrect message length: " + variableLength);
                    throw new InvalidResponseException("Invalid response from device, incorrect message length");
                }
            }
            catch (Exception ex)
            {
                Tracer<MurzimPhoneInfoApp>.WriteError(ex, MethodBase.GetCurrentMethod().Name + ": Message send failed");
                throw;
            }

            // This runs outside the try, so an exception from a reply shorter than 8 plus the
            // length is not logged here.
            var data = Encoding.ASCII.GetString(response, 8, variableLength);
            // Trailing NUL padding is removed, so "ABC\0\0" returns "ABC".
            return data.TrimEnd('\0');
        }

        /// <summary>
        /// Explicit interface implementation that forwards to the parameterless Release.
        /// </summary>
        void IReleasable.Release()
        {
            Release();
        }

        /// <summary>
        /// The Released guard makes a repeated release a no-op. The messaging instance is released
        /// only on an explicit release that the base permits, and base.Release is called at the end
        /// of every call that gets past the guard.
        /// </summary>
        protected override void Release(bool release)
        {
            if (Released)
                return;
            if (release && CanReleaseInheritedInstance)
            {
                if(murzimRawMessaging != null)
                {
                    murzimRawMessaging.Release();
                    // Clearing the field means a later call cannot release the same instance
                    // twice.
                    murzimRawMessaging = null;
                }
            }

            base.Release(release);
        }
    }
}
