/*
 * Pairs a height unit name with its conversion factor to meters; the default is meter with factor
 * 1.0.
 */
namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Default implementation of the GalmeLioData.IHeightUnit interface.
    /// </summary>
    public class HeightUnit : IHeightUnit
    {
        /// <summary>
        /// The unit name.
        /// </summary>
        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
        private string m_name;

        /// <summary>
        /// Conversion factor from this unit to meter (m).
        /// </summary>
        public double ToMeter
        {
            get { return m_factor; }
            set { m_factor = value; }
        }
        private double m_factor;


        public HeightUnit()
            : this("meter", 1.0)
        { }

        /// <summary>
        /// Multiplying a height in this unit by the factor gives meters: for feet, a factor of
        /// 0.3048 turns 100 into 30.48 m.
        /// </summary>
        public HeightUnit(string name, double factorToMeter)
        {
            m_name = name;
            m_factor = factorToMeter;
        }
    }
}
