/*
 * Names the ImageXY point tagged screenXY; its constructor only forwards its arguments, so
 * ImageXY stores the values and units.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // ScreenXY
    // A point on the screen.
    //------------------------------------------------------
    [Kml(Name = "screenXY")]
    public class ScreenXY : ImageXY
    {
        public ScreenXY(
            double x,
            double y,
            UnitsType unitsX,
            UnitsType unitsY) :
            base(x, y, unitsX, unitsY)
        {}
    }
}
