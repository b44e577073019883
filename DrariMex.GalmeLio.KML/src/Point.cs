/*
 * Represents a single-position geometry. It reports a one-point bounding box and writes its
 * Coordinates as one text element instead of through the usual property tags.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Point
    //------------------------------------------------------
    public class Point : Geometry
    {
        public Point() {}

        public 
            Point(
            Coordinates coords
            )
        {
            this.Coordinates = coords;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private Coordinates m_coordinates;

        /// <summary>
        /// Write = false keeps the property-driven writer off this value, so WriteKmlTags is its
        /// only output path.
        /// </summary>
        [Kml(Write = false, IsRequired = true)]
        public Coordinates Coordinates
        {
            get
            {
                return m_coordinates;
            }
            set
            {
                m_coordinates = value;
            }
        }

        //------------------------------------------------------

        public override BoundingBox BoundingBox()
        {
            // The box has this point as both minimum and maximum, so it is defined but has zero
            // size.
            return new BoundingBox(this.Coordinates);
        }

        //------------------------------------------------------

        protected override void WriteKmlTags(System.Xml.XmlWriter writer)
        {
            // Inherited tags are written before the coordinates element, so they always come
            // first.
            base.WriteKmlTags(writer);

            // Point overrides the Write to convert the DrariMex.Coordinates to a
            // string and write it properly. If we were also to Write the
            // Coordinates property, we would get a nested tag that we do not want
            Write(writer, "coordinates", Coordinates.ToString());
        }
    }
}
