/*
 * Serializes an FMRadioRXAudioLoopRequest into a fixed 20-byte ISI subblock. The layout is: id
 * 0x1805, length, a four-byte frequency, five two-byte fields, and two trailing zero bytes.
 * ToIsiMessage casts the incoming SubBlock, so any other subblock type throws
 * InvalidCastException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{    public class FMRadioRXAudioLoopRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Re-created on every ToIsiMessage call rather than once per converter.
        /// </summary>
        private MarvinTraceSource trace;
        #region INta2SubblockConverter Members
        /// <summary>
        /// ISI FM radio RX audio loop request
        ///</summary>        
        /// 
        /// <returns>subblock bytes</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            FMRadioRXAudioLoopRequest FMRadioRXAudioLoopRequest = (FMRadioRXAudioLoopRequest)subblock;
            // 4 * 5 = 20 bytes: 4 header + 4 frequency + 5 words (10) + 2 padding. The same value
            // is written into the length field, so that field covers the header too.
            UInt16 length = 4 * 5;
            Byte[] bytes = new Byte[length];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)0x1805);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)0x1805);
            bytes[i++] = HelperFunctions.MsOfWord(length);
            bytes[i++] = HelperFunctions.LsOfWord(length);

            // The frequency is written as four bytes through the HiByte, HMidByte, LMidByte and
            // LoByte helpers, in that order.
            bytes[i++] = HelperFunctions.HiByteOfDWord(FMRadioRXAudioLoopRequest.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(FMRadioRXAudioLoopRequest.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(FMRadioRXAudioLoopRequest.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(FMRadioRXAudioLoopRequest.Frequency);

            // Each remaining field is cast to ushort and written as two bytes, so only its low 16
            // bits are sent.
            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioLoopRequest.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioLoopRequest.RfSource);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioLoopRequest.OutputChannel);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioLoopRequest.OutputChannel);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioLoopRequest.OutputGain);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioLoopRequest.OutputGain);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioLoopRequest.Time);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioLoopRequest.Time);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXAudioLoopRequest.FM_Mode);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXAudioLoopRequest.FM_Mode);
            // These two zero bytes bring the written count to exactly 20, filling the array.
            bytes[i++] = 0;
            bytes[i++] = 0;
            return bytes;
        }       
        #endregion
    }
}
