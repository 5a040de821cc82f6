using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ControlsLib;

namespace DataStore
{
	/// <summary>
	/// Base of every ControlsLib screen control: tag binding, the update wait after a user write,
	/// security, fonts and the one-second timer. The page draws alpha controls at CtrlRect.
	/// </summary>
	public class BcBase : Control, ITemplate
	{
		public ScreenFm ParentFm = null;
		public bool m_DirectDraw = false, m_PropInited = false, IsLayoutChanged = false, IsDrawingGif = false;
		public bool IsDesignMode = false, IsError = false, m_NA = false, DisplayHex = false, UsedByDialog = false;
		public bool UserClick = false, CanUpdate = true, StartWait = false, TimerEnabled = false, m_bChanged = false;
		public bool Authorized = true, WriteDesignTimeValue = false;
		public bool _IsAlphaControl = false, _IsBarBox = false, _IsComboBox = false, _IsDrawingBase = false;
		public bool _IsNumericUpDown = false, _IsScale = false, _IsTextBox = false;
		public int UpdateCnt = 0, ValueTagIdx = -1;
		public double OldValue = 0;
		public SolidBrush m_BackBrush = null, m_ForeBrush = null;
		public Pen m_BasePen = null;
		public List<string> m_StringList = new List<string>();
		public List<BindData> m_TagSrcLst = new List<BindData>();
		public string CurDir = Application.StartupPath;

		private BindingClass m_TagBinding = new BindingClass();
		private string m_ControlType = "", m_GroupName = "", m_FontName = null;
		private bool m_BCLock = false, m_IsAlpha = false, m_Rounding = true;
		private int m_Decimal = 0, m_FontSize = 0, m_SecurityLevel = 0;
		private FontStyle m_FontStyle = FontStyle.Regular;
		private TextAlignment m_TextAlign = TextAlignment.MiddleCenter;
		private Timer m_Timer = null;

		public delegate void ClickedDelegate();
		public event ClickedDelegate OnClicked, OnPressed, OnReleased, OnChange, OnSwitchOn, OnSwitchOff;

		public BcBase()
		{
			// Transparent is a valid back colour for every control; the page paints what lies behind.
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			m_TagBinding.Ctrl = this;
		}

		#region ITemplate
		public string TagBinding { get { return m_TagBinding.TagBinding; } set { m_TagBinding.TagBinding = value; } }
		public string ControlType { get { return m_ControlType; } set { m_ControlType = value; } }
		public string GroupName { get { return m_GroupName; } set { m_GroupName = value; } }
		public bool BCLock { get { return m_BCLock; } set { m_BCLock = value; } }
		public List<BindData> TagSrcList { get { return m_TagSrcLst; } }
		public object BindingValue { set { UpdateBinding(value); } }
		public virtual void UpdateBinding(object value) { }
		public void InitTagSrcList()
		{
			m_TagSrcLst.Clear();
			GetTagSourceLst();
		}
		public virtual void SetParent(ScreenFm Fm) { ParentFm = Fm; }
		public virtual void SetBandsCtrl() { }
		public virtual void DoAnimation() { }
		public virtual void UpdateAnimation() { }
		public virtual void FirstTimeUpdateBand() { }
		public virtual void DrawInternal(Graphics gx) { }
		public virtual bool HitTest(int x, int y) { return Bounds.Contains(x, y); }
		public new virtual bool Visible { get { return base.Visible; } set { base.Visible = value; } }
		public virtual bool IsAlpha { get { return m_IsAlpha; } set { m_IsAlpha = value; } }
		#endregion

		#region Overridables
		public virtual void CreateFont() { Font = ControlsLib.GlobalFunctions.CreateGlobalFont(FontName, FontSize, FontStyle); }
		/// <summary>
		/// Overrides call this first and then add their strings, so the list starts empty each time.
		/// </summary>
		public virtual void InitStringList() { m_StringList.Clear(); }
		public virtual void UpdateStrings(List<string> StrLst) { }
		public virtual void InitialControl() { }
		public virtual void PropertiesInited() { m_PropInited = true; }
		public virtual void Scan_1s() { }
		public virtual void Scan() { }
		public virtual void Initialize() { }
		public virtual void GetTagSourceLst() { }
		public virtual void WriteTag() { }
		/// <summary>
		/// Runs on a user click. UserClick is set for the override's write and cleared here.
		/// </summary>
		public virtual void DoControl() { UserClick = false; }
		public virtual bool Rounding { get { return m_Rounding; } set { m_Rounding = value; } }
		public virtual int Decimal { get { return m_Decimal; } set { m_Decimal = value; } }
		public virtual void OnControlVisible(bool flg) { }
		public virtual void UpdatePosition() { }
		public virtual void SetFocus() { }
		public new virtual void LostFocus() { }
		public virtual void AuthorizationChanged() { }
		#endregion

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (!CheckSecurity()) return;
			UserClick = true;
			DoControl();
		}

		/// <summary>
		/// Where the page draws this control: its bounds when alpha, its own client area otherwise.
		/// An alpha control inside another alpha control (a numeric box's buttons, the voice
		/// recorder's parts) is placed within that control.
		/// </summary>
		public Point CtrlPos
		{
			get
			{
				if (!IsAlpha) return Point.Empty;
				Point Pos = Location;
				BcBase Owner = Parent as BcBase;
				if (Owner != null && Owner.IsAlpha) Pos.Offset(Owner.CtrlPos);
				return Pos;
			}
		}
		public Rectangle CtrlRect { get { return new Rectangle(CtrlPos, Size); } }
		public bool ParentIsFm() { return Parent is ScreenFm; }
		public bool ControlVisible
		{
			get { return base.Visible; }
			set { base.Visible = value; OnControlVisible(value); }
		}
		public bool Enable { get { return Enabled; } set { Enabled = value; } }
		public Color Back_Color { get { return BackColor; } set { BackColor = value; } }
		public Color Fore_Color { get { return ForeColor; } set { ForeColor = value; } }
		public int SecurityLevel
		{
			get { return m_SecurityLevel; }
			set { m_SecurityLevel = value; AuthorizationChanged(); }
		}
		public TextAlignment TextAlign { get { return m_TextAlign; } set { m_TextAlign = value; Refresh(); } }
		// Until set, the font parts are those of the current Font.
		public string FontName { get { return m_FontName != null ? m_FontName : Font.Name; } set { m_FontName = value; } }
		public int FontSize { get { return m_FontSize > 0 ? m_FontSize : (int)Font.Size; } set { m_FontSize = value; } }
		public FontStyle FontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }

		#region Binding
		public ControlsLib.GlobalFunctions.TagTypes TagType { get { return m_TagBinding.TagType; } set { m_TagBinding.TagType = value; } }
		public BindingClass _TagBinding
		{
			get { return m_TagBinding; }
			set { m_TagBinding = value; m_TagBinding.Ctrl = this; }
		}
		public void GetTagIndex()
		{
			ValueTagIdx = ControlsLib.GlobalFunctions.GetTagIndex(m_TagBinding.TagBinding);
			m_TagBinding.CheckRuntimeDigital();
		}
		public void BindTagSource(bool Initial) { ControlsLib.GlobalFunctions.BindTagSource(m_TagSrcLst, Initial); }
		public void SetDirectDraw(bool Flg) { m_DirectDraw = Flg; }
		public double SetBitValue(bool Value) { return m_TagBinding.SetBitValue(Value); }
		public void _WriteDesignTimeValue() { if (WriteDesignTimeValue) WriteTag(); }
		/// <summary>
		/// After a user write, tag updates wait until the tag shows the written value, or for at
		/// most 10 updates.
		/// </summary>
		public void DelayUpdate()
		{
			CanUpdate = false;
			StartWait = true;
			UpdateCnt = 0;
		}
		public void CheckStartWait(bool Same)
		{
			if (!StartWait) return;
			UpdateCnt++;
			if (Same || UpdateCnt > 10)
			{
				StartWait = false;
				CanUpdate = true;
				UpdateCnt = 0;
			}
		}
		public bool IsEqual(decimal a, decimal b, int dec) { return Math.Round(a, dec) == Math.Round(b, dec); }
		public bool CheckSecurity() { return ControlsLib.GlobalFunctions.CheckSecurityLevel(this); }
		#endregion

		#region Events
		public void OnClicked_Base() { if (OnClicked != null) OnClicked(); }
		public void OnPressed_Base() { if (OnPressed != null) OnPressed(); }
		public void OnReleased_Base() { if (OnReleased != null) OnReleased(); }
		public void OnChange_Base() { if (OnChange != null) OnChange(); }
		public void OnSwitchOn_Base() { if (OnSwitchOn != null) OnSwitchOn(); }
		public void OnSwitchOff_Base() { if (OnSwitchOff != null) OnSwitchOff(); }
		public void MouseDownNotify() { ControlsLib.GlobalFunctions.CallSysFunc(this, "MouseDown", 1, null); }
		public void PR_Reset() { if (ParentFm != null) ParentFm.Reset(); }
		public static void DisposeClickTypes() { }
		#endregion

		#region Timer
		/// <summary>
		/// The control timer calls Scan_1s and Scan on each tick.
		/// </summary>
		public void Set_Timer(int Interval)
		{
			if (m_Timer == null)
			{
				m_Timer = new Timer();
				m_Timer.Tick += delegate { Scan_1s(); Scan(); };
			}
			m_Timer.Interval = Interval;
			m_Timer.Enabled = true;
		}
		public void Disable_Timer(int Interval)
		{
			if (m_Timer != null) m_Timer.Enabled = false;
		}
		#endregion

		#region Drawing
		public void UpdateControl() { Refresh(); }
		public void UpdateListView(ListView lv)
		{
			lv.Hide();
			lv.Show();
		}
		public Rectangle GetDrawRect(float LineWidth, Rectangle Rc)
		{
			int loc = (int)LineWidth / 2;
			return new Rectangle(Rc.X + loc, Rc.Y + loc, Rc.Width - 1 - 2 * loc, Rc.Height - 1 - 2 * loc);
		}
		public void DrawLayoutText(Graphics g, TextAlignment Align, Rectangle Rc)
		{
			using (StringFormat sf = new StringFormat())
			{
				// TextAlignment runs Top, Middle, Bottom rows of Left, Center, Right.
				sf.Alignment = (StringAlignment)((int)Align % 3);
				sf.LineAlignment = (StringAlignment)((int)Align / 3);
				g.DrawString(Text, Font, ControlsLib.GlobalFunctions.GetBrush(ForeColor), Rc, sf);
			}
		}
		/// <summary>
		/// Returns the font one point smaller at a time until the text fits the width.
		/// </summary>
		public Font AdjustFont(Graphics g, Font F, string Text, int Width)
		{
			int Size = (int)F.Size;
			while (Size > 1 && g.MeasureString(Text, F).Width > Width)
				F = ControlsLib.GlobalFunctions.CreateGlobalFont(F.Name, --Size, F.Style);
			return F;
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && m_Timer != null)
				m_Timer.Dispose();
			base.Dispose(disposing);
		}
	}
}
