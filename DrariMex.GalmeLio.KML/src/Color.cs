/*
 * Holds a color as four byte channels and writes it out as eight hexadecimal digits. Every
 * constructor funnels into the four-channel one: the gray variants copy a single value into red,
 * green and blue, and alpha becomes 255 when it is not given.
 */
using System.Drawing;

namespace DrariMex.GalmeLio.KML
{
    /// <summary>
    /// Represents a color using 8-bit alpha, red, green, and blue channels.
    /// </summary>
    public struct Color
    {
        /// <summary>
        /// The channels are public fields, so a default Color has all four at zero, which is black
        /// with alpha 0 and so fully transparent.
        /// </summary>
        public byte Red;
        public byte Green;
        public byte Blue;
        public byte Alpha;

        /// <summary>
        /// Initializes a new instance of the Color struct.
        /// </summary>
        /// <param name="gray">The gray representation of this color.</param>
        /// <remarks>The Alpha channel is set to 255 (opaque).</remarks>
        public Color(byte gray)
            : this(gray, gray, gray, 255)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Color struct.
        /// </summary>
        /// <param name="gray">The gray representation of this color.</param>
        /// <param name="alpha">The alpha channel of this color.</param>
        public Color(byte gray, byte alpha)
            : this(gray, gray, gray, alpha)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Color struct.
        /// </summary>
        /// <param name="red">The red channel of this color.</param>
        /// <param name="green">The green channel of this color.</param>
        /// <param name="blue">The blue channel of this color.</param>
        /// <remarks>The Alpha channel is set to 255 (opaque).</remarks>
        public Color(byte red, byte green, byte blue)
            : this(red, green, blue, 255)
        {
        }

        /// <summary>
        /// Initializes a new instance of the Color struct.
        /// </summary>
        /// <param name="red">The red channel of this color.</param>
        /// <param name="green">The green channel of this color.</param>
        /// <param name="blue">The blue channel of this color.</param>
        /// <param name="alpha">The alpha channel of this color.</param>
        public Color(byte red, byte green, byte blue, byte alpha)
        {
            Red = red;
            Green = green;
            Blue = blue;
            Alpha = alpha;
        }

        /// <summary>
        /// Emits alpha, blue, green, red in that order, two uppercase hex digits each, because the
        /// format indices point at the arguments in reverse; for example red 255, green 128, blue
        /// 0, alpha 255 gives FF0080FF.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{3:X2}{2:X2}{1:X2}{0:X2}", Red, Green, Blue, Alpha);
        }
    }
}
