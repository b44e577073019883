/*
 * Refresh triggers; the names start lowercase, so ToString yields lowercase text.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum RefreshMode
    {
        onChange,
        onInterval,
        onExpire,
    }
}
