/*
 * Rejects zero and negative numbers typed into a double property, then hands every other entry to
 * the standard DoubleConverter for the real conversion.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// This class is used to convert the doublevalue that is given in the propgrid
    /// </summary>
    public class PositiveDoubleZeroExcludedConv : DoubleConverter
    {
        /// <summary>
        /// Overriding the convertfrom method of string type converter
        /// Validation of the input value from the double converter
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            double val;
            // Text that does not parse skips the range check and is left to the base converter.
            // Both "0" and "-0" are refused, since each compares equal to zero.
            if (double.TryParse(value.ToString(), out val))
            {
                if (val <= 0)
                    throw new InvalidCastException(value.ToString() + " is out of range, just double values bigger than 0 are allowed.");
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
