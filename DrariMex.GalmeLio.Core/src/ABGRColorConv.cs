/*
 * Lets a string property accept only text that Formater.AsColor can read as a colour. Valid text
 * passes on unchanged through the plain string conversion.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.ComponentModel;
    using System.Globalization;

    /// <summary>
    /// Validation of the input (aarrggbb and #aarrggbb) string for Color type
    /// </summary>
    public class ABGRColorConv : StringConverter
    {
        /// <summary>
        /// GetStandradvalues method overridden
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // No drop-down list is offered, so the colour is always typed as free text.
            return false;
        }

        /// <summary>
        /// Convert from istance into standard string values
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
#pragma warning disable 0168
            object obj = context == null ? null : context.PropertyDescriptor.GetValue(context.Instance);
#pragma warning restore 0168
            string strValue = (string)value;
            // The returned colour and its white default are discarded, and only the FormatSuccess
            // flag set by this call decides validity. Accepted forms are #rrggbb, #rrggbbaa, the
            // same with a leading x, and bare aabbggrr.
            Formater.AsColor(strValue, new Color(255, 255, 255, 255));
            if ( !Formater.FormatSuccess)
                throw new System.InvalidCastException(strValue + " is not a valid value for ABGR color.");
            return base.ConvertFrom(context, culture, value);
        }
    }
}
