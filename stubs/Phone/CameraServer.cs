// Part of the simulated phone (stand-in for a real phone): the camera test of the test server
// (SOS test resource 0x58): pictures sent in parts and camera test results.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// TS_CAMERA_TEST_REQ, answered from the profile's &lt;Camera id image&gt; entries: image
    /// names the picture file (relative to the profile), and &lt;Result block values&gt; entries
    /// inside give the test result sub-blocks (block 0x13, 0x24, 0x25 and 0x26 hold 32-bit
    /// values, 0x28 16-bit values; 0x26 is preceded by its value count). A capture (0x26) takes
    /// the camera's picture and gives its results; a fetch (0x2C) sends the last picture in parts;
    /// 0x2D reads the last results.
    /// </summary>
    internal static class CameraServer
    {
        /// <summary>Image bytes sent per part.</summary>
        internal const int PartLength = 256;

        private const byte CameraTestReq = 0x13;
        private const byte CameraTestResp = 0x14;
        private const byte Capture = 0x26;
        private const byte Fetch = 0x2C;
        private const byte ReadResult = 0x2D;
        private const byte CameraSubBlock = 0xFA;
        private const byte ResultSubBlock = 0x0D;

        private const byte TestOk = 0;
        private const byte TestIllegalParameter = 2;
        private const byte TestNoTestData = 5;
        private const byte TestContinues = 14;
        private const byte TestEndOfData = 15;

        internal static void Register(SimulatedPhone phone)
        {
            XmlElement captured = null;
            byte[] picture = null;

            phone.Isi.Register(CommonServer.SosTestResource, CameraTestReq, data =>
            {
                if (ProfileEntries.All(phone.Profile, "Camera").Count == 0 || data.Length < 2)
                {
                    return null;
                }

                switch (data[0])
                {
                    case Capture:
                        // Request: [0] 0x26, [1] sub-block count, [0xFA, 4, camera id, 0], flash
                        // and test configuration sub-blocks. Reply: [0] status.
                        XmlElement camera = null;
                        for (int i = 0, offset = 2; i < data[1] && offset + 2 < data.Length; i++, offset += Math.Max(4, (int)data[offset + 1]))
                        {
                            if (data[offset] == CameraSubBlock)
                            {
                                camera = ProfileEntries.Find(phone.Profile, "Camera", "id", data[offset + 2]);
                            }
                        }

                        if (camera == null)
                        {
                            return new IsiReply(CameraTestResp, new byte[] { TestIllegalParameter, 0 });
                        }

                        captured = camera;
                        picture = File.ReadAllBytes(ProfileEntries.FilePath(camera, camera.GetAttribute("image")));
                        return new IsiReply(CameraTestResp, new byte[] { TestOk, 0 });
                    case Fetch:
                        return Parts(picture);
                    case ReadResult:
                        return Results(captured);
                    default:
                        return new IsiReply(CameraTestResp, new byte[] { TestIllegalParameter, 0 });
                }
            });
        }

        /// <summary>
        /// The picture in parts: [0] status, [1] 1, [2] 0, [3] 0x2C, [4..5] part length,
        /// [6] 14 more parts follow or 15 last part, [7] 0, [8..9] image bytes in the part,
        /// [10..13] their address in the image, [14…] the bytes.
        /// </summary>
        private static IsiReply Parts(byte[] picture)
        {
            byte[] image = picture ?? new byte[0];
            IsiReply first = null;
            int address = 0;
            do
            {
                int length = Math.Min(PartLength, image.Length - address);
                List<byte> part = new List<byte> { picture == null ? TestNoTestData : TestOk, 1, 0, Fetch, 0, 0 };
                part.Add(address + length < image.Length ? TestContinues : TestEndOfData);
                part.Add(0);
                ProfileEntries.AddWord(part, length);
                ProfileEntries.AddDWord(part, address);
                for (int i = 0; i < length; i++)
                {
                    part.Add(image[address + i]);
                }

                part[4] = (byte)((part.Count - 2) >> 8);
                part[5] = (byte)(part.Count - 2);
                IsiReply reply = new IsiReply(CameraTestResp, part);
                if (first == null)
                {
                    first = reply;
                }
                else
                {
                    first.Following.Add(reply);
                }

                address += length;
            }
            while (address < image.Length);

            return first;
        }

        /// <summary>
        /// The results of the last capture: [0] status, [1] 1, [0x0D, length, camera id,
        /// block count, blocks [id, length, value count, 0, values…]].
        /// </summary>
        private static IsiReply Results(XmlElement camera)
        {
            if (camera == null)
            {
                return new IsiReply(CameraTestResp, new byte[] { TestNoTestData, 0 });
            }

            List<XmlElement> blocks = ProfileEntries.All(camera, "Result");
            List<byte> reply = new List<byte> { TestOk, 1, ResultSubBlock, 0, (byte)ProfileEntries.Number(camera.GetAttribute("id"), 0), (byte)blocks.Count };
            foreach (XmlElement block in blocks)
            {
                int id = ProfileEntries.Number(block.GetAttribute("block"), 0);
                List<int> values = ProfileEntries.Numbers(block.GetAttribute("values"));
                int start = reply.Count;
                reply.AddRange(new byte[] { (byte)id, 0, (byte)values.Count, 0 });
                foreach (int value in values)
                {
                    if (id == 0x28)
                    {
                        ProfileEntries.AddWord(reply, value);
                    }
                    else
                    {
                        ProfileEntries.AddDWord(reply, value);
                    }
                }

                reply[start + 1] = (byte)(reply.Count - start);
            }

            reply[3] = (byte)(reply.Count - 2);
            return new IsiReply(CameraTestResp, reply);
        }
    }
}
