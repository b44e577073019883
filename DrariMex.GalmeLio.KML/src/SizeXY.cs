/*
 * Names the ImageXY point tagged size; every constructor only forwards its arguments, so ImageXY
 * stores the values and units.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // SizeXY
    // A 2D or 3D vector associated with an image.
    //------------------------------------------------------
    [Kml(Name = "size")]
    public class SizeXY : ImageXY
    {
        public SizeXY() {}

        public SizeXY(double x, double y) :
            base(x, y)
        {}

        public SizeXY(
            double x,
            double y,
            UnitsType unitsX,
            UnitsType unitsY) :
            base(x, y, unitsX, unitsY)
        {}
    }
}
