using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NaviControl;
using Xunit;

// Windows Forms tests share one message loop and Application.OpenForms (and some close every
// dialog they find), so the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace geoSync3.Tests
{
    // NaviControl's destination manager, shown modally as Form1 shows it: add a plane (X/Y) waypoint
    // through Coordinate_Add, rename/move it through Coordinate_Modify, delete the first one, confirm.
    // The caller's list is edited in place. Windows Forms needs a display (xvfb-run).
    [Collection("WinForms")]
    public class NaviControlTests
    {
        static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
        }

        static Button Button(Form f, string text)
        {
            return f.Controls.OfType<Button>().First(b => b.Text == text);
        }

        [Fact]
        public void WayPointManagerAddsModifiesAndDeletesWaypointsInTheCallersList()
        {
            List<string> points = new List<string> { "A,True,100,200" };
            WayPointManager manager = new WayPointManager(points);
            ListBox names = manager.Controls.OfType<ListBox>().First();
            int step = 0, ticks = 0;
            Timer dialogs = new Timer { Interval = 100 }, actions = new Timer { Interval = 200 };
            dialogs.Tick += (s, e) =>
            {
                Coordinate_Add add = Open<Coordinate_Add>();
                Coordinate_Modify modify = Open<Coordinate_Modify>();
                if (add != null) { add.WAYPOINTNAME = "B"; add.COORX = "1.5"; add.COORY = "2"; add.Menu.MenuItems[0].PerformClick(); }
                if (modify != null) { modify.WAYPOINTNAME = "C"; modify.COORX = "5"; modify.Menu.MenuItems[0].PerformClick(); }
                if (++ticks > 200) foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            };
            actions.Tick += (s, e) =>
            {
                if (!manager.Visible || Open<Coordinate_Add>() != null || Open<Coordinate_Modify>() != null) return;
                switch (step++)
                {
                    case 0: Button(manager, "추가").PerformClick(); break;
                    case 1: names.SelectedIndex = 1; Button(manager, "수정").PerformClick(); break;
                    case 2: names.SelectedIndex = 0; Button(manager, "삭제").PerformClick(); break;
                    default: manager.Menu.MenuItems[0].PerformClick(); break;
                }
            };
            dialogs.Start();
            actions.Start();
            manager.ShowDialog();
            dialogs.Stop();
            actions.Stop();

            Assert.True(manager.CheckOK);
            Assert.Equal(new[] { "C,True,5,2" }, points);
            Assert.Equal(new object[] { "C" }, names.Items.Cast<object>());
        }
    }
}
