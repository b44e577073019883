/*
 * Adds no members to Object; only a parameterless constructor is defined.
 */
namespace DrariMex.GalmeLio.KML
{
    //---------------------------------------------------------
    // class AddressDetails
    //---------------------------------------------------------
    public class AddressDetails : Object
    {
        public AddressDetails() { }
    }
}
