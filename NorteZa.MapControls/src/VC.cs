/*
 * Declares entry points of the native KMGisLib library, which is loaded at the first call and
 * throws DllNotFoundException if it cannot be found. Handles and device contexts cross as ints,
 * except the IntPtr hdc of the paint call. The int returned by KWG_DRAWWORK_CREATE is passed as
 * drawwork_ptr to the other calls, and the int from CreateAlphaLineWork is passed as p to the
 * add-point, paint and delete calls for that work.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using NorteZa.Style;

namespace NorteZa.MapControls
{
	internal class VC
	{
		[DllImport("KMGisLib", EntryPoint = "KWGTransparentBlt2")]
		public static extern void KWGTransparentBlt2(int hdcDest, int nXOriginDest, int nYOriginDest, int nWidthDest, int nHeightDest, int hdcSrc, int nXOriginSrc, int nYOriginSrc, int nWidthSrc, int nHeightSrc, int crTransparent);

		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_CREATE")]
		public static extern int KWG_DRAWWORK_CREATE();

		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_DELETE")]
		public static extern void KWG_DRAWWORK_DELETE(int drawwork_ptr);

		/// <summary>
		/// Takes two colors as ints and a double width, and returns the int that later calls
		/// receive as p.
		/// </summary>
		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_CreateAlphaLineWork")]
		public static extern int KWG_DRAWWORK_CreateAlphaLineWork(int drawwork_ptr, int color, int color1, double dWidth);

		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_AlphaLineWorkAddPoint")]
		public static extern void KWG_DRAWWORK_AlphaLineWorkAddPoint(int drawwork_ptr, int p, double x, double y);

		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_PaintAlphaLine")]
		public static extern void KWG_DRAWWORK_PaintAlphaLine(int drawwork_ptr, IntPtr hdc, int p);

		[DllImport("KMGisLib", EntryPoint = "KWG_DRAWWORK_DeleteAlphaLineWork")]
		public static extern void KWG_DRAWWORK_DeleteAlphaLineWork(int drawwork_ptr, int p);
	}
}
