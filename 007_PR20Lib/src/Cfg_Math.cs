/*
 * Edits one math channel per tab. A math channel can be a calculated value, a counter or a
 * totalizer, and its settings live in PR20_Global.TagCfg right after the analog inputs, at index
 * m_nAI plus the tab index. InitCfgData builds the item tree and wires the change and syntax
 * handlers, SetItems fills the option lists, GetCfgData copies a tag into the items, and
 * ApplyCfgData writes back the section for the chosen type and then reapplies processing. Static
 * helpers rebuild the shared report, counter, totalizer and max/min/average name and index lists
 * held in Cfg_Base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using ControlsLib.Interfaces;
using ControlsLib;
using DBLib	;
using DataStore;
using JerrysLib;

namespace PR20_Lib
{
    class Cfg_Math : Cfg_Base
    {
        private CfgData m_Name;
        private CfgData m_Desc;
        private CfgData m_Type;
        private CfgData m_Log;
        private CfgData m_DataType;
        private CfgData m_ValueRange;
        private CfgData m_Trigger;
        private CfgData m_Method;
        private CfgData m_Speed;
        private CfgData m_Tolerance;
        private CfgData m_Express;
        private CfgData m_Scale;
        private CfgData m_SclUnit;
        private CfgData m_SclType;
        private CfgData m_Decimal;
        private CfgData m_SclTable;
        private CfgData m_Event;
        private CfgData m_Counter;
        private CfgData m_CntUnit;
        private CfgData m_CntPreset;
        private CfgData m_Tolz;
        private CfgData m_Source;
        private CfgData m_Action;
        private CfgData m_TolzDec;
        private CfgData m_Period;
        private CfgData m_TolzUnit;
        private CfgData m_TolzPreset;
        private CfgData m_LowCut;
        private CfgData[] m_No = new CfgData[5];
        private CfgData[] m_EType = new CfgData[5];
        private CfgData[] m_ESP = new CfgData[5];
        private CfgData[] m_ELOG = new CfgData[5];
        private CfgData[] m_EJ1 = new CfgData[5];
        private CfgData[] m_EJ2 = new CfgData[5];
        private CfgData[] m_EHyst = new CfgData[5];

        public Cfg_Math()
        {
            // The shared job parameter lists are rebuilt when the page is constructed. This means
            // they reflect the stored channel types before any tab is edited.
            UpdateJobParamList();
        }

        public override void InitialTabs()
        {
            // One tab is created for each math channel.
            m_Tabs = PR20_Global.m_nMath;
            base.InitialTabs();
        }

        // 设置数据类型,名称，缺省值,选择列表,选择列表名称
        public override void InitCfgData()
        {
            m_Name = new CfgData("Name", CfgData.CfgEditing.MText);
            m_Name.MaxStringLen = 18;
            m_Desc = new CfgData("Desc", CfgData.CfgEditing.MText);

            m_Type = new CfgData("Type", CfgData.CfgEditing.Options);

            m_Log = new CfgData("Log");

            m_DataType = new CfgData("DataType", CfgData.CfgEditing.Options, m_Log);
            m_ValueRange = new CfgData("Value Range", CfgData.CfgEditing.Fixed, m_DataType);
            m_Trigger = new CfgData("Trigger", CfgData.CfgEditing.Options, m_Log);
            m_Method = new CfgData("Method", CfgData.CfgEditing.Options, m_Log);
            m_Speed = new CfgData("Speed", CfgData.CfgEditing.Options, m_Log);
            m_Tolerance = new CfgData("Tolerance", CfgData.CfgEditing.Number, m_Log);

            m_Express = new CfgData("Expression", CfgData.CfgEditing.LText);

            // Scale, Counter, Totalizer and Events are group headers that carry no value.
            // m_Type_OnChange shows only the Scale, Counter or Totalizer group that matches the
            // selected type.
            m_Scale = new CfgData("Scale", CfgData.CfgEditing.None);
            m_SclUnit = new CfgData("Unit", CfgData.CfgEditing.MText, m_Scale);
            m_SclUnit.MaxStringLen = 9;
            m_SclType = new CfgData("Transformation", CfgData.CfgEditing.Options, m_Scale);
            m_Decimal = new CfgData("Decimal", CfgData.CfgEditing.Options, m_Scale);
            // The table item is parented to Transformation rather than to Scale.
            // m_SclType_OnChange shows it only when the transformation index is above 0.
            m_SclTable = new CfgData("Table", CfgData.CfgEditing.Table, m_SclType);

            m_Counter = new CfgData("Counter", CfgData.CfgEditing.None);
            m_CntUnit = new CfgData("Unit", CfgData.CfgEditing.MText, m_Counter);
            m_CntUnit.MaxStringLen = 9;
            m_CntPreset = new CfgData("Preset", CfgData.CfgEditing.Number, m_Counter);

            m_Tolz = new CfgData("Totalizer", CfgData.CfgEditing.None);
            m_Source = new CfgData("Source", CfgData.CfgEditing.Options, m_Tolz);
            m_Action = new CfgData("Action", CfgData.CfgEditing.Options, m_Tolz);
            m_TolzDec = new CfgData("Decimal", CfgData.CfgEditing.Options, m_Tolz);
            m_Period = new CfgData("Period", CfgData.CfgEditing.Options, m_Tolz);
            m_TolzUnit = new CfgData("Unit", CfgData.CfgEditing.MText, m_Tolz);
            m_TolzUnit.MaxStringLen = 9;
            m_TolzPreset = new CfgData("Preset", CfgData.CfgEditing.Number, m_Tolz);
            m_LowCut = new CfgData("Low Cut", CfgData.CfgEditing.Number, m_Tolz);

            m_Event = new CfgData("Events", CfgData.CfgEditing.None);
            // All five event slots get the same set of items from InitEventData. Every event type
            // selector shares one change handler, which receives the item that changed.
            for (int i = 0; i < 5; ++i)
            {
                InitEventData(i, m_Event,
                        ref m_No[i], ref m_EType[i], ref m_ESP[i], ref m_ELOG[i],
                        ref m_EJ1[i], ref m_EJ2[i], ref m_EHyst[i]);
                m_EType[i].OnChange += new CfgData.DataChangeDelegate(m_EType_OnChange);
            }

            m_Type.OnChange += new CfgData.DataChangeDelegate(m_Type_OnChange);
            m_DataType.OnChange += new CfgData.DataChangeDelegate(m_DataType_OnChange);
            m_Trigger.OnChange += new CfgData.DataChangeDelegate(m_Trigger_OnChange);
            m_SclType.OnChange += new CfgData.DataChangeDelegate(m_SclType_OnChange);

            m_Name.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_Name_OnCheckSyntax);
            m_Type.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_Type_OnCheckSyntax);
            m_Express.OnCheckSyntax+=new CfgData.CheckSyntaxDelegate(m_Express_OnCheckSyntax);
            m_SclTable.OnCheckSyntax += new CfgData.CheckSyntaxDelegate(m_SclTable_OnCheckSyntax);

            base.InitCfgData();
        }

        bool m_Type_OnCheckSyntax(CfgData cfg)
        {
            // This reads the type already stored in this tab's tag, not the new selection. The
            // check therefore compares the saved type with the new choice.
            int ChType = PR20_Global.TagCfg[PR20_Global.m_nAI + this.TabIdx].m_Tag.m_ChType;
            List<JobOwnerData> alJob=null;
            // Nothing is checked when the stored type is 0 or when the selection equals the stored
            // type.
            if (ChType > 0 && ChType != m_Type.GetSelect())
            {
                switch (ChType)
                {// 0 from AI; 1 to Math; 2 to counter ; 3 totalizer
                    case 1:
                        alJob = JobsforMath;
                        break;
                    case 2:
                        alJob = JobsforCont;
                        break;
                    case 3:
                        alJob = JobsforTolz;
                        break;
                } 
                // The first job whose target is this tag triggers the prompt. Yes calls
                // DisableJobs for the old type and this tag, then accepts the change; No rejects
                // it.
                for (int i = 0; i < alJob.Count; ++i)
                {
                    if (alJob[i].m_TargetTagIdx == PR20_Global.m_nAI + this.TabIdx)
                    {
                        CfgData.s_ErrorMsg = "This channel is already towarded by some jobs, change type will disable them! Continue?(Y/N)";
                        CfgData.s_MsgBoxBtn = MessageBoxButtons.YesNo;
                        if (CfgData.ShowError(CfgData.s_ErrorMsg) == DialogResult.Yes)
                        {
                            DisableJobs(ChType, PR20_Global.m_nAI + this.TabIdx);
                            break;
                        }
                        else
                            return false;
                    }
                }
            }
            return true;
        }
        // 填充选择项
        public override void SetItems()
        {
            m_Type.SetItems(MathTypes);
            // Source choices are every analog and math tag name in TagCfg order, so a selected
            // source index is also a tag index. For example, with 4 analog inputs, choice 4 is the
            // first math channel.
            int Idx = PR20_Global.m_nAI + PR20_Global.m_nMath;
            for (int i = 0; i < Idx; ++i)
            {
                TagData tagCfg = PR20_Global.TagCfg[i].m_Tag;
                m_Source.m_Items.Add(tagCfg.m_Name);
            }
            m_Action.SetItems(EnableTable);
            m_TolzDec.SetItems(DecTable);
            m_Period.SetItems(TolzPeriods);
            m_DataType.SetItems(DataTypeTable);
            m_ValueRange.SetItems(ValueRangeTable);
            m_Trigger.SetItems(TriggerTable);
            m_Method.SetItems(MethodTable);
            m_Speed.SetItems(SpeedTable);

            m_SclType.SetItems(ScaleTypeTable);
            m_Decimal.SetItems(DecTable);

            // Event type lists start with EvntTypeTable, and m_Type_OnChange swaps them according
            // to the channel type.
            for (int i = 0; i < m_EType.Length; ++i)
            {
                m_EType[i].SetItems(EvntTypeTable);
                m_ESP[i].SetItems(ROCTable);
                m_ELOG[i].SetItems(EventLogTable);
            }

            base.SetItems();
        }
        // 当检测到页面选择改变后是否做相应处理
        void m_Type_OnChange(CfgData cfg)
        {
            // Type 1 shows Scale and Expression, type 2 shows Counter and type 3 shows Totalizer.
            // Type 0 shows none of these sections.
            int Idx = m_Type.GetSelect();
            m_Scale.SetVisible(Idx == 1);
            m_Express.SetVisible(Idx == 1);
            m_Counter.SetVisible(Idx == 2);
            m_Tolz.SetVisible(Idx == 3);
            string[] evts=EvntTypeTable;
            // For types 2 and 3, the event types come from EventTypeTable_DI and only slots 0 and
            // 1 stay visible. Types 0 and 1 keep EvntTypeTable and show all five slots.
            if (Idx > 1) evts = EventTypeTable_DI;
            for (int i = 0; i < m_EType.Length; ++i)
            {
                m_EType[i].SetItems(evts);
                m_No[i].SetVisible(i <= 1 || !(Idx > 1));
            }
            // A default name is set only while s_CfgEditing is true. It is a type prefix plus the
            // 1-based tab number, so type 2 on TabIdx 2 gives "Cont3", and type 0 gives just "3".
            if (CfgData.s_CfgEditing)
            {
                string DefaultName = "";
                if (Idx == 1) DefaultName = "Math";
                else if (Idx == 2) DefaultName = "Cont";
                else if (Idx == 3) DefaultName = "Tolz";
                DefaultName += (TabIdx + 1).ToString();
                m_Name.SetTextData(DefaultName);
            }
            m_Name.m_TreeNode.EnsureVisible();
        }
        // 当检测到页面选择改变后是否做相应处理
        void m_SclType_OnChange(CfgData cfg)
        {
            m_SclTable.SetVisible(cfg.GetSelect() > 0);
            // Transformation 1 hides Decimal because ApplyCfgData then takes the decimals from the
            // scale table's m_OutDec instead of this item.
            m_Decimal.SetVisible(cfg.GetSelect() != 1);
            // The shared table dialog is told the current transformation index.
            PR20_Global.pTableDlg.m_Type = cfg.GetSelect();
        }

        bool m_Express_OnCheckSyntax(CfgData cfg)
        {
            int Idx = m_Type.GetSelect();
            // An empty expression is rejected only for type 1; the other types never use it.
            if (Idx == 1 && cfg.GetTextData() == "")
            {
                CfgData.s_ErrorMsg = cfg.GetTitle() + " cannot be empty!";
                return false;
            }
            return true;
        }

        bool m_SclTable_OnCheckSyntax(CfgData cfg)
        {
            // The table must have at least one entry whenever a transformation above 0 is
            // selected.
            if(m_SclType.GetSelect() > 0 )
                if( m_SclTable.GetTableData().m_Count == 0)
                {
                    CfgData.s_ErrorMsg = cfg.GetTitle() + " cannot be empty!";
                    return false;
                }
            return true;
        }
        // 当检测到页面选择改变后是否做相应处理
        void m_Trigger_OnChange(CfgData cfg)
        {
            TriggerChange(cfg, m_Method, m_Speed, m_Tolerance);
        }
        // 当检测到页面选择改变后是否做相应处理
        void m_DataType_OnChange(CfgData cfg)
        {
            int Idx = m_DataType.GetSelect();
            // ValueRangeTable is indexed in step with DataTypeTable. The range shown is the
            // ValueRange item at the same index as the selected data type.
            m_ValueRange.SetTextData(m_ValueRange.m_Items[Idx].ToString());
        }
        // 当检测到页面选择改变后是否做相应处理
        void m_EType_OnChange(CfgData cfg)
        {
            EventTypeChange(cfg, m_EType, m_ESP, m_EHyst);
        }
        // 检查名字语法
        bool m_Name_OnCheckSyntax(CfgData cfg)
        {
            string Name = m_Name.GetTextData();
            TagData tagCfg = null;
            string ErrMsg = "";
            // The name is compared only with the other math channels' names, not with analog input
            // names. The loop stops at the first error, and an empty name is reported on the first
            // pass.
            for (int i = 0; i < PR20_Global.m_nMath; ++i)
            {
                tagCfg = PR20_Global.TagCfg[i + PR20_Global.m_nAI].m_Tag;
                if (Name == "")
                    ErrMsg = "Name can not be empty!";
                else if (i != this.TabIdx)
                    if (Name == tagCfg.m_Name) ErrMsg = "Name is conflicted!";
                if (ErrMsg != "")
                {
                    break;
                }
            }
            if (ErrMsg != "")
            {
                CfgData.s_ErrorMsg = ErrMsg;
                return false;
            }
            else
                return true;
        }
        // 从配置中获取数据
        public override void GetCfgData(int Idx)
        {
            // Math tab Idx maps to tag Idx + m_nAI. Its alarm array supplies the event slots.
            TagData tagCfg = PR20_Global.TagCfg[Idx + PR20_Global.m_nAI].m_Tag;
            AlarmData[] aCfg = PR20_Global.TagCfg[Idx + PR20_Global.m_nAI].m_Alm;
            m_Name.SetTextData( tagCfg.m_Name);
            m_Desc.SetTextData( tagCfg.m_Desc);

            m_Type.SetSelectData( tagCfg.m_ChType);
            m_DataType.SetSelectData( tagCfg.m_DataType);
            m_Trigger.SetSelectData( tagCfg.m_Trigger);
            m_Method.SetSelectData( tagCfg.m_Method);
            m_Speed.SetSelectData( tagCfg.m_Speed);
            // Tolerance is formatted with its own decimal count, m_ToleDecimal, rather than the
            // channel decimal.
            m_Tolerance.SetTextData( PR20_Global.GetValueStr( tagCfg.m_Tolerance,tagCfg.m_ToleDecimal,true));

            int Pos = m_Type.GetSelect();
            int Dec = tagCfg.m_Decimal;
            m_Express.SetTextData( tagCfg.m_MathExpr);
            // The scale, counter and totalizer units are all loaded from the same m_Unit, so
            // whichever section is visible shows the stored unit. On apply, only the active
            // section writes it back.
            m_SclUnit.SetTextData( tagCfg.m_Unit);
            m_SclType.SetSelectData( tagCfg.m_SclType);
            m_Decimal.SetSelectData( Dec);
            // The scale table is taken from the shared Scales array at the tag's own table index.
            // ApplyCfgData writes back to that same slot.
            TScaleTable TabData= DataStore.GlobalFunctions.Scales[tagCfg.m_ScaleTableIdx];
            m_SclTable.SetTableData(TabData);

            m_CntUnit.SetTextData( tagCfg.m_Unit);
            // The counter preset is shown with 0 decimals. The totalizer preset and low cut use
            // the channel decimal Dec.
            m_CntPreset.SetTextData( PR20_Global.GetValueStr( tagCfg.m_Preset,0,true));

            m_Source.SetSelectData( tagCfg.m_Source);
            m_Action.SetSelectData( tagCfg.m_Action);
            m_TolzDec.SetSelectData( tagCfg.m_Decimal);
            // The stored period is in seconds and is converted to a choice index. For example,
            // 3600 shows as choice 2.
            m_Period.SetSelectData( GetPeriod( tagCfg.m_Period));
            m_TolzUnit.SetTextData( tagCfg.m_Unit);
            m_TolzPreset.SetTextData( PR20_Global.GetValueStr( tagCfg.m_Preset,Dec,true));
            m_LowCut.SetTextData( PR20_Global.GetValueStr( tagCfg.m_LowCut,Dec,true));
            for (int i = 0; i < aCfg.Length; ++i)
                GetEventData(aCfg[i], Dec, m_EType[i], m_ESP[i], m_ELOG[i],
                        m_EJ1[i], m_EJ2[i], m_EHyst[i]);
            base.GetCfgData(Idx);
            RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_MATH, Idx);
        }
        // 将配置应用到系统对应对象
        public override bool ApplyCfgData(int Idx)
        {
            TagData tagCfg = PR20_Global.TagCfg[Idx + PR20_Global.m_nAI].m_Tag;
            AlarmData[] aCfg = PR20_Global.TagCfg[Idx + PR20_Global.m_nAI].m_Alm;

            ControlsLib.GlobalFunctions.UpdateTagName(tagCfg.m_Name, m_Name.GetTextData());//先更新记录列表中的名称。否则编辑过名称后，原先的记录名称不能显示

            m_Name.ApplyTextData(ref tagCfg.m_Name);
            m_Desc.ApplyTextData(ref tagCfg.m_Desc);

            // This must be computed before ApplySelData overwrites m_ChType. It later decides
            // whether counter processing is applied.
            bool Updated = m_Type.GetSelect() != tagCfg.m_ChType;

            m_Type.ApplySelData(ref tagCfg.m_ChType);
            m_DataType.ApplySelData(ref tagCfg.m_DataType);
            m_Trigger.ApplySelData(ref tagCfg.m_Trigger);
            m_Method.ApplySelData(ref tagCfg.m_Method);
            m_Speed.ApplySelData(ref tagCfg.m_Speed);
            m_Tolerance.ApplyTextData(ref tagCfg.m_Tolerance);

            // Only the section for the newly applied type is written. Fields that belong to the
            // other types keep their stored values.
            if (tagCfg.m_ChType == 1)
            {
                m_Express.ApplyTextData(ref tagCfg.m_MathExpr);
                m_SclUnit.ApplyTextData(ref tagCfg.m_Unit);
                m_SclType.ApplySelData(ref tagCfg.m_SclType);
                if (tagCfg.m_SclType > 0)
                    m_SclTable.ApplyTableData(ref DataStore.GlobalFunctions.Scales[tagCfg.m_ScaleTableIdx]);
                // With transformation 1, the decimal count is copied from the scale table's output
                // decimals, matching the hidden Decimal item.
                if (tagCfg.m_SclType == 1)
                    tagCfg.m_Decimal = DataStore.GlobalFunctions.Scales[tagCfg.m_ScaleTableIdx].m_OutDec;
                else
                    m_Decimal.ApplySelData(ref tagCfg.m_Decimal);
            }
            else if (tagCfg.m_ChType == 2)
            {
                m_CntUnit.ApplyTextData(ref tagCfg.m_Unit);
                m_CntPreset.ApplyTextData(ref tagCfg.m_Preset);
                // Counters always store 0 decimals.
                CfgData.ApplyByte(ref tagCfg.m_Decimal, 0);
            }
            else if (tagCfg.m_ChType == 3)
            {
                m_Source.ApplySelData(ref tagCfg.m_Source);
                m_Action.ApplySelData(ref tagCfg.m_Action);
                m_TolzDec.ApplySelData(ref tagCfg.m_Decimal);
                // The period is first applied as a choice index and then converted to seconds in
                // place. For example, choice 1 is stored as 60.
                m_Period.ApplySelData(ref tagCfg.m_Period);
                ApplyPeriod(ref tagCfg.m_Period);
                m_TolzUnit.ApplyTextData(ref tagCfg.m_Unit);
                m_TolzPreset.ApplyTextData(ref tagCfg.m_Preset);
                m_LowCut.ApplyTextData(ref tagCfg.m_LowCut);
            }
            CfgData.ChangeNotify(4, Idx);
            for (int i = 0; i < aCfg.Length; ++i)
            {
                ApplyEventData(aCfg[i], m_EType[i], m_ESP[i], m_ELOG[i],
                    m_EJ1[i], m_EJ2[i], m_EHyst[i]);
                // Each channel reserves five event codes. For example, Idx 0 slot 2 sends
                // (1+0)*5+2 = 7, and Idx 1 slot 0 sends 10.
                CfgData.ChangeNotify(99, (1 + Idx) * 5 + i);    
            }
            // Reprocessing runs only when s_Modified is set. The name and index lists, with
            // m_nCont and m_nTolz, are rebuilt before the math and converter are reapplied.
            if (CfgData.s_Modified)
            {
                UpdateJobParamList();
                DataProcessor.ApplyMath(Idx);
                DataProcessor.ApplyConverter(Idx);
                // ApplyCont runs only when the type has just changed and the new type is a
                // counter.
                if (Updated)
                {
                    if (tagCfg.m_ChType == 2)
                        DataProcessor.ApplyCont(Idx);
                }
            }
            return base.ApplyCfgData(Idx);
        }

        // 周期秒数 -> 选择项序号
        private int GetPeriod(int P)
        {
            // Seconds map to a choice index: 1 to 0, 60 to 1 and 3600 to 2. Any other value is
            // returned unchanged.
            switch (P)
            {
                case 1:
                    P = 0;
                    break;
                case 60:
                    P = 1;
                    break;
                case 3600:
                    P = 2;
                    break;
            }
            return P;
        }
        // 选择项序号 -> 周期秒数
        private void ApplyPeriod(ref ushort P)
        {
            // This is the inverse of GetPeriod: 0 to 1 s, 1 to 60 s and 2 to 3600 s. Other values
            // are left unchanged.
            switch (P)
            {
                case 0:
                    P = 1;
                    break;
                case 1:
                    P = 60;
                    break;
                case 2:
                    P = 3600;
                    break;
            }
        }

        public static void UpdateJobParamList()
        {
            UpdateReportList();
            UpdateMaxMinAveList();
        }
        /// <summary>
        /// The full report list is laid out as m_nMath counter slots, "All Counters" (-2), m_nMath
        /// totalizer slots, "All Totalizers" (-3), then one MaxMinAve slot per analog and math tag,
        /// and finally "All CH MaxMinAve" (-1). The forUI lists hold only the real entries.
        /// </summary>
        public static void UpdateReportList()
        {
            string aName = "";
            int Idx=0;
            int CountCnt = 0;
            int CountTol = 0;
            int CountCh = 0;
            Cfg_Base.ReportNameList.Clear();
            Cfg_Base.ReportIdxList.Clear();
            Cfg_Base.ReportNameListforUI.Clear();
            Cfg_Base.ContNameList.Clear();
            Cfg_Base.ContIdxList.Clear();
            Cfg_Base.ContNameListforUI.Clear();
            Cfg_Base.TolzNameList.Clear();
            Cfg_Base.TolzIdxList.Clear();
            Cfg_Base.TolzNameListforUI.Clear();

            TagData tagCfg = null;
            int nChType;
            // Every math channel keeps a slot so positions follow channel order. A channel that is
            // not a counter gets an empty name and -99. For example, with m_nAI 2 and m_nMath 2,
            // where tag 2 is a counter and tag 3 is a math channel, ContIdxList becomes [2, -99,
            // -2] and ContNameListforUI holds only tag 2's name.
            for (int i = 0; i < PR20_Global.m_nMath; ++i)
            {
                Idx = PR20_Global.m_nAI + i;
                tagCfg = PR20_Global.TagCfg[Idx].m_Tag;
                nChType = tagCfg.m_ChType;
                if (nChType == 2)
                {
                    aName = tagCfg.m_Name;
                    CountCnt++;
                    Cfg_Base.ReportNameListforUI.Add(aName);
                    Cfg_Base.ContNameListforUI.Add(aName);
                }
                else
                {
                    aName = "";
                    Idx = -99;
                }
                Cfg_Base.ReportNameList.Add(aName);
                Cfg_Base.ReportIdxList.Add(Idx);
                Cfg_Base.ContNameList.Add(aName);
                Cfg_Base.ContIdxList.Add(Idx);
            }
            // 全部
            aName = "All Counters";
            // "All Counters" is offered in the UI lists only when there is more than one counter.
            // It always occupies its -2 slot in the full lists.
            if (CountCnt > 1)
            {
                Cfg_Base.ReportNameListforUI.Add(aName);
                Cfg_Base.ContNameListforUI.Add(aName);
            }
            Idx = -2;
            Cfg_Base.ReportNameList.Add(aName);
            Cfg_Base.ReportIdxList.Add(Idx);
            Cfg_Base.ContNameList.Add(aName);
            Cfg_Base.ContIdxList.Add(Idx);
            // The counter count is published globally for other code to use.
            PR20_Global.m_nCont = CountCnt;

            for (int i = 0; i < PR20_Global.m_nMath; ++i)
            {
                Idx = PR20_Global.m_nAI + i;
                tagCfg = PR20_Global.TagCfg[Idx].m_Tag;
                nChType = tagCfg.m_ChType;
                // This follows the same slot rule as the counters. Totalizers keep their tag
                // index, others get -99, and "All Totalizers" reaches the UI lists only when there
                // are two or more.
                if (nChType == 3)
                {
                    aName = tagCfg.m_Name;
                    CountTol++;
                    Cfg_Base.ReportNameListforUI.Add(aName);
                    Cfg_Base.TolzNameListforUI.Add(aName);
                }
                else
                {
                    aName = "";
                    Idx = -99;
                }
                Cfg_Base.ReportNameList.Add(aName);
                Cfg_Base.ReportIdxList.Add(Idx);
                Cfg_Base.TolzNameList.Add(aName);
                Cfg_Base.TolzIdxList.Add(Idx);
            }
            // 全部
            aName = "All Totalizers";
            if (CountTol > 1)
            {
                Cfg_Base.ReportNameListforUI.Add(aName);
                Cfg_Base.TolzNameListforUI.Add(aName);
            }
            Idx = -3;
            Cfg_Base.ReportNameList.Add(aName);
            Cfg_Base.ReportIdxList.Add(Idx);
            Cfg_Base.TolzNameList.Add(aName);
            Cfg_Base.TolzIdxList.Add(Idx);
            PR20_Global.m_nTolz = CountTol;

            int CountAll = PR20_Global.m_nAI + PR20_Global.m_nMath;
            for (int i = 0; i < CountAll; ++i)
            {
                Idx = i;
                tagCfg = PR20_Global.TagCfg[Idx].m_Tag;

                nChType = tagCfg.m_ChType;
                // Analog inputs are always listed by position, while math tags are listed only
                // when their type is 0 or 1.
                if ((i < PR20_Global.m_nAI) || (nChType <= 1))
                {
                    aName = tagCfg.m_Name + " MaxMinAve";
                    if (nChType < 1) CountCh++;
                    Cfg_Base.ReportNameListforUI.Add(aName);
                }
                else
                {
                    aName = "";
                    Idx = -99;
                }
                Cfg_Base.ReportNameList.Add(aName);
                Cfg_Base.ReportIdxList.Add(Idx);
            }
            // 全部
            aName = "All CH MaxMinAve";
            // Unlike the counter and totalizer summaries, the all-channel entry is always added to
            // the UI list.
            Cfg_Base.ReportNameList.Add(aName);
            Cfg_Base.ReportIdxList.Add(-1);
            Cfg_Base.ReportNameListforUI.Add(aName);
        }
        /// <summary>
        /// This builds one slot per analog and math tag, in tag order. Here the type filter (0 or 1
        /// only) applies to analog tags too. The closing "All Channels" entry with index -1 is
        /// always offered.
        /// </summary>
        public static void UpdateMaxMinAveList()
        {
            Cfg_Base.MaxMinAveNameList.Clear();
            Cfg_Base.MaxMinAveIdxList.Clear();
            Cfg_Base.MaxMinAveNameListforUI.Clear();
            int Idx = 0;
            int CountAll = PR20_Global.m_nAI + PR20_Global.m_nMath;
            TagData tagCfg=null;
            string aName = "";
            for (int i = 0; i < CountAll; ++i)
            {
                tagCfg = PR20_Global.TagCfg[i].m_Tag;
                if (tagCfg.m_ChType <= 1)
                {
                    aName = tagCfg.m_Name;
                    Idx=i;
                    Cfg_Base.MaxMinAveNameListforUI.Add(aName);
                }
                else
                {
                    aName = "";
                    Idx = -99;
                }
                Cfg_Base.MaxMinAveNameList.Add(aName);
                Cfg_Base.MaxMinAveIdxList.Add(Idx);
            }
            // Idx=-1 表示全部
            aName = "All Channels";
            Idx = -1;
            Cfg_Base.MaxMinAveNameList.Add(aName);
            Cfg_Base.MaxMinAveIdxList.Add(Idx);
            Cfg_Base.MaxMinAveNameListforUI.Add(aName);
        }

    }

}
