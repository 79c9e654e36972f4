namespace Nokia.Connectivity.Messaging.Messages
{
    /// <summary>
    /// Data types of the values in a self test's extended detailed result
    /// (ST_SELFTEST_EXTENDED_RESP); the numbers are those of the selftest server's
    /// StExtDataTypes table.
    /// </summary>
    public static class ST_DATA_TYPE_STRUCT
    {
        /// <summary>8-bit values.</summary>
        public const byte BIT8 = 0x00;

        /// <summary>A string, length including its terminating zero.</summary>
        public const byte STRING = 0x01;

        /// <summary>16-bit values.</summary>
        public const byte BIT16 = 0x02;

        /// <summary>32-bit values.</summary>
        public const byte BIT32 = 0x03;

        /// <summary>Nested data blocks, each starting with <see cref="ST_DATA_TYPE_L.ST_DATA_TYPE_ID"/>.</summary>
        public const byte STRUCT = 0x04;

        /// <summary>No data.</summary>
        public const byte EMPTY = 0xFF;
    }

    /// <summary>
    /// The nested data blocks inside an <see cref="ST_DATA_TYPE_STRUCT.STRUCT"/> result: each is
    /// [ST_DATA_TYPE_ID, length, data type, count, values…].
    /// </summary>
    public static class ST_DATA_TYPE_L
    {
        /// <summary>Sub-block id that starts every nested data block.</summary>
        public const byte ST_DATA_TYPE_ID = 0x09;

        /// <summary>8-bit values.</summary>
        public const byte BIT8_SINGLE_VALUE = 0x00;

        /// <summary>A string.</summary>
        public const byte STRING_VALUE = 0x01;

        /// <summary>16-bit values.</summary>
        public const byte BIT16_SINGLE_VALUES = 0x02;

        /// <summary>32-bit values.</summary>
        public const byte BIT32_SINGLE_VALUES = 0x03;
    }
}
