using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LanguageTool;

namespace ControlsLib
{
    /// <summary>
    /// Paged grid of live tag values. m_Tags holds indexes into GlobalFunctions.Tags, StIdx is the
    /// first list entry shown and Num is how many entries one page shows.
    /// </summary>
    public class AllDigitalBox : ControlsLib.AllDigitalBase
    {
        #region Variant

        private System.ComponentModel.IContainer components = null;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion



        #region TagCommon

        List<Button> m_Btns = new List<Button>();
        List<int> m_Tags = null;
        int Limit = 40;

        public AllDigitalBox()
            : base()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            IsAlpha = true;

        }

        #endregion

        #region TagBtns

        public void SetBtns(Button[] Btns)
        {
            m_Btns.AddRange(Btns);
            for (int i = 0; i < Btns.Length; i++)
                Btns[i].ButtonClicked += new Button.MyClickDelegate(
                    AllDigitalBox_ButtonClicked);
        }

        private void AllDigitalBox_ButtonClicked(Control sender)
        {
            Button Btn = sender as Button;
            // The position of the button in m_Btns picks the action: 0 first page, 1 page up, 2
            // page down, 3 last page. A button not passed to SetBtns gives -1 and only refreshes.
            switch (m_Btns.IndexOf(Btn))
            {
                case 0: StIdx = 0; break;
                case 1: PgUp(); break;
                case 2: PgDn(); break;
                // The last page starts at Count - Num so it is always full, e.g. 50 tags with Num
                // 32 start at 18.
                case 3: StIdx = m_Tags.Count - Num; break;
            }
            Refresh();
        }

        public void SetPageCfg(List<int> Tags, int _Limit, int Model)
        {
            m_Tags = Tags;
            // AlmStatus covers the whole tag list and is indexed by StIdx + slot, not by slot
            // alone.
            AlmStatus = new byte[Tags.Count];
            Num = m_Tags.Count;
            // Any other model keeps the previous Limit, which starts at 40.
            switch (Model)
            {
                case 6: Limit = 12; break;
                case 20: Limit = 32; break;
                case 48: Limit = 60; break;
            }
            // Num is the page size, e.g. 50 tags with model 20 give Num 32.
            if (Num > Limit)
                Num = Limit;

            SetBase();
        }

        public bool NeedScroll(int Count)
        {
            return (Count > Limit);
        }

        public bool NeedScroll()
        {
            if (m_Tags != null)
                return (m_Tags.Count > Limit);
            else return false;
        }

        public void PgDn()
        {
            // Moving down never passes the end. From StIdx 0 with 50 tags and Num 32, the step to
            // 32 is pulled back to 18.
            if (StIdx + Num < m_Tags.Count)
            {
                StIdx += Num;
                if (StIdx + Num >= m_Tags.Count)
                    StIdx = m_Tags.Count - Num;
            }
            else StIdx = m_Tags.Count - Num;
        }

        public void PgUp()
        {
            // Moving up stops at 0 instead of going negative.
            if (StIdx - Num >= 0)
                StIdx -= Num;
            else StIdx = 0;
        }

        /// <summary>
        /// Steps forward one page and wraps to the first page after the last one. It does nothing
        /// when all tags fit on one page.
        /// </summary>
        public void PageUpDn()
        {
            if (m_Tags.Count <= Num)
                return;
            if (StIdx + Num < m_Tags.Count)
            {
                StIdx += Num;
                if (StIdx + Num >= m_Tags.Count)
                    StIdx = m_Tags.Count - Num;
            }
            else StIdx = 0;
            Refresh();
        }

        #endregion

        #region Paint

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        Brush GetStatusBr(int Idx)
        {
            if (AlmTags.Contains(GetTagIdx(Idx))) return brRed;
            return brGreen;
        }

        int GetTagIdx(int Idx)
        {
            return m_Tags[StIdx + Idx];
        }

        public override void DrawAttr(Graphics g, int Idx)
        {
            if (Idx >= RCs.Length)
                return;
            // alarm status
            g.FillRectangle(GetStatusBr(Idx), RCs[Idx]);
            // drawattr base
            DataStore.TagData Tag = DataStore.GlobalFunctions.Tags[GetTagIdx(Idx)];
            DrawAttrBase(g, Idx, Tag.m_Alias, Tag.m_Unit);
        }

        public override void DrawValue(Graphics g, int Idx)
        {
            // alarm status
            g.FillRectangle(GetStatusBr(Idx), ValRCs[Idx]);
            // drawvalue base
            DataStore.TagData Tag = DataStore.GlobalFunctions.Tags[GetTagIdx(Idx)];
            // The last argument is the value's width in characters: the value box width over the
            // width of "0", minus one, e.g. 100 / 10 - 1 = 9.
            DrawValueBase(g, Idx, DataStore.GlobalFunctions.ValueToString(Tag.ValueDouble,
                Tag.m_Decimal, (int)(ValRCs[Idx].Width / g.MeasureString("0", ValFont).Width - 1)));
        }

        public override void Draw(Graphics gx)
        {
            // With no tags there is nothing to draw, and m_Tags may not be set.
            if (Num == 0)
                return;
            base.Draw(gx);
            // get alarm status
            GetTagStatus(gx);
            // draw digitbox
            DrawDigitRect(gx);
            // get tag value
            DrawAllValues(gx);
        }

        public override void GetTagStatus(Graphics g)
        {
            base.GetTagStatus(g);

            Graphics gParent = null;
            // On a partial repaint the clip would cut off redrawn labels, so they go through a
            // Graphics from ParentFm instead.
            if ((g.ClipBounds.Width < Width) || (g.ClipBounds.Height < Height))
                gParent = ParentFm.CreateGraphics();
            bool alarmchanged;
            int Idx, i;
            alarmchanged = false;
            Idx = 0;
            for (i = 0; i < Num; i++)
            {
                Idx = StIdx + i;
                alarmchanged = false;
                // AlmStatus 2 means in alarm and 0 means clear. The label is redrawn only when a
                // tag changes between the two.
                if (AlmTags.Contains(GetTagIdx(i)))
                {
                    if (AlmStatus[Idx] < 2)
                        alarmchanged = true;
                    AlmStatus[Idx] = 2;
                }
                else
                {
                    if (AlmStatus[Idx] == 2)
                        alarmchanged = true;
                    AlmStatus[Idx] = 0;
                }
                if (alarmchanged)
                    if (gParent != null)
                        DrawAttr(gParent, i);
                    else DrawAttr(g, i);
            }
            if (gParent != null)
                gParent.Dispose();
        }
        #endregion

        #region 1s Interval
        public override void Scan_1s()
        {
            // Skipped while hidden or empty so that no Graphics is created for nothing.
            if (!Visible || Num == 0)
                return;
            Graphics g = ParentFm.CreateGraphics();
            GetTagStatus(g);
            DrawAllValues(g);
            g.Dispose();
        }
        #endregion
    }
}
