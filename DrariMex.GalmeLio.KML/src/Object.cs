/*
 * Base of the KML classes and their serializer. Create writes the object as the one child of a
 * <kml> document, or a KMZ zip holding that document as doc.kml. WriteKmlTags walks the public
 * properties, base class first and each class in declaration order, and writes them as the Kml
 * attribute on each property says: XML attributes first, then one element per value, skipping
 * nulls, values equal to OmitValue and Write = false properties, which the class's own override
 * writes after calling the base.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class Object
    //------------------------------------------------------
    public abstract class Object
    {
        /// <summary>
        /// The namespace KMLCreator's NetworkLinks reads KML in, so the program can link its own
        /// output.
        /// </summary>
        private const string KmlNamespace = "http://earth.google.com/kml/2.1";

        /// <summary>
        /// Property lists per type; Create runs on several pool threads at once, so every use
        /// locks it.
        /// </summary>
        private static readonly Dictionary<Type, PropertyInfo[]> s_properties = new Dictionary<Type, PropertyInfo[]>();

        //------------------------------------------------------
        // Methods
        //------------------------------------------------------

        public byte[] Create(bool kmz)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;

            MemoryStream kml = new MemoryStream();
            using (XmlWriter writer = XmlWriter.Create(kml, settings))
            {
                writer.WriteStartDocument();
                // Children are written without a namespace and so inherit this default one.
                writer.WriteStartElement("kml", KmlNamespace);
                WriteElement(writer, this);
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            byte[] document = kml.ToArray();
            if (!kmz)
                return document;

            MemoryStream zip = new MemoryStream();
            using (ZipOutputStream zipStream = new ZipOutputStream(zip))
            {
                // With its size known and Zip64 off, the entry carries no Zip64 headers, which
                // some readers reject.
                zipStream.UseZip64 = UseZip64.Off;
                ZipEntry entry = new ZipEntry("doc.kml");
                entry.Size = document.Length;
                zipStream.PutNextEntry(entry);
                zipStream.Write(document, 0, document.Length);
            }
            return zip.ToArray();
        }

        //------------------------------------------------------

        protected virtual void WriteKmlTags(XmlWriter writer)
        {
            PropertyInfo[] properties = GetKmlProperties(GetType());

            // Attributes have to come before any child element.
            foreach (PropertyInfo property in properties)
            {
                KmlAttribute kml = GetKmlAttribute(property);
                if (kml == null || !kml.IsAttrib || !kml.Write)
                    continue;
                object value = property.GetValue(this, null);
                if (value != null && !IsOmitted(kml, property.PropertyType, value))
                    writer.WriteAttributeString(kml.Name ?? property.Name, ToKmlText(value));
            }

            foreach (PropertyInfo property in properties)
            {
                KmlAttribute kml = GetKmlAttribute(property);
                if (kml != null && (kml.IsAttrib || !kml.Write))
                    continue;
                object value = property.GetValue(this, null);
                if (value == null || (kml != null && IsOmitted(kml, property.PropertyType, value)))
                    continue;

                if (value is Object)
                {
                    WriteElement(writer, (Object)value);
                }
                else if (!(value is string) && value is IEnumerable)
                {
                    // A list of Objects gives one element per item, with no wrapping element.
                    foreach (object item in (IEnumerable)value)
                    {
                        if (item is Object)
                            WriteElement(writer, (Object)item);
                    }
                }
                else
                {
                    Write(writer, (kml != null && kml.Name != null) ? kml.Name : property.Name, ToKmlText(value));
                }
            }
        }

        //------------------------------------------------------

        protected void Write(XmlWriter writer, string name, string value)
        {
            writer.WriteElementString(name, value);
        }

        //------------------------------------------------------

        /// <summary>
        /// Writes an Object as an element named by its class-level Kml attribute, else by its class
        /// name. Static, so that a class can write Objects it holds (CS1540 bars calling their
        /// protected WriteKmlTags directly).
        /// </summary>
        protected static void WriteElement(XmlWriter writer, Object value)
        {
            Type type = value.GetType();
            object[] attributes = type.GetCustomAttributes(typeof(KmlAttribute), false);
            string name = attributes.Length > 0 ? ((KmlAttribute)attributes[0]).Name : null;

            writer.WriteStartElement(name ?? type.Name);
            value.WriteKmlTags(writer);
            writer.WriteEndElement();
        }

        //------------------------------------------------------

        private static PropertyInfo[] GetKmlProperties(Type type)
        {
            lock (s_properties)
            {
                PropertyInfo[] properties;
                if (s_properties.TryGetValue(type, out properties))
                    return properties;

                // Base class first, then each class's own properties in declaration order, which
                // the metadata token keeps.
                List<Type> chain = new List<Type>();
                for (Type t = type; t != typeof(Object); t = t.BaseType)
                    chain.Insert(0, t);

                List<PropertyInfo> list = new List<PropertyInfo>();
                foreach (Type t in chain)
                {
                    List<PropertyInfo> declared = new List<PropertyInfo>();
                    foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        if (property.CanRead && property.GetIndexParameters().Length == 0)
                            declared.Add(property);
                    }
                    declared.Sort(delegate(PropertyInfo a, PropertyInfo b) { return a.MetadataToken.CompareTo(b.MetadataToken); });
                    list.AddRange(declared);
                }

                properties = list.ToArray();
                s_properties[type] = properties;
                return properties;
            }
        }

        private static KmlAttribute GetKmlAttribute(PropertyInfo property)
        {
            object[] attributes = property.GetCustomAttributes(typeof(KmlAttribute), true);
            return attributes.Length > 0 ? (KmlAttribute)attributes[0] : null;
        }

        /// <summary>
        /// Compares in the property's type, so OmitValue = 1 (an int) matches a double 1.0.
        /// </summary>
        private static bool IsOmitted(KmlAttribute kml, Type type, object value)
        {
            if (kml.OmitValue == null)
                return false;
            object omitValue = type.IsEnum
                ? Enum.ToObject(type, kml.OmitValue)
                : Convert.ChangeType(kml.OmitValue, type, CultureInfo.InvariantCulture);
            return value.Equals(omitValue);
        }

        /// <summary>
        /// The KML text of a simple value: bool as 1 or 0, an enum member with its first letter
        /// lower-cased (ClampToGround gives clampToGround), numbers in the invariant culture, and
        /// anything else, such as Color and DateTime, by its ToString.
        /// </summary>
        private static string ToKmlText(object value)
        {
            if (value is bool)
                return (bool)value ? "1" : "0";
            if (value is Enum)
            {
                string name = value.ToString();
                return name.Substring(0, 1).ToLowerInvariant() + name.Substring(1);
            }
            if (value is IFormattable)
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }
    }
}
