using System;
using System.Collections.Generic;
using System.IO;
using Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation.Converter
{
    /// <summary>
    /// Picks the converter for each block: request blocks by their type, response sub-blocks by
    /// the sub-block id in their first two bytes. Holds the FM radio receiver converters.
    /// </summary>
    public class IsiConverter
    {
        private readonly Dictionary<Type, INta2SubblockConverter> requestConverters = new Dictionary<Type, INta2SubblockConverter>();
        private readonly Dictionary<ushort, INta2ResponseSubblockConverter> responseConverters = new Dictionary<ushort, INta2ResponseSubblockConverter>();

        /// <summary>
        /// Creates the converter with the FM radio receiver requests (sub-blocks 0x1801, 0x1803,
        /// 0x1805, 0x1807) and responses (0x1802, 0x1804, 0x1806, 0x1808).
        /// </summary>
        public IsiConverter()
        {
            this.requestConverters[typeof(FMRadioRXRFTriggerRequest)] = new FMRadioRXRFTriggerRequestConversion();
            this.requestConverters[typeof(FMRadioRXRssiRequest)] = new FMRadioRXRssiRequestConversion();
            this.requestConverters[typeof(FMRadioRXAudioLoopRequest)] = new FMRadioRXAudioLoopRequestConversion();
            this.requestConverters[typeof(FMRadioRXAudioMeasureRequest)] = new FMRadioRXAudioMeasureRequestConversion();
            this.responseConverters[0x1802] = new FMRadioRXRFTriggerResponseConversion();
            this.responseConverters[0x1804] = new FMRadioRXRssiResponseConversion();
            this.responseConverters[0x1806] = new FMRadioRXAudioLoopResponseConversion();
            this.responseConverters[0x1808] = new FMRadioRXAudioMeasureResponseConversion();
        }

        /// <summary>
        /// Converts a request block into its ISI sub-block bytes.
        /// </summary>
        /// <exception cref="NotSupportedException">No converter handles the block's type.</exception>
        public byte[] Block2Isi(SubBlock subBlock)
        {
            INta2SubblockConverter converter;
            if (subBlock == null || !this.requestConverters.TryGetValue(subBlock.GetType(), out converter))
            {
                throw new NotSupportedException("No ISI converter for block " + (subBlock == null ? "null" : subBlock.GetType().Name));
            }
            return converter.ToIsiMessage(subBlock);
        }

        /// <summary>
        /// Converts one ISI response sub-block (id, length, data) into its response block.
        /// </summary>
        /// <exception cref="InvalidDataException">No converter handles the sub-block id.</exception>
        public ResponseSubBlock IsiSubblockToBlockrespose(byte[] isiSubblock)
        {
            INta2ResponseSubblockConverter converter;
            ushort subBlockId = HelperFunctions.UMsLsToWord(isiSubblock[0], isiSubblock[1]);
            if (!this.responseConverters.TryGetValue(subBlockId, out converter))
            {
                throw new InvalidDataException(string.Format("No converter for response sub-block 0x{0:X4}", subBlockId));
            }
            return converter.ToResponseSublock(isiSubblock);
        }
    }
}
