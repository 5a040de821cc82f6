using System.ComponentModel;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for AnimateFontBase.
	/// </summary>
	public class AnimateFontBase : AnimateBase
	{


		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The default font is Tahoma 9 with style 0. Whatever font TextFont holds is disposed
		/// together with the element in Dispose.
		/// </summary>
		public MyFont   m_Font = new MyFont("Tahoma", 9, 0);

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();

					if( m_Font != null)
					{
						m_Font.Dispose();
						m_Font = null;
					}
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

		public AnimateFontBase()
		{
			InitializeComponent();
		}


		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		public MyFont TextFont  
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
			base.CreateFont ();
			// Subclasses react in TextFontChanged only after the base has created the font.
			TextFontChanged();
		}

		public virtual void TextFontChanged()
		{
		}

	}
}
