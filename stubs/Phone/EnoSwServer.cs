// Part of the simulated phone (stand-in for a real phone): the JSON-RPC methods of the ENO
// software information, answered from and written to the phone's state.
using Newtonsoft.Json.Linq;

namespace Stubs.Phone
{
    /// <summary>
    /// Read* methods give {"key": value}; Write* methods take {"key": value} in their params.
    /// </summary>
    internal static class EnoSwServer
    {
        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            AddRead(phone, state, "ReadPsn", "Psn", PhoneValues.Psn);
            AddRead(phone, state, "ReadHWVersion", "HWVersion", PhoneValues.HwVersion);
            AddRead(phone, state, "ReadSwVersion", "SwVersion", PhoneValues.SwVersion);
            AddRead(phone, state, "ReadSerialNumber", "SerialNumber", PhoneValues.Imei);
            AddRead(phone, state, "ReadBasicProductCode", "BasicProductCode", PhoneValues.BasicProductCode);
            AddRead(phone, state, "ReadEnoSwVersion", "EnoSwVersion", PhoneValues.EnoswVersion);
            AddWrite(phone, state, "WritePsn", "Psn", PhoneValues.Psn);
            AddWrite(phone, state, "WriteHWVersion", "HWVersion", PhoneValues.HwVersion);
            AddWrite(phone, state, "WriteBasicProductCode", "BasicProductCode", PhoneValues.BasicProductCode);
        }

        private static void AddRead(SimulatedPhone phone, PhoneState state, string method, string key, string name)
        {
            phone.JsonRpc.Register(method, parameters =>
            {
                string value = state.Get(name);
                if (value == null)
                {
                    throw new JsonRpcErrorException(JsonRpcDispatcher.ValueNotAvailable, "Value not available");
                }

                JObject result = new JObject();
                result[key] = value;
                return result;
            });
        }

        private static void AddWrite(SimulatedPhone phone, PhoneState state, string method, string key, string name)
        {
            phone.JsonRpc.Register(method, parameters =>
            {
                JToken value = parameters == null ? null : parameters[key];
                if (value == null || value.Type != JTokenType.String)
                {
                    throw new JsonRpcErrorException(-32602, "Invalid params");
                }

                state.Set(name, (string)value);
                return new JObject();
            });
        }
    }
}
