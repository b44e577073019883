/*
 * Holds a three-axis scale factor as three doubles tagged x, y and z. Every axis starts at 1.0
 * unless a constructor replaces it.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // Scale
    //------------------------------------------------------
    public class Scale : Object
    {
        // Initialize with "units fraction" scaling. 
        private double m_x = 1.0, m_y = 1.0, m_z = 1.0;

        public Scale() {}

        /// <summary>
        /// Uniform scale: the chained assignment sets Z first and copies that value into Y and then
        /// X, so Scale(2.0) gives 2.0 on all three axes.
        /// </summary>
        public Scale(double xyz) 
        {
            X = Y = Z = xyz;
        }

        /// <summary>
        /// Per-axis scale with no range check, so zero or negative factors are stored as given.
        /// </summary>
        public Scale(double x, double y, double z)
        {
            X = x;  Y = y;  Z = z;
        }

        //------------------------------------------------------

        [Kml(Name = "x")]
        public double X
        {
            get {
                return m_x;
            }
            set {
                m_x = value;
            }
        }

        [Kml(Name = "y")]
        public double Y
        {
            get {
                return m_y;
            }
            set {
                m_y = value;
            }
        }

        [Kml(Name = "z")]
        public double Z
        {
            get {
                return m_z;
            }
            set {
                m_z = value;
            }
        }
    }
}
