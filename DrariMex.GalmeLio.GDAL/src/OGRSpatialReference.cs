/*
 * A spatial reference held as an OGR object, X = easting/longitude and Y = northing/latitude.
 * The shifts are a datum shift to WGS84 (TOWGS84 dx, dy, dz); they take effect in the
 * transformations made from this reference. Two references are equal when OGR finds them the same
 * system and their shifts agree, which Layer.Transform uses to skip reprojection.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using Data;

    public class OGRSpatialReference : ISpatialReference
    {
        private static readonly string[] s_sameOptions = { "IGNORE_DATA_AXIS_TO_SRS_AXIS_MAPPING=YES", null };

        private GdalHandle m_handle;
        private double m_shiftX;
        private double m_shiftY;
        private double m_shiftZ;

        /// <summary>
        /// Takes ownership of the OGR handle.
        /// </summary>
        internal OGRSpatialReference(IntPtr srs, double shiftX, double shiftY, double shiftZ)
        {
            Gdal.OSRSetAxisMappingStrategy(srs, 0);
            m_handle = new GdalHandle(srs, Gdal.OSRRelease);
            m_shiftX = shiftX;
            m_shiftY = shiftY;
            m_shiftZ = shiftZ;
        }

        public virtual string WKT
        {
            get
            {
                IntPtr wkt;
                Gdal.OSRExportToWkt(m_handle.Ptr, out wkt);
                return Gdal.Take(wkt);
            }
        }

        /// <summary>
        /// The EPSG authority code, found by OGR when the definition names none; 0 if unknown.
        /// </summary>
        public virtual int EPSG
        {
            get
            {
                using (GdalHandle srs = new GdalHandle(Gdal.OSRClone(m_handle.Ptr), Gdal.OSRRelease))
                {
                    int code;
                    Gdal.OSRAutoIdentifyEPSG(srs.Ptr);
                    return Gdal.Str(Gdal.OSRGetAuthorityName(srs.Ptr, null)) == "EPSG"
                        && int.TryParse(Gdal.Str(Gdal.OSRGetAuthorityCode(srs.Ptr, null)), out code) ? code : 0;
                }
            }
        }

        public virtual double ShiftX
        {
            get { return m_shiftX; }
            set { m_shiftX = value; }
        }

        public virtual double ShiftY
        {
            get { return m_shiftY; }
            set { m_shiftY = value; }
        }

        public virtual double ShiftZ
        {
            get { return m_shiftZ; }
            set { m_shiftZ = value; }
        }

        public virtual ISpatialReferenceTransformation Transformation(ISpatialReference other)
        {
            OGRSpatialReference target = other as OGRSpatialReference
                ?? (OGRSpatialReference)new OGRSpatialReferenceFactory().CreateFromWKT(other.WKT, other.ShiftX, other.ShiftY, other.ShiftZ);
            return new OGRSpatialReferenceTransformation(this, target);
        }

        /// <summary>
        /// A new OGR object of this system with the shifts applied. GDAL ignores TOWGS84 while an
        /// EPSG authority stays on the system, so a shifted one goes through a PROJ string first.
        /// </summary>
        internal GdalHandle Shifted()
        {
            IntPtr srs = Gdal.OSRClone(m_handle.Ptr);
            if (m_shiftX != 0.0 || m_shiftY != 0.0 || m_shiftZ != 0.0)
            {
                IntPtr proj4;
                Gdal.OSRExportToProj4(srs, out proj4);
                Gdal.OSRRelease(srs);
                srs = Gdal.OSRNewSpatialReference(null);
                Gdal.OSRImportFromProj4(srs, Gdal.Take(proj4));
                Gdal.OSRSetTOWGS84(srs, m_shiftX, m_shiftY, m_shiftZ, 0.0, 0.0, 0.0, 0.0);
                Gdal.OSRSetAxisMappingStrategy(srs, 0);
            }
            return new GdalHandle(srs, Gdal.OSRRelease);
        }

        /// <summary>
        /// WKT of the system with the shifts applied.
        /// </summary>
        internal string ShiftedWKT
        {
            get
            {
                using (GdalHandle srs = Shifted())
                {
                    IntPtr wkt;
                    Gdal.OSRExportToWkt(srs.Ptr, out wkt);
                    return Gdal.Take(wkt);
                }
            }
        }

        public override bool Equals(object obj)
        {
            OGRSpatialReference other = obj as OGRSpatialReference;
            return other != null && other.m_shiftX == m_shiftX && other.m_shiftY == m_shiftY && other.m_shiftZ == m_shiftZ
                && Gdal.OSRIsSameEx(m_handle.Ptr, other.m_handle.Ptr, s_sameOptions) != 0;
        }

        public override int GetHashCode()
        {
            // the same system has the same ellipsoid
            return Gdal.OSRGetSemiMajor(m_handle.Ptr, IntPtr.Zero).GetHashCode();
        }
    }
}
