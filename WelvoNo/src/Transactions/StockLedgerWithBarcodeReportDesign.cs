/*
 * Builds the definition of a stock search report with barcode columns. ReportDesign stores the
 * menu item id and then puts an options list, a result column list and a query string into one
 * FusilUserReportData. The query is looked up by the StockSearchReport enum name together with the
 * stored menu item id, so the id has to be set before GetQuery runs. Both column lists number each
 * entry by insertion order, so Position follows the order of the Add calls.
 */
using GarlaRex.UserReports;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using System.Collections.Generic;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Because this is a struct, ReportDesign writes _menuItemId into the instance it was called
    /// on. GetQuery reads the field back from that same instance within the same call.
    /// </summary>
    public struct StockLedgerWithBarcodeReportDesign
    {
        /// <summary>
        /// Holds 0, the int default, until ReportDesign assigns it. GetQuery is the only reader.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Returns a new FusilUserReportData on every call. Only the query depends on the menu item
        /// id; the two column lists are built the same way each time.
        /// </summary>
        public FusilUserReportData ReportDesign(int menuItemId)
        {
            // Must come before GetQuery below, which passes this field to the query helper. In the
            // other order the lookup would use the previous or default id.
            _menuItemId = menuItemId;
            FusilUserReportData data = new FusilUserReportData();

            data.reportOptionsList = GetReportOptionsList();
            data.reportColumnsList = GetReportColumnsList();
            data.Query = GetQuery() ;

            return data;
        }

        /// <summary>
        /// Creates a new helper on each call and asks it for the query text. The key is the enum
        /// member name StockSearchReport plus the current menu item id. The returned string goes
        /// straight into data.Query.
        /// </summary>
        private string GetQuery()
        {
            GetFusilQueiresHelper geth = new GetFusilQueiresHelper();
            return geth.GetLandevelQueriesData(CYRARELQueriesEnum.StockSearchReport.ToString(), _menuItemId);
        }

        /// <summary>
        /// Builds the option entries: two date inputs and two buttons. Position = colsList.Count is
        /// read before the entry is added, so positions are FromDate 0, ToDate 1, View 2 and
        /// BCPrint 3.
        /// </summary>
        public List<FusilReportColumnsData> GetReportOptionsList()
        {
            List<FusilReportColumnsData> colsList = new List<FusilReportColumnsData>();
            
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.FromDate.ToString(),
                Caption = "FromDate",
                DataType = FusilDataTypes.Date.ToString(),
                Position = colsList.Count,
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.ToDate.ToString(),
                Caption = "ToDate",
                DataType = FusilDataTypes.Date.ToString(),
                Position = colsList.Count,
            });
            // The literal "View" matches the case in StockSearchReportUC.ButtonProcess that runs
            // Validation before the base handling. This entry sets no Caption.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "View",
                DataType = "Button",
                Position = colsList.Count,
            });

            // "BCPrint" has no case of its own in StockSearchReportUC.ButtonProcess, so the click
            // reaches the base handler whichever branch is taken there.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "BCPrint",
                Caption = "BC Print",
                DataType = "Button",
                Position = colsList.Count,
            });
            
            return colsList;
        }

        /// <summary>
        /// Builds 28 grid columns in display order. Position equals the count before each Add, so
        /// Date is 0 and the final BCPrint button is 27. Inserting or removing an entry shifts the
        /// Position of every later one. Entries with IsHidden = 1 still take a Position.
        /// </summary>
        public List<FusilReportColumnsData> GetReportColumnsList()
        {
            List<FusilReportColumnsData> colsList = new List<FusilReportColumnsData>();

            // Date is declared with FusilDataTypes.String, unlike the FromDate and ToDate options,
            // which use FusilDataTypes.Date.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Date.ToString(),
                Caption = "Date",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.VoucherNo.ToString(),
                Caption = "Voucher No",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            
            // BranchId, LocationId and BinId use literal strings rather than FCols members, so
            // renaming an FCols member leaves these names unchanged.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "BranchId",
                Caption = "Branch",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            
            // Location (position 3) and Bin (position 4) are hidden.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "LocationId",
                Caption = "Location",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "BinId",
                Caption = "Bin",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });

            // Supplier at position 5 is the only column given a Width of 120.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "Supplier",
                Caption = "Supplier",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 120
            });

            // ProductGroup (position 6) is hidden and sets no Caption.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "ProductGroup",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });

            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Product.ToString(),
                Caption = "Product",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });

            // Barcode (position 8) sets no Caption; BarcodeName after it, at position 9, is
            // hidden.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Barcode.ToString(),
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100,
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.BarcodeName.ToString(),
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                IsHidden = 1,
                Width = 100,
            });
            // Brand, Category and SubCategory take positions 10 to 12 and are hidden. Colour and
            // Size, at 13 and 14, stay visible.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Brand.ToString(),
                Caption = "Brand",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Category.ToString(),
                Caption = "Category",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.SubCategory.ToString(),
                Caption = "Sub Category",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Colour.ToString(),
                Caption = "Colour",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.Size.ToString(),
                Caption = "Size",
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            // PartNo, DesignNo, StyleNo and OurBarcodeType take positions 15 to 18 and are hidden.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.PartNo.ToString(),
                Caption = "Part No",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.DesignNo.ToString(),
                Caption = "Design No",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.StyleNo.ToString(),
                Caption = "Style No",
                DataType = FusilDataTypes.String.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            // OurBarcodeType carries the caption "Type".
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.OurBarcodeType.ToString(),
                Caption = "Type",
                IsHidden = 1,
                DataType = FusilDataTypes.String.ToString(),
                Position = colsList.Count,
                Width = 100
            });

            // Positions 19 to 24 are CurrencyFloat columns, and none of them sets a Caption.
            // PCost, RSPDiscRate and WSP take their names from CYRARELColNames rather than FCols.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.TaxName1.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                Position = colsList.Count,
                Width = 100
            });

            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = CYRARELColNames.PCost.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.MRP.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                Position = colsList.Count,
                Width = 100
            });

            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.NetRate.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                Position = colsList.Count,
                Width = 100
            });
            // RSPDiscRate and WSP, at 23 and 24, are the two hidden price columns.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = CYRARELColNames.RSPDiscRate.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = CYRARELColNames.WSP.ToString(),
                DataType = FusilDataTypes.CurrencyFloat.ToString(),
                IsHidden = 1,
                Position = colsList.Count,
                Width = 100
            });

            // BalQty (position 25) and ToPrint (position 26) are the only entries with TotalSum =
            // 1. Both use Float and the narrower Width of 80.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = "BalQty",
                Caption = "Bal Qty",
                DataType = FusilDataTypes.Float.ToString(),
                Position = colsList.Count,
                Width = 80,
                TotalSum = 1
            });
            
            // ToPrint is captioned "QtyToPrint" and, like BalQty, is totalled.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = FCols.ToPrint.ToString(),
                Caption = "QtyToPrint",
                DataType = FusilDataTypes.Float.ToString(),
                Position = colsList.Count,
                Width = 80,
                TotalSum = 1
            });

            // This per-row button reaches ButtonProcess with the column name taken from
            // CYRARELColNames.BCPrint, and it falls to the base handling there.
            colsList.Add(new FusilReportColumnsData
            {
                ColumnName = CYRARELColNames.BCPrint.ToString(),
                Caption = "BC Print",
                DataType = "Button",
                Position = colsList.Count,
                Width = 100
            });
            
            // A new list is built on every call, so callers never share one list instance.
            return colsList;
        }



    }
}
