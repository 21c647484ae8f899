/*
 * Abstract base that forwards common layer properties (type, name, caption, map, visibility, scale
 * range, auto flag) to native Imp functions using the pointer of m_class. Subclasses such as
 * KRasterLayerClass set m_class in their constructors, and the Class setter can replace it later,
 * which changes the native object that all following calls address. Every member dereferences
 * m_class, so a layer works only after it has been assigned. The string getters pass a
 * StringBuilder of capacity 255 for the native side to fill. KRasterLayerClass adds a static Open
 * factory that returns null when the native open fails.
 */
using System;
using System.Text;
using SyteLin.NorteZa.WinAPI.VC;

namespace NorteZa.Carto
{
	#region ILayer 接口
	/// <summary>
	/// 图层接口。
	/// </summary>
	/// <remarks>
	/// 图层用以抽象地理数据源。通过它可以实现对地理数据进行各种控制。
	/// 譬如图层是否可见，可见的最大比例尺，可见的最小比例尺，
	/// 图层的名称等等。
	/// 地图图层集合是一个分层嵌套的图层集合。
	/// 它接口上，图层表现为以树型节点形式出现，处于树型结构末梢的节点称作
	/// 为包含地理数据的图层，也称作图层类，我们可以通过<see cref="IClass"/>
	/// 接口操纵其中的地理数据。
	/// </remarks>
	public abstract class LayerClass : ILayer
	{
		/// <summary>
		/// 图层类构造函数。
		/// </summary>
		protected LayerClass()
		{
		}

		#region ILayer 成员

        /// <summary>
        /// 获取图层类型
        /// </summary>
        LayerType ILayer.Type
        {
            get
            {
                return Imp.KWG_LAYER_GET_TYPE(this.m_class.InPtr);
            }
        }

        /// <summary>
        /// 取得图层名称
        /// </summary>
        string ILayer.Name
        {
            get
            {
                // The native call writes the name into this buffer of capacity 255, and ToString
                // returns whatever was written.
                System.Text.StringBuilder Temp = new StringBuilder(255);
                Imp.KWG_LAYER_GET_NAME(this.m_class.InPtr, Temp);
                return Temp.ToString();
            }
        }

        /// <summary>
        /// 取得或者设置图层标题
        /// </summary>
        string ILayer.Caption
        {
            get 
            {
                System.Text.StringBuilder temp = new StringBuilder(255);
                Imp.KWG_LAYER_GET_CAPTION(this.m_class.InPtr, temp);
                return temp.ToString();
            }
            set 
            {
                // The caption is copied into a new StringBuilder only for the native call.
                Imp.KWG_LAYER_SET_CAPTION(this.m_class.InPtr, new StringBuilder(value));
            }
        }

        /// <summary>
        /// 图层所属的地图
        /// </summary>
        Map ILayer.Map
        {
            get
            {
                int Temp = Imp.KWG_LAYER_GET_MAP(this.m_class.InPtr);
                // A new Map wrapper is built around the returned handle on each get, with Used
                // true.
                Map layer = new Map(Temp, true);
                return layer;
            }
        }

        /// <summary>
        /// 图层是否可见
        /// </summary>
        bool ILayer.Visible
        {
            get
            {
                return Imp.KWG_LAYER_GET_VISIBLE(this.m_class.InPtr);
            }
            set
            {
                Imp.KWG_LAYER_SET_VISIBLE(this.m_class.InPtr, value);
            }
        }

        /// <summary>
        /// 图层可见的最大比例尺
        /// </summary>
        double ILayer.MaxVisibleScale
        {
            get
            {
                double Temp = 0;
                // Temp starts at 0, and the native call writes the scale by reference.
                Imp.KWG_LAYER_GET_MAXSCALE(this.m_class.InPtr, ref Temp);
                return Temp;
            }
            set
            {
                Imp.KWG_LAYER_SET_MAXSCALE(this.m_class.InPtr, value);
            }
        }

        /// <summary>
        /// 图层可见最小比例尺
        /// </summary>
        double ILayer.MinVisibleScale
        {
            get
            {
                double Temp = 0;
                Imp.KWG_LAYER_GET_MINSCALE(this.m_class.InPtr, ref Temp);
                return Temp;
            }
            set
            {
                Imp.KWG_LAYER_SET_MINSCALE(this.m_class.InPtr, value);
            }
        }

        /// <summary>
        /// 自动绘制地理数据与数据间的最大比例尺
        /// </summary>
        bool ILayer.LayerAuto
        {
            get
            {
                return Imp.KWG_LAYER_GET_LAYERAUTO(this.m_class.InPtr);
            }
            set
            {
                Imp.KWG_LAYER_SET_LAYERAUTO(this.m_class.InPtr, value);
            }
        }

        /// <summary>
        /// 图层类
        /// </summary>
		IClass ILayer.Class
		{
			get
			{
				return this.m_class;
			}
			set
			{
				// The setter only swaps the managed reference: it makes no native call and does
				// not release the previous class.
				this.m_class = value;
			}
        }
		#endregion

		/// <summary>
		/// 图层类数据
		/// </summary>
		protected IClass m_class;
    }
    #endregion
 
    #region IKRasterLayer 接口

    /// <summary>
    /// KRaster数据类。
    /// </summary>
    /// <remarks>该类用于描述KRaster数据的图层。</remarks>
    public class KRasterLayerClass : LayerClass, IKRasterLayer
    {
        /// <summary>
        /// 打开指定的KRaster文件，创建KRaster图层
        /// </summary>
        /// <remarks>打开KRaster文件，创建并返回一个KRaster图层。</remarks>
        public static IKRasterLayer Open(
            string KRasterName	//KRaster文件路径
            )
        {
            // Opens the file natively; a positive ID counts as success, and zero or a negative ID
            // returns null, so callers must check.
            int nID = Imp.KWG_KRASTER_OPEN(new StringBuilder(KRasterName));
            if (nID > 0)
            {
                // The returned ID is wrapped in a RasterClassClass with Used false, and the layer
                // keeps that wrapper as m_class.
                return new KRasterLayerClass(new RasterClassClass(nID,false));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// KRaster图层类构造函数。
        /// </summary>
        /// <remarks>利用KRaster数据类构造KRaster图层类。</remarks>
        public KRasterLayerClass(
            RasterClassClass Class	//KRaster类
            )
        {
            this.m_class = Class;
        }
    }
    #endregion
}
