/*
 * Common base of the views (Camera); it adds no members to Object.
 */
namespace DrariMex.GalmeLio.KML
{
    //---------------------------------------------------------
    // class AbstractView
    // This is an abstract element and cannot be used directly
    //---------------------------------------------------------
    public abstract class AbstractView : Object
    {
    }
}
