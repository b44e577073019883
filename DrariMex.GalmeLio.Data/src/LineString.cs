/*
 * Models a polyline whose vertices are joined by straight segments. Length sums the segment
 * lengths, and Value walks the segments by arc length to interpolate a point, so t runs from 0 to
 * Length.
 */
using System;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    ///  A line string described by vertices. Conventional piecewise linear interpolation is used.
    /// </summary>
    public class LineString : Curve, ILineString
    {
        /// <summary>
        /// The vertices.
        /// </summary>
        public virtual Vector3D[] Vertices
        {
            get { return m_vertices; }
            set { m_vertices = value; }
        }
        private Vector3D[] m_vertices;


        public LineString()
        { }

        public LineString(ILineString other)
            : base(other)
        {
            // A new array is built, so replacing or resizing one line string's array does not
            // affect the other.
            m_vertices = new Vector3D[other.Vertices.Length];
            for (int i = 0; i < m_vertices.Length; i++)
                m_vertices[i] = other.Vertices[i];
        }

        public LineString(Vector3D[] vertices)
        {
            m_vertices = vertices;
        }


        /// <summary>
        /// Clones this line string.
        /// </summary>
        public override IGeometry Clone()
        {
            return new LineString(this);
        }
        

        public override BoundingBox3D BoundingBox3D
        {
            get { return new BoundingBox3D(Vertices); }
        }


        public override double Length
        {
            get
            {
                double length = 0.0;
                // Sums the segment lengths: vertices (0,0,0), (3,4,0), (3,4,2) give 5 + 2 = 7.
                for (int i = 0; i < Vertices.Length - 1; i++)
                {
                    length += (Vertices[i] - Vertices[i + 1]).Abs;
                }
                return length;
            }
        }

        public override Vector3D Start
        {
            get { return Vertices[0]; }
        }

        public override Vector3D End
        {
            get { return Vertices[Vertices.Length - 1]; }
        }

        public override Vector3D Value(double t)
        {
            if (t < 0.0) throw new ArgumentOutOfRangeException(string.Format("t < 0.0: t = {0}", t));

            // u is the arc length up to the start of edge i. For the vertices above, t = 6 passes
            // the first edge (u becomes 5), then on the second edge v = (6 - 5) / 2 = 0.5 gives
            // (3,4,1).
            double u = 0.0;
            for (int i = 0; i < Vertices.Length - 1; i++)
            {
                double edgeLength = (Vertices[i] - Vertices[i + 1]).Abs;
                if (t <= u + edgeLength)
                {
                    double v = (t - u) / edgeLength;
                    return (1.0 - v) * Vertices[i] + v * Vertices[i + 1];
                }
                u += edgeLength;
            }

            // Reached when t exceeds the total length, and also when there are fewer than two
            // vertices, where even t = 0 ends up here.
            throw new ArgumentOutOfRangeException(string.Format("t > Length: t = {0}, Length = {1}", t, u));
        }

        public override void Transform(ISpatialReferenceTransformation transformation)
        {
            // The whole vertex array is handed to the transformation in one call.
            transformation.Transform(m_vertices);
        }
    }
}
