/*
 * The GDAL/OGR C functions this assembly calls, through P/Invoke into Debian's libgdal (package
 * libgdal32). The library name "gdal" is mapped to libgdal.so.32 in DrariMex.GalmeLio.GDAL.dll.config.
 * Strings GDAL returns come back as IntPtr and are read here as UTF-8: a string return type would
 * make Mono free GDAL's memory. GdalHandle releases an owned GDAL object exactly once.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Win32.SafeHandles;

namespace DrariMex.GalmeLio.GDAL
{
    /// <summary>
    /// Declares the GDAL and OGR C functions the assembly calls and the helpers that read strings
    /// and errors from them. The first use of any member runs the static constructor, which
    /// registers drivers and installs a silent error handler, so loaders and factories call Init to
    /// make sure that happens first. Strings GDAL keeps are read with Str, and strings allocated
    /// for the caller are read and freed with Take. GdalHandle pairs a pointer with the function
    /// that releases it: GDALClose for datasets, OSRRelease for spatial references,
    /// OCTDestroyCoordinateTransformation for transformations.
    /// </summary>
    internal static class Gdal
    {
        /// <summary>
        /// Every DllImport below names this library, so one mapping redirects all of them.
        /// </summary>
        internal const string Lib = "gdal";

        /// <summary>
        /// Cdecl matches the C calling convention GDAL uses when it calls the error callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        internal delegate void CPLErrorHandler(int errClass, int errNo, IntPtr msg);

        /// <summary>
        /// Kept in a field so the collector never frees the delegate GDAL calls.
        /// </summary>
        private static CPLErrorHandler s_quiet = delegate { };

        /// <summary>
        /// Runs once, before the first call through this class: registers all drivers and keeps
        /// GDAL from printing errors to stderr (callers read them through LastError).
        /// </summary>
        static Gdal()
        {
            // Drivers must be registered before GDALOpenEx can open any file.
            GDALAllRegister();
            // The previous handler that the call returns is discarded.
            CPLSetErrorHandler(s_quiet);
        }

        /// <summary>
        /// Does nothing itself; calling it runs the static constructor.
        /// </summary>
        internal static void Init()
        { }

        /// <summary>
        /// A NUL-terminated UTF-8 string GDAL still owns, or null.
        /// </summary>
        internal static string Str(IntPtr p)
        {
            // A zero pointer gives null, but an empty C string gives "".
            if (p == IntPtr.Zero)
                return null;
            // n counts bytes, not characters: "Pé" is 3 bytes in UTF-8 but decodes to 2
            // characters.
            int n = 0;
            while (Marshal.ReadByte(p, n) != 0)
                n++;
            byte[] bytes = new byte[n];
            Marshal.Copy(p, bytes, 0, n);
            // The bytes are copied out first, so the returned string no longer depends on GDAL's
            // buffer.
            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// A string GDAL allocated for the caller: read, then freed.
        /// </summary>
        internal static string Take(IntPtr p)
        {
            // Str copies the bytes before VSIFree runs, so reading after the free is never needed.
            string s = Str(p);
            VSIFree(p);
            return s;
        }

        internal static string LastError
        {
            // Callers that depend on this message call CPLErrorReset before the GDAL call, so an
            // earlier error is not reported as the current one.
            get { return Str(CPLGetLastErrorMsg()); }
        }

        /// <summary>
        /// These two have no access modifier, so they are private and only the static constructor
        /// calls them.
        /// </summary>
        [DllImport(Lib)] static extern void GDALAllRegister();
        [DllImport(Lib)] static extern IntPtr CPLSetErrorHandler(CPLErrorHandler handler);
        [DllImport(Lib)] internal static extern IntPtr CPLGetLastErrorMsg();
        [DllImport(Lib)] internal static extern void CPLErrorReset();
        [DllImport(Lib)] internal static extern void VSIFree(IntPtr p);

        // datasets (GDAL_OF_RASTER 2, GDAL_OF_VECTOR 4; string arrays end with null)
        [DllImport(Lib)] internal static extern IntPtr GDALOpenEx(string path, uint flags, string[] drivers, string[] openOptions, string[] siblings);
        /// <summary>
        /// Called directly and also passed to GdalHandle as the release function for datasets.
        /// </summary>
        [DllImport(Lib)] internal static extern void GDALClose(IntPtr ds);
        /// <summary>
        /// Layers belong to their dataset; they are never released on their own and stay valid only
        /// while the dataset is open.
        /// </summary>
        [DllImport(Lib)] internal static extern int GDALDatasetGetLayerCount(IntPtr ds);
        [DllImport(Lib)] internal static extern IntPtr GDALDatasetGetLayer(IntPtr ds, int i);

        // OGR layers, features, geometries
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetName(IntPtr layer);
        /// <summary>
        /// The returned reference belongs to the layer; clone it with OSRClone to keep it.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetSpatialRef(IntPtr layer);
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetLayerDefn(IntPtr layer);
        [DllImport(Lib)] internal static extern void OGR_L_ResetReading(IntPtr layer);
        /// <summary>
        /// Each feature returned is owned by the caller and released with OGR_F_Destroy; zero marks
        /// the end of the layer.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_L_GetNextFeature(IntPtr layer);
        [DllImport(Lib)] internal static extern int OGR_FD_GetFieldCount(IntPtr defn);
        [DllImport(Lib)] internal static extern IntPtr OGR_FD_GetFieldDefn(IntPtr defn, int i);
        /// <summary>
        /// The name belongs to the field definition, so it is read with Str, not Take.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_Fld_GetNameRef(IntPtr field);
        [DllImport(Lib)] internal static extern int OGR_Fld_GetType(IntPtr field);
        /// <summary>
        /// Nonzero when the field has a value that is not null.
        /// </summary>
        [DllImport(Lib)] internal static extern int OGR_F_IsFieldSetAndNotNull(IntPtr f, int i);
        [DllImport(Lib)] internal static extern int OGR_F_GetFieldAsInteger(IntPtr f, int i);
        /// <summary>
        /// A C# long is 64 bits, matching GDAL's 64-bit integer type.
        /// </summary>
        [DllImport(Lib)] internal static extern long OGR_F_GetFieldAsInteger64(IntPtr f, int i);
        [DllImport(Lib)] internal static extern double OGR_F_GetFieldAsDouble(IntPtr f, int i);
        /// <summary>
        /// The buffer belongs to the feature and is read with Str before the feature is destroyed.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetFieldAsString(IntPtr f, int i);
        [DllImport(Lib)] internal static extern int OGR_F_GetFieldAsDateTimeEx(IntPtr f, int i, out int year, out int month, out int day, out int hour, out int minute, out float second, out int tz);
        /// <summary>
        /// The geometry belongs to the feature: it is not destroyed separately and is invalid after
        /// OGR_F_Destroy.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_F_GetGeometryRef(IntPtr f);
        [DllImport(Lib)] internal static extern void OGR_F_Destroy(IntPtr f);
        [DllImport(Lib)] internal static extern int OGR_G_GetGeometryType(IntPtr g);
        /// <summary>
        /// Strips the Z and M flags from a type code, so a 2D type and its 3D form compare equal.
        /// </summary>
        [DllImport(Lib)] internal static extern int OGR_GT_Flatten(int type);
        [DllImport(Lib)] internal static extern int OGR_G_GetGeometryCount(IntPtr g);
        [DllImport(Lib)] internal static extern IntPtr OGR_G_GetGeometryRef(IntPtr g, int i);
        [DllImport(Lib)] internal static extern int OGR_G_GetPointCount(IntPtr g);
        /// <summary>
        /// Strides are in bytes, so separate double arrays use 8. Each array must already hold
        /// OGR_G_GetPointCount elements.
        /// </summary>
        [DllImport(Lib)] internal static extern int OGR_G_GetPoints(IntPtr g, [Out] double[] x, int xStride, [Out] double[] y, int yStride, [Out] double[] z, int zStride);
        [DllImport(Lib)] internal static extern int OGR_G_HasCurveGeometry(IntPtr g, int nonLinear);
        /// <summary>
        /// The linear copy is new and owned by the caller, who destroys it with
        /// OGR_G_DestroyGeometry.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OGR_G_GetLinearGeometry(IntPtr g, double maxAngleStep, string[] options);
        [DllImport(Lib)] internal static extern void OGR_G_DestroyGeometry(IntPtr g);

        // spatial references and transformations (OAMS_TRADITIONAL_GIS_ORDER = 0)
        [DllImport(Lib)] internal static extern IntPtr OSRNewSpatialReference(string wkt);
        /// <summary>
        /// The clone is a new reference owned by the caller and released with OSRRelease.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OSRClone(IntPtr srs);
        [DllImport(Lib)] internal static extern void OSRRelease(IntPtr srs);
        /// <summary>
        /// These importers return 0 on success, which is the value the factory checks.
        /// </summary>
        [DllImport(Lib)] internal static extern int OSRImportFromEPSG(IntPtr srs, int code);
        [DllImport(Lib)] internal static extern int OSRSetFromUserInput(IntPtr srs, string definition);
        [DllImport(Lib)] internal static extern int OSRImportFromProj4(IntPtr srs, string proj4);
        /// <summary>
        /// The out string is allocated for the caller, so it is read with Take.
        /// </summary>
        [DllImport(Lib)] internal static extern int OSRExportToWkt(IntPtr srs, out IntPtr wkt);
        [DllImport(Lib)] internal static extern int OSRExportToProj4(IntPtr srs, out IntPtr proj4);
        [DllImport(Lib)] internal static extern void OSRSetAxisMappingStrategy(IntPtr srs, int strategy);
        [DllImport(Lib)] internal static extern int OSRSetTOWGS84(IntPtr srs, double dx, double dy, double dz, double ex, double ey, double ez, double ppm);
        /// <summary>
        /// This call changes the object, which is why EPSG runs it on a clone.
        /// </summary>
        [DllImport(Lib)] internal static extern int OSRAutoIdentifyEPSG(IntPtr srs);
        /// <summary>
        /// A null key asks about the root of the definition. The result belongs to the reference
        /// and is read with Str.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OSRGetAuthorityName(IntPtr srs, string key);
        [DllImport(Lib)] internal static extern IntPtr OSRGetAuthorityCode(IntPtr srs, string key);
        [DllImport(Lib)] internal static extern int OSRIsSameEx(IntPtr srs1, IntPtr srs2, string[] options);
        [DllImport(Lib)] internal static extern double OSRGetSemiMajor(IntPtr srs, IntPtr err);
        /// <summary>
        /// Gives zero on failure; the reason is then in LastError.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr OCTNewCoordinateTransformation(IntPtr source, IntPtr target);
        [DllImport(Lib)] internal static extern void OCTDestroyCoordinateTransformation(IntPtr ct);
        /// <summary>
        /// Results are written back into x, y and z. success holds one flag per point, and 0 marks
        /// a point that failed.
        /// </summary>
        [DllImport(Lib)] internal static extern int OCTTransformEx(IntPtr ct, int count, double[] x, double[] y, double[] z, int[] success);

        // rasters and warping
        [DllImport(Lib)] internal static extern int GDALGetGeoTransform(IntPtr ds, [Out] double[] transform);
        [DllImport(Lib)] internal static extern int GDALGetGCPCount(IntPtr ds);
        /// <summary>
        /// Both projection strings belong to the dataset and are read with Str.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr GDALGetProjectionRef(IntPtr ds);
        [DllImport(Lib)] internal static extern IntPtr GDALGetGCPProjection(IntPtr ds);
        [DllImport(Lib)] internal static extern int GDALGetRasterXSize(IntPtr ds);
        [DllImport(Lib)] internal static extern int GDALGetRasterYSize(IntPtr ds);
        [DllImport(Lib)] internal static extern int GDALGetRasterCount(IntPtr ds);
        [DllImport(Lib)] internal static extern IntPtr GDALGetRasterBand(IntPtr ds, int band);
        /// <summary>
        /// The tile code passes rw 0 (read) and type 1 (bytes); pixelSpace and lineSpace 0 select
        /// the tight default layout.
        /// </summary>
        [DllImport(Lib)] internal static extern int GDALRasterIO(IntPtr band, int rw, int xOff, int yOff, int xSize, int ySize, [Out] byte[] buffer, int bufXSize, int bufYSize, int type, int pixelSpace, int lineSpace);
        /// <summary>
        /// The table belongs to the band; zero means the band has no palette.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr GDALGetRasterColorTable(IntPtr band);
        [DllImport(Lib)] internal static extern int GDALGetColorEntryCount(IntPtr table);
        [DllImport(Lib)] internal static extern IntPtr GDALGetColorEntry(IntPtr table, int i);
        /// <summary>
        /// A null dstWkt keeps the source system. The returned dataset is closed by the caller once
        /// its grid has been read.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr GDALAutoCreateWarpedVRT(IntPtr ds, string srcWkt, string dstWkt, int resampleAlg, double maxError, IntPtr options);
        /// <summary>
        /// argv must end with a null entry; the options object is freed with
        /// GDALWarpAppOptionsFree.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr GDALWarpAppOptionsNew(string[] argv, IntPtr binaryOptions);
        [DllImport(Lib)] internal static extern void GDALWarpAppOptionsFree(IntPtr options);
        /// <summary>
        /// Gives a new dataset or zero; srcCount must equal the length of srcDs.
        /// </summary>
        [DllImport(Lib)] internal static extern IntPtr GDALWarp(string dest, IntPtr dstDs, int srcCount, IntPtr[] srcDs, IntPtr options, out int usageError);
    }

    /// <summary>
    /// An owned GDAL object, released once through the given function (also by the finalizer).
    /// </summary>
    internal sealed class GdalHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// The function called to release the handle, such as GDALClose or OSRRelease.
        /// </summary>
        private Action<IntPtr> m_release;

        internal GdalHandle(IntPtr handle, Action<IntPtr> release)
            : base(true)
        {
            // A zero pointer makes the handle invalid, and then ReleaseHandle is never called for
            // it.
            SetHandle(handle);
            m_release = release;
        }

        internal IntPtr Ptr
        {
            // The raw pointer is meaningful only while this handle has not been disposed or
            // finalized.
            get { return handle; }
        }

        protected override bool ReleaseHandle()
        {
            m_release(handle);
            // Release is always reported as successful.
            return true;
        }
    }
}
