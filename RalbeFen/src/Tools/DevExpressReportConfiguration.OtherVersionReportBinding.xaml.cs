/*
 * Loads a report's column configuration into the configuration grid and turns the edited grid back
 * into XML. The load path asks the database for the saved configuration of the current menu item
 * and user role. When nothing usable comes back, it falls back to the column layout passed in by
 * the caller, gives each column a position and fills the grid through
 * DynamicBindingReportDataGrid, which also marks group-by key and value columns from keysList and
 * valuesList. The save path walks bodyDataSource in its current order and writes the same
 * StandardColumns/Column attributes the load path reads, then adds the group-by, condition and
 * formula sections held in shared fields. Saving therefore reads state that loading fills in:
 * bodyDataSource, keysList, valuesList, conditionsList and storedFormulaXEle.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Linq;

namespace RalbeFen.Tools
{
    /// <summary>
    /// Interaction logic for DevExpressReportConfiguration.xaml
    /// </summary>
    public partial class DevExpressReportConfiguration : UserControl
    {
        void DynamicReportBindingReportDataGridDefaultValues(GridControl dg, XElement xEliment)
        {
            // result stays empty when the current menu item is not in the session list, which
            // sends control to the last fallback branch.
            string result = string.Empty;
            // Get MenuId wise IsGroupBy column show or not
            
            List<LandevelMenuItemData> landevelRptDatas = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList();
            if (landevelRptDatas != null && landevelRptDatas.Count > 0)
            {
                LandevelMenuItemData fd = landevelRptDatas[0];
                // A BaseMenuItemId above zero reveals the key and value columns and the conditions
                // button; the same test on save decides whether columns get hidden.
                if (fd != null&&fd.BaseMenuItemId>0)
                {
                    dgtcKeys.Visibility = Visibility.Visible;
                    dgtcValues.Visibility = Visibility.Visible;
                    btnModifyConditions.Visibility = Visibility.Visible;
                }

                // The request is ReportConfiguration/ReportConfigurationData carrying MenuItemId
                // and the logged-in user's role from the session, not headerData.UserRole.
                XElement postXml = new XElement("ReportConfiguration",
                     new XElement("ReportConfigurationData",
                         new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                         new XAttribute("UserRoleId", LoginUserSession._userRoleId)
                    ));

                 result = dch.GetResultFromDataBase(SPName.Landevel_ReportConfigurationGetDetailsByMenuItemId.ToString(), postXml, TransType.Admin_GET.ToString());
            
            }
          

            if (!string.IsNullOrEmpty(result))
            {
                XElement xx = XElement.Parse(result);

                // Role 1 takes the stored ApplyAll value and every other role is forced to 1; when
                // the attribute is missing, headerData.ApplyAll keeps its previous value.
                if (xx.Attribute("ApplyAll") != null)
                {
                    //It will execute only login by Administrator
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(xx.Attribute("ApplyAll").Value);
                    }
                    else
                    {
                        headerData.ApplyAll = 1;
                    }

                }

                XElement standCols = xx.Element("StandardColumns");
                XElement standColsEle = new XElement("StandardColumns");

                // Formula, group-by and condition sections are only read when the saved
                // StandardColumns exists and has at least one child; otherwise the caller's layout
                // is used and those fields stay as they were.
                if (standCols!=null && standCols.HasElements)
                {

                    // OrderBy is stable, so columns with IsHidden 0 come first in stored order,
                    // then those with 1; e.g. A(1), B(0), C(0) becomes B, C, A. Every Column must
                    // carry an IsHidden attribute.
                    List<XElement> standSort = standCols.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();

                    // count is the index in the sorted order and becomes the fallback position; in
                    // the example B gets 0, C gets 1 and A gets 2 unless list already holds a row
                    // for them.
                    int count = -1;
                    foreach (XElement ele in standSort)
                    {
                        count++;
                        string colName = ele.Attribute("ColumnName").Value;

                        // A matching row in list carries its RNoPosition over, even -1 here; when
                        // several rows share the name, the last one's position wins.
                        ObservableCollection<DevExpReportConfigurationData> sortedList = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName));

                        if (sortedList != null && sortedList.Count > 0)
                        {

                            foreach (DevExpReportConfigurationData sitem in sortedList)
                            {
                                ele.Attribute("RNo").Value = Convert.ToString(sitem.RNoPosition);
                            }
                        }
                        else
                        {
                            ele.Attribute("RNo").Value = Convert.ToString(count);
                        }
                        // In LINQ to XML an element that already has a parent is copied when
                        // added, so standColsEle receives copies that include the RNo just
                        // written.
                        standColsEle.Add(ele);
                    }

               

                    if (xx.Element("FormulaColumn") != null)
                    {
                        // The formula section is kept as it is and written back on save whenever
                        // it has children.
                        storedFormulaXEle = xx.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();

                    }



                    if (xx.Element("GroupByData") != null)
                    {
                        // Each GroupByKeys or GroupByValues element replaces the matching list, so
                        // with several GroupByData elements the last one wins.
                        foreach (XElement groupdata in xx.Elements("GroupByData"))
                        {
                            foreach (XElement eachElement in groupdata.Elements())
                            {
                                if (eachElement.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(eachElement);
                                }
                                else if (eachElement.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(eachElement);
                                }

                            }

                        }

                    }

                    if (xx.Elements("Conditions") != null)
                    {
                        // The helper reads conditions from the whole parsed root; on save they are
                        // written only when the list is non-empty.
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(xx);
                    }

                     // The grid binding reads keysList and valuesList, so they have to be set
                     // before this call.
                     DynamicBindingReportDataGrid(standColsEle);
                } 
                else
                {
                    // Uisng older configuration valuse if records not in any format

                    XElement olderStnadCols = xEliment.Element("StandardColumns");
                    // Fallback to the caller's layout, which must contain StandardColumns; rows
                    // whose RNoPosition is -1 are not reused here, so such columns take their
                    // sorted index.
                    List<XElement> standSort = olderStnadCols.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    XElement olderColsEle = new XElement("StandardColumns");

                    int count = -1;
                    foreach (XElement ele in standSort)
                    {
                        count++;

                        string colName = ele.Attribute("ColumnName").Value;

                        ObservableCollection<DevExpReportConfigurationData> sortedList = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));

                        if (sortedList != null && sortedList.Count > 0)
                        {

                            foreach (DevExpReportConfigurationData sitem in sortedList)
                            {
                                ele.Attribute("RNo").Value = Convert.ToString(sitem.RNoPosition);
                            }
                        }
                        else
                        {
                            ele.Attribute("RNo").Value = Convert.ToString(count);
                        }
                        olderColsEle.Add(ele);
                    }

                    DynamicBindingReportDataGrid(olderColsEle);
                }

            }
            else // If result value not in any format
            {
                // Same fallback when the database returned nothing, again requiring
                // StandardColumns in xEliment.
                XElement olderStnadCols = xEliment.Element("StandardColumns");
                List<XElement> standSort = olderStnadCols.Elements().OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                XElement olderColsEle = new XElement("StandardColumns");

                int count = -1;
                foreach (XElement ele in standSort)
                {
                    count++;

                    string colName = ele.Attribute("ColumnName").Value;

                    ObservableCollection<DevExpReportConfigurationData> sortedList = new ObservableCollection<DevExpReportConfigurationData>(list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));

                    if (sortedList != null && sortedList.Count > 0)
                    {

                        foreach (DevExpReportConfigurationData sitem in sortedList)
                        {
                            ele.Attribute("RNo").Value = Convert.ToString(sitem.RNoPosition);
                        }
                    }
                    else
                    {
                        ele.Attribute("RNo").Value = Convert.ToString(count);
                    }

                    olderColsEle.Add(ele);
                }

              DynamicBindingReportDataGrid(olderColsEle);
            }

        }
        /// <summary>
        /// Bindinging Report Configure data to Data Grid
        /// </summary>
        /// <param name="xx"></param>
        void DynamicBindingReportDataGrid(XElement xx)
        {
            // Each Column needs RNo, DataType, ColumnName, Caption, Width, Binding and IsHidden;
            // the other attributes are optional and leave the row's defaults when absent.
            ObservableCollection<DevExpReportConfigurationData> obsrv = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (XElement ele in xx.Elements())
            {
                DevExpReportConfigurationData xel = new DevExpReportConfigurationData();

                xel.RNoPosition = Convert.ToInt32(ele.Attribute("RNo").Value);
                xel.DataType = ele.Attribute("DataType").Value;
                xel.ColumnName = ele.Attribute("ColumnName").Value;
                xel.Caption = ele.Attribute("Caption").Value.Trim();
                xel.Width = Convert.ToInt32(ele.Attribute("Width").Value);
                xel.BindingMember = ele.Attribute("Binding").Value;
                // The flag is stored as a number: 0 gives false, any other integer gives true.
                xel.IsHidden = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("IsHidden").Value));
                xel.PivotType = Convert.ToInt32(xel.PivotType);

                if (ele.Attribute("Total") != null)
                {
                    xel.Total = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("Total").Value));
                }

                if (ele.Attribute("TypeId") != null)
                {
                    xel.TypeId = Convert.ToInt32(ele.Attribute("TypeId").Value);
                }

                if (ele.Attribute("GroupSum") != null)
                {
                    xel.GroupSum = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("GroupSum").Value));
                }

                if (ele.Attribute("GroupCount") != null)
                {
                    xel.GroupCount = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("GroupCount").Value));
                }

                if (ele.Attribute("TotalSum") != null)
                {
                    xel.TotalSum = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("TotalSum").Value));
                }

                if (ele.Attribute("TotalCount") != null)
                {
                    xel.TotalCount = Convert.ToBoolean(Convert.ToInt32(ele.Attribute("TotalCount").Value));
                }
                if (ele.Attribute("PivotType") != null)
                {
                    xel.PivotType = Convert.ToInt32(ele.Attribute("PivotType").Value);
                }

                // Keys and Values are matched on BindingMember, the same value GetKeysList and
                // GetValuesList collect on save.
                if (keysList.Count > 0)
                {
                    if (keysList.Contains(xel.BindingMember))
                    {
                        xel.Keys = true;
                    }
                }

                if (valuesList.Count > 0)
                {
                    if (valuesList.Contains(xel.BindingMember))
                    {
                        xel.Values = true;
                    }

                }

                if (ele.HasElements)
                {
                    // All child elements stay on the row so save writes them back; RowColor ones
                    // are also appended to the shared RowColorXElementList, which this method does
                    // not clear.
                    xel.ColorXElementList = ele.Elements().ToList();
                    foreach (XElement color in ele.Elements())
                    {
                        if (color.Name == "RowColor")
                        {
                            RowColorXElementList.Add(color);
                        }
                    }
                }

                obsrv.Add(xel);
            }
            // The old source is detached before bodyDataSource is replaced with rows sorted by
            // RNoPosition; ties keep XML order, so positions 2, 0, 0 give the two 0 rows first,
            // then the 2.
            dgConfiguration.ItemsSource = null;
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>(obsrv.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        /// <summary>
        /// Generating XML for Report Configure
        /// </summary>
        /// <returns></returns>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
                // UserRoleId here comes from headerData.UserRole, while the load request used the
                // session role.
                XElement xeleHeader = new XElement("ReportConfiguration",
                    new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                    new XAttribute("UserRoleId", headerData.UserRole.Id),
                    new XAttribute("ApplyAll", headerData.ApplyAll));

                XElement unMayColumns = new XElement("StandardColumns");

                // i renumbers columns from 0 in bodyDataSource order, so the grid's row order
                // becomes the stored position whatever RNoPosition held.
                int i = 0;
                foreach (DevExpReportConfigurationData item in bodyDataSource)
                {

                // Indexing with [0] throws when the menu item is missing from the session list;
                // the lookup is repeated for every column.
                LandevelMenuItemData fMenuItemData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList()[0];
                if (fMenuItemData != null && fMenuItemData.BaseMenuItemId > 0)
                {
                    // For derived menu items keysList and valuesList are rebuilt from the grid
                    // checkboxes; otherwise they keep the values from load and are saved as they
                    // are.
                    keysList = GetKeysList(bodyDataSource);
                    valuesList = GetValuesList(bodyDataSource);

                    List<string> list = new List<string>();

                    list.AddRange(keysList);
                    list.AddRange(valuesList);
                    
                    // When at least one key or value is checked, every column whose binding is
                    // outside them is hidden on the bound row itself, so the grid item changes
                    // too; with nothing checked, visibility stays as edited.
                    if (list.Count > 0)
                    {
                        if (!list.Contains(item.BindingMember))
                        {
                            item.IsHidden = true;
                        }

                        if (list.Contains(item.BindingMember) && item.IsHidden)
                        {
                            if (!item.IsHidden)
                                item.IsHidden = false;
                        }
                        
                    }
                }

                    if (i < bodyDataSource.Count)
                    {
                       

                        // Attribute names match what DynamicBindingReportDataGrid reads, so saved
                        // XML can be loaded again; booleans are written as 0 or 1.
                        XElement xeleStandardCol = new XElement("Column",
                                      new XAttribute("RNo", i),
                                      new XAttribute("Binding", item.BindingMember),
                                      new XAttribute("ColumnName", item.ColumnName),
                                      new XAttribute("Caption", item.Caption),
                                      new XAttribute("DataType", item.DataType),
                                      new XAttribute("Width", Convert.ToInt32(item.Width)),
                                      new XAttribute("IsHidden", Convert.ToInt32(item.IsHidden)),
                                      new XAttribute("Total", Convert.ToInt32(item.Total)),
                                      new XAttribute("TypeId", item.TypeId),
                                      new XAttribute("GroupSum", Convert.ToInt32(item.GroupSum)),
                                      new XAttribute("GroupCount", Convert.ToInt32(item.GroupCount)),
                                      new XAttribute("TotalSum", Convert.ToInt32(item.TotalSum)),
                                      new XAttribute("TotalCount", Convert.ToInt32(item.TotalCount)),
                                      new XAttribute("PivotType", Convert.ToInt32(item.PivotType))
                                      );
                        // Colour and other child elements kept from load go back under the column.
                        xeleStandardCol.Add(item.ColorXElementList);

                        unMayColumns.Add(xeleStandardCol);
                        i++;
                    }
                }

                // With an empty grid the StandardColumns section is left out, and the next load
                // then falls back to the caller's layout.
                if (unMayColumns.HasElements)
                {
                    xeleHeader.Add(unMayColumns);
                }

                // Grouping By Code
                 xeleHeader = GetGroupByColXEle(keysList, valuesList, xeleHeader);

                // Conditions are written only when some exist, so an empty list leaves no
                // conditions section.
                if (conditionsList.Count > 0)
                {
                    xeleHeader = GetConditionsDataXEle(conditionsList, xeleHeader);
                }

                // The formula section is added unchanged, and only when it has children.
                if(storedFormulaXEle!=null && storedFormulaXEle.HasElements)
                    xeleHeader.Add(storedFormulaXEle);
            

            return xeleHeader;
        }

        /// <summary>
        /// Returns the BindingMember of each row whose Keys box is checked, in grid order with
        /// duplicates kept; an empty list when none are checked.
        /// </summary>
        List<string> GetKeysList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> keys = new List<string>();

            foreach (DevExpReportConfigurationData ob in list)
            {
                if (ob.Keys)
                {// if its checked then only add the data binding 
                    keys.Add(ob.BindingMember);
                }
            }

            return keys;
        }

        /// <summary>
        /// Same as GetKeysList but for rows whose Values box is checked.
        /// </summary>
        List<string> GetValuesList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> values = new List<string>();

            foreach (DevExpReportConfigurationData ob in list)
            {
                if (ob.Values)
                {// if its checked then only add the data binding 
                    values.Add(ob.BindingMember);
                }
            }

            return values;
        }
    }
}
