/*
 * Stand-in for the COM interop library of the globe application (Interop.EARTHLib), which is a
 * host program that can't be had here. It holds only the members GEWrapper calls and computes
 * its answers from them: a camera looking straight down from `range` metres with a 60 degree
 * square field of view gives the view extents, a screen point (-1..1, lower left is -1,-1) maps
 * linearly into those extents, and the altitude there is the plain surface Terrain(lat, lon).
 */
using System;

namespace EARTHLib
{
    public enum AltitudeModeGE
    {
        RelativeToGroundAltitudeGE = 1,
        AbsoluteAltitudeGE = 2
    }

    public interface IViewExtentsGE
    {
        double West { get; }
        double North { get; }
        double East { get; }
        double South { get; }
    }

    public interface IPointOnTerrainGE
    {
        double Altitude { get; }
    }

    public interface IApplicationGE
    {
        int IsInitialized();
        int IsOnline();
        void Login();
        double ElevationExaggeration { get; set; }
        void SetCameraParams(double lat, double lon, double alt, AltitudeModeGE altMode, double range, double tilt, double azimuth, double speed);
        IViewExtentsGE ViewExtents { get; }
        int StreamingProgressPercentage { get; }
        IPointOnTerrainGE GetPointOnTerrainFromScreenCoords(double screenX, double screenY);
    }

    public class ApplicationGEClass : IApplicationGE
    {
        private class Extents : IViewExtentsGE
        {
            public double West { get; set; }
            public double North { get; set; }
            public double East { get; set; }
            public double South { get; set; }
        }

        private class PointOnTerrain : IPointOnTerrainGE
        {
            public double Altitude { get; set; }
        }

        private const double METRES_PER_DEGREE = 111320.0;

        private bool m_online = false;
        private double m_lat;
        private double m_lon;
        private double m_range;

        /// <summary>
        /// Terrain height in metres at a WGS84 position.
        /// </summary>
        public static double Terrain(double lat, double lon)
        {
            return 100.0 + 10.0 * lat + 20.0 * lon;
        }

        public int IsInitialized()
        {
            return 1;
        }

        public int IsOnline()
        {
            return m_online ? 1 : 0;
        }

        public void Login()
        {
            m_online = true;
        }

        public double ElevationExaggeration { get; set; } = 1.0;

        public void SetCameraParams(double lat, double lon, double alt, AltitudeModeGE altMode, double range, double tilt, double azimuth, double speed)
        {
            m_lat = lat;
            m_lon = lon;
            m_range = range;
        }

        public IViewExtentsGE ViewExtents
        {
            get
            {
                double half = m_range * Math.Tan(Math.PI / 6.0);
                double dLat = half / METRES_PER_DEGREE;
                double dLon = half / (METRES_PER_DEGREE * Math.Cos(m_lat * Math.PI / 180.0));
                return new Extents { West = m_lon - dLon, North = m_lat + dLat, East = m_lon + dLon, South = m_lat - dLat };
            }
        }

        public int StreamingProgressPercentage
        {
            get { return 100; }
        }

        public IPointOnTerrainGE GetPointOnTerrainFromScreenCoords(double screenX, double screenY)
        {
            IViewExtentsGE e = ViewExtents;
            double lon = e.West + (screenX + 1.0) / 2.0 * (e.East - e.West);
            double lat = e.South + (screenY + 1.0) / 2.0 * (e.North - e.South);
            return new PointOnTerrain { Altitude = Terrain(lat, lon) * ElevationExaggeration };
        }
    }
}
