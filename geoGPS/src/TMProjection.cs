/*
 * Converts between WGS84 latitude/longitude and Transverse Mercator easting/northing for the fixed
 * list of grids that the coordinate setting selects by index. Forward first moves a WGS84 point
 * onto the Bessel datum when the grid needs it, then applies the series projection on the grid's
 * own ellipsoid. Inverse runs the inverse series and then moves the result back. Each datum shift
 * passes through geocentric XYZ at zero height, applies a seven-parameter frame transformation
 * about a pivot, and iterates back to latitude/longitude on the other ellipsoid. Heights are
 * dropped throughout.
 */
using System;

namespace geoGPS
{
    /// <summary>
    /// One selectable grid: a Transverse Mercator belt on an ellipsoid, with the datum shift
    /// from WGS84 where the grid's datum is not WGS84/ITRF (Korean 1985, Bessel).
    /// Parameters are the EPSG-published ones (Korea 2000 belts 2010: EPSG 5185-5188;
    /// Korean 1985 modified belts: EPSG 5173, 5174, 5176, 5177, with the EPSG transformation
    /// "Korean 1985 to WGS 84 (1)", a Molodensky-Badekas coordinate-frame transformation).
    /// </summary>
    internal class TMProjection
    {
        public readonly string SystemName;
        public readonly string ZoneName;
        /// <summary>
        /// a is the semimajor axis in metres, f the flattening, lat0/lon0 the origin in degrees, k0
        /// the central scale factor, and fe/fn the false easting and northing in metres.
        /// </summary>
        readonly double a, f, lat0, lon0, k0, fe, fn;
        /// <summary>
        /// True for the Bessel grids, whose datum must be shifted to and from WGS84.
        /// </summary>
        readonly bool shift;

        // Korean 1985 -> WGS 84 (EPSG): translations in m, rotations in arc-seconds
        // (coordinate frame), scale in ppm, pivot point in m (Bessel ECEF).
        const double TX = -145.907, TY = 505.034, TZ = 685.756;
        const double RX = -1.162, RY = 2.347, RZ = 1.592, DS = 6.342;
        const double PX = -3159521.31, PY = 4068151.32, PZ = 3748113.85;

        /// <summary>
        /// WGS84 ellipsoid, used on the WGS side of both datum shifts.
        /// </summary>
        const double WGS_A = 6378137.0, WGS_F = 1 / 298.257223563;

        public TMProjection(string systemName, string zoneName, double a, double invf,
            double lat0, double lon0, double k0, double fe, double fn, bool shift)
        {
            SystemName = systemName;
            ZoneName = zoneName;
            this.a = a;
            // Stored as flattening; for example, an inverse flattening of 298.257222101 gives f ≈
            // 0.0033528.
            this.f = 1 / invf;
            this.lat0 = lat0;
            this.lon0 = lon0;
            this.k0 = k0;
            this.fe = fe;
            this.fn = fn;
            this.shift = shift;
        }

        const double BESSEL_A = 6377397.155, BESSEL_INVF = 299.1528128;
        const double GRS80_A = 6378137.0, GRS80_INVF = 298.257222101;
        /// <summary>
        /// 10.405 arc-seconds expressed in degrees (≈ 0.0028903°), added to every Bessel central
        /// meridian, so the first Bessel grid uses 127.0028903°. The grid order matches the
        /// CoordSelect packing: index = (system - 1) * 4 + origin.
        /// </summary>
        const double MOD = 10.405 / 3600.0;

        /// <summary>The grids in CoordSelect order (CoordSelect = index; -1 = latitude/longitude).</summary>
        public static readonly TMProjection[] Grids = new TMProjection[]
        {
            new TMProjection("GRS80", "중부원점", GRS80_A, GRS80_INVF, 38, 127, 1, 200000, 600000, false),
            new TMProjection("GRS80", "서부원점", GRS80_A, GRS80_INVF, 38, 125, 1, 200000, 600000, false),
            new TMProjection("GRS80", "동부원점", GRS80_A, GRS80_INVF, 38, 129, 1, 200000, 600000, false),
            new TMProjection("GRS80", "동해원점", GRS80_A, GRS80_INVF, 38, 131, 1, 200000, 600000, false),
            new TMProjection("Bessel", "중부원점", BESSEL_A, BESSEL_INVF, 38, 127 + MOD, 1, 200000, 500000, true),
            new TMProjection("Bessel", "서부원점", BESSEL_A, BESSEL_INVF, 38, 125 + MOD, 1, 200000, 500000, true),
            new TMProjection("Bessel", "동부원점", BESSEL_A, BESSEL_INVF, 38, 129 + MOD, 1, 200000, 500000, true),
            new TMProjection("Bessel", "동해원점", BESSEL_A, BESSEL_INVF, 38, 131 + MOD, 1, 200000, 500000, true),
        };

        static double Rad(double d) { return d * Math.PI / 180.0; }
        static double Deg(double r) { return r * 180.0 / Math.PI; }

        /// <summary>
        /// Meridian distance in metres from the equator to latitude phi (radians), as a series in
        /// e², e⁴ and e⁶; phi = 0 gives 0. Forward and Inverse subtract the value at lat0, so
        /// northings count from the grid origin.
        /// </summary>
        double MeridianArc(double phi)
        {
            double e2 = f * (2 - f), e4 = e2 * e2, e6 = e4 * e2;
            return a * ((1 - e2 / 4 - 3 * e4 / 64 - 5 * e6 / 256) * phi
                - (3 * e2 / 8 + 3 * e4 / 32 + 45 * e6 / 1024) * Math.Sin(2 * phi)
                + (15 * e4 / 256 + 45 * e6 / 1024) * Math.Sin(4 * phi)
                - (35 * e6 / 3072) * Math.Sin(6 * phi));
        }

        /// <summary>WGS84 latitude/longitude (degrees) to grid easting/northing (m).</summary>
        public void Forward(double latWgs, double lonWgs, out double x, out double y)
        {
            double lat = latWgs, lon = lonWgs;
            // Only Bessel grids convert the input to the local datum; GRS80 grids project the
            // WGS84 values directly.
            if (shift)
                WgsToLocal(ref lat, ref lon);
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            double phi = Rad(lat), s = Math.Sin(phi), c = Math.Cos(phi), t = Math.Tan(phi);
            double N = a / Math.Sqrt(1 - e2 * s * s);
            // A is the longitude difference in radians scaled by cos(latitude). At lon = lon0, A =
            // 0, so x = fe exactly and y = fn + k0 * (M - M0). At the origin itself, the first
            // GRS80 grid gives (200000, 600000).
            double T = t * t, C = ep2 * c * c, A = Rad(lon - lon0) * c;
            double M = MeridianArc(phi), M0 = MeridianArc(Rad(lat0));
            x = fe + k0 * N * (A + (1 - T + C) * Math.Pow(A, 3) / 6
                + (5 - 18 * T + T * T + 72 * C - 58 * ep2) * Math.Pow(A, 5) / 120);
            y = fn + k0 * (M - M0 + N * t * (A * A / 2 + (5 - T + 9 * C + 4 * C * C) * Math.Pow(A, 4) / 24
                + (61 - 58 * T + T * T + 600 * C - 330 * ep2) * Math.Pow(A, 6) / 720));
        }

        /// <summary>Grid easting/northing (m) to WGS84 latitude/longitude (degrees).</summary>
        public void Inverse(double x, double y, out double latWgs, out double lonWgs)
        {
            double e2 = f * (2 - f), ep2 = e2 / (1 - e2);
            // Meridian distance of the footpoint: the origin's arc plus the northing offset
            // divided by the scale factor.
            double M = MeridianArc(Rad(lat0)) + (y - fn) / k0;
            double mu = M / (a * (1 - e2 / 4 - 3 * e2 * e2 / 64 - 5 * e2 * e2 * e2 / 256));
            double e1 = (1 - Math.Sqrt(1 - e2)) / (1 + Math.Sqrt(1 - e2));
            // Footpoint latitude from the rectifying latitude mu, by a series in e1 up to
            // sin(8mu).
            double phi1 = mu + (3 * e1 / 2 - 27 * Math.Pow(e1, 3) / 32) * Math.Sin(2 * mu)
                + (21 * e1 * e1 / 16 - 55 * Math.Pow(e1, 4) / 32) * Math.Sin(4 * mu)
                + (151 * Math.Pow(e1, 3) / 96) * Math.Sin(6 * mu)
                + (1097 * Math.Pow(e1, 4) / 512) * Math.Sin(8 * mu);
            double s = Math.Sin(phi1), c = Math.Cos(phi1), t = Math.Tan(phi1);
            double C1 = ep2 * c * c, T1 = t * t;
            double N1 = a / Math.Sqrt(1 - e2 * s * s);
            double R1 = a * (1 - e2) / Math.Pow(1 - e2 * s * s, 1.5);
            // D is the easting offset relative to the prime-vertical radius. At x = fe, D = 0, so
            // the latitude is the footpoint latitude and the longitude is lon0 exactly.
            double D = (x - fe) / (N1 * k0);
            double lat = phi1 - (N1 * t / R1) * (D * D / 2
                - (5 + 3 * T1 + 10 * C1 - 4 * C1 * C1 - 9 * ep2) * Math.Pow(D, 4) / 24
                + (61 + 90 * T1 + 298 * C1 + 45 * T1 * T1 - 252 * ep2 - 3 * C1 * C1) * Math.Pow(D, 6) / 720);
            double lon = (D - (1 + 2 * T1 + C1) * Math.Pow(D, 3) / 6
                + (5 - 2 * C1 + 28 * T1 - 3 * C1 * C1 + 8 * ep2 + 24 * T1 * T1) * Math.Pow(D, 5) / 120) / c;
            latWgs = Deg(lat);
            // lon0 is in degrees, so it is added after the radian correction is converted.
            lonWgs = lon0 + Deg(lon);
            // The inverse series yields Bessel coordinates on these grids, so they are shifted to
            // WGS84 last, reversing the order used in Forward.
            if (shift)
                LocalToWgs(ref latWgs, ref lonWgs);
        }

        static void ToEcef(double a, double f, double lat, double lon, out double X, out double Y, out double Z)
        {
            double e2 = f * (2 - f), p = Rad(lat), l = Rad(lon);
            double N = a / Math.Sqrt(1 - e2 * Math.Sin(p) * Math.Sin(p));
            X = N * Math.Cos(p) * Math.Cos(l);
            Y = N * Math.Cos(p) * Math.Sin(l);
            // Height is taken as 0, which is why Z uses N(1 - e²) with no h term.
            Z = N * (1 - e2) * Math.Sin(p);
        }

        static void FromEcef(double a, double f, double X, double Y, double Z, out double lat, out double lon)
        {
            double e2 = f * (2 - f), p = Math.Sqrt(X * X + Y * Y);
            // The start guess treats the point as lying on the ellipsoid surface; each pass
            // recomputes N and the height h from it and refines phi.
            double phi = Math.Atan2(Z, p * (1 - e2));
            // A fixed ten passes, with no convergence test; the longitude does not need iterating
            // and comes straight from Atan2(Y, X).
            for (int i = 0; i < 10; i++)
            {
                double N = a / Math.Sqrt(1 - e2 * Math.Sin(phi) * Math.Sin(phi));
                double h = p / Math.Cos(phi) - N;
                phi = Math.Atan2(Z, p * (1 - e2 * N / (N + h)));
            }
            lat = Deg(phi);
            lon = Deg(Math.Atan2(Y, X));
        }

        // Korean 1985 (Bessel) -> WGS 84, heights taken as 0 on each ellipsoid.
        void LocalToWgs(ref double lat, ref double lon)
        {
            double X, Y, Z;
            ToEcef(a, f, lat, lon, out X, out Y, out Z);
            // Rotations are converted from arc-seconds to radians and the ppm scale into a factor;
            // for example, DS = 6.342 gives m = 1.000006342.
            double sec = Math.PI / 180 / 3600, rx = RX * sec, ry = RY * sec, rz = RZ * sec, m = 1 + DS * 1e-6;
            // Coordinates are taken relative to the pivot so that rotation and scale act about
            // that point, not about the earth's centre.
            double dx = X - PX, dy = Y - PY, dz = Z - PZ;
            double X2 = PX + TX + m * (dx + rz * dy - ry * dz);
            double Y2 = PY + TY + m * (-rz * dx + dy + rx * dz);
            double Z2 = PZ + TZ + m * (ry * dx - rx * dy + dz);
            FromEcef(WGS_A, WGS_F, X2, Y2, Z2, out lat, out lon);
        }

        // WGS 84 -> Korean 1985 (Bessel): the inverse of LocalToWgs (transposed small rotation).
        void WgsToLocal(ref double lat, ref double lon)
        {
            double X, Y, Z;
            ToEcef(WGS_A, WGS_F, lat, lon, out X, out Y, out Z);
            double sec = Math.PI / 180 / 3600, rx = RX * sec, ry = RY * sec, rz = RZ * sec, m = 1 + DS * 1e-6;
            // Translation and scale are removed first, so the rotation below acts on the same
            // pivot-relative vector as in LocalToWgs.
            double dx = (X - PX - TX) / m, dy = (Y - PY - TY) / m, dz = (Z - PZ - TZ) / m;
            double X2 = PX + dx - rz * dy + ry * dz;
            double Y2 = PY + rz * dx + dy - rx * dz;
            double Z2 = PZ - ry * dx + rx * dy + dz;
            FromEcef(a, f, X2, Y2, Z2, out lat, out lon);
        }
    }
}
