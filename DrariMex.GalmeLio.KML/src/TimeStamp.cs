/*
 * Marks a single moment as one DateTime from this library, which is required when written.
 */
namespace DrariMex.GalmeLio.KML
{
    //------------------------------------------------------
    // class TimeStamp
    //------------------------------------------------------
    public class TimeStamp : TimePrimitive
    {
        public TimeStamp() {}

        /// <summary>
        /// Shares the given DateTime object with the caller, so later changes to it show up here.
        /// </summary>
        public TimeStamp(DateTime when)
        {
            When = when;
        }
        
        /// <summary>
        /// Wraps the value in a new DateTime whose Mode defaults to Date, so the time of day is
        /// dropped when it is written.
        /// </summary>
        public TimeStamp(System.DateTime when)
        {
            When = new DateTime(when);
        }

        //------------------------------------------------------

        private DateTime m_when;

        // when  [gx:TimeStamp]:
        // When the time-dependent data begins, as an XML 
        // Schema dateTime.
        [Kml(Name = "when", IsRequired = true)]
        public DateTime When
        {
            get {
                return m_when;
            }
            set {
                m_when = value;
            }
        }
    }
}
