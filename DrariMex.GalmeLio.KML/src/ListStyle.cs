/*
 * Says how a folder's children are listed and checked in the viewer's list; check, the KML
 * default, is not written.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // ListStyle
    //------------------------------------------------------
    public class ListStyle : Object
    {
        public ListStyle() {}

        public
        ListStyle(
            ListItemType listItemType
            )
        {
            m_listItemType = listItemType;
        }

        //------------------------------------------------------

        private ListItemType m_listItemType;

        [Kml(Name = "listItemType", OmitValue = ListItemType.Check)]
        public ListItemType ListItemType
        {
            get { return m_listItemType; }
            set { m_listItemType = value; }
        }
    }
}
