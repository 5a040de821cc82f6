using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using LanguageTool;
using DataStore;
using System.Reflection;

namespace ControlsLib
{
    /// <summary>
    /// Ten-slot voice recorder. Slot n is stored as n.wav under the internal storage path, and
    /// recording is capped at 60 seconds. Play, record and stop go to the main form through
    /// AudioFunctions.
    /// </summary>
    public class VoiceRecorder : BcFontBase
    {
        enum Flags
        {
            SND_SYNC = 0x0000,  /* play synchronously (default) */
            SND_ASYNC = 0x0001,  /* play asynchronously */
            SND_NODEFAULT = 0x0002,  /* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,  /* pszSound points to a memory file */
            SND_LOOP = 0x0008,  /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,  /* don't stop any currently playing sound */
            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
            SND_ALIAS = 0x00010000, /* name is a registry alias */
            SND_ALIAS_ID = 0x00110000, /* alias is a predefined ID
                                            */
            SND_FILENAME = 0x00020000, /* name is file name */
            SND_RESOURCE = 0x00040004, /* name is resource name or atom */
        }

        [DllImport("CoreDll.DLL", EntryPoint = "PlaySound", CharSet = CharSet.Unicode, SetLastError = true)]
        private extern static int MobilePlaySound(string szSound, IntPtr hMod, int flags);


        private BarBox m_Bar;
        private Button[] m_Btns;
        private Button m_Prev;
        private Button m_Next;
        private Button m_Play;
        private Button m_Stop;
        private Button m_Rec;
        private Button m_PlayAll;
        private Button m_Clear;
        private Label[] StatusBars = new Label[4];
        private string m_RecordPath = "";
        private int m_Index = 0;
        private int m_Records = 10;
        private long Position = 0;
        private long Length = 0;
        private string CurFullName = "";
        private string CurFileName = "";
        private string strNoRecord = "No Record";
        private string strRecord = "Record";
        private string strPos = "Position";
        private string strLength = "Length";
        private bool m_bStop = true;
        private bool m_bRecording = false;
        private bool m_bAll = false;

        public VoiceRecorder()
        {
            InitializeComponent();
            IsAlpha = true;

            for (int i = 0; i < StatusBars.Length; i++)
            {
                StatusBars[i] = new Label();
                StatusBars[i].FontName = "Tahoma";
                StatusBars[i].FontSize = 12;
                StatusBars[i].FontStyle = FontStyle.Bold;
                Controls.Add(StatusBars[i]);
                StatusBars[i].Text = "";
                StatusBars[i].BackColor = Color.Blue;
                StatusBars[i].ForeColor = Color.White;
                StatusBars[i].Height = 30;
                StatusBars[i].IsAlpha = true;
                StatusBars[i].Decimal = 0;
                StatusBars[i].PropertiesInited();
            }
            // Box 0 shows the 1-based slot number, box 1 the position and box 3 the length. Box 2
            // stays empty and holds the progress bar.
            StatusBars[0].Text = "1";
            StatusBars[0].TextAlign = TextAlignment.MiddleCenter;
            StatusBars[1].Text = "0S";
            StatusBars[1].TextAlign = TextAlignment.MiddleCenter;
            StatusBars[3].Text = "60S";
            StatusBars[3].TextAlign = TextAlignment.MiddleCenter;

            m_Bar = new BarBox();
            Controls.Add(m_Bar);
            m_Bar.RangeLow = 0;
            m_Bar.RangeHi = 60;
            m_Bar.BorderStyle = BorderStyle.FixedSingle;
            m_Bar.Direction = BarBox.Directs.Right;
            m_Bar.Back_Color = Color.Black;
            m_Bar.Fore_Color = Color.Lime;
            m_Bar.PropertiesInited();

            m_Btns = new Button[7];
            for (int i = 0; i < m_Btns.Length; i++)
            {
                m_Btns[i] = new Button();
                m_Btns[i].ButtonClicked += new Button.MyClickDelegate(VoiceRecorder_ButtonClicked);
                m_Btns[i].Back_Color = SystemColors.Control;
                m_Btns[i].Width = 40;
                m_Btns[i].Height = 40;
                m_Btns[i].ShowSelect = false;
                m_Btns[i].Timing.AutoRepeat = false;
                m_Btns[i].Timing.Interval = 200;
                Controls.Add(m_Btns[i]);
                m_Btns[i].IsAlpha = true;
            }
            // The order in m_Btns sets the left-to-right button order in OnResize.
            m_Prev = m_Btns[0];
            m_Prev.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Previous.bmp"));
            m_Next = m_Btns[1];
            m_Next.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Next.bmp"));
            m_Play = m_Btns[2];
            m_Play.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Play.bmp"));
            m_Stop = m_Btns[3];
            m_Stop.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Stop.bmp"));
            m_Rec = m_Btns[4];
            m_Rec.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Record.bmp"));
            m_PlayAll = m_Btns[5];
            m_PlayAll.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.PlayAll.bmp"));
            m_Clear = m_Btns[6];
            m_Clear.MyBitmap = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream("ControlsLib.Delete.bmp"));
        }
        public override void InitialControl()
        {
            base.InitialControl();
            // The path must be set before Index, because the setter builds the file name from it.
            m_RecordPath = GlobalFunctions.InternalStorage;
            Index = 0;
            UpdateStatus();
        }
        void VoiceRecorder_ButtonClicked(Control sender)
        {
            Button Btn = sender as Button;
            if (Btn == null) return;
            if (!CheckSecurity()) return;
            // While recording, only Stop and Rec are handled. Rec starts a recording only when
            // nothing is playing.
            if (!m_bRecording)
            {
                if (Btn == m_Prev)
                {
                    Index--;
                    if (!m_bStop) Play(Index);
                }
                else if (Btn == m_Next)
                {
                    Index++;
                    if (!m_bStop) Play(Index);
                }
                else if (Btn == m_Play)
                {
                    Play(Index);
                }
                else if (Btn == m_PlayAll)
                {
                    PlayAll();
                }
                else if (Btn == m_Clear)
                {
                    Clear();
                }
            }
            if (Btn == m_Stop)
            {
                Stop(sender);
            }
            else if (Btn == m_Rec)
            {
                if (m_bStop)
                {
                    RecordVoice();
                }
            }
        }
        public int Index
        {
            get
            {
                return m_Index;

            }
            set
            {
                m_Index = value;
                // Any index outside 0..9 falls back to 0. Prev on the first slot stays there, and
                // Next on slot 10 wraps to the first. This bound is fixed at 10 and does not
                // follow Records.
                if (m_Index < 0 || m_Index >= 10) m_Index = 0;
                CurFileName = (m_Index + 1).ToString() + ".wav";
                CurFullName = m_RecordPath + "\\" + CurFileName;
                // While recording, Length is held at the 60-second cap rather than read from the
                // file.
                if (!m_bRecording)
                    Length = MediaFunctions.GetMediaLength(CurFullName);
                else
                    Length = 60;
                UpdateStatus();
            }
        }

        public int Records
        {
            get { return m_Records; }
            set { m_Records = value; }
        }
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The one-second scan is set up in both paths by which the control gets a parent.
            Set_Timer(1000);
        }
        public override void SetParent(ScreenFm Fm)
        {
            base.SetParent(Fm);
            Set_Timer(1000);
        }
        public override void Scan_1s()
        {
            // Scan_1s is the only driver of the tick, and TimerEnabled gates it.
            if (TimerEnabled) m_Timer_Tick();
        }
        void m_Timer_Tick()
        {
            Position++;
            // Position advances once per tick and the run ends once it passes Length. A 5-second
            // clip keeps the timer on for ticks 1 to 5 and stops on tick 6. A recording starts
            // with Length 60, so the timer ends it after about 60 ticks.
            TimerEnabled = !m_bStop && Position <= Length;
            UpdateStatus();
            if (!TimerEnabled)
            {
                Stop(null);
                // Stop(null) leaves m_bAll set, so play-all moves to the next slot until slot
                // Records - 1 has played.
                if (m_bAll)
                {
                    if (Index < Records - 1)
                    {
                        Index++;
                        Play(Index);
                    }
                    else m_bAll = false;
                }
            }
        }

        private void UpdateStatus()
        {
            StatusBars[0].Text = (Index + 1).ToString();
            StatusBars[1].Text = Position.ToString() + "S";
            StatusBars[3].Text = Length.ToString() + "S";
            m_Bar.RangeHi = Length;
            m_Bar.Value = Position;
            // When stopped, the position box shows the slot's stored length, and the bar shows
            // that length on the fixed 60-second scale. While running, the bar shows Position
            // against Length.
            if (m_bStop)
            {
                StatusBars[1].Text = Length.ToString() + "S";
                StatusBars[3].Text = "60S";
                m_Bar.RangeHi = 60;
                m_Bar.Value = Length;
            }
            m_Bar.Refresh();
        }

        private void Play(int index)
        {
            if (index < 0 || m_bRecording) return;
            Position = 0;
            m_bStop = false;
            TimerEnabled = true;
            // Plays CurFileName, which the Index setter keeps matched to Index. The argument is
            // only checked for being negative.
            AudioFunctions.PlaySound(CurFileName);
        }
        private void RecordVoice()
        {
            m_bRecording = true;
            Position = 0;
            Length = 60;
            m_bStop = false;
            string FileName = m_RecordPath + "\\" + (Index + 1).ToString() + ".wav";
            // Any existing recording in this slot is removed before the new one starts.
            if (File.Exists(FileName))
                File.Delete(FileName);
            // The timer runs only if the start call reports success. When the main form has no
            // recording method, this returns true.
            TimerEnabled = AudioFunctions.StartVoiceRecord((Index + 1).ToString() + ".wav");
        }

        private void Stop(Control Sender)
        {
            if (m_bRecording)
            {
                m_bRecording = false;
                AudioFunctions.StopVoiceRecord();
                // Re-assigning Index reruns the setter now that m_bRecording is false. The setter
                // reads the new file's length and refreshes the status.
                Index = Index;
            }
            else AudioFunctions.StopSound();
            m_bStop = true;
            Position = 0;
            UpdateStatus();
            // Only a button press (non-null sender) cancels play-all. Stops from the timer keep
            // the sequence going.
            if (Sender != null) m_bAll = false;
        }
        private void PlayAll()
        {
            if (m_bRecording) return;
            m_bAll = true;
            Index = 0;
            Play(Index);
        }
        private void Clear()
        {
            if (GlobalFunctions.ShowMsg(LanguageTool.LangFuncs.GetString("DeleteRecordMsg"), "", System.Windows.Forms.MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string FileName = m_RecordPath + "\\" + (Index + 1).ToString() + ".wav";
                if (File.Exists(FileName))
                    File.Delete(FileName);
                // Reruns the Index setter so Length and the display reflect the deleted file.
                Index = Index;
            }
        }

        public override MyFont TextFont
        {
            set
            {
                m_Font = value;
            }
            get { return m_Font; }
        }

        public override void CreateFont()
        {
            base.CreateFont();
            UpdateFont(Font);
        }

        void UpdateFont(Font font)
        {
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            int height = 40;
            // Box height leaves room for the button row and two 10-pixel gaps. For example, height
            // 120 gives 120 - 40 - 20 = 60.
            int th = Height - m_Btns[0].Height-10-10;
            for (int i = 0; i < StatusBars.Length; i++)
            {
                StatusBars[i].Top = 1;
                if(i==0)
                    StatusBars[i].Left = 1;
                else
                    StatusBars[i].Left = StatusBars[i - 1].Right;
                if (i != 2)
                    StatusBars[i].Width = height;
                else
                    StatusBars[i].Width = ClientSize.Width - 2 - height * 3;
                StatusBars[i].Height = th;
            }
            m_Bar.Left = StatusBars[2].Left;
            m_Bar.Width = StatusBars[2].Width;
            m_Bar.Height = 10;
            // The 10-pixel bar is centred vertically inside the middle status box.
            m_Bar.Top = StatusBars[0].Top + (th - m_Bar.Height) / 2;

            int w = 0;
            for (int i = 0; i < m_Btns.Length; i++)
            {
                m_Btns[i].Top = StatusBars[0].Bottom + 10;
                if(i==0)
                    w = (ClientSize.Width - m_Btns[0].Width*m_Btns.Length)/2;
                else
                    w=m_Btns[i-1].Right;
                m_Btns[i].Left=w;
            }
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
        public override void Draw(Graphics gx)
        {
            base.Draw(gx);
            gx.FillRectangle(GlobalFunctions.GetBrush(BackColor), CtrlRect);
            gx.DrawRectangle(GlobalFunctions.GetPen(Color.Black, 1), new Rectangle(Left, Top, Width - 1, Height - 1));
            // Children are painted after the background and border, in the order status boxes,
            // bar, buttons, so later ones cover earlier ones.
            for (int i = 0; i < StatusBars.Length; i++) StatusBars[i].DrawInternal(gx);
            m_Bar.DrawInternal(gx);
            for (int i = 0; i < m_Btns.Length; i++) m_Btns[i].DrawInternal(gx);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_Btns != null)
                {
                    for (int i = 0; i < m_Btns.Length; i++)
                    {
                        if (m_Btns[i] != null)
                        {
                            // The click handler is detached from each button before it is
                            // disposed.
                            m_Btns[i].ButtonClicked -= new Button.MyClickDelegate(VoiceRecorder_ButtonClicked);
                            m_Btns[i].Dispose();
                            m_Btns[i] = null;
                        }
                    }
                    m_Btns = null;
                }
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
