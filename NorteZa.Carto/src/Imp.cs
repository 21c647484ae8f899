namespace SyteLin.NorteZa.WinAPI.VC
{
	/// <summary>
	/// The name under which part of the library reaches the KMGisLib entry points: every KWG_*
	/// function of NorteZa.Carto.VC, plus the two native codes those callers cast to.
	/// </summary>
	internal class Imp : global::NorteZa.Carto.VC
	{
		/// <summary>
		/// Native render type (KWG_RENDER_GET_TYPE): 0 simple, 1 group.
		/// </summary>
		public enum RENDERTYPE
		{
			RT_SIMPLERENDER = 0,
			RT_GROUPRENDER = 1
		}

		/// <summary>
		/// Geometry type passed to KWG_MEMORYLAYER_CREATE (shapefile codes; annotation has none).
		/// </summary>
		public enum GEOTYPE
		{
			GT_POINT = 1,
			GT_POLYLINE = 3,
			GT_POLYGON = 5,
			GT_ANNOTATION = 0
		}
	}
}
