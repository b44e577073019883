/*
 * Holds level-of-detail limits in pixels and their fade extents as four ints. Three of them start
 * at 0 and MaxLodPixels starts at -1, each matching its OmitValue, so a new Lod writes none of
 * them.
 */
using System;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Lod
    //------------------------------------------------------
    public class Lod : Object
    {
        public Lod() { }

        private int m_minLodPixels;

        [Kml(Name = "minLodPixels", OmitValue = 0)]
        public  int MinLodPixels
        {
            get { return m_minLodPixels; } 
            set { m_minLodPixels = value; }
        }

        /// <summary>
        /// -1 is both the start value and the omit value, so any other maximum, including 0, is
        /// written.
        /// </summary>
        private int m_maxLodPixels = -1;

        [Kml(Name = "maxLodPixels", OmitValue = -1)]
        public int MaxLodPixels
        {
            get { return m_maxLodPixels; }
            set { m_maxLodPixels = value; }
        }

        private int m_minFadeExtent;

        [Kml(Name = "minFadeExtent", OmitValue = 0)]
        public int MinFadeExtent
        {
            get { return m_minFadeExtent; }
            set { m_minFadeExtent = value; }
        }

        private int m_maxFadeExtent;

        [Kml(Name = "maxFadeExtent", OmitValue = 0)]
        public int MaxFadeExtent
        {
            get { return m_maxFadeExtent; }
            set { m_maxFadeExtent = value; }
        }
    }
}
