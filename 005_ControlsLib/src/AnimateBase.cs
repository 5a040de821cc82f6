using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using SymbolForm;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for Animate.
	/// </summary>
	public class AnimateBase : BcTransparent 
	{

		private System.ComponentModel.IContainer components = null;

        double OldValue = 0;
		private bool m_Animated = false;

		public int BandIdx = 0;

		private bool BandFound = false;
		private bool FirstTime = true;
		public  bool DoFirstTime = true;
		private BcDrawingBase dr = null;
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();

					if( Bands != null)
					{
						for(int i=0; i<Bands.Count; i++)
						{
							if( Bands[i] != null)
							{
								Bands[i].Dispose();
								Bands[i] = null;
							}
						}
						Bands = null;
					}
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		public AnimateBase()
		{
			InitializeComponent();
			dr = this as BcDrawingBase;
		}

        /// <summary>
        /// The i_ properties act on band 0, so at least one band must exist.
        /// </summary>
        public Color i_BackColor
        {
            get
            {
                return Bands[0].BackColor;
            }
            set
            {
                Bands[0].BackColor = value;
            }
        }

        public Color i_ForeColor
        {
            get
            {
                return Bands[0].ForeColor;
            }
            set
            {
                Bands[0].ForeColor = value;
            }
        }

        public Color i_FillColor
        {
            get
            {
                return Bands[0].FillColor;
            }
            set
            {
                Bands[0].FillColor = value;
            }
        }

        public string i_Text
        {
            get
            {
                return Bands[0].Text;
            }
            set
            {
                Bands[0].Text = value;
            }
        }

		public override void UpdateAnimation()
        {

			if( this._TagBinding.TagBinding == "") return;

			// Once animated, an unchanged value is skipped. The fill only triggers a repaint when
			// EnableFill is set.
			if( this.m_Animated && TagValue == this.OldValue) return;

            OldValue = TagValue;

            Animation.UpdateMovement(this, TagValue);

			Animation.UpdateSize(this, TagValue);

			if( Animation.EnableFill)
				Refresh();

			m_Animated = true;
        }

        DateTime OldSystemTime = DateTime.Now;
        double TagValue = 0;
        double OldTagValue = 0;
        bool TagValueChanged = true;

        public override void DoAnimation()
        {

            // After the first run, the bands are only re-evaluated when the value has changed and
            // a tag is bound.
            if (!DoFirstTime && (!TagValueChanged || _TagBinding.TagBinding==""))
               return;

            DoFirstTime = false;

            if (Bands.Count == 0) return;

            BandFound = false;
            int i = 0;
            if (_TagBinding.IsRuntimeDigital)
            {
                for (i = 0; i < Bands.Count; i++)
                {
                    // For a digital tag, band 0 is shown for zero and band 1 for any nonzero
                    // value.
                    if ((i == 0 && TagValue == 0) || (i == 1 && TagValue != 0)) 
                    {
                        BandFound = true;
                        break;
                    }
                }

                if (!BandFound)
                    i = 0;
            }
            else
            {
                // Bands are scanned from last down to 1, and the first one whose Value is not
                // above TagValue wins, so band Values must rise with index. With Values 0, 10 and
                // 50 and a tag of 30, band 1 is chosen. Band 0 is the fallback and its own Value
                // is never compared.
                for (i = Bands.Count - 1; i >= 1; i--)
                {
                    if (TagValue >= Bands[i].Value)
                    {
                        BandFound = true;
                        break;
                    }

                }

                if (!BandFound)
                {
                    i = 0;
                    BandFound = true;
                }

            }

            // The old band is paused before the new one takes over. FirstTime forces an update
            // even when the index has not changed.
            if (BandIdx != i || FirstTime)
            {
                FirstTime = false;

                Bands[BandIdx].Pause();
                BandIdx = i;
                Bands[i].UpdateBand(this);
            }

            TagValueChanged = false;
        }

        public void DoBlink()
        {
            if (Bands[BandIdx].Blink) Bands[BandIdx].DoBlink(this);


        }

        public override void FirstTimeUpdateBand()
        {
            // Elements with no bound tag always show band 0.
            if (Bands.Count > 0 && _TagBinding.TagBinding == "")
                Bands[0].UpdateBand(this);
        }

        public override void PropertiesInited()
        {
            if (!IsDesignMode)
            {
                if (Bands.Count > 0)
                {
                    // A transparent first band makes the whole element transparent at runtime.
                    // This happens before base initialisation runs.
                    if (Bands[0].BackColor == System.Drawing.Color.Transparent)
                        BackColor = System.Drawing.Color.Transparent;
                }
            }
            base.PropertiesInited();
        }

		protected override void OnPaint(PaintEventArgs pe)
		{
            if (Bands.Count > BandIdx)
				Bands[BandIdx].DrawBmp(pe.Graphics);

			Animation.UpdateFill(this, pe.Graphics, TagValue);

			base.OnPaint (pe);
		}

		public override void Draw(Graphics gx)
		{
            if (Bands.Count > BandIdx)
				Bands[BandIdx].DrawBmp(gx);

            if (Bands.Count > 0){
                // The fill is drawn here only for BcDrawingBase elements with a non-transparent
                // FillColor, whereas OnPaint always draws it.
                if (dr != null && dr.FillColor != System.Drawing.Color.Transparent){
			        Animation.UpdateFill(this, gx, TagValue);
                }
            }

			base.Draw (gx);
		}



		bool m_Pushed = false;

		public bool Pushed
		{
			get
			{
				return m_Pushed;
			}

			set 
			{
				m_Pushed = value;

				// Alpha elements are redrawn through the page; any other element has its frame
				// drawn directly.
				if( this.IsAlpha)
					this.Refresh();
				else
				{
					Graphics g = this.CreateGraphics();
					DrawButtonFrame(g);
					g.Dispose();
				}
			}
		}

        public override void UpdateBinding(object value)
        {

            // The value must be a boxed double. IsError is set before the change check, so it
            // updates even when the value repeats. For digital tags TagValue becomes the extracted
            // bit, while OldTagValue keeps the raw value used to detect changes.
            this.IsError = ((double)value == DataStore.GlobalFunctions.ERROR_DATA);

            if( OldTagValue != (double)value)
            {
                TagValue = (double)value;
                OldTagValue = TagValue;
                this.TagValueChanged = true;

                if (_TagBinding.IsRuntimeDigital)
                {
                    TagValue = _TagBinding.GetBitValue(TagValue);
                }
            }

            DoAnimation();
        }

		Graphics BtnG = null;

		public virtual void DrawButtonFrame(Graphics gx)
		{
			if( BtnG == null)
				BtnG = this.CreateGraphics();

			using(Pen pen = new Pen(Color.Black, 1))
			{
				// The frame sits 5 px up and left of Top and Left and is 2 px larger. For example,
				// Left 100, Top 40 and size 50x20 give a rectangle at (95, 35) of 52x22. It is
				// black when pushed and white otherwise.
				int Y = this.Top - 5;
				int X = this.Left - 5;

				if( this.Pushed)
				{
					BtnG.DrawRectangle(pen, X, Y, 
						this.Width + 2, this.Height + 2) ;
				}
				else
				{
					pen.Color = Color.White;
					BtnG.DrawRectangle(pen, X, Y, 
						this.Width + 2, this.Height + 2) ;
				}

			}

		}


		System.Collections.Generic.List<BandData> m_Bands = new System.Collections.Generic.List<global::ControlsLib.BandData>();
		public System.Collections.Generic.List<BandData> Bands
		{
			get
			{
				return m_Bands;
			}

			set
			{
				m_Bands = value;
			}
		}

		public override void SetBandsCtrl()
		{
			for(int i=0; i<Bands.Count; i++)
			{
				Bands[i].InitBmpCtrl(this);
				
			}

			if( this.ParentIsFm())
			{
				base.ParentFm.OnActivated += new ScreenFm.ActivateDelegate(fm_OnActivated);
				base.ParentFm.OnDeactivated += new ScreenFm.DeActivateDelegate(fm_OnDeactivated);
			}
		}

		private void fm_OnActivated()
		{
			if( Bands == null) return;

			for(int i=0; i<Bands.Count; i++)
			{
				Bands[i].BmpCtrl.PageActive();
				
			}

			// Page activation forces a fresh evaluation. FirstTime is only reset for bound
			// elements, so unbound ones keep the band set by FirstTimeUpdateBand.
			this.DoFirstTime = true;
			if( this._TagBinding.TagBinding != "")
				this.FirstTime = true;

			this.DoAnimation();
		}

		private void fm_OnDeactivated()
		{
			for(int i=0; i<Bands.Count; i++)
				Bands[i].BmpCtrl.PageDeactive();
		}

		Animation m_Animation = new Animation();
		public Animation Animation
		{
			get
			{
				return m_Animation;
			}
			set
			{
				m_Animation = value;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			Animation.OnResize(this);
		}
	}
}
