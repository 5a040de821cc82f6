using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using System.Collections.Generic;

namespace ControlsLib
{
    /// <summary>
    /// Two-layer drawing. The static layer (back color, static parts, bevel) is redrawn only when
    /// flagged. The dynamic parts are drawn over a copy of it on every call, then the result is
    /// copied to CtrlPos.
    /// </summary>
    public abstract class Widget : AlphaControl
    {
        private Bitmap staticLayer;
        private Bitmap buffer;
        private System.Drawing.SolidBrush BackBrush;
        private MyFont m_Font;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (buffer != null)
            {
                buffer.Dispose();
                buffer = null;
            }
            if (staticLayer != null)
            {
                staticLayer.Dispose();
                staticLayer = null;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        private System.ComponentModel.IContainer components = null;
        private bool updateStatic = true;
        private Bevel bevel = new Bevel(BevelStyle.None, false, false);
        /// <summary>
        /// Matching is on the exact runtime type, so subclasses of these types are not found. Each
        /// listed type must be a ValuePresenter (ValueTypes) or a SwitchBase (CheckTypes), or the
        /// cast below yields null.
        /// </summary>
        private List<Type> ValueTypes = new List<Type>(new Type[]{
            typeof(Dial),
            typeof(Level),
            typeof(Meter),
            typeof(Slider),
            typeof(Dial),
            typeof(Thermometer)
            });
        private List<Type> CheckTypes = new List<Type>(new Type[]
        {
            typeof(Switch),
            typeof(Toggle)
        });
        protected Widget()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the bevel for the widget.
        /// </summary>
        /// <value>A <b>Bevel</b> object specifying the size and appearance of the widget's bevel.</value>
        public Bevel Bevel
        {
            get
            {
                return bevel;
            }
            set
            {
                bevel = value;
                InvalidateStatic();
            }
        }

        /// <summary>
        /// Gets the work area for the widget. This is the area enclosed by the bevel (if there is one).
        /// </summary>
        /// <value>A <b>Rectangle</b> describing the work area.</value>
        protected virtual System.Drawing.Rectangle WorkRectangle
        {
            get
            {
                // For example, a 100x100 widget with margin 5 gives (5,5,90,90).
                System.Drawing.Rectangle result = new System.Drawing.Rectangle(0, 0, this.Size.Width, this.Size.Height);
                int margin = bevel.GetMargin();
                result.Inflate(-margin, -margin);
                return result;
            }
        }

        /// <summary>
        /// Gets the default size of the control when added to a form.
        /// </summary>
        /// <value>A <b>Size</b> structure containing the default width (100 pixels) and height (100 pixels) of the control.</value>
        protected virtual System.Drawing.Size DefaultControlSize
        {
            get
            {
                return new System.Drawing.Size(100, 100);
            }
        }

        /// <summary>
        /// Draws the static layer.
        /// </summary>
        protected virtual void DrawStatic(System.Drawing.Graphics g)
        {
        }

        protected virtual void DrawDynamic(System.Drawing.Graphics g)
        {
        }

        /// <summary>
        /// Invalidates the widget's static layer, causing it to be redrawn.
        /// </summary>
        protected void InvalidateStatic()
        {
            updateStatic = true;
            this.UpdateControl();
        }

        /// <summary>
        /// Draws the widget's bevel.
        /// </summary>
        /// <param name="g">a <b>Graphics</b> object.</param>
        protected virtual void DrawBevel(System.Drawing.Graphics g)
        {
            // Size minus one keeps the right and bottom bevel edges inside the bitmap.
            bevel.Draw(g, new System.Drawing.Rectangle(0, 0, Size.Width - 1, Size.Height - 1));
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawAll(pe.Graphics);
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            DrawAll(gx);
        }
        /// <summary>
        /// Performs a repaint. Invalidates the current static layer, then refreshes the control.
        /// </summary>
        public void UpdateStatic()
        {
            updateStatic = true;
            this.Refresh();
        }
        /// <summary>
        /// Draws the current state of the widget.
        /// </summary>
        public void DrawAll(Graphics g)
        {
            // Both bitmaps are recreated whenever their size differs from the control's size.
            if (buffer == null || buffer.Width != Width || buffer.Height != Height)
            {
                if (buffer != null)
                    buffer.Dispose();
                buffer = new Bitmap(Width, Height);
            }
            if (staticLayer == null || staticLayer.Width != Width || staticLayer.Height != Height)
            {
                if (staticLayer != null)
                    staticLayer.Dispose();
                staticLayer = new Bitmap(Width, Height);
                updateStatic = true;
            }
            if (updateStatic)
            {
                Graphics sg = Graphics.FromImage(staticLayer);
                BackBrush = GlobalFunctions.GetBrush(BackColor);
                sg.FillRectangle(BackBrush, 0, 0, Width, Height);
                DrawStatic(sg);
                // The bevel is drawn last so it lies over the static content.
                DrawBevel(sg);
                sg.Dispose();
                updateStatic = false;
            }
            Graphics bg = Graphics.FromImage(buffer);
            bg.DrawImage(staticLayer, 0, 0);
            DrawDynamic(bg);
            bg.Dispose();
            // A null g builds both layers without drawing to the screen; PropertiesInited uses
            // this to pre-render.
            if(g!=null)
                g.DrawImage(buffer, CtrlPos.X, CtrlPos.Y);
        }

        private static bool validated = false;
        /// <summary>
        /// Left empty: the buffer covers the whole control, so erasing first would only flash the
        /// background.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnResize(EventArgs e)
        {
            InvalidateStatic();
            base.OnResize(e);
        }

        /// <summary>
        /// Math.Round on decimal rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        protected int Round(decimal value)
        {
            return (int)Math.Round(value, 0);
        }
        //////////////////////
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                // Only a real change forces the static layer to redraw.
                if (base.BackColor != value)
                {
                    base.BackColor = value;
                    InvalidateStatic();
                }
            }
        }
        public MyFont TextFont
        {
            get { return m_Font; }
            set { m_Font = value; }
        }
        public override void CreateFont()
        {
            base.CreateFont();
            InvalidateStatic();
        }
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            // ParentFm must be set by now.
            this.ParentFm.OnDeactivated += new ScreenFm.DeActivateDelegate(ParentFm_OnDeactivated);
            DrawAll(null);
        }

        void ParentFm_OnDeactivated()
        {
        }

        /// <summary>
        /// A touch clears UpdateCnt and stops updates; the waiting restarts from zero on release.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            UpdateCnt = 0;
            CanUpdate = false;
            StartWait = false;
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            UpdateCnt = 0;
            StartWait = true;
        }
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
        }
        public override void WriteTag()
        {
            if (_TagBinding.TagBinding != "")
            {
                if (ValueTypes.Contains(GetType()))
                    GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, (double)(this as ValuePresenter).Value);
                else if (CheckTypes.Contains(GetType()))
                    GlobalFunctions.CallSysFunc(this, "WriteTag", ValueTagIdx, (this as SwitchBase).fValue);
            }
            // Without a binding, a pending change raises the change event once and clears the
            // flag.
            if (_TagBinding.TagBinding == "")
            {
                if (m_bChanged)
                {
                    m_bChanged = false;
                    OnChange_Base();
                }
            }
        }
    }
}
