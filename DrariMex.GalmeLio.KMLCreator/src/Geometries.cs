/*
 * Adds the source EPSG code and X/Y/Z shifts to Features. Features.Create passes them to
 * SpatialReferenceFactoryRegistry.CreateFromEPSG to reproject each layer before converting to
 * WGS84. If that creation throws or returns null, an invalid-code error is logged and the layer
 * keeps its own reference.
 */
using System.ComponentModel;
using DrariMex.GalmeLio.Data;
using DrariMex.GalmeLio.KML;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.KMLCreator
{
    public abstract class Geometries : Features
    {
        private int m_epsgCode = -1;
        private double m_shiftX = 0.0;
        private double m_shiftY = 0.0;
        private double m_shiftZ = 0.0;



        [DefaultValue(-1)]
        [Category("Input data")]
        public int EpsgCode
        {
            get { return m_epsgCode; }
            set { m_epsgCode = value; }
        }

        [Category("Input data")]
        [DefaultValue(0.0)]
        public double ShiftX
        {
            get { return m_shiftX; }
            set { m_shiftX = value; }
        }

        [Category("Input data")]
        [DefaultValue(0.0)]
        public double ShiftY
        {
            get { return m_shiftY; }
            set { m_shiftY = value; }
        }

        [Category("Input data")]
        [DefaultValue(0.0)]
        public double ShiftZ
        {
            get { return m_shiftZ; }
            set { m_shiftZ = value; }
        }


    }
}
