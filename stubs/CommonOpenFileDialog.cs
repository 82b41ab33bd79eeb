// Stands in for Microsoft.WindowsAPICodePack.Dialogs (Windows API Code Pack), which is not served
// here: the folder picker the program calls, handed on to Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog
    {
        /// <summary>
        /// Only folder picking is handed on (FolderBrowserDialog); a file picker goes to OpenFileDialog.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// The picked folder (or file) once ShowDialog returned Ok.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog { Description = Title, ShowNewFolderButton = true })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                    FileName = dialog.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }
            using (OpenFileDialog dialog = new OpenFileDialog { Title = Title })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return CommonFileDialogResult.Cancel;
                FileName = dialog.FileName;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
