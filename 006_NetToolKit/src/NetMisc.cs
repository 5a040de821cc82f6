/*
 * Small shared helpers: a random colour, a newline-based line count, clamping for short and
 * double, scale factors between two sizes, filling a combo box from a comma-separated string, and
 * reading a value under HKEY_LOCAL_MACHINE.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NetToolKit
{
	public class NetMisc
	{
		public static Color NetGetRandomColor() 
		{
			// Seeding from the clock on every call means calls within one tick give the same
			// colour; Next(255) yields 0 to 254 per channel.
			System.Random	rand = new System.Random(
				(int)System.DateTime.Now.Ticks);
	
			Color clr = Color.FromArgb(rand.Next(255), rand.Next(255), rand.Next(255));
			return clr;
		}

		public static int NetStringGetLineCount(string line)
		{
			// Counts newline characters plus one: an empty string gives 1 and "a\nb\n" gives 3.
			int Count = 1;
			int nLength = line.Length;
			for (int i = 0; i < nLength; i++)
				if (line[i] == '\n')
					Count ++;

			return Count;
		}

		public static short NetClamp(short Value, short MinLimit, short MaxLimit)
		{
			// If MinLimit exceeds MaxLimit the Min runs last, so MaxLimit wins.
			Value = Math.Max(Value, MinLimit);
			Value = Math.Min(Value, MaxLimit);

			return Value;
		}
	
		public static double NetClamp(double Value, double MinLimit, double MaxLimit)
		{
			Value = Math.Max(Value, MinLimit);
			Value = Math.Min(Value, MaxLimit);

			return Value;
		}
		public static void GetScaleFactor(Size originalSize, Size newSize, out float scaleX, 
											out float scaleY , bool stretch)
		{
			Rectangle	originalRect = new Rectangle(
				0, 0, originalSize.Width, originalSize.Height);
			Size	scaledSize = newSize;
			// Without stretch the width-based aspect size is used, so both factors match: 200 by
			// 100 into 100 by 80 gives 100 by 50 and factors 0.5 and 0.5.
			if( !stretch )
			{
				scaledSize = NetRectangle.GetAspectSize(originalSize, newSize);
			}
			
			float	originalWidth = originalSize.Width;
			float	originalHeight = originalSize.Height;

			float	currentClientWidth = scaledSize.Width;
			float	currentClientHeight = scaledSize.Height;

			scaleX = currentClientWidth / originalWidth;
			scaleY = currentClientHeight / originalHeight;
			
		}

		public static void PopulateCombo(ComboBox comboBox, string data)
		{
			// Pieces are not trimmed and existing items stay, so "a, b" adds "a" and " b".
			string[] arr = data.Split(',');
			foreach (string str in arr)
				comboBox.Items.Add(str);
		}
			
		#region ...Registory manager...

		/// <summary>
		/// give a subkey, it reads appropiate value....
		/// </summary>
		public static object ReadRegistryKey(string Subkey, string key)
		{
			string str = "";
			try
			{
				Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(Subkey);
				// A missing subkey gives an empty string, while a missing value inside an existing
				// subkey gives GetValue's null.
				if( registryKey == null )
					return str;
				return registryKey.GetValue(key);
			}
			catch
			{
				throw;
			}
		}		
		#endregion ...Registory manager...
	}
}
