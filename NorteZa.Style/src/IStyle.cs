/*
 * Defines the style kind tags and the base interface through which every style reports its kind.
 */
using System;
using NorteZa.Base;

namespace NorteZa.Style
{
	public enum StyleType
	{
		NotType = 0,
		PointStyle = 1,
		PolylineStyle = 2,
		PolygonStyle = 3
	}

	public interface IStyle: INorteZaPtr
	{
		StyleType Type{get;}
	}
}
