using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

using NetToolKit;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// Helper class: Maintains information about mapping of Category names
	/// to symbol resource handles, and also loads and initializes
	/// the ListBox control with the category names.  在这里完成symbolfactory的tree view
	/// </summary>
	public class CategoryTree
	{
		/// <summary>
		/// Without a ListBox, FillTree returns -1 and CategoryCount is 0.
		/// </summary>
		public CategoryTree() {}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="treeControl">WindowsForm ListBox control</param>
		/// <param name="path">Folder of the category files</param>
		public CategoryTree(ListBox treeControl, string path)
		{
			treeListBox = treeControl;
			treeListBox.SelectedIndexChanged += new EventHandler(this.treeListBox_SelectedIndexChanged);
			// A null path leaves categoryPath null, so FillTree later returns -1.
			if (path==null)
			{
				System.Diagnostics.Debug.Assert(false, "Category path is not given");
				return;
			}
			else categoryPath = path;
		}

		private string categoryPath;
		public string CategoryPath
		{
			get { return categoryPath; }	
			// Assignments are discarded; only the constructor sets the path.
			set {}
		}
		public static string GetCategoryPath(string componentPath)
		{
			if (componentPath==null || componentPath=="")
			{
				System.Diagnostics.Debug.Assert(false, "Component path is empty");
				return "";
			}
			int index;
			string path = componentPath;
			// Replaces the last segment with Category_Files: "A\B\engine.dll" gives
			// "A\B\Category_Files". Without a backslash, Substring throws.
			index = path.LastIndexOf(@"\");
			path = path.Substring(0, index);
			path += @"\Category_Files";
			return path;
		}

		private Category categoryFile;
		public Category CategoryFile
		{
			get { return categoryFile; }
			set
			{
				categoryFile = value;
			}
		}

		private ListBox treeListBox = null;

		private int selectedIndex = -1;
		public int SelectedIndex
		{
			get { return selectedIndex; }
			set { selectedIndex = value; }
		}
		//number of Listbox items
		public int CategoryCount
		{
			get 
			{ 
				if (treeListBox!=null)
					return treeListBox.Items.Count;
				else
					return 0;
			}
		}

		public void Reset()
		{
			CategoryFile = null;
			if (treeListBox!=null)
				treeListBox.Items.Clear();
			if (categoryArray!=null)
				categoryArray.Clear();
		}
		/// <summary>
		/// Fill the list with Category names
		/// </summary>
		public int FillTree()
		{
			if (treeListBox==null)
			{
				System.Diagnostics.Debug.Assert(false, "Tree ListBox is null in FillTree");
				return -1;
			}
			if (categoryPath==null || categoryPath.Length<1)
			{
				System.Diagnostics.Debug.Assert(false, "Category Path length is zero");
				return -1;
			}
			//获得某个文件夹中的所有category文件名称集合
			string[] resources;
			// Painting stays suspended until EndUpdate, so every return after this line must call
			// it.
			treeListBox.BeginUpdate(); //Suspend painting
			Reset();
			try 
			{
				// A missing or unreadable directory throws here and is reported as -1.
				resources = Directory.GetFiles(CategoryPath, "*.cat2");
			} catch {//catch if the directory doesn't exist
				treeListBox.EndUpdate();
				return -1;
			}
			if (resources==null || resources.Length==0)
			{
				System.Diagnostics.Debug.Assert(false, "No resource files found");
				treeListBox.EndUpdate();
				return -1;
			}
			// Sorting by full path fixes the list order whatever order the file system returns.
			Array.Sort(resources);
			categoryArray = new ArrayList(resources.Length);
			string dir=null,  path=null, filename=null, extension=null;
			// At most 1000 category files are loaded.
			for (int i=0; i<resources.Length && i<1000; i++)
			{
				//分解文件名称，得到不带扩展名的文件名filename
				NetFile.SplitPath(resources[i], ref dir, ref path, ref filename, ref extension);
				Category category = new Category();
				category.Path = CategoryPath;
				category.FileName = filename;
				category.ReadCategoryFile(true);
				categoryArray.Add(category);
				treeListBox.Items.Add(category.Description);
			}
			categoryArray.Sort();
			treeListBox.EndUpdate();
			return 1; //ok
		}

		/// <summary>
		/// Only replaces the list box rows; categoryArray and CategoryFile are left as they are.
		/// </summary>
		public void FillTree(ArrayList descriptionList)
		{
			if (treeListBox.Items!=null)
				treeListBox.Items.Clear();
			for (int i=0; i<descriptionList.Count; i++)
				treeListBox.Items.Add(descriptionList[i]);
		}

		/// <summary>
		/// Static, so every CategoryTree shares it; Reset or FillTree on one instance replaces it
		/// for all.
		/// </summary>
		private static ArrayList categoryArray = new ArrayList(); //只包含当前类型的list，比如只有sign，在factory的switch界面点击其他类型code.direction就会初始化

		public delegate void	NotifyCategoryTreeSelChangedDelegate();
		public NotifyCategoryTreeSelChangedDelegate callbackNotifyCategoryTree = null;
		/// <summary>
		/// Respond to a change in the list selection
		/// </summary>
		private void treeListBox_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// This is an alternative to obtaining the cateogry file from memory - read it off
		/// disk and scan through the handles
		/// </summary>
		public int GetCategoryNameAndSymbolIndex(long symbolHandle, string categoryPath, out string categoryName)
		{
			categoryName = null;
			// Uses the parameter, not the field, and a missing directory throws to the caller.
			string[] resources = Directory.GetFiles(categoryPath, "*.cat2");
			if (resources==null || resources.Length==0)
			{
				System.Diagnostics.Debug.Assert(false, "No resource files found");
				return -1;
			}
			string dir=null,  path=null, filename=null, extension=null;
			for (int i=0; i<resources.Length && i<1000; i++)
			{
				//分解文件名称，得到不带扩展名的文件名filename
				NetFile.SplitPath(resources[i], ref dir, ref path, ref filename, ref extension);
				Category category = new Category();
				category.Path = categoryPath;
				category.FileName = filename;
				category.ReadCategoryFile(false);
				int indexExists = category.GetIndexFromHandle(symbolHandle);
				if (indexExists==-1)
					continue;
				// The first match in GetFiles order wins. The name returned is the file name
				// without extension, not the description. With no match the result is -1 and
				// categoryName stays null.
				categoryName = filename;
				return indexExists;
			}
			return -1;
		}
	}
}
