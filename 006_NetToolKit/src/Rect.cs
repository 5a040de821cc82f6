/*
 * Wraps a RectangleF and adds FromLTRB, building an integer Rectangle whose width is right minus
 * left and height bottom minus top.
 */
namespace NetToolKit
{
	public class Rect
	{
		private System.Drawing.RectangleF m_Rect;

		public Rect()
		{
			m_Rect = System.Drawing.Rectangle.Empty;
		}
		public Rect(System.Drawing.RectangleF rect)
		{
			m_Rect = rect;
		}

		public static System.Drawing.Rectangle FromLTRB(int left, int top, 
			int right, int bottom)
		{
			return new System.Drawing.Rectangle(left, top, right - left, bottom - top);
		}
	}
}
