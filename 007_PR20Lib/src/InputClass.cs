using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PR20_Lib;
//--------------------------------------------
//			XVM
//--------------------------------------------
namespace PR20_Lib
{
	public class InputClass
	{
		[DllImport("coredll.dll", SetLastError=true)]
		private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
		[DllImport("coredll", SetLastError=true)]
		private static extern bool SetForegroundWindow(IntPtr hWnd);

		private const int KEYEVENTF_KEYUP = 2;
		private const int KEYEVENTF_KEYDOWN = 0;

		private const int VK_PRIOR = 0x21;
		private const int VK_NEXT = 0x22;
		private const int VK_LEFT  = 0x25;
		private const int VK_UP    = 0x26;
		private const int VK_RIGHT = 0x27;
		private const int VK_DOWN  = 0x28;
		/// <summary>
		/// Focus comes first so the synthesized key lands in Ctrl. Any func other than the four
		/// arrows sends nothing.
		/// </summary>
		public static void ArrowKey(Control Ctrl, Cfg_Base.Funcs func)
		{
			Ctrl.Focus();
			switch(func)
			{
				case Cfg_Base.Funcs.Left:
					keybd_event(VK_LEFT,  0, KEYEVENTF_KEYDOWN, 0);
					break;
				case Cfg_Base.Funcs.Right:
					keybd_event(VK_RIGHT, 0, KEYEVENTF_KEYDOWN, 0);
					break;
				case Cfg_Base.Funcs.Up:
					keybd_event(VK_UP,    0, KEYEVENTF_KEYDOWN, 0);
					break;
				case Cfg_Base.Funcs.Down:
					keybd_event(VK_DOWN,  0, KEYEVENTF_KEYDOWN, 0);
					break;
			}
		}
		/// <summary>
		/// Up maps to Page Up and Down to Page Down. Any other func sends nothing.
		/// </summary>
		public static void PageKey(Control Ctrl, Cfg_Base.Funcs func)
		{
			Ctrl.Focus();
			switch(func)
			{
				case Cfg_Base.Funcs.Up:
					keybd_event(VK_PRIOR, 0, KEYEVENTF_KEYDOWN, 0);
					break;
				case Cfg_Base.Funcs.Down:
					keybd_event(VK_NEXT,  0, KEYEVENTF_KEYDOWN, 0);
					break;
			}
		}
		/// <summary>
		/// Func is matched as an exact string. An unrecognised value leaves the box untouched.
		/// </summary>
		public static void ControlTextBox(TextBox txtBox, string Func)
		{
			if(Func == ">")
				txtBox.SelectionStart += 1;
			else if(Func == "<")
			{
				// Keeps the caret from going below zero at the start of the text.
				if(txtBox.SelectionStart > 0)
					txtBox.SelectionStart -= 1;
			}
			else if(Func == "BS")
				ControlsLib.GlobalFunctions.KeyInString(txtBox, "\b");
			else if(Func == "Clr")
				txtBox.Text = "";
			else if(Func == "End")
				txtBox.SelectionStart = txtBox.Text.Length;
		}
	}
//--------------------------------------------
//			Cfg_Timer
//--------------------------------------------
	class Cfg_Timer : Cfg_Base
	{
		private CfgData m_Type;
		private CfgData m_Action;
		private CfgData m_Time;
			private CfgData m_Day;
			private CfgData m_Hour;
			private CfgData m_Min;
			private CfgData m_Sec;
		private CfgData m_Job1;
		private CfgData m_Job2;

		public Cfg_Timer()
		{
		}
		public override void InitialTabs()
		{
			m_Tabs = PR20_Global.m_nTimer;
			base.InitialTabs();
		}
		public override void InitCfgData()
		{
			m_Type      = new CfgData("Type",   CfgDef.TYPE_SELECT);
			m_Action    = new CfgData("Action", CfgDef.TYPE_SELECT);
			m_Time      = new CfgData("Time");
			m_Day       = new CfgData("Day",   CfgDef.TYPE_SELECT , m_Time);
			m_Hour      = new CfgData("Hour",  CfgDef.TYPE_SELECT , m_Time);
			m_Min       = new CfgData("Min",   CfgDef.TYPE_SELECT , m_Time);
			m_Sec       = new CfgData("Sec",   CfgDef.TYPE_SELECT , m_Time);
			m_Job1      = new CfgData("Job1",  CfgDef.TYPE_SETJOB);
			m_Job2      = new CfgData("Job2",  CfgDef.TYPE_SETJOB);
			// Hooked before the base call, so every later SetSelectData on m_Type rebuilds the Day
			// list, including the one in GetCfgData.
			m_Type.OnChange += new CfgData.DataChangeDelegate(m_Type_OnChange);
			base.InitCfgData();
		}
		/// <summary>
		/// Type indices 2, 3 and 4 are everyday, weekly and monthly. Monthly gives 32 entries:
		/// index 0 is day 1, index 30 is day 31 and index 31 is the last day. Other types keep the
		/// current Day list.
		/// </summary>
		private void m_Type_OnChange(CfgData cfg)
		{
			m_Day.SetVisible(m_Type.GetSelect() != 2); //don't show day in everyday mode
			if(m_Type.GetSelect() == 3)					//Weekly
				m_Day.SetItems(Cfg_Base.WeekDays);
			if(m_Type.GetSelect() == 4)					//month
			{
				m_Day.m_Items.Clear();					//month
				for(int i = 1; i <= 31; i++)
					m_Day.m_Items.Add(i.ToString());
				m_Day.m_Items.Add("Last day of month");
			}
			// The old index may mean something else in the new list. The list must not be empty
			// here.
			m_Day.SetSelectData(0);						//Re select day
		}
		public override void SetItems()
		{
			m_Type.SetItems(Cfg_Base.TimerTypeTable);
			m_Action.SetItems(Cfg_Base.EnableTable);
			// One loop fills every list so that the selection index equals the value: Day 0-31,
			// Hour 0-23, Min and Sec 0-59.
			for(int i = 0; i < 60; i++)
			{
				if(i < 32)
					m_Day.m_Items.Add(i.ToString());
				if(i < 24)
					m_Hour.m_Items.Add(i.ToString());
				if(i < 60)
				{
					m_Min.m_Items.Add(i.ToString());
					m_Sec.m_Items.Add(i.ToString());
				}
			}
			base.SetItems();
		}
		/// <summary>
		/// m_Type must be set before m_Day. Its change handler resets Day to index 0, so swapping
		/// the order would overwrite the stored day.
		/// </summary>
		public override void GetCfgData(int Index)
		{
			DataStore.ScheduleData SchedulerCfg = DataStore.GlobalFunctions.Schedulers[Index];
			m_Type.SetSelectData(SchedulerCfg.m_Type);
			m_Action.SetSelectData(SchedulerCfg.m_Action);
			m_Day.SetSelectData(SchedulerCfg.m_Day);
			m_Hour.SetSelectData(SchedulerCfg.m_Hour);
			m_Min.SetSelectData(SchedulerCfg.m_Min);
			m_Sec.SetSelectData(SchedulerCfg.m_Sec);
			m_Job1.SetJobData(SchedulerCfg.m_Job1, SchedulerCfg.m_Job1Parm1);
			m_Job2.SetJobData(SchedulerCfg.m_Job2, SchedulerCfg.m_Job2Parm1);
			base.GetCfgData(Index);
			RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_TIMER, Index);
		}
		/// <summary>
		/// Values are written to PR20_Global.TimerCfg, while GetCfgData reads from
		/// DataStore.GlobalFunctions.Schedulers.
		/// </summary>
		public override bool ApplyCfgData(int Idx)
		{
			DataStore.ScheduleData SchedulerCfg = PR20_Global.TimerCfg[Idx];
			m_Type.ApplySelData(ref SchedulerCfg.m_Type);
			m_Action.ApplySelData(ref SchedulerCfg.m_Action);
			m_Day.ApplySelData(ref SchedulerCfg.m_Day);
			m_Hour.ApplySelData(ref SchedulerCfg.m_Hour);
			m_Min.ApplySelData(ref SchedulerCfg.m_Min);
			m_Sec.ApplySelData(ref SchedulerCfg.m_Sec);
			m_Job1.ApplyJobData(ref SchedulerCfg.m_Job1, ref SchedulerCfg.m_Job1Parm1);
			m_Job2.ApplyJobData(ref SchedulerCfg.m_Job2, ref SchedulerCfg.m_Job2Parm1);
			return base.ApplyCfgData(Idx);
		}
	}
}
