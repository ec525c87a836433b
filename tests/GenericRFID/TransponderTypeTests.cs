/*
 * Checks TransponderType built from a type name or from a numeric code, then asks it for its
 * display name, format mask, ID length, hex flag, ID validation and ID preprocessing. Names are
 * matched without regard to case, since the later tests pass lowercase names.
 */
using System;
using Generic_RFID.Models;
using Xunit;

namespace Suite.Tests.GenericRFID
{
    public class TransponderTypeTests
    {
        [Fact]
        public void NamesFormatsAndLengths_FollowTheType()
        {
            var iso = new TransponderType("ISO FDX-B Animal Decimal");
            Assert.Equal("ISO FDX-B Animal Decimal", iso.ToString());
            Assert.Equal("DDD#DDDDDDDDDDDD", iso.GetFormat());
            // The mask has 16 places but the length is 15: three digits, the '#' separator, then
            // twelve digits, so the separator is not counted.
            Assert.Equal(15, iso.GetLength());
            Assert.False(iso.IsHex());

            var trovan = new TransponderType(0x20);
            Assert.Equal("Trovan Unique", trovan.ToString());
            Assert.Equal(10, trovan.GetLength());
            Assert.True(trovan.IsHex());
            Assert.False(new TransponderType().IsValid);
            // A default instance reports IsValid false, while an unknown name fails at
            // construction instead of giving an invalid instance.
            Assert.Throws<ArgumentException>(() => new TransponderType("no such type"));
        }

        [Theory]
        [InlineData("123456789012345", true)]
        [InlineData("123 456789012345", true)]
        [InlineData("1230456789012345", true)]
        [InlineData("1231456789012345", false)]
        [InlineData("12345678901234A", false)]
        [InlineData("12345678901234", false)]
        public void IsValidTagId_ChecksDigitsAndTheCountrySeparator(string id, bool valid)
        {
            Assert.Equal(valid, new TransponderType("iso fdx-b animal decimal").IsValidTagId(id));
        }

        [Theory]
        [InlineData("avid encrypted", "012301230123", true)]
        [InlineData("avid encrypted", "01230123012X", false)]
        [InlineData("trovan flex 5 blocks", "AB12CD34EF", true)]
        public void IsValidTagId_ChecksEveryCharacter_CMatchingAny(string type, string id, bool valid)
        {
            Assert.Equal(valid, new TransponderType(type).IsValidTagId(id));
        }

        [Fact]
        public void HexIds_AcceptEitherCase_AndPreprocessInsertsTheCountrySpace()
        {
            Assert.True(new TransponderType("psk1").IsValidTagId("abcdef0123"));
            Assert.False(new TransponderType("psk1").IsValidTagId("abcdefg123"));
            // Preprocessing puts a space at index 3 for the decimal ISO type and leaves a hex PSK1
            // ID unchanged.
            Assert.Equal("123 456789012345", new TransponderType("iso fdx-b animal decimal").PreprocessTagId("123456789012345"));
            Assert.Equal("0102030405", new TransponderType("psk1").PreprocessTagId("0102030405"));
        }
    }
}
