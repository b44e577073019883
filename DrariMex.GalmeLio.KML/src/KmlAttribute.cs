/*
 * Attribute placed on properties to steer how they are read and written. It holds a tag name,
 * whether to write the value as an XML attribute, whether to write it at all, whether it is
 * required, and a value at which it is skipped. The attribute only stores these settings; the code
 * that walks the properties reads them.
 */
namespace DrariMex.GalmeLio.KML
{
    //---------------------------------------------------------
    // class KmlAttribute
    //---------------------------------------------------------

    public class KmlAttribute : System.Attribute
    {
        private string m_name = null;
        private bool m_isAttrib = false;
        /// <summary>
        /// Write defaults to true, so a property is written unless it is marked Write = false, as
        /// Camera.Location and Point.Coordinates are.
        /// </summary>
        private bool m_write = true;
        private bool m_required = false;
        /// <summary>
        /// Typed as object so that one attribute can hold a double, an int, a bool or an enum
        /// default, such as 1.0, -1 or AltitudeMode.ClampToGround.
        /// </summary>
        private object m_omitValue = null;

        public KmlAttribute() { }

        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        //When true, this property is serialized as an attribute instead of a simple type
        public bool IsAttrib
        {
            get
            {
                return m_isAttrib;
            }
            set
            {
                m_isAttrib = value;
            }
        }

        //On a per property basis, we can one off things
        //such as not writing it out or convert the type
        public bool Write
        {
            get
            {
                return m_write;
            }
            set
            {
                m_write = value;
            }
        }

        public bool IsRequired
        {
            get
            {
                return m_required;
            }
            set
            {
                m_required = value;
            }
        }

        // Parsing will set double, integer, or bool values from the XML into the
        // property only if that value is different than this omitted value. Writing
        // will write out anything that is different than this value.
        public object OmitValue
        {
            get
            {
                return m_omitValue;
            }
            set
            {
                m_omitValue = value;
            }
        }
    }
}
