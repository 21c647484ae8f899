/*
 * Polyline style made of indexed line symbols, each with its own width and color, plus one scale
 * value that is not indexed.
 */
using System.Drawing;
using NorteZa.Base;

namespace NorteZa.Style
{
	public interface IPolylineStyle : IStyle
	{
		int    LineSymbolCount{get;}
		int    GetLineSymbolWidth(int nSymbol);
		void   SetLineSymbolWidth(int nSymbol, int nWidth);
		void   SetLineStyleScale(double scale);
		double GetLineStyleScale();
		Color  GetLineSymbolColor(int nSymbol);
		void   SetLineSymbolColor(int nSymbol, Color color);
	}
}
