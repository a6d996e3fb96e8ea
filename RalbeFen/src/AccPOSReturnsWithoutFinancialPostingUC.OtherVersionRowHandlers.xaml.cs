/*
 * Row handlers for a grid of POS return documents (dgRNo). The delete menu handler asks for
 * confirmation and then sends the selected document number to DataBase.SaveDocNo, refreshing the
 * grid and resetting the form through btnCancel_Click when the call succeeds. The grid mouse-up
 * handler loads the clicked document's lines into the data grid, but only while _isOpened is set.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.Rules;
using ValdaVio;
using System.Windows.Documents;
using System.Windows.Markup;
using BrivaVio;
using Microsoft.Win32;
using FensaLia;
using Newtonsoft.Json;
using System.Net.Http;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using FenlaTra;

namespace RalbeFen
{
    public partial class AccPOSReturnsWithoutFinancialPostingUC : UserControl, ITransaction
    {


        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            // With no row selected, the handler returns without prompting.
            if (dgRNo.SelectedItem != null)
            {
                if (MessageBox.Show("Are you sure? This operation delete the current transaction.", "Comfirmation",
                    MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    var poSelectedItem = (POSReturnsWithoutFinancialPostingGetIndexViewModel)dgRNo.SelectedItem;

                    List<POSReturnsWithoutFinancialPostingGridViewModel> posItemList = new List<POSReturnsWithoutFinancialPostingGridViewModel>();
                    // The list holds a single row with no properties set, and it is passed to
                    // SaveDocNo as the document's rows.
                    posItemList.Add(new POSReturnsWithoutFinancialPostingGridViewModel
                    {

                    });

                    DataBase dataBase = new DataBase();

                    // The selected index row is serialized with ToJson and passed along with the
                    // company code, financial year, transaction code and global fiscal year.
                    DataResult result = dataBase.SaveDocNo(posItemList.ToList(), poSelectedItem.No, _accountingCompanyCode,
                        _accountingFinancialYear, TransactionCode, GSPHelper.GetGlobalFiscalYear(), poSelectedItem.ToJson());

                    // Success means an Effected count of exactly 1. A count of 0 or any other
                    // value shows the failure warning.
                    if (result.Status.Effected == 1)
                    {
                        MessageBox.Show("Transaction deleted successfully.", "Information", MessageBoxButton.OK,
                            MessageBoxImage.Information);

                        dgRNo.RefreshData();
                        // Null sender and arguments are passed because btnCancel_Click is used
                        // here only to reset the form.
                        btnCancel_Click(null, null);
                    }
                    else
                    {
                        MessageBox.Show("Transaction deletion failed.", "Error", MessageBoxButton.OK,
                            MessageBoxImage.Warning);
                    }
                }
            }
        }

        private void dgRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicks are ignored until _isOpened is set.
            if (_isOpened)
            {
                if (dgRNo.SelectedItem != null)
                {
                    var row = (POSReturnsWithoutFinancialPostingGetIndexViewModel)dgRNo.SelectedItem;
                    LoadDataGrid(row.No.ToString());
                }
            }
        }
    }
}
