using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ControlsLib
{
    /// <summary>
    /// Text label that shows either its own text or a bound tag value, formatted by the bound tag
    /// type.
    /// </summary>
    public class Label : BcGeneral
    {
        StringFormat sf;
        protected override void Dispose(bool disposing)
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
                if ( sf != null )
                {
                    sf.Dispose();
                    sf = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
        

        private System.ComponentModel.IContainer components = null;

        public Label()
        {
            // 
            // 此為設計程式碼支援所需的方法
            //
            InitializeComponent();

            sf = new StringFormat();
            // NoWrap keeps the text on one line; text wider than the rectangle is cut off rather
            // than wrapped.
            sf.FormatFlags = StringFormatFlags.NoWrap;
            TextAlign = TextAlignment.TopLeft;            
        }

        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.Add(Text);
        }

        public override void UpdateStrings(List<string> StrLst)
        {
            Text = StrLst[0];
            base.UpdateStrings(StrLst);
        }

        public override void UpdateBinding(object value)
        {
            // The raw value is first converted with Decimal and Rounding; the Text setter then
            // formats it again for non-string tag types.
            Text = GlobalFunctions.GetTagValue(_TagBinding.TagType, Decimal, value, Rounding);
        }

        public override string Text { 
            get => base.Text; 
            set { 
                if (base.Text != value) {
                    // String and unbound tags keep the text as given; every other tag type goes
                    // through GetTrendValue with Decimal, Rounding and DisplayHex.
                    if (_TagBinding.TagType == GlobalFunctions.TagTypes.String || _TagBinding.TagType == GlobalFunctions.TagTypes.None)
                        base.Text = value;
                    else
                        base.Text = GlobalFunctions.GetTrendValue(value, Decimal, Rounding, DisplayHex);
                    // Redraws at once instead of waiting for a paint message, but only when the
                    // text changed, the label is visible and its properties are initialised.
                    if (Visible && m_PropInited) {
                        Graphics g = CreateGraphics();
				        DrawText(g, ClientRectangle);//改成這樣會快些
                        g.Dispose();
                    }
                }
            } 
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            DrawText(pe.Graphics, ClientRectangle);
            base.OnPaint(pe);
        }

        public override void Draw(Graphics gx)
        {
            // External drawing uses CtrlRect, while OnPaint uses ClientRectangle.
            DrawText(gx, CtrlRect);
        }

        private void DrawText(Graphics g, Rectangle Rect)
        {
            Color BkColor = BackColor;
            // A transparent background is not filled, so whatever lies behind shows through; a
            // transparent ForeColor draws no text at all.
            if (BkColor != Color.Transparent)
            {
                m_BackBrush = GlobalFunctions.GetBrush(BkColor);
                g.FillRectangle(m_BackBrush, Rect);
            }
            if (ForeColor != Color.Transparent)
            {
                DrawLayoutText(g, TextAlign, Rect);
            }
        }
    }
}
