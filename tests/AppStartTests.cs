/*
 * Runs geoSync3's real entry point and watches its open forms from a Windows Forms timer that
 * ticks every 200 ms on the thread running the message loop. While the Activation dialog is
 * visible, the timer presses that dialog's cancel button. Once Form1 is visible, the timer records
 * the first menu's text, reads the private map control and status label by reflection, and closes
 * the window. The assertions run after EntryPoint.Invoke returns, on the values the timer
 * captured.
 */
extern alias app;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NorteZa.MapControls;
using Xunit;

namespace geoSync3.Tests
{
    // geoSync3's own start (Program.Main): the activation dialog comes up and is closed unconfirmed, then the
    // main window opens with its menu, map control and status panel. Needs MONO_IOMAP=all, a display and the
    // program's data under /Program Files/geoSync3 (installed here from geoSync3/data as start.sh does).
    [Collection("WinForms")]
    public class AppStartTests
    {
        [Fact]
        public void ActivationClosedUnconfirmedThenMainWindowOpens()
        {
            AppHarness.InstallData();
            bool activation = false;
            Form main = null;
            string menu = null, statusText = null;
            bool mapShown = false, statusShown = false;
            // The timer is started before Main so that its ticks run inside Main's message loop
            // and can touch the forms directly.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f is app::geoHelp.Activation && f.Visible)
                    {
                        // Returning right after the click leaves the enumeration of OpenForms,
                        // which the click may change.
                        activation = true;
                        ((Button)f.CancelButton).PerformClick();
                        return;
                    }
                    // The main == null check makes the capture happen once, even if the closing
                    // form is still listed on a later tick.
                    if (f is app::geoSync3.Form1 && f.Visible && main == null)
                    {
                        main = f;
                        menu = f.Menu.MenuItems[0].Text;
                        // mapControl1 and datwnd are private fields of Form1. If either name
                        // changes, GetField returns null and this tick throws.
                        MapControl map = (MapControl)typeof(app::geoSync3.Form1).GetField("mapControl1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        mapShown = map.Parent == f && map.Visible;
                        object datwnd = typeof(app::geoSync3.Form1).GetField("datwnd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                        Label status = ((geoGPS.DatWnd)datwnd).label;
                        statusShown = status.Parent == f && status.Visible;
                        statusText = status.Text;
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            // Blocks until Main returns. Passing null for the arguments assumes Main takes no
            // parameters.
            typeof(app::geoSync3.Form1).Assembly.EntryPoint.Invoke(null, null);
            timer.Dispose();

            Assert.True(activation);
            Assert.NotNull(main);
            Assert.Equal("파일", menu);
            Assert.True(mapShown);
            Assert.True(statusShown);
            Assert.StartsWith("GPS", statusText);
        }
    }
}
