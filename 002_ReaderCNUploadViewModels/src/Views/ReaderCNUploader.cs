using System.Windows.Forms;
using Reader_CN_Processor.Models;
using Reader_CN_Upload.ViewModels;

namespace Reader_CN_Upload.Views
{
    /// <summary>
    /// Owner of the upload view model. UploadSilent uploads a file without showing the window.
    /// </summary>
    public class ReaderCNUploader : Form
    {
        private readonly ReaderUploadViewModel viewmodel;

        public ReaderCNUploader()
        {
            viewmodel = new ReaderUploadViewModel(this);
        }

        /// <summary>
        /// Connects to the reader on port, replaces its custom names with the file's (erase, then
        /// upload) and disconnects. Returns false when the reader could not be reached or refused
        /// a name.
        /// </summary>
        public static bool UploadSilent(string port, CustomNameFileDTO file)
        {
            using (var uploader = new ReaderCNUploader())
            {
                ReaderUploadViewModel viewmodel = uploader.viewmodel;
                viewmodel.Connect(port);
                viewmodel.SetFile(file);
                bool success = viewmodel.IsConnected() && viewmodel.Upload(true);
                viewmodel.Disconnect();
                return success;
            }
        }
    }
}
