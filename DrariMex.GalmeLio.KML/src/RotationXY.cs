/*
 * Names the ImageXY point tagged rotationXY; each constructor only forwards its arguments, so the
 * values and units are stored in ImageXY.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // RotationXY
    // A 2D or 3D vector associated with an image.
    //------------------------------------------------------
    [Kml(Name = "rotationXY")]
    public class RotationXY : ImageXY
    {
        public RotationXY() {}

        public RotationXY(double x, double y) :
            base(x, y)
        {}

        public RotationXY(double x,
                          double y,
                          UnitsType unitsX,
                          UnitsType unitsY) :
            base(x, y, unitsX, unitsY)
        {}
    }
}
