/*
 * Carries the controls a server sends for a network link: a cookie, refresh and session limits, a
 * pop-up message, link name, snippet and description text, an expiry time and a list of Update
 * messages. All values are plain settable fields, and the Updates list starts empty. Both numeric
 * limits start at their OmitValue, so a control that is never touched writes neither of them.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // NetworkLinkControl
    //------------------------------------------------------
    public class NetworkLinkControl : Object
    {
        //------------------------------------------------------

        private string m_cookie;

        [Kml(Name = "cookie")]
        public string Cookie
        {
            // Starts null and has no omit value.
            get {
                return m_cookie;
            }
            set {
                m_cookie = value;
            }
        }

        //------------------------------------------------------

        private double m_minRefreshPeriod;

        /// <summary>
        /// Starts at 0.0, its OmitValue, so the tag appears only once a nonzero period is set.
        /// </summary>
        [Kml(Name = "minRefreshPeriod", OmitValue = 0.0)]
        public double MinRefreshPeriod
        {
            get {
                return m_minRefreshPeriod;
            }
            set {
                m_minRefreshPeriod = value;
            }
        }

        //------------------------------------------------------

        private double m_maxSessionLength = -1.0;

        /// <summary>
        /// The start value -1.0 is also the omit value, so any other number, including 0.0, is
        /// written.
        /// </summary>
        [Kml(Name = "maxSessionLength", OmitValue = -1.0)]
        public double MaxSessionLength
        {
            get {
                return m_maxSessionLength;
            }
            set {
                m_maxSessionLength = value;
            }
        }

        //------------------------------------------------------

        private string m_popupMessage;

        // message
        // <message> provides a message that Google Earth uses 
        // to display a pop-up dialog box whenever the link is 
        // loaded, reloaded, or refreshed. This is used for making  
        // updates manually rather than automatically.
        [Kml(Name = "message")]
        public string PopupMessage
        {
            get {
                return m_popupMessage;
            }
            set {
                m_popupMessage = value;
            }
        }

        //------------------------------------------------------

        private string m_name;      // for getting linkName (i.e. User-specified name for NetworkLink)

        /// <summary>
        /// Marked required, but no constructor sets it, so it stays null until it is assigned.
        /// </summary>
        [Kml(Name = "linkName", IsRequired = true)]
        public string Name
        {
            get {
                return m_name;
            }
            set {
                m_name = value;
            }
        }

        //------------------------------------------------------

        private string m_snippet;       // for getting linkSnippet

        [Kml(Name = "linkSnippet")]
        public string Snippet
        {
            get {
                return m_snippet;
            }
            set {
                m_snippet = value;
            }
        }

        //------------------------------------------------------

        private string m_description;           // for getting linkDescription

        [Kml(Name = "linkDescription")]
        public string Description
        {
            get {
                return m_description;
            }
            set {
                m_description = value;
            }
        }

        //------------------------------------------------------

        private DateTime m_expires;

        /// <summary>
        /// Holds a DateTime reference from this library that is null by default. Its Mode decides
        /// how precisely the expiry is written, and the default Date mode drops the time of day.
        /// </summary>
        [Kml(Name = "expires")]
        public DateTime Expires
        {
            get {
                return m_expires;
            }
            set {
                m_expires = value; 
            }
        }

        //------------------------------------------------------

        private List<Update> m_updates = new List<Update>();

        // This collection holds Update objects
        // tag in file was <Update>
        public List<Update> Updates
        {
            // The list is created with the object, so Add works at once; the setter can swap in
            // another list or null.
            get {
                return m_updates;
            }
            set {
                m_updates = value;
            }
        }
    }
}
