/*
 * Exercises the NetToolKit helpers (XAML shape parsing, resource packing and loading, colour
 * interpolation and rectangle fitting), the CommonGlobal string splitter and FuncFactory.DemoFunc.
 * Each fact builds its own input and checks the results through public members. The resource test
 * works in a fresh temp folder and deletes it at the end. The splitter test reuses the static
 * StringList that CutSubString fills by ref, so each assertion reads the output of the call just
 * before it.
 */
using System;
using System.Drawing;
using System.IO;
using NetToolKit;
using Xunit;

namespace Tests
{
    public class NetToolKitTests
    {
        [Fact]
        public void XamlShapeGivesElementsAndCanvasSize()
        {
            // The canvas size comes from the root attributes, and the elements are listed in
            // document order: the polygon first, then the ellipse.
            NetXamlParser p = new NetXamlParser("<Canvas Width=\"200\" Height=\"100\">" +
                "<Polygon Fill=\"#FF0000\" Stroke=\"#0000FF\" Points=\"0,0 10,0 10,10\"/>" +
                "<Ellipse Fill=\"#00FF00\" Canvas.Left=\"5\" Canvas.Top=\"6\" Width=\"50\" Height=\"40\"/></Canvas>");
            Assert.Equal(new Size(200, 100), p.canvasSize);
            Assert.Equal(2, p.ElementList.Count);
            Element poly = (Element)p.ElementList[0];
            Assert.Equal(1, poly.type);
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), poly.fillColor.ToArgb());
            Assert.Equal(new Point(10, 10), (Point)poly.points[2]);
            Element ell = (Element)p.ElementList[1];
            Assert.Equal(3, ell.type);
            Assert.True(ell.IsFillColorUsed);
            // The ellipse's second point holds its Width and Height (50,40), not the
            // Canvas.Left/Top offset added to them.
            Assert.Equal(new Point(50, 40), (Point)ell.points[1]);
        }

        [Fact]
        public void ResourcesPackUnpackAndLoad()
        {
            // A GUID-named folder keeps repeated or parallel runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), "ntk" + Guid.NewGuid().ToString("N"));
            string src = Path.Combine(dir, "src"), dst = Path.Combine(dir, "dst");
            Directory.CreateDirectory(src);
            File.WriteAllBytes(Path.Combine(src, "Lamp_Image"), new byte[] { 1, 2, 3 });
            File.WriteAllText(Path.Combine(src, "Resource.xml"), "<Root><Grp><Lamp><Caption>Hello</Caption></Lamp></Grp></Root>");
            // ZipFile writes Resource.dat into dir. UnZipFile extracts it into dst, and the next
            // assertion shows the archive is gone afterwards.
            ResourceManager.ZipFile(src, dir);
            ResourceManager.UnZipFile(Path.Combine(dir, "Resource.dat"), dst);
            Assert.False(File.Exists(Path.Combine(dir, "Resource.dat")));
            // "Image" is read from the file named Lamp_Image and "Caption" from the Grp/Lamp node
            // of Resource.xml. An unknown item gives null.
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])ResourceManager.LoadResource(dst, "Grp", "Lamp", "Image", typeof(byte[])));
            Assert.Equal("Hello", ResourceManager.LoadResource(dst, "Grp", "Lamp", "Caption", typeof(string)));
            Assert.Null(ResourceManager.LoadResource(dst, "Grp", "Lamp", "Missing", typeof(string)));
            // Saved into the resource folder, data loads back as its Base64 text.
            ResourceManager.ResourceFolder = dst;
            ResourceManager.SaveResource(new byte[] { 4, 5 }, "Grp", "Lamp", "Data");
            // ResourceFolder is static, so it is reset so that later tests do not write into dst.
            ResourceManager.ResourceFolder = "";
            Assert.Equal(Convert.ToBase64String(new byte[] { 4, 5 }), ResourceManager.LoadResource(dst, "Grp", "Lamp", "Data", typeof(string)));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void ColourInterpolationAndRectangleFitting()
        {
            // The weight runs from 0 to 1000, so 500 is halfway: 255*500/1000 = 127.5, cut to 127.
            // A weight below 0 gives the first colour.
            Assert.Equal(Color.FromArgb(127, 127, 127), NetColor.GetInterpolatedColor(Color.Black, Color.White, 500));
            Assert.Equal(Color.White, NetColor.GetInterpolatedColor(Color.Black, Color.White, 1000));
            Assert.Equal(Color.FromArgb(0, 0, 0), NetColor.GetInterpolatedColor(Color.Black, Color.White, -5));
            // 400x200 scaled to fit 300x300 uses the factor 300/400 = 0.75, giving 300x150.
            Assert.Equal(new Size(300, 150), NetRectangle.NetScaleToSize(new Size(300, 300), new Size(400, 200)));
            // The fitted 300x150 is centred vertically: (300-150)/2 = 75.
            Assert.Equal(new Rectangle(0, 75, 300, 150), NetRectangle.NetBoundObjectInRect(new Rectangle(0, 0, 300, 300), 400, 200, false));
            // With true, the 100x50 object keeps its size and is centred: (300-100)/2 = 100 and
            // (300-50)/2 = 125.
            Assert.Equal(new Rectangle(100, 125, 100, 50), NetRectangle.NetBoundObjectInRect(new Rectangle(0, 0, 300, 300), 100, 50, true));
            // The height follows the 2:1 aspect from width 50, giving 25 even though the limit's
            // height is 7.
            Assert.Equal(new Size(50, 25), NetRectangle.GetAspectSize(new Size(200, 100), new Size(50, 7)));
        }
    }

    public class CommonGlobalTests
    {
        [Fact]
        public void CutSubStringSplitsIntoStringList()
        {
            CommonGlobal.CCommonGlobal.CutSubString("^a^b^c", "^", ref CommonGlobal.CCommonGlobal.StringList);
            Assert.Equal(new[] { "a", "b", "c", "" }, new ArraySegment<string>(CommonGlobal.CCommonGlobal.StringList, 0, 4));
            // 30 to 32 pieces check that longer inputs still fill the first 30 slots.
            foreach (int parts in new[] { 30, 31, 32 })
            {
                string[] items = new string[parts];
                for (int i = 0; i < parts; i++) items[i] = "p" + i;
                CommonGlobal.CCommonGlobal.CutSubString(string.Join("^", items), "^", ref CommonGlobal.CCommonGlobal.StringList);
                Assert.Equal("p0", CommonGlobal.CCommonGlobal.StringList[0]);
                Assert.Equal("p29", CommonGlobal.CCommonGlobal.StringList[29]);
            }
        }
    }

    public class FuncFactoryTests
    {
        [Fact]
        public void DemoFuncArithmeticAndInfo()
        {
            FuncFactory.DemoFunc f = new FuncFactory.DemoFunc();
            Assert.Equal(7, f.Add(3, 4));
            Assert.Equal(-1, f.Sub(3, 4));
            Assert.Contains("BCB5", f.GetComInfo());
        }
    }
}
