using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;
using PR20_Lib;

namespace PR48Recorder
{
    /// <summary>
    /// The display page (batch runtime 0 or 1): one tab per display of RecorderGlobal.m_DisCfg.
    /// It edits the page's DispData (name, mode, direction, speed, background, print, trend graph
    /// scale, status bar) and its m_PR30_MAXPAGEPEN pens (channel, colour, width, display low and
    /// high, three reference points, trend scale), audit group 8 ("8.leaf.page"). The lists are
    /// the recorder's (007 Cfg_Display): a pen's channel is picked by name from the AI and Math
    /// channels whose type is not 0, and m_Source is that channel's position in m_TagCfg plus 1.
    /// </summary>
    public class DisplayForm : PageForm
    {
        // The most pens and status bar entries a page has (DispData.m_StatusBar1).
        private const int MAX_PEN = 10;
        private Panel panel2;
        private TextBox PageName;
        private ComboBox PageMode, PageDirection, PageSpeed, PageBackground, PagePrint, PageTrendScale, StatusType;
        private Label[] Captions;
        private Label[] PenNo = new Label[MAX_PEN];
        private ComboBox[] PenChannel = new ComboBox[MAX_PEN];
        private ComboBox[] PenColor = new ComboBox[MAX_PEN];
        private ComboBox[] PenWidth = new ComboBox[MAX_PEN];
        private TextBox[] PenLow = new TextBox[MAX_PEN];
        private TextBox[] PenHigh = new TextBox[MAX_PEN];
        private TextBox[,] PenRef = new TextBox[MAX_PEN, 3];
        private ComboBox[] PenTrendScale = new ComboBox[MAX_PEN];
        private Label[] StatusNo = new Label[MAX_PEN];
        private ComboBox[] StatusSource = new ComboBox[MAX_PEN];
        private ComboBox[] StatusItem = new ComboBox[MAX_PEN];
        // The page whose values the editors show; -1 is none.
        private int m_Shown = -1;
        // true while GetEntry fills the editors, so that no change handler runs
        private bool m_Filling = false;

        public DisplayForm()
        {
            panel2 = new Panel();
            panel2.Dock = DockStyle.Fill;
            panel2.AutoScroll = true;
            panel2.Font = new Font("Tahoma", 9F);
            m_Editor = panel2;
            Captions = new Label[18];
            for (int i = 0; i < Captions.Length; i++)
                Captions[i] = new Label();
            // X of each pen column. A caption's width is the gap to the next column minus 4, so
            // the Channel caption gets 162 - 36 - 4 = 122, the width of its list.
            int[] Cols = { 8, 36, 162, 278, 330, 406, 482, 554, 626, 698 };
            AddAt(Captions[0], 8, 8, 80);
            PageName = (TextBox)AddAt(new TextBox(), 92, 6, 130);
            AddAt(Captions[1], 240, 8, 70);
            PageMode = Combo(312, 6, 110);
            AddAt(Captions[2], 440, 8, 80);
            PageDirection = Combo(522, 6, 110);
            AddAt(Captions[3], 8, 38, 80);
            PageSpeed = Combo(92, 36, 130);
            AddAt(Captions[4], 240, 38, 70);
            PageBackground = Combo(312, 36, 110);
            AddAt(Captions[5], 440, 38, 80);
            PagePrint = Combo(522, 36, 110);
            AddAt(Captions[6], 650, 38, 70);
            PageTrendScale = Combo(722, 36, 80);
            for (int c = 0; c < 10; c++)
                AddAt(Captions[7 + c], Cols[c], 74, (c == 9) ? 80 : Cols[c + 1] - Cols[c] - 4);
            for (int i = 0; i < MAX_PEN; i++)
            {
                // Ten rows of 26 put the last pen at Y = 330, clear of the status bar at 364.
                int Y = 96 + 26 * i;
                PenNo[i] = (Label)AddAt(new Label(), Cols[0], Y + 3, 26);
                PenNo[i].Text = (i + 1).ToString();
                PenChannel[i] = Combo(Cols[1], Y, 122);
                PenChannel[i].SelectedIndexChanged += new EventHandler(PenChannel_SelectedIndexChanged);
                PenColor[i] = Combo(Cols[2], Y, 112);
                // Owner draw lets each colour name show a swatch of its colour.
                PenColor[i].DrawMode = DrawMode.OwnerDrawFixed;
                PenColor[i].DrawItem += new DrawItemEventHandler(PenColor_DrawItem);
                PenWidth[i] = Combo(Cols[3], Y, 48);
                PenLow[i] = (TextBox)AddAt(new TextBox(), Cols[4], Y, 72);
                PenHigh[i] = (TextBox)AddAt(new TextBox(), Cols[5], Y, 72);
                for (int r = 0; r < 3; r++)
                    PenRef[i, r] = (TextBox)AddAt(new TextBox(), Cols[6 + r], Y, 68);
                PenTrendScale[i] = Combo(Cols[9], Y, 80);
            }
            AddAt(Captions[17], 8, 366, 80);
            StatusType = Combo(92, 364, 110);
            for (int i = 0; i < MAX_PEN; i++)
            {
                // Status entries sit in two columns of five. For example, i = 7 goes to X = 408, Y
                // = 446.
                int X = 8 + 400 * (i / 5), Y = 394 + 26 * (i % 5);
                StatusNo[i] = (Label)AddAt(new Label(), X, Y + 3, 26);
                StatusNo[i].Text = (i + 1).ToString();
                StatusSource[i] = Combo(X + 28, Y, 100);
                StatusSource[i].SelectedIndexChanged += new EventHandler(StatusSource_SelectedIndexChanged);
                StatusItem[i] = Combo(X + 134, Y, 150);
            }
        }

        private Control AddAt(Control Ctrl, int X, int Y, int Width)
        {
            Ctrl.Location = new Point(X, Y);
            Ctrl.Width = Width;
            panel2.Controls.Add(Ctrl);
            return Ctrl;
        }

        private ComboBox Combo(int X, int Y, int Width)
        {
            ComboBox Box = new ComboBox();
            Box.DropDownStyle = ComboBoxStyle.DropDownList;
            return (ComboBox)AddAt(Box, X, Y, Width);
        }

        /// <summary>
        /// The RecorderGlobal field that keeps the page shown (m_PageIdx).
        /// </summary>
        protected virtual int PageIdx
        {
            get { return RecorderGlobal.m_PageIdx; }
            set { RecorderGlobal.m_PageIdx = value; }
        }

        /// <summary>
        /// Captions, and every list in the recorder's order: the page modes without the last one
        /// (and without Circular below model 48), the dot speeds followed by the page speeds, and
        /// the channels a pen can show.
        /// </summary>
        public void GetMultiLanguage()
        {
            string[] Keys = { "Name", "Mode", "Direction", "Speed", "Background", "Menu_Print", "S_FormMessageTrendGraphScale",
                "S_FormMessageNo.", "S_TreeItemChannel", "Color", "Width", "S_FormMessageDisplayLow", "S_FormMessageDisplayHigh",
                "S_FormMessageReferencePoints", "S_FormMessageReferencePoints", "S_FormMessageReferencePoints", "S_FormMessageTrendGraphScale", "Status Bar" };
            label1.Text = LangFuncs.GetString("S_TreeItemDisplay");
            for (int i = 0; i < Keys.Length; i++)
                Captions[i].Text = LangFuncs.GetString(Keys[i]);
            // The same key serves all three reference captions, so a number 1 to 3 is added to
            // tell them apart.
            for (int r = 0; r < 3; r++)
                Captions[13 + r].Text += " " + (r + 1).ToString();
            // Refilling the lists changes their selection. The flag stops the change handlers from
            // overwriting the pen ranges and status items.
            m_Filling = true;
            List<string> Modes = new List<string>(Cfg_Base.PageModeTable);
            // The recorder's list leaves out the last page mode.
            Modes.RemoveAt(Modes.Count - 1);
            // Circular is also left out without an instrument, as well as below model 48.
            if (GlobalFunctions.Instrument == null || GlobalFunctions.Instrument.m_Model < 48)
                Modes.RemoveAt(Modes.Count - 1);
            FieldPanel.Fill(PageMode, Modes);
            List<string> Speeds = new List<string>(Cfg_Base.SpeedTable);
            // A page speed's index is the length of SpeedTable plus its position in
            // PageSpeedTable.
            Speeds.AddRange(Cfg_Base.PageSpeedTable);
            FieldPanel.Fill(PageSpeed, Speeds);
            FieldPanel.Fill(PageDirection, Cfg_Base.DirectTable);
            FieldPanel.Fill(PageBackground, Cfg_Base.BackColorStrs);
            FieldPanel.Fill(PagePrint, Cfg_Base.EnableTable);
            FieldPanel.Fill(PageTrendScale, Cfg_Base.EnableTable);
            FieldPanel.Fill(StatusType, Cfg_Base.EnableTable);
            List<string> Channels = new List<string>();
            // Entry 0 means no channel and matches m_Source 0. Only this entry is translated;
            // channel names go in as they are.
            Channels.Add(LangFuncs.GetString(Cfg_Base.EnableTable[0]));
            if (RecorderGlobal.m_TagCfg != null)
                foreach (PRTagCfg Cfg in RecorderGlobal.m_TagCfg)
                    if (Cfg.m_Tag.m_ChType > 0)
                        Channels.Add(Cfg.m_Tag.m_Name);
            for (int i = 0; i < MAX_PEN; i++)
            {
                // Pens beyond m_PR30_MAXPAGEPEN and their status entries are hidden, and
                // ApplyEntry never reads them.
                bool Shown = i < RecorderGlobal.m_PR30_MAXPAGEPEN;
                PenChannel[i].Items.Clear();
                PenChannel[i].Items.AddRange(Channels.ToArray());
                FieldPanel.Fill(PenColor[i], Cfg_Base.ColorStrs);
                FieldPanel.Fill(PenWidth[i], Cfg_Base.WidthTable);
                FieldPanel.Fill(PenTrendScale[i], Cfg_Base.EnableTable);
                FieldPanel.Fill(StatusSource[i], Cfg_Base.StatusTypeTable);
                foreach (Control Ctrl in new Control[] { PenNo[i], PenChannel[i], PenColor[i], PenWidth[i], PenLow[i], PenHigh[i],
                    PenRef[i, 0], PenRef[i, 1], PenRef[i, 2], PenTrendScale[i], StatusNo[i], StatusSource[i], StatusItem[i] })
                    Ctrl.Visible = Shown;
            }
            m_Filling = false;
        }

        public void CreatePageList()
        {
            // No page counts as shown until GetEntry has filled the editors, so an apply before
            // then writes nothing.
            m_Shown = -1;
            SetTabs(Numbered(LangFuncs.GetString("S_TreeItemDisplay"), RecorderGlobal.m_PR30_DISPLAY), PageIdx);
        }

        public void GetDisplayData(int Idx)
        {
            SelectTab(Idx);
        }

        public bool ApplyDisplayData()
        {
            return ApplyEntry();
        }

        /// <summary>
        /// The sources a status bar entry of type Type can show (007 SetJobDlg): the DI names, DO1..,
        /// AO1.. or the Math names.
        /// </summary>
        private static List<string> StatusItems(int Type)
        {
            List<string> Items = new List<string>();
            // Each loop runs only for its own Type. Type 0, or a type above 4, gives an empty
            // list.
            for (int i = 0; Type == 1 && i < RecorderGlobal.m_PR30_DI; i++)
                Items.Add(RecorderGlobal.m_DICfg[i].m_Tag.m_Name);
            for (int i = 0; Type == 2 && i < RecorderGlobal.m_PR30_DO; i++)
                Items.Add("DO" + (i + 1).ToString());
            for (int i = 0; Type == 3 && i < RecorderGlobal.m_PR30_AO; i++)
                Items.Add("AO" + (i + 1).ToString());
            // Math channels follow the m_PR30_AI analog channels in m_TagCfg.
            for (int i = 0; Type == 4 && i < RecorderGlobal.m_PR30_MATH; i++)
                Items.Add(RecorderGlobal.m_TagCfg[RecorderGlobal.m_PR30_AI + i].m_Tag.m_Name);
            return Items;
        }

        protected override Control[] PasteKeeps()
        {
            return new Control[] { PageName };
        }

        protected override void GetEntry(int Idx)
        {
            // This stays -1 while filling, so an apply halfway through writes nothing. It becomes
            // Idx only at the end.
            m_Shown = -1;
            if (RecorderGlobal.m_DisCfg == null || Idx >= RecorderGlobal.m_DisCfg.Length)
                return;
            PageIdx = Idx;
            TDisCfg Cfg = RecorderGlobal.m_DisCfg[Idx];
            DispData Disp = Cfg.m_DispData;
            m_Filling = true;
            PageName.Text = Disp.m_Name;
            FieldPanel.SelectOrNone(PageMode, Disp.m_Mode);
            FieldPanel.SelectOrNone(PageDirection, Disp.m_direction);
            FieldPanel.SelectOrNone(PageSpeed, Disp.m_Speed);
            FieldPanel.SelectOrNone(PageBackground, Disp.m_Color);
            FieldPanel.SelectOrNone(PagePrint, Disp.m_Print);
            FieldPanel.SelectOrNone(PageTrendScale, Disp.m_TrendScale);
            FieldPanel.SelectOrNone(StatusType, Disp.m_Status);
            for (int i = 0; i < RecorderGlobal.m_PR30_MAXPAGEPEN && i < MAX_PEN; i++)
            {
                PenData Pen = Cfg.m_Pen[i];
                int Src = Pen.m_Source;
                if (Src > 0)
                    Src = (Src <= RecorderGlobal.m_TagCfg.Length) ? PenChannel[i].Items.IndexOf(RecorderGlobal.m_TagCfg[Src - 1].m_Tag.m_Name) : -1;
                FieldPanel.SelectOrNone(PenChannel[i], Src);
                FieldPanel.SelectOrNone(PenColor[i], Pen.m_Color);
                FieldPanel.SelectOrNone(PenWidth[i], Pen.m_Width);
                // The text is formatted with the pen's decimals, the same format ApplyNumber
                // compares against.
                PenLow[i].Text = PageEdit.Format(Pen.m_RangeLo, Pen.m_Decimal);
                PenHigh[i].Text = PageEdit.Format(Pen.m_RangeHi, Pen.m_Decimal);
                for (int r = 0; r < 3; r++)
                    PenRef[i, r].Text = PageEdit.Format(Pen.m_RefPoint[r], Pen.m_Decimal);
                FieldPanel.SelectOrNone(PenTrendScale[i], Pen.m_TrendScale);
                FieldPanel.SelectOrNone(StatusSource[i], Disp.m_StatusBar1[i]);
                StatusItem[i].Items.Clear();
                // The item list is rebuilt for the stored type before the stored item is selected
                // from it.
                StatusItem[i].Items.AddRange(StatusItems(Disp.m_StatusBar1[i]).ToArray());
                FieldPanel.SelectOrNone(StatusItem[i], Disp.m_StatusBar2[i]);
            }
            m_Filling = false;
            m_Shown = Idx;
        }

        /// <summary>
        /// A pen given another channel takes that channel's scale as its display range (007
        /// Cfg_Display).
        /// </summary>
        private void PenChannel_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = Array.IndexOf(PenChannel, sender);
            int Src = ChannelSource(PenChannel[i]);
            // Picking Disable keeps the range that was typed in.
            if (m_Filling || Src == 0)
                return;
            TagData Tag = RecorderGlobal.m_TagCfg[Src - 1].m_Tag;
            PenLow[i].Text = PageEdit.Format(Tag.m_ScaleLow, Tag.m_Decimal);
            PenHigh[i].Text = PageEdit.Format(Tag.m_ScaleHigh, Tag.m_Decimal);
        }

        private void StatusSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = Array.IndexOf(StatusSource, sender);
            if (m_Filling)
                return;
            StatusItem[i].Items.Clear();
            StatusItem[i].Items.AddRange(StatusItems(StatusSource[i].SelectedIndex).ToArray());
            // A new source type starts at its first item.
            FieldPanel.SelectOrNone(StatusItem[i], 0);
        }

        private void PenColor_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index -1 is the empty box, which gets only its background.
            if (e.Index < 0)
                return;
            ComboBox Box = (ComboBox)sender;
            // Colours past m_ColorMap show their name with no swatch.
            if (e.Index < RecorderGlobal.m_ColorMap.Count)
                using (SolidBrush Brush = new SolidBrush(RecorderGlobal.m_ColorMap[e.Index]))
                    e.Graphics.FillRectangle(Brush, e.Bounds.X + 2, e.Bounds.Y + 2, 16, e.Bounds.Height - 4);
            using (SolidBrush Brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(Box.Items[e.Index].ToString(), e.Font, Brush, e.Bounds.X + 22, e.Bounds.Y);
        }

        /// <summary>
        /// The channel's position in m_TagCfg plus 1 for the name Box shows; 0 for Disable or a
        /// name no channel has (the first of equal names wins).
        /// </summary>
        private static int ChannelSource(ComboBox Box)
        {
            if (Box.SelectedIndex <= 0)
                return 0;
            for (int i = 0; i < RecorderGlobal.m_TagCfg.Length; i++)
                if (RecorderGlobal.m_TagCfg[i].m_Tag.m_Name == Box.Text)
                    return i + 1;
            return 0;
        }

        /// <summary>
        /// Writes a number back when its text differs from the text it was shown with.
        /// </summary>
        private static void ApplyNumber(ref double Value, TextBox Box, int Decimal, string Code)
        {
            // An unchanged text is not parsed again, so no audit entry is written and nothing is
            // rounded. For example, 12.345 shown as "12.3" with 1 decimal stays 12.345.
            if (Box.Text.Trim() != PageEdit.Format(Value, Decimal))
                PageEdit.Number(ref Value, Box, Decimal, Code);
        }

        private string StatusText(int Type, int Idx)
        {
            List<string> Items = StatusItems(Type);
            // An unknown type falls back to the table's last name. An item past the list is shown
            // as its number, Idx + 1.
            return LangFuncs.GetString(Cfg_Base.StatusTypeTable[Math.Min(Type, Cfg_Base.StatusTypeTable.Length - 1)]) + " " + ((Idx < Items.Count) ? Items[Idx] : (Idx + 1).ToString());
        }

        /// <summary>
        /// Writes the page shown back. A display value that is no number is refused. A status bar
        /// with no entry set is switched off (007 Cfg_Display).
        /// </summary>
        protected override bool ApplyEntry()
        {
            if (m_Shown < 0 || RecorderGlobal.m_DisCfg == null || m_Shown >= RecorderGlobal.m_DisCfg.Length)
                return true;
            int Pens = Math.Min(RecorderGlobal.m_PR30_MAXPAGEPEN, MAX_PEN);
            // All numbers are checked before any write, so a refusal leaves the page unchanged.
            for (int i = 0; i < Pens; i++)
                foreach (TextBox Box in new TextBox[] { PenLow[i], PenHigh[i], PenRef[i, 0], PenRef[i, 1], PenRef[i, 2] })
                    if (!PageEdit.IsNumber(Box, LangFuncs.GetString("Pen_") + " " + (i + 1).ToString(), false))
                        return false;
            TDisCfg Cfg = RecorderGlobal.m_DisCfg[m_Shown];
            DispData Disp = Cfg.m_DispData;
            string Page = "." + m_Shown.ToString();
            // The old mode is kept so that the page lists are rebuilt only when it changes.
            byte Mode = Disp.m_Mode;
            PageEdit.Text(ref Disp.m_Name, PageName, "8.1" + Page);
            PageEdit.Combo(ref Disp.m_Mode, PageMode, "8.2" + Page);
            PageEdit.Combo(ref Disp.m_direction, PageDirection, "8.3" + Page);
            PageEdit.Combo(ref Disp.m_Speed, PageSpeed, "8.4" + Page);
            PageEdit.Combo(ref Disp.m_Color, PageBackground, "8.5" + Page);
            // The background RGB is copied from the table. The index is clamped to its last entry.
            Color Back = Cfg_Base.BackColorTable[Math.Min((int)Disp.m_Color, Cfg_Base.BackColorTable.Length - 1)];
            Disp.m_ColorR = Back.R;
            Disp.m_ColorG = Back.G;
            Disp.m_ColorB = Back.B;
            PageEdit.Combo(ref Disp.m_Print, PagePrint, "8.6" + Page);
            PageEdit.Combo(ref Disp.m_TrendScale, PageTrendScale, "8.7" + Page);
            int StatusCount = 0;
            for (int i = 0; i < Pens; i++)
            {
                PenData Pen = Cfg.m_Pen[i];
                // An empty selection (-1) keeps the stored source. The audit records the old
                // channel's name, or the Disable text for none.
                if (PenChannel[i].SelectedIndex != -1 && Pen.m_Source != ChannelSource(PenChannel[i]))
                {
                    // Pen audit codes are a base plus the pen index: source 8, colour 18, width
                    // 28, low 38, high 48, references 58 + 10r, trend scale 88, status 99. For
                    // example, pen 3's second reference is "8.70". With at most 10 pens the ranges
                    // never overlap.
                    RecorderGlobal.WriteSecurityInfo("8." + (8 + i).ToString() + Page, (Pen.m_Source > 0 && Pen.m_Source <= RecorderGlobal.m_TagCfg.Length) ? RecorderGlobal.m_TagCfg[Pen.m_Source - 1].m_Tag.m_Name : PenChannel[i].Items[0].ToString());
                    Pen.m_Source = (short)ChannelSource(PenChannel[i]);
                    RecorderGlobal.m_Modified = true;
                }
                PageEdit.Combo(ref Pen.m_Color, PenColor[i], "8." + (18 + i).ToString() + Page);
                // RGB is updated only for a colour inside m_ColorMap. Otherwise it keeps its old
                // value.
                if (Pen.m_Color < RecorderGlobal.m_ColorMap.Count)
                {
                    Pen.m_ColorR = RecorderGlobal.m_ColorMap[Pen.m_Color].R;
                    Pen.m_ColorG = RecorderGlobal.m_ColorMap[Pen.m_Color].G;
                    Pen.m_ColorB = RecorderGlobal.m_ColorMap[Pen.m_Color].B;
                }
                PageEdit.Combo(ref Pen.m_Width, PenWidth[i], "8." + (28 + i).ToString() + Page);
                // Ranges are compared with the decimals they were shown with. Only afterwards does
                // the pen take its new channel's decimals.
                ApplyNumber(ref Pen.m_RangeLo, PenLow[i], Pen.m_Decimal, "8." + (38 + i).ToString() + Page);
                ApplyNumber(ref Pen.m_RangeHi, PenHigh[i], Pen.m_Decimal, "8." + (48 + i).ToString() + Page);
                for (int r = 0; r < 3; r++)
                    ApplyNumber(ref Pen.m_RefPoint[r], PenRef[i, r], Pen.m_Decimal, "8." + (58 + 10 * r + i).ToString() + Page);
                if (Pen.m_Source > 0)
                    Pen.m_Decimal = RecorderGlobal.m_TagCfg[Pen.m_Source - 1].m_Tag.m_Decimal;
                PageEdit.Combo(ref Pen.m_TrendScale, PenTrendScale[i], "8." + (88 + i).ToString() + Page);
                if (StatusSource[i].SelectedIndex != -1 && (StatusSource[i].SelectedIndex != Disp.m_StatusBar1[i] || (StatusItem[i].SelectedIndex != -1 && StatusItem[i].SelectedIndex != Disp.m_StatusBar2[i])))
                {
                    RecorderGlobal.WriteSecurityInfo("8." + (99 + i).ToString() + Page, StatusText(Disp.m_StatusBar1[i], Disp.m_StatusBar2[i]));
                    Disp.m_StatusBar1[i] = (byte)StatusSource[i].SelectedIndex;
                    // With no item selected, 0 is stored.
                    Disp.m_StatusBar2[i] = (byte)Math.Max(StatusItem[i].SelectedIndex, 0);
                    RecorderGlobal.m_Modified = true;
                }
                if (Disp.m_StatusBar1[i] > 0)
                    StatusCount++;
            }
            // A status bar with no entry of type above 0 is forced off before m_Status is written.
            if (StatusCount == 0)
                FieldPanel.SelectOrNone(StatusType, 0);
            PageEdit.Combo(ref Disp.m_Status, StatusType, "8.98" + Page);
            if (Disp.m_Mode != Mode)
            {
                RecorderGlobal.UpdatePageList();
                RecorderGlobal.UpdateMarkerPageList();
            }
            return true;
        }
    }
}
