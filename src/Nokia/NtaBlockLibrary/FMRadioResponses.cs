using System;
using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// The device's result of an <see cref="FMRadioRXRFTriggerRequest"/>.
    /// </summary>
    public class FMRadioRXRFTriggerResponse : ResponseSubBlock
    {
    }

    /// <summary>
    /// The device's result of an <see cref="FMRadioRXRssiRequest"/>.
    /// </summary>
    public class FMRadioRXRssiResponse : ResponseSubBlock
    {
        /// <summary>
        /// Gets or sets the measured signal strength (signed).
        /// </summary>
        public short RSSI { get; set; }
    }

    /// <summary>
    /// The device's result of an <see cref="FMRadioRXAudioLoopRequest"/>.
    /// </summary>
    public class FMRadioRXAudioLoopResponse : ResponseSubBlock
    {
    }

    /// <summary>
    /// The device's result of an <see cref="FMRadioRXAudioMeasureRequest"/>: one audio point per
    /// measured frequency.
    /// </summary>
    public class FMRadioRXAudioMeasureResponse : ResponseSubBlock
    {
        private readonly List<AudioPoint> audioMeasurements;
        private readonly List<UInt16> audioFrequencies;

        /// <summary>
        /// Creates the response from the measured points and the measured frequencies.
        /// </summary>
        public FMRadioRXAudioMeasureResponse(List<AudioPoint> audioMeasurements, List<UInt16> audioFrequencies)
        {
            this.audioMeasurements = audioMeasurements;
            this.audioFrequencies = audioFrequencies;
        }

        /// <summary>
        /// Gets the measured audio points.
        /// </summary>
        public List<AudioPoint> AudioMeasurements
        {
            get { return this.audioMeasurements; }
        }

        /// <summary>
        /// Gets the measured audio frequencies.
        /// </summary>
        public List<UInt16> AudioFrequencies
        {
            get { return this.audioFrequencies; }
        }
    }

    /// <summary>
    /// One audio measurement: the level at an audio frequency on a channel.
    /// </summary>
    public class AudioPoint
    {
        /// <summary>
        /// Gets or sets the audio frequency of the point.
        /// </summary>
        public UInt16 AudioFrequency { get; set; }

        /// <summary>
        /// Gets or sets the measured audio level (signed).
        /// </summary>
        public short AudioLevel { get; set; }

        /// <summary>
        /// Gets or sets the channel the level was measured on.
        /// </summary>
        public AudioChannel Channel { get; set; }
    }

    /// <summary>
    /// Audio channel of an audio output or measurement, as the device numbers it.
    /// </summary>
    public enum AudioChannel : ushort
    {
    }
}
