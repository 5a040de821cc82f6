using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using SFDE = SymbolEngine.ActiveX;
using SF = SymbolEngine.Symbols;

namespace ControlsLib
{
    /// <summary>
    /// Summary description for Rect.
    /// </summary>
    public class Rect : BcDrawingBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Rect()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public bool Square
        {
            get { return m_Square; }
            // Makes the shape square only at the moment this is set to true. OnResize here just
            // defers to the base.
            set { m_Square = value;  if (m_Square) Width = Height; }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // With fill animation enabled, this class draws nothing itself and only the base
            // painting runs. Draw follows the same rule for a supplied Graphics.
            if (!Animation.EnableFill)
                DrawRect(pe.Graphics);

            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            if (!Animation.EnableFill)
                DrawRect(gx);

            base.Draw(gx);
        }

        /// <summary>
        /// Fills first and outlines second, so the outline stays on top. A Transparent colour skips
        /// its part. Both draw into m_DrawRect.
        /// </summary>
        private void DrawRect(Graphics g)
        {
            if (FillColor != Color.Transparent)
            {
                m_BackBrush = GlobalFunctions.GetBrush(FillColor);
                g.FillRectangle(m_BackBrush, m_DrawRect);
            }

            // Outline... //
            if (ForeColor != Color.Transparent)
            {
                m_BasePen = GlobalFunctions.GetPen(ForeColor, LineWidth, LineStyle);
                g.DrawRectangle(m_BasePen, m_DrawRect);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);                       
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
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
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
