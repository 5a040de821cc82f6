/*
 * A WinForms control for viewing and editing recipe files. The constructor reads the recipe names
 * from Recipe.lst under CurDir. Choosing a recipe loads <name>.Rcp into a DataSet and fills the
 * record dropdown from the Name column of its RecipeData table. Selecting a record fills the list
 * view with one row per RecipeElement row, showing that element's value in the record. Eight image
 * buttons, also reachable through PressFuncKey, move the selection, edit values or record names
 * through dialogs, add or delete records, save the DataSet back as XML, or pass the recipe and
 * record names to GlobalFunctions.CallSysFunc. CurRecipe, the parallel lists m_TagLst and
 * m_ElementLst, and the m_Modified flag are shared by these paths.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using DataStore;

namespace ControlsLib
{
    /// <summary>
    /// Lays out its child controls itself in AdjustControls and draws its own border in OnPaint, on
    /// top of the font, string and timer support from BcFontBase.
    /// </summary>
    public class RecipeView : BcFontBase
    {
        /// <summary>
        /// Created by InitializeComponent. Dispose tears down the child controls only when this is
        /// non-null.
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.Label LbRecipe;
        private System.Windows.Forms.Label LbRecord;
        private System.Windows.Forms.Label RecipeNo;
        private System.Windows.Forms.Label RecordNo;
        private System.Windows.Forms.ComboBox RecipeBox;
        private System.Windows.Forms.ComboBox DataRecordBox;
        private ListView listView1;
        private Button m_Up;
        private Button m_Down;
        private Button m_Edit;
        private Button m_New;
        private Button m_Save;
        private Button m_Del;
        private Button m_Write;
        private Button m_Read;
        /// <summary>
        /// Holds all eight buttons, which share one click handler. AdjustControls stacks indices 0
        /// to 2 (up, down, edit) down the right edge and lines up indices 3 to 7 (new, save,
        /// delete, write, read) along the bottom.
        /// </summary>
        private Button[] m_Btns;
        private Timer timer1 = null;

        /// <summary>
        /// These three strings and the two column headers are handed out by InitStringList in the
        /// order that UpdateStrings reads them back.
        /// </summary>
        private string strNo = "No.";
        private string strRecipe = "Recipe";
        private string strRecord = "Data Record";
        /// <summary>
        /// Set by value edits, record renames, new and deleted records, and reads from tags;
        /// cleared by SaveRecipe. While it is set, switching recipes asks whether to save, and
        /// Write saves before transferring.
        /// </summary>
        private bool m_Modified = false;
        /// <summary>
        /// Shown by ShowDlg during a save and hidden by timer1 two seconds later.
        /// </summary>
        private MessageDlg dlg = new MessageDlg();
        /// <summary>
        /// The two column widths are applied only when the columns are built, in the constructor
        /// and in AdjustColumns, so a change takes effect after the next Initialize.
        /// </summary>
        private int m_ElementWidth = 150;
        private int m_ValueWidth = 70;
        private bool m_SmallButton = false;
        /// <summary>
        /// Recipe name without path or extension. It builds the path CurDir\Recipe\&lt;name&gt;.Rcp
        /// for loading and saving.
        /// </summary>
        private string m_Recipe = "";
        private bool m_AllowChange = true;
        private bool m_HideFunctionKey = false;
        private BorderStyle m_BorderStyle = BorderStyle.FixedSingle;
        /// <summary>
        /// DataSet currently shown. It is replaced by the Recipe setter and by UpdateData, and it
        /// is null when the recipe file does not exist.
        /// </summary>
        private DataSet CurRecipe = null;
        /// <summary>
        /// Parallel to m_ElementLst and to the list view rows: index i holds the tag name of
        /// RecipeElement row i, and m_ElementLst[i] holds its element name, which is also a column
        /// name in RecipeData. UpdateRecipe rebuilds all three together, so TagIdx indexes each of
        /// them.
        /// </summary>
        private List<string> m_TagLst = new List<string>();
        private List<string> m_ElementLst = new List<string>();        
        /// <summary>
        /// Written by the TagIdx setter only for in-range values. The TagIdx getter reads the list
        /// view selection instead.
        /// </summary>
        private int m_TagIdx = 0;
        public List<DataSet> DesignTimeDataSetLst = null;
        public TreeNode RecipeNode = null;
        private string StrElementName = "Element Name";
        private string StrValue = "Value";
        /// <summary>
        /// Owned by GetRecipe, which disposes the previous instance before loading a new one.
        /// Dispose releases the last one.
        /// </summary>
        private DataSet RecipeDataSet = null;

        /// <summary>
        /// Each value maps to one button in PressFuncKey.
        /// </summary>
        public enum KeyFuncs
        {
            NewRecord,
            SaveRecipe,
            DeleteRecord,
            WriteToPLC,
            ReadFromPLC,
            EditElement,
            UpKey,
            DownKey,
        }
        /// <summary>
        /// Reading Recipe.lst happens here, so the file must exist and have a RecipeTree root whose
        /// children each carry a Title attribute. Otherwise the XmlDocument calls or the attribute
        /// lookup throw and the control cannot be created.
        /// </summary>
        public RecipeView()
            : base()
        {
            InitializeComponent();

            IsAlpha = false;
            LbRecipe = new System.Windows.Forms.Label();
            LbRecipe.Text = "Recipe:";
            RecipeBox = new System.Windows.Forms.ComboBox();
            RecipeBox.DropDownStyle = ComboBoxStyle.DropDownList;
            RecipeNo = new System.Windows.Forms.Label();
            RecipeNo.Text = "No:";
            RecipeNo.TextAlign = ContentAlignment.TopLeft;
            RecordNo = new System.Windows.Forms.Label();
            RecordNo.Text = "No:";
            RecordNo.TextAlign = ContentAlignment.TopLeft;

            string FileName = CurDir + @"\Recipe\Recipe.lst";
            string stemp;
            System.Xml.XmlDocument XmlDoc = new System.Xml.XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            XmlDoc.XmlResolver = null;
            XmlDoc.Load(FileName);
            // Each child of RecipeTree adds one recipe name. Its position plus one is what the No
            // label shows when it is selected.
            System.Xml.XmlNodeList nodeList = XmlDoc.SelectSingleNode("RecipeTree").ChildNodes;
            RecipeBox.Items.Clear();
            foreach (System.Xml.XmlNode FolderNode in nodeList)
            {
                stemp = FolderNode.Attributes["Title"].Value;
                RecipeBox.Items.Add(stemp);
            }
            LbRecord = new System.Windows.Forms.Label();
            LbRecord.Text = "Data Record:";
            DataRecordBox = new System.Windows.Forms.ComboBox();
            DataRecordBox.DropDownStyle = ComboBoxStyle.DropDownList;
            Controls.Add(LbRecipe);
            Controls.Add(RecipeBox);
            Controls.Add(LbRecord);
            Controls.Add(DataRecordBox);
            Controls.Add(RecipeNo);
            Controls.Add(RecordNo);
            RecipeBox.SelectedIndexChanged += new EventHandler(RecipeBox_SelectedIndexChanged);
            DataRecordBox.SelectedIndexChanged += new EventHandler(DataRecordBox_SelectedIndexChanged);

            // Every button gets the same size, timing and handler. RecipeView_ButtonClicked tells
            // them apart by reference, so the index-to-field mapping below decides what each
            // button does.
            m_Btns = new Button[8];
            for (int i = 0; i < m_Btns.Length; i++)
            {
                m_Btns[i] = new Button();
                Controls.Add(m_Btns[i]);
                m_Btns[i].Back_Color = SystemColors.Control;
                m_Btns[i].ButtonClicked += new Button.MyClickDelegate(RecipeView_ButtonClicked);
                m_Btns[i].Width = 60;
                m_Btns[i].Height = 60;
                m_Btns[i].ShowSelect = false;
                m_Btns[i].Timing.AutoRepeat = false;
                m_Btns[i].Timing.Interval = 200;
                m_Btns[i].IsAlpha = false;
            }
            // Only the up and down buttons auto-repeat, so holding them keeps moving the
            // selection.
            m_Up = m_Btns[0];
            m_Up.Timing.AutoRepeat = true;
            // The bitmaps come from embedded resources. A resource name that does not match the
            // manifest yields a null stream, and the Bitmap constructor then throws.
            m_Up.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Up2.bmp"));
            m_Down = m_Btns[1];
            m_Down.Timing.AutoRepeat = true;
            m_Down.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Down2.bmp"));
            m_Edit = m_Btns[2];
            m_Edit.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Edit.bmp"));
            m_New = m_Btns[3];
            m_New.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.New.bmp"));
            m_Save = m_Btns[4];
            m_Save.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Save.bmp"));
            m_Del = m_Btns[5];
            m_Del.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Delete.bmp"));
            m_Write = m_Btns[6];
            m_Write.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.ToPLC.bmp"));
            m_Read = m_Btns[7];
            m_Read.MyBitmap = new Bitmap(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.FromPLC.bmp"));

            listView1 = new ListView();
            Controls.Add(listView1);
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            // These headers are fixed English text. AdjustColumns later rebuilds the columns with
            // the localized StrElementName and StrValue.
            listView1.Columns.Add("Element Name", ElementWidth, HorizontalAlignment.Center);
            listView1.Columns.Add("Value", ValueWidth, HorizontalAlignment.Center);
            listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);

            // A one-shot timer that hides the saving message. timer1_Tick disables it on its first
            // tick.
            timer1 = new Timer();
            timer1.Interval = 2000;
            timer1.Tick += new EventHandler(timer1_Tick);
        }

        /// <summary>
        /// Cleanup runs only when disposing and when components is non-null. Event handlers are
        /// removed before the controls and data are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (LbRecipe != null)
                {
                    LbRecipe.Dispose();
                    LbRecipe = null;
                }
                if (RecipeBox != null)
                {
                    RecipeBox.SelectedIndexChanged -= new EventHandler(RecipeBox_SelectedIndexChanged);
                    RecipeBox.Dispose();
                    RecipeBox = null;
                }
                if (RecipeNo != null)
                {
                    RecipeNo.Dispose();
                    RecipeNo = null;
                }
                if (RecordNo != null)
                {
                    RecordNo.Dispose();
                    RecordNo = null;
                }

                if (DataRecordBox != null)
                {
                    DataRecordBox.SelectedIndexChanged -= new EventHandler(DataRecordBox_SelectedIndexChanged);
                    DataRecordBox.Dispose();
                    DataRecordBox = null;
                }

                for (int i = 0; i < m_Btns.Length; i++)
                {
                    // The buttons are only unhooked here. They sit in Controls, so the base
                    // Control disposal releases them.
                    m_Btns[i].ButtonClicked -= new Button.MyClickDelegate(RecipeView_ButtonClicked);
                }

                if (listView1 != null)
                {
                    listView1.Dispose();
                    listView1 = null;
                }
                // Parent is still set at this point, so the deactivation handler added in
                // OnParentChanged can be removed from the hosting ScreenFm.
                if (Parent != null)
                {
                    ScreenFm f = Parent as ScreenFm;
                    if (f != null) f.OnDeactivated -= new ScreenFm.DeActivateDelegate(fm_OnDeactivated);
                }

                if (RecipeDataSet != null)
                {
                    RecipeDataSet.Dispose();
                    RecipeDataSet = null;
                }
                if (m_TagLst != null)
                {
                    m_TagLst.Clear();
                    m_TagLst = null;
                }

                if (m_ElementLst != null)
                {
                    m_ElementLst.Clear();
                    m_ElementLst = null;
                }
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Reads the recipe file fresh and does not touch CurRecipe. The file must exist, because
        /// OpenRecipe returns null for a missing file and the table lookup would then fail.
        /// </summary>
        public int GetDataRecordCount(string RecipeName)
        {
            DataSet RecipeDataSet = OpenRecipe(RecipeName);
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            return dtRecipeData.Rows.Count;
        }

        /// <summary>
        /// Visibility is routed through the base ControlVisible rather than the standard Control
        /// property.
        /// </summary>
        public override bool Visible
        {
            get
            {
                return ControlVisible;
            }
            set
            {
                ControlVisible = value;
            }
        }

        /// <summary>
        /// The five entries appended here must stay in this order. UpdateStrings reads index 0 as
        /// recipe, 1 as record, 2 as the number prefix, and 3 and 4 as the column headers.
        /// </summary>
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.AddRange(new string[] { strRecipe, strRecord, strNo, listView1.Columns[0].Text, listView1.Columns[1].Text });
        }
        /// <summary>
        /// Rebuilds the No labels with 1-based positions: with strNo "No." and record index 2
        /// selected, RecordNo reads "No.: 3". Layout is redone afterwards because the label texts
        /// may have changed.
        /// </summary>
        public override void UpdateStrings(List<string> StrLst)
        {
            LbRecipe.Text = StrLst[0] + ":";
            LbRecord.Text = StrLst[1] + ":";
            strNo = StrLst[2];
            StrElementName = StrLst[3];
            StrValue = StrLst[4];
            listView1.Columns[0].Text = StrElementName;
            listView1.Columns[1].Text = StrValue;
            RecipeNo.Text = strNo + ": ";
            if (RecipeBox.SelectedIndex >= 0) RecipeNo.Text += (RecipeBox.SelectedIndex + 1).ToString();
            RecordNo.Text = strNo + ": ";
            if (DataRecordBox.SelectedIndex >= 0) RecordNo.Text += (DataRecordBox.SelectedIndex + 1).ToString();

            base.UpdateStrings(StrLst);
            AdjustControls();
        }
        /// <summary>
        /// Requests the one-second scan from the base timer. When the new parent is a ScreenFm, it
        /// also subscribes to its deactivation so focus returns to the list view.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            Set_Timer(1000);
            TimerEnabled = true;
            ScreenFm f = Parent as ScreenFm;
            if (f != null)
            {
                f.OnDeactivated += new ScreenFm.DeActivateDelegate(fm_OnDeactivated);
            }
        }
        /// <summary>
        /// The Edit button edits a value only while the list view has focus, so restoring focus
        /// here makes Edit act on values again.
        /// </summary>
        private void fm_OnDeactivated()
        {
            listView1.Focus();
        }
        /// <summary>
        /// Refreshes the list view through the base UpdateListView while TimerEnabled is set, then
        /// calls Disable_Timer(1000), pairing with the Set_Timer(1000) in OnParentChanged.
        /// </summary>
        public override void Scan_1s()
        {
            if (TimerEnabled) UpdateListView(listView1);
            Disable_Timer(1000);
        }


        /// <summary>
        /// Computes every child position from the control's size. Label height comes from measuring
        /// "123" in the current font, and b is the 80-pixel width of each No label. For example,
        /// with Width 400 each dropdown starts at x 10, is 300 wide, and its No label sits at x
        /// 310.
        /// </summary>
        private void AdjustControls()
        {
            Graphics g = CreateGraphics();
            SizeF size = g.MeasureString("123", Font);
            g.Dispose();
            int left = 10;
            int top = 1;
            int width = Width - 20;
            int b = 80;

            LbRecipe.Top = top;
            LbRecipe.Left = left;
            LbRecipe.Width = width;
            LbRecipe.Height = (int)size.Height;

            RecipeBox.Left = left;
            RecipeBox.Top = LbRecipe.Bottom;
            RecipeBox.Width = width - b;
            RecipeNo.Width = b;
            RecipeNo.Height = RecipeBox.Height;
            RecipeNo.Left = RecipeBox.Right;

            LbRecord.Left = left;
            LbRecord.Width = width;
            LbRecord.Top = RecipeBox.Bottom;
            LbRecord.Height = (int)size.Height;

            DataRecordBox.Left = left;
            DataRecordBox.Width = width - b;
            DataRecordBox.Top = LbRecord.Bottom;
            RecordNo.Width = b;
            RecordNo.Height = DataRecordBox.Height;
            RecordNo.Left = DataRecordBox.Right;

            // The second pass places the No labels' tops, which the first pass left unset, and
            // reapplies the vertical chain from the recipe label down.
            RecipeBox.Top = LbRecipe.Bottom;
            RecipeNo.Top = RecipeBox.Top;
            LbRecord.Top = RecipeBox.Bottom;
            DataRecordBox.Top = LbRecord.Bottom;
            RecordNo.Top = DataRecordBox.Top;

            int t = DataRecordBox.Bottom;

            top = t + 5;
            int right = ClientRectangle.Right - 2;
            int bottom = ClientRectangle.Bottom - 2;
            // For example, with ClientRectangle.Right 400 and 60-pixel buttons, right is 398 and
            // buttons 0 to 2 have Left 338. Buttons 3 to 7 run rightward from x 10 at the bottom
            // edge.
            for (int i = 0; i < m_Btns.Length; i++)
            {
                if (i < 3)
                {
                    m_Btns[i].Left = right - m_Btns[i].Width;
                    if (i == 0) m_Btns[i].Top = top;
                    else m_Btns[i].Top = m_Btns[i - 1].Bottom;
                }
                else
                {
                    m_Btns[i].Top = bottom - m_Btns[i].Height;
                    if (i == 3) m_Btns[i].Left = 10;
                    else m_Btns[i].Left = m_Btns[i - 1].Right;
                }
            }
            // The list view fills the space left of the button column and above the button row,
            // keeping 5-pixel gaps. In the example above its width is 338 - 10 - 5 = 323. With
            // hidden function keys the buttons are 0x0, so it reaches nearly to the edges.
            listView1.Location = new Point(left, top);
            listView1.Width = m_Btns[0].Left - left - 5;
            listView1.Height = m_Btns[3].Top - top - 5;
        }
        /// <summary>
        /// Does no relayout. Positions are recomputed only by AdjustControls, which runs from
        /// PropertiesInited and UpdateStrings.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        /// <summary>
        /// Assigning Recipe to itself reruns its setter, so the recipe named by the designer
        /// properties is loaded once they are all set. An empty name is ignored by the setter.
        /// </summary>
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            Recipe = Recipe;
            ScreenFm f = Parent as ScreenFm;
            if (f != null) f.OnActivated += new ScreenFm.ActivateDelegate(fm_OnActivated);
            AdjustControls();
        }

        /// <summary>
        /// Reloads the recipe file each time the hosting screen is activated, keeping the selected
        /// record position where it is still valid.
        /// </summary>
        private void fm_OnActivated()
        {
            UpdateData();
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Scrolls so the selected element stays in view after Up and Down move the selection.
            if (listView1.Items.Count > 0) listView1.EnsureVisible(TagIdx);
        }

        /// <summary>
        /// The save prompt runs before Recipe changes, so SaveRecipe still writes the pending edits
        /// of CurRecipe to the old recipe's file.
        /// </summary>
        private void RecipeBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (RecipeBox.SelectedIndex < 0) return;
            if (m_Modified)
            {
                if (GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("SaveRecipeChangeMsg"), "", MessageBoxButtons.YesNo) == DialogResult.Yes) SaveRecipe(CurRecipe);
                m_Modified = false;
            }
            Recipe = (RecipeBox.Items[RecipeBox.SelectedIndex]).ToString();
            RecipeNo.Text = "No: " + (RecipeBox.SelectedIndex + 1).ToString();
        }

        /// <summary>
        /// The SelIdx setter loads the chosen record into the list view and resets the element
        /// selection. Focus is kept here so that Edit then renames the record.
        /// </summary>
        private void DataRecordBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelIdx = DataRecordBox.SelectedIndex;
            RecordNo.Text = "No: " + (DataRecordBox.SelectedIndex + 1).ToString();
            DataRecordBox.Focus();
        }

        /// <summary>
        /// Every button except Up and Down must pass CheckSecurity first. The save that Write
        /// triggers re-enters this handler, so it is checked again there.
        /// </summary>
        private void RecipeView_ButtonClicked(Control sender)
        {
            Button b = sender as Button;
            if (b == null) return;
            if (b == m_Edit || b == m_New || b == m_Save || b == m_Del || b == m_Write || b == m_Read)
            {
                if (!CheckSecurity()) return;
            }
            if (b == m_Up) TagIdx -= 1;
            else if (b == m_Down) TagIdx += 1;
            else if (b == m_Edit)
            {
                if (listView1.Focused)
                {
                    if (DataRecordBox.Items.Count > 0 && listView1.Items.Count > 0)
                    {
                        string sname = listView1.Items[TagIdx].Text;
                        int idx = GlobalFunctions.GetTagIndex(m_TagLst[TagIdx]);
                        TagData Tg = DataStore.GlobalFunctions.Tags[idx];
                        // Tags whose m_Type is 11 are edited in the shared text dialog; any other
                        // type uses the shared numeric dialog. Both read and write the value as a
                        // string through GetTagData and SetTagData.
                        if (Tg.m_Type == 11)
                        {
                            if (GlobalFunctions.TextDlg == null) GlobalFunctions.TextDlg = new SetTextDlg();
                            SetTextDlg TextDlg = GlobalFunctions.TextDlg;
                            TextDlg.DlgPos = TextAlignment.MiddleCenter;
                            TextDlg.Text = sname;
                            TextDlg.Result = GetTagData(CurRecipe, (DataRecordBox.Items[SelIdx]).ToString(), sname);
                            if (TextDlg.ShowDialog() == DialogResult.OK) SetTagData(CurRecipe, (DataRecordBox.Items[SelIdx]).ToString(), sname, TextDlg.Result);
                        }
                        else
                        {
                            NumericDlg numDlg = GlobalFunctions.NumDlg;
                            numDlg.DlgPos = TextAlignment.MiddleCenter;
                            numDlg.Text = sname;
                            numDlg.Result = GetTagData(CurRecipe, (DataRecordBox.Items[SelIdx]).ToString(), sname);
                            if (numDlg.ShowDialog() == DialogResult.OK) SetTagData(CurRecipe, (DataRecordBox.Items[SelIdx]).ToString(), sname, numDlg.Result);
                        }
                        listView1.Focus();
                    }
                }
                else if(DataRecordBox.Focused) EditDataRecord();
            }
            else if (b == m_Read)
            {
                // Only the recipe and record names are handed to the system function. The transfer
                // itself happens outside this control.
                if (DataRecordBox.Items.Count > 0) GlobalFunctions.CallSysFunc(this, "ReadRecipefromTag", RecipeBox.Text, DataRecordBox.Text);
            }
            else if (b == m_Write)
            {
                if (DataRecordBox.Items.Count > 0)
                {
                    // Saving first puts any pending edits into the recipe file before
                    // WriteRecipetoTag is called with the names.
                    if (m_Modified) RecipeView_ButtonClicked(m_Save);
                    GlobalFunctions.CallSysFunc(this, "WriteRecipetoTag", RecipeBox.Text, DataRecordBox.Text);
                }
            }
            else if (b == m_New)
            {
                if (RecipeBox.Items.Count > 0) NewDataRecord(CurRecipe);
            }
            else if (b == m_Save)
            {
                if (RecipeBox.Items.Count > 0) SaveRecipe(CurRecipe);
            }
            else if (b == m_Del)
            {
                // Deletion needs a selected record and a Yes answer to the confirmation message.
                if (DataRecordBox.Items.Count <= 0 || SelIdx < 0) return;
                if (GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("DeleteRecordMsg"), "", MessageBoxButtons.YesNo) == DialogResult.Yes) DeleteDataRecord(CurRecipe, (DataRecordBox.Items[SelIdx]).ToString());
            }
        }

        /// <summary>
        /// Routes a key to the same click path as the matching button, so the security checks and
        /// focus rules apply unchanged. A value outside the enum does nothing.
        /// </summary>
        public void PressFuncKey(KeyFuncs Func)
        {
            Control c = null;
            switch (Func)
            {
                case KeyFuncs.NewRecord:
                    c = m_New;
                    break;
                case KeyFuncs.SaveRecipe:
                    c = m_Save;
                    break;
                case KeyFuncs.DeleteRecord:
                    c = m_Del;
                    break;
                case KeyFuncs.WriteToPLC:
                    c = m_Write;
                    break;
                case KeyFuncs.ReadFromPLC:
                    c = m_Read;
                    break;
                case KeyFuncs.EditElement:
                    c = m_Edit;
                    break;
                case KeyFuncs.UpKey:
                    c = m_Up;
                    break;
                case KeyFuncs.DownKey:
                    c = m_Down;
                    break;
            }
            if (c != null) RecipeView_ButtonClicked(c);
        }

        /// <summary>
        /// DataTable.Select filters quote strings with single quotes, so each embedded quote is
        /// doubled: a record named A'B becomes A''B inside the filter. A null value is returned
        /// unchanged.
        /// </summary>
        private static string QuoteFilterValue(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the first row whose Name matches, or null when none does. Callers that call
        /// members on the result need the record to exist.
        /// </summary>
        private DataRow GetDataRow(DataSet RecipeDataSet, string RecordName)
        {
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            string sqlStr = "Name = '" + QuoteFilterValue(RecordName) + "'";
            DataRow[] dataRow = dtRecipeData.Select(sqlStr);
            if (dataRow.Length == 0) return null;
            return dataRow[0];
        }

        /// <summary>
        /// Relies on m_TagLst and m_ElementLst having been filled by UpdateRecipe for this recipe.
        /// Each element's stored value is parsed as a double and written to the matching tag index
        /// through the WriteTag system function. The record must exist and every value must parse,
        /// or the loop throws.
        /// </summary>
        private void WriteRecipeToTag(DataSet RecipeDataSet, string RecordName)
        {
            DataRow dataRow = GetDataRow(RecipeDataSet, RecordName);
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            int idx = 0;
            double val = 0;
            for (int i = 0; i < m_TagLst.Count; i++)
            {
                val = Double.Parse(dataRow[m_ElementLst[i]].ToString());
                GlobalFunctions.CallSysFunc(this, "WriteTag", GlobalFunctions.GetTagIndex(m_TagLst[i]), val);
            }
        }

        /// <summary>
        /// Copies the current value of each element's tag into the record's column, rebuilds the
        /// list view from the updated row and marks the recipe modified. It does not save.
        /// </summary>
        private void ReadRecipeFromTag(DataSet RecipeDataSet, string RecordName)
        {
            DataRow dataRow = GetDataRow(RecipeDataSet, RecordName);
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            int idx = 0;
            double val = 0;
            for (int i = 0; i < m_TagLst.Count; i++)
            {
                idx = GlobalFunctions.GetTagIndex(m_TagLst[i]);
                dataRow[m_ElementLst[i]] = GlobalFunctions.GetBindingValues(this, idx);
            }
            UpdateRecipe(RecipeDataSet, RecordName);
            m_Modified = true;
        }
        /// <summary>
        /// Application.DoEvents lets the message dialog paint before the blocking WriteXml call
        /// that follows in SaveRecipe. The timer then hides it two seconds later.
        /// </summary>
        private void ShowDlg()
        {
            dlg.ChangeText(LanguageTool.LangFuncs.GetString("SavingRecipeMsg"));
            dlg.Show();
            Application.DoEvents();
            timer1.Enabled = true;            
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            dlg.HideDlg();
        }

        /// <summary>
        /// Writes to the file named by the current Recipe and includes the schema, so column types
        /// survive the next ReadXml. AcceptChanges and the cleared flag mark the data as saved, and
        /// ProfileView controls are asked to refresh.
        /// </summary>
        private void SaveRecipe(DataSet RecipeDataSet)
        {
            if (RecipeDataSet == null) return;
            string FilePath = CurDir + @"\Recipe\" + Recipe + ".Rcp";
            ShowDlg();
            RecipeDataSet.WriteXml(FilePath, XmlWriteMode.WriteSchema);
            RecipeDataSet.AcceptChanges();
            m_Modified = false;
            GlobalFunctions.CallSysFunc(this, "RefreshControl", "ProfileView", -1);
        }

        /// <summary>
        /// AcceptChanges after Delete removes the row from the table. GetDataRecords then refills
        /// the dropdown and selects the first record. The named record must exist.
        /// </summary>
        private void DeleteDataRecord(DataSet RecipeDataSet, string RecordName)
        {
            GetDataRow(RecipeDataSet, RecordName).Delete();
            RecipeDataSet.AcceptChanges();
            m_Modified = true;
            GetDataRecords(RecipeDataSet);
        }
        /// <summary>
        /// The shared dialog supplies the new name, an insert flag and a position. Every element
        /// column starts at 0. After the dropdown is rebuilt, the last entry is selected, which is
        /// the new record when it was appended rather than inserted.
        /// </summary>
        private void NewDataRecord(DataSet RecipeDataSet)
        {
            if(RecipeDataSet == null) return;
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            if (GlobalFunctions.NewRecordDlg == null) GlobalFunctions.NewRecordDlg = new NewRecordDlg();
            NewRecordDlg dlg = GlobalFunctions.NewRecordDlg;
            dlg.SetNewRecord();
            dlg.SetRecords(DataRecordBox);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string sname = dlg.NewRecord;
                int pos = dlg.Pos;
                DataRow dataRow;
                dataRow = dtRecipeData.NewRow();
                dataRow["Name"] = sname;
                for (int i = 0; i < m_ElementLst.Count; i++)
                {
                    dataRow[m_ElementLst[i]] = 0;
                }
                if (dlg.Insert) dtRecipeData.Rows.InsertAt(dataRow, pos);
                else dtRecipeData.Rows.Add(dataRow);
                GetDataRecords(RecipeDataSet);
                if (DataRecordBox.Items.Count > 0) DataRecordBox.SelectedIndex = DataRecordBox.Items.Count - 1;
                m_Modified = true;
            }
        }
        /// <summary>
        /// Renames every RecipeData row whose Name equals the selected entry, and sets m_Modified
        /// only when at least one row matched. The dropdown is rebuilt afterwards, so its selection
        /// returns to the first record.
        /// </summary>
        private void EditDataRecord()
        {
            if (DataRecordBox.Items.Count == 0) return;
            int idx = DataRecordBox.SelectedIndex;
            string oldStr = (DataRecordBox.Items[idx]).ToString();
            string newStr = "";

            if (GlobalFunctions.NewRecordDlg == null) GlobalFunctions.NewRecordDlg = new NewRecordDlg();
            NewRecordDlg dlg = GlobalFunctions.NewRecordDlg;
            dlg.SetEditRecord();
            dlg.SetRecords(DataRecordBox);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                newStr = dlg.NewRecord;
                DataTable dtRecipeData = CurRecipe.Tables["RecipeData"];

                for (int i = 0; i < dtRecipeData.Rows.Count; i++)
                {
                    if (((DataRow)dtRecipeData.Rows[i])["Name"].ToString() == oldStr)
                    {
                        dtRecipeData.Rows[i]["Name"] = newStr;
                        m_Modified = true;
                    }
                }

                GetDataRecords(CurRecipe);                
            }
            DataRecordBox.Focus();
        }

        /// <summary>
        /// Rebuilding the columns here applies the current widths and the localized headers after
        /// the base initialization.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            AdjustColumns();
        }
        /// <summary>
        /// Clears and re-adds both columns. Any existing list items keep their data and show under
        /// the new headers.
        /// </summary>
        private void AdjustColumns()
        {
            listView1.Columns.Clear();
            listView1.Columns.Add(StrElementName, ElementWidth, HorizontalAlignment.Center);
            listView1.Columns.Add(StrValue, ValueWidth, HorizontalAlignment.Center);
        }
        public int ElementWidth
        {
            get
            {
                return m_ElementWidth;
            }
            set
            {
                m_ElementWidth = value;
            }
        }
        public int ValueWidth
        {
            get
            {
                return m_ValueWidth;
            }
            set
            {
                m_ValueWidth = value;
            }
        }

        /// <summary>
        /// The getter is the dropdown's index, or -1 when nothing is selected. The setter does not
        /// change the dropdown. It loads the record at that index into the list view and selects
        /// the first element, and it ignores out-of-range values.
        /// </summary>
        public int SelIdx
        {
            get
            {
                return DataRecordBox.SelectedIndex;
            }
            set
            {
                if (value >= 0)
                {
                    if (value < DataRecordBox.Items.Count)
                    {
                        UpdateRecipe(CurRecipe, (DataRecordBox.Items[value]).ToString());
                        TagIdx = 0;
                    }
                }
            }
        }
        public override MyFont TextFont
        {
            get
            {
                return m_Font;
            }
            set
            {
                m_Font = value;
            }
        }

        public override void CreateFont()
        {
            base.CreateFont();
            UpdateFont(Font);
        }
        /// <summary>
        /// The children take the font passed in, while the two No labels take the control's own
        /// Font property.
        /// </summary>
        private void UpdateFont(Font font)
        {
            LbRecipe.Font = font;
            RecipeBox.Font = font;
            LbRecord.Font = font;
            DataRecordBox.Font = font;
            listView1.Font = font;
            for (int i = 0; i < m_Btns.Length; i++) m_Btns[i].Font = font;
            RecipeNo.Font = Font;
            RecordNo.Font = Font;
        }

        public bool SmallButton
        {
            get
            {
                return m_SmallButton;
            }
            set
            {
                m_SmallButton = value;
                SetBtnSize();
            }
        }

        /// <summary>
        /// Hidden function keys shrink every button to 0x0; otherwise they are 40 or 60 pixels
        /// square. Positions follow only on the next AdjustControls.
        /// </summary>
        private void SetBtnSize()
        {
            for (int i = 0; i < m_Btns.Length; i++)
            {
                if (HideFunctionKey) m_Btns[i].Size = new Size(0, 0);
                else
                {
                    if (SmallButton) m_Btns[i].Size = new Size(40, 40);
                    else m_Btns[i].Size = new Size(60, 60);
                }
            }
        }

        /// <summary>
        /// An empty name is ignored. When the recipe file is missing, CurRecipe becomes null and
        /// GetDataRecords leaves the record dropdown unchanged. Otherwise the first record is
        /// loaded and the first element is selected.
        /// </summary>
        public string Recipe
        {
            get
            {
                return m_Recipe;
            }
            set
            {
                if (value == "") return;
                m_Recipe = value;
                RecipeBox.Text = value;
                CurRecipe = OpenRecipe(m_Recipe);
                GetDataRecords(CurRecipe);
                if (CurRecipe != null) TagIdx = 0;
            }
        }
        /// <summary>
        /// Enables or disables the recipe dropdown at run time only, so the designer still shows it
        /// enabled.
        /// </summary>
        public bool AllowChange
        {
            get
            {
                return m_AllowChange;
            }
            set
            {
                m_AllowChange = value;
                if (!IsDesignMode) RecipeBox.Enabled = m_AllowChange;
            }
        }
        /// <summary>
        /// Resizes the buttons only when the value actually changes.
        /// </summary>
        public bool HideFunctionKey
        {
            get
            {
                return m_HideFunctionKey;
            }
            set
            {
                if (m_HideFunctionKey == value) return;
                m_HideFunctionKey = value;
                SetBtnSize();
            }
        }
        /// <summary>
        /// Fixed3D is stored as None, so only None and FixedSingle remain. OnPaint draws a
        /// one-pixel black frame for anything other than None.
        /// </summary>
        public System.Windows.Forms.BorderStyle BorderStyle
        {
            get
            {
                return m_BorderStyle;
            }
            set
            {
                if (value == System.Windows.Forms.BorderStyle.Fixed3D) value = System.Windows.Forms.BorderStyle.None;
                if (m_BorderStyle != value)
                {
                    m_BorderStyle = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Refills the dropdown from RecipeData in row order and selects index 0. Through
        /// DataRecordBox_SelectedIndexChanged, that loads the first record into the list view. A
        /// recipe with no records clears the list view, and a null DataSet changes nothing.
        /// </summary>
        private void GetDataRecords(DataSet RecipeDataSet)
        {
            if (RecipeDataSet != null)
            {
                DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
                DataRecordBox.Items.Clear();
                for (int i = 0; i < dtRecipeData.Rows.Count; i++)
                {
                    DataRecordBox.Items.Add(((DataRow)dtRecipeData.Rows[i])["Name"].ToString());
                }
                if (DataRecordBox.Items.Count > 0) DataRecordBox.SelectedIndex = 0;
                else listView1.Items.Clear();
            }
        }
        /// <summary>
        /// Returns a new DataSet read from the recipe file, or null when the file is missing. The
        /// caller owns the result.
        /// </summary>
        private DataSet OpenRecipe(string Recipe)
        {
            DataSet CurRecipe = null;
            string FilePath = CurDir + @"\Recipe\" + Recipe + ".Rcp";
            if (System.IO.File.Exists(FilePath))
            {
                CurRecipe = new DataSet();
                CurRecipe.ReadXml(FilePath);
            }
            return CurRecipe;
        }
        /// <summary>
        /// The getter is the first selected row, or 0 when none is selected. The setter clamps to
        /// the list: with 5 items, 7 selects row 4 and -1 selects row 0, so Up on the first row
        /// stays there. The selection change also focuses the list view, which makes Edit act on
        /// values.
        /// </summary>
        public int TagIdx
        {
            get
            {
                if(listView1.SelectedIndices.Count == 0) return 0;
                return listView1.SelectedIndices[0];
            }
            set
            {
                if (value >= 0 && value < m_TagLst.Count)
                {
                    m_TagIdx = value;
                }
                int idx = value;
                if(idx < 0) idx = 0;
                else if(idx >= listView1.Items.Count) idx = listView1.Items.Count - 1;
                if (listView1.Items.Count > 0)
                {
                    listView1.SelectedItems.Clear();
                    listView1.Items[idx].Selected = true;
                    listView1.Focus();
                    listView1.Invalidate();
                }
            }
        }
        /// <summary>
        /// Reloads from disk and restores the record position when the reload still has that many
        /// records. For example, index 3 with only 2 records stays on the first record that
        /// GetDataRecords selected, and an index of -1 clears the selection.
        /// </summary>
        public void UpdateData()
        {
            int idx = DataRecordBox.SelectedIndex;
            CurRecipe = OpenRecipe(Recipe);
            GetDataRecords(CurRecipe);
            if (idx < DataRecordBox.Items.Count) DataRecordBox.SelectedIndex = idx;
        }

        /// <summary>
        /// Rebuilds the list view and both parallel lists from RecipeElement, taking each value
        /// from the matching column of the named record. The name of every RecipeElement row must
        /// exist as a RecipeData column. A record that is not found leaves everything unchanged.
        /// </summary>
        private void UpdateRecipe(DataSet RecipeDataSet, string DataName)
        {
            if (RecipeDataSet == null) return;
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            string sqlStr = "Name = '" + QuoteFilterValue(DataName) + "'";
            DataRow[] dataRow = dtRecipeData.Select(sqlStr);
            if (dataRow.Length == 0) return;
            DataRow curDataRow = dataRow[0];
            listView1.Items.Clear();
            m_TagLst.Clear();
            m_ElementLst.Clear();
            for (int i = 0; i < dtRecipeElement.Rows.Count; i++)
            {
                string sTag = (dtRecipeElement.Rows[i]["Tag"]).ToString();
                m_TagLst.Add(sTag);

                string sEle = (dtRecipeElement.Rows[i]["Name"]).ToString();
                m_ElementLst.Add(sEle);
                
                ListViewItem item = new ListViewItem(sEle);
                item.SubItems.Add((curDataRow[sEle]).ToString());
                listView1.Items.Add(item);
            }
        }

        /// <summary>
        /// Returns the tag indexes in RecipeElement row order, the same order UpdateRecipe uses for
        /// m_TagLst.
        /// </summary>
        public static List<int> GetRecipeTags(DataSet RecipeDataSet)
        {
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            List<int> tagLst = new List<int>();
            for (int i = 0; i < dtRecipeElement.Rows.Count; i++)
                tagLst.Add(GlobalFunctions.GetTagIndex((dtRecipeElement.Rows[i]["Tag"]).ToString()));
            return tagLst;
        }

        /// <summary>
        /// Disposes the previously held DataSet before reading the new one. A missing file makes
        /// ReadXml throw.
        /// </summary>
        private DataSet GetRecipe(string Recipe)
        {
            if (RecipeDataSet != null) RecipeDataSet.Dispose();
            RecipeDataSet = new DataSet();
            RecipeDataSet.ReadXml(CurDir + @"\Recipe\" + Recipe + ".Rcp");
            return RecipeDataSet;
        }

        private DataRowCollection GetRecipeRecords(DataSet RecipeDataSet)
        {
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            return dtRecipeData.Rows;
        }

        /// <summary>
        /// Returns the element's stored value as text, or "0" when the record is not found.
        /// </summary>
        private string GetTagData(DataSet RecipeDataSet, string RecordName, string ElementName)
        {
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            string sqlStr = "Name = '" + QuoteFilterValue(RecordName) + "'";
            DataRow[] dataRow = dtRecipeData.Select(sqlStr);
            if (dataRow.Length == 0) return "0";
            DataRow curDataRow = dataRow[0];
            return (curDataRow[ElementName]).ToString();
        }

        /// <summary>
        /// Marks the recipe modified only when the new text differs from the stored one, and stores
        /// the value as a string. UpdateRecipe clears the list view, so the element selection is
        /// saved first and restored afterwards.
        /// </summary>
        private void SetTagData(DataSet RecipeDataSet, string RecordName, string ElementName, string Value)
        {
            DataTable dtRecipeElement = RecipeDataSet.Tables["RecipeElement"];
            DataTable dtRecipeData = RecipeDataSet.Tables["RecipeData"];
            string sqlStr = "Name = '" + QuoteFilterValue(RecordName) + "'";
            DataRow[] dataRow = dtRecipeData.Select(sqlStr);
            if (dataRow.Length == 0) return;
            DataRow curDataRow = dataRow[0];
            m_Modified = m_Modified || (curDataRow[ElementName]).ToString() != Value.ToString();
            curDataRow[ElementName] = Value.ToString();
            int idx = TagIdx;
            UpdateRecipe(RecipeDataSet, RecordName);
            TagIdx = idx;
        }

        /// <summary>
        /// The frame is drawn before the base painting runs.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            if (BorderStyle != System.Windows.Forms.BorderStyle.None) pe.Graphics.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1f), new Rectangle(0, 0, Width - 1, Height - 1));
            base.OnPaint(pe);
        }
    }
}
