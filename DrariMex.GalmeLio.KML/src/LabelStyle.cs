/*
 * Adds a label scale that starts at 1.0 to ColorStyle.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // LabelStyle
    //------------------------------------------------------
    public class LabelStyle : ColorStyle
    {
        public LabelStyle() {}

        //------------------------------------------------------

        private double m_scale = 1.0;

        /// <summary>
        /// The field starts at 1.0, so a new label writes no scale; the serializer converts
        /// OmitValue to double before comparing, and only an exact 1.0 is left out.
        /// </summary>
        [Kml(Name = "scale", OmitValue = 1.0)]
        public double Scale
        {
            get { return m_scale; }
            set { m_scale = value; }
        }
    }
}
