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
            // With no subscriber, the scan does nothing.
            if (_UpdateStatus != null) _UpdateStatus();
        }
        #endregion
        #endregion
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

    }
}
