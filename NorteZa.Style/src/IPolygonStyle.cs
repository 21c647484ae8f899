/*
 * Polygon style: an outline with width and color, plus a fill color.
 */
using System.Drawing;
using NorteZa.Base;

namespace NorteZa.Style
{
	public interface IPolygonStyle : IStyle
	{
		int OutLineWidth {get; set;}
		Color OutLineColor {get; set;}
		Color FillColor {get; set;}
	}
}
