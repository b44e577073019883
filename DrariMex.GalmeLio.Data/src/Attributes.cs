/*
 * Stores feature attributes as a string-keyed dictionary and fills text templates from it. Format
 * replaces each bracketed placeholder such as [NAME|default] with the attribute's text or the
 * default. If the result then starts with '@', it reads the named file instead. The FormatAs
 * methods run Format first and hand the text to Formater for parsing, and the static helpers test
 * or list the placeholders in a template.
 */
using System.Collections.Generic;
using System;
using System.IO;
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of the GalmeLioData.IAttributes interface.
    /// </summary>
    public class Attributes : Dictionary<string, object>, IAttributes
    {
        public Attributes()
        { }


        public Attributes(int capacity)
            : base(capacity)
        { }


        public Attributes(IAttributes other)
            : base(other)
        { }


        /// <summary>
        /// Reads a static member of Formater rather than any state of this dictionary.
        /// </summary>
        public bool GetFormatSuccess()
        {
            return Formater.FormatSuccess;
        }

        public IAttributes Clone()
        {
            return new Attributes(this);
        }

        public string Format(string format)
        {
            // A null template gives null rather than an empty string.
            if (format == null) return null;

            // parse attribute placeholders and replace with assigned values from this attributes collection
            int openIndex = -1, closeIndex = -1, start = 0;
            // Each pass takes the first '[' after the last inserted value and the first ']' after
            // it, and replaces that span; brackets inside an inserted value are kept as text. A
            // '[' with no later ']' ends the loop and stays in the text.
            while ((openIndex = format.IndexOf('[', start)) >= 0 && (closeIndex = format.IndexOf(']', openIndex)) >= 0)
            {
                if (closeIndex >= 0)
                {
                    // Example: with NAME = "Main St", "Road: [NAME|unknown] ([TYPE|n/a])" becomes
                    // "Road: Main St (n/a)", since TYPE is absent and falls back to its default.
                    string attributeName = format.Substring(openIndex + 1, closeIndex - openIndex - 1).Trim();

                    #region remove default value
                    string defaultValue = "";
                    // Text after the first '|' is the default; both the name and the default are
                    // trimmed.
                    int pipeIndex = attributeName.IndexOf('|');
                    if (pipeIndex >= 0)
                    {
                        defaultValue = attributeName.Substring(pipeIndex + 1).Trim();
                        attributeName = attributeName.Substring(0, pipeIndex).Trim();
                    }
                    #endregion remove default value

                    #region find attribute value
                    string attributeValue = "";
                    object value;
                    // A missing key and a null value are treated alike.
                    if (TryGetValue(attributeName, out value) && value != null)
                    {
                        attributeValue = value.ToString();
                    }
                    // An empty value string also falls back to the default.
                    if (attributeValue.Length == 0)
                        attributeValue = defaultValue;
                    #endregion find attribute value

                    #region trim
                    attributeValue = attributeValue.Trim();
                    #endregion trim


                    // The placeholder, including both brackets, is cut out and the value is
                    // inserted at the same position.
                    format = format.Remove(openIndex, closeIndex - openIndex + 1);
                    format = format.Insert(openIndex, attributeValue);
                    start = openIndex + attributeValue.Length;
                }
            }

            // if first char is "@" then read text from file!
            if (format.StartsWith("@"))
            {
                // The check runs on the substituted text, so a placeholder can supply the path.
                // The file content is returned as read, without placeholder substitution, and a
                // missing file yields an empty string.
                string file = format.Substring(1);
                format = "";
                if (File.Exists(file))
                {
                    using (TextReader r = new StreamReader(file))
                    {
                        format = r.ReadToEnd();
                        r.Close();
                    }
                }
            }

 
            return format;
        }

        

        public double FormatAsDouble(string format, double defaultValue)
        {
            // Formatting comes first, so the template may contain placeholders; the parsing and
            // the fallback to defaultValue are left to Formater.
            return Formater.AsDouble(Format(format), defaultValue);
        }

        public int FormatAsInt(string format, int defaultValue)
        {
            return Formater.AsInt(Format(format), defaultValue);
        }

        public bool FormatAsBool(string format, bool defaultValue)
        {
            return Formater.AsBool(Format(format), defaultValue);
        }

        public DateTime FormatAsDateTime(string format, DateTime defaultValue, bool dateOnly)
        {
            return Formater.AsDateTime(Format(format), defaultValue, dateOnly);
        }

        public DrariMex.GalmeLio.Core.Color FormatAsColor(string format, DrariMex.GalmeLio.Core.Color defaultValue)
        {
            return Formater.AsColor(Format(format), defaultValue);
        }




        /// <summary>
        /// Check if string is formatable using this Attribtues class.
        /// Attribute placeholders in format like [FieldName] must be enclosed with squard brackets
        /// where FieldName must be the Feature attribute name
        /// </summary>
        /// <param name="formatableValue"></param>
        /// <returns></returns>
        public static bool IsFormatableAttribute(string formatableValue)
        {
            // Null, empty and whitespace-only strings are never formatable.
            if (formatableValue == null || formatableValue.Trim() == string.Empty)
                return false;
            else
            {
                // Only the counts are compared: splitting on a bracket gives one more piece than
                // there are brackets, so equal lengths mean equal numbers of '[' and ']'. "[A] and
                // [B]" passes, and order and nesting are not checked.
                if (formatableValue.Contains("[") && formatableValue.Contains("]"))
                if (formatableValue.Split('[').Length == formatableValue.Split(']').Length)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// get attributes from get formatstring, which are enclosed in square brackets.
        /// attribute names in format like [FieldName] must be enclosed with squard brackets
        /// where FieldName must be the Feature attribute name
        /// </summary>
        /// <param name="formatString"></param>
        /// <returns></returns>
        public static List<string> GetAttributesFromFormatable(string formatString)
        {
            List<string> returnList = new List<string>();

            // A file reference has no placeholders to list.
            if (formatString.StartsWith("@"))
                return returnList;

            string s = formatString;

            // Works on a shrinking copy: after each placeholder, everything up to its ']' is
            // dropped.
            while (s.Contains("[") && s.Contains("]"))
            {
                int openIndex = s.IndexOf('[');
                int closeIndex = s.IndexOf(']', openIndex);
                // A ']' only before the last '[' closes no placeholder.
                if (closeIndex < 0)
                    break;
                int pipeIndex;
                string attributeName = s.Substring(openIndex + 1, closeIndex - openIndex - 1);
                // Spans that contain another bracket, as in "[[A]", are skipped.
                if(!attributeName.Contains("[") && !attributeName.Contains("]"))
                {
                    pipeIndex = attributeName.IndexOf('|');
                    // Unlike Format, a '|' at the very start does not split the name, and names
                    // without '|' are not trimmed.
                    if (pipeIndex > 0)
                        attributeName = attributeName.Substring(0, pipeIndex).Trim();
                    if (!string.IsNullOrEmpty(attributeName))
                        returnList.Add(attributeName);
                }
                s = s.Substring(closeIndex + 1);
            }
            return returnList;
        }
    }
}
