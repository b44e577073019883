/*
 * Stores the four field-of-view angles and the near distance that bound a camera's view, each as a
 * tagged double. All four angles start at 30.0 and near starts at 1.0. None of these properties
 * has an OmitValue, and no range check is made on any of them.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // ViewVolume
    // Specifies how the camera should capture the scene.
    //------------------------------------------------------
    public class ViewVolume : Object
    {
        public ViewVolume() {}

        //------------------------------------------------------

        private double m_leftFov = 30.0;

        /// <summary>
        /// The four angles are independent; nothing keeps left equal to right or top equal to
        /// bottom.
        /// </summary>
        [Kml(Name = "leftFov")]
        public double LeftFov
        {
            get {
                return m_leftFov;
            }
            set {
                m_leftFov = value;
            }
        }

        //------------------------------------------------------

        private double m_rightFov = 30.0;

        [Kml(Name = "rightFov")]
        public double RightFov
        {
            get {
                return m_rightFov;
            }
            set {
                m_rightFov = value;
            }
        }

        //------------------------------------------------------

        private double m_bottomFov = 30.0;

        [Kml(Name = "bottomFov")]
        public double BottomFov
        {
            get {
                return m_bottomFov;
            }
            set {
                m_bottomFov = value;
            }
        }

        //------------------------------------------------------

        private double m_topFov = 30.0;

        [Kml(Name = "topFov")]
        public double TopFov
        {
            get {
                return m_topFov;
            }
            set {
                m_topFov = value;
            }
        }

        //------------------------------------------------------

        private double m_near = 1.0;

        /// <summary>
        /// Near is a distance, not an angle, and it can be set to zero or to a negative value
        /// without complaint.
        /// </summary>
        [Kml(Name = "near")]
        public double Near
        {
            get {
                return m_near;
            }
            set {
                m_near = value;
            }
        }
    }
}
