// Part of the simulated phone (stand-in for a real phone): the ISI MTC server (resource 0x15),
// the phone's mode.
using System;
using System.Collections.Generic;

namespace Stubs.Phone
{
    /// <summary>
    /// MTC_STATE_QUERY_REQ, answered from DeviceState and TargetState.
    /// </summary>
    internal static class MtcServer
    {
        internal const byte Resource = 0x15;

        private const byte StateQueryReq = 0x02;
        private const byte StateQueryResp = 101;

        /// <summary>MTC state numbers by mode name.</summary>
        private static readonly Dictionary<string, byte> Modes = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
        {
            { "PowerOff", 0 },
            { "Normal", 1 },
            { "Test", 4 },
            { "Local", 5 },
        };

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;

            // Reply: [0] current state, [1] target state.
            phone.Isi.Register(Resource, StateQueryReq, data =>
            {
                string current = state.Get(PhoneValues.DeviceState);
                byte currentMode;
                if (current == null || !Modes.TryGetValue(current, out currentMode))
                {
                    return null;
                }

                byte targetMode;
                if (!Modes.TryGetValue(state.Get(PhoneValues.TargetState) ?? current, out targetMode))
                {
                    targetMode = currentMode;
                }

                return new IsiReply(StateQueryResp, new byte[] { currentMode, targetMode });
            });
        }
    }
}
