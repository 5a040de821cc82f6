using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using DataStore;
using LanguageTool;
using SymbolForm;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for BcTransparent.
	/// </summary>
	public class BcTransparent : AlphaControl
	{

		private System.ComponentModel.IContainer components = null;
		public bool m_Transparent = false;


		const int GWL_EXSTYLE = (-20);

		const int WS_EX_TRANSPARENT = 0x00000020;
		
		[DllImport("user32.dll", EntryPoint = "GetWindowLong")]
		private static extern int GetWindowLongPC(System.IntPtr hWnd, int nIndex);

		[DllImport("user32.dll", EntryPoint = "SetWindowLong")]
		private static extern int SetWindowLongPC(System.IntPtr hWnd, int nIndex, int dwNewLong);

		public BcTransparent()
		{

			InitializeComponent();

			this.m_Transparent = true;


			int wl = 0;

			// On PC only, WS_EX_TRANSPARENT is added to the window's extended style so windows
			// beneath paint first. Reading Handle here creates the window in the constructor.
			if( GlobalClass.IsPC())
			{
				wl = GetWindowLongPC(this.Handle, GWL_EXSTYLE);

				wl |= WS_EX_TRANSPARENT;

				SetWindowLongPC(this.Handle, GWL_EXSTYLE, wl);

			}

		}


		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				// m_Transparent is true only while BackColor is Transparent, and OnPaintBackground
				// reads it.
				if( value != Color.Transparent) m_Transparent = false;
				else m_Transparent = true;
			}
		}


		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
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


		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp (e);
		}



        public virtual void ParentPaint(Graphics g, Rectangle ClipRectangle)
        {
            // The page graphics are stored for later drawing. The overload taking both a position
            // and a clip does nothing.
            m_Parent_g = g;

           
        }

		internal Graphics m_Parent_g;

		public virtual void  ParentPaint(Graphics g, Point Pos)
        {
			m_Parent_g = g;


        }

		public virtual void  ParentPaint(Graphics g, Point Pos, Rectangle ClipRectangle)
		{
	
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Skipping the background fill keeps the parent's drawing visible behind the element.
			if( this.m_Transparent)
				return;

			base.OnPaintBackground (e);
		}





	}
}
