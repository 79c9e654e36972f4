/*
 * Turns one returned subblock into a response object. It checks the ID word at offset 0, steps
 * past the length word at offset 2, and reads Status and Info as big-endian words from offsets 4
 * and 6.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    /// <summary>
    /// Parses the RF trigger response subblock, ID 0x1802, into Status and Info.
    /// </summary>
    public class FMRadioRXRFTriggerResponseConversion : INta2ResponseSubblockConverter
    {
        /// <summary>
        /// A new trace source is assigned here on every call, so only tracing state is kept between
        /// conversions.
        /// </summary>
        private MarvinTraceSource trace;
        #region INta2SubblockConverter Members

        public ResponseSubBlock ToResponseSublock(byte[] bytes)
        {
            System.Reflection.MethodBase currentMethod = System.Reflection.MethodInfo.GetCurrentMethod();
            trace = new MarvinTraceSource(currentMethod.DeclaringType.Namespace);

            trace.TraceInformation("{0} called.", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name);
            UInt32 i = 0;
            // The ID is read as an unsigned word, so IDs of 0x8000 and above still compare
            // correctly against 0x1802.
            UInt16 SubBlockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // Any other subblock ID raises InvalidDataException.
            if (SubBlockId != 0x1802)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, SubBlockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            // The length is skipped without a check. At least 8 input bytes are needed.
            UInt16 SubBlockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXRFTriggerResponse FMRadioRXRFTriggerResponse = new FMRadioRXRFTriggerResponse();
            // Status and Info are read as signed words, so a word of 0xFFFF gives a value of -1.
            FMRadioRXRFTriggerResponse.Status = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXRFTriggerResponse.Info = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);           
            return FMRadioRXRFTriggerResponse;
        }
        #endregion 
    }
}
