namespace DrariMex.GalmeLio.Core
{
#pragma warning disable 1591

    /// <summary>
    /// Exception for GALMELIO.X, basic thrown excepton, when somthing happen inside this lib.
    /// </summary>
    [System.Serializable]
    public class Exception : System.Exception
    {
        /// <summary>
        /// Default exception message.
        /// </summary>
        private const string c_defaultMessage = "GalmeLioCore exception";

        /// <summary>
        /// Default constructor, nothing special, standard implementation.
        /// </summary>
        public Exception()
            : base(c_defaultMessage)
        {
        }

        /// <summary>
        /// Constructor, which accepts custom error message.
        /// </summary>
        public Exception(string message)
            : base(string.Format("{0} - {1}", c_defaultMessage, message))
        {
        }

        /// <summary>
        /// Constructor, which accepts custom error message and referencing inner exeption.
        /// </summary>
        public Exception(string message, System.Exception inner)
            : base(string.Format("{0} - {1}", c_defaultMessage, message), inner)
        {
        }
    }
#pragma warning restore 1591
}
