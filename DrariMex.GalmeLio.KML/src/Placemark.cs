/*
 * Represents a feature that can carry one Geometry and folds that geometry's extent into the
 * feature's own bounding box.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Placemark
    //------------------------------------------------------
    public class Placemark : Feature
    {
        //------------------------------------------------------
        // Properties

        private Geometry m_geometry;

        //------------------------------------------------------

        public Geometry Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                m_geometry = value;
            }
        }

        //------------------------------------------------------

        public override BoundingBox BoundingBox()
        {
            // Starts from the box Feature reports and widens it by the geometry's box. With no
            // geometry, the base box is returned unchanged, and Union returns the defined side
            // when the other side is undefined.
            BoundingBox bbox = base.BoundingBox();

            if (this.Geometry != null)
                bbox = bbox.Union(this.Geometry.BoundingBox());

            return bbox;
        }
    }
}
