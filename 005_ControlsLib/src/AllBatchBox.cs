/*
 * Draws one tile per configured batch, with its name and its lot number. A tile is red during the
 * "on" blink phase when any of its source tags is in alarm, green when its status is 1, and gray
 * otherwise. SetPageCfg must run before any drawing, since it sizes the per-batch arrays and sets
 * fonts and brushes through SetBase. After that, Scan_1s flips the blink phase each second and
 * repaints the tiles and values on the parent form.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;

using System.Drawing;
using System.Windows.Forms;

using DataStore;

namespace ControlsLib
{
    public class AllBatchBox : AllDigitalBase
    {
        private System.ComponentModel.IContainer components = null;

        TBatchCfg[] m_Batches = null;
        /// <summary>
        /// Holds the status last seen per batch, so a tile is redrawn only when its status changes.
        /// </summary>
        Byte[] Status = null;
        /// <summary>
        /// Holds 1 once a batch has been seen in alarm and 0 otherwise, per batch.
        /// </summary>
        Byte[] AlmStatus = null;
        /// <summary>
        /// Holds the blink phase, which Scan_1s flips on each call.
        /// </summary>
        Boolean On = true;
        public AllBatchBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            IsAlpha = true;
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        public override void DrawValue(Graphics g, int Idx)
        {
            g.FillRectangle(GetStatusBr(Idx), ValRCs[Idx]);
            // The lot number is drawn centred over the tile colour filled just before.
            DrawValueBase(g, Idx, m_Batches[Idx].m_Batch.m_LotNum.ToString());
        }

        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            GetTagStatus(gx);
            DrawDigitRect(gx);
            DrawAllValues(gx);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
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


        public void SetPageCfg(TBatchCfg[] Batches)
        {
            m_Batches = Batches;
            Status = new Byte[Batches.Length];
            AlmStatus = new Byte[Batches.Length];
            Num = m_Batches.Length;
            // When there are no batches, SetBase is skipped and the fonts and brushes are left
            // unset.
            if (Num > 0)
                SetBase();
        }

        public override void DrawAttr(Graphics g, int Idx)
        {
            if (Idx >= RCs.Length)
                return;
            g.FillRectangle(GetStatusBr(Idx), RCs[Idx]);
            BatchData mBatch = m_Batches[Idx].m_Batch;
            DrawAttrBase(g, Idx, mBatch.m_Name, "");
        }

        private Brush GetStatusBr(int Idx)
        {
            // Red is used only while On is true. For example, an alarmed batch with status 1
            // alternates red and green from one second to the next.
            if (IsBatchAlarm(Idx) && On)
                return brRed;
            if (m_Batches[Idx].m_Batch.m_Status == 1)
                return brGreen;
            return brGray;
        }


        private Boolean IsBatchAlarm(int Idx)
        {
            // AlmTags must already be filled by the base GetTagStatus, or no batch reports an
            // alarm.
            for (int i = 0; i < AlmTags.Count; i++)
                if (m_Batches[Idx].m_SrcTagLst.Contains(AlmTags[i]))
                    return true;
            return false;
        }


        public override void GetTagStatus(Graphics g)
        {
            // Refills AlmTags before the per-batch checks below use it.
            base.GetTagStatus(g);
            int idx = 0;
            Boolean NeedUpdate = false;
            for (int i = 0; i < Num; i++)
            {
                idx = StIdx + i;
                NeedUpdate = false;
                if (Status[i] != m_Batches[i].m_Batch.m_Status)
                {
                    Status[i] = m_Batches[i].m_Batch.m_Status;
                    NeedUpdate = true;
                }
                // An alarmed tile is redrawn on every call so that its blink stays visible.
                if (IsBatchAlarm(i)) //this alarm will flash in scan_1s
                    NeedUpdate = true;
                if (IsBatchAlarm(i) && AlmStatus[i] == 0)
                { AlmStatus[i] = 1; NeedUpdate = true; }
                else if (!IsBatchAlarm(i) && AlmStatus[i] == 1)
                { AlmStatus[i] = 0; NeedUpdate = true; }
                if (NeedUpdate)
                    DrawAttr(g, i);
                
            }
        }


        /// <summary>
        /// Returns true when any element of Target appears in Source; an empty Target gives false.
        /// </summary>
        private bool ListContains(List<int> Source, List<int> Target)
        {
            for (int i = 0; i < Target.Count; i++)
                if (Source.Contains(Target[i]))
                    return true;
            return false;
        }


        public override void Scan_1s()
        {
            if (!Visible)
                return;
            // The phase flips before the redraw, so the tiles are drawn in the new phase.
            On = !On;
            Graphics g = ParentFm.CreateGraphics();
            GetTagStatus(g);
            DrawAllValues(g);
            g.Dispose();
        }
    }
}
