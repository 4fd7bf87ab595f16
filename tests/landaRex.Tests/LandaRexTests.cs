/*
 * Runs landaRex's static helpers through independent xUnit facts: string splitting and parsing,
 * relative paths, typed XML attributes, decimal rounding and list sums, a path-keyed bitmap cache,
 * print group measuring and scaling, image sizing and merging, country lookup, bit conversion and
 * deep copying. The facts share no state of their own beyond the static ObjectCache and a bitmap
 * file in the temp folder.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using landaRex;
using Xunit;

namespace landaRex.Tests
{
    public class LandaRexTests
    {
        [Fact]
        public void StringUtil_SplitsAndParses()
        {
            // Two separators in a row give an empty entry rather than being collapsed.
            Assert.Equal(new[] { "a", "", "b" }, StringUtil.SeperateString("a;;b", ';'));
            // Empty input gives null, not an empty array.
            Assert.Null(StringUtil.SeperateString("", ';'));
            Assert.Equal(new[] { "a", "b,c" }, StringUtil.SplitStringAfterChar("a,b,c", ','));
            // The count picks which separator splits: with 2, "a,b,c" splits at the second comma;
            // without it, at the first.
            Assert.Equal(new[] { "a,b", "c" }, StringUtil.SplitStringAfterChar("a,b,c", ',', 2));
            double d = 0;
            // Success comes back as the return value and the number through the ref argument;
            // "2.5" is read with a point as decimal separator.
            Assert.True(StringUtil.CultureParse("2.5", ref d));
            Assert.Equal(2.5, d);
        }

        [Fact]
        public void PathUtil_RelativePathAndCursorFolder()
        {
            char s = Path.DirectorySeparatorChar;
            string from = s + "a" + s + "b";
            // From /a/b to /a/c/f.txt goes up one level to /a, then down into c.
            Assert.Equal(".." + s + "c" + s + "f.txt", PathUtil.RelativePathTo(from, s + "a" + s + "c" + s + "f.txt"));
            // The commands ask for their cursors in the shipped config folder beside bin/.
            Assert.Equal("..\\..\\config\\Cursors\\", PathUtil.Path2BasePath);
            // A file that is not found gives an empty string.
            Assert.Equal("", PathUtil.GetAbsolutePath("..\\..\\config\\", "no-such-file.xyz"));
        }

        [Fact]
        public void XMLUtil_ReadsTypedAttributes()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<root><item n='42' d='1.5' b='true'/></root>");
            XmlNode item = XMLUtil.GetChildNode(doc.DocumentElement, "item");
            Assert.NotNull(item);
            int n; double d; bool b;
            Assert.True(XMLUtil.GetAttributeAsInteger(item, "n", out n));
            Assert.Equal(42, n);
            Assert.True(XMLUtil.GetAttributeAsDouble(item, "d", out d));
            Assert.Equal(1.5, d);
            Assert.True(XMLUtil.GetAttributeAsBool(item, "b", out b));
            Assert.True(b);
            // A missing attribute gives false.
            Assert.False(XMLUtil.GetAttributeAsInteger(item, "missing", out n));
        }

        [Fact]
        public void MathUtil_RoundsAndSums()
        {
            Assert.Equal(2.34, MathUtil.Floor(2.349, 2), 6);
            // Floor goes toward negative infinity at two decimals, so -2.341 becomes -2.35, not
            // -2.34.
            Assert.Equal(-2.35, MathUtil.Floor(-2.341, 2), 6);
            Assert.Equal(2.35, MathUtil.Ceiling(2.341, 2), 6);
            MathUtil.SummableListU<int> list = new MathUtil.SummableListU<int> { 1, 2, 6 };
            Assert.Equal(9, list.Sum());
            Assert.Equal(6, list.Max());
            // 1 + 2 + 6 = 9 over three items gives exactly 3.
            Assert.Equal(3, list.Average());
        }

        [Fact]
        public void ObjectCache_SharesOneBitmapPerPath()
        {
            string file = Path.Combine(Path.GetTempPath(), "landaRexCache.bmp");
            using (Bitmap bm = new Bitmap(4, 4))
                bm.Save(file);
            Bitmap first = ObjectCache.GetBitmap(file, false);
            // A second request for the same path returns the first instance, so its transparency
            // flag acts on the shared bitmap, as the Tag shows.
            Bitmap again = ObjectCache.GetBitmap(file, true);
            Assert.NotNull(first);
            Assert.Same(first, again);
            Assert.Equal("maketransparent", again.Tag);
        }

        [Fact]
        public void fmPrintUtil_GroupsMeasureTheirLines()
        {
            fmPrintUtil.TextLineGroup group = new fmPrintUtil.TextLineGroup();
            group.Add(new fmPrintUtil.TextLine("Part", "Crown", true, false));
            group.Add(new fmPrintUtil.TextLine("Blank", "Disc", false, false));
            fmPrintUtil.Drawing drawing = new fmPrintUtil.Drawing();
            drawing.AddLine(new PointF(0, 0), new PointF(10, 20));
            fmPrintUtil.GraphicalGroups groups = new fmPrintUtil.GraphicalGroups();
            groups.Add(group);
            groups.Add(drawing);
            // Two text lines at 5f each, plus the drawing's own height.
            Assert.Equal(2 * 5f + drawing.Height, groups.GetTotalHeight(5f));
            drawing.ScaleToFit(5, 5, true, true);
            // A 10 x 20 drawing in a 5 x 5 box is bound by its height: 5 / 20 = 0.25.
            Assert.Equal(0.25f, drawing.ScaleFactor);
            // 8 / 20 = 0.4 (1:2.5) only fits as 1:3 when scaling down.
            fmPrintUtil.Drawing tall = new fmPrintUtil.Drawing();
            tall.AddLine(new PointF(0, 0), new PointF(10, 20));
            tall.ScaleToFit(8, 8, true, true);
            Assert.Equal(1f / 3f, tall.ScaleFactor);
        }

        [Fact]
        public void GraphicsUtil_SizesListsAndMerges()
        {
            using (Bitmap a = new Bitmap(8, 2))
            using (Bitmap b = new Bitmap(3, 6))
            {
                // Null entries are skipped, and width and height are maxed separately: 8 from a, 6
                // from b.
                Assert.Equal(new Size(8, 6), GraphicsUtil.GetMaxImgSize(new List<Bitmap> { a, null, b }));
                ImageList il = new ImageList { ImageSize = new Size(4, 4) };
                GraphicsUtil.DictionaryToImageList(new Dictionary<string, Bitmap> { { "a", a }, { "b", b } }, il);
                // Images are added in the dictionary's order, so "b" lands at index 1.
                Assert.Equal(1, il.Images.IndexOfKey("b"));
                Image merged = GraphicsUtil.MergeImages(new List<Image> { a, b });
                // Images are placed side by side: widths 8 + 3 = 11, height the larger, 6.
                Assert.Equal(new Size(11, 6), merged.Size);
                Assert.Null(GraphicsUtil.MergeImages(new List<Image>()));
            }
        }

        [Fact]
        public void CultureAndConverterUtil_FindCountriesAndBits()
        {
            CultureUtil.Country de = CultureUtil.GetCountryByIsoId("de");
            Assert.NotNull(de);
            // The lowercase ISO id finds the same instance that the sorted list holds under "DE".
            Assert.Same(de, CultureUtil.CountriesSorted.Find(c => c.CountryId == "DE"));
            Assert.Contains(CultureUtil.LanguagesSorted, l => l.EnglishName == "English");
            // 0x80000001 sets only the lowest and highest bits; bits[0] is the least significant.
            System.Collections.BitArray bits = ConverterUtil.IntToBits(unchecked((int)0x80000001));
            Assert.True(bits[0] && bits[31] && !bits[1]);
        }

        /// <summary>
        /// A self-referencing node with a tuple and a delegate, to test cycles and non-copyable
        /// members.
        /// </summary>
        private class Node
        {
            public Node Next;
            public System.Tuple<string> Name;
            public System.EventHandler Changed;
        }

        [Fact]
        public void MemoryManagementUtil_DeepCopiesAGraphWithAHandlerAndACycle()
        {
            Node node = new Node { Name = System.Tuple.Create("a") };
            node.Next = node;
            node.Changed += (sender, e) => { };
            Node copy = MemoryManagementUtil.DeepCopy(node);
            Assert.NotSame(node, copy);
            // The cycle is rebuilt on the copy: Next points at the copy, not at the original.
            Assert.Same(copy, copy.Next);
            Assert.Equal("a", copy.Name.Item1);
            // The delegate is shared, not duplicated.
            Assert.Same(node.Changed, copy.Changed);
        }
    }
}
