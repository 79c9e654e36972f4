/*
 * Decodes an FM radio RX RSSI reply subblock (id 0x1804) into an FMRadioRXRssiResponse carrying
 * Status, Info and RSSI. All three are read at fixed offsets after the 4-byte header.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class FMRadioRXRssiResponseConversion : INta2ResponseSubblockConverter
    {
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
            // Any other id is traced as an error and rejected with InvalidDataException.
            if (SubBlockId != 0x1804)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, SubBlockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }
            // Offsets do not depend on the length word: Status at 4, Info at 6, RSSI at 8. The
            // input therefore needs at least 10 bytes.
            UInt16 SubBlockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXRssiResponse FMRadioRXRssiResponse = new FMRadioRXRssiResponse();
            FMRadioRXRssiResponse.Status = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            FMRadioRXRssiResponse.Info = (int)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // RSSI is kept as a signed 16-bit value, so negative readings survive the cast to
            // short.
            FMRadioRXRssiResponse.RSSI = (short)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);           
            return FMRadioRXRssiResponse;
        }
        #endregion 
    }
}
