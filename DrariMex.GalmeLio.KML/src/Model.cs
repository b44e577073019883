/*
 * Represents a 3D model geometry: a required Link to the model data, a required Location, and an
 * optional Orientation and Scale. Its bounding box is only the location point, so the model's size
 * and scale do not widen it.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Model
    //------------------------------------------------------
    public class Model : Geometry
    {
        /// <summary>
        /// All four references start null, and Location must be set before BoundingBox is called
        /// because that method reads Location.Coordinates.
        /// </summary>
        public Model() { }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private Link m_link;

        [Kml(IsRequired = true)]
        public Link Link
        {
            get
            {
                return m_link;
            }
            set
            {
                m_link = value;
            }
        }

        //------------------------------------------------------

        private Location m_location;

        [Kml(IsRequired = true)]
        public Location Location
        {
            get
            {
                return m_location;
            }
            set
            {
                m_location = value;
            }
        }

        //------------------------------------------------------

        private Orientation m_orientation;

        public Orientation Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                m_orientation = value;
            }
        }

        //------------------------------------------------------

        private Scale m_scale;

        public Scale Scale
        {
            get
            {
                return m_scale;
            }
            set
            {
                m_scale = value;
            }
        }

        //------------------------------------------------------

        public override BoundingBox BoundingBox()
        {
            // Returns a zero-size box at the model's anchor point; a null Location throws
            // NullReferenceException here.
            return new BoundingBox(this.Location.Coordinates);
        }
    }
}
