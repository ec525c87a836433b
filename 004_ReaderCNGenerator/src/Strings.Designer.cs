namespace Reader_CN_Generator {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Reader_CN_Generator.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string autoscan_disabled {
            get {
                return ResourceManager.GetString("autoscan_disabled", resourceCulture);
            }
        }

        internal static string autoscan_enabled {
            get {
                return ResourceManager.GetString("autoscan_enabled", resourceCulture);
            }
        }

        internal static string confirmation_abort_batch {
            get {
                return ResourceManager.GetString("confirmation_abort_batch", resourceCulture);
            }
        }

        internal static string confirmation_abort_batch_title {
            get {
                return ResourceManager.GetString("confirmation_abort_batch_title", resourceCulture);
            }
        }

        internal static string confirmation_download_custom_names {
            get {
                return ResourceManager.GetString("confirmation_download_custom_names", resourceCulture);
            }
        }

        internal static string confirmation_import_file {
            get {
                return ResourceManager.GetString("confirmation_import_file", resourceCulture);
            }
        }

        internal static string confirmation_import_file_title {
            get {
                return ResourceManager.GetString("confirmation_import_file_title", resourceCulture);
            }
        }

        internal static string confirmation_incomplete_file {
            get {
                return ResourceManager.GetString("confirmation_incomplete_file", resourceCulture);
            }
        }

        internal static string confirmation_incomplete_file_title {
            get {
                return ResourceManager.GetString("confirmation_incomplete_file_title", resourceCulture);
            }
        }

        internal static string confirmation_new_file {
            get {
                return ResourceManager.GetString("confirmation_new_file", resourceCulture);
            }
        }

        internal static string confirmation_new_file_title {
            get {
                return ResourceManager.GetString("confirmation_new_file_title", resourceCulture);
            }
        }

        internal static string error_append_file_failed {
            get {
                return ResourceManager.GetString("error_append_file_failed", resourceCulture);
            }
        }

        internal static string error_append_file_tag_exists_multiple {
            get {
                return ResourceManager.GetString("error_append_file_tag_exists_multiple", resourceCulture);
            }
        }

        internal static string error_append_file_tag_exists_single {
            get {
                return ResourceManager.GetString("error_append_file_tag_exists_single", resourceCulture);
            }
        }

        internal static string error_import_file_failed {
            get {
                return ResourceManager.GetString("error_import_file_failed", resourceCulture);
            }
        }

        internal static string error_softwaretrigger_button_pressed {
            get {
                return ResourceManager.GetString("error_softwaretrigger_button_pressed", resourceCulture);
            }
        }

        internal static string error_softwaretrigger_low_or_no_battery {
            get {
                return ResourceManager.GetString("error_softwaretrigger_low_or_no_battery", resourceCulture);
            }
        }

        internal static string error_softwaretrigger_reader_not_ready {
            get {
                return ResourceManager.GetString("error_softwaretrigger_reader_not_ready", resourceCulture);
            }
        }

        internal static string log_duplicate_tag {
            get {
                return ResourceManager.GetString("log_duplicate_tag", resourceCulture);
            }
        }

        internal static string log_saved_to {
            get {
                return ResourceManager.GetString("log_saved_to", resourceCulture);
            }
        }

        internal static string notification_append_file_success_title {
            get {
                return ResourceManager.GetString("notification_append_file_success_title", resourceCulture);
            }
        }

        internal static string notification_batch_completed {
            get {
                return ResourceManager.GetString("notification_batch_completed", resourceCulture);
            }
        }

        internal static string notification_file_saved {
            get {
                return ResourceManager.GetString("notification_file_saved", resourceCulture);
            }
        }

        internal static string notification_send_tagtype_enabled {
            get {
                return ResourceManager.GetString("notification_send_tagtype_enabled", resourceCulture);
            }
        }

        internal static string some_new_resource_key {
            get {
                return ResourceManager.GetString("some_new_resource_key", resourceCulture);
            }
        }

        internal static string status_batch_in_progress {
            get {
                return ResourceManager.GetString("status_batch_in_progress", resourceCulture);
            }
        }

        internal static string status_connected_to {
            get {
                return ResourceManager.GetString("status_connected_to", resourceCulture);
            }
        }

        internal static string status_firmware_version {
            get {
                return ResourceManager.GetString("status_firmware_version", resourceCulture);
            }
        }

        internal static string status_not_connected {
            get {
                return ResourceManager.GetString("status_not_connected", resourceCulture);
            }
        }

        internal static string status_safe_mode {
            get {
                return ResourceManager.GetString("status_safe_mode", resourceCulture);
            }
        }

        internal static string status_tag_type_by_reader {
            get {
                return ResourceManager.GetString("status_tag_type_by_reader", resourceCulture);
            }
        }

        internal static string status_tag_type_default {
            get {
                return ResourceManager.GetString("status_tag_type_default", resourceCulture);
            }
        }

        internal static string status_unsafe_mode {
            get {
                return ResourceManager.GetString("status_unsafe_mode", resourceCulture);
            }
        }

        internal static string warning_duplicate_tag {
            get {
                return ResourceManager.GetString("warning_duplicate_tag", resourceCulture);
            }
        }

        internal static string warning_fixed_length_changed {
            get {
                return ResourceManager.GetString("warning_fixed_length_changed", resourceCulture);
            }
        }

        internal static string warning_invalid_pattern_prefix {
            get {
                return ResourceManager.GetString("warning_invalid_pattern_prefix", resourceCulture);
            }
        }

        internal static string warning_tag_already_added {
            get {
                return ResourceManager.GetString("warning_tag_already_added", resourceCulture);
            }
        }

        internal static string warning_valid_range_changed {
            get {
                return ResourceManager.GetString("warning_valid_range_changed", resourceCulture);
            }
        }
    }
}
