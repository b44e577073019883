/*
 * Common base for Style and StyleMap; it adds no members to Object.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class StyleSelector
    //------------------------------------------------------
    public class StyleSelector : Object
    {
        public StyleSelector() {}
    }
}
