/*
 * Describes a feature that pulls in content through a required Link, along with two flags,
 * flyToView and refreshVisibility, that both start false.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // NetworkLink
    //------------------------------------------------------
    public class NetworkLink : Feature
    {
        public NetworkLink() {}

        /// <summary>
        /// Stores the given Link as it is; both flags keep their false defaults.
        /// </summary>
        public
        NetworkLink(
            Link link
            )
        {
            this.Link = link;
        }
        //------------------------------------------------------

        private bool m_flyToView;

        /// <summary>
        /// With OmitValue false, each flag appears in the output only when it is set to true.
        /// </summary>
        [Kml(Name = "flyToView", OmitValue = false)]
        public bool FlyToView
        {
            get {
                return m_flyToView;
            }
            set {
                m_flyToView = value;
            }
        }

        //------------------------------------------------------

        private bool m_refreshVisibility;

        [Kml(Name = "refreshVisibility", OmitValue = false)]
        public bool RefreshVisibility
        {
            get {
                return m_refreshVisibility;
            }
            set {
                m_refreshVisibility = value;
            }
        }

        //------------------------------------------------------

        private Link m_link;

        /// <summary>
        /// The parameterless constructor leaves this null until it is assigned.
        /// </summary>
        [Kml(IsRequired = true)]
        public Link Link
        {
            get {
                return m_link;
            }
            set {
                m_link = value;
            }
        }
    }
}
