using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Alerts
{
    /// <summary>
    /// A picture of a person with a click-to-change: it shows the photo file (or the placeholder
    /// when there is none), and a click lets the user pick another image file, which then shows
    /// and is reported as the selected image.
    /// </summary>
    class PhotoPanel
    {
        private readonly PictureBox picture;
        private string selectedPath;

        public PhotoPanel(string photoPath, Bitmap placeholder)
        {
            picture = new PictureBox
            {
                Width = 120,
                Height = 120,
                SizeMode = PictureBoxSizeMode.Zoom,
                BorderStyle = BorderStyle.FixedSingle,
                Cursor = Cursors.Hand,
                Image = CustomGraphics.ImageFromFile(photoPath) ?? placeholder
            };
            picture.Click += OnPictureClick;
        }

        public Control PanelView()
        {
            return picture;
        }

        public bool HasImage()
        {
            return !string.IsNullOrEmpty(selectedPath);
        }

        public string SelectedImagePath()
        {
            return selectedPath;
        }

        private void OnPictureClick(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                Image image = CustomGraphics.ImageFromFile(dialog.FileName);
                if (image == null) return;
                picture.Image = image;
                selectedPath = dialog.FileName;
            }
        }
    }
}
