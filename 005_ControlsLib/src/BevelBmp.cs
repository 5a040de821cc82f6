using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ControlsLib {
	/// <summary>
	/// ベベル縁取りのスタイル。
	/// </summary>
	public enum BevelStyle { None, ///<summary>ベベル縁取りなし。</summary>
							 Flat, ///<summary>フラットベベル。</summary>
                             /// <summary>
                             /// Members count up from 0 in declared order (Flat is 1, FrameLowered
                             /// is 9), so inserting or reordering one changes the value of every
                             /// later member.
                             /// </summary>
                             Single, Double, Raised, Lowered, DoubleRaised, DoubleLowered, FrameRaised, FrameLowered };

	/// <summary>
	/// 文字列などのアライメント指定。
	/// </summary>
	public enum TextAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight };

	/// <summary>
	/// 円形コントロールのベゼル円に付ける突起のスタイル。
	/// </summary>
	public enum FaceStyle { Smooth, RaisedNotch, LoweredNotch };

	/// <summary>
	/// ポインターのスタイル。
	/// </summary>
	public enum PointerType { Circle, Line, Triangle };

	/// <summary>
	/// 円形コントロールで表示する画像の行き先。
	/// </summary>
	public enum ImagePosition { Stretch, Normal, ControlCenter, DialCenter };

	/// <summary>
	/// スライダのメモリやバーのスタイル。
	/// </summary>
	public enum SliderElementsPosition { None, TopLeft, BottomRight, Both, Internal };

}
