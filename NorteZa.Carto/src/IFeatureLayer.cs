/*
 * Feature layer contract that adds to ILayer a geometry kind, an extent, a replaceable render and
 * a projection. It also carries label settings: the label field index, font size, a
 * duplicate-label flag, an angle lock, a label scale range, the arrangement and the level.
 */
using System;
using NorteZa.Base;
using NorteZa.Geometry;
using NorteZa.CoordinateSystem;
namespace NorteZa.Carto
{
    public interface IFeatureLayer : ILayer
    {
        GeometryType GeometryType
        {
            get;
        }
        IEnvelope Envelope
        {
            get;
        }
        IFeatureLayerRender Render
        {
            get;
            set;
        }
       
        int LableFieldIndex
        {
            get;
            set;
        }
        int LabelFontSize
        {
            get;
            set;
        }
        Boolean FeatureLayerIsAllowSameLabel
        {
            get;
            set;
        }
        Boolean AngleLock
        {
            get;
            set;
        }
        /// <summary>
        /// This label scale range is kept apart from ILayer's MaxVisibleScale and MinVisibleScale.
        /// </summary>
        double MaxLabelVisibleScale
        {
            get;
            set;
        }
        double MinLabelVisibleScale
        {
            get;
            set;
        }
        LabelArrangementType LabelArrangementType
        {
            get;
            set;
        }
        int LabelLevel
        {
            get;
            set;
        }
        IProjection Projection
        {
            get;
            set;
        }
    }
}
