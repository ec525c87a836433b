/*
 * Checks that custom-name CSV files read, validate, edit and save correctly through
 * CustomNameFileRepo and CustomNameFileDTO. Each test that touches disk writes its input into a
 * TempFolder and disposes it, then reads back what the repository parsed or what SaveToFile wrote.
 * The cases cover header aliases, the column order taken when there is no header, separator
 * detection, rejected input, and names that contain the separator or quotes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CN_Processor.Exceptions;
using Generic_RFID.Models;
using Reader_CN_Processor.Exceptions;
using Reader_CN_Processor.Models;
using Reader_CN_Processor.Repositories;
using Xunit;

namespace Suite.Tests.CNProcessor
{
    public class CustomNameFileTests
    {
        /// <summary>
        /// Three inputs give the same record: a semicolon header, a comma header with the columns
        /// reordered and the type in lower case, and no header at all, where the order type, code,
        /// name is assumed; the type always prints as "Trovan Unique" and the separator found in
        /// the file is kept.
        /// </summary>
        [Theory]
        [InlineData("type;code;name\nTrovan Unique;0102030405;Gate\n", ';')]
        [InlineData("Custom name,Transponder ID,TransponderType\nGate,0102030405,trovan unique\n", ',')]
        [InlineData("Trovan Unique,0102030405,Gate\n", ',')]
        public void ReadFromCSVFile_MapsHeaderAliasesOrTheDefaultOrder_AndKeepsTheSeparator(string text, char separator)
        {
            using (var dir = new TempFolder())
            {
                CustomNameFileDTO dto = CustomNameFileRepo.ReadFromCSVFile(dir.Write("f.csv", text));

                CustomNameRecordDTO record = Assert.Single(dto.CustomNameRecords);
                Assert.Equal("0102030405", record.TransponderID);
                Assert.Equal("Gate", record.CustomName);
                Assert.Equal("Trovan Unique", record.TransponderType.ToString());
                Assert.Equal(separator, dto.Separator);
            }
        }

        [Fact]
        public void ReadFromCSVFile_RejectsOneColumn_MissingFiles_ShortLines_AndRepeatedExtraColumns()
        {
            using (var dir = new TempFolder())
            {
                // Each of these throws: a single column, a missing file, and a line with fewer
                // fields than the header; two extra columns both named "x" give
                // CustomNameFileInvalidException with a message about the required headers.
                Assert.Throws<FormatException>(() => CustomNameFileRepo.ReadFromCSVFile(dir.Write("one.csv", "0102030405\n")));
                Assert.Throws<FileNotFoundException>(() => CustomNameFileRepo.ReadFromCSVFile(Path.Combine(dir.Path, "none.csv")));
                Assert.Throws<FormatException>(() => CustomNameFileRepo.ReadFromCSVFile(dir.Write("short.csv", "type;code;name\nTrovan Unique;0102030405\n")));
                var repeated = Assert.Throws<CustomNameFileInvalidException>(() => CustomNameFileRepo.ReadFromCSVFile(dir.Write("rep.csv", "type;code;name;x;x\nTrovan Unique;0102030405;Gate;1;2\n")));
                Assert.Contains("Invalid CSV. Headers must include", repeated.Message);
            }
        }

        [Fact]
        public void AddRecord_RefusesDuplicatesIgnoringCase_AndIdsThatBreakTheTypeFormat()
        {
            var dto = CustomNameFileDTO.CreateNew(',');
            var type = new TransponderType("trovan unique");
            dto.AddRecord("Gate", "01020304AB", type);

            // "01020304ab" differs from the stored id only in case and is still a duplicate, also
            // through the overload with extra fields; "0102" is too short for the type's
            // 10-character format.
            Assert.Throws<DuplicateTagException>(() => dto.AddRecord("Other", "01020304ab", type));
            Assert.Throws<TagIDFormatException>(() => dto.AddRecord("Short", "0102", type));
            Assert.Throws<DuplicateTagException>(() => dto.AddRecord("Other", "01020304AB", type, new Dictionary<string, string> { { "x", "1" } }));
            // The record constructor itself rejects an id that is not hex, and after all the
            // refused adds only the first record is left.
            Assert.Throws<TagIDFormatException>(() => new CustomNameRecordDTO("Bad", "XYZXYZXYZ1", type));
            Assert.Single(dto.CustomNameRecords);
        }

        [Fact]
        public void SaveToFile_RefusesAnIncompleteFileUnlessAllowed_UsesTheGivenSeparator_AndKeepsNamesHoldingIt()
        {
            using (var dir = new TempFolder())
            {
                var dto = CustomNameFileDTO.CreateNew(',');
                // An empty custom name counts the record as incomplete.
                dto.AddRecord("", "0102030405", new TransponderType("trovan unique"));

                Assert.Equal(1, dto.NumberOfRecordsIncomplete);
                // By default SaveToFile refuses a file with incomplete records and writes nothing
                // at all.
                Assert.Throws<CustomNameFileInvalidException>(() => dto.SaveToFile(dir.Path, "x.csv"));
                Assert.False(File.Exists(Path.Combine(dir.Path, "x.csv")));

                // Passing true allows the incomplete record, and ';' overrides the file's own ',';
                // the output has the fixed header, Environment.NewLine between lines, no final
                // newline, and a trailing separator for the empty name.
                dto.SaveToFile(dir.Path, "x.csv", ';', true);
                Assert.Equal("Transponder type;Transponder code;Custom name" + Environment.NewLine + "Trovan Unique;0102030405;",
                    File.ReadAllText(Path.Combine(dir.Path, "x.csv")));

                // A name that holds a comma, a semicolon and quotes is saved with ',' and reads
                // back unchanged, so saving has to quote or escape it.
                dto.SetCustomName("0102030405", "Smith, \"J\"; Jr");
                dto.SaveToFile(dir.Path, "x.csv", ',');
                Assert.Equal("Smith, \"J\"; Jr", CustomNameFileRepo.ReadFromCSVFile(Path.Combine(dir.Path, "x.csv")).CustomNameRecords[0].CustomName);
            }
        }
    }
}
