/*
 * Groups six sub-styles, for icons, labels, lines, polygons, balloons and list entries, in one
 * selector. Each is a plain reference that starts null. None of them carries a Kml attribute, so
 * no tag name or required flag is set on them here.
 */
namespace DrariMex.GalmeLio.KML
{
    //---------------------------------------------------------
    // class Style
    //---------------------------------------------------------
    public class Style : StyleSelector
    {
        private  IconStyle m_iconStyle;
        private LabelStyle m_labelStyle;
        private  LineStyle m_lineStyle;
        private  PolyStyle m_polyStyle;
        private BalloonStyle m_balloonStyle;
        private ListStyle m_listStyle;

        public IconStyle IconStyle
        {
            get { return m_iconStyle; }
            set { m_iconStyle = value; }
        }

        public LabelStyle LabelStyle
        {
            get { return m_labelStyle; }
            set { m_labelStyle = value; }
        }

        public LineStyle LineStyle
        {
            get { return m_lineStyle; }
            set { m_lineStyle = value; }
        }

        public PolyStyle PolyStyle
        {
            get { return m_polyStyle; }
            set { m_polyStyle = value; }
        }

        public BalloonStyle BalloonStyle
        {
            get { return m_balloonStyle; }
            set { m_balloonStyle = value; }
        }

        public ListStyle ListStyle
        {
            get { return m_listStyle; }
            set { m_listStyle = value; }
        }

        /// <summary>
        /// Creates no sub-styles, so callers must assign the ones they need before they read their
        /// members.
        /// </summary>
        public Style() {}
    }
}
