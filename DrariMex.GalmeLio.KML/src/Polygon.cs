/*
 * A surface bounded by one outer ring, with holes cut by any inner rings. The rings are written by
 * the override, each wrapped in its outerBoundaryIs or innerBoundaryIs element.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Polygon
    //------------------------------------------------------
    public class Polygon : Geometry
    {
        public Polygon() {}

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private LinearRing m_outerBoundary;

        [Kml(Write = false, IsRequired = true)]
        public LinearRing OuterBoundary
        {
            get { return m_outerBoundary; }
            set { m_outerBoundary = value; }
        }

        //------------------------------------------------------

        private List<LinearRing> m_innerBoundaries = new List<LinearRing>();

        [Kml(Write = false)]
        public List<LinearRing> InnerBoundaries
        {
            get { return m_innerBoundaries; }
        }

        //------------------------------------------------------

        public override BoundingBox BoundingBox()
        {
            // Holes lie inside the outer ring, but their heights may differ, so they are folded in
            // too.
            BoundingBox bbox = this.OuterBoundary.BoundingBox();
            foreach (LinearRing ring in this.InnerBoundaries)
                bbox = bbox.Union(ring.BoundingBox());
            return bbox;
        }

        //------------------------------------------------------

        protected override void WriteKmlTags(System.Xml.XmlWriter writer)
        {
            base.WriteKmlTags(writer);

            writer.WriteStartElement("outerBoundaryIs");
            WriteElement(writer, this.OuterBoundary);
            writer.WriteEndElement();

            foreach (LinearRing ring in this.InnerBoundaries)
            {
                writer.WriteStartElement("innerBoundaryIs");
                WriteElement(writer, ring);
                writer.WriteEndElement();
            }
        }
    }
}
