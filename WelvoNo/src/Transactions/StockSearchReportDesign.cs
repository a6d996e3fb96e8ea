/*
 * Describes the stock search report as data: a list of filter options, a list of result-grid
 * columns, and the query text fetched for the calling menu item. ReportDesign is the entry point.
 * It records the menu item id in the struct and then fills all three parts of the returned
 * FusilUserReportData. Both lists take each entry's Position from the list's Count just before the
 * entry is added, so positions run 0, 1, 2, and so on in source order. Reordering or inserting
 * entries therefore renumbers everything that follows.
 */
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using System;
using System.Collections.Generic;

namespace WelvoNo.Transactions
{
    public struct StockSearchReportDesign
    {
        /// <summary>
        /// Set only by ReportDesign and read by GetQuery, so GetQuery depends on ReportDesign
        /// having run first on the same struct value.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// The menu item id is stored before the object initializer runs, because the Query
        /// property calls GetQuery, which reads _menuItemId. The initializer evaluates the options,
        /// then the columns, then the query, in that order.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            _menuItemId = menuItemId;
            FusilUserReportData configdata = new FusilUserReportData
            {
                reportOptionsList = GetReportOptionsList(),
                reportColumnsList = GetReportColumnsList(),
                Query = GetQuery()
            };
            return configdata;
        }

        /// <summary>
        /// Looks up the stock adhoc report query by its enum name, passing the menu item id so the
        /// helper can return the query text for that item.
        /// </summary>
        private string GetQuery()
        {
            GetFusilQueiresHelper cHelper = new GetFusilQueiresHelper();
            return cHelper.GetLandevelQueriesData(CYRARELQueriesEnum.StockAdhocStockQueryForReports.ToString(), _menuItemId);
        }

        /// <summary>
        /// Builds the filter options shown above the report, 15 entries at positions 0 to 14.
        /// Dropdowns carry the master type their values come from. Text entries and the action
        /// buttons carry no master type.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> columnsDataList = new List<FusilReportColumnsData>();
            // The MstTypeId enum value is converted to a long for MstType.Id. Each dropdown below
            // follows this same pattern with its own master type.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Product.ToString(),
                Caption = "Product",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.Product) }
            });
            // This entry has no Caption, unlike its neighbours.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.DateTime.ToString(),
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Brand.ToString(),
                Caption = "Brand",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.Brand) }
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Category.ToString(),
                Caption = "Category",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.Category) }
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.SubCategory.ToString(),
                Caption = "Sub Category",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.SubCategory) }
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Colour.ToString(),
                Caption = "Colour",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.Colour) }
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Size.ToString(),
                Caption = "Size",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.Size) }
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.PartNo.ToString(),
                Caption = "PartNo",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ProductType.ToString(),
                Caption = "Type",
                DataType = FusilDataTypes.DropDown.ToString(),
                Position = columnsDataList.Count,
                MstType = new MstType { Id = Convert.ToInt64(MstTypeId.ProductType) }
            });
            // Buttons use the literal string "Button" as their DataType rather than a
            // FusilDataTypes member. The View button has no Caption.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "View",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "UpdateAttributes",
                Caption = "Update Attributes",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "UpdateRSP",
                Caption = "Update RSP",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "UpdateToken",
                Caption = "Update Token",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "UpdateWSP",
                Caption = "Update WSP",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            // The literal "BCPrint" is the same string that CYRARELColNames.BCPrint.ToString()
            // produces in the column list, because an enum member's ToString returns its name.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "BCPrint",
                Caption = "BC Print",
                DataType = "Button",
                Position = columnsDataList.Count
            });
            return columnsDataList;
        }
        /// <summary>
        /// Builds the 27 result-grid columns, at positions 0 to 26, each 100 wide. Hidden columns
        /// keep their slot in the numbering. They use IsHidden = 1, while visible columns leave it
        /// unset.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> columnsDataList = new List<FusilReportColumnsData>();
            columnsDataList.Add(new FusilReportColumnsData
            {
                ColumnName = "BranchId",
                Caption = "Branch",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData
            {
                ColumnName = "LocationId",
                Caption = "Location",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData
            {
                ColumnName = "BinId",
                Caption = "Bin",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.DateTime.ToString(),
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            // ProductId and ProductGroup are hidden, but they still take positions 4 and 5. As a
            // result, the visible Product column lands at position 6 rather than 4.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ProductId.ToString(),
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData
            {
                ColumnName = "ProductGroup",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Product.ToString(),
                Caption = "Product",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            // Brand, Category and SubCategory are present but hidden (positions 7 to 9). Colour
            // and Size, which follow, are shown.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Brand.ToString(),
                Caption = "Brand",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Category.ToString(),
                Caption = "Category",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.SubCategory.ToString(),
                Caption = "Sub Category",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Colour.ToString(),
                Caption = "Colour",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Size.ToString(),
                Caption = "Size",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
            });
            // The part, design and style numbers and the type are all hidden, at positions 12 to
            // 15.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.PartNo.ToString(),
                Caption = "Part No",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.DsgnNo.ToString(),
                Caption = "Design No",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.StyleNo.ToString(),
                Caption = "Style No",
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ProductType.ToString(),
                Caption = "Type",
                IsHidden = 1,
                DataType = FusilDataTypes.Text.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            // TotalSum = 1 marks this column for a summed total. The only other summed column is
            // Qty, further down.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = "SPAvlQty",
                Caption = "Avl Qty",
                DataType = FusilDataTypes.Numeric.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                TotalSum = 1
            });
            // The rate uses the decimal entry type, while the cost and selling prices that follow
            // use the currency type.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.ProdRate.ToString(),
                Caption = "P Rate",
                DataType = FusilDataTypes.DecimalEntry.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.PCost.ToString(),
                Caption = "PCost",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.MRP.ToString(),
                Caption = "MRP",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.RSP.ToString(),
                Caption = "RSP",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100
            });
            // WSP, the RSP discount rate, and both token fields are hidden, at positions 21 to 24.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.WSP.ToString(),
                Caption = "WSP",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.RSPDiscRate.ToString(),
                Caption = "RSP Disc Rate",
                DataType = FusilDataTypes.DecimalEntry.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.TokenRate.ToString(),
                Caption = "Token Rate",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.TokenAmt.ToString(),
                Caption = "Token Amt",
                DataType = FusilDataTypes.Currency.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                IsHidden = 1
            });
            // Qty is the second of the two summed columns, at position 25.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = FCols.Qty.ToString(),
                Caption = "Qty",
                DataType = FusilDataTypes.Numeric.ToString(),
                Position = columnsDataList.Count,
                Width = 100,
                TotalSum = 1
            });
            // The last column, at position 26, is the barcode print button. Its DataType is the
            // same "Button" literal used in the options list.
            columnsDataList.Add(new FusilReportColumnsData()
            {
                ColumnName = CYRARELColNames.BCPrint.ToString(),
                Caption = "BC Print",
                DataType = "Button",
                Position = columnsDataList.Count,
                Width = 100
            });
            return columnsDataList;
        }
    }
}
