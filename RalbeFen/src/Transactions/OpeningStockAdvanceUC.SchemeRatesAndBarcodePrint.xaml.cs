/*
 * Handles two grid actions of the opening-stock control: clearing scheme quantity and scheme
 * discount rate on every body row when the fill-scheme-rates box is unchecked, and printing a
 * barcode for the current grid row. The print path runs the voucher series step first, then passes
 * the current cell's item and the header data to the print helper, and colours that row only when
 * printing reports success.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia.TransactionsModel;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Helpers;
using TalleTor.Rules;
using BribeVo.BarcodePrinting;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for OpeningStockAdvanceUC.xaml
    /// </summary>
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        #region old


        private void chbxFillSchemeRates_Unchecked(object sender, RoutedEventArgs e)
        {
            // Clearing happens only if the header's FillSR flag is false when the uncheck event
            // fires.
            if (_viewModel._headerData.FillSR == false)
            {
                if (_viewModel._bodyDataSource != null)
                {
                    // Select followed by ToList forces the lambda to run on each row, so the
                    // fields are zeroed in place.
                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SchemeQty = 0;
                        return x;
                    }).ToList();

                    _viewModel._bodyDataSource.Select(x =>
                    {
                        x.SchemeDiscRate = 0;
                        return x;
                    }).ToList();

                }
            }
        }

        private void btnBCPrint_Click(object sender, RoutedEventArgs e)
        {
            BCButtonClickProcess();
        }

        private DataGridRow GetDataGridRowData()
        {
            DataGridRow row = null;

            // The as-cast yields null when the current cell's item is not a body row, and the
            // method then returns a null row.
            OpeningStockAdvanceBodyData item = ((DataGrid)dgBody).CurrentCell.Item as OpeningStockAdvanceBodyData;

            if (item != null)
            {
                // The item's position in the body source is used as the grid row index.
                row = DataGridHelper.GetRow(dgBody, _viewModel._bodyDataSource.IndexOf(item));
            }

            return row;
        }

        private void BCButtonClickProcess()
        {
            VoucherseriesNoGettingProcess();

            if (new BarcodePrintHelper().RowWiseBarcodePrintProcess(((DataGrid)dgBody).CurrentCell.Item, _viewModel._headerData))
            {
                DataGridRow row = GetDataGridRowData();
                new BarcodePrintHelper().SetPrintedRowColor(row);
            }
        }

        #endregion



    }
}
