/*
 * Presents several images of equal cell size as one raster. The constructor checks the cell sizes
 * and unions the bounding boxes to derive the origin and pixel counts. GetTile asks every source
 * for the same area and pixel size, then layers the returned images in source order onto the first
 * one found. Setting the spatial reference pushes it to every source.
 */
using System;
using System.Drawing;

namespace DrariMex.GalmeLio.Data
{
    using Core;

    /// <summary>
    /// GeoImage implementation that takes multiple images and shows them as one refined raster dataset.
    /// </summary>
    public class MultiSourceGeoImage : IGeoImage
    {
        /// <summary>
        /// Needs at least one source, since the first sets the cell size and spatial reference that
        /// the rest are checked against.
        /// </summary>
        public MultiSourceGeoImage( IGeoImage[] sources )
        {
            m_sources = sources;
            m_cellSize = sources[0].CellSize;
            m_spatialRef = sources[0].SpatialReference;
            for (int i = 0; i < sources.Length; i++)
            {
                if( sources[i].CellSize != m_cellSize )
                {
                    throw new Core.Exception( "all images must have the same cell size" );
                }
                // The combined box grows to cover every source, including the first.
                m_bbox = m_bbox.Union( sources[i].BoundingBox );
            }
            // The origin sits on the edge the pixels step away from: cell size (10, -10) over a
            // box from (0, 0) to (1000, 500) gives origin (0, 500, 0).
            m_origin = new Vector3D( m_cellSize.X > 0 ? m_bbox.Minimum.X : m_bbox.Maximum.X,
                                     m_cellSize.Y > 0 ? m_bbox.Minimum.Y : m_bbox.Maximum.Y,
                                     0 );
            // Whole cells per axis, made positive for negative cell sizes. With the same numbers,
            // 1000 / 10 gives 100 columns, and 500 / -10 gives -50, so 50 rows.
            m_pixelsX = Math.Abs( (int)Math.Truncate( m_bbox.Diagonal.X / m_cellSize.X ) );
            m_pixelsY = Math.Abs( (int)Math.Truncate( m_bbox.Diagonal.Y / m_cellSize.Y ) );
        }

        public virtual int PixelsX
        {
            get
            {
                return m_pixelsX;
            }
        }

        public virtual int PixelsY
        {
            get
            {
                return m_pixelsY;
            }
        }

        public virtual Vector3D GeoOrigin
        {
            get
            {
                return m_origin;
            }
        }

        public virtual Vector3D CellSize
        {
            get
            {
                return m_cellSize;
            }
        }

        public virtual BoundingBox3D BoundingBox
        {
            get
            {
                return m_bbox;
            }
        }

        public virtual ISpatialReference SpatialReference
        {
            get
            {
                return m_spatialRef;
            }

            set
            {
                m_spatialRef = value;
                // Every source gets the same reference object, keeping the composite and its
                // sources labelled alike.
                foreach (IGeoImage source in m_sources)
                {
                    source.SpatialReference = value;
                }
            }
        }

        public virtual IGeoImageTile GetTile( BoundingBox3D bbox, int pixelsX, int pixelsY )
        {
            Tile tile = new Tile();
            tile.m_master = this;
            tile.m_bbox = bbox;
            foreach (IGeoImage source in m_sources)
            {
                // Each source gets the same area and pixel size, which is what lets the images be
                // laid on each other at 0, 0 below; a null result means that source adds nothing.
                var srcTile = source.GetTile( bbox, pixelsX, pixelsY );
                if (srcTile != null)
                {
                    if( tile.m_image == null )
                    {
                        // The first image is kept as the base, and the tile's origin and cell size
                        // come from that source's tile alone.
                        tile.m_image = srcTile.Image;
                        tile.m_origin = srcTile.GeoOrigin;
                        tile.m_cellSize = srcTile.CellSize;
                    }
                    else
                    {
                    	Bitmap target = tile.m_image as Bitmap;
                    	// Graphics.FromImage needs a raster, so a base image that is not a Bitmap
                    	// is first copied into a new Bitmap of the same picture.
                    	if( target == null )
                    	{
                    		target = new Bitmap( tile.m_image );
                    		tile.m_image = target;
                    	}
                        Graphics gfx = Graphics.FromImage( target );
                        using (gfx)
                        {
                            // SourceOver blends each later image over the base, so its opaque
                            // pixels cover earlier sources and its transparent pixels let them
                            // show through.
                            gfx.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            gfx.DrawImage( srcTile.Image, 0,0 );
                        }
                    }
                }
            }
            if (tile.m_image == null)
            {
                // Null when no source returned a tile.
                return null;
            }
            return tile;
        }

        /// <summary>
        /// Result holder that GetTile fills directly through the public fields; its BoundingBox is
        /// the requested box, not one reported by a source.
        /// </summary>
        class Tile : IGeoImageTile
        {

            public virtual IGeoImage Master
            {
                get
                {
                    return m_master;
                }
            }

            public virtual Image Image
            {
                get
                {
                    return m_image;
                }
            }

            public virtual Vector3D GeoOrigin
            {
                get
                {
                    return m_origin;
                }
            }

            public virtual Vector3D CellSize
            {
                get
                {
                    return m_cellSize;
                }
            }

            public virtual BoundingBox3D BoundingBox
            {
                get
                {
                    return m_bbox;
                }
            }

            public MultiSourceGeoImage m_master;
            public Image m_image;
            public Vector3D m_origin;
            public Vector3D m_cellSize;
            public BoundingBox3D m_bbox;
        }

        IGeoImage[] m_sources;
        Vector3D m_origin = new Vector3D();
        int m_pixelsX;
        int m_pixelsY;
        Vector3D m_cellSize = new Vector3D();
        BoundingBox3D m_bbox = new BoundingBox3D();
        ISpatialReference m_spatialRef;
    }
}
