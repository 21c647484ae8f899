/*
 * Declares a point style as an indexed list of point symbols that can be read, replaced or
 * appended. It also declares the three symbol kinds the list can hold: shape symbols with an SID
 * and line and fill colors, bitmap symbols with original and current size, and font-character
 * symbols with size, angle and color. Every symbol reports a Type and an X/Y offset.
 */
using System;
using System.Drawing;

using NorteZa.Base;

namespace NorteZa.Style
{
	public interface IPointStyle : IStyle
	{
		int SymbolCount{get;}
		IPointSymbol GetSymbol(int nSymbol);
		bool SetSymbol(int nSymbol, IPointSymbol Symbol);
		void AddSymbol(IPointSymbol Symbol);
	}

	#region IPointSymbol 接口
	public interface IPointSymbol : INorteZaPtr
	{
		PointSymbolType Type{get;}
		int OffsetX{get;set;}
		int OffsetY{get;set;}
	}
	#endregion

	#region IPointSymbolFeature 接口
	public interface IPointSymbolFeature:IPointSymbol
	{
		int SID{get;}

		int LineWidth{get;set;}

		Color LineColor{get;set;}

		Color FillColor{get;set;}
	}
	#endregion

	#region IPointSymbolBmp 接口
	public interface IPointSymbolBmp:IPointSymbol
	{
		string BmpName{get;}
		int OriginalWidth{get;}
		int OriginalHeight{get;}
		int Width{get;set;}
		int height{get;set;}
	}
	#endregion

	#region IPointSymbolFont 接口
	public interface IPointSymbolFont:IPointSymbol
	{
		string FontName{get;}
		int FontIndex{get;}
		/// <summary>
		/// The font symbol redeclares the offsets with new, so an implementation can route them to
		/// font-specific storage; PointSymbolFontClass does so.
		/// </summary>
		new int OffsetX{get;set;}
		new int OffsetY{get;set;}
		int Size{get;set;}
		int Angle{get;set;}
		Color Color{get;set;}
	}
	#endregion
}
