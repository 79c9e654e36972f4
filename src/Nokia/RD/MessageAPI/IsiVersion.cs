/*
 * Models ISI interface versions as major.minor pairs and maps a version to a named class by
 * searching a table of upper bounds. IsiVersion parses and prints three-digit-padded text and
 * compares pairs major first. IsiVersionClass holds one upper bound with its class name and phonet
 * resource name. AllIsiVersions is a process-wide dictionary of the current version per resource
 * name. FindClass with only a table looks up the current version of the table's first resource, so
 * SetVersion for that name must have run first.
 */
using System;
using System.Collections.Generic;

namespace Nokia.RD.MessageAPI
{
    [Serializable]
    public struct IsiVersion
    {
        ushort major;
        ushort minor;

        public IsiVersion(ushort major, ushort minor)
        {
            this.major = major;
            this.minor = minor;
        }

        public IsiVersion(string version)
        {
            // A null string or one shorter than six characters yields MaxValue for both parts,
            // which sorts above every other version; for example, "1.2" becomes 65535.65535.
            if (version == null || version.Length < 6)
            {
                major = ushort.MaxValue;
                minor = ushort.MaxValue;
            }
            else
            {
                // For example, "001.002" splits into "001" and "002", giving major 1 and minor 2.
                // Text without a dot leaves one part, so reading parts[1] throws
                // IndexOutOfRangeException.
                string[] parts = SplitVersion(version);
                major = Convert.ToUInt16(parts[0]);
                minor = Convert.ToUInt16(parts[1]);
            }
        }

        public ushort Major
        {
            get { return major; }
        }

        public ushort Minor
        {
            get { return minor; }
        }

        public static string[] SplitVersion(string version)
        {
            char[] delims = new char[] { '.' };
            string[] parts = version.Split(delims, StringSplitOptions.RemoveEmptyEntries);
            return parts;
        }

        public override string ToString()
        {
            // Pads each part to at least three digits, so major 1 and minor 2 print as 001.002,
            // the same form the string constructor reads.
            return String.Format("{0:000}.{1:000}", major, minor);
        }

        #region Relational operator overloadings

        public static bool operator <(IsiVersion d1, IsiVersion d2)
        {
            // Major decides and minor only breaks ties, so 2.0 is greater than 1.9.
            return d1.major < d2.major || 
                d1.major == d2.major && d1.minor < d2.minor;
        }

        public static bool operator >(IsiVersion d1, IsiVersion d2)
        {
            return d1.major > d2.major || 
                d1.major == d2.major && d1.minor > d2.minor;
        }

        public static bool operator ==(IsiVersion d1, IsiVersion d2)
        {
            return d1.major == d2.major && d1.minor == d2.minor;
        }

        public static bool operator !=(IsiVersion d1, IsiVersion d2)
        {
            return !(d1 == d2);
        }
        #endregion

        public string FindClass(IsiVersionClass[] versionTabel)
        {
            return IsiVersionClass.FindClass(versionTabel, this);
        }
    }

    /// <summary>
    /// Represents a version range.
    /// </summary>
    public struct IsiVersionClass
    {
        public IsiVersionClass(IsiVersion v, string name, string phonetName)
        {
            // to is an exclusive upper bound used by FindClass.
            to = v;
            this.name = name;
            this.phonetName = phonetName;
        }

        public IsiVersionClass(string version, string name, string phonetName)
            : this(new IsiVersion(version), name, phonetName)
        {
        }

        public string PhonetName
        {
            get
            {
                return phonetName;
            }
        }

        public IsiVersion to;
        public string name;
        readonly string phonetName;

        public static string FindClass(IsiVersionClass[] versionTabel)
        {
            if (versionTabel.Length < 1)
            {
                System.Reflection.Assembly callerAssembly = System.Reflection.Assembly.GetCallingAssembly();
                throw new ArgumentException("No version table from assembly: " + callerAssembly.FullName);
            }
            // Uses the first entry's PhonetName as the key; GetVersion throws KeyNotFoundException
            // if no version was set for that name.
            IsiVersion currentVersion = AllIsiVersions.AllCurrentVersions.GetVersion(versionTabel[0].PhonetName);
            return FindClass(versionTabel, currentVersion);

        }

        /// <summary>
        /// Returns the name of the first entry whose bound is greater than the version, so entries
        /// must be in ascending order. For example, with bounds 002.000 "A" and 005.000 "B",
        /// version 003.001 gives "B". A version at or above every bound throws ArgumentException.
        /// </summary>
        public static string FindClass(IsiVersionClass[] versionTabel, IsiVersion currentVersion)
        {
            foreach (IsiVersionClass vc in versionTabel)
            {
                if (currentVersion < vc.to)
                {
                    return vc.name;
                }
            }
            throw new ArgumentException("CurrentVersion: " + currentVersion);
        }
    }

    public sealed class AllIsiVersions
    {
        public void SetVersion(string resourceName, IsiVersion version)
        {
            if (allVersions.ContainsKey(resourceName))
            {
                allVersions[resourceName] = version;
            }
            else
            {
                allVersions.Add(resourceName, version);
            }

        }

        public IsiVersion GetVersion(string resourceName)
        {
            return allVersions[resourceName];
        }

        readonly Dictionary<string, IsiVersion> allVersions = new System.Collections.Generic.Dictionary<string, IsiVersion>();
        /// <summary>
        /// Shared static instance holding the current version for each resource name.
        /// </summary>
        public static AllIsiVersions AllCurrentVersions = new AllIsiVersions();
    }
}
