/*
 * Describes how an icon is drawn, on top of ColorStyle: a required Icon, a scale factor that
 * starts at 1.0 and an optional hot-spot position.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // IconStyle
    //------------------------------------------------------
    public class IconStyle : ColorStyle
    {
        public IconStyle() {}

        /// <summary>
        /// Sets only the icon, so Scale keeps 1.0 and HotSpotXY stays null.
        /// </summary>
        public
        IconStyle(
            Icon icon
            )
        {
            this.Icon = icon;
        }

        //------------------------------------------------------

        private Icon m_icon;

        [Kml(IsRequired = true)]
        public Icon Icon
        {
            get {
                return m_icon;
            }
            set {
                m_icon = value;
            }
        }

        //------------------------------------------------------

        private double m_scale = 1.0;

        /// <summary>
        /// Left at 1.0 the scale equals its OmitValue, so under KmlAttribute's rule it is not
        /// written out.
        /// </summary>
        [Kml(Name = "scale", OmitValue = 1.0)]
        public double Scale
        {
            get {
                return m_scale;
            }
            set {
                m_scale = value;
            }
        }

        // Parent element is IconStyle
        private ImageXY m_hotSpotXY;

        /// <summary>
        /// Has no Kml attribute here, so it sets no tag name, required flag or omit value of its
        /// own; it is null until assigned.
        /// </summary>
        public ImageXY HotSpotXY
        {
            get {
                return m_hotSpotXY;
            }
            set {
                m_hotSpotXY = value;
            }
        }
    }
}
