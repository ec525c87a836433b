using Reader_CN_Processor.Exceptions;
using Reader_CN_Processor.Models;
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using ApplicationShared.Views;
using ApplicationShared.Settings;

namespace Reader_CN_Generator.Views
{
    public partial class SaveCNFileDialog : Office2007Form
    {
        /// <summary>
        /// Holds the field-separator rule: by the first character of the chosen file type.
        /// </summary>
        private Config.Settings settings = new Config.Settings();

        private string location = "";
        private string filename = "";
        private CustomNameFileDTO file;
        private readonly bool silent;

        public static string OVERRIDE_SEPARATOR = "OverrideSeparator";

        /// <summary>
        /// Saves the given CustomNameFile by asking the filename and location directly,
        /// without asking for a separator. The separator of the CustomNameFile itself is used.
        /// </summary>
        /// <param name="file">The file to save</param>
        /// <param name="parent">The parent form to center the popup notification</param>
        public static void QuickSave(CustomNameFileDTO file, Form parent = null)
        {
            Save(file, true, parent);
        }
        /// <summary>
        /// Save the given CustomNameFile by asking the filename and location.
        /// The separator is used according to the default separator in the CustomNameFile
        /// and the override separator in <see cref="ProgramSettings.OverrideSeparator"/>
        /// depending on the selection in this form.
        /// </summary>
        /// <param name="file">The file to save</param>
        /// <param name="parent">The parent form to center the popup notification</param>
        public static void CustomSave(CustomNameFileDTO file, Form parent = null)
        {
            Save(file, false, parent);
        }

        /// <summary>
        /// Shows the dialog modally. The popup appears only when the dialog closed with OK.
        /// </summary>
        private static void Save(CustomNameFileDTO file, bool silent, Form parent = null)
        {
            bool success = false;
            using (var dialog = new SaveCNFileDialog(file, silent))
            {
                success = dialog.ShowDialog() == DialogResult.OK;
            }
            if (success)
            {
                if(parent != null)
                {
                    PopupForm.ShowPopup(Resources.MyStrings.Instance.NotificationFileSaved, parent);
                }
                else
                {
                    PopupForm.ShowPopup(Resources.MyStrings.Instance.NotificationFileSaved, null);
                }
            }
        }

        public SaveCNFileDialog(CustomNameFileDTO file, bool silent)
        {
            InitializeComponent();
            this.file = file;
            this.silent = silent;
            if (!silent)
            {
                // The stored override picks the combo item: ',' gives index 1, ';' gives index 2,
                // and '\0' or any other character gives index 0. Setting SelectedIndex fires
                // OverrideSeparator_SelectedIndexChanged, which writes the setting back from the
                // item text. So the item order must match this switch.
                switch (ProgramSettings.OverrideSeparator[0])
                {
                    case ',':
                        cbxOverrideSeparator.SelectedIndex = 1;
                        break;
                    case ';':
                        cbxOverrideSeparator.SelectedIndex = 2;
                        break;
                    default:
                    case '\0':
                        cbxOverrideSeparator.SelectedIndex = 0;
                        break;
                }
            }
            // In silent mode the separator box is never set and the save-file picker opens as soon
            // as the form loads. QuickSave therefore shows only the system save dialog.
            if (silent)
            {
                Load += (s, e) => {
                    ShowSaveDialog();
                };
            }
        }

        private void OverrideSeparator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The item text is matched by content, so any item without ',' or ';' stores '\0'.
            string selectedItem = cbxOverrideSeparator.Text;
            if (selectedItem.Contains(","))
            {
                ProgramSettings.OverrideSeparator = ",";
            }
            else if (selectedItem.Contains(";"))
            {
                ProgramSettings.OverrideSeparator = ";";
            }
            else
            {
                ProgramSettings.OverrideSeparator = "\0";
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            ShowSaveDialog();
        }

        private void ShowSaveDialog()
        {
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                filename = saveFileDialog.FileName;
                // The path is split at the last directory separator: "C:\data\tags.csv" gives
                // location "C:\data" and filename "tags.csv".
                location = filename.Substring(0, filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                filename = filename.Substring(filename.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
                SaveNow();
            }
            // This runs even when the picker is cancelled. The form's DialogResult is then not OK,
            // so Save shows no popup.
            Close();
        }

        private void SaveNow()
        {
            bool savingSucccess = false;
            // Silent saves keep the file's own separator. Other saves always use the stored
            // override character instead, including '\0'.
            char separatorToUse = file.Separator;
            if (!silent)
            {
                separatorToUse = ProgramSettings.OverrideSeparator[0];
            }
            try
            {
                file.SaveToFile(location, filename, separatorToUse);
                savingSucccess = true;
            }
            catch (CustomNameFileInvalidException)
            {
                // An incomplete file is only written after the user answers Yes. The retry passes
                // true as the fourth argument.
                var value = MessageBox.Show(Resources.MyStrings.Instance.ConfirmationIncompleteFile,
                    Resources.MyStrings.Instance.ConfirmationIncompleteFileTitle, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning);
                if (value == DialogResult.Yes)
                {
                    try
                    {
                        file.SaveToFile(location, filename, separatorToUse, true);
                        savingSucccess = true;
                    }
                    catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException) { }
                }
            }
            // A file that cannot be written (no such folder, no access) ends in No as well.
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException) { }
            finally
            {
                // This runs even if SaveToFile throws, so any failure or refusal ends in No and
                // the "file saved" popup is skipped.
                DialogResult = savingSucccess ? DialogResult.OK : DialogResult.No;
            }
        }
    }
}
