/*
 * Loads a report's saved column and header layout for the current menu item into the configuration
 * grids, and turns the edited grids back into one layout XML for saving. Loading asks the database
 * through dch for the stored design. It orders and numbers the stored or default column elements,
 * reads group-by keys, values, conditions and formulas into shared fields, then
 * DynamicBindingReportDataGrid turns each column element into a row of bodyDataSource. Saving runs
 * the other way: GetXElementForHeader filters headerDataSource, each bodyDataSource row becomes a
 * Column element, and the shared keysList, valuesList, conditionsList and storedFormulaXEle are
 * appended. keysList and valuesList must be filled before DynamicBindingReportDataGrid runs,
 * because it flags rows by them.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace RalbeFen.Tools
{   
    public partial class DevExpressReportConfigurationWithHeader : UserControl
    {
        //here we set data into ui fields as well as list of custom labels
        private void DynamicReportBindingReportDataGridDefaultValues(DevExpress.Xpf.Grid.GridControl dg, XElement xEliment)
        {
            //for drilldown reports
            var baseReportMenuList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList();
            // When the current menu item has a base menu item id above zero, the keys, values and
            // modify-conditions controls are shown; otherwise their visibility is left as it was.
            if (baseReportMenuList[0] != null && baseReportMenuList[0].BaseMenuItemId > 0)
            {
                this.dgtcKeys.Visibility = Visibility.Visible;
                this.dgtcValues.Visibility = Visibility.Visible;
                this.btnModifyConditions.Visibility = Visibility.Visible;
            }

            // The request carries only the menu item id and the logged-in user's role id, wrapped
            // in ReportConfiguration/ReportConfigurationData.
            string result = string.Empty;
            XElement redataEle = new XElement("ReportConfiguration", (new XElement("ReportConfigurationData",
                                      new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                      new XAttribute("UserRoleId", LoginUserSession._userRoleId))));
            // An empty or null result sends control to the outer else branch, which builds the
            // grid purely from the default columns in xEliment.
            result = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.LandevelGetDevExpReportDesignDetailsByReportIdNew.ToString(),
                                               redataEle,
                                               TalleTor.LandevelEnums.TransType.Select.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // XElement.Parse throws if the returned text is not well-formed XML, so the
                // database must return a single root element here.
                XElement storedReportXele = XElement.Parse(result);

                #region--set the apply all property--
                // ApplyAll is only touched when the stored design carries the attribute: role id 1
                // takes the stored value, every other role gets 1; if absent, headerData.ApplyAll
                // keeps its previous value.
                if (storedReportXele.Attribute("ApplyAll") != null)
                {
                    if (LoginUserSession._userRoleId == 1)
                    {
                        headerData.ApplyAll = Convert.ToInt32(storedReportXele.Attribute("ApplyAll").Value);
                    }
                    else
                        headerData.ApplyAll = 1;
                }
                #endregion--set the apply all property--

                //if configuration not found tab first default fetch all cols from DB 
                XElement storedColsEle = storedReportXele.Element("StandardColumns");
                // A new container is filled, so the stored design element is only read from, apart
                // from the RNo values rewritten on its children below.
                XElement orderedColsList = new XElement("StandardColumns");
                // Formulas, group-by data and conditions are read only in this branch, so a stored
                // design with no column children falls back to defaults and loads none of them.
                if (storedColsEle != null && storedColsEle.HasElements)
                {
                    // OrderBy is stable, so visible columns (IsHidden 0) come first in their
                    // stored order, then hidden ones; every column element must carry a numeric
                    // IsHidden attribute or Convert throws.
                    List<XElement> listOrderBy = storedColsEle.Elements().OrderBy(x =>
                                     Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    // c starts at -1 and is incremented before use, so the first column's fallback
                    // RNo is 0.
                    int c = -1;
                    foreach (var item in listOrderBy)
                    {
                        c++;
                        // Example: columns A (visible), B (hidden), C (visible) are visited as A,
                        // C, B with c = 0, 1, 2; if the field list holds C with RNoPosition 5, C
                        // gets RNo 5 while A keeps 0 and B keeps 2.
                        var colName = item.Attribute("ColumnName").Value;

                        // Unlike the default branches, this match does not exclude RNoPosition -1,
                        // so a -1 stored in list is copied into RNo as is.
                        var dataSource = new ObservableCollection<DevExpReportConfigurationData>(
                                                  list.Where(x => x.ColumnName == colName));
                        if (dataSource != null && dataSource.Count > 0)
                        {
                            foreach (var prop in dataSource)
                            {
                                // With several matches for one column name, each overwrites RNo in
                                // turn and the last one wins; the element must already have an RNo
                                // attribute or this throws.
                                item.Attribute("RNo").Value = Convert.ToString(prop.RNoPosition);
                            }
                        }
                        else
                            item.Attribute("RNo").Value = Convert.ToString(c);
                        // The element still belongs to storedColsEle, so LINQ to XML adds a copy
                        // carrying the RNo just written.
                        orderedColsList.Add(item);
                    }
                    if (storedReportXele.Element("FormulaColumn") != null)
                    {
                        // The formula element is kept in a field before ExistingFormulasBinding is
                        // called, and the same field is appended again when the layout is saved.
                        storedFormulaXEle = storedReportXele.Element("FormulaColumn");
                        spFormulaAdd.Visibility = Visibility.Visible;
                        ExistingFormulasBinding();
                    }

                    if (storedReportXele.Element("GroupByData") != null)
                    {
                        // Every GroupByData element is visited; if more than one holds GroupByKeys
                        // or GroupByValues, the last one read replaces the earlier lists.
                        foreach (XElement xEle in storedReportXele.Elements("GroupByData"))
                        {
                            foreach (XElement item in xEle.Elements())
                            {
                                if (item.Name.ToString().Equals("GroupByKeys"))
                                {
                                    keysList = new ReportConfigGroupByHelper().GetKeysList(item);
                                }
                                else if (item.Name.ToString().Equals("GroupByValues"))
                                {
                                    valuesList = new ReportConfigGroupByHelper().GetValuesList(item);
                                }
                            }
                        }
                    }

                    if (storedReportXele.Elements("Conditions") != null)
                    {
                        conditionsList = new ReportConfigGroupByHelper().GetConditionsList(storedReportXele);
                    }

                    // keysList and valuesList are assigned above, before this call, so the rows it
                    // builds get their Keys and Values flags from the stored group-by data.
                    DynamicBindingReportDataGrid(orderedColsList);
                }
                else //store another list of default designed cols here
                {
                    // Same numbering as the stored branch, but from the default design passed in;
                    // xEliment must contain StandardColumns or defColsEle is null and the next
                    // line throws.
                    XElement defColsEle = xEliment.Element("StandardColumns");
                    List<XElement> defOrderByCollist = defColsEle.Elements(). 
                                        OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                    XElement defOrderedColsList = new XElement("StandardColumns");
                    int c = -1;
                    foreach (var item in defOrderByCollist)
                    {
                        c++;
                        var colName = item.Attribute("ColumnName").Value;

                        // Matches with RNoPosition -1 are skipped here, so such a column falls
                        // back to its position counter c instead.
                        var dataSource = new ObservableCollection<DevExpReportConfigurationData>(
                                                  list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                        if (dataSource != null && dataSource.Count > 0)
                        {
                            foreach (var prop in dataSource)
                            {
                                item.Attribute("RNo").Value = Convert.ToString(prop.RNoPosition);
                            }
                        }
                        else
                            item.Attribute("RNo").Value = Convert.ToString(c);
                        defOrderedColsList.Add(item);
                    }
                    // keysList and valuesList are not reassigned on this path, so the rows are
                    // flagged from whatever the fields already hold.
                    DynamicBindingReportDataGrid(defOrderedColsList);
                }

                //bind header part here
                if (storedReportXele.Element("Header") != null)
                {
                    //get the list of custom labels
                    List<CustomLabel> quickAdd = GetHeaderCustomLabelListForHeader(headerData.Report.MenuItemId);
                    // A stored Header element is bound together with the custom labels fetched for
                    // this menu item; without one the header grid gets default values.
                    BindingDataGridWithHeaderXEleUnmatchedDefaultValuesNew(storedReportXele, quickAdd);
                }
                else//meanwhile load default config if not found
                {
                    BindingDataGridWithHeaderDefaultValuesNew();
                }
            }
            else
            {
                // Nothing was stored for this menu item, so both the column grid and the header
                // grid are built from defaults.
                XElement defColsEle = xEliment.Element("StandardColumns");
                List<XElement> defOrderByCollist = defColsEle.Elements().
                                    OrderBy(x => Convert.ToInt32(x.Attribute("IsHidden").Value)).ToList();
                XElement defOrderedColsList = new XElement("StandardColumns");
                int c = -1;
                foreach (var item in defOrderByCollist)
                {
                    c++;
                    var colName = item.Attribute("ColumnName").Value;

                    var dataSource = new ObservableCollection<DevExpReportConfigurationData>(
                                              list.Where(x => x.ColumnName == colName && x.RNoPosition != -1));
                    if (dataSource != null && dataSource.Count > 0)
                    {
                        foreach (var prop in dataSource)
                        {
                            item.Attribute("RNo").Value = Convert.ToString(prop.RNoPosition);
                        }
                    }
                    else
                        item.Attribute("RNo").Value = Convert.ToString(c);
                    defOrderedColsList.Add(item);
                }
                DynamicBindingReportDataGrid(defOrderedColsList);
                BindingDataGridWithHeaderDefaultValuesNew();
            }
        }
        //end the header configuration

        /// <summary>
        /// Binding data grid and its columns with the custom label list.
        /// </summary>
        /// <param name="xx"></param>
        private void DynamicBindingReportDataGrid(XElement xx)
        {
            // Rows are collected in a temporary list first so the grid receives them once, already
            // sorted.
            ObservableCollection<DevExpReportConfigurationData> tempList = new ObservableCollection<DevExpReportConfigurationData>();
            foreach (var xEle in xx.Elements())
            {
                DevExpReportConfigurationData cl = new DevExpReportConfigurationData();
                // RNo, DataType, ColumnName, Caption, Width, Binding and IsHidden are required
                // attributes; a missing one throws, while the optional ones below keep the row's
                // defaults.
                cl.RNoPosition = Convert.ToInt32(xEle.Attribute("RNo").Value);
                cl.DataType = xEle.Attribute("DataType").Value;
                cl.ColumnName = xEle.Attribute("ColumnName").Value;
                cl.Caption = xEle.Attribute("Caption").Value.Trim();
                cl.Width = Convert.ToInt32(xEle.Attribute("Width").Value);
                cl.BindingMember = xEle.Attribute("Binding").Value;
                // Flags are stored as integers and go through Convert.ToInt32 then ToBoolean, so
                // "0" gives false and any other number, e.g. "1" or "2", gives true.
                cl.IsHidden = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("IsHidden").Value));
                cl.PivotType = Convert.ToInt32(cl.PivotType);

                if (xEle.Attribute("Total") != null)
                {
                    cl.Total = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("Total").Value));
                }
                if (xEle.Attribute("TypeId") != null)
                {
                    cl.TypeId = Convert.ToInt32(xEle.Attribute("TypeId").Value);
                }
                if (xEle.Attribute("GroupSum") != null)
                {
                    cl.GroupSum = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("GroupSum").Value));
                }
                if (xEle.Attribute("GroupCount") != null)
                {
                    cl.GroupCount = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("GroupCount").Value));
                }
                if (xEle.Attribute("TotalSum") != null)
                {
                    cl.TotalSum = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("TotalSum").Value));
                }
                if (xEle.Attribute("TotalCount") != null)
                {
                    cl.TotalCount = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("TotalCount").Value));
                }
                if (xEle.Attribute("PivotType") != null)
                {
                    cl.PivotType = Convert.ToInt32(xEle.Attribute("PivotType").Value);
                }

                // A row is flagged as a key or value when its binding member, not its column name,
                // appears in the shared lists.
                if (keysList.Count > 0)
                {
                    if (keysList.Contains(cl.BindingMember))
                    {
                        cl.Keys = true;
                    }
                }
                if (valuesList.Count > 0)
                {
                    if (valuesList.Contains(cl.BindingMember))
                    {
                        cl.Values = true;
                    }
                }

                if (xEle.HasElements)
                {
                    // Every child element of the column is kept on the row so the save path can
                    // write it back unchanged under the column.
                    cl.ColorXElementList = xEle.Elements().ToList();
                    foreach (var xEl in xEle.Elements())
                    {
                        if (xEl.Name == "RowColor")
                        {
                            // RowColor children are also appended to the shared
                            // RowColorXElementList, which is not cleared here, so repeated loads
                            // add to it.
                            RowColorXElementList.Add(xEl);
                        }
                        
                    }
                }
                tempList.Add(cl);
            }

            // The old source is detached before bodyDataSource is replaced so the grid rebinds to
            // the new collection.
            dgConfiguration.ItemsSource = null;
            // OrderBy is stable, so rows with equal RNo keep their XML order; with the fallback
            // numbering, a column whose list position equals another's counter ends up beside it.
            bodyDataSource = new ObservableCollection<DevExpReportConfigurationData>(
                tempList.OrderBy(x => x.RNoPosition));
            dgConfiguration.ItemsSource = bodyDataSource;
        }

        #region--attaching config--

        /// <summary>
        /// Builds the full layout to save: attributes from headerData, the header rows, the body
        /// columns in grid order, then group-by, conditions and formulas.
        /// </summary>
        public XElement DynamicGetXElementForReportLayoutWithListDataSource()
        {
            // The role id here comes from headerData.UserRole, while loading queried with the
            // logged-in session's role id.
            XElement xEle = new XElement("ReportConfiguration",
                                   new XAttribute("MenuItemId", headerData.Report.MenuItemId),
                                   new XAttribute("UserRoleId", headerData.UserRole.Id),
                                   new XAttribute("ApplyAll", headerData.ApplyAll));

            XElement xEleBody = new XElement("StandardColumns");
            int c = 0;
            // The Header element is added only if at least one header row passed the filters in
            // GetXElementForHeader.
            XElement headerXele = GetXElementForHeader();
            if (headerXele.HasElements)
            {
                xEle.Add(headerXele);
            }

            //for drilldown reports
            foreach (DevExpReportConfigurationData prop in bodyDataSource)
            {
                // For a drilldown menu item, keysList and valuesList are rebuilt from the rows'
                // Keys and Values flags, overwriting the loaded lists that are later passed to
                // GetGroupByColXEle.
                var baseReportMenuList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(headerData.Report.MenuItemId)).ToList();
                if (baseReportMenuList[0] != null && baseReportMenuList[0].BaseMenuItemId > 0)
                {   
                    keysList = GetKeysList(bodyDataSource);
                    valuesList = GetValuesList(bodyDataSource);
                    List<string> keysValuesList = new List<string>();
                    keysValuesList.AddRange(keysList);
                    keysValuesList.AddRange(valuesList);

                    // Only when at least one key or value is chosen, every other column is forced
                    // hidden; e.g. keys {Region} and values {Amount} hide a Date column, while
                    // with nothing chosen visibility is left alone.
                    if (keysValuesList.Count > 0)
                    {
                        if (!keysValuesList.Contains(prop.BindingMember))
                        {
                            prop.IsHidden = true;
                        }
                        if (keysValuesList.Contains(prop.BindingMember) && prop.IsHidden == true)
                        {
                            if (prop.IsHidden == true)
                                prop.IsHidden = true;
                        }
                    }
                }

                if (c < bodyDataSource.Count)
                {
                    // RNo is renumbered 0, 1, 2… in the grid's current row order, so the saved
                    // order follows bodyDataSource, not each row's RNoPosition.
                    XElement xx = new XElement("Column",
                       new XAttribute("RNo", c),
                       new XAttribute("Binding", prop.BindingMember),
                       new XAttribute("ColumnName", prop.ColumnName),
                       new XAttribute("Caption", prop.Caption),
                       new XAttribute("DataType", prop.DataType),
                       new XAttribute("Width", Convert.ToInt32(prop.Width)),
                       new XAttribute("IsHidden", Convert.ToInt32(prop.IsHidden)),
                       new XAttribute("Total", Convert.ToInt32(prop.Total)),
                       new XAttribute("TypeId", prop.TypeId),
                       new XAttribute("GroupSum", Convert.ToInt32(prop.GroupSum)),
                       new XAttribute("GroupCount", Convert.ToInt32(prop.GroupCount)),
                       new XAttribute("TotalSum", Convert.ToInt32(prop.TotalSum)),
                       new XAttribute("TotalCount", Convert.ToInt32(prop.TotalCount)),
                       new XAttribute("PivotType", Convert.ToInt32(prop.PivotType))

                       );
                    // Child elements kept at load time, such as RowColor, are written back under
                    // the column; a null list adds nothing, since XContainer.Add ignores null.
                    xx.Add(prop.ColorXElementList);

                    xEleBody.Add(xx);
                    c++;
                }
            }
            // StandardColumns is left out entirely when the grid has no rows.
            if (xEleBody.HasElements)
            {
                xEle.Add(xEleBody);
            }

            // The element returned by GetGroupByColXEle replaces xEle, so anything it adds is part
            // of the returned layout.
            xEle = GetGroupByColXEle(keysList, valuesList, xEle);
            // Conditions are appended only when at least one exists, and formulas only when the
            // loaded formula element has children.
            if (conditionsList.Count > 0)
            {
                xEle = GetConditionsDataXEle(conditionsList, xEle);
            }
            if (storedFormulaXEle != null && storedFormulaXEle.HasElements)
                xEle.Add(storedFormulaXEle);

            return xEle;
        }

        private XElement GetXElementForHeader()
        {
            // c counts only the rows actually written, so header RNo runs 1, 2, 3… with no gaps,
            // while each row's own RNoPosition is saved separately.
            int c = 0;
            XElement xEle = new XElement("Header");
            // The flag and height changes below are made on the headerDataSource items themselves,
            // so they also show in the grid after saving.
            foreach (DevExpReportConfigurationData prop in headerDataSource)
            {
                //-----set the height and required based on config type ids
                //not allowed to change required for static string or hyperlink label
                if ((prop.ConfigTypeId == 1 || prop.ConfigTypeId == 2) && prop.IsRequired) prop.IsRequired = false;
                else if (prop.IsRequired) prop.IsRequired = true;
                //readonly not needed for reference keys and hyper  labels
                if (prop.ConfigTypeId == 3 && prop.IsReadOnly) prop.IsReadOnly = false;
                //ignore the required for group of radio buttons
                if (prop.ConfigTypeId == 8 && prop.IsRequired) prop.IsRequired = false;
                //height cant be less than 25
                if (prop.Height < 25)
                {
                    // Example: a row with height 18 is saved, and left in the grid, with height
                    // 25; 25 and above stay as they are.
                    prop.Height = 25;
                }

                // Config types other than 6, 7 and 81 are written unless the row is an untouched
                // default; a non-empty CommonMst name always forces the row to be written.
                if (prop.ConfigTypeId != 6 && prop.ConfigTypeId != 7 && !(prop.ConfigTypeId == 81))
                {
                    // Example: empty caption, Height equal to DesignHeight, all flags false and no
                    // CommonMst name makes the row skipped; any caption or changed height writes
                    // it.
                    if ((!(String.IsNullOrEmpty(prop.Caption) &&
                        prop.DesignHeight == prop.Height &&
                        !prop.IsHidden &&
                        !prop.IsReadOnly &&
                        !prop.IsRequired &&
                        !prop.IsLable) ||
                        (prop.CommonMst != null && !String.IsNullOrEmpty(prop.CommonMst.Name)))
                        )
                    {

                        // The default value is the CommonMst id when above zero, otherwise its
                        // name only when TypeId is 0, otherwise empty.
                        string defaultValue = string.Empty;
                        if (prop.CommonMst != null)
                        {
                            if (prop.CommonMst.Id > 0)
                            {
                                defaultValue = Convert.ToString(prop.CommonMst.Id);
                            }
                            else if (!string.IsNullOrEmpty(prop.CommonMst.Name) && prop.TypeId == 0)
                            {
                                defaultValue = prop.CommonMst.Name;
                            }
                        }
                        ++c;//goes first

                        XElement xEleRow = new XElement("HeaderData",
                            new XAttribute("RNo", c),
                            new XAttribute("ColumnName", prop.ColumnName),
                            new XAttribute("TypeId", prop.TypeId),
                            new XAttribute("Caption", prop.Caption),
                            new XAttribute("DefaultValue", defaultValue),
                            new XAttribute("DesignHeight", prop.DesignHeight),
                            new XAttribute("Height", prop.Height),
                            new XAttribute("IsHidden", Convert.ToInt32(prop.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(prop.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(prop.IsRequired)),
                            new XAttribute("RNoPosition", Convert.ToInt32(prop.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(prop.ConfigTypeId)),
                            new XAttribute("IsLable", Convert.ToInt32(prop.IsLable)));
                        xEle.Add(xEleRow);
                    }
                }
                else if (prop.ConfigTypeId == 6 || prop.ConfigTypeId == 7)//0r out include drop down also
                {
                    // For types 6 and 7 a hidden row with a CommonMst name, a changed height or a
                    // label is written with caption cleared and required and read-only switched
                    // off.
                    if (((prop.CommonMst != null && !String.IsNullOrEmpty(prop.CommonMst.Name) && prop.IsHidden) ||
                        prop.DesignHeight != prop.Height) || prop.IsLable)
                    {
                        prop.Caption = string.Empty; prop.IsRequired = false; prop.IsReadOnly = false;
                        string defaultValue = string.Empty;
                        if (prop.CommonMst != null)
                        {
                            if (prop.CommonMst.Id > 0)
                            {
                                defaultValue = Convert.ToString(prop.CommonMst.Id);
                            }
                            else if (!string.IsNullOrEmpty(prop.CommonMst.Name) && prop.TypeId == 0)
                            {
                                defaultValue = prop.CommonMst.Name;
                            }
                        }
                        ++c;//goes first

                        XElement xEleRow = new XElement("HeaderData",
                            new XAttribute("RNo", c),
                            new XAttribute("ColumnName", prop.ColumnName),
                            new XAttribute("TypeId", prop.TypeId),
                            new XAttribute("Caption", prop.Caption),
                            new XAttribute("DefaultValue", defaultValue),
                            new XAttribute("DesignHeight", prop.DesignHeight),
                            new XAttribute("Height", prop.Height),
                            new XAttribute("IsHidden", Convert.ToInt32(prop.IsHidden)),
                            new XAttribute("IsReadOnly", Convert.ToInt32(prop.IsReadOnly)),
                            new XAttribute("IsRequired", Convert.ToInt32(prop.IsRequired)),
                            new XAttribute("RNoPosition", Convert.ToInt32(prop.RNoPosition)),
                            new XAttribute("ConfigTypeId", Convert.ToInt32(prop.ConfigTypeId)),
                            new XAttribute("IsLable", Convert.ToInt32(prop.IsLable)));
                        xEle.Add(xEleRow);
                    }
                    else
                    {
                        // Otherwise the row is skipped only when it is hidden with empty caption,
                        // no read-only or required flag, no CommonMst name, unchanged height and
                        // no label flag.
                        if (!(String.IsNullOrEmpty(prop.Caption) &&
                         prop.IsHidden &&
                         !prop.IsReadOnly &&
                         !prop.IsRequired &&
                         (prop.CommonMst == null || String.IsNullOrEmpty(prop.CommonMst.Name)) &&
                         (prop.DesignHeight == prop.Height) &&
                         (!prop.IsLable || prop.ConfigTypeId == 81)))
                        {
                            string defaultValue = string.Empty;
                            if (prop.CommonMst != null)
                            {
                                if (prop.CommonMst.Id > 0)
                                {
                                    defaultValue = Convert.ToString(prop.CommonMst.Id);
                                }
                                else if (!string.IsNullOrEmpty(prop.CommonMst.Name) && prop.TypeId == 0)
                                {
                                    defaultValue = prop.CommonMst.Name;
                                }
                            }
                            ++c;//goes first

                            XElement xEleRow = new XElement("HeaderData",
                                new XAttribute("RNo", c),
                                new XAttribute("ColumnName", prop.ColumnName),
                                new XAttribute("TypeId", prop.TypeId),
                                new XAttribute("Caption", prop.Caption),
                                new XAttribute("DefaultValue", defaultValue),
                                new XAttribute("DesignHeight", prop.DesignHeight),
                                new XAttribute("Height", prop.Height),
                                new XAttribute("IsHidden", Convert.ToInt32(prop.IsHidden)),
                                new XAttribute("IsReadOnly", Convert.ToInt32(prop.IsReadOnly)),
                                new XAttribute("IsRequired", Convert.ToInt32(prop.IsRequired)),
                                new XAttribute("RNoPosition", Convert.ToInt32(prop.RNoPosition)),
                                new XAttribute("ConfigTypeId", Convert.ToInt32(prop.ConfigTypeId)),
                                new XAttribute("IsLable", Convert.ToInt32(prop.IsLable)));
                            xEle.Add(xEleRow);
                        }
                    }
                }
                else if (prop.ConfigTypeId == 81)//for date type
                {
                    // Date rows (config type 81) are always written, with DefaultDate's string
                    // form as the default value instead of a CommonMst value.
                    string defaultdate = string.Empty;
                    defaultdate = prop.DefaultDate.ToString();
                    ++c;//goes first

                    XElement xEleRow = new XElement("HeaderData",
                        new XAttribute("RNo", c),
                        new XAttribute("ColumnName", prop.ColumnName),
                        new XAttribute("TypeId", prop.TypeId),
                        new XAttribute("Caption", prop.Caption),
                        new XAttribute("DefaultValue", defaultdate),
                        new XAttribute("DesignHeight", prop.DesignHeight),
                        new XAttribute("Height", prop.Height),
                        new XAttribute("IsHidden", Convert.ToInt32(prop.IsHidden)),
                        new XAttribute("IsReadOnly", Convert.ToInt32(prop.IsReadOnly)),
                        new XAttribute("IsRequired", Convert.ToInt32(prop.IsRequired)),
                        new XAttribute("RNoPosition", Convert.ToInt32(prop.RNoPosition)),
                        new XAttribute("ConfigTypeId", Convert.ToInt32(prop.ConfigTypeId)),
                        new XAttribute("IsLable", Convert.ToInt32(prop.IsLable)));
                    xEle.Add(xEleRow);
                }
            }
            return xEle;
        }

        /// <summary>
        /// The local list hides the field of the same name, so this method only returns the binding
        /// members of rows flagged Keys; callers assign the result to the field.
        /// </summary>
        private List<string> GetKeysList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            List<string> keysList = new List<string>();
            foreach (var item in list)
            {
                if (item.Keys == true)
                {
                    // Order follows the collection and duplicates are kept; an empty collection
                    // gives an empty list.
                    keysList.Add(item.BindingMember);
                }
            }
            return keysList;
        }

        private List<string> GetValuesList(ObservableCollection<DevExpReportConfigurationData> list)
        {
            // Same as GetKeysList but for rows flagged Values; the field valuesList is not touched
            // here.
            List<string> valuesList = new List<string>();
            foreach (var item in list)
            {
                if (item.Values == true)
                {
                    valuesList.Add(item.BindingMember);
                }
            }
            return valuesList;
        }
        #endregion--attaching config--
    }
}
