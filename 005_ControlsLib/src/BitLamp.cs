using System.Windows.Forms;
using System.ComponentModel;

namespace ControlsLib
{
  //位元型燈號
  public class BitLamp : LampBase
  {
    private IContainer components = null;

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

    public BitLamp()
    {
      InitializeComponent();
      // Lamps start with a single-line border, and a caller can still change BorderStyle
      // afterwards.
      BorderStyle = BorderStyle.FixedSingle;
    }

    protected override void OnPaint(PaintEventArgs pe)
    {
      base.OnPaint(pe);
    }
  }
}
