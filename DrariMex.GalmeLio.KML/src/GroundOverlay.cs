/*
 * Represents an overlay image laid onto the ground inside a required LatLonBox. The constructors
 * combine an optional Icon, which goes to Overlay's constructor, with an optional box, which is
 * stored here.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class GroundOverlay
    //------------------------------------------------------
    public class GroundOverlay : Overlay
    {
        public GroundOverlay() {}

        public 
            GroundOverlay(
            Icon icon
            ) :
        base(icon)
        {
        }

        /// <summary>
        /// Runs Overlay's parameterless constructor, so no Icon is set.
        /// </summary>
        public 
            GroundOverlay(
            LatLonBox llBox
            )
        {
            this.LatLonBox = llBox;
        }

        public
            GroundOverlay(
            Icon icon,
            LatLonBox llBox
            ) :
        base(icon)
        {
            // The box is assigned after the base constructor has handled the icon.
            this.LatLonBox = llBox;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private LatLonBox m_latLonBox;

        // In KML the LatLonBox is inside the region, doesn't
        // need to be, so we can simplify our implementation
        // here by not including the Region.
        [Kml(IsRequired = true)]
        public LatLonBox LatLonBox
        {
            get
            {
                return m_latLonBox;
            }
            set
            {
                m_latLonBox = value;
            }
        }
    }
}
