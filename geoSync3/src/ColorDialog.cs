/*
 * Shows a color picker seeded from a CHOOSECOLOR record and writes the chosen color back into that
 * record. CreateColorDialog reads only rgbResult to preselect the color in the Windows Forms
 * dialog, and on OK stores the picked color there in Win32 form. The other CHOOSECOLOR fields are
 * set in its constructor but are not read by CreateColorDialog.
 */
using System;
using System.Runtime.InteropServices;

namespace geoSync3
{
    /// <summary>
    /// Wrapper around the ChooseColor common dialog, shown through System.Windows.Forms.ColorDialog.
    /// </summary>
    public sealed class ColorDialog
    {
        [Flags()]
        public enum ColorFlags
            : uint
        {
            RgbInit = 0x00000001,
            FullOpen = 0x00000002,
            PreventFullOpen = 0x00000004,
            SolidColor = 0x00000080,
            AnyColor = 0x00000100
        }

        [StructLayout(LayoutKind.Sequential)]
        public class CHOOSECOLOR
        {

            public CHOOSECOLOR()
            {
                // Marshal.SizeOf on this instance gives the size of the sequential field layout
                // declared below.
                lStructSize = Marshal.SizeOf(this);
                hwndOwner = IntPtr.Zero;
                hInstance = IntPtr.Zero;
                rgbResult = 0xffffff;      //rgbResult defaults to white color
                lpCustColors = IntPtr.Zero;
                Flags = 0;     //Default color flag
                lCustData = 0;
                lpfnHook = IntPtr.Zero;
                lpTemplateName = IntPtr.Zero;
            }

            int lStructSize;
            internal IntPtr hwndOwner;
            IntPtr hInstance;
            internal int rgbResult;
            internal IntPtr lpCustColors;
            internal UInt32 Flags;
            int lCustData;
            IntPtr lpfnHook;
            IntPtr lpTemplateName;
        }

        public static bool CreateColorDialog(CHOOSECOLOR chooseColor)
        {
            // ChooseColor, shown through System.Windows.Forms.ColorDialog; the result is 0x00BBGGRR.
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
            dlg.AnyColor = true;
            // FromWin32 reads the 0x00BBGGRR value, so for example 0x0000FF preselects pure red.
            dlg.Color = System.Drawing.ColorTranslator.FromWin32(chooseColor.rgbResult);
            // On cancel the method returns false and leaves rgbResult as it was.
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK) return false;
            chooseColor.rgbResult = System.Drawing.ColorTranslator.ToWin32(dlg.Color);
            return true;
        }

        /// <summary>
        /// Always returns IntPtr.Zero; no window is looked up.
        /// </summary>
        public static IntPtr GetActiveWindow() { return IntPtr.Zero; }
    }
}
