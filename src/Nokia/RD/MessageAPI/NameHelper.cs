/*
 * Converts raw ISI names into C#-style identifiers and builds version-suffixed class names.
 * Beautify removes characters other than letters, digits and a few separators, splits on those
 * separators, and then splits each part further at case changes. Every resulting word is rewritten
 * with one capital letter followed by lower case. RemovePN_ strips a leading PN_ prefix, and
 * VersionName appends the major and minor parts of the valid-from and obsolete-from versions.
 */
using System;
using System.Text;
using System.Diagnostics;

namespace Nokia.RD.MessageAPI
{
    static class CharExtensions
    {
        /// <summary>
        /// Uses the current culture, so the case mapping follows the culture set on the thread.
        /// </summary>
        internal static char ToUpper(this char c)
        {
            return System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToUpper(c);
        }
    }

    /// <summary>
    /// Builds beautified names word by word.
    /// </summary>
    static class StringBuilderExtensions
    {
        /// <summary>
        /// Appends the word with its first letter in upper case and the rest in lower case.
        /// </summary>
        internal static void AddWord(this StringBuilder builder, string word)
        {
            // Guards word[0] against an empty string.
            if (word.Length == 0)
            {
                return;
            }
            builder.Append(word[0].ToUpper());
            builder.Append(word.Substring(1).ToLower(System.Globalization.CultureInfo.CurrentCulture));
        }
    }

    public static class NameHelper
    {

        static readonly char[] BeautifySeparators;

        static NameHelper()
        {
            BeautifySeparators = new char[] { ' ', '_', '-', '.', ',', '/' };
        }

        /// <summary>
        /// Remove illegal characters for C-language variable.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string RemoveIllegalCharacters(string s)
        {
            // The first kept character must be a letter, and characters before it are dropped even
            // if they would be legal later. For example, 9_A-b becomes A-b.
            StringBuilder sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                if (sb.Length == 0)
                {
                    if (IsLegalStarter(s[i])) sb.Append(s[i]);
                }
                else
                {
                    if (IsLegalFollower(s[i])) sb.Append(s[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Remove prefix PN_ from name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string RemovePN_(string name)
        {
            // The four-character check runs before leading spaces are trimmed, so any leading
            // spaces count toward the length.
            if (name == null) throw new ArgumentNullException("name");
            if (name.Length < 4)
            {
                throw new Exception("RemovePN_ was called with name shorter than 4 characters.");
            }

            if (name.StartsWith(" "))
            {
                name = name.TrimStart(new char[] { ' ' });
            }


            // Only the exact upper-case prefix is removed: PN_FOO gives FOO, while pn_foo is
            // returned unchanged.
            if (name.Substring(0, 3) == "PN_")
            {
                return name.Substring(3, name.Length - 3);

            }
            return name;
        }

        /// <summary>
        /// Make name in style of c# class name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string Beautify(string name) {
            // Worked example: MY_HTTPServer splits into MY and HTTPServer. MY becomes My, and
            // HTTPServer splits where the capital run meets a lower-case letter, giving Http and
            // Server, so the result is MyHttpServer.
            name = RemoveIllegalCharacters(name);
			string[] partsOfName = name.Split(BeautifySeparators, StringSplitOptions.RemoveEmptyEntries);
			
			StringBuilder result = new StringBuilder();
			for(int i=0; i<partsOfName.Length; i++) {
				string part = partsOfName[i];
				bool isPreviousCapital = true;
				int wordStartIndex = 0;
				// There are two cut rules. A switch from lower to upper case starts a new word at
				// the capital, so fooBar gives Foo and Bar. A capital run followed by a lower-case
				// letter is cut before its last capital, so HTTPServer gives HTTP and Server.
				for(int j=0; j<part.Length; j++) {
					// Digits count as lower case here, so A1B gives A1 and B.
					if(IsUpperCase(part[j])) {
						if (!isPreviousCapital) {
							result.AddWord(part.Substring(wordStartIndex, j - wordStartIndex));
							wordStartIndex = j;
						}
						isPreviousCapital = true;
					}
					else {
						if (isPreviousCapital && wordStartIndex < j - 1) {
							result.AddWord(part.Substring(wordStartIndex, j - wordStartIndex - 1));
							wordStartIndex = j - 1;
						}
						isPreviousCapital = false;
					}
				}
				result.AddWord(part.Substring(wordStartIndex));
			}
			return result.ToString();
		}

        /// <summary>
        /// Split version string into its parts e.g 1.5 = {1, 5}
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        static string[] SplitVersion(string version) {
            // Expects exactly two parts, for example 001.002 gives 001 and 002; the assert runs
            // only in debug builds.
            char[] seps = new char[] { '.' };
            string[] full = version.Split(seps, StringSplitOptions.RemoveEmptyEntries);
            Debug.Assert(full.Length == 2);

            return full;
        }

        /// <summary>
        /// Define version name from ISI version information.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="obsoleteFrom"></param>
        /// <param name="validFrom"></param>
        /// <returns></returns>
        public static string VersionName(string name, string obsoleteFrom, string validFrom) {
            // Versions shorter than seven characters count as absent. For example, name Foo with
            // validFrom 001.002 and obsoleteFrom 003.000 gives Foo_001_002_003_000. A missing
            // validFrom gives Foo_000_000, and the parts are copied as written, so leading zeros
            // stay.
            Debug.Assert(name != null, "VersionName name");
            StringBuilder output = new StringBuilder(name.Length + 16);
            output.Append(name);
            if (validFrom == null || validFrom.Length < 7) {
                output.Append("_000_000");
            }
            else {
                string[] validVersion = SplitVersion(validFrom);
                output.Append('_');
                output.Append(validVersion[0]);
                output.Append('_');
                output.Append(validVersion[1]);
            }

            if (obsoleteFrom != null && obsoleteFrom.Length > 6) {
                string[] obsoleteVersion = SplitVersion(obsoleteFrom);
                output.Append('_');
                output.Append(obsoleteVersion[0]);
                output.Append('_');
                output.Append(obsoleteVersion[1]);
            }

            return output.ToString();

        }
			
		static bool IsUpperCase(char c) {
			return 'A' <= c && c <= 'Z';
		}

		static bool IsLegalStarter(char c){
			return ('A' <= c && c <= 'Z') || ('a' <= c && c <= 'z');
		}

		static bool IsLegalFollower(char c){
			return ('A' <= c && c <= 'Z') ||
				   ('a' <= c && c <= 'z') ||
				   ('0' <= c && c <= '9') ||
				   c == '_' || c == ' ' || c == '-' || c == '.' || c == ',' || c == '/';
		}
	}
}
