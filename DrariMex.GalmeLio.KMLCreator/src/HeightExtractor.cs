/*
 * Looks up terrain heights by driving a helper process over a named pipe, with an optional cache
 * in front. Height asks the cache first; on a miss it starts the helper on first use, reads the
 * current view's extents and calls SetView until the point lies within the view plus a 10% margin.
 * It then requests the altitude at the point's relative position in the view and caches the
 * answer. Every command is one GECommand byte; Init and SetView answer with a status byte that
 * must be 0.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;

using DrariMex.GalmeLio.Core;
using DrariMex.GalmeLio.Data;

using DrariMex.GalmeLio.KMLCreator;

namespace DrariMex.GalmeLio.KMLCreator
{
    public class HeightExtractor
    {
        private const int BUFFER_SIZE = 4096;

        /// <summary>
        /// Area sent to the helper at Init, converted to WGS84 corner points.
        /// </summary>
        private BoundingBox3D m_bbox;

        private ISpatialReferenceTransformation m_wgs84Transform;

        private HeightCache m_heightCache;

        private BinaryReader m_pipeReader;
        private BinaryWriter m_pipeWriter;

        private enum GECommand : byte
        {
            Init = 0,
            SetView = 1,
            GetViewExtents = 2,
            GetAltitude = 3
        }

        public HeightExtractor(BoundingBox3D bbox, ISpatialReferenceTransformation wgs84Transform, HeightCache heightCache)
        {
            m_bbox = bbox;
            m_wgs84Transform = wgs84Transform;
            m_heightCache = heightCache;
        }

        private void Init()
        {
            // The GUID gives each extractor its own pipe.
            string pipeName = "GEWrapperPipe-" + Guid.NewGuid().ToString();
            NamedPipeServerStream pipeStream = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.None, BUFFER_SIZE, BUFFER_SIZE);

            string geDir = Path.GetDirectoryName(System.Environment.GetCommandLineArgs()[0]);
            // The helper is started from the running executable's directory with the quoted pipe
            // name as its argument; WaitForConnection then blocks until it connects.
            Process.Start(Path.Combine(geDir, "GEWrapper.exe"), "\"" + pipeName + "\"");

            pipeStream.WaitForConnection();
            m_pipeReader = new BinaryReader(pipeStream);
            m_pipeWriter = new BinaryWriter(pipeStream);

            Point bboxMin = new Point(m_bbox.Minimum);
            bboxMin.Transform(m_wgs84Transform);
            Point bboxMax = new Point(m_bbox.Maximum);
            bboxMax.Transform(m_wgs84Transform);

            // Init message: the command byte, then min X, min Y, max X, max Y as doubles.
            m_pipeWriter.Write((byte)GECommand.Init);
            m_pipeWriter.Write(bboxMin.Coordinates.X);
            m_pipeWriter.Write(bboxMin.Coordinates.Y);
            m_pipeWriter.Write(bboxMax.Coordinates.X);
            m_pipeWriter.Write(bboxMax.Coordinates.Y);

            if (m_pipeReader.ReadByte() != 0)
            {
                throw new ApplicationException("Failed to execute command");
            }
        }

        private void SetView()
        {
            m_pipeWriter.Write((byte)GECommand.SetView);
            if (m_pipeReader.ReadByte() != 0)
            {
                throw new ApplicationException("Failed to execute command");
            }
        }

        public double Height(Vector3D point)
        {
            double xRatio;
            double yRatio;
            while (true)
            {
                if (m_heightCache != null)
                {
                    double heightCheck = 0;
                    if (m_heightCache.Height(point, out heightCheck))
                    {
                        return heightCheck;
                    }
                }

                // The pipe and helper are created lazily, so a run answered entirely from the
                // cache never starts the helper.
                if (m_pipeReader == null)
                {
                    Init();
                }

                // The extents come back as min X, max Y, max X, min Y, with no status byte before
                // them.
                m_pipeWriter.Write((byte)GECommand.GetViewExtents);
                double bboxMinX = m_pipeReader.ReadDouble();
                double bboxMaxY = m_pipeReader.ReadDouble();
                double bboxMaxX = m_pipeReader.ReadDouble();
                double bboxMinY = m_pipeReader.ReadDouble();

                Point point2 = new Point(point);
                point2.Transform(m_wgs84Transform);
                Vector3D coordinates = point2.Coordinates;
                // Position as a fraction of the view: with X extents 8 to 10, a point at 9 gives
                // 0.5. Values from -0.1 to 1.1 are accepted; outside that the view is reset and
                // the extents read again.
                xRatio = (coordinates.X - bboxMinX) / (bboxMaxX - bboxMinX);
                yRatio = (point2.Coordinates.Y - bboxMinY) / (bboxMaxY - bboxMinY);
                if (!(xRatio < -0.1) && !(xRatio > 1.1) && !(yRatio < -0.1) && !(yRatio > 1.1))
                {
                    break;
                }

                SetView();
            }

            // The altitude request sends both ratios and reads one double, which is then cached
            // under the original, untransformed point.
            m_pipeWriter.Write((byte)GECommand.GetAltitude);
            m_pipeWriter.Write(xRatio);
            m_pipeWriter.Write(yRatio);
            double result = m_pipeReader.ReadDouble();

            if (m_heightCache != null)
            {
                m_heightCache.Add(point, result);
            }
            return result;
        }
    }
}
