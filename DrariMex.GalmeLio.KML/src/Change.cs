/*
 * Holds the target objects of a change update in a list that starts empty and that the setter can
 * replace as a whole.
 */
#region using directives

using System;
using System.Collections.Generic;

#endregion

namespace DrariMex.GalmeLio.KML
{
    public class Change : Object
    {
        private List<Object> m_targets = new List<Object>();

        public List<Object> Targets
        {
            get { return m_targets; }
            set { m_targets = value; }
        }
    }

}
