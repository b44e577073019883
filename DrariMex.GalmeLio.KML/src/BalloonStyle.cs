/*
 * The balloon style slot of a Style; nothing fills it, so it has no members of its own.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // BalloonStyle
    //------------------------------------------------------
    public class BalloonStyle : Object
    {
        public BalloonStyle() {}
    }
}
