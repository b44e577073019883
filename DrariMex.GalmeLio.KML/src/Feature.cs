/*
 * Base of everything that shows up in the viewer's list: folders, documents, placemarks, network
 * links and overlays. It holds the fields KML gives every feature, in KML's order. Copyright has no
 * KML element: it is written after Region as ExtendedData, the plainest form a viewer shows.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Feature
    //------------------------------------------------------
    public abstract class Feature : Object
    {
        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private string m_name;

        [Kml(Name = "name")]
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        //------------------------------------------------------

        private bool m_visibility = true;

        [Kml(Name = "visibility", OmitValue = true)]
        public bool Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; }
        }

        //------------------------------------------------------

        private bool m_openOnLoad;

        [Kml(Name = "open", OmitValue = false)]
        public bool OpenOnLoad
        {
            get { return m_openOnLoad; }
            set { m_openOnLoad = value; }
        }

        //------------------------------------------------------

        private string m_address;

        [Kml(Name = "address")]
        public string Address
        {
            get { return m_address; }
            set { m_address = value; }
        }

        //------------------------------------------------------

        private string m_snippet;

        [Kml(Name = "Snippet")]
        public string Snippet
        {
            get { return m_snippet; }
            set { m_snippet = value; }
        }

        //------------------------------------------------------

        private string m_description;

        [Kml(Name = "description")]
        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        //------------------------------------------------------

        private TimePrimitive m_timePrimitive;

        public TimePrimitive TimePrimitive
        {
            get { return m_timePrimitive; }
            set { m_timePrimitive = value; }
        }

        //------------------------------------------------------

        private StyleSelector m_styleSelector;

        public StyleSelector StyleSelector
        {
            get { return m_styleSelector; }
            set { m_styleSelector = value; }
        }

        //------------------------------------------------------

        private Region m_region;

        public Region Region
        {
            get { return m_region; }
            set { m_region = value; }
        }

        //------------------------------------------------------

        private string m_copyright;

        /// <summary>
        /// Written through ExtendedData below, not as an element of its own.
        /// </summary>
        [Kml(Write = false)]
        public string Copyright
        {
            get { return m_copyright; }
            set { m_copyright = value; }
        }

        /// <summary>
        /// A view of Copyright, built on every read, that the writer puts after Region as
        /// &lt;ExtendedData&gt;&lt;Data name="copyright"&gt;; null, and so not written, while
        /// Copyright is null.
        /// </summary>
        public Object ExtendedData
        {
            get
            {
                return m_copyright == null ? null : new ExtendedData("copyright", m_copyright);
            }
        }

        //------------------------------------------------------

        /// <summary>
        /// A feature of its own covers no area; Folder and Placemark widen this empty box by their
        /// contents.
        /// </summary>
        public virtual BoundingBox BoundingBox()
        {
            return new BoundingBox();
        }
    }
}
