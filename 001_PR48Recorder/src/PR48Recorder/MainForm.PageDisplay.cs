using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using System.Management;

using PR20_Lib;
using DataStore;
using PR20_Global;
using LanguageTool;
using CommonGlobal;

namespace PR48Recorder
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Closes the current page, then shows the page selected by m_PRDisplayForm inside panel6.
        /// Each page form is kept in a RecorderGlobal field and created only on first use; later
        /// calls refresh and show the same instance. Pages that hold lists (tags, pages, channels)
        /// turn the navigation and copy buttons on. Single-record pages (clock, demo, message,
        /// system, start/stop, auto print, password setup) turn them off.
        /// </summary>
        private void SetDisplayForm()
        {
            CloseDisplayForm();
            
            switch (RecorderGlobal.m_PRDisplayForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    // The form is added to panel6 only when it is created, so a reused instance is
                    // never added twice.
                    if (RecorderGlobal.m_ChannelForm == null)
                    {
                        RecorderGlobal.m_ChannelForm = new ChannelForm();
                        RecorderGlobal.m_ChannelForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ChannelForm);
                    }
                    panel6.AutoScroll = true;
                    // AI and Math share the one ChannelForm instance, and m_FormStyle is the only
                    // difference between the two cases. It is set before the language text and tag
                    // list are loaded.
                    RecorderGlobal.m_ChannelForm.m_FormStyle = "AI";
                    RecorderGlobal.m_ChannelForm.GetMultiLanguage();
                    RecorderGlobal.m_ChannelForm.CreateTagList();
                    RecorderGlobal.m_ChannelForm.Show();
                    // m_PRDeleteForm records which page is now shown. Every case sets it after
                    // Show.
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispAIForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    if (RecorderGlobal.m_AOForm == null)
                    {
                        RecorderGlobal.m_AOForm = new AOForm();
                        RecorderGlobal.m_AOForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_AOForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_AOForm.GetMultiLanguage();
                    RecorderGlobal.m_AOForm.CreateTagList();
                    RecorderGlobal.m_AOForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispAOForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    if (RecorderGlobal.m_ExternalTagForm == null)
                    {
                        RecorderGlobal.m_ExternalTagForm = new ExternalTagForm();
                        RecorderGlobal.m_ExternalTagForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ExternalTagForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_ExternalTagForm.GetMultiLanguage();
                    RecorderGlobal.m_ExternalTagForm.CreateTagList();
                    RecorderGlobal.m_ExternalTagForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispExternalForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    if (RecorderGlobal.m_ClockForm == null)
                    {
                        RecorderGlobal.m_ClockForm = new ClockForm();
                        RecorderGlobal.m_ClockForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ClockForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_ClockForm.GetMultiLanguage();
                    RecorderGlobal.m_ClockForm.GetClockData();
                    RecorderGlobal.m_ClockForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispClockForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    if (RecorderGlobal.m_CommunicationForm == null)
                    {
                        RecorderGlobal.m_CommunicationForm = new CommunicationForm();
                        RecorderGlobal.m_CommunicationForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_CommunicationForm);
                    }
                    panel6.AutoScroll = true;
                    // Initial is true only while the language text and tag list load. It is
                    // cleared before GetCommData fills in the values.
                    RecorderGlobal.m_CommunicationForm.Initial = true;
                    RecorderGlobal.m_CommunicationForm.GetMultiLanguage();
                    RecorderGlobal.m_CommunicationForm.CreateTagList();
                    RecorderGlobal.m_CommunicationForm.Initial = false;
                    RecorderGlobal.m_CommunicationForm.GetCommData();
                    RecorderGlobal.m_CommunicationForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispCommForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    if (RecorderGlobal.m_DemoForm == null)
                    {
                        RecorderGlobal.m_DemoForm = new DemoForm();
                        RecorderGlobal.m_DemoForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_DemoForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_DemoForm.GetMultiLanguage();
                    RecorderGlobal.m_DemoForm.GetDemoData();
                    RecorderGlobal.m_DemoForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispDemoForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    if (RecorderGlobal.m_DIForm == null)
                    {
                        RecorderGlobal.m_DIForm = new DIForm();
                        RecorderGlobal.m_DIForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_DIForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_DIForm.GetMultiLanguage();
                    RecorderGlobal.m_DIForm.CreateTagList();
                    RecorderGlobal.m_DIForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispDIForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    // An m_Batch_Runtime of 0 or 1 uses the single DisplayForm. Above 1,
                    // MultiBatchForm is used instead. Both branches record DispDisplayForm as the
                    // current page.
                    if (GlobalFunctions.Instrument.m_Batch_Runtime <= 1)
                    {
                        if (RecorderGlobal.m_DisplayForm == null)
                        {
                            RecorderGlobal.m_DisplayForm = new DisplayForm();
                            RecorderGlobal.m_DisplayForm.MdiParent = this;
                            panel6.Controls.Add(RecorderGlobal.m_DisplayForm);
                        }
                        panel6.AutoScroll = true;
                        RecorderGlobal.m_DisplayForm.GetMultiLanguage();
                        RecorderGlobal.m_DisplayForm.CreatePageList();
                        RecorderGlobal.m_DisplayForm.Show();
                    }
                    else
                    {
                        if (RecorderGlobal.m_MultiBatchForm == null)
                        {
                            RecorderGlobal.m_MultiBatchForm = new MultiBatchForm();
                            RecorderGlobal.m_MultiBatchForm.MdiParent = this;
                            panel6.Controls.Add(RecorderGlobal.m_MultiBatchForm);
                        }
                        panel6.AutoScroll = true;
                        RecorderGlobal.m_MultiBatchForm.GetMultiLanguage();
                        RecorderGlobal.m_MultiBatchForm.CreatePageList();
                        RecorderGlobal.m_MultiBatchForm.Show();
                    }
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    if (RecorderGlobal.m_MarkerForm == null)
                    {
                        RecorderGlobal.m_MarkerForm = new MarkerForm();
                        RecorderGlobal.m_MarkerForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_MarkerForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_MarkerForm.GetMultiLanguage();
                    RecorderGlobal.m_MarkerForm.GetMarkerData();
                    RecorderGlobal.m_MarkerForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    if (RecorderGlobal.m_DOForm == null)
                    {
                        RecorderGlobal.m_DOForm = new DOForm();
                        RecorderGlobal.m_DOForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_DOForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_DOForm.GetMultiLanguage();
                    RecorderGlobal.m_DOForm.CreateTagList();
                    RecorderGlobal.m_DOForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispDOForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    if (RecorderGlobal.m_InstrumentForm == null)
                    {
                        RecorderGlobal.m_InstrumentForm = new InstrumentForm();
                        RecorderGlobal.m_InstrumentForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_InstrumentForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_InstrumentForm.GetMultiLanguage();
                    RecorderGlobal.m_InstrumentForm.GetInstruData();
                    RecorderGlobal.m_InstrumentForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    if (RecorderGlobal.m_ChannelForm == null)
                    {
                        RecorderGlobal.m_ChannelForm = new ChannelForm();
                        RecorderGlobal.m_ChannelForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ChannelForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_ChannelForm.m_FormStyle = "Math";
                    RecorderGlobal.m_ChannelForm.GetMultiLanguage();
                    RecorderGlobal.m_ChannelForm.CreateTagList();
                    RecorderGlobal.m_ChannelForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispMathForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    if (RecorderGlobal.m_PRMessageForm == null)
                    {
                        RecorderGlobal.m_PRMessageForm = new PRMessageForm();
                        RecorderGlobal.m_PRMessageForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_PRMessageForm);
                    }
                    // This is the only page that turns AutoScroll off and shows without loading
                    // language text or data.
                    panel6.AutoScroll = false;
                    RecorderGlobal.m_PRMessageForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispMessageForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // An m_Security of 0 shows the password setup page with the buttons off. Any
                    // other value shows SecurityForm with the buttons on.
                    if (GlobalFunctions.Instrument.m_Security == 0)
                    {
                        if (RecorderGlobal.m_SetPasswordForm == null)
                        {
                            RecorderGlobal.m_SetPasswordForm = new SetPasswordForm();
                            RecorderGlobal.m_SetPasswordForm.MdiParent = this;
                            panel6.Controls.Add(RecorderGlobal.m_SetPasswordForm);
                        }
                        panel6.AutoScroll = true;
                        RecorderGlobal.m_SetPasswordForm.GetMultiLanguage();
                        RecorderGlobal.m_SetPasswordForm.GetSecurityData();
                        RecorderGlobal.m_SetPasswordForm.Show();
                        SetSpeedButton(false);
                    }
                    else
                    {
                        if (RecorderGlobal.m_SecurityForm == null)
                        {
                            RecorderGlobal.m_SecurityForm = new SecurityForm();
                            RecorderGlobal.m_SecurityForm.MdiParent = this;
                            panel6.Controls.Add(RecorderGlobal.m_SecurityForm);
                        }
                        panel6.AutoScroll = true;
                        RecorderGlobal.m_SecurityForm.GetMultiLanguage();
                        // The data for m_SecurityIdx is loaded first, and then the tab at that
                        // same index is selected.
                        RecorderGlobal.m_SecurityForm.GetSecurityData(RecorderGlobal.m_SecurityIdx);
                        RecorderGlobal.m_SecurityForm.tabControl1.SelectedIndex = RecorderGlobal.m_SecurityIdx;
                        RecorderGlobal.m_SecurityForm.Show();
                        SetSpeedButton(true);
                    }
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    if (RecorderGlobal.m_SystemInfoForm == null)
                    {
                        RecorderGlobal.m_SystemInfoForm = new SystemInfoForm();
                        RecorderGlobal.m_SystemInfoForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_SystemInfoForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_SystemInfoForm.GetMultiLanguage();
                    RecorderGlobal.m_SystemInfoForm.GetSystemData();
                    RecorderGlobal.m_SystemInfoForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispSystemForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    if (RecorderGlobal.m_TimerForm == null)
                    {
                        RecorderGlobal.m_TimerForm = new TimerForm();
                        RecorderGlobal.m_TimerForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_TimerForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_TimerForm.GetMultiLanguage();
                    RecorderGlobal.m_TimerForm.CreateTagList();
                    RecorderGlobal.m_TimerForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispTimerForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    if (RecorderGlobal.m_BatchForm == null)
                    {
                        RecorderGlobal.m_BatchForm = new BatchForm();
                        RecorderGlobal.m_BatchForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_BatchForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_BatchForm.GetMultiLanguage();
                    RecorderGlobal.m_BatchForm.CreateTagList();
                    RecorderGlobal.m_BatchForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispBatchForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    if (RecorderGlobal.m_StartStopForm == null)
                    {
                        RecorderGlobal.m_StartStopForm = new StartStopForm();
                        RecorderGlobal.m_StartStopForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_StartStopForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_StartStopForm.GetMultiLanguage();
                    // The start/stop page always opens on index 0.
                    RecorderGlobal.m_StartStopForm.GetStartStopData(0);
                    RecorderGlobal.m_StartStopForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    if (RecorderGlobal.m_AutoPrintForm == null)
                    {
                        RecorderGlobal.m_AutoPrintForm = new AutoPrintForm();
                        RecorderGlobal.m_AutoPrintForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_AutoPrintForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_AutoPrintForm.GetMultiLanguage();
                    RecorderGlobal.m_AutoPrintForm.GetAutoPrint();
                    RecorderGlobal.m_AutoPrintForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm;
                    SetSpeedButton(false);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    if (RecorderGlobal.m_ControllerForm == null)
                    {
                        RecorderGlobal.m_ControllerForm = new ControllerForm();
                        RecorderGlobal.m_ControllerForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ControllerForm);
                    }
                    panel6.AutoScroll = true;
                    RecorderGlobal.m_ControllerForm.GetMultiLanguage();
                    RecorderGlobal.m_ControllerForm.CreateTagList();
                    RecorderGlobal.m_ControllerForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispControllerForm;
                    SetSpeedButton(true);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    if (RecorderGlobal.m_ProfileForm == null)
                    {
                        RecorderGlobal.m_ProfileForm = new ProfileForm();
                        RecorderGlobal.m_ProfileForm.MdiParent = this;
                        panel6.Controls.Add(RecorderGlobal.m_ProfileForm);
                    }
                    // This page does not set AutoScroll, so panel6 keeps whatever the previous
                    // page left.
                    RecorderGlobal.m_ProfileForm.GetMultiLanguage();
                    RecorderGlobal.m_ProfileForm.CreateTagList();
                    RecorderGlobal.m_ProfileForm.Show();
                    RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.DispProfileForm;
                    SetSpeedButton(true);
                    break;
            }
        }
        /// <summary>
        /// Turns the four navigation buttons and copy/paste on or off together.
        /// </summary>
        private void SetSpeedButton(bool Is_Enable)
        {
            FastBackwardButton.Enabled = Is_Enable;
            BackwardButton.Enabled = Is_Enable;
            ForwardButton.Enabled = Is_Enable;
            FastForwardButton.Enabled = Is_Enable;
            CopyButton.Enabled = Is_Enable;
            PasteButton.Enabled = Is_Enable;
        }
        /// <summary>
        /// Saves the project settings. It creates the project folder if needed, updates the name in
        /// the historical product list, and writes the project ini.
        /// </summary>
        private void WriteProjectInfo()
        {
            // The folder must exist before the ini files below it are written.
            if (!Directory.Exists(RecorderGlobal.m_ProjectFolder)) Directory.CreateDirectory(RecorderGlobal.m_ProjectFolder);
            #region Write ProductList.ini
            // This step is skipped when no historical product list is loaded.
            if (RecorderGlobal.m_HistoricalProductIni != null)
            {
                RecorderGlobal.m_HistoricalProductIni.WriteString("General", "Name", RecorderGlobal.m_ProjectName);
                RecorderGlobal.m_HistoricalProductIni.UpdateFile();
            }
            #endregion Write ProductList.ini
            #region Write ProjectName.ini
            // The project ini is opened on demand. At the end it is closed and set to null, so the
            // next call opens it again from m_ProjectPath.
            if (RecorderGlobal.m_ProjectIni == null) RecorderGlobal.m_ProjectIni = new IniFile(RecorderGlobal.m_ProjectPath);
            if (RecorderGlobal.m_ProjectIni != null)
            {
                RecorderGlobal.m_ProjectIni.WriteString("General", "DeviceType", "PR48Recorder");
                RecorderGlobal.m_ProjectIni.WriteString("General", "ImportType", RecorderGlobal.m_ImportType);
                RecorderGlobal.m_ProjectIni.WriteString("General", "Name", RecorderGlobal.m_ProjectName);
                RecorderGlobal.m_ProjectIni.WriteString("General", "SourcePath", RecorderGlobal.m_SourcePath);
                RecorderGlobal.m_ProjectIni.WriteInteger("General", "BankNumber", RecorderGlobal.m_BankNum);
                // m_Timeout is held in milliseconds and stored in whole seconds. For example, 5000
                // is stored as 5, and integer division turns 2500 into 2.
                RecorderGlobal.m_ProjectIni.WriteInteger("General", "TimeOut", RecorderGlobal.m_Timeout / 1000);
                RecorderGlobal.m_ProjectIni.WriteInteger("General", "UseGetway", RecorderGlobal.m_UseGetway);
                RecorderGlobal.m_ProjectIni.WriteInteger("General", "OnlyStatusMode", RecorderGlobal.m_OnlyStatusMode);
                // DllDataLength and GatewayNode are written only for Modbus_TCP and Storage_Media.
                // Storage_Media always stores a gateway node of 0.
                if (RecorderGlobal.m_ImportType == "Modbus_TCP")
                {
                    RecorderGlobal.m_ProjectIni.WriteInteger("General", "DllDataLength", RecorderGlobal.m_DllDataLength);
                    RecorderGlobal.m_ProjectIni.WriteInteger("General", "GatewayNode", RecorderGlobal.m_GatewayNode);
                }
                else if (RecorderGlobal.m_ImportType == "Storage_Media")
                {
                    RecorderGlobal.m_ProjectIni.WriteInteger("General", "DllDataLength", RecorderGlobal.m_DllDataLength);
                    RecorderGlobal.m_ProjectIni.WriteInteger("General", "GatewayNode", 0);
                }
                // The current DeviceVersion is stored under the key OldVersion.
                RecorderGlobal.m_ProjectIni.WriteInteger("General", "OldVersion", DeviceVersion);
                RecorderGlobal.m_ProjectIni.UpdateFile();
                RecorderGlobal.m_ProjectIni.CloseFile();
                RecorderGlobal.m_ProjectIni = null;
            }
            #endregion Write ProjectName.ini
        }
        /// <summary>
        /// Builds one "path: value" line per pending change and appends them to Change.ini. It then
        /// empties the pending lists and finally asks for a reason.
        /// </summary>
        public void CollectConfigureChange()
        {
            RecorderGlobal.ChangeDetial.Clear();
            // LastData must hold an entry at every index of ChangeTagList, because line i pairs
            // tag i with LastData[i].
            for (int i=0; i<RecorderGlobal.ChangeTagList.Count; i++)
            {
                RecorderGlobal.ChangeDetial.Add(GetConfigureChangeDetial(RecorderGlobal.ChangeTagList[i]) + ": " + RecorderGlobal.LastData[i]);
            }
            // The index is passed by ref and comes back advanced by the number of lines written.
            // The next batch therefore continues the numbering instead of reusing keys.
            WriteConfigureChange(RecorderGlobal.ChangeDetial, ref RecorderGlobal.m_ChangeDetialIdx);
            // The lists are cleared only after the lines have been written.
            RecorderGlobal.ChangeTagList.Clear();
            RecorderGlobal.LastData.Clear();
            RecorderGlobal.ChangeDetial.Clear();
            // The reason is requested after the change lines are already in the file.
            CheckLogReason();
        }
        /// <summary>
        /// Turns a change tag into readable text for the change log. The tag is a dot-separated
        /// list of numbers. The first indexes m_SignAuditList, and the second is a 1-based index
        /// into that node's m_NodeLeaf. The third and fourth are 0-based and shown plus one. For
        /// example, "3.2" gives node 3's m_NodeName + "." + m_NodeLeaf[1], and "3.2.0" gives
        /// m_NodeName + "1." + m_NodeLeaf[1].
        /// </summary>
        private string GetConfigureChangeDetial(object Tag)
        {
            string DetialString = "";
            string first = Tag.ToString();
            char[] keywords = new char[] { '.' };
            string[] Tags = first.Split(keywords);
            if (Tag != null)
            {                
                if (Tags.Length == 2)
                {
                    DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + "." + RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1];
                }
                else if (Tags.Length == 3)
                {
                    // For node 15 the leaf text is itself dotted, and the item number goes
                    // straight after its second part. For example, tag "15.1.4" with leaf "A.B.C"
                    // gives m_NodeName + ".A.B5.C".
                    if (Tags[0] == "15") //Math
                    {
                        string[] ChTag = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1].Split(keywords);                        
                        if (ChTag.Length == 3) DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + "." + ChTag[0] + "." + ChTag[1] + (Convert.ToInt32(Tags[2]) + 1) + "." + ChTag[2];
                        else if (ChTag.Length == 4) DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + "." + ChTag[0] + "." + ChTag[1] + (Convert.ToInt32(Tags[2]) + 1) + "." + ChTag[2] + "." + ChTag[3];
                    }
                    else DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2])+1) + "." + RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1];
                }
                else if (Tags.Length == 4)
                {
                    // With four numbers, the leaf text is split on dots. With two parts, the third
                    // number follows the node name and the fourth follows the first part. For
                    // example, tag "x.1.0.2" with leaf "P.Q" gives m_NodeName + "1.P3.Q".
                    string[] ChTag = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1].Split(keywords);                    
                    if (ChTag.Length == 2) DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2])+1) + "." + ChTag[0] + (Convert.ToInt32(Tags[3])+1) + "." + ChTag[1];
                    else if (ChTag.Length == 4) DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2])+1) + "." + ChTag[0] + (Convert.ToInt32(Tags[3])+1) + "." + ChTag[1] + "." + ChTag[2] + "." + ChTag[3];
                    else
                    {
                        // When the leaf splits into neither two nor four parts, node 7 drops the
                        // fourth number. Node 6 uses the first three leaf parts, so its leaf must
                        // have at least three. Every other node appends the fourth number plus one
                        // at the end.
                        if( Tags[0] == "7" )
                            DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2]) + 1) + "." + RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1];
                        else if( Tags[0] == "6" )
                            DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2]) + 1) + "." + ChTag[0] + (Convert.ToInt32(Tags[3]) + 1) + "." + ChTag[1]+ "." + ChTag[2];
                        else
                            DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + (Convert.ToInt32(Tags[2]) + 1) + "." + RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1] + "." + (Convert.ToInt32(Tags[3])+1);
                    }
                }
                else
                {
                    // Tags of any other length are shown as node and leaf, the same as a two-part
                    // tag.
                    DetialString = RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeName + "." + RecorderGlobal.m_SignAuditList[Convert.ToInt32(Tags[0])].m_NodeLeaf[Convert.ToInt32(Tags[1]) - 1];
                }
            }
            return DetialString;
        }
        /// <summary>
        /// An m_LogChange of 0 asks nothing. A value of 1 first asks whether to give a reason, and
        /// No ends here. Above 1 the reason dialog opens at once.
        /// </summary>
        public void CheckLogReason()
        {
            if (GlobalFunctions.Instrument.m_LogChange > 0)
            {
                if (GlobalFunctions.Instrument.m_LogChange == 1)
                {
                    if (CommonGlobal.CCommonGlobal.MessageDialog(LangFuncs.GetString("S_ShowMessageDoYouWant5..."), LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Information) == DialogResult.No) return;
                }
                LogReason LogDialogForm = new LogReason();
                // The reason is saved only when the dialog returns OK. It goes under the single
                // key "Reason" in the same section as the change lines.
                if (LogDialogForm.ShowDialog() == DialogResult.OK)
                {
                    //write into change.ini
                    IniFile ini = new IniFile(RecorderGlobal.m_ProjectFolder + "\\_Data\\Change.ini");
                    ini.WriteString("Config Changes", "Reason", LogDialogForm.txtLogReason.Text);
                    ini.UpdateFile();
                    ini.CloseFile();
                    ini = null;
                }
            }
        }
        /// <summary>
        /// Writes each line under its own numeric key in "Config Changes", starting at CurrentIdx.
        /// For example, three lines with CurrentIdx 10 use keys 10, 11 and 12 and leave CurrentIdx
        /// at 13. An empty list writes no keys, but the file is still opened, updated and closed.
        /// </summary>
        public void WriteConfigureChange(List<string> ChangeDetail, ref int CurrentIdx)
        {
            IniFile ini = new IniFile(RecorderGlobal.m_ProjectFolder + "\\_Data\\Change.ini");
            for(int j=0; j<ChangeDetail.Count; j++)
            {
                ini.WriteString("Config Changes", CurrentIdx.ToString(), ChangeDetail[j]);
                CurrentIdx++;
            }
            ini.UpdateFile();
            ini.CloseFile();
            ini = null;
        }
    }
}
