using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Security.Principal;
using System.Collections.Generic;
using CommonGlobal;
using LanguageTool;
using DataStore;
using PR20_Lib;

namespace PR48Recorder
{
    public partial class MainForm : Form
    {
    
        #region "Language"
        private void CreateLanguageItem()
        {
    
            System.String defaultLanguage;
            System.String languageTag = "HKEY_CURRENT_USER\\SOFTWARE\\PanelStudio";
    
            // GetValue returns null when the key or value is absent, and the default language is
            // then used instead.
            System.Object languageObj = Microsoft.Win32.Registry.GetValue(
                keyName: languageTag,
                valueName: "MultiLanguage",
                defaultValue: null);
    
            LangFuncs.CreateLanguage(Application.StartupPath + "\\Language",
                exceptionCallback: null,
                syncType: 0);
            LanguageTool.LangFuncs.sLanguageList = LanguageTool.LangFuncs.GetLanguageList();
    
            //Set defaultLanguage as current language
            if (languageObj != null)
                defaultLanguage = LanguageTool.LangFuncs.LanguageList[
                    (System.Int32)languageObj];
            else
                defaultLanguage = LanguageTool.LangFuncs.DetermineDefaultLanguage();
    
            //Create the "Language" item
            for (System.Int32 i = 0; i < LanguageTool.LangFuncs.sLanguageList.Length; i++)
            {
                ToolStripMenuItem languageItem = new ToolStripMenuItem();
                languageItem.Click += this.MultiLanguage_Click;
                // Only the entry equal to the default language is checked and activated. If none
                // matches, SetLanguage is not called here.
                if (LanguageTool.LangFuncs.sLanguageList[i] == defaultLanguage)
                {
                    LanguageTool.LangFuncs.SetLanguage(
                        index: i);
                    languageItem.Checked = true;
                }
                languageItem.Text = LanguageTool.LangFuncs.sLanguageList[i];
    
                this.languageToolStripMenuItem.DropDownItems.Add(languageItem);
            }
    
            //Get multilanguage translation
            GetMultiLanguage();
        }
        #endregion
        #region "====== Runtime Tag And Send Configure ======"
        ////Create channel
        public void ConstructTagCfg()
        {
            int BaseTagIdx = 0; // based on PR Tag order
            int ActualTagIdx = 0;
            int TagIdx = 0;
            int AlmIdx = 0;
            int i;
            int PenIdx = 0;
            int DispIdx = 0;
    
            //----  tags ---
            System.Array.Resize(ref RecorderGlobal.m_TagCfg, RecorderGlobal.m_PR30_AI + RecorderGlobal.m_PR30_MATH);
            //create IO array
            System.Array.Resize(ref RecorderGlobal.m_DICfg, RecorderGlobal.m_PR30_DI);
            System.Array.Resize(ref RecorderGlobal.m_AOCfg, RecorderGlobal.m_PR30_AO);
            System.Array.Resize(ref RecorderGlobal.m_DOCfg, RecorderGlobal.m_PR30_DO);
            System.Array.Resize(ref RecorderGlobal.m_DisCfg, RecorderGlobal.m_PR30_DISPLAY);
            System.Array.Resize(ref RecorderGlobal.m_ExtTagCfg, RecorderGlobal.m_PR30_EXTERNAL);
            System.Array.Resize(ref RecorderGlobal.m_ControllerTagCfg, RecorderGlobal.m_PR30_CONTROLLER);
            System.Array.Resize(ref RecorderGlobal.m_ProCfg, RecorderGlobal.m_PR30_PROFILE);
    
            //-- AI
            for (i = 0; i < RecorderGlobal.m_PR30_AI; i++)
            {
                RecorderGlobal.m_TagCfg[i] = new PRTagCfg();
                // Each block reads from a fixed base in GlobalFunctions.Tags: AI 41, Math 89, DI
                // 149, AO 173, DO 185, External 220, Controller 316. The alarm mapping below uses
                // the same bases.
                RecorderGlobal.m_TagCfg[i].m_Tag = GlobalFunctions.Tags[41 + i];
                // AI channels from the seventeenth onward always get m_SclType 1, whatever the
                // loaded value.
                if (i >= 16) RecorderGlobal.m_TagCfg[i].m_Tag.m_SclType = 1;
                RecorderGlobal.m_TagCfg[i].m_TagIdx = 41 + i;
                //Prevent loading the data with overflow value which is out of boundary
                if (RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_Unit >= 2) RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_Unit = (Byte)0;
                // Stored values outside their range are reset to 0: unit 0–1, Dt 0–59, and T below
                // the tolerance source list count. This keeps later lookups inside their lists.
                if (RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_Dt >= 60) RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_Dt = (Byte)0;
                if (RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_T >= RecorderGlobal.TolzSrcNameListforUI.Count) RecorderGlobal.m_TagCfg[i].m_Tag.m_F0_T = (Byte)0;
                // The source list is only appended to here. This method does not clear it.
                RecorderGlobal.m_TagSourceList.Add(41 + i);
            }
            BaseTagIdx += RecorderGlobal.m_PR30_AI;
            TagIdx += RecorderGlobal.m_PR30_AI * 5;
            //-- Math
            for (i = 0; i < RecorderGlobal.m_PR30_MATH; i++)
            {
                AlmIdx = RecorderGlobal.m_PR30_AI + i;
                RecorderGlobal.m_TagCfg[AlmIdx] = new PRTagCfg();
                RecorderGlobal.m_TagCfg[AlmIdx].m_Tag = GlobalFunctions.Tags[89 + i];
                // A Math tag's scale table index is forced to its position among the Math
                // channels.
                RecorderGlobal.m_TagCfg[AlmIdx].m_Tag.m_ScaleTableIdx = (Byte)i;
                RecorderGlobal.m_TagCfg[AlmIdx].m_TagIdx = 89 + i;
                //Prevent loading the data with overflow value which is out of boundary
                if (RecorderGlobal.m_TagCfg[AlmIdx].m_Tag.m_F0_Unit >= 2) RecorderGlobal.m_TagCfg[AlmIdx].m_Tag.m_F0_Unit = (Byte)0;
                if (RecorderGlobal.m_TagCfg[AlmIdx].m_Tag.m_F0_T >= 60) RecorderGlobal.m_TagCfg[AlmIdx].m_Tag.m_F0_T = (Byte)0;
                RecorderGlobal.m_TagSourceList.Add(89 + i);
            }
            BaseTagIdx += RecorderGlobal.m_PR30_MATH;
            TagIdx += RecorderGlobal.m_PR30_MATH * 5;
            //-- DI
            for (i = 0; i < RecorderGlobal.m_PR30_DI; i++)
            {
                RecorderGlobal.m_DICfg[i] = new PRTagCfg();
                RecorderGlobal.m_DICfg[i].m_Tag = GlobalFunctions.Tags[149 + i];
                RecorderGlobal.m_DICfg[i].m_TagIdx = 149 + i;
            }
            BaseTagIdx += RecorderGlobal.m_PR30_DI;
            TagIdx += RecorderGlobal.m_PR30_DI * 2;
            //-- AO
            for (i = 0; i < RecorderGlobal.m_PR30_AO; i++)
            {
                RecorderGlobal.m_AOCfg[i] = new TAOCfg();
                RecorderGlobal.m_AOCfg[i].m_Tag = GlobalFunctions.Tags[173 + i];
            }
            BaseTagIdx += RecorderGlobal.m_PR30_AO;
            //-- DO
            for (i = 0; i < RecorderGlobal.m_PR30_DO; i++)
            {
                RecorderGlobal.m_DOCfg[i] = new TDOCfg();
                RecorderGlobal.m_DOCfg[i].m_Tag = GlobalFunctions.Tags[185 + i];
            }
            BaseTagIdx += RecorderGlobal.m_PR30_DO;
            //-- External
            for (i = 0; i < RecorderGlobal.m_PR30_EXTERNAL; i++)
            {
                RecorderGlobal.m_ExtTagCfg[i] = new PRTagCfg();
                RecorderGlobal.m_ExtTagCfg[i].m_Tag = GlobalFunctions.Tags[220 + i];
                RecorderGlobal.m_ExtTagCfg[i].m_TagIdx = 220 + i;
                RecorderGlobal.m_TagSourceList.Add(220 + i);
            }
            BaseTagIdx += RecorderGlobal.m_PR30_EXTERNAL;
            //-- Controller
            for (i = 0; i < RecorderGlobal.m_PR30_CONTROLLER; i++)
            {
                RecorderGlobal.m_ControllerTagCfg[i] = new PRTagCfg();
                RecorderGlobal.m_ControllerTagCfg[i].m_Tag = GlobalFunctions.Tags[316 + i];
                RecorderGlobal.m_ControllerTagCfg[i].m_TagIdx = 316 + i;
                RecorderGlobal.m_TagSourceList.Add(316 + i);
            }
    
            BaseTagIdx += RecorderGlobal.m_PR30_EXTERNAL;
            //-- Displays
            PenIdx = 0;
            for (i = 0; i < RecorderGlobal.m_PR30_DISPLAY; i++)
            {
                RecorderGlobal.m_DisCfg[i] = new TDisCfg(); //20081024
                for (int j = 0; j < RecorderGlobal.m_PR30_MAXPAGEPEN; j++)
                {
                    // Pens are handed out in one running sequence. Display i gets pens
                    // i*m_PR30_MAXPAGEPEN up to the next multiple minus one. With 6 pens per page,
                    // display 2 gets pens 12–17. Pens therefore needs at least m_PR30_DISPLAY *
                    // m_PR30_MAXPAGEPEN entries.
                    RecorderGlobal.m_DisCfg[i].m_Pen[j] = GlobalFunctions.Pens[PenIdx++];
                }
                RecorderGlobal.m_DisCfg[i].m_DispData = GlobalFunctions.Displays[DispIdx++];
                // In configurations whose header version is 106 or lower, display modes from 5
                // upward are shifted up by one. A stored mode 5 becomes 6, and lower modes are
                // unchanged.
                if (GlobalFunctions.Header.Version <= 106 && RecorderGlobal.m_DisCfg[i].m_DispData.m_Mode >= 5)
                    RecorderGlobal.m_DisCfg[i].m_DispData.m_Mode++;
            }
    
            //Sync email data
            if (GlobalFunctions.Instrument != null)
                if (GlobalFunctions.Instrument.m_Ver >= 110)
                    EMailUpdate();
    
            //---- alarms ---
            for (i = 0; i < GlobalFunctions.Header.AlarmDataCnt; i++)
            {
                if (GlobalFunctions.Alarms[i].m_Tag < 0) continue;
                TagIdx = GlobalFunctions.Alarms[i].m_Tag;
                // The memory event index is tested before the range checks. An alarm on that tag
                // is kept as the memory event and is never added to a channel's alarm list.
                if (TagIdx == RecorderGlobal.m_MemoryEventIndex)
                    RecorderGlobal.m_MemoryEvent = GlobalFunctions.Alarms[i];
                else if (TagIdx < 149)
                {
                    // Tags 41–148 hold AI (from 41) and Math (from 89) alarms. Math tags are
                    // folded into m_TagCfg right after the AI entries. With m_PR30_AI = 16, tag 90
                    // gives 90 - 41 = 49, and 49 is above 16, so the entry is 49 - 48 + 16 = 17.
                    // That is m_TagCfg[17], the second Math channel, which was loaded from tag 90.
                    ActualTagIdx = TagIdx - 41;
                    if (ActualTagIdx > RecorderGlobal.m_PR30_AI)
                        ActualTagIdx = ActualTagIdx - 48 + RecorderGlobal.m_PR30_AI;
                    // Tag numbers below 41 give a negative offset, and those alarms are skipped.
                    if (ActualTagIdx > -1)
                    {
                        // Each channel keeps at most 6 alarms. Any further alarms for the same tag
                        // are not added to the channel.
                        if (RecorderGlobal.m_TagCfg[ActualTagIdx].m_Alm.Count < 6)
                        {
                            // Channels with m_ChType 0 get their active and process flags zeroed.
                            // m_Modified is then raised so that a close or save writes the
                            // corrected alarm back.
                            if (RecorderGlobal.m_TagCfg[ActualTagIdx].m_Tag.m_ChType == 0) //Normal analog & Math
                            {
                                if (GlobalFunctions.Alarms[i].m_Active != 0 || GlobalFunctions.Alarms[i].m_Process != 0)
                                {
                                    GlobalFunctions.Alarms[i].m_Active = 0;
                                    GlobalFunctions.Alarms[i].m_Process = 0;
                                    RecorderGlobal.m_Modified = true;
                                }
                            }
                            RecorderGlobal.m_TagCfg[ActualTagIdx].m_Alm.Add(GlobalFunctions.Alarms[i]);
                        }
                    }
                }
                else if (TagIdx < 173)
                {
                    ActualTagIdx = TagIdx - 149;
                    if (ActualTagIdx >= 0)
                    {
                        // With no DI channels configured, there is no array slot to index, so the
                        // alarm is skipped.
                        if (RecorderGlobal.m_DICfg.Length == 0) continue;
                        if (RecorderGlobal.m_DICfg[TagIdx - 149].m_Alm.Count < 6)
                        {
                            RecorderGlobal.m_DICfg[TagIdx - 149].m_Alm.Add(GlobalFunctions.Alarms[i]);
                        }
                    }
                }
                else if (TagIdx < 316)
                {
                    ActualTagIdx = TagIdx - 220;
                    if (ActualTagIdx >= 0)
                    {
                        if (RecorderGlobal.m_ExtTagCfg.Length == 0) continue;
                        if (RecorderGlobal.m_ExtTagCfg[TagIdx - 220].m_Alm.Count < 6)
                        {
                            if (RecorderGlobal.m_ExtTagCfg[TagIdx - 220].m_Tag.m_ChType == 0) //Normal analog & Math
                            {
                                if (GlobalFunctions.Alarms[i].m_Active != 0 || GlobalFunctions.Alarms[i].m_Process != 0)
                                {
                                    GlobalFunctions.Alarms[i].m_Active = 0;
                                    GlobalFunctions.Alarms[i].m_Process = 0;
                                    RecorderGlobal.m_Modified = true;
                                }
                            }
                            RecorderGlobal.m_ExtTagCfg[TagIdx - 220].m_Alm.Add(GlobalFunctions.Alarms[i]);
                        }
                    }
                }
                else
                {
                    ActualTagIdx = TagIdx - 316;
                    if (ActualTagIdx >= 0)
                    {
                        if (RecorderGlobal.m_ControllerTagCfg.Length == 0) continue;
                        if (RecorderGlobal.m_ControllerTagCfg[TagIdx - 316].m_Alm.Count < 6)
                        {
                            if (RecorderGlobal.m_ControllerTagCfg[TagIdx - 316].m_Tag.m_ChType == 0) //Normal analog & Math
                            {
                                if (GlobalFunctions.Alarms[i].m_Active != 0 || GlobalFunctions.Alarms[i].m_Process != 0)
                                {
                                    GlobalFunctions.Alarms[i].m_Active = 0;
                                    GlobalFunctions.Alarms[i].m_Process = 0;
                                    RecorderGlobal.m_Modified = true;
                                }
                            }
                            RecorderGlobal.m_ControllerTagCfg[TagIdx - 316].m_Alm.Add(GlobalFunctions.Alarms[i]);
                        }
                    }
                }
            }
    
            #region "====== Profile ======"
            SegmentData segmentData = null;
            List<SegmentData> listSegment = null;
            List<Int32> listSegIdx = null;
            Int32 addIdx = -1;
    
            // m_ProCfg was sized to m_PR30_PROFILE, so GlobalFunctions.Profiles must not be longer
            // than that.
            for (i = 0; i < GlobalFunctions.Profiles.Length; i++)
            {
                RecorderGlobal.m_ProCfg[i] = new TProCfg();
                RecorderGlobal.m_ProCfg[i].m_Profile = GlobalFunctions.Profiles[i];
                for (Int32 j = 0; j < GlobalFunctions.Segments.Length; j++)
                {
                    segmentData = GlobalFunctions.Segments[j];
    
                    // Segments with a negative profile number belong to no profile and are never
                    // placed. Every profile scans the whole segment array.
                    if (segmentData.m_Profile < 0 || segmentData.m_Profile != i)
                        continue;
    
                    listSegment = RecorderGlobal.m_ProCfg[i].m_Segments;
                    listSegIdx = RecorderGlobal.m_ProCfg[i].m_SegIdx;
    
                    /*
                     * Find the index of profile where need to be inserted
                     * according to index(which display at first column of profile setup display) in ascending order.
                     * And insert current segment data to profile list.
                     */
                    addIdx = -1; //reset Index
                    // This keeps each profile's segments sorted by m_Index. A new segment goes in
                    // front of the first segment with a larger index. Existing indexes 1, 3, 5
                    // plus a new 4 give 1, 3, 4, 5. Equal indexes keep their order in
                    // GlobalFunctions.Segments, because the comparison is strict.
                    for (Int32 k = 0; k < listSegment.Count; k++)
                    {
                        if (segmentData.m_Index < listSegment[k].m_Index)
                        {
                            addIdx = k;
                            break;
                        }
                    }
                    if (addIdx >= 0)
                    {
                        listSegment.Insert(addIdx, segmentData);
                        // m_SegIdx runs parallel to m_Segments. At each position it holds the
                        // segment's index in GlobalFunctions.Segments, so both lists must be
                        // inserted at the same position.
                        listSegIdx.Insert(addIdx, j);
                    }
                    else
                    {
                        listSegment.Add(segmentData);
                        listSegIdx.Add(j);
                    }
                }
            }
            #endregion
            
            if (GlobalFunctions.Instrument != null)
            {
                // MAX_CTRL is 8 for instrument version 136 and later, otherwise 6. It is left
                // unchanged when no instrument is loaded.
                if (GlobalFunctions.Instrument.m_Ver >= 136)
                    RecorderGlobal.MAX_CTRL = 8;
                else
                    RecorderGlobal.MAX_CTRL = 6;
            }
    
            RecorderGlobal.UpdateReportList();
            RecorderGlobal.UpdateMaxMinAveList();
            RecorderGlobal.UpdateCopyPasteList(); //Copy paste source
            RecorderGlobal.UpdateTolzSrcList();
            RecorderGlobal.Batch_UpdateJobParamList();
            RecorderGlobal.UpdateJobOwners(); //20120102
            RecorderGlobal.UpdatePageList();
            RecorderGlobal.UpdateFastModeList();
            RecorderGlobal.UpdateMarkerPageList();
            // The instrument stores its security levels as a fixed-order array. Positions 0–6 map
            // to login, dump, clear, operate, config, stop and shutdown.
            RecorderGlobal.m_SecurityLevels.m_LoginFromPC = GlobalFunctions.Instrument.m_SecurityLevels[0];
            RecorderGlobal.m_SecurityLevels.m_Dump = GlobalFunctions.Instrument.m_SecurityLevels[1];
            RecorderGlobal.m_SecurityLevels.m_Clear = GlobalFunctions.Instrument.m_SecurityLevels[2];
            RecorderGlobal.m_SecurityLevels.m_Operate = GlobalFunctions.Instrument.m_SecurityLevels[3];
            RecorderGlobal.m_SecurityLevels.m_Config = GlobalFunctions.Instrument.m_SecurityLevels[4];
            RecorderGlobal.m_SecurityLevels.m_Stop = GlobalFunctions.Instrument.m_SecurityLevels[5];
            RecorderGlobal.m_SecurityLevels.m_Shutdown = GlobalFunctions.Instrument.m_SecurityLevels[6];
    
    
    
            //Get timeout setting for FDA, if recorder logout time is 0, system logout time should be 10 minute
            if (GlobalFunctions.Instrument.m_Security == (Byte)1)
            {
                // FDALogout is in seconds, and m_Logout is in minutes. A value of 5 gives 300. A
                // value of 0, or any non-FDA security mode, gives the 600 second default.
                if (GlobalFunctions.Instrument.m_Logout == 0)
                    FDALogout = 10 * 60;
                else
                    FDALogout = 60 * GlobalFunctions.Instrument.m_Logout;
            }
            else
            {
                FDALogout = 10 * 60;
            }
        }
    
        //email
        private void EMailUpdate()
        {
            // Alarms whose first or second job is of type 1 are marked as email alarms. That job's
            // first parameter becomes the matching email group. Alarms with a negative tag are
            // ignored.
            for (int i = 0; i < GlobalFunctions.Header.AlarmDataCnt; i++)
            {
                if (GlobalFunctions.Alarms[i].m_Tag < 0) continue;
                if ((GlobalFunctions.Alarms[i].m_Job1 == 1) || (GlobalFunctions.Alarms[i].m_Job2 == 1))
                {
                    GlobalFunctions.Alarms[i].m_Email = 1;
                    if (GlobalFunctions.Alarms[i].m_Job1 == 1) //choice the email group 1
                        GlobalFunctions.Alarms[i].m_EmailGroup1 = GlobalFunctions.Alarms[i].m_Job1Parm1;
                    if (GlobalFunctions.Alarms[i].m_Job2 == 1) //choice the email group 2
                        GlobalFunctions.Alarms[i].m_EmailGroup2 = GlobalFunctions.Alarms[i].m_Job2Parm1;
                }
            }
        }
        #endregion
        #region "====== Check Security Detail =========="
        //check secuity, if it is correct return true
        private Boolean CheckSecurity(
            Byte OldFDA,
            Byte OldBatch,
            Int32 OldModule,
            Byte OldDemo,
            Byte OldPlus,
            Int32 OldVer,
            Int32 OldBeta)
        {
            String SetFDA = "";
            String SetBatch = "";
            String errorMessage = "";
            String messageStr = "";
            Byte ConfigureDemo = 0;
    
            // The first check of a session, when m_FirmWareVer is 0, only records the device's
            // security mode and firmware version and accepts. Later checks compare the stored
            // settings with the loaded instrument.
            if (RecorderGlobal.m_FirmWareVer == 0)
            {
                RecorderGlobal.m_FDA_ID = GlobalFunctions.Instrument.m_Security;
                RecorderGlobal.m_FirmWareVer = GlobalFunctions.Header.Version;
            }
            else
            {
                // The checks run in a fixed order. The first mismatch shows one error and returns
                // false, so later checks are not reported.
                if (OldFDA != GlobalFunctions.Instrument.m_Security)
                {
                    if (OldFDA == 0)
                        CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageTheSecuritySetting1..."), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    else
                        CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageTheSecuritySetting2..."), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }
    
                if (OldBatch != GlobalFunctions.Instrument.m_Batch_Runtime)
                {
                    // Batch states other than 0 or 1 leave the label empty in the message.
                    switch (OldBatch)
                    {
                        case 0:
                            SetBatch = LangFuncs.GetString("Disable");
                            break;
                        case 1:
                            SetBatch = LangFuncs.GetString("Enable");
                            break;
                    }
    
                    switch (GlobalFunctions.Instrument.m_Batch_Runtime)
                    {
                        case 0:
                            SetFDA = LangFuncs.GetString("Disable");
                            break;
                        case 1:
                            SetFDA = LangFuncs.GetString("Enable");
                            break;
                    }
    
                    // The message template is split on '^' into three pieces, and the old and new
                    // states are placed between them. CCommonGlobal.StringList is shared and is
                    // overwritten by each split.
                    CCommonGlobal.CutSubString(LangFuncs.GetString("S_ShowMessageTheBatchSetting..."), "^", ref CommonGlobal.CCommonGlobal.StringList);
                    messageStr = CCommonGlobal.StringList[0] + SetBatch + CCommonGlobal.StringList[1] + SetFDA + CCommonGlobal.StringList[2];
                    CCommonGlobal.MessageDialog(messageStr, LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }
    
                if (OldModule != GlobalFunctions.Instrument.m_Model)
                {
                    CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageTheModule"), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }       
                
                // From version 123 the demo state is taken from CurrentDemo. Older versions use
                // the instrument's own m_Demo.
                if (GlobalFunctions.Instrument.m_Ver >= 123)
                    ConfigureDemo = Convert.ToByte(CurrentDemo);
                else
                    ConfigureDemo = GlobalFunctions.Instrument.m_Demo;
    
                if (OldDemo != ConfigureDemo)
                {
                    CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageTheDemo"), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }
                // A mismatch in m_Plus reports the same message as a model mismatch.
                if (OldPlus != GlobalFunctions.Instrument.m_Plus)
                {
                    CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageTheModule"), LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }
                // The beta comparison applies only to version 106. It rejects a configuration
                // whose beta number is higher than the device's. Version 106 with beta 3 is shown
                // as "106B3".
                if (GlobalFunctions.Instrument.m_Ver == 106 && OldBeta > GlobalFunctions.Instrument.m_Beta)
                {
                    errorMessage = LangFuncs.GetString("S_ShowMessageRecorderConfigure...");
                    CCommonGlobal.CutSubString(errorMessage, "^", ref CCommonGlobal.StringList);
    
                    errorMessage = CCommonGlobal.StringList[0] + OldVer.ToString() + "B" + OldBeta.ToString() + CCommonGlobal.StringList[1];
                    CCommonGlobal.MessageDialog(errorMessage, LangFuncs.GetString("Error"), CCommonGlobal.MessageIcon.Error);
                    return false;
                }
            }
            return true;
        }
        #endregion
        #region " Tree View  "
        //Create tree view
        private void CreateTree()
        {
            TreeNode ChannelNode = null;
            TreeNode SubNode = null;
    
            treeView1.Visible = true;
            // The tree is rebuilt from scratch on every call. Node Name stays fixed, while Text
            // follows the current language.
            treeView1.SelectedNode = null;     // Mono keeps a cleared node selected
            treeView1.Nodes.Clear(); //Empty Tree
            //Channel----------------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemChannel"));
            ChannelNode.Name = "Channel";
            treeView1.Nodes.Add(ChannelNode);
    
            if (RecorderGlobal.m_PR30_AI != 0)
            {
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemAI"));
                SubNode.Name = "AI";
                ChannelNode.Nodes.Add(SubNode);
    
                // The first channel node the login may use (function 8) becomes the selection.
                // Later nodes never replace it.
                if (treeView1.SelectedNode == null)
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = SubNode;
                SubNode = null;
            }
            if (RecorderGlobal.m_PR30_DI != 0)
            {
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemDI"));
                SubNode.Name = "DI";
                ChannelNode.Nodes.Add(SubNode);
    
                if (treeView1.SelectedNode == null)
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = SubNode;
                SubNode = null;
            }
            // From version 122 the Math node depends only on the channel count. Older versions
            // also need m_Plus to be neither 0 nor 2.
            if (GlobalFunctions.Instrument.m_Ver >= 122) // math PR20
            {
                if (RecorderGlobal.m_PR30_MATH != 0)
                {
                    SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemMath"));
                    SubNode.Name = "Math";
                    ChannelNode.Nodes.Add(SubNode);
    
                    if (treeView1.SelectedNode == null)
                        if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                            treeView1.SelectedNode = SubNode;
                    SubNode = null;
                }
            }
            else
            {
                if ((GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2) && RecorderGlobal.m_PR30_MATH != 0)
                {
                    SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemMath"));
                    SubNode.Name = "Math";
                    ChannelNode.Nodes.Add(SubNode);
    
                    if (treeView1.SelectedNode == null)
                        if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                            treeView1.SelectedNode = SubNode;
                    SubNode = null;
                }
            }
    
            if (RecorderGlobal.m_PR30_AO != 0)
            {
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemAO"));
                SubNode.Name = "AO";
                ChannelNode.Nodes.Add(SubNode);
    
                if (treeView1.SelectedNode == null)
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = SubNode;
                SubNode = null;
            }
            if (RecorderGlobal.m_PR30_DO != 0)
            {
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemDO"));
                SubNode.Name = "DO";
                ChannelNode.Nodes.Add(SubNode);
    
                if (treeView1.SelectedNode == null)
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = SubNode;
                SubNode = null;
            }
    
            // The External node has the same m_Plus condition at every version.
            if ((GlobalFunctions.Instrument.m_Plus != 0 && GlobalFunctions.Instrument.m_Plus != 2) && RecorderGlobal.m_PR30_EXTERNAL != 0)
            {
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemExternal"));
                SubNode.Name = "External";
                ChannelNode.Nodes.Add(SubNode);
                if (treeView1.SelectedNode == null)
    
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = SubNode;
                SubNode = null;
            }
            ChannelNode.Expand();
            ChannelNode = null;
            //Controller------------------------------------
            if (RecorderGlobal.m_PR30_CONTROLLER != 0)
            {
                ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemController"));
                ChannelNode.Name = "Controller";
                treeView1.Nodes.Add(ChannelNode);
                if (treeView1.SelectedNode == null)
                    if (RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                        treeView1.SelectedNode = ChannelNode;
                //------------------------------------------
                SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemProfile"));
                SubNode.Name = "Profile";
                ChannelNode.Nodes.Add(SubNode);
                SubNode = null;
    
                ChannelNode.Expand();
                ChannelNode = null;
            }
            //Display----------------------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemDisplay"));
            ChannelNode.Name = "Display";
            treeView1.Nodes.Add(ChannelNode);
            // Display is selected without a permission check when nothing was selected earlier, so
            // the tree always ends with a selection.
            if (treeView1.SelectedNode == null)
                treeView1.SelectedNode = ChannelNode;
            ChannelNode = null;
            //Batch-------------------------------------------
            if (GlobalFunctions.Instrument.m_Batch_Runtime > 0)
            {
                ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemBatch"));
                ChannelNode.Name = "Batch";
                treeView1.Nodes.Add(ChannelNode);
                ChannelNode = null;
            }
            // Start/Stop appears only above version 105, and Marker only from version 160.
            if (GlobalFunctions.Instrument.m_Ver > 105)
            {  //105 then no this function
                ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemStart"));
                ChannelNode.Name = "Start/Stop";
                treeView1.Nodes.Add(ChannelNode);
                ChannelNode = null;
            }
            if (GlobalFunctions.Instrument.m_Ver >= 160)
            {
                ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemMarker"));
                ChannelNode.Name = "Marker";
                treeView1.Nodes.Add(ChannelNode);
                ChannelNode = null;
            }
            //Tools----------------------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemTools"));
            ChannelNode.Name = "Tools";
            treeView1.Nodes.Add(ChannelNode);
    
            SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemTimer"));
            SubNode.Name = "Timer";
            ChannelNode.Nodes.Add(SubNode);
            SubNode = null;
    
            SubNode = new TreeNode(LangFuncs.GetString("S_TreeItemClock"));
            SubNode.Name = "Clock";
            ChannelNode.Nodes.Add(SubNode);
            SubNode = null;
    
            ChannelNode.Expand();
            ChannelNode = null;
            //Communication------------------------------         
            ChannelNode = new TreeNode(LangFuncs.GetString("Communication"));
            ChannelNode.Name = "Communication";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
            //System-Instrument--------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemInstrument"));
            ChannelNode.Name = "Instrument";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
            //System-Security Set------------------------
            if (GlobalFunctions.Instrument.m_Security == 0)
                ChannelNode = new TreeNode(LangFuncs.GetString("Password"));
            else
                ChannelNode = new TreeNode(LangFuncs.GetString("S_FormMessageUserAccount"));
            ChannelNode.Name = "Security";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
            //System-Demo Set------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemDemo"));
            ChannelNode.Name = "Demo";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
            //System-AutoPrint Set------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemAutoPrint"));
            ChannelNode.Name = "AutoPrint";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
            //System-System Info------------------------
            ChannelNode = new TreeNode(LangFuncs.GetString("S_TreeItemSystemInfo"));
            ChannelNode.Name = "SystemInfo";
            treeView1.Nodes.Add(ChannelNode);
            ChannelNode = null;
        }
        #endregion
        #region "Close project"
        //Close project
        private Boolean CloseProjectFlow()
        {
            String tempNetworkFolderPath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName+"_Temp";
            
            // After a real-time logout, the apply and save steps are skipped and closing goes
            // straight to the logout log.
            if (!RecorderGlobal.m_RealTimeLogout)
            {
                // ApplyAll's result gates this prompt. On Yes the temp folder is removed and the
                // method returns at once, so the logout log and ClearTagData below are not reached
                // on this path.
                if (RecorderGlobal.m_ProjectName != null && ApplyAll() >= 0) //-2:Config syntax error -1:Configure Size out of boundary
                {
                    if (CCommonGlobal.MessageDialog(LangFuncs.GetString( "S_ShowMessageThereAre..."), LangFuncs.GetString("Information"), CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
                    {
                        if (Directory.Exists(tempNetworkFolderPath))
                            Directory.Delete(tempNetworkFolderPath, true);
                        return true;
                    }
                    else
                        return false;
                }
                // Changed or imported settings are saved before closing. A failed save cancels the
                // close, and the flags stay set.
                if (RecorderGlobal.m_Modified || RecorderGlobal.m_ImportData)
                {
                    if (SaveAllKindConfigure(WhoCall: "CloseButton") == false) //Return false if failed.
                        return false;
                    RecorderGlobal.m_Modified = false;
                    RecorderGlobal.m_ImportData = false;
                }
            }
            //===for network communication, "Demo" state, insert net logout log
            if (GlobalFunctions.Instrument != null && RecorderGlobal.m_ProjectName != null)
            {
                // The network logout log is sent only in security mode 1, and only for projects
                // created as "", "New" or "RealTime".
                if (GlobalFunctions.Instrument.m_Security == 1)
                {
                    if(
                        RecorderGlobal.m_CreateProjectType == "" ||
                        RecorderGlobal.m_CreateProjectType == "New" ||
                        RecorderGlobal.m_CreateProjectType == "RealTime")
                        SendPR48LogMessage(RecorderGlobal.PR_NETLOGOUT, "");
                }
            }
            // Failure to delete the temp folder is ignored so that closing still completes.
            try
            { 
                //Delete the historical temp_file in local, when close project or terminate connection to recorder.
                String tempFolderPath = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName+"_Temp";
                if (Directory.Exists(tempFolderPath))
                    Directory.Delete(tempFolderPath, true);
            }
            catch (Exception)
            {           
                // do nothing when access denied.
            }
            // This must come last. The logout step above reads GlobalFunctions.Instrument, which
            // ClearTagData sets to null.
            ClearTagData();
    
            return true;
        }
        private void ClearTagData()
        {
            // After this, every configuration array and the instrument are null. ConstructTagCfg
            // and CreateTree both read them, so a configuration must be loaded again before either
            // runs.
            GlobalFunctions.Tags = null;
            GlobalFunctions.Instrument = null;
            GlobalFunctions.Scales = null;
            GlobalFunctions.Alarms = null;
            GlobalFunctions.Schedulers = null;
            GlobalFunctions.DataLogs = null;
            GlobalFunctions.UserScrips = null;
            GlobalFunctions.Converts = null;
            GlobalFunctions.Displays = null;
            GlobalFunctions.Pens = null;
            GlobalFunctions.Users = null;
            GlobalFunctions.PRConnections = null;
            GlobalFunctions.PRCommands = null;
            GlobalFunctions.Batches = null;
            GlobalFunctions.Ctrls = null;
            GlobalFunctions.Profiles = null;
            GlobalFunctions.Segments = null;
            GlobalFunctions.MarkerDatas = null;
        }
        #endregion
    }
}
