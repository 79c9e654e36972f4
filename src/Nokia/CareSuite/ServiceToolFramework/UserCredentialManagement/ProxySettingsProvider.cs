/*
 * Loads and stores proxy settings in a small XML file: a Proxy element whose Mode attribute holds
 * the proxy mode and whose child elements hold the address, port, user name and password. The
 * password is passed through XOREncryptDecrypt. The constructor creates the file's folder,
 * WriteProxy replaces the whole file, and ReadProxy scans the file node by node, accepting older
 * mode names as well as current ones. All file access goes through an IFileSystem.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Nokia.CareSuite.Framework;
using Nokia.CareSuite.Framework.Diagnostics;
using Nokia.CareSuite.Framework.Model;
using Nokia.CareSuite.Framework.Preferences;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    internal class ProxySettingsProvider
    {
        private readonly string filePath;
        private readonly IFileSystem fileSystem;

        public ProxySettingsProvider(string filePath) : this(filePath, new FileSystem())
        {            
        }

        /// <summary>
        /// Only the folder is created here. The file appears with the first WriteProxy call, so
        /// with FileSystem an earlier ReadProxy throws because the file cannot be opened.
        /// </summary>
        internal ProxySettingsProvider(string filePath, IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            string directory = this.fileSystem.GetDirectoryName(filePath);
            if (!this.fileSystem.DirectoryExists(directory))
            {
                this.fileSystem.DirectoryCreate(directory);
            }
            
            this.filePath = filePath;
        }

        public bool FileExist(string file)
        {
            return this.fileSystem.FileExists(file);
        }

        public ProxySettings ReadProxy()
        {
            ProxySettings proxySettings = new ProxySettings();

            using (TextReader textReader = this.fileSystem.GetTextReader(this.filePath))
            {
                XmlReader xmlReader = XmlReader.Create(textReader);
                
                // ReadString leaves the reader on the end tag, so the next Read() finds the next
                // element also in a file that is not indented.
                while (xmlReader.Read())
                {                   
                    // Every node is matched by name, end tags included, and elements with other
                    // names are skipped. An element missing from the file leaves its ProxySettings
                    // default in place.
                    switch (xmlReader.Name)
                    {
                        case "Proxy":
                            {
                                // The closing Proxy tag matches too, but it has no Mode attribute,
                                // so the mode comes back null and the node is skipped before
                                // Enum.Parse. A Mode value that names no ProxyMode member makes
                                // Enum.Parse throw.
                                string versionFromAttribute = this.GetModePreviousVersionForCompatibility(xmlReader.GetAttribute("Mode"));
                                if (string.IsNullOrEmpty(versionFromAttribute))
                                {
                                    continue;
                                }

                                proxySettings.ProxyMode = (ProxyMode)Enum.Parse(typeof(ProxyMode), versionFromAttribute);
                            }

                            break;
                        case "Address":
                            proxySettings.Address = xmlReader.ReadString();
                            break;
                        case "Port":
                            proxySettings.Port = xmlReader.ReadString();
                            break;
                        case "UserName":
                            proxySettings.UserName = xmlReader.ReadString();
                            break;
                        case "Password":
                            proxySettings.Password = XOREncryptDecrypt.Decrypt(xmlReader.ReadString());
                            break;
                    }
                }
            }

            return proxySettings;
        }

        public void WriteProxy(ProxySettings proxySettings)
        {
            CareSuiteTracer<ProxySettingsProvider>.WriteInformation("Saving preferences. File: " + filePath);

            using (TextWriter textWriter = this.fileSystem.GetTextWriter(this.filePath))
            {
                //create settings for your xml writer so that it would format and indent itself
                XmlWriterSettings settings = new XmlWriterSettings();
                
                settings.Indent = true;
                settings.IndentChars = "    ";
                settings.NewLineChars = Environment.NewLine;
                settings.Encoding = Encoding.UTF8;

                // Create the XmlWriter object and write some content.
                XmlWriter writer = XmlWriter.Create(textWriter, settings);
                if (writer != null)
                {
                    writer.WriteStartElement("Proxy");
                    // The mode is written under its current enum name, which the read side passes
                    // through unchanged in the default branch of the name mapping.
                    writer.WriteAttributeString("Mode", proxySettings.ProxyMode.ToString());
                    writer.WriteElementString("Address", proxySettings.Address);
                    writer.WriteElementString("Port", proxySettings.Port);
                    writer.WriteElementString("UserName", proxySettings.UserName);
                    writer.WriteElementString("Password", XOREncryptDecrypt.Encrypt(proxySettings.Password));
                    writer.WriteEndElement();
                    // Flushing pushes the buffered XML into the text writer before the using block
                    // disposes that writer.
                    writer.Flush();
                }
            }

            // Runs after the using block has closed the file, so the access change applies to the
            // finished file.
            PreferencesLocationPolicy.SetFullControlForPreferencesFile(filePath);
        }

        /// <summary>
        /// Maps the older mode names to current ProxyMode names, for example
        /// ProxyFromInternetSettings to System. Any other value, null included, is returned as
        /// given.
        /// </summary>
        private string GetModePreviousVersionForCompatibility(string s)
        {
            string mode = string.Empty;

            switch (s)
            {
                case "NoProxy":
                    mode = "None";
                    break;
                case "ProxyFromInternetSettings":
                    mode = "System";
                    break;
                case "ManualProxy":
                    mode = "Manual";
                    break;
                default:
                    mode = s;
                    break;
            }

            return mode;
        }
    }
}
