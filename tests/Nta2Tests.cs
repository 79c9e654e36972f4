/*
 * Sends FM radio block sequences through ChiNta2 to a simulated phone and checks the response of
 * each block. Each test calls Nta2, which plugs in a phone with the FmRadio values, discovers its
 * ISI link and initializes ChiNta2 with an IsiConverter. Sequence and the block helpers build the
 * request, and Dispose unplugs the phone afterwards. The cases are a passing sequence, a failing
 * block, a block no converter handles and a comment item.
 */
using System;
using Nokia.Chi.Product.DeviceStartup.Fuse;
using Nokia.Chi.Product.Nta2;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter;
using Nokia.NtaBlockLibrary;
using Nokia.NtaBlockLibrary.InstrumentSubBlocks;
using Xunit;

namespace ServiceTool.Tests
{
    /// <summary>
    /// NTA2: FM radio block sequences through discovery and ChiNta2, against a simulated
    /// phone whose FM receiver values each test writes.
    /// </summary>
    public class Nta2Tests : IDisposable
    {
        /// <summary>
        /// RSSI -42, and audio levels as frequency:level pairs, e.g. 1000:-10 means the phone
        /// reports level -10 at 1000.
        /// </summary>
        private const string FmRadio =
            "<FmRadioRssi>-42</FmRadioRssi><FmRadioAudioLevels>400:-12 1000:-10 3000:-11</FmRadioAudioLevels>";

        private static readonly TimeSpan Timeout = TimeSpan.FromMilliseconds(300);

        /// <summary>
        /// Set only when a test calls Nta2; Dispose checks for null so a test that never plugged a
        /// phone still ends cleanly.
        /// </summary>
        private PluggedPhone phone;

        /// <summary>
        /// Plugs in a phone with the given values, discovers it and opens ChiNta2 on its ISI link.
        /// </summary>
        private IChiNta2 Nta2(string values)
        {
            this.phone = new PluggedPhone("Wezen", values);
            IChiDeviceStartup startup = ChiDeviceStartup.CreateInstance();
            startup.Initialize();
            IChiNta2 nta2 = ChiNta2.CreateInstance(startup.WaitDeviceReady(1, ConnectionIdEnum.ISI, TimeSpan.FromSeconds(1)).ChiIsiConnection);
            nta2.Initialize(new IsiConverter());
            return nta2;
        }

        /// <summary>
        /// Unplugs the test's phone: the default profile applies again.
        /// </summary>
        public void Dispose()
        {
            if (this.phone != null)
            {
                this.phone.Dispose();
            }
        }

        /// <summary>
        /// Wraps each sub-block in its own BlockItem in the given order, which the response items
        /// follow.
        /// </summary>
        private static BlockSequence Sequence(short id, params SubBlock[] blocks)
        {
            BlockSequence sequence = new BlockSequence { Id = id };
            foreach (SubBlock block in blocks)
            {
                sequence.Items.Add(new BlockItem { SubBlock = block });
            }

            return sequence;
        }

        private static FMRadioRXRFTriggerRequest Trigger(short level)
        {
            // unchecked keeps the bit pattern of a negative level: -60 becomes 65476 as a ushort.
            return new FMRadioRXRFTriggerRequest { Frequency = 98000, TriggerLevel = unchecked((ushort)level), Timeout = 100 };
        }

        private static FMRadioRXRssiRequest Rssi()
        {
            return new FMRadioRXRssiRequest { Frequency = 98000, Time = 50 };
        }

        [Fact]
        public void FmRadioSequenceGivesTheResponsesOfEachBlock()
        {
            IChiNta2 nta2 = Nta2(FmRadio);
            FMRadioRXAudioMeasureRequest measure = new FMRadioRXAudioMeasureRequest { Frequency = 98000, Time = 50 };
            // Asked in the order 1000, 3000, 400; the measurements come back in that order with
            // the profile's levels -10, -11, -12.
            measure.AudioFrequencies.AddRange(new ushort[] { 1000, 3000, 400 });
            BlockSequence sequence = Sequence(
                7,
                Trigger(-60),
                Rssi(),
                new FMRadioRXAudioLoopRequest { Frequency = 98000, OutputChannel = (AudioChannel)1, Time = 50 },
                measure);

            BlockResponse response = nta2.SendSequenceRequest(sequence, Timeout);

            Assert.Equal(0, response.Status);
            // The response echoes the sequence Id 7 and has one item for each of the four blocks.
            Assert.Equal(7, response.Id);
            Assert.Equal(4, response.Items.Count);
            Assert.Equal(0, Assert.IsType<FMRadioRXRFTriggerResponse>(response.Items[0].SubBlock).Status);
            Assert.Equal(-42, Assert.IsType<FMRadioRXRssiResponse>(response.Items[1].SubBlock).RSSI);
            Assert.Equal(0, Assert.IsType<FMRadioRXAudioLoopResponse>(response.Items[2].SubBlock).Status);
            FMRadioRXAudioMeasureResponse audio = Assert.IsType<FMRadioRXAudioMeasureResponse>(response.Items[3].SubBlock);
            Assert.Equal(0, audio.Status);
            Assert.Equal(new ushort[] { 1000, 3000, 400 }, audio.AudioMeasurements.ConvertAll(p => p.AudioFrequency));
            Assert.Equal(new short[] { -10, -11, -12 }, audio.AudioMeasurements.ConvertAll(p => p.AudioLevel));
            Assert.All(audio.AudioMeasurements, p => Assert.Equal((AudioChannel)1, p.Channel));
            nta2.Release();
        }

        [Fact]
        public void FailedBlockFailsTheSequenceAndTheRestStillAnswer()
        {
            IChiNta2 nta2 = Nta2(FmRadio);

            // The trigger level is above the RSSI the phone receives.
            BlockResponse response = nta2.SendSequenceRequest(Sequence(3, Trigger(-30), Rssi()), Timeout);

            // One failed block makes the sequence status non-zero, yet each block still has its
            // response item.
            Assert.NotEqual(0, response.Status);
            Assert.Equal(2, response.Items.Count);
            Assert.NotEqual(0, ((ResponseSubBlock)response.Items[0].SubBlock).Status);
            Assert.Equal(-42, ((FMRadioRXRssiResponse)response.Items[1].SubBlock).RSSI);
            nta2.Release();
        }

        [Fact]
        public void BlockWithoutConverterIsRefusedBeforeSending()
        {
            IChiNta2 nta2 = Nta2(FmRadio);

            // The whole sequence is refused even though its first block, Rssi, has a converter.
            Assert.Throws<NotSupportedException>(() => nta2.SendSequenceRequest(Sequence(1, Rssi(), new UnknownBlock()), Timeout));
            // Nothing was sent: the phone has no reply waiting.
            Assert.Throws<TimeoutException>(() => nta2.WaitForResults(TimeSpan.FromMilliseconds(100)));
            nta2.Release();
        }

        [Fact]
        public void CommentItemIsNotSent()
        {
            IChiNta2 nta2 = Nta2(FmRadio);
            BlockSequence sequence = Sequence(2, Rssi(), Rssi());
            // An item with no SubBlock, only a HandleComment extension, placed between the two
            // RSSI blocks.
            BlockItem comment = new BlockItem();
            comment.InstrumentationParts.Add(new InstrumentExtension { InstrumentExtentionType = InstrumentExtensionType.HandleComment });
            sequence.Items.Insert(1, comment);

            BlockResponse response = nta2.SendSequenceRequest(sequence, Timeout);

            Assert.Equal(0, response.Status);
            // Only the two RSSI blocks are answered; the comment item gives no response item.
            Assert.Equal(2, response.Items.Count);
            Assert.All(response.Items, item => Assert.Equal(-42, ((FMRadioRXRssiResponse)item.SubBlock).RSSI));
            nta2.Release();
        }

        /// <summary>
        /// A block that no converter knows.
        /// </summary>
        private class UnknownBlock : SubBlock
        {
        }
    }
}
