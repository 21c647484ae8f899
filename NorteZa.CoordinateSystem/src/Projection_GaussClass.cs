using System;
using NorteZa;
using NorteZa.Base;

namespace NorteZa.CoordinateSystem
{
    /// <summary>
    ///高斯投影类型枚举
    /// </summary>
    public enum GaussProjectionType
    {
        /// <summary>
        ///空投影（未知投影）
        /// </summary>
        Null = 0,
        /// <summary>
        ///3度投影
        /// </summary>
        Gauss3 = 1,
        /// <summary>
        ///6度投影
        /// </summary>
        Gauss6 = 2,
        /// <summary>
        ///Korean TM middle belt (CM 127E)
        /// </summary>
        Mid = 4
    }

    /// <summary>
    ///高斯投影类
    /// </summary>
    public class Projection_GaussClass : NorteZaPtrClass, IProjection
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="gaussprojection_type">投影类型</param>
        /// <param name="has_zone">是否计算投影带号</param>
        ///<remarks>
        ///参数has_zone，True 需要计算投影带号。False 不计算投影带号，当输入经度>90时表明这是一个加过带号的经度。当输入经度&lt;=90时按照零带投影处理。
        ///</remarks>
        public Projection_GaussClass(GaussProjectionType gaussprojection_type, Boolean has_zone)
        {
            // The enum is passed as its int value, so Gauss3 is 1 and Gauss6 is 2 on the native
            // side.
            m_InPtr = VC.KWG_GAUSSPROJECTION_CREATE_STANDARD((int)gaussprojection_type, has_zone);
            m_Used = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="gaussprojection_type">投影类型</param>
        /// <param name="line">自定义高斯投影中央子午线</param>
        /// <remarks>
        ///自定义投影仅支持3度带。输入中央子午线如果是直接经度将会转化投影带中央子午线经度。用户输入中央子午线如果是带内相对经度将会在落带截断。
        ///例如：自定义投影(37, 108.36)的中央子午线为107度，由于估算错误输入经度为108.36，则此处理后会落在109度带内。但自定义投影(37, 51.03)的中央子午线
        ///可以保存为51度。此处不作投影带检核。给出的任何带内经度都能够得到正确的带号，但是该带号的中央子午线可能不是用户敲进去的那个。
        ///</remarks>
        public Projection_GaussClass(int gaussprojection_type, Double line)
        {
            // This takes a raw int and not the enum, so any value reaches the native library
            // unchecked.
            m_InPtr = VC.KWG_GAUSSPROJECTION_CREATE_CUSTOM(gaussprojection_type, line);
            m_Used = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="InPtr">投影指针</param>
        /// <param name="Used">是否引用</param>
        public Projection_GaussClass(int InPtr, bool Used)
        {
            m_InPtr =InPtr;
            m_Used = Used;
        }
        /// <summary>
        /// A borrowed handle or one already freed by Dispose is never deleted a second time.
        /// </summary>
        ~Projection_GaussClass()
        {
            if((!m_Used)&&(m_InPtr!=0))
                VC.KWG_PROJECTION_DELETE(m_InPtr);
        }

        /// <summary>
        ///获取投影类型
        /// </summary>
        ProjectionType IProjection.Type
        {
            // Always Gauss, with no native query, whatever the handle holds.
            get { return ProjectionType.Gauss; }
        }
        /// <summary>
        ///获取投影名称
        /// </summary>
        string IProjection.Name
        {
            get { return "Gauss"; }
        }
        /// <summary>
        ///投影正算，计算大地坐标到平面投影坐标。
        /// </summary>
        /// <param name="Cd">投影坐标系</param>
        /// <param name="longitude">大地经度</param>
        /// <param name="latitude">大地纬度</param>
        /// <param name="X">计算的平面坐标X</param>
        /// <param name="Y">计算的平面坐标Y</param> 
        ///
        /// <remarks>
        ///高斯投影的平面坐标是相对于投影带中央子午线计算的，该函数带入的坐标系用于控制地球模型，与投影带无
        ///关。例如：用BJ54坐标系用3度带投影正算经度为119.2下的大地坐标，无论单位使用度还是弧度，该函数始
        ///终返回120度带的投影平面坐标；用BJ54坐标系用6度带投影正算经度为119.2下的大地坐标，无论单位使用度
        ///还是弧度，该函数始终返回120度带的投影平面坐标。
        ///</remarks>
        void IProjection.ProjCal(ICoordinateSystem Cd, double longitude, double latitude, ref double X, ref double Y)
        {
            // Only the handle of Cd is used, so any ICoordinateSystem with a valid InPtr works
            // here.
            VC.KWG_PROJECTION_CAL(m_InPtr, Cd.InPtr, longitude, latitude, ref X, ref Y);
        }
        /// <summary>
        ///投影反算，从平面坐标到大地坐标。
        /// </summary>
        /// <param name="Cd">投影坐标系</param>
        /// <param name="X">平面坐标X</param>
        /// <param name="Y">平面坐标Y</param>
        /// <param name="longitude">计算的大地经度</param>
        /// <param name="latitude">计算的大地纬度</param>
        void IProjection.ProjInvCal(ICoordinateSystem Cd, double X, double Y, ref double longitude, ref double latitude)
        {
            // The cast throws InvalidCastException when Cd is not a CoordinateSystemClass, even
            // though the call below uses only Cd.InPtr.
            CoordinateSystemClass temCd = (CoordinateSystemClass)Cd;
            VC.KWG_PROJECTION_INVCAL(m_InPtr, Cd.InPtr, X, Y, ref longitude, ref latitude);
        }
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            if ((!m_Used) && (m_InPtr != 0))
            {
                // The native delete is the general projection delete, the same one the finalizer
                // uses.
                VC.KWG_PROJECTION_DELETE(m_InPtr);
                // The handle is zeroed so the finalizer does not free it again.
                m_InPtr = 0;
            }
        }
       
    }
}
