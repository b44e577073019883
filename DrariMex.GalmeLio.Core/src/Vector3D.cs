/*
 * Stores a 3D point or direction as three doubles with value semantics, and supplies
 * component-wise and scalar arithmetic, length, normalisation, dot and cross products and triangle
 * normals. Every operator builds a new vector. Nothing here rounds or checks for zero, so division
 * by zero and normalising a zero-length vector give infinities or NaN by normal double rules.
 */
namespace DrariMex.GalmeLio.Core
{
    using System;

    /// <summary>
    /// Represents a three-dimensional vector of double precision floating point numbers and provides workflows.
    /// </summary>
    public struct Vector3D
    {
        #region Attributes

        /// <summary>
        /// X position value, 64-bit float.
        /// </summary>
        private double m_x;

        /// <summary>
        /// Y position value, 64-bit float.
        /// </summary>
        private double m_y;

        /// <summary>
        /// Z position value, 64-bit float.
        /// </summary>
        private double m_z;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor with X, Y and Y positions values.
        /// </summary>
        public Vector3D(double x, double y, double z)
        {
            this.m_x = x;
            this.m_y = y;
            this.m_z = z;
        }

        #endregion

        #region Getter/Setter

        /// <summary>
        /// Getter/Setter for X position value.
        /// </summary>
        public double X
        {
            // As a struct, a vector read from a property or collection is a copy; a change through
            // a setter must be assigned back to take effect.
            get { return this.m_x; }
            set { this.m_x = value; }
        }

        /// <summary>
        /// Getter/Setter for Y position value.
        /// </summary>
        public double Y
        {
            get { return this.m_y; }
            set { this.m_y = value; }
        }

        /// <summary>
        /// Getter/Setter for Z position value.
        /// </summary>
        public double Z
        {
            get { return this.m_z; }
            set { this.m_z = value; }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Checks for equality.
        /// </summary>
        public static bool operator ==(Vector3D p0, Vector3D p1)
        {
            // Exact comparison with no tolerance, so values rounded differently, like 0.1+0.2 and
            // 0.3, are unequal, and a vector holding NaN is unequal to itself.
            return (p0.X == p1.X && p0.Y == p1.Y && p0.Z == p1.Z);
        }

        /// <summary>
        /// Checks for inequality.
        /// </summary>
        public static bool operator !=(Vector3D p0, Vector3D p1)
        {
            return !(p0 == p1);
        }

        /// <summary>
        /// Adds two points componentwise: (p0+p1)[i] = p0[i]+p1[i].
        /// </summary>
        public static Vector3D operator +(Vector3D p0, Vector3D p1)
        {
            return new Vector3D(p0.X + p1.X, p0.Y + p1.Y, p0.Z + p1.Z);
        }

        /// <summary>
        /// Subtracts two points componentwise: (p0-p1)[i] = p0[i]-p1[i].
        /// </summary>
        public static Vector3D operator -(Vector3D p0, Vector3D p1)
        {
            return new Vector3D(p0.X - p1.X, p0.Y - p1.Y, p0.Z - p1.Z);
        }

        /// <summary>
        /// Multiplies two points componentwise: (p0*p1)[i] = p0[i]*p1[i].
        /// </summary>
        public static Vector3D operator *(Vector3D p0, Vector3D p1)
        {
            // Not a dot or cross product: (1,2,3)*(4,5,6) gives (4,10,18).
            return new Vector3D(p0.X * p1.X, p0.Y * p1.Y, p0.Z * p1.Z);
        }

        /// <summary>
        /// Divides by a point componentwise: (p0/p1)[i] = p0[i]/p1[i].
        /// </summary>
        public static Vector3D operator /(Vector3D p0, Vector3D p1)
        {
            // A zero component in p1 gives an infinite or NaN component rather than an exception.
            return new Vector3D(p0.X / p1.X, p0.Y / p1.Y, p0.Z / p1.Z);
        }

        /// <summary>
        /// Adds a scalar to all components: (s+p)[i] = s+p[i].
        /// </summary>
        public static Vector3D operator +(double s, Vector3D p)
        {
            return new Vector3D(s + p.X, s + p.Y, s + p.Z);
        }

        /// <summary>
        /// Adds a scalar to all components: (s+p)[i] = s+p[i].
        /// </summary>
        public static Vector3D operator +(Vector3D p, double s)
        {
            return new Vector3D(p.X + s, p.Y + s, p.Z + s);
        }

        /// <summary>
        /// Subtracts a scalar from all components: (s-p)[i] = s-p[i].
        /// </summary>
        public static Vector3D operator -(double s, Vector3D p)
        {
            // The scalar is on the left, so each component is subtracted from it: 10 - (1,2,3)
            // gives (9,8,7).
            return new Vector3D(s - p.X, s - p.Y, s - p.Z);
        }

        /// <summary>
        /// Subtracts a scalar from all components: (p-s)[i] = p[i]-s.
        /// </summary>
        public static Vector3D operator -(Vector3D p, double s)
        {
            return new Vector3D(p.X - s, p.Y - s, p.Z - s);
        }

        /// <summary>
        /// Multiplies a scalar on all components: (s*p)[i] = s*p[i].
        /// </summary>
        public static Vector3D operator *(double s, Vector3D p)
        {
            return new Vector3D(s * p.X, s * p.Y, s * p.Z);
        }

        /// <summary>
        /// Multiplies a scalar on all components: (p*s)[i] = p[i]*s.
        /// </summary>
        public static Vector3D operator *(Vector3D p, double s)
        {
            return new Vector3D(p.X * s, p.Y * s, p.Z * s);
        }

        /// <summary>
        /// Divides a scalar by the components: (s/p)[i] = s/p[i].
        /// </summary>
        public static Vector3D operator /(double s, Vector3D p)
        {
            // Divides the scalar by each component: 1 / (2,4,8) gives (0.5,0.25,0.125).
            return new Vector3D(s / p.X, s / p.Y, s / p.Z);
        }

        /// <summary>
        /// Divides the components by a scalar: (p/s)[i] = p[i]/s.
        /// </summary>
        public static Vector3D operator /(Vector3D p, double s)
        {
            return new Vector3D(p.X / s, p.Y / s, p.Z / s);
        }

        #endregion

        /// <summary>
        /// Returns the squared Euclidean length of the vector (x*x + y*y + z*z).
        /// </summary>
        public double Abs2
        {
            // Skips the square root; (3,4,0) gives 25, enough for comparing lengths against a
            // squared distance.
            get { return (X * X) + (Y * Y) + (Z * Z); }
        }

        /// <summary>
        /// Returns the Euclidean length of the vector (Math.Sqrt(x*x + y*y + z*z)).
        /// </summary>
        public double Abs
        {
            get { return Math.Sqrt(Abs2); }
        }

        /// <summary>
        /// Returns the Euclidean unit vector in the same direction (1.0/Abs * (x,y,z)).
        /// </summary>
        public Vector3D Normalized
        {
            get
            {
                // For (3,4,0) the length is 5 and the result (0.6,0.8,0); a zero vector gives an
                // infinite factor and NaN components.
                var s = 1.0 / this.Abs;
                return s * this;
            }
        }

        /// <summary>
        /// Returns the scalar/dot product  (a.x*b.x + a.y*b.y + a.z*b.z).
        /// </summary>
        public static double DotProduct(Vector3D a, Vector3D b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        /// <summary>
        /// Returns the vector/cross product of a and b
        /// (a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x).
        /// </summary>
        public static Vector3D CrossProduct(Vector3D a, Vector3D b)
        {
            // (1,0,0) cross (0,1,0) gives (0,0,1); swapping the arguments flips the sign.
            return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>
        /// Calculates the normal of a triangle spanned by the 3 points t1-t3.
        /// </summary>
        public static Vector3D Normal(Vector3D t1, Vector3D t2, Vector3D t3)
        {
            // The normal follows the right-hand rule along t1, t2, t3: (0,0,0), (1,0,0), (0,1,0)
            // give (0,0,1), and swapping t2 and t3 gives (0,0,-1). Collinear or repeated points
            // give a zero cross product and so NaN.
            return CrossProduct(t2 - t1, t3 - t1).Normalized;
        }

        #region overriden default objectspecific methods

        /// <summary>
        /// Overriding the default Equals method.
        /// </summary>
        public override bool Equals(object obj)
        {
            // Defers to the default value-type comparison, which is false for null or a
            // non-Vector3D object and otherwise compares the stored fields.
            return base.Equals(obj);
        }

        /// <summary>
        /// Calls the equals operator by checking the parameter.
        /// </summary>
        public bool Equals(Vector3D p)
        {
            // Same exact, tolerance-free test as ==.
            return this == p;
        }

        /// <summary>
        /// HashCode for one specific Vector3D instance.
        /// </summary>
        public override int GetHashCode()
        {
            // XOR of the three component hashes is symmetric, so permutations such as (1,2,3) and
            // (3,2,1) hash alike.
            return this.X.GetHashCode() ^ this.Y.GetHashCode() ^ this.Z.GetHashCode();
        }

        /// <summary>
        /// Simple console output of coordinates.
        /// </summary>
        public override string ToString()
        {
            // Components use the current culture and are joined by semicolons;
            // BoundingBox3D.ToString wraps this form in parentheses.
            return String.Format("{0}; {1}; {2}", X, Y, Z);
        }

        #endregion
    }
}
