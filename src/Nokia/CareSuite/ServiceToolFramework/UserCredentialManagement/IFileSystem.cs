/*
 * The file operations ProxySettingsProvider needs, so that its internal constructor can take an
 * implementation other than the System.IO-backed FileSystem.
 */
using System.IO;

namespace Nokia.CareSuite.ServiceToolFramework.UserCredentialManagement
{
    internal interface IFileSystem
    {
        string GetDirectoryName(string fileName);

        bool DirectoryExists(string directory);

        bool FileExists(string filePath);

        void DirectoryCreate(string directory);

        TextReader GetTextReader(string fileName);

        TextWriter GetTextWriter(string fileName);
    }
}
