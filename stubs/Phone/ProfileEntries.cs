// Part of the simulated phone (stand-in for a real phone): reading the lists of a profile
// (self tests, touch events, SIM slots, cameras, ...) and writing big-endian numbers into replies.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Stubs.Phone
{
    /// <summary>
    /// Helpers for the servers that answer from lists of profile entries, such as
    /// &lt;Selftest id="1" name="..."/&gt;. Numbers are decimal or hexadecimal with "0x".
    /// </summary>
    internal static class ProfileEntries
    {
        /// <summary>
        /// Gets the entries of one kind: the profile's elements of that name, at any depth.
        /// </summary>
        internal static List<XmlElement> All(XmlElement parent, string name)
        {
            List<XmlElement> entries = new List<XmlElement>();
            foreach (XmlNode node in parent.GetElementsByTagName(name))
            {
                entries.Add((XmlElement)node);
            }

            return entries;
        }

        /// <summary>
        /// Gets the first entry of that name whose attribute has the value, null for none.
        /// </summary>
        internal static XmlElement Find(XmlElement parent, string name, string attribute, int value)
        {
            foreach (XmlElement entry in All(parent, name))
            {
                if (Number(entry.GetAttribute(attribute), -1) == value)
                {
                    return entry;
                }
            }

            return null;
        }

        /// <summary>
        /// Reads a number; an empty or missing text gives the default.
        /// </summary>
        internal static int Number(string text, int defaultValue)
        {
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }

            text = text.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return (int)uint.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }

            return int.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a list of numbers separated by spaces or commas.
        /// </summary>
        internal static List<int> Numbers(string text)
        {
            List<int> numbers = new List<int>();
            foreach (string item in (text ?? string.Empty).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                numbers.Add(Number(item, 0));
            }

            return numbers;
        }

        /// <summary>
        /// Gets the full path of a file named in the profile, relative to the profile's folder.
        /// </summary>
        internal static string FilePath(XmlElement entry, string fileName)
        {
            string folder = Path.GetDirectoryName(new Uri(entry.OwnerDocument.BaseURI).LocalPath);
            return Path.Combine(folder, fileName);
        }

        /// <summary>
        /// Appends a 16-bit number, most significant byte first.
        /// </summary>
        internal static void AddWord(List<byte> data, int value)
        {
            data.Add((byte)(value >> 8));
            data.Add((byte)value);
        }

        /// <summary>
        /// Appends a 32-bit number, most significant byte first.
        /// </summary>
        internal static void AddDWord(List<byte> data, int value)
        {
            data.Add((byte)(value >> 24));
            data.Add((byte)(value >> 16));
            data.Add((byte)(value >> 8));
            data.Add((byte)value);
        }

        /// <summary>
        /// Reads a 32-bit number, most significant byte first.
        /// </summary>
        internal static int DWord(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        /// <summary>
        /// Pads the data with zeros up to a multiple of four bytes from the given start.
        /// </summary>
        internal static void Pad(List<byte> data, int start)
        {
            while ((data.Count - start) % 4 != 0)
            {
                data.Add(0);
            }
        }
    }
}
