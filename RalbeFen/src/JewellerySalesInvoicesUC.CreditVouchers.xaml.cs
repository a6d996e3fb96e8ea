/*
 * Checks stock quantities for a sales invoice line and runs the credit voucher dialog for the
 * invoice. The button handler opens a modal dialog seeded with the view model's current voucher
 * list. On OK it either adopts the dialog's rows and refreshes the summary, or clears the voucher
 * data.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using PrivoLia;
using PrivoLia.JewelleryModel;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Rules;
using FenlaTra;
using System;
using System.Windows.Controls;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;


namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoicesUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            // With EnableSM on and DoNotAllowNegativeStock off, any quantity passes without
            // comparing stock.
            if (LoginUserOptions.EnableSM && !LoginUserOptions.DoNotAllowNegativeStock)
                return true;
            else
            {
                // Example: body 3 plus issued 2 against available 5 passes (5 <= 5), but fails
                // when available is 4.
                if ((bodyQty + issuedQty) <= avilableQty)
                    return true;
                else
                    return false;
            }
        }

        private void btnCreditVouchers_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            MultpleCreditVouchersBtnClickProcess();
        }

        private void MultpleCreditVouchersBtnClickProcess()
        {
            var creditVouchers = new AccCreditVouchersNewUC(Convert.ToInt32(LandevelEnums.MenuItemId.FrmCreditVouchers), this.editMode, _viewModel._creditVoucherDataSource);
            // Focus is set before ShowDialog because that call blocks until the dialog closes.
            creditVouchers.txtCreditVoucher.Focus();
            creditVouchers._cwin.ShowDialog();
            // If the dialog is cancelled, the existing voucher data stays unchanged.
            if (creditVouchers._cwin.OKClicked)
            {
                if (creditVouchers._bodyDataSource != null && creditVouchers._bodyDataSource.Count > 0)
                {
                    _viewModel._creditVoucherDataSource = creditVouchers._bodyDataSource;
                    _viewModel.AssignCreditVoucherAndAmountToSummaryField();
                }else
                {
                    // A null or empty result clears the list and resets the footer's voucher
                    // number and amount.
                    _viewModel._creditVoucherDataSource.Clear();
                    _viewModel._footerData.CreditVoucherNo = string.Empty;
                    _viewModel._footerData.CreditVoucherAmount = 0.0m;
                }
            }
        }
    }
}
