using System;
using System.Drawing;

namespace ControlsLib
{
	/// <summary>
	/// Decimal rectangle for drawing. Size holds the width in X and the height in Y, and Right and
	/// Bottom are derived as X+Width and Y+Height.
	/// </summary>
	public struct VectorRectangle
	{
		private decimal x;
		private decimal y;
		private decimal width;
		private decimal height;

		public decimal X
		{ set{x=value;} get{return x;} }
		public decimal Y
		{ set{y=value;} get{return y;} }
		public decimal Width
		{ set{width=value;} get{return width;} }
		public decimal Height
		{ set{height=value;} get{return height;} }

		public Vector Location
		{ set{x=value.X; y=value.Y;} get{return new Vector(x,y);} }
		public Vector Size
		{ set{width=value.X; height=value.Y;} get{return new Vector(width,height);} }

		public decimal Top { get{return y;} }
		public decimal Bottom { get{return y +height;} }
		public decimal Left { get{return x;} }
		public decimal Right { get{return x+width;} }
		public Vector TopLeft { get {return new Vector(Left,Top);} }
		public Vector BottomLeft { get {return new Vector(Left,Bottom);} }
		public Vector TopRight { get {return new Vector(Right,Top);} }
		public Vector BottomRight { get {return new Vector(Right,Bottom);} }

		public decimal CenterX { get{return x+width/2;} }
		public decimal CenterY { get{return y+height/2;} }
		public Vector TopCenter { get {return new Vector(CenterX,Top);} }
		public Vector BottomCenter { get {return new Vector(CenterX,Bottom);} }
		public Vector LeftCenter { get {return new Vector(Left,CenterY);} }
		public Vector RightCenter { get {return new Vector(Right,CenterY);} }
		public Vector Center { get {return new Vector(CenterX,CenterY);} }

		public VectorRectangle(decimal x, decimal y,decimal width,decimal height)
		{
			this.x=x;this.y=y;this.width=width;this.height=height;
		}

		public VectorRectangle(Vector location, Vector size):
			this(location.X,location.Y,size.X,size.Y)
		{
		}

		public VectorRectangle(System.Drawing.Rectangle rect)
			: this((decimal)rect.X,(decimal)rect.Y,(decimal)rect.Width,(decimal)rect.Height)
		{
		}

		public VectorRectangle(System.Drawing.RectangleF rect)
			: this((decimal)rect.X,(decimal)rect.Y,(decimal)rect.Width,(decimal)rect.Height)
		{
		}
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		//Calculates the area of a rectangle (width * height).
		public decimal Area()
		{
			return width*height;
		}
		public bool Contains(Vector v)
		{
			// All four edges count as inside. A negative width or height puts Right left of Left,
			// so nothing is contained; normalise with PositiveRectangle first.
			return Left <= v.X && v.X <= Right && Top <= v.Y && v.Y <= Bottom;
		}
		public VectorRectangle PositiveRectangle()
		{
			// Moves the origin to the smaller edge and makes the extents positive. For example, x
			// 10 with width -4 becomes x 6 with width 4.
			decimal x = Math.Min(Left,Right);
			decimal y = Math.Min(Top,Bottom);
			decimal width = Math.Abs(Width);
			decimal height = Math.Abs(Height);
			
			return new VectorRectangle(x,y,width,height);
		}

		public VectorRectangle Quant(decimal xGrid,decimal yGrid)
		{
			// Location and size are snapped to the grid independently, so the right edge is the
			// snapped location plus the snapped size.
			return new VectorRectangle(Location.Quant(xGrid,yGrid),Size.Quant(xGrid,yGrid));
		}

		public VectorRectangle QuantX(decimal xGrid)
		{
			return new VectorRectangle(Location.QuantX(xGrid),Size.QuantX(xGrid));
		}

		public VectorRectangle QuantY(decimal yGrid)
		{
			return new VectorRectangle(Location.QuantY(yGrid),Size.QuantY(yGrid));
		}

		/// <summary>
		/// Empty only when both extents are zero, so a 0 by 5 rectangle is not empty.
		/// </summary>
		public bool IsEmpty { get{return width==0 && height==0;}}

		public override bool Equals(object o)
		{
			try
			{
				// Unboxing null or another type throws, which is caught and reported as not equal.
				return this == (VectorRectangle)o;
			}
			catch
			{
				return false;
			}
		}

		public static bool operator == (VectorRectangle v1, VectorRectangle v2)
		{
			return v1.Location == v2.Location && v1.Size == v2.Size;
		}
		public static bool operator !=(VectorRectangle v1, VectorRectangle v2)
		{
			return !(v1.Location == v2.Location) || !(v1.Size == v2.Size);
		}

		public override string ToString()
		{
			return "{("+Location.ToString()+";"+Size.ToString()+"}";
		}

		public static implicit operator VectorRectangle(Rectangle rect)
		{
			return new VectorRectangle(rect);
		}

		public static implicit operator VectorRectangle(RectangleF rect)
		{
			return new VectorRectangle(rect);
		}

		public static implicit operator RectangleF (VectorRectangle rect)
		{
			// This conversion is implicit even though decimal to float can drop digits.
			return new RectangleF((float)rect.X,(float)rect.Y,(float)rect.Width,(float)rect.Height);
		}

		/// <summary>
		/// Explicit because casting decimal to int truncates toward zero (2.7 gives 2, -2.7 gives
		/// -2) and throws OverflowException outside the int range.
		/// </summary>
		public static explicit operator Rectangle (VectorRectangle rect)
		{
			return new Rectangle((int)rect.X,(int)rect.Y,(int)rect.Width,(int)rect.Height);
		}


		public Rectangle Truncate()
		{
			return new Rectangle((int)x,(int)y,(int)width,(int)height);
		}

		/// <summary>
		/// Math.Round on decimal rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		public Rectangle Round()
		{
			return new Rectangle((int)Math.Round(x,0),(int)Math.Round(y,0),(int)Math.Round(width,0),(int)Math.Round(height,0));
		}

	}

}
