using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace ControlsLib
{
  public class GroupPanel : AlphaControl
  {
    private IContainer components = null;
    private bool m_GroupControls = false;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      components = new Container();
    }

    public GroupPanel()
    {
      InitializeComponent();
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);
    }
    //畫圖
    public override void Draw(Graphics gx)
    {
      //畫底色
      if (Back_Color != Color.Transparent)
        gx.FillRectangle(GlobalFunctions.GetBrush(Back_Color), CtrlRect);
    }

    //取得或設定開啟分群面板功能
    public bool GroupControls
    {
      get { return m_GroupControls; }
      set { m_GroupControls = value; }
    }

    //初始化
    public override void Initialize()
    {
      base.Initialize();
    }

    //釋放所有物件
    private void UnGroupControls()
    {
      // Adding a control to another collection removes it from this one, so the children are
      // copied first to keep the loop indices valid.
      Control[] ctrls = new Control[Controls.Count];
      Controls.CopyTo(ctrls, 0);
      //復原成分群前的樣子
      for (int i = 0; i < ctrls.Length; i++)
      {
        ParentFm.Controls.Add(ctrls[i]);
        // Each child takes this panel's place in the parent's z-order.
        ParentFm.Controls.SetChildIndex(ctrls[i], ParentFm.Controls.IndexOf(this));
        // Locations change from panel-relative to parent coordinates by adding the panel position.
        Point vP = new Point(ctrls[i].Location.X + CtrlPos.X, ctrls[i].Location.Y + CtrlPos.Y);
        ctrls[i].Location = vP;
      }
    }
  }
}
