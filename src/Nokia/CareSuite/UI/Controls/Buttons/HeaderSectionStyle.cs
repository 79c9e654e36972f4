namespace Nokia.CareSuite.UI.Controls.Buttons
{
    /// <summary>
    /// Looks of a section header.
    /// </summary>
    public enum HeaderSectionStyle
    {
        /// <summary>
        /// The header can be clicked to expand or collapse its section.
        /// </summary>
        Enabled,

        /// <summary>
        /// The header is greyed and ignores clicks.
        /// </summary>
        Disabled,

        /// <summary>
        /// Like <see cref="Enabled"/>, with dark text on a white background.
        /// </summary>
        SectionHeaderWhiteBackLightDarkText
    }
}
