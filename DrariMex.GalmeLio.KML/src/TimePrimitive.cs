/*
 * Common base for TimeStamp and TimeSpan; it adds nothing to Object beyond a parameterless
 * constructor.
 */
namespace DrariMex.GalmeLio.KML
{
    //---------------------------------------------------------
    // class TimePrimitive
    // This is an abstract element and cannot be used directly
    //---------------------------------------------------------
    public class TimePrimitive : Object
    {
        public TimePrimitive() { }
    }
}
