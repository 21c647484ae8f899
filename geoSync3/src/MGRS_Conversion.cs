/*
 * Converts between geographic latitude/longitude in degrees and transverse Mercator grid
 * coordinates on an ellipsoid, and builds an MGRS-style grid reference string. GP2TM projects
 * forward with series in the longitude offset from the central meridian. TM2GP inverts it by first
 * iterating for the footpoint latitude. Both rebuild the same ellipsoid constants from the
 * semi-major axis a and the flattening f1, and both use the arc-length and curvature helpers.
 * GP2MGRS runs GP2TM and turns the resulting northing and easting into zone, band and 100 km
 * square letters from tables the constructor fills.
 */
using System;

namespace geoSync3
{
    class MGRS_Conversion
    {

        private double phi;
        private double lam;
        private double a;  //지구 중심부에서 적도까지의 반경
        private double f1;  //지구 편평율(몇 분의 1(주어짐) 또는 a,b값 기반 계산가능)
        private double x0;  //X 축 거리(m)
        private double y0;  //Y 축 거리(m)
        private double phi0;
        private double Lam0;
        private double ok;
        private double xn;
        private double ye;

        //GP2MGRS 변수 사용
        string[] strZD = new string[21];
        string[] strRow = new string[24];
        string[] strCol = new string[25];

        public MGRS_Conversion()
        {
            strZD[0] = "C";
            strZD[1] = "D";
            strZD[2] = "E";
            strZD[3] = "F";
            strZD[4] = "G";
            strZD[5] = "H";
            strZD[6] = "J";
            strZD[7] = "K";
            strZD[8] = "L";
            strZD[9] = "M";
            strZD[10] = "N";
            strZD[11] = "P";
            strZD[12] = "Q";
            strZD[13] = "R";
            strZD[14] = "S";
            strZD[15] = "T";
            strZD[16] = "U";
            strZD[17] = "V";
            strZD[18] = "W";
            strZD[19] = "X";
            // The last band letter is repeated so that latitudes from 80 up to 88 degrees, where
            // (phi + 80) / 8 floors to 20, still map to X.
            strZD[20] = "X";

            strRow[0] = "A";
            strRow[1] = "B";
            strRow[2] = "C";
            strRow[3] = "D";
            strRow[4] = "E";
            strRow[5] = "F";
            strRow[6] = "G";
            strRow[7] = "H";
            strRow[8] = "J";
            strRow[9] = "K";
            strRow[10] = "L";
            strRow[11] = "M";
            strRow[12] = "N";
            strRow[13] = "P";
            strRow[14] = "Q";
            strRow[15] = "R";
            strRow[16] = "S";
            strRow[17] = "T";
            strRow[18] = "U";
            strRow[19] = "V";
            strRow[20] = "W";
            strRow[21] = "X";
            strRow[22] = "Y";
            strRow[23] = "Z";

            strCol[0] = "A";
            strCol[1] = "B";
            strCol[2] = "C";
            strCol[3] = "D";
            strCol[4] = "E";
            strCol[5] = "F";
            strCol[6] = "G";
            strCol[7] = "H";
            strCol[8] = "J";
            strCol[9] = "K";
            strCol[10] = "L";
            strCol[11] = "M";
            strCol[12] = "N";
            strCol[13] = "P";
            strCol[14] = "Q";
            strCol[15] = "R";
            strCol[16] = "S";
            strCol[17] = "T";
            strCol[18] = "U";
            strCol[19] = "V";
            strCol[20] = "A";
            strCol[21] = "B";
            strCol[22] = "C";
            strCol[23] = "D";
            strCol[24] = "E";

        }

        /// <summary>
        /// All parameters are passed by reference, so the caller's xn and ye receive the projected
        /// coordinates from GP2TM. phi and lam are in degrees.
        /// </summary>
        public void GP2MGRS(ref double phi, ref double lam, ref double a,ref double f1, ref double x0, ref double y0, ref double phi0, ref double Lam0, ref double ok, ref double xn, ref double ye, out string MGRS)
        {
            try
            {
                GP2TM(ref phi, ref lam, ref a, ref f1, ref x0, ref y0, ref phi0, ref Lam0, ref ok, ref xn, ref ye);
                int nLong = Convert.ToInt32(Math.Floor((lam + 180) / 6 + 1));
                // A longitude of 180 gives zone 61, which wraps to 1.
                if (nLong > 60)
                    nLong -= 60;
                int nLat = Convert.ToInt32(Math.Floor((phi + 80) / 8));
                int x, y, i, yy;
                int mm, llll;
                double divX, divY;

                // Position of the zone inside an 18-degree group of three zones. lllMok (0, 1 or
                // 2, by integer division) picks which block of eight easting letters the zone
                // uses.
                int lll = Convert.ToInt32(Math.Floor((lam + 180) % 18));
                int lllMok = Convert.ToInt32(Math.Floor((double)(lll / 6)));
                string xxx;

                divY = ye / 100000;
                // llll is the easting remainder within its 100 km square, truncated to whole
                // units, and y is the count of whole 100 km units.
                llll = Convert.ToInt32(Math.Floor(ye - (Math.Floor(divY) * 100000)));

                y = Convert.ToInt32(Math.Floor(divY));

                //해석
                mm = lllMok * 8;
                y = mm + y;

                divX = xn / 100000;
                yy = Convert.ToInt32(Math.Floor(xn - (Math.Floor(divX) * 100000)));
                x = Convert.ToInt32(Math.Floor(divX));
                // Northing letters cycle every 20 squares, and even zones are offset by five
                // letters.
                x = x % 20;

                if (nLong % 2 == 0)    //짝수 일때
                    x = x + 5;

                // Trace, assuming the projection gives ye = 350000.5 and xn = 4100000 for phi =
                // 37, lam = 127. The zone is 52, and band index floor(117/8) = 14 gives S. 307 mod
                // 18 = 1, so the block is 0 and y = 3 selects strRow[2] = C. 41 mod 20 = 1, plus
                // 5, selects strCol[6] = G. The digits below then produce 52SCG5000000000.
                MGRS = (nLong).ToString() + strZD[nLat] + strRow[y - 1] + strCol[x];
                // Single-digit zones are zero-padded so the zone part is two characters.
                if (nLong < 10)
                    MGRS = "0" + MGRS.Trim();




                xxx = yy.ToString().Trim();
                if (xxx.Length < 5)
                {
                    int padX = 5 - xxx.Length;
                    for (i = 0; i < padX; i++)
                        xxx = "0" + xxx;
                }

                string yyy = llll.ToString().Trim();
                if (yyy.Length < 5)
                {
                    int padY = 5 - yyy.Length;
                    for (i = 0; i < padY; i++)
                        yyy = "0" + yyy;
                }

                // Five easting digits come before five northing digits, and both remainders are
                // left-padded with zeros, so 0 becomes 00000.
                MGRS += yyy + xxx;
            }
            catch (Exception)
            {
                // Any exception, such as an index outside a letter table when phi is below -80 or
                // the easting yields y = 0, returns this fixed message instead of a reference.
                MGRS = "비정상적인 좌표";
            }
        }

        /// <summary>
        /// Normalises the flattening: a value above 1 is taken as inverse flattening, so 298.257
        /// becomes about 0.0033528, while values of 1 or less pass through unchanged.
        /// </summary>
        public void check(ref double f)
        {

            if (f > 1)
                f = 1 / f;

        }

        /// <summary>
        /// Meridian arc length from the equator to latitude sphi in radians, as a sine series whose
        /// coefficients are the a1 to a5 computed in GP2TM and TM2GP.
        /// </summary>
        public double fnSPHTMD(double ap, double bp, double cp, double dp, double ep, double sphi)
        {
            double v;
            v = ap * sphi - bp * Math.Sin(2 * sphi) + cp * Math.Sin(4 * sphi) - dp * Math.Sin(6 * sphi) + ep * Math.Sin(8 * sphi);
            return v;
        }

        /// <summary>
        /// Radius of curvature in the prime vertical, a / sqrt(1 - es sin^2 sphi), where es is the
        /// first eccentricity squared.
        /// </summary>
        public double fnSPHSN(double a, double es, double sphi)
        {
            double v;
            v = a / Math.Sqrt(1 - (es * (Math.Pow(Math.Sin(sphi), 2))));
            return v;
        }

        /// <summary>
        /// Radius of curvature in the meridian, a(1 - es) / denom^3. TM2GP divides arc-length
        /// errors by it to step the latitude.
        /// </summary>
        private double fnSPHSR(double a, double es, double sphi)
        {
            double v;
            v = a * (1 - es) / Math.Pow(fnDENOM(es, sphi), 3);
            return v;
        }

        private double fnDENOM(double es, double sphi)
        {
            double v;
            v = Math.Sqrt(1 - (es * (Math.Pow(Math.Sin(sphi), 2))));
            return v;
        }
        public void GP2TM(ref double phi, ref double lam, ref double a, ref double f1, ref double x0, ref double y0, ref double phi0, ref double Lam0, ref double ok, ref double xn, ref double ye)
        {
            double e, f, g, h;
            double b;
            double es;
            double k1;
            double r1;
            double a1, a2, a3, a4, a5;
            // y0 is the false easting added to ye, while x0 is the false northing added to xn.
            double jj = y0;
            b = f1;
            check(ref b);

            // atan(1) is pi/4, so angleUnit is pi/180 and converts degrees to radians.
            double angleUnit = Math.Atan(1) / 45;

            e = phi * angleUnit;  //입력된 위도의 라디안값
            f = lam * angleUnit;  //입력된 경도의 라디안값
            g = phi0 * angleUnit; //최초 기준점 위도 라디안값
            h = Lam0 * angleUnit; //최초 기준점 경도 라디안값
            // b is the flattening after check, so k is the inverse flattening and r = a(1 - f) is
            // the semi-minor axis. es and k1 are the first and second eccentricities squared, and
            // r1 is the third flattening behind a1 to a5.
            double k = 1 / b;
            double r = a * (k - 1) / k;
            es = (Math.Pow(a, 2) - Math.Pow(r, 2)) / Math.Pow(a, 2);
            k1 = (Math.Pow(a, 2) - Math.Pow(r, 2)) / Math.Pow(r, 2);
            r1 = (a - r) / (a + r);
            a1 = a * (1 - r1 + 5 * (Math.Pow(r1, 2) - Math.Pow(r1, 3)) / 4 + 81 * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 64);
            a2 = 3 * a * (r1 - Math.Pow(r1, 2) + 7 * (Math.Pow(r1, 3) - Math.Pow(r1, 4)) / 8 + 55 * Math.Pow(r1, 5) / 64) / 2;
            a3 = 15 * a * (Math.Pow(r1, 2) - Math.Pow(r1, 3) + 3 * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 4) / 16;
            a4 = 35 * a * (Math.Pow(r1, 3) - Math.Pow(r1, 4) + 11 * Math.Pow(r1, 5) / 16) / 48;
            a5 = 315 * a * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 512;
            double al = f - h;
            double v, w, t, nn, ss, si;
            // m02 is the scaled arc length at the origin latitude, subtracted so the northing is
            // measured from phi0.
            double m0 = fnSPHTMD(a1, a2, a3, a4, a5, g);
            double m02 = m0 * ok;
            v = Math.Sin(e);
            w = Math.Cos(e);
            t = v / w;
            nn = k1 * Math.Pow(w, 2);
            ss = fnSPHSN(a, es, e);
            si = fnSPHTMD(a1, a2, a3, a4, a5, e);
            double m;
            double m1 = si * ok;
            double m2 = ss * v * w * ok / 2;
            double m3 = ss * v * Math.Pow(w, 3) * ok * (5 - Math.Pow(t, 2) + 9 * nn + 4 * Math.Pow(nn, 2)) / 24;
            double m4 = ss * v * Math.Pow(w, 5) * ok * (61 - 58 * Math.Pow(t, 2) + Math.Pow(t, 4) + 270 * nn - 330 * Math.Pow(t, 2) * nn + 445 * Math.Pow(nn, 2) + 324 * Math.Pow(nn, 3) - 680 * Math.Pow(t, 2) * Math.Pow(nn, 2) + 88 * Math.Pow(nn, 4) - 600 * Math.Pow(t, 2) * Math.Pow(nn, 3) - 192 * Math.Pow(t, 2) * Math.Pow(nn, 4)) / 720;
            double m5 = ss * v * Math.Pow(w, 7) * ok * (1385 - 3111 * Math.Pow(t, 2) + 543 * Math.Pow(t, 4) - Math.Pow(t, 6)) / 40320;
            // Northing series in even powers of the longitude offset al (radians) up to al^8, each
            // term scaled by the central scale factor ok.
            m = (m1 + Math.Pow(al, 2) * m2 + Math.Pow(al, 4) * m3 + Math.Pow(al, 6) * m4 + Math.Pow(al, 8) * m5);
            xn = m - m02 + x0;

            double n1 = ss * w * ok;
            double n2 = ss * Math.Pow(w, 3) * ok * (1 - Math.Pow(t, 2) + nn) / 6;
            double n3 = ss * Math.Pow(w, 5) * ok * (5 - 18 * Math.Pow(t, 2) + Math.Pow(t, 4) + 14 * nn - 58 * Math.Pow(t, 2) * nn + 13 * Math.Pow(nn, 2) + 4 * Math.Pow(nn, 3) - 64 * Math.Pow(t, 2) * Math.Pow(nn, 2) - 24 * Math.Pow(t, 2) * Math.Pow(nn, 3)) / 120;
            double n4 = ss * Math.Pow(w, 7) * ok * (61 - 479 * Math.Pow(t, 2) + 179 * Math.Pow(t, 4) - Math.Pow(t, 6)) / 5040;
            // Easting series in odd powers of al up to al^7. At al = 0 the point lies on the
            // central meridian and ye equals y0.
            ye = jj + al * n1 + Math.Pow(al, 3) * n2 + Math.Pow(al, 5) * n3 + Math.Pow(al, 7) * n4;


        }

        public void TM2GP(ref double xn, ref double ye, ref double a, ref double f1, ref double x0, ref double y0, ref double phi0, ref double Lam0, ref double ok, out double phi, out double lam)
        {
            double g, h;
            double b, es, k1, r;
            double r1, a1, a2, a3, a4, a5;
            double jj;
            b = f1;
            check(ref b);
            jj = y0;
            double angleUnit = Math.Atan(1) / 45;

            g = phi0 * angleUnit;
            h = Lam0 * angleUnit;
            double k = 1 / b;
            r = a * (k - 1) / k;
            es = (Math.Pow(a, 2) - Math.Pow(r, 2)) / Math.Pow(a, 2);
            k1 = (Math.Pow(a, 2) - Math.Pow(r, 2)) / Math.Pow(r, 2);
            r1 = (a - r) / (a + r);
            a1 = a * (1 - r1 + 5 * (Math.Pow(r1, 2) - Math.Pow(r1, 3)) / 4 + 81 * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 64);
            a2 = 3 * a * (r1 - Math.Pow(r1, 2) + 7 * (Math.Pow(r1, 3) - Math.Pow(r1, 4)) / 8 + 55 * Math.Pow(r1, 5) / 64) / 2;
            a3 = 15 * a * (Math.Pow(r1, 2) - Math.Pow(r1, 3) + 3 * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 4) / 16;
            a4 = 35 * a * (Math.Pow(r1, 3) - Math.Pow(r1, 4) + 11 * Math.Pow(r1, 5) / 16) / 48;
            a5 = 315 * a * (Math.Pow(r1, 4) - Math.Pow(r1, 5)) / 512;
            double m0, m02, fphi, AL, v, w, t, nn, ss, sphir;
            double at;
            double tmd;
            double b1a, b3a, b4a, b5a, c2a, c3a, c4a, c5a;
            double l;
            m0 = fnSPHTMD(a1, a2, a3, a4, a5, g);
            m02 = m0 * ok;
            // Removing the false northing and the scale factor leaves the true meridian arc length
            // fphi from the equator.
            double shift = xn + m02 - x0;
            fphi = shift / ok;

            // Starts from the arc length divided by the equatorial meridian radius, then refines
            // five times by arc error over local meridian radius. The count is fixed and no
            // convergence test is made.
            sphir = fnSPHSR(a, es, 0);
            at = fphi / sphir;
            for (int i = 0; i < 5; i++)
            {
                tmd = fnSPHTMD(a1, a2, a3, a4, a5, at);
                sphir = fnSPHSR(a, es, at);
                at = at + (fphi - tmd) / sphir;
            }
            sphir = fnSPHSR(a, es, at);
            ss = fnSPHSN(a, es, at);
            v = Math.Sin(at);
            w = Math.Cos(at);
            t = v / w;
            nn = k1 * Math.Pow(w, 2);
            // AL is the easting offset in ground units. The b and c coefficients divide by
            // matching powers of ss and ok, so each term comes out in radians.
            AL = ye - jj;
            b1a = t / (2 * sphir * ss * Math.Pow(ok, 2));
            b3a = t * (5 + 3 * Math.Pow(t, 2) + nn - 4 * Math.Pow(nn, 2) - 9 * Math.Pow(t, 2) * nn) / (24 * sphir * Math.Pow(ss, 3) * Math.Pow(ok, 4));
            b4a = t * (61 + 90 * Math.Pow(t, 2) + 46 * nn + 45 * Math.Pow(t, 4) - 252 * Math.Pow(t, 2) * nn - 3 * Math.Pow(nn, 2) + 100 * Math.Pow(nn, 3) - 66 * Math.Pow(t, 2) * Math.Pow(nn, 2) - 90 * Math.Pow(t, 4) * nn + 88 * Math.Pow(nn, 4) + 225 * Math.Pow(t, 4) * Math.Pow(nn, 2) + 84 * Math.Pow(t, 2) * Math.Pow(nn, 3) - 192 * Math.Pow(t, 2) * Math.Pow(nn, 4)) / (720 * sphir * Math.Pow(ss, 5) * Math.Pow(ok, 6));
            b5a = t * (1385 + 3633 * Math.Pow(t, 2) + 4095 * Math.Pow(t, 4) + 1575 * Math.Pow(t, 6)) / (40320 * sphir * Math.Pow(ss, 7) * Math.Pow(ok, 8));
            phi = at - Math.Pow(AL, 2) * b1a + Math.Pow(AL, 4) * b3a - Math.Pow(AL, 6) * b4a + Math.Pow(AL, 8) * b5a;

            c2a = 1 / (ss * w * ok);
            c3a = (1 + 2 * Math.Pow(t, 2) + nn) / (6 * Math.Pow(ss, 3) * w * Math.Pow(ok, 3));
            c4a = (5 + 6 * nn + 28 * Math.Pow(t, 2) - 3 * Math.Pow(nn, 2) + 8 * Math.Pow(t, 2) * nn + 24 * Math.Pow(t, 4) - 4 * Math.Pow(nn, 3) + 4 * Math.Pow(t, 2) * Math.Pow(nn, 2) + 24 * Math.Pow(t, 2) * Math.Pow(nn, 3)) / (120 * Math.Pow(ss, 5) * w * Math.Pow(ok, 5));
            c5a = (61 + 662 * Math.Pow(t, 2) + 1320 * Math.Pow(t, 4) + 720 * Math.Pow(t, 6)) / (5040 * Math.Pow(ss, 7) * w * Math.Pow(ok, 7));
            l = AL * c2a - Math.Pow(AL, 3) * c3a + Math.Pow(AL, 5) * c4a - Math.Pow(AL, 7) * c5a;
            // Longitude is the origin meridian plus the odd-power series, and both results are
            // converted back to degrees.
            lam = h + l;
            phi = phi / angleUnit;
            lam = lam / angleUnit;
        }
    }
}
