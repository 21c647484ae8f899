/*
 * Loads the file once, when constructed, into a dictionary. The typed Get overloads look a key up
 * there and parse it with the invariant culture, falling back to the given default when the key is
 * missing or does not parse. Set changes only the dictionary until Save rewrites the whole file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace geoGPS
{
    /// <summary>
    /// The receiver library's settings file: "geoGPS.ini" beside geoGPS.dll, one "key=value"
    /// line per setting (UTF-8). Each settings dialog writes its keys here when confirmed, and
    /// GPSConnection reads them at construction.
    /// </summary>
    internal class GPSSettings
    {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        readonly string path;

        public GPSSettings()
        {
            path = Path.Combine(Path.GetDirectoryName(typeof(GPSSettings).Assembly.Location), "geoGPS.ini");
            if (!File.Exists(path))
                return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                int i = line.IndexOf('=');
                // Lines with no '=' or with '=' first are skipped; keys and values are trimmed,
                // and a repeated key keeps its last value.
                if (i > 0)
                    values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
            }
        }

        public string Get(string key, string def)
        {
            string v;
            return values.TryGetValue(key, out v) ? v : def;
        }

        public double Get(string key, double def)
        {
            double d;
            return double.TryParse(Get(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : def;
        }

        public int Get(string key, int def)
        {
            int n;
            return int.TryParse(Get(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : def;
        }

        public bool Get(string key, bool def)
        {
            string v = Get(key, "");
            // Empty or missing gives the default; "1" or "true" in any case gives true, and any
            // other text gives false.
            return v == "" ? def : v == "1" || v.ToLower() == "true";
        }

        public void Set(string key, object value)
        {
            // Formats with the invariant culture so that doubles read back by the invariant parse
            // above, e.g. 1.5 is stored as "1.5", never "1,5".
            values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in values)
                sb.Append(kv.Key).Append('=').Append(kv.Value).Append("\n");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }
}
