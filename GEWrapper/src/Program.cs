/*
 * Runs a request loop over a named pipe whose name is the first argument: each request is a
 * one-byte command followed by any double arguments, and each reply is either a status byte or
 * one or more doubles. Init stores a bounding box, starts the Earth COM application, waits for it to
 * initialise and go online, then frames the box. SetView moves the camera farther back, step by
 * step, until the visible extents cover the box plus a margin or stop growing. Init must come
 * before the other commands, because they use m_geApp and the stored box. Any exception,
 * including the host closing the pipe, ends the loop and the process without a message.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using EARTHLib;

namespace GEWrapper
{
    static class Program
    {
        /// <summary>
        /// Wire values of the command byte; any other value matches no case, so it gets no reply
        /// and the loop reads the next byte.
        /// </summary>
        private enum GECommand : byte
        {
            Init = 0,
            SetView = 1,
            GetViewExtents = 2,
            GetAltitude = 3
        };

        /// <summary>
        /// Each wait loop polls at most 10000 times at 10 ms apart, which bounds a single wait at
        /// about 100 seconds.
        /// </summary>
        private const int MAX_WAIT_LOOPS = 10000;
        private const int WAIT_MS = 10;
        private const double TELEPORT_SPEED = 10.0;

        private static IApplicationGE m_geApp;
        private static double m_minX;
        private static double m_minY;
        private static double m_maxX;
        private static double m_maxY;

        static void Main(string[] args)
        {
            try
            {
                // Opens the client end of a pipe that already exists, for reading and writing, so
                // args[0] must be the short pipe name the host created.
                NamedPipeClientStream pipeStream = new NamedPipeClientStream(".", args[0], PipeDirection.InOut);
                pipeStream.Connect();
                BinaryReader reader = new BinaryReader(pipeStream);
                BinaryWriter writer = new BinaryWriter(pipeStream);
                while (true)
                {
                    // ReadByte throws at end of stream, and the catch below turns that into normal
                    // exit when the host disconnects.
                    GECommand command = (GECommand)reader.ReadByte();
                    switch (command)
                    {
                        case GECommand.Init:
                            // Box arguments arrive in the order min X, min Y, max X, max Y.
                            m_minX = reader.ReadDouble();
                            m_minY = reader.ReadDouble();
                            m_maxX = reader.ReadDouble();
                            m_maxY = reader.ReadDouble();
                            Init();
                            // A one byte tells the host that Init gave up waiting for the
                            // application.
                            writer.Write((byte)(m_geApp == null ? 1 : 0));
                            break;
                        case GECommand.SetView:
                            SetView();
                            writer.Write((byte)0);
                            break;
                        case GECommand.GetViewExtents:
                            {
                                // Extents go out as west, north, east, south, with no status byte,
                                // which is a different order from the box received by Init.
                                IViewExtentsGE viewExtentsGE = m_geApp.ViewExtents;
                                writer.Write(viewExtentsGE.West);
                                writer.Write(viewExtentsGE.North);
                                writer.Write(viewExtentsGE.East);
                                writer.Write(viewExtentsGE.South);
                                break;
                            }
                        case GECommand.GetAltitude:
                            {
                                double x = reader.ReadDouble();
                                double y = reader.ReadDouble();
                                // Terrain heights are read only after at least 80 percent of the
                                // imagery has streamed, or after the wait bound, whichever comes
                                // first.
                                if (m_geApp.StreamingProgressPercentage < 80)
                                {
                                    for (int i = 0; i < MAX_WAIT_LOOPS; i++)
                                    {
                                        if (m_geApp.StreamingProgressPercentage >= 80)
                                        {
                                            break;
                                        }
                                        Thread.Sleep(WAIT_MS);
                                    }
                                }
                                // Maps relative coordinates from 0..1 to the -1..1 screen range,
                                // so x = 0.25 becomes -0.5 and 0.5 becomes the centre, 0.
                                IPointOnTerrainGE terrainInfo = m_geApp.GetPointOnTerrainFromScreenCoords(2.0 * x - 1.0, 2.0 * y - 1.0);
                                writer.Write(terrainInfo.Altitude);
                                break;
                            }
                    }
                }
            }
            catch
            {
            }
        }

        private static void Init()
        {
            m_geApp = new ApplicationGEClass();
            // If the application never reports ready, m_geApp is cleared and the view is not set.
            if (m_geApp.IsInitialized() == 0)
            {
                for (int i = 0; i < MAX_WAIT_LOOPS; i++)
                {
                    if (m_geApp.IsInitialized() != 0)
                    {
                        break;
                    }
                    Thread.Sleep(WAIT_MS);
                }
                if (m_geApp.IsInitialized() == 0)
                {
                    m_geApp = null;
                    return;
                }
            }
            if (m_geApp.IsOnline() == 0)
            {
                m_geApp.Login();
                for (int j = 0; j < MAX_WAIT_LOOPS; j++)
                {
                    if (m_geApp.IsOnline() != 0)
                    {
                        break;
                    }
                    Thread.Sleep(WAIT_MS);
                }
            }
            SetView();
        }

        private static void SetView()
        {
            m_geApp.ElevationExaggeration = 1.0;
            // The margin is 10 percent of the box size on each side, so a box 2 units wide needs
            // 0.2 extra to the west and 0.2 to the east.
            double dx = 0.1 * (m_maxX - m_minX);
            double dy = 0.1 * (m_maxY - m_minY);
            double originX = 0.5 * (m_minX + m_maxX);
            double originY = 0.5 * (m_minY + m_maxY);
            double range = 50.0;
            double lastWidth = 0.0;
            double lastHeight = 0.0;
            while (true)
            {
                // Y is passed as latitude and X as longitude, and the camera looks straight down
                // at ranges of 50, 100, 150 and so on.
                m_geApp.SetCameraParams(originY, originX, 0, AltitudeModeGE.RelativeToGroundAltitudeGE, range, 0.0, 0.0, TELEPORT_SPEED);
                IViewExtentsGE viewExtentsGE = m_geApp.ViewExtents;
                // The loop ends when all four edges, each widened by its margin, lie inside the
                // visible extents.
                if (viewExtentsGE.West <= m_minX - dx && viewExtentsGE.South <= m_minY - dy && viewExtentsGE.East >= m_maxX + dx && viewExtentsGE.North >= m_maxY + dy)
                {
                    break;
                }
                // Once the whole visible globe is in view, moving back widens the extents no
                // further, so a box larger than that ends the loop here.
                if (viewExtentsGE.East - viewExtentsGE.West <= lastWidth && viewExtentsGE.North - viewExtentsGE.South <= lastHeight)
                {
                    break;
                }
                lastWidth = viewExtentsGE.East - viewExtentsGE.West;
                lastHeight = viewExtentsGE.North - viewExtentsGE.South;
                range += 50.0;
            }
        }
    }
}
