/*
 * Defines the exception raised when an image lacks georeferencing; every constructor builds its
 * message from one fixed text, with any caller text appended after it.
 */
using System;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Thrown if a geo image is not georeferenced.
    /// </summary>
    [Serializable]
    public class GeoImageNotGeoreferencedException : DrariMex.GalmeLio.Core.Exception
    {
        /// <summary>
        /// Shared prefix: a caller message of "no world file" yields "geo image not georeferenced -
        /// no world file".
        /// </summary>
        private const string c_defaultMessage = "geo image not georeferenced";


        /// <summary>
        /// Creates a new GeoImageNotGeoreferencedException object.
        /// </summary>
        public GeoImageNotGeoreferencedException()
            : base(c_defaultMessage)
        { }


        /// <summary>
        /// Creats a new GeoImageNotGeoreferencedException object and assign the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        public GeoImageNotGeoreferencedException(string message)
            : base(string.Format("{0} - {1}", c_defaultMessage, message))
        { }


        /// <summary>
        /// Creats a new GeoImageNotGeoreferencedException object and assign the specified message and inner exception.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="inner">The inner exception.</param>
        public GeoImageNotGeoreferencedException(string message, System.Exception inner)
            : base(string.Format("{0} - {1}", c_defaultMessage, message), inner)
        { }
    }
}
