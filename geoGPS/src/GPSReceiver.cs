using System;

namespace geoGPS
{
    /// <summary>
    /// The receiver's motion as last reported (RMC course over ground and speed).
    /// </summary>
    public class GPSReceiver
    {
        internal double course;
        internal double speed;

        /// <summary>
        /// Writes the course over ground (degrees from true north) and the speed (m/s) of the
        /// latest fix into the two arguments.
        /// </summary>
        public void GetCourseAndSpeed(ref double course, ref double speed)
        {
            course = this.course;
            speed = this.speed;
        }
    }
}
