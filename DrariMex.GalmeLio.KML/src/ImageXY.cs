/*
 * A point on an image or the screen, written as the attributes x, y, xunits and yunits of the
 * element its subclass names (overlayXY, screenXY, rotationXY, size). Units left at fraction, the
 * KML default, are not written.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // ImageXY
    //------------------------------------------------------
    public class ImageXY : Object
    {
        public ImageXY() {}

        public
        ImageXY(
            double x,
            double y
            )
        {
            m_x = x;
            m_y = y;
        }

        public
        ImageXY(
            double x,
            double y,
            UnitsType unitsX,
            UnitsType unitsY
            )
        {
            m_x = x;
            m_y = y;
            m_unitsX = unitsX;
            m_unitsY = unitsY;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private double m_x;

        [Kml(Name = "x", IsAttrib = true)]
        public double X
        {
            get { return m_x; }
        }

        private double m_y;

        [Kml(Name = "y", IsAttrib = true)]
        public double Y
        {
            get { return m_y; }
        }

        private UnitsType m_unitsX;

        [Kml(Name = "xunits", IsAttrib = true, OmitValue = UnitsType.Fraction)]
        public UnitsType UnitsX
        {
            get { return m_unitsX; }
        }

        private UnitsType m_unitsY;

        [Kml(Name = "yunits", IsAttrib = true, OmitValue = UnitsType.Fraction)]
        public UnitsType UnitsY
        {
            get { return m_unitsY; }
        }
    }
}
