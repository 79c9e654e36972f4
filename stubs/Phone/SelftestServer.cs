// Part of the simulated phone (stand-in for a real phone): the ISI self test server (resource
// 0x35): the phone's self tests with names, results, detailed results and descriptions.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// ST_* requests, answered from the profile's &lt;Selftest&gt; entries: id, name, result
    /// (the ST_* result code the test gives when it runs), friendlyName, description, method,
    /// dataDescription, detailedData (bytes), extendedType (bit8, string, bit16 or bit32) and
    /// extendedData (numbers, or the text for string). A test that has not run reads as not
    /// executed.
    /// </summary>
    internal static class SelftestServer
    {
        internal const byte Resource = 0x35;

        private const byte RunReq = 0x00;
        private const byte ResultsGetReq = 0x02;
        private const byte ListGetReq = 0x04;
        private const byte NamesGetReq = 0x06;
        private const byte DetailedResultsGetReq = 0x08;
        private const byte ExtendedReq = 0xA0;
        private const byte ExtendedNamesGetReq = 0xA2;

        private const byte Ok = 0x00;
        private const byte NotExecuted = 0x03;
        private const byte WrongOrMissingId = 0x08;

        private const byte ListSubBlock = 0x00;
        private const byte ResultSubBlock = 0x01;
        private const byte NameSubBlock = 0x02;
        private const byte DetailedResultsSubBlock = 0x03;
        private const byte ExtendedResultsSubBlock = 0x07;

        private const byte Empty = 0xFF;

        /// <summary>Extended data types (ST_DATA_TYPE_*) by profile name.</summary>
        private static readonly Dictionary<string, byte> DataTypes = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
        {
            { "bit8", 0x00 },
            { "string", 0x01 },
            { "bit16", 0x02 },
            { "bit32", 0x03 },
        };

        /// <summary>Description sub-blocks (ST_SB_SELFTEST_*) by profile attribute.</summary>
        private static readonly KeyValuePair<byte, string>[] Descriptions =
        {
            new KeyValuePair<byte, string>(0x0B, "description"),
            new KeyValuePair<byte, string>(0x0C, "method"),
            new KeyValuePair<byte, string>(0x0D, "dataDescription"),
        };

        internal static void Register(SimulatedPhone phone)
        {
            List<XmlElement> tests = ProfileEntries.All(phone.Profile, "Selftest");
            Dictionary<int, byte> results = new Dictionary<int, byte>();

            Func<int, XmlElement> find = id => tests.Find(t => ProfileEntries.Number(t.GetAttribute("id"), -1) == id);
            Func<int, byte> run = id =>
            {
                results[id] = (byte)ProfileEntries.Number(find(id).GetAttribute("result"), Ok);
                return results[id];
            };
            Func<int, byte> result = id => results.ContainsKey(id) ? results[id] : NotExecuted;

            // Requests name their tests by an action ([0] action, [1] 0; all the phone's tests) or
            // as a list ([0] 0, [1] 1, [2] 0, [3] length, [4] count, [5] 0, [6…] ids).
            // Results reply: [0] result, [1] count, per test [1, 4, id, result].
            phone.Isi.Register(Resource, RunReq, data =>
                Results(0x01, Requested(data, tests), find, run));
            phone.Isi.Register(Resource, ResultsGetReq, data =>
                Results(0x03, Requested(data, tests), find, result));

            // Reply: [0] result, [1] 1, [0, length, count, 0, ids…, padding].
            phone.Isi.Register(Resource, ListGetReq, data =>
            {
                List<int> ids = Requested(data, tests);
                List<byte> reply = new List<byte> { Ok, 1, ListSubBlock, 0, (byte)ids.Count, 0 };
                ids.ForEach(id => reply.Add((byte)id));
                ProfileEntries.Pad(reply, 2);
                reply[3] = (byte)(reply.Count - 2);
                return new IsiReply(0x05, reply);
            });

            // Reply: [0] result, [1] count, per test [2, length, id, name length with its zero,
            // name, 0, padding]; an unknown id gets an empty name.
            phone.Isi.Register(Resource, NamesGetReq, data =>
            {
                List<int> ids = Requested(data, tests);
                List<byte> reply = new List<byte> { Ok, (byte)ids.Count };
                foreach (int id in ids)
                {
                    XmlElement test = find(id);
                    if (test == null)
                    {
                        reply[0] = WrongOrMissingId;
                    }

                    string name = test == null ? string.Empty : test.GetAttribute("name");
                    int start = reply.Count;
                    reply.AddRange(new byte[] { NameSubBlock, 0, (byte)id, (byte)(name.Length + 1) });
                    reply.AddRange(Encoding.ASCII.GetBytes(name));
                    reply.Add(0);
                    ProfileEntries.Pad(reply, start);
                    reply[start + 1] = (byte)(reply.Count - start);
                }

                return new IsiReply(0x07, reply);
            });

            // Request: [0] test id, [1] 0; the test runs if it has not run yet. Reply: [0] result,
            // [1] count, [3, length, id, data length, data…, padding].
            phone.Isi.Register(Resource, DetailedResultsGetReq, data =>
            {
                XmlElement test = data.Length > 0 ? find(data[0]) : null;
                if (test == null)
                {
                    return new IsiReply(0x09, new byte[] { WrongOrMissingId, 0 });
                }

                byte testResult = results.ContainsKey(data[0]) ? results[data[0]] : run(data[0]);
                List<int> detailed = ProfileEntries.Numbers(test.GetAttribute("detailedData"));
                List<byte> reply = new List<byte> { testResult, 1, DetailedResultsSubBlock, 0, data[0], (byte)detailed.Count };
                detailed.ForEach(value => reply.Add((byte)value));
                ProfileEntries.Pad(reply, 2);
                reply[3] = (byte)(reply.Count - 2);
                return new IsiReply(0x09, reply);
            });

            // Request: a list of one id, [1] 1 to run the test first. Reply: [0] result, [1] 1,
            // [7, length, 0, 0, 0, id, test result, data type, count, data…, padding]; 16-bit
            // data starts two bytes and 32-bit data four bytes after the count.
            phone.Isi.Register(Resource, ExtendedReq, data =>
            {
                if (data.Length < 7)
                {
                    return null;
                }

                int id = data[6];
                XmlElement test = find(id);
                List<byte> reply = new List<byte> { Ok, 1, ExtendedResultsSubBlock, 0, 0, 0, 0, (byte)id };
                if (test == null)
                {
                    reply[0] = WrongOrMissingId;
                    reply.AddRange(new byte[] { WrongOrMissingId, Empty, 0 });
                }
                else
                {
                    byte testResult = data[1] == 1 ? run(id) : result(id);
                    byte type;
                    if (testResult == NotExecuted || !DataTypes.TryGetValue(test.GetAttribute("extendedType"), out type))
                    {
                        reply.AddRange(new byte[] { testResult, Empty, 0 });
                    }
                    else
                    {
                        reply.Add(testResult);
                        reply.Add(type);
                        AddExtendedData(reply, type, test.GetAttribute("extendedData"));
                    }
                }

                ProfileEntries.Pad(reply, 2);
                reply[3] = (byte)(reply.Count - 2);
                return new IsiReply(0xA1, reply);
            });

            // Request: [0] test id. Reply: [0] result, [1] count, sub-blocks [id (2 bytes),
            // length (2 bytes), 0, ...]: the friendly name as [name length, name, 0], the other
            // texts as [0, text length (2 bytes), text, 0]; each padded.
            phone.Isi.Register(Resource, ExtendedNamesGetReq, data =>
            {
                XmlElement test = data.Length > 0 ? find(data[0]) : null;
                if (test == null)
                {
                    return new IsiReply(0xA3, new byte[] { WrongOrMissingId, 0 });
                }

                List<byte> reply = new List<byte> { Ok, 0 };
                AddDescription(reply, 0x0A, test.GetAttribute("friendlyName"), false);
                foreach (KeyValuePair<byte, string> description in Descriptions)
                {
                    AddDescription(reply, description.Key, test.GetAttribute(description.Value), true);
                }

                return new IsiReply(0xA3, reply);
            });
        }

        /// <summary>
        /// Gets the test ids a request names: its list, or every test of the phone.
        /// </summary>
        private static List<int> Requested(byte[] data, List<XmlElement> tests)
        {
            List<int> ids = new List<int>();
            if (data.Length > 0 && data[0] == 0)
            {
                for (int i = 0; data.Length > 4 && i < data[4] && 6 + i < data.Length; i++)
                {
                    ids.Add(data[6 + i]);
                }
            }
            else
            {
                tests.ForEach(test => ids.Add(ProfileEntries.Number(test.GetAttribute("id"), 0)));
            }

            return ids;
        }

        private static IsiReply Results(byte messageId, List<int> ids, Func<int, XmlElement> find, Func<int, byte> resultOf)
        {
            List<byte> reply = new List<byte> { Ok, (byte)ids.Count };
            foreach (int id in ids)
            {
                byte testResult = WrongOrMissingId;
                if (find(id) != null)
                {
                    testResult = resultOf(id);
                }
                else
                {
                    reply[0] = WrongOrMissingId;
                }

                reply.AddRange(new byte[] { ResultSubBlock, 4, (byte)id, testResult });
            }

            return new IsiReply(messageId, reply);
        }

        private static void AddExtendedData(List<byte> reply, byte type, string text)
        {
            if (type == 0x01)
            {
                reply.Add((byte)(text.Length + 1));
                reply.AddRange(Encoding.ASCII.GetBytes(text));
                reply.Add(0);
                return;
            }

            List<int> values = ProfileEntries.Numbers(text);
            reply.Add((byte)values.Count);
            int size = type == 0x00 ? 1 : type == 0x02 ? 2 : 4;
            reply.AddRange(new byte[size - 1]);
            foreach (int value in values)
            {
                for (int shift = (size - 1) * 8; shift >= 0; shift -= 8)
                {
                    reply.Add((byte)(value >> shift));
                }
            }
        }

        private static void AddDescription(List<byte> reply, byte id, string text, bool longText)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            int start = reply.Count;
            reply.AddRange(new byte[] { 0, id, 0, 0, 0 });
            if (longText)
            {
                reply.Add(0);
                ProfileEntries.AddWord(reply, text.Length + 1);
            }
            else
            {
                reply.Add((byte)(text.Length + 1));
            }

            reply.AddRange(Encoding.ASCII.GetBytes(text));
            reply.Add(0);
            ProfileEntries.Pad(reply, start);
            reply[start + 2] = (byte)((reply.Count - start) >> 8);
            reply[start + 3] = (byte)(reply.Count - start);
            reply[1]++;
        }
    }
}
