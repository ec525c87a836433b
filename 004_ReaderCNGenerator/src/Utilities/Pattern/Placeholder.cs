/*
 * Holds one placeholder found in a pattern, with its start and end positions and its text, and
 * derives from that text the fixed width of the number it formats.
 */
using System;
using System.Linq;

namespace Reader_CN_Generator.Utilities.Pattern
{
    class Placeholder
    {
        public Placeholder(int from, int to, string format)
        {
            From = from;
            To = to;
            Format = format;
        }

        public int From { get; set; }
        public int To { get; set; }
        public string Format { get; set; }

        /// <summary>
        /// Takes the text between ':' and the closing brace: {0:0000} gives 0000 and a width of 4,
        /// {0:d4} gives 4 after the d, and {0} without a colon gives 0. A d followed by no number,
        /// as in {0:d}, also gives 0.
        /// </summary>
        public int NumDigits
        {
            get
            {
                int numDigits = 0;
                if (Format.Contains(":"))
                {
                    int start = Format.IndexOf(":") + 1;
                    int length = Format.Length - start - 1;
                    string formatNumber = Format.Substring(start, length);
                    if (formatNumber.StartsWith("d"))
                    {
                        int number = 0;
                        if (int.TryParse(formatNumber.Substring(1), out number))
                        {
                            numDigits = number;
                        }
                    }
                    else
                    {
                        numDigits = formatNumber.Length;
                    }
                }
                return numDigits;
            }
        }
    }
}
