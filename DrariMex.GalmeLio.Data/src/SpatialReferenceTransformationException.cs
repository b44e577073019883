/*
 * Reports a failed coordinate transformation. Every constructor starts the message with the same
 * fixed text, so these errors read alike, and the last constructor also keeps the underlying
 * exception as the inner cause.
 */
using System;

using Core = DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
	/// <summary>
	/// This exception is thrown when the transformation of coordinates fails.
	/// </summary>
	[Serializable]
	public class SpatialReferenceTransformationException : Core.Exception
	{
		/// <summary>
		/// Prefix for every message: passing "no datum" yields "coordinate transformation failed -
		/// no datum".
		/// </summary>
		private const string c_defaultMessage = "coordinate transformation failed";

		/// <summary>
		/// Constructor
		/// </summary>
		public SpatialReferenceTransformationException() : base( c_defaultMessage )
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="message">message</param>
		public SpatialReferenceTransformationException(string message)
            : base( string.Format( "{0} - {1}", c_defaultMessage, message ) )
		{
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">message</param>
        /// <param name="inner">inner exception</param>
        public SpatialReferenceTransformationException(string message, Exception inner)
            : base( string.Format( "{0} - {1}", c_defaultMessage, message ), inner )
        {
        }
	}
}
