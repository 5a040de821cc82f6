/*
 * Runs a page with an Event tab, which shows the historical alarm box, and a Report tab, both
 * driven by one shared set of page buttons. Initial subscribes the button, tab and page-activation
 * handlers once, lays the controls out for the current model and saves each button's final
 * position in BtnPts. Initialisation, page activation and tab changes each end in UpdateStatus.
 * UpdateStatus moves buttons 5 and 6 between saved slots and, on the Report tab, reloads the
 * report. A report is loaded by turning m_Mode and a date into a time window, which is then fed
 * through ReportCtrl to ReportBox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using ControlsLib;
using DataStore;
using JerrysLib;
using Button = ControlsLib.Button;
using GlobalFunctions = DataStore.GlobalFunctions;

namespace PR20_Lib {
  public class EventPageCtrl {
    /// <summary>
    /// Set on the first call so that handlers are never subscribed twice. Later calls skip setup
    /// and only rerun UpdateStatus, so the controls passed on the first call stay in use.
    /// </summary>
    public static bool Inited = false;
    public static List<Button> PageBtns = new List<Button>();
    public static TabCtrl TabCtrl = null;
    public static HistoricalAlarmBox AlarmBox = null;
    public static ReportBox ReportBox = null;
    public static Point[] BtnPts = null;
    public static void Initial(ScreenFm PageFm, Button[] Btns, TabCtrl _TabCtrl, HistoricalAlarmBox _AlarmBox, ReportBox _ReportBox) {
      if (!Inited) {
        Inited = true;
        PageFm.OnAfterActivated += new ScreenFm.OnAfterActivatedDelegate(PageFm_OnAfterActivated);
        PageBtns.Clear();

        //按鈕事件宣告
        PageBtns.AddRange(Btns);
        // BtnPts keeps each button's home position. UpdateStatus moves buttons 5 and 6 into these
        // slots, so it must be filled before UpdateStatus first runs.
        BtnPts = new Point[PageBtns.Count];
        for (int i = 0; i < PageBtns.Count; i++) {
          BtnPts[i] = PageBtns[i].Location;
          PageBtns[i].ButtonClicked += new Button.MyClickDelegate(EventPageCtrl_ButtonClicked);
        }
        (PageBtns[4] as LampBase).SetDoubleText("Mode", "List");

        //Tab Control
        TabCtrl = _TabCtrl;
        TabCtrl.SetTabPages(new String[] { "Event", "Report" }, PR20_Global.CfgFont);
        TabCtrl.m_TabCtrl.SelectedIndexChanged += new EventHandler(m_TabCtrl_SelectedIndexChanged);
        //歷史警報Historical Alarm Box
        AlarmBox = _AlarmBox;
        AlarmBox.SetColumnTextAlign(HorizontalAlignment.Left);
        //歷史報表
        ReportBox = _ReportBox;
        int otW = 0;
        int otH = 0;
        // For models 48 and 20, buttons 0–3 move vertically, buttons 4 and up move horizontally,
        // and button 7 also moves vertically. Each saved point gets the same shift so it stays
        // matched to its button.
        switch (GlobalFunctions.m_Model) {
          case 48:
          case 20: {
              PR20_Global.ResizeCtrl(TabCtrl);
              PR20_Global.ResizeCtrl(AlarmBox);
              PR20_Global.ResizeCtrl(ReportBox);
              for (int i = 0; i < Btns.Length; i++) {
                if (i < 4) {
                  PR20_Global.MoveCtrl_V(PageBtns[i]);
                  PR20_Global.MoveCtrl_V(ref BtnPts[i]);
                } else {
                  PR20_Global.MoveCtrl_H(PageBtns[i]);
                  PR20_Global.MoveCtrl_H(ref BtnPts[i]);
                }
                if (i == 7) {
                  PR20_Global.MoveCtrl_V(PageBtns[i]);
                  PR20_Global.MoveCtrl_V(ref BtnPts[i]);
                }
              }
            }
            break;
          case 6: {
              // Width leaves room for one button column plus 5 px. Height takes off Title_Height
              // and two BtnV_Height.
              otW = Screen.PrimaryScreen.Bounds.Width - RealtimePageCtrl.Btn_Width - 5;
              otH = Screen.PrimaryScreen.Bounds.Height - RealtimePageCtrl.Title_Height - (RealtimePageCtrl.BtnV_Height) * 2;
              TabCtrl.Location = new Point(2, 2);
              AlarmBox.Location = new Point(2, AlarmBox.Top - 2);
              ReportBox.Location = new Point(2, ReportBox.Top - 2);
              TabCtrl.Size = new Size(otW, otH);
              AlarmBox.Size = new Size(otW, otH);
              ReportBox.Size = new Size(otW, otH);
              ReportBox.MoveCtrls();
              ReportBox.SetLabelFont(RealtimePageCtrl.m_StrFontB);
              for (int i = 0; i < Btns.Length; i++) {
                PageBtns[i].Font = RealtimePageCtrl.m_StrFontB;
                PageBtns[i].Size = new Size(RealtimePageCtrl.Btn_Width, RealtimePageCtrl.Btn_Height);
                // Buttons 0–3 form a bottom row, each placed 2 px right of the one before. Buttons
                // 4–6 stack 2 px apart to the right of the tab, starting at Top 30, and button 7
                // sits at the bottom of that column.
                if (i < 4 || i == 7)
                  PageBtns[i].Top = PageFm.Height - PageBtns[i].Height;
                if (i >= 4)
                  PageBtns[i].Left = TabCtrl.Right + 2;
                switch (i) {
                  case 1:
                  case 2:
                  case 3:
                    PageBtns[i].Left = PageBtns[i - 1].Right + 2;
                    break;
                  case 4: PageBtns[i].Top = 30; break;
                  case 5:
                  case 6:
                    PageBtns[i].Top = PageBtns[i - 1].Bottom + 2;
                    break;
                }
                // Saves the final layout so UpdateStatus can restore these positions.
                BtnPts[i] = new Point(PageBtns[i].Left, PageBtns[i].Top);
              }
            }
            break;
        }
      }
      // Runs on every call, not only the first.
      UpdateStatus();
    }
    static void PageFm_OnAfterActivated()
    {
      UpdateStatus();
    }
    static void m_TabCtrl_SelectedIndexChanged(object sender, EventArgs e)
    {
      TabControl TC = sender as TabControl;
      // Tab 0 shows the alarm box and tab 1 shows the report box.
      AlarmBox.ControlVisible = (TC.SelectedIndex == 0);
      ReportBox.ControlVisible = (TC.SelectedIndex == 1);
      UpdateStatus();
    }
    static void UpdateStatus()
    {
      // The Mode button is shown only when the alarm box is hidden, and its first band follows it.
      PageBtns[4].Visible = !AlarmBox.ControlVisible; //5:Mode 只有報表時show出來
      PageBtns[4].Bands[0].Visible = PageBtns[4].Visible;
      if (AlarmBox.ControlVisible) {
        //4:PageUp 5:PageDown
        PageBtns[5].Location = BtnPts[4];
        PageBtns[6].Location = BtnPts[5];
        RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_EVENT, 0);
      } else {
        //5:PageLeft 6:PageRight
        PageBtns[5].Location = BtnPts[5];
        PageBtns[6].Location = BtnPts[6];
        RealtimePageCtrl.m_TitleBar.ShowStatus(StatusID.MT_REPORT, 0);

        // Re-entering the Report tab resets the report to the period containing the current time,
        // which drops any earlier period navigation.
        CurTime = DateTime.Now;
        UpdateReport(CurTime);
      }
      // Both buttons show the band matching the selected tab.
      PageBtns[5].BandIdx = TabCtrl.m_TabCtrl.SelectedIndex;
      PageBtns[5].Refresh();
      PageBtns[6].BandIdx = TabCtrl.m_TabCtrl.SelectedIndex;
      PageBtns[6].Refresh();
    }
    private static void EventPageCtrl_ButtonClicked(Control sender)
    {
      // A sender that is not in PageBtns gives -1, which matches no case.
      switch (PageBtns.IndexOf(sender as Button)) {
        case 0:
          TabCtrl.SelectTab(false);
          break;
        case 1:
          TabCtrl.SelectTab(true);
          break;
        case 2://4:PageUp
          if (AlarmBox.Visible)
            AlarmBox.PageUp();
          else
            ReportBox.PageUp();
          break;
        case 3://5:PageDown
          if (AlarmBox.Visible)
            AlarmBox.PageDown();
          else
            ReportBox.PageDown();
          break;
        case 4://6:Mode
          ChangeMode();
          break;
        case 5://5:PageLeft
          if (AlarmBox.Visible)
            AlarmBox.PageRight();
          else
            ChangePeriod(false);//Last
          break;
        case 6://6:PageRight
          if (AlarmBox.Visible)
            AlarmBox.FirstLastPage();
          else
            ChangePeriod(true);//Next
          break;
        case 7: break;
      }
    }
    #region 歷史警報
    public static string[] ModeStrs = new string[] {
      "List", "Daily", "Weekly", "Monthly"
    };
    public enum ReportModes : int {
      List, Daily, Weekly, Monthly
    }
    public static ReportModes m_Mode = ReportModes.List;
    public static DateTime CurTime = DateTime.Now;
    private static DateTime ST = DateTime.Now;
    private static DateTime ET = DateTime.Now;
    /// <summary>
    /// Sets dtST to midnight of dtCur, then widens the window by mode. List and Daily cover one
    /// day. Weekly goes back (int)DayOfWeek days, so a Wednesday (3) goes back three m_1Day spans
    /// to Sunday. Monthly goes back Day-1 days to the 1st. dtET is dtST plus the span in m_1Day
    /// units, less one m_1s.
    /// </summary>
    public static void GetModePeriod(ReportModes mode, DateTime dtCur, ref DateTime dtST, ref DateTime dtET)
    {
      dtST = new DateTime(dtCur.Year, dtCur.Month, dtCur.Day, 0, 0, 0);
      switch (mode) {
        case ReportModes.List:
        case ReportModes.Daily: {
            dtET = dtST.AddTicks(ControlsLib.GlobalFunctions.m_1Day.Ticks - ControlsLib.GlobalFunctions.m_1s.Ticks);
          }
          break;
        case ReportModes.Weekly: {
            dtST = dtST.Subtract(new TimeSpan(ControlsLib.GlobalFunctions.m_1Day.Ticks * (int)dtST.DayOfWeek));
            dtET = dtST.AddTicks((ControlsLib.GlobalFunctions.m_1Day.Ticks * 7) - ControlsLib.GlobalFunctions.m_1s.Ticks);
          }
          break;
        case ReportModes.Monthly: {
            dtST = dtST.Subtract(new TimeSpan(ControlsLib.GlobalFunctions.m_1Day.Ticks * (dtST.Day - 1)));
            // The month length comes from DaysInMonth, so February in a leap year uses 29 spans.
            dtET = dtST.AddTicks((ControlsLib.GlobalFunctions.m_1Day.Ticks * DateTime.DaysInMonth(dtST.Year, dtST.Month)) - ControlsLib.GlobalFunctions.m_1s.Ticks);
          }
          break;
      }
    }
    public static void UpdateReport(DateTime dtTime)
    {
      (PageBtns[4] as LampBase).SetDoubleText("Mode", ModeStrs[(int)m_Mode]);
      // The window is stored in ST and ET, which ChangePeriod later reads. Detail rows are always
      // loaded, and period data is added only for the Daily, Weekly and Monthly modes.
      GetModePeriod(m_Mode,dtTime,ref ST,ref ET);
      ReportBox.SetPeriod(ST,ET);
      ReportCtrl.GetDetailData(ST, ET, ReportCtrl.ReportList);
      if(m_Mode>ReportModes.List)
        ReportCtrl.GetPeriodData(ReportCtrl.ReportList);
      ReportBox.SetReportData((int)m_Mode, ReportCtrl.ReportList.ToArray());
    }
    public static void ChangeMode()
    {
      // Cycles List → Daily → Weekly → Monthly → List. ChangePeriod does not move CurTime, so
      // changing mode returns to the period that contains CurTime.
      m_Mode = (ReportModes)((int)m_Mode + 1);
      if ((int)m_Mode > 3) m_Mode = ReportModes.List;
      UpdateReport(CurTime);
    }

    public static void ChangePeriod(Boolean Next)
    {
      DateTime dt;
      // One second past ET, or one second before ST, lands in the next or previous period, and
      // GetModePeriod then snaps to that whole period. For example, in Monthly mode, stepping back
      // from March gives a time on the last day of February, so the February window is loaded.
      if(Next)
        dt= ET.AddSeconds(1);
      else
        dt= ST.AddSeconds(-1);
      UpdateReport(dt);
    }
    #endregion
  }
}
