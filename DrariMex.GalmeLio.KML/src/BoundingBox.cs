/*
 * Computes an axis-aligned box over 3D coordinates, kept as a minimum and a maximum corner. An
 * empty box has its minimum at positive infinity and its maximum at negative infinity, which makes
 * IsDefined false and lets the first Math.Min and Math.Max adopt any real point. Union and
 * Intersection build new boxes from the static per-axis helpers, and no member changes a box after
 * it is built.
 */
using System;
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class BoundingBox
    {
        private Coordinates m_min;
        private Coordinates m_max;

        public BoundingBox()
        {
            // Any real value is below positive infinity and above negative infinity, so folding in
            // the point (2, 5, 0) turns this empty box into min = max = (2, 5, 0).
            m_min = new Coordinates(double.PositiveInfinity, double.PositiveInfinity, double.PositiveInfinity);
            m_max = new Coordinates(double.NegativeInfinity, double.NegativeInfinity, double.NegativeInfinity);
        }

        public BoundingBox(
            Coordinates point
            )
        {
            // Both corners are the same point, which gives a defined box of zero size.
            m_min = m_max = point;
        }

        public BoundingBox(
            Coordinates point0,
            Coordinates point1
            )
        {
            // The corners can come in any order: (3, 1, 0) and (1, 4, 2) give (1, 1, 0) to (3, 4,
            // 2).
            m_min = CalculateMinimum(point0, point1);
            m_max = CalculateMaximum(point0, point1);
        }

        public BoundingBox(
            IEnumerable<Coordinates> points
            )
            : this()
        {
            // A null or empty sequence keeps the empty box from this(), so IsDefined stays false.
            if (points != null)
            {
                foreach (Coordinates point in points)
                {
                    m_min = CalculateMinimum(point, m_min);
                    m_max = CalculateMaximum(point, m_max);
                }
            }
        }

        public BoundingBox(
            IEnumerable<BoundingBox> bboxes
            )
            : this()
        {
            if (bboxes != null)
            {
                foreach (BoundingBox bbox in bboxes)
                {
                    // Undefined boxes are skipped whole, including ones that are inverted on a
                    // single axis.
                    if (bbox.IsDefined)
                    {
                        m_min = CalculateMinimum(bbox.Minimum, m_min);
                        m_max = CalculateMaximum(bbox.Maximum, m_max);
                    }
                }
            }
        }

        public Coordinates Minimum
        {
            get
            {
                return m_min;
            }
        }

        public Coordinates Maximum
        {
            get
            {
                return m_max;
            }
        }

        public Coordinates Diagonal
        {
            get
            {
                // For (1, 1, 0) to (3, 4, 2) this is (2, 3, 2); an empty box gives negative
                // infinity on every axis.
                return new Coordinates(
                    Maximum.X - Minimum.X,
                    Maximum.Y - Minimum.Y,
                    Maximum.Z - Minimum.Z);
            }
        }

        public Coordinates Center
        {
            get
            {
                // For an empty box, each axis adds the two infinities, which gives NaN.
                return new Coordinates(
                    (Maximum.X + Minimum.X) / 2.0,
                    (Maximum.Y + Minimum.Y) / 2.0,
                    (Maximum.Z + Minimum.Z) / 2.0);
            }
        }

        public bool IsDefined
        {
            get
            {
                // One inverted axis makes the box undefined; a zero-size box is defined because
                // the test uses <=.
                return (Minimum.X <= Maximum.X) &&
                    (Minimum.Y <= Maximum.Y) &&
                    (Minimum.Z <= Maximum.Z);
            }
        }

        public bool Contains(
            Coordinates point
            )
        {
            // Edges count as inside.
            return (Minimum.X <= point.X && point.X <= Maximum.X) &&
                (Minimum.Y <= point.Y && point.Y <= Maximum.Y) &&
                (Minimum.Z <= point.Z && point.Z <= Maximum.Z);
        }

        public bool Contains(
            BoundingBox bbox
            )
        {
            return Contains(bbox.Minimum) && Contains(bbox.Maximum);
        }

        public bool Intersects(
            BoundingBox bbox
            )
        {
            // Boxes that only share a face, an edge or a corner intersect, because a zero-width
            // overlap passes the checks in Intersection.
            return Intersection(bbox).IsDefined;
        }

        public BoundingBox Intersection(
            BoundingBox bbox
            )
        {
            if (!IsDefined || !bbox.IsDefined)
            {
                return new BoundingBox();
            }

            // Compute min and max components
            Coordinates min = CalculateMaximum(bbox.Minimum, Minimum);
            // Together with the larger minimum above, this gives the per-axis overlap: (0, 0,
            // 0)-(2, 2, 2) with (1, 1, 1)-(3, 3, 3) gives (1, 1, 1)-(2, 2, 2).
            Coordinates max = CalculateMinimum(bbox.Maximum, Maximum);

            // If min is greater than max in any component, then there is no overlap
            if (min.X > max.X || min.Y > max.Y || min.Z > max.Z)
            {
                return new BoundingBox();
            }

            // There is overlap
            return new BoundingBox(min, max);
        }

        public BoundingBox Union(
            Coordinates point
            )
        {
            // No undefined check is needed here, because folding a point into the empty box yields
            // a box of just that point.
            Coordinates min = CalculateMinimum(point, Minimum);
            Coordinates max = CalculateMaximum(point, Maximum);
            return new BoundingBox(min, max);
        }

        public BoundingBox Union(
            IEnumerable<Coordinates> points
            )
        {
            return Union(new BoundingBox(points));
        }

        public BoundingBox Union(
            BoundingBox bbox
            )
        {
            // These early returns hand back an existing instance rather than a copy, which works
            // because boxes expose no setters.
            if (bbox == null)
            {
                return this;
            }

            if (!IsDefined)
            {
                return bbox;
            }

            if (!bbox.IsDefined)
            {
                return this;
            }

            Coordinates min = CalculateMinimum(bbox.Minimum, Minimum);
            Coordinates max = CalculateMaximum(bbox.Maximum, Maximum);
            return new BoundingBox(min, max);
        }

        public BoundingBox Union(
            IEnumerable<BoundingBox> bboxes
            )
        {
            return Union(new BoundingBox(bboxes));
        }

        public override string ToString()
        {
            if (!IsDefined)
            {
                return "<undefined>";
            }
            return String.Format("({0}) - ({1})", Minimum, Maximum);
        }

        static Coordinates CalculateMinimum(
            Coordinates point0,
            Coordinates point1
            )
        {
            return new Coordinates(
                Math.Min(point0.X, point1.X),
                Math.Min(point0.Y, point1.Y),
                Math.Min(point0.Z, point1.Z));
        }

        static Coordinates CalculateMaximum(
            Coordinates point0,
            Coordinates point1
            )
        {
            return new Coordinates(
                Math.Max(point0.X, point1.X),
                Math.Max(point0.Y, point1.Y),
                Math.Max(point0.Z, point1.Z));
        }
    }
}
