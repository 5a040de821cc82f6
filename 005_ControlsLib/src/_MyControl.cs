using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace ControlsLib {
  /// <summary>
  /// In MyGdi.DrawCursor, X draws a vertical line placed by Pt.X and Y a horizontal one placed by
  /// Pt.Y.
  /// </summary>
  public enum Direction { X, Y };
  /// <summary>
  /// Members every screen control implements: tag binding, animation, drawing into a given Graphics
  /// and hit testing.
  /// </summary>
  public interface ITemplate {
    string TagBinding { get; set; }
    string ControlType { get; set; }
    void UpdateBinding(Object value);
    void InitTagSrcList();
    List<BindData> TagSrcList { get;}
    Object BindingValue { set; }
    bool BCLock { get; set; }
    void SetParent(ScreenFm Fm);
    void SetBandsCtrl();
    void DoAnimation();
    void UpdateAnimation();
    void FirstTimeUpdateBand();
    void DrawInternal(Graphics gx);
    bool HitTest(int x, int y);
    bool Visible { get; set; }
    bool IsAlpha { get; set; }
    string GroupName { get; set; }
  }
}
