using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace geoGPS
{
    /// <summary>
    /// The survey log "&lt;project&gt;.ssf" beside the project: a plain-text record of every fix
    /// received while it is open, grouped into features. A feature opens with the first fix after
    /// the file is started or after EndFeature, and PauseFeature suspends the logging.
    /// Lines: "SSF,&lt;start UTC&gt;", "FEATURE,&lt;n&gt;", "P,&lt;GPS time&gt;,lat,lon,alt,x,y,z,quality,sats,pdop,accuracy",
    /// "PAUSE", "RESUME", "END FEATURE,&lt;n&gt;,&lt;points&gt;", "END".
    /// </summary>
    internal class SSFLog
    {
        StreamWriter writer;
        int feature;
        int points;
        bool open;
        public bool Paused;

        public void Initialize(string path)
        {
            End();
            writer = new StreamWriter(path, true, new UTF8Encoding(false));
            writer.WriteLine("SSF," + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
            writer.Flush();
            feature = 0;
            open = false;
            Paused = false;
        }

        public void Fix(string time, double lat, double lon, double alt, double x, double y, double z,
            int quality, int sats, double pdop, double accuracy)
        {
            if (writer == null || Paused)
                return;
            if (!open)
            {
                feature++;
                points = 0;
                open = true;
                writer.WriteLine("FEATURE," + feature);
            }
            points++;
            writer.WriteLine(string.Format(CultureInfo.InvariantCulture,
                "P,{0},{1:F8},{2:F8},{3:F3},{4:F3},{5:F3},{6:F3},{7},{8},{9:F1},{10:F2}",
                time, lat, lon, alt, x, y, z, quality, sats, pdop, accuracy));
            writer.Flush();
        }

        public void Pause()
        {
            Paused = !Paused;
            if (writer != null)
            {
                writer.WriteLine(Paused ? "PAUSE" : "RESUME");
                writer.Flush();
            }
        }

        public void EndFeature()
        {
            if (writer == null || !open)
                return;
            writer.WriteLine("END FEATURE," + feature + "," + points);
            writer.Flush();
            open = false;
        }

        public void End()
        {
            if (writer == null)
                return;
            EndFeature();
            writer.WriteLine("END");
            writer.Close();
            writer = null;
        }
    }
}
