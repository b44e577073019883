/*
 * An immutable position of three doubles. In KML geometry X is the longitude, Y the latitude and Z
 * the altitude; meshes use it for local metres (Z up) and texture coordinates (X = S, Y = T).
 * ToString gives the KML tuple "x,y,z" in the invariant culture, with every digit needed to read
 * the value back.
 */
using System.Globalization;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // struct Coordinates
    //------------------------------------------------------
    public struct Coordinates
    {
        private readonly double m_x;
        private readonly double m_y;
        private readonly double m_z;

        public Coordinates(
            double x,
            double y,
            double z
            )
        {
            m_x = x;
            m_y = y;
            m_z = z;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        public double X
        {
            get
            {
                return m_x;
            }
        }

        public double Y
        {
            get
            {
                return m_y;
            }
        }

        public double Z
        {
            get
            {
                return m_z;
            }
        }

        //------------------------------------------------------

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", m_x, m_y, m_z);
        }
    }
}
