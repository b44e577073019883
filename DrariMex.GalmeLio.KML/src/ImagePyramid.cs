/*
 * Describes a tiled image pyramid: the tile edge size, the full image width and height, and which
 * corner the tile grid counts from, with each property tagged by its KML element name.
 */
using System;

namespace DrariMex.GalmeLio.KML
{
    public enum GridOrigin
    {
        LowerLeft,
        UpperLeft
    }

    public class ImagePyramid : Object
    {
        /// <summary>
        /// Starts at 256, matching the OmitValue on TileSize; width and height start at zero and
        /// the origin at LowerLeft.
        /// </summary>
        private int m_tileSize = 256;
        private int m_maxWidth;
        private int m_maxHeight;
        private GridOrigin m_gridOrigin;

        [Kml(Name = "tileSize", OmitValue = 256)]
        public int TileSize
        {
            get { return m_tileSize; }
            set { m_tileSize = value; }
        }

        [Kml(Name = "maxWidth")]
        public int MaxWidth
        {
            get { return m_maxWidth; }
            set { m_maxWidth = value; }
        }

        [Kml(Name = "maxHeight")]
        public int MaxHeight
        {
            get { return m_maxHeight; }
            set { m_maxHeight = value; }
        }

        [Kml(Name = "gridOrigin")]
        public GridOrigin GridOrigin
        {
            get { return m_gridOrigin; }
            set { m_gridOrigin = value; }
        }
    }
}
