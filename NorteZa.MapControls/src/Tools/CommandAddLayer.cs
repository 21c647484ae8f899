/*
 * Asks the user for a data file and adds it to the map as a layer. The filter left selected in the
 * dialog picks the loader: shape, dxf and ksp files go through an IDataFactory built on the file's
 * folder and opened by file name, while the three raster entries load the full path through
 * KRasterLayerClass.Open. Each branch adds the layer to Map.Map and then calls MapRefresh so it is
 * drawn. Cancelling the dialog leaves the map unchanged.
 */
using System;
using System.Windows.Forms;
using NorteZa.Carto;
using NorteZa.Driver;

namespace NorteZa.MapControls.Tools
{
    /// <summary>
    /// 地图增加数据层的Command
    /// </summary>
    public class CommandAddLayer : CommandClass
    {
        /// <summary>
        /// constructure
        /// </summary>
        public CommandAddLayer()
        {
            // _isEdit keeps its default false here, so files opened through this constructor get
            // false as the edit flag.
            _isSpatialIndex = false;
        }

        public CommandAddLayer(bool isSpatialIndex, bool isEdit)
        {
            _isSpatialIndex = isSpatialIndex;
            _isEdit = isEdit;
        }

        bool _isSpatialIndex;
        /// <summary>
        /// Passed as the second argument to each vector factory's Open call.
        /// </summary>
        bool _isEdit;

        protected internal override void OnClick()
        {
            System.Windows.Forms.OpenFileDialog pOpenDig = new OpenFileDialog();

            // The order of entries fixes FilterIndex below: 1 shp, 2 dxf, 3 kvr, 4 ksp, 5 cdi, 6
            // tif.
            pOpenDig.Filter = "shp files (*." 
                + Driver.Shape.ShapeDataFactory.GetExt()
                + ")|*." + Driver.Shape.ShapeDataFactory.GetExt();
            
            pOpenDig.Filter += "|dxf files (*." + Driver.Ogr.OgrDataFactory.GetExt()
                + ")|*." + Driver.Ogr.OgrDataFactory.GetExt();
            pOpenDig.Filter += "|kvr files (*.kvr)|*.kvr";
            
            pOpenDig.Filter += "|ksp files (*." + Driver.KSP.KSPDataFactory.GetExt()
                + ")|*." + Driver.KSP.KSPDataFactory.GetExt();
            pOpenDig.Filter += "|cdi files (*.cdi)|*.cdi";
            pOpenDig.Filter += "|tif files (*.tif)|*.tif";

            if (pOpenDig.ShowDialog() == DialogResult.OK)
            {
                // Splits the path after the last backslash or slash. Example: "C:\data\roads.shp"
                // gives index 8, folder "C:\data\" with its trailing backslash, and name "roads.shp".
                int index = pOpenDig.FileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1;
                // FilterIndex is 1-based and follows the selected filter, not the chosen file's
                // extension, so a name typed under another filter goes to that filter's loader.
                switch (pOpenDig.FilterIndex)
                {
                    case 1:
                        // The factory receives the folder with its trailing separator and Open
                        // gets only the file name; the cast throws InvalidCastException if Open
                        // returns anything other than an IFeatureClass.
                        IDataFactory shapefile = new Driver.Shape.ShapeDataFactory(
                        pOpenDig.FileName.Substring(0, index));
                        IFeatureClass clsShp = (IFeatureClass)shapefile.Open(
                                pOpenDig.FileName.Substring(index, pOpenDig.FileName.Length - index),
                                _isEdit);
                        FeatureLayerClass clsShpLayer = new FeatureLayerClass(clsShp);
                        Map.Map.AddLayer(clsShpLayer);
                        Map.MapRefresh();
                        break;
                    case 2:
                        // dxf files go through the OGR factory with the same folder and name
                        // split.
                        IDataFactory dx = new Driver.Ogr.OgrDataFactory(pOpenDig.FileName.Substring(0, index));
                        IFeatureClass clsDx = (IFeatureClass)dx.Open(
                                   pOpenDig.FileName.Substring(index, pOpenDig.FileName.Length - index),
                                   _isEdit);

                        FeatureLayerClass clsDxLayer = new FeatureLayerClass(clsDx);
                        Map.Map.AddLayer(clsDxLayer);
                        Map.MapRefresh();

                        break;
                    case 3:
                        // Raster entries take the full path and need no factory.
                        IKRasterLayer cWmf = KRasterLayerClass.Open(pOpenDig.FileName);
                        Map.Map.AddLayer(cWmf);
                        Map.MapRefresh();
                       
                        break;
                    case 4:
                        IDataFactory kspfile = new Driver.KSP.KSPDataFactory(
                        pOpenDig.FileName.Substring(0, index));
                        IFeatureClass clspfl = (IFeatureClass)kspfile.Open(
                                pOpenDig.FileName.Substring(index, pOpenDig.FileName.Length - index),
                                _isEdit);

                        FeatureLayerClass clsKSPLayer = new FeatureLayerClass(clspfl);
                        Map.Map.AddLayer(clsKSPLayer);
                        Map.MapRefresh();

                        break;
                    case 5:
                        IKRasterLayer raster = KRasterLayerClass.Open(pOpenDig.FileName);
                        Map.Map.AddLayer(raster);
                        Map.MapRefresh();
                        break;
                    
                    case 6:
                        IKRasterLayer tif = KRasterLayerClass.Open(pOpenDig.FileName);
                        Map.Map.AddLayer(tif);
                        Map.MapRefresh();
                        break;
                    default:
                        break;
                }

                
            }
        }
    }
}
