/*
 * A closed line, the boundary of a Polygon. Callers close it themselves by repeating the first
 * coordinate; it is written as one <coordinates> element of space-separated x,y,z tuples.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class LinearRing
    //------------------------------------------------------
    public class LinearRing : Geometry
    {
        public LinearRing() {}

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private List<Coordinates> m_coordinates = new List<Coordinates>();

        [Kml(Write = false, IsRequired = true)]
        public List<Coordinates> Coordinates
        {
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

            Write(writer, "coordinates", string.Join(" ", this.Coordinates));
        }
    }
}
