/*
 * Rejects zero for unsigned integer properties before the standard UInt32 conversion runs. Every
 * other entry goes on to UInt32Converter unchanged.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// UInt converter with validation of input value for the property grid, 0 is not allowed
    /// </summary>
    public class UIntZeroExcludedConv : UInt32Converter
    {
        /// <summary>
        /// Overriding the ConvertFrom method of the parent UInt32Converter
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            uint val;
            // Negative or non-numeric text fails TryParse and is left to the base converter. The
            // test below can only fire for 0, since a uint is never below zero.
            if (uint.TryParse(value.ToString(), out val))
            {
                if (val <= 0)
                    throw new InvalidCastException(value.ToString() + " out of range, just uint values bigger than 0 are allowed.");
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
