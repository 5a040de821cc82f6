/*
 * A 2D vector with decimal components. It can be read in Cartesian or polar form, snapped to a
 * grid, combined with arithmetic operators and converted to and from Point, Size and SizeF. Width
 * and X share one field, and so do Height and Y. A Direction argument chooses which axis counts as
 * primary. The polar parts are computed in double and converted back to decimal, so setting Length
 * or Rotation can shift the components slightly.
 */
using System;
using System.Drawing;

namespace ControlsLib
{
    public struct Vector
    {
        private decimal x;
        private decimal y;
        /// <summary>
        /// Both components are zero, so IsEmpty is true for this value.
        /// </summary>
        public static readonly Vector Empty = new Vector();
        
        #region Properties
        public decimal X
        {
            get { return x; }
            set { x = value; }
        }

        public decimal Width
        {
            get { return x; }
            set { x = value; }
        }

        public decimal Y
        {
            get { return y; }
            set { y = value; }
        }

        public decimal Height
        {
            get { return y; }
            set { y = value; }
        }

        /// <summary>
        /// Returns an angle in radians within [0, 2π). For (0,-1), Atan2 gives -π/2, which becomes
        /// 3π/2. The zero vector gives 0.
        /// </summary>
        public decimal Rotation
        {
            get
            {
                double dAngle = Math.Atan2((double)Y, (double)X);
                if (dAngle < 0.0)
                    dAngle += 2.0 * Math.PI;
                return ((decimal)dAngle);
            }
            set
            {
                // Keeps the current length and rebuilds the components. The zero vector stays zero
                // whatever angle is set.
                Vector Temp = FromPolar(Lenght, value);
                X = Temp.X;
                Y = Temp.Y;
            }
        }

        /// <summary>
        /// Keeps the current Rotation. Setting (3,4), whose length is 5, to 10 gives about (6,8).
        /// </summary>
        public decimal Lenght
        {
            get
            {
                return Abs();
            }
            set
            {
                Vector Temp = FromPolar(value, Rotation);
                X = Temp.X;
                Y = Temp.Y;
            }
        }

        /// <summary>
        /// Any direction other than Direction.X reads or writes Y.
        /// </summary>
        public decimal this[Direction direction]
        {
            get
            {
                if (direction == Direction.X)
                    return (X);
                return (Y);
            }
            set
            {
                if (direction == Direction.X)
                    X = value;
                else
                    Y = value;
            }
        }
        #endregion

        #region Ctor
        public Vector(decimal x, decimal y)
        {
            this.x = x;
            this.y = y;
        }

        public Vector(Point point)
            : this((decimal)point.X, (decimal)point.Y)
        {           
        }

        public Vector(Size size)
            : this((decimal)size.Width, (decimal)size.Height)
        {
        }

        public Vector(SizeF size)
            : this((decimal)size.Width, (decimal)size.Height)
        {
        }

        /// <summary>
        /// For Direction.X the primary value goes to x. For any other direction it goes to y, so
        /// (Direction.Y, 5, 2) gives x 2 and y 5.
        /// </summary>
        public Vector(Direction direction, decimal primary, decimal secodary)
        {
            if (direction == Direction.X)
            {
                x = primary;
                y = secodary;
            }
            else
            {
                y = primary;
                x = secodary;
            }
        }

        public Vector(Direction direction, Point point)
            : this(direction, (decimal)point.X, (decimal)point.Y)
        {
        }

        #endregion

        #region Static members
        /// <summary>
        /// The angle is in radians. A length of 2 at angle 0 gives (2,0).
        /// </summary>
        public static Vector FromPolar(decimal Lenght, decimal angle)
        {
            return new Vector(
                Lenght * (decimal)Math.Cos((double)angle),
                Lenght * (decimal)Math.Sin((double)angle));
        }
        #endregion

        /// <summary>
        /// Every vector gets the same hash code, which stays consistent with Equals and ==.
        /// </summary>
        public override int GetHashCode()
        {
            return (0);
        }


        public override bool Equals(object o)
        {
            // ValueType.Equals compares the two component fields, so a boxed vector equals another
            // boxed vector with the same components.
            return (base.Equals(o));
        }

        #region public functions
        public decimal Abs()
        {
            // The squares are computed in decimal, so a component larger than about 2.8e14 in
            // magnitude overflows and throws OverflowException before the square root.
            return ((decimal)Math.Sqrt((double)(x * x + y * y)));
        }

        /// <summary>
        /// Snaps each component to the nearest multiple of its grid, and a grid of 0 leaves that
        /// component unchanged. Math.Round on decimal rounds halves to even: x 7 with grid 5 gives
        /// 5, and x 12.5 gives 2.5, which rounds to 2, so 10.
        /// </summary>
        public Vector Quant(decimal xGrid, decimal yGrid)
        {
            decimal xVal = (xGrid != 0 ? Math.Round(x / xGrid) * xGrid : x);
            decimal yVal = (yGrid != 0 ? Math.Round(y / yGrid) * yGrid : y);
            return new Vector(xVal, yVal);
        }

        public Vector QuantX(decimal xGrid)
        {
            decimal xVal = (xGrid != 0 ? Math.Round(x / xGrid) * xGrid : x);
            return new Vector(xVal, y);
        }

        public Vector QuantY(decimal yGrid)
        {
            decimal yVal = (yGrid != 0 ? Math.Round(y / yGrid) * yGrid : y);
            return new Vector(x, yVal);
        }

        /// <summary>
        /// Returns the component of the axis opposite to the given direction.
        /// </summary>
        public decimal GetSecondaryValue(Direction direction)
        {
            if (direction == Direction.X)
                return (Y);
            else
                return (X);

        }

        public bool IsEmpty
        {
            get
            {
                return (x == 0 && y == 0);

            }
        }

        #endregion

        #region Overloading
        #region Forward decl

        public static Vector operator +(Vector v)
        {
            return (v);
        }

        public static Vector operator -(Vector v)
        {
            return (new Vector(-v.X, -v.Y));
        }

        public static Vector operator +(Vector a, Vector b)
        {
            return (new Vector(a.X + b.X, a.Y + b.Y));
        }

        public static Vector operator -(Vector a, Vector b)
        {
            return (new Vector(a.X - b.X, a.Y - b.Y));
        }

        public static Vector operator *(Vector v, decimal a)
        {
            return (new Vector(v.X * a, v.Y * a));
        }

        /// <summary>
        /// Multiplies component by component; this is not a dot product.
        /// </summary>
        public static Vector operator *(Vector a, Vector b)
        {
            return (new Vector(a.X * b.X, a.Y * b.Y));
        }

        /// <summary>
        /// A divisor of zero throws DivideByZeroException, because the components are decimal.
        /// </summary>
        public static Vector operator /(Vector v, decimal a)
        {
            return (new Vector(v.X / a, v.Y / a));
        }

        /// <summary>
        /// Compares the components exactly. Decimal equality ignores trailing zeros, so 1.0 equals
        /// 1.00.
        /// </summary>
        public static bool operator ==(Vector v1, Vector v2)
        {
            return (v1.x == v2.x && v1.y == v2.y);
        }

        public static bool operator !=(Vector v1, Vector v2)
        {
            return (v1.x != v2.x || v1.y != v2.y);
        }

        #endregion

        #region String decl

        /// <summary>
        /// For example, the vector (3,4) gives "{3;4}".
        /// </summary>
        public override string ToString()
        {
            return ("{" + x + ";" + y + "}");
        }
        #endregion
        #region Cast decl

        public static implicit operator Vector(Point point)
        {
            return (new Vector(point));
        }

        public static implicit operator Vector(Size size)
        {
            return (new Vector(size));
        }

        public static implicit operator Vector(SizeF size)
        {
            return (new Vector(size));
        }


        /// <summary>
        /// Implicit even though the conversion to float can lose decimal precision.
        /// </summary>
        public static implicit operator System.Drawing.SizeF(Vector vector)
        {
            return (new SizeF((float)vector.X, (float)vector.Y));
        }

        /// <summary>
        /// The decimal-to-int casts cut off the fraction, so 2.7 gives 2 and -2.7 gives -2. A value
        /// outside the int range throws OverflowException. Truncate and TruncateSize behave the
        /// same way.
        /// </summary>
        public static explicit operator Point(Vector vector)
        {
            return (new Point((int)vector.X, (int)vector.Y));
        }

        public static explicit operator Size(Vector vector)
        {
            return (new System.Drawing.Size((int)vector.X, (int)vector.Y));
        }

        public Point Truncate()
        {
            return (new Point((int)x, (int)y));
        }

        public Size TruncateSize()
        {
            return (new Size((int)x, (int)y));
        }
        #endregion
        #endregion
    }
}
