using System.Collections.Generic;
using System.IO;
using System.Xml;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Preferences;

namespace Nokia.CareSuite.Framework.Preferences
{
    /// <summary>
    /// The application's preferences: the defaults shipped with the program, overridden by the
    /// user's preferences file, which is written back on exit. The views' settings are top-level
    /// preferences of their own names.
    /// </summary>
    public class ApplicationPreferencesManager : ComponentPreferencesManager, IPreferences
    {
        private readonly IEnumerable<XmlDocument> defaultPreferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationPreferencesManager"/> class.
        /// </summary>
        /// <param name="preferencesFile">The user's preferences file.</param>
        /// <param name="defaultPreferences">The default preferences.</param>
        public ApplicationPreferencesManager(string preferencesFile, IEnumerable<XmlDocument> defaultPreferences)
        {
            this.PreferencesFile = preferencesFile;
            this.defaultPreferences = defaultPreferences;
        }

        /// <summary>
        /// Gets the user's preferences file.
        /// </summary>
        public string PreferencesFile { get; private set; }

        /// <summary>
        /// Loads the default preferences, then the user's preferences file if there is one.
        /// </summary>
        public override void StartService()
        {
            foreach (XmlDocument document in this.defaultPreferences)
            {
                this.LoadPreferences(document);
            }

            if (File.Exists(this.PreferencesFile))
            {
                var document = new XmlDocument();
                document.Load(this.PreferencesFile);
                this.LoadPreferences(document);
            }

            base.StartService();
        }

        /// <inheritdoc />
        public T GetValue<T>(string name, T defaultValue)
        {
            Preference preference = this.GetPreference(name);
            return preference == null ? defaultValue : new Preference<T>(preference).Value;
        }

        /// <inheritdoc />
        public void SetValue<T>(string name, T value)
        {
            Preference preference = this.GetPreference(name);
            if (preference == null)
            {
                this.Preferences.Add(new Preference(name, value));
            }
            else
            {
                preference.Value = value;
            }
        }

        /// <summary>
        /// Writes the preferences to the user's preferences file.
        /// </summary>
        public void SavePreferences()
        {
            CareSuiteTracer<ApplicationPreferencesManager>.WriteInformation("Saving preferences to {0}.", this.PreferencesFile);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(this.PreferencesFile)));
            using (XmlWriter writer = XmlWriter.Create(this.PreferencesFile, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("Preferences");
                foreach (Preference preference in this.Preferences)
                {
                    preference.WriteTo(writer);
                }

                writer.WriteEndElement();
            }
        }
    }
}
