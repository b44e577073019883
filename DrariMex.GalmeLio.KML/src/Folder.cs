/*
 * A feature that holds child features and reports one bounding box covering itself and all of
 * them.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class Folder : Feature
    {
        private List<Feature> m_features = new List<Feature>();

        public List<Feature> Features
        {
            get { return m_features; }
            set { m_features = value; }
        }

        public override BoundingBox BoundingBox()
        {
            // Seeds the union with the base Feature box rather than an empty one, so an empty
            // Features list returns that box unchanged.
            BoundingBox boundingBox = base.BoundingBox();
            foreach(Feature feature in Features)
            {
                boundingBox = boundingBox.Union(feature.BoundingBox());
            }
            return boundingBox;
        }
    }

}
