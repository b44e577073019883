/*
 * An image opened through GDAL and presented on one north-up grid: its own, or the grid of the
 * image warped into another system. GetTile warps the requested box into an in-memory dataset,
 * so a tile is always north up, covers exactly the box and is transparent where the image has no
 * data. The dataset is not safe across threads, so GetTile locks it.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using Core;
    using Data;

    public class GDALGeoImage : IGeoImage
    {
        private GdalHandle m_dataset;
        private string m_srcWkt;
        private string m_dstWkt;
        private int[] m_palette;
        private int m_pixelsX;
        private int m_pixelsY;
        private Vector3D m_origin;
        private Vector3D m_cellSize;
        private BoundingBox3D m_bbox;
        private ISpatialReference m_spatialRef;

        /// <summary>
        /// srcWkt and dstWkt are given only when the image is presented in another system.
        /// </summary>
        internal GDALGeoImage(GdalHandle dataset, string srcWkt, string dstWkt, double[] geoTransform, int pixelsX, int pixelsY, ISpatialReference spatialRef)
        {
            m_dataset = dataset;
            m_srcWkt = srcWkt;
            m_dstWkt = dstWkt;
            m_pixelsX = pixelsX;
            m_pixelsY = pixelsY;
            m_spatialRef = spatialRef;
            m_origin = new Vector3D(geoTransform[0], geoTransform[3], 0.0);
            m_cellSize = new Vector3D(geoTransform[1], geoTransform[5], 0.0);
            m_bbox = new BoundingBox3D(new Vector3D[]
            {
                m_origin,
                m_origin + new Vector3D(pixelsX * geoTransform[1], pixelsX * geoTransform[4], 0.0),
                m_origin + new Vector3D(pixelsY * geoTransform[2], pixelsY * geoTransform[5], 0.0),
                m_origin + new Vector3D(pixelsX * geoTransform[1] + pixelsY * geoTransform[2], pixelsX * geoTransform[4] + pixelsY * geoTransform[5], 0.0),
            });

            // a colour table maps the single band to colours and alpha (entries are four shorts c1..c4)
            IntPtr table = Gdal.GDALGetRasterColorTable(Gdal.GDALGetRasterBand(dataset.Ptr, 1));
            if (table != IntPtr.Zero)
            {
                m_palette = new int[256];
                for (int i = 0; i < Math.Min(256, Gdal.GDALGetColorEntryCount(table)); i++)
                {
                    IntPtr entry = Gdal.GDALGetColorEntry(table, i);
                    m_palette[i] = Marshal.ReadByte(entry, 6) << 24 | Marshal.ReadByte(entry, 0) << 16 | Marshal.ReadByte(entry, 2) << 8 | Marshal.ReadByte(entry, 4);
                }
            }
        }

        public virtual int PixelsX
        {
            get { return m_pixelsX; }
        }

        public virtual int PixelsY
        {
            get { return m_pixelsY; }
        }

        public virtual Vector3D GeoOrigin
        {
            get { return m_origin; }
        }

        public virtual Vector3D CellSize
        {
            get { return m_cellSize; }
        }

        public virtual BoundingBox3D BoundingBox
        {
            get { return m_bbox; }
        }

        public virtual ISpatialReference SpatialReference
        {
            get { return m_spatialRef; }
            set { m_spatialRef = value; }
        }

        /// <summary>
        /// A new 32-bit ARGB bitmap of the box, or null when the box misses the image.
        /// </summary>
        public virtual IGeoImageTile GetTile(BoundingBox3D bbox, int pixelsX, int pixelsY)
        {
            if (bbox.Maximum.X < m_bbox.Minimum.X || bbox.Minimum.X > m_bbox.Maximum.X
                || bbox.Maximum.Y < m_bbox.Minimum.Y || bbox.Minimum.Y > m_bbox.Maximum.Y)
                return null;

            CultureInfo c = CultureInfo.InvariantCulture;
            List<string> argv = new List<string>
            {
                "-of", "MEM", "-r", m_palette == null ? "bilinear" : "near", "-dstalpha", "-et", "0.125",
                "-te", bbox.Minimum.X.ToString("R", c), bbox.Minimum.Y.ToString("R", c), bbox.Maximum.X.ToString("R", c), bbox.Maximum.Y.ToString("R", c),
                "-ts", pixelsX.ToString(c), pixelsY.ToString(c),
            };
            if (m_dstWkt != null)
                argv.AddRange(new string[] { "-s_srs", m_srcWkt, "-t_srs", m_dstWkt });
            argv.Add(null);

            int n = pixelsX * pixelsY;
            int[] argb = new int[n];
            lock (m_dataset)
            {
                IntPtr options = Gdal.GDALWarpAppOptionsNew(argv.ToArray(), IntPtr.Zero);
                int usageError;
                IntPtr mem = Gdal.GDALWarp("", IntPtr.Zero, 1, new IntPtr[] { m_dataset.Ptr }, options, out usageError);
                Gdal.GDALWarpAppOptionsFree(options);
                if (mem == IntPtr.Zero)
                    throw new Core.Exception("warping the image failed: " + Gdal.LastError);

                // the last band is alpha; one colour band is grey or palette indices
                int bands = Gdal.GDALGetRasterCount(mem);
                byte[][] data = new byte[bands][];
                for (int b = 0; b < bands; b++)
                {
                    data[b] = new byte[n];
                    Gdal.GDALRasterIO(Gdal.GDALGetRasterBand(mem, b + 1), 0, 0, 0, pixelsX, pixelsY, data[b], pixelsX, pixelsY, 1, 0, 0);
                }
                Gdal.GDALClose(mem);

                byte[] alpha = data[bands - 1];
                for (int i = 0; i < n; i++)
                {
                    if (bands > 3)
                        argb[i] = alpha[i] << 24 | data[0][i] << 16 | data[1][i] << 8 | data[2][i];
                    else if (m_palette == null)
                        argb[i] = alpha[i] << 24 | data[0][i] * 0x010101;
                    else
                        argb[i] = Math.Min(alpha[i], (m_palette[data[0][i]] >> 24) & 0xFF) << 24 | (m_palette[data[0][i]] & 0xFFFFFF);
                }
            }

            Bitmap bitmap = new Bitmap(pixelsX, pixelsY, PixelFormat.Format32bppArgb);
            BitmapData bits = bitmap.LockBits(new Rectangle(0, 0, pixelsX, pixelsY), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(argb, 0, bits.Scan0, n);
            bitmap.UnlockBits(bits);

            Vector3D diagonal = bbox.Diagonal;
            return new GeoImageTile(this, bitmap, new Vector3D(bbox.Minimum.X, bbox.Maximum.Y, 0.0),
                                    new Vector3D(diagonal.X / pixelsX, -diagonal.Y / pixelsY, 0.0), bbox);
        }
    }
}
