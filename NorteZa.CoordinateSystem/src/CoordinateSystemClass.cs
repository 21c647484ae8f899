using System;
using System.Text;
using NorteZa;
using NorteZa.Base;

namespace NorteZa.CoordinateSystem
{
   /// <summary>
   ///坐标系类型枚举
   /// </summary>
    public enum CoordinateSystemType
    {
        /// <summary>
        ///空坐标系（未知坐标系）
        /// </summary>
        Null = 0,
        /// <summary>
        ///北京54坐标系
        /// </summary>
        BEIJING54 = 1,
        /// <summary>
        ///西安80坐标系
        /// </summary>
        XIAN80 = 2,
        /// <summary>
        ///WGS84坐标系
        /// </summary>
        WGS84 = 3,
        /// <summary>
        ///自定义椭球
        /// </summary>
        Custom = 4,
        /// <summary>
        ///Korean TM (Bessel 1841)
        /// </summary>
        KoreanTM = 5
    };
    /// <summary>
    ///坐标系接口
    /// </summary>
    public interface ICoordinateSystem : INorteZaPtr, IDisposable
    {
        /// <summary>
        ///获取坐标系类型
        /// </summary>
        CoordinateSystemType Type { get;}
        /// <summary>
        ///获取坐标系名称
        /// </summary>
        string Name { get;}
        /// <summary>
        ///获取椭球长半轴
        /// </summary>
        double A { get;}
        /// <summary>
        ///获取椭球扁率
        /// </summary>
        double F { get;}
    }
    /// <summary>
    ///坐标系类
    /// </summary>
    public class CoordinateSystemClass : NorteZaPtrClass, ICoordinateSystem
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Type">坐标系类型</param>
        public CoordinateSystemClass(CoordinateSystemType Type)
        {
            // The enum value is passed as its int, so the enum numbers must match the native
            // coordinate system codes.
            m_InPtr = VC.KWG_COORDINATESYSTEM_CREATE_DEFINED((int)Type);
            m_Used = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InPtr">坐标系指针</param>
        /// <param name="Used">是否引用</param>
        public CoordinateSystemClass(int InPtr, bool Used)
        {
            m_InPtr = InPtr;
            // With Used true the handle is borrowed, and neither the finalizer nor Dispose frees
            // it.
            m_Used = Used;
           
        }
        ~CoordinateSystemClass()
        {
            // A zero handle is skipped, so an object whose Dispose already ran is not freed twice.
            if((!m_Used)&&(m_InPtr!=0))
                VC.KWG_COORDINATESYSTEM_DELETE(m_InPtr);
        }
        /// <summary>
        /// 获取投影坐标系统类型。
        /// </summary>
        CoordinateSystemType ICoordinateSystem.Type
        {
            get
            {
                // The native int is cast straight to the enum, so a code with no enum member still
                // comes back as that number.
                return (CoordinateSystemType)VC.KWG_COORDINATESYSTEM_GET_TYPE(m_InPtr);
            }
        }

        /// <summary>
        /// 获取投影坐标系统名称。
        /// </summary>
        string ICoordinateSystem.Name
        {
            get
            {
                // Always empty, whatever the handle holds, even for a custom system that was given
                // a name.
                return "";
            }
        }
        /// <summary>
        /// 地球椭球体的长轴。
        /// </summary>
        Double ICoordinateSystem.A
        {
            get
            {
                // Starting at 0 means the caller gets 0 if the native call leaves the value
                // untouched.
                Double A1=0;
                VC.KWG_COORDINATESYSTEM_GET_A(m_InPtr, ref A1);
                return A1;
            }
        }
        /// <summary>
        /// 地球椭球体的扁率。
        /// </summary>
        Double ICoordinateSystem.F
        {
            get
            {
                Double F1=0;
                VC.KWG_COORDINATESYSTEM_GET_F(m_InPtr, ref F1);
                return F1;
            }
        }

        /// <summary>
        /// 求WGS84坐标系中任意两点间距离
        /// </summary>
        /// <param name="x1">当前纬度</param>
        /// <param name="y1">当前经度</param>
        /// <param name="x2">目标纬度</param>
        /// <param name="y2">目标经度</param>
        /// <returns></returns>
        public static double Distance(Double x1, Double y1, Double x2, Double y2)
        {
            Double dis = 0;
            // Argument order is latitude then longitude, matching lat1, lng1, lat2, lng2 in the
            // native signature.
            VC.KWG_COORDINATESYSTEM_GET_DISTANCE(x1, y1, x2, y2, ref dis);
            return dis;
        }
       /// <summary>
        /// 释放资源
       /// </summary>
        public void Dispose()
        {
            // The handle is cleared after deletion so that a second Dispose and the finalizer both
            // skip it.
            if ((!m_Used) && (m_InPtr != 0))
            {
                VC.KWG_COORDINATESYSTEM_DELETE(m_InPtr);
                m_InPtr = 0;
            }
        }
    }
    /// <summary>
    /// 自定义坐标系类
    /// </summary>
    public class CoordinateSystem_CustomClass : CoordinateSystemClass
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Type">坐标系类型</param>
        public CoordinateSystem_CustomClass(CoordinateSystemType Type)
            : base(Type)
        { ; }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InPtr">坐标系指针</param>
        /// <param name="Used">是否引用</param>
        public CoordinateSystem_CustomClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {;}
        /// <summary>
        /// 创建自定义坐标系。
        /// </summary>
        /// <param name="Name">坐标系名称。</param>
        /// <param name="A">椭球长半轴，单位m。</param>
        /// <param name="F">椭球扁率。</param>
        public CoordinateSystem_CustomClass(string Name, Double A, Double F)
            : base(0,false)
        {
            // The base call with handle 0 builds nothing native, so this line creates the only
            // handle.
            m_InPtr = VC.KWG_COORDINATESYSTEM_CREATE_CUSTOM(new StringBuilder(Name), A, F);
            m_Used = false;

        }
    }
}
