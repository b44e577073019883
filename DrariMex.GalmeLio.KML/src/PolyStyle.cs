/*
 * Adds to ColorStyle whether a polygon is filled and whether its outline is drawn; both start on,
 * the KML default, and are written only when switched off.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // PolyStyle
    //------------------------------------------------------
    public class PolyStyle : ColorStyle
    {
        public PolyStyle() {}

        //------------------------------------------------------

        private bool m_fill = true;

        [Kml(Name = "fill", OmitValue = true)]
        public bool Fill
        {
            get { return m_fill; }
            set { m_fill = value; }
        }

        //------------------------------------------------------

        private bool m_outline = true;

        [Kml(Name = "outline", OmitValue = true)]
        public bool Outline
        {
            get { return m_outline; }
            set { m_outline = value; }
        }
    }
}
