/*
 * Opens a pivot-table dialog over report rows, or warns when there are none, and builds a WPF
 * DataTemplate that lays out a report header from an XML print design. CreateDataTemplate first
 * calls GetModifedBindingsOfHeader, which rewrites each header element's Title attribute in place
 * into a property path found by GetBindingMenmeder on the header object. It then groups the header
 * elements by their Top value into horizontal rows and stacks those rows vertically. Absolute Left
 * and Top coordinates become relative margins through two running positions: dbLeft within a row
 * and maxBottom across rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Xml.Linq;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using System.Data;

namespace GarlaRex.UserReports
{
    public struct ReportPivotProcess
    {
        MSGHelper _msgh;
        /// <summary>
        /// Shows the pivot grid in a modal CustomWindow when localList has at least one row,
        /// otherwise shows a warning and opens nothing. All arguments except the message text are
        /// passed straight to the DXPivotGridControl constructor.
        /// </summary>
        public void PivotProcess(LandevelMenuItemData fmData, List<DynamicReportDataObject> localList, int applyAll, List<LandevelReportColumnsData> reportColumnsList, DynamicReportDataObject reoptheaderData)
        {

            if (localList != null && localList.Count() > 0)
            {

                DXPivotGridControl dxPivotTable = new DXPivotGridControl(fmData, localList, applyAll, reportColumnsList, reoptheaderData);

                CustomWindow customWinCPivotTable = new CustomWindow(dxPivotTable, "", "Close", "Pivot Table");
                // The window fills the primary screen's working area less 100 in each dimension;
                // for example, a 1920 by 1040 working area gives a 1820 by 940 window.
                customWinCPivotTable.Height = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - 100;
                customWinCPivotTable.Width = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - 100;

                // ShowDialog blocks the caller until the pivot window is closed.
                customWinCPivotTable.ShowDialog();
            }
            else
            {
                _msgh.MessageBox(LandevelEnums.MessageType.MsgWarning, "There is no data in the body.");
                return;
            }
        }

        /// <summary>
        /// Returns a template whose visual tree is a vertical StackPanel holding one horizontal
        /// StackPanel per distinct Top value in the Header section. Company fields and fixed Value
        /// texts are baked into the template as constant text, while Title elements become one-way
        /// bindings resolved when the template is applied.
        /// </summary>
        public DataTemplate CreateDataTemplate(XElement printDesignXele, XElement companyXele, Object headerDataObj)
        {

            // Titles must be rewritten before the loop below, because the bindings built later use
            // the rewritten path. This call changes the caller's XElement itself, not a copy.
            printDesignXele = GetModifedBindingsOfHeader(printDesignXele, headerDataObj);

            DataTemplate dt = new DataTemplate();
            var spPanelFactory = new FrameworkElementFactory(typeof(StackPanel));
            spPanelFactory.SetValue(StackPanel.OrientationProperty, Orientation.Vertical);
            double maxBottom = 0;
            // Only grandchildren of the design root named "Header" are laid out. Their children
            // are groups, and each group's children are the positioned elements.
            foreach (var item in printDesignXele.Elements().Elements().ToList())
            {
                if (item.Name.ToString() == "Header")
                {
                    foreach (var gItem in item.Elements())
                    {
                        // Top values are parsed as integers, so text that is not an integer throws
                        // here. Duplicates are removed so that each distinct Top yields exactly
                        // one row.
                        var topList = gItem.Elements().Where(x => x.Attribute("Top") != null).Select(x => Convert.ToInt32(x.Attribute("Top").Value)).Distinct().ToList();
                        if (topList != null && topList.Count > 0)
                        {
                            // Ascending order lets the rows stack top to bottom and lets maxBottom
                            // only grow as rows are added.
                            topList = topList.OrderBy(x => x).ToList();
                            foreach (var tItem in topList)
                            {
                                // Elements on this row are sorted by Left so that each margin can
                                // be taken relative to the right edge of the element placed before
                                // it. Elements without a Left attribute are left out of the row
                                // entirely.
                                var dataItem = gItem.Elements().Where(x => x.Attribute("Top") != null && Convert.ToInt32(x.Attribute("Top").Value).Equals(tItem)).Where(x => x.Attribute("Left") != null).OrderBy(x => Convert.ToInt32(x.Attribute("Left").Value)).ToList();
                                if (dataItem != null && dataItem.Count > 0)
                                {

                                    var spPanelChildFactory = new FrameworkElementFactory(typeof(StackPanel));
                                    spPanelChildFactory.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);

                                    double dbLeft = 0;
                                    // Every element in dataItem shares the same Top, so the first
                                    // element's value stands for the whole row.
                                    double dbTop = dataItem.Select(x => Convert.ToDouble(x.Attribute("Top").Value)).ToList()[0];
                                    double dbHeight = 0;

                                    // The row height is the tallest Height on the row, or 0 when
                                    // no element on it has a Height attribute.
                                    var maxHeightList = dataItem.Where(x => x.Attribute("Height") != null).Select(x => Convert.ToDouble(x.Attribute("Height").Value)).OrderByDescending(x => x).ToList();
                                    if (maxHeightList != null && maxHeightList.Count > 0)
                                        dbHeight = maxHeightList[0];


                                    foreach (var dataXele in dataItem)
                                    {
                                        // For CompanyInfo elements, the Title names an attribute
                                        // to read from the children of companyXele, and the first
                                        // child that has it supplies the text. When no child has
                                        // that attribute, nothing is appended for this element and
                                        // dbLeft does not move.
                                        if (dataXele.Attribute("Type") != null && dataXele.Attribute("Type").Value == "CompanyInfo" && dataXele.Attribute("Title") != null)
                                        {
                                            var valueList = companyXele.Elements().Where(x => x.Attribute(dataXele.Attribute("Title").Value) != null).Select(x => x.Attribute(dataXele.Attribute("Title").Value).Value).ToList();

                                            if (valueList != null && valueList.Count > 0)
                                            {
                                                var textFactory = new FrameworkElementFactory(typeof(TextEdit));
                                                textFactory.SetValue(TextEdit.EditValueProperty, valueList[0]);
                                                textFactory.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);

                                                if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                    textFactory.SetValue(TextBox.FontWeightProperty, FontWeights.Bold);
                                                if (dataXele.Attribute("FontSize") != null)
                                                    textFactory.SetValue(TextBox.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                                if (dataXele.Attribute("Width") != null)
                                                    textFactory.SetValue(TextBox.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                                if (dataXele.Attribute("Height") != null)
                                                    textFactory.SetValue(TextBox.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));
                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    // The left margin is the gap from the previous
                                                    // element's right edge. For example, an element at
                                                    // Left 20 with Width 100 gets margin 20 and sets
                                                    // dbLeft to 120, so a following element at Left 150
                                                    // gets margin 30. Overlapping elements produce a
                                                    // negative margin.
                                                    double dbl = Convert.ToDouble(dataXele.Attribute("Left").Value) - dbLeft;
                                                    textFactory.SetValue(TextBox.MarginProperty, new Thickness(dbl, 0, 0, 0));
                                                    dbLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }

                                                spPanelChildFactory.AppendChild(textFactory);
                                            }
                                        }
                                        else if (dataXele.Attribute("Value") != null && !String.IsNullOrEmpty(dataXele.Attribute("Value").Value))
                                        {
                                            var textFactory = new FrameworkElementFactory(typeof(TextEdit));
                                            textFactory.SetValue(TextEdit.EditValueProperty, dataXele.Attribute("Value").Value);
                                            textFactory.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);

                                            // When DefaultPrinting is "1", the text is centred and
                                            // no Left margin is applied. dbLeft is also not
                                            // advanced, so the next element's margin is measured
                                            // from the earlier right edge.
                                            if (dataXele.Attribute("DefaultPrinting") != null && dataXele.Attribute("DefaultPrinting").Value == "1")
                                            {
                                                textFactory.SetValue(TextEdit.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                                            }
                                            else
                                            {
                                                if (dataXele.Attribute("Left") != null)
                                                {
                                                    double dbl = Convert.ToDouble(dataXele.Attribute("Left").Value) - dbLeft;
                                                    textFactory.SetValue(TextBox.MarginProperty, new Thickness(dbl, 0, 0, 0));
                                                    dbLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                                }
                                            }


                                            if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                textFactory.SetValue(TextBox.FontWeightProperty, FontWeights.Bold);
                                            if (dataXele.Attribute("FontSize") != null)
                                                textFactory.SetValue(TextBox.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                            if (dataXele.Attribute("Width") != null)
                                                textFactory.SetValue(TextBox.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                            if (dataXele.Attribute("Height") != null)
                                                textFactory.SetValue(TextBox.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));

                                            spPanelChildFactory.AppendChild(textFactory);
                                        }
                                        else if (dataXele.Attribute("Title") != null && !String.IsNullOrEmpty(dataXele.Attribute("Title").Value))
                                        {
                                            var textFactory = new FrameworkElementFactory(typeof(TextEdit));
                                            // The Title here has already been rewritten, so a
                                            // property named Party of type PartyMstData, for
                                            // example, produces the binding path
                                            // Content.Party.BaseData.Name.
                                            textFactory.SetBinding(TextEdit.EditValueProperty, new Binding("Content." + dataXele.Attribute("Title").Value) { Mode = BindingMode.OneWay });
                                            textFactory.SetValue(TextEdit.TextWrappingProperty, TextWrapping.NoWrap);

                                            if (dataXele.Attribute("FontStyle") != null && dataXele.Attribute("FontStyle").Value == "Bold")
                                                textFactory.SetValue(TextEdit.FontWeightProperty, FontWeights.Bold);
                                            if (dataXele.Attribute("FontSize") != null)
                                                textFactory.SetValue(TextEdit.FontSizeProperty, Convert.ToDouble(dataXele.Attribute("FontSize").Value));
                                            if (dataXele.Attribute("Width") != null)
                                                textFactory.SetValue(TextEdit.WidthProperty, Convert.ToDouble(dataXele.Attribute("Width").Value));
                                            if (dataXele.Attribute("Height") != null)
                                                textFactory.SetValue(TextBox.HeightProperty, Convert.ToDouble(dataXele.Attribute("Height").Value));
                                            // The Top check always passes here, because the row
                                            // query only keeps elements that carry a Top
                                            // attribute.
                                            if (dataXele.Attribute("Left") != null && dataXele.Attribute("Top") != null)
                                            {
                                                double dbl = Convert.ToDouble(dataXele.Attribute("Left").Value) - dbLeft;
                                                textFactory.SetValue(TextBox.MarginProperty, new Thickness(dbl, 0, 0, 0));

                                                dbLeft = Convert.ToDouble(dataXele.Attribute("Left").Value) + (dataXele.Attribute("Width") != null ? Convert.ToDouble(dataXele.Attribute("Width").Value) : 0);
                                            }
                                            spPanelChildFactory.AppendChild(textFactory);

                                        }
                                    }

                                    // The row's top margin is the gap below the lowest bottom edge
                                    // of the rows already placed. For example, a first row at Top
                                    // 10 with height 20 gets margin 10 and sets maxBottom to 30,
                                    // so a next row at Top 40 also gets margin 10.
                                    double top = dbTop - maxBottom;
                                    spPanelChildFactory.SetValue(TextBox.MarginProperty, new Thickness(0, top, 0, 0));


                                    // maxBottom keeps the largest bottom edge seen so far, so a
                                    // short row never pulls the next row upward.
                                    if ((dbTop + dbHeight) > maxBottom)
                                        maxBottom = dbTop + dbHeight;

                                    spPanelFactory.AppendChild(spPanelChildFactory);
                                }
                            }
                        }
                    }
                }
            }

            // The layout is applied only through VisualTree, so each use of the template builds
            // its controls from these factories.
            dt.VisualTree = spPanelFactory;
            return dt;
        }

        /// <summary>
        /// Replaces every non-empty Title in the Header groups with the path that
        /// GetBindingMenmeder returns and hands back the same XElement. CompanyInfo elements are
        /// rewritten too, so CreateDataTemplate looks up the rewritten name in companyXele.
        /// </summary>
        private XElement GetModifedBindingsOfHeader(XElement printDesignXele, Object headerDataObj)
        {
            foreach (var item in printDesignXele.Elements().Elements().ToList())
            {
                if (item.Name.ToString() == "Header")
                {
                    foreach (var gItem in item.Elements().Elements())
                    {
                        if (gItem.Attribute("Title") != null && !String.IsNullOrEmpty(gItem.Attribute("Title").Value))
                            gItem.SetAttributeValue("Title", (String)GetBindingMenmeder(headerDataObj, gItem.Attribute("Title").Value));
                    }
                }
            }

            return printDesignXele;
        }

        /// <summary>
        /// Looks up a public property named pname on the runtime type of obj, so obj must not be
        /// null. Types are matched by their simple Name, not by namespace. Properties of the listed
        /// master types are extended to their display name path, and any other type, or a missing
        /// property, returns pname unchanged.
        /// </summary>
        public string GetBindingMenmeder(Object obj, string pname)
        {
            var pins = obj.GetType().GetProperty(pname);
            if (pins != null)
            {
                var propType = pins.PropertyType;
                // CommonMstData and MstType expose Name directly.
                if (propType.Name == "CommonMstData" || propType.Name == "MstType")
                {
                    return pname + ".Name";
                }
                else if (propType.Name == "PartyMstData" || propType.Name == "ItemMstData" || propType.Name == "SizeSetSizesData" || propType.Name == "HotelRoomTypesMstData" || propType.Name == "VehicleMstData" || propType.Name == "BarcodePolicyMstData")
                {
                    // These types expose their display name through a BaseData member, so the path
                    // goes one level deeper.
                    return pname + ".BaseData.Name";
                }
                else
                {
                    return pname;
                }
            }
            else
                return pname;
        }
    }


}
