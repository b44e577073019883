/*
 * Four list item kinds; Check is zero, so it is the default.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum ListItemType
    {
        Check,
        RadioFolder,
        CheckOffOnly,
        CheckHideChildren
    }
}
