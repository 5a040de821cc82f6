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
        private TagEditors m_Tag;

        public ControllerForm()
        {
            m_Fields.Rows = 5;
            m_Fields.Add("Name", CtrlName);
            m_Fields.Add("Parameter", CtrlParameter);
            m_Tag = new TagEditors(m_Fields, "S_TreeItemChannel+", ChName, ChDesc, ChType, ChDataType, ChTrigger, ChMethod, ChSpeed);
            m_Events.PutInGroup(m_EventGroup);
            m_Fields.AddBelow(m_EventGroup);
            m_Editor = m_Fields;
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemController");
            m_Fields.GetMultiLanguage();
            m_EventGroup.Text = LangFuncs.GetString("S_TreeItemChannel") + "." + LangFuncs.GetString("Events");
            m_Tag.GetMultiLanguage();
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
            m_Tag.GetTag(Tag);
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
            m_Tag.ApplyTag(Tag, "6.", 3, Ch, tabControl1.TabPages[Idx]);
            m_Events.ApplyEvents("6", 10, Ch);
            return true;
        }
    }
}
