using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ControlsLib
{
  public class TabCtrl : AlphaControl
  {
    private IContainer components = null;
    public MyTabControl m_TabCtrl = null;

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

    public TabCtrl()
    {
      InitializeComponent();
      IsAlpha = false;
      m_TabCtrl = new MyTabControl();
      m_TabCtrl.Dock = DockStyle.Fill;
      Controls.Add(m_TabCtrl);
      m_TabCtrl.Mouse_Down += new EventHandler(m_TabCtrl_Mouse_Down);
    }

    private void m_TabCtrl_Mouse_Down(object sender, EventArgs e)
    {
      // Clicks on the inner tab control are passed on, so this control still reports its own mouse
      // down.
      MouseDownNotify();
      //重設拖曳狀態
      PR_Reset();
    }
    //取得或設定索引位置
    public int TabIdx
    {
      get { return m_TabCtrl.SelectedIndex; }
      set {
        // Out-of-range values are ignored, so SelectTab at the first or last page leaves the
        // selection unchanged.
        if ((value >= 0) && (value < m_TabCtrl.TabPages.Count))
          m_TabCtrl.SelectedIndex = value;
      }
    }
    //依序選取
    public void SelectTab(bool Next)
    {
      if (Next) TabIdx += 1;
      else TabIdx -= 1;
    }
    //設定頁籤名稱及字型
    public void SetTabPages(string[] TabNames, Font fnt)
    {
      m_TabCtrl.Font = fnt;
      // Existing pages and everything on them are removed before the new names are added.
      m_TabCtrl.TabPages.Clear();
      for (int i = 0; i < TabNames.Length; i++)
      {
        m_TabCtrl.TabPages.Add(new TabPage());
        m_TabCtrl.TabPages[i].Text = TabNames[i];
      }
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);
    }
  }
}
