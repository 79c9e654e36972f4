namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Enum of the possible types of a "Binary string": a string field represented as a blob of binary data.
    /// </summary>
    public enum BinaryStringType
    {
        /// <summary>Ascii string in single bytes.</summary>
        Ascii,

        /// <summary>Unicode, two byte, string.</summary>
        Unicode, 
        
        /// <summary>Utf8 variable number of byte per character string.</summary>
        Utf8,

        /// <summary>
        /// Binary coded decimal strings.
        /// </summary>
        Bcd
    }

}
