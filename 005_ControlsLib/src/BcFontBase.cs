/*
 * Abstract base for alpha-drawn controls that carry their own font. It holds a default 9-point
 * regular Tahoma MyFont and creates a component container in the constructor. When disposed with
 * disposing true it releases both the container and the font. Derived classes must implement
 * TextFont to expose the font.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
    public abstract class BcFontBase : AlphaControl
    {
        #region Variables

        /// <summary>
        /// Internal so derived classes in this assembly can read or replace it; Dispose sets it to
        /// null, so code running after disposal cannot rely on it.
        /// </summary>
        internal MyFont m_Font = new MyFont("Tahoma", 9, FontStyle.Regular);
        private System.ComponentModel.IContainer components = null;
        #endregion
        public BcFontBase()
        {
            InitializeComponent();        
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // The font is released only inside the container check, on the disposing path; a
                // call with disposing false leaves it alone.
                if (m_Font != null)
                {
                    m_Font.Dispose();
                    m_Font = null;
                }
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

        #region Design time

        public abstract MyFont TextFont
        {
            get;
            set;
        }

        #endregion
    }
}
