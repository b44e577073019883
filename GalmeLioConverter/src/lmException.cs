/*
 * Thrown by lmWrapper when a licensing step is called out of order or required settings are
 * missing.
 */
using System;

namespace GalmeLioConverter
{
	internal class lmException : Exception
	{
		public lmException(string message)
		    : base(message)
		{ }
		public lmException(string message, Exception innerException)
		    : base(message, innerException)
		{ }
	}
}
