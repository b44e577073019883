namespace DrariMex.GalmeLio.KML
{
    /// <summary>
    /// The Icon class is used to specify a link to an image (or icon).
    /// </summary>
    public class Icon : Link
    {
        /// <summary>
        /// Initializes a new instance of the Icon class.
        /// </summary>
        public Icon()
        {
        }

        /// <summary>
        /// Initializes a new instance of the Icon class.
        /// </summary>
        /// <param name="url">A URL specifying the location of the icon to load. May be a local file.</param>
        public Icon(string url)
            : base(url)
        {
        }
    }
}
