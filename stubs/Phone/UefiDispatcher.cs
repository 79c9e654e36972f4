// Part of the simulated phone (stand-in for a real phone): the UEFI side of a Murzim phone. It
// answers raw UEFI commands ("NOK" and a command letter) while the phone runs a UEFI application;
// which one runs (the mode) decides which commands it answers.
using System;
using System.Collections.Generic;

namespace Stubs.Phone
{
    /// <summary>
    /// What a Murzim phone runs: the phone OS (it answers JSON-RPC) or one of its UEFI
    /// applications (they answer raw commands). The profile's &lt;Mode&gt; value gives the mode the
    /// phone starts in; without one it starts in the OS.
    /// </summary>
    public enum PhoneMode
    {
        /// <summary>The phone OS.</summary>
        Os,

        /// <summary>The UEFI Boot Manager.</summary>
        BootManager,

        /// <summary>The UEFI Phone Info App.</summary>
        PhoneInfoApp,

        /// <summary>The UEFI flashing application.</summary>
        FlashApp,

        /// <summary>USB mass storage; nothing is answered.</summary>
        MassStorage,
    }

    /// <summary>
    /// Answers one raw command; gives the reply, null for none.
    /// </summary>
    public delegate byte[] UefiHandler(byte[] request);

    /// <summary>
    /// Finds the handler for a raw command by the mode and the command letter (byte 3).
    /// </summary>
    public sealed class UefiDispatcher
    {
        /// <summary>
        /// Name of the state value that holds the mode.
        /// </summary>
        public const string ModeValue = "Mode";

        private readonly Dictionary<string, UefiHandler> handlers = new Dictionary<string, UefiHandler>();
        private readonly PhoneState state;

        internal UefiDispatcher(PhoneState state)
        {
            this.state = state;
        }

        /// <summary>
        /// Gets or sets the mode the phone is in.
        /// </summary>
        public PhoneMode Mode
        {
            get
            {
                string mode = this.state.Get(ModeValue);
                return string.IsNullOrEmpty(mode) ? PhoneMode.Os : (PhoneMode)Enum.Parse(typeof(PhoneMode), mode, true);
            }

            set
            {
                this.state.Set(ModeValue, value.ToString());
            }
        }

        /// <summary>
        /// Adds the answer to one command letter in one mode.
        /// </summary>
        public void Register(PhoneMode mode, char command, UefiHandler handler)
        {
            this.handlers[mode + ":" + command] = handler;
        }

        /// <summary>
        /// Answers a raw command in the current mode; anything else gets no reply.
        /// </summary>
        internal byte[] Dispatch(byte[] request)
        {
            UefiHandler handler;
            if (request.Length < 4 || request[0] != 'N' || request[1] != 'O' || request[2] != 'K'
                || !this.handlers.TryGetValue(this.Mode + ":" + (char)request[3], out handler))
            {
                return null;
            }

            return handler(request);
        }

        /// <summary>
        /// Builds a reply: "NOK", the command letter and the payload.
        /// </summary>
        public static byte[] Reply(char command, params byte[] payload)
        {
            byte[] reply = new byte[4 + payload.Length];
            reply[0] = (byte)'N';
            reply[1] = (byte)'O';
            reply[2] = (byte)'K';
            reply[3] = (byte)command;
            Array.Copy(payload, 0, reply, 4, payload.Length);
            return reply;
        }
    }
}
