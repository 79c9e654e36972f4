/*
 * Passes each IFileSystem call straight to System.IO. Readers and writers use UTF-8, a writer
 * replaces any existing file, and the caller must dispose what it gets. ProxySettingsProvider uses
 * this class unless its internal constructor is given another IFileSystem.
 */
using System.IO;
using System.Text;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    internal class FileSystem : IFileSystem
    {
        public string GetDirectoryName(string fileName)
        {
            return Path.GetDirectoryName(fileName);
        }

        public bool DirectoryExists(string directory)
        {
            return Directory.Exists(directory);
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public void DirectoryCreate(string directory)
        {
            Directory.CreateDirectory(directory);
        }

        public TextReader GetTextReader(string fileName)
        {
            return new StreamReader(fileName, Encoding.UTF8);
        }

        public TextWriter GetTextWriter(string fileName)
        {
            return new StreamWriter(fileName, false, Encoding.UTF8);
        }
    }
}
