/*
 * Keeps one layer's display settings and saves them in a file next to the layer file, with the
 * extension changed to ".set". The settings are visible scale, polygon and polyline RGB, line
 * thickness, label field, label size and label scale. The file holds one line of eleven
 * '/'-separated values. LoadLayerSettings loads that file, or writes it from the current values
 * when it is missing or unreadable. UpdateLayerSettings always rewrites it. CreateMSSFile writes
 * the line and then reads it back through LoadSettings. MaxScale is held in memory only and is
 * never written.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Text;
namespace geoSync3
{
    public class LayerController
    {
        /// <summary>
        /// A settings line must split into exactly this many fields.
        /// </summary>
        private const int DATA_LENGTH = 11;
        /// <summary>
        /// Path.ChangeExtension turns "C:\map\roads.shp" into "C:\map\roads.set".
        /// </summary>
        private const string SETTING_FILE_EXT = ".set";

        #region member
        private int _maxScale = 0;
        private double _maxVisible = 0;
        private int _polygonColorR = 255;
        private int _polygonColorG = 255;
        private int _polygonColorB = 255;
        private int _polylineColorR = 0;
        private int _polylineColorG = 0;
        private int _polylineColorB = 0;

        /// <summary>
        /// Label scale stays text; it is copied from the file without parsing.
        /// </summary>
        private string _labelScale = "300";
        private int _polylineThickness = 1;
        private string _labelviewField = "Nothing";
        private int _labelsize = 15;
        /// <summary>
        /// When set, the next write replaces the label field with "JIBUN" and clears this flag.
        /// </summary>
        public bool checkField = false;
        private List<string> ALLOWED_EXTENTIONS = new List<string>();
        #endregion member
        public LayerController()
        {
        }
        public int MaxScale
        {
            get { return _maxScale; }
            set { _maxScale = value; }
        }

        public double MaxVisible
        {
            get { return _maxVisible; }
            set { _maxVisible = value; }
        }
        public int PolygonColorR
        {
            get { return _polygonColorR; }
            set { _polygonColorR = value; }
        }
        public int PolygonColorG
        {
            get { return _polygonColorG; }
            set { _polygonColorG = value; }
        }
        public int PolygonColorB
        {
            get { return _polygonColorB; }
            set { _polygonColorB = value; }
        }
        public int PolylineColorR
        {
            get { return _polylineColorR; }
            set { _polylineColorR = value; }
        }
        public int PolylineColorG
        {
            get { return _polylineColorG; }
            set { _polylineColorG = value; }
        }
        public int PolylineColorB
        {
            get { return _polylineColorB; }
            set { _polylineColorB = value; }
        }
        public int PolylineThickness
        {
            get { return _polylineThickness; }
            set { _polylineThickness = value; }
        }

        public string LabelViewField
        {
            get { return _labelviewField; }
            set { _labelviewField = value; }
        }
        public string LabelScale
        {
            get { return _labelScale; }
            set { _labelScale = value; }
        }
        public int LabelSize
        {
            get { return _labelsize; }
            set { _labelsize = value; }
        }
        /// <summary>
        /// Returns 0 when the file existed and loaded, -1 when it existed but was rejected and was
        /// overwritten from the current values, and -2 when it was missing and was created from the
        /// current values.
        /// </summary>
        public int LoadLayerSettings(string fpath)
        {
            string SETpath;
            SETpath = Path.ChangeExtension(fpath, SETTING_FILE_EXT);
            if (File.Exists(SETpath) == true)
            {
                if (LoadSettings(SETpath) != 0)
                {
                    CreateMSSFile(SETpath);
                    return -1;
                }
            }
            else
            {
                CreateMSSFile(SETpath);
                return -2;
            }
            return 0;
        }
        /// <summary>
        /// Always rewrites the file from the current values and returns 0.
        /// </summary>
        public int UpdateLayerSettings(string fpath)
        {
            string SETpath;
            SETpath = Path.ChangeExtension(fpath, SETTING_FILE_EXT);
            CreateMSSFile(SETpath);
            return 0;
        }

        /// <summary>
        /// Reads only the first line. Returns 0 when all eleven fields were applied and -1 for an
        /// empty file, a wrong field count or a field that does not parse as a number; in those
        /// cases no field is changed.
        /// </summary>
        private int LoadSettings(string fPath)
        {
            // FileShare.None opens the file exclusively; if another handle holds it, File.Open
            // throws an IOException that is not caught here.
            using (FileStream fs = File.Open(fPath, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                StreamReader sr = new StreamReader(fs);
                #region member
                string strbuff = sr.ReadLine();
                if (strbuff != null)
                {
                    // Example line: "0/255/255/255/0/0/0/1/Nothing/15/300". A label field that
                    // contains '/' changes the count, and the line is rejected.
                    string[] strarr = strbuff.Split('/');
                    if (strarr.Length == DATA_LENGTH)
                    {
                        double maxVisible;
                        int pgR, pgG, pgB, plR, plG, plB, thickness, labelsize;
                        try
                        {
                            // Every number is parsed into locals first, so a failure in any field
                            // leaves all members unchanged.
                            maxVisible = double.Parse(strarr[0]);
                            pgR = int.Parse(strarr[1]);
                            pgG = int.Parse(strarr[2]);
                            pgB = int.Parse(strarr[3]);
                            plR = int.Parse(strarr[4]);
                            plG = int.Parse(strarr[5]);
                            plB = int.Parse(strarr[6]);
                            thickness = int.Parse(strarr[7]);
                            // Field 9 is label size; fields 8 and 10 are taken as text.
                            labelsize = int.Parse(strarr[9]);
                        }
                        catch (FormatException)
                        {
                            return -1;
                        }
                        catch (OverflowException)
                        {
                            return -1;
                        }
                        _maxVisible = maxVisible;
                        _polygonColorR = pgR;
                        _polygonColorG = pgG;
                        _polygonColorB = pgB;
                        _polylineColorR = plR;
                        _polylineColorG = plG;
                        _polylineColorB = plB;
                        _polylineThickness = thickness;
                        _labelviewField = strarr[8];
                        _labelsize = labelsize;
                        _labelScale = strarr[10];
                        return 0;
                    }
                    return -1;
                }
                return -1;
                #endregion member
            }
        }

        private void CreateMSSFile(string SETpath)
        {
            if (checkField)
            {
                _labelviewField = "JIBUN";
                checkField = false;
            }
            // Any existing file is deleted before File.Create writes a new one.
            if (File.Exists(SETpath))
            {
                File.Delete(SETpath);
            }
            try
            {
                using (FileStream fs = File.Create(SETpath))
                {
                    // The field order here must match the parse order in LoadSettings; the
                    // defaults write "0/255/255/255/0/0/0/1/Nothing/15/300".
                    string data = _maxVisible + "/" + _polygonColorR + "/" + _polygonColorG + "/" + _polygonColorB + "/" + _polylineColorR + "/" + _polylineColorG + "/" + _polylineColorB + "/" + _polylineThickness + "/" + _labelviewField + "/" + _labelsize + "/"+_labelScale;
                    AddText(fs, data);
                }
            }
            catch (Exception ex)
            {
                // A write error is only shown; the read-back below still runs.
                MessageBox.Show(ex.ToString());
            }
            // The read-back result is discarded.
            LoadSettings(SETpath);         
        }

        private static void AddText(FileStream fs, string text)
        {
            // GetBytes emits no preamble, so the file has no byte-order mark even with the true
            // flag.
            byte[] info = new UTF8Encoding(true).GetBytes(text);
            fs.Write(info, 0, info.Length);
        }        
    }
}
