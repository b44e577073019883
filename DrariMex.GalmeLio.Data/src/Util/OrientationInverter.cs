/*
 * Reverses the vertex order of a polygon into a new array, which flips its orientation between
 * clockwise and counter-clockwise.
 */
using DrariMex.GalmeLio.Core;


namespace DrariMex.GalmeLio.Data.Util
{
    /// <summary>
    /// Inverts orientation of a triangle fan.
    /// </summary>
    public static class OrientationInverter
    {
        /// <summary>
        /// Inverts orientation of a given array of vertices.
        /// </summary>
        /// <param name="polygon">The polygon that should be inverted</param>
        /// <returns>A polygon with inverted orientation</returns>
        public static Vector3D[] Polygon(Vector3D[] polygon)
        {
            Vector3D[] inverted = new Vector3D[polygon.Length];
            for (int i = 0; i < polygon.Length; i++)
            {
                // Entry i takes the mirrored entry, so [a, b, c] becomes [c, b, a]; the input
                // array is left as it is.
                inverted[i] = polygon[polygon.Length - i - 1];
            }
            return inverted;
        }
    }
}
