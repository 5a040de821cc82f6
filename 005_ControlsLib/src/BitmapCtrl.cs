using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices; // Used for MEMORYSTATUS
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using DataStore;
using NetToolKit;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Draws a still or animated picture for the BcBase control it was built with. Still pictures
    /// are cached in static lists, so controls showing the same file share one Bitmap.
    /// </summary>
    public class BitmapCtrl : IDisposable
    {
        private BcBase Ctrl;
        private MemoryStream[] GifMs;
        private Bitmap[] GifBmps; 
        private Timer GifTimer; 
        private int[] Delays;
        private Rectangle DestRect;
        /// <summary>
        /// BmpFiles and Bmps are parallel lists: the same index names a path and its Bitmap, so
        /// entries must always be added and removed together.
        /// </summary>
        private static List<string> BmpFiles = new List<string>();
        private static List<Bitmap> Bmps = new List<Bitmap>();   
       
        public BitmapCtrl(BcBase Ctrl)
        {
            this.Ctrl = Ctrl;
        }

        [DllImport("CoreDll.dll")]
        public static extern void
        GlobalMemoryStatus(
           ref MEMORYSTATUS lpBuffer
        );

        public BandData HostBand = null;

        private string m_BmpFile = "";
        public string BitmapFile
        {
            get
            {
                return m_BmpFile;
            }
            set
            {
                m_BmpFile = value;
            }
        }

        private string m_CeBmpFile = "";
        private byte[] m_RgnData = null;
        public string CeBitmapFile
        {
            get
            {
                return m_CeBmpFile;
            }
            set
            {
                m_CeBmpFile = value;
                // An empty name returns before any frame or timer setup.
                if (m_CeBmpFile == "") return;

                string tmpStr = "";

                byte[] mBits = null;
                byte[] Data = null;
                // 定义显示图片:
                FrameCnt = HostBand.FrameCnt;
                if (FrameCnt == 0) FrameCnt = 1;
                CanAnimate = FrameCnt > 1;
                if (CanAnimate)
                {
                    Data = (byte[])NetToolKit.ResourceManager.LoadResource(ResourceManager.ResourceFolder, "Picture", m_CeBmpFile, "DelayData", typeof(byte[]));
                    Delays = new int[FrameCnt];
                    for (int FrameIdx = 0; FrameIdx < FrameCnt; FrameIdx++)
                    {
                        if (Data != null)
                            Delays[FrameIdx] = BitConverter.ToInt32(Data, FrameIdx * 4) * 10;
                        if (Delays[FrameIdx] == 0) Delays[FrameIdx] = 100;
                    }
                }
                if (CanAnimate)
                {
                    GifMs = new MemoryStream[FrameCnt];
                    tmpStr = "BmpFile";
                    for (int FrameIdx = 0; FrameIdx < FrameCnt; FrameIdx++)
                    {
                        if (FrameCnt > 1)
                            tmpStr = "BmpFile" + FrameIdx.ToString();
                        // Frame resources are named BmpFile0, BmpFile1 and so on; a missing frame
                        // leaves a null stream in that slot.
                        mBits = (byte[])NetToolKit.ResourceManager.LoadResource(ResourceManager.ResourceFolder, "Picture", m_CeBmpFile, tmpStr, typeof(byte[]));
                        if (mBits != null)
                            GifMs[FrameIdx] = new MemoryStream(mBits);
                    }
                    //Finally, Avoid read into memory repeatedly:
                    LampBase Lamp = Ctrl as LampBase;
                    if (Lamp != null && Lamp.Circle)
                    {
                        IsCircle = true;
                        GifBmps = new Bitmap[FrameCnt];
                    }
                }

                if (CanAnimate)
                {
                    // Animation starts as soon as the picture is set, using the first frame's
                    // delay.
                    GifTimer = new Timer();
                    GifTimer.Interval = Delays[0];
                    GifTimer.Tick += new System.EventHandler(GifTimer_Tick);
                    GifTimer.Enabled = true;
                }
            }
        }

        public int FrameCnt = 0;
        private bool IsCircle = false;
        private int FrameIdx = 0;
        private bool CanAnimate = false;

        private Bitmap MyBitmap=null;
        /// <summary>
        /// Loads the picture lazily. Animated pictures decode the current frame from its stream;
        /// still pictures load "&lt;ResourceFolder&gt;\&lt;name&gt;_BmpFile" once and reuse the
        /// cached Bitmap. If the file does not exist, MyBitmap stays null and DrawBmp draws
        /// nothing.
        /// </summary>
        public void PageActive()
        {
            //If GIF file, Use MemoryStream
            //If other format file, Dispose if result of AvailableRAM
            //below the specified threshold.
            if (MyBitmap == null)
            {
                if (CanAnimate && GifMs != null)
                    MyBitmap = new Bitmap(GifMs[FrameIdx]);
                else
                {
                    StringBuilder sb = new StringBuilder(ResourceManager.ResourceFolder);
                    sb.Append("\\");
                    sb.Append(m_CeBmpFile);
                    sb.Append("_BmpFile");
                    if (!BmpFiles.Contains(sb.ToString()))
                    {
                        if (File.Exists(sb.ToString()))
                        {
                            // Read through File, which takes the backslash path under Mono
                            // (MONO_IOMAP); GDI+ opening the file itself does not.
                            MyBitmap = new Bitmap(new MemoryStream(File.ReadAllBytes(sb.ToString())));
                            BmpFiles.Add(sb.ToString());
                            Bmps.Add(MyBitmap);
                        }
                    }
                    else 
                    {
                        BmpIdx = BmpFiles.IndexOf(sb.ToString());
                        MyBitmap = Bmps[BmpIdx];
                    }
                }
            }
            if (GifTimer!=null)
                GifTimer.Enabled = true;
        }


        int BmpIdx = -1;
        //Restore memory, when page deactive...
        public void PageDeactive()
        {
            //if Gif, Use Stop and Resume Animate.
            if (GifTimer != null)            
                GifTimer.Enabled = false;
            //
            if (!(AvailableRam() < 0.2 || GlobalFunctions.GetPlatformType() == "SMDK6410")) return;
            if (MyBitmap == null) return;

            // The entry is removed from the shared cache, so a later PageActive reloads the file.
            // Only an animation frame, which this control owns, is disposed here: a still picture
            // comes from the cache and other controls may still show it.
            BmpIdx = Bmps.IndexOf(MyBitmap);
            if (BmpIdx >= 0)
            {
                Bmps.RemoveAt(BmpIdx);
                BmpFiles.RemoveAt(BmpIdx);
            }
            else if (CanAnimate)
                MyBitmap.Dispose();
            MyBitmap=null;
        }
        
        // Monitor free memory
        public struct MEMORYSTATUS
        {
            public uint dwLength;          // sizeof(MEMORYSTATUS)
            public uint dwMemoryLoad;      // percent of memory load
            public uint dwTotalPhys;       // bytes of physical memory
            public uint dwAvailPhys;       // free physical memory bytes
            public uint dwTotalPageFile;   // bytes of paging file
            public uint dwAvailPageFile;   // free bytes of paging file
            public uint dwTotalVirtual;    // user bytes of address space
            public uint dwAvailVirtual;    // free user bytes
        }

        /// <summary>
        /// Returns free physical memory as a fraction from 0 to 1. For example, 12 MB free out of
        /// 64 MB gives 0.1875, which is under the 0.2 threshold.
        /// </summary>
        public static double AvailableRam()
        {
            // Instantiate structure...
            MEMORYSTATUS mem = new MEMORYSTATUS();
            // Call GMS to fill structure...
            GlobalMemoryStatus(ref mem);
            return (double)mem.dwAvailPhys / (double)mem.dwTotalPhys;
        }


        private bool m_Transparent = false;
        public bool Transparent
        {
            get
            {
                return m_Transparent;
            }
            set
            {
                m_Transparent = value;
            }
        }

        private MyColor m_TransColor = new MyColor(Color.Transparent);
        public MyColor TransparentColor
        {
            get
            {
                return m_TransColor;
            }
            set
            {
                m_TransColor = value;
            }
        }

        private PictureBox.ImageLayouts m_ImgLayout = PictureBox.ImageLayouts.None;
        public PictureBox.ImageLayouts ImageLayout
        {
            get
            {
                return m_ImgLayout;
            }
            set
            {
                m_ImgLayout = value;
            }
        }

        public void OnPaint(Graphics g)
        {
            // A transparent BackColor is replaced permanently by the parent form's color, so later
            // paints see the form color.
            if (Ctrl.BackColor == Color.Transparent)
                Ctrl.BackColor = ((Control)Ctrl.ParentFm).BackColor;
            if (MyBitmap == null) return;
            DrawAll(g, MyBitmap);
        }

        private void DrawAll(Graphics g, Bitmap bmp)
        {
            // Default key color for transparent drawing. On SMDKC100, when the registry Version
            // value is 0, a different key is used.
            Color transColor = Color.FromArgb(8, 8, 8);
            //示波式样Lamp显示时使用
            if (GlobalFunctions.GetPlatformType() == "SMDKC100")
            {
                if (DataStore.GlobalFunctions.GetRegistryValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\BC\\StartUp", "Version", 0) == 0)
                    transColor = Color.FromArgb(10, 10, 10);
            }

            // WMF pictures are keyed into the whole CtrlRect and ignore ImageLayout.
            if (Path.GetExtension(BitmapFile) == ".wmf")
                DrawTransparentImage(bmp, Ctrl.CtrlRect, g, transColor);
            else
            {
                DestRect = GetDestRect();

                // 如果是位图的话，则可自定应该透明颜色为灰阶值
                if (Transparent && FrameCnt == 1)
                { // 允许自定义透明色
                    Color transColorTmp = TransparentColor.TransColor;
                    if (TransparentColor.TransColor == Color.Transparent)
                        transColorTmp = transColor;
                    DrawTransparentImage(bmp, DestRect, g, transColorTmp);
                }
                else
                {
                    if (HostBand.BackColor == Color.Transparent && FrameCnt == 1)
                        DrawTransparentImage(bmp, DestRect, g, transColor);
                    else
                    {
                        LampBase Lamp = Ctrl as LampBase;
                        // Circle lamps are keyed with RegionKeyColor whatever their frame count.
                        if ((Lamp != null) && Lamp.Circle)
                            DrawTransparentImage(bmp, DestRect, g, NetToolKit.GlobalFunctions.RegionKeyColor);
                        else
                        {
                            int SrcStartX = 0;
                            int SrcStartY = 0;
                            int SrcWidth = bmp.Width;
                            int SrcHeight = bmp.Height;

                            // Center crops the source evenly: a 200-pixel-wide picture in a
                            // 150-pixel-wide control starts at x = 25 and takes 150 pixels. None
                            // keeps the top-left part, and Stretch scales the whole source.
                            if (ImageLayout == PictureBox.ImageLayouts.Center)
                            {
                                if (SrcWidth > Ctrl.Width)
                                {
                                    SrcStartX = (SrcWidth - Ctrl.Width) / 2;
                                    SrcWidth = Ctrl.Width;
                                }

                                if (SrcHeight > Ctrl.Height)
                                {
                                    SrcStartY = (SrcHeight - Ctrl.Height) / 2;
                                    SrcHeight = Ctrl.Height;
                                }
                            }
                            else if (ImageLayout == PictureBox.ImageLayouts.None)
                            {
                                if (SrcWidth > Ctrl.Width)
                                    SrcWidth = Ctrl.Width;

                                if (SrcHeight > Ctrl.Height)
                                    SrcHeight = Ctrl.Height;

                                DestRect.Width = SrcWidth;
                                DestRect.Height = SrcHeight;
                            }

                            g.DrawImage(bmp, DestRect, new Rectangle(SrcStartX, SrcStartY, SrcWidth, SrcHeight), GraphicsUnit.Pixel);
                        }
                    }
                }
            }
        }

        public void DrawBmp(Graphics g)
        {
            if (MyBitmap == null) return;
            DrawAll(g, MyBitmap);
        }

        public void UpdateRegion()
        {
        }

        public static void DrawTransparentImage(Bitmap bmp, Rectangle destRect, Graphics g)
        {
            // The top-left pixel's color becomes the key color.
            DrawTransparentImage(bmp, destRect, g, bmp.GetPixel(0, 0));
        }

        public static void DrawTransparentImage(Bitmap bmp, Rectangle destRect, Graphics g, Color transparencyColor)
        {
            ImageAttributes imageAttr = new ImageAttributes();
            // Equal low and high keys make exactly one color transparent.
            imageAttr.SetColorKey(transparencyColor, transparencyColor);
            Rectangle srcRect = new Rectangle(0, 0, bmp.Width, bmp.Height);
            g.DrawImage(bmp, destRect,
                        0, 0, bmp.Width, bmp.Height,				// Source rectangle.
                        GraphicsUnit.Pixel, imageAttr);
        }

        public static void DrawTransparentImage(Bitmap bmp, Rectangle destRect, Rectangle srcRect, Graphics g, Color transparencyColor)
        {
            ImageAttributes imageAttr = new ImageAttributes();
            imageAttr.SetColorKey(transparencyColor, transparencyColor);
            g.DrawImage(bmp, destRect,
                        srcRect.Left, srcRect.Top, srcRect.Width, srcRect.Height,				// Source rectangle.
                        GraphicsUnit.Pixel, imageAttr);
        }

        /// <summary>
        /// Returns the target rectangle in parent-form coordinates. Every layout except Stretch
        /// reads MyBitmap's size, so MyBitmap must not be null.
        /// </summary>
        private Rectangle GetDestRect()
        {
            Rectangle DestRect;

            if (ImageLayout == PictureBox.ImageLayouts.Stretch)
            {
                DestRect = Ctrl.ClientRectangle;
            }
            else
            {
                int DestStartX = 0;
                int DestStartY = 0;
                int DestWidth = MyBitmap.Width;
                int DestHeight = MyBitmap.Height;

                if (ImageLayout == PictureBox.ImageLayouts.Center)
                {
                    // A smaller picture is centered; a larger one is clipped to the control size,
                    // matching the source crop in DrawAll.
                    if (Ctrl.Width > DestWidth)
                        DestStartX = (Ctrl.Width - DestWidth) / 2;
                    else
                        DestWidth = Ctrl.Width;

                    if (Ctrl.Height > DestHeight)
                        DestStartY = (Ctrl.Height - DestHeight) / 2;
                    else
                        DestHeight = Ctrl.Height;
                }

                DestRect = new Rectangle(DestStartX, DestStartY, DestWidth, DestHeight);
            }

            LampBase Lamp = Ctrl as LampBase;

            if (ImageLayout == PictureBox.ImageLayouts.Stretch)
            {
                // Stretch leaves room for lamp borders: 1 pixel per side for FixedSingle and 2 for
                // Fixed3D.
                if ((Lamp != null) && (Lamp.BorderStyle == BorderStyle.FixedSingle))
                    DestRect = new Rectangle(DestRect.Left + 1, DestRect.Top + 1, DestRect.Width - 2, DestRect.Height - 2);
                else if ((Lamp != null) && (Lamp.BorderStyle == BorderStyle.Fixed3D))
                    DestRect = new Rectangle(DestRect.Left + 2, DestRect.Top + 2, DestRect.Width - 4, DestRect.Height - 4);
            }

            // Drawing happens on the parent form's Graphics, so the rectangle is shifted by the
            // control's position.
            DestRect.Offset(Ctrl.CtrlPos.X, Ctrl.CtrlPos.Y);
            return DestRect;
        }


        /// <summary>
        /// Each tick decodes the frame at FrameIdx, replacing the previous bitmap, and paints it
        /// straight onto the parent form. IsDrawingGif is true only during DrawInternal.
        /// </summary>
        private void GifTimer_Tick(Object sender, EventArgs e)
        {
            //Draw Animate
            if (MyBitmap != null)
                MyBitmap.Dispose();
            MyBitmap = new Bitmap(GifMs[FrameIdx]);

            Graphics g = ((Control)Ctrl.ParentFm).CreateGraphics();
            Ctrl.IsDrawingGif = true;
            Ctrl.DrawInternal(g);
            Ctrl.IsDrawingGif = false;
            g.Dispose();

            // The interval is set to the delay of the frame just shown, before the index advances
            // and wraps to 0.
            GifTimer.Interval = Delays[FrameIdx];
            FrameIdx++;
            if (FrameIdx >= FrameCnt)
                FrameIdx = 0;
        }



        public void PauseGif()
        {
            // The timer exists only when the picture has more than one frame.
            if (CanAnimate)
                GifTimer.Enabled = false;
        }

        public void ResumeGif()
        {
            if (CanAnimate)
                GifTimer.Enabled = true;
        }


        /// <summary>
        /// Closes the frame streams, detaches and disposes the timer, then disposes the current
        /// bitmap when it is an animation frame (a still picture is shared through the cache).
        /// </summary>
        public void Dispose()
        {
            //Dispose Gif...
            if (GifMs != null)
            {
                for (int i = 0; i < GifMs.Length; i++)
                {
                    if (GifMs[i] != null)
                    {
                        GifMs[i].Close();
                        GifMs[i] = null;
                    }
                }
                GifMs = null;
            }
            if (GifTimer != null)
            {
                GifTimer.Tick -= new System.EventHandler(GifTimer_Tick);
                GifTimer.Dispose();
                GifTimer = null;
            }
            if (MyBitmap != null)
            {
                if (CanAnimate)
                    MyBitmap.Dispose();
                MyBitmap = null;
            }
        }
    }
}
