/*
 * Pairs one attribute set with one geometry as a feature. Either part may be null, and both can be
 * swapped through settable properties. Clone goes through the copy constructor, which copies each
 * part with that part's own Clone.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Holder for Attributes and Geometry.
    /// </summary>
    public class Feature : IFeature
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Feature()
        {
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other">Feature to copy.</param>
        public Feature( IFeature other )
        {
            // A null part in the source stays null in the copy instead of failing on Clone.
            if (other.Attributes != null)
            {
                m_attributes = other.Attributes.Clone();
            }
            if (other.Geometry != null)
            {
                m_geometry = other.Geometry.Clone();
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="attributes">Feature Attributes</param>
        /// <param name="geometry">Feature Geometry</param>
        public Feature( IAttributes attributes, IGeometry geometry )
        {
            // Stores the given objects as they are, so the caller and this feature share them; use
            // the copy constructor for separate copies.
            m_attributes = attributes;
            m_geometry = geometry;
        }

        /// <summary>
        /// Create a deep copy of this feature.
        /// </summary>
        /// <returns>An identical feature.</returns>
        public virtual IFeature Clone()
        {
            // The copy is only as deep as IAttributes.Clone and IGeometry.Clone make it.
            return new Feature( this );
        }

        /// <summary>
        /// Feature Geometry.
        /// </summary>
        public virtual IGeometry Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                // Assigned without copying, so later edits made through the caller's reference
                // show here too.
                m_geometry = value;
            }
        }

        /// <summary>
        /// Feature Attributes.
        /// </summary>
        public virtual IAttributes Attributes
        {
            get
            {
                return m_attributes;
            }
            set
            {
                m_attributes = value;
            }
        }

        #region Member Data

        IAttributes m_attributes;
        IGeometry m_geometry;

        #endregion
    }
}
