/*
 * Represents a polygon as one exterior ring plus an optional array of interior rings, all of them
 * line strings. Bounding box and transformation are delegated to the rings, and cloning
 * deep-copies each ring through its own Clone. A null InteriorRings array means no holes and is
 * checked everywhere, while the exterior ring is assumed to be set.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Convenience class for polygon data.
    /// </summary>
    public class Polygon : Geometry, IPolygon
    {
        /// <summary>
        /// The boundary of this polygon.
        /// </summary>
        public ILineString ExteriorRing
        {
            get { return m_exteriorRing; }
            set { m_exteriorRing = value; }
        }
        private ILineString m_exteriorRing;


        /// <summary>
        /// The holes of this polygon.
        /// </summary>
        public ILineString[]  InteriorRings
        {
            get { return m_interiorRings; }
            set { m_interiorRings = value; }
        }
        private ILineString[] m_interiorRings;


        /// <summary>
        /// Clones this polygon.
        /// </summary>
        public override IGeometry Clone()
        {
            return new Polygon(this);
        }


        /// <summary>
        /// Returns the minimum bounding box for this polygon.
        /// </summary>
        public override Core.BoundingBox3D BoundingBox3D
        {
            get
            {
                // The exterior ring must be set, otherwise this throws; the holes are unioned in
                // as well.
                Core.BoundingBox3D bbox = ExteriorRing.BoundingBox3D;
                if (InteriorRings != null)
                    foreach (ILineString interiorRing in InteriorRings)
                        bbox = bbox.Union(interiorRing.BoundingBox3D);
                return bbox;
            }
        }


        /// <summary>
        /// Transforms this polygon.
        /// </summary>
        public override void Transform(ISpatialReferenceTransformation transformation)
        {
            // Rings are transformed in place, so every holder of these ring objects sees the new
            // coordinates.
            m_exteriorRing.Transform(transformation);
            if (InteriorRings != null)
                foreach (ILineString interiorRing in m_interiorRings)
                    interiorRing.Transform(transformation);
        }


        public Polygon()
        { }

        public Polygon(IPolygon other)
            : base(other)
        {
            // The as cast yields null if a ring's clone is not an ILineString; a null
            // InteriorRings on the source stays null here.
            m_exteriorRing = other.ExteriorRing.Clone() as ILineString;
            if (other.InteriorRings != null)
            {
                m_interiorRings = new ILineString[other.InteriorRings.Length];
                for (int i = 0; i < m_interiorRings.Length; i++)
                    m_interiorRings[i] = other.InteriorRings[i].Clone() as ILineString;
            }
        }

        /// <summary>
        /// The ring is stored as given, not cloned, and the base constructor does not use its
        /// argument.
        /// </summary>
        public Polygon(ILineString exteriorRing)
            : base(exteriorRing)
        {
            m_exteriorRing = exteriorRing;
        }


        /// <summary>
        /// Both the ring and the hole array are kept by reference, so the polygon shares them with
        /// the caller.
        /// </summary>
        public Polygon(ILineString exteriorRing, ILineString[] interiorRings)
            : base(exteriorRing)
        {
            m_exteriorRing = exteriorRing;
            m_interiorRings = interiorRings;
        }
    }
}
