using System;
using System.Windows.Forms;

namespace geoSync3
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // The main form runs on the calling thread; the apartment is set by the STAThread
            // attribute.
            Application.Run(new Form1());
        }
    }
}
