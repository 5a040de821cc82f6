using System;
using System.Drawing;

namespace ControlsLib
{
	public class MyGdi
	{
		 const int NULL_BRUSH =  5;
		 const int NULL_PEN   =  8;
		 const int R2_NOT     =  6;
		 const int R2_XORPEN  =  7;        
		 const int R2_NOTXORPEN= 10;      
		 const int R2_COPYPEN =  13;       
		 const int PS_DOT	  =	2;		 
		 const int PS_DASH    =	1;		 
		 const int PS_SOLID	  =	0;		 
		 const int HS_HORIZONTAL = 0;	 

		 const int HS_VERTICAL	= 1;		 
		 const int HS_FDIAGONAL = 2;		 
		 const int HS_BDIAGONAL = 3;
		 const int HS_CROSS		   = 4;		 
		 const int HS_DIAGCROSS	   = 5;		 

		 [System.Runtime.InteropServices.DllImport("coredll.DLL")]
		 public static extern int SetROP2(IntPtr hDC, int nDrawMode);
		
		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern bool MoveToEx(IntPtr hDC, int x, int y,ref POINTAPI lpPoint);
	
		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern bool LineTo(IntPtr hDC, int x, int y);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern bool Rectangle(IntPtr hDC,int xLeft,int yTop,int xRight,int yBottom);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern bool Ellipse(IntPtr hDC,int xLeft,int yTop,int xRight,int yBottom);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern IntPtr CreatePen(int nPenStyle,int nWidth,int crColor);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern IntPtr CreateSolidBrush(int crColor);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern IntPtr CreateHatchBrush(int nHatchStyle,int crColor);
     
		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern IntPtr GetStockObject(int  stockObject);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern IntPtr SelectObject(IntPtr hDC,IntPtr hObject);

		 [System.Runtime.InteropServices.DllImport("coredll.dll")]
		 public static extern bool DeleteObject(IntPtr hObject);


    public struct POINTAPI {
      public int x;
      public int y;
    }

    /// <summary>
    /// Packs red into bits 16-23, green into 8-15 and blue into 0-7, so (1, 2, 3) gives 66051. A
    /// channel above 255 spills into the next one.
    /// </summary>
    public static int makeColor(int red, int green, int blue)
    {
      return red * 256 * 256 + green * 256 + blue;
    }

    /// <summary>
    /// Draws a 1-pixel line in XOR mode, so drawing the same line again restores the pixels
    /// beneath. To move the cursor, redraw its old position, then draw the new one. Pt is relative
    /// to rect.
    /// </summary>
    public static void DrawCursor(Point Pt, Rectangle rect, Color cl, Graphics g,int Direct)
    {
      // Between GetHdc and ReleaseHdc the Graphics must not be drawn on directly.
      IntPtr hDC = g.GetHdc();

      IntPtr hNewPen = CreatePen(PS_SOLID, 1, MyGdi.makeColor(cl.R, cl.G, cl.B));
      IntPtr holdPen = SelectObject(hDC, hNewPen);

      SetROP2(hDC, R2_XORPEN);
      POINTAPI ptSt, ptEd;
      // Direction.X gives a vertical line at Pt.X spanning the rect height. Otherwise it draws a
      // horizontal line at Pt.Y across the width.
      if (Direct == (int)Direction.X) {
        ptSt.x = rect.Left + Pt.X;
        ptSt.y = rect.Top;
        ptEd.x = rect.Left + Pt.X;
        ptEd.y = rect.Bottom;
      } else {
        ptSt.x = rect.Left;
        ptSt.y = rect.Top + Pt.Y;
        ptEd.x = rect.Right;
        ptEd.y = rect.Top + Pt.Y;
      }
      MyGdi.MoveToEx(hDC, ptSt.x, ptSt.y, ref ptSt);
      LineTo(hDC, ptEd.x, ptEd.y);
      // Restore normal copy mode before the DC goes back to the Graphics.
      SetROP2(hDC, R2_COPYPEN);

      // The old pen goes back in before DeleteObject, since a pen still selected into a DC must
      // not be deleted.
      SelectObject(hDC, holdPen);
      DeleteObject(hNewPen);

      g.ReleaseHdc(hDC);
    }

		//text area cursor
		public static void DrawTextCursor(Point Ps,Point Pe,Graphics g)
		{
			// Same XOR line as DrawCursor, always white, with absolute endpoints.
			Color cl= Color.White;
			
			IntPtr hDC=g.GetHdc();
			
			IntPtr	hNewPen=CreatePen(PS_SOLID,1, MyGdi.makeColor(cl.R,cl.G,cl.B));
			IntPtr holdPen = SelectObject(hDC,hNewPen);
			
			SetROP2(hDC,R2_XORPEN);
			POINTAPI ptSt,ptEd;
			ptSt.x=Ps.X;
			ptSt.y=Ps.Y;
			ptEd.x=Pe.X;
			ptEd.y=Pe.Y;
			MoveToEx(hDC, ptSt.x,ptSt.y,ref ptSt);
			LineTo(hDC,ptEd.x,ptEd.y);
			SetROP2(hDC,R2_COPYPEN);

			SelectObject(hDC, holdPen);
			DeleteObject(hNewPen);

			g.ReleaseHdc(hDC);
		}
	}
}
