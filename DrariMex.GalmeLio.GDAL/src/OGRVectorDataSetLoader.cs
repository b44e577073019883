/*
 * Loads vector data through OGR: one Data.Layer per OGR layer of a file or directory, every
 * feature read into managed geometries and attributes before the source is closed. One shared
 * instance is registered with VectorDataSetLoaderRegistry the first time the type is used. It is
 * registered before other loaders, so a source OGR cannot open gives null and the next loader may
 * try. A .txt file is read as CSV; a CSV takes its geometry from a WKT column or from X/Y columns.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using Core;
    using Data;

    public class OGRVectorDataSetLoader : IVectorDataSetLoader
    {
        private static readonly string[] s_csvOptions =
        {
            "X_POSSIBLE_NAMES=X,RW,Rechtswert,Easting,Lon*",
            "Y_POSSIBLE_NAMES=Y,HW,Hochwert,Northing,Lat*",
            null
        };

        static OGRVectorDataSetLoader()
        {
            Gdal.Init();
            VectorDataSetLoaderRegistry.Register(new OGRVectorDataSetLoader());
        }

        public virtual string Name { get { return "OGR Data Loader"; } }

        public virtual string[] FileExtensions
        {
            get
            {
                return new string[] { ".shp", ".csv", ".txt", ".gml", ".kml", ".geojson", ".json", ".gpkg", ".tab", ".mif",
                                      ".dxf", ".dgn", ".gpx", ".sqlite", ".ods", ".xlsx" };
            }
        }

        /// <summary>
        /// Returns null when OGR cannot open the url or finds no layer in it.
        /// </summary>
        public virtual IVectorDataSet Load(string url)
        {
            string extension = Path.GetExtension(url).ToLowerInvariant();
            bool csv = extension == ".csv" || extension == ".txt";
            IntPtr ds = Gdal.GDALOpenEx(extension == ".txt" ? "CSV:" + url : url, 4, null, csv ? s_csvOptions : null, null);
            if (ds == IntPtr.Zero)
                return null;

            List<ILayer> layers = new List<ILayer>();
            try
            {
                for (int i = 0; i < Gdal.GDALDatasetGetLayerCount(ds); i++)
                    layers.Add(ReadLayer(Gdal.GDALDatasetGetLayer(ds, i)));
            }
            finally
            {
                Gdal.GDALClose(ds);
            }
            if (layers.Count == 0)
                return null;

            return new VectorDataSet
            {
                Name = url,
                Layers = layers.ToArray(),
            };
        }

        private static Layer ReadLayer(IntPtr ogrLayer)
        {
            IntPtr defn = Gdal.OGR_L_GetLayerDefn(ogrLayer);
            string[] names = new string[Gdal.OGR_FD_GetFieldCount(defn)];
            int[] types = new int[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                IntPtr field = Gdal.OGR_FD_GetFieldDefn(defn, i);
                names[i] = Gdal.Str(Gdal.OGR_Fld_GetNameRef(field));
                types[i] = Gdal.OGR_Fld_GetType(field);
            }

            List<IFeature> features = new List<IFeature>();
            Gdal.OGR_L_ResetReading(ogrLayer);
            IntPtr f;
            while ((f = Gdal.OGR_L_GetNextFeature(ogrLayer)) != IntPtr.Zero)
            {
                try
                {
                    Attributes attributes = new Attributes(names.Length);
                    for (int i = 0; i < names.Length; i++)
                        if (Gdal.OGR_F_IsFieldSetAndNotNull(f, i) != 0)
                            attributes[names[i]] = ReadField(f, i, types[i]);
                    features.Add(new Feature(attributes, ReadGeometry(Gdal.OGR_F_GetGeometryRef(f))));
                }
                finally
                {
                    Gdal.OGR_F_Destroy(f);
                }
            }

            // the layer's reference belongs to the source, so a copy is kept
            IntPtr srs = Gdal.OGR_L_GetSpatialRef(ogrLayer);
            return new Layer(features.ToArray())
            {
                Name = Gdal.Str(Gdal.OGR_L_GetName(ogrLayer)),
                SpatialReference = srs == IntPtr.Zero ? null : new OGRSpatialReference(Gdal.OSRClone(srs), 0.0, 0.0, 0.0),
            };
        }

        /// <summary>
        /// Integers become int or long, reals double, dates the text Formater.AsDateTime reads
        /// (yyyy-MM-dd, yyyy-MM-ddTHH:mm:ss), everything else the text OGR gives.
        /// </summary>
        private static object ReadField(IntPtr f, int i, int type)
        {
            switch (type)
            {
                case 0: // OFTInteger
                    return Gdal.OGR_F_GetFieldAsInteger(f, i);
                case 12: // OFTInteger64
                    return Gdal.OGR_F_GetFieldAsInteger64(f, i);
                case 2: // OFTReal
                    return Gdal.OGR_F_GetFieldAsDouble(f, i);
                case 9: // OFTDate
                case 11: // OFTDateTime
                    int year, month, day, hour, minute, tz;
                    float second;
                    Gdal.OGR_F_GetFieldAsDateTimeEx(f, i, out year, out month, out day, out hour, out minute, out second, out tz);
                    return type == 9 ? string.Format("{0:0000}-{1:00}-{2:00}", year, month, day)
                                     : string.Format("{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:{5:00}", year, month, day, hour, minute, (int)second);
                default:
                    return Gdal.Str(Gdal.OGR_F_GetFieldAsString(f, i));
            }
        }

        /// <summary>
        /// Converts a borrowed OGR geometry; curves are read as their linear approximation, other
        /// kinds (collections, surfaces) and empty polygons give null.
        /// </summary>
        private static IGeometry ReadGeometry(IntPtr g)
        {
            if (g == IntPtr.Zero)
                return null;
            switch (Gdal.OGR_GT_Flatten(Gdal.OGR_G_GetGeometryType(g)))
            {
                case 1: // wkbPoint
                    Vector3D[] point = ReadVertices(g);
                    return point.Length == 0 ? null : new Point(point[0]);
                case 2: // wkbLineString
                    return new LineString(ReadVertices(g));
                case 3: // wkbPolygon
                    return ReadPolygon(g);
                case 4: // wkbMultiPoint
                    return new MultiPoint(ReadParts<IPoint>(g));
                case 5: // wkbMultiLineString
                    return new MultiLineString(ReadParts<ILineString>(g));
                case 6: // wkbMultiPolygon
                    return new MultiPolygon(ReadParts<IPolygon>(g));
            }
            if (Gdal.OGR_G_HasCurveGeometry(g, 0) == 0)
                return null;
            IntPtr linear = Gdal.OGR_G_GetLinearGeometry(g, 0.0, null);
            try
            {
                return ReadGeometry(linear);
            }
            finally
            {
                Gdal.OGR_G_DestroyGeometry(linear);
            }
        }

        private static IPolygon ReadPolygon(IntPtr g)
        {
            int rings = Gdal.OGR_G_GetGeometryCount(g);
            if (rings == 0)
                return null;
            ILineString[] holes = new ILineString[rings - 1];
            for (int i = 1; i < rings; i++)
                holes[i - 1] = new LineString(ReadVertices(Gdal.OGR_G_GetGeometryRef(g, i)));
            return new Polygon(new LineString(ReadVertices(Gdal.OGR_G_GetGeometryRef(g, 0))), holes);
        }

        private static T[] ReadParts<T>(IntPtr g) where T : class, IGeometry
        {
            List<T> parts = new List<T>();
            for (int i = 0; i < Gdal.OGR_G_GetGeometryCount(g); i++)
            {
                T part = ReadGeometry(Gdal.OGR_G_GetGeometryRef(g, i)) as T;
                if (part != null)
                    parts.Add(part);
            }
            return parts.ToArray();
        }

        /// <summary>
        /// The vertices of a point, line string or ring, with Z 0 for 2D data.
        /// </summary>
        private static Vector3D[] ReadVertices(IntPtr g)
        {
            int n = Gdal.OGR_G_GetPointCount(g);
            double[] x = new double[n];
            double[] y = new double[n];
            double[] z = new double[n];
            Gdal.OGR_G_GetPoints(g, x, 8, y, 8, z, 8);
            Vector3D[] vertices = new Vector3D[n];
            for (int i = 0; i < n; i++)
                vertices[i] = new Vector3D(x[i], y[i], z[i]);
            return vertices;
        }
    }
}
