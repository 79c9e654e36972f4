namespace Nokia.Chi.Product.UserInterface
{
    /// <summary>
    /// display panel pattern
    /// </summary>
    public enum DisplayPattern
    {
        /// <summary>
        /// These values are the codes sent to the device, not a sequence, so they must not be
        /// renumbered or reordered.
        /// </summary>
        AllOn = 0x00,
        AllOff = 0x02,
        AllBlue = 0x1A,
        AllGreen = 0x19,
        AllRed = 0x18,
        CrosstalkPattern = 0x0F,
        ContrastPattern = 0x0E,
        ChessPattern = 0x0B,
        InvertedContrastPattern = 0x70
    }

    /// <summary>
    /// defines the keypad event list
    /// </summary>
    public enum KeypadState
    {
        /// <summary>
        /// Starts at 1, so a zero entry in KeypadResult.State matches no named state.
        /// </summary>
        KeyPressed = 1,
        KeyReleased = 2,
    }

    /// <summary>
    /// defines the Keypad test result structure
    /// </summary>
    public struct KeypadResult
    {
        /// <summary>
        /// ScanCode and State are separate arrays; each index pairs one scan code with its press or
        /// release.
        /// </summary>
        public int KeypadResultStatus;
        public int[] ScanCode;
        public KeypadState[] State;
    }

    /// <summary>
    /// defines the led channels
    /// </summary>
    public enum LedChannelBitmap : uint
    {
        /// <summary>
        /// One bit per channel, so channels combine with bitwise OR into the uint taken by
        /// LedControlOn and LedControlOff, e.g. Channel1 | Channel3 gives 0x00000005.
        /// </summary>
        Channel1 = 0x00000001,
        Channel2 = 0x00000002,
        Channel3 = 0x00000004,
        Channel4 = 0x00000008,
        Channel5 = 0x00000010,
        Channel6 = 0x00000020,
        Channel7 = 0x00000040,
        Channel8 = 0x00000080,
        Channel9 = 0x00000100,
        Channel10 = 0x00000200,
        Channel11 = 0x00000400,
        Channel12 = 0x00000800,
        Channel13 = 0x00001000,
        Channel14 = 0x00002000,
        Channel15 = 0x00004000,
        Channel16 = 0x00008000,
        Channel17 = 0x00010000,
        Channel18 = 0x00020000,
        Channel19 = 0x00040000,
        Channel20 = 0x00080000,
        Channel21 = 0x00100000,
        Channel22 = 0x00200000,
        Channel23 = 0x00400000,
        Channel24 = 0x00800000,
        Channel25 = 0x01000000,
        Channel26 = 0x02000000,
        Channel27 = 0x04000000,
        Channel28 = 0x08000000,
        Channel29 = 0x10000000,
        Channel30 = 0x20000000,
        Channel31 = 0x40000000,
        /// <summary>
        /// The top bit is set here, which is why the enum is backed by uint and not int.
        /// </summary>
        Channel32 = 0x80000000
    }

    /// <summary>
    /// defines the led channels
    /// </summary>
    public struct LedChannels
    {
        public int Status;
        /// <summary>
        /// LedChannel and LedChannelName are separate arrays; each index pairs a channel bitmap
        /// value with its name.
        /// </summary>
        public int LedChannelsAmount;
        public uint[] LedChannel;
        public string[] LedChannelName;
    }

    /// <summary>
    /// Touch and keypad results are read between the matching Start and Stop calls.
    /// </summary>
    public interface IChiUserInterface : IInitializable, IReleasable
    {
        /// <summary>
        /// Access for the custom timeout value (in milliseconds)
        /// </summary>
        long ConfigureTimeout { get; set; }
        /// <summary>
        /// starts the touch event test (and thus touch screen)
        /// </summary>
        /// <returns>the result status</returns>
        int TouchTestStart();

        /// <summary>
        /// reads the configuration for the touch test
        /// </summary>
        /// <returns>the test configuration</returns>
        TouchConf TouchTestConfigurationRead();

        /// <summary>
        /// reads the result of the touch test
        /// </summary>
        /// <param name="responseStatus">the result status</param>
        /// <returns>the list of the touch events</returns>
        TouchEvent[] TouchTestResultRead(out int responseStatus);

        /// <summary>
        /// stops the touch event test
        /// </summary>
        /// <returns>the result status</returns>
        int TouchTestStop();

        /// <summary>
        /// displays a pattern on display
        /// </summary>
        /// <param name="dispID">the display panel id</param>
        /// <param name="pattern">the pattern to draw</param>
        /// <returns>the result status</returns>
        int DisplayTestPicture(int dispID, DisplayPattern pattern);

        /// <summary>
        /// starts the keypad events test (and thus keypad)
        /// </summary>
        /// <returns>the result status</returns>
        int KeypadTestStart();

        /// <summary>
        /// stops the keypad events test
        /// </summary>
        /// <returns>the result status</returns>
        int KeypadTestStop();

        /// <summary>
        /// reads the test results
        /// </summary>
        /// <returns>the keypad test result</returns>
        KeypadResult KeypadResultRead();

        /// <summary>
        /// switches all the leds off
        /// </summary>
        /// <returns>the result status</returns>
        int AllLedOff();

        /// <summary>
        /// switches the leds off 
        /// </summary>
        /// <param name="channels">the led channels, it is bitmap of LedChannelBitmap</param>
        /// <returns>the result status</returns>
        int LedControlOff(uint channels);

        /// <summary>
        /// switches the leds on 
        /// </summary>
        /// <param name="channels">the led channels, it is bitmap of LedChannelBitmap</param>
        /// <param name="intensity">the scaler (intensity) for light (values: 0-100, 0 is off)</param>
        /// <returns>the result status</returns>
        int LedControlOn(uint channels, int intensity);

        /// <summary>
        /// reads the led channels information
        /// </summary>
        LedChannels LedConfRead();
    }    
}
