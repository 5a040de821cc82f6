/*
 * Wraps the SymbolFactoryDotNet cutaway symbol as a page control whose level follows a tag value.
 * GetTagIndex turns the tag name in _TagBinding into ValueTagIdx. UpdateBindings then pushes that
 * tag's value through BindingValue into UpdateBinding, which sets Level and, depending on
 * AnimationMode, either LevelInt or the discrete bands. While IsAlpha is true the native window
 * stays hidden, painting goes through DrawInternal, and moves, resizes and Refresh invalidate
 * rectangles on the page form ParentFm instead of the control. A click on the page only reaches
 * this control after HitTest has recorded a hit and AlphaControl.HitControl is this control.
 * OnClick then runs the "MouseDown" system function and the OnClicked subscribers, which run only
 * when the security check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using DataStore;

namespace ControlsLib
{
    public class CutawayControl : SymbolFactoryDotNet.CutawayControl, ITemplate
    {
        /// <summary>
        /// The page form this control is drawn on. Refresh and the Location and Size setters
        /// invalidate areas on it, and they do nothing while it is null.
        /// </summary>
        public ScreenFm ParentFm;
        /// <summary>
        /// The bounds before a move or resize, kept so that the area the control leaves can be
        /// invalidated as well.
        /// </summary>
        private Rectangle OldBounds;

        public delegate void ClickedDelegate();
        /// <summary>
        /// Holds the subscribers of the OnClicked event. It is invoked only from OnClicked_Base.
        /// </summary>
        private ClickedDelegate av;
        private int m_Authorization = 0;
        internal ScreenFm PageFm = null;

        /// <summary>
        /// Set in Dispose. Parent_Click checks it, because the handler attached to the parent's
        /// Click event stays subscribed after disposal.
        /// </summary>
        private bool IsDisposed = false;

        public int t_TemplateFlag = 0;
        /// <summary>
        /// The index into DataStore.GlobalFunctions.Tags. While it is -1, UpdateBindings does
        /// nothing, so GetTagIndex must run first.
        /// </summary>
        public int ValueTagIdx = -1;

        private System.ComponentModel.IContainer components = null;

        #region Properties
        #region Override codes

        private string m_TagSrc = "";
        internal List<BindData> m_TagSrcLst = new List<BindData>();
        private string m_ControlType = "Analog";
        /// <summary>
        /// The logical visibility behind the new Visible property. It is separate from
        /// base.Visible, which IsAlpha drives.
        /// </summary>
        private bool _visible = true;

        #region BindingClass for all the ctrls
        /// <summary>
        /// Enable_ and Visible_ start as BindingClass(true), and the TagBinding starts as
        /// BindingClass(false). The setters below re-derive IsDigital whenever a new instance is
        /// assigned.
        /// </summary>
        private BindingClass m_Enable_ = new BindingClass(true);
        private BindingClass m_Visible_ = new BindingClass(true);
        private BindingClass m_TagBinding = new BindingClass(false);
        private string m_Visible = "";
        private string m_Enable = "";
        #endregion

        public virtual int SecurityLevel
        {
            get { return m_Authorization; }
            set
            {
                if (m_Authorization != value)
                {
                    m_Authorization = value;
                }
            }
        }

        
        private bool _isalpha = true;
        #endregion
        #region For PageControl Load and Unload
        private string m_GroupName = "";
        #endregion

        /// <summary>
        /// The result of the last HitTest. Parent_Click ignores page clicks while it is false.
        /// </summary>
        private bool CtrlHit = false;
        #endregion

        /// <summary>
        /// InitializeComponent creates the components container. Dispose only releases the bindings
        /// and sets IsDisposed when that container exists.
        /// </summary>
        public CutawayControl()
        {
            InitializeComponent();
            // Setting IsAlpha to true also sets base.Visible to false, so the native window stays
            // hidden and the control is shown through DrawInternal.
            IsAlpha = true;

            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

            this.TabStop = false;

        }

        /// <summary>
        /// ParentFm is resolved only when still null. Each parent change adds a Parent_Click
        /// handler to the new parent's Click event.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            if (ParentFm == null)
                ParentFm = GlobalClass.GetPageParent(this);
            if (Parent == null) return;
            base.Parent.Click+=new EventHandler(Parent_Click);
        }

        /// <summary>
        /// Turns a click on the page into a click on this control. All four conditions must hold:
        /// the logical Visible is true, the control is enabled, the last HitTest hit, and
        /// AlphaControl.HitControl is this control.
        /// </summary>
        private void Parent_Click(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (!Visible || !Enabled || !CtrlHit)
                return;
            if (AlphaControl.HitControl == this)
                OnClick(e);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Unlike OnParentChanged, this re-resolves ParentFm on every resize while the control
            // has a parent, even if ParentFm is already set.
            if (Parent != null) ParentFm = GlobalClass.GetPageParent(this);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            
            base.OnPaint(pe);
        }
        #region Original codes

        public void GetTagSourceLst()
        {
        }

        /// <summary>
        /// Resolves m_TagIdx for every entry from its own m_TagSource string, one
        /// GlobalFunctions.GetTagIndex lookup per entry.
        /// </summary>
        private void GetTagIndexLst(List<BindData> TagLst)
        {
            for (int i = 0; i < TagLst.Count; i++)
                TagLst[i].m_TagIdx = GlobalFunctions.GetTagIndex(TagLst[i].m_TagSource);
        }

        public int m_TemplateFlag
        {
            set { t_TemplateFlag = value; }
            get { return t_TemplateFlag; }
        }

        /// <summary>
        /// Reads the tag name from the BindingClass _TagBinding, not from this class's TagBinding
        /// string property.
        /// </summary>
        public void GetTagIndex()
        {
            ValueTagIdx = GlobalFunctions.GetTagIndex(this._TagBinding.TagBinding);            
        }

        /// <summary>
        /// Updates only on counts that are multiples of the tag's scan rate. With m_ScanRate 5,
        /// counts 10 and 15 push the value and count 12 is skipped.
        /// </summary>
        public void UpdateBindings(int UpdateCnt)
        {
            if (ValueTagIdx >= 0)
            {
                #region if the scan time is correct
                if (UpdateCnt % DataStore.GlobalFunctions.Tags[ValueTagIdx].m_ScanRate == 0)
                    BindingValue = DataStore.GlobalFunctions.Tags[ValueTagIdx].ValueDouble;
                #endregion
                
            }
        }

        [Description("Digital/Analog Tag Binding!")]
        [TypeConverter(typeof(DigAnaConverter))]
        public string TagBinding
        {
            get { return m_TagSrc; }
            set { m_TagSrc = value; }
        }

        /// <summary>
        /// Write-only. The value must be a boxed double, because UpdateBinding unboxes it with a
        /// double cast, and a boxed int would throw InvalidCastException.
        /// </summary>
        public object BindingValue
        {
            set
            {
                UpdateBinding(value);
            }
        }

        public object BindingEnable
        {
            set
            {
                // The value must be a boxed double. The control is enabled when
                // Enable_.GetBitValue returns anything other than zero.
                Enabled = (Enable_.GetBitValue((double)value) != 0);
            }
        }

        public object BindingVisible
        {
            set
            {
                // Only applied while IsAlpha is true; otherwise the tag value is ignored and
                // visibility stays as it was.
                if (IsAlpha)
                    Visible = (Visible_.GetBitValue((double)value) != 0);
            }
        }

        /// <summary>
        /// Level is always set. In Linear mode LevelInt gets the value truncated to a short, so
        /// 42.7 gives 42. In Discrete mode the value is truncated to a long and treated as a bit
        /// mask for the bands.
        /// </summary>
        public void UpdateBinding(object value)
        {
            Level = (double)value;
            if (AnimationMode == SymbolFactoryNetEngine.AnimationModeOptions.Linear)
                LevelInt = (short)(double)value;
            else if (AnimationMode == SymbolFactoryNetEngine.AnimationModeOptions.Discrete)
                UpdateDiscreteBands((long)(double)value);
        }

        /// <summary>
        /// Bit i of the value drives band i, starting from the lowest bit, and the loop stops at
        /// the first set bit. For the value 6 (binary 110), band 0 becomes false, band 1 becomes
        /// true, and band 2 and any later bands keep their previous DiscreteValue.
        /// </summary>
        public void UpdateDiscreteBands(long value)
        {
            long filter = 0x00000001;
            for (int i = 0; i < BandsCollection.Count; i++)
            {
                BandsCollection[i].DiscreteValue = ((value & filter) == 0x00000001);
                if (BandsCollection[i].DiscreteValue) return;
                value >>= 1;
            }
        }

        public List<BindData> TagSrcList
        {
            get { return m_TagSrcLst; }
        }

        public void UpdateTagTypes()
        {
            _TagBinding.UpdateTagType();
        }

        public void InitTagSrcList()
        {
            GetTagSourceLst();
        }


        [CategoryAttribute("TagBinding"),
        Description("It's a Analog or Digital Control!")]
        [DefaultValue("Analog"),
        TypeConverter(typeof(StringsConverters))]
        public string ControlType
        {
            get { return m_ControlType; }
            set { m_ControlType = value; }
        }

        /// <summary>
        /// Hides Control.Visible. It only stores the logical flag and invalidates the control's
        /// area on the page; base.Visible stays under IsAlpha's control. Assigning the current
        /// value returns without a repaint.
        /// </summary>
        [DefaultValue(true), Category("Portrol"),
        Description("Visibility state. If true, control is true. If false, control is not visible."),
        Browsable(false)]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                    return;
                _visible = value;
                Refresh();
            }
        }

        /// <summary>
        /// Also copies the form into m_ParentFm.
        /// </summary>
        public void SetParent(ScreenFm Fm)
        {
            ParentFm = Fm;
            // Keeps a single click handler on this page, even across repeated calls or one from OnParentChanged.
            ParentFm.Click -= new EventHandler(Parent_Click);
            ParentFm.Click += new EventHandler(Parent_Click);
            m_ParentFm = ParentFm;
        }
        #endregion;

        #region Binding
        #region Enable
        [Category("BindProperty"), Description("Binding Property")]
        public BindingClass Enable_
        {
            set
            {
                m_Enable_ = value;
                // Any BindingClass assigned here is forced to digital, whatever it was set to
                // before.
                m_Enable_.IsDigital = true;
            }
            get
            {
                return m_Enable_;
            }
        }
        #endregion
        #region Visible
        [Category("BindProperty"), Description("Binding Property")]
        public BindingClass Visible_
        {
            set
            {
                m_Visible_ = value;
                m_Visible_.IsDigital = true;
            }
            get
            {
                return m_Visible_;
            }
        }
        #endregion
        #region TagBinding
        [Category("BindProperty"), Description("Binding Property")]
        public BindingClass _TagBinding
        {
            set
            {
                m_TagBinding = value;
                // IsDigital follows ControlType at the moment of assignment. Changing ControlType
                // later does not update it.
                m_TagBinding.IsDigital = (ControlType == "Digital");
            }
            get
            {
                return m_TagBinding;
            }
        }
        [Category("CompileOnly"), Description("Binding Property")]
        public String __Visible
        {
            set
            {
                m_Visible = value;
            }
            get
            {
                return m_Visible;
            }
        }
        [Category("CompileOnly"), Description("Binding Property")]
        public String _Enable
        {
            set
            {
                m_Enable = value;
            }
            get
            {
                return m_Enable;
            }
        }
        #endregion
        #endregion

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
        #region new----Left, Top, Location, Refresh, IsAlpha
        /// <summary>
        /// Unlike Location, this setter invalidates only the area at the new position.
        /// </summary>
        public int Left
        {
            get
            {
                return base.Left;
            }
            set
            {
                base.Left = value;
                Refresh();
            }
        }

        public int Top
        {
            get
            {
                return base.Top;
            }
            set
            {
                base.Top = value;
                Refresh();
            }
        }

        /// <summary>
        /// Both the old and the new rectangle are invalidated on ParentFm, so the page repaints the
        /// area the control left as well as the area it now covers.
        /// </summary>
        public Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                OldBounds = new Rectangle(Bounds.X, Bounds.Y,
                    Bounds.Width, Bounds.Height);
                base.Location = new Point(value.X, value.Y);
                if (ParentFm != null)
                {
                    ParentFm.Invalidate(OldBounds);
                    ParentFm.Invalidate(Bounds);
                }
            }
        }

        /// <summary>
        /// Instead of repainting the control's own window, this invalidates its Bounds on ParentFm.
        /// It does nothing while ParentFm is null.
        /// </summary>
        public override void Refresh()
        {
            if (ParentFm != null)
                ParentFm.Invalidate(Bounds);
        }

        public bool IsAlpha
        {
            get
            {
                return _isalpha;
            }
            set
            {
                _isalpha = value;
                // Native visibility is the inverse of alpha mode. With alpha on, the window is
                // hidden and the control is drawn by AlphaDraw.
                base.Visible = !_isalpha;
            }
        }
        #endregion

        #region For PageControl Load and Unload
        public string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }
        #endregion

        public void DrawInternal(Graphics gx)
        {
            AlphaDraw(gx);
        }

        /// <summary>
        /// Bounds are in parent coordinates, so x and y must be too. With Bounds (10,10,50,20), the
        /// point (30,25) hits and (70,25) misses. The global HitTest flag is only ever set here,
        /// never cleared.
        /// </summary>
        public bool HitTest(int x, int y)
        {
            CtrlHit = Bounds.Contains(x, y);
            if (CtrlHit)
                GlobalFunctions.HitTest = true;

            return CtrlHit;
        }

        private bool _bclock = false;
        public bool BCLock
        {
            set { _bclock = value; }
            get { return _bclock; }
        }

        #region new implementation----size, width,Height,Name,Location,visible,enable
        /// <summary>
        /// Sets base.Size directly, so unlike the Size property nothing is invalidated.
        /// </summary>
        public MySize _Size
        {
            set
            {
                base.Size = new Size(value.Width, value.Height);
                return;
            }
            get
            {
                return new MySize(Size.Width, Size.Height);
            }
        }

        /// <summary>
        /// Width and Height go through the Size setter, so both the old and the new area are
        /// repainted.
        /// </summary>
        public new int Width
        {
            set
            {
                Size = new Size(value, Height);
                return;
            }
            get
            {
                return base.Width;
            }
        }

        public new int Height
        {
            set
            {
                Size = new Size(Width, value);
                return;
            }
            get
            {
                return base.Height;
            }
        }

        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                OldBounds = new Rectangle(Left, Top, Width, Height);
                // The Refresh before the resize invalidates the old area, and the one after
                // invalidates the new area.
                Refresh();
                base.Size = new Size(value.Width, value.Height);
                Refresh();
            }
        }

        public new string _Name
        {
            set
            {
                base.Name = value;
                return;
            }
            get
            {
                return base.Name;
            }
        }
        /// <summary>
        /// Unlike Location, this sets base.Location without invalidating anything on the page.
        /// </summary>
        public new Point _Location
        {
            set
            {
                base.Location = value;
            }
            get
            {
                return base.Location;
            }
        }
        /// <summary>
        /// Maps onto the logical Visible property, not onto base.Visible.
        /// </summary>
        public new bool _Visible
        {
            set
            {
                Visible = value;
            }
            get
            {
                return Visible;
            }
        }
        public new bool Enable
        {
            set
            {
                this.Enabled = value;
            }
            get
            {
                return Enabled;
            }
        }
        #endregion

        private string m_Clicked = "";
        public string Clicked
        {
            get
            {
                return m_Clicked;
            }
            set
            {
                m_Clicked = value;
            }
        }
        /// <summary>
        /// The order is the base click handling, then the "MouseDown" system function, then the
        /// OnClicked subscribers through OnClicked_Base.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            GlobalFunctions.CallSysFunc(this, "MouseDown", 1 ,null);
            OnClicked_Base();
        }
        /// <summary>
        /// Both accessors are marked Synchronized, so adding and removing handlers lock on the
        /// instance.
        /// </summary>
        public event ClickedDelegate OnClicked
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                av += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                av -= value;
            }
        }
        /// <summary>
        /// Subscribers run only when GlobalFunctions.CheckSecurityLevel passes. OperateByUser is
        /// reset to false only in that case.
        /// </summary>
        public void OnClicked_Base()
        {
            if (GlobalFunctions.CheckSecurityLevel(this)){
                if (av != null)
                {
                    av();
                }
                GlobalFunctions.OperateByUser = false;
            }
        }

        #region IDisposable Members
        /// <summary>
        /// The cleanup runs only when disposing is true and components exists. base.Dispose is
        /// called in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                if (m_Enable_ != null)
                    m_Enable_ = null;
                if (m_Visible_ != null)
                    m_Visible_ = null;
                if (m_TagBinding != null)
                    m_TagBinding = null;
                System.GC.SuppressFinalize(this);
                IsDisposed = true;
                
            }
            base.Dispose(disposing);
        }
        #endregion
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
