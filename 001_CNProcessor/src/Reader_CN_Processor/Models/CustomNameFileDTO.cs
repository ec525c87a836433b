/*
 * Holds the records of a custom name file in memory and checks each record as it is added: its tag
 * ID must be valid for its transponder type and not already present. Each record keeps an
 * upper-case hexadecimal ID, a transponder type, a custom name and any extra named columns. The
 * repository fills this model through AddRecord, and when saving it reads Separator and the
 * records. A record is complete only with an ID, a valid type and a custom name, and SaveToFile
 * refuses incomplete files unless told otherwise.
 */
using Reader_CN_Processor.Exceptions;
using Reader_CN_Processor.Repositories;
using System;
using Generic_RFID.Models;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Resources = CN_Processor.Resources;
using CN_Processor.Exceptions;


namespace Reader_CN_Processor.Models {
    public class CustomNameFileDTO {
        /// <summary>
        /// A BindingList, so additions and removals raise list change notifications to anything
        /// bound to it; the private setter keeps the list object from being replaced outside this
        /// class.
        /// </summary>
        public BindingList<CustomNameRecordDTO> CustomNameRecords { get; private set; } = new BindingList<CustomNameRecordDTO>();

        /// <summary>
        /// Written between columns when saving; ReadFromCSVFile sets it to the separator it
        /// detected.
        /// </summary>
        private char m_separator = ',';
        
        /// <summary>
        /// Determines if there is more than zero records present in this instance.
        /// </summary>
        public bool HasAny {
            get {
                return CustomNameRecords != null && CustomNameRecords.Count > 0;
            }
        }

        /// <summary>
        /// Counts records whose IsValid is false, that is, records missing an ID, a valid type or a
        /// custom name.
        /// </summary>
        public int NumberOfRecordsIncomplete {
            get {
                int count = 0;
                for (int i = 0; i < CustomNameRecords.Count; i++) {
                    if (!CustomNameRecords[i].IsValid()) {
                        count++;
                    }
                }
                return count;
            }
        }

        public char Separator {
            get {
                return m_separator;
            }
            set {
                m_separator = value;
            }
        }

        public CustomNameFileDTO(char separator) {
            m_separator = separator;
        }

        /// <summary>
        /// An empty tagID skips the duplicate check, so an empty ID is never refused as a
        /// duplicate. The stored ID is the type's preprocessed form, which the record then
        /// upper-cases. A format failure raises TagIDFormatException with the localized message.
        /// </summary>
        public void AddRecord(String customName, String tagID, TransponderType tagType) {
            
            
            if (tagID.Length == 0 || !Contains(tagID)) {
                if (tagType.IsValidTagId(tagID)) {
                    CustomNameRecords.Add(new CustomNameRecordDTO(customName, tagType.PreprocessTagId(tagID), tagType));
                } else {
                    throw new TagIDFormatException(
                        Resources.MyStrings.Instance.ErrorInvalidTransponderId(tagID, tagType));
                }
            } else {
                throw new DuplicateTagException("The tag ID '" + tagID + "' already exists.");
            }
        }



        /// <summary>
        /// Works like the overload above, but always checks for duplicates and keeps the extra
        /// columns.
        /// </summary>
        public void AddRecord(String customName, String tagID, TransponderType tagType, Dictionary<String, String> otherFields) {
            if (!Contains(tagID)) {
                if (tagType.IsValidTagId(tagID)) {
                    CustomNameRecords.Add(new CustomNameRecordDTO(customName, tagType.PreprocessTagId(tagID), tagType, otherFields));
                } else {
                    throw new TagIDFormatException(
                        Resources.MyStrings.Instance.ErrorInvalidTransponderId(tagID, tagType));
                }
            } else {
                throw new DuplicateTagException("The tag ID '" + tagID + "' already exists.");
            }
        }

        /// <summary>
        /// Renames the first record with that ID; an unknown ID changes nothing and raises no
        /// error.
        /// </summary>
        public void SetCustomName(String tagId, String customname) {
            CustomNameRecordDTO record = null;
            for (int i = 0; i < CustomNameRecords.Count &&record == null; i++) {
                // Stored IDs are upper-cased by the record setter, so tagId is too.
                if (CustomNameRecords[i].TransponderID == tagId.ToUpper()) {
                    record = CustomNameRecords[i];
                }
            }

            if (record != null) {
                record.CustomName = customname;
            }
        }

        /// <summary>
        /// Stops at the first incomplete record; an empty list counts as all valid.
        /// </summary>
        private bool AreAllRecordsValid() {
            bool allValid = true;
            for (int i = 0; i < CustomNameRecords.Count && allValid; i++) {
                if (!CustomNameRecords[i].IsValid()) {
                    allValid = false;
                }
            }
            return allValid;
        }

        // write the file
        public void SaveToFile(String location, string fileName, char separator = '\u0000', bool allowIncomplete = false) {
            
            // A non-zero separator replaces the stored one and stays in effect for later saves;
            // the NUL default keeps the current separator.
            if (AreAllRecordsValid() || allowIncomplete) {
                if (separator != '\u0000') {
                    m_separator = separator;
                }
                CustomNameFileRepo.SaveToCSV(this, location, fileName);
            } else {
                throw new CustomNameFileInvalidException("Custom name file is incomplete: not all records are valid.");
            }
        }

        /// <summary>
        /// Compares ignoring case, so "0a" matches a stored "0A".
        /// </summary>
        public bool Contains(String tagID) {
            bool contains = false;
            for (int i = 0; i < CustomNameRecords.Count && !contains; i++) {
                if (CustomNameRecords[i].TransponderID.ToUpper() == tagID.ToUpper()) {
                    contains = true;
                }
            }
            return contains;
        }

        // define factory methods

        /// <summary>
        /// Opens a Custom Name File
        /// </summary>
        public static CustomNameFileDTO FromFile(String filepath) {
            // The result's separator is whichever one the repository detected in the file.
            return CustomNameFileRepo.ReadFromCSVFile(filepath);
        }

        /// <summary>
        /// Creates a new Custom Name File
        /// </summary>
        public static CustomNameFileDTO CreateNew(char separator) {
            return new CustomNameFileDTO(separator);
        }

        /// <summary>
        /// Appends data from a Custom Name File to this instance. Returns the number of records ignored (invalid or duplicated).
        /// </summary>
        public int AppendFromFile(string filepath) {
            // The file is read in full first, so a read error appends nothing. The record objects
            // it yields are then added themselves, while those whose ID is already here, in any
            // case, are only counted. This instance's separator is unchanged.
            int ignoredRecords = 0;
            CustomNameFileDTO target = CustomNameFileRepo.ReadFromCSVFile(filepath);
            foreach (var record in target.CustomNameRecords) {
                if (!Contains(record.TransponderID)) {
                    CustomNameRecords.Add(record);
                } else {
                    ignoredRecords++;
                }
            }
            return ignoredRecords;
        }

    }

    /// <summary>
    /// One row of the file, made of a transponder ID, its type, a custom name and any extra
    /// columns. Its DisplayName and Browsable attributes give data-bound views their column labels
    /// and hide the extra fields.
    /// </summary>
    public class CustomNameRecordDTO {


        [DisplayName("Transponder code")]
        public string TransponderID {
            get {
                return m_transponderID;
            }
            set {
                // Null is refused, but an empty string passes the check below and is stored as
                // empty.
                if (value == null) {
                    throw new TagIDFormatException("Transponder ID cannot be NULL. Assign a valid, non-null STRING value instead.");
                }

                // Every character must be a hex digit of either case, or the space of the country
                // separator, so "XYZ1" is refused.
                Regex regex = new Regex(@"^[0-9A-Fa-f ]+$");
                if (value.Length == 0 || regex.IsMatch(value)) {
                    m_transponderID = value.ToUpper(); // we want to keep the tags in upper case.
                } else {
                    throw new TagIDFormatException("Transponder ID '" + value + "' contains invalid characters. Allowed characters: 0-9 A-F");
                }
            }
        }

        [DisplayName("Custom name")]
        public string CustomName { get; set; }

        /// <summary>
        /// Starts empty; every constructor replaces it through the TransponderID setter.
        /// </summary>
        private string m_transponderID = "";

        [DisplayName("Transponder type")]
        public TransponderType TransponderType { get; set; } = new TransponderType();

        [Browsable(false)]
        [DisplayName("Other fields")]
        public CustomNameRecordOtherFieldsDTO OtherFields { get; set; } = new CustomNameRecordOtherFieldsDTO();

        /// <summary>
        /// The ID is set first, so a rejected ID throws before the other properties are assigned.
        /// </summary>
        public CustomNameRecordDTO(string customName, string tagID, TransponderType tagType) {
            TransponderID = tagID;
            TransponderType = tagType;
            CustomName = customName;
        }

        public CustomNameRecordDTO(string customName, string tagID, TransponderType tagType, Dictionary<String, String> otherFields) {
            TransponderID = tagID;
            TransponderType = tagType;
            CustomName = customName;
            // Wraps the caller's dictionary itself rather than a copy, so later changes to it show
            // in this record.
            OtherFields = new CustomNameRecordOtherFieldsDTO(otherFields);
        }

        [Browsable(false)]
        public bool IsValid() {
            if (!String.IsNullOrEmpty(TransponderID) && TransponderType != null &&
                TransponderType.IsValid && !String.IsNullOrEmpty(CustomName)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Produces, for example, "{ Transponder type: T, Transponder ID: 0A, Custom name: Door,
        /// Room: 4 }", the shape that PrintDTO in Program splits into lines.
        /// </summary>
        public override String ToString() {
            var sb = new System.Text.StringBuilder();
            sb.Append("{ ");
            sb.Append("Transponder type");
            sb.Append(": ");
            sb.Append(TransponderType.ToString());
            sb.Append(", ");
            sb.Append("Transponder ID");
            sb.Append(": ");
            sb.Append(TransponderID);
            sb.Append(", ");
            sb.Append("Custom name");
            sb.Append(": ");
            sb.Append(CustomName);
            // Extra columns are appended only when present, so this text never contains "None".
            if (OtherFields.HasAny) {
                sb.Append(", ");
                sb.Append(OtherFields.ToString());
            }
            sb.Append(" }");
            return sb.ToString();
        }
    }

    /// <summary>
    /// The extra named columns of a record, written and printed in the dictionary's enumeration
    /// order.
    /// </summary>
    public class CustomNameRecordOtherFieldsDTO {
        public Dictionary<String, String> Fields { get; set; }

        public CustomNameRecordOtherFieldsDTO() {
            Fields = new Dictionary<string, string>();
        }

        public CustomNameRecordOtherFieldsDTO(Dictionary<String,String> fields) {
            Fields = fields;
        }

        /// <summary>
        /// Joins the entries as "Room: 4, Floor: 2", or gives "None" when there are none.
        /// </summary>
        public override string ToString() {
            var sb = new System.Text.StringBuilder();
            if (Fields.Count > 0) {
                bool firstItem = true;
                foreach (var field in Fields) {
                    if (!firstItem) {
                        sb.Append(", ");
                    }
                    sb.Append(field.Key);
                    sb.Append(": ");
                    sb.Append(field.Value);
                    firstItem = false;
                }
            } else {
                sb.Append("None");
            }
            return sb.ToString();
        }

        public bool HasAny {
            get {
                return Fields.Count > 0;
            }
        }
    }
}
