namespace Nokia.CareSuite.Preferences
{
    /// <summary>
    /// Named settings that the views read and write.
    /// </summary>
    public interface IPreferences
    {
        /// <summary>
        /// Gets a setting.
        /// </summary>
        /// <typeparam name="T">The setting's type.</typeparam>
        /// <param name="name">The setting's name.</param>
        /// <param name="defaultValue">The value returned when the setting was never written.</param>
        /// <returns>The stored value, or <paramref name="defaultValue"/>.</returns>
        T GetValue<T>(string name, T defaultValue);

        /// <summary>
        /// Writes a setting.
        /// </summary>
        /// <typeparam name="T">The setting's type.</typeparam>
        /// <param name="name">The setting's name.</param>
        /// <param name="value">The value to store.</param>
        void SetValue<T>(string name, T value);
    }
}
