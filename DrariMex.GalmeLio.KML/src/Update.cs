/*
 * Groups the change, create and delete operations aimed at one target document, which TargetHref
 * names. Each kind of operation has its own list, created empty with the object so items can be
 * added at once. The setters can replace the lists or set them to null.
 */
using System;
using System.Collections.Generic;
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Update
    //------------------------------------------------------
    public class Update : Object
    {
        private List<Change> m_changes = new List<Change>();
        private List<Create> m_creates = new List<Create>();
        private List<Delete> m_deletes = new List<Delete>();
        private string m_targetHref;

        public Update() { }

        // targetHref tag
        // The tag <targetHref> is the URL of the KML document to be updated.
        [Kml(Name = "targetHref", IsRequired = true)]
        public string TargetHref
        {
            // Required, but it starts null and no URL check is made.
            get
            {
                return m_targetHref;
            }
            set
            {
                m_targetHref = value;
            }
        }

        // This collection holds Change objects
        public List<Change> Changes
        {
            get
            {
                // The three lists are kept apart, so this class does not record the order between
                // a change, a create and a delete.
                return m_changes;
            }
            set
            {
                m_changes = value;
            }
        }

        // This collection holds Create objects
        public List<Create> Creates
        {
            get
            {
                return m_creates;
            }
            set
            {
                m_creates = value;
            }
        }

        // This collection holds Delete objects
        public List<Delete> Deletes
        {
            get
            {
                return m_deletes;
            }
            set
            {
                m_deletes = value;
            }
        }
    }
}
