using System;
using System.Windows.Forms;

namespace PR20_Lib
{
    /// <summary>
    /// Tree of a configuration page. Mouse_Down tells the page of any touch (Cfg_Base passes it on
    /// as user activity); MouseDoubleClick is a plain EventHandler that opens the selected entry.
    /// </summary>
    public class MyTreeView : TreeView
    {
        public event EventHandler Mouse_Down;
        public new event EventHandler MouseDoubleClick;

        public MyTreeView()
        {
            HideSelection = false;
            FullRowSelect = true;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (Mouse_Down != null) Mouse_Down(this, e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (MouseDoubleClick != null) MouseDoubleClick(this, e);
        }
    }
}
