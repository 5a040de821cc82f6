using System;
using System.Collections;
using System.IO;
using System.Text;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// A symbol category file, Path\FileName (".cat2" is added when FileName lacks it). Format:
	/// UTF-8 text; the first line is the category's description, and each further non-empty line
	/// is one symbol: its decimal handle, a comma, and the symbol's XAML on that one line.
	/// Categories sort by file name.
	/// </summary>
	public class Category : IComparable, IDisposable
	{
		public string Path { get; set; } = "";
		public string FileName { get; set; } = "";
		public string Description { get; private set; } = "";

		private ArrayList handles = new ArrayList();
		private ArrayList symbols = new ArrayList();

		/// <summary>
		/// Reads the description and, unless descriptionOnly, the symbols. Returns the number of
		/// symbols read, or -1 when the file cannot be read (the description is then the file name).
		/// </summary>
		public int ReadCategoryFile(bool descriptionOnly)
		{
			string file = FileName.EndsWith(".cat2") ? FileName : FileName + ".cat2";
			Description = System.IO.Path.GetFileNameWithoutExtension(file);
			handles.Clear();
			symbols.Clear();
			string[] lines;
			try
			{
				lines = File.ReadAllLines(System.IO.Path.Combine(Path, file), Encoding.UTF8);
			}
			catch (Exception)
			{
				return -1;
			}
			if (lines.Length > 0)
				Description = lines[0];
			for (int i = 1; i < lines.Length && !descriptionOnly; i++)
			{
				int comma = lines[i].IndexOf(',');
				if (comma < 0)
					continue;
				handles.Add(Convert.ToInt64(lines[i].Substring(0, comma)));
				symbols.Add(lines[i].Substring(comma + 1));
			}
			return handles.Count;
		}

		public int GetIndexFromHandle(long handle)
		{
			return handles.IndexOf(handle);
		}

		public int ReadSymData(int index, ref string xaml)
		{
			if (index < 0 || index >= symbols.Count)
				return -1;
			xaml = (string)symbols[index];
			return 1;
		}

		public int CompareTo(object obj)
		{
			return string.Compare(FileName, ((Category)obj).FileName);
		}

		public void Dispose()
		{
			handles.Clear();
			symbols.Clear();
		}
	}
}
