/*
 * Identify tool: a mouse press on the map searches every visible feature layer near the clicked
 * pixel and loads each layer's results into an info form. It then flashes the collected features
 * in red and shows the form if any layer returned a feature, or a message otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace NorteZa.MapControls.Tools
{
    public class ToolInfo : NorteZa.MapControls.Tools.ToolClass
    {
        protected override void OnMouseDown(object sender, MouseEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            List<Carto.IFeatureCursor> FeatureCursors = new List<Carto.IFeatureCursor>();
            Carto.ISpatialFilter Filter = new Carto.SpatialFilterClass();
            // The filter is a 20-unit buffer around the click, queried as pixels, using the
            // mouse's control coordinates directly.
            Filter.Buffer = 20;
            Filter.QType = Carto.QueryType.Pixel;
            Geometry.IPoint point = new Geometry.PointClass();
            point.X = e.X;
            point.Y = e.Y;
            Filter.Geometry = point;

            MapControls.Tools.Frm.FrmInfo frmInfo = new NorteZa.MapControls.Tools.Frm.FrmInfo(false);
            bool bValue = false;
            for (int i = 0; i < Map.Map.LayerCount; i++)
            {
                if (Map.Map.GetLayer(i).Visible && Map.Map.GetLayer(i).Type == Carto.LayerType.FeatureLayer)
                {
                    Carto.IFeatureClass FClass = (Carto.IFeatureClass)Map.Map.GetLayer(i).Class;
                    Carto.IFeatureCursor PCursor = FClass.Search(Filter);
                    PCursor.Flush();
                    FeatureCursors.Add(PCursor);
                    // Only the first hit is looked for; once one is found, later cursors are not
                    // probed with Next.
                    if (!bValue)
                    {
                        if(PCursor.Next()!=null)
                        bValue = true;
                    }
                    frmInfo.LoadData(PCursor);
                }
            }
            Cursor.Current = Cursors.Default;

            Map.Flash(FeatureCursors, System.Drawing.Color.Red, 3, 501);

            if (bValue)
            {
                frmInfo.ShowDialog();
            }
            else
            {
                MessageBox.Show(Setup.GetInfo("ToolInfoMessage1"));
            }
        }
    }
}
