namespace NorteZa.Geometry
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 几何体描述
    /// </summary>
    public enum GeometryType
    {
        /// <summary>
        /// 空值：用于初始化
        /// </summary>
        NotGeometry = 0,
        /// <summary>
        /// 点
        /// </summary>
        Point = 1,
        /// <summary>
        /// 多点
        /// </summary>
        MultiPoint = 2,
        /// <summary>
        /// 线基
        /// </summary>
        Polyline = 3,
        /// <summary>
        /// 面：多边形
        /// </summary>
        Polygon = 4,
        /// <summary>
        /// 封套
        /// </summary>
        Envelope = 5,
        Annotation = 6,
        AnyGeometry = 7,
        GeometryBag = 8,
        GeometryCollection = 9
    }

    /// <summary>
    /// 几何体
    /// </summary>
    public interface IGeometry
    {
        /// <summary>
        /// 获取几何体类型
        /// </summary>
        GeometryType Type { get; }
        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope Envlope { get; }
    }

    /// <summary>
    /// 几何体的抽象基类，用于实现几何体
    /// </summary>
    public abstract class GeometryClass : IGeometry
    {
        /// <summary>
        /// 内部成员：几何体类型
        /// </summary>
        protected internal GeometryType _Type;

        /// <summary>
        /// 内部成员：几何体的封面
        /// </summary>
        protected internal IEnvelope _Envelope;

        /// <summary>
        /// 获取几何体类型
        /// </summary>
        GeometryType IGeometry.Type
        {
            get { return _Type; }
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            // The base class returns null. Each concrete class declares an interface that extends
            // IGeometry and supplies its own Envlope, and calls through that interface reach the
            // derived version.
            get { return null; }
        }
    }

    /// <summary>
    /// 封面
    /// </summary>
    public interface IEnvelope : IGeometry
    {
        /// <summary>
        /// 获取和设置，最小x坐标
        /// </summary>
        double MinX { get; set; }
        /// <summary>
        /// 获取和设置，最大x坐标
        /// </summary>
        double MaxX { get; set; }
        /// <summary>
        /// 获取和设置，最小y坐标
        /// </summary>
        double MinY { get; set; }
        /// <summary>
        /// 获取和设置，最大y坐标
        /// </summary>
        double MaxY { get; set; }
        /// <summary>
        /// 中心点
        /// </summary>
        IPoint CenterAt { get; }
    }

    /// <summary>
    /// 封面类的实现
    /// </summary>
    public class EnvelopeClass : GeometryClass, IEnvelope
    {
        /// <summary>
        /// 内部成员：最小x坐标
        /// </summary>
        protected internal double _MinX;
        /// <summary>
        /// 内部成员：最大x坐标
        /// </summary>
        protected internal double _MaxX;
        /// <summary>
        /// 内部成员：最小y坐标
        /// </summary>
        protected internal double _MinY;
        /// <summary>
        /// 内部成员：最大y坐标
        /// </summary>
        protected internal double _MaxY;

        /// <summary>
        /// 构造函数
        /// </summary>
        public EnvelopeClass()
        {
            // The constructor makes the envelope its own envelope, so _Envelope always refers back
            // to this instance, and all four bounds start at zero.
            _Type = GeometryType.Envelope;
            _MinX = 0.0;
            _MaxX = 0.0;
            _MinY = 0.0;
            _MaxY = 0.0;
            _Envelope = this;
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            get 
            {
                // This returns a new envelope holding the same bounds, so changing the returned
                // object never moves this envelope's own MinX, MaxX, MinY or MaxY.
                IEnvelope iFace = new EnvelopeClass();
                iFace.MinX = _MinX;
                iFace.MaxX = _MaxX;
                iFace.MinY = _MinY;
                iFace.MaxY = _MaxY;

                return iFace; 
            }
        }

        /// <summary>
        /// 获取和设置，最小x坐标
        /// </summary>
        double IEnvelope.MinX
        {
            get { return _MinX; }
            set { _MinX = value; }
        }
        /// <summary>
        /// 获取和设置，最大x坐标
        /// </summary>
        double IEnvelope.MaxX
        {
            get { return _MaxX; }
            set { _MaxX = value; }
        }
        /// <summary>
        /// 获取和设置，最小y坐标
        /// </summary>
        double IEnvelope.MinY
        {
            get { return _MinY; }
            set { _MinY = value; }
        }
        /// <summary>
        /// 获取和设置，最大y坐标
        /// </summary>
        double IEnvelope.MaxY
        {
            get { return _MaxY; }
            set { _MaxY = value; }
        }
        /// <summary>
        /// 中心点
        /// </summary>
        IPoint IEnvelope.CenterAt
        {
            get 
            {
                IPoint iPt = new PointClass();
                // The centre is the midpoint on each axis. For example, MinX 2 and MaxX 10 give X
                // = 6, and MinY -4 and MaxY 4 give Y = 0. Z and M stay at their zero defaults.
                iPt.X = (_MaxX + _MinX) / 2.0;
                iPt.Y = (_MaxY + _MinY) / 2.0;

                return iPt; 
            }
        }
    }

    /// <summary>
    /// 点
    /// </summary>
    public interface IPoint : IGeometry
    {
        /// <summary>
        /// 获取和设置，点的x坐标
        /// </summary>
        double X { get; set; }
        /// <summary>
        /// 获取和设置，点的y坐标
        /// </summary>
        double Y { get; set; }
        /// <summary>
        /// 获取和设置，点的z坐标(或者同时代表立体的属性值)
        /// </summary>
        double Z { get; set; }
        /// <summary>
        /// 获取和设置，码值：其它属性数字化
        /// </summary>
        double M { get; set; }
    }

    /// <summary>
    /// 几何图形中有关复制坐标点的接口
    /// </summary>
    public interface IPointCollection : IGeometry
    {
        /// <summary>
        /// 向此PointCollection中添加IPoint
        /// </summary>
        /// <param name="Geo"></param>
        void AddPoint(IPoint Geo);
        /// <summary>
        /// 使用新的IPoint替换指定索引处的IPoint
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void SetPoint(int Index, IPoint NewGeo);
        /// <summary>
        /// 将IPoint插入PointCollection 中给定索引之前的位置
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void InsertPoint(int Index, IPoint Geo);
        /// <summary>
        /// 获取指定索引处的IPoint
        /// </summary>
        /// <param name="Index"></param>
        IPoint GetPoint(int Index);
        /// <summary>
        /// 从PointCollection中移除一个范围的点
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void RemovePoint(int Index, int Count);
        /// <summary>
        /// 获取PointCollection中的IPoint数
        /// </summary>
        int PointCount { get; }
    }

    /// <summary>
    /// 属性多点
    /// </summary>
    public interface IMultiPoint : IGeometry, IGeometryCollection
    {
        /// <summary>
        /// 获取和设置，点的x坐标
        /// </summary>
        double X { get; set; }
        /// <summary>
        /// 获取和设置，点的y坐标
        /// </summary>
        double Y { get; set; }
        /// <summary>
        /// 获取和设置，点的z坐标(或者同时代表立体的属性值)
        /// </summary>
        double Z { get; set; }
        /// <summary>
        /// 获取和设置，码值：其它属性数字化
        /// </summary>
        double M { get; set; }
    }

    /// <summary>
    /// 几何图形中有关复制几何体的接口
    /// </summary>
    public interface IGeometryCollection
    {
        /// <summary>
        /// 向几何体集合中添加几何图形 
        /// </summary>
        /// <param name="Geo"></param>
        void AddGeometry(IGeometry Geo);
        /// <summary>
        /// 使用新提供的几何图形替换几何体集合中指定索引处的几何体 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void SetGeometry(int Index, IGeometry NewGeo);
        /// <summary>
        /// 将几何图形插入几何体集合 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void InsertGeometry(int Index, IGeometry Geo);
        /// <summary>
        /// 获取几何体集合中的几何体 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IGeometry GetGeometry(int Index);
        /// <summary>
        /// 从几何体集合中移除几何图形 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void RemoveGeometry(int Index, int Count);
        /// <summary>
        /// 获取多点集中包含的几何体数量 
        /// </summary>
        int GeometryCount { get; }
    }

    /// <summary>
    /// 多点的实现
    /// </summary>
    public class MultiPointClass : GeometryClass, IMultiPoint
    {
        /// <summary>
        /// 内部成员：几何体集合
        /// </summary>
        private System.Collections.Generic.List<IGeometry> geoList;

        /// <summary>
        /// 内部成员：点的x坐标
        /// </summary>
        protected internal double _X;
        /// <summary>
        /// 内部成员：点的y坐标
        /// </summary>
        protected internal double _Y;
        /// <summary>
        /// 内部成员：点的z坐标(或者同时代表立体的属性值)
        /// </summary>
        protected internal double _Z;
        /// <summary>
        /// 内部成员：码值
        /// </summary>
        protected internal double _M;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MultiPointClass()
        {
            // A new multipoint has zero coordinates and a zero-sized envelope, and its geometry
            // list already holds one entry, the instance itself, so GeometryCount starts at 1.
            _Type = GeometryType.MultiPoint;
            _X = 0.0;
            _Y = 0.0;
            _Z = 0.0;
            _M = 0.0;
            _Envelope = new EnvelopeClass();
            geoList = new System.Collections.Generic.List<IGeometry>();
            // Because the instance sits at index 0, RemoveGeometry(0, n) or SetGeometry(0, ...)
            // takes it out of or swaps it within its own list.
            geoList.Add(this);
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            get
            {
                IEnvelope iFace = new EnvelopeClass();
                bool seeded = false;
                for (int i = 0; i < geoList.Count; i++)
                {
                    // The instance itself, which the constructor puts at index 0, is no point and
                    // is skipped. Every other list entry is cast to IPoint, so an entry that
                    // doesn't implement IPoint throws InvalidCastException here.
                    if (object.ReferenceEquals(geoList[i], this))
                        continue;
                    IPoint iPt = (IPoint)geoList[i];
                    // The first point seeds all four bounds, and later points only widen them
                    // with Min and Max. For points (1,5), (4,2) and (3,3) the result is X 1..4 and
                    // Y 2..5. A multipoint without points returns the zeroed envelope.
                    if (!seeded)
                    {
                        seeded = true;
                        iFace.MinX = iPt.X;
                        iFace.MaxX = iPt.X;
                        iFace.MinY = iPt.Y;
                        iFace.MaxY = iPt.Y;
                    }
                    else
                    {
                        iFace.MinX = Math.Min(iPt.X, iFace.MinX);
                        iFace.MaxX = Math.Max(iPt.X, iFace.MaxX);
                        iFace.MinY = Math.Min(iPt.Y, iFace.MinY);
                        iFace.MaxY = Math.Max(iPt.Y, iFace.MaxY);
                    }
                }
                return iFace;
            }
        }

        /// <summary>
        /// 获取和设置，点的x坐标
        /// </summary>
        double IMultiPoint.X
        {
            get { return _X; }
            set 
            { 
                // Setting X collapses the stored envelope to that single value on the X axis,
                // which keeps it equal to the point's position. The same pattern applies to Y
                // below.
                _X = value;
                _Envelope.MinX = value;
                _Envelope.MaxX = value;
            }
        }

        /// <summary>
        /// 获取和设置，点的y坐标
        /// </summary>
        double IMultiPoint.Y
        {
            get { return _Y; }
            set 
            { 
                _Y = value;
                _Envelope.MinY = value;
                _Envelope.MaxY = value;
            }
        }

        /// <summary>
        /// 获取和设置，点的z坐标(或者同时代表立体的属性值)
        /// </summary>
        double IMultiPoint.Z
        {
            get { return _Z; }
            set { _Z = value; }
        }

        /// <summary>
        /// 获取和设置，码值：其它属性数字化
        /// </summary>
        double IMultiPoint.M
        {
            get { return _M; }
            set { _M = value; }
        }

        /// <summary>
        /// 向几何体集合中添加几何图形。 
        /// </summary>
        /// <param name="Geo"></param>
        void IGeometryCollection.AddGeometry(IGeometry Geo)
        {
            // No check is made on the added item. Null and duplicate references are stored as
            // given.
            geoList.Add(Geo);
        }
        /// <summary>
        /// 使用新提供的几何图形替换几何体集合中指定索引处的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void IGeometryCollection.SetGeometry(int Index, IGeometry NewGeo)
        {
            geoList[Index] = NewGeo;
        }
        /// <summary>
        /// 将几何图形插入几何体集合。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void IGeometryCollection.InsertGeometry(int Index, IGeometry Geo)
        {
            geoList.Insert(Index, Geo);
        }
        /// <summary>
        /// 获取几何体集合中的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IGeometry IGeometryCollection.GetGeometry(int Index)
        {
            IGeometry iGeo = geoList[Index];
            return iGeo;
        }
        /// <summary>
        /// 从几何体集合中移除几何图形。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void IGeometryCollection.RemoveGeometry(int Index, int Count)
        {
            // List.RemoveRange throws when Index or Count is negative or the range runs past the
            // end of the list.
            geoList.RemoveRange(Index, Count);
        }
        /// <summary>
        /// 获取多点集中包含的几何体数量。 
        /// </summary>
        int IGeometryCollection.GeometryCount
        {
            get
            {
                int iCount = geoList.Count;
                return iCount;
            }
        } 
    }

    /// <summary>
    /// 点的实现
    /// </summary>
    public class PointClass : GeometryClass, IPoint
    {
        /// <summary>
        /// 内部成员：点的x坐标
        /// </summary>
        protected internal double _X;
        /// <summary>
        /// 内部成员：点的y坐标
        /// </summary>
        protected internal double _Y;
        /// <summary>
        /// 属性坐标
        /// </summary>
        protected internal double _Z;
        /// <summary>
        /// 码值：其它属性数字化
        /// </summary>
        protected internal double _M;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PointClass()
        {
            _Type = GeometryType.Point;
            _X = 0.0;
            _Y = 0.0;
            _Z = 0.0;
            _M = 0.0;
            // Each point owns a separate envelope object, and the X and Y setters keep it at zero
            // width on that point's position.
            _Envelope = new EnvelopeClass();
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            get 
            {
                // This builds a fresh zero-area envelope from the current X and Y instead of
                // handing out the stored _Envelope, so callers can't change the point's bounds
                // through it.
                IEnvelope iFace = new EnvelopeClass();
                iFace.MinX = _X;
                iFace.MaxX = _X;
                iFace.MinY = _Y;
                iFace.MaxY = _Y;

                return iFace; 
            }
        }

        /// <summary>
        /// 获取和设置，点的x坐标
        /// </summary>
        double IPoint.X
        {
            get { return _X; }
            set 
            { 
                _X = value;
                _Envelope.MinX = value;
                _Envelope.MaxX = value;
            }
        }
        /// <summary>
        /// 获取和设置，点的y坐标
        /// </summary>
        double IPoint.Y
        {
            get { return _Y; }
            set
            {
                _Y = value;
                _Envelope.MinY = value;
                _Envelope.MaxY = value;
            }
        }
        /// <summary>
        /// 获取和设置，点的z坐标(或者同时代表立体的属性值)
        /// </summary>
        double IPoint.Z
        {
            get { return _Z; }
            set { _Z = value; }
        }
        /// <summary>
        /// 获取和设置，码值：其它属性数字化
        /// </summary>
        double IPoint.M
        {
            get { return _M; }
            set { _M = value; }
        }
    }

    /// <summary>
    /// 折线
    /// </summary>
    public interface IPolyline : IPointCollection, IGeometryCollection
    {
        /// <summary>
        /// 获取polyline的geodetic长度
        /// </summary>
        double Length { get; }
    }

    /// <summary>
    /// 多边形
    /// </summary>
    public interface IPolygon : IPointCollection, IGeometryCollection
    {
        /// <summary>
        /// 获取多面形(又称多边形)的面积
        /// </summary>
        double Area { get; }
        /// <summary>
        /// 获取多边形的周长(即：外包围线的长度)
        /// </summary>
        double Length { get; }
    }

    /// <summary>
    /// The fields are laid out in order as two doubles, X then Y. The native functions in KMGisLib
    /// receive them in this layout, so adding, removing or reordering fields changes what native
    /// code reads.
    /// </summary>
    public struct POINTD
    {
        public double X;
        public double Y;
    }

    /// <summary>
    /// 线
    /// </summary>
    public class PolylineClass : GeometryClass, IPolyline
    {
        /// <summary>
        /// 内部成员：几何体集合
        /// </summary>
        private System.Collections.Generic.List<IGeometry> geoList;
        /// <summary>
        /// 内部成员：点集合
        /// </summary>
        private System.Collections.Generic.List<IPoint> ptList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PolylineClass()
        {
            _Type = GeometryType.Polyline;
            geoList = new System.Collections.Generic.List<IGeometry>();
            ptList = new System.Collections.Generic.List<IPoint>();
            // The polyline is entry 0 of its own geometry list, so Length and Envlope walk its own
            // ptList first. Anything added with AddGeometry is later cast to IPointCollection, and
            // an entry that doesn't implement it throws InvalidCastException.
            geoList.Add(this);
            _Envelope = new EnvelopeClass();
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            get
            {
                IEnvelope iFace = new EnvelopeClass();
                for (int i = 0; i < geoList.Count; i++)
                {
                    // Each part is handled through its own point list. A part with zero points
                    // adds nothing to the bounds.
                    IPointCollection ipCol = (IPointCollection)geoList[i];
                    for (int j = 0; j < ipCol.PointCount; j++)
                    {
                        IPoint iPt = ipCol.GetPoint(j);
                        // Only point 0 of part 0 seeds the bounds. If part 0 has no points, later
                        // points are compared against the zeroed starting envelope.
                        if (i == 0 && j == 0)
                        {
                            iFace.MinX = iPt.X;
                            iFace.MaxX = iPt.X;
                            iFace.MinY = iPt.Y;
                            iFace.MaxY = iPt.Y;
                        }
                        else
                        {
                            iFace.MinX = Math.Min(iPt.X, iFace.MinX);
                            iFace.MaxX = Math.Max(iPt.X, iFace.MaxX);
                            iFace.MinY = Math.Min(iPt.Y, iFace.MinY);
                            iFace.MaxY = Math.Max(iPt.Y, iFace.MaxY);
                        }
                    }
                }
                return iFace;
            }
        }

        /// <summary>
        /// 获取polyline的geodetic长度
        /// </summary>
        double IPolyline.Length
        {
            get
            {
                double dLength = 0.0;
                for (int i = 0; i < geoList.Count; i++)
                {
                    IPointCollection ipCol = (IPointCollection)geoList[i];
                    // Starting at j = 1 pairs each point with the one before it. A part with zero
                    // or one point adds no length, and parts are never joined end to start.
                    for (int j = 1; j < ipCol.PointCount; j++)
                    {
                        IPoint ipt1 = ipCol.GetPoint(j - 1);
                        IPoint ipt2 = ipCol.GetPoint(j);
                        // Each step adds the planar straight-line distance with no geodetic
                        // correction. For example, (0,0) to (3,4) adds 5.
                        dLength = dLength + Math.Sqrt(Math.Pow((ipt1.X - ipt2.X), 2.0) + Math.Pow((ipt1.Y - ipt2.Y), 2.0));
                    }
                }
                return dLength;
            }
        }

        /// <summary>
        /// 将点添加到几何体的结尾。
        /// </summary>
        /// <param name="Geo"></param>
        void IPointCollection.AddPoint(IPoint Geo)
        {
            // Points are stored by reference, so a later change to X or Y of an added point
            // changes Length, Area and Envlope too.
            ptList.Add(Geo);
        }
        /// <summary>
        /// 使用新提供的多点替换指定索引处的点。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void IPointCollection.SetPoint(int Index, IPoint NewGeo)
        {
            // List indexing throws ArgumentOutOfRangeException when Index is negative or not below
            // PointCount. The same holds for GetPoint.
            ptList[Index] = NewGeo;
        }
        /// <summary>
        /// 将点插入几何体中（ IPoint 之前的位置）。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void IPointCollection.InsertPoint(int Index, IPoint Geo)
        {
            // Index may equal PointCount, which appends the point at the end.
            ptList.Insert(Index, Geo);
        }
        /// <summary>
        /// 获取几何体集合中的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IPoint IPointCollection.GetPoint(int Index)
        {
            IPoint iPt = ptList[Index];
            return iPt;
        }
        /// <summary>
        /// 从几何体中移除点。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void IPointCollection.RemovePoint(int Index, int Count)
        {
            ptList.RemoveRange(Index, Count);
        }
        /// <summary>
        /// 获取几何体中的点数。 
        /// </summary>
        int IPointCollection.PointCount
        {
            get
            {
                int iCount = ptList.Count;
                return iCount;
            }
        }

        /// <summary>
        /// 向几何体集合中添加几何图形。 
        /// </summary>
        /// <param name="Geo"></param>
        void IGeometryCollection.AddGeometry(IGeometry Geo)
        {
            geoList.Add(Geo);
        }
        /// <summary>
        /// 使用新提供的几何图形替换几何体集合中指定索引处的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void IGeometryCollection.SetGeometry(int Index, IGeometry NewGeo)
        {
            geoList[Index] = NewGeo;
        }
        /// <summary>
        /// 将几何图形插入几何体集合。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void IGeometryCollection.InsertGeometry(int Index, IGeometry Geo)
        {
            geoList.Insert(Index, Geo);
        }
        /// <summary>
        /// 获取几何体集合中的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IGeometry IGeometryCollection.GetGeometry(int Index)
        {
            IGeometry iGeo = geoList[Index];
            return iGeo;
        }
        /// <summary>
        /// 从几何体集合中移除几何图形。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void IGeometryCollection.RemoveGeometry(int Index, int Count)
        {
            geoList.RemoveRange(Index, Count);
        }
        /// <summary>
        /// 获取多点集中包含的几何体数量。 
        /// </summary>
        int IGeometryCollection.GeometryCount
        {
            get
            {
                int iCount = geoList.Count;
                return iCount;
            }
        }
    }

    /// <summary>
    /// 面
    /// </summary>
    public class PolygonClass : GeometryClass, IPolygon
    {
        /// <summary>
        /// 内部成员：几何体集合
        /// </summary>
        private System.Collections.Generic.List<IGeometry> geoList;
        /// <summary>
        /// 内部成员：点集合
        /// </summary>
        private System.Collections.Generic.List<IPoint> ptList;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PolygonClass()
        {
            _Type = GeometryType.Polygon;
            geoList = new System.Collections.Generic.List<IGeometry>();
            ptList = new System.Collections.Generic.List<IPoint>();
            // The polygon is entry 0 of its own geometry list, so its own ring is always measured
            // first. Extra parts added through IGeometryCollection must implement
            // IPointCollection.
            geoList.Add(this);
            _Envelope = new EnvelopeClass();
        }

        /// <summary>
        /// 获取几何体的封面
        /// </summary>
        IEnvelope IGeometry.Envlope
        {
            get
            {
                IEnvelope iFace = new EnvelopeClass();
                for (int i = 0; i < geoList.Count; i++)
                {
                    IPointCollection ipCol = (IPointCollection)geoList[i];
                    for (int j = 0; j < ipCol.PointCount; j++)
                    {
                        IPoint iPt = ipCol.GetPoint(j);
                        if (i == 0 && j == 0)
                        {
                            iFace.MinX = iPt.X;
                            iFace.MaxX = iPt.X;
                            iFace.MinY = iPt.Y;
                            iFace.MaxY = iPt.Y;
                        }
                        else
                        {
                            iFace.MinX = Math.Min(iPt.X, iFace.MinX);
                            iFace.MaxX = Math.Max(iPt.X, iFace.MaxX);
                            iFace.MinY = Math.Min(iPt.Y, iFace.MinY);
                            iFace.MaxY = Math.Max(iPt.Y, iFace.MaxY);
                        }
                    }
                }
                return iFace;
            }
        }

        /// <summary>
        /// 获取多面形(又称多边形)的面积
        /// </summary>
        double IPolygon.Area
        {
            get
            {
                double dArea = 0.0;	//值用于记录多边形的面积
                double dGonArea = 0.0;	//用于记录游边形的面积；
                for (int i = 0; i < geoList.Count; i++)
                {
                    IPointCollection ipCol = (IPointCollection)geoList[i];
                    // The array has exactly PointCount entries, and the same count is passed to
                    // the native call, so the two must stay in step.
                    POINTD[] pt = new POINTD[ipCol.PointCount];
                    for (int j = 0; j < ipCol.PointCount; j++)
                    {
                        // GetPoint is called once per coordinate. For the shown classes both calls
                        // return the same stored reference.
                        pt[j].X = ipCol.GetPoint(j).X;
                        pt[j].Y = ipCol.GetPoint(j).Y;
                    }
                    // dGonArea is overwritten by each native call, and the value returned for each
                    // part is added to the total. The area's sign and units for each part come
                    // from KMGisLib.
                    VC.KWG_MATH_AREA_POLYGON(ipCol.PointCount, pt, ref dGonArea);
                    dArea = dArea + dGonArea;

                }
                return dArea;

            }
        }
        /// <summary>
        /// 获取多边形的周长(即：外包围线的长度)
        /// </summary>
        double IPolygon.Length
        {
            get
            {
                double dLength = 0.0;	//值用于记录多边形的周长
                for (int i = 0; i < geoList.Count; i++)
                {
                    IPointCollection ipCol = (IPointCollection)geoList[i];
                    // The open run of edges is measured first, and the closing edge is added after
                    // the loop.
                    for (int j = 1; j < ipCol.PointCount; j++)
                    {
                        IPoint ipt1 = ipCol.GetPoint(j - 1);
                        IPoint ipt2 = ipCol.GetPoint(j);
                        dLength = dLength + Math.Sqrt(Math.Pow((ipt1.X - ipt2.X), 2.0) + Math.Pow((ipt1.Y - ipt2.Y), 2.0));

                    }
                    //计算（最后点和最初点组成的线段）的长度，在dLength上加上（最后点和最初点组成的线段）的长度
                    if (ipCol.PointCount > 0)
                    {
                        // The closing edge joins the last point back to the first. For the square
                        // (0,0), (1,0), (1,1), (0,1) the open edges give 3, and closing adds 1 for
                        // a total of 4. If the last point repeats the first, this adds 0. A
                        // one-point part adds 0.
                        dLength = dLength + Math.Sqrt(Math.Pow((ipCol.GetPoint(ipCol.PointCount - 1).X - ipCol.GetPoint(0).X), 2.0)
                            + Math.Pow((ipCol.GetPoint(ipCol.PointCount - 1).Y - ipCol.GetPoint(0).Y), 2.0));
                    }
                }
                return dLength;
            }
        }

        /// <summary>
        /// 将点添加到几何体的结尾。
        /// </summary>
        /// <param name="Geo"></param>
        void IPointCollection.AddPoint(IPoint Geo)
        {
            // The ring is stored in insertion order, and Length and Area follow that order.
            ptList.Add(Geo);
        }
        /// <summary>
        /// 使用新提供的多点替换指定索引处的点。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void IPointCollection.SetPoint(int Index, IPoint NewGeo)
        {
            ptList[Index] = NewGeo;
        }
        /// <summary>
        /// 将点插入几何体中（ IPoint 之前的位置）。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void IPointCollection.InsertPoint(int Index, IPoint Geo)
        {
            ptList.Insert(Index, Geo);
        }
        /// <summary>
        /// 获取几何体集合中的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IPoint IPointCollection.GetPoint(int Index)
        {
            IPoint iPt = ptList[Index];
            return iPt;
        }
        /// <summary>
        /// 从几何体中移除点。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void IPointCollection.RemovePoint(int Index, int Count)
        {
            ptList.RemoveRange(Index, Count);
        }
        /// <summary>
        /// 获取几何体中的点数。 
        /// </summary>
        int IPointCollection.PointCount
        {
            get
            {
                int iCount = ptList.Count;
                return iCount;
            }
        }

        /// <summary>
        /// 向几何体集合中添加几何图形。 
        /// </summary>
        /// <param name="Geo"></param>
        void IGeometryCollection.AddGeometry(IGeometry Geo)
        {
            // Any IGeometry is accepted here. Area, Length and Envlope later cast each entry to
            // IPointCollection.
            geoList.Add(Geo);
        }
        /// <summary>
        /// 使用新提供的几何图形替换几何体集合中指定索引处的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="NewGeo"></param>
        void IGeometryCollection.SetGeometry(int Index, IGeometry NewGeo)
        {
            geoList[Index] = NewGeo;
        }
        /// <summary>
        /// 将几何图形插入几何体集合。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Geo"></param>
        void IGeometryCollection.InsertGeometry(int Index, IGeometry Geo)
        {
            geoList.Insert(Index, Geo);
        }
        /// <summary>
        /// 获取几何体集合中的几何体。 
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        IGeometry IGeometryCollection.GetGeometry(int Index)
        {
            IGeometry iGeo = geoList[Index];
            return iGeo;
        }
        /// <summary>
        /// 从几何体集合中移除几何图形。 
        /// </summary>
        /// <param name="Index"></param>
        /// <param name="Count"></param>
        void IGeometryCollection.RemoveGeometry(int Index, int Count)
        {
            geoList.RemoveRange(Index, Count);
        }
        /// <summary>
        /// 获取多点集中包含的几何体数量。 
        /// </summary>
        int IGeometryCollection.GeometryCount
        {
            get
            {
                int iCount = geoList.Count;
                return iCount;
            }
        }
    }

    /// <summary>
    /// 几何图形数学计算
    /// </summary>
    public class GeometryMath
    {
        /// <summary>
        /// 求两线段的交点
        /// </summary>
        /// <param name="p11"></param>
        /// <param name="p12"></param>
        /// <param name="p21"></param>
        /// <param name="p22"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool Intersection(POINTD p11, POINTD p12, POINTD p21, POINTD p22, ref POINTD p)
        {
            // This passes through to KMGisLib. The bool result and the point written into p both
            // come from native code.
            return VC.KWGIntersection(p11, p12, p21, p22, ref p);
        }

        /// <summary>
        /// 计算多边形的面积
        /// </summary>
        /// <param name="pts"></param>
        /// <returns></returns>
        public double AreaOfPolygon(POINTD[] pts)
        {
            double dArea = 0;
            // pts.Length supplies the count, so a null array throws NullReferenceException before
            // the native call. An empty array passes a count of zero.
            VC.KWG_MATH_AREA_POLYGON(pts.Length, pts, ref dArea);
            return dArea;
        }

        /// <summary>
        /// This returns the angle that KMGisLib computes from the three points. Units and sign come
        /// from the native library.
        /// </summary>
        public double AngleOfSegment(POINTD orStart, POINTD orEnd, POINTD dtEnd)
        {
            double angle = 0;
            VC.KWG_MATH_SEGMENT_ANGLE(orStart, orEnd, dtEnd, ref angle);
            return angle;
        }
    }

    /// <summary>
    /// These are P/Invoke entry points into KMGisLib. The library is loaded at the first call, and
    /// if it can't be found, a DllNotFoundException is thrown then, not at startup.
    /// </summary>
    internal class VC
    {
        /// <summary>
        /// The managed name matches the exported symbol, so EntryPoint only restates it. A rename
        /// on the native side must be mirrored here.
        /// </summary>
        [DllImport("KMGisLib", EntryPoint = "KWGIntersection")]
        public static extern bool KWGIntersection(POINTD p11, POINTD p12, POINTD p21, POINTD p22, ref POINTD p);

        /// <summary>
        /// The array is marshalled as a contiguous block of POINTD, and area is written back
        /// through the ref parameter.
        /// </summary>
        [DllImport("KMGisLib")]
        public static extern void KWG_MATH_AREA_POLYGON(Int32 nCount, POINTD[] p, ref Double area);

        [DllImport("KMGisLib")]
        public static extern void KWG_MATH_SEGMENT_ANGLE(POINTD o, POINTD s, POINTD d, ref double angle);
    }
}
