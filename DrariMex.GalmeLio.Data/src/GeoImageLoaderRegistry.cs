/*
 * Keeps a process-wide list of georeferenced image loaders and loads a URL by asking each loader
 * in registration order until one returns an image. If none accepts the URL and it names a
 * directory, each file in it is loaded through this same method, and the results are combined into
 * one image.
 */
using System.Collections.Generic;
using DrariMex.GalmeLio.Core;
using System.IO;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// The registry contains all loaders that are used to load geo referenced images. 
    /// See GalmeLioData.IGeoImageLoader.
    /// </summary>
    public class GeoImageLoaderRegistry
    {
        /// <summary>
        /// Static and used as its own lock object, so all callers share one registry.
        /// </summary>
        private static List<IGeoImageLoader> s_loaders = new List<IGeoImageLoader>();


        /// <summary>
        /// Adds a new loader to the registry.
        /// </summary>
        /// <param name="loader">The loader.</param>
        /// <returns>True if everything goes fine, otherwise false.</returns>
        public static bool Register(IGeoImageLoader loader)
        {
            lock (s_loaders)
            {
                if (s_loaders.Contains(loader))
                    return false;
                s_loaders.Add(loader);
                return true;
            }
        }


        /// <summary>
        /// Removes a loader from the registry.
        /// </summary>
        /// <param name="loader">The loader.</param>
        /// <returns>True if everything goes fine, otherwise false.</returns>
        public static bool Unregister(IGeoImageLoader loader)
        {
            lock (s_loaders)
            {
                if (!s_loaders.Contains(loader))
                    return false;
                s_loaders.Remove(loader);
                return true;
            }
        }


        /// <summary>
        /// Enumerates through all registered loaders.
        /// </summary>
        public static IGeoImageLoader[] RegisteredLoaders
        {
            get
            {
                // A copy made under the lock, so loading runs without holding it.
                lock (s_loaders)
                    return s_loaders.ToArray();
            }
        }


        /// <summary>
        /// Convenience method for loading geo referenced images.
        /// This method uses all registered geo referenced image loaders to find one loader that is able to load the specified
        /// url. For an example see documentation of GalmeLioData.IGeoImageLoader interface. 
        /// If no loader accepts the url and it is a directory, all files in it are loaded and combined.
        /// </summary>
        /// <param name="url">The url to load.</param> 
        /// <returns>Returns an instance of GalmeLioData.IGeoImage or null if no loader could be found.</returns>
        public static IGeoImage Load(string url, ISpatialReferenceTransformation wgs84Transform)
        {
            try
            {
                // The WGS84 transformation is passed on to every loader unchanged; an exception
                // from a loader at this point reaches the caller.
                foreach (IGeoImageLoader loader in RegisteredLoaders)
                {
                    IGeoImage image = loader.Load(url, wgs84Transform);
                    if (image != null)
                        return image;
                }

                // This fallback runs only after every loader has returned null.
                if (Directory.Exists(url))
                {
                    List<IGeoImage> result = new List<IGeoImage>();

                    // Only files directly in the directory are listed; subdirectories are not
                    // visited.
                    string[] files = Directory.GetFiles(url);
                    foreach (string file in files)
                    {
                        try
                        {
                            // Each file goes through Load again, so every loader gets a chance at
                            // it; failures on single files are swallowed so that one bad file does
                            // not stop the rest.
                            IGeoImage loadedData = Load(file, wgs84Transform);
                            if (loadedData != null)
                                result.Add(loadedData);
                        }
                        catch (System.Exception)
                        { }
                    }

                    // No loaded images gives null, a single image is returned as it is, and
                    // several are merged.
                    if (result.Count == 0)
                        return null;
                    if (result.Count == 1)
                        return result[0];

                    // If the combined image cannot be built, the exception is swallowed and the
                    // method returns null.
                    try
                    {
                        return new MultiSourceGeoImage(result.ToArray());
                    }
                    catch (System.Exception)
                    { }
                }
            }
            finally
            {
                // Runs on every exit, including once per file in the nested calls.
                System.GC.Collect();
            }

            return null;
        }
    }
}
