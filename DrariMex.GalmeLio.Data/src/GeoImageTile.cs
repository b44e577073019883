/*
 * Holds one tile of a georeferenced image: the image it belongs to, its bitmap, its geographic
 * origin, its cell size and its bounding box. All values are fixed by the constructor and exposed
 * only through read-only properties.
 */
using System.Drawing;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of GalmeLioData.IGeoImageTile.
    /// </summary>
    public class GeoImageTile : IGeoImageTile
    {
        private IGeoImage m_master;
        private Image m_image;
        private Vector3D m_geoOrigin;
        private Vector3D m_cellSize;
        private BoundingBox3D m_bbox;


        /// <summary>
        /// Every argument is stored as given, without validation.
        /// </summary>
        public GeoImageTile(IGeoImage master, Image image, Vector3D geoOrigin, Vector3D cellSize, BoundingBox3D bbox)
        {
            m_master = master;
            m_image = image;
            m_geoOrigin = geoOrigin;
            m_cellSize = cellSize;
            m_bbox = bbox;
        }


        public virtual IGeoImage Master
        {
            get { return m_master; }
        }


        public virtual Image Image
        {
            get { return m_image; }
        }


        public virtual Vector3D GeoOrigin
        {
            get { return m_geoOrigin; }
        }


        public virtual Vector3D CellSize
        {
            get { return m_cellSize; }
        }


        public virtual BoundingBox3D BoundingBox
        {
            get { return m_bbox; }
        }
    }
}
