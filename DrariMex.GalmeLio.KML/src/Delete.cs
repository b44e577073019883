/*
 * Holds the objects to remove in an update. The list starts empty, and the setter can replace it
 * with another list or with null.
 */
using System;
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class Delete : Object
    {
        //Collection holding properties
        private List<Object> m_targets = new List<Object>();

        public Delete() { }

        public List<Object> Targets
        {
            get { return m_targets; }
            set { m_targets = value; }
        }
    }
}
