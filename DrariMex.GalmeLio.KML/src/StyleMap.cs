/*
 * Pairs two style references, one for the normal state and one for the highlighted state, kept as
 * plain strings that start null.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class StyleMap
    //------------------------------------------------------
    public class StyleMap : StyleSelector
    {
        private string m_normalUrl;
        private string m_highlightUrl;

        public StyleMap() {}

        //------------------------------------------------------

        [Kml(Write = false)]
        public string NormalUrl 
        {
            // Both URLs are marked Write = false, so they carry no tag of their own in this class.
            get {
                return m_normalUrl;
            }
            set {
                m_normalUrl = value;
            }
        }

        //------------------------------------------------------

        [Kml(Write = false)]
        public string HighlightUrl 
        {
            get {
                return m_highlightUrl;
            }
            set {
                m_highlightUrl = value;
            }
        }
    }
}
