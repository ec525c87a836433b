/*
 * Converts custom name files between CSV text and the in-memory model. Writing emits a fixed
 * header of type, code and name plus the extra column names of the first record, then one row per
 * record, with fields passed through Quote. Reading splits each line with Split, first on ';' and
 * then on ','. The first line counts as a header when any of its columns names a known field, and
 * later rows are mapped by column name into records through AddRecord, so a duplicate or malformed
 * ID aborts the whole read with an exception.
 */
using Reader_CN_Processor.Exceptions;
using Reader_CN_Processor.Models;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using IO = System.IO;
using Resources = CN_Processor.Resources;

namespace Reader_CN_Processor.Repositories {
    class CustomNameFileRepo {

        /// <summary>
        /// Accepted header spellings for each known column, compared after trimming and ignoring
        /// case; a header matching none of them becomes an extra field.
        /// </summary>
        private static String[] transponderTypeColumnNames = new string[] { "transponder type", "transpondertype", "type" };
        private static String[] transponderIdColumnNames = new string[] { "transponder id", "transponder code", "transpondercode", "id", "code" };
        private static String[] customNameColumnNames = new string[] { "custom name", "customname", "name" };

        public static void SaveToCSV(CustomNameFileDTO data, string location, string fileName) {
            // A missing directory is reported before anything is built or written.
            if (!IO.Directory.Exists(location)) {
                throw new IO.DirectoryNotFoundException("Directory '" + location + "' does could not be found.");
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("Transponder type");
            sb.Append(data.Separator);
            // These names appear in the lists above, so a saved file reads back with its columns
            // recognized.
            sb.Append("Transponder code");
            sb.Append(data.Separator);
            sb.Append("Custom name");

            // The extra column names come from the first record alone, and each row then writes
            // its own extra values in its own dictionary order.
            if (data.HasAny && data.CustomNameRecords[0].OtherFields.HasAny) {
                foreach (var field in data.CustomNameRecords[0].OtherFields.Fields) {
                    sb.Append(data.Separator);
                    sb.Append(Quote(field.Key, data.Separator));
                }
            }

            sb.Append(Environment.NewLine);

            int i = 0;
            foreach (var record in data.CustomNameRecords) {
                sb.Append(record.TransponderType.ToString());
                sb.Append(data.Separator);
                // IDs are written unquoted because the record setter admits only hex digits,
                // spaces or an empty string, so an ID never holds a separator or a quote.
                sb.Append(record.TransponderID);
                sb.Append(data.Separator);
                sb.Append(Quote(record.CustomName, data.Separator));

                if (record.OtherFields.HasAny) {
                    foreach (var field in record.OtherFields.Fields) {
                        sb.Append(data.Separator);
                        sb.Append(Quote(field.Value, data.Separator));
                    }
                }


                // No line break follows the last row, so the file has no trailing newline.
                if (i < data.CustomNameRecords.Count - 1) {
                    sb.Append(Environment.NewLine);
                }
                i++;
            }
            // Overwrites any existing file of that name.
            IO.File.WriteAllText(location + @"\" + fileName, sb.ToString());
        }

        public static CustomNameFileDTO ReadFromCSVFile(String path) {
            // ';' stands as the separator until a line shows otherwise.
            CustomNameFileDTO dto = new CustomNameFileDTO(';');

            if (!IO.File.Exists(path)) {
                throw new IO.FileNotFoundException("The file '" + path + "' could not be found");
            }

            // Splitting on '\n' and then removing '\r' accepts both Unix and Windows line endings;
            // blank lines are skipped.
            string[] lines = IO.File.ReadAllText(path).Split('\n');
            bool hasHeaders = false;

            List<String> headers = new List<String>() {
                "transponder type",
                "transponder code",
                "custom name"
            };
            
            for (int i = 0; i < lines.Length; i++) {
                string line = lines[i];
                line = line.Replace("\r", "");
                if (line.Length > 0) {
                    string[] fields = Split(line, ';');
                    // The separator is chosen line by line, so the model ends up with the one
                    // found on the last non-blank line. For "A;B" it is ';'. For "A,B" the ';'
                    // split gives one field, so the ',' split is used and gives two.
                    dto.Separator = ';';

                    if (fields.Length == 1) { // it's not separated by semicolon? Try comma
                        fields = Split(line, ',');
                        dto.Separator = ',';
                        // A line with neither separator would be a single column, which this
                        // format rejects.
                        if (fields.Length == 1) {
                            throw new FormatException("The file '" + path + "' does not match the expected file format.");
                        }
                    }

                    // Only the first physical line is examined as a possible header.
                    if (i == 0) {
                        bool foundCustomName = false;
                        for (int j = 0; j < fields.Length; j++) {
                            // identify header names
                            // if we don't find one of the known field names (type, code, custom name),
                            // then it's not the header line, we need to move on to the next line
                            var field = fields[j].Trim();
                            bool foundType = false;
                            bool foundID = false;
                            bool foundCN = false;
                            for (int k = 0; k < transponderTypeColumnNames.Length && !foundType; k++) {
                                if (transponderTypeColumnNames[k].ToLower() == field.ToLower()) {
                                    foundType = true;
                                    break;
                                }
                            }

                            for (int k = 0; k < transponderIdColumnNames.Length && !foundID && !foundType; k++) {
                                if (transponderIdColumnNames[k].ToLower() == field.ToLower()) {
                                    foundID = true;
                                    break;
                                }
                            }

                            for (int k = 0; k < customNameColumnNames.Length && !foundID && !foundType && !foundCN; k++) {
                                if (customNameColumnNames[k].ToLower() == field.ToLower()) {
                                    foundCN = true;
                                    foundCustomName = true;
                                    break;
                                }
                            }

                            // Once any column of the line has matched, that column and every later
                            // one is recorded as a header, including unknown ones, which later
                            // become extra fields.
                            if (hasHeaders || foundID || foundType || foundCN) {
                                hasHeaders = true;

                                // save field names in the order they appear
                                if (j < headers.Count) {
                                    // For "Type;Code;Room" the default names become "Type", "Code"
                                    // and "Room", in that order.
                                    headers[j] = field;
                                } else {
                                    headers.Add(field);
                                }
                            }
                        }

                        // Lets a header line without a name column still map type and code
                        // columns by position; a headerless file keeps the default order.
                        if (hasHeaders && !foundCustomName) {
                            headers.Remove("custom name");
                        }

                        if (hasHeaders) {
                            continue; // next line
                        }
                    }

                    if (i > 0 || !hasHeaders) {
                        string customName = "";
                        string transponderID = "";
                        Generic_RFID.Models.TransponderType transponderType = null;
                        var otherFields = new Dictionary<String,String>();

                        // Columns follow the header list: fields beyond it are ignored, and a row
                        // shorter than it is rejected below.
                        for (int j = 0; j < headers.Count; j++) {
                            if (fields.Length > j) {
                                var field = fields[j].Trim();
                                var fieldName = headers[j].Trim();

                                // An empty header name, such as a blank column recorded in the
                                // header line, makes the file invalid.
                                if (String.IsNullOrEmpty(fieldName)) {
                                    throw new CustomNameFileInvalidException(
                                        Environment.NewLine + CN_Processor.Resources.MyStrings.Instance.ErrorInvalidCsvHeaders);
                                }

                                // attempt to identify the field
                                bool isTransponderType = false;
                                bool isTransponderID = false;
                                bool isCustomName = false;
                                for (int k = 0; k < transponderTypeColumnNames.Length && !isTransponderType; k++) {
                                    if (transponderTypeColumnNames[k].ToLower() == fieldName.ToLower()) {
                                        isTransponderType = true;
                                    }
                                }

                                for (int k = 0; k < transponderIdColumnNames.Length && !isTransponderType && !isTransponderID; k++) {
                                    if (transponderIdColumnNames[k].ToLower() == fieldName.ToLower()) {
                                        isTransponderID = true;
                                    }
                                }

                                for (int k = 0; k < customNameColumnNames.Length && !isTransponderType && !isTransponderID && !isCustomName; k++) {
                                    if (customNameColumnNames[k].ToLower() == fieldName.ToLower()) {
                                        isCustomName = true;
                                    }
                                }

                                if (isTransponderType) {
                                    // Each row gets its own TransponderType built from the cell
                                    // text.
                                    transponderType = new Generic_RFID.Models.TransponderType(field);
                                } else if (isTransponderID) {
                                    // An ID that comes back empty makes the row fail the check
                                    // after the loop, so the row is dropped.
                                    transponderID = GetTransponderIDFromString(field);
                                } else if (isCustomName) {
                                    customName = field;
                                } else { // other fields
                                    // Two extra columns with the same header name make the file
                                    // invalid.
                                    if (!otherFields.ContainsKey(fieldName)) {
                                        otherFields.Add(fieldName, field);
                                    } else {
                                        throw new CustomNameFileInvalidException(Resources.MyStrings.Instance.ErrorInvalidCsvHeaders);
                                    }
                                }
                            } else {
                                throw new FormatException("The file '" + path + "' does not match the expected file format.");
                            }
                        }

                        // Rows lacking an ID or a type are skipped without an error; rows with
                        // extra fields keep them through the other overload.
                        if (!String.IsNullOrEmpty(transponderID) && transponderType != null) {
                            if (otherFields.Count > 0) {
                                dto.AddRecord(customName, transponderID, transponderType, otherFields);
                            } else {
                                dto.AddRecord(customName, transponderID, transponderType);
                            }
                        }

                        
                    }
                }
            }
            // An empty or header-only file yields a model with no records.
            return dto;
        }
        
        /// <summary>
        /// Puts a field that holds the separator, a ';' (which the reader tries first) or a quote
        /// between quotes, doubling its quotes, so that Split reads it back whole.
        /// </summary>
        private static String Quote(String field, char separator) {
            // For separator ',', the value a,b becomes "a,b" and say "hi" becomes "say ""hi""";
            // null or plain values come back unchanged.
            if (field != null && field.IndexOfAny(new char[] { separator, ';', '"' }) >= 0) {
                return "\"" + field.Replace("\"", "\"\"") + "\"";
            }
            return field;
        }

        /// <summary>
        /// Splits a line at the separator, except inside a field that starts with a quote (after
        /// either separator); "" in such a field stands for one quote. A quote further on in a
        /// field is kept as it is.
        /// </summary>
        private static String[] Split(String line, char separator) {
            // Traced with separator ',', the line T,"a,b",x gives the fields T, a,b and x, because
            // the comma inside the quotes is kept.
            List<String> fields = new List<String>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++) {
                char c = line[i];
                // The index skips the second quote of a doubled pair so that it is not read again
                // as a closing quote.
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') {
                    field.Append(c);
                    i++;
                } else if (quoted && c == '"') {
                    quoted = false;
                } else if (!quoted && c == '"' && (field.Length == 0 || line[i - 1] == ';' || line[i - 1] == ',')) {
                    quoted = true;
                } else if (!quoted && c == separator) {
                    fields.Add(field.ToString());
                    field.Clear();
                } else {
                    field.Append(c);
                }
            }
            // The last field is added after the loop, so a line ending in a separator yields a
            // trailing empty field.
            fields.Add(field.ToString());
            return fields.ToArray();
        }

        private static String GetTransponderIDFromString(String id) {
            // The pattern has no anchors, so one digit, upper-case A to F or space anywhere in the
            // id is enough: "G1" is returned as it is, while "GH" comes back empty.
            Regex regex = new Regex(@"[0-9A-F ]");

            if (id.Length == 0 || regex.IsMatch(id)) {
                return id;
            } else {
                return String.Empty;
            }
        }
    }
}
