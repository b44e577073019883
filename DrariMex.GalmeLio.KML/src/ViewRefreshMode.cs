/*
 * View refresh triggers; Never is zero, so an unset value means Never.
 */
namespace DrariMex.GalmeLio.KML
{
    public enum ViewRefreshMode
    {
        Never,
        OnStop,
        OnRequest,
        OnRegion
    }
}
