/*
 * The box a GroundOverlay's image is laid into: its north, south, east and west edges in decimal
 * degrees. A LatLonAltBox converts to one, so a region's box can place an overlay.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class LatLonBox
    //------------------------------------------------------
    public class LatLonBox : Object
    {
        public LatLonBox() {}

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private double m_north;

        [Kml(Name = "north", IsRequired = true)]
        public double North
        {
            get { return m_north; }
            set { m_north = value; }
        }

        private double m_south;

        [Kml(Name = "south", IsRequired = true)]
        public double South
        {
            get { return m_south; }
            set { m_south = value; }
        }

        private double m_east;

        [Kml(Name = "east", IsRequired = true)]
        public double East
        {
            get { return m_east; }
            set { m_east = value; }
        }

        private double m_west;

        [Kml(Name = "west", IsRequired = true)]
        public double West
        {
            get { return m_west; }
            set { m_west = value; }
        }
    }
}
