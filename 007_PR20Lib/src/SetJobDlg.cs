/*
 * A touch-style dialog that picks a job and its target, or a status-bar type and its item, for a
 * CfgData object, using two list boxes moved by on-screen arrow buttons. SetData must run before
 * the dialog is used: it fills JobList, selects the stored type and index, and leaves JobList as
 * the list the Up and Down buttons act on. Picking a job refills TargetList and resets TargetBox
 * to its first entry, and the GotFocus handlers switch pList between the lists. OK turns both text
 * boxes back into indices, maps job targets from the UI name lists to the full name lists, and
 * writes them into the same CfgData.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using ControlsLib;
using DataStore;
using GlobalFunctions = DataStore.GlobalFunctions;
using ListBox = System.Windows.Forms.ListBox;
using TextBox = System.Windows.Forms.TextBox;
using Label = System.Windows.Forms.Label;

namespace PR20_Lib
{
    public class SetJobDlg : DlgBase
    {
        /// <summary>
        /// Created as null in the constructor; Dispose only disposes it when something has assigned
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TextBox JobBox;
        private MyListBox JobList;
        private Label JobLb;
        private Label TargetLb;
        private MyListBox TargetList;
        private TextBox TargetBox;

        /// <summary>
        /// Index order is fixed: 0 left, 1 right, 2 up, 3 down, 4 OK, 5 Cancel, and Pts gives the
        /// designer-layout position for each index.
        /// </summary>
        private MyButton[] Btns;
        private MyButton BtnUp, BtnDn, BtnL, BtnR, BtnOK;
        private Size BtnSize = new Size(148, 76);
        private Point[] Pts = { new Point(100, 332), new Point(265, 332), 
                                new Point(501, 69), new Point(501, 151), 
                                new Point(501, 233), new Point(501, 333) };
        /// <summary>
        /// The list and its text box that the Up and Down buttons work on; SetData and the GotFocus
        /// handlers always set them as a pair.
        /// </summary>
        private ListBox pList = null;
        private TextBox pEdit = null;
        /// <summary>
        /// Set only by SetData; the job selection handler and the OK button both call GetCfgType on
        /// it, so SetData has to come first.
        /// </summary>
        private CfgData m_Data;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout; the constructor may move and resize these controls
        /// afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.JobBox = new System.Windows.Forms.TextBox();
            this.JobList = new PR20_Lib.MyListBox();
            this.JobLb = new System.Windows.Forms.Label();
            this.TargetLb = new System.Windows.Forms.Label();
            this.TargetList = new PR20_Lib.MyListBox();
            this.TargetBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // JobBox
            // 
            this.JobBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.JobBox.Location = new System.Drawing.Point(18, 8);
            this.JobBox.Name = "JobBox";
            this.JobBox.Size = new System.Drawing.Size(230, 26);
            this.JobBox.TabIndex = 0;
            // 
            // JobList
            // 
            this.JobList.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.JobList.Location = new System.Drawing.Point(18, 69);
            this.JobList.Name = "JobList";
            this.JobList.Size = new System.Drawing.Size(230, 249);
            this.JobList.TabIndex = 1;
            // 
            // JobLb
            // 
            this.JobLb.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.JobLb.Location = new System.Drawing.Point(18, 41);
            this.JobLb.Name = "JobLb";
            this.JobLb.Size = new System.Drawing.Size(230, 25);
            this.JobLb.Text = "Job Items:";
            // 
            // TargetLb
            // 
            this.TargetLb.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.TargetLb.Location = new System.Drawing.Point(265, 41);
            this.TargetLb.Name = "TargetLb";
            this.TargetLb.Size = new System.Drawing.Size(230, 25);
            this.TargetLb.Text = "Target:";
            // 
            // TargetList
            // 
            this.TargetList.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.TargetList.Location = new System.Drawing.Point(265, 69);
            this.TargetList.Name = "TargetList";
            this.TargetList.Size = new System.Drawing.Size(230, 249);
            this.TargetList.TabIndex = 5;
            // 
            // TargetBox
            // 
            this.TargetBox.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.TargetBox.Location = new System.Drawing.Point(265, 8);
            this.TargetBox.Name = "TargetBox";
            this.TargetBox.Size = new System.Drawing.Size(230, 26);
            this.TargetBox.TabIndex = 4;
            // 
            // SetJobDlg
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(665, 422);
            this.Controls.Add(this.TargetLb);
            this.Controls.Add(this.TargetList);
            this.Controls.Add(this.TargetBox);
            this.Controls.Add(this.JobLb);
            this.Controls.Add(this.JobList);
            this.Controls.Add(this.JobBox);
            this.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetJobDlg";
            this.Text = "Set Job";
            this.TopMost = true;
            this.ResumeLayout(false);

        }

        public SetJobDlg()
        {
            components = null;

            InitializeComponent();

            // 按鈕都創造出來


            Btns = new MyButton[6];
            for (int xx = 0; xx < Btns.Length; xx++)
            {
                Btns[xx] = new MyButton();
                Btns[xx].BackColor = System.Drawing.SystemColors.Control;
                Controls.Add(Btns[xx]);
                Btns[xx].ButtonClicked += SetJobDlg_MyClicked;
                // Only OK and Cancel (indices 4 and 5) have AutoRepeat turned off; the four arrow
                // buttons keep their default timing.
                if (xx > 3) Btns[xx].Timing.AutoRepeat = false;
                Btns[xx].Font = this.Font;
                Btns[xx].Size = PR20_Global.BtnSize;
                Btns[xx].Location = Pts[xx];
                Btns[xx].BackColor = Color.Silver;
            }
            BtnL = Btns[0];
            BtnL.Bmp = PR20_Global.BmpLeft;
            BtnR = Btns[1];
            BtnR.Bmp = PR20_Global.BmpRight;
            BtnUp = Btns[2];
            BtnUp.Bmp = PR20_Global.BmpUp;
            BtnDn = Btns[3];
            BtnDn.Bmp = PR20_Global.BmpDn;
            BtnOK = Btns[4]; BtnOK.Text = "OK";
            BtnCancel = Btns[5]; BtnCancel.Text = "Cancel";

         
            JobList.SelectedIndexChanged += JobList_SelectedIndexChanged;
            JobList.GotFocus += JobList_GotFocus;
            TargetList.SelectedIndexChanged += TargetList_SelectedIndexChanged;
            TargetList.GotFocus += TargetList_GotFocus;

            // When GlobalFunctions.m_Model is 6, the window fills the primary screen and the
            // designer positions are replaced by a compact layout worked out from the box
            // positions.
            if (GlobalFunctions.m_Model == 6)
            {
                int btnWidth, btnHeight;

                Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);
                // Fonts are swapped before the sizes below are computed, because JobLb's new
                // height is derived from its current height.
                for (int xx = 0; xx < Controls.Count; xx++) Controls[xx].Font = RealtimePageCtrl.m_StrFontB;

                JobBox.Location = new Point(8, 5);
                JobBox.Width = 185;
                JobLb.Location = new Point(JobBox.Left, JobBox.Bottom + 2);
                JobLb.Size = new Size(JobBox.Width, JobLb.Height - 5);
                JobList.Location = new Point(JobLb.Left, JobLb.Bottom);
                JobList.Size = new Size(JobLb.Width, 150);

                TargetBox.Location = new Point(JobBox.Right + 10, JobBox.Top);
                TargetBox.Width = JobBox.Width;
                TargetLb.Location = new Point(TargetBox.Left, TargetBox.Bottom + 2);
                TargetLb.Size = JobLb.Size;
                TargetList.Location = new Point(TargetLb.Left, TargetLb.Bottom);
                TargetList.Size = JobList.Size;

                btnWidth = 80; btnHeight = 45;
                for (int xx = 0; xx < Btns.Length; xx++)
                {
                    Btns[xx].Size = new Size(btnWidth, btnHeight);
                    if (xx <= 1)
                    {
                        // Left and right buttons sit with their bottom edge 2 pixels above 247:
                        // 247 - 45 - 2 gives Top 200.
                        Btns[xx].Top = 247 - Btns[xx].Height - 2;
                        // With JobBox at x 8 and 185 wide, JobList.Right is 193, so the left
                        // button starts at 193 - 80 = 113, flush with the list's right edge.
                        if (xx == 0) Btns[xx].Left = JobList.Right - Btns[xx].Width;
                        if (xx == 1) Btns[xx].Left = TargetList.Left;
                    }
                    else
                    {
                        // TargetList starts at 193 + 10 = 203 and ends at 388, so Up, Down, OK and
                        // Cancel form a column at x 393.
                        Btns[xx].Left = TargetList.Right + 5;
                        if (xx == 2) Btns[xx].Top = JobList.Top;
                        else 
                            if (xx < 5) 
                             Btns[xx].Top = (Btns[xx - 1].Bottom) + 2;
                            else Btns[xx].Top = Btns[0].Top; // OK & Cancel
                    }
                }
            }

            // Centering runs after the model-specific resize, so it is based on the final Size.
            ControlsLib.GlobalFunctions.CenterWindow(this);
        }

        private void TargetList_GotFocus(object sender, EventArgs e)
        {
            // Moving focus here makes the arrow buttons step through targets; the job list's
            // selection is cleared so only one list shows a highlight.
            pList = TargetList; pEdit = TargetBox;
            JobList.SelectedIndex = -1;
            // Reselects the row matching the text box; IndexOf returns -1 when the text is not in
            // the list, which leaves no row selected.
            TargetList.SelectedIndex = TargetList.Items.IndexOf(TargetBox.Text);
        }

        void JobList_GotFocus(object sender, System.EventArgs e)
        {
            pList = JobList; pEdit = JobBox;
            TargetList.SelectedIndex = -1;
            JobList.SelectedIndex = JobList.Items.IndexOf(JobBox.Text);
        }

        void TargetList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only copies while the list has focus, so index changes made in code while another
            // control is focused do not overwrite TargetBox.
            if (TargetList.Focused && TargetList.SelectedIndex >= 0)
                TargetBox.Text = TargetList.SelectedItem.ToString();
        }

        void JobList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // -1 comes from TargetList_GotFocus clearing this list.
            if (JobList.SelectedIndex < 0) return;
            // When JobList regains focus, JobList_GotFocus reselects the current job; this check
            // keeps that from refilling TargetList and resetting the chosen target.
            if (JobBox.Text == JobList.SelectedItem.ToString()) return;
            JobBox.Text = JobList.SelectedItem.ToString();

            if (m_Data.GetCfgType() == 6)
            {
                PR20_Global.GetJobParams(JobList.SelectedIndex, TargetList.Items);
                CheckOKBtn();
            }
            else
                GetStatusItems(JobList.SelectedIndex, TargetList.Items);

            // A new job always starts with its first target, or an empty box when it has none.
            if (TargetList.Items.Count > 0) TargetBox.Text = TargetList.Items[0].ToString();
            else TargetBox.Text = "";
        }

        void CheckOKBtn()
        {
            int n = 0;
            string pType = PR20_Global.GetJobParamType(ref n, JobList.SelectedIndex);

            // OK is disabled only for a "Tolz" or "Cont" job with no targets: "Tolz" with 0 items
            // gives false, "Tolz" with 3 gives true, any other type with 0 gives true.
            BtnOK.Enabled = !(pType == "Tolz" || pType == "Cont") || TargetList.Items.Count != 0;
        }

        void SetJobList(string [] items)
        {
            JobList.Items.Clear();
            for (int xx = 0; xx < items.Length; xx++) JobList.Items.Add(items[xx]);
        }

        /// <summary>
        /// Type is the JobList row: 1 lists DI tag names, 2 and 3 build names "DO1".."DOn" and
        /// "AO1".."AOn", 4 lists Math tags, and 0 or any other value leaves the list empty.
        /// </summary>
        void GetStatusItems(int Type, ListBox.ObjectCollection items)
        {
            items.Clear();
            switch (Type)
            {
                case 0:
                    break;
                case 1: // DI
                    // Math tags are stored after the AI entries in TagCfg, so with m_nAI 8 and
                    // m_nMath 2 this reads TagCfg[8] and TagCfg[9].
                    for (int xx = 0; xx < PR20_Global.m_nDI; xx++) items.Add(PR20_Global.DICfg[xx].m_Tag.m_Name);
                    break;
                case 2: // DO
                    for (int xx = 0; xx < PR20_Global.m_nDO; xx++) items.Add("DO" + (xx + 1).ToString());
                    break;
                case 3: // AO
                    for (int xx = 0; xx < PR20_Global.m_nAO; xx++) items.Add("AO" + (xx + 1).ToString());
                    break;
                case 4: // Math
                    for (int xx = 0; xx < PR20_Global.m_nMath; xx++)
                        items.Add(PR20_Global.TagCfg[PR20_Global.m_nAI + xx].m_Tag.m_Name);
                    break;

                default:
                    break;
            }
        }

        public void SetData(CfgData data)
        {
            m_Data = data;
            int type = 0, selIdx = 0;

            if ((m_Data.GetCfgType() == 6) || (m_Data == null))
            {
                Text = "Set Job";
                if (m_Data.m_Operate) Text = "Operate";

                JobLb.Text = "Job Items:";
                SetJobList(PR20_Global.JobTable);

                if (m_Data != null) m_Data.GetJob(ref type, ref selIdx);
                // Clearing JobBox makes sure the JobList selection below is not skipped by the
                // same-text check in JobList_SelectedIndexChanged, so TargetList gets refilled.
                JobBox.Text = "";
                switch (type)
                {
                    case 20: // report
                        // The stored index points into the full name list; it is turned into the
                        // row in the shorter UI list by matching the name, and a name missing from
                        // the UI list gives -1.
                        selIdx = Cfg_Base.ReportNameListforUI.IndexOf(Cfg_Base.ReportNameList[selIdx]);

                        break;
                    case 21: // minmax
                        selIdx = Cfg_Base.MaxMinAveNameListforUI.IndexOf(Cfg_Base.MaxMinAveNameList[selIdx]);
                        break;
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                        selIdx = Cfg_Base.TolzNameListforUI.IndexOf(Cfg_Base.TolzNameList[ selIdx]);
                        break;
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                        selIdx = Cfg_Base.ContNameListforUI.IndexOf(Cfg_Base.ContNameList[selIdx]);
                        break;
                    default:
                        
                        break;

                }
            }
            else
            {
                Text = "Set Status Bar";
                JobLb.Text = "Type:";
                SetJobList(Cfg_Base.StatusTypeTable);
                // In status mode type selects the GetStatusItems category and selIdx is used
                // directly as the TargetList row.
                m_Data.GetStatus(ref type, ref selIdx);

            }
            // Selecting the job first fills TargetList from that job, so selIdx is applied only
            // after it exists. Focusing each list before setting its index matters: the GotFocus
            // handlers clear the other list's selection. TargetList only copies a selection into
            // TargetBox while it has focus, which the hidden dialog's lists never get, so the
            // stored target is copied here. JobList gets focus back last so the arrow buttons
            // start on it, also when the hidden dialog's lists raise no GotFocus.
            JobList.Focus(); JobList.SelectedIndex = type;
            TargetList.Focus();
            // Setting an index on an empty ListBox throws, so a job without targets keeps no
            // selection.
            if (TargetList.Items.Count > 0)
                TargetList.SelectedIndex = selIdx;
            if (TargetList.SelectedIndex >= 0) TargetBox.Text = TargetList.SelectedItem.ToString();
            JobList.Focus(); pList = JobList; pEdit = JobBox;
        }

        void SetJobDlg_MyClicked(object sender)
        {
            MyButton obj = sender as MyButton;

            int type, idx;
            if (obj == null) return;

            // Focusing JobList raises its GotFocus handler, which points pList at it.
            if (obj == BtnL) JobList.Focus();
            else
                if (obj == BtnR)
                {
                    // An empty target list never takes focus, so the arrow buttons stay on
                    // JobList.
                    if (TargetList.Items.Count > 0)
                        TargetList.Focus();
                }
                else if (obj == BtnUp)
                {
                    // pList is set by SetData and the GotFocus handlers.
                    InputClass.ArrowKey(pList, Cfg_Base.Funcs.Up);
                }
                else if (obj == BtnDn)
                {
                    InputClass.ArrowKey(pList, Cfg_Base.Funcs.Down);
                }
                else if (obj == BtnOK)
                {
                    // type is the JobList row, which is also the job code, matching how SetData
                    // selects JobList by the stored type.
                    type = JobList.Items.IndexOf(JobBox.Text);
                    idx = TargetList.Items.IndexOf(TargetBox.Text);
                    // A blank or unknown target is stored as index 0.
                    if (idx < 0) idx = 0;

                    if (m_Data.GetCfgType() == 6)
                    {

                        switch (type)
                        {
                            case 20: // report
                                // Reverses the mapping in SetData: the UI row is turned back into
                                // the full name list's index through the shared name.
                                idx = Cfg_Base.ReportNameList.IndexOf(Cfg_Base.ReportNameListforUI[idx]);
                                break;
                            case 21: // minmax
                                idx = Cfg_Base.MaxMinAveNameList.IndexOf(Cfg_Base.MaxMinAveNameListforUI[idx]);
                                break;
                            case 12:
                            case 13:
                            case 14:
                            case 15:
                                idx = Cfg_Base.TolzNameList.IndexOf(Cfg_Base.TolzNameListforUI[idx]);
                                break;
                            case 16:
                            case 17:
                            case 18:
                            case 19:
                                idx = Cfg_Base.ContNameList.IndexOf(Cfg_Base.ContNameListforUI[idx]);
                                break;
                            default: break;
                        }

                        m_Data.SetJobData(type, idx);
                    }
                    else
                        m_Data.SetStatus(type, idx);

                    // Setting DialogResult on a form shown with ShowDialog closes it and returns
                    // this result to the caller.
                    DialogResult = DialogResult.OK;
                }
                else if (obj == BtnCancel)
                    DialogResult = DialogResult.Cancel;
        }
    }
}
