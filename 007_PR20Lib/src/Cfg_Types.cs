using System;

//--------------------------------------------
//			Codes of the configuration pages (Cfg_Base)
//--------------------------------------------
namespace PR20_Lib
{
    /// <summary>
    /// Math channel kinds, the TagData.m_ChType values of Cfg_Base.MathTypes.
    /// </summary>
    public enum eAIType { Math = 1, Cont = 2, Tolz = 3 }
    /// <summary>
    /// The ParamType that PR20_Global.GetJobParamType gives: 2 totalizer, 3 counter, 4 report,
    /// 5 min/max/ave.
    /// </summary>
    public enum eParmType { tt = 2, rdis = 3, rkeyPoint = 4, rkeyPoint2 = 5 }
    /// <summary>
    /// Owner kinds of a job (JobOwnerData.m_TagType).
    /// </summary>
    public enum eTagType { TYPE_AI = 0, TYPE_DI, TYPE_Timer, TYPE_SYS }
    public enum eAlmJob { Job1 = 1, Job2 = 2 }
    public enum eAlmJobSelect { None = 0 }
    /// <summary>
    /// AlarmData.m_Active.
    /// </summary>
    public enum eEnable { Disable = 0, Enable = 1 }
    /// <summary>
    /// Index into Cfg_Base.TriggerTable.
    /// </summary>
    public enum eTrigger { Disable = 0, ByTime = 1, ByChange = 2 }
    /// <summary>
    /// The CfgDef.TYPE_* codes the event entries are created with.
    /// </summary>
    public enum eCfgType { TYPE_IDX = 0, TYPE_TEXT = 1, TYPE_COMBO = 5, TYPE_JOB = 6 }
    /// <summary>
    /// Index of "Error" in Cfg_Base.EvntTypeTable (PR20_Global.EventTypes.Error).
    /// </summary>
    public enum EventType { Failure = 7 }
    /// <summary>
    /// A model code other than the recorders' 6, 20 and 48.
    /// </summary>
    public enum eModel { DX2010 = 2010 }
}
