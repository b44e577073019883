/*
 * Base of the image overlays (GroundOverlay, ScreenOverlay, PhotoOverlay): the image's Icon, a
 * tint colour that starts opaque white (the KML default, the image unchanged) and the draw order
 * among overlapping overlays.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Overlay
    //------------------------------------------------------
    public abstract class Overlay : Feature
    {
        public Overlay() {}

        public
        Overlay(
            Icon icon
            )
        {
            m_icon = icon;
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

        private int m_drawOrder;

        [Kml(Name = "drawOrder", OmitValue = 0)]
        public int DrawOrder
        {
            get { return m_drawOrder; }
            set { m_drawOrder = value; }
        }

        //------------------------------------------------------

        private Icon m_icon;

        public Icon Icon
        {
            get { return m_icon; }
            set { m_icon = value; }
        }
    }
}
