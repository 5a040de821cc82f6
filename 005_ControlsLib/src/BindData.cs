using DataStore;

namespace ControlsLib
{
	/// <summary>
	/// Summary description for BindData.
	/// </summary>
	public class BindData
	{
		public string m_TagSource;
		public int m_TagIdx;
		public bool m_Bindable;
		public int m_Interval;
        public int m_Count;
        private bool rz = false;

		public BindData(string TagSource)
		{
			m_TagSource=TagSource;
			// Starts with tag index -1 and m_Bindable false. CanUpdate stays false until
			// m_Bindable is set.
			m_TagIdx=-1;
			m_Bindable=false;
			m_Interval=GlobalFunctions.GetScanRate(TagSource);
            m_Count = 0;
		}

		public bool CanUpdate()
		{
			return m_Bindable;
        }
	}
}
