using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ControlsLib
{
	/// <summary>
	/// A screen page. It is active while shown: it is then GlobalFunctions.ActivePage, raises
	/// OnActivated and OnAfterActivated, and every 400 ms feeds the controls of m_400msCtrls.
	/// </summary>
	public class ScreenFm : AlphaForm
	{
		public delegate void ActivateDelegate();
		public delegate void DeActivateDelegate();
		public delegate void OnAfterActivatedDelegate();
		public delegate void ResetDelegate();
		public event ActivateDelegate OnActivated;
		public event DeActivateDelegate OnDeactivated;
		public event OnAfterActivatedDelegate OnAfterActivated, OnAfterPaint;
		public event ResetDelegate OnReset;

		public enum ScreenTypes { Normal, Popup }
		public ScreenTypes Type = ScreenTypes.Normal;
		public bool Active = false;
		public List<StandardControl> m_400msCtrls = new List<StandardControl>();
		private Timer m_400msTimer = new Timer();
		private int m_UpdateCnt = 0;

		public ScreenFm()
		{
			m_400msTimer.Interval = 400;
			m_400msTimer.Tick += delegate
			{
				for (int i = 0; i < m_400msCtrls.Count; i++)
					m_400msCtrls[i].UpdateBindings(m_UpdateCnt);
				m_UpdateCnt++;
			};
		}

		/// <summary>
		/// The form that shows this page.
		/// </summary>
		public Form ParentFm { get { return FindForm(); } }

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible == Active) return;
			Active = Visible;
			m_400msTimer.Enabled = Active;
			if (Active)
			{
				if (Type != ScreenTypes.Popup)
					GlobalFunctions.ActivePage = this;
				else
					GlobalFunctions.ActivePopup = this;
				if (OnActivated != null) OnActivated();
				if (OnAfterActivated != null) OnAfterActivated();
			}
			else if (OnDeactivated != null)
				OnDeactivated();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (OnAfterPaint != null) OnAfterPaint();
		}

		/// <summary>
		/// Tells the page's listeners of user activity on it.
		/// </summary>
		public void Reset()
		{
			if (OnReset != null) OnReset();
		}

		/// <summary>
		/// Gives the focus to the next text box on the page after Ctrl.
		/// </summary>
		public void SelectNextControl(Control Ctrl)
		{
			int Idx = Array.IndexOf(FormControls, Ctrl);
			for (int i = 1; i < FormControls.Length; i++)
			{
				TextBox Tb = FormControls[(Idx + i + FormControls.Length) % FormControls.Length] as TextBox;
				if (Tb != null && Tb.Visible && Tb.Enabled)
				{
					Tb.SetFocus();
					return;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_400msTimer.Dispose();
			base.Dispose(disposing);
		}
	}
}
