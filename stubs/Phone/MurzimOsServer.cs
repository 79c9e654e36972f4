// Part of the simulated phone (stand-in for a real phone): what the OS of a Murzim phone answers
// for the product views: NCSD's product information reads (JSON-RPC), the reboot to UEFI
// (JSON-RPC) and the test server's mode change (ISI MTC_STATE_REQ).
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Stubs.Phone
{
    /// <summary>
    /// NCSD reads give {"key": value} from the profile value of the same name; RebootToUefi
    /// moves the phone to the Boot Manager; MTC_STATE_REQ sets DeviceState and TargetState.
    /// </summary>
    internal static class MurzimOsServer
    {
        /// <summary>Life timer (time the phone has been on), e.g. 0123:45.</summary>
        internal const string LifeTimer = "LifeTimer";

        private const byte StateReq = 1;
        private const byte StateResp = 100;
        private const byte MtcOk = 0;
        private const byte MtcNotAllowed = 2;

        /// <summary>MTC state numbers by mode name, as MtcServer reads them.</summary>
        private static readonly Dictionary<byte, string> Modes = new Dictionary<byte, string>
        {
            { 0, "PowerOff" },
            { 1, "Normal" },
            { 4, "Test" },
            { 5, "Local" },
        };

        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            foreach (string name in new[] { PhoneValues.TypeDesignator, PhoneValues.ProductCode, PhoneValues.ModuleCode, PhoneValues.ModemSwVersion, LifeTimer })
            {
                string value = name;
                phone.JsonRpc.Register("Read" + value, parameters =>
                {
                    string text = state.Get(value);
                    if (text == null)
                    {
                        throw new JsonRpcErrorException(JsonRpcDispatcher.ValueNotAvailable, "Value not available");
                    }

                    JObject result = new JObject();
                    result[value] = text;
                    return result;
                });
            }

            phone.JsonRpc.Register("RebootToUefi", parameters =>
            {
                phone.Uefi.Mode = PhoneMode.BootManager;
                return new JObject();
            });

            // Request: [0] the mode, [1] filler. Reply: [0] status.
            phone.Isi.Register(MtcServer.Resource, StateReq, data =>
            {
                string mode;
                if (data.Length < 1 || !Modes.TryGetValue(data[0], out mode))
                {
                    return new IsiReply(StateResp, new[] { MtcNotAllowed });
                }

                state.Set(PhoneValues.DeviceState, mode);
                state.Set(PhoneValues.TargetState, mode);
                return new IsiReply(StateResp, new[] { MtcOk });
            });
        }
    }
}
