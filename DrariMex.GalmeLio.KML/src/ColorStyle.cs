/*
 * Base of the styles that carry a colour: IconStyle, LabelStyle, LineStyle and PolyStyle. The
 * colour starts opaque white, the KML default, since a default Color is fully transparent; it has
 * no OmitValue (an attribute cannot hold a struct), so it is always written.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class ColorStyle
    //------------------------------------------------------
    public abstract class ColorStyle : Object
    {
        public ColorStyle() {}

        public
        ColorStyle(
            Color color
            )
        {
            m_color = color;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private Color m_color = new Color(255, 255, 255, 255);

        [Kml(Name = "color")]
        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        //------------------------------------------------------

        private ColorMode m_colorMode;

        [Kml(Name = "colorMode", OmitValue = ColorMode.Normal)]
        public ColorMode ColorMode
        {
            get { return m_colorMode; }
            set { m_colorMode = value; }
        }
    }
}
