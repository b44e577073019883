/*
 * Altitude modes; ClampToGround is zero, so it is the default.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum AltitudeMode
    {
        ClampToGround,
        RelativeToGround,
        Absolute
    }
}
