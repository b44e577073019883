/*
 * Creates spatial references through OGR from an EPSG code or from any definition OGR reads
 * (WKT, ESRI WKT, PROJ strings, "EPSG:n"). One shared instance is registered with
 * SpatialReferenceFactoryRegistry the first time the type is used; a definition OGR does not know
 * gives null, so the next factory may try.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using Data;

    public class OGRSpatialReferenceFactory : ISpatialReferenceFactory
    {
        static OGRSpatialReferenceFactory()
        {
            Gdal.Init();
            SpatialReferenceFactoryRegistry.Register(new OGRSpatialReferenceFactory());
        }

        public virtual ISpatialReference CreateFromWKT(string wkt, double shiftX, double shiftY, double shiftZ)
        {
            IntPtr srs = Gdal.OSRNewSpatialReference(null);
            return Create(srs, Gdal.OSRSetFromUserInput(srs, wkt), shiftX, shiftY, shiftZ);
        }

        /// <summary>
        /// Codes of zero or below (the default -1) give null without asking OGR.
        /// </summary>
        public virtual ISpatialReference CreateFromEPSG(int epsg, double shiftX, double shiftY, double shiftZ)
        {
            IntPtr srs = Gdal.OSRNewSpatialReference(null);
            return Create(srs, epsg > 0 ? Gdal.OSRImportFromEPSG(srs, epsg) : 1, shiftX, shiftY, shiftZ);
        }

        private static ISpatialReference Create(IntPtr srs, int error, double shiftX, double shiftY, double shiftZ)
        {
            if (error == 0)
                return new OGRSpatialReference(srs, shiftX, shiftY, shiftZ);
            Gdal.OSRRelease(srs);
            return null;
        }
    }
}
