/*
 * Float rectangle helpers on System.Drawing types: edge-based construction, inflating, overlap
 * tests, intersection, union and truncation to an integer Rectangle, plus an instance wrapper
 * whose Contains checks all four corners of another rectangle.
 */
using System;
using System.Drawing;

namespace NetToolKit
{
	public class RectF
	{
		private System.Drawing.RectangleF m_RectF;

		public RectF()
		{
			m_RectF = new RectangleF();
		}
		public RectF(System.Drawing.RectangleF rectf)
		{
			m_RectF = rectf;
		}

		public bool Contains(System.Drawing.RectangleF rect)
		{
			// Coordinates are truncated to int and Rectangle.Contains excludes the right and
			// bottom edges, so a rectangle identical to the container fails on its far corners.
			Rectangle	Rectgl = new Rectangle((int)m_RectF.Left, (int)m_RectF.Top, 
				(int)m_RectF.Width, (int)m_RectF.Height);

			if (Rectgl.Contains(new Point((int)rect.Left, (int)rect.Top)) == false)
				return false;
			if (Rectgl.Contains(new Point((int)rect.Left, (int)rect.Bottom)) == false)
				return false;
			if (Rectgl.Contains(new Point((int)rect.Right, (int)rect.Top)) == false)
				return false;
			if (Rectgl.Contains(new Point((int)rect.Right, (int)rect.Bottom)) == false)
				return false;
			return true;
		}
		public static System.Drawing.RectangleF FromLTRB(float left, float top, 
			float right, float bottom)
		{
			return new System.Drawing.RectangleF(left, top, right - left, bottom - top);
		}

		public static System.Drawing.RectangleF Inflate(System.Drawing.RectangleF rectf, 
												float x, float y)
		{
			// Each side moves out by x or y, so width and height grow by twice those amounts;
			// negative values shrink it.
			return new System.Drawing.RectangleF(
							rectf.Left - x, rectf.Top - y, 
							 rectf.Width + 2 * x, rectf.Height + 2 * y);
		}

		public static bool IntersectsWith(
			System.Drawing.RectangleF r1, System.Drawing.RectangleF r2)
		{
			// Rectangles that only share an edge do not count as intersecting.
			return !(r1.Left >= r2.Right || r1.Right <= r2.Left
						|| r1.Top >= r2.Bottom || r1.Bottom <= r2.Top);

		}

		public static System.Drawing.RectangleF Intersect(
			System.Drawing.RectangleF r1, System.Drawing.RectangleF r2)
		{
			if( !IntersectsWith(r1, r2) )
				return System.Drawing.RectangleF.Empty;
			return FromLTRB(
				Math.Max(r1.Left, r2.Left), 
						Math.Max(r1.Top, r2.Top), 
						Math.Min(r1.Right, r2.Right), 
						Math.Min(r1.Bottom, r2.Bottom));

		}

		public static Rectangle ToRectangle(RectangleF rectf)
		{
			// Casts truncate toward zero, so -0.5 becomes 0 and 2.9 becomes 2.
			return new Rectangle((int)rectf.Left, (int)rectf.Top, 
									(int)rectf.Width, (int)rectf.Height);
			
		}

		public static System.Drawing.RectangleF Union(
						RectangleF r1, RectangleF r2)
		{
			// Empty inputs are not skipped: uniting with RectangleF.Empty stretches the result to
			// include the origin.
			return RectF.FromLTRB(
							Math.Min(r1.Left, r2.Left), 
							Math.Min(r1.Top, r2.Top), 
							Math.Max(r1.Right, r2.Right),
							Math.Max(r1.Bottom, r2.Bottom));
		}
	}
}
