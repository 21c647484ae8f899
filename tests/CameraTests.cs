/*
 * Runs CameraTEst's Main with two Windows Forms timers on its message loop. One timer clicks the
 * main form's menu items through their private fields; the other closes any other form that opens.
 * CameraCaptureDialog.ChosenFile is set to the picture the capture should return. It starts as a
 * 30-pixel-wide JPEG and is switched to a 50-pixel one just before the menuItem2 click, so the
 * width read back shows which shot was saved.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CameraTEst;
using Microsoft.WindowsMobile.Forms;
using Xunit;

namespace geoSync3.Tests
{
    // CameraTEst's handshake: picture name in \Program Files\PicSetting.ini, shot, copy to \My Documents\내 그림\,
    // Retake, Save to \Program Files\PicSave.ini. The device paths need MONO_IOMAP=all; Windows Forms needs a display.
    [Collection("WinForms")]
    public class CameraTests
    {
        static string Shot(int width)
        {
            // A blank JPEG 20 px high, whose width tells the shots apart.
            string file = Path.Combine(Path.GetTempPath(), "CameraTests_" + width + ".jpg");
            using (Bitmap b = new Bitmap(width, 20))
                b.Save(file, ImageFormat.Jpeg);
            return file;
        }

        static void Click(Form form, string item)
        {
            ((MenuItem)typeof(Form1).GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
        }

        [Fact]
        public void RetakeThenSaveWritesThePathOfTheRetakenPictureUnderTheNameFromTheIni()
        {
            Assert.Equal("all", Environment.GetEnvironmentVariable("MONO_IOMAP"));
            Directory.CreateDirectory(@"\Program Files");
            Directory.CreateDirectory(@"\My Documents\내 그림");
            string name = "현장" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The expected saved name comes from the second line of the ini, not the first.
            File.WriteAllText(@"\Program Files\PicSetting.ini", "older\r\n" + name + "\r\n", Encoding.Default);
            CameraCaptureDialog.ChosenFile = Shot(30);

            int step = 0, ticks = 0;
            Timer menus = new Timer { Interval = 300 }, dismiss = new Timer { Interval = 100 };
            menus.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (f is Form1 && f.Visible && step < 2)
                    {
                        // step++ == 0 compares before incrementing. The first tick that finds
                        // Form1 clicks menuItem2, the second clicks menuItem1, and later ticks
                        // click nothing.
                        if (step++ == 0) { CameraCaptureDialog.ChosenFile = Shot(50); Click(f, "menuItem2"); }
                        else Click(f, "menuItem1");
                        return;
                    }
                // Only ticks that click nothing are counted. After 100 of them, about 30 s at 300
                // ms, Application.Exit ends the loop so that Main returns.
                if (++ticks > 100) Application.Exit();
            };
            dismiss.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                    if (!(f is Form1)) { f.Close(); return; }
            };
            menus.Start();
            dismiss.Start();
            typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
            menus.Dispose();
            dismiss.Dispose();
            // Cleared so that later tests do not pick up this test's picture.
            CameraCaptureDialog.ChosenFile = null;

            string[] saved = File.ReadAllLines(@"\Program Files\PicSave.ini", Encoding.Default);
            Assert.Equal(new[] { @"\My Documents\\내 그림\\" + name + ".jpg" }, saved);
            Assert.False(File.Exists(@"\Program Files\PicSetting.ini"));
            using (Bitmap b = new Bitmap(new MemoryStream(File.ReadAllBytes(saved[0]))))
                Assert.Equal(50, b.Width);
            File.Delete(saved[0]);
        }
    }
}
