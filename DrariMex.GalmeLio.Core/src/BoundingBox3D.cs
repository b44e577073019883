/*
 * Keeps an axis-aligned box as two corner vectors and grows, merges or clips it by taking per-axis
 * minima and maxima through CalculateMinimum and CalculateMaximum. An empty box has its minimum at
 * positive infinity and its maximum at negative infinity. Folding any point into it therefore
 * yields exactly that point, and IsDefined reports false until something has been added. Every
 * operation returns a new box; the corner fields are only assigned in constructors.
 */
using System;
using System.Collections.Generic;

namespace DrariMex.GalmeLio.Core
{
#pragma warning disable 1591

    /// <summary>
    /// Represents an axis-aligned bounding box in 3D.
    /// </summary>
    public class BoundingBox3D
    {
        Vector3D m_min, m_max;

        /// <summary>
        /// Construct an undefined bounding box at (infinity, -(infinity) for Usage with Union
        /// </summary>
        public BoundingBox3D()
        {
            m_min = new Vector3D(Double.PositiveInfinity, Double.PositiveInfinity, Double.PositiveInfinity);
            m_max = new Vector3D(Double.NegativeInfinity, Double.NegativeInfinity, Double.NegativeInfinity);            
        }
        public BoundingBox3D(Vector3D point)
        {
            m_min = m_max = point;
        }
        /// <summary>
        /// The corners are sorted per axis, so the points may come in any order: (3,0,5) and
        /// (1,2,4) give minimum (1,0,4) and maximum (3,2,5).
        /// </summary>
        public BoundingBox3D(Vector3D point0, Vector3D point1)
        {
            m_min = CalculateMinimum(point0, point1);
            m_max = CalculateMaximum(point0, point1);
        }

        /// <summary>
        /// Starts from the empty box and folds each point in; a null or empty sequence leaves the
        /// box undefined.
        /// </summary>
        public BoundingBox3D(IEnumerable<Vector3D> points)
            : this()
        {
            if (points != null)
            {
                foreach (Vector3D point in points)
                {
                    m_min = CalculateMinimum(point, m_min);
                    m_max = CalculateMaximum(point, m_max);
                }
            }
        }

        public BoundingBox3D(IEnumerable<BoundingBox3D> bboxes)
            : this()
        {
            if (bboxes != null)
            {
                foreach (BoundingBox3D bbox in bboxes)
                {
                    // A box whose minimum exceeds its maximum on any axis is left out entirely
                    // rather than folded in corner by corner.
                    if (bbox.IsDefined)
                    {
                        m_min = CalculateMinimum(bbox.Minimum, m_min);
                        m_max = CalculateMaximum(bbox.Maximum, m_max);
                    }
                }
            }
        }

        public Vector3D Minimum { get { return m_min; } }
        public Vector3D Maximum { get { return m_max; } }

        public Vector3D Diagonal { get { return m_max - m_min; } }

        /// <summary>
        /// False for the default empty box and for any box inverted on some axis; a single point
        /// counts as defined.
        /// </summary>
        public bool IsDefined { get { return Minimum.X <= Maximum.X && Minimum.Y <= Maximum.Y && Minimum.Z <= Maximum.Z; } }

        /// <summary>
        /// Check whether a point is contained within the axis-aligned box.
        /// </summary>
        public bool Contains(Vector3D point)
        {
            // Bounds are inclusive, so points on a face count as inside; an undefined box contains
            // no finite point.
            return (Minimum.X <= point.X && point.X <= Maximum.X
                 && Minimum.Y <= point.Y && point.Y <= Maximum.Y
                 && Minimum.Z <= point.Z && point.Z <= Maximum.Z);
        }

        public bool Contains(BoundingBox3D bbox)
        {
            // Checking two corners is enough for axis-aligned boxes, because every other point of
            // bbox lies between them on each axis.
            return Contains(bbox.Minimum) && Contains(bbox.Maximum);
        }

        public bool Intersects(BoundingBox3D bbox)
        {
            return Intersection(bbox).IsDefined;
        }

        public BoundingBox3D Intersection(BoundingBox3D bbox)
        {
            if (!IsDefined || !bbox.IsDefined) { return new BoundingBox3D(); }
            // The overlap runs from the larger of the two minima to the smaller of the two maxima:
            // (0,0,0)-(2,2,2) with (1,1,1)-(3,3,3) gives (1,1,1)-(2,2,2). Boxes that only touch on
            // a face still give a flat, defined box.
            Vector3D min = CalculateMaximum(bbox.Minimum, this.Minimum);
            Vector3D max = CalculateMinimum(bbox.Maximum, this.Maximum);
            if (min.X <= max.X && min.Y <= max.Y && min.Z <= max.Z)
                return new BoundingBox3D(min, max);
            else
                return new BoundingBox3D();
        }

        public BoundingBox3D Union(Vector3D point)
        {
            // On an empty box the infinite corners drop out, so the result is the box of just this
            // point.
            Vector3D min = CalculateMinimum(point, this.Minimum);
            Vector3D max = CalculateMaximum(point, this.Maximum);
            return new BoundingBox3D(min, max);
        }

        public BoundingBox3D Union(IEnumerable<Vector3D> points)
        {
            return Union(new BoundingBox3D(points));
        }

        public BoundingBox3D Union(BoundingBox3D bbox)
        {
            if (!this.IsDefined) { return bbox; }
            if (!bbox.IsDefined) { return this; }
            Vector3D min = CalculateMinimum(bbox.Minimum, this.Minimum);
            Vector3D max = CalculateMaximum(bbox.Maximum, this.Maximum);
            return new BoundingBox3D(min, max);
        }

        public BoundingBox3D Union(IEnumerable<BoundingBox3D> bboxes)
        {
            return Union(new BoundingBox3D(bboxes));
        }

        public override string ToString()
        {
            // Uses Vector3D.ToString, so a unit box prints as (0; 0; 0) - (1; 1; 1).
            return !IsDefined ? "<undefined>" : String.Format("({0}) - ({1})", Minimum, Maximum);
        }

        static Vector3D CalculateMinimum(Vector3D point0, Vector3D point1)
        {            
            return new Vector3D(Math.Min(point0.X, point1.X), Math.Min(point0.Y, point1.Y), Math.Min(point0.Z, point1.Z));
        }

        static Vector3D CalculateMaximum(Vector3D point0, Vector3D point1)
        {
            return new Vector3D(Math.Max(point0.X, point1.X), Math.Max(point0.Y, point1.Y), Math.Max(point0.Z, point1.Z));
        }
    }

#pragma warning restore 1591
}
