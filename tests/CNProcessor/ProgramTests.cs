/*
 * Runs a fresh CN_Processor Program for each test through Run, which puts the given lines on
 * standard input and returns whatever was written to standard output. The tests chain openfile,
 * print, savefile and exit commands, then check either the printed text or the CSV that savefile
 * wrote into a TempFolder. Console.In and Console.Out are process-wide, so these tests depend on
 * the assembly-wide setting that turns off parallel runs.
 */
using System;
using System.IO;
using CN_Processor;
using Xunit;

namespace Suite.Tests.CNProcessor
{
    /// <summary>
    /// The console program as a user runs it: one command per line on standard input.
    /// </summary>
    public class ProgramTests
    {
        private static string Run(params string[] lines)
        {
            TextReader oldIn = Console.In;
            TextWriter oldOut = Console.Out;
            var output = new StringWriter();
            try
            {
                // Every command, the last one included, ends with "\n"; after the last line the
                // reader reports end of input, which the last test relies on.
                Console.SetIn(new StringReader(string.Join("\n", lines) + "\n"));
                Console.SetOut(output);
                new Program().Run();
            }
            finally
            {
                // Restoring in finally keeps later tests from writing into this StringWriter when
                // Run throws.
                Console.SetIn(oldIn);
                Console.SetOut(oldOut);
            }
            return output.ToString();
        }

        /// <summary>
        /// The file is separated by semicolons and has a header; "Pen" is a fourth column that is
        /// kept as an extra field, and the second record has a 15-digit ISO FDX-B decimal id.
        /// </summary>
        private const string HeaderFile = "Transponder type;code;name;Pen\nTrovan Unique;0102030405;Gate;7\nISO FDX-B Animal Decimal;123456789012345;Cow;8\n";

        [Fact]
        public void OpenfileThenPrint_ShowsOneBlockPerRecordWithExtraFields()
        {
            using (var dir = new TempFolder())
            {
                string output = Run("openfile", dir.Write("a.csv", HeaderFile), "print", "exit");

                Assert.Contains("Done!", output);
                Assert.Contains("Transponder type: Trovan Unique" + Environment.NewLine + "Transponder ID: 0102030405" + Environment.NewLine + "Custom name: Gate" + Environment.NewLine + "Pen: 7", output);
                // The ISO id is printed as "123 456789012345", with its first three digits set off
                // by a space.
                Assert.Contains("Transponder ID: 123 456789012345" + Environment.NewLine + "Custom name: Cow", output);
            }
        }

        [Fact]
        public void FailedOpenfile_PrintsTheException_AndKeepsThePreviousFile()
        {
            using (var dir = new TempFolder())
            {
                // The commands are a good file, then an id with the non-hex "ZZ", then a missing
                // file; "Gate" still prints afterwards, so a failed openfile keeps the file that
                // was loaded before.
                string output = Run("openfile", dir.Write("a.csv", HeaderFile),
                    "openfile", dir.Write("bad.csv", "Trovan Unique,01020304ZZ,One\n"),
                    "openfile", Path.Combine(dir.Path, "missing.csv"),
                    "print", "exit");

                Assert.Contains("TagIDFormatException", output);
                Assert.Contains("should follow the format 'HHHHHHHHHH' (10 characters), for a Trovan Unique transponder", output);
                Assert.Contains("FileNotFoundException", output);
                Assert.Contains("Custom name: Gate", output);
            }
        }

        [Fact]
        public void Savefile_WritesTheCsvWithHeaderTypeCodeNameAndExtraColumns()
        {
            using (var dir = new TempFolder())
            {
                // The output path is joined with a backslash, and the test expects the file where
                // Path.Combine puts it.
                Run("openfile", dir.Write("a.csv", HeaderFile), "savefile", dir.Path + "\\out.csv", "exit");

                string[] saved = File.ReadAllLines(Path.Combine(dir.Path, "out.csv"));
                // The saved file keeps the input's ';' separator, uses the fixed header names plus
                // the extra column, and writes the ISO id in its spaced form.
                Assert.Equal(new[] {
                    "Transponder type;Transponder code;Custom name;Pen",
                    "Trovan Unique;0102030405;Gate;7",
                    "ISO FDX-B Animal Decimal;123 456789012345;Cow;8" }, saved);
            }
        }

        [Fact]
        public void Savefile_ReportsAFailure_AndTakesAPathWithSlashes()
        {
            using (var dir = new TempFolder())
            {
                // The first savefile fails on a folder that does not exist and prints
                // DirectoryNotFoundException; the loop goes on, and the second savefile writes 3
                // lines: the header and 2 records.
                string output = Run("openfile", dir.Write("a.csv", HeaderFile), "savefile", dir.Path + "/none/out.csv", "savefile", dir.Path + "/out.csv", "exit");

                Assert.Contains("DirectoryNotFoundException", output);
                Assert.Equal(3, File.ReadAllLines(Path.Combine(dir.Path, "out.csv")).Length);
            }
        }

        [Fact]
        public void UnknownCommand_IsReported_AndExitOrTheEndOfInputEndsTheLoop()
        {
            // "Print" is unknown because command names are matched with their case, and "exit"
            // ends the loop before the trailing "print", so the prompt shows twice.
            string output = Run("Print", "exit", "print");

            Assert.Contains("Unknown command.", output);
            Assert.Equal(2, output.Split(new[] { "Command:" }, StringSplitOptions.None).Length - 1);
            // With "Print" alone, the second prompt meets the end of input and the loop ends
            // there, which again gives two prompts.
            Assert.Equal(2, Run("Print").Split(new[] { "Command:" }, StringSplitOptions.None).Length - 1);
        }
    }
}
