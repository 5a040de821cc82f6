/*
 * Tests for the PR20 recorder library that build their tag table and recorder configuration in
 * static globals, then drive the library through its public entry points. Each test starts from
 * SetTags or SetRecorder, which replace the shared tag arrays, name dictionaries and per-channel
 * processor arrays, so no state carries over between tests. A test then fills only the processor
 * slots it uses (MathCtrl, TagConverter, Totalizer, Counter) and calls Init before Calculate,
 * DoConvert or ProcessTagValues. Reports and configuration files are written to a fresh folder
 * under the temp path, and the test removes that folder afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using DataStore;
using PR20_Lib;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 007 PR20Lib: math channels, the per-tag processing and alarm jobs, reports and the
    /// configuration files. Each test lays out its own tag table in DataStore.GlobalFunctions.
    /// </summary>
    public class PR20LibTests
    {
        /// <summary>
        /// Tags[0..1] are system tags (Tags[1] the current user), the named ones follow.
        /// </summary>
        static TagData[] SetTags(params string[] Names)
        {
            // The two system names come first, so the first name passed in lands at Tags[2]; for
            // example, SetTags("A", "B") gives A at index 2 and B at index 3.
            List<string> All = new List<string> { "Sys", "CurrentUser" };
            All.AddRange(Names);
            // The table and both dictionaries are rebuilt in the same order, so a name's position
            // in each dictionary matches its index in Tags.
            DataStore.GlobalFunctions.Tags = new TagData[All.Count];
            DataStore.GlobalFunctions.TagDictionary.Clear();
            DataStore.GlobalFunctions.DefaultTagDic.Clear();
            for (int i = 0; i < All.Count; i++)
            {
                DataStore.GlobalFunctions.Tags[i] = new TagData { m_Name = All[i] };
                DataStore.GlobalFunctions.TagDictionary.Add(All[i]);
                DataStore.GlobalFunctions.DefaultTagDic.Add(All[i]);
            }
            // Only the names passed in are registered with MathCtrl, so an expression can use
            // these names but not Sys or CurrentUser.
            MathCtrl.Tags.Clear();
            foreach (string Name in Names) MathCtrl.AddTag(Name);
            return DataStore.GlobalFunctions.Tags;
        }

        /// <summary>
        /// Clears and refills the list in place, so the static list object that the library reads
        /// stays the same.
        /// </summary>
        static void SetList(List<int> Lst, params int[] Items)
        {
            Lst.Clear();
            Lst.AddRange(Items);
        }

        static PRTagCfg Channel(TagData Tag)
        {
            PRTagCfg Cfg = new PRTagCfg { m_Tag = Tag };
            // Each alarm slot gets an object, so code that reads a channel's alarms finds no null
            // entries.
            for (int i = 0; i < Cfg.m_Alm.Length; i++) Cfg.m_Alm[i] = new AlarmData();
            return Cfg;
        }

        /// <summary>
        /// One AI (Tags[2]) and four math channels (Tags[3..6]): math, math, totalizer, counter.
        /// </summary>
        static TagData[] SetRecorder()
        {
            // Gives AI1 at Tags[2], Math1..Cont1 at Tags[3..6] and DO1 at Tags[7].
            TagData[] Tags = SetTags("AI1", "Math1", "Math2", "Tolz1", "Cont1", "DO1");
            PR20_Global.IsDemo = 0;
            // The start indices are tag indices and the counts are channel counts; the AO start of
            // 100 with a count of 0 means no AO tag is ever reached.
            PR20_Global.m_StAI = 2; PR20_Global.m_nAI = 1;
            PR20_Global.m_StMath = 3; PR20_Global.m_nMath = 4;
            PR20_Global.m_StAO = 100; PR20_Global.m_nAO = 0;
            PR20_Global.m_nDI = 0; PR20_Global.DICfg = new TDICfg[0];
            PR20_Global.TagCfg = new PRTagCfg[5];
            // TagCfg[i] wraps Tags[2 + i], so TagCfg index 0 is AI1 and indices 1..4 are the four
            // math channels.
            for (int i = 0; i < 5; i++) PR20_Global.TagCfg[i] = Channel(Tags[2 + i]);
            PR20_Global.DOCfg = new TDOCfg[] { new TDOCfg { m_Tag = Tags[7] } };
            DataStore.GlobalFunctions.Scales = new TScaleTable[4];
            for (int i = 0; i < 4; i++) DataStore.GlobalFunctions.Scales[i] = new TScaleTable();
            // Math channel i uses scale table i, so Math1 scales through table 0 and Math2 through
            // table 1.
            for (int i = 0; i < 4; i++) Tags[3 + i].m_ScaleTableIdx = (byte)i;
            DataProcessor.Filters = new Filter[] { new Filter() };
            // These per-channel arrays start with null slots, and each test fills only the slot of
            // the channel it processes.
            DataProcessor.MathExprs = new MathCtrl[4];
            DataProcessor.Converters = new TagConverter[4];
            DataProcessor.Tolzs = new Totalizer[4];
            DataProcessor.Conts = new Counter[4];
            DataProcessor.AOExprs = new MathCtrl[0];
            DataProcessor.Calculators = new JerrysLib.Calculator[5];
            // One calculator per TagCfg entry keeps the min, max and average that the report tests
            // read back through Calculators[0].
            for (int i = 0; i < 5; i++)
            {
                DataProcessor.Calculators[i] = new JerrysLib.Calculator();
                DataProcessor.Calculators[i].Init(PR20_Global.TagCfg[i]);
            }
            return Tags;
        }

        [Fact]
        public void MathChannel_HiLoOverNestedPow_RemainderAndDomainErrors_BadExpressionGivesPosition()
        {
            // With A = 5, B = 7 and C = 3, HI picks the largest of 25, 7 and 3.
            TagData[] Tags = SetTags("A", "B", "C", "M");
            Tags[2].ValueDouble = 5; Tags[3].ValueDouble = 7; Tags[4].ValueDouble = 3;
            TagData M = Tags[5];
            M.m_MathExpr = "HI(POW(A,2),B,C)";
            MathCtrl Ctrl = new MathCtrl();
            Ctrl.Init(M);
            // Calculate returns the result and also stores it in the channel tag, as the next
            // assert checks.
            Assert.Equal(25, Ctrl.Calculate());
            Assert.Equal(25, M.ValueDouble);
            M.m_MathExpr = "LO(A,POW(B,2),C)*2";
            // SetExpression reads m_MathExpr again, so the same controller can switch to a new
            // expression without another Init.
            Ctrl.SetExpression();
            // LO(5, 49, 3) is 3, and 3 * 2 gives 6.
            Assert.Equal(6, Ctrl.Calculate());
            // The ordinary remainder; a root of a negative value and a logarithm of 0 are errors.
            M.m_MathExpr = "A%C";
            Ctrl.SetExpression();
            Assert.Equal(2, Ctrl.Calculate());
            foreach (string Expr in new[] { "SQRT(A-B)", "LN(A-A)" })
            {
                M.m_MathExpr = Expr;
                Ctrl.SetExpression();
                // sqrt(5 - 7) and ln(0) both give 1.7e308 rather than NaN or infinity.
                Assert.Equal(1.7e308, Ctrl.Calculate());
            }

            // Err receives a position in the failed expression: a misplaced operator in the first
            // case, and the unregistered name X in the second.
            int Err = 0;
            Assert.False(new MathCtrl().CompileExpression("A+*B", ref Err));
            Assert.Equal(2, Err);
            Assert.False(new MathCtrl().CompileExpression("A+X", ref Err));
            Assert.Equal(3, Err);
        }

        [Fact]
        public void ProcessTagValues_FiltersScalesAndTotalizes_AlarmJobsDriveCounterAndDO()
        {
            TagData[] Tags = SetRecorder();
            TagData AI = Tags[2], Math1 = Tags[3], Math2 = Tags[4], Tolz = Tags[5], Cont = Tags[6], DO = Tags[7];
            // SMA over 10 samples: the average of the samples so far.
            AI.m_ChType = 1; AI.m_Filter = 1;
            // Init binds the filter to AI1 before any sample is processed.
            DataProcessor.Filters[0].Init(AI);
            foreach (double v in new double[] { 10, 20, 30 })
            {
                AI.ValueDouble = v;
                DataProcessor.ProcessTagValues(PR20_Global.m_StAI);
            }
            // The three filtered values are 10, 15 and 20, so the calculator's min of 10 and max
            // of 20 show that it sees the filtered value, not the raw 30.
            Assert.Equal(20, AI.ValueDouble);
            Assert.Equal(10, DataProcessor.Calculators[0].GetMinVal());
            Assert.Equal(20, DataProcessor.Calculators[0].GetMaxVal());

            // 2-point table: linear 0..100 -> 0..1000; 3-point table y = x*x through 0, 10, 20.
            TScaleTable T0 = DataStore.GlobalFunctions.Scales[0], T1 = DataStore.GlobalFunctions.Scales[1];
            // Points with unset entries stay at 0, so table 0 runs from (0,0) to (100,1000) and
            // table 1 passes through (0,0), (10,100) and (20,400).
            T0.m_Count = 2; T0.m_In[1] = 100; T0.m_Out[1] = 1000;
            T1.m_Count = 3; T1.m_In[1] = 10; T1.m_In[2] = 20; T1.m_Out[1] = 100; T1.m_Out[2] = 400;
            Math1.m_ChType = 1; Math1.m_SclType = 1; Math1.m_MathExpr = "AI1";
            Math2.m_ChType = 1; Math2.m_SclType = 1; Math2.m_MathExpr = "AI1-5";
            for (int i = 0; i < 2; i++)
            {
                DataProcessor.MathExprs[i] = new MathCtrl();
                DataProcessor.MathExprs[i].Init(Tags[3 + i]);
                DataProcessor.Converters[i] = new TagConverter();
                // Converter index m_nAI + i is the TagCfg index of math channel i, here 1 for
                // Math1 and 2 for Math2.
                DataProcessor.Converters[i].Init(PR20_Global.m_nAI + i);
                DataProcessor.ProcessTagValues(PR20_Global.m_StMath + i);
            }
            // Math1 = 20 gives 20 / 100 * 1000 = 200; Math2 = 15 gives 225 on the three-point
            // table, where a straight line from (10,100) to (20,400) would give 250.
            Assert.Equal(200, Math1.ValueDouble, 6);
            Assert.Equal(225, Math2.ValueDouble, 6);

            // Totalizer of AI1 per second: each pass adds 20 (the scan counter pinned to 0).
            Tolz.m_ChType = 3; Tolz.m_Source = 0; Tolz.m_Period = 1; Tolz.m_Action = 1;
            DataProcessor.Tolzs[2] = new Totalizer();
            DataProcessor.Tolzs[2].Init(Tolz);
            // ScanCnt is a private static field, so it is reached through reflection.
            FieldInfo ScanCnt = typeof(DataProcessor).GetField("ScanCnt", BindingFlags.NonPublic | BindingFlags.Static);
            for (int i = 0; i < 2; i++)
            {
                // Resetting the counter before every pass keeps both passes in the same state, so
                // each adds the 20 of AI1.
                ScanCnt.SetValue(null, 0);
                DataProcessor.ProcessTagValues(PR20_Global.m_StMath + 2);
            }
            Assert.Equal(40, Tolz.ValueDouble);

            // Alarm jobs: count up and set DO1, then preset and count down, then reset the total.
            Cont.m_ChType = 2; Cont.m_Preset = 5;
            DataProcessor.Conts[3] = new Counter();
            DataProcessor.Conts[3].Init(Cont);
            // Job parameters index these lists by math channel (Cfg_Math.UpdateReportList).
            SetList(Cfg_Base.ContIdxList, -99, -99, -99, 4);
            SetList(Cfg_Base.TolzIdxList, -99, -99, 3, -99);
            // Parameter 3 picks the counter of math channel 3 through ContIdxList, and parameter 0
            // picks DO1 as the first DO.
            AlarmData Alm = new AlarmData { m_Job1 = PR20_Global.JB_INC_CNT, m_Job1Parm1 = 3, m_Job2 = PR20_Global.JB_DO_LH_ON, m_Job2Parm1 = 0 };
            DataStore.GlobalFunctions.Alarms = new AlarmData[] { Alm };
            // AlarmEvent(0) runs the jobs of Alarms[0], which is the same Alm object that is
            // edited between calls.
            PR20_Global.AlarmEvent(0);
            Assert.Equal(1, Cont.ValueDouble);
            Assert.Equal(1, DO.ValueDouble);
            Alm.m_Job1 = PR20_Global.JB_PRST_CNT; Alm.m_Job2 = PR20_Global.JB_DEC_CNT; Alm.m_Job2Parm1 = 3;
            PR20_Global.AlarmEvent(0);
            // Preset sets the count to 5 and decrement then takes it to 4, in job order.
            Assert.Equal(4, Cont.ValueDouble);
            // Parameter 2 picks Tolz1 through TolzIdxList and clears its total of 40.
            Alm.m_Job1 = PR20_Global.JB_RST_TOLZ; Alm.m_Job1Parm1 = 2; Alm.m_Job2 = PR20_Global.JB_NONE;
            PR20_Global.AlarmEvent(0);
            Assert.Equal(0, Tolz.ValueDouble);
        }

        [Fact]
        public void ScaleTable_MathChannelType_TakesItsOutputsFromTheMathChannels()
        {
            // Outputs of type 2 name math channels: channel 1 holds 0 and channel 2 holds 1000,
            // with one AI before the math channels in TagCfg.
            TagData[] Tags = SetRecorder();
            TScaleTable T = DataStore.GlobalFunctions.Scales[0];
            // With one AI, output channel n reads TagCfg[m_nAI + n], so channel 1 is Tags[4] and
            // channel 2 is Tags[5]; Math1 at channel 0 is not among them.
            T.m_Count = 2; T.m_In[1] = 100; T.m_CH[0] = 1; T.m_CH[1] = 2;
            Tags[4].ValueDouble = 0; Tags[5].ValueDouble = 1000;
            Tags[3].m_ChType = 1; Tags[3].m_SclType = 2; Tags[3].ValueDouble = 25;
            TagConverter Conv = new TagConverter();
            Conv.Init(PR20_Global.m_nAI);
            Conv.DoConvert();
            // 25 on a 0..100 input range over outputs of 0..1000 gives 250.
            Assert.Equal(250, Tags[3].ValueDouble, 6);
        }

        // A fixed table of three points (y = x * x) follows a reading back onto a table point, and
        // a reading back to 0 after the first search.
        [Fact]
        public void ScaleTable_FixedTable_FollowsReadingsOntoItsPoints()
        {
            TagData[] Tags = SetRecorder();
            TScaleTable T = DataStore.GlobalFunctions.Scales[0];
            T.m_Count = 3; T.m_In[1] = 10; T.m_In[2] = 20; T.m_Out[1] = 100; T.m_Out[2] = 400;
            Tags[3].m_ChType = 1; Tags[3].m_SclType = 1;
            foreach (double Last in new double[] { 10, 0 })
            {
                // A new converter in each pass makes the second search start from the same state
                // as the first.
                TagConverter Conv = new TagConverter();
                Conv.Init(PR20_Global.m_nAI);
                Tags[3].ValueDouble = 15;
                Conv.DoConvert();
                // 15 lies between points 10 and 20 and gives 15 * 15 = 225.
                Assert.Equal(225, Tags[3].ValueDouble, 6);
                Tags[3].ValueDouble = Last;
                Conv.DoConvert();
                Assert.Equal(Last * Last, Tags[3].ValueDouble, 6);
            }
        }

        [Fact]
        public void JobData_NamesThePrintJob()
        {
            // Parameter 0 doesn't change the name of the print job.
            Assert.Equal("Print", PR20_Global.GetJobData(PR20_Global.JB_PRINT, 0));
        }

        [Fact]
        public void Reports_TwoPeriodsLoggedSavedAndLoaded_GiveMinMaxAverage()
        {
            TagData[] Tags = SetRecorder();
            TagData AI = Tags[2];
            AI.m_ChType = 1; AI.m_Unit = "C"; AI.m_Decimal = 1;
            // Report entry 0 and the MaxMinAve list name AI1 (TagCfg index 0).
            SetList(Cfg_Base.ReportIdxList, 0);
            SetList(Cfg_Base.MaxMinAveIdxList, 0);
            // Both lists are emptied, so the report holds no counter or totalizer entries.
            SetList(Cfg_Base.ContIdxList);
            SetList(Cfg_Base.TolzIdxList);
            int Param = 0;
            // A unique folder keeps reports from other runs out of the loaded rows.
            string Dir = Path.Combine(Path.GetTempPath(), "pr20rpt" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            DataStore.GlobalFunctions.DataStorePath = Dir;
            DataStore.GlobalFunctions.RtReports.Clear();
            // St lies one minute back, so the detail query covers the rows logged below.
            DateTime St = DateTime.Now.AddMinutes(-1);

            foreach (double[] Period in new[] { new double[] { 1, 2, 3 }, new double[] { 5, 7 } })
            {
                // Resetting the calculator starts each period's min, max and average afresh, so
                // each LogReport call holds one period.
                DataProcessor.Calculators[0].Reset();
                foreach (double v in Period)
                {
                    AI.ValueDouble = v;
                    DataProcessor.Calculators[0].Calculate();
                }
                ReportCtrl.LogReport(Param);
            }
            ReportCtrl.SaveReport();
            // SaveReport writes the logged rows and empties the real-time list.
            Assert.Empty(DataStore.GlobalFunctions.RtReports);

            TReportLst[] Rows = new TReportLst[4];
            // Only the two logged rows exist, so 2 of the 4 requested rows are filled.
            Assert.Equal(2, ReportCtrl.LoadPartOfReport(Rows, 0, 4));
            // m_Val holds max, min and average: the first period's max is 3, and the second
            // period's min is 5 and its average is (5 + 7) / 2 = 6 over 2 samples.
            Assert.Equal(3, Rows[0].m_Val[0]);
            Assert.Equal(5, Rows[1].m_Val[1]);
            Assert.Equal(6, Rows[1].m_Val[2]);
            Assert.Equal(2, (int)Rows[1].m_RngCnt);

            List<TReportLst> Lst = new List<TReportLst>();
            ReportCtrl.GetDetailData(St, DateTime.Now.AddMinutes(1), Lst);
            Assert.Equal(2, Lst.Count);
            // Merges the detail rows into one row covering both periods.
            ReportCtrl.GetPeriodData(Lst);
            TReportLst Sum = Assert.Single(Lst);
            Assert.Equal(7, Sum.m_Val[0]);
            Assert.Equal(1, Sum.m_Val[1]);
            // The average is weighted by sample count: (2 * 3 + 6 * 2) / 5 = 18 / 5 = 3.6.
            Assert.Equal(3.6, Sum.m_Val[2] / Sum.m_RngCnt, 6);
            // The code joins paths with '\': without MONO_IOMAP that is part of a name beside Dir.
            Directory.Delete(Dir, true);
            // Removes the folder that is created beside Dir when the name ends in "\Report".
            if (Directory.Exists(Dir + "\\Report")) Directory.Delete(Dir + "\\Report", true);
        }

        // A select entry whose list is emptied shows no item.
        [Fact]
        public void SelectEntryGivenAnEmptyListShowsNoItem()
        {
            // The tree, the entry list and the creating flag are static, so they are saved here
            // and restored in finally for the other tests.
            System.Windows.Forms.TreeView OldTree = CfgData.s_Tree;
            List<CfgData> OldCfgs = CfgData.s_Cfgs;
            bool OldCreating = CfgData.s_CfgCreating;
            CfgData.s_Tree = new System.Windows.Forms.TreeView();
            CfgData.SetCfgs(new List<CfgData>());
            CfgData.s_CfgCreating = true;
            try
            {
                // The entry's node is the only one added to the new tree, so it is Nodes[0].
                CfgData Sel = new CfgData("Mode", CfgDef.TYPE_SELECT, null);
                Sel.SetItems(new object[] { "Off", "On" });
                Sel.SetSelectData(1);
                Sel.SetItems(new object[0]);
                // With no items left, the node shows only the entry name and the separator.
                Assert.Equal("Mode: ", CfgData.s_Tree.Nodes[0].Text);
            }
            finally
            {
                CfgData.s_Tree = OldTree;
                CfgData.s_Cfgs = OldCfgs;
                CfgData.s_CfgCreating = OldCreating;
            }
        }

        /// <summary>
        /// Records the order and arguments of the stop and start calls that LoadConfig makes on
        /// GlobalFunctions.m_Core.
        /// </summary>
        public class Core
        {
            /// <summary>
            /// Calls is filled in call order, so the assert can check the sequence.
            /// </summary>
            public List<string> Calls = new List<string>();
            public void AppStop() { Calls.Add("AppStop"); }
            public void AppStart(bool Cold) { Calls.Add("AppStart " + Cold); }
        }

        [Fact]
        public void SaveConfigThenLoadConfig_RestoresTheConfigurationAndRestartsTheCore()
        {
            TagData[] Tags = SetRecorder();
            DataStore.GlobalFunctions.Header = new CfgHeader();
            DataStore.GlobalFunctions.TagHeader = new TagCfgHeader();
            DataStore.GlobalFunctions.Instrument = new TInstrumentCfg { m_Name = "REC1" };
            DataStore.GlobalFunctions.Alarms = new AlarmData[] { new AlarmData { m_SetpointValue = 42 } };
            Tags[3].m_MathExpr = "AI1*2";
            // One page flag, which LoadConfig is expected to set to 1.
            AllTempData.m_UpdatePage = new byte[1];
            // An empty expression array means no math controller is rebuilt from Tags during the
            // round trip.
            DataProcessor.MathExprs = new MathCtrl[0];
            string Dir = Path.Combine(Path.GetTempPath(), "pr20cfg" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);

            PR_Control.SaveConfig(Dir);
            // These values are changed after saving, so the asserts can only pass if LoadConfig
            // reads them back from the files.
            DataStore.GlobalFunctions.Instrument.m_Name = "OTHER";
            DataStore.GlobalFunctions.Alarms[0].m_SetpointValue = 0;
            DataStore.GlobalFunctions.Tags[3].m_MathExpr = "";
            Core Core = new Core();
            DataStore.GlobalFunctions.m_Core = Core;
            PR_Control.LoadConfig(Dir);

            Assert.Equal("REC1", DataStore.GlobalFunctions.Instrument.m_Name);
            Assert.Equal(42, DataStore.GlobalFunctions.Alarms[0].m_SetpointValue);
            Assert.Equal("AI1*2", DataStore.GlobalFunctions.Tags[3].m_MathExpr);
            // LoadConfig stops the core, then starts it with Cold set to false.
            Assert.Equal(new[] { "AppStop", "AppStart False" }, Core.Calls);
            Assert.Equal(1, AllTempData.m_UpdatePage[0]);
            Directory.Delete(Dir, true);
            // Removes the files that are created beside Dir when a name is joined with '\'.
            foreach (string f in new[] { "\\PanelCfg.bin", "\\TagCfg.bin" })
                if (File.Exists(Dir + f)) File.Delete(Dir + f);
        }
    }
}
