/*
 * Transforms vertices between two OGR spatial references. X and Y are transformed, Z passes
 * unchanged. The OGR transformation is not safe across threads, so every call locks it; a vertex
 * that cannot be transformed throws SpatialReferenceTransformationException.
 */
namespace DrariMex.GalmeLio.GDAL
{
    using System;
    using Core;
    using Data;

    /// <summary>
    /// Holds the two references and an OGR transformation built once from copies of them that carry
    /// their shifts. The single-point overload places the point in an array and passes it to the
    /// array overload. The array overload copies coordinates into separate arrays, calls OGR while
    /// holding a lock on the handle, and checks every point before it writes any result back.
    /// </summary>
    public class OGRSpatialReferenceTransformation : ISpatialReferenceTransformation
    {
        private OGRSpatialReference m_source;
        private OGRSpatialReference m_target;
        private GdalHandle m_handle;

        internal OGRSpatialReferenceTransformation(OGRSpatialReference source, OGRSpatialReference target)
        {
            m_source = source;
            m_target = target;
            // Shifts are read only here, so changing a reference's shifts later does not affect an
            // existing transformation.
            using (GdalHandle from = source.Shifted(), to = target.Shifted())
            {
                // The reset makes LastError describe this construction only.
                Gdal.CPLErrorReset();
                IntPtr ct = Gdal.OCTNewCoordinateTransformation(from.Ptr, to.Ptr);
                if (ct == IntPtr.Zero)
                    throw new SpatialReferenceTransformationException(Gdal.LastError);
                m_handle = new GdalHandle(ct, Gdal.OCTDestroyCoordinateTransformation);
            }
        }

        public virtual ISpatialReference Source
        {
            get { return m_source; }
        }

        public virtual ISpatialReference Target
        {
            get { return m_target; }
        }

        public virtual void Transform(ref Vector3D point)
        {
            Vector3D[] points = { point };
            Transform(points);
            // The result is copied back to the caller through ref.
            point = points[0];
        }

        public virtual void Transform(Vector3D[] points)
        {
            double[] x = new double[points.Length];
            double[] y = new double[points.Length];
            double[] z = new double[points.Length];
            int[] success = new int[points.Length];
            for (int i = 0; i < points.Length; i++)
            {
                x[i] = points[i].X;
                y[i] = points[i].Y;
                z[i] = points[i].Z;
            }
            string error;
            lock (m_handle)
            {
                Gdal.CPLErrorReset();
                Gdal.OCTTransformEx(m_handle.Ptr, points.Length, x, y, z, success);
                // The message is read before the lock is released, directly after the call it
                // describes.
                error = Gdal.LastError;
            }
            // Every point is checked before any is written back, so if one of three points fails
            // the array is left unchanged.
            for (int i = 0; i < points.Length; i++)
                if (success[i] == 0)
                    throw new SpatialReferenceTransformationException(string.Format("({0}, {1}) {2}", points[i].X, points[i].Y, error));
            for (int i = 0; i < points.Length; i++)
            {
                // Z is never written back.
                points[i].X = x[i];
                points[i].Y = y[i];
            }
        }
    }
}
