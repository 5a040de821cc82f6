using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataStore;
using LanguageTool;

namespace ControlsLib
{
    /// <summary>
    /// Lists GlobalFunctions.Users by user ID and security level. Up and down move the selection.
    /// Edit, new and delete pass through CheckSecurity.
    /// </summary>
    public class UserView : ControlsLib.BcFontBase
    {
        private ListView listView1;
        private Button m_Up;
        private Button m_Down;
        private Button m_Edit;
        private Button m_New;
        private Button m_Del;
        private Button[] m_Btns;
        
        private System.ComponentModel.IContainer components = null;
        bool m_Inited = false;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        bool m_SmallButton = false;
        int m_UserIdWidth = 150;
        int m_SecurityLevelWidth = 70;
        public UserView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            IsAlpha = false;

            #region Buttons
            // The array order fixes each button's role (0 up, 1 down, 2 edit, 3 new, 4 delete) and
            // its place in OnResize.
            m_Btns = new Button[5];
            for (int i = 0; i < m_Btns.Length; i++)
            {
                m_Btns[i] = new Button();
                m_Btns[i].BackColor = Color.Silver;
                this.Controls.Add(m_Btns[i]);
                m_Btns[i].ButtonClicked += new Button.MyClickDelegate(
                    UserView_ButtonClicked);
                m_Btns[i].Width = 60;
                m_Btns[i].Height = 60;
                m_Btns[i].ShowSelect = false;
                m_Btns[i].Timing.AutoRepeat = false;
                m_Btns[i].Timing.Interval = 200;
                m_Btns[i].IsAlpha = false;
            }
            
            
            m_Up = m_Btns[0];
            // Only up and down auto-repeat while held, so holding one of them scrolls through the
            // list.
            m_Up.Timing.AutoRepeat = true;
            m_Up.MyBitmap = new Bitmap(
                System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "ControlsLib.Up2.bmp"));
            m_Down = m_Btns[1];
            m_Down.Timing.AutoRepeat = true;
            m_Down.MyBitmap = new Bitmap(
                System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "ControlsLib.Down2.bmp"));

            m_Edit = m_Btns[2];
            m_Edit.MyBitmap = new Bitmap(
                System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "ControlsLib.Edit.bmp"));
            m_New = m_Btns[3];
            m_New.MyBitmap = new Bitmap(
                System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "ControlsLib.New.bmp"));
            m_Del = m_Btns[4];
            m_Del.MyBitmap = new Bitmap(
                System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "ControlsLib.Delete.bmp"));
            #endregion

            #region ListView
            listView1 = new ListView();
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.Columns.Add("UserID", UserIdWidth, HorizontalAlignment.Center);
            listView1.Columns.Add("SecurityLevel", SecurityLevelWidth, HorizontalAlignment.Center);

            this.Controls.Add(listView1);
            listView1.SelectedIndexChanged += new EventHandler(listView1_SelectedIndexChanged);
            
            SecurityLevel = 9;
            #endregion
        }

        #region Windows.Forms.UserControl
        /// <summary>
        /// Visibility goes to ControlVisible, not to the Windows Forms property.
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
        public override void InitStringList()
        {
            base.InitStringList();
            m_StringList.AddRange(new string[] {
                listView1.Columns[0].Text, listView1.Columns[1].Text});
        }

        public override void UpdateStrings(List<string> StrLst)
        {
            listView1.Columns[0].Text = StrLst[0];
            listView1.Columns[1].Text = StrLst[1];
            base.UpdateStrings(StrLst);
        }
        #endregion


        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The timer starts once the control has a parent. Scan_1s fills the list on the first
            // tick and then turns the timer off, so this is a one-shot delayed load.
            Set_Timer(1000);
            TimerEnabled = true;
        }

        #region 1s Interval

        public override void Scan_1s()
        {
            if (TimerEnabled)
                UpdateListView(listView1);
            Disable_Timer(1000);
        }

        #endregion

        #region Layout

        public override void InitialControl()
        {
            // The list is filled before m_Inited is set, so this first fill does not save the
            // configuration file.
            UpdateUserList(DataStore.GlobalFunctions.Users);
            m_Inited = true;
        }

        public bool SmallButton
        {
            get { return m_SmallButton; }
            set
            {
                m_SmallButton = value;
                SetBtnSize();
            }
        }

        void SetBtnSize()
        {
            // Only sizes change here. Positions follow on the next OnResize.
            for (int i = 0; i < m_Btns.Length; i++)
            {
                if (SmallButton)
                    m_Btns[i].Size = new Size(40, 40);
                else m_Btns[i].Size = new Size(60, 60);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Example with Width 400, Height 300 and 60-pixel buttons: up, down and edit sit at x
            // 340 and y 0, 60 and 120. New sits at x 0 and delete at x 60, both at y 240. The list
            // fills the area left of and above them.
            int Left = Width - m_Btns[0].Width;
            int Top = 0;
            for (int i = 0; i < m_Btns.Length; i++)
            {
                if (i < 3)
                {
                    m_Btns[i].Left = Left;
                    m_Btns[i].Top = Top;
                    Top += m_Btns[i].Height;
                }
                else
                {
                    Top = Height - m_Btns[i].Height;
                    m_Btns[i].Top = Top;
                    Left = m_Btns[i].Width * (i - 3);
                    m_Btns[i].Left = Left;
                }
            }
            listView1.Location = new Point(0, 0);
            listView1.Width = m_Up.Left;
            listView1.Height = m_Del.Top;
        }

        public int UserIdWidth
        {
            get { return m_UserIdWidth; }
            set
            {
                m_UserIdWidth = value;
            }
        }

        public int SecurityLevelWidth
        {
            get { return m_SecurityLevelWidth; }
            set
            {
                m_SecurityLevelWidth = value;
            }
        }

        int m_UserIdx = 0;
        public int UserIdx
        {
            get
            {
                // With nothing selected this reads 0. Up then asks for -1, which the setter clamps
                // to 0, and down asks for 1.
                if (listView1.SelectedIndices.Count == 0) return 0;
                else
                    return listView1.SelectedIndices[0];
            }
            set
            {
                if (value >= 0 && value < listView1.Items.Count)
                {
                    m_UserIdx = value;
                }
                // Out-of-range requests are clamped, e.g. 3 items and value 5 give 2, and -1 gives
                // 0.
                int idx = value;
                if (idx < 0) idx = 0;
                else
                    if (idx >= listView1.Items.Count)
                        idx = listView1.Items.Count - 1;
                // An empty list selects nothing.
                if(listView1.Items.Count > 0){
                    foreach (ListViewItem item in listView1.Items)
                        item.Selected = false;
                    listView1.Items[idx].Selected = true;
                    listView1.Focus();
                    listView1.Invalidate();
                }
            }
        }

        public int SelIdx
        {
            get
            {
                if (listView1.SelectedIndices.Count > 0)
                    return listView1.SelectedIndices[0];
                else return -1;
            }
            set
            {
                // Out-of-range values are ignored, so restoring -1 leaves nothing selected.
                if (!(value < 0 || value >= listView1.Items.Count))
                    listView1.Items[value].Selected = true;
            }
        }

        #endregion
        
        #region User Function
        void UpdateUserList(SecurityData[] Users)
        {
            // A null or empty array leaves both the list and the configuration unchanged.
            if (Users == null) return;
            if (Users.Length == 0) return;
            listView1.Columns.Clear();
            listView1.Columns.Add("UserID", UserIdWidth, HorizontalAlignment.Center);
            listView1.Columns.Add("SecurityLevel", SecurityLevelWidth, HorizontalAlignment.Center);
            string Name = "";
            string SecurityLevel = "";
            // The selection is read before Items.Clear and restored by position after the refill.
            int SelectedIdx = SelIdx;
            listView1.Items.Clear();
            for (int i = 0; i < Users.Length; i++)
            {
                Name = Users[i].m_User;
                SecurityLevel = Users[i].m_SecurityLevel.ToString();
                ListViewItem item = new ListViewItem(Name);
                item.SubItems.Add(SecurityLevel);
                listView1.Items.Add(item);
            }
            SelIdx = SelectedIdx;
            // Saving happens only after the first load. The header count is taken from the current
            // Users array before SaveCfgFile.
            if (!m_Inited)
                return;
            DataStore.GlobalFunctions.Header.SecurityDataCnt = DataStore.GlobalFunctions.Users.Length;
            DataStore.GlobalFunctions.SaveCfgFile(CurDir);
        }
        void UserView_ButtonClicked(Control sender)
        {
            Button Btn = sender as Button;
            // The security check runs before the null test. Up and down need no security level.
            if ((Btn == m_Edit || Btn == m_New || Btn == m_Del))
            {
                if (!CheckSecurity())
                    return;
            }
            if (Btn == null) return;
            if (Btn == m_Up) UserIdx--;
            else
                if (Btn == m_Down) UserIdx++;
                else
                    if (Btn == m_Edit)
                    {
                        if (listView1.SelectedIndices.Count > 0)
                            EditUser(DataStore.GlobalFunctions.Users, listView1.SelectedIndices[0]);
                    }
                    else
                        if (Btn == m_New)
                        {
                            NewUser();
                        }
                        else
                            if (Btn == m_Del)
                            {
                                if (listView1.SelectedIndices.Count > 0)
                                    RemoveUser(
                                        listView1.SelectedIndices[0]);
                            }
        }
        
        void EditUser(SecurityData[] Users, int SelIdx)
        {
            // One dialog instance is shared through GlobalFunctions.UserDlg and reused, so SetUser
            // must reset it every time.
            if (GlobalFunctions.UserDlg == null)
                GlobalFunctions.UserDlg = new UserDlg();
            UserDlg Dlg = GlobalFunctions.UserDlg;
            Dlg.Text = "Edit User";
            SecurityData UserCfg = Users[SelIdx];
            // Passing SelIdx keeps this user out of the name-conflict check and locks the level of
            // user 0.
            Dlg.SetUser(UserCfg.m_User, UserCfg.m_SecurityLevel, SelIdx);
            if (Dlg.ShowDialog() == DialogResult.OK)
            {
                UserCfg.m_User = Dlg.UserName;
                UserCfg.m_SecurityLevel = (short)Dlg.UserLevel;
                UpdateUserList(Users);
            }
        }

        void NewUser()
        {
            // The entry comes from GlobalFunctions.NewUser before the dialog opens. Null means
            // none was created, and Cancel backs it out with DeleteNewUser.
            SecurityData User = DataStore.GlobalFunctions.NewUser();
            if (User == null) return;
            if (GlobalFunctions.UserDlg == null)
                GlobalFunctions.UserDlg = new UserDlg();
            UserDlg Dlg = GlobalFunctions.UserDlg;
            Dlg.Text = "New User";
            // GetNewName sets the dialog's index to -1 so every existing name counts as a
            // conflict. A new user starts at level 1.
            Dlg.SetUser(Dlg.GetNewName(), 1);
            if (Dlg.ShowDialog() == DialogResult.OK)
            {
                User.m_User = Dlg.UserName;
                User.m_SecurityLevel = (short)Dlg.UserLevel;
                UpdateUserList(DataStore.GlobalFunctions.Users);
            }
            else DataStore.GlobalFunctions.DeleteNewUser();
        }

        void RemoveUser(int SelIdx)
        {
            // The first user can never be removed; only a message is shown.
            if (SelIdx == 0)
            {
                GlobalFunctions.ShowMsg(LangFuncs.GetString("RemoveFirstUserMsg"), "", MessageBoxButtons.OK);
            }
            else
            {
                if (GlobalFunctions.ShowMsg(LangFuncs.GetString("RemoveUserMsg"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DataStore.GlobalFunctions.RemoveUser(ref DataStore.GlobalFunctions.Users, SelIdx);
                    UpdateUserList(DataStore.GlobalFunctions.Users);
                }
            } 
        }
        #endregion

        #region Mouse

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #endregion

        #region Update Font

        public override MyFont TextFont
        {
            get { return m_Font; }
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

        void UpdateFont(Font font)
        {
            if (listView1 == null)
                return;
            listView1.Font = font;
            for (int i = 0; i < m_Btns.Length; i++)
                m_Btns[i].Font = font;
        }
        #endregion

        #region Paint
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs pe)
        {
            pe.Graphics.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1),
                new Rectangle(0, 0, Width - 1, Height - 1));
            base.OnPaint(pe);
        }
        #endregion
    }
}
