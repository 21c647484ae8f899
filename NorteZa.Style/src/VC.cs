/*
 * Declares the P/Invoke entry points into the KMGisLib native library that the point-symbol
 * wrappers call. Each function takes a symbol handle as a plain int, and each creator returns a
 * new handle of that type. Strings pass as StringBuilder, which the marshaller treats as a
 * writable buffer, so the caller must give it capacity before the call. With no CharSet given,
 * text is marshalled as ANSI. The bool results use the default marshalling as a 4-byte Win32 BOOL.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace NorteZa.Style
{
	/// <summary>
	/// Because the class is internal, code outside this assembly reaches these calls only through
	/// the public symbol classes.
	/// </summary>
	internal class VC
	{
		#region POINTSYMBOL KDM Functions

		/// <summary>
		/// The PointSymbolClass finalizer calls this for owned, nonzero handles.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOL_DELETE(int pointsymbol_ptr);
		/// <summary>
		/// The Type property casts this result directly to PointSymbolType.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOL_GET_TYPE(int pointsymbol_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOL_GET_OFFSETX(int pointsymbol_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOL_GET_OFFSETY(int pointsymbol_ptr);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOL_SET_OFFSETX(int pointsymbol_ptr, int offsetx);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOL_SET_OFFSETY(int pointsymbol_ptr, int offsety);
		#endregion


		#region POINTSYMBOLFEATURE KDM Functions
		/// <summary>
		/// The returned handle is owned by the PointSymbolFeatureClass that requested it.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFEATURE_CREATE(int Sid);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFEATURE_GET_SID(int pointsymbolfeature_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFEATURE_GET_LINEWIDTH(int pointsymbolfeature_ptr);
		/// <summary>
		/// Colors in this group are the packed R + G·256 + B·65536 integers that the wrapper builds
		/// and decodes.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFEATURE_GET_LINECOLOR(int pointsymbolfeature_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFEATURE_GET_FILLCOLOR(int pointsymbolfeature_ptr);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFEATURE_SET_LINEWIDTH(int pointsymbolfeature_ptr, int linewidth);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFEATURE_SET_LINECOLOR(int pointsymbolfeature_ptr, int color);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFEATURE_SET_FILLCOLOR(int pointsymbolfeature_ptr, int color);
		#endregion


		#region POINTSYMBOLBMP KDM Functions
		/// <summary>
		/// The bitmap name is passed as the caller's StringBuilder, unchanged by the wrapper.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLBMP_CREATE(StringBuilder bmpname);
		/// <summary>
		/// Fills bmpname, which must already have capacity. The wrapper allocates 256 characters
		/// and treats false as no name.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern bool KWG_POINTSYMBOLBMP_GET_BMPNAME(int pointsysmbolbmp_ptr, StringBuilder bmpname);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLBMP_GET_ORIGINALWIDTH(int pointsysmbolbmp_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLBMP_GET_ORIGINALHEIGHT(int pointsysmbolbmp_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLBMP_GET_WIDTH(int pointsysmbolbmp_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLBMP_GET_HEIGHT(int pointsysmbolbmp_ptr);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLBMP_SET_WIDTH(int pointsysmbolbmp_ptr, int width);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLBMP_SET_HEIGHT(int pointsysmbolbmp_ptr, int height);
		#endregion


		#region POINTSYMBOLFONT KDM
		/// <summary>
		/// Takes a font name and a character number. The returned handle is owned by the new
		/// PointSymbolFontClass.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_CREATE(StringBuilder fontname, int charno);
		[DllImport("KMGisLib")]
		public static extern bool KWG_POINTSYMBOLFONT_GET_FONTNAME(int pointsymbolfont_ptr, StringBuilder fontname);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_FONTINDEX(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_OFFSETX(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_OFFSETY(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_SIZE(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_ANGLE(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern int KWG_POINTSYMBOLFONT_GET_COLOR(int pointsymbolfont_ptr);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFONT_SET_SIZE(int pointsymbolfont_ptr, int size);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFONT_SET_ANGLE(int pointsymbolfont_ptr, int angle);
		[DllImport("KMGisLib")]
		public static extern void KWG_POINTSYMBOLFONT_SET_COLOR(int pointsymbolfont_ptr, int color);
		/// <summary>
		/// Unlike the generic offset setters, these return bool; PointSymbolFontClass discards the
		/// result.
		/// </summary>
		[DllImport("KMGisLib")]
		public static extern bool KWG_POINTSYMBOLFONT_SET_OFFSETX(int pointsymbolfont_ptr, int offsetx);
		[DllImport("KMGisLib")]
		public static extern bool KWG_POINTSYMBOLFONT_SET_OFFSETY(int pointsymbolfont_ptr, int offsety);
	
		#endregion
	}
}
