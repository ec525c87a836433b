/*
 * Runs a console loop that reads commands and keeps one custom name file in memory between them.
 * The openfile command loads it from a CSV path, savefile writes it back, print lists its records,
 * and exit or end of input stops the loop.
 */
using Reader_CN_Processor.Models;
using Reader_CN_Processor.Repositories;
using System;

namespace CN_Processor {
    class Program {
        static void Main(string[] args) {
            new Program().Run();
        }

        public void Run() {
            bool loop = true;

            // Shared by all commands; stays null until an openfile succeeds.
            CustomNameFileDTO dto = null;

            while (loop) {
                Console.WriteLine("Command:");
                string command = Console.ReadLine();

                // Commands match exactly, so a different case or extra spaces get the
                // unknown-command reply.
                switch (command) {
                    case "exit":
                    case null: // end of input
                        loop = false;
                        break;
                    case "openfile":
                        Console.WriteLine("File path:");
                        string file_path = Console.ReadLine();
                        try {
                            // dto is assigned only after the read returns, so a failed open keeps
                            // whatever file was loaded before.
                            dto = CustomNameFileRepo.ReadFromCSVFile(file_path);
                            Console.WriteLine("Done!");
                        } catch (Exception e) {
                            Console.WriteLine(e);
                        }
                        break;
                    // Calls the repository directly, so the completeness check of SaveToFile does
                    // not apply to this command.
                    case "savefile":
                        Console.WriteLine("File path:");
                        string target_filepath = Console.ReadLine();
                        // The last backslash or slash splits the path: "C:\out\a.csv" gives
                        // directory "C:\out" and name "a.csv"; a bare name goes to the current folder.
                        int split = target_filepath.LastIndexOfAny(new[] { '\\', '/' });
                        string directory = split < 0 ? "." : target_filepath.Substring(0, split);
                        string filename = target_filepath.Substring(split + 1);
                        try {
                            // Any failure here, including a null dto when nothing was opened, is
                            // printed as openfile does.
                            CustomNameFileRepo.SaveToCSV(dto, directory, filename);
                        } catch (Exception e) {
                            Console.WriteLine(e);
                        }
                        break;
                    case "print":
                        PrintDTO(dto);
                        break;
                    default:
                        Console.WriteLine("Unknown command.");
                        break;
                }
            }
        }

        private void PrintDTO(CustomNameFileDTO dto) {
            // Prints nothing until a file has been opened.
            if (dto == null) {
                return;
            }
            foreach (var item in dto.CustomNameRecords) {
                // The text "{ Transponder type: T, Transponder ID: 0A, Custom name: N }" becomes
                // one line per field followed by a blank line, because each ", " and the closing "
                // }" turn into line breaks; a name containing ", " is split across lines too.
                Console.WriteLine(item.ToString().Replace(", ", Environment.NewLine).Replace("{ ", "").Replace(" }", Environment.NewLine) + Environment.NewLine);
            }
        }
    }
}
