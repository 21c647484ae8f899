// Stand-in for the device camera: Microsoft.WindowsMobile.Forms.CameraCaptureDialog of the Windows Mobile SDK,
// with only the members that CameraTEst calls. There is no camera here: ShowDialog lets the user choose an
// existing picture file as the shot, copies it into InitialDirectory as the camera's new file and gives its
// path in FileName, as the device camera application does with the picture it takes.
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Forms
{
    public enum CameraCaptureMode
    {
        Still
    }

    public enum CameraCaptureStillQuality
    {
        Normal
    }

    public sealed class CameraCaptureDialog : Component
    {
        /// <summary>
        /// The picture file taken as the next shot without asking; null (the default) opens the file dialog.
        /// For runs with no one at the screen (tests).
        /// </summary>
        public static string ChosenFile;

        public string InitialDirectory { get; set; }
        public CameraCaptureMode Mode { get; set; }
        public CameraCaptureStillQuality StillQuality { get; set; }
        public string Title { get; set; }
        public Size Resolution { get; set; }
        public string FileName { get; private set; }

        public DialogResult ShowDialog()
        {
            string shot = ChosenFile;
            if (shot == null)
            {
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Title = Title;
                    dlg.Filter = "Pictures (*.jpg;*.jpeg;*.png;*.bmp;*.gif)|*.jpg;*.jpeg;*.png;*.bmp;*.gif|All files (*.*)|*.*";
                    if (Directory.Exists(InitialDirectory))
                        dlg.InitialDirectory = InitialDirectory;
                    if (dlg.ShowDialog() != DialogResult.OK)
                        return DialogResult.Cancel;
                    shot = dlg.FileName;
                }
            }
            string dir = string.IsNullOrEmpty(InitialDirectory) ? Path.GetTempPath() : InitialDirectory;
            Directory.CreateDirectory(dir);
            FileName = Path.Combine(dir, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + Path.GetExtension(shot));
            File.Copy(shot, FileName, true);
            return DialogResult.OK;
        }
    }
}
