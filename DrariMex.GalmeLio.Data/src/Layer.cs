/*
 * Holds a named array of features together with their spatial reference and height unit. Transform
 * clones the layer and reprojects every feature geometry from the current spatial reference to the
 * requested one. The bounding box and the attribute check walk the feature array, so Features must
 * be set before either is used.
 */
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of GalmeLioData.ILayer.
    /// </summary>
    public class Layer : ILayer
    {
        private string m_name;
        private IFeature[] m_features;
        private ISpatialReference m_spatialRef;
        private IHeightUnit m_heightUnit;


        public Layer()
        { }

        /// <summary>
        /// Only the features are copied, each through its own Clone; name, spatial reference and
        /// height unit start out null in the copy.
        /// </summary>
        public Layer(ILayer other)
        {
            m_features = new IFeature[other.Features.Length];
            for (int i = 0; i < m_features.Length; i++)
                m_features[i] = other.Features[i].Clone();
        }

        /// <summary>
        /// The array is kept by reference, not copied.
        /// </summary>
        public Layer(IFeature[] features)
        {
            m_features = features;
        }


        public virtual ILayer Clone()
        {
            return new Layer(this);
        }


        public virtual string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }


        public virtual IFeature[] Features
        {
            get { return m_features; }
            set { m_features = value; }
        }


        public virtual BoundingBox3D BoundingBox
        {
            get
            {
                // Features without geometry are skipped; if no feature has one, the default box is
                // returned.
                BoundingBox3D result = new Core.BoundingBox3D();
                foreach (IFeature feature in Features)
                    if (feature.Geometry != null)
                        result = result.Union(feature.Geometry.BoundingBox3D);
                return result;
            }
        }


        public virtual ISpatialReference SpatialReference
        {
            get { return m_spatialRef; }
            set { m_spatialRef = value; }
        }


        public virtual ILayer Transform(ISpatialReference newSpatialRef)
        {
            // never transform into the same spatial reference system
            if (object.Equals(m_spatialRef, newSpatialRef))
                return this;

            // When both references are equal, including both null, the caller already received
            // this layer itself. Otherwise a deep copy is needed, because geometries are
            // transformed in place and this layer must keep its coordinates. The copy keeps the
            // name and the height unit.
            Layer result = this.Clone() as Layer;
            result.m_name = m_name;
            result.m_heightUnit = m_heightUnit;

            // if the spatial reference system is given, transform all vertices
            // if it is not, assume that the vertices already have the correct coordinates
            if (m_spatialRef != null)
            {
                // One transformation object from the old system to the new one is reused for all
                // features.
                ISpatialReferenceTransformation transform = m_spatialRef.Transformation(newSpatialRef);
                using (Progress progress = new Progress("transforming coordinates", Features.Length))
                {
                    for (int f = 0; f < result.Features.Length; f++)
                    {
                        IFeature feature = result.Features[f];

                        if (feature.Geometry != null)
                            feature.Geometry.Transform(transform);
                    }
                }
            }

            // set new spatial reference, because the result is defined in the new spatial reference
            result.m_spatialRef = newSpatialRef;

            // The copy always carries the new reference, even when no vertices were moved because
            // the old reference was null.
            return result;
        }


        public virtual IHeightUnit HeightUnit
        {
            get { return m_heightUnit; }
            set { m_heightUnit = value; }
        }

        /// <summary>
        /// Returns: COMPLETE = all features have the attribute, INCOMPLETE = some features have the attribute, MISSED = none have the attribute
        /// </summary>
        public ATTRIBUTE_VALIDATION ValidateAttributeInAttrTable(string name)
        {
            // Two flags record whether the name was seen and whether it was missing; once both are
            // true the answer is INCOMPLETE and the loop stops early.
            bool containsAttribute = false;
            bool missesAttribute = false;
            foreach (IFeature feature in Features)
            {
                if (feature.Attributes.Keys.Contains(name))
                {
                    containsAttribute = true;
                }
                else
                {
                    missesAttribute = true;
                }
                if (containsAttribute && missesAttribute)
                    return ATTRIBUTE_VALIDATION.INCOMPLETE;
            }
            // Reached only if all features agree: all having the name gives COMPLETE, none having
            // it gives MISSED, and an empty feature array also gives MISSED.
            return containsAttribute ? ATTRIBUTE_VALIDATION.COMPLETE : ATTRIBUTE_VALIDATION.MISSED;
        }
    }
}
