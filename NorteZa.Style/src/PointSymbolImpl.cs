/*
 * Wraps native point-symbol objects in managed classes. Every getter and setter forwards to a VC
 * call with the handle m_InPtr, so no symbol state is kept in managed memory. Each class can
 * either adopt an existing handle with a caller-given Used flag or create and own a new native
 * symbol. The shared finalizer frees only owned handles. Colors cross the boundary packed into one
 * integer.
 */
using System;
using System.Drawing;
using System.Text;

using NorteZa.Base;

namespace NorteZa.Style
{
	//类型定义
	public enum PointSymbolType
	{
		Null = 0,
		Feature = 1,
		Bmp = 2,
		Font = 3
	}

	/// <summary>
	///  点符号抽象类
	/// </summary>
	public abstract class PointSymbolClass : NorteZaPtrClass,IPointSymbol
	{
		/// <summary>
		/// Only handles with Used false, such as those made by the creating constructors, are freed
		/// here. A handle adopted with Used true stays alive after this wrapper is collected.
		/// </summary>
		~PointSymbolClass()
		{
			if (m_Used == false && m_InPtr != 0)
			{
				VC.KWG_POINTSYMBOL_DELETE(m_InPtr);
			}
		}

		#region IPointSymbol 成员

		public PointSymbolType Type
		{
			get
			{
				// The native integer is cast without a range check, so a value outside 0–3 yields
				// an unnamed PointSymbolType.
				return (PointSymbolType)VC.KWG_POINTSYMBOL_GET_TYPE(m_InPtr);
			}
		}

		public int OffsetX
		{
			set
			{
				VC.KWG_POINTSYMBOL_SET_OFFSETX(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOL_GET_OFFSETX(m_InPtr);
			}
		}
		public int OffsetY
		{
			set
			{
				VC.KWG_POINTSYMBOL_SET_OFFSETY(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOL_GET_OFFSETY(m_InPtr);
			}
		}
		
		#endregion
	}

	public class PointSymbolFeatureClass : PointSymbolClass,IPointSymbolFeature
	{
		#region 构造函数
		/// <summary>
		/// Adopts an existing native handle; Used decides whether the finalizer may delete it.
		/// </summary>
		public PointSymbolFeatureClass(int InPtr, bool Used)
		{
			m_InPtr = InPtr;
			m_Used = Used;
		}
		public PointSymbolFeatureClass(int Sid):base()
		{
			m_InPtr = VC.KWG_POINTSYMBOLFEATURE_CREATE(Sid);
			m_Used = false;
		}
		#endregion

		#region IPointSymbolFeature 成员

		public int SID
		{
			get
			{
				return VC.KWG_POINTSYMBOLFEATURE_GET_SID(m_InPtr);
			}
		}

		public int LineWidth
		{
			get
			{
				return VC.KWG_POINTSYMBOLFEATURE_GET_LINEWIDTH(m_InPtr);
			}
			set
			{
				VC.KWG_POINTSYMBOLFEATURE_SET_LINEWIDTH(m_InPtr,value);
			}
		}

		public Color LineColor
		{
			set
			{
				// Packs the color as R + G·256 + B·65536 and drops alpha. For example, (10,20,30)
				// becomes 10 + 5120 + 1966080 = 1971210.
				int c = value.R + value.G * 256 +value.B * 256 * 256;
				VC.KWG_POINTSYMBOLFEATURE_SET_LINECOLOR(m_InPtr,c);
				
			}
			get
			{
				int c = VC.KWG_POINTSYMBOLFEATURE_GET_LINECOLOR(m_InPtr);
				// Reverses the packing: 1971210 gives r = 10, g = 5130 / 256 = 20 and b = 30.
				// FromArgb with three arguments returns an opaque color.
				int r = c % 256;
				int g = (c % 65536) / 256;
				int b = c / 65536;

				return Color.FromArgb(r,g,b);
			}
		}
		public Color FillColor
		{
			set
			{
				// Uses the same packing as LineColor.
				int c = value.R + value.G * 256 +value.B * 256 * 256;
				VC.KWG_POINTSYMBOLFEATURE_SET_FILLCOLOR(m_InPtr,c);
			}
			get
			{
				int c = VC.KWG_POINTSYMBOLFEATURE_GET_FILLCOLOR(m_InPtr);
				int r = c % 256;
				int g = (c % 65536) / 256;
				int b = c / 65536;

				return Color.FromArgb(r,g,b);
			}
		}
		
		#endregion
	}

	public class PointSymbolBmpClass : PointSymbolClass,IPointSymbolBmp
	{
		#region 构造函数
		public PointSymbolBmpClass(int InPtr, bool Used)
		{
			m_InPtr = InPtr;
			m_Used = Used;
		}
		public PointSymbolBmpClass(StringBuilder bmpname):base()
		{
			// The new handle is owned by this wrapper, so the finalizer frees it.
			m_InPtr = VC.KWG_POINTSYMBOLBMP_CREATE(bmpname);
			m_Used = false;
		}
		#endregion

		#region IPointSymbolBmp 成员

		public int OriginalWidth
		{
			get
			{
				return VC.KWG_POINTSYMBOLBMP_GET_ORIGINALWIDTH(m_InPtr);
			}
		}

		public int OriginalHeight
		{
			get
			{
				return VC.KWG_POINTSYMBOLBMP_GET_ORIGINALHEIGHT(m_InPtr);
			}
		}

		public int Width
		{
			set
			{
				VC.KWG_POINTSYMBOLBMP_SET_WIDTH(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLBMP_GET_WIDTH(m_InPtr);
			}
		}

		public int height
		{
			set
			{
				VC.KWG_POINTSYMBOLBMP_SET_HEIGHT(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLBMP_GET_HEIGHT(m_InPtr);
			}
		}
		public string BmpName
		{
			get
			{
				// Preallocates 256 characters for the native call to fill. When the call returns
				// false, the property yields an empty string instead of reading the buffer.
				StringBuilder b = new StringBuilder(256);
				if (VC.KWG_POINTSYMBOLBMP_GET_BMPNAME(m_InPtr,b))
				{
					return b.ToString();
				}
				else
				{
					return "";
				}
			}
		}
		#endregion

	}
	  

	public class PointSymbolFontClass : PointSymbolClass,IPointSymbolFont
	{
		#region 构造函数
		public PointSymbolFontClass(int InPtr, bool Used)
		{
			m_InPtr = InPtr;
			m_Used = Used;
		}
		public PointSymbolFontClass(StringBuilder fontname,int charno):base()
		{
			m_InPtr = VC.KWG_POINTSYMBOLFONT_CREATE(fontname,charno);
			m_Used = false;
		}
		#endregion

		#region IPointSymbolFont 成员
		public string FontName
		{
			get
			{
				// Follows the same pattern as BmpName, with a 255-character buffer.
				StringBuilder fontname = new StringBuilder(255);
				bool res = VC.KWG_POINTSYMBOLFONT_GET_FONTNAME(m_InPtr,fontname);
				if (res==false)
				{
					return "";
				}
				return fontname.ToString();
			}
		}
		
		public int FontIndex
		{
			get
			{
				return VC.KWG_POINTSYMBOLFONT_GET_FONTINDEX(m_InPtr);
			}
		}

		/// <summary>
		/// Hides the inherited OffsetX and calls font-specific native functions. Code holding this
		/// object typed as PointSymbolClass still runs the generic KWG_POINTSYMBOL offset calls.
		/// </summary>
		public new int OffsetX
		{
			set
			{
				VC.KWG_POINTSYMBOLFONT_SET_OFFSETX(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLFONT_GET_OFFSETX(m_InPtr);
			}
		}
		public new int OffsetY
		{
			set
			{
				VC.KWG_POINTSYMBOLFONT_SET_OFFSETY(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLFONT_GET_OFFSETY(m_InPtr);
			}
		}
		public int Size
		{
			set
			{
				VC.KWG_POINTSYMBOLFONT_SET_SIZE(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLFONT_GET_SIZE(m_InPtr);
			}
		}
		public int Angle
		{
			set
			{
				VC.KWG_POINTSYMBOLFONT_SET_ANGLE(m_InPtr,value);
			}
			get
			{
				return VC.KWG_POINTSYMBOLFONT_GET_ANGLE(m_InPtr);
			}
		}
		public Color Color
		{
			set
			{
				// Uses the same R + G·256 + B·65536 packing as the feature colors.
				int c = value.R + value.G * 256 +value.B * 256 * 256;
				VC.KWG_POINTSYMBOLFONT_SET_COLOR(m_InPtr,c);
				
			}
			get
			{
				int c = VC.KWG_POINTSYMBOLFONT_GET_COLOR(m_InPtr);
				int r = c % 256;
				int g = (c % 65536) / 256;
				int b = c / 65536;

				return Color.FromArgb(r,g,b);
			}
		}

		#endregion
	}
}
