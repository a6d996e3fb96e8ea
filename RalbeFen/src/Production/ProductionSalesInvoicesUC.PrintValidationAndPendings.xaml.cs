/*
 * Handles a production sales invoice screen's copy-from-voucher fill, print-design preview,
 * save-then-print, reprint, pre-save validation and filling the body from pending orders or
 * deliveries. Requests go out as small XElement trees through the dch, ch and PendingsHelper
 * helpers, and XML replies are parsed back into the shared _viewModel. The body, charges and
 * payments collections each end in a working row. The validation loops skip that row, and
 * PrintMechanism removes it before printing. The editMode, voucherNo, _voucherSeries, win,
 * SelectedVouchersList and the orders/deliveries filled flags are shared between these methods, so
 * the order in which they are set matters.
 */
#region NameSpaces

using PrivoLia;
using PrivoLia.ProductionModels;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Masters;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

#endregion NameSpaces

namespace RalbeFen.Production
{
    #region Class & Constructor & Variables

    /// <summary>
    /// Interaction logic for ProductionSalesInvoicesUC.xaml
    /// </summary>
    public partial class ProductionSalesInvoicesUC : UserControl, ITransaction
    {
        #region Methods

        /// <summary>
        /// To set pending data by pendingId
        /// </summary>
        /// <param name="pendingId"></param>
        private void SetRowPendingDataByPendingId(long pendingId, ProductionSalesBodyData data)
        {
            // Builds the request as Voucher/VoucherData with a single PendingId attribute, which
            // the FillProductionSalesInvoices procedure reads in SingleSelection mode.
            XElement BillRow = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));
            string resultXML = dch.GetResultFromDataBase(SPName.FillProductionSalesInvoices.ToString(), BillRow, TransType.SingleSelection.ToString());
            // An empty or null reply leaves the row's pending fields as they were.
            if (!string.IsNullOrEmpty(resultXML))
            {
                XElement xElm = XElement.Parse(resultXML);

                // Each child element overwrites the same row fields, so with several children the
                // last one's values are kept.
                foreach (XElement Bill in xElm.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(Bill.Attribute("PendingTypeId").Value);
                    data.PendingVNo = Bill.Attribute("PendingVNo").Value;
                    data.PendingDate = Bill.Attribute("PendingDate").Value;
                    data.PendingRefBillNo = Bill.Attribute("RefBillNo").Value;
                    data.PendingRefBillDate = Bill.Attribute("RefBillDate").Value;
                    // The attribute values are converted with Convert, so a missing attribute or a
                    // non-numeric value throws here rather than being skipped.
                    data.PendingQty = Convert.ToDecimal(Bill.Attribute("PendingValue").Value);
                    decimal PendingSetoffValue = Convert.ToDecimal(Bill.Attribute("PendingSetoffValue").Value);
                    // Worked example: PendingValue 100, PendingSetoffValue 40 and QtyInBase 10
                    // give a balance of 100 - 40 + 10 = 70, which
                    // DoBodyTransactionValidationForSalesInvoices later compares against the row's
                    // Qty.
                    data.PendingBalanceQty = data.PendingQty - PendingSetoffValue + data.QtyInBase; //Added qty in base
                }
            }
        }

        /// <summary>
        /// To Copy Fill Button Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            // All parsing and error messages are handled by ValidCopyVNo, so the button only
            // triggers it.
            ValidCopyVNo();
        }

        /// <summary>
        /// Valid Copy VNo and filling values to form
        /// </summary>
        private void ValidCopyVNo()
        {
            // A blank box does nothing and shows no message.
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                // The text is expected as series and number separated by one space. For example,
                // "SI 25" gives series "SI" and number 25.
                string[] copyVoucherNo = txtCopyVNo.Text.Trim().Split(' ');

                string VoucherSeries_Copy = copyVoucherNo[0];

                if (!string.IsNullOrEmpty(VoucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        // Input with no space, such as "SI25", has no second element, and the
                        // IndexOutOfRangeException is caught below and reported as an invalid
                        // number. A double space, as in "SI  25", leaves an empty second element
                        // and takes the else branch.
                        string VoucherNo_CopyStr = copyVoucherNo[1];
                        if (!string.IsNullOrEmpty(VoucherNo_CopyStr))
                        {
                            // A non-numeric number such as "SI 2a" throws a FormatException from
                            // Convert.ToInt32, which the same catch reports.
                            int VoucherNo_Copy = Convert.ToInt32(copyVoucherNo[1]);
                            DoCopyVNoFillMechanism(VoucherSeries_Copy, VoucherNo_Copy);
                        }
                        else
                        {
                            this.msh.MessageBox(MessageType.Info, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        this.msh.MessageBox(MessageType.Info, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Invalid Voucher Series.");
                }
            }
        }

        /// <summary>
        /// Filling values according them
        /// </summary>
        /// <param name="voucherSeries_Copy"></param>
        /// <param name="voucherNo_Copy"></param>
        /// <returns></returns>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy )
        {
            try
            {
                // Fetches the stored voucher's data for this menu, series and number. An empty
                // reply means no such voucher.
                string getResult = ch.GetCopyVNoData(_fmData.MenuItemId, voucherSeries_Copy, voucherNo_Copy );

                if (!string.IsNullOrEmpty(getResult))
                {
                    XElement copyVNoValues = XElement.Parse(getResult);

                    // The data is cleared by default. It is kept only when the user declines the
                    // prompt below.
                    bool IsClearingTheData = true;
                    // A count above one means the body holds at least one row besides the trailing
                    // working row. With only that row there is nothing to keep, so the prompt is
                    // skipped.
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // The prompt appears only for a new voucher.
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Info, "Do you want to clear the data?", "Yes", "No"))
                            {
                                IsClearingTheData = false;
                            }
                        }
                        else
                        {
                            // In edit mode the copy replaces the edited voucher, so the form drops
                            // out of edit mode and the existing data is cleared without asking.
                            editMode = false;
                        }
                    }

                    // The last argument is false here, while the reprint path passes true.
                    // IsClearingTheData decides whether existing body rows are replaced or kept.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(copyVNoValues, IsClearingTheData, false);
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Please enter valid Voucher No.");
                }
            }
            catch (Exception Ex)
            {
                // Any failure in the fetch, parse or fill is shown as an error message, and the
                // method returns with the form partly or not filled.
                this.msh.MessageBox(MessageType.Error, Ex.Message);
            }
        }

        /// <summary>
        /// To transaction print process
        /// </summary>
        /// <returns></returns>
        public void PrintDesignTransaction()
        {
            // Builds a design-mode preview. Each section gets a freshly constructed empty object
            // instead of the current transaction data, so only the layout is shown.
            NewPrintDesignHelper _printHelper = new NewPrintDesignHelper(_fmData.MenuItemId);

            PrintModeWindow _pw = new PrintModeWindow();
            // Shows the print-mode dialog modally. Cancelling leaves the method without printing
            // or messages.
            _pw.cwin.ShowDialog();
            if (_pw.cwin.OKClicked)
            {
                if (!string.IsNullOrEmpty(_pw._data.PrintMode))
                {
                    List<PrintingDataObjects> PrintObjList = new List<PrintingDataObjects>();

                    PrintObjList.Add(new PrintingDataObjects()
                    {
                        Name = "Body1",
                        Obj = new ProductionSalesBodyData(_viewModel)
                    });
                    // The "2" passed to TaxableChargesData selects the charges/deductions kind, as
                    // the trailing comment states. The header date, exchange rate and tax class
                    // come from the current header.
                    PrintObjList.Add(new PrintingDataObjects()
                    {
                        Name = "Charges Deductions",
                        Obj = new TaxableChargesData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") //ChargesDeduction
                    });

                    PrintObjList.Add(new PrintingDataObjects()
                    {
                        Name = "Payments",
                        Obj = new PaymentsData()
                    });

                    PrintObjList.Add(new PrintingDataObjects()
                    {
                        Name = "Bills Adjustments",
                        Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())
                    });

                    // Header and summary are built with a null view model, so only the section
                    // layout and the chosen print mode reach the designer.
                    _printHelper.PrintDesignProcess(new ProductionSalesHeaderData(null), PrintObjList, new ProductionSalesSummaryData(null), _pw._data.PrintMode);
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Please Select Print Mode.");
                    // When OK is pressed without a print mode, the dialog is opened again by a
                    // recursive call. This repeats until a mode is chosen or the dialog is
                    // cancelled.
                    PrintDesignTransaction();
                }
            }
        }

        /// <summary>
        /// To transaction print process
        /// </summary>
        /// <returns></returns>
        public bool PrintTransaction()
        {
            //Checking Pending status in the DataBase 
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            // Stays false when saving or updating fails, so callers see no print happened.
            bool isPrint = false;

            // A new voucher is saved first and an edited one is updated first. Printing happens
            // only when that step reports success.
            if (!editMode)
            {
                // TransSaveProcess's result is passed through Convert.ToBoolean. A false result
                // skips printing.
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    isPrint = PrintMechanism();
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // The voucher-number highlight is refreshed and edit mode is cleared before
                    // printing. This matters because PrintMechanism clears the form, and
                    // ClearingBodyValues moves focus to the body grid only when editMode is false.
                    SetColorToTheLastVoucherNo();

                    editMode = false;
                    isPrint = PrintMechanism();
                }
            }
            return isPrint;
        }

        /// <summary>
        /// To print process
        /// </summary>
        /// <returns></returns>
        private bool PrintMechanism()
        {
            bool isPrint = false;

            // Copies the series and number held in the control's fields into the header so the
            // printout shows them. For example, series "PSI" and number 12 give VoucherSeriesNo
            // "PSI 12".
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + voucherNo.ToString();

            NewPrintHelper _printHelper = new NewPrintHelper(_fmData.MenuItemId);

            // Drops the trailing working row from the body, charges and payments collections so it
            // is not printed. Bills adjustments have no such row and are passed whole.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            if (_viewModel._taxableChargesDataSource.Count > 0)
                _viewModel._taxableChargesDataSource.RemoveAt(_viewModel._taxableChargesDataSource.Count - 1);

            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            // When e-mail is requested, the helper is told the voucher label and the party's
            // e-mail address before printing.
            if (this.sendEmail)
            {
                _printHelper._emailPrintHelper = true;
                _printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                _printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }

            // The four section names here match the ones used by PrintDesignTransaction, so design
            // and print refer to the same sections.
            List<PrintingDataObjects> PrintObjList = new List<PrintingDataObjects>();

            PrintObjList.Add(new PrintingDataObjects()
            {
                Name = "Body1",
                ObjList = _viewModel._bodyDataSource
            });
            PrintObjList.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                ObjList = _viewModel._taxableChargesDataSource
            });
            PrintObjList.Add(new PrintingDataObjects()
            {
                Name = "Payments",
                ObjList = _viewModel._paymentsDataSource
            });
            PrintObjList.Add(new PrintingDataObjects()
            {
                Name = "Bills Adjustments",
                ObjList = _viewModel._billsAdjustmentsDataSource
            });

            // The true argument is passed to PrintProcess along with the header, the sections and
            // the footer.
            isPrint = _printHelper.PrintProcess(_viewModel._headerData, PrintObjList, _viewModel._footerData, true);

            // Only a successful print resets the form and recomputes the footer and summary for
            // the next entry.
            if (isPrint)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }

            return isPrint;

        }


        /// <summary>
        /// To Reprint the Voucher
        /// </summary>
        /// <returns></returns>
        public bool ReprintTransaction()
        {
            // Opens the reprint dialog with focus in its voucher series box. The method returns
            // true whether or not the dialog was confirmed.
            ReprintWindow _rw = new ReprintWindow(_fmData.MenuItemId);
            _rw.txtVoucherSeries.Focus();
            _rw.cwin.ShowDialog();
            if (_rw.cwin.OKClicked)
            {
                // Passes the series and number the user entered. Validation of those values
                // happens in ReprintMechanism.
                ReprintMechanism(_rw.VoucherSeries, _rw.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// Reprint mechanism comes here
        /// </summary>
        /// <param name="reprintVoucherSeries"></param>
        /// <param name="reprintVoucherNo"></param>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // Both a positive number and a non-empty series are needed. Otherwise the reprint
            // dialog is opened again through ReprintTransaction.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string _voucherSeries_Reprint = reprintVoucherSeries;
                int _voucherNo_Reprint = reprintVoucherNo;

                // Sets the shared voucherNo field, which PrintMechanism later writes into the
                // header. It must be set before DoReprintMechanism runs.
                voucherNo = _voucherNo_Reprint;

                DoReprintMechanism(_voucherSeries_Reprint, _voucherNo_Reprint);

                // After reprinting, the menu is refreshed through the common helper so the screen
                // starts over.
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// for editing the request columns
        /// </summary>
        /// <param name="voucherSeries_Reprint"></param>
        /// <param name="voucherNo_Reprint"></param>
        /// <returns></returns>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                // The GetEdit procedure expects Voucher/VoucherData with MenuItemId, VS (series)
                // and VN (number) attributes. It returns the stored voucher as XML, or an empty
                // string if none matches.
                XElement _voucherData = new XElement("Voucher", new XElement("VoucherData", new XAttribute("MenuItemId", _fmData.MenuItemId),
                                                                                   new XAttribute("VS", voucherSeries_Reprint),
                                                                                   new XAttribute("VN", voucherNo_Reprint)));

                string getResult = string.Empty;
                getResult = dch.GetResultFromDataBase(SPName.GetEdit.ToString(), _voucherData, TransType.Edit.ToString());

                if (!string.IsNullOrEmpty(getResult))
                {
                    // The form is cleared before loading so that no rows from the current entry
                    // get mixed into the reprinted voucher.
                    ClearingTheTransactionValues();
                    XElement xElm = XElement.Parse(getResult);
                    // The series is taken from the first space-separated token of the stored
                    // voucher label. It sets _voucherSeries, which PrintMechanism uses for the
                    // header.
                    string editedVoucherVS = tvh.GetEditedVoucherVS(xElm);
                    string[] editedVouchervsList = editedVoucherVS.Split(' ');
                    _voucherSeries = editedVouchervsList[0];

                    // The voucher is loaded with clearing enabled and the last flag set to true,
                    // which differs from the copy-fill path.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(xElm, true, true);

                    // Pending quantities for the loaded rows are restored before printing, and
                    // then the normal print path prints and clears the form.
                    SetPendingDataForEdit();

                    return PrintMechanism();
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Please enter valid Voucher No.");
                    // When the voucher is not found, the reprint dialog opens again.
                    ReprintTransaction();
                }

            }
            catch (Exception Ex)
            {
                // Errors are shown as messages and the method reports false, so the reprint is
                // treated as not printed.
                this.msh.MessageBox(MessageType.Error, Ex.Message);
            }
            return false;
        }

        /// <summary>
        /// To Configuration in the transaction
        /// </summary>
        /// <returns></returns>
        public bool ConfigureTransaction()
        {
            // A positive BaseMenuItemId selects the two-argument configuration call. Otherwise the
            // same helper is called with an extra 1. The method always returns true.
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }

            return true;
        }

        #region Validation

        /// <summary>
        /// To Transaction Validation for header and body
        /// </summary>
        /// <returns></returns>
        public bool ValidTransaction()
        {
            // This is the public entry point of the transaction interface. It only passes on the
            // result of DoTransactionValidation.
            if (DoTransactionValidation())
            {
                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// To do transaction validation for header and body
        /// </summary>
        /// <returns></returns>
        private bool DoTransactionValidation()
        {
            // Checks run in a fixed order: header model, user-required header fields, body rows,
            // user-required body fields, manual tax accounts, credit limit, bill value, amounts,
            // then negative stock. Each check runs only if the one before it passed.
            bool result = false;
            result = _viewModel.DoHeaderTransactionValidation();
            if (result)
            {
                result = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (result)
                {
                    // No message is shown here on failure.
                    // DoBodyTransactionValidationForSalesInvoices shows its own message for a bad
                    // row, but it returns false silently when there are no data rows.
                    result = DoBodyTransactionValidationForSalesInvoices();
                    if (result)
                    {

                        // The full body count is passed along with the grid, the collection and
                        // userRequiredBodyDict.
                        result = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (result)
                        {
                            // A false result here means some non-zero tax lacks an account. That
                            // method shows nothing itself, so the message is given in the matching
                            // else below.
                            result = DoBodyTransactionValidationForManualTaxes();
                            if (result)
                            {
                                // CreditLimtValidation shows its own block or warning messages, so
                                // its false branch adds none here.
                                if (CreditLimtValidation())
                                {
                                    //--Now Doing Validation For BillValue And AdjustmentAmount
                                    if (_viewModel.BillValueValidation())
                                    {
                                        if (_viewModel.AmountValidation())
                                        {
                                            //Below Code for DoNotAllowNegativeStock Validation
                                            List<NegativeBalancesData> negativeBal = _viewModel.DoNotAllowNegativeStockValidation();
                                            // A non-empty list means some products would go below
                                            // zero stock. The checks below decide whether that
                                            // blocks the save or only warns.
                                            if (negativeBal.Count > 0)
                                            {
                                                string okTitle = "Ok";
                                                string cancelTitle = "Cancel";
                                                // The strict option is checked before the warning
                                                // option. The window is given an empty OK title and
                                                // only the Cancel title, and the method returns true
                                                // only if the window reports OK.
                                                if (LoginUserOptions.DoNotAllowNegativeStock)
                                                {
                                                    string labelContent = "Transaction could not be saved. \n The below products have negative stock.";
                                                    string winTitle = "Message";
                                                    // NegativeBalancesListWindow only builds the window
                                                    // and stores it in the win field. That is why it
                                                    // must run before win.ShowDialog.
                                                    NegativeBalancesListWindow(negativeBal, labelContent, string.Empty, cancelTitle, winTitle);
                                                    win.ShowDialog();
                                                    if (win.OKClicked)
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                        return false;
                                                }
                                                else if (LoginUserOptions.EnableNegativeStockWarnings)
                                                {
                                                    // In warning mode the user sees both buttons, and
                                                    // choosing Ok lets the save go ahead despite
                                                    // negative stock.
                                                    string labelContent = "The below products have negative stock. \n Are you sure to save the transaction?";
                                                    string winTitle = "Warning";
                                                    NegativeBalancesListWindow(negativeBal, labelContent, okTitle, cancelTitle, winTitle);
                                                    win.ShowDialog();
                                                    if (win.OKClicked)
                                                    {
                                                        return true;
                                                    }
                                                    else
                                                        return false;
                                                }
                                            }
                                            else
                                            {
                                                return true;
                                            }
                                        }
                                        else
                                            this.msh.MessageBox(MessageType.Info, "Bill value should be greater than or equal to adjustments amount.");
                                    }
                                    else
                                        this.msh.MessageBox(MessageType.Info, "Bill Value should be greater than zero.");
                                }
                            }
                            else
                            {
                                this.msh.MessageBox(MessageType.Info, "Please check, accountId missing for ManuvalTaxes.");
                            }
                        }
                        else
                        {
                            this.msh.MessageBox(MessageType.Info, "Please enter the required fields in Body.");
                        }
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Please enter the required fields in Header.");
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Info, "Please enter the required fields in Header.");
            }
            // Every failing path ends here with false after its message, if it has one, has been
            // shown.
            return false;
        }

        /// <summary>
        /// Body validation For Sales Invoices
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForSalesInvoices()
        {
            // Starts false, so an empty body, or one holding only the trailing working row, yields
            // false.
            bool isValid = false;
            int i = 0;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (ProductionSalesBodyData _ob in _viewModel._bodyDataSource)
                {
                    // i is the 1-based position, and i < Count skips the last row. With 3 rows,
                    // only rows 1 and 2 are checked.
                    i = i + 1;
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        // A row linked to a pending voucher must also keep its Qty within the
                        // pending balance worked out by SetRowPendingDataByPendingId.
                        if (_ob.PendingId > 0)
                        {
                            // Product and contra account must be chosen, and Qty must be non-zero,
                            // so a negative quantity passes this test. For example, Qty 80 against
                            // a PendingBalanceQty of 70 fails it.
                            if (_ob.Product.Id > 0 && _ob.ContraAccount.Id > 0 && _ob.Qty != 0 && _ob.Qty <= _ob.PendingBalanceQty)
                            {
                                // A result of 0 from CheckIsItRawMaterialOrNot means no grade is
                                // needed. Any other value requires a grade on the row.
                                if (lh.CheckIsItRawMaterialOrNot(_ob.Product.Id) == 0) //checking whether it is rawmaterial or not
                                {
                                    isValid = true;
                                }
                                else
                                {
                                    if (_ob.Grade.Id > 0)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        this.msh.MessageBox(MessageType.Info, "Please enter grade for Product in Body.");
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                // The balance breach gets a message naming the row number. Every
                                // other missing field gets the general required-fields message.
                                if (_ob.Qty > _ob.PendingBalanceQty)
                                {
                                    this.msh.MessageBox(MessageType.Info, "Please enter the Qty lessthan or equal to Pending Balance Qty in Row number " + _ob.RNo.ToString());
                                }
                                else
                                {
                                    this.msh.MessageBox(MessageType.Info, "Please enter the required fields in Body.");
                                }
                                return false;
                            }
                        }
                        else
                        {

                            // Rows without a pending link get the same product, account, quantity
                            // and grade checks, but no balance limit.
                            if (_ob.Product.Id > 0 && _ob.ContraAccount.Id > 0 && _ob.Qty != 0)
                            {
                                if (lh.CheckIsItRawMaterialOrNot(_ob.Product.Id) == 0) //checking whether it is rawmaterial or not
                                {
                                    isValid = true;
                                }
                                else
                                {
                                    if (_ob.Grade.Id > 0)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        this.msh.MessageBox(MessageType.Info, "Please enter grade for Product in Body.");
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                this.msh.MessageBox(MessageType.Info, "Please enter the required fields in Body.");
                                return false;
                            }
                        }
                    }
                }
            }
            // True only when at least one row was checked and every checked row passed, since any
            // failure returns false at once.
            return isValid;
        }

        /// <summary>
        /// Body validation For ManualTaxes
        /// </summary>
        /// <returns></returns>
        public bool DoBodyTransactionValidationForManualTaxes()
        {
            // Starts false, so with manual taxes on, a body with no data rows fails this check.
            bool isValid = false;
            // Only a ManualTaxes value of 1 triggers the check. Any other value passes at once.
            if (_viewModel._headerData.ManualTaxes == 1)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (ProductionSalesBodyData _ob in _viewModel._bodyDataSource)
                    {
                        i = i + 1;
                        // Skips the trailing working row, just as the body validation does.
                        if (i < _viewModel._bodyDataSource.Count)
                        {
                            // Rows with all six tax amounts at zero pass without an account check.
                            if (_ob.BED != 0 || _ob.EdCess != 0 || _ob.SHEdCess != 0 || _ob.AddlDuty != 0 || _ob.CST != 0 || _ob.VAT != 0)
                            {
                                // The row passes only when every non-zero tax has its own
                                // account.
                                if ((_ob.BED == 0 || _ob.BEDAccountId > 0) && (_ob.EdCess == 0 || _ob.EdCessAccountId > 0) && (_ob.SHEdCess == 0 || _ob.SHEdCessAccountId > 0)
                                    && (_ob.AddlDuty == 0 || _ob.AddlDutyAccountId > 0) && (_ob.CST == 0 || _ob.CSTAccountId > 0) && (_ob.VAT == 0 || _ob.VATAccountId > 0))
                                {
                                    // Example: VAT 5 with VATAccountId 12 and the other taxes at
                                    // zero passes. VAT 5 with VATAccountId 0 returns false here,
                                    // and DoTransactionValidation shows the missing-account
                                    // message.
                                    isValid = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                isValid = true;
                            }
                        }
                    }
                }
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// To do Credit Limt Validation
        /// </summary>
        /// <returns></returns>
        public bool CreditLimtValidation()
        {
            // The strict option takes precedence. Warnings are considered only when strict
            // blocking is off, and with both off the check always passes.
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales)
            {
                // Remaining limit = credit limit - (current party balance + this voucher's footer
                // balance). For example, 10000 - (7000 + 4000) = -1000, which is below zero and
                // blocks the save.
                decimal creditLimt = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance + _viewModel._footerData.Balance);
                if (creditLimt < 0)
                {
                    msh.MessageBox(MessageType.Info, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded");
                    return false;
                }
            }
            else
            {
                if (LoginUserOptions.EnableCreditLimitWarningsInSales)
                {
                    // The same calculation is used in warning mode. A negative result asks the
                    // user, and Ok lets the save continue.
                    decimal creditLimt = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance + _viewModel._footerData.Balance);
                    if (creditLimt < 0)
                    {
                        if (msh.MessageBox(MessageType.Warning, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                        {
                            return true;
                        }
                        else
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// To show the negative balances(Qty, Value) window
        /// </summary>
        /// <param name="negativeBalancesList"></param>
        /// <param name="labelContent"></param>
        /// <param name="okTitle"></param>
        /// <param name="cancelTitle"></param>
        /// <param name="winTitle"></param>
        private void NegativeBalancesListWindow(List<NegativeBalancesData> negativeBalancesList, string labelContent, string okTitle, string cancelTitle, string winTitle)
        {

            // The message label sits in a horizontal panel in the top row of the window's grid.
            StackPanel spHeader = new StackPanel();
            spHeader.Orientation = Orientation.Horizontal;

            Label lblContent = new Label();
            lblContent.Content = labelContent;
            lblContent.Height = 50;
            lblContent.Width = 350;
            lblContent.FontSize = 14;
            spHeader.Children.Add(lblContent);

            // The list is read-only, with no adding, deleting, reordering, resizing or sorting.
            // Row headers are numbered by dg_LoadingRow.
            EntryDataGrid dgList = new EntryDataGrid();
            dgList.AutoGenerateColumns = false;
            dgList.CanUserAddRows = false;
            dgList.CanUserDeleteRows = false;
            dgList.CanUserReorderColumns = false;
            dgList.CanUserResizeColumns = false;
            dgList.CanUserResizeRows = false;
            dgList.CanUserSortColumns = false;
            dgList.SelectionUnit = DataGridSelectionUnit.Cell;
            dgList.LoadingRow += dg_LoadingRow;

            EntryDataGridTextColumn comboProduct = new EntryDataGridTextColumn();
            comboProduct.Header = "Product";
            comboProduct.Width = 200;
            comboProduct.IsReadOnly = true;
            // Each column is bound by property name to a NegativeBalancesData item, using Product
            // and Description.
            Binding productIdBind = new Binding("Product");
            productIdBind.Mode = BindingMode.TwoWay;
            productIdBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            comboProduct.Binding = productIdBind;


            EntryDataGridTextColumn comboDescription = new EntryDataGridTextColumn();
            comboDescription.Header = "Description";
            comboDescription.Width = 200;
            comboDescription.IsReadOnly = true;
            Binding contraAccIdBind = new Binding("Description");
            contraAccIdBind.Mode = BindingMode.TwoWay;
            contraAccIdBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            comboDescription.Binding = contraAccIdBind;

            dgList.Columns.Add(comboProduct);
            dgList.Columns.Add(comboDescription);

            // The caller's list is bound directly as the grid's items source.
            dgList.ItemsSource = negativeBalancesList;

            Grid control = new Grid();
            RowDefinition row1 = new RowDefinition();
            // The two star rows split the height 1:3, giving the message a quarter of the window
            // and the list three quarters.
            row1.Height = new GridLength(.25, GridUnitType.Star);
            RowDefinition row2 = new RowDefinition();
            row2.Height = new GridLength(.75, GridUnitType.Star);
            control.RowDefinitions.Add(row1);
            control.RowDefinitions.Add(row2);
            control.Children.Add(spHeader);
            control.Children.Add(dgList);
            Grid.SetRow(dgList, 1);

            // The window is stored in the shared win field instead of being returned. The caller
            // shows it and reads OKClicked from win. An empty okTitle is passed when only Cancel
            // should be offered.
            win = new CustomWindow(control, okTitle, cancelTitle, winTitle);
            win.Height = 350;
            win.Width = 550;
        }

        /// <summary>
        /// For Loading Row in NegativeBalancesWindow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dg_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        #endregion Validation

        /// <summary>
        /// To Refresh Transaction
        /// </summary>
        /// <returns></returns>
        public void RefreshTransaction()
        {
            // Refreshing passes the menu data to the common helper.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        /// <summary>
        /// To Clear Transaction
        /// </summary>
        /// <returns></returns>
        public void ClearTransaction()
        {
            // Clearing the transaction also passes the menu data to the common helper, separate
            // from ClearingTheTransactionValues, which resets only this form's own values.
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// ClearingTheTransactionValues
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            // Body rows, bill adjustments and header fields are reset together. PrintMechanism and
            // DoReprintMechanism rely on this to leave an empty form.
            ClearingBodyValues();
            _viewModel._billsAdjustmentsDataSource.Clear();
            ClearingHeaderValues();
        }

        /// <summary>
        /// ClearingHeaderValues
        /// </summary>
        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();

            // Clearing the header also turns off atEditMode. The separate editMode flag is left
            // for callers to manage.
            atEditMode = false;
        }

        /// <summary>
        /// Clearing the Body values in DataGrid
        /// </summary>
        private void ClearingBodyValues()
        {
            // After the view model clears the body, both grids are pointed at the view model's
            // current body collections.
            _viewModel.ClearBody();

            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgBody1.ItemsSource = _viewModel._bodyDataSourceForBOMProducts;
            // Focus moves to the body grid only outside edit mode. This is why callers reset
            // editMode before clearing when they want focus returned.
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        /// <summary>
        /// To Loading the UnitColumn while clicking the DataGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgCACBUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // The unit column's loading is handled by the common helper, which receives the loaded
            // control as sender.
            ch.UnitLoadingProcess(sender);
        }

        #endregion Methods

        #region Pendings

        /// <summary>
        /// Click event for PendingOrders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            // Pending orders are fetched under the ProductionSalesInvoices menu id, with the
            // manual selection dialog.
            DoPendingsProcess(PendingType.ProductionPendingOrders, Convert.ToInt32(MenuItemId.ProductionSalesInvoices), false);
        }

        /// <summary>
        /// Click event for PendingDeliveries
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPendingDeliveries_Click(object sender, RoutedEventArgs e)
        {
            // Pending deliveries are fetched under the ProductionSalesReturn menu id, also with
            // the manual selection dialog.
            DoPendingsProcess(PendingType.ProductionPendingDeliveries, Convert.ToInt32(MenuItemId.ProductionSalesReturn), false);
        }

        /// <summary>
        /// Read data from pending's listwindow
        /// </summary>
        /// <param name="pendingType"></param>
        /// <param name="menuItemId"></param>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId, bool fromPSO)
        {
            // Branch, party and currency must all be chosen, in that order. The first one missing
            // gets a message and focus, and nothing is fetched.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        PendingsHelper ph = new PendingsHelper();
                        //1.Getting the PendingData
                        ObservableCollection<PendingsData> pList = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        // The pendings list is filtered by party, branch, the given menu id,
                        // currency and the header date in yyyyMMdd form.
                        if (pList.Count > 0)
                        {
                            //2.Showing the List to the User to Select
                            if(fromPSO)
                            {
                                // In the fromPSO path every pending voucher is preselected and the
                                // selection dialog is never shown.
                                foreach(PendingsData data in pList)
                                {
                                    data.Select = true;
                                }
                            }
                            PendingsWindow plw = new PendingsWindow(pList, pendingType.ToString());

                            //3.Getting Selected list of PendingData 
                            //Doing Filling values by passing the filled parameters
                            if(!fromPSO)
                            {
                                // In the dialog path, SelectedVouchersList is reset to empty after
                                // the dialog closes, so only plw.SelectedVouchersList carries the
                                // user's choice.
                                plw.cwin.ShowDialog();
                                SelectedVouchersList = new List<string>();
                            }
                            else
                            {
                                // Marks the dialog as confirmed without showing it, and builds the
                                // shared list from the preselected items.
                                plw.cwin.OKClicked = true;
                                SelectedVouchersList = GetSelectedVouchersList(pList);
                            }

                            // Either list being non-empty continues. Cancelling the dialog or
                            // selecting nothing leaves the form unchanged.
                            if (plw.SelectedVouchersList.Count > 0 || SelectedVouchersList.Count > 0)
                            {
                                // Each chosen voucher number becomes a VoucherData child under
                                // PendingVouchersData, tagged with the menu id. For example, two
                                // choices give two VoucherData elements.
                                XElement selectedList = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));

                                if (!fromPSO)
                                {
                                    foreach (string voucherNo in plw.SelectedVouchersList)
                                    {
                                        XElement vouchers = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                                        selectedList.Add(vouchers);
                                    }
                                }
                                else
                                {
                                    foreach (string voucherNo in SelectedVouchersList)
                                    {
                                        XElement vouchers = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                                        selectedList.Add(vouchers);
                                    }
                                }

                                // Fetches product-wise rows for the selected vouchers through
                                // GetEdit in ProductWiseOrderDeliveries mode. A null result means
                                // nothing is filled.
                                XElement productsXElement = ph.GetProductsXElementByGivenPendingsXElement(selectedList, SPName.GetEdit, TransType.ProductWiseOrderDeliveries);
                                if (productsXElement != null)
                                {
                                    if(!fromPSO)
                                    {
                                        // Clearing is the default. Existing rows are kept only if
                                        // the user declines the prompt.
                                        bool isClearingTheData = true;
                                        if (_viewModel._bodyDataSource.Count > 1)
                                        {
                                            if (!editMode)
                                            {
                                                // The prompt appears only when body rows exist, the
                                                // form is not in edit mode, and the other pending
                                                // type has already filled the body, such as loading
                                                // orders after deliveries.
                                                if (((pendingType == PendingType.ProductionPendingOrders && deliveriesDataFilled) || (pendingType == PendingType.ProductionPendingDeliveries && ordersDataFilled)))
                                                {
                                                    if (!msh.MessageBox(MessageType.Info, "Do you want to clear the data?", "Yes", "No"))
                                                    {
                                                        isClearingTheData = false;
                                                        // Declining keeps the current rows and calls
                                                        // ClearTheFilledPendingData with the pending type's
                                                        // integer value before the new rows are added.
                                                        ClearTheFilledPendingData((int)pendingType);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // In edit mode the fill replaces the voucher, so
                                                // edit mode is dropped and the body is cleared
                                                // without asking.
                                                editMode = false;
                                            }
                                        }
                                        // SelectedVouchersList is empty on this path because it
                                        // was reset after the dialog, so BodyFillingValues
                                        // receives an empty list here.
                                        BodyFillingValues(productsXElement, isClearingTheData, pendingType, SelectedVouchersList);

                                        // The header's contra account, as set during the fill, is
                                        // shown in the combo box.
                                        comboContraAccount.Text = _viewModel._headerData.ContraAccount.Name;

                                        if (pendingType == PendingType.ProductionPendingOrders)
                                        {
                                            // These flags record which pending type has filled the
                                            // body, and the prompt check above reads them on the
                                            // next fill.
                                            ordersDataFilled = true;
                                        }
                                        else if (pendingType == PendingType.ProductionPendingDeliveries)
                                        {
                                            deliveriesDataFilled = true;
                                        }
                                    }
                                    else
                                    {
                                        // In the fromPSO path the fetched products are turned into
                                        // a new pendings collection and shown in a product-wise
                                        // window. The body is filled, with clearing, only if
                                        // SelectedVouchersList is non-empty after that window.
                                        ObservableCollection<PendingsData> pendingFreshDataCollection = GetPendingsDataCollection(productsXElement);
                                        if (pendingFreshDataCollection.Count > 0)
                                        {
                                            SelectedVouchersList = new List<string>();
                                            POsProductWiseListWindow(pendingFreshDataCollection);
                                            if (SelectedVouchersList.Count > 0)
                                            {
                                                BodyFillingValues(productsXElement, true, pendingType, SelectedVouchersList);
                                                comboContraAccount.Text = _viewModel._headerData.ContraAccount.Name;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The message names the pending type and the party when nothing is
                            // pending for them.
                            this.msh.MessageBox(MessageType.Info, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        this.msh.MessageBox(MessageType.Info, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    this.msh.MessageBox(MessageType.Info, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                this.msh.MessageBox(MessageType.Info, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        #endregion Pendings
    }

    #endregion Class & Constructor & Variables
}
