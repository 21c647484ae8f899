/*
 * Declares what a skyplot component exposes: read-write text, numeric and flag settings, and
 * methods that push in satellite, PDOP, position and velocity values. It has no access modifier,
 * so it is internal to the assembly.
 */
using System;

namespace geoSkyplot
{
    interface SkyplotInterface
    {
        String AltitudeText
        {
            get;
            set;
        }

        String LatitudeText
        {
            get;
            set;
        }

        String LongitudeText
        {
            get;
            set;
        }

        Double MagneticDeclination
        {
            get; 
            set;
        } 

        Double MinimumElevationAngleMask
        {
            get; 
            set;
        }

        Boolean ShowPositionAndPDOP
        {
            get;
            set;
        }

        void BeginConstellationupdate();

        void EndConstellationUpdate();

        /// <summary>
        /// Takes the same six values as the Satellite constructor, but with the SNR after the
        /// azimuth instead of before it.
        /// </summary>
        void SetNewConstellationInformation(String prn, Double elevationAngel, Double azimuth, Double l1SNR, Boolean isUsed, Boolean isUsable);
        
        void SetNewPDOP(Double pDOP);
        
        void SetNewPosition(Double latitude, Double longitude, Double altitude);
        
        void SetVelocity(Double course, Double speed);
    }
}
