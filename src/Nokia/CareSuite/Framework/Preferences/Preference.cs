using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

namespace Nokia.CareSuite.Framework.Preferences
{
    /// <summary>
    /// A named preference: a value, or a group of child preferences. In XML a preference is an
    /// element named after it, holding either its value as text or its children as elements.
    /// </summary>
    public class Preference
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Preference"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="value">The value; null for a group.</param>
        public Preference(string name, object value)
        {
            this.Name = name;
            this.Value = value;
            this.ChildPreferences = new Collection<Preference>();
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Gets the child preferences, in document order.
        /// </summary>
        public Collection<Preference> ChildPreferences { get; private set; }

        /// <summary>
        /// Gets the first child preference with the given name, or null.
        /// </summary>
        /// <param name="name">The name.</param>
        public Preference GetPreference(string name)
        {
            foreach (Preference child in this.ChildPreferences)
            {
                if (child.Name == name)
                {
                    return child;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the first child preference with the given name, its value read as a T.
        /// </summary>
        /// <param name="name">The name.</param>
        public Preference<T> GetPreference<T>(string name)
        {
            Preference child = this.GetPreference(name);
            return child == null ? null : new Preference<T>(child);
        }

        /// <summary>
        /// Reads a preference and its children from an XML element.
        /// </summary>
        /// <param name="element">The element.</param>
        public static Preference FromXml(XmlElement element)
        {
            var preference = new Preference(element.LocalName, null);
            foreach (XmlNode node in element.ChildNodes)
            {
                var child = node as XmlElement;
                if (child != null)
                {
                    preference.ChildPreferences.Add(FromXml(child));
                }
            }

            if (preference.ChildPreferences.Count == 0)
            {
                preference.Value = element.InnerText;
            }

            return preference;
        }

        /// <summary>
        /// Writes the preference and its children as an XML element.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public void WriteTo(XmlWriter writer)
        {
            writer.WriteStartElement(this.Name);
            if (this.ChildPreferences.Count == 0 && this.Value != null)
            {
                writer.WriteString(Convert.ToString(this.Value, CultureInfo.InvariantCulture));
            }

            foreach (Preference child in this.ChildPreferences)
            {
                child.WriteTo(writer);
            }

            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// A preference whose value is read and written as a T.
    /// </summary>
    public class Preference<T>
    {
        private readonly Preference preference;

        /// <summary>
        /// Initializes a new instance of the <see cref="Preference{T}"/> class.
        /// </summary>
        /// <param name="preference">The preference.</param>
        public Preference(Preference preference)
        {
            this.preference = preference;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public T Value
        {
            get { return (T)Convert.ChangeType(this.preference.Value, typeof(T), CultureInfo.InvariantCulture); }
            set { this.preference.Value = value; }
        }
    }
}
