/*
 * Wraps one transponder type code and answers questions about it: its display name, whether its
 * IDs are hexadecimal or decimal, the expected ID pattern and length, and whether a typed ID fits
 * that pattern. An instance is built from a raw byte or a case-insensitive name, or defaults to
 * NULL. Three static tables share the same lower-case keys. map turns a name into the enum, while
 * ToString and GetFormat search map backwards from the enum to a key and then read typeNames or
 * typeFormats. IsValidTagId, GetLength and PreprocessTagId all work from the pattern returned by
 * GetFormat.
 */
using System;
using System.Collections.Generic;
using Generic_RFID.Utilities;

namespace Generic_RFID.Models
{
    public class TransponderType
    {
        /// <summary>
        /// The type of transponder being used, according to the ISO specification
        /// </summary>
        public ETransponderType Type { get; private set; }

        /// <summary>
        /// Whether or not the stored type is valid, ie. not 'null'
        /// </summary>
        public bool IsValid
        {
            // Only zero counts as invalid, so any nonzero byte given to the byte constructor makes
            // IsValid true, even if no enum member has that value.
            get { return (uint)this.Type != 0; }
        }

        #region Strings
        /// <summary>
        /// These lower-case strings are the keys of all three lookup tables. FromString lower-cases
        /// its input before looking it up, so a key with capitals could never be matched.
        /// </summary>
        private const string psk1 = "psk1";
        private const string psk2 = "psk2";
        private const string trovanUnique = "trovan unique";
        private const string trovanFlex3 = "trovan flex 3 blocks";
        private const string trovanFlex5 = "trovan flex 5 blocks";
        private const string trovanFlex7 = "trovan flex 7 blocks";
        private const string isoFdxbAnimalDecimal = "iso fdx-b animal decimal";
        private const string isoFdxbAnimalHexadecimal = "iso fdx-b animal hexadecimal";
        private const string isoFdxbAnimalCountry = "iso fdx-b animal country";
        private const string isoFdxbIndustrialDecimal = "iso fdx-b industrial decimal";
        private const string isoFdxbIndustrialHexadecimal = "iso fdx-b industrial hexadecimal";
        private const string isoFdxbBdeDecimal = "iso fdx-b bde decimal";
        private const string isoFdxbBdeHexadecimal = "iso fdx-b bde hexadecimal";
        private const string isoHdxRoAnimalDecimal = "iso hdx ro animal decimal";
        private const string isoHdxRoAnimalHexadecimal = "iso hdx ro animal hexadecimal";
        private const string isoHdxRoAnimalCountry = "iso hdx ro animal country";
        private const string isoHdxRoIndustrialDecimal = "iso hdx ro industrial decimal";
        private const string isoHdxRoIndustrialHexadecimal = "iso hdx ro industrial hexadecimal";
        private const string isoHdxRoBdeDecimal = "iso hdx ro bde decimal";
        private const string isoHdxRoBdeHexadecimal = "iso hdx ro bde hexadecimal";
        private const string isoHdxRwAnimalDecimal = "iso hdx rw animal decimal";
        private const string isoHdxRwAnimalHexadecimal = "iso hdx rw animal hexadecimal";
        private const string isoHdxRwAnimalCountry = "iso hdx rw animal country";
        private const string isoHdxRwIndustrialDecimal = "iso hdx rw industrial decimal";
        private const string isoHdxRwIndustrialHexadecimal = "iso hdx rw industrial hexadecimal";
        private const string isoHdxRwBdeDecimal = "iso hdx rw bde decimal";
        private const string isoHdxRwBdeHexadecimal = "iso hdx rw bde hexadecimal";
        private const string fecava = "fecava";
        private const string avidEncrypted = "avid encrypted";
        private const string ask64 = "ask 64 bit";
        #endregion Strings

        #region Static members

        /// <summary>
        /// Name-to-enum table used by FromString. Its values are all distinct, so the reverse
        /// searches in ToString and GetFormat find at most one key per type. Every key here must
        /// also exist in typeNames and typeFormats, because those tables are indexed directly with
        /// the key found here and a missing entry would throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, ETransponderType> map = new Dictionary<string, ETransponderType>()
        {
            { psk1, ETransponderType.PSK1 },
            { psk2, ETransponderType.PSK2 },
            { trovanUnique, ETransponderType.TrovanUnique },
            { trovanFlex3, ETransponderType.TrovanFlex3 },
            { trovanFlex5, ETransponderType.TrovanFlex5 },
            { trovanFlex7, ETransponderType.TrovanFlex7 },
            { isoFdxbAnimalDecimal, ETransponderType.IsoFdxbAnimalDecimal },
            { isoFdxbAnimalHexadecimal, ETransponderType.IsoFdxbAnimalHexadecimal },
            { isoFdxbAnimalCountry, ETransponderType.IsoFdxbAnimalCountry },
            { isoFdxbIndustrialDecimal, ETransponderType.IsoFdxbIndustrialDecimal },
            { isoFdxbIndustrialHexadecimal, ETransponderType.IsoFdxbIndustrialHexadecimal },
            { isoFdxbBdeDecimal, ETransponderType.IsoFdxbBdeDecimal },
            { isoFdxbBdeHexadecimal, ETransponderType.IsoFdxbBdeHexadecimal },
            { isoHdxRoAnimalDecimal, ETransponderType.IsoHdxRoAnimalDecimal },
            { isoHdxRoAnimalHexadecimal, ETransponderType.IsoHdxRoAnimalHexadecimal },
            { isoHdxRoAnimalCountry, ETransponderType.IsoHdxRoAnimalCountry },
            { isoHdxRoIndustrialDecimal, ETransponderType.IsoHdxRoIndustrialDecimal },
            { isoHdxRoIndustrialHexadecimal, ETransponderType.IsoHdxRoIndustrialHexadecimal },
            { isoHdxRoBdeDecimal, ETransponderType.IsoHdxRoBdeDecimal },
            { isoHdxRoBdeHexadecimal, ETransponderType.IsoHdxRoBdeHexadecimal },
            { isoHdxRwAnimalDecimal, ETransponderType.IsoHdxRwAnimalDecimal },
            { isoHdxRwAnimalHexadecimal, ETransponderType.IsoHdxRwAnimalHexadecimal },
            { isoHdxRwAnimalCountry, ETransponderType.IsoHdxRwAnimalCountry },
            { isoHdxRwIndustrialDecimal, ETransponderType.IsoHdxRwIndustrialDecimal },
            { isoHdxRwIndustrialHexadecimal, ETransponderType.IsoHdxRwIndustrialHexadecimal },
            { isoHdxRwBdeDecimal, ETransponderType.IsoHdxRwBdeDecimal },
            { isoHdxRwBdeHexadecimal, ETransponderType.IsoHdxRwBdeHexadecimal },
            { fecava, ETransponderType.Fecava },
            { avidEncrypted, ETransponderType.AvidEncrypted },
            { ask64, ETransponderType.ASK64 }
        };

        /// <summary>
        /// Display names returned by ToString, looked up with the key that the reverse search over
        /// map finds for the current type.
        /// </summary>
        private static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>()
        {
            { psk1, "PSK1" },
            { psk2, "PSK2" },
            { trovanUnique, "Trovan Unique" },
            { trovanFlex3, "Trovan Flex 3-blocks" },
            { trovanFlex5, "Trovan Flex 5-blocks" },
            { trovanFlex7, "Trovan Flex 7-blocks" },
            { isoFdxbAnimalDecimal, "ISO FDX-B Animal Decimal" },
            { isoFdxbAnimalHexadecimal, "ISO FDX-B Animal Hexadecimal" },
            { isoFdxbAnimalCountry, "ISO FDX-B Animal Country" },
            { isoFdxbIndustrialDecimal, "ISO FDX-B Industrial Decimal" },
            { isoFdxbIndustrialHexadecimal, "ISO FDX-B Industrial Hexadecimal" },
            { isoFdxbBdeDecimal, "ISO FDX-B BDE Decimal" },
            { isoFdxbBdeHexadecimal, "ISO FDX-B BDE Hexadecimal" },
            { isoHdxRoAnimalDecimal, "ISO HDX RO Animal Decimal" },
            { isoHdxRoAnimalHexadecimal, "ISO HDX RO Animal Hexadecimal" },
            { isoHdxRoAnimalCountry, "ISO HDX RO Animal Country" },
            { isoHdxRoIndustrialDecimal, "ISO HDX RO Industrial Decimal" },
            { isoHdxRoIndustrialHexadecimal, "ISO HDX RO Industrial Hexadecimal" },
            { isoHdxRoBdeDecimal, "ISO HDX RO BDE Decimal" },
            { isoHdxRoBdeHexadecimal, "ISO HDX RO BDE Hexadecimal" },
            { isoHdxRwAnimalDecimal, "ISO HDX RW Animal Decimal" },
            { isoHdxRwAnimalHexadecimal, "ISO HDX RW Animal Hexadecimal" },
            { isoHdxRwAnimalCountry, "ISO HDX RW Animal Country" },
            { isoHdxRwIndustrialDecimal, "ISO HDX RW Industrial Decimal" },
            { isoHdxRwIndustrialHexadecimal, "ISO HDX RW Industrial Hexadecimal" },
            { isoHdxRwBdeDecimal, "ISO HDX RW BDE Decimal" },
            { isoHdxRwBdeHexadecimal, "ISO HDX RW BDE Hexadecimal" },
            { fecava, "Fecava" },
            { avidEncrypted, "Avid Encrypted" },
            { ask64, "Ask 64-bit" }
        };

        /// <summary>
        /// In these formats D is a decimal digit, H a hex digit, C any character and # the country
        /// separator at index 3. Any other character must match exactly.
        /// </summary>
        private static readonly Dictionary<string, string> typeFormats = new Dictionary<string, string>()
        {
            { psk1, "HHHHHHHHHH" },
            { psk2, "HHHHHHHHHH" },
            { trovanUnique, "HHHHHHHHHH" },
            { trovanFlex3, "CCCCCCCCCCCCCCC" },
            { trovanFlex5, "CCCCCCCCCC" },
            { trovanFlex7, "CCCCC" },
            { isoFdxbAnimalDecimal, "DDD#DDDDDDDDDDDD" },
            { isoFdxbAnimalHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoFdxbAnimalCountry, "DDD#DDDDDDDDDDDD" },
            { isoFdxbIndustrialDecimal, "DDD#DDDDDDDDDDDD" },
            { isoFdxbIndustrialHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoFdxbBdeDecimal, "DDD#DDDDDDDDDDDD" },
            { isoFdxbBdeHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRoAnimalDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRoAnimalHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRoAnimalCountry, "DDD#DDDDDDDDDDDD" },
            { isoHdxRoIndustrialDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRoIndustrialHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRoBdeDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRoBdeHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRwAnimalDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRwAnimalHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRwAnimalCountry, "DDD#DDDDDDDDDDDD" },
            { isoHdxRwIndustrialDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRwIndustrialHexadecimal, "HHHHHHHHHHHHHHHH" },
            { isoHdxRwBdeDecimal, "DDD#DDDDDDDDDDDD" },
            { isoHdxRwBdeHexadecimal, "HHHHHHHHHHHHHHHH" },
            { fecava, "HHHHHHHHHH" },
            { avidEncrypted, "0DDD0DDD0DDD" },
            { ask64, "HHHHHHHHHH" }
        };

        /// <summary>
        /// IsHex returns false only for these 13 types, and every other type, including NULL and
        /// undefined byte values, counts as hexadecimal. The list matches exactly the types whose
        /// typeFormats pattern uses 'D'. Transponder.FriendlyString relies on this answer to decide
        /// whether to split off the country part.
        /// </summary>
        private static readonly ETransponderType[] decimalTypes = new ETransponderType[] {
            ETransponderType.IsoFdxbAnimalDecimal,
            ETransponderType.IsoFdxbAnimalCountry,
            ETransponderType.IsoFdxbIndustrialDecimal,
            ETransponderType.IsoFdxbBdeDecimal,
            ETransponderType.IsoHdxRoAnimalDecimal,
            ETransponderType.IsoHdxRoAnimalCountry,
            ETransponderType.IsoHdxRoIndustrialDecimal,
            ETransponderType.IsoHdxRoBdeDecimal,
            ETransponderType.IsoHdxRwAnimalDecimal,
            ETransponderType.IsoHdxRwAnimalCountry,
            ETransponderType.IsoHdxRwIndustrialDecimal,
            ETransponderType.IsoHdxRwBdeDecimal,
            ETransponderType.AvidEncrypted
        };

        #endregion Static members

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TransponderType" /> class
        /// </summary>
        public TransponderType()
        {
            // NULL is zero, so a default instance has IsValid false, ToString gives "NULL" because
            // NULL has no key in map, and GetFormat gives "Unknown Format".
            this.Type = ETransponderType.NULL;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransponderType" /> class with typeValue
        /// </summary>
        /// <param name="typeValue"></param>
        public TransponderType( byte typeValue )
        {
            // This is a plain cast with no check against the enum, so an undefined byte such as
            // 0x99 is stored as is. ToString then returns "153" and GetFormat returns "Unknown
            // Format".
            this.Type = (ETransponderType)typeValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TransponderType" /> class with a string
        /// </summary>
        /// <param name="typeString"></param>
        public TransponderType( string typeString )
        {
            // An unknown name makes FromString throw ArgumentException, and that exception
            // propagates out of the constructor to the caller.
            try
            {
                this.Type = FromString( typeString );
            }
            catch ( ArgumentException err )
            {
                this.Type = ETransponderType.NULL;
                throw err;
            }
        }

        #endregion Constructors

        /// <summary>
        /// Converts a probable transponder type value to a ETransponderType type
        /// </summary>
        /// <param name="typeValue"></param>
        /// <returns></returns>
        private ETransponderType FromByteValue(byte typeValue)
        {
            ETransponderType type = ETransponderType.NULL;
            if (Enum.IsDefined(typeof(ETransponderType), (int)typeValue))
            {
                type = (ETransponderType)typeValue;
            }
            return type;
        }

        /// <summary>
        /// Converts a probable transponder type string to a ETransponderType type
        /// </summary>
        /// <param name="typeString"></param>
        /// <returns></returns>
        private ETransponderType FromString( string typeString )
        {
            // Matching ignores case: "PSK1", "Psk1" and "psk1" all become the key "psk1". The
            // error message quotes the caller's original spelling.
            if ( !map.ContainsKey(typeString.ToLower()) )
            {
                throw new ArgumentException( "Type '" + typeString + "' does not exist." );
            }
            return map[ typeString.ToLower() ];
        }

        /// <summary>
        /// Converts the TransponderType to a human readable string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Reverse lookup from the enum value to its table key. The search stops at the first
            // match, and an empty typeKey means nothing matched, since no key in map is empty.
            string typeKey = "";
            foreach ( string key in map.Keys )
            {
                if ( map[key] == this.Type )
                {
                    typeKey = key;
                    break;
                }
            }
            if ( !String.IsNullOrEmpty(typeKey) )
            {
                return typeNames[typeKey];
            }
            // Fallback for types without a key, which gives the enum member name such as "NULL",
            // or the decimal number for an undefined value.
            return this.Type.ToString();
        }

        /// <summary>
        /// Checks if whether a transponder ID is hexadecimal or decimal
        /// </summary>
        /// <param name="tagType">The transponder type byte</param>
        /// <returns>bool (true if it is hexadecimal)</returns>
        public static bool IsHex(byte tagType)
        {
            // Builds a temporary instance from the raw byte. For example, IsHex(0x09), Animal
            // Decimal, is false and IsHex(0x08), Animal Hexadecimal, is true.
            TransponderType type = new TransponderType(tagType);
            return type.IsHex();
        }

        /// <summary>
        /// Checks whether a transponder of a specific type is hex or not
        /// </summary>
        /// <returns>bool (true if it is hexadecimal)</returns>
        public bool IsHex()
        {
            bool result = true;
            // The loop stops as soon as one entry equals Type, which leaves result false. If
            // nothing matches, result stays true.
            for ( int i = 0; i < decimalTypes.Length && result == true; i++ )
            {
                result = ( decimalTypes[i] != this.Type );
            }
            return result;
        }

        /// <summary>
        /// Uses the same reverse search as ToString to fetch the type's pattern. Types with no key
        /// in map get the literal text "Unknown Format".
        /// </summary>
        public string GetFormat()
        {
            string typeKey = "";
            foreach ( string key in map.Keys )
            {
                if ( map[key] == this.Type )
                {
                    typeKey = key;
                    break;
                }
            }
            if ( !String.IsNullOrEmpty(typeKey) )
            {
                return typeFormats[typeKey];
            }
            return "Unknown Format";
        }

        public int GetLength()
        {
            string format = this.GetFormat();
            // The '#' separator is part of the pattern but not of the stored ID.
            // "DDD#DDDDDDDDDDDD" has 16 characters, so this returns 15. "HHHHHHHHHH" returns 10,
            // and "Unknown Format" returns 14. Every pattern has at least 5 characters, so index 3
            // always exists.
            if ( format[3] == '#' )
            {
                return format.Length - 1;
            }
            return format.Length;
        }

        /// <summary>
        /// Accepts an ID of the full pattern length or, for patterns with '#' at index 3, one
        /// character shorter. Because &amp;&amp; binds tighter than ||, the '#' test applies only
        /// to the shorter case. For the 16-character ISO decimal pattern, lengths 16 and 15 pass
        /// this gate, but a 15-character ID fails for a 16-character hex pattern.
        /// </summary>
        public bool IsValidTagId( string tagId )
        {
            string format = this.GetFormat();

            // Check if length matches excluding hashtag
            if ( tagId.Length == format.Length || tagId.Length == ( format.Length - 1 ) && format[3] == '#' )
            {
                /* Ignore hash and do proper validation if length is 1 short and the format 
                 * has the hashtag. Otherwise go through the whole format and check 
                 * each pair of chars for validity
                 */

                if ( tagId.Length == ( format.Length - 1 ) && format[3] == '#' )
                {
                    // Insert a space as country separator to make the following loop work
                    tagId = tagId.Substring( 0, 3 ) + " " + tagId.Substring( 3 );
                }

                // Loop trough format
                for ( int i = 0; i < format.Length; i++ )
                {
                    // After any space is inserted, tagId has the same length as format, so
                    // tagId[i] stays in range. For example, "123456789012345" becomes "123
                    // 456789012345": indexes 0 to 2 are checked as D, index 3 as '#', and the rest
                    // as D.
                    char c = format[i];
                    // For "Unknown Format" only that literal text matches.
                    char t = tagId[i];

                    // Each pattern character selects the test applied to the ID character at the
                    // same position.
                    switch ( c )
                    {
                        // D is a decimal char
                        case 'D':
                            if ( !IsDecimal( t ) )
                            {
                                return false;
                            }
                            break;

                        // H is a hexadecimal char
                        case 'H':
                            if ( !IsHexadecimal( t ) )
                            {
                                return false;
                            }
                            break;

                        // A zero or a space are valid as separator in the hash separated 
                        // format
                        case '#':
                            // A full-length ID carries '0' at index 3, for example
                            // "1230456789012345", and a shortened one gets the inserted space, so
                            // both forms pass here.
                            if ( t != '0' && t != ' ' )
                            {
                                return false;
                            }
                            break;
                        
                        // C is any character
                        case 'C':
                            // Trovan Flex patterns consist only of 'C', so for those types only
                            // the length is checked.
                            break;

                        // Everything else must just match
                        default:
                            // Literal pattern characters, such as the '0's in the Avid pattern
                            // "0DDD0DDD0DDD", must appear exactly. "012304560789" passes, and
                            // "112304560789" fails at index 0.
                            if ( t != c )
                            {
                                return false;
                            }
                            break;
                    }
                }

                // Reached only when every position passed its test.
                return true;
            }

            // Wrong length, for example a 14-character ID for an ISO decimal type.
            return false;
        }

        /// <summary>
        /// Accepts only the ten ASCII digits '0' to '9'.
        /// </summary>
        private bool IsDecimal( char c )
        {
            return ( c == '0' || c == '1' || c == '2' || c == '3' || c == '4' 
                || c == '5' || c == '6' || c == '7' || c == '8' || c == '9' );
        }

        private bool IsHexadecimal( char c )
        {
            // Upper-casing first lets lower-case hex digits pass, for example 'b' becomes 'B'.
            c = ( c.ToString() ?? "" ).ToUpper()[0];
            return ( IsDecimal( c ) || c == 'A' || c == 'B' || c == 'C'
                || c == 'D' || c == 'E' || c == 'F' );
        }

        /// <summary>
        /// Clean up a tagId based on the transponder type
        /// </summary>
        /// <param name="tagId"></param>
        /// <returns></returns>
        public string PreprocessTagId( string tagId )
        {
            // Only adds the display separator and does not validate. A 15-character ID for a '#'
            // pattern, such as "123456789012345", becomes "123 456789012345". Any other input,
            // including a full 16-character ID, is returned unchanged.
            string processed = tagId;
            string format = this.GetFormat();

            if ( processed.Length == ( format.Length - 1 ) && format[3] == '#' )
            {
                // Insert a space as country separator for display
                processed = processed.Substring( 0, 3 ) + " " + processed.Substring( 3 );
            }

            return processed;
        }
    }
}
