/*
 * Defines numeric codes for configuration groups and entry kinds. It also defines a settings entry
 * that holds one label plus a value: text, a selected index, a job/parameter pair, two status
 * bytes or a scale table. Each entry mirrors itself as a TreeView node whose text reads "label:
 * value". While s_CfgCreating is true, every constructor except the type-only one appends the
 * entry to the shared s_Cfgs list, and to the tree if one is set, so SetCfgs and then SetTree must
 * run before entries are built. EditData opens a shared dialog chosen by the entry kind. Each
 * setter records the new value, sets the static s_Modified flag to whether it changed, and
 * rewrites the node text; the Apply methods copy stored values back into caller fields.
 */
using System;
using System.Drawing;

using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using DataStore;

using PR20_Lib;
using ControlsLib;
using ListBox = System.Windows.Forms.ListBox;

//--------------------------------------------
//			PR20 Configuration
//--------------------------------------------
namespace PR20_Lib
{
	/// <summary>
	/// The TYPE_ values choose both the editor dialog in EditData and the text format in
	/// ShowAllText. Some CFG_ values are group numbers that ChangeNotify maps to an index.
	/// </summary>
	public class CfgDef
	{
		public const int CFG_CFG				= 0;
		public const int CFG_AI				= 1;
		public const int CFG_DI					= 2;
		public const int CFG_AO					= 3;
		public const int CFG_MATH			= 4;
		public const int CFG_TIMER		= 5;
		public const int CFG_CONT			= 6;
		public const int CFG_TOLZ				= 7;
		public const int CFG_CLOCK			= 8;
		public const int CFG_MSG					= 9;
		public const int CFG_DISP				= 10;
		public const int CFG_INSTRU			= 11;
		public const int CFG_SECURITY		= 12;
		public const int CFG_SYSINFOR		= 13;
		public const int CFG_BATCH				= 14;
		public const int CFG_PRINT				= 15;
		public const int CFG_EVENT			= 99;
		public const int CFG_PEN				=100;

		public const int TYPE_NONE				=0;
		public const int TYPE_VALUE				=1;	//Numeric
		public const int TYPE_TEXT				=2;	//String
		public const int TYPE_STATICTEXT		=3;	//Static String
		public const int TYPE_EXPRESS			=4;	//Math Expression
		public const int TYPE_SELECT			=5;	//List select
		public const int TYPE_SETJOB			=6;	//Set Job
		public const int TYPE_ROC				=7;	//ROC
		public const int TYPE_TABLE				=8;	//Scale Table
		public const int TYPE_IP				=9;	//IP
		public const int TYPE_WEBADDR			=10;	//URL
		public const int TYPE_PASSWORD			=11;	//Password
		public const int TYPE_SETSTATUS			=12;	//Select Status
		public const int TYPE_PHONENUMBER		=13;	//Phone Number
		public const int TYPE_AI				=14;	//Analog Input
		public const int TYPE_DI				=15;	//Discret Input
		public const int TYPE_AO				=16;	//Analog Output
		public const int TYPE_DO				=17;	//Discret Output
		public const int TYPE_MATH				=18;	//Math Expression
		public const int TYPE_TIMER				=19;	//Scheduler
		public const int TYPE_CLOCK				=20;	//RTC
		public const int TYPE_MSG				=21;	//Message
		public const int TYPE_DISP				=22;	//Display
		public const int TYPE_INSTRU			=23;	//Instrument
		public const int TYPE_SECURITY			=24;	//Security
		public const int TYPE_SYSINFOR			=25;	//System Operator
		public const int TYPE_BATCH				=26;	//Batch
		public const int TYPE_PRINT				=27;	//Auto Print

		public const int VR_HASDEC	= 0;
		public const int VR_NODEC	= 1;
		public const int VR_HASDECRNG	= 2;
		public const int TR_EMPTY		= 0;	//TR Empty
		public const int TR_DUPLICATE	= 1;	//duplicate channel tag
		public const int TR_BOTH		= 2;	//Both
	}
//--------------------------------------------
//			Configuration Base
//--------------------------------------------
	public partial class CfgData
	{
		/// <summary>
		/// Each entry's own, written only by SetSelectData.
		/// </summary>
		private bool m_Chg = false;
		/// <summary>
		/// The buttons used by ShowError. IsDataValid shows a failed check's message only while
		/// this is OK; any other value suppresses that one message and is reset to OK.
		/// </summary>
		public static System.Windows.Forms.MessageBoxButtons s_MsgBoxBtn = MessageBoxButtons.OK;

		//Static Variables
		public static bool s_CfgCreating = true;
		/// <summary>
		/// True only while EditData runs, so SetSelectData scrolls the node into view only for
		/// edits made through a dialog.
		/// </summary>
		public static bool s_CfgEditing = false;
		public static TreeView s_Tree = null;
		/// <summary>
		/// Holds entries in creation order; InsertTreeNode relies on that order to put a re-shown
		/// node back in place.
		/// </summary>
		public static System.Collections.Generic.List<CfgData> s_Cfgs = null;
		/// <summary>
		/// Shared by all entries and overwritten by every setter, so it only reflects the most
		/// recent set; ChangeNotify does nothing while it is false.
		/// </summary>
		public static bool	s_Modified = false;
		public static bool	s_SaveCfg = false;
		public delegate void DataChangeDelegate(CfgData cfg);
		/// <summary>
		/// Cleared at the start of each EditData call and set only for the group kinds (AI through
		/// PRINT), which open no dialog here, so the caller can tell which group to edit.
		/// </summary>
		public static CfgData s_CurCfg = null;
		/// <summary>
		/// Created only for TYPE_TABLE in InitBase; SetTableData, ShowAllText's table case and
		/// ApplyTableData need it to exist.
		/// </summary>
		private DataChangeDelegate m_OnChange; private DataStore.TScaleTable m_ScaleTable;
		public delegate bool CheckSyntaxDelegate(CfgData cfg);
		private CheckSyntaxDelegate m_OnCheckSyntax;
		/// <summary>
		/// Message shown by IsDataValid after a failed syntax check; emptied after every failure.
		/// </summary>
		public static string s_ErrorMsg = "";

		/// <summary>
		/// True while the node is attached to the tree; SetVisible changes it.
		/// </summary>
		public bool m_Visible = true;
		public bool m_Operate = false;
		/// <summary>
		/// Passed to the text dialog as its length limit for this entry only.
		/// </summary>
		public int  MaxStringLen = 1000;
		private String m_Label = ""; private String m_Data = "";
		/// <summary>
		/// Index into m_Items; -1 means no selection after SetItems with an empty list.
		/// </summary>
		private int	 m_CurSel = 0; private int m_Job = 0, m_Param = 0;
		/// <summary>
		/// Byte 0 is the status kind (0 to 4 in GetStatusData), byte 1 the index within that kind.
		/// </summary>
		private byte[] m_Status = new byte[2];
		private int m_Type = 0;
		public System.Collections.Generic.List<object> m_Items = new System.Collections.Generic.List<object>();
		/// <summary>
		/// m_Parent is null for entries at the tree root; SetVisible uses it to pick the collection
		/// to remove from or insert into.
		/// </summary>
		public System.Windows.Forms.TreeNode m_TreeNode = null, m_Parent = null;
		public  int m_NodeIdx = 0;

		public CfgData(String label)
		{
			InitBase(label, CfgDef.TYPE_NONE, null);
		}
		public CfgData(String label, int type)
		{
			InitBase(label, type, null);
		}
		/// <summary>
		/// Skips InitBase, so the entry is neither registered nor given a node and keeps an empty
		/// label; ShowAllText then returns at once, so its setters never touch a node.
		/// </summary>
		public CfgData(int type)
		{
			m_Type = type;//No label config data to caculate combox position
		}
		public CfgData(String label, CfgData trParent)
		{
			InitBase(label, CfgDef.TYPE_NONE, trParent);
		}
		public CfgData(String label, int type, CfgData trParent)
		{
			InitBase(label, type, trParent);
		}
		/// <summary>
		/// Registration happens only while s_CfgCreating is set; otherwise the entry just stores
		/// label and type.
		/// </summary>
		void InitBase(String label, int type, CfgData trParent)
		{
			if(s_CfgCreating)
			{
				s_Cfgs.Add(this);
				if(s_Tree != null)
				{
					if(trParent != null)
					{
						// trParent must already own a node, which needs s_Tree to have been set
						// when the parent was created.
						m_TreeNode = trParent.m_TreeNode.Nodes.Add(label);
						m_Parent = trParent.m_TreeNode;
						m_NodeIdx = m_TreeNode.Parent.Nodes.IndexOf(m_TreeNode);
					}else
					{
						m_TreeNode = s_Tree.Nodes.Add(label);
						m_NodeIdx = s_Tree.Nodes.IndexOf(m_TreeNode);
					}
				}
			}
			m_Label = label;
			m_Type = type;
			if(m_Type == CfgDef.TYPE_TABLE)
				m_ScaleTable = new TScaleTable();
		}
		/// <summary>
		/// If the new list is shorter, the selection is clamped to the last item. An empty list
		/// clamps it to -1, which shows no item.
		/// </summary>
		public void SetItems(object[] items)
		{
			m_Items.Clear(); m_Items.AddRange(items);
			if(m_CurSel >= m_Items.Count)
				SetSelectData(m_Items.Count - 1);
		}
		/// <summary>
		/// Replaces the list box contents with this entry's items in the same order.
		/// </summary>
		public void GetItems(ListBox.ObjectCollection items)
		{
			items.Clear();
			for(int i = 0; i < m_Items.Count; i++)
				items.Add(m_Items[i]);
		}
		/// <summary>
		/// Each dialog is created once and kept in PR20_Global for reuse by every entry. Kinds
		/// without a dialog, including NONE, STATICTEXT and the group kinds, return Cancel.
		/// </summary>
		public System.Windows.Forms.DialogResult EditData()
		{
			s_CfgEditing = true; s_CurCfg = null;
			System.Windows.Forms.DialogResult Result = System.Windows.Forms.DialogResult.Cancel;
			switch(m_Type)
			{
				case CfgDef.TYPE_VALUE:
				case CfgDef.TYPE_ROC:
				case CfgDef.TYPE_IP:
				case CfgDef.TYPE_PHONENUMBER:
				{
					if(PR20_Global.pNumDlg == null) PR20_Global.pNumDlg = new SetNumDlg();
					System.Windows.Forms.Form NumForm = (System.Windows.Forms.Form)PR20_Global.pNumDlg;
					// Found by reflection, so the dialog receives this entry only if it has a
					// public SetData method; otherwise it opens without the entry's data.
					System.Reflection.MethodInfo mInfo = NumForm.GetType().GetMethod("SetData");
					if(mInfo != null)
						mInfo.Invoke(NumForm, new object[1]{this});
					Result = NumForm.ShowDialog(); break;
				}
				case CfgDef.TYPE_TEXT:
				case CfgDef.TYPE_WEBADDR:
				case CfgDef.TYPE_PASSWORD:
				{
					if(PR20_Global.pTextDlg == null)  PR20_Global.pTextDlg = new SetTextDlg();

					//close password char display
					if(m_Type == CfgDef.TYPE_PASSWORD) PR20_Global.pTextDlg.PasswordChar = '*';
					else                               PR20_Global.pTextDlg.PasswordChar = '\0';

					// The dialog starts with the current text, and the entry changes only when the
					// user presses OK. MaxLen is then restored to Int16.MaxValue so the next user
					// of the shared dialog is not limited by this entry's limit.
					PR20_Global.pTextDlg.Result = m_Data; //Display existing data
					PR20_Global.pTextDlg.MaxLen = MaxStringLen;
					Result = PR20_Global.pTextDlg.ShowDialog();
					if(Result == System.Windows.Forms.DialogResult.OK) SetTextData(PR20_Global.pTextDlg.Result);
					PR20_Global.pTextDlg.MaxLen = Int16.MaxValue; break;
				}
				case CfgDef.TYPE_EXPRESS:
				{
					if(PR20_Global.pMathDlg == null) PR20_Global.pMathDlg = new SetMathDlg();
					System.Reflection.MethodInfo mInfo = PR20_Global.pMathDlg.GetType().GetMethod("SetData");
					if(mInfo != null)
						mInfo.Invoke(PR20_Global.pMathDlg, new object[1]{this});
					Result = PR20_Global.pMathDlg.ShowDialog();
					break;
				}
				case CfgDef.TYPE_SELECT:
				{
					if(PR20_Global.pSelDlg == null) PR20_Global.pSelDlg = new SelectDlg();
					PR20_Global.pSelDlg.SetData(this);
					Result = PR20_Global.pSelDlg.ShowDialog();
					break;
				}
				case CfgDef.TYPE_SETJOB:
				case CfgDef.TYPE_SETSTATUS:
				{
					if(PR20_Global.pJobDlg == null) PR20_Global.pJobDlg = new SetJobDlg();
					System.Reflection.MethodInfo mInfo = PR20_Global.pJobDlg.GetType().GetMethod("SetData");
					if(mInfo != null)
						mInfo.Invoke(PR20_Global.pJobDlg, new object[1]{this});
					Result = PR20_Global.pJobDlg.ShowDialog();
					break;
				}
				case CfgDef.TYPE_TABLE:
				{
					if(PR20_Global.pTableDlg == null) PR20_Global.pTableDlg = new SetTableDlg();
					System.Reflection.MethodInfo mInfo = PR20_Global.pTableDlg.GetType().GetMethod("SetData");
					if(mInfo != null)
						mInfo.Invoke(PR20_Global.pTableDlg, new object[1]{this});
					Result = PR20_Global.pTableDlg.ShowDialog();
					break;
				}
				case CfgDef.TYPE_AI:
				case CfgDef.TYPE_DI:
				case CfgDef.TYPE_AO:
				case CfgDef.TYPE_DO:
				case CfgDef.TYPE_MATH:
				case CfgDef.TYPE_TIMER:
				case CfgDef.TYPE_CLOCK:
				case CfgDef.TYPE_MSG:
				case CfgDef.TYPE_DISP:
				case CfgDef.TYPE_INSTRU:
				case CfgDef.TYPE_SECURITY:
				case CfgDef.TYPE_SYSINFOR:
				case CfgDef.TYPE_BATCH:
				// Result stays Cancel here; s_CurCfg marks this entry for the caller.
				case CfgDef.TYPE_PRINT: s_CurCfg = this; break;
			}
			s_CfgEditing = false;
			return Result;
		}
		public void SetTextData(String txtData)//Call by user input
		{
			// Uses string equality, so setting the same text again clears s_Modified.
			s_Modified = m_Data != txtData;
			m_Data = txtData;
			ShowAllText();
		}
		/// <summary>
		/// If the OnChange handler selects on another entry, s_Modified still ends up with this
		/// entry's own change flag. The handler runs even when the index is unchanged.
		/// </summary>
		public void SetSelectData(int Idx)//Call by user selet
		{
			m_Chg = m_CurSel != Idx;
			m_CurSel = Idx;
			// The handler already sees the new index and may set other entries.
			if(m_OnChange != null) m_OnChange(this);
			s_Modified = m_Chg;
			ShowAllText();
			// m_TreeNode is null for entries built without a tree, hence the check.
			if(s_CfgEditing && m_TreeNode != null) m_TreeNode.EnsureVisible();
		}
		public void SetJobData(int Job, int Param)
		{
			// Counts as modified if either value differs.
			s_Modified = m_Job != Job || m_Param != Param;
			m_Job = Job; m_Param = Param;
			ShowAllText();
		}
		public void SetStatus(int Type, int Idx)//Call by user selet
		{
			// Both values are cut to a byte before comparing and storing; with the default
			// unchecked conversion, Idx 257 is stored and compared as 1.
			s_Modified = m_Status[0] != (byte)Type || m_Status[1] != (byte)Idx;
			m_Status[0] = (byte)Type; m_Status[1] = (byte)Idx;
			ShowAllText();
		}
		public void SetTableData(TScaleTable Table)//Call by user input
		{
			// Needs m_ScaleTable to exist, so only TYPE_TABLE entries may call this. It keeps a
			// new TScaleTable built from Table rather than the caller's instance.
			s_Modified = !m_ScaleTable.Equals(Table);
			m_ScaleTable = new TScaleTable(Table);
			ShowAllText();
		}
		/// <summary>
		/// Hides the expand glyphs and expands every node, so the whole configuration stays open.
		/// </summary>
		public static void SetTree(TreeView tv)
		{
			s_Tree = tv;
			tv.ShowPlusMinus = false;
			tv.ExpandAll();
		}
		public static void SetCfgs(System.Collections.Generic.List<CfgData> cfgs)
		{
			s_Cfgs = cfgs;
		}
		public event DataChangeDelegate OnChange
		{
			// Synchronized on instance accessors locks the entry itself, so add and remove calls
			// on one entry do not interleave.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_OnChange = (DataChangeDelegate)System.Delegate.Combine(m_OnChange, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_OnChange = (DataChangeDelegate)System.Delegate.Remove(m_OnChange, value);
			}
		}
		public event CheckSyntaxDelegate OnCheckSyntax
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				m_OnCheckSyntax = (CheckSyntaxDelegate)System.Delegate.Combine(m_OnCheckSyntax, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				m_OnCheckSyntax = (CheckSyntaxDelegate)System.Delegate.Remove(m_OnCheckSyntax, value);
			}
		}
		/// <summary>
		/// Returns true when no checker is attached. With several checkers, only the last one's
		/// return value decides the result, as with any multicast delegate.
		/// </summary>
		public bool IsDataValid()
		{
			if(m_OnCheckSyntax != null)
			{
				if(!m_OnCheckSyntax(this))
				{
					if(s_MsgBoxBtn == MessageBoxButtons.OK) ShowError(s_ErrorMsg);
					else s_MsgBoxBtn = MessageBoxButtons.OK;
					s_ErrorMsg = "";
					return false;
				}
			}
			return true;
		}
		public static System.Windows.Forms.DialogResult ShowError(String Err)
		{
			return DataStore.GlobalFunctions.ShowMsg(Err, "Message", s_MsgBoxBtn);
		}
		/// <summary>
		/// Needs s_Tree to be set and the node to be attached to it.
		/// </summary>
		public  void Select()
		{
			s_Tree.SelectedNode = m_TreeNode;
			s_Tree.Focus();
		}
		/// <summary>
		/// Switching to SELECT or ROC resets the selection to the first item when there are items.
		/// That fires OnChange and updates s_Modified.
		/// </summary>
		public void ChangeType(int type)
		{
			m_Type = type;
			if(m_Type == CfgDef.TYPE_SELECT || m_Type == CfgDef.TYPE_ROC)
			{
				if(m_Items.Count > 0) SetSelectData(0);//should fix problem of data pool cross
			}
			ShowAllText();
		}
		/// <summary>
		/// Detaches and later reattaches the same node object, so its text and child nodes survive
		/// hiding.
		/// </summary>
		public void SetVisible(bool flg)
		{
			if(m_Visible != flg)
			{
				m_Visible = flg;
				if(!m_Visible)
				{
					if(m_Parent != null) m_Parent.Nodes.Remove(m_TreeNode);
					else                 s_Tree.Nodes.Remove(m_TreeNode);
				}
				else
				{
					if(m_Parent != null) InsertTreeNode(m_Parent.Nodes);
					else                 InsertTreeNode(s_Tree.Nodes);
					s_Tree.ExpandAll();
				}
			}
		}
		void InsertTreeNode(TreeNodeCollection Nodes)
		{
			// Looks for the next later entry in s_Cfgs whose node is currently in Nodes and
			// inserts before it, or appends if none is found. Example: siblings A, B, C with B
			// hidden; C is found at index 1, B goes to 1, and the order is A, B, C again. After
			// the break, i holds a node index, not a list index.
			int i = s_Cfgs.IndexOf(this) + 1;
			TreeNode tn = null; bool Found = false;
			while(i < s_Cfgs.Count)
			{
				tn = s_Cfgs[i].m_TreeNode;
				if(Nodes.Contains(tn))
				{
					i = Nodes.IndexOf(tn); Found = true; break;
				}
				i++;
			}
			if(!Found) i = Nodes.Count;
			Nodes.Insert(i, m_TreeNode);
		}
		////
		public String GetTitle()
		{
			return m_Label;
		}
		public String GetTextData()
		{
			// Returns "" instead of null.
			if(m_Data == null) return "";
			else return m_Data.ToString();
		}
		/// <summary>
		/// Needs m_CurSel to be a valid index; -1 or an index past the end throws.
		/// </summary>
		public String GetSelText()
		{
			return m_Items[m_CurSel].ToString();
		}
		public int  GetSelect()
		{
			return m_CurSel;
		}
		public void GetJob(ref int Job, ref int Param)
		{
			Job = m_Job; Param = m_Param;
		}
		public void GetStatus(ref int Type, ref int Idx)
		{
			Type = m_Status[0]; Idx = m_Status[1];
		}
		public TScaleTable GetTableData()
		{
			return m_ScaleTable;
		}
		public int GetCfgType()
		{
			return m_Type;
		}
		public bool EnableEnterBtn()
		{
			return m_Type != CfgDef.TYPE_NONE && m_Type != CfgDef.TYPE_STATICTEXT;
		}
		/// <summary>
		/// Builds "label: value". For example, a TYPE_VALUE entry labelled "Range" with data "100"
		/// shows "Range: 100". Password entries always show the same fixed run of asterisks
		/// whatever the length.
		/// </summary>
		void ShowAllText()
		{
			if(m_Label == "") return;
			String Label = m_Label, Data = ": ";
			switch(m_Type)
			{
				case CfgDef.TYPE_PASSWORD:	Data += "******************"; break;
				case CfgDef.TYPE_VALUE:
				case CfgDef.TYPE_TEXT:
				case CfgDef.TYPE_STATICTEXT:
				case CfgDef.TYPE_EXPRESS:
				case CfgDef.TYPE_IP:
				case CfgDef.TYPE_WEBADDR:
				case CfgDef.TYPE_PHONENUMBER: Data += m_Data; break;
				case CfgDef.TYPE_SELECT:    if(m_CurSel >= 0) Data += m_Items[m_CurSel].ToString(); break;
				case CfgDef.TYPE_SETJOB:   	Data += PR20_Global.GetJobData(m_Job, m_Param); break;
				// Shows the text, a slash, then the selected item, so ROC entries also need a
				// valid selection.
				case CfgDef.TYPE_ROC:       Data += 	m_Data + "/" + m_Items[m_CurSel] ; break;
				case CfgDef.TYPE_TABLE:
				{
					if(m_ScaleTable.m_Count == 0) Data += "Empty";
					else Data += "Point 1 to " + m_ScaleTable.m_Count.ToString();
					break;
				}
				case CfgDef.TYPE_SETSTATUS: Data += GetStatusData(m_Status[0], m_Status[1]); break;
				// Other kinds drop the ": " and append the raw text; with empty text, the node
				// shows only the label.
				default:		         	Data         = m_Data; break;
			}
			m_TreeNode.Text = Label + Data;
		}
		/// <summary>
		/// Kind 0 uses a fixed table entry, 1 a DI tag name and 4 a tag name offset by m_nAI. Kinds
		/// 2 and 3 build names from a 1-based index, e.g. kind 2 with Idx 0 gives "DO1". Any other
		/// kind gives "".
		/// </summary>
		String GetStatusData(int Type, int Idx)
		{
			String Str = "";
			switch(Type)
			{
				case 0: Str = Cfg_Base.EnableTable[0]; break;
				case 1: Str = PR20_Global.DICfg[Idx].m_Tag.m_Name; break;
				case 2: Str = "DO" + (Idx + 1).ToString(); break;
				case 3: Str = "AO" + (Idx + 1).ToString(); break;
				case 4: Str = PR20_Global.TagCfg[PR20_Global.m_nAI + Idx].m_Tag.m_Name; break;
			}
			return Str;
		}
		////
		public void ApplyTextData(ref String text)
		{
			text = m_Data;
		}
		public void ApplyTextData(ref double value)
		{
			// double.Parse uses the current culture and throws FormatException on non-numeric
			// text.
			value = double.Parse(m_Data);
		}
		public void ApplyTextData(ref ushort value)
		{
			// Parsed as double, then truncated, so "12.7" gives 12.
			value = (ushort)double.Parse(m_Data);
		}
		public void ApplySelData(ref byte CurSel)//Byte, Short, Int, and String
		{
			CurSel = (byte)m_CurSel;
		}
		public void ApplySelData(ref short CurSel)
		{
			CurSel = (short)m_CurSel;
		}
		public void ApplySelData(ref ushort CurSel)
		{
			CurSel = (ushort)m_CurSel;
		}
		public void ApplySelData(ref byte CurSel, int Offset)
		{
			// The offset is added before the cast; selection 2 with Offset 1 gives 3.
			CurSel = (byte)(m_CurSel + Offset);
		}
		public void ApplySelData(ref ushort CurSel, int Offset)
		{
			CurSel = (ushort)(m_CurSel + Offset);
		}
		public void ApplySelData(ref sbyte CurSel)
		{
			CurSel = (sbyte)m_CurSel;
		}
		public void ApplySelData(ref int CurSel)
		{
			CurSel = m_CurSel;
		}
		public void ApplyJobData(ref int Job,ref int Param)
		{
			Job = m_Job; Param = m_Param;
		}
		/// <summary>
		/// Writes this entry's two status bytes at position Idx of two caller arrays, which must be
		/// longer than Idx.
		/// </summary>
		public void ApplyStatus(int Idx, ref byte[] Status1, ref byte[] Status2)
		{
			Status1[Idx] = m_Status[0];
			Status2[Idx] = m_Status[1];
		}
		public void ApplyTableData(ref TScaleTable table)
		{
			// The caller gets a new TScaleTable built from the stored one, not the stored
			// instance.
			table = new TScaleTable(m_ScaleTable);
		}

		public static void ApplyByte(ref byte a, byte b)
		{
			a = b;
		}
		//--------------------------------------------
		//		Change Notify
		//--------------------------------------------
		//AI 1-20
		//EI 81-88, 21-66
		//MA-MH 21-28
		//MATH 21-40    AO 1-4
		//TT   21-24
		//Instrument 1-40
		public static void ChangeNotify(int CfgType, int Index)
		{
			// Acts only if the most recent setter changed a value. AI, PEN and EVENT indexes are
			// kept as given, MATH indexes are shifted by 20 (MATH 1 becomes 21, matching the
			// ranges listed above), and other groups give 0.
			if(!s_Modified) return;
			int SchIdx = 0;
			switch(CfgType)
			{
				case CfgDef.CFG_AI:		  SchIdx = Index; break;
				case CfgDef.CFG_MATH:	  SchIdx = Index + 20; break;
				case CfgDef.CFG_PEN: 	  SchIdx = Index; break;
				case CfgDef.CFG_EVENT: 	  SchIdx = Index; break;
			}
		}
	}
}//------------------------------------------------------
