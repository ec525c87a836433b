namespace HandheldSettings
{
    /// <summary>
    /// Converts between ASCII characters and the USB HID keyboard codes (US layout) the handheld
    /// and its BLE module type: a modifier (0x00 none, 0x02 left shift, 0xFF a control key typed
    /// as it is) and a key usage. A character with no key gives key 0.
    /// </summary>
    class AsciiHid
    {
        public const int MOD_NONE = 0x00;
        public const int MOD_SHIFT = 0x02;
        public const int MOD_CONTROL_KEY = 0xFF;

        public const int KEY_NONE = 0x00;
        public const int KEY_ENTER = 0x28;
        public const int KEY_TAB = 0x2B;

        // Key usages 0x04 upwards: letters, then the digit row 1..9, 0.
        const string m_strKeysLetterDigit = "abcdefghijklmnopqrstuvwxyz1234567890";
        const string m_strKeysLetterDigitShift = "ABCDEFGHIJKLMNOPQRSTUVWXYZ!@#$%^&*()";
        // Key usages 0x2C upwards: space and the punctuation keys (0x32 is not on a US keyboard).
        const string m_strKeysPunct = " -=[]\\\0;'`,./";
        const string m_strKeysPunctShift = " _+{}|\0:\"~<>?";

        public int AsciiToHidKey(int asciiKey)
        {
            int key = KEY_NONE;
            if (asciiKey == '\n' || asciiKey == '\r')
            {
                key = KEY_ENTER;
            }
            else if (asciiKey == '\t')
            {
                key = KEY_TAB;
            }
            else if (asciiKey > 0 && asciiKey < 0x80)
            {
                int pos = m_strKeysLetterDigit.IndexOf((char)asciiKey);
                if (pos < 0) pos = m_strKeysLetterDigitShift.IndexOf((char)asciiKey);
                if (pos >= 0)
                {
                    key = 0x04 + pos;
                }
                else
                {
                    pos = m_strKeysPunct.IndexOf((char)asciiKey);
                    if (pos < 0) pos = m_strKeysPunctShift.IndexOf((char)asciiKey);
                    if (pos >= 0) key = 0x2C + pos;
                }
            }
            return key;
        }

        public int AsciiToHidModkey(int asciiKey)
        {
            int mod = MOD_NONE;
            if (asciiKey == '\n' || asciiKey == '\r' || asciiKey == '\t')
            {
                mod = MOD_CONTROL_KEY;
            }
            else if (asciiKey > 0 && asciiKey < 0x80 && asciiKey != ' ' &&
                (m_strKeysLetterDigitShift.IndexOf((char)asciiKey) >= 0 || m_strKeysPunctShift.IndexOf((char)asciiKey) >= 0))
            {
                mod = MOD_SHIFT;
            }
            return mod;
        }

        /// <summary>
        /// The character a modifier and key type; '\0' when the key types none.
        /// </summary>
        public char HidToAscii(int modKey, int hidKey)
        {
            char ascii = '\0';
            bool shift = (modKey == MOD_SHIFT);
            if (hidKey == KEY_ENTER)
            {
                ascii = '\n';
            }
            else if (hidKey == KEY_TAB)
            {
                ascii = '\t';
            }
            else if (hidKey >= 0x04 && hidKey < 0x04 + m_strKeysLetterDigit.Length)
            {
                ascii = (shift ? m_strKeysLetterDigitShift : m_strKeysLetterDigit)[hidKey - 0x04];
            }
            else if (hidKey >= 0x2C && hidKey < 0x2C + m_strKeysPunct.Length)
            {
                ascii = (shift ? m_strKeysPunctShift : m_strKeysPunct)[hidKey - 0x2C];
            }
            return ascii;
        }
    }
}
