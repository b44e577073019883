/*
 * Gives geometry collections a bounding box and a transformation built from their parts, so
 * subclasses only have to expose the Geometries array.
 */
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
	/// <summary>
	/// Abstract base class for all geometry collections such as polygons, lines and points.
	/// </summary>
	public abstract class GeometryCollection : Geometry, IGeometryCollection
	{
		/// <summary>
		/// The sub geometries of this collection.
		/// </summary>
		public abstract IGeometry[] Geometries { get; }


		public GeometryCollection()
		{ }

		public GeometryCollection(IGeometryCollection other)
			: base(other)
		{ }


		/// <summary>
		/// Returns the minimum bounding box for this geometry.
		/// </summary>
	    public override BoundingBox3D BoundingBox3D
		{
			get
			{
				// Starts from a default box and widens it by union with each part; a null Geometries
				// array throws.
				BoundingBox3D bbox = new BoundingBox3D();
				foreach (IGeometry geometry in Geometries)
					bbox = bbox.Union(geometry.BoundingBox3D);
				return bbox;
			}
		}

		/// <summary>
		/// Transforms this geometry.
		/// </summary>
	    public override void Transform(ISpatialReferenceTransformation transformation)
		{
			// Each part is transformed in place; the collection holds no coordinates of its own.
			foreach (IGeometry geometry in Geometries)
				geometry.Transform(transformation);
		}
	}
}
