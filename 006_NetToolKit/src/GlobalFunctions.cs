/*
 * Static helpers for owner-drawn Windows CE controls: measuring drawn text, flipping and rotating
 * bitmaps, shaping windows into non-rectangular regions, and drawing with a colour key. Text
 * measurement renders into the shared FontBmp through DrawFontBmp and then scans its pixels, so
 * FontBmp must be assigned before GetStringSize is called. Region work goes through
 * NativeTool.dll: GetBitmapRegion fills the shared Buf with region bytes, GetHRgn turns such bytes
 * into a region handle, and SetRegion applies one with the coredll SetWindowRgn.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections;

namespace NetToolKit
{
	public class GlobalFunctions
	{
		/// <summary>
		/// Scratch surface shared by DrawFontBmp and GetStringSize; it starts null and must be
		/// assigned before either runs, larger than the measured control in both directions, since
		/// the scan reads up to column Ctrl.Width and row Ctrl.Height.
		/// </summary>
		public static Bitmap FontBmp = null;

		/// <summary>
		/// Output buffer that the native GetBitmapRegion fills; every GetBitmapRegion call
		/// overwrites it, so callers keep the trimmed copy that call returns.
		/// </summary>
		public static byte[] Buf = new byte[90000];

		public static Color TransparentKeyColor = Color.FromArgb(10, 10, 10);
		public static Color RegionKeyColor = Color.FromArgb(8, 8, 8);

		[DllImport("NativeTool.dll")]
		private static extern IntPtr SetWindowBmpRgn(IntPtr handle, IntPtr hBmp, int cTransparentColor);

		[DllImport("NativeTool.dll")]
		private static extern int GetBitmapRegion(IntPtr hBmp, int Clr, [MarshalAs(UnmanagedType.LPArray, SizeConst = 1024)] byte[] Bytes);

		[DllImport("NativeTool.dll")]
		public static extern IntPtr GetHRgn([MarshalAs(UnmanagedType.LPArray, SizeConst = 10240)]		byte[] lpRgnData);

		[DllImport("coredll.dll")]
		public static extern bool FillRgn( IntPtr hdc, IntPtr hrgn,	IntPtr hbr);

		[DllImport("coredll.dll")]
		public static extern IntPtr SetWindowRgn(IntPtr hWnd, IntPtr hRgn, bool bRedraw);

		[DllImport("coredll.dll")]
		public static extern IntPtr CreateRectRgn( int nLeftRect, int nTopRect, 
			int nRightRect, int nBottomRect );

		[DllImport("coredll.dll")]
		private static extern bool DeleteObject(IntPtr hObject);
	

		/// <summary>
		/// Always disposes the old brush and hands back a new one, since some callers dispose the
		/// brush they get, so a kept brush may already be disposed; the caller owns the final brush.
		/// </summary>
		public static void GetBrush(ref SolidBrush brush, Color Clr)
	{
		if (brush != null)
			brush.Dispose();
		brush = new SolidBrush(Clr);
	}

	public static Size GetStringSize(Control Ctrl, string Str, Font font)
	{
		// DrawFontBmp paints the string white on black, so the pixels matching TextColor are glyph
		// pixels.
		GlobalFunctions.DrawFontBmp(Ctrl, Str, font);
		BitmapData bmpData = GlobalFunctions.FontBmp.LockBits(new Rectangle(0, 0, GlobalFunctions.FontBmp.Width, GlobalFunctions.FontBmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
		int Left = 0, Right = 0, Top = 0, Bottom = 0;
		unsafe
		{
			// One int per 32-bit pixel, so pixel (x, y) sits at x + FontBmp.Width * y in row-major
			// order.
			int* Buf = (int*)bmpData.Scan0.ToPointer();
			int Idx = 0;
			int TextColor = 0x00FFFFFF;
			bool b = false;
			// Four scans find the first text column from the left, the last from the right, the
			// first row from the top and the last from the bottom; each stops at its first hit.
			for (int x = 1; x <= Ctrl.Width; x++)
			{
				for (int y = 1; y <= Ctrl.Height; y++)
				{
					Idx = x + GlobalFunctions.FontBmp.Width * y;
					if (Buf[Idx] == TextColor)
					{
						Left = x;
						b = true;
						break;
					}
					if (b == true)
						break;
				}
				if (b == true)
					break;
			}
			b = false;
			for (int x = Ctrl.Width; x >= 1; x--)
			{
				for (int y = 1; y <= Ctrl.Height; y++)
				{
					Idx = x + GlobalFunctions.FontBmp.Width * y;
					if (Buf[Idx] == TextColor)
					{
						Right = x;
						b = true;
						break;
					}
				}
				if (b == true)
					break;
			}
			b = false;
			for (int y = 1; y <= Ctrl.Height; y++)
			{
				for (int x = 1; x <= Ctrl.Width; x++)
				{
					Idx = x + GlobalFunctions.FontBmp.Width * y;
					if (Buf[Idx] == TextColor)
					{
						Top = y;
						b = true;
						break;
					}
				}
				if (b == true)
					break;
			}
			b = false;
			for (int y = Ctrl.Height; y >= 1; y--)
			{
				for (int x = 1; x <= Ctrl.Width; x++)
				{
					Idx = x + GlobalFunctions.FontBmp.Width * y;
					if (Buf[Idx] == TextColor)
					{
						Bottom = y;
						b = true;
						break;
					}
				}
				if (b == true)
					break;
			}
		}
		GlobalFunctions.FontBmp.UnlockBits(bmpData);
		// The size is an edge difference, not a pixel count: glyph pixels in columns 5 through 40
		// give width 35. With no text pixel found all four edges stay 0 and the result is 0 by 0.
		return new Size(Right - Left, Bottom - Top);
	}

	public static void DrawFontBmp(Control Ctrl, string Str, Font font)
	{
		// Only the control's client rectangle is cleared and drawn, which is the area
		// GetStringSize scans.
		Graphics g = Graphics.FromImage(GlobalFunctions.FontBmp);
		g.FillRectangle(new SolidBrush(Color.Black), Ctrl.ClientRectangle);
		g.DrawString(Str, font, new SolidBrush(Color.White), Ctrl.ClientRectangle);
		g.Dispose();
	}

	public static void RotateImage(int Flip, int rotationAngle, ref Bitmap originalBitmap)
	{

        // Flip 1 mirrors left-right, 2 mirrors top-bottom and 3 does both; only angles 90, 180 and
        // 270 rotate. With neither a flip nor an angle the bitmap is left untouched.
        if (Flip == 0 && rotationAngle == 0) 
			return;

		int NewWidth = originalBitmap.Width;
		int NewHeight = originalBitmap.Height;
		// Quarter turns swap the dimensions: a 4 by 2 source yields a 2 by 4 result.
		if ((rotationAngle == 90) || (rotationAngle == 270))
		{
            //hey take care of your height and width values
			NewWidth = originalBitmap.Height;
            NewHeight = originalBitmap.Width;
		}

		Bitmap bmp = new Bitmap(NewWidth, NewHeight);

		int iWidth = bmp.Width;
		int iHeight = bmp.Height;
		int originalWidth = originalBitmap.Width;
		int originalHeight = originalBitmap.Height;
		int iHm1 = iWidth - 1;
		int iVm1 = iHeight - 1;

        // Both bitmaps are locked as 32bppRgb so each pixel reads and writes as one int.
        BitmapData bmpSrcData = originalBitmap.LockBits(new Rectangle(0, 0, originalWidth, originalHeight),ImageLockMode.ReadOnly, PixelFormat.Format32bppRgb);
		BitmapData bmpDestData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),ImageLockMode.WriteOnly, PixelFormat.Format32bppRgb);
		unsafe
		{
			int* pSrcRow = (int*)bmpSrcData.Scan0.ToPointer();
			int* pDestRow = (int*)bmpDestData.Scan0.ToPointer();
			int iSrcIdx = 0, iDestIdx;

			switch (Flip)
			{
				case 1: // flip x
					for (int row = 0; row < originalHeight; row ++)
					{
						for (int col = 0; col < originalWidth; col ++)
						{	iSrcIdx = (col) + (row * originalWidth);
							iDestIdx = (originalWidth - 1 - col) + row * originalWidth;
							pDestRow[ iDestIdx ] = pSrcRow[ iSrcIdx ];
						}
					}
					break;
				case 2: // flip y
					for (int col = 0; col < originalWidth; col ++)
					{
						for (int row = 0; row < originalHeight; row ++)
						{	iSrcIdx = (col) + (row * originalWidth);
							iDestIdx = (col) + (originalHeight - 1 - row) * originalWidth;
							pDestRow[ iDestIdx ] = pSrcRow[ iSrcIdx ];
						}
					}
					break;
				// Mirroring both axes equals a half turn, so this case only adds 180 to the angle;
				// 180 plus 180 wraps to 0, leaving the image as it was and returning early below.
				case 3: //as we can do both flips simultaneously by rotating 180 degrees
					rotationAngle = rotationAngle + 180;
					if (rotationAngle >=	360)
						rotationAngle = rotationAngle	- 360;
					break;
			}


			// After a single-axis flip the mirrored pixels sit in the destination; copying them
			// back into the source lets the rotation below start from the flipped image.
			if (rotationAngle>0 && Flip>0 && Flip<3)
			{
				for (int row = 0; row < originalHeight; row ++)
				{	for (int col = 0; col < originalWidth; col ++)
					{
						iSrcIdx = (col) + (row * originalWidth);
                        pSrcRow[iSrcIdx] = pDestRow[iSrcIdx];
					}
				}
			}

			switch (rotationAngle)
			{
				// Source (col, row) lands at destination column row, row iVm1 - col; in a 4 by 2
				// source, pixel (0, 0) goes to index 0 + 3 * 2 = 6, column 0 of the last row.
				case 90: 
						for (int row = 0; row < originalHeight; row ++)
						{	int	tempir = row;
							for (int col = 0; col < originalWidth; col ++)
							{	int s = (col) + (	row * originalWidth);
								int x = (iVm1 - col);
								int y = (tempir) + (x	* iWidth);
								pDestRow[ y ] = pSrcRow[ s ];
							}
						}
						break;
				// Half turn: source (col, row) goes to destination (iHm1 - col, iVm1 - row).
				case 180:
                    for (int row = 0; row < originalHeight; row++)
					{
                        int y = (iVm1 - row) * iWidth;
						for (int col = 0; col < originalWidth; col ++)
						{	int s = (col) + (row * originalWidth);
							int x = (iHm1 - col);
							int z = x + y;
							pDestRow[ z ] = pSrcRow[ s ];
						}
					}
					break;
				// Source (col, row) lands at destination column iHm1 - row, row col.
				case 270:
					for (int row = 0; row < originalHeight; row ++)
					{	int	tempir = (iHm1 - row);
						for (int col = 0; col < originalWidth; col ++)
						{	int s = (col) + (row * originalWidth);
							int x = (col);
							int y = (tempir) + (x	* iWidth);
							pDestRow[ y ] = pSrcRow[ s ];
						}
					}
					break;
			}

		}
		
		originalBitmap.UnlockBits(bmpSrcData);
		bmp.UnlockBits(bmpDestData);

        // Flip 0 or 3 with an angle that is now 0 wrote nothing to bmp, so the original stays.
        if (Flip == 0 || Flip == 3) //as they are doing no flipping ...
			if (rotationAngle == 0)
				return;

		// The caller's bitmap is disposed and the ref replaced, so any other reference to the old
		// bitmap now points at a disposed object.
		originalBitmap.Dispose();

        originalBitmap = new Bitmap(NewWidth, NewHeight);

		Graphics g = Graphics.FromImage(originalBitmap);
		g.DrawImage(bmp, 0, 0);
		g.Dispose();
        
         
       
	}


	public static IntPtr SetWindowBmpRgn(Control Ctrl, Bitmap bmp, Color KeyColor)
	{
		// GetHbitmap creates a separate GDI bitmap, which is deleted once the native call returns.
		IntPtr hBmp = bmp.GetHbitmap();
		IntPtr result = SetWindowBmpRgn(Ctrl.Handle, hBmp,KeyColor.ToArgb());
		DeleteObject(hBmp);
		return result;
	}

	public static ArrayList GetBitmapRegion(Bitmap bmp, Color KeyColor)
	{
		IntPtr hBmp = bmp.GetHbitmap();
		int Length = GetBitmapRegion(hBmp, KeyColor.ToArgb(),GlobalFunctions.Buf);
		DeleteObject(hBmp);
		ArrayList regnbuf = new ArrayList();
		// All 90000 bytes are copied and then trimmed to the Length the native call reported, so
		// the list holds only this call's region bytes, each as a boxed byte.
		regnbuf.AddRange(GlobalFunctions.Buf);
		regnbuf.RemoveRange(Length, regnbuf.Count - Length);
		return regnbuf;
	}

	public static IntPtr GetHRgn(ArrayList RgnData)
	{
		// CopyTo into a byte array needs every element to be a byte, as in lists from
		// GetBitmapRegion.
		byte[] RgnBuf = new byte[RgnData.Count];
		RgnData.CopyTo(RgnBuf, 0);
		return GetHRgn(RgnBuf);
	}

	public static void SetRegion(Control Ctrl, byte[] RgnData)
	{
		IntPtr regn = GetHRgn(RgnData);
        
        // Redraw is requested so the new shape shows at once; the handle is not deleted here, and
        // after a successful SetWindowRgn the system owns it.
        GlobalFunctions.SetWindowRgn(Ctrl.Handle, regn, true);
	}

	public static void DrawTransparentImage(Bitmap bmp, Rectangle destRect, 
		Graphics g, Color transparencyColor)
	{
		if (g == null)
			return;

		ImageAttributes imgAttr = new ImageAttributes();
		// Equal low and high keys make exactly that one colour transparent.
		imgAttr.SetColorKey(transparencyColor, transparencyColor);
		Rectangle sourceRect = new Rectangle(0, 0, bmp.Width, bmp.Height);

		destRect = new Rectangle(destRect.Left, destRect.Top, destRect.Width, destRect.Height);

		// The whole bitmap is scaled to fill destRect.
		g.DrawImage(bmp, destRect, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imgAttr);
	}
		

	}
}
