using System;

namespace Nokia.CareSuite.ApplicationUI.Controls
{
    /// <summary>
    /// The state and acting of a Rounded Corner control.
    /// </summary>
    [Flags]
    public enum RoundedCornerState
    {
        /// <summary>
        /// None of the Corners are rounded.
        /// </summary>
        None = 0,
        /// <summary>
        /// The top left corner is in round state.
        /// There wont be any gaps between the Top Left Corner and nearby Paned controls.
        /// </summary>
        TopLeft = 1,
        /// <summary>
        /// The top right corner is round.
        /// There wont be any gaps between the Top Right Corner and neatby Paned title bar.
        /// </summary>
        TopRight = 2,
        /// <summary>
        /// The bottom left corner is round.
        /// There wont be any gaps between the Bottom Left Corner and nearby Paned controls.
        /// </summary>
        BottomLeft = 4,
        /// <summary>
        /// The bottom right corner is round.
        /// There wont be any gaps between the Bottom Right Corner and nearby Paned status bar.
        /// </summary>
        BottomRight = 8
    }
}
