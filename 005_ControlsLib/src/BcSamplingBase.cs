using System.ComponentModel;

using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    /// Paints nothing of its own; OnPaint only defers to BcTransparent, so drawing comes from the
    /// base class.
    /// </summary>
    public class BcSamplingBase : BcTransparent
    {
        private System.ComponentModel.IContainer components = null;

        public BcSamplingBase()
        {
            InitializeComponent();
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }



        protected override void Dispose(bool disposing)
        {
            // The container is created in InitializeComponent, so it is only null if construction
            // failed before that call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion

    }

}
