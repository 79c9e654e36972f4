namespace Nokia.Chi.Product.UserInterface
{
    /// <summary>
    /// defines the Event for touch event test
    /// </summary>
    public class TouchEvent
    {
        /// <summary>
        /// Whether a press, a move or a release produced this sample.
        /// </summary>
        public TouchStates TouchState;
        public int Xcordinate;
        public int Ycordinate;
        public int Pressure;
       
        public enum TouchStates
        {
            TouchPressed,
            TouchMoved,
            TouchReleased
        }
    }

    /// <summary>
    /// defines the result information for touch configuration query message
    /// </summary>
    public class TouchConf
    {
        /// <summary>
        /// The touch range reported by the device, read through TouchTestConfigurationRead.
        /// </summary>
        public int Xmax;
        public int Ymax;
    }
}
