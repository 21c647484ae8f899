/*
 * Wraps a native GIS library for three layer formats: shape, Ogr and KSP. Each factory stores a
 * directory path, normalized at construction, and joins it with a dataset name for every native
 * call. Open passes that full path to a native open function, which returns an int handle, and
 * wraps the handle in a feature class object that keeps it as m_InPtr. Create flattens field
 * definitions into one comma-joined name string plus parallel type and length arrays. The VC class
 * holds the native entry points that all these calls go through.
 */
using NorteZa;
using NorteZa.Base;
using NorteZa.Carto;
using NorteZa.Geometry;
using NorteZa.Driver.Shape;
using NorteZa.Driver.Ogr;
using NorteZa.Driver.KSP;
using System.Text;
using System.Runtime.InteropServices;


namespace NorteZa.Driver.Shape
{
    /// <summary>
    /// Shape layer contract: the feature class members plus a native copy of the layer to a file
    /// name given without extension.
    /// </summary>
    public interface IShapeFeatureClass : IFeatureClass, IClass, INorteZaPtr
    {
        bool CopyTo(string FileNameNoExt);
    }

    /// <summary>
    /// Holds the native shape layer handle received from ShapeDataFactory.Open and forwards it to
    /// the FeatureClassClass base.
    /// </summary>
    internal class ShapeFeatureClassClass : FeatureClassClass, IShapeFeatureClass
    {
        public ShapeFeatureClassClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {

        }

        #region IShapeFeatureClass 成员
        public bool CopyTo(string FileNameNoExt)
        {
            // Passes the stored handle and the target name, wrapped in a StringBuilder for
            // marshaling, and returns the native result unchanged.
            return VC.KWG_SHAPELAYER_COPYTO(this.m_InPtr, new StringBuilder(FileNameNoExt));        
        }

        #endregion
    }

    internal class ShapeGroupFeatureClassClass : FeatureClassClass
    {
        public ShapeGroupFeatureClassClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {

        }
    }

   
}

namespace NorteZa.Driver.Ogr
{
    public interface IOgrFeatureClass : IFeatureClass, IClass, INorteZaPtr
    {
        bool CopyTo(string FileNameNoExt);
    }

    internal class OgrFeatureClassClass : FeatureClassClass, IOgrFeatureClass
    {
        public OgrFeatureClassClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {

        }

        #region IOgrFeatureClass 成员
        public bool CopyTo(string FileNameNoExt)
        {
            return false;
        }

        #endregion
    }

    internal class OgrGroupFeatureClassClass : FeatureClassClass
    {
        public OgrGroupFeatureClassClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {

        }
    }
}

namespace NorteZa.Driver.KSP
{
    internal class KSPFeatureClassClass : FeatureClassClass, IKSPFeatureClass
    {
        public KSPFeatureClassClass(int InPtr, bool Used)
            : base(InPtr, Used)
        {

        }
    }
}

namespace NorteZa.Driver
{
    /// <summary>
    /// Common entry point for the three factories: Name is resolved against the factory's
    /// directory, and edit is handed to the native open call as is.
    /// </summary>
    public interface IDataFactory
    {
        IClass Open(string Name, bool edit);
    }
}


namespace NorteZa.Driver.Shape
{

    public class ShapeDataFactory:IDataFactory
    {
        /// <summary>
        /// After the constructor this always starts and ends with a backslash, so _Path + name
        /// forms a path without further separators.
        /// </summary>
        private string _Path;
        public ShapeDataFactory(string Path)
        {
            _Path = Path;
            // Example: "data\maps" becomes "\data\maps\", and "\x\" stays unchanged. An empty Path
            // throws ArgumentOutOfRangeException from Substring, and a null Path throws
            // NullReferenceException.
            if (_Path.Substring(0, 1) != "\\")
            {
                _Path = "\\" + _Path;
            }
            if (_Path.Substring(_Path.Length - 1, 1) != "\\")
            {
                _Path = _Path + "\\";
            }
        }
        public struct ShapeFieldsDefine
        {
            public string name;
            public FieldType type;
            public int length;
        }
        /// <summary>
        /// Creates a shape dataset named name in the factory directory, with the given fields and
        /// geometry type. bReplace is passed to the native create call as is.
        /// </summary>
        public bool Create(string name, ShapeFieldsDefine[] fields, GeometryType geomType,bool bReplace)
        {
            // An empty field list returns false before any native call. A null array throws
            // NullReferenceException here.
            if (fields.Length == 0)
            {
                return false;
            }
            // Example: fields ID (length 10) and NAME (length 50) give the name string "ID,NAME",
            // type and length arrays in the same order, and a count of 2.
            StringBuilder fieldNames = new StringBuilder();
            FieldType[] fieldTypes = new FieldType[fields.Length];
            int[] fieldLens = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                {
                    fieldNames.Append(",");
                }
                fieldNames.Append(fields[i].name);
                fieldTypes[i] = fields[i].type;
                fieldLens[i] = fields[i].length;
            }
            // fields.Length tells the native side how many entries to read from the parallel
            // arrays.
            return VC.KWG_SHAPELAYER_CREATE(new StringBuilder(_Path+name), fieldNames, fieldTypes, fieldLens, fields.Length,geomType, bReplace);
        }
        /// <summary>
        /// Static form of the copy that accepts any feature class and checks its type first.
        /// </summary>
        public  static bool CopyTo(IFeatureClass fClass, string FileNameNoExt)
        {
            // Any layer that is not a shape layer returns false without reaching the native
            // library.
            if (fClass.FeatureClassType != FeatureClassType.ShapeLayer)
            {
                return false;
            }
            // The cast requires fClass to implement INorteZaPtr; otherwise an
            // InvalidCastException is thrown.
            return VC.KWG_SHAPELAYER_COPYTO(fClass.InPtr, new StringBuilder(FileNameNoExt));
        }

        #region IDataFactory 成员
        IClass IDataFactory.Open(string Name,bool edit)
        {
            // The returned handle is not checked here. Whatever value the native side returns is
            // wrapped, with Used set to false.
            int clsPtr = VC.KWG_SHAPELAYER_OPEN(new StringBuilder(_Path + Name),edit);
            IClass cls = new ShapeFeatureClassClass(clsPtr,false);
            return cls;
        }
        #endregion

        #region static IDataFactory 成员

        public static string GetExt()
        {
            // The capacity of 255 is the room the native function has to write the extension
            // string into.
            StringBuilder ext = new StringBuilder(255);
            VC.KWG_SHAPELAYER_EXT(ext);
            return ext.ToString();
        }

        #endregion
    }
}

namespace NorteZa.Driver.Ogr
{

    public class OgrDataFactory : IDataFactory
    {
        private string _Path;
        /// <summary>
        /// Same path normalization as ShapeDataFactory, including the exceptions on empty or null
        /// input.
        /// </summary>
        public OgrDataFactory(string Path)
        {
            _Path = Path;
            if (_Path.Substring(0, 1) != "\\")
            {
                _Path = "\\" + _Path;
            }
            if (_Path.Substring(_Path.Length - 1, 1) != "\\")
            {
                _Path = _Path + "\\";
            }
        }

        public static bool CopyTo(IFeatureClass fClass, string FileNameNoExt)
        {
            return false;
        }

        #region IDataFactory 成员
        IClass IDataFactory.Open(string Name, bool edit)
        {
            // Opens through the Ogr native entry and returns the handle wrapped as an Ogr feature
            // class.
            int clsPtr = VC.KWG_OGRLAYER_OPEN(new StringBuilder(_Path + Name), edit);
            IFeatureClass cls = new OgrFeatureClassClass(clsPtr, false);
            return cls;
        }
        #endregion

        public static string GetExt()
        {
            return "dxf";
        }
    }

}
namespace NorteZa.Driver.KSP
{
    public class KSPDataFactory:IDataFactory
    {
        private string _Path;
        /// <summary>
        /// Same path normalization as ShapeDataFactory, including the exceptions on empty or null
        /// input.
        /// </summary>
        public KSPDataFactory(string Path)
        {
            _Path = Path;
            if (_Path.Substring(0, 1) != "\\")
            {
                _Path = "\\" + _Path;
            }
            if (_Path.Substring(_Path.Length - 1, 1) != "\\")
            {
                _Path = _Path + "\\";
            }
        }
        public struct KspFieldsDefine
        {
            public string name;
            public FieldType type;
            public int length;
        }
        /// <summary>
        /// Works like ShapeDataFactory.Create: rejects an empty field list, joins the names with
        /// commas and fills parallel arrays, but calls the KSP create entry.
        /// </summary>
        public bool Create(string name, KspFieldsDefine[] fields, GeometryType geomType, bool bReplace)
        {
            if (fields.Length == 0)
            {
                return false;
            }
            StringBuilder fieldNames = new StringBuilder();
            FieldType[] fieldTypes = new FieldType[fields.Length];
            int[] fieldLens = new int[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                if (i > 0)
                {
                    fieldNames.Append(",");
                }
                fieldNames.Append(fields[i].name);
                fieldTypes[i] = fields[i].type;
                fieldLens[i] = fields[i].length;
            }
            return VC.KWG_KSPLAYER_CREATE(new StringBuilder(_Path + name), fieldNames, fieldTypes, fieldLens, fields.Length, geomType, bReplace);
        }
        #region IDataFactory 成员
        IClass IDataFactory.Open(string Name, bool edit)
        {
            // The native KSP handle is wrapped without a check, with Used set to false.
            int clsPtr = VC.KWG_KSPLAYER_OPEN(new StringBuilder(_Path + Name), edit);
            IClass cls = new KSPFeatureClassClass(clsPtr,false);
            return cls;
        }
        #endregion

        public static string GetExt()
        {
            StringBuilder ext = new StringBuilder(255);
            // The native function writes the KSP extension into the 255-character buffer.
            VC.KWG_GET_KSPEXT(ext);
            return ext.ToString();
        }
    }

}

/// <summary>
/// P/Invoke declarations into KMGisLib. StringBuilder parameters carry paths and receive output
/// text, and layers are identified by int handles. The bool results use the default marshaling, a
/// 4-byte Win32 BOOL.
/// </summary>
class VC
{
    [DllImport("KMGisLib")]
    public static extern bool KWG_SHAPELAYER_CREATE(StringBuilder shape_name,
                                      StringBuilder fieldnames, FieldType[] fieldtypes, int[] fieldlens,
                                      int fields, NorteZa.Geometry.GeometryType geomType, bool bReplace);
    [DllImport("KMGisLib")]
    public static extern bool KWG_KSPLAYER_CREATE(StringBuilder ksp_name,
                                      StringBuilder fieldnames, FieldType[] fieldtypes, int[] fieldlens,
                                      int fields, NorteZa.Geometry.GeometryType geomType, bool bReplace);

    [DllImport("KMGisLib")]
    public static extern int KWG_SHAPELAYER_OPEN(StringBuilder shape_name, bool edit);
    [DllImport("KMGisLib")]
    public static extern int KWG_SHAPEGROUPLAYER_OPEN(StringBuilder shp_name, bool edit);
    [DllImport("KMGisLib")]
    public static extern bool KWG_SHAPELAYER_COPYTO(int shplayer_ptr,StringBuilder filenamenoext);
    [DllImport("KMGisLib")]
    public static extern void KWG_SHAPELAYER_EXT(StringBuilder shape_ext);

    [DllImport("KMGisLib")]
    public static extern int KWG_OGRLAYER_OPEN(StringBuilder ogr_name, bool edit);
    [DllImport("KMGisLib")]
    public static extern int KWG_KSPLAYER_OPEN(StringBuilder shape_name, bool edit);
    [DllImport("KMGisLib")]
    public static extern void KWG_GET_KSPEXT(StringBuilder shape_name);
}
