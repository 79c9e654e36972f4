/*
 * Decodes an FM radio RX audio measure reply subblock (id 0x1808) into an
 * FMRadioRXAudioMeasureResponse with Status, Info and one AudioPoint per measured result. Fields
 * are read at fixed offsets: a 4-byte header, the status and info words, 2 padding bytes, a result
 * count, then 8-byte result records. A wrong id throws InvalidDataException after an error trace.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Nokia.Marvin.Utilities;
using Nokia.Chi.Product.Nta2.Nokia.Nta2.IsiAdaptation;
using Nokia.NtaBlockLibrary;

namespace Nokia.Chi.Product.Nta2.Nokia.IsiAdaptation.Conversions
{
    public class FMRadioRXAudioMeasureResponseConversion : INta2ResponseSubblockConverter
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

            UInt16 SubBlockId = 0;
            UInt16 SubBlockLength = 0;
            UInt16 status = 0;
            UInt16 info = 0;
            int numberOfResults = 0;
            List<UInt16> audioFrequencies = new List<ushort>();
            List<AudioPoint> audioMeasurements = new List<AudioPoint>();

            SubBlockId = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            // Any id other than 0x1808 is traced as an error and rejected with
            // InvalidDataException.
            if (SubBlockId != 0x1808)
            {
                trace.TraceError("In {0}, there is wrong subblock id reseived: 0x{1:X}", System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Name, SubBlockId);
                throw new System.IO.InvalidDataException("Wrong subblock id reseived");
            }

            SubBlockLength = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            status = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;
            info = HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            // Padding
            i += 2;
            // The result count sits at offset 10. It is read as a signed word, so a value of
            // 0x8000 or more becomes negative and the loop below does not run.
            numberOfResults = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
            i += 2;

            // Each record is 8 bytes: frequency, signed level, a channel word cast to
            // AudioChannel, and 2 skipped bytes. Example: with 2 results, records start at 12 and
            // 20, so the reply needs at least 28 bytes or indexing throws.
            for (short j = 0; j < numberOfResults; j++)
            {
                AudioPoint AudioPointItem = new AudioPoint();
                AudioPointItem.AudioFrequency = (UInt16) HelperFunctions.UMsLsToWord(bytes[i], bytes[i + 1]);
                i += 2;
                AudioPointItem.AudioLevel = HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]);
                i += 2;
                AudioPointItem.Channel = (AudioChannel)((ushort)HelperFunctions.MsLsToWord(bytes[i], bytes[i + 1]));
                i += 2;
                i += 2;
                audioMeasurements.Add(AudioPointItem);
            }

            FMRadioRXAudioMeasureResponse FMRadioRXAudioMeasureResponse = new FMRadioRXAudioMeasureResponse(audioMeasurements, audioFrequencies);
            FMRadioRXAudioMeasureResponse.Status = (int)status;
            FMRadioRXAudioMeasureResponse.Info = (int)info;
            return FMRadioRXAudioMeasureResponse;
        }
        #endregion 
    }
}
