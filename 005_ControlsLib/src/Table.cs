/*
 * Draws a table grid: an optional background fill and border over the draw rectangle, then
 * horizontal lines at the offsets in Hs and vertical lines at the offsets in Ws. The same routine
 * serves window painting through OnPaint and page painting through Draw. The positions of the
 * lines come only from the Hs and Ws lists.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace ControlsLib
{
    public class Table : ControlsLib.AlphaControl
    {
        /// <summary>
        /// A public field, so writing it directly skips the Invalidate that the LineWidth setter
        /// performs.
        /// </summary>
        public float m_LineWidth = 1.0f;
        private int m_Rows = 2, m_Columns = 2;
        /// <summary>
        /// Offsets of the vertical lines from the left edge of the draw rectangle.
        /// </summary>
        private List<int> m_Ws = new List<int>();
        private bool m_SameWidth = true;
        /// <summary>
        /// Offsets of the horizontal lines from the top edge of the draw rectangle.
        /// </summary>
        private List<int> m_Hs = new List<int>();
        private bool m_SameHeight = true;
        private System.ComponentModel.IContainer components = null;

        public Table()
        {
            InitializeComponent();
        }

        #region Properties
        public float LineWidth
        {
            set
            {
                m_LineWidth = value;
                this.Invalidate();
            }
            get
            {
                return m_LineWidth;
            }
        }

        /// <summary>
        /// The setter stores the count and invalidates. RowCount and ColumnCount are aliases for
        /// Rows and Columns.
        /// </summary>
        public int Rows
        {
            set
            {
                m_Rows = value;
                this.Invalidate();
            }
            get
            {
                return m_Rows;
            }
        }

        public int RowCount
        {
            set { Rows = value; }
            get { return Rows; }
        }

        public int Columns
        {
            set
            {
                m_Columns = value;
                this.Invalidate();
            }
            get
            {
                return m_Columns;
            }
        }

        public int ColumnCount
        {
            set { Columns = value; }
            get { return Columns; }
        }

        /// <summary>
        /// Assigning a new list does not invalidate, so the new lines appear on the next repaint.
        /// </summary>
        public List<int> Ws
        {
            set
            {
                m_Ws = value;
            }
            get
            {
                return m_Ws;
            }
        }

        public bool SameWidth
        {
            set
            {
                m_SameWidth = value;
            }
            get
            {
                return m_SameWidth;
            }
        }

        public List<int> Hs
        {
            set
            {
                m_Hs = value;
            }
            get
            {
                return m_Hs;
            }
        }

        public bool SameHeight
        {
            set
            {
                m_SameHeight = value;
            }
            get
            {
                return m_SameHeight;
            }
        }
        #endregion;

        /// <summary>
        /// The table is drawn before base.OnPaint, so whatever the base paints lands on top of it.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawTable(pe.Graphics);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            DrawTable(gx);
        }

        /// <summary>
        /// The rectangle comes from GetDrawRect with the line width and Bounds. A transparent
        /// Back_Color skips the fill, and a transparent ForeColor skips both the border and every
        /// grid line.
        /// </summary>
        private void DrawTable(Graphics g)
        {
            Rectangle rect = GetDrawRect(LineWidth, this.Bounds);

            if (Back_Color != Color.Transparent)
            {
                // The brush is stored in the inherited m_BackBrush field before filling.
                m_BackBrush = GlobalFunctions.GetBrush(Back_Color);
                g.FillRectangle(m_BackBrush, rect);
            }
            if (ForeColor != Color.Transparent)
                g.DrawRectangle(GlobalFunctions.GetPen(ForeColor, LineWidth), rect);

            int x = this.Location.X;
            int y = this.Location.Y;

            int h = 0;

            // y never advances inside the loop, so each value in Hs is an offset from the top, not
            // a row height. With rect.Top 100 and Hs {20, 40}, the lines are drawn at 120 and 140.
            y = rect.Top;
            for (int j = 0; j < Hs.Count; j++)
            {
                h = Hs[j];
                Point StrPt = new Point(rect.Left, y + h);
                Point EndPt = new Point(rect.Right, y + h);
                if (ForeColor != Color.Transparent)
                    g.DrawLine(GlobalFunctions.GetPen(ForeColor, LineWidth),
                        StrPt.X, StrPt.Y, EndPt.X, EndPt.Y);
            }

            int w = 0;

            // The same rule holds for Ws. With rect.Left 10 and Ws {30}, one vertical line is
            // drawn at x 40.
            x = rect.Left;
            for (int i = 0; i < Ws.Count; i++)
            {
                w = Ws[i];
                Point StrPt = new Point(x + w, rect.Top);
                Point EndPt = new Point(x + w, rect.Bottom);
                if (ForeColor != Color.Transparent)
                    g.DrawLine(GlobalFunctions.GetPen(ForeColor, LineWidth),
                        StrPt.X, StrPt.Y, EndPt.X, EndPt.Y);
            }
        }

        /// <summary>
        /// Disposes the designer container when one exists, then lets the base class clean up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
