/*
 * Sizes the label column of a WinForms PropertyGrid to fit its contents, and selects a grid row by
 * name, reaching into the grid's non-public members through reflection.
 * AdjustLabelColumnPropertyGrid measures the rendered pixel width of every label and default value
 * in the selected PropertyBag, including bags nested through PropertyNestingAttribute. It hands
 * those widths to CalculateBestSplitterPosition and moves the splitter through the private
 * gridView field. SelectProperty fetches the grid entries through private PropertyGrid methods,
 * searches them by label or ObjectIDAttribute ID, then focuses the grid and selects the match.
 * Nothing is kept between calls, and reflection failures end as 0, null or false.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using static landaRex.MathUtil;
using landaRex;
using valneVex.External.Components.PropertyGrid.Flobbster;


namespace valneVex
{
    /// <summary>
    /// Stateless helpers: every member is static and the class holds no fields.
    /// </summary>
    public class PropertyGridControlUtil
    {
        /// <summary>
        /// AdjustLabelColumnPropertyGrid()
        /// Description:
        /// This method adjusts the FirstValueColumn property of the given property grid.<br></br>
        /// Return Values:
        /// int value: new value of the property<br></br>
        /// if the returned value is 0 then an error occurs or nothing is changed.
        /// </summary>
        /// <param name="propGrid">first argument of type PropertyGrid.<br></br>
        /// </param>
        /// <returns>return value of type int : new position of the splitter (=FirstValueColumnSize property of the given property grid) <br></br>
        /// if the returned value is 0 then an error occurs or nothing is changed.<br></br>
        /// </returns>
        public static int AdjustLabelColumnPropertyGrid(PropertyGrid propGrid, int smallDiffFactor)
        {
            // A null grid returns 0, the same value as "nothing changed", so callers cannot tell
            // the two apart.
            if (propGrid == null)
            {
                return 0;   //error
            }

            bool allowAdjust = true;
            // A non-null Tag is cast to bool, so it must hold a bool; a Tag of true blocks the
            // adjustment.
            if (propGrid.Tag != null)
            {
                allowAdjust = !((bool)propGrid.Tag);
            }
            if (!allowAdjust)
            {
                return 0;
            }

            // The padding is added once to the widest label, e.g. a caller value of 4 becomes 25
            // pixels.
            smallDiffFactor += 21;  // "-   centerPoint" is 21 pixels away from the beginning of the property text (label)

            // Pixel widths are collected here; only the maximum of each list is used later to
            // place the splitter.
            SummableListU<int> labelList = new SummableListU<int>();
            SummableListU<int> valueList = new SummableListU<int>();

            if (propGrid.SelectedObject == null)
            {
                return 0; // error
            }

            // Only PropertyBag selections are handled; any other selected object returns 0 without
            // moving the splitter.
            PropertyBag selectedObject = (propGrid.SelectedObject as PropertyBag);
            if ((selectedObject == null) || (selectedObject.Properties == null))
            {
                return 0; // error
            }

            foreach (PropertySpec prop in selectedObject.Properties)
            {
                if (prop != null)
                {
                    if (prop.Attributes != null)
                    {
                        foreach (Attribute attr in prop.Attributes)
                        {
                            if (attr != null)
                            {
                                PropertyNestingAttribute nestingAttr = attr as PropertyNestingAttribute;
                                if (nestingAttr != null)
                                {
                                    // Each nested label is measured with a three-'H' prefix, so it
                                    // counts as wider than a top-level label with the same name.
                                    for (int i = 0; i < nestingAttr.NestedPropertyBag.Properties.Count; i++)
                                    {
                                        var nestedProp = nestingAttr.NestedPropertyBag.Properties[i];
                                        if (nestedProp != null)
                                        {
                                            labelList.Add(GetTextWidth("HHH" + nestedProp.Name, propGrid.Font));
                                        }
                                        var nestedPropValue = nestedProp.DefaultValue;
                                        if (nestedPropValue != null)
                                        {
                                            valueList.Add(GetTextWidth(GetObjectString(nestedPropValue), propGrid.Font));
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The property's own label is measured even when it carries a nesting
                    // attribute, after its nested entries.
                    labelList.Add(GetTextWidth(prop.Name, propGrid.Font));
                    var value = prop.DefaultValue;
                    if (value != null)
                    {
                        PropertyBag propBag = value as PropertyBag;
                        if (propBag == null)
                        {
                            valueList.Add(GetTextWidth(GetObjectString(value), propGrid.Font));
                        }
                        else
                        {
                            valueList.Add(GetTextWidth(GetObjectString(propBag), propGrid.Font));
                        }
                    }
                }
            }

            // A non-positive result leaves the splitter where it is, but that value is still
            // returned.
            int bestSplitPos = CalculateBestSplitterPosition(propGrid, smallDiffFactor, labelList, valueList);
            if (bestSplitPos > 0)
            {
                MovePropertyGridSplitter(propGrid, bestSplitPos);
            }
            return bestSplitPos;
        }

        /// <summary>
        /// Generic collections are measured as the short "(...)" placeholder rather than their
        /// ToString text, so long collection contents don't widen the value column.
        /// </summary>
        private static string GetObjectString(Object obj)
        {
            if (obj == null)
            {
                return String.Empty;
            }
            if (CommonUtil.GetGenericCollectionItemType(obj.GetType()) != null)
            {
                return "(...)";   // see BWS93635
            }
            return obj.ToString();
        }

        /// <summary>
        /// Width in pixels as rendered by GDI TextRenderer with the grid's own font.
        /// </summary>
        private static int GetTextWidth(string text, Font font)
        {
            return TextRenderer.MeasureText(text, font).Width;
        }

        /// <summary>
        /// Starts from the widest label plus padding, then shifts the split left when the widest
        /// value would not fit. Example: width 300, widest label 100, padding 25 gives 125; widest
        /// value 250 exceeds 175, so diff = 125 + 250 - 300 = 75 and the column becomes 125 - (75 -
        /// 25) / 2 = 100. A 64-pixel boundary is not above 200 and 100 is not above 100, so 100 is
        /// returned.
        /// </summary>
        private static int CalculateBestSplitterPosition(PropertyGrid propGrid, int smallDiffFactor, SummableListU<int> labelList, SummableListU<int> valueList)
        {
            if ((propGrid == null) || (labelList == null) || (valueList == null))
            {
                return 0;   //error
            }

            // minimum distance (in characters) between values and property boundaries (left and right)
            int butLast_Text_MinimumDistance = 8;

            int width = propGrid.Width;

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < butLast_Text_MinimumDistance; i++)
            {
                sb.Append("H");
            }
            // Eight 'H' characters in the grid font serve both as the smallest label column and as
            // the smallest space left for values.
            int butLast_RightBoundary = TextRenderer.MeasureText(sb.ToString(), propGrid.Font).Width;
            int firstColumnSizeMinValue = butLast_RightBoundary;

            int rightBoundaryPos = butLast_RightBoundary;

            // width of the widest string in the first column
            int firstColumnSizeW = labelList.Max() + smallDiffFactor;

            //A. computing first column size
            if (valueList.Max() > width - firstColumnSizeW)
            {
                int diff = (firstColumnSizeW + valueList.Max()) - width;
                firstColumnSizeW = firstColumnSizeW - ((diff - smallDiffFactor) / 2);
            }

            //1. If value is out of left boundary:
            if ((valueList.Max() > width - firstColumnSizeW) && (rightBoundaryPos > width - firstColumnSizeW))
            {
                // The label column gives up width so that at least rightBoundaryPos pixels remain
                // for the value column.
                firstColumnSizeW = width - rightBoundaryPos;
            }

            //2. If value is out of right boundary:
            if ((labelList.Max() > firstColumnSizeW) && (firstColumnSizeMinValue > firstColumnSizeW))
            {
                // The label column is raised to the eight-character minimum when the widest label
                // doesn't fit.
                firstColumnSizeW = firstColumnSizeMinValue;
            }

            //3. If both the above cases are happening:
            if ((valueList.Max() > width - firstColumnSizeW) && (rightBoundaryPos > width - firstColumnSizeW) && (labelList.Max() > firstColumnSizeW) && (firstColumnSizeMinValue > firstColumnSizeW))
            {
                firstColumnSizeW = (width / 2) + smallDiffFactor; //move the divider to the center and fix it
            }

            return firstColumnSizeW;
        }

        private static void MovePropertyGridSplitter(PropertyGrid propertyGrid, int x)
        {
            try
            {
                // Reads the grid's private gridView field and calls its MoveSplitterTo with the
                // pixel position; any reflection or call failure is swallowed, so the splitter
                // just stays in place.
                object internalGridView = typeof(PropertyGrid).InvokeMember("gridView", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField, null,
                    propertyGrid, null);
                internalGridView.GetType().InvokeMember("MoveSplitterTo", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null,
                    internalGridView, new object[] { x });
            }
            catch
            {
                //  ignore any errors that occur
            }
        }

        /// <summary>
        /// Returns true only when a matching item is found; the grid gets focus before the item is
        /// selected.
        /// </summary>
        public static bool SelectProperty(PropertyGrid grid, string propName)
        {
            bool ret = false;
            if (grid != null)
            {
                // A null or empty name is passed straight through to the search.
                GridItem item = GetGridItemFromPropertyGrid(grid, propName);
                if (item != null)
                {
                    grid.Select();
                    grid.SelectedGridItem = item;
                    ret = true;
                }
            }
            return ret;
        }

        private static GridItem GetGridItemFromPropertyGrid(PropertyGrid grid, string propItemName)
        {
            GridItemCollection gridItemCollection = GetAllGridEntries(grid);
            if (gridItemCollection != null)
            {
                GridItem item = FindGridItem(gridItemCollection, propItemName);
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Each level is searched fully, by label and then by ObjectIDAttribute ID, before any
        /// child collection, so a shallow match wins over a deeper one and the first match in order
        /// is returned.
        /// </summary>
        private static GridItem FindGridItem(GridItemCollection itemCollection, string propItemName)
        {
            if (itemCollection == null)
            {
                return null;
            }
            foreach (GridItem gridItem in itemCollection)
            {
                // String == compares ordinally, so the label must match exactly, case included.
                if (gridItem.Label == propItemName)
                {
                    return gridItem;
                }
                if ((gridItem.PropertyDescriptor != null) && (gridItem.PropertyDescriptor.Attributes != null))
                {
                    foreach (Attribute attr in gridItem.PropertyDescriptor.Attributes)
                    {
                        // The exact type check means subclasses of ObjectIDAttribute are not
                        // matched.
                        if ((attr.GetType() == typeof(PropertyGridBasePanel.ObjectIDAttribute)) && ((attr as PropertyGridBasePanel.ObjectIDAttribute).ID == propItemName))
                        {
                            return gridItem;
                        }
                    }
                }
            }
            foreach (GridItem gridItem in itemCollection)
            {
                // Recursion ends at items whose GridItems collection is empty or null.
                GridItem gridItemFound = FindGridItem(gridItem.GridItems, propItemName);
                if (gridItemFound != null)
                {
                    return gridItemFound;
                }
            }
            return null;
        }

        private static GridItemCollection GetAllGridEntries(PropertyGrid grid)
        {
            try
            {
                //Invoking private methods of the PropertyGrid

                // Stage 1: recover the private PropertyGridView, with invoking the private GetPropertyGridView method
                MethodInfo includeVarMethod = typeof(PropertyGrid).GetMethod("GetPropertyGridView",
                                         BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance,
                                                                                                null, new Type[] { }, null);
                // GetPropertyGridView is looked up as a parameterless method declared on
                // PropertyGrid itself, and its result is treated as a Control.
                Control propGridView = includeVarMethod.Invoke(grid, null) as Control;

                // Stage 2 computing and returning AllGridEntries with invoking the private GetAllGridEntries method of the PropertyGridView class
                return (GridItemCollection)propGridView.GetType().InvokeMember("GetAllGridEntries", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, propGridView, null);

            }
            catch (Exception)
            {
                // Any exception, including a missing member or a null grid view, yields null,
                // which makes SelectProperty return false.
                return null;
            }
        }
    }
}
