/*
 * A symbol control that its parent screen form draws instead of showing as a normal child window:
 * IsAlpha hides the real window, and Refresh, Location and Size invalidate regions of ParentFm.
 * Tag data comes in through the ITemplate members: GetTagIndex resolves the bound tag to an index,
 * UpdateBindings reads its value on scan-rate ticks, and UpdateBinding routes it to analog values
 * or bands by AnimationMode. Clicks reach the control through the parent's Click event and are
 * filtered by HitTest and AlphaControl.HitControl. They then pass a security check before
 * OnClicked is raised.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using SymbolFactoryNetEngine;
using System.IO;

namespace ControlsLib
{
    public class StandardControl : SymbolFactoryDotNet.StandardControl, ITemplate  
    {
        #region private fields

        private string CurDir = "";		// directory of the executing assembly
        private string ResourceFolder = "";	// resource folder for need resource file folder
        private int m_Authorization = 0;

        #endregion

        #region local components
        private System.ComponentModel.IContainer components = null;

        #endregion

        public StandardControl()
        {
            InitializeComponent();

            // Setting IsAlpha true sets base.Visible to false, so the control's own window stays
            // hidden and only AlphaDraw calls from the form paint it.
            IsAlpha = true;

            CurDir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
            // Read once here; DeSerializeObject loads from this folder, so later changes to the
            // global folder do not reach an existing control.
            ResourceFolder = DataStore.GlobalFunctions.ResourceFolder;
            ((ISupportInitialize)this).BeginInit();
            ((ISupportInitialize)this).EndInit();
            // From StandardControl.
            Smoothing = false;
            // The hidden window is never meant to take keyboard focus.
            TabStop = false;
        }
        public virtual int SecurityLevel
        {
            get { return m_Authorization; }
            // Only stores the value; an equal value returns early, and no repaint or event
            // follows.
            set
            {
                if (m_Authorization == value) return;
                m_Authorization = value;
            }
        }
        #region Click Events

        private string m_Clicked = "";
        public delegate void ClickedDelegate();
        public event ClickedDelegate OnClicked;

        /// <summary>
        /// When the security check fails the method returns before clearing OperateByUser, so that
        /// flag keeps its previous value.
        /// </summary>
        public void OnClicked_Base()
        {
            if (!GlobalFunctions.CheckSecurityLevel(this))
                return;
            if (OnClicked != null) OnClicked();
            GlobalFunctions.OperateByUser = false;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // Runs before the security check, so the MouseDown system function is called even when
            // OnClicked is later blocked.
            GlobalFunctions.CallSysFunc(this, "MouseDown", 1, null);
            OnClicked_Base();
        }

        #endregion

        #region local variables

        public ScreenFm ParentFm;
        internal ScreenFm PageFm = null;
        /// <summary>
        /// Dispose does not detach Parent_Click from the form, so the handler can still fire after
        /// disposal; this flag makes it return at once.
        /// </summary>
        private bool IsDisposed = false;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_Enable_ != null) m_Enable_ = null;
                if (m_Visible_ != null) m_Visible_ = null;
                if (m_TagBinding != null) m_TagBinding = null;
                // IsDisposed is set only on this branch, when disposing is true and the container
                // exists.
                GC.SuppressFinalize(this);
                IsDisposed = true;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        }

        #endregion

        private string m_DebugInfo = "";
        public string DebugInfo
        {
            get { return m_DebugInfo; }
            set
            {
                m_DebugInfo = value;
                // Setting the name triggers an immediate resource load.
                DeSerializeObject();
            }
        }
        /// <summary>
        /// Loads the byte resource named by m_DebugInfo from the SymbolFactory DebugInfo resources.
        /// If nothing is returned, DebugData keeps its old value. The bytes are decoded with the
        /// machine's default code page.
        /// </summary>
        public void DeSerializeObject()
        {
            byte[] content = null;
            content = (byte[])NetToolKit.ResourceManager.LoadResource(ResourceFolder, "SymbolFactory", m_DebugInfo, "DebugInfo", typeof(byte[]));
            if (content != null)
                DebugData = new SymbolFactoryDotNet.DebugClass(System.Text.Encoding.Default.GetString(content, 0, content.Length));
        }

        # region ITemplate Members

        public void GetTagSourceLst()
        {
        }
        /// <summary>
        /// Fills m_TagIdx in place for each entry from its m_TagSource.
        /// </summary>
        private void GetTagIndexLst(List<BindData> TagLst)
        {
            for (int i = 0; i < TagLst.Count; i++)
                TagLst[i].m_TagIdx = GlobalFunctions.GetTagIndex(TagLst[i].m_TagSource);
        }
        public int t_TemplateFlag = 0;
        public int m_TemplateFlag { get { return t_TemplateFlag; } set { t_TemplateFlag = value; } }
        /// <summary>
        /// UpdateBindings treats any negative index as unbound and does nothing.
        /// </summary>
        public int ValueTagIdx = -1;
        public void GetTagIndex()
        {
            // Must run before UpdateBindings, which reads only this cached index.
            ValueTagIdx = GlobalFunctions.GetTagIndex(_TagBinding.TagBinding);
        }
        public void UpdateBindings(int UpdateCnt)
        {
            if (ValueTagIdx < 0) return;
            // Values are pushed only on multiples of the tag's scan rate: with a rate of 5 they
            // are pushed when UpdateCnt is 0, 5, 10 and so on.
            if (UpdateCnt % DataStore.GlobalFunctions.Tags[ValueTagIdx].m_ScanRate == 0)
                BindingValue = DataStore.GlobalFunctions.Tags[ValueTagIdx].ValueDouble;
        }
        private string m_TagSrc = "";
        public string TagBinding
        {
            get { return m_TagSrc; }
            set { m_TagSrc = value; }
        }
        public object BindingValue { set { UpdateBinding(value); } }
        /// <summary>
        /// Value must be a boxed double; any other boxed type throws InvalidCastException when
        /// unboxed.
        /// </summary>
        public object BindingEnable { set { Enabled = Enable_.GetBitValue((double)value) != 0; } }
        /// <summary>
        /// Ignored unless IsAlpha is true; it sets this class's Visible, which repaints through the
        /// form.
        /// </summary>
        public object BindingVisible { set { if (IsAlpha) Visible = Visible_.GetBitValue((double)value) != 0; } }
        /// <summary>
        /// Analog1 takes the double as is, and Analog2 truncates it to short, so 3.7 becomes 3.
        /// NumberOfBands converts it to a bit mask of bands. Any other mode leaves the control
        /// unchanged.
        /// </summary>
        public void UpdateBinding(object value)
        {
            if (AnimationMode == AnimationModeOptions.Analog1)
                AnalogValue1 = (double)value;
            else if (AnimationMode == AnimationModeOptions.Analog2) 
                AnalogIntValue1 = (short)(double)value;
            else if (AnimationMode == AnimationModeOptions.NumberOfBands)
                UpdateDiscreteBands((long)(double)value);
        }
        /// <summary>
        /// Walks bands from the lowest bit and stops at the first set bit. For example, 6 (binary
        /// 110) gives band 0 false and band 1 true. The loop then stops, so band 2 keeps its
        /// previous DiscreteValue.
        /// </summary>
        public void UpdateDiscreteBands(long value)
        {
            long mask = 0x00000001;
            for (int i = 0; i < BandsCollection.Count; i++, value >>= 1)
            {
                BandsCollection[i].DiscreteValue = ((value & mask) == 1);
                if (BandsCollection[i].DiscreteValue == true)
                    break;
            }
        }
        /// <summary>
        /// List of BindData entries whose m_TagIdx GetTagIndexLst fills.
        /// </summary>
        internal List<BindData> m_TagSrcLst = new List<BindData>();
        public List<BindData> TagSrcList { get { return m_TagSrcLst; }}
        public void UpdateTagTypes()
        {
            _TagBinding.UpdateTagType();
        }
        public void InitTagSrcList()
        {
            this.GetTagSourceLst();
        }

        #endregion

        #region Visible

        private bool _visible = true;
        /// <summary>
        /// Hides Control.Visible: the real window stays as IsAlpha set it, and this only records
        /// state and asks the form to repaint.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                // Returning early skips a repaint when nothing changed.
                if (_visible == value)
                    return;
                _visible = value;
                Refresh();
            }
        }
        private string m_Visible = "";
        public string __Visible { get { return m_Visible; } set { m_Visible = value; } }

        #endregion

        #region public properties

        /// <summary>
        /// _TagBinding marks its binding digital only when this is exactly "Digital".
        /// </summary>
        private string m_ControlType = "Analog";
        public string ControlType
        {
            get { return m_ControlType; }
            set { m_ControlType = value; }
        }

        #endregion

        #region public members

        public void SetParent(ScreenFm Fm)
        {
            ParentFm = Fm;
            // Every call adds another 400 ms list entry, so calling it twice makes timers fire
            // twice. The Click handler is attached to the form only once.
            ParentFm.Click -= new EventHandler(Parent_Click);
            ParentFm.Click += new EventHandler(Parent_Click);
            // The base class keeps its own reference to the same form.
            m_ParentFm = ParentFm;
            ParentFm.m_400msCtrls.Add(this);
        }
 
        #endregion
        #region Set Control properties


        public void SetBandsCtrl()
        {
        }

        public void UpdateAnimation()
        {
        }

        public void DoAnimation()
        {
        }



        public void FirstTimeUpdateBand()
        {

        }
        #endregion

        private string m_Enable = "";
        public string _Enable { get { return m_Enable; } set { m_Enable = value; } }
        private BindingClass m_Enable_ = new BindingClass(true);
        /// <summary>
        /// Any assigned binding is forced to digital, whatever its earlier setting.
        /// </summary>
        public BindingClass Enable_ { get { return m_Enable_; } set { m_Enable_ = value; m_Enable_.IsDigital = true; } }
        private BindingClass m_Visible_ = new BindingClass(true);
        public BindingClass Visible_ { get { return m_Visible_; } set { m_Visible_ = value; m_Visible_.IsDigital = true; } }
        private BindingClass m_TagBinding = new BindingClass(false);
        public BindingClass _TagBinding {
            get { return m_TagBinding; }
            // IsDigital follows ControlType at the moment of assignment; changing ControlType
            // later does not update it.
            set { m_TagBinding = value; m_TagBinding.IsDigital = ControlType == "Digital"; }
        }
        protected override void OnParentChanged(EventArgs e)
        {
            // if ParentFrom is null set it
            if (ParentFm == null)
                ParentFm = GlobalClass.GetPageParent(this);
            // ParentFm is filled only while it is null; a new parent does not replace an existing
            // form here.
            if (Parent == null) return;
            // Each parent change adds one handler to the new parent. The form's click is passed
            // on only when this control was the last hit (see HitTest).
            Parent.Click -= new EventHandler(Parent_Click);
            Parent.Click += new EventHandler(Parent_Click);
        }
        /// <summary>
        /// CtrlHit comes from the last HitTest call, so HitTest must run for the click point before
        /// the parent's Click event fires.
        /// </summary>
        private void Parent_Click(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (!(Visible && Enabled && CtrlHit)) return;
            if (AlphaControl.HitControl == this)
                OnClick(e);
        }
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Re-resolves the page form on every resize while a parent exists.
            if (Parent != null) ParentFm = GlobalClass.GetPageParent(this);
        }
        /// <summary>
        /// Unlike Location, these repaint only the bounds after the move.
        /// </summary>
        public int Left { get { return base.Left; } set { base.Left = value; Refresh(); } }
        public int Top { get { return base.Top; } set { base.Top = value; Refresh(); } }
        private Rectangle OldBounds;
        public Point Location
        {
            get { return base.Location; }
            set
            {
                // The bounds are copied before the move so both areas repaint: the old one to show
                // the background and the new one to show the control.
                OldBounds = new Rectangle(Bounds.X, Bounds.Y, Bounds.Width, Bounds.Height);
                base.Location = new Point(value.X, value.Y);
                if (ParentFm != null)
                {
                    ParentFm.Invalidate(OldBounds);
                    ParentFm.Invalidate(Bounds);
                }
            }
        }

        /// <summary>
        /// Does not call the base; without ParentFm nothing is repainted.
        /// </summary>
        public override void Refresh()
        {
            if (ParentFm != null) ParentFm.Invalidate(Bounds);
        }
        #region New Properties

        private bool _isalpha = true;
        /// <summary>
        /// True hides the window so the form draws the control; false shows it as an ordinary
        /// control.
        /// </summary>
        public bool IsAlpha { get { return _isalpha; } set { _isalpha = value;  base.Visible = !_isalpha ; } }
        private string m_GroupName = "";
        public string GroupName { get { return m_GroupName; } set { m_GroupName = value; } }
        #endregion
        #region init Properties
        /// <summary>
        /// Needs ParentFm to be set; it draws once onto a Graphics from the form and disposes it.
        /// </summary>
        public void PropertiesInited()
        {
            Graphics screen = ParentFm.CreateGraphics();
            base.AlphaDraw(screen);
            screen.Dispose();

        }
        #endregion
        /// <summary>
        /// The caller owns gx; it is typically the form's paint Graphics.
        /// </summary>
        public void DrawInternal(Graphics gx)
        {    
            base.AlphaDraw(gx);
        }
        private bool CtrlHit = false;

        /// <summary>
        /// x and y are in parent coordinates, like Bounds. With Bounds (10,10,50,20), (30,25) hits
        /// and (60,25) misses, because the right edge is excluded. A hit sets the global flag; a
        /// miss never clears it here.
        /// </summary>
        public bool HitTest(int x, int y)
        {
            CtrlHit = this.Bounds.Contains(x, y);
            if (CtrlHit)
                GlobalFunctions.HitTest = true;
            return CtrlHit;
        }

        private bool _bclock = false;
        public bool BCLock { get { return _bclock; } set { _bclock = value; } }
        /// <summary>
        /// The setter writes base.Size directly, so the old area is not invalidated.
        /// </summary>
        public MySize _Size 
        {
            get { return new MySize(Size.Width, Size.Height); }
            set { base.Size = new Size(value.Width, value.Height); }
       }
        /// <summary>
        /// These go through Size, so the old area is invalidated.
        /// </summary>
        public int Width { get { return Size.Width; } set { Size = new Size(value, Height); } }
        public int Height { get { return Size.Height; } set { Size = new Size(Width, value); } }
        public Size Size 
        {
            get { return base.Size; }
            set 
            {
                // Only the old area is invalidated before the resize; the new size is not
                // invalidated here.
                OldBounds = new Rectangle(Left, Top, Width, Height);
                if (ParentFm != null) ParentFm.Invalidate(OldBounds);
                base.Size = new Size(value.Width, value.Height); 
            }
        }
        public string _Name { get { return Name; } set { Name = value; } }
        /// <summary>
        /// Bypasses Location, so the form is not asked to repaint.
        /// </summary>
        public Point _Location { 
            get { return base.Location;  }
            set { base.Location = value; }
        }
        /// <summary>
        /// Goes through Visible, so a change repaints through the form.
        /// </summary>
        public bool _Visible { get { return Visible; } set { Visible = value; } }
        public bool Enable { get { return Enabled; } set { Enabled = value; } }
        public string Clicked { get { return m_Clicked; } set { m_Clicked = value; } }
    }
}
