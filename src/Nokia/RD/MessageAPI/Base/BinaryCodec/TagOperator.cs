namespace Nokia.RD.MessageAPI.Base.BinaryCodec
{
    /// <summary>
    /// Operators that relate the value of a tag field to the size of the field it describes.
    /// </summary>
    public enum TagOperator
    {
        /// <summary>
        /// Truncate after a division.
        /// </summary>
        Division,

        /// <summary>
        /// Round up division.
        /// </summary>
        DivisionRoundUp,

        /// <summary>
        /// Multiply after.
        /// </summary>
        Multiplication,

        /// <summary>
        /// Size of the field = Tag - Field
        /// </summary>
        SubtractTag,

        /// <summary>
        /// Size of the field = Tag + Fields
        /// </summary>
        Addition
    }

}
