/*
 * Provides the shared base for configuration pages: a tree of CfgData items, and for every page
 * except Cfg_Cfg a tab control whose tabs each stand for one channel or record shown through the
 * same tree. The constructor registers the tree and the item list with CfgData, builds the items
 * with CfgData.s_CfgCreating set, and then creates the tabs; selecting tab 0 loads its data
 * through GetCfgData. Switching tabs validates every item with IsSyntaxValid, writes the current
 * tab back with ApplyCfgData and loads the new one; a failed check keeps the old tab. Keys and
 * buttons arrive as Funcs values through KeyFunc. Static tables hold the combo strings, and static
 * job lists, rebuilt by UpdateJobOwners from the global alarm and timer settings, let DisableJobs
 * clear every job that points at a given target channel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using DataStore;
using System.Runtime.InteropServices;
using ControlsLib;
using InputLib;

namespace PR20_Lib
{
    /// <summary>
    /// Subclasses fill the tree and move data by overriding InitCfgData, SetDynamicItems,
    /// GetCfgData, ApplyCfgData and IsSyntaxValid. A page that is a Cfg_Cfg gets no tab control,
    /// and its tree fills the whole control.
    /// </summary>
    public class Cfg_Base : Control
    {
        /// <summary>
        /// Logical commands sent to KeyFunc. The base switch handles Left, Right, Up, Down and
        /// Enter; Copy and Paste do nothing here, and Save, Load and Default are not matched at
        /// all.
        /// </summary>
        public enum Funcs
        {
            Left, Right, Up, Down, Copy, Paste, Enter, Save, Load, Default
        }
        [DllImport("coredll.dll")]
        private static extern void SetWindowLong(IntPtr ptr, int index, long value);
        [DllImport("coredll.dll")]
        private static extern int GetWindowLong(IntPtr ptr, int index);
        /// <summary>
        /// GWL_STYLE (-16) is the Win32 index of the window style. TSC_BUTTONS (0x100, the
        /// tab-control buttons style) and TCS_FLATBUTTONS (0x8) make the tabs draw as flat buttons.
        /// </summary>
        private const int GWL_STYLE = -16;
        private const long TSC_BUTTONS = 0x100;
        private const long TCS_FLATBUTTONS = 0x8;

        /// <summary>
        /// Entry 0 "No" stands for a disabled alarm. GetEventData and ApplyEventData map an alarm
        /// type to combo index m_Type + 1 and use 0 for inactive.
        /// </summary>
        public static String[] EvntTypeTable = { "No", "H", "L", "HH", "LL", "Dev+", "Dev-", "Error" };
        /// <summary>
        /// Built from the first three entries of EvntTypeTable, so digital-input events offer only
        /// No, H and L.
        /// </summary>
        public static String[] EventTypeTable_DI = { EvntTypeTable[0], EvntTypeTable[1], EvntTypeTable[2] };
        public static String[] EventLogTable = { "No Action", "Log Alarm", "Log Alarm(AutoAck)", "Log Event" };
        public static String[] ROCTable = { "1S", "2S", "3S", "4S", "5S", "6S", "7S", "8S", "9S", "10S", "11S", "12S", "13S", "14S", "15S" };
        public static String[] HystTable = { "Off", "0.1%", "0.2%", "0.3%", "0.4%", "0.5%", "0.6%", "0.7%", "0.8%", "0.9%", "1%", "2%", "3%", "4%", "5%", "6%", "7%", "8%", "9%", "10%" };
        public static String[] EnableTable = { "Disable", "Enable" };
        public static String[] MathTypes = { "Disable", "Math", "Counter", "Totalizer" };
        public static String[] DataTypeTable = { "2 Byte", "4 Byte", "8 Byte" };
        public static String[] ValueRangeTable = { "-32768 ~ 32767", "-3.4E+38  ~ 3.4E+38", "-1.7E+308  ~ 1.7E+308" };
        public static String[] TriggerTable = { "Disable", "by Time", "by Change" };
        public static String[] MethodTable = { "Instant", "Average", "Minimum", "Maximum" };
        public static String[] SpeedTable = {"100ms/Dot","1 Sec/Dot","2 Sec/Dot","5 Sec/Dot", "10 Sec/Dot", 
                                          "20 Sec/Dot", "30 Sec/Dot",  "1 Min/Dot","5 Min/Dot",   "10 Min/Dot" };
        public static String[] ScaleTypeTable = { "Disable", "Value", "Math Channel" };
        public static String[] DecTable = { "0", "1", "2", "3", "4", "5" };
        public static String[] TimerTypeTable = { "Countdown", "Repeat Countdown", "Daily", "Weekly", "Monthly" };
        public static String[] WeekDays = { "Sunday", "Monday","Tuesday", "Wednesday", "Thursday","Friday", "Saturday" };
        public static String[] TolzPeriods = { "Sec", "Min", "Period"};
        public static String[] DateStyleTable = { "mm/dd/yy", "dd/mm/yy" };
        /// <summary>
        /// The first entry reuses the "Disable" string from EnableTable, so both tables show the
        /// same text.
        /// </summary>
        public static String[] PageModeTable = { EnableTable[0], "Trend", "Bar", "Digital", "Mix", "Circular", "All" };
        public static String[] PageSpeedTable = { "10 Min/Page", "30 Min/Page", "1 Hour/Page", "2 Hour/Page", "4 Hour/Page", "8 Hour/Page", "1 Day/Page" };
        public static String[] DirectTable = { "Horizontal", "Vertical" };
        /// <summary>
        /// BackColorTable is indexed in step with BackColorStrs, and Colors in step with ColorStrs;
        /// each of the latter pair has 15 entries in the same order.
        /// </summary>
        public static Color[] BackColorTable = new Color[2] { Color.Black, Color.White };
        public static String[] BackColorStrs = { "Black", "White" };
        public static String[] ColorStrs = { "Blue", "Green", "Cyan", "Red", "Magenta", "Yellow", "Gray", "Dark Blue", "Dark Green",
                                             "Dark Cyan", "Dark Red", "Dark Magenta", "Olive", "Dark Gray",  "Lime"};
        public static String[] WidthTable = { "1", "2", "3" };
        public static String[] StatusTypeTable = { EnableTable[0], "DI", "DO", "AO", "Math" };
        /// <summary>
        /// Left null here; nothing in this class assigns it.
        /// </summary>
        public static String[] LangTable = null;
        public static String[] SecurityTable = { "Normal", "CFR-21" };
        public static String[] IPTable = { "Automation", "User Define" };
        public static String[] ComTable = { "Modbus RTU", "Modbus ASCII", "SMS" };
        /// <summary>
        /// Holds numeric rates rather than display strings, unlike the other tables.
        /// </summary>
        public static int[] BaudRateTable = { 9600, 14400, 19200, 28800, 38400, 57600, 115200 };
        public static String[] FormatTable = { "No,8,1", "Odd,8,1", "Even,8,1" };
        public static String[] SMSFormats = { "UNICODE", "ASCII(English)" };
        public static String[] LevelTable = { "1", "2", "3", "4", "5", "6", "7", "8", "9" };
        public static String[] PswTimeTable = {"Unlimited","30 days","60 days","90 days"};
        public static Color[] Colors = new Color[15] { Color.Blue, Color.Green, Color.Cyan, Color.Red, Color.Magenta, Color.Yellow, 
            Color.Gray, Color.DarkBlue,  Color.DarkGreen, Color.DarkCyan, Color.DarkRed, Color.DarkMagenta,  Color.Olive, Color.DarkGray,  Color.Lime};
       
        /// <summary>
        /// Each name list has a matching "forUI" list. The index lists below map a job parameter
        /// value to a TagCfg index.
        /// </summary>
        public static List<String> ReportNameList = new List<String>() , ReportNameListforUI = new List<String>();
        public static List<String> MaxMinAveNameList = new List<String>(), MaxMinAveNameListforUI = new List<String>();
        public static List<String> ContNameList = new List<String>(), ContNameListforUI = new List<String>();
        public static List<String> TolzNameList = new List<String>(), TolzNameListforUI = new List<String>();
        public static List<String> DispSrcNameList = new List<String>();
        
        /// <summary>
        /// Indexed by a job's parameter value. AddAlmJob reads, for example, ReportIdxList[Param]
        /// to find the target channel.
        /// </summary>
        public static List<int> ReportIdxList = new List<int>(), MaxMinAveIdxList = new List<int>(), ContIdxList = new List<int>(), TolzIdxList = new List<int>();
        /// <summary>
        /// Rebuilt from scratch by UpdateJobOwners. Each entry records the source of a job (tag
        /// type, tag index, alarm index, job slot) and the tag index it targets.
        /// </summary>
        public static List<JobOwnerData> JobsforMath = new List<JobOwnerData>(), JobsforCont = new List<JobOwnerData>(), JobsforTolz = new List<JobOwnerData>();

        internal MyTreeView tv = null;
        internal MyTabControl tc = null;
        /// <summary>
        /// Handed to CfgData.SetCfgs before InitCfgData runs. This class indexes it by ItemIdx and
        /// matches each entry's m_TreeNode against the tree selection.
        /// </summary>
        internal List<CfgData> Cfgs = null;
        DlgBase db = null;
        /// <summary>
        /// Number of tab pages InitialTabs creates. InitialTabs runs inside this constructor, so a
        /// value still 0 at that point leaves the tab control empty.
        /// </summary>
        public int m_Tabs = 0;
        /// <summary>
        /// -1 means no tab has been loaded yet. The TabIdx setter uses this to skip validation and
        /// apply on the first selection.
        /// </summary>
        private int m_TabIdx = -1;
        internal Cfg_Msg pCfgMsg = null;
        /// <summary>
        /// Index into Cfgs of the item that matches the selected tree node.
        /// </summary>
        private int m_ItemIdx = 0;
        private MyButton m_EnterBtn = null;
        private IContainer components = null;

        public Cfg_Base()
        {
            InitializeComponent();

            tv = new MyTreeView();
            Controls.Add(tv);
            // Only pages that are not Cfg_Cfg get a tab control. Later steps test tc for null to
            // tell the two layouts apart.
            if ((this as Cfg_Cfg) == null)
            {
                tc = new MyTabControl();
                Controls.Add(tc);
                tc.Mouse_Down += new EventHandler(CfgBase_Mouse_Down);
            }

            // Registers the tree and list with CfgData before any item is built. Cfgs is still
            // null at this call, so it is registered again once the list exists.
            SetTree();
            Cfgs = new List<CfgData>();
            CfgData.SetCfgs(Cfgs);

            tv.AfterSelect += new TreeViewEventHandler(tv_AfterSelect);
            tv.MouseDoubleClick += new EventHandler(tv_MouseDoubleClick);
            tv.Mouse_Down += new EventHandler( CfgBase_Mouse_Down);

            // s_CfgCreating is true only while InitCfgData builds the items. Updates are suspended
            // until SetItems has also run.
            tv.BeginUpdate();
            CfgData.s_CfgCreating = true;
            InitCfgData();
            CfgData.s_CfgCreating = false;
            SetItems();
            tv.EndUpdate();

            // Brings the tree above the filled tab control. Resize places it below the tab
            // buttons, so the tab headers stay visible above it.
            tv.BringToFront();
            this.Font = PR20_Global.CfgFont;
            if (tc != null)
            {
                tc.Dock = DockStyle.Fill;
                tc.SelectedIndexChanged += new EventHandler(tc_SelectedIndexChanged);
                tc.TabStop=false;

                // Moves TabIdx from -1 to 0, which loads tab 0 through GetCfgData without
                // validating or applying anything.
                InitialTabs();
            }
            else
                tv.Dock = DockStyle.Fill;
        }
        
        /// <summary>
        /// The setter passes the font on to the tree and, when present, the tab control. The
        /// constructor sets Font only after both children exist.
        /// </summary>
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
                tv.Font = value;
                if (tc != null)
                    tc.Font = value;
            }
        }

        /// <summary>
        /// Only the tabbed layout is sized by hand; without tabs the tree is docked to fill.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (tc != null)
                Resize();
        }

        /// <summary>
        /// Focus always moves on to the tree, so arrow keys and Enter act on the items.
        /// </summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);

            tv.Focus();
        }
 
        /// <summary>
        /// A double-click does the same as the Enter key: it edits the current item.
        /// </summary>
        void tv_MouseDoubleClick(object sender, EventArgs e)
        {
            this.KeyFunc(Funcs.Enter);
        }

        /// <summary>
        /// Passes the mouse-down to the system hook, then to a DlgBase parent if there is one. It
        /// is wired to both the tree and the tab control.
        /// </summary>
        public void CfgBase_Mouse_Down(object sender, EventArgs e)
        {
            ControlsLib.GlobalFunctions.CallSysFunc(this, "MouseDown", 1, null);
            db = this.Parent as DlgBase;
            if (db != null)
                db.MoseDownHandler();
        }

        public void SetTree()
        {
            CfgData.SetTree(tv);
            CfgData.SetCfgs(Cfgs);
        }
        
        /// <summary>
        /// Each time the page gets a parent, the dynamic items are refreshed and the current tab is
        /// reloaded. On pages without tabs m_TabIdx stays -1, and that value is what GetCfgData
        /// receives.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (Parent != null)
            {
                SetDynamicItems();
                GetCfgData(m_TabIdx);
            }
            
            base.OnParentChanged(e);
        }

        public virtual void KeyFunc(Funcs funckey)
        {
            switch (funckey)
            {
                case Funcs.Left:
                case Funcs.Right:
                    // Right moves to the next tab and Left to the previous one. Moves out of range
                    // are ignored by the TabIdx setter, so the tabs do not wrap.
                    SelectTab(funckey == Funcs.Right);
                    break;
                case Funcs.Up:
                    // An RT_Status page handles Up and Down itself; every other page moves the
                    // tree selection.
                    if( (this as RT_Status) != null)
                        (this as RT_Status).BtnFunc(Funcs.Up);
                    else
                    InputClass.ArrowKey(tv, Funcs.Up);
                    break;
                case Funcs.Down:
                    if( (this as RT_Status) != null)
                        (this as RT_Status).BtnFunc(Funcs.Down);
                    else
                    InputClass.ArrowKey(tv, Funcs.Down);
                    break;
                case Funcs.Copy:
                    break;
                case Funcs.Paste:
                    break;
                case Funcs.Enter:
                    // Enter edits the item at ItemIdx, which tv_AfterSelect keeps in step with the
                    // tree.
                    Cfgs[ItemIdx].EditData();
                    break;
            }
        }
        public int GetCfgItemType()
        {
            return Cfgs[ItemIdx].GetCfgType();
        }

        private void EditItem()
        {
            CfgData pData = Cfgs[ItemIdx];
            
        }
        
        /// <summary>
        /// Leaves room above the tree for the tab buttons: 28 pixels, or 25 on the DX2010 model. On
        /// a 300-pixel-high page the tree gets 272 pixels, or 275.
        /// </summary>
        private void Resize()
        {
            int Top = 28;
            if (DataStore.GlobalFunctions.m_Model == (int)eModel.DX2010)
                Top = 25;
           
            tv.Left = 0;
            tv.Top = Top;
            tv.Width = this.Width;
            tv.Height = this.Height - Top; 
        }

        /// <summary>
        /// Labels the tabs 1 to m_Tabs; for example, m_Tabs = 4 gives "1" to "4".
        /// </summary>
        public virtual void InitialTabs()
        {
            TabPage pTab = null;
            for (int i = 0; i < m_Tabs; i++)
            {
                pTab = new TabPage();
                pTab.Text = (i + 1).ToString("");
                tc.TabPages.Add(pTab);
            }
            tc.SelectedIndex = 0;
            // Mono selects the first page as it is added, so no SelectedIndexChanged comes here.
            TabIdx = tc.SelectedIndex;

            // The buttons and flat-buttons bits are added to the existing window style, and this
            // must follow handle creation.
            SetWindowLong(tc.Handle, GWL_STYLE, (long)(uint)GetWindowLong(tc.Handle, GWL_STYLE) | TSC_BUTTONS | TCS_FLATBUTTONS);
        }

        /// <summary>
        /// Sends a user click through TabIdx so the tab change is validated. If the change is
        /// refused, the setter puts tc.SelectedIndex back to the old tab.
        /// </summary>
        private void tc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabIdx != tc.SelectedIndex)
                this.TabIdx = tc.SelectedIndex;
        }

        /// <summary>
        /// Steps one tab in either direction. The TabIdx setter ignores -1 and Count, so at the
        /// first or last tab nothing happens.
        /// </summary>
        private void SelectTab(bool Next)
        {
            if (Next)
                this.TabIdx++;
            else
                this.TabIdx--;
        }

        /// <summary>
        /// Changing the tab writes the current tab's items back to their data before the new tab's
        /// data is loaded.
        /// </summary>
        public int TabIdx
        {
            get { return m_TabIdx; }
            set
            {
                // Does nothing without a tab control or when the value lies outside 0 to Count-1.
                if (tc == null || value < 0 || value >= tc.TabPages.Count)
                    return;
                if (m_TabIdx != value)
                {
                    bool Perm = true;
                    // First selection: there is no previous tab whose data could be applied.
                    if (m_TabIdx < 0)
                        m_TabIdx = value;
                    else if (IsSyntaxValid())
                    {
                        ApplyCfgData(m_TabIdx);
                        m_TabIdx = value;
                    }
                    else
                        Perm = false;
                    if (Perm)
                    {
                        tv.BeginUpdate();
                        GetCfgData(m_TabIdx);
                        tv.EndUpdate();
                    }

                    // Makes the tab control match m_TabIdx. After a refused change this reverts
                    // the click; because the indices then agree, tc_SelectedIndexChanged does not
                    // call back into the setter.
                    tc.SelectedIndex = m_TabIdx;
                }
            }
        }
        
        /// <summary>
        /// Linear search of Cfgs for the item that owns the node. It returns -1 when none matches,
        /// and the ItemIdx setter ignores that value.
        /// </summary>
        private int NodeToIndex(TreeNode node)
        {
            for (int i = 0; i < Cfgs.Count; i++)
            {
                if (node == Cfgs[i].m_TreeNode)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Out-of-range values are ignored. A real change refreshes the message panel when one is
        /// attached.
        /// </summary>
        public int ItemIdx
        {
            get { return m_ItemIdx; }
            set
            {
                if (value < 0 || value >= Cfgs.Count)
                    return;
                if (m_ItemIdx != value)
                {
                    m_ItemIdx = value;
                    if (pCfgMsg != null)
                        pCfgMsg.UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Updates ItemIdx only when the selection differs from the current item, then re-enables
        /// or disables the Enter button for the new item.
        /// </summary>
        void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (Cfgs[ItemIdx].m_TreeNode != tv.SelectedNode)
                ItemIdx = NodeToIndex(tv.SelectedNode);
            CheckEnterBtn();
        }

        /// <summary>
        /// Expects at least eight buttons and assigns slots 0 to 7 in a fixed order (left, right,
        /// copy, paste, up, down, enter, back); every button in the array is shown.
        /// </summary>
        public virtual void SetBtns(MyButton[] Btns)
        {
            Btns[0].SetBmp(PR20_Global.BmpLeft);
            Btns[1].SetBmp(PR20_Global.BmpRight);
            Btns[2].SetText("Copy");
            Btns[3].SetText("Paste");
            Btns[4].SetBmp(PR20_Global.BmpUp);
            Btns[5].SetBmp(PR20_Global.BmpDn);
            Btns[6].SetBmp(PR20_Global.BmpEnter);
            Btns[7].SetText("Back");

            for (int i = 0; i < Btns.Length; i++)
                Btns[i].Show();
        }

        /// <summary>
        /// Stores the button and sets its enabled state at once from the current item.
        /// </summary>
        public void SetEnterBtn(MyButton pEnterBtn)
        {
            m_EnterBtn = pEnterBtn;
            CheckEnterBtn();
        }

        /// <summary>
        /// The current item decides through EnableEnterBtn whether Enter can be used. Nothing is
        /// done until SetEnterBtn has supplied a button.
        /// </summary>
        private void CheckEnterBtn()
        {
            if (m_EnterBtn != null)
                m_EnterBtn.Enabled = Cfgs[ItemIdx].EnableEnterBtn();
        }

        /// <summary>
        /// With at least one item, selects the first, scrolls it into view and expands the whole
        /// tree; an empty list is left untouched.
        /// </summary>
        public virtual void InitCfgData()
        {
            if (Cfgs.Count > 0)
            {
                ItemIdx = 0;
                tv.SelectedNode = Cfgs[ItemIdx].m_TreeNode;
                tv.SelectedNode.EnsureVisible();
                tv.ExpandAll();
            }
        }
        /// <summary>
        /// Builds one event row under pEvent: a node named by its 1-based number (Idx 0 gives "1")
        /// with type, log and two job children. Cfg_DI pages get no setpoint and only Cfg_AI or
        /// Cfg_Math pages get hysteresis; in the other cases those ref arguments keep the values
        /// the caller passed in.
        /// </summary>
        public virtual void InitEventData(int Idx, CfgData pEvent, ref CfgData pNo, ref CfgData pType,
            ref CfgData pSP, ref CfgData pLog, ref CfgData pJ1, ref CfgData pJ2, ref CfgData pHyst)
        {
            
            pNo = new CfgData((Idx + 1).ToString(), (int)eCfgType.TYPE_IDX, pEvent);
            pType = new CfgData("Type", (int)eCfgType.TYPE_COMBO, pNo);
            if ((this as Cfg_DI) == null)
                pSP = new CfgData("SetPoint", (int)eCfgType.TYPE_TEXT, pNo);
            pLog = new CfgData("Log", (int)eCfgType.TYPE_COMBO, pNo);
            pJ1 = new CfgData("Job1", (int)eCfgType.TYPE_JOB, pNo);
            pJ2 = new CfgData("Job2", (int)eCfgType.TYPE_JOB, pNo);

            if (this is Cfg_AI || (this as Cfg_Math) != null)
                pHyst = new CfgData("Hysteresis", (int)eCfgType.TYPE_TEXT, pNo);
        }

        /// <summary>
        /// Overload for rows that have neither setpoint nor hysteresis.
        /// </summary>
        public virtual void InitEventData(int Idx, CfgData pEvent, ref CfgData pNo, ref CfgData pType,
             ref CfgData pLog, ref CfgData pJ1, ref CfgData pJ2)
        {
            pNo = new CfgData((Idx + 1).ToString(), (int)eCfgType.TYPE_IDX, pEvent);
            pType = new CfgData("Type", (int)eCfgType.TYPE_COMBO, pNo);
            pLog = new CfgData("Log", (int)eCfgType.TYPE_COMBO, pNo);
            pJ1 = new CfgData("Job1", (int)eCfgType.TYPE_JOB, pNo);
            pJ2 = new CfgData("Job2", (int)eCfgType.TYPE_JOB, pNo);
        }

        /// <summary>
        /// Loads one alarm into its row. The type combo shows m_Type + 1 when the alarm is active
        /// and 0 when it is not, so an active alarm with m_Type 2 selects entry 3. pType, pSP, pLog
        /// and pHyst may be null; pJ1 and pJ2 are always used.
        /// </summary>
        public void GetEventData(AlarmData pAlm, int Dec, CfgData pType, CfgData pSP, CfgData pLog, CfgData pJ1, CfgData pJ2, CfgData pHyst)
        {
            if (pType != null)
            {
                if (pAlm.m_Active == (int)eEnable.Enable)
                    pType.SetSelectData(pAlm.m_Type + 1);
                else
                    pType.SetSelectData(0);
            }
            if (pSP != null)
            {
                // The setpoint item holds both a formatted value with Dec decimals and a selection
                // taken from m_AlmSp1.
                pSP.SetTextData(PR20_Global.GetValueStr(pAlm.m_SetpointValue,Dec,true));
                pSP.SetSelectData(pAlm.m_AlmSp1);
            }
            if (pLog != null)           
                pLog.SetSelectData(pAlm.m_Job);
            pJ1.SetJobData(pAlm.m_Job1, pAlm.m_Job1Parm1);
            pJ2.SetJobData(pAlm.m_Job2, pAlm.m_Job2Parm1);

            if (pHyst != null)
                pHyst.SetTextData(PR20_Global.GetValueStr(pAlm.m_Hysteresis,Dec,true));

        }
        /// <summary>
        /// Reverses GetEventData: items are written back into the alarm, and Check_DOProcess runs
        /// after every field has been set.
        /// </summary>
        public void ApplyEventData(AlarmData pAlm, CfgData pType, CfgData pSP, CfgData pLog, CfgData pJ1, CfgData pJ2, CfgData pHyst)
        {
            if (pType != null)
            {
                int iSel = 0;
                pType.ApplySelData(ref iSel);
                // Selection 0 only marks the alarm inactive and leaves the previous m_Type in
                // place; any other selection n sets m_Type to n - 1.
                if (iSel == 0)
                {
                    pAlm.m_Active = (int)eEnable.Disable;
                }
                else
                {
                    pAlm.m_Active = (int)eEnable.Enable;
                    pAlm.m_Type = iSel - 1;
                }
            }
            if (pSP != null)
            {
                pSP.ApplyTextData(ref pAlm.m_SetpointValue);
                pSP.ApplySelData(ref pAlm.m_AlmSp1);
            }

            // On digital-input pages the setpoint comes from the type: selection 1 stores 1.0 and
            // selection 2 stores 0.0. Because this runs after the setpoint item is applied, it
            // overrides that value.
            if ((this as Cfg_DI) != null)
            {
                switch (pType.GetSelect())
                {
                    case 1://Set On
                        pAlm.m_SetpointValue = 1.0f;
                        break;
                    case 2://Set Off
                        pAlm.m_SetpointValue = 0.0f;
                        break;
                }
            }
            if (pLog != null)
                pLog.ApplySelData(ref pAlm.m_Job);
            pJ1.ApplyJobData(ref pAlm.m_Job1, ref pAlm.m_Job1Parm1);
            pJ2.ApplyJobData(ref pAlm.m_Job2, ref pAlm.m_Job2Parm1);

            if (pHyst != null)
                pHyst.ApplyTextData(ref pAlm.m_Hysteresis);

            PR20_Global.Check_DOProcess(pAlm);
        }

        /// <summary>
        /// When the trigger selection equals eTrigger.ByChange, the method and speed items are
        /// hidden and the tolerance item is shown; any other selection does the reverse.
        /// </summary>
        public void TriggerChange(CfgData pTrigger, CfgData pMethod, CfgData pSpeed,CfgData pTol)
        {
            bool ByTime = pTrigger.GetSelect() == (int)eTrigger.ByChange;

            pMethod.SetVisible(!ByTime);
            pSpeed.SetVisible(!ByTime);
            pTol.SetVisible(ByTime);            
        }

        /// <summary>
        /// The arrays are parallel. The row whose type item is pType gets its setpoint and
        /// hysteresis items updated.
        /// </summary>
        public void EventTypeChange(CfgData pType, CfgData[] pTypes, CfgData[] pSPs, CfgData[] pHysts)
        {
            for (int i = 0; i < pTypes.Length; i++)
            {
                if (pType == pTypes[i])
                    ControlEventType(pTypes[i], pSPs[i], pHysts[i]);
            }
        }
        /// <summary>
        /// A Failure type hides the setpoint and hysteresis and fills the setpoint with m_DisValue
        /// formatted to one decimal. Any other type shows both again, and a setpoint still equal to
        /// m_DisValue is reset to "0" so the placeholder is not kept. The setpoint item is always
        /// switched to text entry.
        /// </summary>
        public void ControlEventType(CfgData pType,CfgData pSp,CfgData pHyst)
        {
            int Type = (int)eCfgType.TYPE_TEXT;
            bool SPV = true, HystV = true;
            int Idx = pType.GetSelect();

            switch (Idx)
            {
                case (int)EventType.Failure:
                    SPV = false;
                    HystV = false;
                    pSp.SetTextData(PR20_Global.m_DisValue.ToString("F1"));
                    break;
            }
            pSp.ChangeType(Type);
            pSp.SetVisible(SPV);
            if (Idx != (int)EventType.Failure)
            {
                if (PR20_Global.GetStrValue(pSp.GetTextData()) == PR20_Global.m_DisValue)
                    pSp.SetTextData("0");
            }
            pHyst.SetVisible(HystV);
        }

        /// <summary>
        /// By default the static item set adds nothing beyond the dynamic items.
        /// </summary>
        public virtual void SetItems()
        {
            SetDynamicItems();
        }

        public virtual void SetDynamicItems()
        {
        }

        /// <summary>
        /// The base clears the modified flag and shows the selected node. Overrides load the data
        /// of tab Index into the items.
        /// </summary>
        public virtual void GetCfgData(int Index)
        {
            CfgData.s_Modified = false;
            tv.Focus();
            if (tv.SelectedNode != null)
                tv.SelectedNode.EnsureVisible();
        }

        /// <summary>
        /// Stops at the first invalid item and selects it, so the user is taken straight to the
        /// problem.
        /// </summary>
        public virtual bool IsSyntaxValid()
        {

            foreach (CfgData pData in Cfgs)
            {
                if (!pData.IsDataValid())
                {
                    pData.Select();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns whether anything had changed. Any change rebuilds the job owner lists and sets
        /// CfgData.s_SaveCfg; the modified flag is cleared in every case.
        /// </summary>
        public virtual bool ApplyCfgData(int Idx)
        {
            bool Temp = CfgData.s_Modified;

            if (CfgData.s_Modified)
            {
                UpdateJobOwners();
                CfgData.s_SaveCfg = true;
            }
            CfgData.s_Modified = false;
            return Temp;
        }
        public void ApplyCfgData()
        {
            if (!ApplyCfgData(m_TabIdx))
                return;
        }

        /// <summary>
        /// Empties the three job lists and refills them by scanning every alarm of the first nAI +
        /// nMath TagCfg entries, every DI alarm and every timer. Timers have no alarms, so their
        /// entries use alarm index 0.
        /// </summary>
        public static void UpdateJobOwners()
        {
            JobsforMath.Clear();
            JobsforCont.Clear();
            JobsforTolz.Clear();

            int nAI, nMath, nDI, nTimer;
            int TagType = 0;

            int Max  = 0;
            

            TagType = (int)eTagType.TYPE_AI;
            nAI =PR20_Global.m_nAI;
            nMath = PR20_Global.m_nMath;
            AlarmData pAlm = null ;
            PRTagCfg pCfg =null ;  
            nDI = PR20_Global.m_nDI;
            TDICfg pDI = null ;
            nTimer = PR20_Global.m_nTimer;

            ScheduleData pTimer = null;

            TagType = (int)eTagType.TYPE_AI;
            Max = nAI + nMath;
            for (int TagIdx = 0; TagIdx < Max; TagIdx++)
            {
                pCfg = PR20_Global.TagCfg[TagIdx];
                for (int AlmIdx = 0; AlmIdx < pCfg.m_Alm.Length; AlmIdx++)
                {
                    pAlm = pCfg.m_Alm[AlmIdx];
                    AddAlmJob(TagType, TagIdx, AlmIdx,
                        (int)eAlmJob.Job1, pAlm.m_Job1, pAlm.m_Job1Parm1);
                    AddAlmJob(TagType, TagIdx, AlmIdx,
                        (int)eAlmJob.Job2, pAlm.m_Job2, pAlm.m_Job2Parm1);
                }
            }
            TagType = (int)eTagType.TYPE_DI;
            for (int TagIdx = 0; TagIdx < nDI; TagIdx++)
            {
                pDI = PR20_Global.DICfg[TagIdx];
                for (int AlmIdx = 0; AlmIdx < pDI.m_Alm.Length; AlmIdx++)
                {
                    pAlm = pDI.m_Alm[AlmIdx];
                    AddAlmJob(TagType, TagIdx, AlmIdx,
                        (int)eAlmJob.Job1, pAlm.m_Job1, pAlm.m_Job1Parm1);
                    AddAlmJob(TagType, TagIdx, AlmIdx,
                        (int)eAlmJob.Job2, pAlm.m_Job2, pAlm.m_Job2Parm1);
                }
            }

            TagType = (int)eTagType.TYPE_Timer;
            for (int TagIdx = 0; TagIdx < nTimer; TagIdx++)
            {
                pTimer = PR20_Global.TimerCfg[TagIdx];
                AddAlmJob(TagType, TagIdx, 0,
                        (int)eAlmJob.Job1, pTimer.m_Job1, pTimer.m_Job1Parm1);
                AddAlmJob(TagType, TagIdx, 0,
                        (int)eAlmJob.Job2, pTimer.m_Job2, pTimer.m_Job2Parm1);
            }

        }
        /// <summary>
        /// The job's parameter type decides which list it joins and which index list turns Param
        /// into a target tag index. Report jobs count only when the target index is at least m_nAI,
        /// and are then sorted by the target channel's type. Max/min/average jobs go to the math
        /// list. Other parameter types add nothing. Example: Param 2, ReportIdxList[2] = 10, m_nAI
        /// = 8 and TagCfg[10] a math channel adds one entry to JobsforMath.
        /// </summary>
        public static void AddAlmJob(int TagType, int TagIdx,int AlmIdx,int JobIdx,int Job,int Param)
        {
            int Type = 0, TargetType = 0;
            PR20_Global.GetJobParamType(ref Type, Job);
            switch (Type)
            {
                 case (int)eParmType.tt:
                    JobsforTolz.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx,TolzIdxList[Param] ));
                    break;
                 case (int)eParmType.rdis:
                    JobsforCont.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx, ContIdxList[Param]));
                    break;

                case (int)eParmType.rkeyPoint:
                    if (ReportIdxList[Param] >= PR20_Global.m_nAI)
                    {
                        TargetType = PR20_Global.TagCfg[ReportIdxList[Param]].m_Tag.m_ChType;
                        switch (TargetType)
                        {
                            case (int)eAIType.Math:
                                 JobsforMath.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx, ReportIdxList[Param]));
                                 break;
                            case (int)eAIType.Cont:
                               JobsforCont.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx, ReportIdxList[Param]));
                                 break;
                             case (int)eAIType.Tolz:
                               JobsforTolz.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx, ReportIdxList[Param]));
                                 break;
                        }
                    }

                    break;
                 case (int)eParmType.rkeyPoint2:
                     if( MaxMinAveIdxList[Param] >= PR20_Global.m_nAI){
                            JobsforMath.Add(new JobOwnerData(TagType, TagIdx, AlmIdx, JobIdx, MaxMinAveIdxList[Param]));
                     }
                    break;
            }
        }

        /// <summary>
        /// TagType here is an eAIType value that selects the target list. Every job in that list
        /// whose target is TagIdx has its Job1 or Job2 slot in the source AI, DI, timer or system
        /// configuration set to None. The list entries themselves stay until UpdateJobOwners runs
        /// again.
        /// </summary>
        public static void DisableJobs(int TagType, int TagIdx)
        {
            List<JobOwnerData> JobList = null;
            switch (TagType)
            {
                case (int)eAIType.Math:
                    JobList = JobsforMath;
                    break;

                case (int)eAIType.Cont:
                    JobList = JobsforCont;
                    break;

                case (int)eAIType.Tolz:
                    JobList = JobsforTolz;
                    break;
            }

            JobOwnerData pJob = null;

            for (int i = 0; i < JobList.Count; i++)
            {
                pJob = JobList[i];
                if (pJob.m_TargetTagIdx == TagIdx)
                {
                    switch (pJob.m_TagType)
                    {    
                        case (int)eTagType.TYPE_AI:
                            if (pJob.m_JobIdx == (int)eAlmJob.Job1)
                                PR20_Global.TagCfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job1 = (int)eAlmJobSelect.None;
                            else
                                PR20_Global.TagCfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job2 = (int)eAlmJobSelect.None;
                            break;

                        case (int)eTagType.TYPE_DI:
                            if (pJob.m_JobIdx == (int)eAlmJob.Job1)
                                PR20_Global.DICfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job1 = (int)eAlmJobSelect.None;
                            else
                                PR20_Global.DICfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job2 = (int)eAlmJobSelect.None;
                           break;
                        case (int)eTagType.TYPE_Timer:
                            if (pJob.m_JobIdx == (int)eAlmJob.Job1)
                                PR20_Global.TimerCfg[pJob.m_SrcTagIdx].m_Job1 = (int)eAlmJobSelect.None;
                            else
                                PR20_Global.TimerCfg[pJob.m_SrcTagIdx].m_Job2 = (int)eAlmJobSelect.None;
                            break;
                        case (int)eTagType.TYPE_SYS:
                            if (pJob.m_JobIdx == (int)eAlmJob.Job1)
                                PR20_Global.SysCfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job1 = (int)eAlmJobSelect.None;
                            else
                                PR20_Global.SysCfg[pJob.m_SrcTagIdx].m_Alm[pJob.m_AlmIdx].m_Job2 = (int)eAlmJobSelect.None;
                            break;
                    }
                    
                    
                }
            }
        }

        /// <summary>
        /// Disposes the component container when disposing, then the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates only an empty container; the child controls are built in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
