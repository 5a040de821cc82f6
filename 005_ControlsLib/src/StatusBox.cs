using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DataStore;
namespace ControlsLib
{
    /// <summary>
    /// Draws nothing of its own. It raises OnUpdateStatus from the one-second scan.
    /// </summary>
    public class StatusBox : AlphaControl
    {
        UpdateStatusDelegate _UpdateStatus;
        #region Local/Global Functions-----------
        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region New added function
        public StatusBox()
        {
            InitializeComponent();
            // Drawn as its own window, not on the parent's surface.
            IsAlpha = false; //Not global
        }
        public override void PropertiesInited()
        {
            base.PropertiesInited();
            // The 1000 ms timer starts only after properties are loaded.
            Set_Timer(1000);
        }
        public delegate void UpdateStatusDelegate();
        public event UpdateStatusDelegate OnUpdateStatus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _UpdateStatus += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _UpdateStatus -= value; }
        }
        public override void Scan_1s()
        {
            // The values shown by SetStatus are redrawn every second.
            if (_UpdateStatus != null) _UpdateStatus();
            Invalidate();
        }
        #endregion
        #endregion
        private int m_LineCnt = 1;
        private TagData[] m_Tags = new TagData[0];
        /// <summary>
        /// Shows the tags' names and values, LineCnt lines to a column. Kinds (1 DI, 2 DO, 3 AO,
        /// 4 Math) tells where each tag comes from.
        /// </summary>
        public void SetStatus(int LineCnt, TagData[] Tags, byte[] Kinds)
        {
            m_LineCnt = LineCnt;
            m_Tags = Tags;
            Invalidate();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            int Cols = (m_Tags.Length + m_LineCnt - 1) / m_LineCnt;
            for (int i = 0; i < m_Tags.Length; i++)
            {
                System.Drawing.Rectangle Rc = new System.Drawing.Rectangle(i / m_LineCnt * Width / Cols,
                    i % m_LineCnt * Height / m_LineCnt, Width / Cols, Height / m_LineCnt);
                pe.Graphics.DrawString(m_Tags[i].m_Alias + " " + DataStore.GlobalFunctions.ValueToString(m_Tags[i].ValueDouble,
                    m_Tags[i].m_Decimal, 9) + " " + m_Tags[i].m_Unit, Font, GlobalFunctions.GetBrush(ForeColor), Rc);
            }
            base.OnPaint(pe);
        }

    }
}
