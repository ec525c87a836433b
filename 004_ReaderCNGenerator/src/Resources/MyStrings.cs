/*
 * Exposes UI texts through one shared instance: each property passes its private key constant to
 * the inherited Get, and GetStringsResx overrides the base class with the constant resource name.
 * This class keeps no copy of any text, so every property read calls Get again. The key strings,
 * not the property names, are what must match the resource entries, and several keys differ in
 * spelling from their properties.
 */
using CysavexFormsLocalization;

namespace Reader_CN_Generator.Resources
{
    class MyStrings : BaseStrings
    {
        // =====================================================================
        // ===                     S I N G L E T O N                         ===
        // =====================================================================
        #region Singleton

        private static MyStrings instance;

        /// <summary>
        /// Created on first read and the same object is returned afterwards. There is no explicit
        /// constructor, so the default constructor stays public and other code could still create
        /// separate instances with new.
        /// </summary>
        public static MyStrings Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new MyStrings();
                }
                return instance;
            }
        }

        #endregion

        #region Resx Key Masks

        /// <summary>
        /// This is not the base name that Properties.Resources hands to its ResourceManager, so
        /// these strings are looked up under a different resource name than the images.
        /// </summary>
        private const string StringsResx = "Reader_CN_Generator.Strings";

        #endregion


        // =====================================================================
        // ===                       S T A T U S                             ===
        // =====================================================================
        #region Status Strings

        private const string Key_StatusNotConnected = "status_not_connected";
        /// <summary>
        /// Like every property in this class, this reads through Get on each access instead of
        /// storing the result.
        /// </summary>
        public string StatusNotConnected
        {
            get { return Get(Key_StatusNotConnected); }
        }

        private const string Key_StatusTagTypeDefault = "status_tag_type_default";
        public string StatusTagTypeDefault
        {
            get { return Get(Key_StatusTagTypeDefault); }
        }

        private const string Key_StatusTagTypeByReader = "status_tag_type_by_reader";
        public string StatusTagTypeByReader
        {
            get { return Get(Key_StatusTagTypeByReader); }
        }

        private const string Key_StatusConnectedTo = "status_connected_to";
        public string StatusConnectedTo 
        { 
            get { return Get(Key_StatusConnectedTo); } 
        }

        private const string Key_StatusBatchInProgress = "status_batch_in_progress";
        public string StatusBatchInProgress
        {
            get { return Get(Key_StatusBatchInProgress); }
        }

        /// <summary>
        /// Safe mode and unsafe mode each have their own key, so each needs its own entry.
        /// </summary>
        private const string Key_StatusUnsafeMode = "status_unsafe_mode";
        public string StatusUnsafeMode
        {
            get { return Get(Key_StatusUnsafeMode); }
        }
        private const string Key_StatusSafeMode = "status_safe_mode";
        public string StatusSafeMode
        {
            get { return Get(Key_StatusSafeMode); }
        }

        private const string Key_StatusFirmwareVersion = "status_firmware_version";
        public string StatusFirmwareVersion
        {
            get { return Get(Key_StatusFirmwareVersion); }
        }
        
        #endregion

        // =====================================================================
        // ===                       D I A L O G S                           ===
        // =====================================================================
        #region Dialog Strings

        // -----------------------------------------------------------------
        // Confirmations
        // -----------------------------------------------------------------
        #region Confirmations

        private const string Key_ConfirmationAbortBatch = "confirmation_abort_batch";
        /// <summary>
        /// Each confirmation message key has a matching key ending in _title, and both need
        /// entries.
        /// </summary>
        public string ConfirmationAbortBatch
        {
            get { return Get(Key_ConfirmationAbortBatch); }
        }

        private const string Key_ConfirmationAbortBatchTitle = "confirmation_abort_batch_title";
        public string ConfirmationAbortBatchTitle
        {
            get { return Get(Key_ConfirmationAbortBatchTitle); }
        }

        private const string Key_ConfirmationImportFile = "confirmation_import_file";
        public string ConfirmationImportFile
        {
            get { return Get(Key_ConfirmationImportFile); }
        }

        private const string Key_ConfirmationImportFileTitle = "confirmation_import_file_title";
        public string ConfirmationImportFileTitle
        {
            get { return Get(Key_ConfirmationImportFileTitle); }
        }

        private const string Key_ConfirmationNewFile = "confirmation_new_file";
        public string ConfirmationNewFile
        {
            get { return Get(Key_ConfirmationNewFile); }
        }

        private const string Key_ConfirmationNewFileTitle = "confirmation_new_file_title";
        public string ConfirmationNewFileTitle
        {
            get { return Get(Key_ConfirmationNewFileTitle); }
        }

        #endregion

        // -----------------------------------------------------------------
        // Errors
        // -----------------------------------------------------------------
        #region Errors

        private const string Key_ErrorAppendFileFailed = "error_append_file_failed";
        public string ErrorAppendFileFailed
        {
            get { return Get(Key_ErrorAppendFileFailed); }
        }

        /// <summary>
        /// The single and multiple variants are two separate keys, each needing its own entry.
        /// </summary>
        private const string Key_ErrorAppendFileTagExistsSingle = "error_append_file_tag_exists_single";
        public string ErrorAppendFileTagExistsSingle
        {
            get { return Get(Key_ErrorAppendFileTagExistsSingle); }
        }
        private const string Key_ErrorAppendFileTagExistsMultiple = "error_append_file_tag_exists_multiple";
        public string ErrorAppendFileTagExistsMultiple
        {
            get { return Get(Key_ErrorAppendFileTagExistsMultiple); }
        }

        private const string Key_ErrorImportFileFailed = "error_import_file_failed";
        public string ErrorImportFileFailed
        {
            get { return Get(Key_ErrorImportFileFailed); }
        }

        /// <summary>
        /// All three software-trigger keys write softwaretrigger as one word, unlike the property
        /// names, so searching the resource for software_trigger finds none of them.
        /// </summary>
        private const string Key_ErrorSoftwareTriggerButtonPressed = "error_softwaretrigger_button_pressed";
        public string ErrorSoftwareTriggerButtonPressed
        {
            get { return Get(Key_ErrorSoftwareTriggerButtonPressed); }
        }

        private const string Key_ErrorSoftwareTriggerReaderNotReady = "error_softwaretrigger_reader_not_ready";
        public string ErrorSoftwareTriggerReaderNotReady
        {
            get { return Get(Key_ErrorSoftwareTriggerReaderNotReady); }
        }

        private const string Key_ErrorSoftwareTriggerLowOrNoBattery = "error_softwaretrigger_low_or_no_battery";
        public string ErrorSoftwareTriggerLowOrNoBattery
        {
            get { return Get(Key_ErrorSoftwareTriggerLowOrNoBattery); }
        }

        #endregion

        // -----------------------------------------------------------------
        // Notifications
        // -----------------------------------------------------------------
        #region Notifications

        private const string Key_NotificationAppendFileSuccessTitle = "notification_append_file_success_title";
        public string NotificationAppendFileSuccessTitle
        {
            get { return Get(Key_NotificationAppendFileSuccessTitle); }
        }

        /// <summary>
        /// Although they sit in the Notifications region, the warning keys carry their own warning_
        /// prefix; the region only groups the code.
        /// </summary>
        private const string Key_WarningFixedLengthChanged = "warning_fixed_length_changed";
        public string WarningFixedLengthChanged
        {
            get { return Get(Key_WarningFixedLengthChanged); }
        }

        private const string Key_WarningValidRangeChanged = "warning_valid_range_changed";
        public string WarningValidRangeChanged
        {
            get { return Get(Key_WarningValidRangeChanged); }
        }

        /// <summary>
        /// The key inserts pattern into the name, so it is warning_invalid_pattern_prefix rather
        /// than warning_invalid_prefix.
        /// </summary>
        private const string Key_WarningInvalidPrefix = "warning_invalid_pattern_prefix";
        public string WarningInvalidPrefix
        {
            get { return Get(Key_WarningInvalidPrefix); }
        }

        private const string Key_NotificationFileSaved = "notification_file_saved";
        public string NotificationFileSaved
        {
            get { return Get(Key_NotificationFileSaved); }
        }

        private const string Key_NotificationBatchCompleted = "notification_batch_completed";
        public string NotificationBatchCompleted
        {
            get { return Get(Key_NotificationBatchCompleted); }
        }

        private const string Key_WarningTagAlreadyAdded = "warning_tag_already_added";
        public string WarningTagAlreadyAdded
        {
            get { return Get(Key_WarningTagAlreadyAdded); }
        }

        /// <summary>
        /// These keys sit under Notifications, yet they use the same confirmation_ prefix as the
        /// keys in the Confirmations region.
        /// </summary>
        private const string Key_ConfirmationIncompleteFile = "confirmation_incomplete_file";
        public string ConfirmationIncompleteFile
        {
            get { return Get(Key_ConfirmationIncompleteFile); }
        }

        private const string Key_ConfirmationIncompleteFileTitle = "confirmation_incomplete_file_title";
        public string ConfirmationIncompleteFileTitle
        {
            get { return Get(Key_ConfirmationIncompleteFileTitle); }
        }

        /// <summary>
        /// The two autoscan keys have no category prefix at all.
        /// </summary>
        private const string Key_AutoscanEnabled  = "autoscan_enabled";
        public string AutoscanEnabled
        {
            get { return Get(Key_AutoscanEnabled); }
        }
        private const string Key_AutoscanDisabled = "autoscan_disabled";
        public string AutoscanDisabled
        {
            get { return Get(Key_AutoscanDisabled); }
        }
        private const string Key_ConfirmationDownloadCustomNames = "confirmation_download_custom_names";
        public string ConfirmationDownloadCustomNames
        {
            get { return Get(Key_ConfirmationDownloadCustomNames); }
        }

        /// <summary>
        /// This key writes tagtype as one word, while the status keys above write tag_type.
        /// </summary>
        private const string Key_NotificationSendTagTypeEnabled = "notification_send_tagtype_enabled";
        public string NotificationSendTagTypeEnabled
        {
            get { return Get(Key_NotificationSendTagTypeEnabled); }
        }
        private const string Key_WarningDuplicateTag = "warning_duplicate_tag";
        public string WarningDuplicateTag
        {
            get { return Get(Key_WarningDuplicateTag); }
        }

        /// <summary>
        /// The log_ keys form their own prefix, separate from the warning_duplicate_tag key above.
        /// </summary>
        private const string Key_LogDuplicateTag = "log_duplicate_tag";
        public string LogDuplicateTag
        {
            get { return Get(Key_LogDuplicateTag); }
        }
        private const string Key_LogSavedTo = "log_saved_to";
        public string LogSavedTo
        {
            get { return Get(Key_LogSavedTo); }
        }
        #endregion

        #endregion

        /// <summary>
        /// Supplies the StringsResx constant to BaseStrings through this override.
        /// </summary>
        protected override string GetStringsResx()
        {
            return StringsResx;
        }
    }
}
