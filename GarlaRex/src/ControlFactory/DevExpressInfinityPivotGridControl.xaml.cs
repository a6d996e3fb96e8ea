/*
 * Builds a DevExpress pivot grid for a report. The constructor binds the row list as the data
 * source, loads the role list and saved pivot names, then turns each report column definition into
 * a pivot field in the row, data or filter area. One DevExpPivotData object is the DataContext for
 * the header panels, and the role combo handler and the view checkboxes change it and the grid's
 * totals display. Role options depend on the session role id: role 1 can enable apply-all only
 * while role 1 is selected. Pivot names come from a stored procedure whose XML reply is parsed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using TalleTor.Helpers;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.PivotGrid;
using DevExpress.Xpf.Bars;
using System.Linq;
using TalleTor.Constants;
using TalleTor.DataModel;
using System.Xml.Linq;
using TalleTor;
using System.Windows.Markup;

namespace GarlaRex.ControlFactory
{
    public partial class DevExpressInfinityPivotGridControl : UserControl
    {
        private TalleTor.Constants.LandevelMenuItemData _fmData;
        /// <summary>
        /// Shared header state; the constructor makes it the DataContext of both header panels, so
        /// edits from either panel land on this one object.
        /// </summary>
        private DevExpPivotData headerData;
        /// <summary>
        /// Cleared at the start of each AddPivotGridFields call.
        /// </summary>
        private Dictionary<string, object> ColumnAndColorXeleList;
        public List<CommonMstData> headerUserslist;
        /// <summary>
        /// The first entry is always the menu item's own name, followed by names read from the
        /// database reply.
        /// </summary>
        public List<string> pivotNameList;
        /// <summary>
        /// Same list the constructor receives as reportData; AddPivotGridFields rewrites each
        /// column's PivotTypeCMD.Id in place.
        /// </summary>
        private List<LandevelReportColumnsData> columnsList;

        public DevExpressInfinityPivotGridControl(TalleTor.Constants.LandevelMenuItemData fmData, List<DynamicReportDataObject> list, List<LandevelReportColumnsData> reportData)
        {
            InitializeComponent();
            _fmData = fmData;
            ColumnAndColorXeleList = new Dictionary<string, object>();
            headerData = new DevExpPivotData();
            columnsList = reportData;
            pivotGridControl1.DataSource = list;
            spPivot.DataContext = headerData;
            wpPivotDetails.DataContext = headerData;
            headerUserslist = this.GetUserRolesList();
            // GetUserRolesList also sets comboUserRole.ItemsSource itself, before the constructor
            // assigns it again below.
            pivotNameList = this.GetPivotNameListByUserRoleId();
            comboUserRole.ItemsSource = headerUserslist;
            // Picks the role whose Id matches the session role id; indexing [0] throws when the
            // list has no such entry.
            headerData.UserRole = headerUserslist.Where(x => x.Id.Equals(LoginUserSession._userRoleId)).ToList()[0];
            comboPivot.ItemsSource = pivotNameList;
            comboUserRole.SelectionChanged += new SelectionChangedEventHandler(comboUserRole_SelectionChanged);
            pivotGridControl1.CustomCellAppearance += pivotGridControl1_CustomCellAppearance;
            AddPivotGridFields(columnsList);
            DisableDeleteButton();
        }

        /// <summary>
        /// A session role other than 1 forces ApplyAll to 0 and locks both the role combo and the
        /// apply-all panel. With session role 1, apply-all is enabled only while the selected role
        /// Id is also 1; otherwise ApplyAll is reset to 0 and the panel is disabled.
        /// </summary>
        private void comboUserRole_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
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
            else if (LoginUserSession._userRoleId == 1 && headerData.UserRole.Id != 1)
            {
                headerData.ApplyAll = 0;
                spApplyAll.IsEnabled = false;
            }
        }

        private List<CommonMstData> GetUserRolesList()
        {
            // Keeps user-role master rows except group 1, then inserts the two fixed roles at the
            // head, so Administrators (Id 1) is index 0 and Super Users (Id 2) is index 1.
            List<CommonMstData> userslist = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.MenuItemsUserRole)) && x.GroupId != 1).ToList();
            CommonMstData cmd = new CommonMstData(1, "Administrators");
            userslist.Insert(0, cmd);
            CommonMstData cmd1 = new CommonMstData(2, "Super Users");
            userslist.Insert(1, cmd1);
            comboUserRole.ItemsSource = userslist;
            return userslist;
        }

        private List<string> GetPivotNameListByUserRoleId()
        {
            List<string> pivotNames = new List<string>();
            pivotNames.Add(_fmData.MenuItemName);
            string pivotName = string.Empty;
            // The request carries menu item, user and role ids as attributes of one PivotData
            // element, e.g. <Pivot><PivotData MenuItemId="5" UserId="7" UserRoleId="2"/></Pivot>.
            XElement root = new XElement("Pivot",
                    new XElement("PivotData",
                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                        new XAttribute("UserId", LoginUserSession._userId),
                    new XAttribute("UserRoleId", LoginUserSession._userRoleId)
                   )
                 );
            string getXml = new DataConnHelper().GetResultFromDataBase(LandevelEnums.SPName.sp_GetPivotFromPIVOT_HDR.ToString(), root, LandevelEnums.TransType.EXCEPTNG.ToString());
            // An empty or null reply leaves the list holding only the menu item name.
            if (!string.IsNullOrEmpty(getXml))
            {
                XElement element = XElement.Parse(getXml);
                if (element != null)
                {
                    if (element.HasElements)
                    {
                        foreach (XElement pivotElement in element.Elements())
                        {
                            // An element without a PivotName attribute adds the value kept from
                            // the previous element, or an empty string if none came before.
                            if (pivotElement.Attribute("PivotName") != null)
                                pivotName = pivotElement.Attribute("PivotName").Value;
                            pivotNames.Add(pivotName);
                        }
                    }
                }
            }
            return pivotNames;
        }

        void pivotGridControl1_CustomCellAppearance(object sender, PivotCustomCellAppearanceEventArgs e)
        {
            if (e.Value != null && e.DataField != null)
            {
            }

        }

        private void DisableDeleteButton()
        {
            // Only hides the button; for other users it stays as defined in the markup.
            if (UserValidationHelper.ValidationForNonAdminUser())
            {
                btnDelete.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        internal void AddPivotGridFields(List<LandevelReportColumnsData> columnsList)
        {
            headerData.Pivot = _fmData.MenuItemName;
            // pivotGridControl1.Fields is not cleared here, so each call adds its fields to those
            // already in the grid.
            this.ColumnAndColorXeleList.Clear();
            foreach (LandevelReportColumnsData column in columnsList)
            {
                DevExpPivotGridField field = new DevExpPivotGridField();
                field.data.ColumnName = column.ColumnName;
                field.data.BindingMember = column.ColumnName;
                field.data.Caption = column.Caption;
                // A null caption falls back to the column name for the shown caption, while
                // field.data.Caption keeps the null.
                if (column.Caption == null)
                {
                    field.Caption = column.ColumnName;
                }
                else
                {
                    field.Caption = column.Caption;
                }
                field.data.DataType = column.DataType;

                // Flags arrive as numbers: any nonzero value becomes true and zero becomes false.
                field.data.Width = Convert.ToInt32(column.Width);
                field.data.IsHidden = Convert.ToBoolean(Convert.ToInt32(column.IsHidden));
                field.data.Total = Convert.ToBoolean(Convert.ToInt32(column.Total));
                field.data.GroupSum = Convert.ToBoolean(Convert.ToInt32(column.GroupSum));
                field.data.GroupCount = Convert.ToBoolean(Convert.ToInt32(column.GroupCount));
                field.data.TotalSum = Convert.ToBoolean(Convert.ToInt32(column.TotalSum));
                field.data.TotalCount = Convert.ToBoolean(Convert.ToInt32(column.TotalCount));

                // Columns without PivotTypeCMD get no area, are never added to the grid and get no
                // PivotType.
                if (column.PivotTypeCMD != null)
                {
                    // The stored type Id is overwritten from the column name: Date and Branch
                    // become 0, Qty and Gross become 3, and all others become 2. This changes the
                    // caller's column objects.
                    if (column.ColumnName.Equals("Date") || column.ColumnName.Equals("Branch"))
                    {
                        column.PivotTypeCMD.Id = 0;
                    }
                    else if (column.ColumnName.Equals("Qty") || column.ColumnName.Equals("Gross"))
                    {
                        column.PivotTypeCMD.Id = 3;
                    }
                    else
                    {
                        column.PivotTypeCMD.Id = 2;
                    }
    
                    // Type 2, 8 or 9 places a visible column in the filter area, with the number
                    // format chosen by DataType.
                    if ((column.PivotTypeCMD.Id == 2 || column.PivotTypeCMD.Id == 9 || column.PivotTypeCMD.Id == 8) && column.IsHidden != 1)
                    {
                        field.FieldName = column.ColumnName;
                        field.Area = FieldArea.FilterArea;
                        if (column.DataType == "Qty")
                        {
                            // Standard numeric format string: with 2 quantity decimal places this
                            // gives "N2", so 1234.5 shows as 1,234.50.
                            field.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces;
                        }
                        else if (column.DataType == "Amount")
                        {
                            field.CellFormat = LoginUserSession._amountFormat.ToString();
                            // CellFormat ends as the "N" form, so the amount decimal places decide
                            // the display.
                            field.CellFormat = "N" + LoginUserSession._amountDecimalPlaces;
                        }
                        else if (column.DataType == "Rate")
                        {
                            field.CellFormat = "N" + LoginUserSession._rateDecimalPlaces;
                        }
                    }
                    else if (column.PivotTypeCMD.Id == 0 && column.IsHidden != 1)
                    {
                        field.FieldName = column.ColumnName;
                        field.Area = FieldArea.RowArea;
                    }
                    else if (column.PivotTypeCMD.Id == 1 && column.IsHidden != 1)
                    {
                        field.FieldName = column.ColumnName;
                        field.Area = FieldArea.ColumnArea;
                    }
                    else if (column.PivotTypeCMD.Id == 3 && column.IsHidden != 1)
                    {
                        field.FieldName = column.ColumnName;
                        field.Area = FieldArea.DataArea;
                        if (column.DataType == "Qty")
                        {
                            field.CellFormat = "N" + LoginUserSession._qtyDecimalPlaces;
                        }
                        else if (column.DataType == "Amount")
                        {
                            field.CellFormat = LoginUserSession._amountFormat.ToString();
                            field.CellFormat = "N" + LoginUserSession._amountDecimalPlaces;
                        }
                        else if (column.DataType == "Rate")
                        {
                            field.CellFormat = "N" + LoginUserSession._rateDecimalPlaces;
                        }
                    }

                    // Columns with IsHidden 1 are built but never added, and they get no field
                    // name or area.
                    if (column.IsHidden != 1)
                    {
                        this.pivotGridControl1.Fields.Add(field);
                    }

                    // Stores the numeric value of the FieldArea enum, so a hidden column records
                    // whatever default Area the field carries.
                    field.data.PivotType = Convert.ToInt32(field.Area);
                }

            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Classic view puts row totals at the far end and shows the hide-subtotals option;
        /// HideSubTotals is reset to 0 each time.
        /// </summary>
        private void chbxClassicView_Checked(object sender, RoutedEventArgs e)
        {
            headerData.HideSubTotals = 0;
            spHideSubTotals.Visibility = Visibility.Visible;
            this.pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Far;
        }

        private void chbxClassicView_Unchecked(object sender, RoutedEventArgs e)
        {
            // Leaving classic view returns totals to the tree layout and hides the option again.
            spHideSubTotals.Visibility = Visibility.Collapsed;
            headerData.HideSubTotals = 0;
            this.pivotGridControl1.RowTotalsLocation = FieldRowTotalsLocation.Tree;
        }

        private void chbxHideSubTotals_Checked(object sender, RoutedEventArgs e)
        {
            // Turns row totals off in the grid directly; headerData.HideSubTotals is not changed
            // here.
            pivotGridControl1.ShowRowTotals = false;
        }

        private void chbxHideSubTotals_Unchecked(object sender, RoutedEventArgs e)
        {
            pivotGridControl1.ShowRowTotals = true;
        }

        private void btnView_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnExport_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
        }

        private void btnDirectPrint_Click(object sender, RoutedEventArgs e)
        {
        }
    }
}
