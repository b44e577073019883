/*
 * A multi-geometry that holds only points. All storage and copying come from the MultiGeometry
 * base, and MultiPoints is a typed name for the base's MultiGeometries, so both read and write the
 * same array.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Collection of points.
    /// </summary>
    public class MultiPoint : MultiGeometry<IPoint>, IMultiPoint
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public MultiPoint()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">MultiPoint to copy.</param>
        public MultiPoint( IMultiPoint other ) : base( other )
        {
        }

        /// <summary>
        /// Constructor with a single point.
        /// </summary>
        /// <param name="geometry">Point</param>
        public MultiPoint( IPoint geometry ) : base( geometry )
        {
        }

        /// <summary>
        /// Constructor with several points.
        /// </summary>
        /// <param name="geometries">Points</param>
        public MultiPoint( IPoint[] geometries ) : base( geometries )
        {
        }

        /// <summary>
        /// Create a deep copy of this object.
        /// </summary>
        public override IGeometry Clone()
        {
            // Clone yields a new MultiPoint built from this one by the base copy logic.
            return new MultiPoint( this );
        }

        /// <summary>
        /// MultiPoints in this container.
        /// </summary>
        public virtual IPoint[] MultiPoints
        {
            get
            {
                return MultiGeometries;
            }
            // Assigning here replaces the base array, which MultiGeometries then returns.
            set
            {
                MultiGeometries = value;
            }
        }
    }
}
