/*
 * Wraps a native group render that gives each distinct value of one attribute field its own style.
 * It can be built from a field index, from a layer plus a field name matched case-insensitively to
 * an index, or around an existing pointer. Group values are stored natively: the per-value methods
 * turn a value string into an index with KWG_GROUPRENDER_GET_INDEX and then read or replace the
 * point, line or polygon style at that index. Style setters accept only wrappers whose Used flag
 * is false and then set it to true. Getters return new wrappers with Used true.
 */
using System;
using System.Text;
using SyteLin.NorteZa.WinAPI.VC;
using NorteZa.Style;

namespace NorteZa.Carto.Render
{
    /// <summary>
    /// 要素分组专题图
    /// </summary>
    public class FeatureLayerGroupRenderClass:FeatureLayerRenderClass,IFeatureLayerGroupRender 
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InPtr">Imp对象指针</param>
        /// <param name="Used">是否托管</param>
        public FeatureLayerGroupRenderClass(int InPtr, bool Used)
        {
            this.m_InPtr = InPtr;
            this.m_Used = Used;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Layer">要素图层</param>
        /// <param name="FieldName">字段名</param>
        public FeatureLayerGroupRenderClass(IFeatureLayer Layer, string FieldName)
        {
            // Layer.Class must be an IFeatureClass, otherwise the cast throws
            // InvalidCastException.
            IFeatureClass featureclass = ((IFeatureClass)Layer.Class);
            int fieldIndex = -1;
            for(int i=0;i<featureclass.Fields.FieldCount;i++)
            {
                // The match ignores case, so "name" matches "NAME", and the first matching field
                // wins.
                if((featureclass.Fields.GetField(i).Name).ToUpper() == FieldName.ToUpper())
                {
                    fieldIndex = i;
                    break;
                }
            }
            // When no field matches, the object is still created, but with pointer 0 and Used
            // false, and later calls pass that zero handle.
            if (fieldIndex < 0)
            {
                this.m_InPtr = 0;
                this.m_Used = false;
                return;
            }

            this.m_InPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_CREATE(fieldIndex);
            this.m_Used = false;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Field">字段索引</param>
        public FeatureLayerGroupRenderClass(int Field)
        {
            this.m_InPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_CREATE(Field);
            this.m_Used = false;
        }
        #region IFeatureLayerGroupRender 成员

        /// <summary>
        /// 属性索引
        /// </summary>
        int IFeatureLayerGroupRender.FieldIndex
        {
            get 
            {
                return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_FIELD(m_InPtr);
            }
        }

        /// <summary>
        /// 添加分组值
        /// </summary>
        /// <param name="GroupValue">分组值</param>
        void IFeatureLayerGroupRender.AddGroupValue(System.Text.StringBuilder GroupValue)
        {
            //创建默认风格（会在分组专题的创建过程中copy）
            int StyleInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_CREATE();
            // The value string and the new default style handle are both passed to the native
            // render; how duplicate values are handled is decided there.
            SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_ADD(m_InPtr, GroupValue, StyleInPtr);
        }

        IPointStyle IFeatureLayerGroupRender.DefaultPointStyle
        {
            get
            {
                int StyleplInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE_BASE(m_InPtr);
                int StyleInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_GET_POINTSTYLE(StyleplInPtr);
                return new PointStyleClass(StyleInPtr, true);
            }
            set
            {
                // A style that is already used is ignored without notice, while SetPointStyle
                // reports the same case by returning false.
                if (value.Used) return;
                int StyleplInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE_BASE(m_InPtr);
                SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_SET_POINTSTYLE(StyleplInPtr, value.InPtr);
                value.Used = true;
            }
        }

        IPolylineStyle IFeatureLayerGroupRender.DefaultPolylineStyle
        {
            get
            {
                int StyleplInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE_BASE(m_InPtr);
                int StyleInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_GET_LINESTYLE(StyleplInPtr);
                // Returns the line sub-style of the base style, wrapped with Used true.
                return new PolylineStyleClass(StyleInPtr, true);
            }
            set
            {
                if (value.Used) return;
                int StyleplInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE_BASE(m_InPtr);
                SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_SET_LINESTYLE(StyleplInPtr, value.InPtr);
                value.Used = true;
            }
        }

        IPolygonStyle IFeatureLayerGroupRender.DefaultPolygonStyle
        {
            get
            {
                // The polygon default is the base style handle itself, wrapped directly, while
                // point and line styles are taken from it as sub-styles; no setter exists.
                int StyleInPtr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE_BASE(m_InPtr);
                return new PolygonStyleClass(StyleInPtr, true);
            }
        }

        IPointStyle IFeatureLayerGroupRender.GetPointStyle(System.Text.StringBuilder GroupValue)
        {
            int Index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, GroupValue);
            // A negative index from the lookup means the value is not a group, and null is
            // returned.
            if (Index < 0) return null;
            int Inptr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE(m_InPtr, Index);
            int StyelPointStyle = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_GET_POINTSTYLE(Inptr);
            return new PointStyleClass(StyelPointStyle, true);
        }

        bool IFeatureLayerGroupRender.SetPointStyle(System.Text.StringBuilder GroupValue, IPointStyle PointStyle)
        {
            int Index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, GroupValue);
            if (Index < 0) return false;
            // The index is checked before Used, and both failures return false without changing
            // anything.
            if (PointStyle.Used) return false;
            int Inptr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE(m_InPtr, Index);
            SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_SET_POINTSTYLE(Inptr, PointStyle.InPtr);
            PointStyle.Used = true;
            return true;
        }

        IPolylineStyle IFeatureLayerGroupRender.GetPolylineStyle(System.Text.StringBuilder GroupValue)
        {
            int Index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, GroupValue);
            if (Index < 0) return null;
            int Inptr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE(m_InPtr, Index);
            // Takes the line sub-style of the group's style and wraps it with Used true.
            int StylePolylineStyle = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_GET_LINESTYLE(Inptr);
            return new PolylineStyleClass(StylePolylineStyle, true);
        }

        bool IFeatureLayerGroupRender.SetPolylineStyle(System.Text.StringBuilder GroupValue, IPolylineStyle PolylineStyle)
        {
            int Index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, GroupValue);
            if (Index < 0) return false;
            if (PolylineStyle.Used) return false;
            int Inptr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE(m_InPtr, Index);
            SyteLin.NorteZa.WinAPI.VC.Imp.KWG_STYLE_SET_LINESTYLE(Inptr, PolylineStyle.InPtr);
            PolylineStyle.Used = true;
            return true;
        }

        IPolygonStyle IFeatureLayerGroupRender.GetPolygonStyle(System.Text.StringBuilder GroupValue)
        {
            int Index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, GroupValue);
            if (Index < 0) return null;
            int Inptr = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_STYLE(m_InPtr, Index);
            // The group's style handle itself is returned as a polygon style, with Used true.
            return new PolygonStyleClass(Inptr, true);
        }

        /// <summary>
        /// 获取分组值的数量
        /// </summary>
        public int GroupValueCount
        {
            get
            {
                return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_COUNT(m_InPtr);
            }
        }

        /// <summary>
        /// 获取分组值
        /// </summary>
        /// <param name="nValue">分组索引</param>
        /// <returns>分组值字符串</returns>
        public string GetGroupValue(int nValue)
        {
            // GroupValueCount asks the native side on every call; an index out of range returns
            // "", which cannot be told apart from a group whose value is empty.
            if(nValue<0 || nValue>=GroupValueCount)
                return "";
            // The native side writes the value into a buffer of capacity 256.
            System.Text.StringBuilder Group = new System.Text.StringBuilder(256);
            SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_VALUE(m_InPtr, nValue, Group);
            return Group.ToString();            
        }

        /// <summary>
        /// 获取字符串在分组中的索引
        /// </summary>
        /// <param name="ValueString">字符串</param>
        /// <returns>索引，如果没有找到返回-1</returns>
        public int GetGroupValueIndex(string ValueString)
        {
            System.Text.StringBuilder strValue = new StringBuilder(ValueString);
            // Returns the native index unchanged, so a value that is not present gives the native
            // not-found result.
            int index = SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_GET_INDEX(m_InPtr, strValue);
            return index;
        }

        /// <summary>
        /// 从专题图中删除一个分组
        /// </summary>
        /// <param name="GroupValue">分组值</param>
        /// <returns>成功与否</returns>
        public bool deleteGroupValue(string GroupValue)
        {
            System.Text.StringBuilder group = new System.Text.StringBuilder(GroupValue);
            // Returns the native result directly, and the value is matched by string.
            return SyteLin.NorteZa.WinAPI.VC.Imp.KWG_GROUPRENDER_DELETE_STYLE(m_InPtr, group);
        }
        #endregion
    }
}
