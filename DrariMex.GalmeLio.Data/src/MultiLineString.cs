/*
 * A multi geometry of line strings that adds a typed view over the shared sub-geometry array and
 * keeps its own type when cloned.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Convenience class for a number of line strings.
    /// </summary>
    public class MultiLineString : MultiGeometry<ILineString>, IMultiLineString
    {
        /// <summary>
        ///  Used for index based access to the sub geometries. 
        ///  Index based access can, for example, be used to quickly generate an instance of GalmeLioRendering.Model.
        /// </summary>
        public virtual ILineString[] MultiLineStrings
        {
            // Same storage as MultiGeometries, so reading or setting either one affects the other.
            get { return MultiGeometries; }
            set { MultiGeometries = value; }
        }

        /// <summary>
        /// Clones this geometry.
        /// </summary>
        public override IGeometry Clone()
        {
            // Overridden so that the clone is a MultiLineString and not a plain MultiGeometry; the
            // parts are deep-copied by the base copy constructor.
            return new MultiLineString (this);
        }

        public MultiLineString()
        {
        }

        public MultiLineString(IMultiLineString other)
            : base(other)
        {
        }

        public MultiLineString(ILineString geometry)
            : base(geometry)
        {
        }

        public MultiLineString(ILineString[] geometries)
            : base(geometries)
        {
        }
    }
}
