/*
 * Abstract base for curves that exposes length, end points and a parameterised Value, and derives
 * closedness from the end points.
 */
using DrariMex.GalmeLio.Core;

namespace DrariMex.GalmeLio.Data
{
    /// <summary>
    /// Abstract base class for all curves.
    /// </summary>
    public abstract class Curve : Geometry, ICurve
    {
        public abstract double Length { get; }

        public abstract Vector3D Start { get; }

        public abstract Vector3D End { get; }

        public abstract Vector3D Value(double t);


        public Curve() { }

        public Curve(ICurve other)
            : base(other)
        { }

        public virtual bool IsClosed
        {
            // Closed means the first and last point compare equal under Vector3D's == operator.
            get { return Start == End; }
        }
    }
}
