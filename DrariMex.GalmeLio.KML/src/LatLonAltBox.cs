/*
 * The extent of a Region: north, south, east and west in decimal degrees and the altitude range in
 * metres. It is built from a BoundingBox (X = longitude, Y = latitude, Z = altitude) and gives one
 * back. It is not a LatLonBox, whose element would then be written as <LatLonAltBox>; instead it
 * converts to a new LatLonBox with the same four edges, so a GroundOverlay given one still writes
 * the <LatLonBox> viewers place it by.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class LatLonAltBox
    //------------------------------------------------------
    public class LatLonAltBox : Object
    {
        public LatLonAltBox() {}

        public
        LatLonAltBox(
            BoundingBox bbox
            )
        {
            m_west = bbox.Minimum.X;
            m_east = bbox.Maximum.X;
            m_south = bbox.Minimum.Y;
            m_north = bbox.Maximum.Y;
            m_minAltitude = bbox.Minimum.Z;
            m_maxAltitude = bbox.Maximum.Z;
        }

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

        private double m_minAltitude;

        [Kml(Name = "minAltitude", OmitValue = 0.0)]
        public double MinAltitude
        {
            get { return m_minAltitude; }
            set { m_minAltitude = value; }
        }

        private double m_maxAltitude;

        [Kml(Name = "maxAltitude", OmitValue = 0.0)]
        public double MaxAltitude
        {
            get { return m_maxAltitude; }
            set { m_maxAltitude = value; }
        }

        //------------------------------------------------------

        [Kml(Write = false)]
        public BoundingBox BoundingBox
        {
            get
            {
                return new BoundingBox(
                    new Coordinates(West, South, MinAltitude),
                    new Coordinates(East, North, MaxAltitude));
            }
        }

        //------------------------------------------------------

        public static implicit operator LatLonBox(LatLonAltBox box)
        {
            if (box == null)
                return null;

            LatLonBox latLonBox = new LatLonBox();
            latLonBox.North = box.North;
            latLonBox.South = box.South;
            latLonBox.East = box.East;
            latLonBox.West = box.West;
            return latLonBox;
        }
    }
}
