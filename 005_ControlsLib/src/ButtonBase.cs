using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// ButtonBase 的摘要说明。
    /// </summary>
    public class ButtonBase : LampBase
    {
        private System.Drawing.Rectangle rcSelect;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        private System.ComponentModel.IContainer components = null;


        private bool m_ShowSelect = false;
        public ButtonBase()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            // The frame is drawn after the base in both paint paths so it lies over the lamp
            // content. It is highlighted only while this is the global FocusedBtn.
            base.OnPaint(pe);
            ///////////////////选中框//////////////////////////
            if (ShowSelect)
            {
                // The selection frame is inset 4 px on each side. For example, a 60 px wide button
                // gives a frame 51 px wide starting 4 px in.
                rcSelect = new Rectangle(CtrlRect.X + 4, CtrlRect.Y + 4, Width - 9, Height - 9);
                GlobalFunctions.DrawSelection(pe.Graphics, rcSelect, BackColor, GlobalFunctions.FocusedBtn == this);
            }
        }

        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            ///////////////////选中框//////////////////////////
            if (ShowSelect)
            {
                rcSelect = new Rectangle(CtrlRect.X + 4, CtrlRect.Y + 4, Width - 9, Height - 9);
                GlobalFunctions.DrawSelection(gx, rcSelect, BackColor, GlobalFunctions.FocusedBtn == this);
            }
        }

        public bool ShowSelect
        {
            get { return m_ShowSelect; }
            set
            {
                m_ShowSelect = value;
                Invalidate();
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {


            // Focus is taken only when the selection frame is shown.
            if (ShowSelect)
                Focus();
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Repaint so the frame follows the focus change.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            Invalidate();
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Invalidate();
            base.OnLostFocus(e);
        }

    }
}
