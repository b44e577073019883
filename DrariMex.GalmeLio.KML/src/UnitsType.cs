/*
 * Unit kinds; Fraction is zero, so it is the default.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum UnitsType
    {
        Fraction,
        Pixels,
        InsetPixels
    }
}
