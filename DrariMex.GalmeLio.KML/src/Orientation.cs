/*
 * Holds a rotation as three tagged doubles, heading, tilt and roll, all starting at 0.0. Camera
 * converts to and from this type field by field, and Model keeps one as its optional rotation.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // Orientation
    // Specifies how the camera is rotated around a point.
    //------------------------------------------------------
    public class Orientation : Object
    {
        private double m_heading;
        private double m_tilt;
        private double m_roll;

        public Orientation() {}

        /// <summary>
        /// Stores the three angles exactly as given; they are not wrapped into -180..180 and tilt
        /// is not clamped.
        /// </summary>
        public Orientation(
            double heading,
            double tilt,
            double roll)
        {
            m_heading = heading;
            m_tilt = tilt;
            m_roll = roll;
        }

        //------------------------------------------------------

        [Kml(Name = "heading")]
        public double Heading
        {
            // Unlike the Camera properties, none of these angles has an OmitValue, so a zero angle
            // has no omit rule here.
            get
            {
                return m_heading;
            }
            set
            {
                m_heading = value;
            }
        }

        //------------------------------------------------------

        [Kml(Name = "tilt")]
        public double Tilt
        {
            get
            {
                return m_tilt;
            }
            set
            {
                m_tilt = value;
            }
        }

        //------------------------------------------------------

        [Kml(Name = "roll")]
        public double Roll
        {
            get
            {
                return m_roll;
            }
            set
            {
                m_roll = value;
            }
        }
    }
}
