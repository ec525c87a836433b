/*
 * Checks the rules under batch naming and saving: how Batch names tags by start and step and when
 * it ends, which arguments it refuses, how PatternHelper finds format placeholders and their digit
 * widths, how BatchTool keeps the start value and batch size inside a fixed length, and how the
 * save dialog maps its separator choice onto ProgramSettings. Field reads a private instance field
 * by reflection and is shared with GeneratorJobsTests.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ApplicationShared.Settings;
using Reader_CN_Generator.Models;
using Reader_CN_Generator.Utilities.Pattern;
using Reader_CN_Generator.Views;
using Reader_CN_Processor.Models;
using Xunit;

namespace Suite.Tests.ReaderCNGenerator
{
    /// <summary>
    /// The rules the generator's batch and save jobs rest on.
    /// </summary>
    public class GeneratorRulesTests
    {
        /// <summary>
        /// Throws NullReferenceException when no such field exists, and InvalidCastException when
        /// its value is not a T.
        /// </summary>
        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void Batch_NamesEachTagByStartAndStep_AndFinishesAtItsSize()
        {
            // Start 5, size 3, step 2: the names are 5, 7 and 9, padded to three digits.
            var batch = new Batch(5, 3, "Cow-{0:d3}", 2);
            int finished = 0;
            batch.BatchFinished += s => finished++;

            Assert.Equal("Cow-005", batch.GetNextName());
            // Checked after one name of three, so the batch has not finished yet.
            batch.CheckEndOfBatch();
            Assert.Equal("Cow-007", batch.GetNextName());
            Assert.Equal("Cow-009", batch.GetNextName());
            Assert.Equal(0, finished);
            // After the third name, this check raises BatchFinished once.
            batch.CheckEndOfBatch();
            Assert.Equal(1, finished);

            // At the edge of the fixed length: the last name, 999, still fits three digits.
            var edge = new Batch(995, 3, "Cow{0:000}", 2);
            // These use up 995 and 997.
            edge.GetNextName();
            edge.GetNextName();
            Assert.Equal("Cow999", edge.GetNextName());
        }

        /// <summary>
        /// Each row breaks one rule: no placeholder; two placeholders; a last value of 996 + 2 × 2
        /// = 1000, past three digits; a negative start; a zero size; a zero step.
        /// </summary>
        [Theory]
        [InlineData("Cow", 0, 1, 1)]
        [InlineData("{0}{0}", 0, 1, 1)]
        [InlineData("Cow{0:000}", 996, 3, 2)]
        [InlineData("Cow{0}", -1, 1, 1)]
        [InlineData("Cow{0}", 0, 0, 1)]
        [InlineData("Cow{0}", 0, 1, 0)]
        public void Batch_RefusesPatternsWithoutOnePlaceholder_AndValuesOutOfRange(string pattern, int start, int size, int step)
        {
            Assert.ThrowsAny<ArgumentException>(() => new Batch(start, size, pattern, step));
        }

        [Fact]
        public void PatternHelper_FindsPlaceholdersAndTheirWidths()
        {
            // From and To are 3 and 9, the indexes of the opening and closing braces in
            // TAG{0:000}, and the 000 format gives 3 digits.
            Placeholder tag = Assert.Single(PatternHelper.ExtractPlaceholders("TAG{0:000}"));
            Assert.Equal((3, 9, "{0:000}", 3), (tag.From, tag.To, tag.Format, tag.NumDigits));
            // A d4 format gives 4 digits, and a placeholder with no format gives 0.
            Assert.Equal(4, Assert.Single(PatternHelper.ExtractPlaceholders("{0:d4}-x")).NumDigits);
            Assert.Equal(0, Assert.Single(PatternHelper.ExtractPlaceholders("a{0}")).NumDigits);
            // In {{0} the escaped brace is skipped, so the placeholder starts at index 1.
            Assert.Equal(1, Assert.Single(PatternHelper.ExtractPlaceholders("{{0}")).From);
            Assert.Equal(2, PatternHelper.ExtractPlaceholders("{0}{1:00}").Length);
            // {b} has no index and {:0} has an empty one, so neither counts as a placeholder.
            Assert.False(PatternHelper.ContainsPlaceholder("a{b}{:0}"));
        }

        [Fact]
        public void BatchTool_FixedLengthLowersStartValueAndBatchSize_AndABracedPrefixDisablesOk()
        {
            using (var tool = new BatchTool())
            {
                // Fixed length 3 caps values at 999, so from 990 at most 10 names fit with step 1,
                // and the pattern becomes {0:d3}.
                tool.UseFixedLength = true;
                tool.FixedLength = 3;
                tool.StartValue = 990;
                tool.BatchSize = 5;
                Assert.Equal(10, tool.BatchSizeMaximum);
                Assert.Equal("{0:d3}", tool.CustomNamePattern);

                // Start 997 leaves room for 997, 998 and 999, so the size of 5 is cut to 3.
                tool.StartValue = 997;
                Assert.Equal(3, tool.BatchSize);

                // Length 2 caps the start at 99, and 997 becomes 97, where a batch of 3 still ends
                // at 99; the numeric box and the restriction note show the new start.
                tool.FixedLength = 2;
                Assert.Equal(99, tool.StartValueMaximum);
                Assert.Equal(97, tool.StartValue);
                Assert.Equal(97, Field<NumericUpDown>(tool, "numberStartValue").Value);
                Assert.Contains(" 97 ", Field<Control>(tool, "lblStartValueRestricted").Text);

                // A lone brace in the prefix makes the tool invalid and disables OK; a plain
                // prefix enables OK again and leads the pattern.
                tool.Prefix = "Cow{";
                Assert.False(tool.IsValid);
                Assert.False(Field<Control>(tool, "btnOk").Enabled);
                tool.Prefix = "Cow-";
                Assert.True(Field<Control>(tool, "btnOk").Enabled);
                Assert.StartsWith("Cow-{0:d2}", tool.CustomNamePattern);
            }
        }

        [Fact]
        public void SaveDialog_ShowsTheStoredOverrideSeparator_AndStoresTheChosenOne()
        {
            // Restored in finally, because the dialog writes the setting each time the selection
            // changes.
            string old = ProgramSettings.OverrideSeparator;
            try
            {
                ProgramSettings.OverrideSeparator = ";";
                using (var dialog = new SaveCNFileDialog(CustomNameFileDTO.CreateNew(','), false))
                {
                    var separators = Field<ComboBox>(dialog, "cbxOverrideSeparator");
                    // The stored ";" selects index 2 even though the file uses ","; choosing index
                    // 1 stores "," and index 0 stores the null character.
                    Assert.Equal(2, separators.SelectedIndex);
                    separators.SelectedIndex = 1;
                    Assert.Equal(",", ProgramSettings.OverrideSeparator);
                    separators.SelectedIndex = 0;
                    Assert.Equal("\0", ProgramSettings.OverrideSeparator);
                }
            }
            finally
            {
                ProgramSettings.OverrideSeparator = old;
            }
        }
    }
}
