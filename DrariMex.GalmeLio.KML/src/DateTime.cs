/*
 * Pairs a System.DateTime with a DateTimeMode that decides how much of it ToString writes. The
 * value starts at System.DateTime.MinValue and the mode at Date. The time classes in this
 * namespace use this type in place of System.DateTime.
 */
using DrariMex.GalmeLio.KML;

namespace DrariMex.GalmeLio.KML
{
    /// <summary>
    /// A date and time together with the precision used when writing it.
    /// </summary>
    public class DateTime
    {
        public DateTime() { }

        public DateTime(System.DateTime date) {
            Date = date;
        }

        public DateTime(System.DateTime date, DateTimeMode mode) {
            Date = date;
            Mode = mode;
        }

        //------------------------------------------------------
        // Properties
        //------------------------------------------------------
        private System.DateTime m_date = System.DateTime.MinValue;
        public System.DateTime Date
        {
            get { return m_date; }
            set { m_date = value; }
        }

        //------------------------------------------------------

        private DateTimeMode m_mode = DateTimeMode.Date;
        public DateTimeMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        //------------
        // Methods
        //------------
        public override string ToString()
        {
            // A Mode outside the four cases leaves format null, and string.Format then throws
            // ArgumentNullException.
            string format = null;
            switch(Mode)
            {
                case DateTimeMode.Year: format = @"{0:0000}"; break;
                case DateTimeMode.YearMonth: format = @"{0:0000}-{1:00}"; break;
                case DateTimeMode.Date: format = @"{0:0000}-{1:00}-{2:00}"; break;
                case DateTimeMode.DateTime: format = @"{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:{5:00}Z"; break;
                default: break;
            }
            // All six parts are passed, and each format uses only the leading ones, zero-padded:
            // year 5 and month 3 in YearMonth mode give 0005-03. DateTime mode appends hours,
            // minutes and seconds and a literal Z without looking at Date.Kind.
            return string.Format(format, Date.Year, Date.Month , Date.Day, Date.Hour, Date.Minute, Date.Second);
        }
    }
}
