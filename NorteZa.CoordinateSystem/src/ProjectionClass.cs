using System;
using NorteZa;
using NorteZa.Base;

namespace NorteZa.CoordinateSystem
{
    /// <summary>
    ///投影类型枚举
    /// </summary>
    public enum ProjectionType
    {
        /// <summary>
        ///空投影（未知投影）
        /// </summary>
        Null = 0,
        /// <summary>
        ///高斯投影
        /// </summary>
        Gauss = 1
    }

    /// <summary>
    ///投影接口
    /// </summary>
    public interface IProjection : INorteZaPtr, IDisposable
    {
        /// <summary>
        ///获取投影类型
        /// </summary>
        ProjectionType Type { get;}
        /// <summary>
        ///获取投影名称
        /// </summary>
        string Name { get;}
        /// <summary>
        ///投影正算，计算大地坐标到平面投影坐标。
        /// </summary>
        /// <param name="Cd">投影坐标系</param>
        /// <param name="longitude">大地经度</param>
        /// <param name="latitude">大地纬度</param>
        /// <param name="X">计算的平面坐标X</param>
        /// <param name="Y">计算的平面坐标Y</param>
       void ProjCal(ICoordinateSystem Cd, double longitude, double latitude, ref double X, ref double Y);
        /// <summary>
        ///投影反算，从平面坐标到大地坐标。
        /// </summary>
        /// <param name="Cd">投影坐标系</param>
        /// <param name="X">平面坐标X</param>
        /// <param name="Y">平面坐标Y</param>
        /// <param name="longitude">计算的大地经度</param>
        /// <param name="latitude">计算的大地纬度</param>
        void ProjInvCal(ICoordinateSystem Cd, double X, double Y, ref double longitude, ref double latitude);
    }
}
