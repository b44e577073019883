/*
 * Holds a time interval as two DateTime values from this library, each with its own write
 * precision. Begin and End stay null when the parameterless constructor is used.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class TimeSpan
    //------------------------------------------------------
    public class TimeSpan : TimePrimitive
    {
        public TimeSpan() {}

        /// <summary>
        /// Takes the DateTime objects as given, so they are shared with the caller rather than
        /// copied, and later edits to them show up here.
        /// </summary>
        public TimeSpan(DateTime begin, DateTime end)
        {
            Begin = begin;
            End = end;
        }
        
        /// <summary>
        /// Wraps each System.DateTime in a new DateTime whose Mode defaults to Date, so only year,
        /// month and day are written unless Mode is changed.
        /// </summary>
        public TimeSpan(System.DateTime begin, System.DateTime end)
        {
            Begin = new DateTime(begin);
            End = new DateTime(end);
        }

        //------------------------------------------------------

        private DateTime m_begin;

        // begin  [gx:TimeStamp]:
        // When the time-dependent data begins, as an XML 
        // Schema dateTime.
        [Kml(Name = "begin")]
        public DateTime Begin
        {
            get {
                return m_begin;
            }
            set {
                m_begin = value;
            }
        }

        //------------------------------------------------------

        private DateTime m_end;

        // end  [gx:TimeStamp]:
        // When the time-dependent data ends, as an XML Schema dateTime.
        [Kml(Name = "end")]
        public DateTime End
        {
            get {
                return m_end;
            }
            set {
                m_end = value;
            }
        }
    }
}
