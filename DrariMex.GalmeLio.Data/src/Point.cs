/*
 * Represents a single 3D position as a geometry; its bounding box is built from that one position,
 * and transformation rewrites the stored coordinates.
 */
using DrariMex.GalmeLio.Core;



namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of the GalmeLioData.IPoint interface.
    /// </summary>
    public class Point : Geometry, IPoint
    {
        public virtual Vector3D Coordinates
        {
            get { return m_coords; }
            set { m_coords = value; }
        }
        private Vector3D m_coords;


        /// <summary>
        /// Clones this point.
        /// </summary>
        public override IGeometry Clone()
        {
            return new Point(this);
        }


        public Point()
        {
        }

        public Point(IPoint other)
            : base(other)
        {
            m_coords = other.Coordinates;
        }

        public Point(Vector3D coordinates)
        {
            m_coords = coordinates;
        }


        /// <summary>
        /// Returns the minimum bounding box for this point.
        /// </summary>
        public override BoundingBox3D BoundingBox3D
        {
            get { return new BoundingBox3D(Coordinates); }
        }


        public override void Transform(ISpatialReferenceTransformation transformation)
        {
            // Passed by ref, so the transformation writes the new position straight back into the
            // field.
            transformation.Transform(ref m_coords);
        }
    }
}
