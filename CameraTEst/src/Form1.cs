/*
 * Takes one still photo with the device camera and saves it under a name that is read from a
 * settings file, then reports the saved path back through another file. The constructor first
 * calls FileRead to read the name from PicSetting.ini into FileSave. CaptureImage then copies the
 * shot into My Documents, shows it, and records its path in FilePath. menuItem2 deletes that photo
 * and captures again under the same name, while menuItem1 writes FilePath to PicSave.ini and
 * closes the form. A cancelled or failed capture also closes the form.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsMobile;
using Microsoft.WindowsMobile.Forms;
using CameraTEst;
using CameraTEst.Properties;
using System.IO; // To use the "Directory" class
using System.Runtime.InteropServices;

namespace CameraTEst
{
    public partial class Form1 : Form
    {
        [DllImport("Coredll.dll", EntryPoint = "SHGetSpecialFolderPath")]
        public static extern int SHGetSpecialFolderPath(IntPtr hwndOwner,
       StringBuilder lpszPath, int nFolder, bool fCreate);

        public string FileSave = null;
        public string FilePath = null;

        CameraCaptureDialog cameraCaptureDlg = new CameraCaptureDialog();

        public Form1()
        {
            InitializeComponent();
            // FileSave must be set before the capture because CaptureImage builds the target file
            // name from it; it is null when no settings file exists.
            FileSave = FileRead();

            string what = CaptureImage(FileSave);
        }
       
        public string FileRead()
        {
            int where = 0;
            string name = null;
            // Counting the matches only tests whether the settings file exists; when it is absent,
            // where stays 0 and name stays null.
            string[] checkfile = System.IO.Directory.GetFiles(@"\Program Files\\", "PicSetting.ini");
            foreach (string file in checkfile)
            {
                where++;
            }
            if (where > 0)
            {
                FileStream fsr = new FileStream(@"\Program Files\\PicSetting.ini",System.IO.FileMode.Open, System.IO.FileAccess.Read);
                StreamReader srr = new StreamReader(fsr, System.Text.Encoding.Default);
                srr.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
                // Every line is read, but each one overwrites name, so only the last line is
                // returned; an empty file also leaves name null.
                while (srr.Peek() > -1)
                {
                    name = srr.ReadLine();
                }
                srr.Close();
                fsr.Close();
                try
                {
                    // Deleting the file after reading means a name is used only once; if the
                    // delete fails, the error is ignored and the name that was read is still
                    // returned.
                    System.IO.File.Delete(@"\Program Files\\PicSetting.ini");
                }
                catch
                {
                     ;
                }
            }
            return name;
        }

        public string CaptureImage(string PicName)
        {
            //Providing reasonable defaults, but you can configure this to your needs.
            string filename = string.Empty;

            cameraCaptureDlg = new CameraCaptureDialog();
            // The camera dialog saves its temporary shot in this directory; that file is later
            // copied to the target path and then deleted.
            cameraCaptureDlg.InitialDirectory = GetCameraAppDirectory();
            cameraCaptureDlg.Mode = CameraCaptureMode.Still;
            cameraCaptureDlg.StillQuality = CameraCaptureStillQuality.Normal;
            cameraCaptureDlg.Title = "Camera";
            cameraCaptureDlg.Resolution = new System.Drawing.Size(320, 200);
            try
            {
                if (cameraCaptureDlg.ShowDialog() == DialogResult.OK)
                {
                    // An OK result without a file name is handled like a cancel.
                    if (cameraCaptureDlg.FileName == null)
                    {
                        MessageBox.Show("사진 촬영을 취소 합니다");
                        this.Close();
                        return filename;
                    }
                    filename = cameraCaptureDlg.FileName;

                    // With PicName "cat" the path ends in cat.jpg; a null PicName is concatenated
                    // as empty text, so the file is named just .jpg.
                    string path = @"\My Documents\\내 그림\\" + PicName +".jpg";

                    try
                    {
                        // File.Copy without an overwrite flag throws if the target exists. The
                        // rethrow sends that, and any other copy failure, to the outer catch,
                        // which sets FilePath to "Error" and closes the form.
                        System.IO.File.Copy(filename, path);
                    }
                    catch
                    {
                         throw;
                    }
                    try
                    {
                        // Removes the temporary shot; if this fails, the copy is kept and the
                        // error is ignored.
                        System.IO.File.Delete(filename);
                    }
                    catch
                    {
                         ;
                    }
                    FilePath = path;
                    pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
                    // Loading the image through a MemoryStream of the file's bytes keeps no handle
                    // open on path, so menuItem2 can delete the file while the picture is still
                    // shown.
                    pictureBox1.Image = new Bitmap(new MemoryStream(File.ReadAllBytes(path)));
                }
                else
                {
                    MessageBox.Show("사진 촬영을 취소 합니다");
                    this.Close();
                }
            }
            catch
            {
                // Any exception from the dialog, the copy or the image load ends up here; the
                // value "Error" in FilePath marks the failure.
                MessageBox.Show("카메라 해상도를 최소로 조절해주세요");
                FilePath = "Error";
                this.Close();
            }
            cameraCaptureDlg.Dispose();
            return filename;
        }
       
        /// <summary>
        /// Returns the full path to the My Pictures directory,
        /// falling back to My Documents and then to the root directory.
        /// </summary>
        public string GetCameraAppDirectory()
        {
            StringBuilder pathBuilder = new StringBuilder(256);

            //My Pictures (SHGetSpecialFolderPath's 39 on the device)
            pathBuilder.Append(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));

            //On some PocketPCs, the call fails so try it on another way.
            //And on others, the SHGetSpecialFolderPath doesn't work
            //so try it on the second way.
            //My Documents (SHGetSpecialFolderPath's 5 on the device)
            if (string.IsNullOrEmpty(pathBuilder.ToString()))
            {
                // The builder is still empty at this point, so appending leaves only this path in
                // it, not a joined string.
                pathBuilder.Append(Environment.GetFolderPath(Environment.SpecialFolder.Personal));

                if (string.IsNullOrEmpty(pathBuilder.ToString()))
                {
                    // Falls back to the root so the dialog always receives a non-empty directory.
                    pathBuilder.Append("\\");
                }
            }

           string dir = pathBuilder.ToString();
           return dir;
        }

        private void menuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                // Deletes the previously stored photo so CaptureImage can copy to the same name
                // again. Errors are ignored, such as a null FilePath before any successful
                // capture.
                System.IO.File.Delete(FilePath);
            }         
            catch
            {
                 ;
            }
            // Reuses FileSave, so the retake replaces the same target file; cancelling here closes
            // the form.
            string what = CaptureImage(FileSave);
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            int where = 0;
            string[] checkfile = System.IO.Directory.GetFiles(@"\Program Files\\", "PicSave.ini");
            foreach (string file in checkfile)
            {
                where++;
            }
            if (where > 0)
            {
                // Deleting any earlier PicSave.ini and then creating it anew leaves a file holding
                // just the line written below.
                System.IO.File.Delete(@"\Program Files\\PicSave.ini");   
            }
            FileStream fs = new FileStream(@"\Program Files\\PicSave.ini",System.IO.FileMode.Create);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
            sw.WriteLine(FilePath);
            sw.Flush();
            sw.Close();

            // Closing the form ends the run, because Application.Run returns when its main form
            // closes.
            MessageBox.Show("저장 완료 하였습니다");
            this.Close();
        }     
    }
}
