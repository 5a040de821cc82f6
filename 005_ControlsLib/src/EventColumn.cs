namespace ControlsLib
{
    /// <summary>
    /// One column of an alarm list: its width and whether it is shown.
    /// </summary>
    public class EventColumn
    {
        private int m_Width;
        private bool m_Visible = true;

        public EventColumn(int Width)
        {
            m_Width = Width;
        }

        public int Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }
    }
}
