using System;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The batch page: one tab per batch of GlobalFunctions.Batches (BatchCfgData): name, lot
    /// number, auto increment, description (three lines), the two jobs and the type, audit group
    /// 9 ("9.leaf.batch"). A lot number outside 0..65535 is refused.
    /// </summary>
    public class BatchForm : PageForm
    {
        private Panel panel2;
        private Label NameLabel, LotLabel, AutoIncLabel, DescLabel, Job1Label, Job2Label, TypeLabel;
        private TextBox BatchName, BatchLot;
        private TextBox[] BatchDesc = new TextBox[3];
        private ComboBox BatchAutoInc, BatchType;
        private JobPicker BatchJob1, BatchJob2;
        // The batch whose values the editors show; -1 is none.
        private int m_Shown = -1;

        public BatchForm()
        {
            panel2 = new Panel();
            panel2.Dock = DockStyle.Fill;
            m_Editor = panel2;
            NameLabel = AddLabel(20, 20, 300);
            BatchName = AddText(330, 16, 300);
            LotLabel = AddLabel(20, 56, 300);
            BatchLot = AddText(330, 52, 100);
            AutoIncLabel = AddLabel(20, 92, 300);
            BatchAutoInc = AddCombo(330, 88);
            DescLabel = AddLabel(20, 128, 300);
            for (int i = 0; i < 3; i++)
                BatchDesc[i] = AddText(330, 124 + 34 * i, 410);
            Job1Label = AddLabel(20, 230, 300);
            BatchJob1 = new JobPicker(AddCombo(330, 226), AddCombo(540, 226));
            Job2Label = AddLabel(20, 266, 300);
            BatchJob2 = new JobPicker(AddCombo(330, 262), AddCombo(540, 262));
            TypeLabel = AddLabel(20, 302, 300);
            BatchType = AddCombo(330, 298);
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemBatch");
            NameLabel.Text = LangFuncs.GetString("Name");
            LotLabel.Text = LangFuncs.GetString("S_FormMessageLotNumber");
            AutoIncLabel.Text = LangFuncs.GetString("S_FormMessageAutoIncrement");
            DescLabel.Text = LangFuncs.GetString("Description");
            Job1Label.Text = LangFuncs.GetString("S_TreeItemJob") + " " + LangFuncs.GetString("S_PR_EventAlarmJob_2");
            Job2Label.Text = LangFuncs.GetString("S_TreeItemJob") + " " + LangFuncs.GetString("S_PR_EventAlarmJob_3");
            TypeLabel.Text = LangFuncs.GetString("Type");
            BatchJob1.GetMultiLanguage();
            BatchJob2.GetMultiLanguage();
            foreach (ComboBox Box in new ComboBox[] { BatchAutoInc, BatchType })
                FieldPanel.Fill(Box, Cfg_Base.EnableTable);
        }

        public void CreateTagList()
        {
            // This is cleared before the tabs are rebuilt, so ApplyEntry writes nothing until
            // GetEntry has shown a batch of the new list.
            m_Shown = -1;
            // A null Batches array gives no tabs at all.
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemBatch"), (DataStore.GlobalFunctions.Batches == null) ? 0 : DataStore.GlobalFunctions.Batches.Length), RecorderGlobal.m_BatchIdx);
        }

        public void GetBatchData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyBatchData()
        {
            return ApplyEntry();
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { BatchName };
        }

        protected override void GetEntry(int Idx)
        {
            // This is cleared first and set again only after every editor is filled. An index past
            // the list therefore leaves ApplyEntry writing nothing.
            m_Shown = -1;
            if (GlobalFunctions.Batches == null || Idx >= GlobalFunctions.Batches.Length)
                return;
            RecorderGlobal.m_BatchIdx = Idx;
            BatchCfgData Batch = GlobalFunctions.Batches[Idx];
            BatchName.Text = Batch.m_Name;
            BatchLot.Text = Batch.m_LotNum.ToString();
            FieldPanel.SelectOrNone(BatchAutoInc, Batch.m_AutoInc);
            for (int i = 0; i < 3; i++)
                BatchDesc[i].Text = (i < Batch.m_Comment.Length) ? Batch.m_Comment[i] : "";
            BatchJob1.SetJob(Batch.m_Job1, Batch.m_Job1Parm1);
            BatchJob2.SetJob(Batch.m_Job2, Batch.m_Job2Parm1);
            FieldPanel.SelectOrNone(BatchType, Batch.m_Type);
            m_Shown = Idx;
        }

        protected override bool ApplyEntry()
        {
            // When no batch is shown, or the list has shrunk below the shown index, there is
            // nothing to write, and this counts as success.
            if (m_Shown < 0 || GlobalFunctions.Batches == null || m_Shown >= GlobalFunctions.Batches.Length)
                return true;
            int Lot;
            // The lot is read and range-checked before any field is written, so a refused lot
            // leaves the whole batch unchanged.
            if (!PageEdit.ReadNumber(BatchLot, LotLabel.Text, 0, ushort.MaxValue, out Lot))
                return false;
            BatchCfgData Batch = GlobalFunctions.Batches[m_Shown];
            // The audit code is "9.leaf.batch"; for example, the lot of batch 2 logs as "9.2.2".
            string Idx = "." + m_Shown.ToString();
            PageEdit.Text(ref Batch.m_Name, BatchName, "9.1" + Idx);
            PageEdit.Number(ref Batch.m_LotNum, Lot, "9.2" + Idx);
            PageEdit.Combo(ref Batch.m_AutoInc, BatchAutoInc, "9.3" + Idx);
            // The array grows to three lines so that every box has a slot; the new slots start
            // null. A longer array keeps its extra lines.
            if (Batch.m_Comment.Length < 3)
                Array.Resize(ref Batch.m_Comment, 3);
            for (int i = 0; i < 3; i++)
                PageEdit.Text(ref Batch.m_Comment[i], BatchDesc[i], "9.4" + Idx);
            BatchJob1.ApplyJob(ref Batch.m_Job1, ref Batch.m_Job1Parm1, "9.5" + Idx);
            BatchJob2.ApplyJob(ref Batch.m_Job2, ref Batch.m_Job2Parm1, "9.6" + Idx);
            PageEdit.Combo(ref Batch.m_Type, BatchType, "9.7" + Idx);
            return true;
        }
    }
}
