/*
 * Checks the ISI message layer without a phone: building a message from XML when no generated
 * class exists, schema validation, binary encoding and decoding, version lookups and trace output.
 * Each test stands alone, except that the trace test uses the TraceManager singleton and switches
 * tracing off again in finally.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Xml;
using Nokia.Marvin.Utilities;
using Nokia.RD.MessageAPI;
using Nokia.RD.MessageAPI.Base.BinaryCodec;
using Nokia.RD.MessageAPI.MessageXml;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// The ISI message API and tracing.
    /// </summary>
    public class MessageApiTests
    {
        /// <summary>
        /// A serial number read request with one field and one subblock. The Target field holds
        /// both a symbolic value and a RawValue child.
        /// </summary>
        private const string MessageXmlText =
            "<IsiMessage Function=\"Request\" Name=\"INFO_SERIAL_NUMBER_READ_REQ\">" +
            "<Resource>PN_PHONE_INFO</Resource><TransactionId>5</TransactionId>" +
            "<MessageId>INFO_SERIAL_NUMBER_READ_REQ</MessageId>" +
            "<Field Name=\"Target\">INFO_SN_IMEI_PLAIN<RawValue>0x41</RawValue></Field>" +
            "<Subblock Name=\"INFO_SB_SN_IMEI_PLAIN\"><SubblockId>INFO_SB_SN_IMEI_PLAIN</SubblockId>" +
            "<Field Name=\"Imei\">123456789012345</Field></Subblock>" +
            "</IsiMessage>";

        [Fact]
        public void CreateMessageWithoutGeneratedClassGivesXmlOnlyMessageWithItsFields()
        {
            // No generated class exists for this message, so the factory falls back to an
            // XmlOnlyMessage. Its Error names the missing constructor, and the header values still
            // come through as strings.
            XmlOnlyMessage message = Assert.IsType<XmlOnlyMessage>(new MessageAPIFactory().CreateMessage(MessageXmlText));

            Assert.Equal("PN_PHONE_INFO", message.Resource);
            Assert.Equal("5", message.TransactionId);
            Assert.Equal("INFO_SERIAL_NUMBER_READ_REQ", message.MessageId);
            Assert.StartsWith("Couldn't find Constructor: 'PhoneInfo", message.Error);

            MessageXmlIsiMessage xml = Loader.MessageXmlIsiMessageFactory(MessageXmlText);
            // FieldRaw returns the RawValue child, not the symbolic text before it.
            Assert.Equal("0x41", xml.FieldRaw("Target"));
            Assert.Single(xml.Subblocks);
            SubblockXml subblock = xml.Subblock("INFO_SB_SN_IMEI_PLAIN");
            Assert.Equal("INFO_SB_SN_IMEI_PLAIN", subblock.SubblockId);
            Assert.Equal("123456789012345", subblock.Field("Imei"));
        }

        [Fact]
        public void SchemaAcceptsMessageXmlAndRejectsOtherXml()
        {
            // Neither factory may throw; both the wrapped form and the bare message are accepted.
            Loader.MessageXmlFactory("<MessageXml>" + MessageXmlText + "</MessageXml>");
            Loader.MessageXmlIsiMessageFactory(MessageXmlText);

            Type loader = typeof(Loader);
            // The loader's singleton is reached through a non-public static property, and
            // ValidateString is then invoked on it by reflection.
            object instance = loader.GetProperty("Singleton", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Action<string> validate = text => loader.GetMethod("ValidateString").Invoke(instance, new object[] { text });

            validate("<MessageXml>" + MessageXmlText + "</MessageXml>");
            // Reflection wraps the validator's exception in TargetInvocationException, so the
            // XmlException is checked as the inner exception.
            Exception rejected = Assert.Throws<System.Reflection.TargetInvocationException>(
                () => validate("<MessageXml><IsiMessage><Unknown/></IsiMessage></MessageXml>"));
            Assert.IsType<XmlException>(rejected.InnerException);
        }

        [Fact]
        public void BinaryCodecRoundTripsHeaderSubblockNumbersAndString()
        {
            BinaryEncoder encoder = new BinaryEncoder();
            // The decoder is later given the same header arguments and checks them on the way
            // back.
            encoder.EncodeIsiHeader(0x1B, 8, 0x00, 8, 0x02);
            encoder.EncodeNumber(0x1234, 16, true);
            encoder.EncodeSubblockHeader(8, 0x41);
            // Reserves an 8-bit length slot for the subblock, which EndBlock("SB_LENGTH") fills
            // once the contents are written.
            encoder.AddReference("SB_LENGTH", 8, true);
            encoder.EncodeAsciiString("AB", false);
            encoder.EncodeAsciiString("CD", true);
            encoder.EncodeNumber(0x7F, 8, true);
            // Blocks close innermost first: the subblock, then the whole message.
            encoder.EndBlock("SB_LENGTH");
            encoder.EndBlock("PHONET_MESSAGE_LENGTH");
            byte[] data = encoder.BinaryData;

            BinaryDecoder decoder = new BinaryDecoder(data);
            decoder.DecodeIsiHeader(0x1B, 8, 0x00, 8, 0x02);
            Assert.Equal(0x1234, decoder.DecodeNumber(16, false));
            decoder.DecodeSubblockHeader(8, 0x41);
            // The decoder reads the length byte itself and registers it, so EndBlock can compare
            // it with the bytes actually consumed.
            decoder.AddReference("SB_LENGTH", decoder.DecodeNumber(8, false));
            Assert.Equal("AB", decoder.DecodeAsciiString(false, 2));
            Assert.Equal("CD", decoder.DecodeAsciiString(true, 2));
            Assert.Equal(0x7F, decoder.DecodeNumber(8, false));
            decoder.EndBlock("SB_LENGTH");
            decoder.EndBlock("PHONET_MESSAGE_LENGTH");
            // True only when every byte has been consumed; leftover bytes would fail this.
            Assert.True(decoder.IsExhausted());
        }

        [Fact]
        public void DecoderRefusesValueOutOfRangeAndWrongBlockLength()
        {
            BinaryDecoder decoder = new BinaryDecoder(new byte[] { 0x09, 0x02 });
            // The first byte, 0x09, is 9, outside the allowed range 0 to 5, so decoding throws
            // instead of returning a value.
            Assert.Throws<BinaryCodecOutOfRange>(() => decoder.DecodeNumber(8, true, false, 0, 5, new long[0]));

            // This subblock declares a length of 5 while the whole buffer holds only 3 bytes, so
            // the check at EndBlock fails.
            decoder = new BinaryDecoder(new byte[] { 0x41, 0x05, 0x00 });
            decoder.DecodeSubblockHeader(8, 0x41);
            decoder.AddReference("SB_LENGTH", decoder.DecodeNumber(8, false));
            Assert.Throws<BinaryCodecInvalidLength>(() => decoder.EndBlock("SB_LENGTH"));
        }

        [Fact]
        public void IsiVersionsParseCompareAndPickVersionedClass()
        {
            // The text form round-trips with zero padding. Comparison goes by major then minor
            // number: 001.009 < 002.005 < 003.000.
            IsiVersion version = new IsiVersion("002.005");
            Assert.Equal("002.005", version.ToString());
            Assert.True(new IsiVersion("001.009") < version);
            Assert.True(new IsiVersion("003.000") > version);
            Assert.True(new IsiVersion(2, 5) == version);

            // Each entry's version works as an upper bound. 002.005 is past 002.000, so the first
            // entry at or above it, 003.000, gives Message_V2.
            IsiVersionClass[] table =
            {
                new IsiVersionClass("002.000", "Message_V1", "PN_TEST"),
                new IsiVersionClass("003.000", "Message_V2", "PN_TEST")
            };
            Assert.Equal("Message_V2", version.FindClass(table));
            // 003.001 is above every entry, so no class fits and FindClass throws.
            Assert.Throws<ArgumentException>(() => new IsiVersion("003.001").FindClass(table));
        }

        [Fact]
        public void MarvinTraceSourceWritesThroughTheTraceManagersListener()
        {
            StringWriter output = new StringWriter();
            // Output goes into an in-memory writer so it can be searched after Flush.
            TraceManager.Instance.Listener = new TextWriterTraceListener(output);
            try
            {
                TraceManager.Instance.EnableTracing(true);
                MarvinTraceSource source = new MarvinTraceSource("MessageApiTests");
                source.TraceError("failed {0}", 42);
                source.Flush();
                // The listener writes the usual line shape: source name, event type, id 0, then
                // the formatted message.
                Assert.Contains("MessageApiTests Error: 0 : failed 42", output.ToString());
            }
            finally
            {
                // Tracing is switched off even when an assertion fails, so later users of the
                // singleton don't keep writing to this listener.
                TraceManager.Instance.EnableTracing(false);
            }
        }
    }
}
