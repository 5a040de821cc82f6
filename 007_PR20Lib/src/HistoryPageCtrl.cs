/*
 * Runs a historical trend page: a HistoricalTrendBox with a column of DigitalBox readouts and page
 * buttons. Initial subscribes handlers once and lays out buttons by model. UpdatePage then
 * rebuilds the trend's pens, position and size from the current display's settings. While the
 * trend draws, its index time goes to the title bar and its values at that index go to Digits, one
 * per pen.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ControlsLib;
using DataStore;
using JerrysLib;
using Button = ControlsLib.Button;
using GlobalFunctions = DataStore.GlobalFunctions;

namespace PR20_Lib
{
  public class HistoryPageCtrl
  {
    /// <summary>
    /// Guards against subscribing handlers twice. UpdatePage still runs on every Initial call.
    /// </summary>
    public static bool Inited = false;
    public static List<Button> PageBtns = new List<Button>();
    public static DigitalBox[] Digits = null;
    public static HistoricalTrendBox HistTrend = null;
    public static void Initial(ScreenFm PageFm, Button[] Btns, DigitalBox[] _Digits, HistoricalTrendBox _HistTrend)
    {
      if (!Inited) {
        Inited = true;
        PageFm.OnAfterActivated += new ScreenFm.OnAfterActivatedDelegate(PageFm_OnAfterActivated);
        PageBtns.Clear();

        //按鈕事件宣告
        PageBtns.AddRange(Btns);
        for (int i = 0; i < PageBtns.Count; i++) {
          PageBtns[i].ButtonClicked += new Button.MyClickDelegate(HistoryPageCtrl_ButtonClicked);
        }
        //DigitalBox
        Digits = _Digits;

        //傳回歷史資料
        HistTrend = _HistTrend;
        // While decoding, the title bar sub-status shows a loading message. It is then overwritten
        // with the index timestamp on each index change.
        HistTrend.OnStartDecode += new HistoricalTrendBox.StartDecodeDelegate(HistTrend_OnStartDecode);
        HistTrend.IndexValueChangeOnDraw += new HistoricalTrendBox.IndexValueChangeAfterOnDrawDelegate(HistTrend_IndexValueChangeOnDraw);

        // For model 48, only buttons from index 7 up are moved, both vertically and horizontally.
        switch (GlobalFunctions.m_Model) {
          case 48: {
              for (int i = 0; i < PageBtns.Count; i++) {
                if (i <= 6) continue;
                PR20_Global.MoveCtrl_V(PageBtns[i]);
                PR20_Global.MoveCtrl_H(PageBtns[i]);
              }
            }
            break;
          case 6: {
              for (int i = 0; i < PageBtns.Count; i++) {
                PageBtns[i].Font = RealtimePageCtrl.m_StrFontB;
                //大小設定
                if (i <= 6)
                  PageBtns[i].Size = new Size(RealtimePageCtrl.Btn_Width, RealtimePageCtrl.BtnV_Height);
                else
                  PageBtns[i].Size = new Size(RealtimePageCtrl.Btn_Width, RealtimePageCtrl.Btn_Height);
                // For model 6, buttons 1–6 stack directly under the one before. Buttons 7 and up
                // line the bottom edge at Left = Btn_Width × (i − 6), so button 7 starts one
                // button width in.
                if ((i > 0) && (i <= 6))
                  PageBtns[i].Top = PageBtns[i - 1].Bottom;
                else if (i >= 7) {
                  PageBtns[i].Left = RealtimePageCtrl.Btn_Width * (i - 7 + 1);
                  PageBtns[i].Top = PageFm.Height - RealtimePageCtrl.Btn_Height;
                }
              }
            }
            break;
        }
      }
      UpdatePage();
    }
    static void PageFm_OnAfterActivated()
    {
      // On each activation, buttons 1–4 take their band from the current display's m_direction.
      for (int i = 1; i < 5; i++) {
        PageBtns[i].BandIdx = GlobalFunctions.Displays[RealtimePageCtrl.PageIdx].m_direction;
        PageBtns[i].Refresh();
      }
    }
    static string StrFormat = "";
    static void HistTrend_OnStartDecode()
    {
      // No loading message is shown while the configuration dialog is open.
      if (!RealtimePageCtrl.IsCfgModal)
        RealtimePageCtrl.m_TitleBar.ShowSubStatus("Loading Data....");
    }

    static void HistTrend_IndexValueChangeOnDraw(HistoricalTrendBox HistTrend)
    {
      // Zoom below one second adds milliseconds to the timestamp format.
      if (HistTrend.Zoom.Ticks < TimeSpan.TicksPerSecond)
        StrFormat = "MM/dd/yy HH:mm:ss:fff";
      else
        StrFormat = "MM/dd/yy HH:mm:ss";
      RealtimePageCtrl.m_TitleBar.ShowSubStatus(HistTrend.IndexTime.ToString(StrFormat));
      // Digits is indexed by pen, so it needs at least as many entries as the trend has pens.
      for (int i = 0; i < HistTrend.Pens.Count; i++)
        Digits[i].BindingValue = HistTrend.IndexValues[i];
    }
    static void HistoryPageCtrl_ButtonClicked(Control sender)
    {
      switch (PageBtns.IndexOf(sender as Button)) {
        case 0: break;
        case 1: break;
        case 2: break;
        case 3: break;
        case 4: break;
        case 5: break;
        case 6: break;
        case 7: break;
        case 8: break;
        case 9:
          // Only button 9 acts: it sets the zoom rate to m_1s. The other indexes do nothing.
          HistTrend.SetZoomRate(ControlsLib.GlobalFunctions.m_1s, true);
          break;
        case 10: break;
        case 11: break;
        case 12: break;
        case 13: break;
      }
    }
    public static void ClearDigitsValue(DigitalBox[] Digits)
    {
      // NULL_DATA marks each readout as empty until new history arrives.
      for (int i = 0; i < Digits.Length; i++)
        Digits[i].Value = GlobalFunctions.NULL_DATA;
    }
    public static void UpdatePage()
    {
      GlobalFunctions.PausePage(true);
      int pnl = RealtimePageCtrl.PageIdx;
      DispData PgData = GlobalFunctions.Displays[pnl];
      //取得畫面有用到的數據
      PenData[] Pens = RealtimePageCtrl.GetPagePens(pnl);
      //控制項定位
      Rectangle rcTrend = GlobalFunctions.ActivePage.ClientRectangle;
      int DigitsAreaWidth = 0;
      // The trend area is the client area minus a left strip of Btn_Width + 1 for the digits and a
      // bottom strip of Btn_Height for buttons. For example, an 800×600 area with Btn_Width 100
      // and Btn_Height 50 gives a trend at x+101 that is 699 wide and 550 high.
      DigitsAreaWidth = RealtimePageCtrl.Btn_Width + 1;
      rcTrend = new Rectangle(rcTrend.Left + DigitsAreaWidth, rcTrend.Top, rcTrend.Width - DigitsAreaWidth, rcTrend.Height - RealtimePageCtrl.Btn_Height);
      RealtimePageCtrl.SetDigitalBox(false, 1, Digits, Pens, ref rcTrend);
      SetHistTrend(HistTrend, PgData, Pens, rcTrend);
      // History is reloaded only when VertBar.LoadHist is set. The flag is cleared first, and the
      // trend opens at the realtime trend's zoom mode and zoom.
      if (VertBar.LoadHist == true) {
        VertBar.LoadHist = false;
        ClearDigitsValue(Digits);
        HistTrend.UpdateHist(RealtimePageCtrl.RtTrend.ZoomMode, RealtimePageCtrl.RtTrend.Zoom);
      }
      GlobalFunctions.PausePage(false);
    }
    public static void SetHistTrend(HistoricalTrendBox HistTrend, DispData Pg, PenData[] Pens, Rectangle rcTrend)
    {
      // Both lists are emptied first so that each rebuild does not add to the previous pens.
      HistTrend.FixPens.Clear();
      HistTrend.Pens.Clear();
      MyHistPen Pen;
      DataStore.TagData Tag;
      for (int i = 0; i < Pens.Length; i++) {
        // m_Source is 1-based: it indexes TagCfg and m_Pens at m_Source − 1 and names the data
        // source, for example "DataLog3" for source 3.
        Tag = PR20_Global.TagCfg[Pens[i].m_Source - 1].m_Tag;
        Pen = new MyHistPen();
        Pen.DataSource = "DataLog" + Pens[i].m_Source.ToString();
        Pen.Color = Cfg_Base.Colors[(int)Pens[i].m_Color];
        Pen.Width = (int)Pens[i].m_Width;
        Pen.RangeLo = Pens[i].m_RangeLo;
        Pen.RangeHi = Pens[i].m_RangeHi;
        HistTrend.Pens.Add(Pen);
        // m_PenDatas is indexed by pen position, so it needs at least Pens.Length slots.
        HistTrend.m_PenDatas[i] = HistTrend.TagDataStore.m_Pens[Pens[i].m_Source - 1];
        HistTrend.FixPens.Add(HistTrend.m_PenDatas[i]); //讓歷史資料固定
      }
      // The tag source list is rebuilt only after every pen is in place.
      HistTrend.TagSrcList.Clear();
      HistTrend.GetTagSourceLst();
      HistTrend.Set_PR20_Cfg((int)Pg.m_direction, (int)Pg.m_Color);

      HistTrend.Location = rcTrend.Location;
      HistTrend.Size = new Size(rcTrend.Width, rcTrend.Height);
      // PropertiesInited runs after the final position and size are set, then painting is enabled
      // and the trend redrawn.
      HistTrend.PropertiesInited();

      HistTrend.CanPaint = true;
      HistTrend.Refresh();
    }
  }
}
