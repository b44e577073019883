/*
 * Describes where to fetch a file and when to fetch it again: a required href, refresh settings by
 * time and by camera view, and the view-format and query strings passed back to the server. The
 * three numeric settings start at their OmitValue, so they are not written until they are changed.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Link
    //------------------------------------------------------
    public class Link : Object
    {
        public Link() {}

        /// <summary>
        /// Sets only the URL, and every refresh setting keeps its default.
        /// </summary>
        public
        Link(
            string url
            )
        {
            Url = url;
        }

        //------------------------------------------------------

        private string m_url;

        // href
        [Kml(Name = "href", IsRequired = true)]
        public string Url
        {
            // Required, but it starts null unless the url constructor is used, and no URL syntax
            // check is made.
            get {
                return m_url;
            }
            set {
                m_url = value;
            }
        }

        //------------------------------------------------------

        private RefreshMode m_refreshMode;

        // refreshMode
        // Specifies when to refresh the file, and can take the following values:
        // change          Refresh when the file is loaded and whenever the parameters in the URL change (either by the network link or by 
        //                 subsequent user interaction).
        // onExpire        Refresh when the file is loaded and whenever the expiration time is reached, even if no other changes have occurred. 
        // onInterval      Refresh when the file is loaded and whenever the time interval passes, even if no other changes have occurred. 
        //                 The time interval is set with < refreshInterval >.
        [Kml(Name = "refreshMode", OmitValue = RefreshMode.onChange)]
        public RefreshMode RefreshMode
        {
            // The field starts at the enum's zero value, and the mode is written only when it
            // differs from onChange.
            get {
                return m_refreshMode;
            }
            set {
                m_refreshMode = value;
            }
        }

        //------------------------------------------------------

        private int m_refreshInterval = 20;

        // refreshInterval
        // Allows the Link to be updated (refreshed). It is an amount of time in seconds to wait before reloading the file. 
        [Kml(Name = "refreshInterval", OmitValue = 20)]
        public int RefreshInterval
        {
            // Starts at 20, which matches its OmitValue, so only other intervals are written; this
            // class does not use the value for any scheduling.
            get {
                return m_refreshInterval;
            }
            set {
                m_refreshInterval = value;
            }
        }

        //------------------------------------------------------

        private ViewRefreshMode m_viewRefreshMode;

        // Allows a new file to be fetched / updated based on the 
        // camera view.
        [Kml(Name = "viewRefreshMode", OmitValue = ViewRefreshMode.Never)]
        public ViewRefreshMode ViewRefreshMode
        {
            // Written only when it differs from Never; the field starts at the enum's zero value.
            get {
                return m_viewRefreshMode;
            }
            set {
                m_viewRefreshMode = value;
            }
        }

        //------------------------------------------------------

        private int m_viewRefreshTime;
        // refreshTime
        // Integer value - What time frame to use in allowing a Link to be updated.
        [Kml(Name = "viewRefreshTime", OmitValue = 0)]
        public int ViewRefreshTime
        {
            // Zero matches the OmitValue, so an unset time writes no tag.
            get {
                return m_viewRefreshTime;
            }
            set {
                m_viewRefreshTime = value;
            }
        }

        //------------------------------------------------------

        private double m_viewBoundScale = 1.0;

        // viewBoundScale
        [Kml(Name = "viewBoundScale", OmitValue = 1.0)]
        public double ViewBoundScale
        {
            // 1.0 equals the OmitValue and is left out, while any other value, for example 0.5, is
            // written.
            get {
                return m_viewBoundScale;
            }
            set {
                m_viewBoundScale = value;
            }
        }

        //------------------------------------------------------

        private string m_viewFormat;

        // Defines what information the client will pass back to the server.
        // Format: [ BBOX=33.1724,-119.030,36.0198,-116.180 ]
        // In this case <viewFormat> is [BBOX=[bboxWest],[bboxSouth],[bboxEast],[bboxNorth]], 
        [Kml(Name = "viewFormat")]
        public string ViewFormat
        {
            // Stored exactly as given; this class does not expand or check any bracketed
            // placeholders.
            get {
                return m_viewFormat;
            }
            set {
                m_viewFormat = value;
            }
        }

        //------------------------------------------------------

        private string m_httpQuery;

        // Used with viewFormat to pass extraneous information back to the server
        [Kml(Name = "httpQuery")]
        public string HttpQuery
        {
            // Also stored exactly as given and starts null; it has no OmitValue.
            get {
                return m_httpQuery;
            }
            set {
                m_httpQuery = value;
            }
        }
    }
}
