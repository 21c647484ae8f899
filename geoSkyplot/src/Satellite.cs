/*
 * Holds the readings for one satellite. Every value is fixed at construction except a pair of
 * integer coordinates that any caller may overwrite. Only code in the same assembly can create an
 * instance, because the constructor is internal.
 */
namespace geoSkyplot
{
    public class Satellite
    {
        private string pRN;
        private double elevationAngle;
        private double sNR;
        private double azimuth;
        private bool isUsed;
        private bool isUsable;
        private int xpos;
        private int ypos;

        /// <summary>
        /// Assigns through the private setters. Xpos and Ypos are not set here, so they stay 0
        /// until a caller assigns them.
        /// </summary>
        internal Satellite(string pRN, double elevationAngle, double sNR, double azimuth, bool isUsed, bool isUsable)
        {
            this.PRN = pRN;
            this.ElevationAngle = elevationAngle;
            this.SNR = sNR;
            this.Azimuth = azimuth;
            this.IsUsed = isUsed;
            this.IsUsable = isUsable;
        }

        public string PRN
        {
            get { return pRN; }
            private set { pRN = value; }
        }
        public double ElevationAngle
        {
            get { return elevationAngle; }
            private set { elevationAngle = value; }
        }
        public double SNR
        {
            get { return sNR; }
            private set { sNR = value; }
        }
        public double Azimuth
        {
            get { return azimuth; }
            private set { azimuth = value; }
        }
        public bool IsUsed
        {
            get { return isUsed; }
            private set { isUsed = value; }
        }
        public bool IsUsable
        {
            get { return isUsable; }
            private set { isUsable = value; }
        }
        /// <summary>
        /// Xpos and Ypos have public setters, unlike the other properties, so they can be updated
        /// after construction without creating a new Satellite.
        /// </summary>
        public int Xpos
        {
            get { return xpos; }
            set { xpos = value; }
        }
        public int Ypos
        {
            get { return ypos; }
            set { ypos = value; }
        }
    }
}
