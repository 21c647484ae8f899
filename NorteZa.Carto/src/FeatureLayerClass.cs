/*
 * Wraps a native feature layer for the managed map API: every member reads or writes through the
 * Imp native functions, passing the InPtr of the feature class that the constructor stores in
 * m_class. Nothing is cached on the managed side, so each getter calls the native layer again and
 * returns a new wrapper object. Label settings such as font size, duplicate labels, arrangement
 * and level live in the layer's label cache, whose handle is fetched again on every access before
 * it is read or written. The Render and Projection getters choose a concrete wrapper class for the
 * handle they receive and pass true for Used.
 */
using System;
using SyteLin.NorteZa.WinAPI.VC;
using NorteZa.Style;
using NorteZa.Geometry;
using NorteZa.Base;

namespace NorteZa.Carto
{
	#region IFeatureLayer 接口

	/// <summary>
	/// 要素图层类。
	/// </summary>
	/// <remarks>
	/// 要素图层类，即矢量数据类。该类用于描述地图图层集合
	/// 中的矢量数据图层。为了多视角描述和操纵地理矢量数据，
	/// 要素图层类分为两方面的接口，分别描述要素图层的专题图及标注。
	/// 专题图描述了矢量要素的各种表达，包括单值，分级，分组专题图。
	/// 一个图层为一个专题图，当我们更换图层的专题图后，编辑或者其他显示
	/// 图层的专题图的方式都随之改变。域的相关信息都在属性表中进行描述。
	/// 要素图层的标注就是在地图渲染时绘制出图层要素的相关信息。
	/// 标注包括标注字段，标注风格，标注的颜色，最大可见比例尺，最小可见比例尺等。
	/// 关于标注更多的信息可以参看<see cref="NorteZa.Style.ILabelStyle"/>接口。
	/// </remarks>
	public class FeatureLayerClass : LayerClass,
		IFeatureLayer
	{
		/// <summary>
		/// 矢量图层类构造函数。
		/// </summary>
		/// <remarks>利用矢量数据类构造矢量图层类。</remarks>
		public FeatureLayerClass(
			IFeatureClass Class	//矢量数据类
			)
		{
			// The layer's handle is the feature class handle itself, so every member here and in
			// LayerClass uses m_class.InPtr; Class must not be null.
			this.m_class = Class;
		}

		#region IFeatureLayer 成员
		
		/// <summary>
		/// 取得几何体类型。
		/// </summary>
		NorteZa.Geometry.GeometryType IFeatureLayer.GeometryType
		{
			get
			{
				// Wraps the same pointer in a new FeatureClassClass with Used true and reads the
				// geometry type through that wrapper instead of through m_class.
				IFeatureClass Class = new FeatureClassClass(this.m_class.InPtr, true);
				return Class.GeometryType;
			}		
		}
        /// <summary>
        /// 取得图层外包矩形范围
        /// </summary>
        public NorteZa.Geometry.IEnvelope Envelope
        {
            get
            {
                // The four coordinates start at zero, so any value the native call does not write
                // stays 0.
                double XLeft = 0, YBottom = 0, XRight = 0, YTop = 0;
                // The native call fills left, bottom, right and top by reference, and they are
                // copied into a new envelope; changing the returned envelope does not change the
                // layer.
                Imp.KWG_FEATURELAYER_GET_ENVLOPE(this.m_class.InPtr, ref XLeft, ref YBottom, ref XRight, ref YTop);
                NorteZa.Geometry.IEnvelope ClassEnvelope=new EnvelopeClass();
                ClassEnvelope.MinX = XLeft;
                ClassEnvelope.MinY = YBottom;
                ClassEnvelope.MaxX = XRight;
                ClassEnvelope.MaxY = YTop;
                return ClassEnvelope;
            }
        }
		/// <summary>
        /// 要素图层专题图属性集。    
		/// </summary>
		/// <remarks>
		/// 要素图层专题图是图层的基本渲染方式。
		/// 例如为了表达土地利用类型/政区的图层，我们可以用不同的颜色和填充样式表达不同的土地
		/// 利用类型/政区,我们可以采用的彩色填充图案使土地利用图层表达清晰易读。
		/// 对于单值专题图我们可yi以交给负责地理要素特性的人员来设置类型/政区与填充样式的对应关系，
		/// 就是我们将在下面要解释的“专题图的风格”。寻求一种合适的办法是地图表达的进一步艰难环节，
		/// 需要空间分析人员与专题规划员的分工合作。
		/// </remarks>
		NorteZa.Carto.IFeatureLayerRender IFeatureLayer.Render
		{
			get
			{
				// The render handle comes from the native layer, and its native type code decides
				// which managed wrapper is built.
				int RenderInPtr=Imp.KWG_FEATURELAYER_GET_RENDER(this.m_class.InPtr);
				int Type=Imp.KWG_RENDER_GET_TYPE(RenderInPtr);

				switch((Imp.RENDERTYPE)Type)
				{
					case Imp.RENDERTYPE.RT_SIMPLERENDER:
						return new Render.FeatureLayerSimpleRenderClass(RenderInPtr, true);
					case Imp.RENDERTYPE.RT_GROUPRENDER:
						return new Render.FeatureLayerGroupRenderClass (RenderInPtr, true);
					// Any render type other than simple or group yields null, so callers must
					// check the result.
					default:
						return null;
				}
			}
			set
			{
				// Hands the render's pointer to the layer and then sets Used to true on the render
				// wrapper; a null value throws before any native call.
				Imp.KWG_FEATURELAYER_SET_RENDER(this.m_class.InPtr, value.InPtr);
				value.Used = true;
			}
		}

		/// <summary>
		/// 取得或设置要素图层标注的字段索引。
		/// </summary>
		int IFeatureLayer.LableFieldIndex
		{
			get
			{
				return Imp.KWG_FEATURELAYER_GET_LABELINDEX(this.m_class.InPtr);
			}
			set
			{
				Imp.KWG_FEATURELAYER_SET_LABELINDEX(this.m_class.InPtr, value);
			}
		}

		/// <summary>
		/// 取得或设置要素图层标注的最大可见比例尺。
		/// </summary>
		double IFeatureLayer.MaxLabelVisibleScale
		{
			get
			{
				// Starts at 0.0, and the native call writes the real scale by reference.
				double m_Scale = 0.0;
				Imp.KWG_FEATURELAYER_GET_LABEL_MAXSCALE(this.m_class.InPtr, ref m_Scale);
				return m_Scale;
			}
			set
			{
				Imp.KWG_FEATURELAYER_SET_LABEL_MAXSCALE(this.m_class.InPtr, value);
			}
		}

		/// <summary>
		/// 取得或设置要素图层标注的最小可见比例尺。
		/// </summary>
		double IFeatureLayer.MinLabelVisibleScale
		{
			get
			{
				double m_Scale = 0.0;
				Imp.KWG_FEATURELAYER_GET_LABEL_MINSCALE(this.m_class.InPtr, ref m_Scale);
				return m_Scale;
			}
			set
			{
				Imp.KWG_FEATURELAYER_SET_LABEL_MINSCALE(this.m_class.InPtr, value);
			}
		}

		/// <summary>
		/// 取得或设置要素图层标注的角度锁定。
		/// </summary>
		bool IFeatureLayer.AngleLock
		{
			get
			{
				return Imp.KWG_FEATURELAYER_GET_ANGLELOCK(this.m_class.InPtr);
			}
			set
			{
				Imp.KWG_FEATURELAYER_SET_ANGLELOCK(this.m_class.InPtr, value);
			}
		}

		/// <summary>
		/// 取得及设置要素图层标注的文字大小
		/// </summary>
		int IFeatureLayer.LabelFontSize
		{
			get
			{
				int Inptr;
				// Font size belongs to the label cache rather than the layer, so the cache handle
				// is looked up first on each get and set.
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				return Imp.KWG_LABEL_GET_FONTSIZE(Inptr);
			}
			set
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				Imp.KWG_LABEL_SET_FONTSIZE(Inptr, value);
			}
		}

		/// <summary>
		/// 要素图层标注是否允许相同标注。
		/// </summary>
		bool IFeatureLayer.FeatureLayerIsAllowSameLabel
		{
			get
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				return Imp.KWG_LABEL_GET_ALLOWSAME(Inptr);
			}
			set
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				Imp.KWG_LABEL_SET_ALLOWSAME(Inptr, value);
			}
		}

		/// <summary>
		/// 标注的排列方式
		/// </summary>
		LabelArrangementType IFeatureLayer.LabelArrangementType
		{
			get
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				// The native integer is cast straight to the enum with no range check, so an
				// unknown code comes back as an undefined enum value.
				return (LabelArrangementType)Imp.KWG_LABEL_GET_ARRANGEMENTTYPE(Inptr);
			}
			set
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				Imp.KWG_LABEL_SET_ARRANGEMENTTYPE(Inptr, (int)value);
			}
		}

		/// <summary>
		/// 标注等级
		/// </summary>
		int IFeatureLayer.LabelLevel
		{
			get
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				return Imp.KWG_LABEL_GET_LEVEL(Inptr);
			}
			set
			{
				int Inptr;
				Inptr = Imp.KWG_FEATURELAYER_GET_LABELCACHE(this.m_class.InPtr);
				Imp.KWG_LABEL_SET_LEVEL(Inptr, value);
			}
		}

		/// <summary>
		/// 获取和设置要素图层的投影信息
		/// </summary>
		NorteZa.CoordinateSystem.IProjection IFeatureLayer.Projection
		{
			get
			{
				int Inptr;
				Inptr=SyteLin.NorteZa.WinAPI.VC.
					Imp.KWG_FEATURELAYER_GET_PROJECTION(this.m_class.InPtr);
				// The handle is always wrapped as Projection_GaussClass with Used true, and a new
				// wrapper is created on each get.
				return new NorteZa.CoordinateSystem.Projection_GaussClass(Inptr, true);
			}
			set
			{
                // The value must implement INorteZaPtr; its pointer is passed as is and its used
                // flag is left untouched.
                SyteLin.NorteZa.WinAPI.VC.Imp.KWG_FEATURELAYER_SET_PROJECTION(this.m_class.InPtr,
                   value.InPtr);
			}
		}
		#endregion
	}
	#endregion
}
