/*
 * Edits the settings of the instrument held in GlobalFunctions.Instrument through a tabbed form
 * laid out by the designer part. GetMultiLanguage adds or removes the optional Security, Custom
 * Page, Power On and Math tabs according to m_Plus and m_Ver, sets their captions, and rebuilds
 * the option lists, where each item's position is the byte code the instrument stores.
 * GetInstruData relies on those lists to select each control from the stored values.
 * ApplyInstruData writes changed selections back, logging each old value through
 * RecorderGlobal.WriteSecurityInfo and setting RecorderGlobal.m_Modified. Changing the channel
 * naming mode rewrites tag math expressions between channel codes and channel names, using the
 * paired lists that UpdateTagNames and MathCtrlAddTag build and a small tokenizer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    public partial class InstrumentForm : Form
    {
        /// <summary>
        /// Hold the optional tab pages so that GetMultiLanguage can insert the same page objects
        /// again after it has removed them from the tab control.
        /// </summary>
        private TabPage SecuryTabPage;
        private TabPage CustomTabPage;
        private TabPage PowerOnPage;
        private TabPage MathExpressionPage;
        /// <summary>
        /// Token buffer that StrToInfix fills and NameToAlias rewrites in place; its contents stay
        /// valid only until the next call.
        /// </summary>
        private List<string> m_Infix = new List<string>();
        private List<string> m_Postfix = new List<string>();

        public InstrumentForm()
        {
            InitializeComponent();
            // The references must be taken right after InitializeComponent, while all eight
            // designer pages are still at positions 0 to 7: 1 is Security, 5 Custom Page, 6 Power
            // On and 7 Math.
            SecuryTabPage = tabControl1.TabPages[1];
            CustomTabPage = tabControl1.TabPages[5];
            PowerOnPage = tabControl1.TabPages[6];
            MathExpressionPage = tabControl1.TabPages[7];
            CreateTreeNode();
        }

        private void InstrumentForm_Shown(object sender, EventArgs e)
        {
        }

        public void CreateTreeNode()
        {
            
        }

        /// <summary>
        /// Adapts the form to the loaded instrument and the current language. The first pass
        /// removes or inserts optional pages so the tab collection matches m_Plus and m_Ver. The
        /// second pass sets each tab caption by position, which lines up only because it follows
        /// the layout the first pass just produced. Every option list is then cleared and refilled,
        /// so repeated calls add no duplicates. With no instrument loaded, the tabs keep their
        /// layout and InstLogChange is left empty.
        /// </summary>
        public void GetMultiLanguage()
        {
            bool HasSecurityPage = false, HasCustomPage = false, HasPowerOnPage = false, HasMathPage = false;
            string str = "";
            int i = 0;
            if (GlobalFunctions.Instrument != null)
            {
                // Finds which optional pages are present by their Tag text, compared exactly as
                // the designer spells it. The flags are read once, before any change. Each branch
                // below therefore removes only a page that is present and inserts only one that is
                // missing, so calling this again changes nothing.
                for (i = 0; i < tabControl1.TabCount; i++)
                {
                    if ((string)(tabControl1.TabPages[i].Tag) == "Secutiry") HasSecurityPage = true;
                    if ((string)(tabControl1.TabPages[i].Tag) == "Custom Page") HasCustomPage = true;
                    if ((string)(tabControl1.TabPages[i].Tag) == "Power On") HasPowerOnPage = true;
                    if ((string)(tabControl1.TabPages[i].Tag) == "Math") HasMathPage = true;
                }
                // m_Plus 1 and 3 keep the Security page and the batch control row; 2 and 3 keep
                // the Custom Page. Power On needs m_Ver above 135, and Math needs m_Ver of 170 or
                // more. With m_Plus 3 and m_Ver 170 the order is Basic, Security, Tool Bar, Scan
                // Page, LCD, Custom Page, Power On, Math at positions 0 to 7.
                switch (GlobalFunctions.Instrument.m_Plus)
                {
                    case 0:
                        // With Security and Custom Page removed, four pages remain (Basic, Tool
                        // Bar, Scan Page, LCD), so Power On goes in at 4 and Math after it at 5.
                        if (HasSecurityPage) tabControl1.TabPages.Remove(SecuryTabPage);
                        if (HasCustomPage) tabControl1.TabPages.Remove(CustomTabPage);
                        label4.Visible = false;
                        InstBatchControl.Visible = false;
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            if (!HasPowerOnPage) tabControl1.TabPages.Insert(4, PowerOnPage);
                        }
                        else
                        {
                            if (HasPowerOnPage) tabControl1.TabPages.Remove(PowerOnPage);
                        }
                        // Because 170 exceeds 135, Math is only ever inserted when Power On is
                        // also present, so the position right after Power On is always valid.
                        if (GlobalFunctions.Instrument.m_Ver >= 170)
                        {
                            if (!HasMathPage) tabControl1.TabPages.Insert(5, MathExpressionPage);
                        }
                        else
                        {
                            if (HasMathPage) tabControl1.TabPages.Remove(MathExpressionPage);
                        }
                        break;
                    case 1:
                        // Security goes back in at 1, right after Basic, and pushes the fixed
                        // pages one place to the right; Power On therefore lands at 5 and Math at
                        // 6.
                        if (!HasSecurityPage) tabControl1.TabPages.Insert(1, SecuryTabPage);
                        if (HasCustomPage) tabControl1.TabPages.Remove(CustomTabPage);
                        label4.Visible = true;
                        InstBatchControl.Visible = true;
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            if (!HasPowerOnPage) tabControl1.TabPages.Insert(5, PowerOnPage);
                        }
                        else
                        {
                            if (HasPowerOnPage) tabControl1.TabPages.Remove(PowerOnPage);
                        }
                        if (GlobalFunctions.Instrument.m_Ver >= 170)
                        {
                            if (!HasMathPage) tabControl1.TabPages.Insert(6, MathExpressionPage);
                        }
                        else
                        {
                            if (HasMathPage) tabControl1.TabPages.Remove(MathExpressionPage);
                        }
                        break;
                    case 2:
                        if (HasSecurityPage) tabControl1.TabPages.Remove(SecuryTabPage);
                        // Custom Page follows the four fixed pages at 4, which moves Power On and
                        // Math to 5 and 6.
                        if (!HasCustomPage) tabControl1.TabPages.Insert(4, CustomTabPage);
                        label4.Visible = false;
                        InstBatchControl.Visible = false;
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            if (!HasPowerOnPage) tabControl1.TabPages.Insert(5, PowerOnPage);
                        }
                        else
                        {
                            if (HasPowerOnPage) tabControl1.TabPages.Remove(PowerOnPage);
                        }
                        if (GlobalFunctions.Instrument.m_Ver >= 170)
                        {
                            if (!HasMathPage) tabControl1.TabPages.Insert(6, MathExpressionPage);
                        }
                        else
                        {
                            if (HasMathPage) tabControl1.TabPages.Remove(MathExpressionPage);
                        }
                        break;
                    case 3:
                        if (!HasSecurityPage) tabControl1.TabPages.Insert(1, SecuryTabPage);
                        // Both optional pages are kept. Custom Page goes in at 5 because Security
                        // already sits at 1, and Power On and Math follow at 6 and 7.
                        if (!HasCustomPage) tabControl1.TabPages.Insert(5, CustomTabPage);
                        label4.Visible = true;
                        InstBatchControl.Visible = true;
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            if (!HasPowerOnPage) tabControl1.TabPages.Insert(6, PowerOnPage);
                        }
                        else
                        {
                            if (HasPowerOnPage) tabControl1.TabPages.Remove(PowerOnPage);
                        }
                        if (GlobalFunctions.Instrument.m_Ver >= 170)
                        {
                            if (!HasMathPage) tabControl1.TabPages.Insert(7, MathExpressionPage);
                        }
                        else
                        {
                            if (HasMathPage) tabControl1.TabPages.Remove(MathExpressionPage);
                        }
                        break;
                }
            }
            // Label texts are refreshed whether or not an instrument is loaded. Some combine two
            // looked-up strings with a space, such as the security mode label and the external
            // storage label.
            label1.Text = LangFuncs.GetString("S_FormMessageBasic");
            label2.Text = LangFuncs.GetString("Name");
            label3.Text = LangFuncs.GetString("Language");
            label4.Text = LangFuncs.GetString("S_TreeItemBatchControl");
            label5.Text = LangFuncs.GetString("S_TreeItemVolume");
            label6.Text = LangFuncs.GetString("Security") + " " + LangFuncs.GetString("Mode");
            label7.Text = LangFuncs.GetString("Logout");
            label8.Text = LangFuncs.GetString("S_TreeItemPasswordValidity");
            label9.Text = LangFuncs.GetString("S_TreeItemAutoHide");
            label10.Text = LangFuncs.GetString("S_TreeItemIdleTime");
            label11.Text = LangFuncs.GetString("Scan rate");
            label12.Text = LangFuncs.GetString("S_TreeItemBrightness");
            label13.Text = LangFuncs.GetString("Screen Saver");
            label14.Text = LangFuncs.GetString("S_FormMessageLoginFromPC");
            label15.Text = LangFuncs.GetString("S_TreeItemExternal") + " " + LangFuncs.GetString("S_FormMessageStorage");
            label16.Text = LangFuncs.GetString("S_TreeItemChannel");
            label17.Text = LangFuncs.GetString("S_TreeItemBatch");
            label18.Text = LangFuncs.GetString("S_FormMessageAllowDownload...");
            label19.Text = LangFuncs.GetString("S_FormMessageDataTransfer");
            label20.Text = LangFuncs.GetString("S_FormMessageShotdown");
            label21.Text = LangFuncs.GetString("S_ShowMessagePowerOn...");
            label22.Text = LangFuncs.GetString("S_FormMessageLogReason...");
            label23.Text = LangFuncs.GetString("S_ShowMessageShowMessage...");
            label24.Text = LangFuncs.GetString("S_ShowMessagePowerOn...");
            label25.Text = LangFuncs.GetString("S_TreeItemClock");
            label26.Text = LangFuncs.GetString("S_TreeItemInstrument");
            label27.Text = LangFuncs.GetString("S_FormMessageUserAccount");
            label28.Text = LangFuncs.GetString("S_ShowMessageNamingMode...");
            label29.Text = LangFuncs.GetString("IdleTime");
            label30.Text = LangFuncs.GetString("Interval");
            label38.Text = LangFuncs.GetString("S_FormMessageDump");
            label39.Text = LangFuncs.GetString("Clear");
            label40.Text = LangFuncs.GetString("S_FormMessageOperator");
            label41.Text = LangFuncs.GetString("Config");
            label42.Text = LangFuncs.GetString("Pause");
            label43.Text = LangFuncs.GetString("S_FormMessageShotdown");
            groupBox5.Text = LangFuncs.GetString("S_FormMessageSecurityLevel...");
            InstFunBotton.Text = LangFuncs.GetString("S_FormMessageFunctionButton");
            InstMathExpression.Text = LangFuncs.GetString("Expression");
            AutoDumpGrop.Text = LangFuncs.GetString("Auto-Dump");
            if (GlobalFunctions.Instrument != null)
            {
                // Captions are assigned by index, so each case mirrors the layout chosen above for
                // the same m_Plus. Moving or adding a page in that layout needs the matching index
                // change here.
                switch (GlobalFunctions.Instrument.m_Plus)
                {
                    case 0:
                        tabControl1.TabPages[0].Text = LangFuncs.GetString("S_FormMessageBasic");
                        tabControl1.TabPages[1].Text = LangFuncs.GetString("S_TreeItemToolBar");
                        tabControl1.TabPages[2].Text = LangFuncs.GetString("S_TreeItemScanPage");
                        tabControl1.TabPages[3].Text = LangFuncs.GetString("S_TreeItemLCD");
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            tabControl1.TabPages[4].Text = LangFuncs.GetString("S_FormMessagePowerOn");
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[5].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        else
                        {
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[4].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        break;
                    case 1:
                        tabControl1.TabPages[0].Text = LangFuncs.GetString("S_FormMessageBasic");
                        tabControl1.TabPages[1].Text = LangFuncs.GetString("Security");
                        tabControl1.TabPages[2].Text = LangFuncs.GetString("S_TreeItemToolBar");
                        tabControl1.TabPages[3].Text = LangFuncs.GetString("S_TreeItemScanPage");
                        tabControl1.TabPages[4].Text = LangFuncs.GetString("S_TreeItemLCD");
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            tabControl1.TabPages[5].Text = LangFuncs.GetString("S_FormMessagePowerOn");
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[6].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        else
                        {
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[5].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        break;
                    case 2:
                        tabControl1.TabPages[0].Text = LangFuncs.GetString("S_FormMessageBasic");
                        tabControl1.TabPages[1].Text = LangFuncs.GetString("S_TreeItemToolBar");
                        tabControl1.TabPages[2].Text = LangFuncs.GetString("S_TreeItemScanPage");
                        tabControl1.TabPages[3].Text = LangFuncs.GetString("S_TreeItemLCD");
                        tabControl1.TabPages[4].Text = LangFuncs.GetString("S_FormMessageCustomPage");
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            // The start page box on the Custom Page tab is hidden once m_Ver
                            // exceeds 135. For those versions GetInstruData and ApplyInstruData
                            // use InstPowerOn2 on the Power On tab instead.
                            label21.Hide();
                            InstPowerOn.Hide();
                            tabControl1.TabPages[5].Text = LangFuncs.GetString("S_FormMessagePowerOn");
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[6].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        else
                        {
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[5].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        break;
                    case 3:
                        tabControl1.TabPages[0].Text = LangFuncs.GetString("S_FormMessageBasic");
                        tabControl1.TabPages[1].Text = LangFuncs.GetString("Security");
                        tabControl1.TabPages[2].Text = LangFuncs.GetString("S_TreeItemToolBar");
                        tabControl1.TabPages[3].Text = LangFuncs.GetString("S_TreeItemScanPage");
                        tabControl1.TabPages[4].Text = LangFuncs.GetString("S_TreeItemLCD");
                        tabControl1.TabPages[5].Text = LangFuncs.GetString("S_FormMessageCustomPage");
                        if (GlobalFunctions.Instrument.m_Ver > 135)
                        {
                            label21.Hide();
                            InstPowerOn.Hide();
                            tabControl1.TabPages[6].Text = LangFuncs.GetString("S_FormMessagePowerOn");
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[7].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        else
                        {
                            if (GlobalFunctions.Instrument.m_Ver >= 170)
                                tabControl1.TabPages[6].Text = LangFuncs.GetString("S_TreeItemMath");
                        }
                        break;
                }
            }
            // Each item's position is the byte the instrument stores, so items are added in code
            // order: in InstVolume, index 0 is Disable and index n is volume n.
            InstBatchControl.Items.Clear();
            InstBatchControl.Items.Add(LangFuncs.GetString("Disable"));
            InstBatchControl.Items.Add(LangFuncs.GetString("Enable"));
            InstVolume.Items.Clear();
            InstVolume.Items.Add(LangFuncs.GetString("Disable"));
            for (i = 1; i < 11; i++) InstVolume.Items.Add(i.ToString());
            // Security has codes 0 and 1; InstSecurity_SelectedIndexChanged treats 0 as the mode
            // that hides the detail controls.
            InstSecurity.Items.Clear();
            InstSecurity.Items.Add(LangFuncs.GetString("S_SecurityList_0"));
            InstSecurity.Items.Add(LangFuncs.GetString("S_SecurityList_1"));
            InstLogout.Items.Clear();
            InstLogout.Items.Add(LangFuncs.GetString("Disable"));
            // Index n means n minutes and 0 means disabled; the minute suffix is appended with no
            // space before it.
            for (i = 1; i < 21; i++) InstLogout.Items.Add(i.ToString() + LangFuncs.GetString("S_TreeItemMin"));
            InstPasswordValidity.Items.Clear();
            // Codes 0 to 3 mean unlimited, 30, 60 and 90 days. Instruments with m_Ver above 137
            // also accept codes 4 to 6, for 120, 150 and 180 days.
            InstPasswordValidity.Items.Add(LangFuncs.GetString("S_FormMessageUnlimited"));
            InstPasswordValidity.Items.Add("30 " + LangFuncs.GetString("Days"));
            InstPasswordValidity.Items.Add("60 " + LangFuncs.GetString("Days"));
            InstPasswordValidity.Items.Add("90 " + LangFuncs.GetString("Days"));
            if (GlobalFunctions.Instrument != null)
            {
                if (GlobalFunctions.Instrument.m_Ver > 137)
                {
                    InstPasswordValidity.Items.Add("120 " + LangFuncs.GetString("Days"));
                    InstPasswordValidity.Items.Add("150 " + LangFuncs.GetString("Days"));
                    InstPasswordValidity.Items.Add("180 " + LangFuncs.GetString("Days"));
                }
            }
            // Auto-hide codes 0 to 4 mean Disable, then 10, 20, 30 and 60 seconds.
            InstAutoHide.Items.Clear();
            InstAutoHide.Items.Add(LangFuncs.GetString("Disable"));
            InstAutoHide.Items.Add("10 " + LangFuncs.GetString("S_TreeItemSec"));
            InstAutoHide.Items.Add("20 " + LangFuncs.GetString("S_TreeItemSec"));
            InstAutoHide.Items.Add("30 " + LangFuncs.GetString("S_TreeItemSec"));
            InstAutoHide.Items.Add("60 " + LangFuncs.GetString("S_TreeItemSec"));
            // Index 0 disables the idle page, and index n means n minutes, up to 10.
            InstIdleTime.Items.Clear();
            InstIdleTime.Items.Add(LangFuncs.GetString("Disable"));
            for (i = 1; i < 11; i++) InstIdleTime.Items.Add(i.ToString() + " " + LangFuncs.GetString("Min."));
            InstScanRate.Items.Clear();
            // The list starts at 5 seconds, so index n means n + 5 seconds: a stored 3 shows 8
            // seconds, and the last index, 25, is 30 seconds.
            for (i = 5; i < 31; i++) InstScanRate.Items.Add(i.ToString() + " " + LangFuncs.GetString("S_TreeItemSec"));
            // The steps are uneven. Index 1 is 1 minute, and from index 2 on, index n is (n - 1) ×
            // 10 minutes, so index 4 is 30 minutes and index 7 is 60.
            InstScreenSaver.Items.Clear();
            InstScreenSaver.Items.Add(LangFuncs.GetString("Disable"));
            InstScreenSaver.Items.Add("1 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("10 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("20 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("30 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("40 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("50 " + LangFuncs.GetString("Min."));
            InstScreenSaver.Items.Add("60 " + LangFuncs.GetString("Min."));
            // Code 0 is the SD card and code 1 the USB flash drive.
            InstStorage.Items.Clear();
            InstStorage.Items.Add(LangFuncs.GetString("SD card"));
            InstStorage.Items.Add(LangFuncs.GetString("S_FormMessageUSBFlash"));
            // Codes 0 and 1, Disable and Enable, for m_AllowDownloadCustomPage.
            InstCustomPage.Items.Clear();
            InstCustomPage.Items.Add(LangFuncs.GetString("Disable"));
            InstCustomPage.Items.Add(LangFuncs.GetString("Enable"));
            // Code 0 is dump-and-clear and code 1 is transfer-and-remain, in the order of the
            // looked-up keys.
            InsDataTransfer.Items.Clear();
            InsDataTransfer.Items.Add(LangFuncs.GetString("S_FormMessageDumpAndClear"));
            InsDataTransfer.Items.Add(LangFuncs.GetString("S_FormMessageTransferAndRemain"));
            // Index 0 is Disable, so the custom page at position k of m_CustomPageList sits at
            // index k + 1. For instruments with m_Ver up to 135, this index is used directly as
            // m_StartPage.
            InstPowerOn.Items.Clear();
            InstPowerOn.Items.Add(LangFuncs.GetString("Disable"));
            for (i = 0; i < RecorderGlobal.m_CustomPageList.Count; i++)
                InstPowerOn.Items.Add(RecorderGlobal.m_CustomPageList[i]);
            // Unlike InstPowerOn, this list has no Disable entry and holds only PageNameListForUI.
            // Its indices are translated to PageNameList positions by name when loading and
            // applying.
            InstPowerOn2.Items.Clear();
            for (i = 0; i < RecorderGlobal.PageNameListForUI.Count; i++)
                InstPowerOn2.Items.Add(RecorderGlobal.PageNameListForUI[i]);
            // Both shutdown choices come from one translated pair split at its '/'. Index 0 takes
            // the text after the slash and index 1 the text before it, so "Show/Hide" gives Hide,
            // then Show. The translated text must contain a slash.
            str = LangFuncs.GetString("Show/Hide");
            InsShutDown.Items.Clear();
            InsShutDown.Items.Add(str.Substring(str.IndexOf("/") + 1, str.Length - str.IndexOf("/") - 1));
            InsShutDown.Items.Add(str.Substring(0, str.IndexOf("/")));
            // Filled only when an instrument is loaded. From m_Ver 170 there are two codes,
            // Disable and Enable; older versions have three, Disable, Ask and Must, so the same
            // stored byte reads differently by version.
            InstLogChange.Items.Clear();
            if (GlobalFunctions.Instrument != null)
            {
                InstLogChange.Items.Add(LangFuncs.GetString("Disable"));
                if (GlobalFunctions.Instrument.m_Ver >= 170) InstLogChange.Items.Add(LangFuncs.GetString("Enable"));
                else
                {
                    InstLogChange.Items.Add(LangFuncs.GetString("S_FormMessageAsk"));
                    InstLogChange.Items.Add(LangFuncs.GetString("S_ShowMessageMust"));
                }
            }
            // Codes 0 and 1, Disable and Enable, stored in m_Dump_Msg.
            InsShowMsg.Items.Clear();
            InsShowMsg.Items.Add(LangFuncs.GetString("Disable"));
            InsShowMsg.Items.Add(LangFuncs.GetString("Enable"));
            InsMathExpression.Items.Clear();
            InsMathExpression.Items.Add(LangFuncs.GetString("S_ShowMessageChannelCode"));
            InsMathExpression.Items.Add(LangFuncs.GetString("S_ShowMessageChannelName"));
            // In auto-dump idle, 0 disables and 1 to 6 are minutes. Selecting index 0 also
            // disables InsInterval through InsIdleTime_SelectedIndexChanged.
            InsIdleTime.Items.Clear();
            InsIdleTime.Items.Add(LangFuncs.GetString("Disable"));
            for (i = 1; i < 7; i++) InsIdleTime.Items.Add(i.ToString() + " " + LangFuncs.GetString("Min."));
            // Interval codes 0 to 7 are 15 and 30 minutes, then 1, 2, 4, 8, 12 and 24 hours, so a
            // stored 3 means 2 hours.
            InsInterval.Items.Clear();
            InsInterval.Items.Add("15 " + LangFuncs.GetString("Min."));
            InsInterval.Items.Add("30 " + LangFuncs.GetString("Min."));
            InsInterval.Items.Add("1 " + LangFuncs.GetString("Hours"));
            InsInterval.Items.Add("2 " + LangFuncs.GetString("Hours"));
            InsInterval.Items.Add("4 " + LangFuncs.GetString("Hours"));
            InsInterval.Items.Add("8 " + LangFuncs.GetString("Hours"));
            InsInterval.Items.Add("12 " + LangFuncs.GetString("Hours"));
            InsInterval.Items.Add("24 " + LangFuncs.GetString("Hours"));
        }

        /// <summary>
        /// Loads the instrument's values into the controls, using the item lists GetMultiLanguage
        /// built. With a designer list such as InsShowMsg's single entry, any stored code of 1 or
        /// more would fall back to 0. Setting SelectedIndex raises the change handlers when the
        /// index changes, so visibility and enabled state follow the loaded values.
        /// GlobalFunctions.Instrument must be set. Any exception, including a missing instrument,
        /// is shown in full in a message box, and the controls after that point keep their earlier
        /// state.
        /// </summary>
        public void GetInstruData()
        {
            try
            {
                InstName.Text = GlobalFunctions.Instrument.m_Name;//16.1
                // Each setting uses the same guard: a stored code inside the list selects that
                // item, and anything beyond it selects the first. A stored scan rate of 40 against
                // 26 items therefore shows 5 seconds.
                if (InstLanguage.Items.Count > (GlobalFunctions.Instrument.m_Language)) InstLanguage.SelectedIndex = (int)GlobalFunctions.Instrument.m_Language;
                else InstLanguage.SelectedIndex = 0;
                if (InstBatchControl.Items.Count > (GlobalFunctions.Instrument.m_Batch_Runtime)) InstBatchControl.SelectedIndex = (int)GlobalFunctions.Instrument.m_Batch_Runtime;
                else InstBatchControl.SelectedIndex = 0;
                if (InsDataTransfer.Items.Count > (GlobalFunctions.Instrument.m_DataTransfer))
                    InsDataTransfer.SelectedIndex = (int)GlobalFunctions.Instrument.m_DataTransfer;
                else
                    InsDataTransfer.SelectedIndex = 0;
                if (InstVolume.Items.Count > GlobalFunctions.Instrument.m_Sound)
                    InstVolume.SelectedIndex = GlobalFunctions.Instrument.m_Sound;
                else
                    InstVolume.SelectedIndex = 0;
                // Changing this selection fires InstSecurity_SelectedIndexChanged, which shows or
                // hides the logout, password, log-reason and level controls.
                if (InstSecurity.Items.Count > GlobalFunctions.Instrument.m_Security)
                    InstSecurity.SelectedIndex = GlobalFunctions.Instrument.m_Security;
                else
                    InstSecurity.SelectedIndex = 0;
                if (InstLogout.Items.Count > GlobalFunctions.Instrument.m_Logout)
                    InstLogout.SelectedIndex = GlobalFunctions.Instrument.m_Logout;
                else
                    InstLogout.SelectedIndex = 0;
                if (InstPasswordValidity.Items.Count > (int)GlobalFunctions.Instrument.m_PswValidTime)
                    InstPasswordValidity.SelectedIndex = GlobalFunctions.Instrument.m_PswValidTime;
                else
                    InstPasswordValidity.SelectedIndex = 0;
                if (InstAutoHide.Items.Count > GlobalFunctions.Instrument.m_AutoHide)
                    InstAutoHide.SelectedIndex = GlobalFunctions.Instrument.m_AutoHide;
                else
                    InstAutoHide.SelectedIndex = 0;
                if (InstIdleTime.Items.Count > (int)GlobalFunctions.Instrument.m_ScanPage)
                    InstIdleTime.SelectedIndex = GlobalFunctions.Instrument.m_ScanPage;
                else
                    InstIdleTime.SelectedIndex = 0;

                if (InstScanRate.Items.Count > GlobalFunctions.Instrument.m_ScanRate)
                    InstScanRate.SelectedIndex = GlobalFunctions.Instrument.m_ScanRate;
                else
                    InstScanRate.SelectedIndex = 0;

                if (InstBrightness.Items.Count > GlobalFunctions.Instrument.m_LCDBright)
                    InstBrightness.SelectedIndex = GlobalFunctions.Instrument.m_LCDBright;
                else
                    InstBrightness.SelectedIndex = 0;

                if (InstScreenSaver.Items.Count > GlobalFunctions.Instrument.m_LCDAutosaver)
                    InstScreenSaver.SelectedIndex = GlobalFunctions.Instrument.m_LCDAutosaver;
                else
                    InstScreenSaver.SelectedIndex = 0;

                if (InstStorage.Items.Count > GlobalFunctions.Instrument.m_ExtStorage)
                    InstStorage.SelectedIndex = GlobalFunctions.Instrument.m_ExtStorage;
                else
                    InstStorage.SelectedIndex = 0;
                // This runs after the security mode is selected, so it overrides the visibility
                // the change handler gave groupBox5. Above m_Ver 137 the group is hidden;
                // otherwise it shows only in security mode 1.
                if (GlobalFunctions.Instrument.m_Ver > 137)
                    groupBox5.Visible = false;
                else
                {
                    if (GlobalFunctions.Instrument.m_Security == 1)
                        groupBox5.Visible = true;
                    else
                        groupBox5.Visible = false;
                }
                // Levels are stored as 1 to 9 and shown at index level - 1. A stored 0 gives index
                // -1, which leaves the box with no selection. A level above 9 falls outside the
                // nine items and throws, which ends the load in the catch block.
                SecurityLogin.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[0] - 1;
                SecurityDump.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[1] - 1;
                SecurityClear.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[2] - 1;
                SecurityOperate.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[3] - 1;
                SecurityConfig.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[4] - 1;
                SecurityStop.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[5] - 1;
                // The batch level can be edited only while m_Batch_Runtime is above 0, but its
                // value is loaded either way.
                if (GlobalFunctions.Instrument.m_Batch_Runtime > 0)
                    SecurityBatch.Enabled = true;
                else
                    SecurityBatch.Enabled = false;
                SecurityBatch.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[6] - 1;
                SecurityShotdown.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[7] - 1;
                SecurityChannel.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[8] - 1;
                SecurityClock.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[9] - 1;
                SecurityInstrument.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[10] - 1;
                SecurityAccount.SelectedIndex = GlobalFunctions.Instrument.m_SecurityLevels[11] - 1;
                // Level entries 8 to 11 (Channel, Clock, Instrument, User Account) are shown only
                // for m_Ver above 137. ApplyInstruData writes them back only for those versions.
                if (GlobalFunctions.Instrument.m_Ver > 137)
                {
                    label16.Visible = true; SecurityChannel.Visible = true;
                    label25.Visible = true; SecurityClock.Visible = true;
                    label26.Visible = true; SecurityInstrument.Visible = true;
                    label27.Visible = true; SecurityAccount.Visible = true;
                }
                else
                {
                    label16.Visible = false; SecurityChannel.Visible = false;
                    label25.Visible = false; SecurityClock.Visible = false;
                    label26.Visible = false; SecurityInstrument.Visible = false;
                    label27.Visible = false; SecurityAccount.Visible = false;
                }
                if (InstCustomPage.Items.Count > GlobalFunctions.Instrument.m_AllowDownloadCustomPage)
                    InstCustomPage.SelectedIndex = GlobalFunctions.Instrument.m_AllowDownloadCustomPage;
                else
                    InstCustomPage.SelectedIndex = 0;
                // The shutdown setting exists from m_Ver 106 on. Older instruments hide the whole
                // Function button group, and its selection stays as it was.
                if (GlobalFunctions.Instrument.m_Ver > 105)
                {
                    if (InsShutDown.Items.Count > GlobalFunctions.Instrument.m_Show_ShutDown)
                        InsShutDown.SelectedIndex = GlobalFunctions.Instrument.m_Show_ShutDown;
                    else
                        InsShutDown.SelectedIndex = 0;
                    InstFunBotton.Show();
                }
                else InstFunBotton.Hide();
                // The log-reason code is loaded only when m_Ver is above 110 and security mode 1
                // is selected; otherwise the box keeps its current selection.
                if ((GlobalFunctions.Instrument.m_Ver > 110) && (InstSecurity.SelectedIndex == 1))
                {
                    if (InstLogChange.Items.Count > GlobalFunctions.Instrument.m_LogChange)
                        InstLogChange.SelectedIndex = GlobalFunctions.Instrument.m_LogChange;
                    else
                        InstLogChange.SelectedIndex = 0;
                }
                // Above m_Ver 135 the start page is chosen on the Power On tab. The stored
                // m_StartPage indexes PageNameList, and that name is looked up in
                // PageNameListForUI. A name missing there gives -1 and no selection, and a code
                // past the end of PageNameList throws.
                if (GlobalFunctions.Instrument.m_Ver > 135)
                {
                    if (InsShowMsg.Items.Count > GlobalFunctions.Instrument.m_Dump_Msg)
                        InsShowMsg.SelectedIndex = GlobalFunctions.Instrument.m_Dump_Msg;
                    else
                        InsShowMsg.SelectedIndex = 0;
                    label23.Show(); InsShowMsg.Show();
                    InstPowerOn2.SelectedIndex = RecorderGlobal.PageNameListForUI.IndexOf(RecorderGlobal.PageNameList[GlobalFunctions.Instrument.m_StartPage]);
                }
                else
                {
                    // For older instruments m_StartPage indexes InstPowerOn directly, where 0 is
                    // Disable and the custom pages follow.
                    label23.Hide(); InsShowMsg.Hide();
                    if (InstPowerOn.Items.Count > GlobalFunctions.Instrument.m_StartPage)
                        InstPowerOn.SelectedIndex = GlobalFunctions.Instrument.m_StartPage;
                    else
                        InstPowerOn.SelectedIndex = 0;
                }
                // These three settings have no fallback: a stored code beyond the list leaves the
                // current selection. Changing InsMathExpression fires its handler, which rewrites
                // the tag math expressions to the loaded naming mode.
                if (GlobalFunctions.Instrument.m_Ver >= 170)
                {
                    if (InsMathExpression.Items.Count > GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr)
                        InsMathExpression.SelectedIndex = GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr;
                    AutoDumpGrop.Visible = true;
                    if (InsIdleTime.Items.Count > (int)GlobalFunctions.Instrument.m_AutoDump_Idle)
                        InsIdleTime.SelectedIndex = GlobalFunctions.Instrument.m_AutoDump_Idle;
                    if (InsInterval.Items.Count > (int)GlobalFunctions.Instrument.m_AutoDump_Interval)
                        InsInterval.SelectedIndex = GlobalFunctions.Instrument.m_AutoDump_Interval;
                }
                else
                {
                    AutoDumpGrop.Visible = false;
                }

                // Brings the header label in line with the tab that is selected now.
                SetInstrumentTitle();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.ToString());
            }
        }

        /// <summary>
        /// Convert.ToBoolean of the index is false only for 0. Mode 0 hides the security detail
        /// controls, and any other index, including -1 when nothing is selected, shows them.
        /// </summary>
        private void InstSecurity_SelectedIndexChanged(object sender, EventArgs e)
        {
            label7.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            InstLogout.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            label8.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            InstPasswordValidity.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            groupBox5.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            label22.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
            InstLogChange.Visible = Convert.ToBoolean(InstSecurity.SelectedIndex);
        }

        /// <summary>
        /// Writes each control back to GlobalFunctions.Instrument only when it differs from the
        /// stored value and has a selection; -1 is skipped. For each change, the old value's
        /// display text is logged through RecorderGlobal.WriteSecurityInfo under the setting's key,
        /// such as 16.1 for the name, before the new byte replaces it, and
        /// RecorderGlobal.m_Modified becomes true. Exceptions are swallowed and the result is
        /// always true, so a failure partway leaves earlier fields updated and later ones
        /// untouched.
        /// </summary>
        public bool ApplyInstruData()
        {
            try
            {
                // The name is compared as exact text, and its old value is logged as it is,
                // without a list lookup.
                if (GlobalFunctions.Instrument.m_Name != InstName.Text)//16.1
                {
                    RecorderGlobal.WriteSecurityInfo("16.1", GlobalFunctions.Instrument.m_Name);
                    GlobalFunctions.Instrument.m_Name = InstName.Text;
                    RecorderGlobal.m_Modified = true;
                }
                // The old value is logged only when the stored code lies inside the list, so an
                // out-of-range code is still replaced but leaves no log entry. The new code is the
                // list position cast to byte.
                if ((GlobalFunctions.Instrument.m_Language != (byte)InstLanguage.SelectedIndex) && InstLanguage.SelectedIndex != -1)//16.2
                {
                    if (GlobalFunctions.Instrument.m_Language < InstLanguage.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.2", InstLanguage.Items[(int)GlobalFunctions.Instrument.m_Language].ToString());
                    GlobalFunctions.Instrument.m_Language = (byte)InstLanguage.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_DataTransfer != (byte)InsDataTransfer.SelectedIndex) && InsDataTransfer.SelectedIndex != -1)//16.5
                {
                    if (GlobalFunctions.Instrument.m_DataTransfer < InsDataTransfer.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.5", InsDataTransfer.Items[(int)GlobalFunctions.Instrument.m_DataTransfer].ToString());
                    GlobalFunctions.Instrument.m_DataTransfer = (byte)InsDataTransfer.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_Sound != (byte)InstVolume.SelectedIndex) && InstVolume.SelectedIndex != -1)//16.4
                {
                    if (GlobalFunctions.Instrument.m_Sound < InstVolume.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.4", InstVolume.Items[(int)GlobalFunctions.Instrument.m_Sound].ToString());
                    GlobalFunctions.Instrument.m_Sound = (byte)InstVolume.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_Security != (byte)InstSecurity.SelectedIndex) && InstSecurity.SelectedIndex != -1)//16.8
                {
                    if (GlobalFunctions.Instrument.m_Security < InstSecurity.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.8", InstSecurity.Items[(int)GlobalFunctions.Instrument.m_Security].ToString());
                    GlobalFunctions.Instrument.m_Security = (byte)InstSecurity.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_Logout != (byte)InstLogout.SelectedIndex) && InstLogout.SelectedIndex != -1)//16.9
                {
                    if (GlobalFunctions.Instrument.m_Logout < InstLogout.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.9", InstLogout.Items[(int)GlobalFunctions.Instrument.m_Logout].ToString());
                    GlobalFunctions.Instrument.m_Logout = (byte)InstLogout.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_PswValidTime != (byte)InstPasswordValidity.SelectedIndex) && InstPasswordValidity.SelectedIndex != -1)//16.10
                {
                    if (GlobalFunctions.Instrument.m_PswValidTime < InstPasswordValidity.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.10", InstPasswordValidity.Items[GlobalFunctions.Instrument.m_PswValidTime].ToString());
                    GlobalFunctions.Instrument.m_PswValidTime = (byte)InstPasswordValidity.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_AutoHide != (byte)InstAutoHide.SelectedIndex) && InstAutoHide.SelectedIndex != -1)//16.24
                {
                    if (GlobalFunctions.Instrument.m_AutoHide < InstAutoHide.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.24", InstAutoHide.Items[GlobalFunctions.Instrument.m_AutoHide].ToString());
                    GlobalFunctions.Instrument.m_AutoHide = (byte)InstAutoHide.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                // The idle time box is kept in m_ScanPage and logged under 16.26.
                if ((GlobalFunctions.Instrument.m_ScanPage != (byte)InstIdleTime.SelectedIndex) && InstIdleTime.SelectedIndex != -1)//16.26
                {
                    if (GlobalFunctions.Instrument.m_ScanPage < InstIdleTime.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.26", InstIdleTime.Items[GlobalFunctions.Instrument.m_ScanPage].ToString());
                    GlobalFunctions.Instrument.m_ScanPage = (byte)InstIdleTime.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                // The stored scan rate is the list position, so choosing 10 seconds (index 5)
                // stores 5.
                if ((GlobalFunctions.Instrument.m_ScanRate != (byte)InstScanRate.SelectedIndex) && InstScanRate.SelectedIndex != -1)//16.27
                {
                    if (GlobalFunctions.Instrument.m_ScanRate < InstScanRate.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.27", InstScanRate.Items[GlobalFunctions.Instrument.m_ScanRate].ToString());
                    GlobalFunctions.Instrument.m_ScanRate = (byte)InstScanRate.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_LCDBright != (byte)InstBrightness.SelectedIndex) && InstBrightness.SelectedIndex != -1)//16.28
                {
                    if (GlobalFunctions.Instrument.m_LCDBright < InstBrightness.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.28", InstBrightness.Items[GlobalFunctions.Instrument.m_LCDBright].ToString());
                    GlobalFunctions.Instrument.m_LCDBright = (byte)InstBrightness.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                // Screen saver codes follow the uneven list, so choosing 30 minutes stores 4.
                if ((GlobalFunctions.Instrument.m_LCDAutosaver != (byte)InstScreenSaver.SelectedIndex) && InstScreenSaver.SelectedIndex != -1)//16.29
                {
                    if (GlobalFunctions.Instrument.m_LCDAutosaver < InstScreenSaver.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.29", InstScreenSaver.Items[GlobalFunctions.Instrument.m_LCDAutosaver].ToString());
                    GlobalFunctions.Instrument.m_LCDAutosaver = (byte)InstScreenSaver.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                // Security levels are stored as index + 1, so picking the third entry stores 3.
                // The old level is logged only when it lies between 1 and the item count, because
                // it is read back at index level - 1.
                if ((GlobalFunctions.Instrument.m_SecurityLevels[0] != (byte)(SecurityLogin.SelectedIndex + 1)) && SecurityLogin.SelectedIndex != -1)//16.12
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[0] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[0] <= SecurityLogin.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.12", SecurityLogin.Items[GlobalFunctions.Instrument.m_SecurityLevels[0] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[0] = (byte)(SecurityLogin.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[1] != (byte)(SecurityDump.SelectedIndex + 1)) && SecurityDump.SelectedIndex != -1)//16.13
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[1] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[1] <= SecurityDump.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.13", SecurityDump.Items[GlobalFunctions.Instrument.m_SecurityLevels[1] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[1] = (byte)(SecurityDump.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[2] != (byte)(SecurityClear.SelectedIndex + 1)) && SecurityClear.SelectedIndex != -1)//16.14
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[2] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[2] <= SecurityClear.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.14", SecurityClear.Items[GlobalFunctions.Instrument.m_SecurityLevels[2] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[2] = (byte)(SecurityClear.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[3] != (byte)(SecurityOperate.SelectedIndex + 1)) && SecurityOperate.SelectedIndex != -1)//16.15
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[3] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[3] <= SecurityOperate.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.15", SecurityOperate.Items[GlobalFunctions.Instrument.m_SecurityLevels[3] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[3] = (byte)(SecurityOperate.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[4] != (byte)(SecurityConfig.SelectedIndex + 1)) && SecurityConfig.SelectedIndex != -1)//16.16
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[4] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[4] <= SecurityConfig.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.16", SecurityConfig.Items[GlobalFunctions.Instrument.m_SecurityLevels[4] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[4] = (byte)(SecurityConfig.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[5] != (byte)(SecurityStop.SelectedIndex + 1)) && SecurityStop.SelectedIndex != -1)//16.21
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[5] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[5] <= SecurityStop.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.21", SecurityStop.Items[GlobalFunctions.Instrument.m_SecurityLevels[5] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[5] = (byte)(SecurityStop.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                // The batch level is written even while its box is disabled, as long as it has a
                // selection.
                if ((GlobalFunctions.Instrument.m_SecurityLevels[6] != (byte)(SecurityBatch.SelectedIndex + 1)) && SecurityBatch.SelectedIndex != -1)//16.22
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[6] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[6] <= SecurityBatch.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.22", SecurityBatch.Items[GlobalFunctions.Instrument.m_SecurityLevels[6] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[6] = (byte)(SecurityBatch.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_SecurityLevels[7] != (byte)(SecurityShotdown.SelectedIndex + 1)) && SecurityShotdown.SelectedIndex != -1)//16.23
                {
                    if (GlobalFunctions.Instrument.m_SecurityLevels[7] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[7] <= SecurityShotdown.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.23", SecurityShotdown.Items[GlobalFunctions.Instrument.m_SecurityLevels[7] - 1].ToString());
                    GlobalFunctions.Instrument.m_SecurityLevels[7] = (byte)(SecurityShotdown.SelectedIndex + 1);
                    RecorderGlobal.m_Modified = true;
                }
                // Level entries 8 to 11 are written only above m_Ver 137; on older instruments
                // they are left as they were.
                if (GlobalFunctions.Instrument.m_Ver > 137)
                {
                    if ((GlobalFunctions.Instrument.m_SecurityLevels[8] != (byte)(SecurityChannel.SelectedIndex + 1)) && SecurityChannel.SelectedIndex != -1)//16.17
                    {
                        if (GlobalFunctions.Instrument.m_SecurityLevels[8] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[8] <= SecurityChannel.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.17", SecurityChannel.Items[GlobalFunctions.Instrument.m_SecurityLevels[8] - 1].ToString());
                        GlobalFunctions.Instrument.m_SecurityLevels[8] = (byte)(SecurityChannel.SelectedIndex + 1);
                        RecorderGlobal.m_Modified = true;
                    }
                    if ((GlobalFunctions.Instrument.m_SecurityLevels[9] != (byte)(SecurityClock.SelectedIndex + 1)) && SecurityClock.SelectedIndex != -1)//16.18
                    {
                        if (GlobalFunctions.Instrument.m_SecurityLevels[9] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[9] <= SecurityClock.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.18", SecurityClock.Items[GlobalFunctions.Instrument.m_SecurityLevels[9] - 1].ToString());
                        GlobalFunctions.Instrument.m_SecurityLevels[9] = (byte)(SecurityClock.SelectedIndex + 1);
                        RecorderGlobal.m_Modified = true;
                    }
                    if ((GlobalFunctions.Instrument.m_SecurityLevels[10] != (byte)(SecurityInstrument.SelectedIndex + 1)) && SecurityInstrument.SelectedIndex != -1)//16.19
                    {
                        if (GlobalFunctions.Instrument.m_SecurityLevels[10] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[10] <= SecurityInstrument.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.19", SecurityInstrument.Items[GlobalFunctions.Instrument.m_SecurityLevels[10] - 1].ToString());
                        GlobalFunctions.Instrument.m_SecurityLevels[10] = (byte)(SecurityInstrument.SelectedIndex + 1);
                        RecorderGlobal.m_Modified = true;
                    }
                    if ((GlobalFunctions.Instrument.m_SecurityLevels[11] != (byte)(SecurityAccount.SelectedIndex + 1)) && SecurityAccount.SelectedIndex != -1)//16.20
                    {
                        if (GlobalFunctions.Instrument.m_SecurityLevels[11] > 0 && GlobalFunctions.Instrument.m_SecurityLevels[11] <= SecurityAccount.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.20", SecurityAccount.Items[GlobalFunctions.Instrument.m_SecurityLevels[11] - 1].ToString());
                        GlobalFunctions.Instrument.m_SecurityLevels[11] = (byte)(SecurityAccount.SelectedIndex + 1);
                        RecorderGlobal.m_Modified = true;
                    }
                }
                if ((GlobalFunctions.Instrument.m_ExtStorage != (byte)InstStorage.SelectedIndex) && InstStorage.SelectedIndex != -1)//16.3
                {
                    if (GlobalFunctions.Instrument.m_ExtStorage < InstStorage.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.3", InstStorage.Items[GlobalFunctions.Instrument.m_ExtStorage].ToString());
                    GlobalFunctions.Instrument.m_ExtStorage = (byte)InstStorage.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                if ((GlobalFunctions.Instrument.m_AllowDownloadCustomPage != (byte)InstCustomPage.SelectedIndex) && InstCustomPage.SelectedIndex != -1)//16.30
                {
                    if (GlobalFunctions.Instrument.m_AllowDownloadCustomPage < InstCustomPage.Items.Count)
                        RecorderGlobal.WriteSecurityInfo("16.30", InstCustomPage.Items[GlobalFunctions.Instrument.m_AllowDownloadCustomPage].ToString());
                    GlobalFunctions.Instrument.m_AllowDownloadCustomPage = (byte)InstCustomPage.SelectedIndex;
                    RecorderGlobal.m_Modified = true;
                }
                // The shutdown, log-reason and start page settings use the same m_Ver thresholds
                // here as in GetInstruData.
                if (GlobalFunctions.Instrument.m_Ver > 105)
                {
                    if ((GlobalFunctions.Instrument.m_Show_ShutDown != (byte)InsShutDown.SelectedIndex) && InsShutDown.SelectedIndex != -1)//16.25
                    {
                        if (GlobalFunctions.Instrument.m_Show_ShutDown < InsShutDown.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.25", InsShutDown.Items[GlobalFunctions.Instrument.m_Show_ShutDown].ToString());
                        GlobalFunctions.Instrument.m_Show_ShutDown = (byte)InsShutDown.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
                if (GlobalFunctions.Instrument.m_Ver > 110)
                {
                    if ((GlobalFunctions.Instrument.m_LogChange != (byte)InstLogChange.SelectedIndex) && InstLogChange.SelectedIndex != -1)//16.11
                    {
                        if (GlobalFunctions.Instrument.m_LogChange < InstLogChange.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.11", InstLogChange.Items[GlobalFunctions.Instrument.m_LogChange].ToString());
                        GlobalFunctions.Instrument.m_LogChange = (byte)InstLogChange.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
                if (GlobalFunctions.Instrument.m_Ver > 135)
                {
                    if ((GlobalFunctions.Instrument.m_Dump_Msg != (byte)InsShowMsg.SelectedIndex) && InsShowMsg.SelectedIndex != -1)//16.7
                    {
                        if (GlobalFunctions.Instrument.m_Dump_Msg < InsShowMsg.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.7", InsShowMsg.Items[GlobalFunctions.Instrument.m_Dump_Msg].ToString());
                        GlobalFunctions.Instrument.m_Dump_Msg = (byte)InsShowMsg.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                    // The UI index becomes a PageNameList position by name: with PageNameList A,
                    // B, C and PageNameListForUI A, C, picking UI index 1 (C) stores 2.
                    if (InstPowerOn2.SelectedIndex != -1)
                    {
                        if (GlobalFunctions.Instrument.m_StartPage != (byte)(RecorderGlobal.PageNameList.IndexOf(RecorderGlobal.PageNameListForUI[InstPowerOn2.SelectedIndex])))//16.32
                        {
                            // The old value is logged by looking it up in PageNameList, which
                            // m_StartPage indexes.
                            if (GlobalFunctions.Instrument.m_StartPage < RecorderGlobal.PageNameList.Count)
                                RecorderGlobal.WriteSecurityInfo("16.32", RecorderGlobal.PageNameList[GlobalFunctions.Instrument.m_StartPage]);
                            GlobalFunctions.Instrument.m_StartPage = (byte)RecorderGlobal.PageNameList.IndexOf(RecorderGlobal.PageNameListForUI[InstPowerOn2.SelectedIndex]);
                            RecorderGlobal.m_Modified = true;
                        }
                    }
                }
                else
                {
                    // Here the combo index is stored unchanged, so choosing the first custom page,
                    // which sits at index 1 after Disable, stores 1.
                    if (GlobalFunctions.Instrument.m_StartPage != (byte)InstPowerOn.SelectedIndex && InstPowerOn.SelectedIndex != -1)//16.31
                    {
                        if (GlobalFunctions.Instrument.m_StartPage < InstPowerOn.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.31", InstPowerOn.Items[GlobalFunctions.Instrument.m_StartPage].ToString());
                        GlobalFunctions.Instrument.m_StartPage = (byte)InstPowerOn.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
                // The naming mode and the auto-dump settings exist only from m_Ver 170.
                if (GlobalFunctions.Instrument.m_Ver >= 170)
                {
                    if ((GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr != (byte)InsMathExpression.SelectedIndex) && InsMathExpression.SelectedIndex != -1)//16.34
                    {
                        // The information messages appear before the new mode is stored: choosing
                        // Channel Code shows one and Channel Name shows two.
                        if (InsMathExpression.SelectedIndex == 0)
                            MessageBox.Show(LangFuncs.GetString("S_ShowMessageChannelName..."), LangFuncs.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (InsMathExpression.SelectedIndex == 1)
                        {
                            MessageBox.Show(LangFuncs.GetString("S_ShowMessageChannelCode..."), LangFuncs.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            MessageBox.Show(LangFuncs.GetString("S_ShowMessageMathExpression..."), LangFuncs.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        if (GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr < InsMathExpression.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.34", InsMathExpression.Items[GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr].ToString());
                        GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr = (byte)InsMathExpression.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                    // The auto-dump idle time and interval are logged under 16.35 and 16.36 and
                    // stored as their list positions.
                    if ((GlobalFunctions.Instrument.m_AutoDump_Idle != (byte)InsIdleTime.SelectedIndex) && InsIdleTime.SelectedIndex != -1)//16.35
                    {
                        if (GlobalFunctions.Instrument.m_AutoDump_Idle < InsIdleTime.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.35", InsIdleTime.Items[GlobalFunctions.Instrument.m_AutoDump_Idle].ToString());
                        GlobalFunctions.Instrument.m_AutoDump_Idle = (byte)InsIdleTime.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                    if ((GlobalFunctions.Instrument.m_AutoDump_Interval != (byte)InsInterval.SelectedIndex) && InsInterval.SelectedIndex != -1)//16.36
                    {
                        if (GlobalFunctions.Instrument.m_AutoDump_Interval < InsInterval.Items.Count)
                            RecorderGlobal.WriteSecurityInfo("16.36", InsInterval.Items[GlobalFunctions.Instrument.m_AutoDump_Interval].ToString());
                        GlobalFunctions.Instrument.m_AutoDump_Interval = (byte)InsInterval.SelectedIndex;
                        RecorderGlobal.m_Modified = true;
                    }
                }
            }
            catch (Exception)
            { }

            return true;
        }

        /// <summary>
        /// Index 0 (Disable) disables the scan rate box and its label; any other index, including
        /// -1, enables them.
        /// </summary>
        private void InstIdleTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            label11.Enabled = Convert.ToBoolean(InstIdleTime.SelectedIndex);
            InstScanRate.Enabled = Convert.ToBoolean(InstIdleTime.SelectedIndex);
        }

        /// <summary>
        /// Keeps the header label in line with the tab the user selects.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetInstrumentTitle();
        }

        /// <summary>
        /// Chooses the header text from m_Plus and the selected index alone, not from the page's
        /// Tag, so it depends on fixed positions. Any m_Plus other than 0, 1 or 2 uses the last
        /// table, an index above 6 leaves the header unchanged, and GlobalFunctions.Instrument must
        /// be set.
        /// </summary>
        private void SetInstrumentTitle()
        {
            // The tables for m_Plus 0 and 2 are identical; the tables for 1 and the final branch
            // differ only at index 5.
            if (GlobalFunctions.Instrument.m_Plus == 0)
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: label1.Text = LangFuncs.GetString("S_FormMessageBasic"); break;
                    case 1: label1.Text = LangFuncs.GetString("S_TreeItemToolBar"); break;
                    case 2: label1.Text = LangFuncs.GetString("S_TreeItemScanPage"); break;
                    case 3: label1.Text = LangFuncs.GetString("S_TreeItemLCD"); break;
                    case 4: label1.Text = LangFuncs.GetString("S_FormMessageCustomPage"); break;
                    case 5: label1.Text = LangFuncs.GetString("S_FormMessageSystemEvent"); break;
                    case 6: label1.Text = LangFuncs.GetString("S_FormMessagePowerOn"); break;
                }
            }
            else if (GlobalFunctions.Instrument.m_Plus == 1)
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: label1.Text = LangFuncs.GetString("S_FormMessageBasic"); break;
                    case 1: label1.Text = LangFuncs.GetString("Security"); break;
                    case 2: label1.Text = LangFuncs.GetString("S_TreeItemToolBar"); break;
                    case 3: label1.Text = LangFuncs.GetString("S_TreeItemScanPage"); break;
                    case 4: label1.Text = LangFuncs.GetString("S_TreeItemLCD"); break;
                    case 5: label1.Text = LangFuncs.GetString("S_FormMessageSystemEvent"); break;
                    case 6: label1.Text = LangFuncs.GetString("S_FormMessagePowerOn"); break;
                }
            }
            else if (GlobalFunctions.Instrument.m_Plus == 2)
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: label1.Text = LangFuncs.GetString("S_FormMessageBasic"); break;
                    case 1: label1.Text = LangFuncs.GetString("S_TreeItemToolBar"); break;
                    case 2: label1.Text = LangFuncs.GetString("S_TreeItemScanPage"); break;
                    case 3: label1.Text = LangFuncs.GetString("S_TreeItemLCD"); break;
                    case 4: label1.Text = LangFuncs.GetString("S_FormMessageCustomPage"); break;
                    case 5: label1.Text = LangFuncs.GetString("S_FormMessageSystemEvent"); break;
                    case 6: label1.Text = LangFuncs.GetString("S_FormMessagePowerOn"); break;
                }
            }
            else
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: label1.Text = LangFuncs.GetString("S_FormMessageBasic"); break;
                    case 1: label1.Text = LangFuncs.GetString("Security"); break;
                    case 2: label1.Text = LangFuncs.GetString("S_TreeItemToolBar"); break;
                    case 3: label1.Text = LangFuncs.GetString("S_TreeItemScanPage"); break;
                    case 4: label1.Text = LangFuncs.GetString("S_TreeItemLCD"); break;
                    case 5: label1.Text = LangFuncs.GetString("S_FormMessageCustomPage"); break;
                    case 6: label1.Text = LangFuncs.GetString("S_FormMessagePowerOn"); break;
                }
            }
        }

        private void InstMessage_Click(object sender, EventArgs e)
        {
            RecorderGlobal.m_ChannelForm.ApplyEventMessage(sender, RecorderGlobal.m_MemoryEvent, 0, "Instrument");
        }

        /// <summary>
        /// Index 0 is Channel Code: passing true turns channel names in expressions into codes, and
        /// any other index, including -1, turns codes into names. The handler also runs when
        /// GetInstruData changes the selection, so loading rewrites the expressions as well.
        /// </summary>
        private void InsMathExpression_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InsMathExpression.SelectedIndex == 0)
                ChannelCodesToChannelNames(true);
            else
                ChannelCodesToChannelNames(false);
        }

        /// <summary>
        /// Rewrites stored math expressions between channel codes and channel names. UpdateTagNames
        /// first rebuilds the paired code and name lists, and then MathCtrlAddTag registers the
        /// names for the current mode. Only tags in the inclusive ranges 89 to 149 and 173 to 185
        /// are visited. Within the first range, only entries with a non-zero m_ChType count, and
        /// within the second, only those with a non-zero m_ScaleIdx. The result is always true.
        /// </summary>
        public bool ChannelCodesToChannelNames(bool Reverse)
        {
            UpdateTagNames();

            MathCtrlAddTag();

            PR20_Lib.MathCtrl Parser = new PR20_Lib.MathCtrl();
            string St = "";
            // A rewritten expression longer than 50 characters is not stored: the tag keeps its
            // old text and a message names it.
            int MaxLen = 50;
            int FirIdx = 89;
            int LastIdx = FirIdx + 60;
            int FirScaleIdx = 173;
            int LastScaleIdx = FirScaleIdx + 12;
            List<string> TagsNameList = DataStore.GlobalFunctions.TagDictionary;
            List<string> TagsAliasList = DataStore.GlobalFunctions.TagAliasLst;
            string StErr = "";
            for (int i = 0; i < GlobalFunctions.Tags.Length; i++)
            {
                // && binds tighter than ||, so this holds inside either inclusive range: 89 to 149
                // (FirIdx + 60) or 173 to 185 (FirScaleIdx + 12).
                if ((i >= FirIdx) && (i <= LastIdx) || (i >= FirScaleIdx) && (i <= LastScaleIdx))
                {
                    TagData m_T = GlobalFunctions.Tags[i];
                    if (((i >= FirIdx) && (i <= LastIdx)) && (m_T.m_ChType == 0)) continue;
                    if (((i >= FirScaleIdx) && (i <= LastScaleIdx)) && (m_T.m_ScaleIdx == 0)) continue;
                    St = m_T.m_MathExpr;
                    NameToAlias(ref St, TagsNameList, TagsAliasList, Reverse);
                    if (St.Length > MaxLen)
                    {
                        // The translated message must contain a '^', which the tag's alias
                        // replaces. After the split, the alias goes between the first two pieces,
                        // so any text after a second '^' is dropped.
                        StErr = LangFuncs.GetString("S_ShowMessageTheMath...");
                        string[] StArr = StErr.Split('^');
                        StErr = StArr[0] + m_T.m_Alias + StArr[1];
                        MessageBox.Show(StErr, LangFuncs.GetString("Information"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else m_T.m_MathExpr = St;
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces each token of Expr found in one list with the entry at the same position in the
        /// other, then writes the joined tokens back into Expr. With Reverse false, tokens in Names
        /// become the matching Aliases; with true, the lookup runs the other way. Matching uses
        /// List.IndexOf, so it is exact and case-sensitive, and the first duplicate wins. The two
        /// lists must pair up position by position, as UpdateTagNames builds them. With Names AI1,
        /// AI2 and Aliases Oven, Room, "(AI1+AI2)/2" becomes "(Oven+Room)/2".
        /// </summary>
        public void NameToAlias(ref string Expr, List<string> Names, List<string> Aliases, bool Reverse)
        {
            StrToInfix(Expr, m_Infix);
            int Idx = 0;
            string St = "";
            for (int i = 0; i < m_Infix.Count; i++)
            {
                if (Reverse)//convert alias to name
                {
                    Idx = Aliases.IndexOf(m_Infix[i]);
                    if (Idx >= 0) m_Infix[i] = Names[Idx];
                }
                else//convert name to alias
                {
                    Idx = Names.IndexOf(m_Infix[i]);
                    if (Idx >= 0) m_Infix[i] = Aliases[Idx];
                }
                // StrToInfix keeps every character, so joining the tokens gives back the original
                // text wherever nothing was replaced.
                St += m_Infix[i];

            }
            Expr = St;
        }

        /// <summary>
        /// Splits an expression into tokens. Each of % ( ) * + , - / ^ is a token of its own, and
        /// each run of other characters, spaces included, is one operand token: "(AI1+AI2)/2" gives
        /// (, AI1, +, AI2, ), /, 2. An empty string leaves the list empty. A space next to an
        /// operand becomes part of it, and a name containing one of these characters, such as a
        /// hyphen, is split and cannot match as a whole.
        /// </summary>
        private void StrToInfix(string ExprStr, List<string> pInfix)
        {
            string Ch = "", St = "";
            pInfix.Clear();
            while (ExprStr.Length > 0)
            {
                Ch = ExprStr.Substring(0, 1);
                switch (Ch.ToCharArray()[0])
                {
                    case '%':
                    case '(':
                    case ')':
                    case '*':
                    case '+':
                    case ',':
                    case '-':
                    case '/':
                    case '^':
                        if (St.Length > 0) pInfix.Add(St);
                        pInfix.Add(Ch);
                        St = "";
                        break;
                    default:
                        St += Ch;
                        break;
                }
                // Consumes the input one character at a time from the front.
                ExprStr = ExprStr.Remove(0, 1);
            }
            // Adds the last operand, which has no following operator to close it.
            if (St.Length > 0) pInfix.Add(St);
        }

        /// <summary>
        /// Rebuilds the shared name and alias lists so that entry i of each refers to the same
        /// channel: the codes MathCtrlAddTag registers in naming mode 0 (AI1, DI1, Math1, Ext1,
        /// C1_PV, ...) and, in the same order, the channel names it registers in mode 1. The
        /// naming mode is put back. NameToAlias depends on that pairing.
        /// </summary>
        private void UpdateTagNames()
        {
            byte Naming = GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr;
            GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr = 0;
            MathCtrlAddTag();
            // The lists are cleared and refilled in place rather than replaced, so any code
            // holding these list objects sees the new contents.
            DataStore.GlobalFunctions.TagDictionary.Clear();
            DataStore.GlobalFunctions.TagDictionary.AddRange(PR20_Lib.MathCtrl.Tags);
            GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr = 1;
            MathCtrlAddTag();
            DataStore.GlobalFunctions.TagAliasLst.Clear();
            DataStore.GlobalFunctions.TagAliasLst.AddRange(PR20_Lib.MathCtrl.Tags);
            GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr = Naming;
        }

        /// <summary>
        /// Clears the shared MathCtrl tag list and fills it with one name per channel in a fixed
        /// order: analog inputs, digital inputs, math channels, external channels, then a PV and SV
        /// pair per controller. From m_Ver 170, naming mode 0 registers codes and any other mode
        /// registers the configured channel names; older instruments always get codes. Both modes
        /// give the same count and order. For example, two AI, one DI, one math, no external and
        /// one controller give AI1, AI2, DI1, Math1, C1_PV, C1_SV.
        /// </summary>
        public static void MathCtrlAddTag()
        {
            PR20_Lib.MathCtrl.Tags.Clear();
            int nIdx = 0;
            if (GlobalFunctions.Instrument.m_Ver >= 170)
            {
                if (GlobalFunctions.Instrument.m_Naming_For_Channel_In_Expr == 0)
                {
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_AI; nIdx++)
                    {
                        // Codes are numbered from 1, so the first analog input is AI1.
                        PR20_Lib.MathCtrl.AddTag("AI" + (nIdx + 1).ToString());
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_DI; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag("DI" + (nIdx + 1).ToString());
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_MATH; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag("Math" + (nIdx + 1).ToString());
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_EXTERNAL; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag("Ext" + (nIdx + 1).ToString());
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_ControllerCount; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag("C" + (nIdx + 1).ToString() + "_PV");
                        PR20_Lib.MathCtrl.AddTag("C" + (nIdx + 1).ToString() + "_SV");
                    }
                }
                else
                {
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_AI; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag(RecorderGlobal.m_TagCfg[nIdx].m_Tag.m_Alias);
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_DI; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag(RecorderGlobal.m_DICfg[nIdx].m_Tag.m_Alias);
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_MATH; nIdx++)
                    {
                        // Math channel entries follow the analog inputs in m_TagCfg, so math
                        // channel n is read at position m_PR30_AI + n.
                        PR20_Lib.MathCtrl.AddTag(RecorderGlobal.m_TagCfg[RecorderGlobal.m_PR30_AI + nIdx].m_Tag.m_Alias);
                    }
                    for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_EXTERNAL; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag(RecorderGlobal.m_ExtTagCfg[nIdx].m_Tag.m_Alias);
                    }
                    // m_ControllerTagCfg holds one entry, the PV channel, per controller; the SV
                    // has no channel of its own and keeps its code, in step with mode 0.
                    for (nIdx = 0; nIdx < RecorderGlobal.m_ControllerCount; nIdx++)
                    {
                        PR20_Lib.MathCtrl.AddTag(RecorderGlobal.m_ControllerTagCfg[nIdx].m_Tag.m_Alias);
                        PR20_Lib.MathCtrl.AddTag("C" + (nIdx + 1).ToString() + "_SV");
                    }
                }
            }
            else
            {
                // Below m_Ver 170 the naming mode is ignored and codes are always used. Both
                // passes of UpdateTagNames then build identical lists, and a conversion leaves
                // expressions unchanged.
                for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_AI; nIdx++)
                {
                    PR20_Lib.MathCtrl.AddTag("AI" + (nIdx + 1).ToString());
                }
                for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_DI; nIdx++)
                {
                    PR20_Lib.MathCtrl.AddTag("DI" + (nIdx + 1).ToString());
                }
                for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_MATH; nIdx++)
                {
                    PR20_Lib.MathCtrl.AddTag("Math" + (nIdx + 1).ToString());
                }
                for (nIdx = 0; nIdx < RecorderGlobal.m_PR30_EXTERNAL; nIdx++)
                {
                    PR20_Lib.MathCtrl.AddTag("Ext" + (nIdx + 1).ToString());
                }
                for (nIdx = 0; nIdx < RecorderGlobal.m_ControllerCount; nIdx++)
                {
                    PR20_Lib.MathCtrl.AddTag("C" + (nIdx + 1).ToString() + "_PV");
                    PR20_Lib.MathCtrl.AddTag("C" + (nIdx + 1).ToString() + "_SV");
                }
            }
            // MathCtrl finds an operand's tag by its default name (GetTagIndex with _default).
            // This program keeps no Tag.def and evaluates no expression, so its default names are
            // the names just registered, in that order.
            GlobalFunctions.DefaultTagDic.Clear();
            GlobalFunctions.DefaultTagDic.AddRange(PR20_Lib.MathCtrl.Tags);
        }

        /// <summary>
        /// The auto-dump interval can be edited only while the idle time is not Disable (index 0);
        /// with no selection (-1) it stays enabled.
        /// </summary>
        private void InsIdleTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (InsIdleTime.SelectedIndex == 0)
            {
                label30.Enabled = false;
                InsInterval.Enabled = false;
            }
            else
            {
                label30.Enabled = true;
                InsInterval.Enabled = true;
            }
        }
    }
}
