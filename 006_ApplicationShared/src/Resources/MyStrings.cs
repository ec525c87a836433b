/*
 * Supplies localized error and warning texts through one shared instance. GetStringsResx hands
 * BaseStrings the resource base name, and each property looks up its own key through the inherited
 * Get.
 */
using CysavexFormsLocalization;

namespace ApplicationShared.Resources
{
    public class MyStrings : BaseStrings
    {
        /// <summary>
        /// Created on the first read of Instance and returned by every later read.
        /// </summary>
        private static MyStrings instance = null;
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

        private const string StringsResx = "ApplicationShared.Resources.Strings";
        protected override string GetStringsResx()
        {
            return StringsResx;
        }

        /// <summary>
        /// Each key constant must match an entry name in the Strings resource; the property beside
        /// it reads that entry.
        /// </summary>
        private const string Key_ErrorConnectFailed = "error_connect_failed";
        public string ErrorConnectFailed
        {
            get { return Get(Key_ErrorConnectFailed); }
        }

        private const string Key_ErrorConnectFailedTitle = "error_connect_failed_title";
        public string ErrorConnectFailedTitle
        {
            get { return Get(Key_ErrorConnectFailedTitle); }
        }

        private const string Key_GenericErrorTitle = "generic_error_title";
        public string GenericErrorTitle
        {
            get { return Get(Key_GenericErrorTitle); }
        }

        private const string Key_GenericWarningTitle = "generic_warning_title";
        public string GenericWarningTitle
        {
            get { return Get(Key_GenericWarningTitle); }
        }

    }
}
