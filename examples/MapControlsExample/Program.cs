using System;
using System.Windows.Forms;

namespace MapControlsExample
{
    // Example of the NorteZa map controls: one form with a map, a toolbar and a layer list.
    // Start: MapControlsExample.exe [layer file (.shp or .dxf)]
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.Run(new MapForm(args.Length > 0 ? args[0] : null));
        }
    }
}
