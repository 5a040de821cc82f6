using System;
using System.Drawing;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Shows a numeric value centered in m_ValRect, with the four attribute strings drawn in the
    /// corners (1 top-left, 2 top-right, 3 bottom-left, 4 bottom-right).
    /// </summary>
    public class DigitalBox : AlphaControl
    {
        Graphics m_Val_g;
        Rectangle m_ValRect;

        #region ----Component Disigner Generated Code----

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_ValueFont != null) { m_ValueFont.Dispose(); m_ValueFont = null; };
                if (sAttrFont_4_5 != null) { sAttrFont_4_5.Dispose(); sAttrFont_4_5 = null; };
                if (sAttrFont_3_4 != null) { sAttrFont_3_4.Dispose(); sAttrFont_3_4 = null; };
            }

            base.Dispose(disposing);
        }
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion

        private System.Drawing.StringFormat sf = null;
        public bool m_forPR = false;
        private Point ValPt = new Point();
        private int MaxDigits = 0;
        private Point AttrPt = new Point();
        private string m_Attr1 = "Attr1";
        private string m_Attr2 = "Attr2";
        private string m_Attr3 = "Attr3";
        private string m_Attr4 = "Attr4";
        private double m_Value = 0;
        private string m_ValueStr = "0";

        private string m_valuefontName = "Tahoma";
        private int m_valuefontSize = 20;
        private System.Drawing.FontStyle m_valuefontStyle = FontStyle.Regular;
        private Font m_ValueFont = new Font("Tahoma", 20, FontStyle.Regular);
        private Font sAttrFont_4_5 = null;
        private Font sAttrFont_3_4 = null;
        bool m_DrawAll = false;
        public DigitalBox()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();

            BackColor = Color.Blue;
            ForeColor = Color.Yellow;

            sf = new System.Drawing.StringFormat();
            sf.LineAlignment = System.Drawing.StringAlignment.Near;
            sf.Alignment = System.Drawing.StringAlignment.Near;
            sf.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
        }
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            Draw(pe.Graphics);
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            if (BackColor != Color.Transparent)
            {
                m_BackBrush = GlobalFunctions.GetBrush(BackColor);
                gx.FillRectangle(m_BackBrush, CtrlRect);
            }
            if (ForeColor != Color.Transparent)
            {
                DrawAttributes(gx);
                DrawValue(gx);
            }
        }
        private void DrawValue(Graphics g)
        {
            SizeF val_fontSize;
            if (m_forPR)
            {
                // One digit width is kept spare. For example, a value rectangle 120 wide with "0"
                // measuring 12 gives 120 / 12 - 1 = 9 digits; the cast truncates any fraction.
                MaxDigits = (int)((float)m_ValRect.Width / g.MeasureString("0", m_ValueFont).Width - 1);
                if (!DataStore.GlobalFunctions.IsPR20)
                {
                    // When not on PR20, at most 9 digits are shown, however wide the rectangle is.
                    if (MaxDigits > 9) MaxDigits = 9;
                }
                m_ValueStr = DataStore.GlobalFunctions.ValueToString(Value, Decimal, MaxDigits);
            }
            else
                m_ValueStr = GlobalFunctions.GetTrendValue(Value, Decimal, Rounding, DisplayHex);

            // N/A replaces whatever the formatting produced, and is measured and placed like any
            // other value.
            if (m_NA) m_ValueStr = "N/A";
            val_fontSize = g.MeasureString(m_ValueStr, m_ValueFont);
            // A string that fits is centered. For example, rectangle left 10 and width 100 with a
            // string width of 60 gives X = 10 + 50 - 30 = 30. A wider string starts at the left
            // edge.
            if (val_fontSize.Width <= m_ValRect.Width)
                ValPt.X = m_ValRect.Left + m_ValRect.Width / 2 - (int)val_fontSize.Width / 2;
            else
                ValPt.X = m_ValRect.Left;
            ValPt.Y = m_ValRect.Top + m_ValRect.Height / 2 - (int)val_fontSize.Height / 2;

            //try _fill rectangle == erase old string
            if (BackColor != Color.Transparent)
            {
                // The value rectangle is refilled first, because the Value setter may call
                // DrawValue alone, and the old string would otherwise stay under the new one.
                m_BackBrush = GlobalFunctions.GetBrush(BackColor);
                g.FillRectangle(m_BackBrush, m_ValRect.Left, m_ValRect.Top, m_ValRect.Width, m_ValRect.Height);
            }
            if (ForeColor != Color.Transparent)
            {
                m_ForeBrush = GlobalFunctions.GetBrush(ForeColor);
                // Only a string wider than the rectangle goes through the rectangle overload with
                // the NoWrap format set in the constructor, so it stays on one line. The error
                // value is always drawn at the computed point.
                if (val_fontSize.Width <= m_ValRect.Width || Value == DataStore.GlobalFunctions.ERROR_DATA)
                    g.DrawString(m_ValueStr, m_ValueFont, m_ForeBrush, ValPt.X, ValPt.Y);
                else
                    g.DrawString(m_ValueStr, m_ValueFont, m_ForeBrush, (RectangleF)m_ValRect, sf);
            }
        }
        private void DrawAttributes(Graphics g)
        {
            m_ForeBrush = GlobalFunctions.GetBrush(ForeColor);
            SizeF fontSize;
            Rectangle bound = Bounds;
            fontSize = g.MeasureString(Attribute1, Font);
            AttrPt.X = CtrlRect.Left;
            AttrPt.Y = CtrlRect.Top;
            if (DataStore.GlobalFunctions.IsPR20)
            {
                // On PR20, Font can be replaced here to fit Attribute1. The other three corners
                // are measured afterwards, so they use the replaced font too.
                if (fontSize.Width > Bounds.Width)
                    Font = AdjustFont(g, Font, Attribute1, Bounds.Width);
                g.DrawString(Attribute1, Font, m_ForeBrush, AttrPt.X + 2, AttrPt.Y - 2);
            }
            else
            {
                g.DrawString(Attribute1, Font, m_ForeBrush, AttrPt.X + 2, AttrPt.Y - 2);
            }

            fontSize = g.MeasureString(Attribute2, Font);
            AttrPt.X = CtrlRect.Right - (int)fontSize.Width;
            AttrPt.Y = CtrlRect.Top;
            g.DrawString(Attribute2, Font, m_ForeBrush, AttrPt.X, AttrPt.Y);

            fontSize = g.MeasureString(Attribute3, Font);
            AttrPt.X = CtrlRect.Left;
            AttrPt.Y = CtrlRect.Bottom - (int)fontSize.Height;
            g.DrawString(Attribute3, Font, m_ForeBrush, AttrPt.X, AttrPt.Y);

            fontSize = g.MeasureString(Attribute4, Font);
            AttrPt.X = CtrlRect.Right - (int)fontSize.Width - 2;
            AttrPt.Y = CtrlRect.Bottom - (int)fontSize.Height + 1;
            g.DrawString(Attribute4, Font, m_ForeBrush, AttrPt.X, AttrPt.Y);
        }
        public string Attribute1
        {
            get
            {
                return m_Attr1;
            }
            set
            {
                m_Attr1 = value;
                Invalidate();
            }
        }
        public string Attribute2
        {
            get
            {
                return m_Attr2;
            }
            set
            {
                m_Attr2 = value;
                Invalidate();
            }
        }
        public string Attribute3
        {
            get
            {
                return m_Attr3;
            }
            set
            {
                m_Attr3 = value;
                Invalidate();
            }
        }
        public string Attribute4
        {
            get
            {
                return m_Attr4;
            }
            set
            {
                m_Attr4 = value;
                Invalidate();
            }
        }
        /// <summary>
        /// Stores the value without the equality check or any redraw, unlike the Value setter.
        /// </summary>
        public void SetValue(double value)
        {
            m_Value = value;
        }
        public double Value
        {
            get { return m_Value; }
            set
            {
                // An unchanged value causes no drawing at all.
                if (m_Value == value)
                    return;
                m_Value = value;
                // While hidden, the value is stored and drawn at the next paint.
                if (Visible == false) return;
                // m_DrawAll is set in OnResize when the control is too short for the value and two
                // attribute lines; then the whole control is repainted. Otherwise only the value
                // rectangle is drawn on the parent form's graphics, and nothing is drawn while
                // ParentFm is null.
                if (m_DrawAll == true || m_DirectDraw == false)
                    Refresh();
                else
                {
                    if (ParentFm != null)
                    {
                        Graphics g = ParentFm.CreateGraphics();
                        DrawValue(g);
                        g.Dispose();
                    }
                }
            }
        }
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.AddRange(new string[] { Attribute1, Attribute2, Attribute3, Attribute4 });
        }
        public override void UpdateStrings(System.Collections.Generic.List<string> StrLst)
        {
            // The first four entries are taken as the attributes in order; a list with fewer than
            // four throws ArgumentOutOfRangeException.
            Attribute1 = StrLst[0];
            Attribute2 = StrLst[1];
            Attribute3 = StrLst[2];
            Attribute4 = StrLst[3];
            base.UpdateStrings(StrLst);
        }
        public override void UpdateBinding(object value)
        {
            // The value must be a boxed double; any other boxed type throws InvalidCastException
            // on unboxing.
            Value = (double)value;
        }
        bool IsNumeric(string str)
        {
            try
            {
                Convert.ToDouble(str);
            }
            catch (System.InvalidCastException)
            {
                return false;
            }
            return true;
        }
        public MyFont AttributeFont
        {
            get { return new MyFont(Font.Name, (int)Font.Size, Font.Style); }
            // Like the name, size and style setters, this takes effect at the next CreateFont.
            set { FontName = value.Name; FontSize = value.Size; FontStyle = value.Style; }
        }
        public override void CreateFont()
        {
            base.CreateFont();
            // The value font is rebuilt after the base font, and the layout is recomputed, because
            // m_ValRect depends on both.
            CreateValueFont();
            OnResize(null);
        }
        public string ValueFontName
        {
            get
            {
                return m_valuefontName;
            }
            set
            {
                // Setting the name, size or style does not rebuild the font; it takes effect at
                // the next CreateFont.
                m_valuefontName = value;
            }
        }
        public int ValueFontSize
        {
            get
            {
                return m_valuefontSize;
            }
            set
            {
                m_valuefontSize = value;
            }
        }
        public System.Drawing.FontStyle ValueStyle
        {
            get
            {
                return m_valuefontStyle;
            }
            set
            {
                m_valuefontStyle = value;
            }
        }
        public MyFont ValueFont
        {
            get { return new MyFont(m_ValueFont.Name, (int)m_ValueFont.Size, m_ValueFont.Style); }
            set { ValueFontName = value.Name; ValueFontSize = value.Size; ValueStyle = value.Style; }
        }
        private void CreateValueFont()
        {
            m_ValueFont = GlobalFunctions.CreateGlobalFont(ValueFontName, ValueFontSize, ValueStyle);

            if (DataStore.GlobalFunctions.IsPR20)
            {
                // Integer scaling: a FontSize of 15 gives 15 * 4 / 5 = 12 and 15 * 3 / 4 = 11.
                sAttrFont_4_5 = GlobalFunctions.CreateGlobalFont(FontName, FontSize * 4 / 5, ValueStyle);
                sAttrFont_3_4 = GlobalFunctions.CreateGlobalFont(FontName, FontSize * 3 / 4, ValueStyle);
            }

            OnResize(null);
            Invalidate();
        }

        protected override void OnResize(EventArgs e)
        {
            int sb_height;
            Graphics g = CreateGraphics();
            // Needed height is one value line plus two attribute lines. For example, 32 + 2 * 14 =
            // 60; a control 50 high then has m_DrawAll set.
            sb_height = (int)(g.MeasureString("123", m_ValueFont).Height + g.MeasureString("123", Font).Height * 2);
            int extraSpace = 0;
            int space = 0; //Max space for attributes
            m_DrawAll = sb_height > Height;
            // sb_height is reused as the height of one attribute line, reserved at the top and at
            // the bottom.
            sb_height = (int)g.MeasureString("123", Font).Height;

            // Height 80 with 14-pixel lines gives a value rectangle at Y + 14 that is 52 high; at
            // 28 or less the height is clamped to 1. CtrlPos puts it where Draw paints: on the
            // page for an alpha box (as the direct draw on ParentFm graphics), in the box's own
            // window otherwise.
            m_ValRect = new Rectangle(CtrlPos.X, CtrlPos.Y + sb_height,
                Bounds.Width, Bounds.Height <= 2 * sb_height ? 1 : Bounds.Height - 2 * sb_height);
            g.Dispose();
            base.OnResize(e);
        }

        private void SetBounds(int X, int Y, int W, int H)
        {
            Location = new Point(X, Y);
            Width = W;
            Height = H;
        }


    }
}
