/*
 * Decodes an FM radio RX audio loop reply subblock into an FMRadioRXAudioLoopResponse holding
 * Status and Info. It checks that the first two bytes carry id 0x1806, throwing
 * InvalidDataException otherwise, then reads the length word and the two result words.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class FMRadioRXAudioLoopResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// Re-created on every ToResponseSublock call.
        /// </summary>
        private MarvinTraceSource trace;
        #region INta2SubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            UInt32 i = 0;
            UInt16 SubBlockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // A mismatched id is traced as an error before the throw, so the received value
            // appears in the trace output.
            if (SubBlockId != 0x1806)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, SubBlockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            // Offsets are fixed: length at 2, Status at 4, Info at 6. The length value does not
            // change them, so the input needs at least 8 bytes.
            UInt16 SubBlockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXAudioLoopResponse FMRadioRXAudioLoopResponse = new FMRadioRXAudioLoopResponse();
            // Status and Info are read through the signed MsLsToWord, so words of 0x8000 and above
            // become negative after the cast to int.
            FMRadioRXAudioLoopResponse.Status = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXAudioLoopResponse.Info = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);           
            return FMRadioRXAudioLoopResponse;
        }
        #endregion 
    }
}
