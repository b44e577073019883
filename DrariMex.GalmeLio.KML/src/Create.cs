/*
 * Holds the objects an update adds, like Change and Delete hold theirs. The list starts empty, and
 * the setter can replace it with another list or with null.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class Create : Object
    {
        private List<Object> m_targets = new List<Object>();

        public Create() { }

        public List<Object> Targets
        {
            get { return m_targets; }
            set { m_targets = value; }
        }
    }
}
