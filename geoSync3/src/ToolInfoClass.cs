/*
 * Clicking the map collects nearby point features into a list dialog: a buffered spatial filter
 * around the click is run against every feature layer, and each point hit adds a row with its
 * search-field value and first-point X and Y.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace geoSync3
{
	public class ToolInfoClass : NorteZa.MapControls.Tools.ToolClass
	{
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			NorteZa.Carto.ISpatialFilter spf = new NorteZa.Carto.SpatialFilterClass();
			// The search radius setting is parsed on every click; a non-numeric value throws
			// before any layer is searched.
			spf.Buffer = Double.Parse(Settings.POISearchRadius);
			spf.QType = NorteZa.Carto.QueryType.Map;
			// Converts the click's pixel position to map coordinates for the filter.
			spf.Geometry = this.Map.PointToMapPoint(e.X, e.Y);

			NorteZa.Carto.IFeatureClass fclass;
			NorteZa.Carto.IFeatureCursor fcur ;

			FormList fl = new FormList();
			for (int i=0; i<this.Map.Map.LayerCount; i++)
			{
				// Layers of any other type are skipped.
				if (this.Map.Map.GetLayer(i).Type == NorteZa.Carto.LayerType.FeatureLayer)
				{					
					fclass =  (NorteZa.Carto.IFeatureClass)this.Map.Map.GetLayer(i).Class;
					fcur = fclass.Search(spf);
					fcur.Flush();
					NorteZa.Carto.IFeature fe = fcur.Next();
					while (fe != null)
					{
						if (fe.Shape.Type == NorteZa.Geometry.GeometryType.Point)
							fl.listViewPOIs.Items.Add(new ListViewItem(new String[]{fe.GetValue(fclass.Fields.FindField(Settings.POISearchField)).ToString(), ((NorteZa.Geometry.IPolyline)fe.Shape).GetPoint(0).X.ToString(), ((NorteZa.Geometry.IPolyline)fe.Shape).GetPoint(0).Y.ToString()}));
						fe = fcur.Next();
					}
				}
			}			
			// Shown modally even when no features matched.
			fl.ShowDialog();
		}
	}
}
