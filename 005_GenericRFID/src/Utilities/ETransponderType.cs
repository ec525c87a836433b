/*
 * Byte codes for transponder types. TransponderType casts a raw type byte straight to this enum,
 * so every value fits in one byte and no two members share a value. The Description attributes
 * hold display text, but TransponderType takes its names from its own table. The ISO codes fall in
 * blocks: FDX-B in 0x08 to 0x0F, HDX RO in 0x28 to 0x2F and HDX RW in 0x38 to 0x3F. Matching
 * variants share the low digit, such as animal decimal at 0x09, 0x29 and 0x39.
 */
using System.ComponentModel;

namespace Generic_RFID.Utilities
{
    public enum ETransponderType
    {
        [Description( "PSK1" )]
        PSK1 = 0x80,
        [Description( "PSK2" )]
        PSK2 = 0x40,
        [Description( "Trovan Unique" )]
        TrovanUnique = 0x20,
        /// <summary>
        /// The Trovan Flex codes 0x13, 0x15 and 0x17 end in the block count their names give.
        /// </summary>
        [Description( "Trovan Flex 3-blocks" )]
        TrovanFlex3 = 0x13,
        [Description( "Trovan Flex 5-blocks" )]
        TrovanFlex5 = 0x15,
        [Description( "Trovan Flex 7-blocks" )]
        TrovanFlex7 = 0x17,
        [Description( "ISO FDX-B Animal (hexadecimal)" )]
        IsoFdxbAnimalHexadecimal = 0x08,
        [Description( "ISO FDX-B Animal (decimal)" )]
        IsoFdxbAnimalDecimal = 0x09,
        [Description( "ISO FDX-B Animal (country)" )]
        IsoFdxbAnimalCountry = 0x0B,
        [Description( "ISO FDX-B Industrial (hexadecimal)" )]
        IsoFdxbIndustrialHexadecimal = 0x0C,
        [Description( "ISO FDX-B Industrial (decimal)" )]
        IsoFdxbIndustrialDecimal = 0x0D,
        [Description( "ISO FDX-B BDE (hexadecimal)" )]
        IsoFdxbBdeDecimal = 0x0E,
        [Description( "ISO FDX-B BDE (decimal)" )]
        IsoFdxbBdeHexadecimal = 0x0F,
        [Description( "ISO HDX RO Animal (hexadecimal)" )]
        IsoHdxRoAnimalHexadecimal = 0x28,
        [Description( "ISO HDX RO Animal (decimal)" )]
        IsoHdxRoAnimalDecimal = 0x29,
        [Description( "ISO HDX RO Animal (country)" )]
        IsoHdxRoAnimalCountry = 0x2B,
        [Description( "ISO HDX RO Industrial (hexadecimal)" )]
        IsoHdxRoIndustrialHexadecimal = 0x2C,
        [Description( "ISO HDX RO Industrial (decimal)" )]
        IsoHdxRoIndustrialDecimal = 0x2D,
        [Description( "ISO HDX RO BDE (hexadecimal)" )]
        IsoHdxRoBdeHexadecimal = 0x2E,
        [Description( "ISO HDX RO BDE (decimal)" )]
        IsoHdxRoBdeDecimal = 0x2F,
        [Description( "ISO HDX RW Animal (hexadecimal)" )]
        IsoHdxRwAnimalHexadecimal = 0x38,
        [Description( "ISO HDX RW Animal (decimal)" )]
        IsoHdxRwAnimalDecimal = 0x39,
        [Description( "ISO HDX RW Animal (country)" )]
        IsoHdxRwAnimalCountry = 0x3B,
        [Description( "ISO HDX RW Industrial (hexadecimal)" )]
        IsoHdxRwIndustrialHexadecimal = 0x3C,
        [Description( "ISO HDX RW Industrial (decimal)" )]
        IsoHdxRwIndustrialDecimal = 0x3D,
        [Description( "ISO HDX RW BDE (hexadecimal)" )]
        IsoHdxRwBdeHexadecimal = 0x3E,
        [Description( "ISO HDX RW BDE (decimal)" )]
        IsoHdxRwBdeDecimal = 0x3F,
        [Description( "Fecava" )]
        Fecava = 0x04,
        [Description( "Avid Encrypted" )]
        AvidEncrypted = 0x02,
        [Description( "ASK 64-bit")]
        ASK64 = 0x01,
        /// <summary>
        /// Zero marks an unspecified type. TransponderType.IsValid is false for it, and Transponder
        /// substitutes Trovan Unique when it is given a type byte of 0.
        /// </summary>
        [Description( "Not specified" )]
        NULL = 0x00
    }
}
