/*
 * Holds a position as one Coordinates value and writes its X, Y and Z as separate longitude,
 * latitude and altitude elements.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // Location
    //------------------------------------------------------
    public class Location : Object
    {
        public Location() { }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------

        private Coordinates m_coordinates;

        /// <summary>
        /// Write = false stops the property from being written as a nested element, so WriteKmlTags
        /// writes its parts instead.
        /// </summary>
        [Kml(Write = false, IsRequired = true)]
        public Coordinates Coordinates
        {
            get
            {
                return m_coordinates;
            }
            set
            {
                m_coordinates = value;
            }
        }

        //------------------------------------------------------
        // Methods
        //------------------------------------------------------
        public 
        Location(
            Coordinates coordinates
            )
        {
            // Stores the coordinates as given; the parameterless constructor leaves Coordinates
            // unset.
            m_coordinates = coordinates;
        }

        //------------------------------------------------------

        protected override void WriteKmlTags(System.Xml.XmlWriter writer)
        {
            // Inherited tags are written before the three position elements.
            base.WriteKmlTags(writer);

            Write(writer, "longitude", this.Coordinates.X.ToString(System.Globalization.CultureInfo.InvariantCulture));

            Write(writer, "latitude", this.Coordinates.Y.ToString(System.Globalization.CultureInfo.InvariantCulture));

            Write(writer, "altitude", this.Coordinates.Z.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
