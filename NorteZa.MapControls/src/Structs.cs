namespace NorteZa.MapControls
{

	/// <summary>
	/// Shape a tracking tool collects; Envelope is the default value 0.
	/// </summary>
	public enum TrackGeometryType
	{
		/// <summary>
		/// 边线
		/// </summary>
		Envelope = 0,
		/// <summary>
		/// 点
		/// </summary>
		Point,
		/// <summary>
		/// 点集合
		/// </summary>
		MultiPoint,
		/// <summary>
		/// 线段
		/// </summary>
		Polyline,
		/// <summary>
		/// 多边形
		/// </summary>
		Polygon
	}

	/// <summary>
	/// Null is 0, the default for an unset field.
	/// </summary>
	public enum PicType
	{
		Null = 0,
		Point,
		MultiPoint,
		Polyline,
		Polygon
	}
}
