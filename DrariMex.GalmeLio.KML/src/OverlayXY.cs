/*
 * Names the ImageXY point tagged overlayXY; all three constructors only forward their arguments,
 * so the values and units are stored in ImageXY.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // OverlayXY
    // A 2D or 3D vector associated with an image.
    //------------------------------------------------------
    [Kml(Name = "overlayXY")]
    public class OverlayXY : ImageXY
    {
        public OverlayXY() {}

        public OverlayXY(double x, double y) :
            base(x, y)
        {}

        public OverlayXY(
            double x,
            double y,
            UnitsType unitsX,
            UnitsType unitsY) :
            base(x, y, unitsX, unitsY)
        {}
    }
}
