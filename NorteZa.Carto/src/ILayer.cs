/*
 * Base layer contract with a layer type, a fixed name and an editable caption. It also has a
 * visibility flag, a scale range, LayerAuto, the Map, and a replaceable IClass. Map compares that
 * class's InPtr when it removes or moves a layer.
 */
using System;

namespace NorteZa.Carto
{
    public interface ILayer
    {
        LayerType Type
        {
            get;
        }
        String Name
        {
            get;
        }
        String Caption
        {
            get;
            set;
        }
        bool Visible
        {
            get;
            set;
        }
        Map Map
        {
            get;

        }
        double MaxVisibleScale
        {
            get;
            set;
        }
        double MinVisibleScale
        {
            get;
            set;
        }
        bool LayerAuto
        {
            get;
            set;
        }
        IClass Class
        {
            get;
            set;
        }
    }
}
