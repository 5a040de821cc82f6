/*
 * Tracks which screen and function page is shown and keeps the vertical bar in step with it.
 * Initial must run first so that every screen in PR_Control.ScreenFmList reports activation. The
 * activation handler then moves the current page into m_LastPage and maps the list position to a
 * function. GotoFuncPage navigates through HorzBar or opens the config dialog, sharing the static
 * CanShow flag with CheckCanShow and ShowVertBar.
 */
using System;
using System.Windows.Forms;

using DataStore;
using ControlsLib;
using GlobalFunctions = DataStore.GlobalFunctions;

namespace PR20_Lib
{
	class SystemUICtrl
	{
		public static ScreenFm m_CurPage = null;
		public static ScreenFm m_LastPage = null;
		public enum FuncPages
		{
			Realtime = 0,
			CustomPage,
			Alarm,
			Status,
			History,
			Event,
			Config 
		};

		public static FuncPages m_CurFunc = FuncPages.Realtime;
		public static bool CanShow = true;

		public static void Initial()
		{
			for (int i = 0; i < PR_Control.ScreenFmList.Count; i++)
			{
				PR_Control.ScreenFmList[i].OnAfterActivated += new ScreenFm.OnAfterActivatedDelegate(SystemUICtrl_OnAfterActivated);
			}
		}

		public static void GotoLastPage()
		{
			HorzBar.FuncCall("GotoPage", m_LastPage);
		}

		static void SystemUICtrl_OnAfterActivated()
		{
			ScreenFm curPage = GlobalFunctions.ActivePage as ScreenFm;
			m_LastPage = m_CurPage;
			m_CurPage = curPage;

			// The position in ScreenFmList, not the enum order, sets the function: positions 0 to
			// 3 are Realtime, Alarm, History and Event, and later positions are custom pages.
			switch (PR_Control.ScreenFmList.IndexOf(curPage))
			{
				case 0:
					m_CurFunc = FuncPages.Realtime;
					RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_RT, RealtimePageCtrl.PageIdx);
					break;
				case 1:
					m_CurFunc = FuncPages.Alarm;
					break;
				case 2:
					m_CurFunc = FuncPages.History;
					break;
				case 3:
					m_CurFunc = FuncPages.Event;
					break;
				default:  // The rest are all custom pages
					m_CurFunc = FuncPages.CustomPage;
					RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_CUST_PG, curPage); // Show which is custom-page
					break;
			}

			CheckCanShow(m_CurFunc);
			ShowVertBar(CanShow);
		}

		public static void GotoFuncPage(FuncPages Func)
		{
			CheckCanShow(Func);
			ShowVertBar(CanShow);

			switch (Func)
			{
				case FuncPages.Alarm:
					HorzBar.FuncCall("GotoPage", GetScreenFm("Alarm"));
					break;

				case FuncPages.Status:
					PR_Control.CfgDlg.SetStatus();
					break;

				case FuncPages.History:
					HorzBar.FuncCall("GotoPage", GetScreenFm("History"));
					break;

				case FuncPages.Event:
					HorzBar.FuncCall("GotoPage", PR_Control.ScreenFmList[3]);
					break;

				case FuncPages.Config:
					if (PR_Control.CfgDlg != null)
					{
						int Status = 0;
						object Param = null;
						// The title bar status is saved before the config status is shown and is
						// restored after the modal dialog closes.
						RealtimePageCtrl.m_TitleBar.GetCurStatus(ref Status, ref Param);

						GlobalFunctions.PausePage(true);
						RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_CFG, 0);

						CfgData.s_SaveCfg = false;
						RealtimePageCtrl.IsCfgModal = true;
						PR_Control.CfgDlg.ShowDialog();
						RealtimePageCtrl.IsCfgModal = false;

						RealtimePageCtrl.m_TitleBar.ShowStatus(Status, Param);
						// Realtime has no navigation case, so this call only updates the vertical
						// bar and m_CurFunc.
						GotoFuncPage(FuncPages.Realtime);

						// Apply config
						if (CfgData.s_SaveCfg)
							PR_Control.ApplyCfgChanges();
						// Changes are applied only if the dialog set s_SaveCfg, which was cleared
						// before the dialog opened.
						PR_Control.SaveFlg = CfgData.s_SaveCfg;

						GlobalFunctions.PausePage(false);
						RealtimePageCtrl.RefreshRtTrend();

						if (PR_Control.CfgDlg.m_Logout)
						{
							PR_Control.CfgDlg.m_Logout = false;
						}
					}
					break;
			}

			// Status and Config do not activate a new screen, so the activation handler is run by
			// hand to refresh page tracking and the bar. m_CurFunc is then overwritten with the
			// requested function.
			if (Func == FuncPages.Status || Func == FuncPages.Config)
				SystemUICtrl_OnAfterActivated();
			m_CurFunc = Func;
		}

		public static void CheckCanShow(FuncPages Func)
		{
			CanShow = false;
			switch (Func)
			{
				case FuncPages.Realtime:
				case FuncPages.CustomPage:
					CanShow = true;
					break;
			}
		}

		public static void ShowVertBar(bool flg)
		{
			// The bar stays hidden whenever the current function forbids it or a page scan is
			// running, whatever flg asks for.
			if (!CanShow || VertBar.IsScaningPage())
				flg = false;

			VertBar.ShowBar(flg);
		}

		// Find a specified ScreenFm 
		public static ScreenFm GetScreenFm(string PageName)
		{
			for (int i = 0; i < PR_Control.ScreenFmList.Count; i++)
			{
				if (PR_Control.ScreenFmList[i].Name == PageName)
					return PR_Control.ScreenFmList[i];
			}
			return null;
		}
	}
}
