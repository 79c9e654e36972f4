using System;
using System.IO;
using System.Text.RegularExpressions;

namespace Nokia.CareSuite.Framework.Model
{
    /// <summary>
    /// Expands $(Name) in a path: a special folder name (e.g. CommonApplicationData), the
    /// application's own NokiaCommonApplicationData folder, or an environment variable; an
    /// environment variable of a folder's name takes the folder's place.
    /// </summary>
    public static class EnvironmentVariableExpander
    {
        private static readonly Regex Variable = new Regex(@"\$\((\w+)\)");

        /// <summary>
        /// Returns the text with each known variable replaced; unknown ones are left as they are.
        /// </summary>
        public static string Expand(string text)
        {
            return Variable.Replace(text, match => Lookup(match.Groups[1].Value) ?? match.Value);
        }

        private static string Lookup(string name)
        {
            // An environment variable of the folder's name moves the folder (e.g. under Mono,
            // where CommonApplicationData is /usr/share).
            string variable = Environment.GetEnvironmentVariable(name);
            if (variable != null)
            {
                return variable;
            }

            if (name == "NokiaCommonApplicationData")
            {
                return Path.Combine(Lookup("CommonApplicationData"), "Nokia");
            }

            Environment.SpecialFolder folder;
            if (Enum.TryParse(name, out folder))
            {
                return Environment.GetFolderPath(folder);
            }

            return null;
        }
    }
}
