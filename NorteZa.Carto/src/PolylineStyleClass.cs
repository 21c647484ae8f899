/*
 * Wraps a native line style made of indexed line symbols. The constructors build it from a stored
 * SID (falling back to SID 0 when the lookup returns 0), create a new native style, or wrap an
 * existing pointer with a given Used flag. The finalizer deletes the native style only when Used
 * is false and the pointer is nonzero. Per-symbol accessors look up the symbol by index first;
 * when that lookup returns 0, setters do nothing and getters return 0 or black. Colors pack as r +
 * g*256 + b*65536.
 */
using SyteLin.NorteZa.WinAPI.VC;

namespace NorteZa.Carto
{
	/// <summary>
	/// 线样式类
	/// </summary>
	/// <remarks>
	/// 处理线的相关信息。线风格是具有形状，颜色及宽度的线集合,
	/// 用于地图渲染的线符号和用于地图输出质量的线符号的形状忧应有所区别：
	/// 后者必须美观，光滑，连接完好，宽度允许变化可远大于前者。
	/// 线符号是一个符号集合，是一个具有独立编号并具有指定名称的线符号集。
	/// 线会有诸如七对八折的问题，一个符号集合需要标识，其中的每一个线符号
	/// 都是该符号集合中线符号的一个子集。
	/// 线符号用任意设立的编号标识。可以将一个线符号定义为一个符号集合，
	/// 将该集合中的所有元素的位图表示数据加入新线符号中，从而获得该符号
	/// 集合的一个线符号。
	/// 如果当地图坐标采用实际地理坐标，实际地理宽度单位为米，用户如果
	/// 选用字体大小定义纤细，如0.125mm的线符号标注江河，会导致
	/// 1:1万地图输出时用户实际屏幕上看到8m宽的江河，打印出来后在桌面
	/// 上量度该江河的宽度为：
	/// 1毫米(25米)*1.25*0.8=25米。
	/// 而在1:10万美观的地形图中该江河渲染时的实际宽度也会达到2.5毫米.
	/// 运用我们所提出的新符号机制，我们可以定义一“0.125毫米”线符号，
	/// 然后将该字符的各个参数乘以1.25，最后将位图信息放大一倍获得
	/// 一个新符号，用以表达文字颜色是完全相同但字体大小是0.3125毫米的文字，
	/// 在渲染时线宽缩小一倍，这样1:10万近似地形地图中该江河
	/// 的宽度的直接量度将是：
	/// 10毫米*2*1.25*0.8=20毫米，而不会采纳原有符号机制而用脚注比例
	/// 固定的0.3125毫米线符号的结果（那将使地阿疏地形图变得非常不美观）：
	/// 10000*2*1.25*0.8=20000米（而不是我们所要求的美观的25米），
	/// 我们可以设置1:10万地图坐标到1:100地图（地阿疏图的分辨率有可能是500dpi，
	/// 当然不可能达到1:100屏幕分辨率的水平），即将地图坐标数据量放大1000倍也不行。
	/// 另外这样的设置还存在另外一个问题，正如我们知道的公里网坐标为负值，
	/// 而且绝对值超长。
	/// </remarks>
	public class PolylineStyleClass : NorteZa.Base.NorteZaPtrClass, NorteZa.Style.IPolylineStyle
	{
		/// <summary>
		/// PolylineStyleClass类构造函数
		/// </summary>
		/// <remarks>
		/// 可以根据存储线样式的SID使用此构造函数创建PolylineStyleClass对象。
		/// </remarks>
		public PolylineStyleClass(int SID)
		{
			// A zero result means the SID did not resolve, and the check below then falls back to
			// SID 0.
			this.m_InPtr= SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_FROMSID(SID);
			if (this.m_InPtr==0)
			{
				//如果存储线样式的SID不正确就使用默认构造函数创建一个对象。
				this.m_InPtr= SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_FROMSID(0);
			}
			// Used is false, so the finalizer deletes this native style unless Used is set true
			// before collection.
			this.m_Used=false;
		}
		/// <summary>
		/// 线风格类构造函数。
		/// </summary>
		/// <remarks>此构造函数可派生线风格类，属内部使用。</remarks>
		internal PolylineStyleClass(
			int InPtr,	//线符号对象的内存指针。
			bool Used	//线符号对象的使用状态。
			)
		{
			// The Used flag passed in decides whether the finalizer later deletes InPtr.
			this.m_InPtr = InPtr;
			this.m_Used = Used;
		}

		/// <summary>
		/// 线风格类构造函数。
		/// </summary>
		public PolylineStyleClass()
		{
			this.m_InPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_CREATE();
			// A freshly created native style with Used false, so this wrapper's finalizer deletes
			// it.
			this.m_Used = false;
		}

		/// <summary>
		/// 线风格类析构函数
		/// </summary>
		/// <remarks>若对象未被托管，则析构时删除内部的指针</remarks>
		~PolylineStyleClass()
		{
			// Deletes only when the wrapper was not marked as used and holds a nonzero pointer.
			if(this.m_Used == false)
			{
				if(this.m_InPtr!=0)
					SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_DELETE(this.m_InPtr);
			}
		}
		#region IPolylineStyle 成员
		
		/// <summary>
		/// 设置线风格的比例系数
		/// </summary>
		/// <remarks>
		/// 设置线风格的比例系数
		/// </remarks>
        /// <param name="scale">线风格的比例系数</param>
		void NorteZa.Style.IPolylineStyle.SetLineStyleScale(double scale)
		{
			SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_SET_SCALE(this.m_InPtr,scale);
		}

		/// <summary>
		/// 获取线风格的比例系数
		/// </summary>
		/// <remarks>
		/// 获取线风格的比例系数
		/// </remarks>
        double NorteZa.Style.IPolylineStyle.GetLineStyleScale()
		{
			double dScale = 0;
			// dScale starts at 0, and the native call writes the scale by reference.
			SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_GET_SCALE(this.m_InPtr, ref dScale);
			return dScale;
		}

		/// <summary>
		/// 线风格的类型： PolylineStyle
		/// </summary>
		NorteZa.Style.StyleType NorteZa.Style.IStyle.Type
		{
			get
			{
				return NorteZa.Style.StyleType.PolylineStyle;
			}
		}

		/// <summary>
		/// 线符号数量
		/// </summary>
		int NorteZa.Style.IPolylineStyle.LineSymbolCount
		{
			get
			{
				return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_GET_SYMBOL_COUNT(this.m_InPtr);
			}
		}

		/// <summary>
		/// 线宽
		/// </summary>
		int NorteZa.Style.IPolylineStyle.GetLineSymbolWidth(int nSymbol)
		{
			int nSY = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_GET_SYMBOL(this.m_InPtr, nSymbol);
			// An index with no symbol returns width 0, which looks the same as a real width of 0.
			if(nSY == 0)
				return 0;
			return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESYMBOL_GET_WIDTH(nSY);
		}
        /// <summary>
        /// 设置线宽
        /// </summary>
        /// <param name="nSymbol">线符号的索引</param>
        /// <param name="nWidth">线宽</param>
		void NorteZa.Style.IPolylineStyle.SetLineSymbolWidth(int nSymbol, int nWidth)
		{
			int nSY = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_GET_SYMBOL(this.m_InPtr, nSymbol);
			if(nSY != 0)
				SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESYMBOL_SET_WIDTH(nSY, nWidth);
		}

        /// <summary>
        /// 线符号的颜色属性
        /// </summary>
        /// <param name="nSymbol">线符号的索引</param>
		System.Drawing.Color NorteZa.Style.IPolylineStyle.GetLineSymbolColor(int nSymbol)
		{
			int nSY = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESTYLE_GET_SYMBOL(this.m_InPtr, nSymbol);
			// Black is returned when the index does not resolve to a symbol.
			System.Drawing.Color Temp = System.Drawing.Color.Black ;
            if (nSY != 0)
            {
                int colorInt = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_LINESYMBOL_GET_COLOR(nSY);
                int r, g, b;
                r = colorInt % 256;
                g = (colorInt % 65536) / 256;
                b = colorInt / 65536;
                Temp = System.Drawing.Color.FromArgb(r,g,b);
            }
            return Temp;
		}
		void NorteZa.Style.IPolylineStyle.SetLineSymbolColor(int nSymbol, System.Drawing.Color color)
		{
			int nSY = Imp.KWG_LINESTYLE_GET_SYMBOL(m_InPtr, nSymbol);
			// Unknown indexes are ignored; the color is packed inline, so pure red (255,0,0)
			// becomes 255 and pure blue becomes 16711680.
			if(nSY != 0)
                Imp.KWG_LINESYMBOL_SET_COLOR(nSY, (color.R + color.G * 256 + color.B * 256 * 256));
		}	
		#endregion
	}
}
