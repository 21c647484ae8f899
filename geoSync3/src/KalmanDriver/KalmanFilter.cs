/*
 * Exposes the native Kalman filter functions of KalmanFilter.dll through public static wrappers
 * that pass their arguments and results through unchanged. The library is loaded by P/Invoke on
 * the first call, so a missing DLL only surfaces then, as DllNotFoundException.
 */
using System;
using System.Runtime.InteropServices; 

namespace KalmanDriver
{
    class KalmanFilter
    {
		//general purpose kalman filter

        private const String _dllLocation = "KalmanFilter.dll";
        
        [DllImport(_dllLocation)]
        private static extern bool ActivateKalmanFilter();

        [DllImport(_dllLocation)]
        private static extern void ResetKalmanFilter();

        [DllImport(_dllLocation)]
        private static extern int GetKalmanFilter(double inX, double inY, double dT, int smoothness, out double outX, out double outY);

        public static bool ActivateKalmanFilter_CS()
        {
            return ActivateKalmanFilter();
        }

        public static void ResetKalmanFilter_CS()
        {
            ResetKalmanFilter();
        }

        /// <summary>
        /// outX and outY are whatever the native function writes; the int it returns is handed back
        /// unchanged without being checked here.
        /// </summary>
        public static int GetKalmanFilter_CS(double inX, double inY, double dT, int smoothness, out double outX, out double outY)
        {
            return GetKalmanFilter(inX, inY, dT, smoothness, out outX, out outY);
        }
    }
}
