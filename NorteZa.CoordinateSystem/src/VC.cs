/*
 * Declares the P/Invoke entry points into the native KMGisLib library that the wrappers in this
 * namespace call. Native objects are identified by int handles: the create functions return a
 * handle, the getters and calculators take it as their first argument, and the matching delete
 * function frees it, so a handle must not be used after its delete call. Results come back through
 * ref double parameters, and names are passed as StringBuilder.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace NorteZa.CoordinateSystem
{
    /// <summary>
    /// Each extern method names its EntryPoint explicitly, so the string must match the exported
    /// symbol exactly even if the C# name changes. The DllImport attributes set no calling
    /// convention or character set, so the runtime defaults apply.
    /// KWG_COORDINATESYSTEM_GET_DISTANCE takes each point as latitude then longitude, which is the
    /// order CoordinateSystemClass.Distance forwards x1, y1, x2, y2 in. Handles are declared as
    /// int, so every native pointer crosses this boundary as a 32-bit value.
    /// </summary>
    class VC
    {
        //【投影】
        //投影获取类型
        [DllImport("KMGisLib", EntryPoint = "KWG_PROJECTION_GET_TYPE")]
        public static extern int KWG_PROJECTION_GET_TYPE(int projection_ptr);
        //投影正算
        [DllImport("KMGisLib", EntryPoint = "KWG_PROJECTION_CAL")]
        public static extern void KWG_PROJECTION_CAL(int projection_ptr, int coordinatesystem_ptr, double longitude, double latitude, ref double X, ref double Y);
        //投影反算
        [DllImport("KMGisLib", EntryPoint = "KWG_PROJECTION_INVCAL")]
        public static extern void KWG_PROJECTION_INVCAL(int projection_ptr, int coordinatesystem_ptr, double X, double Y, ref double longitude, ref double latitude);
        //删除投影
        [DllImport("KMGisLib", EntryPoint = "KWG_PROJECTION_DELETE")]
        public static extern void KWG_PROJECTION_DELETE(int projection_ptr);

        //【高斯投影】
        //创建标准高斯投影
        [DllImport("KMGisLib", EntryPoint = "KWG_GAUSSPROJECTION_CREATE_STANDARD")]
        public static extern int KWG_GAUSSPROJECTION_CREATE_STANDARD(int gaussprojection_type, bool has_zone);
        //创建自定义高斯投影
        [DllImport("KMGisLib", EntryPoint = "KWG_GAUSSPROJECTION_CREATE_CUSTOM")]
        public static extern int KWG_GAUSSPROJECTION_CREATE_CUSTOM(int gaussprojection_type, double line);
        //高斯投影类型
        [DllImport("KMGisLib", EntryPoint = "KWG_GAUSSPROJECTION_GET_TYPE")]
        public static extern int KWG_GAUSSPROJECTION_GET_TYPE(int projection_ptr);

        //【坐标系】
        //定义坐标系
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_CREATE_DEFINED")]
        public static extern int KWG_COORDINATESYSTEM_CREATE_DEFINED(int nCoordinateSystemType);

        //自定义坐标系
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_CREATE_CUSTOM")]
        public static extern int KWG_COORDINATESYSTEM_CREATE_CUSTOM(StringBuilder name, double a, double f);

        //删除坐标系
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_DELETE")]
        public static extern void KWG_COORDINATESYSTEM_DELETE(int coordinatesystem_ptr);

        //坐标系类型
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_GET_TYPE")]
        public static extern int KWG_COORDINATESYSTEM_GET_TYPE(int coordinatesystem_ptr);

        //长半轴
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_GET_A")]
        public static extern void KWG_COORDINATESYSTEM_GET_A(int coordinatesystem_ptr, ref double a);

        //扁率
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_GET_F")]
        public static extern void KWG_COORDINATESYSTEM_GET_F(int coordinatesystem_ptr, ref double f);

        //计算两点间的距离
        [DllImport("KMGisLib", EntryPoint = "KWG_COORDINATESYSTEM_GET_DISTANCE")]
        public static extern void KWG_COORDINATESYSTEM_GET_DISTANCE(double lat1, double lng1, double lat2, double lng2, ref double distance);

        //【坐标变换】
        //加载变换参数文件
        [DllImport("KMGisLib", EntryPoint = "KWG_TRANSCOORD_CREATE")]
        public static extern int KWG_TRANSCOORD_CREATE(StringBuilder name);

        //删除坐标变换
        [DllImport("KMGisLib", EntryPoint = "KWG_TRANSCOORD_DELETE")]
        public static extern void KWG_TRANSCOORD_DELETE(int transcoord_ptr);
        //单点转换
        [DllImport("KMGisLib", EntryPoint = "KWG_TRANS_POINT")]
        public static extern bool KWG_TRANS_POINT(int transcoord_ptr, double x1, double y1, ref double x2, ref double y2);
       
    }
}
