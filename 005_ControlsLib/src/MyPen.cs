using System.Drawing;

namespace ControlsLib
{
    /// <summary>
    /// Trend pen settings. Defaults are cyan, width 1, scale -100 to 100.
    /// </summary>
    public class MyPenBase
    {
        private Color m_Color;
        private int m_Width;
        private double m_RangeHi;
        private double m_RangeLo;
        private string m_TagSrc = "";

        public MyPenBase()
        {
            m_Color = Color.Cyan;
            m_Width = 1;
            m_RangeHi = 100;
            m_RangeLo = -100;
        }

        #region プロパティ

        public Color Color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public double RangeHi
        {
            get { return m_RangeHi; }
            set { m_RangeHi = value; }
        }
        /// <summary>
        /// Same field as RangeLo; both names read and write it.
        /// </summary>
        public double RangeLow
        {
            get { return m_RangeLo; }
            set { m_RangeLo = value; }
        }
        public double RangeLo
        {
            get { return m_RangeLo; }
            set { m_RangeLo = value; }
        }

        public string TagBinding
        {
            get { return m_TagSrc; }
            set { m_TagSrc = value; }
        }

        #endregion
    }

    public class MyPen : MyPenBase
    {
        public MyPen()
        {
        }
        /// <summary>
        /// Copies colour, width and scale only; TagBinding keeps its empty default.
        /// </summary>
        public MyPen(MyPenBase mpb)
        {
            Color = mpb.Color;
            Width = mpb.Width;
            RangeLo = mpb.RangeLo;
            RangeHi = mpb.RangeHi;
        }
    }
    public class MyHistPen : MyPenBase
    {
        private string m_DataSrc = "";

        public MyHistPen()
        {
        }
        /// <summary>
        /// Copies the same fields as MyPen; TagBinding and DataSource start empty.
        /// </summary>
        public MyHistPen(MyPenBase mpb)
        {
            Color = mpb.Color;
            Width = mpb.Width;
            RangeLo = mpb.RangeLo;
            RangeHi = mpb.RangeHi;
        }

        public string DataSource
        {
            get { return m_DataSrc; }
            set { m_DataSrc = value; }
        }
    }
}
