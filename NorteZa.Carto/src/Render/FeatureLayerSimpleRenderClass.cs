/*
 * Simple feature-layer render over a render handle held in m_InPtr. Its point, line and polygon
 * styles are exposed only through explicit IFeatureLayerSimpleRender members. Each access first
 * fetches the render's style with KWG_SIMPLERENDER_GET_STYLE and works on that. Getters build new
 * wrappers with Used true, and setters pass a style's handle on and then set its Used flag.
 */
using NorteZa.Base;
using NorteZa.Style;
using NorteZa.Geometry;
namespace NorteZa.Carto.Render
{
    public class FeatureLayerSimpleRenderClass : FeatureLayerRenderClass, IFeatureLayerSimpleRender
    {
        internal FeatureLayerSimpleRenderClass(int InPtr, bool Used)
        {
            m_InPtr = InPtr;
            m_Used = Used;
        }
        public FeatureLayerSimpleRenderClass()
        {
            m_InPtr = VC.KWG_SIMPLERENDER_CREATE();
            m_Used = false;
        }

        #region IFeatureLayerSimpleRender 成员

        /// <summary>
        /// The returned PointStyleClass is created with Used true, so its finalizer skips the
        /// delete while Used stays true and the object can be dropped freely.
        /// </summary>
        IPointStyle IFeatureLayerSimpleRender.PointStyle
        {
            get
            {
                int ClassPtr = VC.KWG_SIMPLERENDER_GET_STYLE(m_InPtr);
                int Pointer = VC.KWG_STYLE_GET_POINTSTYLE(ClassPtr);

                return new PointStyleClass(Pointer, true);
            }
            // Passes value.InPtr on and then sets value.Used; a null value throws
            // NullReferenceException.
            set
            {
                int ClassPtr = VC.KWG_SIMPLERENDER_GET_STYLE(m_InPtr);
                VC.KWG_STYLE_SET_POINTSTYLE(ClassPtr, value.InPtr);
                value.Used = true;
            }
        }

        IPolylineStyle IFeatureLayerSimpleRender.PolylineStyle
        {
            get
            {
                int ClassPtr = VC.KWG_SIMPLERENDER_GET_STYLE(m_InPtr);
                int Pointer = VC.KWG_STYLE_GET_LINESTYLE(ClassPtr);
                return new PolylineStyleClass(Pointer, true);
            }
            // Same sequence as the point style setter, using KWG_STYLE_SET_LINESTYLE.
            set
            {
                int ClassPtr = VC.KWG_SIMPLERENDER_GET_STYLE(m_InPtr);
                VC.KWG_STYLE_SET_LINESTYLE(ClassPtr, value.InPtr);
                value.Used = true;
            }
        }

        /// <summary>
        /// Read-only; the getter wraps the handle from KWG_SIMPLERENDER_GET_STYLE in a new
        /// PolygonStyleClass with Used true.
        /// </summary>
        IPolygonStyle IFeatureLayerSimpleRender.PolygonStyle
        {
            get
            {
                int ClassPtr = VC.KWG_SIMPLERENDER_GET_STYLE(m_InPtr);

                return new PolygonStyleClass(ClassPtr,true);
            }
        }

        #endregion
    }
}
