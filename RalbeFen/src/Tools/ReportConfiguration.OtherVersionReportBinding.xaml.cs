/*
 * Loads a report's column layout, shows it in the configuration grid, and turns the edited grid
 * back into layout XML. The loading method asks the database for the saved layout of the current
 * menu item and user role, or falls back to the default layout passed in. It gives each column a
 * row position (RNo) and reads any group-by keys and values, conditions and formulas stored with
 * it. The binding method turns the column XML into grid rows. The save method rebuilds the XML
 * from those rows together with the keysList, valuesList, conditionsList and storedFormulaXEle
 * fields that loading filled.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Linq;
using System.Windows.Input;
using System.Data;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan;
using TalleTor.Helpers;
using TalleTor;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for ReportConfiguration.xaml
    /// </summary>
    public partial class ReportConfiguration : UserControl
    {
        private void DynamicReportBindingReportDataGridDefaultValues(DataGrid dg, XElement xEliment)
        {
            // Finds the menu item of the report being configured; its BaseMenuItemId decides
            // whether group-by editing is offered.
            var menuItem = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

            // The Keys and Values grid columns and the conditions button are shown only for menu
            // items that have a base menu item.
            if (menuItem != null && menuItem.BaseMenuItemId > 0)
            {
                dgtcKeys.Visibility = Visibility.Visible;
                dgtcValues.Visibility = Visibility.Visible;
                btnModifyConditions.Visibility = Visibility.Visible;
            }

            string result = string.Empty;
            // The request carries the report's MenuItemId and the logged-in user's role, so the
            // stored layout is looked up per report and role.
            XElement root = new XElement("ReportConfiguration",
                                    new XElement("ReportConfigurationData",
                                    new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)));

            result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.usp_FUSIL_get_Fusil_Report_Layout.ToString(),
                                               root, TalleTor.LandevelEnums.TransType.GetReportLayout.ToString());

            // A non-empty result means a saved layout exists; an empty one sends control to the
            // default layout in xEliment.
            if (!string.IsNullOrEmpty(result))
            {
                XElement xResult = XElement.Parse(result);

                if (xResult.Attribute("ApplyAll") != null)
                {
                    // Only role 1 keeps the stored ApplyAll value; for every other role ApplyAll
                    // is forced to 1.
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(xResult.Attribute("ApplyAll").Value);
                    }
                    else
                        headerData.ApplyAll = 1;
                }


                XElement xStandardColumns = xResult.Element("StandardColumns");
                XElement newXStdCol = new XElement("StandardColumns");


                if (xStandardColumns != null && xStandardColumns.HasElements)
                {
                    // IsHidden is 0 or 1, so visible columns sort before hidden ones, and the
                    // stable OrderBy keeps their order within each group. For example, A(1), B(0),
                    // C(0) becomes B, C, A, which get fallback positions 0, 1, 2.
                    List<XElement> sortedlist = xStandardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    int RNoPosition = -1;
                    foreach (XElement element in sortedlist)
                    {
                        RNoPosition++;
                        string _ColName = element.Attribute("ColumnName").Value;

                        // Rows already in list that have the same column name supply the position.
                        // Unlike the fallback branches, rows whose RNoPosition is -1 are not
                        // filtered out here.
                        var matches = new ObservableCollection<ReportConfigurationData>(list.Where(x => x.ColumnName == _ColName)); /*FROM THE ACTUAL SP. "RNoPostion" OVERRIDING*/

                        if (matches != null && matches.Count > 0)
                        {
                            // With several matches, the loop overwrites RNo each time, so the last
                            // match's position is kept.
                            foreach (var data in matches)
                            {
                                element.Attribute("RNo").Value = Convert.ToString(data.RNoPosition);
                            }
                        }
                        else
                            element.Attribute("RNo").Value = Convert.ToString(RNoPosition);


                        newXStdCol.Add(element);
                    }

                    // The formula element is kept in storedFormulaXEle so the save method can
                    // append it unchanged.
                    if (xResult.Element("FormulaColumn") != null)
                    {
                        storedFormulaXEle = xResult.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }

                    if (xResult.Element("GroupByData")!=null)
                    {
                        // If several GroupByData elements exist, a later one overwrites the keys
                        // or values read from an earlier one.
                        foreach (XElement xEl in xResult.Elements("GroupByData"))
                        {
                            foreach (XElement el in xEl.Elements())
                            {
                                if (el.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(el);
                                }
                                else if (el.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(el);
                                }
                            }
                        }
                    }

                    // Elements() returns a sequence, never null, so this block runs whenever a
                    // saved layout has columns.
                    if (xResult.Elements("Conditions")!=null)
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(xResult);
                        // An empty conditions entry is appended after the loaded ones, which also
                        // makes conditionsList non-empty when the layout is saved.
                        conditionsList.Add(new ReportConfigConditionsData());
                    }

                    DynamicBindingReportDataGrid(newXStdCol);
                }
                else
                {
                    // The saved result has no column definitions, so the default layout's columns
                    // are numbered the same way as above.
                    XElement __xStandardColumns = xEliment.Element("StandardColumns");
                    List<XElement> sortedlist = __xStandardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    XElement xStandardColumnsObj = new XElement("StandardColumns");
                    int RNoPosition = -1;
                    foreach (XElement element in sortedlist)
                    {
                        RNoPosition++;

                        string _ColName = element.Attribute("ColumnName").Value;

                        // Rows with RNoPosition -1 are ignored, so those columns take their sorted
                        // index instead.
                        var matches = new ObservableCollection<ReportConfigurationData>(list.Where(x => x.ColumnName == _ColName && x.RNoPosition != -1));

                        if (matches != null && matches.Count > 0)
                        {
                            foreach (var data in matches)
                            {
                                element.Attribute("RNo").Value = Convert.ToString(data.RNoPosition);
                            }
                        }
                        else
                           element.Attribute("RNo").Value = Convert.ToString(RNoPosition);
                         

                        xStandardColumnsObj.Add(element);
                    }


                    DynamicBindingReportDataGrid(xStandardColumnsObj);
                }
            }
            else
            {
                // No saved layout exists, so the default columns are numbered exactly as in the
                // branch above.
                XElement xStandardColumns = xEliment.Element("StandardColumns");
                List<XElement> sortedlist = xStandardColumns.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                XElement xStandardColumnsObj = new XElement("StandardColumns");
                int RNoPosition = -1;
                foreach (XElement element in sortedlist)
                {
                    RNoPosition++;

                    string _ColName = element.Attribute("ColumnName").Value;

                    var matches = new ObservableCollection<ReportConfigurationData>(list.Where(x => x.ColumnName == _ColName && x.RNoPosition != -1));

                    if (matches != null && matches.Count > 0)
                    {
                        foreach (var data in matches)
                        {
                            element.Attribute("RNo").Value = Convert.ToString(data.RNoPosition);
                        }
                    }
                    else
                        element.Attribute("RNo").Value = Convert.ToString(RNoPosition);


                    xStandardColumnsObj.Add(element);
                }

                DynamicBindingReportDataGrid(xStandardColumnsObj);
            }
        }

        /// <summary>
        /// Turns each Column element into a grid row. RNo, DataType, ColumnName, Caption, Width,
        /// Binding and IsHidden must be present. Total and TypeId are optional and keep the
        /// object's defaults when absent.
        /// </summary>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            ObservableCollection<ReportConfigurationData> obsSetup = new ObservableCollection<ReportConfigurationData>();

            foreach (XElement element in xx.Elements())
            {
                ReportConfigurationData obj = new ReportConfigurationData();

                obj.RNoPosition = Convert.ToInt32(element.Attribute("RNo").Value);
                obj.DataType = element.Attribute("DataType").Value;
                obj.ColumnName = element.Attribute("ColumnName").Value;
                obj.Caption = (element.Attribute("Caption").Value).Trim();
                obj.Width = Convert.ToInt32(element.Attribute("Width").Value);
                obj.BindingMember = element.Attribute("Binding").Value;
                // IsHidden is stored as the integer 0 or 1, so it is read as an int before
                // converting to bool.
                obj.IsHidden = Convert.ToBoolean(Convert.ToInt32(element.Attribute("IsHidden").Value));
                
                if (element.Attribute("Total") != null)
                {
                    obj.Total = Convert.ToBoolean(Convert.ToInt32(element.Attribute("Total").Value));
                }

                if (element.Attribute("TypeId")!=null)
                {
                    obj.TypeId = Convert.ToInt32(element.Attribute("TypeId").Value);
                }

                // A column is flagged as a group-by key or value when its binding member is in the
                // lists read while loading.
                if (keysList.Count>0)
                {
                    if(keysList.Contains(obj.BindingMember))
                    {
                        obj.Keys = true;
                    }
                }


                if (valuesList.Count>0)
                {
                    if (valuesList.Contains(obj.BindingMember))
                    {
                        obj.Values = true;
                    }
                }


                obsSetup.Add(obj);
            }

            // The grid's ItemsSource is cleared first, then replaced with rows ordered by
            // RNoPosition; rows with equal positions keep their XML order.
            dgConfiguration.ItemsSource = null;
            bodyDataSource = new ObservableCollection<ReportConfigurationData>(obsSetup.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        #region GET XELEMENT

        /// <summary>
        /// Builds the layout XML to save from the grid rows in their current order, along with the
        /// group-by lists, the conditions and the stored formulas.
        /// </summary>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
            /*Xml For the Report Layout*/
            XElement xReport = new XElement("ReportConfiguration",
                                            new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                            new XAttribute("UserRoleId", headerData.UserRole.Id),
                                            new XAttribute("ApplyAll", headerData.ApplyAll));

            /*To Include All Grid Columns Regardless of IsHidden Property*/
            XElement xAllColumns = new XElement("StandardColumns");


            int i = 0;
    
            foreach (ReportConfigurationData data in bodyDataSource)
            {
                // Only for menu items with a base item are the group-by lists rebuilt from the
                // rows' Keys and Values flags; otherwise the lists from loading are written back.
                var menuItem = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];

                if (menuItem != null && menuItem.BaseMenuItemId > 0)
                {
                    keysList = GetKeysList(bodyDataSource);
                    valuesList = GetValuesList(bodyDataSource);

                    List<string> finalList = new List<string>();
                    finalList.AddRange(keysList);
                    finalList.AddRange(valuesList);

                    /*If there are Group By Key/s or Value/s then all the rest must be HIDDEN, EXCEPT the Key/s and Value/s.*/
                    if (finalList.Count > 0)
                    {
                        // When any key or value is chosen, every other column is hidden and every
                        // key or value column is made visible. For example, with key X and value
                        // Y, a visible column Z becomes hidden and a hidden Y becomes visible.
                        if (!finalList.Contains(data.BindingMember)) /*All are Hidden*/
                        {
                            data.IsHidden = true;
                        }

                        if(finalList.Contains(data.BindingMember) && data.IsHidden) /*Keys and Values will always be VISIBLE*/
                        {
                            data.IsHidden = false;
                        }
                    }                        
                }

                // i counts the rows written so far, so each RNo is renumbered 0, 1, 2 and so on in
                // grid order, whatever positions were loaded.
                if (i < bodyDataSource.Count)
                {
                    // IsHidden and Total are written as 0 or 1, the same format the binding method
                    // reads back.
                    XElement xColumn = new XElement("Column",
                        new XAttribute("RNo", i),
                        new XAttribute("Binding", data.BindingMember),
                        new XAttribute("ColumnName", data.ColumnName),
                        new XAttribute("Caption", data.Caption),
                        new XAttribute("DataType", data.DataType),
                        new XAttribute("Width", Convert.ToInt32(data.Width)),
                        new XAttribute("IsHidden", Convert.ToInt32(data.IsHidden)),
                        new XAttribute("Total", Convert.ToInt32(data.Total)),
                        new XAttribute("TypeId", (data.TypeId))
                        );
                    xAllColumns.Add(xColumn);
                    i++;
                }
            }

            /*Attach This Element to xReport Element if there are Columns ONLY*/
            if (xAllColumns.HasElements)
            {
                // The StandardColumns element is added only when the grid has at least one row.
                xReport.Add(xAllColumns);
            }

            // The group-by keys and values are added to the report element by GetGroupByColXEle.
            xReport = GetGroupByColXEle(keysList, valuesList, xReport);

            // After loading a saved layout that has columns, this list holds at least the appended
            // empty entry, so conditions are written.
            if (conditionsList.Count>0)
            {
                xReport = GetConditionsDataXEle(conditionsList, xReport);
            }

            // The formula element captured during loading is re-attached only when it has
            // children.
            if (storedFormulaXEle !=null && storedFormulaXEle.HasElements)
                xReport.Add(storedFormulaXEle);

            return (xReport);
        }

        /// <summary>
        /// Collects the binding members of rows flagged as keys, in grid order.
        /// </summary>
        private List<string> GetKeysList(ObservableCollection<ReportConfigurationData> list)
        {
            List<string> keys = new List<string>();

            foreach (var i in list)
            {
                if (i.Keys)
                {
                    keys.Add(i.BindingMember);
                }
            }

            return keys;
        }

        /// <summary>
        /// Collects the binding members of rows flagged as values, in grid order.
        /// </summary>
        private List<string> GetValuesList(ObservableCollection<ReportConfigurationData> list)
        {
            List<string> values = new List<string>();

            foreach (var i in list)
            {
                if (i.Values)
                {
                    values.Add(i.BindingMember);
                }
            }

            return values;
        }

        #endregion
    }
}
