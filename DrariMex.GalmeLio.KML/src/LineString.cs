/*
 * A line through a list of coordinates, written as one <coordinates> element of space-separated
 * x,y,z tuples.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class LineString
    //------------------------------------------------------
    public class LineString : Geometry
    {
        public LineString() {}

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private List<Coordinates> m_coordinates = new List<Coordinates>();

        /// <summary>
        /// Write = false keeps the base walk from handling the list, which would write nothing for
        /// it, since Coordinates are not Objects; WriteKmlTags below writes it as one element
        /// instead.
        /// </summary>
        [Kml(Write = false, IsRequired = true)]
        public List<Coordinates> Coordinates
        {
            // The list has no setter, so callers fill it in place.
            get { return m_coordinates; }
        }

        //------------------------------------------------------

        public override BoundingBox BoundingBox()
        {
            return new BoundingBox(this.Coordinates);
        }

        //------------------------------------------------------

        protected override void WriteKmlTags(System.Xml.XmlWriter writer)
        {
            base.WriteKmlTags(writer);

            // After the base writes extrude, tessellate and altitudeMode, string.Join uses each
            // tuple's ToString, so two points give "1,2,0 3,4,0".
            Write(writer, "coordinates", string.Join(" ", this.Coordinates));
        }
    }
}
