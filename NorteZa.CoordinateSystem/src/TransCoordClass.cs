/*
 * Wraps a native coordinate transformation loaded from a parameter file. Create passes the file
 * name to the native library and returns a wrapper only for a nonzero handle, Trans converts one
 * point through that handle, and the finalizer releases it.
 */
using System.Text;
using NorteZa;
using NorteZa.Base;

namespace NorteZa.CoordinateSystem
{
    /// <summary>
    /// 坐标自定义变换类。
    ///坐标变换主要用于完成例如北京54向地方坐标的转换。
    /// </summary>
    public class TransCoordClass : NorteZaPtrClass
    {
        internal TransCoordClass(int InPtr, bool Used)
        {
            m_InPtr = InPtr;
            m_Used = false;
        }

        ~TransCoordClass()
        {
            if (!m_Used)
                VC.KWG_TRANSCOORD_DELETE(m_InPtr);
        }
        /// <summary>
        /// 创建坐标变换对象。
        /// </summary>
        /// <param name="FileName">变换参数文件（例如天津本地坐标转换北京54坐标的变换参数文件TJ_BJ.TXT）。</param>
        /// <returns></returns>
        public static TransCoordClass Create(string FileName)
        {
            // A zero handle from the native loader means no transformation was built, so Create
            // returns null and callers must check for it before calling Trans.
            int pTransCoord = VC.KWG_TRANSCOORD_CREATE(new StringBuilder(FileName));
            if (pTransCoord != 0)
            {
                return new TransCoordClass(pTransCoord, false);
            }
            else
            {
                return null;
            }

        }
        ///<summary>
        ///坐标转换
        ///</summary>
        ///<param name="x">x-源坐标X值</param>
        ///<param name="y">y-源坐标Y值</param>
        ///<param name="x1">x1-转换后坐标X值</param>
        ///<param name="y1">y1-转换后坐标Y值</param>
        ///<returns></returns>
        public bool Trans(double x, double y, ref double x1, ref double y1)
        {
            return VC.KWG_TRANS_POINT(m_InPtr, x, y, ref x1, ref y1);
        }
    }
}
