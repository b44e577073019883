/*
 * A closed line, the boundary of a Polygon. Callers close it themselves by repeating the first
 * coordinate; it is written like a LineString, under its own element name.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class LinearRing
    //------------------------------------------------------
    public class LinearRing : LineString
    {
        public LinearRing() {}
    }
}
