/*
 * Puts a sign check in front of the standard double conversion used by property editors. A
 * negative entry fails with a message that names the typed text, while zero and positive values
 * convert as usual.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Double converter with validation of input value for the property grid
    /// </summary>
    public class PositiveDoubleConv : DoubleConverter
    {
        /// <summary>
        /// Overriding the convertfrom method of string type converter
        /// Validation of the input value from the double converter
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            double val;
            // Text that does not parse here skips the check and is left to the base converter to
            // convert or reject.
            if (double.TryParse(value.ToString(), out val))
            {
                if (val < 0)
                    throw new InvalidCastException(value.ToString() + " is out of range, negative double values are not allowed.");
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
