/*
 * Serializes an FMRadioRXRFTriggerRequest into a fixed 16-byte ISI subblock with id 0x1801. The
 * layout is: header, four-byte frequency, RF source, trigger level, timeout, and two trailing zero
 * bytes. Any other SubBlock type fails the cast with InvalidCastException.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{    public class FMRadioRXRFTriggerRequestConversion : INta2SubblockConverter
    {
        /// <summary>
        /// Re-created on every ToIsiMessage call.
        /// </summary>
        private MarvinTraceSource trace;
        #region INta2SubblockConverter Members
        /// <summary>
        /// ISI FM radio RF trigger start request
        ///</summary>        
        /// 
        /// <returns>subblock bytes</returns>
        public byte[] ToIsiMessage(SubBlock subblock)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            FMRadioRXRFTriggerRequest FMRadioRXRFTriggerRequest = (FMRadioRXRFTriggerRequest)subblock;
            // 4*4 = 16: 4 header + 4 frequency + 3 words (6) + 2 padding. The header's length
            // field carries this full size.
            UInt16 length = 4*4;
            Byte[] bytes = new Byte[length];
            int i = 0;
            bytes[i++] = HelperFunctions.MsOfWord((ushort)0x1801);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)0x1801);
            bytes[i++] = HelperFunctions.MsOfWord(length);
            bytes[i++] = HelperFunctions.LsOfWord(length);

            bytes[i++] = HelperFunctions.HiByteOfDWord(FMRadioRXRFTriggerRequest.Frequency);
            bytes[i++] = HelperFunctions.HMidByteOfDWord(FMRadioRXRFTriggerRequest.Frequency);
            bytes[i++] = HelperFunctions.LMidByteOfDWord(FMRadioRXRFTriggerRequest.Frequency);
            bytes[i++] = HelperFunctions.LoByteOfDWord(FMRadioRXRFTriggerRequest.Frequency);

            // RfSource is cast to ushort, while TriggerLevel and Timeout go to the helpers without
            // a cast.
            bytes[i++] = HelperFunctions.MsOfWord((ushort)FMRadioRXRFTriggerRequest.RfSource);
            bytes[i++] = HelperFunctions.LsOfWord((ushort)FMRadioRXRFTriggerRequest.RfSource);

            bytes[i++] = HelperFunctions.MsOfWord(FMRadioRXRFTriggerRequest.TriggerLevel);
            bytes[i++] = HelperFunctions.LsOfWord(FMRadioRXRFTriggerRequest.TriggerLevel);

            bytes[i++] = HelperFunctions.MsOfWord(FMRadioRXRFTriggerRequest.Timeout);
            bytes[i++] = HelperFunctions.LsOfWord(FMRadioRXRFTriggerRequest.Timeout);
            // These zero bytes fill the last two slots, so all 16 bytes are written.
            bytes[i++] = 0;
            bytes[i++] = 0;
            return bytes;
        }       
        #endregion
    }
}
