/*
 * Loads georeferenced images through GDAL (a world file counts as georeferencing). Without a
 * transformation the image keeps its own grid and reference; with one it is presented in the
 * transformation's target system (WGS84), on the grid GDAL suggests for the warped image. One
 * shared instance is registered with GeoImageLoaderRegistry the first time the type is used.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using System.IO;
    using Data;

    public class GDALGeoImageLoader : IGeoImageLoader
    {
        static GDALGeoImageLoader()
        {
            Gdal.Init();
            GeoImageLoaderRegistry.Register(new GDALGeoImageLoader());
        }

        public virtual string Name { get { return "GDAL Image Loader"; } }

        public virtual string[] FileExtensions
        {
            get { return new string[] { ".tif", ".tiff", ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".jp2", ".img", ".vrt", ".webp" }; }
        }

        /// <summary>
        /// Null for a file of another extension or one GDAL cannot open; throws
        /// GeoImageNotGeoreferencedException when the image has no georeferencing. An image
        /// without a reference system of its own is taken to be in the transformation's source.
        /// </summary>
        public virtual IGeoImage Load(string url, ISpatialReferenceTransformation wgs84Transform)
        {
            if (Array.IndexOf(FileExtensions, Path.GetExtension(url).ToLowerInvariant()) < 0)
                return null;
            IntPtr ds = Gdal.GDALOpenEx(url, 2, null, null, null);
            if (ds == IntPtr.Zero)
                return null;
            GdalHandle dataset = new GdalHandle(ds, Gdal.GDALClose);

            double[] geoTransform = new double[6];
            bool hasGeoTransform = Gdal.GDALGetGeoTransform(ds, geoTransform) == 0;
            string srcWkt = Gdal.Str(Gdal.GDALGetProjectionRef(ds));
            if (string.IsNullOrEmpty(srcWkt))
                srcWkt = Gdal.Str(Gdal.GDALGetGCPProjection(ds));
            if (string.IsNullOrEmpty(srcWkt))
                srcWkt = wgs84Transform == null ? null : ((OGRSpatialReference)wgs84Transform.Source).ShiftedWKT;
            string dstWkt = wgs84Transform == null ? null : ((OGRSpatialReference)wgs84Transform.Target).ShiftedWKT;
            if (!hasGeoTransform && Gdal.GDALGetGCPCount(ds) == 0)
            {
                dataset.Dispose();
                throw new GeoImageNotGeoreferencedException(url);
            }

            int pixelsX = Gdal.GDALGetRasterXSize(ds);
            int pixelsY = Gdal.GDALGetRasterYSize(ds);
            if (dstWkt != null || !hasGeoTransform)
            {
                // the grid of the image warped into the target system (or north up from GCPs)
                IntPtr vrt = Gdal.GDALAutoCreateWarpedVRT(ds, srcWkt, dstWkt, 1, 0.125, IntPtr.Zero);
                if (vrt == IntPtr.Zero)
                {
                    dataset.Dispose();
                    throw new GeoImageNotGeoreferencedException(url + ": " + Gdal.LastError);
                }
                Gdal.GDALGetGeoTransform(vrt, geoTransform);
                pixelsX = Gdal.GDALGetRasterXSize(vrt);
                pixelsY = Gdal.GDALGetRasterYSize(vrt);
                Gdal.GDALClose(vrt);
            }

            ISpatialReference spatialRef = wgs84Transform != null ? wgs84Transform.Target
                : srcWkt == null ? null : new OGRSpatialReferenceFactory().CreateFromWKT(srcWkt, 0.0, 0.0, 0.0);
            return new GDALGeoImage(dataset, dstWkt == null ? null : srcWkt, dstWkt, geoTransform, pixelsX, pixelsY, spatialRef);
        }
    }
}
