/*
 * Shows report rows in a DevExpress pivot grid and lets the user view, save, update, delete,
 * export and print named pivot layouts for the current menu item. The constructor loads the
 * user-role and saved-pivot lists, then SetPivotGridControl turns the row dictionaries into a
 * DataTable and AddPivotGridFields places each column in a pivot area from its PivotTypeCMD id.
 * headerData is the shared binding source for the header panels, and the view, save and delete
 * handlers read and reset it. Saved layouts travel as XML through SP_PivotMethods, with one
 * transaction type per action.
 */
#region NameSpaces

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using IxneTor;
using ValdaVio;
using System.Windows.Data;
using System.Xml.Linq;

#endregion NameSpaces

namespace GarlaRex.UserReports
{
    public partial class DXPivotGridControl : UserControl
    {
        private int applyAll = 0;
        /// <summary>
        /// Column definitions given to the constructor. Save and update walk this list, not the
        /// columns of the layout loaded by View. AddPivotGridFields rewrites each entry's
        /// PivotTypeCMD.Id, so the list changes after the first build.
        /// </summary>
        private readonly List<LandevelReportColumnsData> _reportColumnsList;
        private readonly LandevelMenuItemData _fmData;
        private readonly DataConnHelper dch = new DataConnHelper();
        private MSGHelper msh;
        /// <summary>
        /// Binding source for both header panels (spPivot and wpPivotDetails). It holds the
        /// selected role, pivot name, typed name and the ClassicView, HideSubTotals and ApplyAll
        /// flags that the save, update and rebuild code reads.
        /// </summary>
        private readonly DevExpPivotData headerData = new DevExpPivotData();
        public List<CommonMstData> headerUserslist;
        public List<string> pivotNameList;
        private readonly List<string> pivotList = new List<string>();
        /// <summary>
        /// Maps a field name to an XML element whose children give value ranges and colors for data
        /// cells. AddPivotGridFields empties it at the start of every build.
        /// </summary>
        private Dictionary<string, XElement> ColumnAndColorXeleList = new Dictionary<string, XElement>();
        private LandevelUserReportsHelper _urh = new LandevelUserReportsHelper();
        /// <summary>
        /// The pivot control currently shown. SetPivotGridControl replaces it with a new instance
        /// on each call, so every later handler acts on the newest control.
        /// </summary>
        private DevExpPivotGridControl pivotGridControl1;
        /// <summary>
        /// Raw report rows. They are kept so that View can rebuild the grid from the same data
        /// under a different column layout.
        /// </summary>
        private List<DynamicReportDataObject> _localList;
        /// <summary>
        /// Report options object passed to the print header template and used as the link's header
        /// data.
        /// </summary>
        private DynamicReportDataObject _reportOptionsheaderData;

        /// <summary>
        /// The login user's role must appear in the role list. An empty match makes ToList()[0]
        /// throw.
        /// </summary>
        public DXPivotGridControl(LandevelMenuItemData fmData, List<DynamicReportDataObject> localList, int _applyAll, List<LandevelReportColumnsData> reportColumnsList, DynamicReportDataObject reoptheaderData)
        {
            InitializeComponent();
            _fmData = fmData;
            _localList = localList;
            _reportColumnsList = reportColumnsList;
            _reportOptionsheaderData = reoptheaderData;
            applyAll = _applyAll;
            // Both panels bind to the same headerData instance, so a change made in code, such as
            // ClearHeaderFields, shows in either panel.
            spPivot.DataContext = headerData;
            wpPivotDetails.DataContext = headerData;
            //TO FILL PIVOT USERROLE COMBO
            headerUserslist = new ConfigurationHelper().GetUserRolesList();
            // The first entry of this list is the report's own menu name. It stands for the
            // unsaved default layout that View rebuilds from the original columns.
            pivotNameList = GetPivotNameListByUserRoleId();

            comboUserRole.ItemsSource = headerUserslist;
            headerData.UserRole =
                headerUserslist.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList()[0];

            comboPivot.ItemsSource = pivotNameList;

            // The handler is attached only after UserRole is assigned above.
            comboUserRole.SelectionChanged += comboUserRole_SelectionChanged; // USER ROLE COMBO BOX SELECTION CHANGE

            // HEADER DATA
            headerData.Pivot = _fmData.MenuItemName;
            SetPivotGridControl(localList, _reportColumnsList);
            DisableDeleteButton();
        }

        /// <summary>
        /// Builds a fresh pivot control, adds fields from the given columns, binds it to a
        /// DataTable made from the row dictionaries, and applies the classic-view and subtotal
        /// flags currently in headerData. Callers must set those flags before calling. It wraps the
        /// control in a new Grid placed in row 1 of mainGrid.
        /// </summary>
        private void SetPivotGridControl(List<DynamicReportDataObject> localList, List<LandevelReportColumnsData> reportColumnsList)
        {
            var g = new Grid();
            pivotGridControl1 = new DevExpPivotGridControl();
            pivotGridControl1.CustomValueAppearance += pivotGridControl1_CustomValueAppearance;
            // Fields are added before DataSource is set. AddPivotGridFields works on
            // pivotGridControl1, so the new control has to be assigned first.
            AddPivotGridFields(reportColumnsList);

            List<Dictionary<string, object>> localDictList = new List<Dictionary<string, object>>();
            DataTable localData;
            for (int i = 0; i < localList.Count; i++)
            {
                localDictList.Add((Dictionary<string, object>)localList[i]._MyDict);
            }
            localData = ChangeToDictionary(localDictList);

            pivotGridControl1.DataSource = localData;
            // With ClassicView 1, row totals sit at the far end of each row group. Any other value
            // gives the tree layout.
            if (headerData.ClassicView == 1)
                pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Far;
            else
                pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Tree;

            // With HideSubTotals 1, row totals are hidden. For example, a saved layout with
            // HideSubTotals 1 loaded by View shows no row totals.
            if (headerData.HideSubTotals == 1)
                pivotGridControl1.ShowRowTotals = false;
            else
                pivotGridControl1.ShowRowTotals = true;

            g.Children.Add(pivotGridControl1);
            g.SetValue(Grid.RowProperty, 1);
            mainGrid.Children.Add(g);
        }

        /// <summary>
        /// Converts row dictionaries into a DataTable. The column set comes only from the keys of
        /// the first dictionary. A key is typed decimal when the matching report column has an
        /// Amount, Decimal or Rate data type, and string otherwise. An empty list gives a table
        /// with no columns and no rows.
        /// </summary>
        private DataTable ChangeToDictionary(List<Dictionary<string, object>> list)
        {
            var dataTbl = new DataTable();
            if (list.Count() > 0)
            {
                Dictionary<string, object> dict = list.ElementAt(0);
                // Each later row must use only keys present in the first dictionary. Assigning a
                // key the table lacks throws, because DataRow rejects unknown column names.
                foreach (var colHead in dict)
                {
                    //Determine Whether the column is numeric or not
                    var numericOrNot =
                        _reportColumnsList.Where(
                            x =>
                            x.ColumnName.Equals(colHead.Key) && (x.DataType.Equals(LandevelEnums.LandevelDataTypes.Amount.ToString()) || x.DataType.Equals(LandevelEnums.LandevelDataTypes.Decimal.ToString()) || x.DataType.Equals(LandevelEnums.LandevelDataTypes.Rate.ToString()) || x.DataType.Equals("Decimal"))

                                ).ToList();
                    // A key with no matching report column, or with a non-numeric type such as Qty
                    // or Int, becomes a string column. Pivot sums over such a field then work on
                    // text.
                    if (numericOrNot != null && numericOrNot.Count > 0)
                    {
                        var Column = new DataColumn(colHead.Key, typeof(decimal));
                        dataTbl.Columns.Add(Column);
                    }
                    else
                    {
                        var Column = new DataColumn(colHead.Key, typeof(string));
                        dataTbl.Columns.Add(Column);
                    }
                }
            }

            foreach (var x in list)
            {
                var Row = dataTbl.NewRow();
                foreach (var y in x)
                {
                    // A value stored in a decimal column must convert to decimal. For example,
                    // "12.5" is accepted, while non-numeric text makes the assignment throw.
                    Row[y.Key] = y.Value;
                }
                dataTbl.Rows.Add(Row);
            }
            var reportDataSource = dataTbl;
            return reportDataSource;
        }

        /// <summary>
        /// Colors a data cell from the ranges in ColumnAndColorXeleList for its field. The range
        /// test includes the lower bound and excludes the upper one. Each matching range is applied
        /// in turn, so the last matching child wins. For example, with ranges 0–100 Red and 50–200
        /// Green, a value of 60 ends Green, and a value of exactly 100 is colored only by the
        /// second range.
        /// </summary>
        private void pivotGridControl1_CustomCellAppearance(object sender, PivotCustomCellAppearanceEventArgs e)
        {
            if (e.Value != null && e.DataField != null)
            {
                if (ColumnAndColorXeleList != null && ColumnAndColorXeleList.Count > 0)
                {
                    if (ColumnAndColorXeleList.Where(x => x.Key.Equals(e.DataField.FieldName)).Count() > 0)
                    {
                        decimal val = 0;
                        // Cells whose value does not parse as a decimal keep their default
                        // background.
                        if (Decimal.TryParse(e.Value.ToString(), out val))
                        {
                            var xle =
                                ColumnAndColorXeleList.Where(x => x.Key.Equals(e.DataField.FieldName)).Select(x => x.Value)
                                                      .ToList();
                            if (xle != null && xle.Count > 0 && xle[0].HasElements)
                            {
                                foreach (var e1 in xle[0].Elements())
                                {
                                    // A range child is used only when it has all three attributes
                                    // and both bounds parse. Any other child is skipped.
                                    if (e1.Attribute("Value1") != null && e1.Attribute("Value2") != null &&
                                        e1.Attribute("Color") != null)
                                    {
                                        decimal value1 = 0;
                                        decimal value2 = 0;
                                        if (Decimal.TryParse(e1.Attribute("Value1").Value,
                                                             out value1) &&
                                            Decimal.TryParse(e1.Attribute("Value2").Value, out value2))
                                        {
                                            if (value1 <= val && val < value2)
                                            {
                                                // BrushConverter accepts a named color or a hex
                                                // string. The result is cast to SolidColorBrush.
                                                e.Background =
                                                    (SolidColorBrush)new BrushConverter().ConvertFromString(e1.Attribute("Color").Value);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Method

        private void pivotGridControl1_CustomValueAppearance(object sender, PivotCustomValueAppearanceEventArgs e)
        {
        }

        private void DisableDeleteButton()
        {
            // Non-admin users, as judged by UserValidationHelper, cannot see the delete button at
            // all.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                btnDelete.Visibility = Visibility.Collapsed;
            }
        }

		/// <summary>
		/// Builds pivot fields from the column list, skipping "Button" columns. Visible columns go
		/// to an area chosen by PivotTypeCMD.Id: 2, 8 or 9 go to the filter area, 0 to rows, 1 to
		/// columns and 3 to data. Hidden columns are never added to the grid, but their ids are
		/// still rewritten at the end.
		/// </summary>
		internal void AddPivotGridFields(List<LandevelReportColumnsData> reportColumnsList)
        {
			ColumnAndColorXeleList.Clear();
			if (reportColumnsList != null && reportColumnsList.Count > 0)
            {
                for (int i = 0; i < reportColumnsList.Count; i++)
                {
                    if (!reportColumnsList[i].DataType.Equals("Button"))
                    {
                        var DXField = new DXPivotGridField();
                        DXField.data = reportColumnsList[i];
                        // An empty caption falls back to the column name. For example, a Caption
                        // of "" with ColumnName "Qty" shows "Qty".
                        DXField.Caption = DXField.data.Caption != string.Empty
                                              ? DXField.data.Caption
                                              : DXField.data.ColumnName;
                        /*For Format*/
                        if ((DXField.data.DataType.Equals("Rate") || DXField.data.DataType.Equals("Amount") || DXField.data.DataType.Equals("Qty") || DXField.data.DataType.Equals("Decimal")) || DXField.data.DataType.Equals("Int"))
                        {
                            // Numeric types get an "N" format with the session's decimal places.
                            // Decimal, Qty and Int use the quantity places, Amount the amount
                            // places and Rate the rate places. For example, two amount places give
                            // "N2", which shows 1234.5 as 1,234.50 in a culture that uses comma
                            // grouping.
                            if (DXField.data.DataType == LandevelEnums.LandevelDataTypes.Decimal.ToString())
                            {
                                DXField.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                            }
                            else if (DXField.data.DataType == LandevelEnums.LandevelDataTypes.Amount.ToString())
                            {
                                DXField.CellFormat = LoginUserSession._amountFormat.ToString();
                                DXField.CellFormat = "N" + LoginUserSession._amountDecimalPlaces.ToString();
                            }
                            else if (DXField.data.DataType == LandevelEnums.LandevelDataTypes.Rate.ToString())
                            {
                                DXField.CellFormat = "N" + LoginUserSession._rateDecimalPlaces.ToString();
                            }
                            else
                            {
                                DXField.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces.ToString();
                            }
                        }

                        // Only visible columns get a FieldName and an area here. A visible column
                        // with any other id keeps the field's default area and no FieldName.
                        if ((DXField.data.PivotTypeCMD.Id == 2 || DXField.data.PivotTypeCMD.Id == 9 || DXField.data.PivotTypeCMD.Id == 8) && !(DXField.data.IsHidden == 1))
                        {
                            DXField.FieldName = DXField.data.ColumnName;
                            DXField.Area = FieldArea.FilterArea;
                        }
                        else if (DXField.data.PivotTypeCMD.Id == 0 && !(DXField.data.IsHidden == 1))
                        {
                            DXField.FieldName = DXField.data.ColumnName;
                            DXField.Area = FieldArea.RowArea;
                        }
                        else if (DXField.data.PivotTypeCMD.Id == 1 && !(DXField.data.IsHidden == 1))
                        {
                            DXField.FieldName = DXField.data.ColumnName;
                            DXField.Area = FieldArea.ColumnArea;
                        }
                        else if (DXField.data.PivotTypeCMD.Id == 3 && !(DXField.data.IsHidden == 1))
                        {
                            DXField.FieldName = DXField.data.ColumnName;
                            DXField.Area = FieldArea.DataArea;
                        }
                        if(!(DXField.data.IsHidden == 1))
                        {
                            pivotGridControl1.Fields.Add(DXField);
                        }
                        
                        // Writes the chosen area back into the column data as its integer value.
                        // This mutates the caller's list entry, so id 8 or 9 becomes the filter
                        // area's number after the first build.
                        DXField.data.PivotTypeCMD.Id = Convert.ToInt32(DXField.Area);
                    }
                }
            }
        }

        /// <summary>
        /// Only role id 1 may change the role combo or use Apply All. Any other login disables both
        /// controls and forces ApplyAll to 0. A role-1 login keeps Apply All enabled only while
        /// role 1 is selected, and picking another role resets ApplyAll to 0.
        /// </summary>
        private void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IF COMBO BOX IS DISABLED FROM LOGIN USERROLE OR APPLY TO ALL IS SELECTED
            if (LoginUserSession._userRoleId != 1)
            {
                headerData.ApplyAll = 0;
                comboUserRole.IsEnabled = false;
                spApplyAll.IsEnabled = false;
            }
            else if (LoginUserSession._userRoleId == 1 && headerData.UserRole.Id == 1)
            {
                spApplyAll.IsEnabled = true;
            }
            else if (LoginUserSession._userRoleId == 1 && !(headerData.UserRole.Id == 1))
            {
                headerData.ApplyAll = 0;
                spApplyAll.IsEnabled = false;
            }
        }

        /// <summary>
        /// TO GET THE PIVOTNAME LIST
        /// </summary>
        /// <returns></returns>
        private List<string> GetPivotNameListByUserRoleId()
        {
            // The default layout name always comes first, ahead of any saved names.
            List<string> pivotNames = new List<string>();

            pivotNames.Add(_fmData.MenuItemName);

            // Declared outside the loop, so a returned element without a PivotName attribute adds
            // the previous name again, or an empty string if it is the first element.
            string pivotName = string.Empty;
            // Asks SP_PivotMethods for the saved pivot names of this menu item, sending the login
            // user and role. An empty reply leaves only the default name in the list.
            XElement spReq =
            new XElement("Pivot", new XElement("PivotData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("UserId", LoginUserSession._userId), new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string resultMenuNames =
                dch.GetResultFromDataBase(LandevelEnums.SPName.SP_PivotMethods.ToString(), spReq, LandevelEnums.TransType.GetPivotList.ToString());
            if (!string.IsNullOrEmpty(resultMenuNames))
            {
                XElement xRes = XElement.Parse(resultMenuNames);
                if (xRes != null && xRes.HasElements)
                {
                    foreach (XElement xele in xRes.Elements())
                    {
                        if (xele.Attribute("PivotName") != null)
                            pivotName = xele.Attribute("PivotName").Value;
                        pivotNames.Add(pivotName);
                    }
                }
            }

            return pivotNames;
        }


        #endregion Method

        #region Button_Click

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // When a saved pivot (not the default name) is selected and the user confirms, that
            // layout is overwritten under its own name. Declining, or selecting the default, saves
            // a new layout under the typed name instead.
            if (comboPivot.SelectedItem != null && comboPivot.SelectedItem.ToString() != _fmData.MenuItemName)
            {
                if (msh.MessageBox(LandevelEnums.MessageType.Info, "Do you want to update the pivot configuration?",
                                   "Yes", "No"))
                {
                    headerData.Name = GetPivotNameForUpdate();
                    PivotUpdateProcess(sender);
                }
                else
                {
                    PivotSaveProcess(sender);
                }
            }
            else
            {
                PivotSaveProcess(sender);
            }
        }

        /// <summary>
        /// Returns the selected pivot name, or an empty string when nothing is selected.
        /// PivotUpdateProcess then refuses the empty name.
        /// </summary>
        public string GetPivotNameForUpdate()
        {
            string name = string.Empty;

            if (comboPivot.SelectedItem != null)
                return comboPivot.SelectedItem.ToString();
            else
                return name;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
            // Clears the fields of the current control before either branch builds a replacement.
            pivotGridControl1.Fields.Clear();
            if (!string.IsNullOrEmpty(headerData.Pivot))
            {

                if (headerData.Pivot == _fmData.MenuItemName)
                {
                    pivotGridControl1.Fields.Clear();
                    // Clearing Name here makes a later save require a new name to be typed.
                    headerData.Name = string.Empty; // BCZ OF SAVE PROCESS
                    SetPivotGridControl(_localList, _reportColumnsList);
                }
                else
                {
                    // Loads the stored configuration of the selected pivot. Its root attributes
                    // set the view flags, and its StandardColumns child gives the column layout.
                    XElement req =
                        new XElement("Pivot", new XElement("PivotData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("PivotName", headerData.Pivot)));
                    string resMenuNames = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_PivotMethods.ToString(), req, LandevelEnums.TransType.GetPivotConfiguration.ToString());
                    if (!string.IsNullOrEmpty(resMenuNames))
                    {
                        XElement xRes = XElement.Parse(resMenuNames);
                        if (xRes.Attribute("ApplyAll") != null)
                        {
                            // A stored ApplyAll is kept only while role 1 is selected. Any other
                            // role gets 0.
                            if (headerData.UserRole.Id == 1)
                            {
                                headerData.ApplyAll = Convert.ToInt32(xRes.Attribute("ApplyAll").Value);
                            }
                            else
                            {
                                headerData.ApplyAll = 0;
                            }
                        }
                        // ClassicView and HideSubTotals must be set before SetPivotGridControl,
                        // because that method reads them from headerData when building the new
                        // control.
                        if (xRes.Attribute("ClassicView") != null)
                        {
                            headerData.ClassicView = Convert.ToInt32(xRes.Attribute("ClassicView").Value);
                        }
                        if (xRes.Attribute("HideSubTotals") != null)
                        {
                            headerData.HideSubTotals = Convert.ToInt32(xRes.Attribute("HideSubTotals").Value);
                        }

                        foreach (var x in xRes.Elements())
                        {
                            // The loop only detects that a StandardColumns child exists.
                            // xRes.Element then returns the first such child, so the grid is
                            // rebuilt at most once per StandardColumns element found.
                            if (x.Name.ToString().Equals("StandardColumns"))
                            {
                                XElement stColEle = xRes.Element("StandardColumns");
                                if (stColEle != null && stColEle.HasElements)
                                {
                                    var rcol = _urh.FillingReportColumnsList(stColEle);
                                    // If no columns come back, no new control is built, and the
                                    // cleared grid stays without fields.
                                    if (rcol != null && rcol.Count() > 0)
                                        SetPivotGridControl(_localList, rcol.ToList());
                                }
                            }
                        }
                    }
                }
            }
            else
                msh.MessageBox(LandevelEnums.MessageType.Info, "Select any Pivot");
        }

        /// <summary>
        /// Overwrites a saved layout under headerData.Name. It sends the root settings plus one
        /// Column element per report column, recording where each column currently sits in the
        /// pivot. An empty reply counts as success and closes the window. The header fields are
        /// cleared whatever the reply.
        /// </summary>
        private void PivotUpdateProcess(object sender)
        {
            if (!string.IsNullOrEmpty(headerData.Name.Trim()))
            {
                var req =
                    new XElement("PivotConfiguration",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("PivotName", headerData.Name.Trim()),
                        new XAttribute("UserRoleId", headerData.UserRole.Id),
                        new XAttribute("ClassicView", headerData.ClassicView),
                        new XAttribute("HideSubTotals", headerData.HideSubTotals),
                        new XAttribute("ApplyAll", headerData.ApplyAll));
                var stColXEle = new XElement("StandardColumns");
                for (int col = 0; col < _reportColumnsList.Count; col++)
                {
                    // The RowArea start value is always replaced below.
                    DevExpress.Xpf.PivotGrid.FieldArea pivotColumn = FieldArea.RowArea;
                    var pivotField =
                        pivotGridControl1.Fields.Where(x => x.FieldName.Equals(_reportColumnsList[col].ColumnName))
                                         .ToList();
                    // Columns without a matching field in the grid, such as hidden or Button
                    // columns, are stored as filter-area columns.
                    if (pivotField != null && pivotField.Count > 0)
                    {
                        pivotColumn = pivotField[0].Area;
                    }
                    else
                    {
                        pivotColumn = FieldArea.FilterArea;
                    }
                    // RNo is 1-based, so the third column in the list is stored with RNo 3.
                    var columnXEle = new XElement("Column",
                                                  new XAttribute("RNo", col + 1),
                                                  new XAttribute("Binding", _reportColumnsList[col].ColumnName),
                                                  new XAttribute("ColumnName", _reportColumnsList[col].ColumnName),
                                                  new XAttribute("Caption", _reportColumnsList[col].Caption),
                                                  new XAttribute("DataType", _reportColumnsList[col].DataType),
                                                  new XAttribute("Width", _reportColumnsList[col].Width),
                                                  new XAttribute("IsHidden", _reportColumnsList[col].IsHidden),
                                                  new XAttribute("Total", _reportColumnsList[col].Total),
                                                  new XAttribute("GroupSum", _reportColumnsList[col].GroupSum),
                                                  new XAttribute("GroupCount", _reportColumnsList[col].GroupCount),
                                                  new XAttribute("TotalSum", _reportColumnsList[col].TotalSum),
                                                  new XAttribute("TotalCount", _reportColumnsList[col].TotalCount),
                                                  new XAttribute("PivotType", Convert.ToInt32(pivotColumn))
                                                  );
                    // Adds the column's color ranges as a child. LINQ to XML ignores a null
                    // argument, so columns without colors get no child.
                    columnXEle.Add(_reportColumnsList[col].colorsColumnXEle);
                    stColXEle.Add(columnXEle);
                }
                req.Add(stColXEle);
                string pivotUpdateSuccess =
                    dch.GetResultFromDataBase(LandevelEnums.SPName.SP_PivotMethods.ToString(), req, LandevelEnums.TransType.UpdatePivot.ToString());
                if (string.IsNullOrEmpty(pivotUpdateSuccess))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Pivot configuration updated successfully.");
                    ClosePivoteWindow(sender);
                }
                ClearHeaderFields();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Please enter the name.");
            }
        }

        /// <summary>
        /// TO CLOSE CURRENT OPNED WINDOW
        /// </summary>
        /// <param name="sender"></param>
        private void ClosePivoteWindow(object sender)
        {
            // The sender must be a Button inside a CustomWindow. The parent lookup walks up from
            // that button to find the window to close.
            var fsc = DataGridHelper.TryFindParent<CustomWindow>(sender as Button);
            fsc.Close();
        }

        /// <summary>
        /// Saves the current layout as a new pivot. It first asks the database whether the name
        /// exists and proceeds only when the reply is exactly "0". Any other reply, including an
        /// empty one, is reported as a duplicate name. The save itself uses the same UpdatePivot
        /// transaction and XML shape as PivotUpdateProcess.
        /// </summary>
        private void PivotSaveProcess(object sender)
        {
            if (!string.IsNullOrEmpty(headerData.Name.Trim()))
            {
                XElement req =
                    new XElement("Pivot", new XElement("PivotData", new XAttribute("MenuItemId", _fmData.MenuItemId), new XAttribute("PivotName", headerData.Name)));
                string isExistRes =
                    dch.GetResultFromDataBase(
                        LandevelEnums.SPName.SP_PivotMethods.ToString(),
                        req, LandevelEnums.TransType.CheckPivotExistOrNot.ToString());
                // Only the literal reply "0" means the name is free. For example, "1" or "" both
                // end in the duplicate message.
                if (!string.IsNullOrEmpty(isExistRes) && isExistRes.Equals("0"))
                {
                    XElement PivotSaveProcRes =
                       new XElement("PivotConfiguration",
                          new XAttribute("MenuItemId", _fmData.MenuItemId),
                          new XAttribute("PivotName", headerData.Name.Trim()),
                          new XAttribute("UserRoleId", headerData.UserRole.Id),
                          new XAttribute("ClassicView", headerData.ClassicView),
                          new XAttribute("HideSubTotals", headerData.HideSubTotals),
                          new XAttribute("ApplyAll", headerData.ApplyAll));
                    var stColXEle = new XElement("StandardColumns");
                    for (int col = 0; col < _reportColumnsList.Count; col++)
                    {
                        DevExpress.Xpf.PivotGrid.FieldArea pivotColumn = FieldArea.RowArea;
                        var pivotField = pivotGridControl1.Fields.Where(x => x.FieldName.Equals(_reportColumnsList[col].ColumnName)).ToList();
                        if (pivotField != null && pivotField.Count > 0)
                        {
                            pivotColumn = pivotField[0].Area;
                        }
                        else
                        {
                            pivotColumn = FieldArea.FilterArea;
                        }
                        var columnXEle =
                            new XElement("Column",
                                         new XAttribute("RNo", col + 1),
                                        new XAttribute("Binding", _reportColumnsList[col].ColumnName),
                                         new XAttribute("ColumnName", _reportColumnsList[col].ColumnName),
                                         new XAttribute("Caption", _reportColumnsList[col].Caption),
                                         new XAttribute("DataType", _reportColumnsList[col].DataType),
                                         new XAttribute("Width", _reportColumnsList[col].Width),
                                         new XAttribute("IsHidden", _reportColumnsList[col].IsHidden),
                                         new XAttribute("Total", _reportColumnsList[col].Total),
                                         new XAttribute("GroupSum", _reportColumnsList[col].GroupSum),
                                         new XAttribute("GroupCount", _reportColumnsList[col].GroupCount),
                                         new XAttribute("TotalSum", _reportColumnsList[col].TotalSum),
                                         new XAttribute("TotalCount", _reportColumnsList[col].TotalCount),
                                         new XAttribute("PivotType", Convert.ToInt32(pivotColumn))
                                         );
                        columnXEle.Add(_reportColumnsList[col].colorsColumnXEle);
                        stColXEle.Add(columnXEle);
                    }
                    PivotSaveProcRes.Add(stColXEle);
                    string pivotSuccess =
                        dch.GetResultFromDataBase(LandevelEnums.SPName.SP_PivotMethods.ToString(),
                        PivotSaveProcRes, LandevelEnums.TransType.UpdatePivot.ToString());
                    // As with update, an empty reply is treated as success. The header is cleared
                    // even when the reply is not empty.
                    if (string.IsNullOrEmpty(pivotSuccess))
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Info, "Pivot configuration saved successfully.");
                        ClosePivoteWindow(sender);
                    }
                    ClearHeaderFields();
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info,
                                   "The same name already exists please change the name");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Please enter the name.");
            }
        }

        /// <summary>
        /// Resetting Pivot and Name through headerData also clears the bound header inputs.
        /// </summary>
        private void ClearHeaderFields()
        {
            headerData.Pivot = string.Empty;
            headerData.Name = string.Empty;
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            if (comboPivot.SelectedItem != null)
            {
                // The default layout, named after the menu item, cannot be deleted. Only saved
                // pivots get the confirmation prompt.
                if (comboPivot.SelectedItem.ToString() != _fmData.MenuItemName)
                {
                    if (msh.MessageBox(LandevelEnums.MessageType.Info, "Do you want to delete the pivot configuration?",
                                       "Yes", "No"))
                    {
                        headerData.Name = string.Empty;
                        DeleteProcess(sender);
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info,
                                   "This pivot cannot be deleted,please select another pivot.");
                }
            }
        }

        /// <summary>
        /// TO DELETE THE PIVOT USING PIVOT NAME
        /// </summary>
        private void DeleteProcess(object sender)
        {
            // The request names the pivot through headerData.Pivot under the attribute "Pivot",
            // not through the combo's selected item.
            XElement delRes =
                new XElement("PivotConfiguration",
                             new XAttribute("MenuItemId", _fmData.MenuItemId),
                             new XAttribute("Pivot", headerData.Pivot));
            string d = dch.GetResultFromDataBase((LandevelEnums.SPName.SP_PivotMethods.ToString()), delRes, (LandevelEnums.TransType.DeletePivot).ToString());// DeletePivot
            // An empty reply counts as a successful delete and closes the window. Any other reply
            // leaves the window open with no message.
            if (string.IsNullOrEmpty(d))
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Pivot configuration deleted successfully.");
                ClosePivoteWindow(sender);
            }
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
            // Each export gets a new time-stamped file name, so repeated exports do not overwrite
            // one another.
            string _ExcelFilePath = FilePath(_fmData.MenuItemName);
            pivotGridControl1.ExportToXls(_ExcelFilePath,
                                              new XlsExportOptions() { TextExportMode = TextExportMode.Text });
            msh.MessageBox(LandevelEnums.MessageType.Info, "Exported Sucessfully");
        }

        /// <summary>
        /// Fetches company header data for printing. An empty reply returns a bare CompanyInfo
        /// element, so callers always get a non-null element.
        /// </summary>
        public XElement GetCompanyInfoDataXEle()
        {
            //Pull info header 
            XElement xcompanyInfoReq = new XElement("CompanyInfo");

            var res = dch.GetResultFromDataBase((LandevelEnums.SPName.SP_DataPull.ToString()), xcompanyInfoReq, (LandevelEnums.TransType.GetPrintInfo).ToString());
            if (!string.IsNullOrEmpty(res))
            {
                XElement xres = XElement.Parse(res);
                xcompanyInfoReq = xres;
            }
            return xcompanyInfoReq;
        }

        /// <summary>
        /// Asks for the print formats saved for this menu item and user. A prompt appears unless
        /// every format is marked not to prompt, in which case all formats are selected. Each
        /// selected format opens its own preview with a custom header built from company info and
        /// report options. With no formats, or on any exception, the plain DevExpress print preview
        /// is shown instead.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                XElement comapnyInfoXele = new XElement("CompanyInfo");
                XElement xprintdataReq = new XElement("PrintData");
                //Getting Company Information
                comapnyInfoXele = GetCompanyInfoDataXEle();
                string res = string.Empty;
                ObservableCollection<PrintOptionsData> pList = new ObservableCollection<PrintOptionsData>();
                XElement xReq1 = new XElement("PrintFormatData",
                    new XElement("PrintFormat",
                            new XAttribute("MenuItemId", _fmData.MenuItemId),
                            new XAttribute("UserId", LoginUserSession._userId)));
                // Both branches send the same request, so network availability does not change the
                // result.
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    res = dch.GetResultFromDataBase((LandevelEnums.SPName.SP_PrintFormat.ToString()), xReq1, ((LandevelEnums.TransType.GetPrintFormat)).ToString());
                }
                else
                {
                    res = dch.GetResultFromDataBase((LandevelEnums.SPName.SP_PrintFormat.ToString()), xReq1, ((LandevelEnums.TransType.GetPrintFormat)).ToString());
                }
                if (!string.IsNullOrEmpty(res))
                {
                    xprintdataReq = XElement.Parse(res);

                    NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);

                    nph.GetPrintFormatsData(xprintdataReq, pList);

                    PrintOptionsWindow p = new PrintOptionsWindow(pList);
                    if (pList.Count > 0)
                    {
                        var noPromptList =
                            pList.Where(x => x.DoNotShowPromptWhilePrinting.Equals(1)).ToList();
                        // The dialog is shown when at least one format still wants a prompt. It is
                        // expected to set Select on the formats the user picks.
                        if (!(noPromptList.Count == pList.Count))
                        {
                            p.ShowDialog();
                        }
                        else
                        {
                            // ToList forces the Select projection to run, which sets Select = true
                            // on every format. The returned list itself is discarded.
                            pList.Select(x =>
                            {
                                x.Select = true;
                                return x;
                            }).ToList();
                        }
                    }
                }

                if (pList != null && pList.Count > 0)
                {
                    // If formats exist but none is selected, nothing is previewed or printed.
                    foreach (var p in pList)
                    {
                        if (p.Select)
                        {
                            ReportPivotProcess rpro = new ReportPivotProcess();
                            DataTemplate lDT = rpro.CreateDataTemplate(p.PrintFormatDataXEle, comapnyInfoXele, _reportOptionsheaderData);
                            PrintableControlLink link =
                                new PrintableControlLink((IPrintableControl) pivotGridControl1);
                            if(link != null)
                            {
                                link.ReportHeaderTemplate = lDT;
                                link.ReportHeaderData = _reportOptionsheaderData;
                                link.CreateDocument();
                                Window window = Application.Current.MainWindow;
                                // The preview is owned by the application's main window, not by
                                // this control's window.
                                link.ShowPrintPreviewDialog(window);
                            }
                           
                        }
                    }
                }
                else
                {
                    pivotGridControl1.ShowPrintPreview(this);
                }
            }
            catch
            {
                pivotGridControl1.ShowPrintPreview(this);
            }
        }

        /// <summary>
        /// Lets the user choose a print mode and then prints without a preview. A landscape choice
        /// prints on A4 landscape through a printable link, and any other choice uses the control's
        /// default direct print. Any exception ends the handler with nothing reported.
        /// </summary>
        private void btnDirectPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintModeWindow pmwin = new PrintModeWindow("OK", "Cancel", "Print Format");

                pmwin.cwin.ShowDialog();
                if (pmwin != null)
                {
                    if (pmwin._data.Landscape == 1)
                    {
                        var pl = new PrintableControlLink((IPrintableControl)pivotGridControl1);
                        if(pl != null)
                        {
                            pl.Landscape = true;
                            pl.PaperKind = System.Drawing.Printing.PaperKind.A4;
                            pl.CreateDocument();
                            pl.PrintDirect();
                        }
                        
                    }
                    else
                    {
                        pivotGridControl1.PrintDirect();
                    }
                }
                else
                {
                    return;
                }
            }
            catch
            {

            }
        }


        /// <summary>
        /// Builds the export path inside a PivotExportFiles folder under the application base
        /// directory, creating the folder if it is missing. The name is the report name followed by
        /// day-month-year and hour.minute.second without zero padding. For example, report "Sales"
        /// at day 5, month 3, 14:07:09 gives "Sales5-3-&lt;year&gt;(14.7.9).xls".
        /// </summary>
        public string FilePath(string reportName)
        {
            String _autoDestinationPath = (System.AppDomain.CurrentDomain.BaseDirectory) + "PivotExportFiles";
            DirectoryInfo d = new DirectoryInfo(_autoDestinationPath);
            string _destinationFilePath = _autoDestinationPath + "\\";
            string _fileName = reportName + @DateTime.Now.Date.Day.ToString() + "-" + DateTime.Now.Date.Month.ToString() + "-" + DateTime.Now.Date.Year.ToString()
                               + "(" 
                               + DateTime.Now.Hour.ToString()
                               + "." + DateTime.Now.Minute.ToString() 
                               + "." + DateTime.Now.Second.ToString()
                               + ").xls";
            string _ExcelFilePath = _destinationFilePath + _fileName;
            if (!d.Exists) d.Create();

            return _ExcelFilePath;
        }

        #endregion Button_Click

        #region pivot grid button click
        /// <summary>
        /// Checking classic view resets HideSubTotals to 0 and shows the hide-subtotals option. A
        /// later save stores 0 unless that option is checked again. Totals then move to the far end
        /// of each row group.
        /// </summary>
        private void chbxClassicView_Checked(object sender, RoutedEventArgs e)
        {
            headerData.HideSubTotals = 0;
            spHideSubTotals.Visibility = Visibility.Visible;
            pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Far;
        }

        /// <summary>
        /// Leaving classic view hides the subtotal option and resets its flag, so the tree layout
        /// is never saved with hidden subtotals.
        /// </summary>
        private void chbxClassicView_Unchecked(object sender, RoutedEventArgs e)
        {
            spHideSubTotals.Visibility = Visibility.Collapsed;
            headerData.HideSubTotals = 0;
            pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Tree;
        }

        /// <summary>
        /// This toggle changes only the live control. The stored flag comes from headerData through
        /// its binding.
        /// </summary>
        private void chbxHideSubTotals_Checked(object sender, RoutedEventArgs e)
        {
            pivotGridControl1.ShowRowTotals = false;
        }
        private void chbxHideSubTotals_Unchecked(object sender, RoutedEventArgs e)
        {
            pivotGridControl1.ShowRowTotals = true;
        } 
        #endregion pivot grid button click
    }
}
