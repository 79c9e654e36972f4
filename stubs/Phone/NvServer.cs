// Part of the simulated phone (stand-in for a real phone): the JSON-RPC NV item and EFS file
// methods of a Murzim phone, answered from and written to the phone's state. Byte lists travel
// as JSON arrays of numbers; in the state (and the profile) they are hex text, e.g.
// <Nv.550>0A0B</Nv.550>.
using System;
using System.Globalization;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs.Phone
{
    /// <summary>
    /// ReadNVData, WriteNVData, ReadEFSData, WriteEFSData, DeleteEFSData and FlushNVData.
    /// </summary>
    internal static class NvServer
    {
        internal static void Register(SimulatedPhone phone)
        {
            PhoneState state = phone.State;
            phone.JsonRpc.Register("ReadNVData", parameters =>
                Bytes("NVData", Stored(state, MurzimValues.NvItemPrefix + Id(parameters), "NV item not found")));
            phone.JsonRpc.Register("WriteNVData", parameters =>
            {
                state.Set(MurzimValues.NvItemPrefix + Id(parameters), Hex.ToText(Data(parameters, "NVData")));
                return new JObject();
            });
            phone.JsonRpc.Register("ReadEFSData", parameters =>
                Bytes("EFSData", Stored(state, MurzimValues.EfsFilePrefix + FilePath(parameters), "EFS file not found")));
            phone.JsonRpc.Register("WriteEFSData", parameters =>
            {
                string path = FilePath(parameters);
                state.Set(MurzimValues.EfsFilePrefix + path, Hex.ToText(Data(parameters, "Data")));
                state.Set(MurzimValues.EfsTypePrefix + path, (string)parameters["ItemType"]);
                return new JObject();
            });
            phone.JsonRpc.Register("DeleteEFSData", parameters =>
            {
                string name = MurzimValues.EfsFilePrefix + FilePath(parameters);
                Stored(state, name, "EFS file not found");
                state.Set(name, null);
                return new JObject();
            });
            phone.JsonRpc.Register("FlushNVData", parameters =>
            {
                state.Set(MurzimValues.NvFlushed, "true");
                return new JObject();
            });
        }

        private static byte[] Stored(PhoneState state, string name, string notFound)
        {
            string value = state.Get(name);
            if (value == null)
            {
                throw new JsonRpcErrorException(JsonRpcDispatcher.ValueNotAvailable, notFound);
            }

            return Hex.ToBytes(value);
        }

        private static JObject Bytes(string key, byte[] bytes)
        {
            JObject result = new JObject();
            result[key] = new JArray(Array.ConvertAll(bytes, b => (object)(int)b));
            return result;
        }

        private static int Id(JObject parameters)
        {
            JToken id = parameters == null ? null : parameters["ID"];
            if (id == null || id.Type != JTokenType.Integer)
            {
                throw new JsonRpcErrorException(-32602, "Invalid params");
            }

            return (int)id;
        }

        private static string FilePath(JObject parameters)
        {
            JToken path = parameters == null ? null : parameters["FilePath"];
            if (path == null || path.Type != JTokenType.String)
            {
                throw new JsonRpcErrorException(-32602, "Invalid params");
            }

            return (string)path;
        }

        private static byte[] Data(JObject parameters, string key)
        {
            JArray data = parameters == null ? null : parameters[key] as JArray;
            if (data == null)
            {
                throw new JsonRpcErrorException(-32602, "Invalid params");
            }

            return data.ToObject<byte[]>();
        }
    }

    /// <summary>
    /// Bytes as hex text and back.
    /// </summary>
    internal static class Hex
    {
        internal static string ToText(byte[] bytes)
        {
            StringBuilder text = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                text.Append(b.ToString("X2", CultureInfo.InvariantCulture));
            }

            return text.ToString();
        }

        internal static byte[] ToBytes(string text)
        {
            text = text.Replace(" ", string.Empty);
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return bytes;
        }
    }
}
