using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
namespace ControlsLib
{
	/// <summary>
	/// Panel that keeps a designer-editable list of strings.
	/// </summary>
	public class Panel : System.Windows.Forms.Panel
	{
		protected override void Dispose(bool disposing)
		{
			// Clean-up runs only on explicit disposal, and afterwards StringList returns null.
			if (disposing && (components != null))
			{
				components.Dispose();
				if (m_Timer != null)
				{
					m_Timer.Dispose();
					m_Timer = null;
				}

				if (m_StringList != null)
				{
					m_StringList.Clear();					
					m_StringList = null;
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private IContainer components = null;
		private Timer m_Timer = null;
		private List<string> m_StringList =new List<string>();
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		#endregion
		public Panel()
		{
			InitializeComponent();
			m_Timer = new System.Windows.Forms.Timer();
			m_Timer.Interval = 1;
			m_Timer.Tick += new EventHandler(m_Timer_Tick);
			m_Timer.Enabled = true;
		}

		void m_Timer_Tick(object sender, EventArgs e)
		{
			m_Timer.Enabled = false;
		}

		/// <summary>
		/// Content visibility makes the designer serialise the list's items. This is needed because
		/// the property has no setter.
		/// </summary>
		[Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content),
		Category("Компонент"),
		Description("Строковый список")]
		public List<string> StringList
		{
			get { return m_StringList; }
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}
	}
}
