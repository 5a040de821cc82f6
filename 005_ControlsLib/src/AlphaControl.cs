using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DataStore;




namespace ControlsLib
{
	/// <summary>
	/// Summary description for AlphaControl.
	/// </summary>
	/// 
	
	public class AlphaControl : BcBase
	{

		/// <summary>
		/// These are exports of NativeTool.dll for text drawn vertically. The measure calls return
		/// the size through the ref X and Y arguments.
		/// </summary>
		[DllImport("NativeTool.dll", CharSet=CharSet.Unicode, EntryPoint="DrawVertString")]
		unsafe public static extern void DrawVertString(string Str, System.IntPtr hDC, int X, int Y);

		[DllImport("NativeTool.dll", CharSet=CharSet.Unicode, EntryPoint="CreateVertFont")]
		unsafe public static extern void CreateVertFont();

		[DllImport("NativeTool.dll", CharSet=CharSet.Unicode, EntryPoint="MeasureString")]
		unsafe public static extern void _MeasureString(string Str, System.IntPtr hDC, ref int X, ref int Y);


		[DllImport("NativeTool.dll", CharSet=CharSet.Unicode, EntryPoint="DrawVertString_1")]
        unsafe public static extern void DrawVertString_1(int Idx, string Str, System.IntPtr hDC, int X, int Y, int R, int G, int B);

		[DllImport("NativeTool.dll", CharSet=CharSet.Unicode, EntryPoint="CreateVertFont_1")]
        unsafe public static extern void CreateVertFont_1(int Idx, string Name, int Size);

        [DllImport("NativeTool.dll", CharSet = CharSet.Unicode, EntryPoint = "MeasureString_1")]
        unsafe public static extern void _MeasureString_1(int Idx, string Str, System.IntPtr hDC, ref int X, ref int Y);


        bool _visible = true;
        public override bool Visible
        {
            get
            {
                return _visible;
            }

            set
            {
                // Setting the same value causes no repaint.
                if (_visible == value) return;

                _visible = value;

                // A hidden element skips Refresh, so its area is invalidated here for the page to
                // repaint what lies behind it.
                if (!_visible)
                {
                    if (this.ParentFm != null && IsAlpha)
                        this.ParentFm.Invalidate(this.CtrlRect);
                    else
                        base.Invalidate();
                }

                Refresh();
            }
        }

        bool _isalpha = true;
		public AlphaControl()
		{
			this._IsAlphaControl = true;
			this.IsAlpha = true;
		}

		
		public override bool IsAlpha
		{
			get{return _isalpha; }
			set
			{
				_isalpha = value;
				// An alpha element is painted by its page, so its own window is hidden for as long
				// as IsAlpha is true.
				this.ControlVisible = ! _isalpha;
			}
		}

		

		public new int Left
		{
			get
			{
				return base.Left;
			}

			set
			{
				this.Location = new Point(value, this.Location.Y);
			}
		}

		public new int Top
		{
			get
			{
				return base.Top;
			}

			set
			{
				this.Location = new Point(this.Location.X, value);
			}
		}

		public new int Width
		{
			get
			{
				return base.Width;
			}

			set
			{
				this.Size = new Size(value, this.Height);
			}
		}

		public new int Height
		{
			get
			{
				return base.Height;
			}

			set
			{
				this.Size = new Size(this.Width, value);
			}
		}

		Rectangle OldBounds;
		public new Point Location
		{
			get
			{
				return base.Location;
			}
			set
			{
				// The old area is invalidated before the move, so the page repaints the spot the
				// element leaves behind.
				this.OldBounds = GetBounds();

				if( this.ParentFm != null)
					this.ParentFm.Invalidate(OldBounds);

				base.Location = new Point(value.X, value.Y);
			}
		}

		Size OldSize;
		public new Size Size
		{
			get
			{
				return base.Size;
			}
			set
			{
				// As in Location, the old area is invalidated before resizing, so a shrink leaves
				// no stale pixels.
				this.OldBounds = GetBounds();

				if( this.ParentFm != null)
					this.ParentFm.Invalidate(OldBounds);

				base.Size = new Size(value.Width, value.Height);
			}
		}

		public Rectangle GetBounds()
		{
			return new Rectangle(base.Bounds.X, base.Bounds.Y,
				base.Bounds.Width, base.Bounds.Height);
		}


		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				bool Ret = (base.Text == value);

				if( Ret) return;

				// Once properties are initialised, a text change marks the layout as changed.
				// Before that, the flag is left as it is.
				Ret = IsLayoutChanged || ! m_PropInited;
				if( ! Ret) IsLayoutChanged = true;

				base.Text = value;

				this.Refresh();
			}
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				// SystemColors.Control is replaced by the fixed colour (236, 233, 216), so the
				// element looks the same whatever the system theme. Assigning Control twice then
				// hits the equality check and causes no repaint.
				if( value == SystemColors.Control)
					value = Color.FromArgb(236, 233, 216);

				if( base.BackColor == value)
					return;
				
				base.BackColor = value;

				this.Refresh();
			}
		}

		public override void Refresh()
		{
			if( ! Visible) return;

			// A control with its own window (not alpha) repaints that window.
			if( this.ParentFm != null && IsAlpha)
			{
				// Direct drawing paints this element onto the page surface at once. Transparent
				// elements, MyPicture, and elements without direct drawing instead invalidate
				// their area, so the page repaints what lies behind them first.
				if (this.m_DirectDraw && BackColor != Color.Transparent  && Visible && (this as MyPicture) == null)
				{
					Graphics gx = ParentFm.CreateGraphics();

					if (!CtrlRect.IsEmpty)
						Draw(gx);
					gx.Dispose();
				}
				else
				  ParentFm.Invalidate(this.CtrlRect);
			}
			else
				base.Invalidate();
		}

		public Graphics alpha_gx = null;
		public override void DrawInternal(Graphics gx)
		{
			if( _visible)
			   Draw(gx);
			// The graphics of the last page paint and the current bound tag value are recorded
			// even when the element is hidden.
			alpha_gx = gx;
			if (ValueTagIdx >= 0)
				OldValue = DataStore.GlobalFunctions.Tags[ValueTagIdx].ValueDouble;


		}

		public virtual void Draw(Graphics gx)
		{
			
		}

		bool CtrlHit = false;
		public override bool HitTest(int x, int y)
		{

			// The result is kept in CtrlHit, and Parent_Click reads it, so a click only fires
			// after a mouse move, down or up has hit-tested the same spot. A hit also raises the
			// global HitTest flag, which is never cleared here.
			CtrlHit = CtrlRect.Contains(x, y);

			if( CtrlHit)
				GlobalFunctions.HitTest = true;

			return CtrlHit;
		}

		

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);

			if( this.ParentFm == null)	
			{
				this.ParentFm = GlobalClass.GetPageParent(this);
				if( this.ParentFm != null)
				   	this.ParentFm.OnActivated += new ScreenFm.ActivateDelegate(ParentFm_OnActivated);
			}

			if( this.Parent == null) return;

			



			// The element has no visible window of its own to receive input, so it listens to its
			// parent's mouse events and filters them with HitTest.
			this.Parent.Click += new System.EventHandler(this.Parent_Click);
			this.Parent.DoubleClick += new System.EventHandler(this.Parent_DoubleClick);
			this.Parent.MouseDown += new MouseEventHandler(this.Parent_MouseDown);
			this.Parent.MouseUp += new MouseEventHandler(this.Parent_MouseUp);
			this.Parent.MouseMove += new MouseEventHandler(this.Parent_MouseMove);
		}

		public static Control HitControl = null;
		internal ScreenFm PageFm = null;

		public override void SetParent(ScreenFm Fm)
		{
			if( this.ParentFm == null)	
			{

				this.ParentFm = Fm;
				if( this.ParentFm != null)
					this.ParentFm.OnActivated += new ScreenFm.ActivateDelegate(ParentFm_OnActivated);
			}

			Initialize();

			// ParentFm is used without a check from here on, so either Fm or an already set
			// ParentFm must be non-null. Each handler is attached to the form only once, also when
			// OnParentChanged has attached it already or this is called again.
			this.ParentFm.Click -= new System.EventHandler(this.Parent_Click);
			this.ParentFm.Click += new System.EventHandler(this.Parent_Click);
			this.ParentFm.DoubleClick -= new System.EventHandler(this.Parent_DoubleClick);
			this.ParentFm.DoubleClick += new System.EventHandler(this.Parent_DoubleClick);
			this.ParentFm.MouseDown -= new MouseEventHandler(this.Parent_MouseDown);
			this.ParentFm.MouseDown += new MouseEventHandler(this.Parent_MouseDown);
			this.ParentFm.MouseUp -= new MouseEventHandler(this.Parent_MouseUp);
			this.ParentFm.MouseUp += new MouseEventHandler(this.Parent_MouseUp);
			this.ParentFm.MouseMove -= new MouseEventHandler(this.Parent_MouseMove);
			this.ParentFm.MouseMove += new MouseEventHandler(this.Parent_MouseMove);

		}

		void ParentFm_OnActivated()
		{
			this.CanUpdate = true;
		}

		private void Parent_Click(object sender, System.EventArgs e)
		{
			bool Ret = GlobalFunctions.ShutDownFlag ||
				! this.Visible || ! this.Enabled || ! CtrlHit;

			if( Ret)return;

			// Only the element recorded in HitControl gets the click, so overlapping elements
			// under the cursor do not all fire.
			if( HitControl == this)
				AlphaClick(this, e);
		}

		private void Parent_DoubleClick(object sender, System.EventArgs e)
		{
			// A double click is handled exactly like a click.
			Parent_Click(sender, e);
		}

		private void Parent_MouseMove(object sender, MouseEventArgs e)
		{

			if( this.Visible && this.Enabled
				&& this.HitTest(e.X, e.Y))
			{
				AlphaMouseMove(this, e);
			}

		}

		private void Parent_MouseUp(object sender, MouseEventArgs e)
		{
			if( ! GlobalFunctions.ShutDownFlag
				&& this.Visible && this.Enabled && HitTest(e.X, e.Y))
			{
				AlphaMouseUp(this, e);
			}

		}

		private void Parent_MouseDown(object sender, MouseEventArgs e)
		{
			// On a page form, mouse down goes only to HitControl; under any other parent, every
			// element that is hit receives it.
			if( ! GlobalFunctions.ShutDownFlag &&
				this.Visible && this.Enabled && HitTest(e.X, e.Y) &&
				(! ParentIsFm() || this == HitControl))
			{
				AlphaMouseDown(this, e);
			}
		}

		internal virtual void AlphaClick(object sender, System.EventArgs e)
		{	
			this.OnClick(e);

				
		}

		internal virtual void AlphaMouseDown(object sender, MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}

		internal virtual void AlphaMouseUp(object sender, MouseEventArgs e)
		{
			this.OnMouseUp(e);		
		}

		internal virtual void AlphaMouseMove(object sender, MouseEventArgs e)
		{
			this.OnMouseMove(e);
				
		}


		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);

			
			// The position is recomputed before repainting, so the new size is drawn in the right
			// place.
			UpdatePosition();

			this.Refresh();
		}



	}
}
