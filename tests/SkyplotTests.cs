using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using geoSkyplot;
using Xunit;

namespace geoSync3.Tests
{
    // geoSkyplot: one epoch goes in through Begin/Set/EndConstellationUpdate; a left click on the chart
    // finds the satellite drawn there (a satellite at 90 degrees elevation sits at the chart centre).
    [Collection("WinForms")]
    public class SkyplotTests
    {
        [Fact]
        public void ConstellationUpdateFillsTheTableAndAClickFindsTheSatelliteUnderIt()
        {
            SkyplotControl sky = new SkyplotControl { Size = new Size(240, 300) };
            sky.BeginConstellationupdate();
            sky.SetNewConstellationInformation("07", 90, 0, 45, true, true);
            sky.SetNewConstellationInformation("21", 10, 90, 30, false, true);
            sky.EndConstellationUpdate();

            DataTable table = (DataTable)((DataGrid)sky.Controls.Find("dataGrid1", true)[0]).DataSource;
            Assert.Equal(2, table.Rows.Count);

            SkyPanel chart = (SkyPanel)sky.Controls.Find("skyPanel", true)[0];
            MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 1, chart.Width / 2 + 3, chart.Height / 2 - 2, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(chart, new object[] { click });

            Assert.Equal("07", sky.Controls.Find("labelTTPRN", true)[0].Text);
            Assert.Equal("45", sky.Controls.Find("labelTTSNR", true)[0].Text);
        }
    }
}
