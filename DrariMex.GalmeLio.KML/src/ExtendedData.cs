/*
 * One named value written as <ExtendedData><Data name="..."><value>...</value></Data></ExtendedData>.
 * Feature uses it to write its Copyright, which has no KML element of its own.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class ExtendedData
    //------------------------------------------------------
    internal class ExtendedData : Object
    {
        private string m_name;
        private string m_value;

        public
        ExtendedData(
            string name,
            string value
            )
        {
            m_name = name;
            m_value = value;
        }

        //------------------------------------------------------

        protected override void WriteKmlTags(System.Xml.XmlWriter writer)
        {
            base.WriteKmlTags(writer);

            writer.WriteStartElement("Data");
            writer.WriteAttributeString("name", m_name);
            Write(writer, "value", m_value);
            writer.WriteEndElement();
        }
    }
}
