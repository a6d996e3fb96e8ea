/*
 * Stock ledger report screen with barcodes: the constructor passes the menu item and report data
 * to the DynamicUserReports base, keeps the data, creates a context menu and then turns on
 * qty-to-print editing. Button clicks all go to the base report.
 */
using GarlaRex.ControlFactory;
using GarlaRex.UserReports;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen;
using System;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    /// <summary>
    /// Stock ledger report with barcodes, set up the same way as the plain ledger, with an editable
    /// qty-to-print column.
    /// </summary>
    public class CYRARELStockLedgerWithBarcodeReportUC : DynamicUserReports
    {
        private FusilUserReportData _reportData;
        private CustomContextMenu _contextMenu;
        public CYRARELStockLedgerWithBarcodeReportUC(TalleTor.Constants.LandevelMenuItemData fmData, FusilUserReportData reportData) : base(fmData, reportData)
        {
            _reportData = reportData;
            _contextMenu = new CustomContextMenu();

            // Runs after the base constructor, so the design already exists when it is called.
            _design.EnableQtyToPrintToEditMode();
        }

        /// <summary>
        /// Every button, including "View", is handled by the base report.
        /// </summary>
        public override void ButtonProcess(Object sender, RoutedEventArgs e, FusilReportColumnsData columnData, DynamicReportDataObject rowData)
        {
            // A null column skips the base handler entirely.
            if (columnData != null)
            {
                if (columnData.TabName.StartsWith("B"))
                {
                    string _colname = columnData.ColumnName;
                    base.ButtonProcess(sender, e, columnData, rowData);
                }
                else
                {
                    // Both branches make the same base call; a new case needs its own code before
                    // its break to differ.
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
}
