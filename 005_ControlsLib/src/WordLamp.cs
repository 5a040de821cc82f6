using System.ComponentModel;
using System.Windows.Forms;

namespace ControlsLib
{
    /// <summary>
    ///     WordLamp AlhaLamp字符灯控件
    /// </summary>
    public class WordLamp : LampBase
    {
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// This container is separate from LampBase's private one; each Dispose releases only its
        /// own.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public WordLamp()
        {

            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
            // Replaces the Fixed3D default inherited from LampBase with a single black outline.
            BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }
    }
}
