/*
 * Holds a typed array of sub geometries and exposes it both as T[] and, through Geometries, as the
 * IGeometry[] that the collection base class uses for bounding boxes and transformation. The copy
 * constructor clones every part, while the array constructor and the setter keep the caller's
 * array.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Base class for all multi geometries such as multi polygons, multi lines and multi points.
    /// </summary>
    public class MultiGeometry<T> : GeometryCollection, IMultiGeometry<T> where T : IGeometry
    {
        /// <summary>
        ///  Used for index based access to the sub geometries. 
        ///  Index based access can, for example, be used to quickly generate an instance of GalmeLioRendering.Model.
        /// </summary>
        public virtual T[] MultiGeometries
        {
            get { return m_multiGeometries; }
            set { m_multiGeometries = value; }
        }
        private T[] m_multiGeometries;

        /// <summary>
        /// Clones this geometry.
        /// </summary>
        public override IGeometry Clone()
        {
            return new MultiGeometry<T> (this);
        }

        public MultiGeometry()
        {
            m_multiGeometries = new T[0];
        }

        public MultiGeometry(IMultiGeometry<T> other)
            : base(other)
        {
            // Each part is cloned and cast back to T, so the copy shares no parts with the source.
            m_multiGeometries = new T[other.MultiGeometries.Length];
            for (int i = 0; i < m_multiGeometries.Length; i++)
                m_multiGeometries[i] = (T)other.MultiGeometries[i].Clone();
        }

        public MultiGeometry(T geometry)
        {
            m_multiGeometries = new T[1];
            m_multiGeometries[0] = geometry;
        }

        /// <summary>
        /// The array is stored by reference, so later changes the caller makes to it show through
        /// here.
        /// </summary>
        public MultiGeometry(T[] geometries)
        {
            m_multiGeometries = geometries;
        }

        public override IGeometry[] Geometries
        {
            // For reference element types such as ILineString, array covariance lets this return
            // the same array without copying it.
            get { return MultiGeometries as IGeometry[]; }
        }
    }

}
