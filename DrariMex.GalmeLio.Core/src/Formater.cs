/*
 * Turns text fields such as CSV cells into doubles, integers, booleans, dates and colours,
 * returning a caller-supplied default when the text cannot be read. The outcome of the most recent
 * call is kept in one static flag shared by all methods and threads. FormatSuccess must therefore
 * be read right after the call it concerns, before any other Formater call. AsColor drives FromHex
 * for each digit, and IsABGRColor reuses AsColor only for its flag.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Wrapper for string converter functions.
    /// Used for example when parsing csv file.
    /// </summary>
    public static class Formater
    {
        /// <summary>
        /// Static bool state of the last conversion.
        /// </summary>
        static bool formatSuccess = false;

        /// <summary>
        /// Read only for the contents of formatSuccess.
        /// </summary>
        public static bool FormatSuccess
        {
            get
            {
                return formatSuccess;
            }
        }

        /// <summary>
        /// Convert string to double value.
        /// </summary>
        public static double AsDouble(string str, double defaultValue)
        {
            double value = 0.0;
            // The flag is set before parsing and cleared on every failure path, including null
            // input.
            formatSuccess = true;
            NumberStyles styles;
            // Float allows surrounding white space, a sign, a decimal point and an exponent, but
            // no thousands separators. The decimal separator comes from the current culture, so
            // "1,5" reads as 1.5 only under a culture that uses a comma.
            styles = NumberStyles.Float;
            if (null != str && double.TryParse(str, styles, CultureInfo.CurrentCulture, out value))
            {
                return value;
            }
            formatSuccess = false;
            return defaultValue;
        }

        /// <summary>
        /// Convert string to int value.
        /// </summary>
        public static int AsInt(string str, int defaultValue)
        {
            int value = 0;
            formatSuccess = true;
            // Current culture and integer style apply; decimals, empty text or values outside the
            // int range return the default.
            if (null != str && int.TryParse(str, out value))
            {
                return value;
            }
            formatSuccess = false;
            return defaultValue;
        }

        /// <summary>
        /// Convert string to uint value.
        /// </summary>
        public static uint AsUInt(string str, uint defaultValue)
        {
            uint value = 0;
            formatSuccess = true;
            // Text for a negative number fails the parse and returns the default.
            if (null != str && uint.TryParse(str, out value))
            {
                return value;
            }
            formatSuccess = false;
            return defaultValue;
        }

        /// <summary>
        /// Convert string to bool value.
        /// </summary>
        public static bool AsBool(string str, bool defaultValue)
        {
            formatSuccess = false;

            if (null == str || 0 == str.Length)
            {
                return defaultValue;
            }

            bool inv = false;
            // A leading ! inverts the result: "!yes" gives false and "!0" gives true. A lone "!"
            // matches nothing and returns the default.
            if ('!' == str[0])
            {
                inv = true;
                str = str.Substring(1);
            }

            // Matching is case-insensitive but exact, so surrounding spaces make the word unknown
            // and FormatSuccess stays false.
            str = str.ToLower();
            if ("true" == str || "yes" == str || "y" == str || "1" == str || "x" == str || "wahr" == str)
            {
                formatSuccess = true;
                return !inv;
            }
            else if ("false" == str || "no" == str || "n" == str || "0" == str || "-" == str || "falsch" == str)
            {
                formatSuccess = true;
                return inv;
            }
            else
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Convert string to datetime value.
        /// </summary>
        public static DateTime AsDateTime(string str, DateTime defaultValue, bool dateOnly)
        {
            // yyyy-MM-dd'T'HH:mm:ssZ

            formatSuccess = false;
            if (null == str)
            {
                return defaultValue;
            }

            DateTime result = DateTime.MinValue;
            CultureInfo provider = CultureInfo.InvariantCulture;
            string format = "yyyy-MM-dd";
            // Date-time text of 19 or more characters is cut to 19 and read with the sortable
            // pattern yyyy-MM-ddTHH:mm:ss, so any fraction, Z or offset after that is dropped and
            // not applied. Shorter text, or any text when dateOnly is set, is cut to 10 characters
            // and read as yyyy-MM-dd. Text under 10 characters is parsed whole.
            if (!dateOnly && str.Length >= 19)
            {
                str = str.Substring(0, 19);
                format = "s";
            }
            else if (str.Length >= 10)
            {
                str = str.Substring(0, 10);
            }
            try
            {
                // The invariant culture with an exact pattern needs the exact digit layout; a
                // mismatch throws FormatException and yields the default.
                result = DateTime.ParseExact(str, format, provider);
                formatSuccess = true;
                return result;
            }
            catch (System.FormatException)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Convert string to Color value.
        /// </summary>
        static public Color AsColor(string str, Color defaultValue)
        {
            formatSuccess = false;
            try
            {
                // Null input throws here and empty input throws at str[0]; both are caught below
                // and yield the default.
                str = str.Trim().ToLower();
                // Prefixed text of 7 or 9 characters is read in RRGGBB[AA] order, so "#ff000080"
                // gives red 255, green 0, blue 0, alpha 128. Other prefixed lengths fall through
                // and end with the default.
                if ('x' == str[0] || '#' == str[0])
                {
                    if (7 == str.Length || 9 == str.Length)
                    {
                        // xRGB or xRGBA
                        byte r = (byte)((FromHex(str[1]) * 16) + FromHex(str[2]));
                        byte g = (byte)((FromHex(str[3]) * 16) + FromHex(str[4]));
                        byte b = (byte)((FromHex(str[5]) * 16) + FromHex(str[6]));
                        byte a = (byte)((9 == str.Length) ? (FromHex(str[7]) * 16) + FromHex(str[8]) : 255);
                        formatSuccess = true;
                        return new Color(r, g, b, a);
                    }
                }
                // Unprefixed 8-character text is read in AABBGGRR order, the order Color.ToString
                // writes, so "ff0000ff" gives opaque red.
                if (8 == str.Length)
                {
                    // AABBGGRR
                    byte r = (byte)((FromHex(str[6]) * 16) + FromHex(str[7]));
                    byte g = (byte)((FromHex(str[4]) * 16) + FromHex(str[5]));
                    byte b = (byte)((FromHex(str[2]) * 16) + FromHex(str[3]));
                    byte a = (byte)((FromHex(str[0]) * 16) + FromHex(str[1]));
                    formatSuccess = true;
                    return new Color(r, g, b, a);
                }
            }
            catch (System.Exception)
            {
            }
            return defaultValue;
        }

        static private int FromHex(char c)
        {
            // Only lower-case digits are accepted, which AsColor ensures by lower-casing first.
            // Any other character throws, and AsColor turns that into its default.
            formatSuccess = false;
            if ('0' <= c && c <= '9')
            {
                formatSuccess = true;
                return (c - '0');
            }
            else if ('a' <= c && c <= 'f')
            {
                formatSuccess = true;
                return ((c - 'a') + 10);
            }
            else
            {
                throw new System.IndexOutOfRangeException(string.Format("not a valid hex digit: {0}", c));
            }
        }

        /// <summary>
        /// Normalize white spaces as needed for gml:coordinates. This will remove any spaces/linefeed at the beginning and end and the result guaranteed has only single spaces left.
        /// </summary>
        public static string normalizeCoordinateString(string coordinates)
        {
            formatSuccess = true;
            // trim white spaces at the beginning and at the end
            string result;
            // Only the space character is collapsed; tabs and line breaks inside the text stay as
            // they are, and null input throws.
            string trimmed = coordinates.Trim();
            result = string.Empty;

            for (int counter = 0; counter < trimmed.Length; counter++)
            {
                // A space is dropped when another space follows it, so each run keeps only its
                // last space: "1 2   3" becomes "1 2 3".
                if (!((counter < trimmed.Length - 1) && (trimmed[counter] == ' ' && trimmed[counter + 1] == ' ')))
                {
                    result += trimmed[counter];
                }
            }
            return result;
        }

        /// <summary>
        /// returns true if a valid ABGR color string is given which can be in format "aarrggbb" or "#aarrggbb"
        /// </summary>
        public static bool IsABGRColor(string colorStr)
        {
            // The colour argument is only a throw-away default; the answer is the flag AsColor
            // leaves behind.
            Formater.AsColor(colorStr, new Color(255, 255));
            return Formater.FormatSuccess;
        }
    }
}
