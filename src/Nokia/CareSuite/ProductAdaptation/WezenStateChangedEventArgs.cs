using System;

namespace Nokia.CareSuite.ProductAdaptation
{
    /// <summary>
    /// Carries the state of a Wezen product before and after a change.
    /// </summary>
    public class WezenStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WezenStateChangedEventArgs"/> class.
        /// </summary>
        /// <param name="oldState">The state before the change; null when it is not known.</param>
        /// <param name="newState">The state after the change.</param>
        public WezenStateChangedEventArgs(WezenState oldState, WezenState newState)
        {
            this.OldState = oldState;
            this.NewState = newState;
        }

        /// <summary>
        /// Gets the state before the change.
        /// </summary>
        public WezenState OldState { get; private set; }

        /// <summary>
        /// Gets the state after the change.
        /// </summary>
        public WezenState NewState { get; private set; }
    }
}
