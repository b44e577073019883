/*
 * Defines the abstract root of every geometry: each subclass supplies a deep clone, its own 3D
 * bounding box and an in-place coordinate transformation, which collections and layers call on
 * their parts.
 */
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Abstract base class for all geometries of space.
    /// </summary>
    public abstract class Geometry : IGeometry
    {
        /// <summary>
        /// Clones this geometry.
        /// </summary>
        public abstract IGeometry Clone();

        /// <summary>
        /// Returns the minimum bounding box for this geometry.
        /// </summary>
        public abstract BoundingBox3D BoundingBox3D { get; }

        /// <summary>
        /// Transforms this geometry.
        /// </summary>
        public abstract void Transform(ISpatialReferenceTransformation transformation);


        public Geometry()
        { }

        /// <summary>
        /// The source geometry is not used here; derived copy constructors copy their own fields.
        /// </summary>
        public Geometry(IGeometry other)
        { }
    }
}
