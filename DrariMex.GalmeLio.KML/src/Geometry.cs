/*
 * Base of the geometries a Placemark holds. It carries the three settings KML writes before a
 * geometry's own data: extrude, tessellate and altitudeMode, each left out at its KML default.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Geometry
    //------------------------------------------------------
    public abstract class Geometry : Object
    {
        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private bool m_extrude;

        [Kml(Name = "extrude", OmitValue = false)]
        public bool Extrude
        {
            get { return m_extrude; }
            set { m_extrude = value; }
        }

        //------------------------------------------------------

        private bool m_tessellate;

        [Kml(Name = "tessellate", OmitValue = false)]
        public bool Tessellate
        {
            get { return m_tessellate; }
            set { m_tessellate = value; }
        }

        //------------------------------------------------------

        private AltitudeMode m_altitudeMode;

        [Kml(Name = "altitudeMode", OmitValue = AltitudeMode.ClampToGround)]
        public AltitudeMode AltitudeMode
        {
            get { return m_altitudeMode; }
            set { m_altitudeMode = value; }
        }

        //------------------------------------------------------

        /// <summary>
        /// The base has no position, so it gives an empty box; each geometry overrides it.
        /// </summary>
        public virtual BoundingBox BoundingBox()
        {
            return new BoundingBox();
        }
    }
}
