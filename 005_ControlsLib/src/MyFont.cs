using Microsoft.WindowsCE.Forms;
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Design;

namespace ControlsLib
{
  /// <summary>
  /// Plain font description that creates no Font object, so Dispose has nothing to release. Size is
  /// held as a whole number.
  /// </summary>
  public class MyFont : IDisposable
  {
    private int _size;
    private string _name;
    private FontStyle _style;
    public MyFont(string name, int size, FontStyle style)
    {
      _size = size;
      _name = name;
      _style = style;
    }
    #region プロパティ
    public int Size
    {
      get { return _size; }
      set { _size=value; }
    }
    public string Name
    {
      get { return _name; }
      set { _name = value; }
    }
    public FontStyle Style
    {
      get { return _style; }
      set { _style = value; }
    }
    #endregion

    #region メソッド

    public void Dispose()
    {
    }
    #endregion
   }
}
