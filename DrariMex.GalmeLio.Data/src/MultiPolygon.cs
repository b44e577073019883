/*
 * A multi geometry of polygons with a typed view over the shared sub-geometry array and a clone
 * that keeps the MultiPolygon type.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Convenience class for a number of polygons.
    /// </summary>
    public class MultiPolygon : MultiGeometry<IPolygon>, IMultiPolygon
    {
        /// <summary>
        ///  Used for index based access to the sub geometries. 
        ///  Index based access can, for example, be used to quickly generate an instance of GalmeLioRendering.Model.
        /// </summary>
        public virtual IPolygon[] MultiPolygons
        {
            // Reads and writes the same array as MultiGeometries.
            get { return MultiGeometries; }
            set { MultiGeometries = value; }
        }

        /// <summary>
        /// Clones this geometry.
        /// </summary>
        public override IGeometry Clone()
        {
            // Overridden so that cloning does not fall back to a plain MultiGeometry; each polygon
            // is cloned by the base copy constructor.
            return new MultiPolygon (this);
        }

        public MultiPolygon()
        {
        }

        public MultiPolygon(IMultiPolygon other)
            : base(other)
        {
        }

        public MultiPolygon(IPolygon geometry)
            : base(geometry)
        {
        }

        public MultiPolygon(IPolygon[] geometries)
            : base(geometries)
        {
        }
    }
}
