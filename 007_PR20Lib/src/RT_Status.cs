using System;
using System.Windows.Forms;
using DataStore;

namespace PR20_Lib
{
    /// <summary>
    /// Status page ("Status" on the side bar): the present state of the digital inputs and
    /// outputs, analog outputs, counters and totalizers, one tab per kind in StatusID.ST_* order.
    /// The values are refreshed every second while the page is shown; Up/Down turn a page of the
    /// list.
    /// </summary>
    class RT_Status : Cfg_Base
    {
        static string[] TabNames = { "DI", "DO", "AO", "Counter", "Totalizer" };
        private CfgData[] m_Items;
        private Timer m_Timer;

        public RT_Status()
        {
            m_Timer = new Timer();
            m_Timer.Interval = 1000;
            m_Timer.Tick += new EventHandler(m_Timer_Tick);
        }

        public override void InitialTabs()
        {
            m_Tabs = TabNames.Length;
            base.InitialTabs();
            for (int i = 0; i < m_Tabs; i++) tc.TabPages[i].Text = TabNames[i];
        }

        /// <summary>
        /// One read-only line per channel, as many as the longest list needs.
        /// </summary>
        public override void InitCfgData()
        {
            int n = Math.Max(Math.Max(PR20_Global.m_nDI, PR20_Global.m_nDO), Math.Max(PR20_Global.m_nAO, PR20_Global.m_nMath));
            m_Items = new CfgData[n];
            for (int i = 0; i < n; i++) m_Items[i] = new CfgData((i + 1).ToString(), CfgDef.TYPE_STATICTEXT);
            base.InitCfgData();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Taken out of the closed dialog, the page turns Visible on its own, but is not shown.
            m_Timer.Enabled = Visible && Parent != null;
        }

        void m_Timer_Tick(object sender, EventArgs e)
        {
            if (TabIdx >= 0) GetCfgData(TabIdx);
        }

        /// <summary>
        /// Fills the lines of the kind Index (StatusID.ST_*); counters and totalizers are the math
        /// channels of that type, other lines are hidden.
        /// </summary>
        public override void GetCfgData(int Index)
        {
            int Cnt = 0;
            TagData Tag;
            for (int i = 0; i < m_Items.Length; i++)
            {
                string Str = null;
                switch (Index)
                {
                    case StatusID.ST_DI:
                        if (i < PR20_Global.m_nDI) { Tag = PR20_Global.DICfg[i].m_Tag; Str = Tag.m_Name + "  " + (Tag.ValueDouble != 0 ? "ON" : "OFF"); }
                        break;
                    case StatusID.ST_DO:
                        if (i < PR20_Global.m_nDO) { Tag = PR20_Global.DOCfg[i].m_Tag; Str = "DO" + (i + 1).ToString() + "  " + (Tag.ValueDouble != 0 ? "ON" : "OFF"); }
                        break;
                    case StatusID.ST_AO:
                        if (i < PR20_Global.m_nAO) { Tag = PR20_Global.AOCfg[i].m_Tag; Str = "AO" + (i + 1).ToString() + "  " + PR20_Global.GetValueStr(Tag.ValueDouble * 100, 1, true) + " %"; }
                        break;
                    default:
                        // The math channels of the kind, in channel order.
                        while (Str == null && Cnt < PR20_Global.m_nMath)
                        {
                            Tag = PR20_Global.TagCfg[PR20_Global.m_nAI + Cnt].m_Tag;
                            Cnt++;
                            if (Tag.m_ChType == (Index == StatusID.ST_CONT ? 2 : 3))
                                Str = Tag.m_Name + "  " + PR20_Global.GetValueStr(Tag.ValueDouble, Tag.m_Decimal, true) + " " + Tag.m_Unit;
                        }
                        break;
                }
                m_Items[i].SetVisible(Str != null);
                if (Str != null) m_Items[i].SetTextData(Str);
            }
            base.GetCfgData(Index);
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_STATUS, 0);
        }

        /// <summary>
        /// A read-only page has nothing to apply.
        /// </summary>
        public override bool ApplyCfgData(int Idx)
        {
            CfgData.s_Modified = false;
            return false;
        }

        public void BtnFunc(Funcs func)
        {
            InputClass.PageKey(tv, func);
        }
    }
}
