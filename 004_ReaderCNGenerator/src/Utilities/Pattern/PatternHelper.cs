/*
 * Scans a pattern character by character with a four-state machine to find placeholders such as
 * {0}, {0:0000} or {0:d4}, and records each match's start, end and text. The states run from start
 * to number to end, and a colon branches into the format part. An unexpected character resets the
 * scan, while a new '{' restarts it at that brace. ContainsPlaceholder only checks whether the
 * scan found anything.
 */
using System.Collections.Generic;

namespace Reader_CN_Generator.Utilities.Pattern
{
    class PatternHelper
    {
        /// <summary>
        /// These are compared by string value in the switch, so they only need to be distinct.
        /// </summary>
        private const string StateSearchingStart = "searching placeholder start";
        private const string StateSearchingNumber = "searching placeholder number";
        private const string StateSearchingEnd = "searching placeholder end";
        private const string StateSearchingComplex = "searching complex placeholder";

        public static bool ContainsPlaceholder(string pattern)
        {
            return ExtractPlaceholders(pattern).Length > 0;
        }

        /// <summary>
        /// Returns matches in order of position. An empty pattern yields an empty array, and a null
        /// pattern throws when its Length is read.
        /// </summary>
        public static Placeholder[] ExtractPlaceholders(string pattern)
        {
            List<Placeholder> placeholders = new List<Placeholder>();
            string state = StateSearchingStart;
            int from = 0;
            int to = 0;
            bool found = false;

            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                int digit;

                switch (state)
                {
                    case StateSearchingStart:
                        if (c == '{')
                        {
                            state = StateSearchingNumber;
                            from = i;
                        }
                        break;

                    case StateSearchingNumber:
                        // Only one digit is taken as the index. In {10} the 0 arrives in the end
                        // state, is neither '}', ':' nor '{', and resets the scan, so no
                        // placeholder is found.
                        if (int.TryParse(c.ToString(), out digit))
                        {
                            state = StateSearchingEnd;
                        }
                        else if (c == '{')
                        {
                            // A second brace restarts the scan at that brace, so {{0} yields {0}
                            // starting at index 1.
                            state = StateSearchingNumber;
                            from = i;
                            to = 0;
                            found = false;
                        }
                        else
                        {
                            state = StateSearchingStart;
                            from = 0;
                            to = 0;
                            found = false;
                        }
                        break;

                    case StateSearchingEnd:
                        if (c == '}')
                        {
                            to = i;
                            found = true;
                        }
                        else if (c == ':')
                        {
                            state = StateSearchingComplex;
                        }
                        else if (c == '{')
                        {
                            state = StateSearchingNumber;
                            from = i;
                            to = 0;
                            found = false;
                        }
                        else
                        {
                            state = StateSearchingStart;
                            from = 0;
                            to = 0;
                            found = false;
                        }
                        break;

                    case StateSearchingComplex:
                        // Digits and 'd' are skipped without leaving this state, so {0:0000} and
                        // {0:d4} are accepted, while any other format character such as '#' resets
                        // the scan. The continue also skips the found check below, which is false
                        // at this point anyway.
                        if (c == 'd' || int.TryParse(c.ToString(), out digit))
                        {
                            continue;
                        }
                        if (c == '}')
                        {
                            to = i;
                            found = true;
                        }
                        else if (c == '{')
                        {
                            state = StateSearchingNumber;
                            from = i;
                            to = 0;
                            found = false;
                        }
                        else
                        {
                            state = StateSearchingStart;
                            from = 0;
                            to = 0;
                            found = false;
                        }
                        break;
                }

                // For ID-{0:0000}, from is 3 and to is 10, so Substring(3, 8) gives {0:0000}. The
                // state then returns to start so that further placeholders can be found.
                if (found)
                {
                    placeholders.Add(new Placeholder(from, to, pattern.Substring(from, to - from + 1)));
                    found = false;
                    state = StateSearchingStart;
                }
            }

            return placeholders.ToArray();
        }
    }
}
