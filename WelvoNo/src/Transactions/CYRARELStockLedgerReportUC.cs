/*
 * Holds a stock ledger report screen and a struct that builds the report's definition.
 * StockLedgerReportDesign.ReportDesign records the menu item id, then fills a FusilUserReportData
 * with the filter options, the display columns and a stored query looked up by that id. The screen
 * class takes a FusilUserReportData, hands it to the DynamicUserReports base constructor and then
 * puts the design into qty-to-print edit mode. Every button click on the screen is passed to the
 * base report, so the struct's option and column lists are what shape the screen's layout.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Stock ledger report screen; the qty-to-print column can be edited here.
    /// </summary>
    public class CYRARELStockLedgerReportUC : DynamicUserReports
    {
        /// <summary>
        /// Keeps the report data given to the constructor; the same object is also handed to the
        /// base class.
        /// </summary>
        private FusilUserReportData _reportData;
        /// <summary>
        /// Created in the constructor; nothing in this class reads it.
        /// </summary>
        private CustomContextMenu _contextMenu;

        /// <summary>
        /// The base constructor runs first with the same menu item and report data, so _design is
        /// used only after the base report has been built.
        /// </summary>
        public CYRARELStockLedgerReportUC(TalleTor.Constants.LandevelMenuItemData fmData, FusilUserReportData reportData) : base(fmData, reportData)
        {
            _reportData = reportData;
            _contextMenu = new CustomContextMenu();

            // Turns on editing of the qty-to-print column for this report's design.
            _design.EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// Every branch hands off to the base handler, including "View".
        /// </summary>
        public override void ButtonProcess(Object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            // A null column does nothing at all, and the base handler is not called in that case.
            if (columnData != null)
            {
                // Columns whose tab name starts with "B" go straight to the base handler; _colname
                // is read but not used.
                if (columnData.TabName.StartsWith("B"))
                {
                    string _colname = columnData.ColumnName;
                    base.ButtonProcess(sender, e, columnData, rowData);
                }
                else
                {
                    // Both the "View" case and the default call the same base method; a new case
                    // needs its own code before its break to behave differently.
                    switch (columnData.ColumnName)
                    {
                        case "View":
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                        default:
                            base.ButtonProcess(sender, e, columnData, rowData);
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds the stock ledger report definition: filter options, columns and the query for the
    /// given menu item.
    /// </summary>
    public struct StockLedgerReportDesign
    {
        /// <summary>
        /// Zero until ReportDesign sets it; only GetQuery reads it.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// The menu item id is stored first because GetQuery reads it.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;

            // A fresh data object is built on each call, so repeated calls never share lists.
            FusilUserReportData reportData = new FusilUserReportData();
            reportData.reportOptionsList = GetReportOptionsList();
            reportData.reportColumnsList = GetReportColumnsList();
            // The query is filled in last; it is the only part that depends on the menu item id.
            reportData.Query = GetQuery();

            return reportData;
        }

        private string GetQuery()
        {
            // The query text is not built here: it is looked up by the StockLedgerReport key
            // together with the menu item id.
            GetFusilQueiresHelper _gh = new GetFusilQueiresHelper();
            return _gh.GetLandevelQueriesData(CYRARELQueriesEnum.StockLedgerReport.ToString(), _menuItemId);
        }

        /// <summary>
        /// Position is the list count before each add, so options are numbered 0, 1, 2 and so on in
        /// the order they are added. Reordering the adds changes their order on screen.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> optionsColumnList = new List<FusilReportColumnsData>();
            // From date is bound to the TransDate column and to date to the AddedDate column;
            // those column names must match what the query expects.
            optionsColumnList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.TransDate.ToString(),
                Caption = "FromDate",
                DataType = FusilDataTypes.Date.ToString(),
                Position = optionsColumnList.Count
            });

            // Takes Position 1, because the from-date option is already in the list.
            optionsColumnList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.AddedDate.ToString(),
                Caption = "ToDate",
                DataType = FusilDataTypes.Date.ToString(),
                Position = optionsColumnList.Count
            });

            // Several branches can be selected at once; product allows only a single pick.
            optionsColumnList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Branch.ToString(),
                Caption = "Branch",
                DataType = FusilDataTypes.Lookup.ToString(),
                MultiSelection = (int)BoolEnum.True,
                Position = optionsColumnList.Count,
                MstType = new MstType() { Id = Convert.ToInt64(MstTypeId.Branches) }
            });

            // No MultiSelection is set here, unlike Branch, so it stays at its default. It takes
            // Position 3.
            optionsColumnList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ProductId.ToString(),
                Caption = "Product",
                DataType = FusilDataTypes.Lookup.ToString(),
                Position = optionsColumnList.Count,
                MstType = new MstType() { Id = Convert.ToInt64(MstTypeId.Product) }
            });

            // Last option, at Position 4. It has no caption or lookup type, and its name matches
            // the "View" case in the screen's ButtonProcess.
            optionsColumnList.Add(new FusilReportColumnsData()
            {
                ColumnName = "View",
                DataType = "Button",
                Position = optionsColumnList.Count
            });

            // Five options in all, with positions 0 to 4.
            return optionsColumnList;
        }

        /// <summary>
        /// Columns are positioned in the order they are added. Hidden columns still take a position
        /// and can be shown without changing the indexes.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            // Nineteen columns in all, with positions 0 to 18. Eight of them are visible:
            // positions 0, 1, 2, 5, 9, 10, 15 and 17.
            List<FusilReportColumnsData> columnsList = new List<FusilReportColumnsData>();
            // This column carries the VoucherSeries field under the caption "Date".
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.VoucherSeries.ToString(),
                Caption = "Date",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // Position 1, right after the VoucherSeries column.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.VoucherNo.ToString(),
                Caption = "Voucher No",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // The name is a literal rather than an FCols value, so renaming something in FCols
            // leaves it unchanged.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "BranchId",
                Caption = "Branch",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden, but it still takes Position 3, so every later column keeps its index whether
            // it is shown or not.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "LocationId",
                Caption = "Location",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 4, like Location.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "BinId",
                Caption = "Bin",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Position 5 and the widest column, at 120, where most columns use 100. The name is a
            // literal.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "Party",
                Caption = "Party",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 120
            });

            // Brand, Category and Sub Category are all hidden, at positions 6, 7 and 8.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.BrandId.ToString(),
                Caption = "Brand",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 7.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.CategoryId.ToString(),
                Caption = "Category",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 8.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.SubCategoryId.ToString(),
                Caption = "Sub Category",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Visible at Position 9 and uses the FCols name, as Size does.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ColourId.ToString(),
                Caption = "Colour",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // Visible at Position 10.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.SizeId.ToString(),
                Caption = "Size",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // Part No, Design No, Style No and Type are all hidden, at positions 11 to 14.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.PartNo.ToString(),
                Caption = "Part No",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 12.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.DesignNo.ToString(),
                Caption = "Design No",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 13.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.StyleNo.ToString(),
                Caption = "Style No",
                DataType = FusilDataTypes.Text.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Hidden at Position 14; IsHidden is set before DataType here, which has no effect on
            // the result.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.TypeId.ToString(),
                Caption = "Type",
                IsHidden = (int)BoolEnum.True,
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsList.Count,
                Width = 100
            });

            // Only the received and issued quantity columns show totals. The value columns are
            // hidden and have no totals.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "ReceivedQty",
                DataType = FusilDataTypes.Number.ToString(),
                Position = columnsList.Count,
                Width = 80,
                TotalSum = (int)BoolEnum.True
            });

            // Hidden amount column at Position 16; unlike the qty columns it sets no TotalSum.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "ReceivedValue",
                DataType = FusilDataTypes.Amount.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // Position 17, width 80, with a total. Like ReceivedQty it sets no Caption.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "IssuedQty",
                DataType = FusilDataTypes.Number.ToString(),
                Position = columnsList.Count,
                Width = 80,
                TotalSum = (int)BoolEnum.True
            });

            // Hidden at Position 18, the last column.
            columnsList.Add(new FusilReportColumnsData()
            {
                ColumnName = "IssuedValue",
                DataType = FusilDataTypes.Amount.ToString(),
                IsHidden = (int)BoolEnum.True,
                Position = columnsList.Count,
                Width = 100
            });

            // The list comes back in the order the columns were added, and that order matches
            // their positions.
            return columnsList;
        }
    }
}
