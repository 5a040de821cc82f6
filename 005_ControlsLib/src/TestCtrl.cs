namespace ControlsLib
{
	public class TestCtrl : AlphaControl
	{
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		private System.ComponentModel.IContainer components = null;
		System.Windows.Forms.Timer GifTimer = null;
		int Cnt = 0;

		public TestCtrl()
		{
			InitializeComponent();
			GifTimer = new System.Windows.Forms.Timer( components );
			GifTimer.Interval = 1000;
			GifTimer.Tick += new System.EventHandler( GifTimer_Tick );
			GifTimer.Enabled = true;
		}

		private void GifTimer_Tick( object sender, System.EventArgs e )
		{
			Cnt++;
			// Refresh repaints right away, so every one-second tick shows the new count.
			Refresh();
		}

		protected override void OnPaint( System.Windows.Forms.PaintEventArgs pe )
		{
			pe.Graphics.DrawString( Cnt.ToString(), this.Font, GlobalFunctions.GetBrush( System.Drawing.Color.Black ), 0.0F, 0.0F );
			base.OnPaint( pe );
		}

		public override void Draw( System.Drawing.Graphics gx )
		{
			base.Draw( gx );

			// The host surface draws in its own coordinates, so the text is offset by CtrlPos,
			// while OnPaint draws at 0,0 in the control's own area.
			gx.DrawString( Cnt.ToString(), this.Font, GlobalFunctions.GetBrush( System.Drawing.Color.Black ), (float)CtrlPos.X, (float)CtrlPos.Y );
		}
	}
}
