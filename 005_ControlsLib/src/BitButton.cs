using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// Toggle button: each click flips Pushed.
	/// </summary>
	public class BitButton : ButtonBase
	{

		#region Descendants

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public delegate void MyClickDelegate(Control sender);	
		private MyClickDelegate SwitchClickedEvent;
		public event MyClickDelegate SwitchClicked
		{
			// Both add and remove lock on the instance, so subscription changes from different
			// threads are serialized.
			add{lock(this){SwitchClickedEvent += value;}}
			remove{lock(this){SwitchClickedEvent -= value;}}
		}

		#endregion
		
		#region Constructor

		public BitButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		#endregion


		#region Override


		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);
		}

		protected override void OnClick(EventArgs e)
		{
			// Pushed is flipped first, so every handler sees the new state. Exactly one of the on
			// and off hooks runs, then OnChange_Base, then SwitchClicked, then the base Click.
			Pushed =!Pushed;
			if(Pushed)
				OnSwitchOn_Base();
			if(!Pushed)
				OnSwitchOff_Base();

			OnChange_Base();
			if(SwitchClickedEvent!=null)
				SwitchClickedEvent(this);
			base.OnClick (e);
		}

		#endregion

		#region Misc
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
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
		#endregion
	}
}
