namespace ControlsLib
{
    using System.ComponentModel;
    using System.Windows.Forms;

    public class BcSampling : BcTransparent
    {
        // Fields
        private IContainer components = null;

        // Methods
        public BcSampling()
        {
            this.InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container only on explicit disposal, never from the finalizer. The base
            // then releases its own resources.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }
    }

}
