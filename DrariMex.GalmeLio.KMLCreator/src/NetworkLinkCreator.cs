/*
 * Writes a feature to its own file and returns a network link that loads it, limited by a region
 * when the feature has a bounding box.
 */
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KMLCreator
{
    public static class NetworkLinkCreator
    {
        public static NetworkLink Create(CreationContext    context,
                                         Feature            feature,
                                         string             filename,
                                         int                minLodPixels)
        {
            BoundingBox bbox = feature.BoundingBox();
            // Without a defined box, the feature keeps whatever Region it had, and the link copies
            // it.
            if (bbox.IsDefined)
            {
                // create region height level (total bbox)
                LatLonAltBox box = new LatLonAltBox(bbox);
                Lod lod = new Lod();
                lod.MinLodPixels = minLodPixels;

                Region region = new Region(box);
                region.Lod = lod;
                feature.Region = region;
            }
            context.CreateFile(filename, feature);

            // The link points at the same filename the feature was written to.
            NetworkLink link = new NetworkLink(new Link(filename) { ViewRefreshMode = ViewRefreshMode.OnRequest });
            link.Name        = feature.Name;
            link.Region      = feature.Region;
            link.Visibility  = true;

            return link;
        }
    }
}
