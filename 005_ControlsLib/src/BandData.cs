using System;
using System.Windows.Forms;
using System.Drawing;
using NetToolKit;
using System.IO;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Appearance for one state of a state-driven control, plus the bitmap control that draws it
    /// for that state.
    /// </summary>
    public class BandData : IDisposable
    {			
        public BcBase Ctrl = null;
        public BitmapCtrl BmpCtrl = null;
        private int _frameCnt = 0;
        public BandData()
        {
        }
        /// <summary>
        /// Creates the bitmap control only on the first call. Later calls keep the first Ctrl and
        /// change nothing. Bitmap settings are copied at this moment, and these setters do not pass
        /// later changes on to BmpCtrl.
        /// </summary>
        public void InitBmpCtrl(BcBase Ctrl)
        {
            if(BmpCtrl == null)
            {
                this.Ctrl = Ctrl;
                BmpCtrl = new BitmapCtrl(Ctrl);
                BmpCtrl.HostBand = this;
                BmpCtrl.BitmapFile = this.BitmapFile;
                BmpCtrl.FrameCnt = this.FrameCnt;
                BmpCtrl.Transparent = this.Transparent;
                BmpCtrl.TransparentColor = this.TransparentColor;
                BmpCtrl.ImageLayout = this.ImageLayout;
                BmpCtrl.CeBitmapFile = this.CeBitmapFile;
                // Starts paused; UpdateBand resumes it.
                BmpCtrl.PauseGif();
            }
        }
        public int FrameCnt
        {
            get
            {
                return _frameCnt;
            }
            set
            {
                _frameCnt = value;
            }
        }
        public enum Flips
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            /// <summary>
            /// Both is 3, the two flag bits combined.
            /// </summary>
            Both = Horizontal | Vertical
        }
        private int m_No = 0;
        private double m_Value = 0.0;
        private Color m_BackColor = Color.FromArgb(236, 233, 216);
        private Color m_ForeColor = Color.Black;
        private Color m_FillColor = Color.Black;
        private string m_Text = "";
        private bool m_Visible = true;
        private bool m_Blink = false;
        private Color m_BlinkColor = Color.Pink;
        // Bitmap
        private string m_BmpFile = "";
        private string _sourceFile = "";
        private bool m_Transparent = false;
        private MyColor m_TransColor = new MyColor(Color.Transparent);
        private PictureBox.ImageLayouts m_ImgLayout = PictureBox.ImageLayouts.None;
        private Flips m_Flip = Flips.None;
        private int m_Rotate = 0;
        private string m_CeBmpFile = "";
        private MemoryStream Stm = null;

        public int No
        {
            get
            {
                return m_No;
            }
            set
            {
                m_No = value;
            }
        }
        public double Value
        {
            get
            {
                return m_Value;
            }
            set
            {
                m_Value = value;
            }
        }
        public Color BackColor
        {
            get
            {
                return m_BackColor;
            }
            set
            {
                // SystemColors.Control is stored as the fixed colour 236,233,216, the same as the
                // default. The stored colour therefore does not follow the system colour.
                if(value == SystemColors.Control) value = Color.FromArgb(236, 233, 216);
                m_BackColor = value;
            }
        }
        public Color ForeColor
        {
            get
            {
                return m_ForeColor;
            }
            set
            {
                m_ForeColor = value;
            }
        }
        public Color FillColor
        {
            get
            {
                return m_FillColor;
            }
            set
            {
                m_FillColor = value;
            }
        }
        public string Text
        {
            get
            {
                return m_Text;
            }
            set
            {
                m_Text = value;
            }
        }
        public bool Visible
        {
            get
            {
                return m_Visible;
            }
            set
            {
                m_Visible = value;
            }
        }
        public bool Blink
        {
            get
            {
                return m_Blink;
            }
            set
            {
                m_Blink = value;
            }
        }
        public Color BlinkColor
        {
            get
            {
                return m_BlinkColor;
            }
            set
            {
                m_BlinkColor = value;
            }
        }
        public string BitmapFile
        {
            get
            {
                return m_BmpFile;
            }
            set
            {
                if(m_BmpFile != value) m_BmpFile = value;
            }
        }
        public string SourceFile
        {
            get
            {
                return _sourceFile;
            }
            set 
            {
                _sourceFile = value;
            }
        }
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
        public Flips Flip
        {
            get
            {
                return m_Flip;
            }
            set
            {
                if(m_Flip != value)
                {
                    m_Flip = value;
                }
            }
        }
        public int Rotate
        {
            get
            {
                return m_Rotate;
            }
            set
            {
                if(m_Rotate != value)
                {
                    m_Rotate = value;
                }
            }
        }
        public string CeBitmapFile 
        {
            get 
            {
                return m_CeBmpFile;
            }
            set 
            {
                m_CeBmpFile = value;
            }
        }
        public string GetCeBmpFileName()
        {
            // Empty when no bitmap is set. Otherwise it is the form name, the control name, "_"
            // and No. For example, form "Page1", control "Lamp1" and No 2 give "Page1Lamp1_2".
            // Without a ScreenFm parent the prefix is empty, giving "_2".
            if(m_BmpFile != "") return GetResourceName(this.Ctrl) + "_" + No.ToString();
            else return "";
        }
        private string GetResourceName(Control Ctrl)
        {
            ScreenFm fm = GlobalClass.GetPageParent(Ctrl);
            if(fm == null) return "";
            else return fm.Name + Ctrl.Name;
        }
        
        /// <summary>
        /// Applies this state to the control. BmpCtrl is used without a null check, so InitBmpCtrl
        /// must have run first.
        /// </summary>
        public void UpdateBand(AlphaControl Ctrl)
        {
            // Drawing-base controls take the state colour as their fill; other controls take it as
            // their background.
            if(!(Ctrl._IsDrawingBase))
                Ctrl.BackColor = this.BackColor;
            else
                (Ctrl as BcDrawingBase).FillColor = this.FillColor;
            Ctrl.ForeColor = this.ForeColor;
            // Compared before assigning, because after the assignment the old text is gone.
            if(Ctrl.Text != this.Text)
                Ctrl.IsLayoutChanged = true;
            Ctrl.Text = this.Text;
            // 如果Gif Play過程中切換頁面, 會導致gif未被停止, 進而造成再次回到此頁面時
            // 某些地方沒有被paint到, 所以需要在UpdateBand的時讓gif resume
            this.BmpCtrl.ResumeGif();
            Ctrl.Refresh();
            Ctrl.Visible = this.Visible;
        }
        public void Pause()
        {
            this.BmpCtrl.PauseGif();
        }
        public void UpdateRegion()
        {
            if(this.BmpCtrl != null)
                this.BmpCtrl.UpdateRegion();
        }
        public void DrawBmp(Graphics g)
        {
            if(BmpCtrl != null)
                BmpCtrl.DrawBmp(g);
        }
        /// <summary>
        /// Each call with Blink set swaps between the state colour and BlinkColor, so the blink
        /// rate is the call rate. A current colour equal to neither goes back to the state colour.
        /// </summary>
        public void DoBlink(BcBase Ctrl)
        {
            if(this.Blink)
            {
                BcDrawingBase dr = Ctrl as BcDrawingBase;
                if(dr != null)
                {
                    if(dr.FillColor == this.FillColor)
                        dr.FillColor = this.BlinkColor;
                    else
                        dr.FillColor = this.FillColor;
                }
                else
                {
                    if(Ctrl.BackColor == this.BackColor)
                        Ctrl.BackColor = this.BlinkColor;
                    else
                        Ctrl.BackColor = this.BackColor;
                    // Bar boxes blink their foreground as well.
                    if(Ctrl._IsBarBox)
                    {
                        if(Ctrl.ForeColor == this.ForeColor)
                            Ctrl.ForeColor = this.BlinkColor;
                        else
                            Ctrl.ForeColor = this.ForeColor;
                    }
                }
                Ctrl.m_DirectDraw = false;
            }
        }
		/// <summary>
		/// A second call does nothing. Afterwards DrawBmp and UpdateRegion do nothing, while Pause
		/// and UpdateBand still need BmpCtrl.
		/// </summary>
		public void Dispose()
		{
			if(BmpCtrl != null)
			{
				BmpCtrl.Dispose();
				BmpCtrl = null;
			}
		}
    }
}
