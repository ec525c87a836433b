/*
 * Supplies localized messages from the strings resource through one shared instance that is
 * created lazily. It fills the transponder ID message with details of the rejected ID.
 */
using CysavexFormsLocalization;
using Generic_RFID.Models;
using System;

namespace CN_Processor.Resources {
    class MyStrings : BaseStrings {
        private static MyStrings __instance;

        public static MyStrings Instance {
            get {
                // Created on first use and returned on every later call.
                if (__instance == null) {
                    __instance = new MyStrings();
                }
                return __instance;
            }
        }

        private const string StringsResx = "CN_Processor.Resources.Strings";

        private const string error_invalid_csv_headers = "error_invalid_csv_headers";
        private const string error_invalid_transponder_id = "error_invalid_transponder_id";

        /// <summary>
        /// Tells the base class which resource the keys below are read from.
        /// </summary>
        protected override string GetStringsResx() => StringsResx;

        public string ErrorInvalidCsvHeaders {
            get {
                return Get(error_invalid_csv_headers);
            }
        }

        public string ErrorInvalidTransponderId(string tagId, TransponderType type) {
            // Placeholders {0} to {4} receive, in order, the tag ID, the type name, its format,
            // its expected length and the actual length of the tag ID.
            return String.Format(Get(error_invalid_transponder_id), tagId, type.ToString(), type.GetFormat(), type.GetLength(), tagId.Length);
        }
    }
}
