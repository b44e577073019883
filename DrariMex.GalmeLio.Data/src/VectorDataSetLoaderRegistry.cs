/*
 * Keeps a process-wide list of vector data loaders and loads a URL by asking each loader in
 * registration order until one returns a data set. Registration and snapshots are guarded by a
 * lock on the loader list. The supported-extension list is built from the loaders present on first
 * use and then kept.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// The registry contains all loaders that are used to load geo vector data.
    /// See GalmeLioData.IVectorDataSetLoader.
    /// </summary>
    public class VectorDataSetLoaderRegistry
    {
        /// <summary>
        /// Static fields, so every caller in the process shares one registry.
        /// </summary>
        private static List<IVectorDataSetLoader> s_loaders = new List<IVectorDataSetLoader>();
        private static List<string> s_supportedFiles = new List<string>();

        /// <summary>
        /// Adds a new loader to the registry.
        /// </summary>
        /// <param name="loader">The loader.</param>
        /// <returns>True if everything goes fine, otherwise false.</returns>
        public static bool Register(IVectorDataSetLoader loader)
        {
            // Duplicates are refused through the list's Contains, which compares with the loader's
            // Equals.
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
        public static bool Unregister(IVectorDataSetLoader loader)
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
        public static IVectorDataSetLoader[] RegisteredLoaders
        {
            get
            {
                // Returns a copy taken under the lock, so callers can iterate while others
                // register or unregister.
                lock (s_loaders)
                    return s_loaders.ToArray();
            }
        }


        /// <summary>
        /// Convenience method for loading vector data.
        /// This method uses all registered vector data loaders to find one loader that is able to load the specified
        /// url. For an example see documentation of GalmeLioData.IVectorDataSetLoader interface. 
        /// </summary>
        /// <param name="url">The url to load. This is out of bounds for database connections so please make sure if you give a valid url of a supported file format.</param> 
        /// <returns>Returns a fully initialized vector data set or null if no loader could be found.</returns>
        public static IVectorDataSet Load(string url)
        {
            try
            {
                // Iterates a snapshot, so the lock is not held during slow loads; the first
                // non-null result wins, and an exception from a loader ends the search and reaches
                // the caller.
                foreach (IVectorDataSetLoader loader in RegisteredLoaders)
                {
                    IVectorDataSet dataset = loader.Load(url);
                    if (dataset != null)
                        return dataset;
                }
            }
            finally
            {
                // Runs after every call, whether it returned a data set, found nothing or threw.
                System.GC.Collect();                
            }

            return null;
        }


        /// <summary>
        /// Convenience method for supported file extensions
        /// </summary>
       
        public static List<string> supportedFiles
        {
        

            get
            {
                // Filled only while empty, so loaders registered later are not added; with no
                // loaders the list stays empty and is rebuilt on each call. The cached list itself
                // is returned.
                lock (s_supportedFiles)
                {
                    if (s_supportedFiles.Count == 0)
                    {   //avoid reloading from plugins after every call of this property
                        foreach (IVectorDataSetLoader loader in RegisteredLoaders)
                        {
                            s_supportedFiles.AddRange(loader.FileExtensions);
                        }
                    }
                }
                return s_supportedFiles;
            }
        }

        /// <summary>
        /// Convenience method for isFileSupported function
        /// </summary>
        public static bool isFileSupported(string extension)
        {
            // Matching is an exact string comparison against the extensions the loaders reported.
            return supportedFiles.Contains(extension);
        }

    }
}
