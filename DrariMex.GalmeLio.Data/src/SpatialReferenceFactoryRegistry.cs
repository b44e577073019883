/*
 * Keeps a process-wide list of spatial reference factories and creates a spatial reference from
 * WKT text or an EPSG code by asking each factory in registration order. The first non-null answer
 * wins, and null means no factory could build one. The overloads without shifts pass zero offsets
 * on X, Y and Z.
 */
using System.Collections.Generic;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// The registry contains all factories that are used to create spatial reference systems.
    /// See GalmeLioData.ISpatialReferenceFactory.
    /// </summary>
    public class SpatialReferenceFactoryRegistry
    {
        /// <summary>
        /// Shared by all callers and used as its own lock object.
        /// </summary>
        private static List<ISpatialReferenceFactory> s_factories = new List<ISpatialReferenceFactory>();


        /// <summary>
        /// Registers a factory.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <returns>True if successful, or false if any problems occured.</returns>
        public static bool Register(ISpatialReferenceFactory factory)
        {
            // A factory equal to one already listed is refused with false.
            lock (s_factories)
            {
                if (s_factories.Contains(factory))
                    return false;

                s_factories.Add(factory);

                return true;
            }
        }


        /// <summary>
        /// Unregisters a factory.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <returns>True if successful, or false if any problems occured.</returns>
        public static bool Unregister(ISpatialReferenceFactory factory)
        {
            lock (s_factories)
            {
                if (!s_factories.Contains(factory))
                    return false;

                s_factories.Remove(factory);

                return true;
            }
        }


        /// <summary>
        /// Retrieves all registered factories.
        /// </summary>
        public static ISpatialReferenceFactory[] RegisteredFactories
        {
            get
            {
                // A copy made under the lock, so creation runs without holding it and is not
                // disturbed by concurrent registration.
                lock (s_factories)
                    return s_factories.ToArray();
            }
        }


        /// <summary>
        /// See GalmeLioData.ISpatialReferenceFactory.CreateFromWKT(string, double, double, double).
        /// </summary>
        public static ISpatialReference CreateFromWKT(string wkt)
        {
            // Zero shift on all three axes.
            return CreateFromWKT(wkt, 0.0, 0.0, 0.0);
        }

        /// <summary>
        /// See GalmeLioData.ISpatialReferenceFactory.CreateFromWKT(string, double, double, double).
        /// </summary>
        public static ISpatialReference CreateFromWKT(string wkt, double shiftX, double shiftY, double shiftZ)
        {
            // Factories are asked in registration order; an exception from one stops the search
            // and reaches the caller.
            foreach (ISpatialReferenceFactory factory in RegisteredFactories)
            {
                ISpatialReference result = factory.CreateFromWKT(wkt, shiftX, shiftY, shiftZ);
                if (result != null)
                    return result;
            }

            // Also returned when no factory is registered.
            return null;
        }


        /// <summary>
        /// See GalmeLioData.ISpatialReferenceFactory.CreateFromEPSG(int).
        /// </summary>
        public static ISpatialReference CreateFromEPSG(int epsg)
        {
            return CreateFromEPSG(epsg, 0.0, 0.0, 0.0);
        }

        /// <summary>
        /// See GalmeLioData.ISpatialReferenceFactory.CreateFromEPSG(int, double, double, double).
        /// </summary>
        public static ISpatialReference CreateFromEPSG(int epsg, double shiftX, double shiftY, double shiftZ)
        {
            foreach (ISpatialReferenceFactory factory in RegisteredFactories)
            {
                ISpatialReference result = factory.CreateFromEPSG(epsg, shiftX, shiftY, shiftZ);
                if (result != null)
                    return result;
            }
            return null;
        }


        /// <summary>
        /// These are the coordinates from the world geodetic system. 
        /// WGS84 is created from its EPSG-code.
        /// </summary>
        public static ISpatialReference CreateWGS84()
        {
            // Yields null if no registered factory knows this code.
            return CreateFromEPSG(4326);
        }
    }
}
