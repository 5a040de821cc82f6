using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using SymbolFactoryNetEngine;
using Xunit;

// Jobs of 009_SymbolFactoryNetEngine and 008_SymbolFactoryDotNet, drawn into bitmaps (needs Xvfb).
public class SymbolFactoryTests
{
	// A 100x50 canvas whose left half is one grey polygon.
	const string HalfXaml = "<Canvas Width=\"100\" Height=\"50\"><Polygon Fill=\"#808080\" Points=\"0,0 50,0 50,50 0,50\" /></Canvas>";

	static int Argb(Bitmap bmp, int x, int y) { return bmp.GetPixel(x, y).ToArgb(); }

	[Fact]
	public void Symbol_FillFlipRotation_DrawsTwice()
	{
		Symbol symbol = new Symbol(HalfXaml);
		symbol.FillColorMode = FillColorModeOptions.Solid;
		symbol.FillColor = Color.Red;
		symbol.BackStyle = BackStyleOptions.Opaque;
		symbol.BackColor = Color.Blue;
		symbol.Flip = FlipOptions.Horizontal;
		symbol.Rotation = 90;
		using (Bitmap bmp = new Bitmap(50, 100))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			Assert.Equal(1, symbol.Draw(g, new Rectangle(0, 0, 50, 100)));
			Assert.Equal(1, symbol.Draw(g, new Rectangle(0, 0, 50, 100)));
			// Flipped, the red half is on the right; RotateImage turns 90 degrees counter-clockwise,
			// which puts it at the top (unflipped it would be at the bottom).
			Assert.Equal(Color.Red.ToArgb(), Argb(bmp, 25, 25));
			Assert.Equal(Color.Blue.ToArgb(), Argb(bmp, 25, 75));
		}
		// Rotation 1, the default of the shared options, is no quarter turn: drawn unrotated.
		symbol.Flip = FlipOptions.None;
		symbol.Rotation = 1;
		using (Bitmap bmp = new Bitmap(100, 50))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			symbol.Draw(g, new Rectangle(0, 0, 100, 50));
			symbol.Draw(g, new Rectangle(0, 0, 100, 50));
			Assert.Equal(Color.Red.ToArgb(), Argb(bmp, 40, 25));
			Assert.Equal(Color.Blue.ToArgb(), Argb(bmp, 75, 25));
		}
	}

	[Fact]
	public void StandardControl_AnalogValueAcrossBreakpoints_ChangesBandColour()
	{
		StandardControl control = new StandardControl();
		// As a designer loads it: a band colour set between BeginInit and EndInit.
		control.BeginInit();
		control.Band2Color = Color.Blue;
		control.EndInit();
		control.Size = new Size(100, 100);
		// A grey square filling the 100x100 canvas, without outline, in the DebugData text form.
		control.DebugData = new DebugClass("001,100,100,1,255,128,128,128,255,0,0,0,1,1,0,4,0,0,100,0,100,100,0,100,");
		control.AnimationMode = AnimationModeOptions.Analog;
		using (Bitmap bmp = new Bitmap(100, 100))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			control.AnalogValue1 = 95;	// at or above the 90 breakpoint: band 1, red
			control.AlphaDraw(g);
			control.AlphaDraw(g);
			Assert.Equal(Color.Red.ToArgb(), Argb(bmp, 50, 50));
			control.AnalogValue1 = 55;	// below 90, 80 and 70, above 50: band 4, yellow
			control.AlphaDraw(g);
			Assert.Equal(Color.Yellow.ToArgb(), Argb(bmp, 50, 50));
			control.AnalogValue1 = 85;	// band 2, in the designer's colour
			control.AlphaDraw(g);
			Assert.Equal(Color.Blue.ToArgb(), Argb(bmp, 50, 50));
		}
	}

	[Fact]
	public void CutawayControl_FillFollowsLevel_DiscreteBandColours()
	{
		CutawayControl control = new CutawayControl();
		// As a designer loads it: a band breakpoint set between BeginInit and EndInit.
		control.BeginInit();
		control.Band4Breakpoint = 40;
		control.EndInit();
		Assert.Equal(40, control.Band4Breakpoint);
		control.Size = new Size(20, 100);
		Color empty = control.EmptyColor, fill = control.FillColor;
		using (Bitmap bmp = new Bitmap(20, 100))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			control.Level = 30;
			control.AlphaDraw(g);
			control.AlphaDraw(g);
			Assert.Equal(fill.ToArgb(), Argb(bmp, 10, 85));
			Assert.Equal(empty.ToArgb(), Argb(bmp, 10, 30));
			control.Level = 80;
			control.AlphaDraw(g);
			Assert.Equal(fill.ToArgb(), Argb(bmp, 10, 30));
			// Band 2 (ChangeColor, yellow) switched on by its discrete value colours the fill.
			control.AnimationMode = AnimationModeOptions.DiscreteColorChange;
			control.DiscreteValue2 = true;
			control.AlphaDraw(g);
			Assert.Equal(Color.Yellow.ToArgb(), Argb(bmp, 10, 85));
		}
	}

	[Fact]
	public void CategoryTree_ListsCategoryFiles_AndReadsSymbol()
	{
		string dir = Path.Combine(Path.GetTempPath(), "sfcat" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		try
		{
			File.WriteAllText(Path.Combine(dir, "Tanks.cat2"), "Tanks\n7," + HalfXaml + "\n");
			File.WriteAllText(Path.Combine(dir, "Pumps.cat2"), "Pumps and valves\n26978524," + HalfXaml + "\n");
			ListBox list = new ListBox();
			CategoryTree tree = new CategoryTree(list, dir);
			Assert.Equal(1, tree.FillTree());
			Assert.Equal(new object[] { "Pumps and valves", "Tanks" }, new object[] { list.Items[0], list.Items[1] });

			string name;
			int index = tree.GetCategoryNameAndSymbolIndex(7, dir, out name);
			Category category = new Category();
			category.Path = dir;
			category.FileName = name;
			category.ReadCategoryFile(false);
			string xaml = "";
			Assert.Equal(1, category.ReadSymData(index, ref xaml));
			Assert.Equal(new Size(100, 50), new Symbol(xaml).GetCanvasSize());
		}
		finally
		{
			Directory.Delete(dir, true);
		}
	}
}
