using System.Runtime.InteropServices;

namespace Nokia.Chi.Product.Camera
{
    /// <summary>
    /// Atonomous camera related capability structure.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack=1)]
    public struct CameraResult
    {        
        /// <summary>
        /// Pass / Fail. Indicates whether test was succesful or not.
        /// </summary>
        public int TestResultStatus;        
        
        /// <summary>
        /// ID of the testing camera.
        /// </summary>
        public int CameraId;
        
        /// <summary>
        /// Average brightness of whole image area.
        /// </summary>
        public int TotalPixels;

        /// <summary>
        /// Average vignetting amount.
        /// </summary>
        public int Vignetting;

        /// <summary>
        /// Camera Exposure time.
        /// </summary>
        public int ExposureTime;

        /// <summary>
        /// AGC Analog gain.
        /// </summary>
        public int AnalogGain;

        /// <summary>
        /// Average brightness low.
        /// </summary>
        public int AverageBrightnessLow;

        /// <summary>
        /// Average brightness high.
        /// </summary>
        public int AverageBrightnessHigh;

        /// <summary>
        /// Centre minor couplet amount.
        /// </summary>
        public int MinorCoupletCentre;

        /// <summary>
        /// Border minor couplet amount.
        /// </summary>
        public int MinorCoupletBorder;

        /// <summary>
        /// Centre major couplet amount.
        /// </summary>
        public int MajorCoupletCentre;

        /// <summary>
        ///  Border major couplet amount.
        /// </summary>
        public int MajorCoupletBorder;

        /// <summary>
        /// Green red pixel dead amount.
        /// </summary>
        public int GreenRedDeadPixels;

        /// <summary>
        ///  Green blue pixel dead amount.
        /// </summary>
        public int GreenBlueDeadPixels;

        /// <summary>
        /// Red pixel dead amount.
        /// </summary>
        public int RedDeadPixels;

        /// <summary>
        /// Blue pixel dead amount.
        /// </summary>
        public int BlueDeadPixels;

        /// <summary>
        /// Green red pixel weak amount.
        /// </summary>
        public int GreenRedWeakPixels;
        
        /// <summary>
        /// Green blue pixel weak amount.
        /// </summary>
        public int GreenBlueWeakPixels;     

        /// <summary>
        /// Red pixel weak amount.
        /// </summary>
        public int RedWeakPixels;        

        /// <summary>
        /// Blue pixel weak amount.
        /// </summary>
        public int BlueWeakPixels;

        /// <summary>
        // Digital gain.
        /// </summary>
        public int DigitalGain;

        /// <summary>
        // ND filter brightness low.
        /// </summary>
        public int NdFilterBrightnessLow;

        /// <summary>
        // ND filter brightness high.
        /// </summary>
        public int NdFilterBrightnessHigh;

        /// <summary>
        // Shutter low.
        /// </summary>
        public int ShutterBrightnessLow;

        /// <summary>
        // Shutter high.
        /// </summary>
        public int ShutterBrightnessHigh;

        /// <summary>
        // Vignetting at infinity.
        /// </summary>
        public int InfinityVignetting;

        /// <summary>
        // Brightness low at infinity.
        /// </summary>
        public int InfinityBrightnessLow;

        /// <summary>
        // Brightness high at infinity.
        /// </summary>
        public int InfinityBrightnessHigh;

        /// <summary>
        // Vignetting at macro.
        /// </summary>
        public int MacroVignetting;

        /// <summary>
        // Brightness low at macro.
        /// </summary>
        public int MacroBrightnessLow;

        /// <summary>
        // Brightness high at macro.
        /// </summary>
        public int MacroBrightnessHigh;

        /// <summary>
        /// Diaphragm graph results.
        /// </summary>        
        public int[] IrisAperture;

        /// <summary>
        // Blemish count low.
        /// </summary>
        public int BlemishCountLow;

        /// <summary>
        // Blemish count high.
        /// </summary>
        public int BlemishCountHigh;

        /// <summary>
        // Threshold level low.
        /// </summary>
        public int TresholdLow;

        /// <summary>
        // Threshold level high.
        /// </summary>
        public int TresholdHigh;
    }
}
