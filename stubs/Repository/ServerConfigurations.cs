// Stand-in for the sign-in/repository server client (Nokia.Enterprise.Repository): the list of
// server channels read from the user-groups configuration file, an XML file of the form
// <ServerConfigurations><ServerConfiguration Name="..." AuthenticationRequired="true|false" /></ServerConfigurations>.
using System.Collections.Generic;
using System.Xml;

namespace Nokia.Enterprise.Repository
{
    /// <summary>
    /// The server channels of a user-groups configuration file.
    /// </summary>
    public class ServerConfigurations
    {
        private readonly List<ServerConfiguration> configurations = new List<ServerConfiguration>();

        /// <summary>
        /// Gets the number of channels loaded.
        /// </summary>
        public int Count
        {
            get { return this.configurations.Count; }
        }

        /// <summary>
        /// Gets a channel by its position in the file.
        /// </summary>
        public ServerConfiguration this[int index]
        {
            get { return this.configurations[index]; }
        }

        /// <summary>
        /// Adds the channels of a user-groups configuration file.
        /// </summary>
        /// <param name="fileName">The file.</param>
        public void LoadFromFile(string fileName)
        {
            var document = new XmlDocument();
            document.Load(fileName);
            foreach (XmlElement element in document.GetElementsByTagName("ServerConfiguration"))
            {
                this.configurations.Add(new ServerConfiguration
                {
                    Name = element.GetAttribute("Name"),
                    AuthenticationRequired = XmlConvert.ToBoolean(element.GetAttribute("AuthenticationRequired"))
                });
            }
        }
    }
}
