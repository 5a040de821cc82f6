/*
 * Handles the configuration window's commands. The settings page on screen is tracked in
 * RecorderGlobal.m_PRDisplayForm, which the tree's AfterSelect sets and then shows through
 * SetDisplayForm. Before the tree moves, treeView1_Click calls ApplyAll to commit the current
 * page, and a failure code becomes the Cancel flag that treeView1_BeforeSelect uses to keep the
 * current node. The four navigation buttons go through MoveTabData to MoveTab on the current
 * page's tab control. Menu handlers set up a bank import source, delete the project, switch
 * language and copy or paste entries, while OpenCfgTimer_Tick and AutoLoadConfigure reload a
 * project from its ini file and _Data folder.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics; //1.2.18
using DataStore;

namespace PR48Recorder
{
	public partial class MainForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Commits the page named by m_PRDisplayForm by calling that form's Apply method. Returns
        /// -1 when the apply succeeds or the page has nothing to apply. If the apply fails, it
        /// returns that page's CFG_RET_Value code, which treeView1_Click uses to decide whether the
        /// tree may move.
        /// </summary>
        private int ApplyAll()
        {
            // -1 means nothing failed. treeView1_Click counts only results of zero or more as a
            // failure, so -1 lets the selection change.
            int TreeViewRet = -1;
            // PRCfgDisplayDisable, System and Start/Stop have no apply step, so those pages can
            // never block navigation.
            switch (RecorderGlobal.m_PRDisplayForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;
                // The AI and Math pages share m_ChannelForm and both call ApplyPenData, but they
                // report different return codes (AI versus Math).
                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    if (RecorderGlobal.m_ChannelForm.ApplyPenData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.AI;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    if (RecorderGlobal.m_AOForm.ApplyAOData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.AO;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    if (RecorderGlobal.m_ClockForm.ApplyClockData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Clock;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    if (RecorderGlobal.m_DemoForm.ApplyDemoData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Demo;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    if (RecorderGlobal.m_DIForm.ApplyDIData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.DI;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    if (RecorderGlobal.m_ExternalTagForm.ApplyExtTagData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.External;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    // The Display page comes in two forms. When m_Batch_Runtime is 1 or less the
                    // single form is used, otherwise the multi-batch form. CloseDisplayForm and
                    // MoveTabData make the same test, so they act on the same instance.
                    if(GlobalFunctions.Instrument.m_Batch_Runtime<=1)
                    {
                        if (RecorderGlobal.m_DisplayForm.ApplyDisplayData() == false)
                            TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Display;
                    }
                    else
                    {
                        if (RecorderGlobal.m_MultiBatchForm.ApplyDisplayData() == false)
                            TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Display;
                    }


                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    if (RecorderGlobal.m_MarkerForm.ApplyMarkerData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Marker;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    if (RecorderGlobal.m_CommunicationForm.ApplyCommData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Communication;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    if (RecorderGlobal.m_DOForm.ApplyDOData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.DO;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    if (RecorderGlobal.m_InstrumentForm.ApplyInstruData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Instrument;                    
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    if (RecorderGlobal.m_ChannelForm.ApplyPenData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Math;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    if (RecorderGlobal.m_PRMessageForm.ApplyInstruData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Message;                    
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // A security setting of 0 uses the set-password form. Any other value uses the
                    // security form.
                    if (GlobalFunctions.Instrument.m_Security == 0)
                    {
                        if (RecorderGlobal.m_SetPasswordForm.ApplySecurityData() == false)
                            TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Security;
                    }
                    else
                    {
                        if (RecorderGlobal.m_SecurityForm.ApplySecurityData() == false)
                            TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Security;
                    }
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    // The System page has no apply step here, so it never blocks the tree.
                    break;     
                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    if (RecorderGlobal.m_TimerForm.ApplyTimerData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Timer;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    if (RecorderGlobal.m_BatchForm.ApplyBatchData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Batch;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    if (RecorderGlobal.m_AutoPrintForm.ApplyAutoPrint() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.AutoPrint;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    // The Start/Stop page has no apply step here either.
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    if (RecorderGlobal.m_ControllerForm.ApplyControllerData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Controller;
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    if (RecorderGlobal.m_ProfileForm.ApplyProfileData() == false)
                        TreeViewRet = (int)RecorderGlobal.CFG_RET_Value.Profile;
                    break;
            }
            // Only one page is applied per call, so at most one failure code comes back.
            return TreeViewRet;
        }

        /// <summary>
        /// Hides the form named by m_PRDeleteForm. This is a different field from m_PRDisplayForm,
        /// so the page hidden may not be the one currently selected. Hide keeps the form instance
        /// in RecorderGlobal for later reuse.
        /// </summary>
        private void CloseDisplayForm()
        {
            switch (RecorderGlobal.m_PRDeleteForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    RecorderGlobal.m_ChannelForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    RecorderGlobal.m_AOForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    RecorderGlobal.m_ClockForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    RecorderGlobal.m_DemoForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    RecorderGlobal.m_DIForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    // Uses the same m_Batch_Runtime test as ApplyAll, so the Display form hidden
                    // is the same one that was applied.
                    if (GlobalFunctions.Instrument.m_Batch_Runtime <= 1)
                        RecorderGlobal.m_DisplayForm.Hide();
                    else
                        RecorderGlobal.m_MultiBatchForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    RecorderGlobal.m_MarkerForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    RecorderGlobal.m_CommunicationForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    RecorderGlobal.m_DOForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    RecorderGlobal.m_ExternalTagForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    RecorderGlobal.m_InstrumentForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    RecorderGlobal.m_ChannelForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    RecorderGlobal.m_PRMessageForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // Uses the same m_Security choice as ApplyAll, so the security form that was
                    // used is the one hidden.
                    if (GlobalFunctions.Instrument.m_Security == 0)
                        RecorderGlobal.m_SetPasswordForm.Hide();
                    else
                        RecorderGlobal.m_SecurityForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    RecorderGlobal.m_SystemInfoForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    RecorderGlobal.m_TimerForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    RecorderGlobal.m_BatchForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    RecorderGlobal.m_AutoPrintForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    RecorderGlobal.m_StartStopForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    RecorderGlobal.m_ControllerForm.Hide();
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    RecorderGlobal.m_ProfileForm.Hide();
                    break;

            }
            // Resetting the field makes a second call a no-op until another page is marked for
            // removal.
            RecorderGlobal.m_PRDeleteForm = RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable;
        }

        /// <summary>
        /// Opens the new-source dialog and records where bank data will come from. Storage media
        /// takes a path and forces the gateway node to 0. Modbus TCP takes an IP address and
        /// initialises the Modbus client at once. If neither radio button is checked, the source
        /// settings stay as they were, but the project is still marked modified.
        /// </summary>
        private void BankMenuItem_Click(object sender, System.EventArgs e)
        {
            NewForm newForm = new NewForm(true);
            if (newForm.ShowDialog() == DialogResult.OK)
            {
                if (newForm.radioButton1.Checked == true)
                {
                    RecorderGlobal.m_ImportType = "Storage_Media";
                    RecorderGlobal.m_GatewayNode = 0;
                    RecorderGlobal.m_SourcePath = newForm.StoragePath.Text;
                }
                else if (newForm.radioButton2.Checked == true)
                {
                    RecorderGlobal.m_ImportType = "Modbus_TCP";
                    RecorderGlobal.m_SourcePath = newForm.IPAddress.Text;
                    // Only the import type and source path are changed here. The bank number,
                    // gateway node and timeout passed in are whatever earlier loading left in
                    // RecorderGlobal.
                    RecorderGlobal.m_ModbusClient.InitialModbus_TCP(RecorderGlobal.m_BankNum, RecorderGlobal.m_GatewayNode, RecorderGlobal.m_Timeout, RecorderGlobal.m_ImportType, RecorderGlobal.m_SourcePath);

                }

                // The change is marked before the user is asked about importing, so it stays
                // marked even if they decline.
                RecorderGlobal.m_Modified = true;
                if (CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageDoYouWant1..."), LanguageTool.LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
                {
                    // Passes the same sender and event args through, so accepting runs the import
                    // exactly as if the Import menu item had been clicked.
                    ImportMenuItem_Click(sender, e);
                }
            }
        }

        /// <summary>
        /// Deletes the open project after checking permission 2 for the logged-in index and asking
        /// the user to confirm. A refusal at either step changes nothing.
        /// </summary>
        private void DeleteMenuItem_Click(object sender, System.EventArgs e)
        {
            if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 2))
            {
                CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
            }
            else if (CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageAreYou..."), LanguageTool.LangFuncs.GetString("Information"), CommonGlobal.CCommonGlobal.MessageIcon.Information) == DialogResult.Yes)
            {
                // The project file path is read into a local before InitialSystemVariable runs.
                // The file deleted is therefore the one set when the command started.
                string ProjectPath = RecorderGlobal.m_ProjectPath;
                // Stops the automatic logout. Zeroing RecordStopTime restarts the count that
                // FDATimer_Tick compares with FDALogout.
                FDATimer.Enabled = false;
                RecordStopTime = 0;

                // The open page is hidden before the project folder it was editing is removed.
                CloseDisplayForm();
                InitialSystemVariable();

                // The recursive delete also removes the _Data folder that AutoLoadConfigure reads.
                // Both deletes run only when the path exists.
                if (Directory.Exists(RecorderGlobal.m_ProjectFolder) == true)
                    Directory.Delete(RecorderGlobal.m_ProjectFolder, true);

                if (File.Exists(ProjectPath))
                    File.Delete(ProjectPath);
                SetDisplayButton(false);
                // Resets the selection so the next project opened starts on the AI page.
                RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAIForm;
            }
        }

        private void CfgHelpMenuItem_Click(object sender, System.EventArgs e)
        {

            // Opens the compiled help file from the application's startup folder.
            Help.ShowHelp(this, Application.StartupPath + "\\Historical Viewer.chm");
        }

		private void AboutMenuItem_Click(object sender, System.EventArgs e)
		{
			// Shown modally, so the main window is blocked until the dialog closes.
			AboutForm dlg = new AboutForm();
			dlg.ShowDialog();
		}

        private void FastBackwardButton_Click(object sender, System.EventArgs e)
        {
            // Each of the four navigation buttons passes one of the strings that MoveTab
            // recognises: "<<", "<", ">" or ">>".
            MoveTabData("<<");
        }

        private void BackwardButton_Click(object sender, System.EventArgs e)
        {
            MoveTabData("<");
        }

        private void ForwardButton_Click(object sender, System.EventArgs e)
        {
            MoveTabData(">");
        }

        private void FastForwardButton_Click(object sender, System.EventArgs e)
        {
            MoveTabData(">>");
        }

        /// <summary>
        /// Sends the step to the tab control of whichever page is current. The Clock, Demo, Marker,
        /// Message, System, Start/Stop and AutoPrint pages, and the disabled state, ignore it. The
        /// Controller and Profile pages use their own differently named tab controls.
        /// </summary>
        private void MoveTabData(string BtnType)
        {
            switch (RecorderGlobal.m_PRDisplayForm)
            {
                case RecorderGlobal.PRConfigureDisplayForm.PRCfgDisplayDisable:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAIForm:
                    MoveTab(RecorderGlobal.m_ChannelForm.tabControl1, BtnType, RecorderGlobal.m_ChannelForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAOForm:
                    MoveTab(RecorderGlobal.m_AOForm.tabControl1, BtnType, RecorderGlobal.m_AOForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispClockForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDemoForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispExternalForm:
                    MoveTab(RecorderGlobal.m_ExternalTagForm.tabControl1, BtnType, RecorderGlobal.m_ExternalTagForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDIForm:
                    MoveTab(RecorderGlobal.m_DIForm.tabControl1, BtnType, RecorderGlobal.m_DIForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm:
                    if (GlobalFunctions.Instrument.m_Batch_Runtime<=1)
                        MoveTab(RecorderGlobal.m_DisplayForm.tabControl1, BtnType, RecorderGlobal.m_DisplayForm.tabControl1.TabCount);
                    else
                        MoveTab(RecorderGlobal.m_MultiBatchForm.tabControl1, BtnType, RecorderGlobal.m_MultiBatchForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispDOForm:
                    MoveTab(RecorderGlobal.m_DOForm.tabControl1, BtnType, RecorderGlobal.m_DOForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispCommForm:
                    MoveTab(RecorderGlobal.m_CommunicationForm.tabControl1, BtnType, RecorderGlobal.m_CommunicationForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm:
                    MoveTab(RecorderGlobal.m_InstrumentForm.tabControl1, BtnType, RecorderGlobal.m_InstrumentForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMathForm:
                    MoveTab(RecorderGlobal.m_ChannelForm.tabControl1, BtnType, RecorderGlobal.m_ChannelForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispMessageForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm:
                    // Only a security setting of exactly 1 has the tabbed security form to step
                    // through.
                    if (GlobalFunctions.Instrument.m_Security == 1)
                        MoveTab(RecorderGlobal.m_SecurityForm.tabControl1, BtnType, RecorderGlobal.m_SecurityForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispSystemForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispTimerForm:
                    MoveTab(RecorderGlobal.m_TimerForm.tabControl1, BtnType, RecorderGlobal.m_TimerForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispBatchForm:
                    MoveTab(RecorderGlobal.m_BatchForm.tabControl1, BtnType, RecorderGlobal.m_BatchForm.tabControl1.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm:
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispControllerForm:
                    MoveTab(RecorderGlobal.m_ControllerForm.ControllertabControl, BtnType, RecorderGlobal.m_ControllerForm.ControllertabControl.TabCount);
                    break;
                case RecorderGlobal.PRConfigureDisplayForm.DispProfileForm:
                    MoveTab(RecorderGlobal.m_ProfileForm.ProfileTabControl, BtnType, RecorderGlobal.m_ProfileForm.ProfileTabControl.TabCount);
                    break;
            }
        }

        /// <summary>
        /// Moves the selected tab by 10 ("&lt;&lt;" or "&gt;&gt;") or by 1 ("&lt;" or "&gt;"). The
        /// result is clamped between 0 and MaxIdx-1, where MaxIdx is the tab count. For example,
        /// with 25 tabs and tab 18 selected, "&gt;&gt;" gives 28, which is not below 25, so it
        /// selects 24; "&lt;&lt;" selects 8, and "&lt;&lt;" from tab 7 selects 0.
        /// </summary>
        private void MoveTab(TabControl DataControl, string BtnType, int MaxIdx)
        {
            // The default of 0 means any string other than the four known ones is handled as "<<".
            int SwitchCase = 0;
            if (BtnType == "<<")
                SwitchCase = 0;
            else if (BtnType == "<")
                SwitchCase = 1;
            else if (BtnType == ">")
                SwitchCase = 2;
            else if (BtnType == ">>")
                SwitchCase = 3;

            switch (SwitchCase)
            {
                case 0:
                    // At index 0 nothing changes, because the back steps are already at the first
                    // tab.
                    if (DataControl.SelectedIndex != 0)
                    {
                        if ((DataControl.SelectedIndex - 10) < 0)
                            DataControl.SelectedIndex = 0;
                        else
                            DataControl.SelectedIndex = (DataControl.SelectedIndex - 10);
                    }
                    break;
                case 1:
                    if (DataControl.SelectedIndex != 0)
                    {
                        if ((DataControl.SelectedIndex - 1) < 0)
                            DataControl.SelectedIndex = 0;
                        else
                            DataControl.SelectedIndex = (DataControl.SelectedIndex - 1);
                    }
                    break;
                case 2:
                    // SelectedIndex can be at most MaxIdx-1, so this test always passes. The else
                    // branch is what keeps the last tab selected; for example, with 25 tabs, ">"
                    // at 24 gives 25, which is not below 25, so 24 is selected again.
                    if (DataControl.SelectedIndex != MaxIdx)
                    {
                        if ((DataControl.SelectedIndex + 1) < MaxIdx)
                            DataControl.SelectedIndex = (DataControl.SelectedIndex + 1);
                        else
                            DataControl.SelectedIndex = (MaxIdx-1);
                    }
                    break;
                case 3:
                    // No guard is used here. Clamping to MaxIdx-1 also covers the case where the
                    // last tab is already selected.
                    if ((DataControl.SelectedIndex + 10) < MaxIdx)
                        DataControl.SelectedIndex = (DataControl.SelectedIndex + 10);
                    else
                        DataControl.SelectedIndex = (MaxIdx - 1);
                    break;
            }
        }

        /// <summary>
        /// A one-shot timer that decides how the window starts. It disables itself first so the
        /// branch runs only once. What happens next depends on m_CreateOLEServer and
        /// m_CreateProjectType. A project type matching none of the branches leaves the window open
        /// with nothing loaded.
        /// </summary>
        private void OpenCfgTimer_Tick(object sender, System.EventArgs e)
		{
			OpenCfgTimer.Enabled = false;
            if ( RecorderGlobal.m_CreateOLEServer == false)
            {
                // When the OLE server was not created, the window has no work to do and closes
                // itself.
                Close();
            }
            else if (RecorderGlobal.m_CreateProjectType == "" || RecorderGlobal.m_CreateProjectType == "RealTime")//1.1.35
            {
                //OLE Call, Directly Re-Open
                OpenProjectFlow();
            }
            else if (RecorderGlobal.m_CreateProjectType == "New")
            {
                // For a new project, the Name key is removed from the [General] section of the
                // historical product ini. UpdateFile then writes the change to disk before the
                // project flow opens.
                if(RecorderGlobal.m_HistoricalProductIni != null)
                {
                    RecorderGlobal.m_HistoricalProductIni.DeleteString("General", "Name");
                    RecorderGlobal.m_HistoricalProductIni.UpdateFile();
                }
                //回到Project
                OpenProjectFlow();
            }
            else if (RecorderGlobal.m_CreateProjectType == "OpenConfigure")
                AutoLoadConfigure();
            
		}
        
        /// <summary>
        /// Releases the single-instance mutex on exit and then closes its handle. ReleaseMutex
        /// throws if the exiting thread does not own the mutex.
        /// </summary>
        void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (RecorderGlobal.appMutex != null)
            {
                RecorderGlobal.appMutex.ReleaseMutex();
                RecorderGlobal.appMutex.Close();
            }
        }

        /// <summary>
        /// Resets Cancel and then commits the current page. Any failure except one from the Profile
        /// page sets Cancel. A failed Profile apply therefore still lets the tree move to another
        /// node.
        /// </summary>
        private void treeView1_Click(object sender, EventArgs e)
        {
            Cancel = false;
            int TreeViewRet = ApplyAll();
            if (TreeViewRet >= 0)
            {
                if (TreeViewRet != (int)RecorderGlobal.CFG_RET_Value.Profile)
                    Cancel = true;
            }
        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // Vetoes the selection change whenever the last click's apply failed, so the tree
            // stays on the page holding the rejected values.
            e.Cancel = Cancel;
        }



        /// <summary>
        /// Maps the selected node's Name to a page and shows it. Certain nodes first need a
        /// permission index: 8 for the channel pages (AI, Math, DI, DO, AO, External), 9 for Clock,
        /// 10 for Instrument, 11 for Security and 6 for Batch. When permission is denied, a message
        /// is shown and m_PRDisplayForm and the shown page stay as they were.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //1.2.30
            if (treeView1.SelectedNode.Name == "AI" || treeView1.SelectedNode.Name == "Math" || treeView1.SelectedNode.Name == "DI" || treeView1.SelectedNode.Name == "DO" || treeView1.SelectedNode.Name == "AO" || treeView1.SelectedNode.Name == "External")
            {
                if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 8))
                {
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    return;
                }
            }
            else if (treeView1.SelectedNode.Name == "Clock")
            {
                if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 9))
                {
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    return;
                }
            }
            else if (treeView1.SelectedNode.Name == "Instrument")
            {
                if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 10))
                {
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    return;
                }
            }
            else if (treeView1.SelectedNode.Name == "Security")
            {
                if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 11))
                {
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    return;
                }
            } 
            //1.2.29
            else if (treeView1.SelectedNode.Name == "Batch")
            {
                if (!RecorderGlobal.IsFuncAllowed(RecorderGlobal.m_LoginIndex, 6))
                {
                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    return;
                }
            }
            // Channel, Visible and Tools are group nodes with no page of their own, so selecting
            // them changes nothing. A name missing from the switch below leaves m_PRDisplayForm
            // unchanged, but SetDisplayForm still runs.
            if(treeView1.SelectedNode.Name != "Channel" && treeView1.SelectedNode.Name != "Visible" && treeView1.SelectedNode.Name != "Tools")
            {
                switch (treeView1.SelectedNode.Name)
                {
                    case "AI":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAIForm;
                        break;
                    case "DI":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDIForm;
                        break;
                    case "Math":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMathForm;
                        break;
                    case "AO":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAOForm;
                        break;
                    case "DO":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDOForm;
                        break;
                    case "External":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispExternalForm;
                        break;
                    case "Timer":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispTimerForm;
                        break;
                    case "Clock":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispClockForm;
                        break;
                    case "Message":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMessageForm;
                        break;
                    case "Display":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDisplayForm;
                        break;
                    case "Marker":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispMarkerForm;
                        break;
                    case "Communication":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispCommForm;
                        break;
                    case "Instrument":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispInstrumentForm;
                        break;
                    case "Security":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispSecurityForm;
                        break;
                    case "Demo":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispDemoForm;
                        break;
                    case "SystemInfo":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispSystemForm;
                        break;
                    case "Batch":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispBatchForm;
                        break;
                    case "AutoPrint":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispAutoPrintForm;
                        break;
                    // The node name contains a slash and must match this literal exactly.
                    case "Start/Stop":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispStartStopForm;
                        break;
                    case "Controller":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispControllerForm;
                        break;
                    case "Profile":
                        RecorderGlobal.m_PRDisplayForm = RecorderGlobal.PRConfigureDisplayForm.DispProfileForm;
                        break;

                }
                SetDisplayForm();
            }

        }

        /// <summary>
        /// Switches the UI language to the one on the clicked menu item. A wait message stays up
        /// while the language is changed, and Update paints it before the slow work starts. The
        /// choice is saved under the current user's registry key and the tree is rebuilt.
        /// </summary>
        private void MultiLanguage_Click(object sender, System.EventArgs e)
        {
            int Idx = 0;
            string LanguageSetting = null;
            MessageForm msgForm = new MessageForm();
            msgForm.Show();
            msgForm.Update();

            // The cast assumes this handler is attached only to ToolStripMenuItem entries.
            ToolStripMenuItem subsystem = (ToolStripMenuItem)sender;

            //1.2.38 For each Menu Item Reload Respective Language String
            for (int i = 0; i < LanguageTool.LangFuncs.sLanguageList.Length; i++)
            {
                // The item's display text is matched against sLanguageList to get the language
                // index passed to SetLanguage.
                if (LanguageTool.LangFuncs.sLanguageList[i] == subsystem.Text)
			    {
                    LanguageTool.LangFuncs.SetLanguage(i);
                    LanguageSetting = subsystem.Text;
                    break;
			    }
            }

            //1.2.38
            GetMultiLanguage();
            //1.1.35
            string sKeyName = "HKEY_CURRENT_USER\\SOFTWARE\\PanelStudio";
            // The index stored in the registry comes from a second array, LanguageList, not from
            // sLanguageList. If no entry matches, for example because LanguageSetting stayed null,
            // Idx stays 0.
            for (int i = 0; i < LanguageTool.LangFuncs.LanguageList.Length; i++)
            {
                if (LanguageSetting == LanguageTool.LangFuncs.LanguageList[i])
                {
                    Idx = i;
                    break;
                }
            }

            // SetValue creates the key if it is missing and stores the int as a DWORD.
            Microsoft.Win32.Registry.SetValue(sKeyName, "MultiLanguage", Idx);           

            // The foreach casts every drop-down entry to ToolStripMenuItem, so the language menu
            // must contain nothing else.
            foreach (ToolStripMenuItem submenus in languageToolStripMenuItem.DropDownItems)
            {
                submenus.Checked = false;
            }
            subsystem.Checked = true;

            //1.2.38
            if (RecorderGlobal.m_ProjectName != null)
            {
                // The tree is rebuilt only while a project is loaded; AutoLoadConfigure clears
                // m_ProjectName when loading fails.
                CreateTree();
            }
            // The wait message closes only after the language, registry and tree updates are done.
            msgForm.Close();
            msgForm = null;
        }

        /// <summary>
        /// Counts ticks since the counter was last zeroed and logs out once the count exceeds
        /// FDALogout. For example, with FDALogout 5 the logout happens on the sixth tick. The
        /// counter is not reset here.
        /// </summary>
        private void FDATimer_Tick(object sender, System.EventArgs e)
        {
            RecordStopTime++;
            if (RecordStopTime > FDALogout)
            {
                LogOutFlow(false);
            }
        }

        private void CopyMenuItem_Click(object sender, System.EventArgs e)
        {
            // The settings of the entry shown, kept with the kind of page they came from.
            PageForm Page = EntryPage();
            if (Page == null)
                return;
            // The page kind is saved with the values so that paste can refuse a different kind of
            // page.
            RecorderGlobal.m_CopyForm = RecorderGlobal.m_PRDisplayForm;
            RecorderGlobal.m_CopyValues = Page.CopyEntry();
        }

        private void PasteMenuItem_Click(object sender, System.EventArgs e)
        {
            // Only onto the same kind of page; with nothing copied nothing changes.
            PageForm Page = EntryPage();
            // A page of the same kind receives m_CopyValues exactly as CopyEntry returned them;
            // how they are applied is up to PasteEntry.
            if (Page != null && RecorderGlobal.m_CopyForm == RecorderGlobal.m_PRDisplayForm)
                Page.PasteEntry(RecorderGlobal.m_CopyValues);
        }

        /// <summary>
        /// Opens the project named by m_ProjectPath without user prompts. It disables New and Open,
        /// reads the [General] settings, reads the bank configuration from the project's _Data
        /// folder and, for non-storage imports, sets up the Modbus client. It then loads the
        /// recorder configuration. On success it enables the display buttons, picks the page,
        /// builds the tree and applies the language.
        /// </summary>
        private void AutoLoadConfigure()
        {

            NewButton.Enabled = false;
            NewMenuItem.Enabled = false;
            OpenButton.Enabled = false;
            OpenMenuItem.Enabled = false;

            // An IniFile that is already open is reused. A new one is created on the same
            // m_ProjectPath that the GetPrivateProfileString calls read.
            if(RecorderGlobal.m_ProjectIni == null)
                RecorderGlobal.m_ProjectIni = new LanguageTool.IniFile(RecorderGlobal.m_ProjectPath);

            // Read Project Configure		 
            StringBuilder sb = new StringBuilder(255);
            
            RecorderGlobal.m_ImportType = RecorderGlobal.m_ProjectIni.ReadString("General", "ImportType");
            // Name and SourcePath are read through the 255-character buffer, which is reused for
            // both reads. GetPrivateProfileString truncates longer values to fit.
            GetPrivateProfileString("General", "Name", "", sb, 255, RecorderGlobal.m_ProjectPath);
            RecorderGlobal.m_ProjectName = sb.ToString();            
            GetPrivateProfileString("General", "SourcePath", "", sb, 255, RecorderGlobal.m_ProjectPath);
            RecorderGlobal.m_SourcePath = sb.ToString();                  
            // TimeOut is stored in whole units and scaled by 1000. A missing key gives the default
            // 1, which becomes 1000; a stored 3 becomes 3000.
            RecorderGlobal.m_Timeout = RecorderGlobal.m_ProjectIni.ReadInteger("General", "TimeOut", 1) * 1000;
            RecorderGlobal.m_DllDataLength = RecorderGlobal.m_ProjectIni.ReadInteger("General", "DllDataLength", 0);
            RecorderGlobal.m_GatewayNode = RecorderGlobal.m_ProjectIni.ReadInteger("General", "GatewayNode", 0);
            
            RecorderGlobal.m_UseGetway = RecorderGlobal.m_ProjectIni.ReadInteger("General", "UseGetway", 0);
            
            // The project folder is always the default historical folder joined with the project
            // name just read. An empty Name therefore points at the default folder itself.
            RecorderGlobal.m_ProjectFolder = RecorderGlobal.m_DefaultHistoricalFolder + "\\" + RecorderGlobal.m_ProjectName;

            // The bank configuration is read before the Modbus client is initialised with
            // m_BankNum.
            RecorderGlobal.ReadBankConfigure(RecorderGlobal.m_ProjectFolder + "\\_Data");

            // Any import type other than "Storage_Media", including an empty one, sets up Modbus
            // TCP and sends the default bank configuration from m_DllSetBuffer.
            if (RecorderGlobal.m_ImportType != "Storage_Media")
            {                
                RecorderGlobal.m_ModbusClient.InitialModbus_TCP(RecorderGlobal.m_BankNum, RecorderGlobal.m_GatewayNode, RecorderGlobal.m_Timeout, RecorderGlobal.m_ImportType, RecorderGlobal.m_SourcePath);
                RecorderGlobal.m_ModbusClient.TransmitDefaultBankCfg(RecorderGlobal.m_DllSetBuffer);
            }

            if (RecorderGlobal.m_ProjectIni != null)
            {
                // The ini handle is closed and cleared here, so the next call to this method opens
                // a fresh IniFile.
                RecorderGlobal.m_ProjectIni.CloseFile();
                RecorderGlobal.m_ProjectIni = null;
            }

            if (!ReadPRConfigure(RecorderGlobal.m_ProjectFolder + "\\_Data"))
            {
                // If the configuration cannot be read, clearing m_ProjectName marks no project as
                // loaded, so MultiLanguage_Click will not rebuild the tree. New and Open stay
                // disabled.
                CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageThisProject..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                RecorderGlobal.m_ProjectName = null;
            }
            else
            {
                RecorderGlobal.m_FirmWareVer = GlobalFunctions.Header.Version;
                // The auto-logout timer runs only in security mode 1, with a logout limit above 0,
                // and when the project was not opened as RealTime.
                if (GlobalFunctions.Instrument.m_Security == 1 && GlobalFunctions.Instrument.m_Logout > 0 && RecorderGlobal.m_CreateProjectType != "RealTime") FDATimer.Enabled = true;
                SetDisplayButton(true);
                // The page is chosen before CreateTree builds the tree, which the tree can then
                // use.
                RecorderGlobal.m_PRDisplayForm = GetDisplayForm();
                CreateTree();
                //1.1.29
                GetMultiLanguage();
                
            }
        }

        /// <summary>
        /// Returns whether the action may go ahead. m_CheckSecurityError is first resized to 30
        /// bytes; Array.Resize creates the array if it is null and keeps existing contents. In
        /// security mode 1, a signature login must succeed as "Administrator". In any other mode, a
        /// non-empty instrument password must pass NonSignatureLogin, and an empty password allows
        /// the action.
        /// </summary>
        public bool CheckPasswordFlow(bool Is_Delete, bool ConfirmPassword)
        {
            Array.Resize<byte>(ref RecorderGlobal.m_CheckSecurityError, 30);
            if (GlobalFunctions.Instrument.m_Security == 1)
            {
                if (SignatureLogin(Is_Delete, ConfirmPassword))
                {
                    if (RecorderGlobal.m_SecutityLevel == "Administrator")
                        return true;

                    CommonGlobal.CCommonGlobal.MessageDialog(LanguageTool.LangFuncs.GetString("S_ShowMessageYouHaveNo..."), LanguageTool.LangFuncs.GetString("Error"), CommonGlobal.CCommonGlobal.MessageIcon.Error);
                    // A successful login below Administrator shows an error and asks again by
                    // recursion. This repeats until an Administrator logs in or a login fails,
                    // with one more stack frame for each attempt.
                    return CheckPasswordFlow(Is_Delete, ConfirmPassword);
                }
                else
                {
                    // A failed or abandoned signature login also clears m_ImportData before
                    // reporting failure.
                    RecorderGlobal.m_ImportData = false;
                    return false;
                }
            }
            else
            {
                if (GlobalFunctions.Instrument.m_Password != "")
                {
                    if (!NonSignatureLogin(GlobalFunctions.Instrument.m_Password, Is_Delete))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Sets all thirteen shared configuration structures in GlobalFunctions to null. Until they
        /// are loaded again, code that reads them throws NullReferenceException; this includes the
        /// Instrument checks on m_Batch_Runtime and m_Security in ApplyAll, CloseDisplayForm and
        /// MoveTabData.
        /// </summary>
        private void ClearStructBuffer()
        {
            GlobalFunctions.TagHeader = null;
            GlobalFunctions.Header = null;
            GlobalFunctions.Project = null;
            GlobalFunctions.Instrument = null;
            GlobalFunctions.Scales = null;
            GlobalFunctions.Connects = null;
            GlobalFunctions.DataLogs = null;
            GlobalFunctions.UserScrips = null;
            GlobalFunctions.Converts = null;
            GlobalFunctions.Displays = null;
            GlobalFunctions.Pens = null;            
            GlobalFunctions.Users = null;
            GlobalFunctions.Tags = null;
        }
    }
}
