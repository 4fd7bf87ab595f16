/*
 * Unit tests that each build one control or property bag on its own, drive it through public
 * calls, and check the visible result. No domain model is needed. The property-bag test keeps its
 * values in local variables and reaches them only through the bag's GetValue and SetValue events,
 * so the converters and descriptors are tested end to end.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sylenix.Geo;
using valneVex;
using valneVex.External.Components;
using valneVex.External.Components.PropertyGrid.Flobbster;
using Xunit;

namespace valneVex.Tests
{
    /// <summary>Controls and grid helpers that need no domain model.</summary>
    public class ControlTests
    {
        [Fact]
        public void OutputLineCanReplaceTheLastOne()
        {
            using (ListBoxOutput output = new ListBoxOutput())
            {
                output.InsertTextLine("Calculation started...", false);
                output.InsertTextLine("10 %", false);
                // The final true replaces the previous line, so the three calls leave two items:
                // the start line and "20 %" in place of "10 %".
                output.InsertTextLine("20 %", Color.Red, true);
                Assert.Equal(2, output.Items.Count);
                Assert.Equal("20 %", output.Items[1].ToString());
            }
        }

        [Fact]
        public void DataPanelRowHoldsAValueOutsideTheDefaultRange()
        {
            using (valneVex.Settings.Panels.GenericDataPanel panel = new valneVex.Settings.Panels.GenericDataPanel())
            {
                // NumericUpDown's default Maximum is 100, so reading back 250 shows that the row
                // widened its range.
                NumericUpDown row = (NumericUpDown)panel.CreateDataRow("Height", "mm", typeof(NumericUpDown), 250.0, 24, false);
                Assert.Equal(250m, row.Value);
            }
        }

        [Fact]
        public void SplitButtonRunsTheChosenMode()
        {
            using (SplitButton button = new SplitButton())
            {
                button.ShowSplit = true;
                button.AddOptionItem("rotateOnAxisPoint", "Point", new Bitmap(24, 24));
                button.AddOptionItem("rotateOnAxisPlane", "Plane", new Bitmap(24, 24));
                // The first option added becomes the current mode.
                Assert.Equal("rotateOnAxisPoint", button.GetCurrentModusIdentifier());
                // The split part adds 12 pixels of width and keeps the height, so a 24x24 image
                // gives 36x24.
                Assert.Equal(new Size(24 + 12, 24), button.GetControlSize(new Size(24, 24)));

                string clicked = null;
                button.Click += (s, e) => clicked = ((SplitButton)s).GetCurrentModusIdentifier();
                // The upper-case identifier still selects the plane mode, so the match ignores
                // case.
                Assert.True(button.SetModeFromIdentifier("ROTATEONAXISPLANE"));
                button.PerformClick();
                Assert.Equal("rotateOnAxisPlane", clicked);
                // An unknown identifier returns false.
                Assert.False(button.SetModeFromIdentifier("unknown"));
            }
        }

        [Fact]
        public void PropertyBagRowsReadAndWriteThroughItsEvents()
        {
            double stored = 1.5;
            Vector3d axis = new Vector3d(0, 0, 1);
            PropertyBag bag = new PropertyBag();
            bag.Properties.Add(new PropertySpec("Depth", typeof(double), "Milling", "", stored, null, typeof(DoubleTypeConverter)));
            bag.Properties.Add(new PropertySpec("Axis", typeof(Vector3d), "Milling", "", axis, typeof(UIVectorEditor), typeof(VectorTypeConverter)));
            // The bag stores nothing itself; each read and write goes through these handlers to
            // the local variables.
            bag.GetValue += (s, e) => e.Value = e.Property.Name == "Depth" ? (object)stored : axis;
            bag.SetValue += (s, e) =>
            {
                if (e.Property.Name == "Depth") stored = (double)e.Value; else axis = (Vector3d)e.Value;
            };

            PropertyDescriptorCollection rows = TypeDescriptor.GetProperties(bag);
            PropertyDescriptor depth = rows["Depth"];
            // The converter reads the comma as the decimal separator, so "2,25" is stored as 2.25.
            depth.SetValue(bag, depth.Converter.ConvertFromString("2,25"));
            Assert.Equal(2.25, stored);
            // Text that is no number keeps the value (no grid row here: null).
            Assert.Null(depth.Converter.ConvertFromString("abc"));

            PropertyDescriptor axisRow = rows["Axis"];
            Assert.IsType<UIVectorEditor>(axisRow.GetEditor(typeof(System.Drawing.Design.UITypeEditor)));
            string text = axisRow.Converter.ConvertToString(axisRow.GetValue(bag));
            // Only the Z component of (0, 0, 1) contains a 1, so the replaced text parses back
            // with Z = 2.
            axisRow.SetValue(bag, axisRow.Converter.ConvertFromString(text.Replace("1", "2")));
            Assert.Equal(2.0, axis.Z);
        }
    }
}
