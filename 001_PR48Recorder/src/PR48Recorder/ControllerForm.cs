using System;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The controller page: one tab per controller (RecorderGlobal.m_ControllerCount, at most
    /// MAX_CTRL), audit group 6: the controller's name and parameter (GlobalFunctions.Ctrls) and
    /// its channel, the controller tag of RecorderGlobal.m_ControllerTagCfg (name, description,
    /// type, how it is logged and its 5 events). A channel name that another channel has is
    /// refused.
    /// </summary>
    public class ControllerForm : PageForm
    {
        public TabControl ControllertabControl { get { return tabControl1; } }

        private FieldPanel m_Fields = new FieldPanel();
        private TextBox CtrlName = new TextBox();
        private TextBox CtrlParameter = new TextBox();
        private TextBox ChName = new TextBox();
        private TextBox ChDesc = new TextBox();
        private ComboBox ChType = FieldPanel.NewList();
        private ComboBox ChDataType = FieldPanel.NewList();
        private ComboBox ChTrigger = FieldPanel.NewList();
        private ComboBox ChMethod = FieldPanel.NewList();
        private ComboBox ChSpeed = FieldPanel.NewList();
        private GroupBox m_EventGroup = new GroupBox();
        private EventEditor m_Events = new EventEditor(5, true);

        public ControllerForm()
        {
            m_Fields.Rows = 5;
            ChName.MaxLength = 18;
            m_Fields.Add("Name", CtrlName);
            m_Fields.Add("Parameter", CtrlParameter);
            m_Fields.Add("S_TreeItemChannel+Name", ChName);
            m_Fields.Add("S_TreeItemChannel+S_TreeItemDesc", ChDesc);
            m_Fields.Add("S_TreeItemChannel+Type", ChType);
            m_Fields.Add("S_TreeItemChannel+Log+S_TreeItemDataType", ChDataType);
            m_Fields.Add("S_TreeItemChannel+Log+Trigger", ChTrigger);
            m_Fields.Add("S_TreeItemChannel+Log+Method", ChMethod);
            m_Fields.Add("S_TreeItemChannel+Log+Speed", ChSpeed);
            m_EventGroup.Size = new System.Drawing.Size(m_Events.Width + 16, m_Events.Height + 30);
            m_Events.Location = new System.Drawing.Point(8, 24);
            m_EventGroup.Controls.Add(m_Events);
            m_Fields.AddBelow(m_EventGroup);
            m_Editor = m_Fields;
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemController");
            m_Fields.GetMultiLanguage();
            m_EventGroup.Text = LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events");
            FieldPanel.SetItems(ChType, PR20_Lib.Cfg_Base.EnableTable);
            FieldPanel.SetItems(ChDataType, PR20_Lib.Cfg_Base.DataTypeTable);
            FieldPanel.SetItems(ChTrigger, PR20_Lib.Cfg_Base.TriggerTable);
            FieldPanel.SetItems(ChMethod, PR20_Lib.Cfg_Base.MethodTable);
            FieldPanel.SetItems(ChSpeed, PR20_Lib.Cfg_Base.SpeedTable);
            m_Events.GetMultiLanguage();
        }

        /// <summary>
        /// One tab per controller; GlobalFunctions.Ctrls gets an entry for each controller it has
        /// none for yet.
        /// </summary>
        public void CreateTagList()
        {
            string[] Names = TagNames(RecorderGlobal.m_ControllerTagCfg);
            Array.Resize(ref Names, Math.Min(Math.Min(RecorderGlobal.m_ControllerCount, RecorderGlobal.MAX_CTRL), Names.Length));
            if (GlobalFunctions.Ctrls == null)
                GlobalFunctions.Ctrls = new CtrlData[0];
            for (int i = GlobalFunctions.Ctrls.Length; i < Names.Length; i++)
            {
                Array.Resize(ref GlobalFunctions.Ctrls, i + 1);
                GlobalFunctions.Ctrls[i] = new CtrlData();
            }
            SetTabs(Names, RecorderGlobal.m_ControllerIdx);
        }

        public void GetControllerData(int Idx)
        {
            SelectTab(Idx);
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { CtrlName, ChName };
        }

        protected override void GetEntry(int Idx)
        {
            PRTagCfg Cfg = RecorderGlobal.m_ControllerTagCfg[Idx];
            TagData Tag = Cfg.m_Tag;
            RecorderGlobal.m_ControllerIdx = Idx;
            CtrlName.Text = GlobalFunctions.Ctrls[Idx].m_Name;
            CtrlParameter.Text = GlobalFunctions.Ctrls[Idx].m_Parameter;
            ChName.Text = Tag.m_Name;
            ChDesc.Text = Tag.m_Desc;
            FieldPanel.Select(ChType, Tag.m_ChType);
            FieldPanel.Select(ChDataType, Tag.m_DataType);
            FieldPanel.Select(ChTrigger, Tag.m_Trigger);
            FieldPanel.Select(ChMethod, Tag.m_Method);
            FieldPanel.Select(ChSpeed, Tag.m_Speed);
            m_Events.GetEvents(Cfg.m_Alm, Tag.m_Decimal);
        }

        protected override bool ApplyEntry()
        {
            return ApplyControllerData();
        }

        /// <summary>
        /// Writes the controller shown back; a channel name another channel has (or none), or a
        /// setpoint or hysteresis that is not a number, is refused.
        /// </summary>
        public bool ApplyControllerData()
        {
            // the entry shown (GetEntry): while the next tab is being selected, Mono's tab
            // control already has it as SelectedIndex
            int Idx = RecorderGlobal.m_ControllerIdx;
            if (tabControl1.TabCount == 0)
                return true;
            CtrlData Ctrl = GlobalFunctions.Ctrls[Idx];
            TagData Tag = RecorderGlobal.m_ControllerTagCfg[Idx].m_Tag;
            string Ch = "." + Idx.ToString();
            if (!PageEdit.IsNameFree(Tag, ChName) || !m_Events.CheckEvents())
                return false;
            PageEdit.Text(ref Ctrl.m_Name, CtrlName, "6.1" + Ch);
            PageEdit.Text(ref Ctrl.m_Parameter, CtrlParameter, "6.2" + Ch);
            if (PageEdit.Text(ref Tag.m_Name, ChName, "6.3" + Ch))
                tabControl1.TabPages[Idx].Text = Tag.m_Name;
            PageEdit.Text(ref Tag.m_Desc, ChDesc, "6.4" + Ch);
            PageEdit.Combo(ref Tag.m_ChType, ChType, "6.5" + Ch);
            PageEdit.Combo(ref Tag.m_DataType, ChDataType, "6.6" + Ch);
            PageEdit.Combo(ref Tag.m_Trigger, ChTrigger, "6.7" + Ch);
            PageEdit.Combo(ref Tag.m_Method, ChMethod, "6.8" + Ch);
            PageEdit.Combo(ref Tag.m_Speed, ChSpeed, "6.9" + Ch);
            m_Events.ApplyEvents("6", 10, Ch);
            return true;
        }
    }
}
