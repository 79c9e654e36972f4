/*
 * Serializes an FMRadioRXRssiRequest into a fixed 12-byte ISI subblock with id 0x1803. The layout
 * is: header, four-byte frequency, RF source, and time. These 12 bytes fill the array exactly, so
 * no padding bytes follow.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class FMRadioRXRssiRequestConversion : INta2SubblockConverter
    {
        private MarvinTraceSource trace;
        #region INta2SubblockConverter Members
        /// <summary>
        /// ISI FM radio RX RSSI request
        ///</summary>        
        /// 
        /// <returns>subblock bytes</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            // The cast throws InvalidCastException for any other SubBlock type.
            FMRadioRXRssiRequest FMRadioRXRssiRequest = (FMRadioRXRssiRequest)subblock;
            // 12 = 4 header + 4 frequency + 2 RF source + 2 time. The same value is also written
            // as the length field.
            UInt16 length = 12;
            Byte[] bytes = new Byte[length];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)0x1803);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)0x1803);
            bytes[i++] = HelperFunctions.MsOfWord(length);
            bytes[i++] = HelperFunctions.LsOfWord(length);

            bytes[i++] = HelperFunctions.HiByteOfDWord(FMRadioRXRssiRequest.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(FMRadioRXRssiRequest.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(FMRadioRXRssiRequest.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(FMRadioRXRssiRequest.Frequency);

            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXRssiRequest.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXRssiRequest.RfSource);
            // Time is cast to ushort, so only its low 16 bits are sent.
            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXRssiRequest.Time);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXRssiRequest.Time);
            return bytes;
        }       
        #endregion
    }
}
