using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace PR48Recorder
{
    /// <summary>
    /// The marker page: the markers of GlobalFunctions.MarkerDatas, one display page at a time
    /// (RecorderGlobal.MarkerPageList), one marker per line. Copy takes the markers shown, Paste
    /// puts them on the page shown. Audit group 11: 2 Paste, 3 Marker ("11.leaf.page").
    /// </summary>
    public class MarkerForm : PageForm
    {
        private Panel panel2;
        private Label MarkerPageLabel, MarkerLabel;
        private ComboBox MarkerPage;
        private TextBox MarkerText;
        private Button MarkerCopy, MarkerPaste;
        // The page whose markers MarkerText shows; -1 is none.
        private int m_Shown = -1;
        private string[] m_Copied = null;

        public MarkerForm()
        {
            panel2 = new Panel();
            panel2.Dock = DockStyle.Fill;
            MarkerPageLabel = new Label();
            MarkerPageLabel.SetBounds(20, 20, 120, 24);
            MarkerPage = FieldPanel.NewList();
            MarkerPage.SetBounds(150, 16, 200, 27);
            MarkerPage.SelectedIndexChanged += new EventHandler(MarkerPage_SelectedIndexChanged);
            MarkerCopy = new Button();
            MarkerCopy.SetBounds(370, 14, 100, 30);
            MarkerCopy.Click += new EventHandler(MarkerCopy_Click);
            MarkerPaste = new Button();
            MarkerPaste.SetBounds(480, 14, 100, 30);
            MarkerPaste.Click += new EventHandler(MarkerPaste_Click);
            MarkerLabel = new Label();
            MarkerLabel.SetBounds(20, 60, 128, 24);
            MarkerText = new TextBox();
            MarkerText.Multiline = true;
            MarkerText.ScrollBars = ScrollBars.Vertical;
            MarkerText.SetBounds(150, 60, 430, 400);
            panel2.Controls.AddRange(new Control[] { MarkerPageLabel, MarkerPage, MarkerCopy, MarkerPaste, MarkerLabel, MarkerText });
            Controls.Add(panel2);
            panel2.BringToFront();
        }

        public void GetMultiLanguage()
        {
            label1.Text = LangFuncs.GetString("S_TreeItemMarker");
            MarkerPageLabel.Text = LangFuncs.GetString("Page");
            MarkerLabel.Text = LangFuncs.GetString("S_TreeItemMarker");
            MarkerCopy.Text = LangFuncs.GetString("Copy");
            MarkerPaste.Text = LangFuncs.GetString("Paste");
        }

        /// <summary>
        /// Lists the pages and shows the markers of the page shown last (the first at the start).
        /// </summary>
        public void GetMarkerData()
        {
            int Page = m_Shown;
            m_Shown = -1;
            MarkerPage.Items.Clear();
            MarkerPage.Items.AddRange(RecorderGlobal.MarkerPageList.ToArray());
            FieldPanel.Select(MarkerPage, Page);
        }

        public bool ApplyMarkerData()
        {
            ApplyMarkers(MarkerText.Lines, "11.3");
            return true;
        }

        /// <summary>
        /// The texts of the markers of page Page, in their order.
        /// </summary>
        private static List<string> Markers(int Page)
        {
            List<string> Texts = new List<string>();
            if (GlobalFunctions.MarkerDatas != null)
                foreach (MarkerData Marker in GlobalFunctions.MarkerDatas)
                    if (Marker.m_Page == Page)
                        Texts.Add(Marker.m_Text);
            return Texts;
        }

        /// <summary>
        /// Makes the non-empty lines of Lines the markers of the page shown. When they differ from
        /// the markers it had, the old ones are logged under Code.
        /// </summary>
        private void ApplyMarkers(string[] Lines, string Code)
        {
            if (m_Shown < 0)
                return;
            List<string> Texts = new List<string>();
            foreach (string Line in Lines)
                if (Line.Trim() != "")
                    Texts.Add(Line.Trim());
            List<string> Old = Markers(m_Shown);
            if (string.Join("\n", Old.ToArray()) == string.Join("\n", Texts.ToArray()))
                return;
            RecorderGlobal.WriteSecurityInfo(Code + "." + m_Shown.ToString(), string.Join(", ", Old.ToArray()));
            List<MarkerData> All = new List<MarkerData>();
            if (GlobalFunctions.MarkerDatas != null)
                foreach (MarkerData Marker in GlobalFunctions.MarkerDatas)
                    if (Marker.m_Page != m_Shown)
                        All.Add(Marker);
            foreach (string Text in Texts)
            {
                MarkerData Marker = new MarkerData();
                Marker.m_Page = (byte)m_Shown;
                Marker.m_Text = Text;
                All.Add(Marker);
            }
            GlobalFunctions.MarkerDatas = All.ToArray();
            RecorderGlobal.m_Modified = true;
        }

        /// <summary>
        /// Another page: the markers of the page left are applied, then those of the page chosen shown.
        /// </summary>
        private void MarkerPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            ApplyMarkerData();
            m_Shown = MarkerPage.SelectedIndex;
            MarkerText.Lines = Markers(m_Shown).ToArray();
        }

        private void MarkerCopy_Click(object sender, EventArgs e)
        {
            m_Copied = MarkerText.Lines;
        }

        private void MarkerPaste_Click(object sender, EventArgs e)
        {
            if (m_Copied == null)
                return;
            ApplyMarkers(m_Copied, "11.2");
            MarkerText.Lines = Markers(m_Shown).ToArray();
        }
    }
}
