using System.Collections.Generic;

namespace Nokia.CareSuite.Preferences
{
    /// <summary>
    /// The settings of the running program, kept for as long as it runs.
    /// </summary>
    public sealed class UserPreferences : IPreferences
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        /// <inheritdoc />
        public T GetValue<T>(string name, T defaultValue)
        {
            lock (this.values)
            {
                object value;
                return this.values.TryGetValue(name, out value) && value is T ? (T)value : defaultValue;
            }
        }

        /// <inheritdoc />
        public void SetValue<T>(string name, T value)
        {
            lock (this.values)
            {
                this.values[name] = value;
            }
        }
    }
}
