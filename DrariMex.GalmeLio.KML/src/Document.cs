/*
 * A folder that also carries a list of style selectors, starting empty, and inherits Folder's
 * bounding box.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.KML
{
    public class Document : Folder
    {
        private List<StyleSelector> m_styleSelectors = new List<StyleSelector>();

        public List<StyleSelector> StyleSelectors
        {
            get { return m_styleSelectors; }
            set { m_styleSelectors = value; }
        }
    }
}
