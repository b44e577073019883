/*
 * Holds one colour as four public bytes, red, green, blue and alpha, with constructors for grey
 * and RGB values that default alpha to 255, and prints itself as eight hex digits. The struct's
 * parameterless default leaves all four channels, alpha included, at 0.
 */
namespace DrariMex.GalmeLio.Core
{
    /// <summary>
    /// Basic color struct, with corresponding constructor.
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// 8-Bit-Value representing Red,
        /// 0 is min, 255 is max color value.
        /// </summary>
        public byte Red;

        /// <summary>
        /// 8-Bit-Value representing Green,
        /// 0 is min, 255 is max color value.
        /// </summary>
        public byte Green;

        /// <summary>
        /// 8-Bit-Value representing Blue,
        /// 0 is min, 255 is max color value.
        /// </summary>
        public byte Blue;

        /// <summary>
        /// 8-Bit-Value representing Alpha,
        /// 0 is min, 255 is max color value.
        /// </summary>
        public byte Alpha;

        /// <summary>
        /// Default constructor, used as gray value constructor.
        /// </summary>
        public Color(byte gray)
            : this(gray, gray, gray, 255)
        {
        }

        /// <summary>
        /// Gray value constructor, alpha may be set.
        /// </summary>
        public Color(byte gray, byte alpha)
            : this(gray, gray, gray, alpha)
        {
        }

        /// <summary>
        /// Constructor where red, green and blue value may be set.
        /// </summary>
        public Color(byte red, byte green, byte blue)
            : this(red, green, blue, 255)
        {
        }

        /// <summary>
        /// Every possible setting by constructor.
        /// </summary>
        public Color(byte red, byte green, byte blue, byte alpha)
        {
            // Every other constructor funnels into this one; for example, Color(128) becomes 128,
            // 128, 128 with alpha 255.
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
            this.Alpha = alpha;
        }

        /// <summary>
        /// Convert color struct into a human readable string.
        /// </summary>
        public override string ToString()
        {
            // Written in AABBGGRR order with upper-case hex, so Color(255, 0, 0) prints FF0000FF.
            // Formater.AsColor reads this 8-character form back into the same colour.
            return string.Format("{3:X2}{2:X2}{1:X2}{0:X2}",
                this.Red, this.Green, this.Blue, this.Alpha);
        }
    }
}
