/*
 * Limits when a feature is loaded and shown: the box it covers and the level of detail, the
 * on-screen size that box must have. Both start null.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Region
    //------------------------------------------------------
    public class Region : Object
    {
        public Region() {}

        public
        Region(
            LatLonAltBox latLonAltBox
            )
        {
            m_latLonAltBox = latLonAltBox;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private LatLonAltBox m_latLonAltBox;

        [Kml(IsRequired = true)]
        public LatLonAltBox LatLonAltBox
        {
            get { return m_latLonAltBox; }
            set { m_latLonAltBox = value; }
        }

        //------------------------------------------------------

        private Lod m_lod;

        public Lod Lod
        {
            get { return m_lod; }
            set { m_lod = value; }
        }
    }
}
