using System.Collections.ObjectModel;
using System.Xml;
using Nokia.CareSuite.Framework.Service;

namespace Nokia.CareSuite.Framework.Preferences
{
    /// <summary>
    /// Holds the top-level preferences of a component and finds them by name.
    /// </summary>
    public class ComponentPreferencesManager : ServiceBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ComponentPreferencesManager"/> class.
        /// </summary>
        public ComponentPreferencesManager()
        {
            this.Preferences = new Collection<Preference>();
        }

        /// <summary>
        /// Gets the top-level preferences.
        /// </summary>
        public Collection<Preference> Preferences { get; private set; }

        /// <summary>
        /// Gets the top-level preference with the given name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        public Preference GetPreference(string name)
        {
            foreach (Preference preference in this.Preferences)
            {
                if (preference.Name == name)
                {
                    return preference;
                }
            }

            return null;
        }

        /// <summary>
        /// Loads the top-level preferences of a document (the children of its root element); each
        /// replaces a loaded preference of the same name.
        /// </summary>
        /// <param name="document">The document.</param>
        public void LoadPreferences(XmlDocument document)
        {
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                var element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }

                Preference loaded = Preference.FromXml(element);
                Preference existing = this.GetPreference(loaded.Name);
                if (existing != null)
                {
                    this.Preferences[this.Preferences.IndexOf(existing)] = loaded;
                }
                else
                {
                    this.Preferences.Add(loaded);
                }
            }
        }
    }
}
