/*
 * Serializes an FMRadioRXAudioMeasureRequest into an ISI subblock with id 0x1807. The subblock has
 * a 16-byte fixed part (header, frequency, RF source, time, two zero bytes, count of audio
 * frequencies), then one two-byte word per audio frequency, padded to a multiple of 4. The length
 * written into the header is the padded size.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class FMRadioRXAudioMeasureRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;

        #region INta2SubblockConverter Members
        /// <summary>
        /// ISI FM radio RX audio measure request
        ///</summary>        
        /// 
        /// <returns>subblock bytes</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            FMRadioRXAudioMeasureRequest FMRadioRXAudioMeasureRequest = (FMRadioRXAudioMeasureRequest)subblock;
            // 16 fixed bytes plus 2 per frequency. That sum is always even, so rest is 0 or 2, and
            // adding rest rounds the length up to a multiple of 4. Example: 3 frequencies give 22,
            // rest 2, length 24; 2 frequencies give 20 with no padding.
            uint length = (uint)(16 + 2 * FMRadioRXAudioMeasureRequest.NumOfAudioFrequencies);

            uint rest = length % 4;
            length = length + rest;
            Byte[] bytes = new Byte[length];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)0x1807);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)0x1807);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)length);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)length);

            bytes[i++] = HelperFunctions.HiByteOfDWord(FMRadioRXAudioMeasureRequest.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(FMRadioRXAudioMeasureRequest.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(FMRadioRXAudioMeasureRequest.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(FMRadioRXAudioMeasureRequest.Frequency);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioMeasureRequest.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioMeasureRequest.RfSource);
            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioMeasureRequest.Time);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioMeasureRequest.Time);
            // Two zero bytes here keep the fixed part at 16 bytes, so the count field lands at
            // offsets 14-15.
            bytes[i++] = 0;
            bytes[i++] = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioMeasureRequest.NumOfAudioFrequencies);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioMeasureRequest.NumOfAudioFrequencies);

            // The words come from the AudioFrequencies collection, while the array size and the
            // count field come from NumOfAudioFrequencies.
            foreach (ushort AudioFrequency in FMRadioRXAudioMeasureRequest.AudioFrequencies)
            {
                bytes[i++] = HelperFunctions.MsOfWord((ushort)AudioFrequency);
                bytes[i++] = HelperFunctions.LsOfWord((ushort)AudioFrequency);
            }
            if (rest != 0)
            {
                // With rest 2 the loop runs once and writes the 2 padding zero bytes. For 3
                // frequencies that gives 16 + 6 + 2 = 24 bytes.
                for (int j = 1; j < rest; j++)
                {
                    bytes[i++] = 0;
                    bytes[i++] = 0;
                }
            }

            return bytes;
        }
        #endregion
    }
}
