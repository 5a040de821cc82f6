/*
 * A chart control that draws XY curves. On every paint, whether through OnPaint or through Draw,
 * it builds a fresh XYCtrl for itself, adds one XYDrawing for each XYData in Curves using the
 * XYCtrl's m_rcBkg area, and lets the XYCtrl draw them. Once SetParent has run, Set_Timer(1000) is
 * requested and Scan_1s calls Refresh, so the curves are redrawn on that timer. X_Axis and Y_Axis
 * hold AxisData settings, and the axis and color setters invalidate the control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    [Description("Control for XY curves"), Category("ControlsLib")]
    public class XYChart : BcFontBase
    {
        #region Properties
        
        #region Include PostProperty

        #region region
        #region PropertyBehaviors
        /// <summary>
        /// The curve type. The Type setter invalidates only when the value actually changes.
        /// </summary>
        private CurveTypes m_Type = CurveTypes.XY;

        public enum CurveTypes
        {
            XY,
            Profile
        };
        #endregion;
        #endregion

        public CurveTypes Type
        {
            set
            {
                if (m_Type != value)
                {
                    m_Type = value;
                    this.Invalidate();
                }
            }
            get
            {
                return m_Type;
            }
        }

        /// <summary>
        /// The TextColor and GridColor setters invalidate on every assignment, even when the value
        /// is the same.
        /// </summary>
        private Color _TxtColor = Color.Black;
        public Color TextColor
        {
            set
            {
                _TxtColor = value;
                this.Invalidate();
            }
            get
            {
                return _TxtColor;
            }
        }

        private Color _GridColor = Color.Gray;
        public Color GridColor
        {
            set
            {
                _GridColor = value;
                this.Invalidate();
            }
            get
            {
                return _GridColor;
            }
        }

        /// <summary>
        /// Each axis starts with the AxisData defaults: 5 divisions, 2 subdivisions and a range of
        /// 0 to 100.
        /// </summary>
        private AxisData m_X = new AxisData();
        public AxisData X_Axis
        {
            set
            {
                m_X = value;
                this.Invalidate();
            }
            get
            {
                return m_X;
            }
        }

        private AxisData m_Y = new AxisData();
        public AxisData Y_Axis
        {
            set
            {
                m_Y = value;
                this.Invalidate();
            }
            get
            {
                return m_Y;
            }
        }
        #endregion
        /// <summary>
        /// Dispose disposes every entry in this list and then drops it.
        /// </summary>
        private List<XYDrawing> m_ProfileData = new List<XYDrawing>();
        private List<XYData> m_Curves = new List<XYData>();
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region constructors
        /// <summary>
        /// Sets the defaults of an analog tag type and a yellow ForeColor.
        /// </summary>
        public XYChart()
        {
            InitializeComponent();
            TagType = GlobalFunctions.TagTypes.Analog;
            ForeColor = Color.Yellow;
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
        }

        public override void SetParent(ScreenFm Fm)
        {
            // The base setup runs first, then the timer is requested.
            base.SetParent(Fm);
            Set_Timer(1000);
        }

        public override void Scan_1s()
        {
            Refresh();
        }


        /// <summary>
        /// Curves are drawn before base.OnPaint. Draw works the other way round: base.Draw runs
        /// first and the curves go on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            CreateXYData(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(System.Drawing.Graphics gx)
        {
            base.Draw(gx);
            CreateXYData(gx);
        }
        #endregion

        #region Font override
        public override MyFont TextFont
        {
            get { return m_Font; }
            set { m_Font = value; }
        }
        #endregion

        #region DeveloperOnly
        /// <summary>
        /// Nothing is cached between paints. The XYCtrl and all the XYDrawing objects are rebuilt
        /// from Curves on every call.
        /// </summary>
        private void CreateXYData(Graphics g)
        {
            XYCtrl XY = new XYCtrl(this);

            for (int i = 0; i < Curves.Count; i++)
                XY.AddProfile(new XYDrawing(Curves[i], XY.m_rcBkg, this));
            XY.DrawCurve(g);
        }
        #endregion;


        /// <summary>
        /// The setter does not invalidate, so a new list shows up on the next repaint.
        /// </summary>
        public List<XYData> Curves
        {
            set
            {
                m_Curves = value;
            }
            get
            {
                return m_Curves;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// Runs only when disposing is true and components exists. It disposes the font and every
        /// curve and profile entry, clears the lists, and then calls base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                #region if the mem is not empty
                if (m_Font != null)
                {
                    m_Font.Dispose();
                    m_Font = null;
                }
                if (m_X != null)
                    m_X = null;
                if (m_Y != null)
                    m_Y = null;
                if (m_ProfileData != null)
                {
                    for (int i = 0; i < m_ProfileData.Count; i++)
                    {
                        m_ProfileData[i].Dispose();
                        m_ProfileData[i] = null;
                    }
                    m_ProfileData.Clear();
                    m_ProfileData = null;
                }
                if (m_Curves != null)
                {
                    for (int i = 0; i < m_Curves.Count; i++)
                    {
                        m_Curves[i].Dispose();
                        m_Curves[i] = null;
                    }
                    m_Curves.Clear();
                    m_Curves = null;
                }
                #endregion
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
