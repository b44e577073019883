/*
 * A geometry made of other geometries, whose bounding box is the union of their boxes.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class MultiGeometry : Geometry
    {
        private List<Geometry> m_geometries = new List<Geometry>();

        public List<Geometry> Geometries
        {
            get { return m_geometries; }
            set { m_geometries = value; }
        }

        public override BoundingBox BoundingBox()
        {
            // Starts from a fresh box, so with no geometries that fresh box is returned as it is.
            BoundingBox boundingBox = new BoundingBox();
            foreach(Geometry geometry in Geometries)
            {
                boundingBox = boundingBox.Union(geometry.BoundingBox());
            }
            return boundingBox;
        }
    }
}
