using System;
using System.Runtime.InteropServices;

namespace geoSync3
{
    /// <summary>
    /// Platform-invoke wrapper around the ChooseColor common dialog.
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

        /// <summary>
        /// Declared as a sequential class so it is passed by reference. Field order and types must
        /// follow the native structure layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class CHOOSECOLOR
        {

            public CHOOSECOLOR()
            {
                // The native side reads the size field to check the structure, so it has to be the
                // marshalled size of this instance.
                lStructSize = Marshal.SizeOf(this);
                hwndOwner = IntPtr.Zero;
                hInstance = IntPtr.Zero;
                // Colors are packed as 0x00BBGGRR, so 0xffffff is white.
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

        [DllImport("commdlg.dll", EntryPoint = "ChooseColor", CharSet = CharSet.Unicode)]
        public static extern bool CreateColorDialog(CHOOSECOLOR chooseColor);

        [DllImport("coredll.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern IntPtr GetActiveWindow();
    }
}
