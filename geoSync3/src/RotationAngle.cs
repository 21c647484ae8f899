/*
 * Turns a stream of positions into turning angles, keeping the previous point in fields between
 * calls, so each instance follows one track. The first call only stores the point and returns 0.
 * Later calls measure the angle from the previous point to the new one. Angles smaller in size
 * than half of LimitAngle are reported as 0, which filters out small jitter.
 */
using System;

namespace geoSync3
{
    class RotationAngle
    {
        private int _cnt = 0;
        private double _degAngle;
        private double _degLimitAngle = 90.0;
        private double dX, dY, dExX, dExY;
        public RotationAngle()
        {
            _cnt = 0;
        }
        /// <summary>
        /// The setter keeps the absolute value, so a negative limit acts as its size; with the
        /// default of 90, turns under 45 degrees give 0.
        /// </summary>
        public double LimitAngle
        {
            get
            {
                return _degLimitAngle;
            }
            set
            {
                _degLimitAngle = Math.Abs(value);
            }
        }
        /// <summary>
        /// Measures the turn against the direction from the previous point to its perpendicular
        /// foot on the line through (dA0,dB0) and (dA1,dB1). Negative results are mapped into
        /// 180–360, so -90 becomes 270.
        /// </summary>
        public double GetAngleByScreen(double x, double y, double dA0, double dB0, double dA1, double dB1)
        {
            if (_cnt == 0)
            {
                dX = x; dY = y; _cnt++; return 0.0;
            }
            else
            {
                _degAngle = GetAngle(dX, dY, x, y, dA0, dB0, dA1, dB1);
                dExX = dX; dExY = dY;
                dX = x; dY = y;
                if (Math.Abs(_degAngle) >= _degLimitAngle / 2.0)
                {
                    if (_degAngle < 0.0)
                        return 360.0 + _degAngle;
                    else return _degAngle;
                }
                else
                    return 0.0;
            }
        }
        /// <summary>
        /// Shares _cnt, dX and dY with GetAngleByScreen, so calling both on one instance mixes
        /// their history. The second call returns the angle of the absolute X and Y steps, which
        /// lies in 0–90. Later calls return the signed turn between the last segment and the new
        /// one.
        /// </summary>
        private double GetAngle(double x, double y)
        {
            if (_cnt == 0)
            {
                dExX = x; dExY = y; _cnt++; return 0.0;
            }
            else if (_cnt == 1)
            {
                _cnt++;
                dX = x; dY = y;
                _degAngle = Math.Atan2(Math.Abs(dY - dExY), Math.Abs(dX - dExX));
                return _degAngle * 180.0 / Math.PI;
            }
            else
            {
                _degAngle = GetAngle(dExX, dExY, dX, dY, x, y);
                dExX = dX; dExY = dY;
                dX = x; dY = y;
                if (Math.Abs(_degAngle) >= _degLimitAngle / 2.0)
                    return _degAngle;
                else
                    return 0.0;
            }
        }
        /// <summary>
        /// Rotates the vector from point 0 to point 2 into a frame whose +x axis points from point
        /// 0 to point 1, then takes atan2. The result is in (-180,180]; for example
        /// (0,0),(1,0),(0,1) gives 90.
        /// </summary>
        private double GetAngle(double dX0, double dY0, double dX1, double dY1, double dX2, double dY2)//以（dX0，dY0）为基点
        {
            double dbC;
            double dbD;
            double dbE;       //辐角（弧度）

            dbC = Math.Atan2(dY1 - dY0, dX1 - dX0);
            dbD = (dX2 - dX0) * Math.Cos(-dbC) - (dY2 - dY0) * Math.Sin(-dbC);
            dbE = (dX2 - dX0) * Math.Sin(-dbC) + (dY2 - dY0) * Math.Cos(-dbC);

            //用反切函数求旋转角度
            double a;
            a = Math.Atan2(dbE, dbD);

            return a * 180.0 / Math.PI;
        }

        private double GetAngle(double dX0, double dY0, double dX1, double dY1, double dA0, double dB0, double dA1, double dB1)//以（dX0，dY0）为基点
        {
            double dbC;
            double dbD;
            double dbE;       //辐角（弧度）
            // Finds the foot of the perpendicular from (dX0,dY0) onto the line y = dB0 + k(x −
            // dA0). A vertical line makes k infinite or NaN, so the branch below replaces the foot
            // with (dA0, dY0). Example: with the line x = 5 and base (0,0), the foot is (5,0), and
            // a move to (0,3) gives 90.
            double k = (dB0 - dB1) / (dA0 - dA1);
            double dX00 = (k * k * dA0 - k * dB0 + dX0 + k * dY0) / (1 + k * k);
            double dY00 = (k * k * dY0 + k * dX0 + dB0 - k * dA0) / (1 + k * k);
            if (dA0 == dA1)
            {
                dX00 = dA0; dY00 = dY0;
            }

            dbC = Math.Atan2(dY00 - dY0, dX00 - dX0);
            dbD = (dX1 - dX0) * Math.Cos(-dbC) - (dY1 - dY0) * Math.Sin(-dbC);
            dbE = (dX1 - dX0) * Math.Sin(-dbC) + (dY1 - dY0) * Math.Cos(-dbC);

            //用反切函数求旋转角度
            double a;
            a = Math.Atan2(dbE, dbD);

            // A move pointing straight away from the line (about ±180 degrees) is reported as 0,
            // the same as no turn.
            if (Math.Abs((Math.Abs(a) - Math.PI)) < 0.00001)
            {
                a = 0.00;
            }

            return a * 180.0 / Math.PI;

        }
    }
}
