using System.Collections.Generic;

namespace Nokia.NtaBlockLibrary
{
    /// <summary>
    /// Base of the FM radio receiver requests: the channel to tune to and where the RF comes from.
    /// </summary>
    public abstract class FMRadioRXRequest : SubBlock
    {
        /// <summary>
        /// Gets or sets the frequency to tune to, as the device's FM receiver takes it.
        /// </summary>
        public uint Frequency { get; set; }

        /// <summary>
        /// Gets or sets the RF source (antenna input) of the receiver.
        /// </summary>
        public int RfSource { get; set; }
    }

    /// <summary>
    /// Waits until the received RF level reaches a trigger level, or until a timeout.
    /// </summary>
    public class FMRadioRXRFTriggerRequest : FMRadioRXRequest
    {
        /// <summary>
        /// Gets or sets the RF level that releases the trigger.
        /// </summary>
        public ushort TriggerLevel { get; set; }

        /// <summary>
        /// Gets or sets how long the device waits for the trigger level.
        /// </summary>
        public ushort Timeout { get; set; }
    }

    /// <summary>
    /// Measures the received signal strength (RSSI) on a frequency.
    /// </summary>
    public class FMRadioRXRssiRequest : FMRadioRXRequest
    {
        /// <summary>
        /// Gets or sets the measuring time.
        /// </summary>
        public int Time { get; set; }
    }

    /// <summary>
    /// Loops the received audio to an output of the device for a time.
    /// </summary>
    public class FMRadioRXAudioLoopRequest : FMRadioRXRequest
    {
        /// <summary>
        /// Gets or sets the audio output channel.
        /// </summary>
        public AudioChannel OutputChannel { get; set; }

        /// <summary>
        /// Gets or sets the gain of the audio output.
        /// </summary>
        public int OutputGain { get; set; }

        /// <summary>
        /// Gets or sets how long the audio is looped.
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// Gets or sets the FM mode (for example mono or stereo) of the receiver.
        /// </summary>
        public int FM_Mode { get; set; }
    }

    /// <summary>
    /// Measures the level of the received audio at a list of audio frequencies.
    /// </summary>
    public class FMRadioRXAudioMeasureRequest : FMRadioRXRequest
    {
        private readonly List<ushort> audioFrequencies = new List<ushort>();

        /// <summary>
        /// Gets or sets the measuring time.
        /// </summary>
        public int Time { get; set; }

        /// <summary>
        /// Gets the audio frequencies to measure at.
        /// </summary>
        public List<ushort> AudioFrequencies
        {
            get { return this.audioFrequencies; }
        }

        /// <summary>
        /// Gets the number of audio frequencies to measure at.
        /// </summary>
        public int NumOfAudioFrequencies
        {
            get { return this.audioFrequencies.Count; }
        }
    }
}
