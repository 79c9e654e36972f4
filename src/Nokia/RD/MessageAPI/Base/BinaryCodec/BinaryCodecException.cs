/*
 * Defines the exceptions raised while decoding binary data, each composing its error text from the
 * values passed to its constructor. Most pass that text to the Exception base constructor. The
 * out-of-range exception instead builds its text in a field and returns it through an overridden
 * Message.
 */
using System;

namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Out of range exception
    /// </summary>
    public class BinaryCodecOutOfRange : Exception
    {
        /// <summary>
        /// Error message
        /// </summary>
        override public string Message { get { return message; } }

        /// <summary>
        /// Filled once by the constructor. The base Exception is created without a message, so the
        /// Message override is the only source of this text.
        /// </summary>
        private String message = null;

        /// <summary/>
        public BinaryCodecOutOfRange(Int64 Value, Int64 MinValue, Int64 MaxValue, Int64[] ExceptionalValues)
        {
            message = "Value " + Value + " in decoding was not in range [" + MinValue + "], " + MaxValue;
            // A null ExceptionalValues leaves the text ending at the range part. An empty array
            // still appends the lead-in below, but no values and no closing period.
            if (ExceptionalValues != null)
            {
                message += " or any of the special values: ";
                for (int i = 0; i < ExceptionalValues.Length; ++i)
                {
                    // Values are joined by commas with a period after the last one, so {0, 255}
                    // appends "0,255.".
                    message += ExceptionalValues[i];
                    if (i < ExceptionalValues.Length - 1) message += ",";
                    else message += ".";
                }
            }
        }
    }

    /// <summary>
    /// Invalid length exception
    /// </summary>
    public class BinaryCodecInvalidLength : Exception
    {
        /// <summary/>
        public BinaryCodecInvalidLength(String ValueName, Int64 Value, Int64 Expected)
            : base("Invalid \"" + ValueName + "\" length " + Value + " found in decoding, expected: " + Expected)
        { }
    }

    /// <summary>
    /// Unidentified subblock exception
    /// </summary>
    public class BinaryCodecUnidentifiedSubblock : Exception
    {
        /// <summary/>
        public BinaryCodecUnidentifiedSubblock(Int64 Value)
            : base("Unidentified subblock " + Value + " found in decoding")
        { }
    }


    /// <summary>
    /// Out of data exception
    /// </summary>
    public class BinaryCodecOutOfData : Exception
    {
        /// <summary/>
        public BinaryCodecOutOfData()
            : base("Attempting read more data from input than what is available.")
        { }
    }

    /// <summary>
    /// Wrong value exception
    /// </summary>
    public class BinaryCodecWrongValue : Exception
    {
        /// <summary/>
        public BinaryCodecWrongValue(String ValueName, Int64 Value, Int64 Expected)
            : base("Wrong " + ValueName + " value " + Value + " found in decoding, expected: " + Expected)
        { }
    }

    /// <summary>
    /// Decoding of feature not supported.
    /// </summary>
    public class BinaryCodecNotSupported : Exception
    {
        /// <summary/>
        public BinaryCodecNotSupported(String Feature)
            : base("Feature not supported: " + Feature)
        { }
    }
}
