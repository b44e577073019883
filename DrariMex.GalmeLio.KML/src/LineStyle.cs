/*
 * Adds a line width that starts at 1.0 to ColorStyle.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // LineStyle
    //------------------------------------------------------
    public class LineStyle : ColorStyle
    {
        public LineStyle() {}

        public
        LineStyle(
            Color color
            ) :
            base(color)
        {}

        /// <summary>
        /// Sets the width field directly, and no check rejects zero or negative widths.
        /// </summary>
        public
        LineStyle(
            Color color,
            double width
            ) :
            base(color)
        {
            m_width = width;
        }

        //------------------------------------------------------

        private double m_width = 1.0;

        /// <summary>
        /// The width is written only when it differs from the omit value 1, so a line of default
        /// width carries no width tag.
        /// </summary>
        [Kml(Name = "width", OmitValue = 1)]
        public double Width
        {
            get {
                return m_width;
            }
            set {
                m_width = value;
            }
        }
    }
}
