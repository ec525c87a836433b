/*
 * Static accessors for program options stored through Config.Settings. Each get or set opens a new
 * Config.Settings and reads or writes one named key, falling back to a default when the key is
 * absent. DefaultSeparator also checks the stored value against the allowed list.
 */
using Config;

namespace ApplicationShared.Settings
{
    public class ProgramSettings
    {
        #region Keys
        private const string LAST_SEEN_CHANGELOG_VERSION = "LastSeenChangelogVersion";
        private const string OVERRIDE_SEPARATOR = "OverrideSeparator";
        private const string DEFAULT_SEPARATOR = "DefaultSeparator";
        #endregion

        public static string DefaultSeparator
        {
            get
            {
                Config.Settings s = new Config.Settings();
                string sep = s.GetSetting(DEFAULT_SEPARATOR, "");
                bool allow = false;
                // An empty or missing value skips the search and leaves allow false. Example: a
                // stored pipe matches neither comma nor semicolon, so a comma is written back and
                // returned.
                for (int i = 0; i < allowedSeparators.Length && !allow && !string.IsNullOrEmpty(sep); i++)
                {
                    if (allowedSeparators[i] == sep)
                    {
                        allow = true;
                    }
                }

                if (string.IsNullOrEmpty(sep) || !allow)
                {
                    // Writing the fallback through the setter stores it, so later reads find a
                    // valid value.
                    DefaultSeparator = sep = ",";
                }
                return sep;
            }

            set
            {
                Config.Settings s = new Config.Settings();
                s.PutSetting(DEFAULT_SEPARATOR, value);
            }
        }


        public static string OverrideSeparator
        {
            get
            {
                Config.Settings s = new Config.Settings();
                // When no override is stored, this returns a string holding one NUL character.
                string sep = s.GetSetting(OVERRIDE_SEPARATOR, "\0");
                return sep;
            }

            set
            {
                Config.Settings s = new Config.Settings();
                s.PutSetting(OVERRIDE_SEPARATOR, value);
            }
        }

        /// <summary>
        /// AllowedSeparators returns this same array, which the DefaultSeparator check also reads.
        /// </summary>
        static string[] allowedSeparators = {",", ";"};
        public static string[] AllowedSeparators
        {
            get { return allowedSeparators; }
        }

        public static string LastSeenChangelogVersion
        {
            get
            {
                Config.Settings s = new Config.Settings();
                return s.GetSetting(LAST_SEEN_CHANGELOG_VERSION, "");
            }
            set
            {
                Config.Settings s = new Config.Settings();
                s.PutSetting(LAST_SEEN_CHANGELOG_VERSION, value);
            }
        }
    }


}
