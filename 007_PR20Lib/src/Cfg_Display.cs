/*
 * Edits one display page per tab: its mode, speed, direction, background, a set of pens (channel,
 * color, width, low/high range) and status-bar entries. Pens live in the flat GlobalFunctions.Pens
 * array with m_nPen pens per page, so pen i of page p sits at p*m_nPen+i. A stored pen source is a
 * 1-based index into PR20_Global.TagCfg, with 0 meaning none. GetDispSrc and ApplyDispSrc
 * translate between that index and a position in the channel list, matching by tag name.
 * ApplyCfgData writes every field back and raises change notifications for the page mode and for
 * each pen.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DataStore;

using StrCaptoin = ControlsLib.StringDictionary_Caption;
using StrOptions = ControlsLib.StringDictionary_Options;
using StrMessages = ControlsLib.StringDictionary_Messages;

namespace PR20_Lib
{
    class Cfg_Display:Cfg_Base
    {
        private CfgData m_Mode;
        private CfgData m_Speed;
        private CfgData m_Direct;
        private CfgData m_Bkg;
        private CfgData m_Pen;
        private CfgData m_StatusBar;
        private CfgData m_StatusType;
        /// <summary>
        /// These arrays stay null until InitCfgData sizes them to PR20_Global.m_nPen.
        /// </summary>
        private CfgData[] m_No = null;
        private CfgData[] m_CH = null;
        private CfgData[] m_Color = null;
        private CfgData[] m_Width = null;
        private CfgData[] m_Range = null;
        private CfgData[] m_Low = null;
        private CfgData[] m_Hi = null;
        private CfgData[] m_Status = null;

        public Cfg_Display()
        {
        }

        public override void InitialTabs()
        {
            m_Tabs = PR20_Global.m_nPage;

            base.InitialTabs();
        }

        public override void InitCfgData()
        {
            
            m_Mode    = new CfgData("Mode"      , CfgData.DataType.ITEM);
            m_Speed   = new CfgData("Speed"     , CfgData.DataType.ITEM);
            m_Direct  = new CfgData("Direction" , CfgData.DataType.ITEM);
            m_Bkg     = new CfgData("Background", CfgData.DataType.ITEM);
            m_Pen     = new CfgData("Pen"       , CfgData.DataType.SUBTITLE);

            int nPen = PR20_Global.m_nPen;
            m_No    = new CfgData[nPen];
            m_CH    = new CfgData[nPen];
            m_Color = new CfgData[nPen];
            m_Width = new CfgData[nPen];
            m_Range = new CfgData[nPen];
            m_Low   = new CfgData[nPen];
            m_Hi    = new CfgData[nPen];

            for (int i = 0; i < PR20_Global.m_nPen; i++ )
            {
                // Each pen gets a subtitle numbered from 1, and its Channel, Color, Width and
                // Range fields hang under it.
                m_No[i]    = new CfgData((i+1).ToString(), CfgData.DataType.SUBTITLE, m_Pen);
                m_CH[i]    = new CfgData("Channel", CfgData.DataType.ITEM, m_No[i]);
                m_CH[i].OnChange += new CfgData.DataChangeDelegate(Cfg_Display_OnChange);
                m_Color[i] = new CfgData("Color"  , CfgData.DataType.ITEM, m_No[i]);
                m_Width[i] = new CfgData("Width"  , CfgData.DataType.ITEM, m_No[i]);
                m_Range[i] = new CfgData("Range"  , CfgData.DataType.SUBTITLE, m_No[i]);
                // Low and High sit under that pen's Range subtitle.
                m_Low[i]   = new CfgData("Low"    , CfgData.DataType.INTEGER, m_Range[i]);
                m_Hi[i]    = new CfgData("High"   , CfgData.DataType.INTEGER, m_Range[i]);
            }

            m_StatusBar = new CfgData("Status Bar", CfgData.DataType.SUBTITLE);
            m_StatusType = new CfgData("Type", CfgData.DataType.ITEM, m_StatusBar);
            m_Status = new CfgData[nPen];
            for (int i = 0; i < nPen; i++)
            {
                m_Status[i] = new CfgData((i + 1).ToString(), CfgData.DataType.STATUS, m_StatusBar);
            }
            
            base.InitCfgData();
        }

        public override void SetItems()
        {
            m_Mode.SetItems(Cfg_Base.PageModeTable);
            // The last PageModeTable entry is always removed, and models below 48 also lose the
            // one before it. For example, a 5-entry table leaves 4 choices, or 3 on model 40.
            m_Mode.m_Items.Remove(m_Mode.m_Items[m_Mode.m_Items.Count - 1]);
            if (GlobalFunctions.m_Model < 48)
                m_Mode.m_Items.Remove(m_Mode.m_Items[m_Mode.m_Items.Count - 1]);

            // The speed list is SpeedTable followed by PageSpeedTable, so a page-speed choice has
            // a selection index offset by SpeedTable's length.
            List<string> mergetable = new List<string>();
            mergetable.AddRange(Cfg_Base.SpeedTable);
            mergetable.AddRange(Cfg_Base.PageSpeedTable);
            m_Speed.SetItems(mergetable.ToArray());

            m_Direct.SetItems(Cfg_Base.DirectTable);
            m_Bkg.SetItems(Cfg_Base.BackColorStrs);
            for (int i = 0; i < m_No.Length; i++)
            {
                m_Color[i].SetItems(Cfg_Base.ColorStrs);
                m_Width[i].SetItems(Cfg_Base.WidthTable);
            }
            m_StatusType.SetItems(Cfg_Base.EnableTable);
            
            base.SetItems();
        }

        public override void SetDynamicItems()
        {
            base.SetDynamicItems();

            // The channel list is rebuilt here, so later tag renames or channel-type changes show
            // up in every pen's Channel list.
            UpdateDispSrcList();
            for (int i = 0; i < m_No.Length; i++)
                m_CH[i].SetItems(Cfg_Base.DispSrcNameList.ToArray());
        }

        private void Cfg_Display_OnChange(CfgData cfg)
        {
            // Finds which pen's Channel field raised the event, falling back to pen 0 if none
            // matches.
            int nPen = 0;
            for (int i = 0; i < m_CH.Length; i++)
            {
                if (cfg == m_CH[i])
                {
                    nPen = i;
                    break;
                }
            }

            // Selection 0 is the leading EnableTable[0] entry, so choosing it, or having no
            // selection, leaves the range untouched.
            if (m_CH[nPen].GetSelect() <= 0)
                return;
            
            // The selection is mapped by name, since UpdateDispSrcList drops tags whose m_ChType is 0.
            TagData tag = PR20_Global.TagCfg[ApplyDispSrc(m_CH[nPen]) - 1].m_Tag;
            // Picking a channel overwrites any typed range with the tag's scale low/high,
            // formatted with the tag's decimal places.
            int decimal_places = tag.m_Decimal;
            m_Low[nPen].SetTextData(PR20_Global.GetValueStr(tag.m_ScaleLow,  decimal_places, false));
            m_Hi[nPen].SetTextData( PR20_Global.GetValueStr(tag.m_ScaleHigh, decimal_places, false));
        }

        public override void GetCfgData(int Index)
        {
            DispData disp = GlobalFunctions.Displays[Index];
            

            int offset = 0;
            PenData[] pens = GlobalFunctions.Pens;

            m_Mode.SetSelectData(disp.m_Mode);
            m_Speed.SetSelectData(disp.m_Speed);
            m_Direct.SetSelectData(disp.m_direction);
            m_Bkg.SetSelectData(disp.m_Color);

            for (int i = 0; i < m_No.Length; i++)
            {
                // Flat pen offset; for example, with m_nPen = 4, page 2 pen 1 is at 9.
                offset = PR20_Global.m_nPen * Index + i;
                m_CH[i].SetSelectData( GetDispSrc(m_CH[i], pens[offset].m_Source));
                m_Color[i].SetSelectData(pens[offset].m_Color);
                m_Width[i].SetSelectData(pens[offset].m_Width);
                int decimal_places = pens[offset].m_Decimal;
                m_Low[i].SetTextData(PR20_Global.GetValueStr(pens[offset].m_RangeLo, decimal_places, true));
                m_Hi[i].SetTextData(PR20_Global.GetValueStr(pens[offset].m_RangeHi, decimal_places, true));
            }
            m_StatusType.SetSelectData(disp.m_Status);
            for (int i = 0; i < m_Status.Length; i++ )
                m_Status[i].SetStatus(disp.m_StatusBar1[i], disp.m_StatusBar2[i]);

            base.GetCfgData(Index);
            RealtimePageCtrl.m_TitleBar.ShowStatus(StrCaptoin.Caption.SYSM_RD_DISPLAY, Index);
        }

        /// <summary>
        /// For Src &gt; 0, returns the position of TagCfg[Src-1]'s name in CH's items, or -1 if the
        /// name is absent, for example when that tag's m_ChType is 0. Src of 0 or below is returned
        /// unchanged, so 0 selects the leading none entry. Example: if TagCfg[0] has m_ChType 0,
        /// the list is [none, TagCfg[1], TagCfg[2]], and Src 3 maps to 2.
        /// </summary>
        public int GetDispSrc(CfgData CH, int Src)
        {
            
            if (Src > 0)
            {
                int idx = Src - 1;
                return CH.m_Items.IndexOf(PR20_Global.TagCfg[idx].m_Tag.m_Name);
            }
            else
                return Src;
        }

        public override bool ApplyCfgData(int Idx)
        {
            DispData disp = GlobalFunctions.Displays[Idx];
            

            int offset = 0;
            PenData[] pens = GlobalFunctions.Pens;

            m_Mode.ApplySelData(ref disp.m_Mode);
            m_Speed.ApplySelData(ref disp.m_Speed);
            m_Direct.ApplySelData(ref disp.m_direction);
            m_Bkg.ApplySelData(ref disp.m_Color);

            // Called after the background selection is written into disp, so it works on the new
            // value.
            PR20_Global.IndexToColor(ref disp);

            m_StatusType.ApplySelData(ref disp.m_Status);

            // Counts status entries with a positive m_StatusBar1 so an enabled but empty status
            // bar can be switched off below.
            int nStatusPen = 0;

            for (int i = 0; i < m_Status.Length; i++)
            {
                m_Status[i].ApplyStatus(i, ref disp.m_StatusBar1, ref disp.m_StatusBar2);
                if (disp.m_StatusBar1[i] > 0)
                    nStatusPen++;
            }

            // If the status bar is enabled but no entry is set, m_Status is forced back to 0.
            if( disp.m_Status > 0 && nStatusPen == 0 )
                CfgData.ApplyByte(ref disp.m_Status, 0);

            // The display-mode notification goes out before any pen is written.
            CfgData.ChangeNotify(CfgData.ChangeNotificationCode.DISPMODE, Idx);
            int dispSrcPen = 0;
            TagData tag = null;
            PenData pen = null;
            for (int i = 0; i < m_No.Length; i++)
            {
                offset   = Idx * PR20_Global.m_nPen + i;
                pen = pens[offset];
                // The source is resolved by name; text that matches no tag, such as the none
                // entry, yields 0.
                pen.m_Source = (short)ApplyDispSrc(m_CH[i]);
                
                m_Color[i].ApplySelData(ref pen.m_Color);
                PR20_Global.IndexToColor(ref pen);
                m_Width[i].ApplySelData(ref pen.m_Width);

                // Decimals are copied from the source tag only when a source is set; with no
                // source, the pen keeps its previous m_Decimal. This happens before the range
                // values are written.
                if (pen.m_Source > 0)
                {
                    dispSrcPen = pen.m_Source - 1;
                    tag = PR20_Global.TagCfg[dispSrcPen].m_Tag;
                    CfgData.ApplyByte(ref pen.m_Decimal, tag.m_Decimal);
                }
                
                m_Low[i].ApplyTextData(ref pen.m_RangeLo);
                m_Hi[i].ApplyTextData(ref pen.m_RangeHi);

                // The pen notification uses the same flat offset as the Pens array.
                CfgData.ChangeNotify(CfgData.ChangeNotificationCode.SINGLE_PEN, Idx * PR20_Global.m_nPen + i);
            }

            return base.ApplyCfgData(Idx);
        }

        /// <summary>
        /// Returns i+1 for the first TagCfg entry whose name equals the selected text, so with
        /// duplicate names the lowest index wins. Returns 0 when nothing matches.
        /// </summary>
        public int ApplyDispSrc(CfgData CH)
        {
            string strData = CH.GetSelText();
            for (int i = 0; i < PR20_Global.TagCfg.Length; i++)
            {
                if (strData == PR20_Global.TagCfg[i].m_Tag.m_Name)
                {
                    return i + 1;
                }
            }

            return 0;
        }
        /// <summary>
        /// Position 0 holds EnableTable[0] as the none choice. After it come tags with m_ChType
        /// &gt; 0, in TagCfg order, so list positions can differ from TagCfg indexes.
        /// </summary>
        private void UpdateDispSrcList()
        {
            List<string> lst = Cfg_Base.DispSrcNameList;
            PRTagCfg[] tags = PR20_Global.TagCfg;

            lst.Clear();
            lst.Add(Cfg_Base.EnableTable[0]);
            for (int i = 0; i < tags.Length; i++)
            {
                if( tags[i].m_Tag.m_ChType > 0 )
                    lst.Add(tags[i].m_Tag.m_Name);
            }
        }
    }
}
