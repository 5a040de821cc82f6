/*
 * Holds the indexes that identify a job's owner: tag type and source tag, plus an alarm index for
 * alarms or a job and target tag index for ACCM.
 */
using System.Xml.Serialization;
using System.Media;


namespace PR20_Lib
{
	public class JobOwnerData
	{
		public int m_TagType = 0;
		public int m_SrcTagIdx = 0;
		public int m_AlmIdx = 0;     // Alarm only
		public int m_JobIdx = 0;     // ACCM only
		public int m_TargetTagIdx = 0;  // ACCM only

		public JobOwnerData(int TagType, int SrcTagIdx, int AlmIdx, int JobIdx, int TargetTagIdx)
		{
			m_TagType = TagType;
			m_SrcTagIdx = SrcTagIdx;
			m_AlmIdx = AlmIdx;
			m_JobIdx = JobIdx;
			m_TargetTagIdx = TargetTagIdx;
		}
	}
}
