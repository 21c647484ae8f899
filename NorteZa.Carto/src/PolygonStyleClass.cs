/*
 * Wraps an existing native polygon style pointer. It has no creating constructor and no finalizer,
 * so it never frees the pointer. Colors convert between System.Drawing.Color and a packed integer
 * holding red in the low byte, green in the next and blue in the third; for example R=10, G=20,
 * B=30 packs to 10+5120+1966080=1971210. Alpha is dropped when a color is set and is always 255
 * when one is read.
 */
namespace NorteZa.Carto
{
	/// <summary>
	/// 多边形风格类。
	/// </summary>
	/// <remarks>
	/// 多边形风格类。可设置甚至包括多边形的填充颜色，轮廓颜色及宽度。
	/// 需要了解更多的信息，请参看<see cref="NorteZa.Style.IPolygonStyle"/>接口。
	/// </remarks>
	public class PolygonStyleClass : NorteZa.Base.NorteZaPtrClass,
		NorteZa.Style.IPolygonStyle
	{
		/// <summary>
		/// 多边形风格类构造函数。
		/// </summary>
		/// <remarks>此构造函数可派生多边形风格类，属内部使用。</remarks>
		public PolygonStyleClass(
			int InPtr,	//多边形风格内存指针。
			bool Used	//多边形风格的使用状态。
			)
		{
			this.m_InPtr = InPtr;
			this.m_Used = Used;
		}

		#region IPolygonStyle 成员

		NorteZa.Style.StyleType NorteZa.Style.IStyle.Type
		{
			get
			{
				return NorteZa.Style.StyleType.PolygonStyle;
			}
		}

		int NorteZa.Style.IPolygonStyle.OutLineWidth
		{
			get
			{
				return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_POLYGONSTYLE_GET_LINEWIDTH
					(m_InPtr);
			}
			set
			{
				SyteLin.NorteZa.WinAPI.VC.Imp.KWG_POLYGONSTYLE_SET_LINEWIDTH
					(m_InPtr, value);
			}
		}

		System.Drawing.Color NorteZa.Style.IPolygonStyle.OutLineColor
		{
			get
			{
				int ColorInt = SyteLin.NorteZa.WinAPI.VC.Imp.
					KWG_POLYGONSTYLE_GET_LINECOLOR(m_InPtr);
				int r,g,b;
				// Unpacking 1971210 gives r=10, then 5130/256 gives g=20, then 1971210/65536 gives
				// b=30; a value above 0xFFFFFF would push b past 255, and FromArgb would throw.
				r = ColorInt % 256;
				g = (ColorInt % 65536) / 256;
				b = ColorInt / 65536;
				return System.Drawing.Color.FromArgb(r, g, b);
			}
			set
			{
				System.Drawing.Color color =value;
				int r,g,b,ColorInt;
				r = color.R;
				g = color.G;
				b = color.B;
				// Packs with the same byte layout that the getter unpacks.
				ColorInt = r + g*256 +b*256*256;
				SyteLin.NorteZa.WinAPI.VC.Imp.KWG_POLYGONSTYLE_SET_LINECOLOR
					(m_InPtr, ColorInt);
			}
		}

		System.Drawing.Color NorteZa.Style.IPolygonStyle.FillColor
		{
			get
			{
				int ColorInt = SyteLin.NorteZa.WinAPI.VC.Imp.
					KWG_POLYGONSTYLE_GET_FILLCOLOR(m_InPtr);
				int r,g,b;
				r = ColorInt % 256;
				g = (ColorInt % 65536) / 256;
				b = ColorInt / 65536;
				return System.Drawing.Color.FromArgb(r, g, b);
				
			}
			set
			{
				System.Drawing.Color color = value;
				int r,g,b,ColorInt;
				r = color.R;
				g = color.G;
				b = color.B;
				ColorInt = r + g*256 +b*256*256;
				SyteLin.NorteZa.WinAPI.VC.Imp.KWG_POLYGONSTYLE_SET_FILLCOLOR
					(m_InPtr, ColorInt);
			}
		}
		#endregion
	}
}
