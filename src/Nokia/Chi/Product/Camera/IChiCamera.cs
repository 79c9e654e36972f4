using Nokia.Chi.Connectivity.Messaging;
using Nokia.Chi;

namespace Nokia.Chi.Product.Camera
{
    /// <summary>
    /// Sensor type that need to be configured
    /// </summary>
    public enum SensorConfig
    {
        /// <summary>
        /// Defective pixel test
        /// </summary>
        DefectivePixelTest = 1,
        /// <summary>
        /// Each value is a distinct power of two, so several tests can be combined with bitwise OR
        /// into the cameraConfig argument of RunTest. For example, DefectivePixelTest |
        /// BrightnessTest | BlemishTest gives 1 + 4 + 256 = 261.
        /// </summary>
        CoupletTest = 2,
        BrightnessTest = 4,
        VignettingTest = 8,
        ShutterTest = 16,
        /// <summary>
        /// Values are bit positions, not an ordinal sequence, so reordering the names is harmless
        /// but changing a number changes which test a stored mask selects.
        /// </summary>
        NdFilterTest = 32,
        AfBrightnessTest = 64,
        IrisTest = 128,
        /// <summary>
        /// A new test must take the next unused power of two, 512; reusing a value or adding a
        /// non-power-of-two would make combined masks ambiguous.
        /// </summary>
        BlemishTest = 256 
    }

    /// <summary>
    /// Defining the relevant interfaces for camera controling
    /// </summary>
    public interface IChiCamera : IInitializable, IReleasable
    {
        /// <summary>
        /// Gets or sets Configure timeout
        /// </summary>
        long ConfigureTimeout { get; set; }

        /// <summary>
        /// Take a photo with passed camera id
        /// </summary>
        /// <param name="cameraId">camera id</param>
        /// <param name="flash">whether open the flash before snap a photo</param>
        /// <param name="filePath">the path of place that the file will be stored to</param>
        /// <param name="fileName">the file name of the photo to be captured</param>
        /// <returns>predefined return code</returns>
        long SnapPicture(int cameraId, bool flash, string filePath, string fileName);

        /// <summary>
        /// The Fetch picture action function
        /// </summary>
        /// <param name="filePath">file path</param>
        /// <param name="fileName">file name</param>
        /// <returns>return predefined return code</returns>
        long FetchPicture(string filePath, string fileName);

        /// <summary>
        /// Read the test result after calling RunTest.
        /// </summary>
        /// <param name="cameraId">Camera to be tested.</param>
        /// <returns>Test results structure.</returns>        
        CameraResult ReadTestResult(int cameraId);

        /// <summary>
        /// Executes the camera test.
        /// </summary>
        /// <param name="cameraId">The specified camera.</param>
        /// <param name="cameraConfig">Configuration which sensors to test.</param>
        /// <returns>Predefined return code</returns>
        int RunTest(int cameraId, int cameraConfig);
    }
}
