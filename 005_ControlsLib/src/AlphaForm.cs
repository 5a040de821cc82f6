using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// A surface whose ITemplate children have no window of their own: AlphaContainer paints
	/// them, from the last child to the first, and a mouse press goes to the first child hit.
	/// ICtrls and FormControls hold those children in the same order as Controls.
	/// </summary>
	public class AlphaForm : UserControl
	{
		private AlphaContainer _alphaManager;
		public ITemplate[] ICtrls = new ITemplate[0];
		public Control[] FormControls = new Control[0];

		public AlphaForm()
		{
			// The shared screen-size bitmaps the children are drawn into (kept if they exist).
			AlphaContainer.CreateBackBuffer();
			_alphaManager = new AlphaContainer(this);
		}

		private void UpdateCtrls()
		{
			List<Control> Ctrls = new List<Control>();
			foreach (Control c in Controls)
				if (c is ITemplate)
					Ctrls.Add(c);
			FormControls = Ctrls.ToArray();
			ICtrls = Ctrls.ConvertAll(c => (ITemplate)c).ToArray();
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			UpdateCtrls();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			UpdateCtrls();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// AlphaContainer clears the invalid area itself.
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			_alphaManager.OnPaint(e);
			base.OnPaint(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Set before the children's MouseDown handlers run, so only the control hit first takes it.
			AlphaControl.HitControl = _alphaManager.GetHitControl(e.X, e.Y);
			GlobalFunctions.LeftBtnDown = (e.Button == MouseButtons.Left);
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			GlobalFunctions.LeftBtnDown = false;
			base.OnMouseUp(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				_alphaManager.Dispose();
			base.Dispose(disposing);
		}
	}
}
