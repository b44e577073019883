/*
 * Offers true and false as a drop-down list for a string property, headed by a placeholder entry,
 * and allows free typing only when IsEditable is set. Both settings are write-only, starting as
 * "..." and not editable.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Convert string input into bool value, default is not editable
    /// </summary>
    public class FormatableBool : StringConverter
    {
        const string editDefault = "...";

        /// <summary>
        /// set the editable property of this class
        /// </summary>
        public bool IsEditable
        {
            set
            {
                this.m_IsEditable = value;
            }
        }

        /// <summary>
        /// set the value when the editable bit is set
        /// </summary>
        public string EditableValue
        {
            set
            {
                // "true" and "false" are ignored so the list never shows them twice; the earlier
                // value is kept instead.
                if (value != "true" && value != "false")
                    this.m_EditableValue = value;
            }
        }
        /// <summary>
        /// GetStandradvalues method overridden
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// GetStandardvalues methon overriden
        /// </summary>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // The extra entry comes first, followed by the two fixed words.
            string[] standardValues = { m_EditableValue, "true", "false" };
            return new StandardValuesCollection(standardValues);
        }

        /// <summary>
        /// Standard values are exclusive unless the editable bit is set
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // do not allow to type in other values beside "true" and "false"
            return !m_IsEditable;
        }

        string m_EditableValue = editDefault;

        bool m_IsEditable = false;
    }
}
