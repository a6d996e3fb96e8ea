/*
 * Adds the printing, reprinting, validation, clearing, cancellation and deletion steps of the
 * point-of-sale form, plus helpers that fill pending-voucher details into body rows and rebind
 * combo boxes. Saving or updating runs before printing, and a successful print refreshes the form.
 * Reprint loads a stored voucher into the shared view model and sends it through the same print
 * path, marked as a duplicate. Validation is one nested chain of checks that stops at the first
 * failure and shows its message. Cancellation and deletion each open a dialog to pick a voucher,
 * then hand the chosen series and number on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
namespace RalbeFen
{
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        #region Helper Functions

        //Method to Get Pending Data

        private void SetRowPendingDataByPendingId(long pendingId, AccPOSNewBodyData data)
        {
            // Request document naming the pending id. The stored procedure answers with one child
            // element per pending record.
            var ele = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));

            // An empty or null reply leaves the row's pending fields as they were.
            string pendingData = _viewModel.dch.GetResultFromDataBase(SPName.PENDINGS_DETAILS_FOR_GETTING_A_PENDING_ID.ToString(), ele, TransType.ACL_FOR_PENDINGS.ToString());

            if (!string.IsNullOrEmpty(pendingData))
            {
                XElement vouchersXEle = XElement.Parse(pendingData);
                // Every child element writes into the same row, so with several elements the last
                // one's values are the ones kept.
                foreach (XElement dataXEle in vouchersXEle.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(dataXEle.Attribute("PendingTypeId").Value);

                    // Orders fill only the order-side fields. Delivery notes fill the
                    // delivery-side fields and then look up the order behind the note.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.ORDER)))
                    {
                        if (dataXEle.Attribute("PendingVNo") != null)
                        {
                            data.PendingOrderVNo = dataXEle.Attribute("PendingVNo").Value;
                        }
                        if (dataXEle.Attribute("PendingDate") != null)
                        {
                            data.PendingOrderDate = dataXEle.Attribute("PendingDate").Value;
                        }
                        if (dataXEle.Attribute("RefBillNo") != null)
                        {
                            data.PendingOrderRefBillNo = dataXEle.Attribute("RefBillNo").Value;
                        }
                        if (dataXEle.Attribute("RefBillDate") != null)
                        {
                            data.PendingOrderRefBillDate = dataXEle.Attribute("RefBillDate").Value;
                        }
                    }
                    else if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.DELIVERY_NOTE)))
                    {
                        if (dataXEle.Attribute("PendingVNo") != null)
                        {
                            data.PendingVNo = dataXEle.Attribute("PendingVNo").Value;
                        }
                        if (dataXEle.Attribute("PendingDate") != null)
                        {
                            data.PendingDate = dataXEle.Attribute("PendingDate").Value;
                        }
                        if (dataXEle.Attribute("RefBillNo") != null)
                        {
                            data.PendingRefBillNo = dataXEle.Attribute("RefBillNo").Value;
                        }
                        if (dataXEle.Attribute("RefBillDate") != null)
                        {
                            data.PendingRefBillDate = dataXEle.Attribute("RefBillDate").Value;
                        }
                        if (dataXEle.Attribute("TransId") != null)
                        {
                            data.TransId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                        }

                        // Finds the order linked to this delivery note by querying pending orders
                        // for the note's voucher number.
                        XElement orderXEle = _viewModel.GetPendingOrdersList(data.PendingVNo, PendingType.DELIVERY_NOTE);
                        if (orderXEle != null)
                        {
                            // Matches order lines on RNo, and only the first match is copied into
                            // the row's order fields.
                            List<XElement> ordersList = orderXEle.Elements().Where(x => x.Attribute("RNo").Value.Equals(dataXEle.Attribute("RNo").Value)).ToList();
                            if (ordersList != null && ordersList.Count > 0)
                            {
                                if (ordersList[0].Attribute("PendingVNo") != null)
                                {
                                    data.PendingOrderVNo = ordersList[0].Attribute("PendingVNo").Value;
                                }
                                if (ordersList[0].Attribute("PendingVNoDate") != null)
                                {
                                    data.PendingOrderDate = ordersList[0].Attribute("PendingVNoDate").Value;
                                }
                                if (ordersList[0].Attribute("RefBillNo") != null)
                                {
                                    data.PendingOrderRefBillNo = ordersList[0].Attribute("RefBillNo").Value;
                                }
                                if (ordersList[0].Attribute("RefBillDate") != null)
                                {
                                    data.PendingOrderRefBillDate = ordersList[0].Attribute("RefBillDate").Value;
                                }
                            }
                        }
                    }

                    // PendingValue is the quantity originally pending, and PendingSetoffValue is
                    // how much of it earlier vouchers have already used.
                    data.PendingQty = Convert.ToDecimal(dataXEle.Attribute("PendingValue").Value);
                    decimal PendingSetoffValue = Convert.ToDecimal(dataXEle.Attribute("PendingSetoffValue").Value);
                    // Remaining balance is pending minus set-off. For example, 10 pending with 6
                    // set off leaves 4.
                    data.PendingBalanceQty = data.PendingQty - PendingSetoffValue;

                    // The row's own base quantity is added back to the remaining balance.
                    // Continuing the example, a row holding 2 ends with a balance of 6.
                    data.PendingBalanceQty = data.PendingBalanceQty + data.QtyInBase;
                }
            }
        }

        //Method to Reassign Party Master Data Item Sources

        private void ReassigningPartyMstDataItemSources()
        {
            // Points each combo at the view model's current lists so that rebuilt lists show up in
            // the form.
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboSalesAccount.ItemsSource = _viewModel.SalesAccountList;
            comboCashAccount.ItemsSource = _viewModel.CashAccountList;
            comboCardAccount.ItemsSource = _viewModel.CardAccountList;
            // The exchange sales account combo shares the same list as the main sales account
            // combo.
            comboExSalesAccount.ItemsSource = _viewModel.SalesAccountList;
        }

        //Function to Tax Class Re filling
        private void TaxClassReFilling()
        {
            // Only runs while reposting, and only when a tax class id above zero is set.
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long taxClassId = _viewModel._headerData.TaxClass.Id;
                    // Swaps the header's tax class for the record lh.GetCommonMstData returns for
                    // the same id.
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(taxClassId);
                }
            }
        }

        #endregion Helper Functions

        #region Common Mechanism

        #region Print Design

        // Print Design
        private void TransactionPrintDesingn()
        {
            // The design helper is keyed by the form's menu item id.
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();
            //For Bodydata.
            pdo.Add(new PrintingDataObjects { Name = "POS", Obj = new AccPOSNewBodyData(_viewModel) });
            // Each design object holds one empty sample instance. The section names match the ones
            // PrintMechanism supplies with real data, so the two lists must stay in step.
            pdo.Add(new PrintingDataObjects { Name = "Body1", Obj = new AccPOSNewBodyData(_viewModel) });
            //For ChargesDeductions.
            pdo.Add(new PrintingDataObjects { Name = "Charges Deductions", Obj = new PrivoLia.TransactionsModel.ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });

            //For Excahnge Body Data.
            pdo.Add(new PrintingDataObjects { Name = "Exchange", Obj = new AccountingExchangeData() });

            //For Credit Vouchers
            pdo.Add(new PrintingDataObjects { Name = "Credit Vouchers", Obj = new AccountingCreditVoucherData() });

            // Passes fresh header and summary instances built from the view model, and asks for
            // direct print mode.
            pdh.PrintDesignProcess(new AccPOSNewHeaderData(_viewModel), pdo, new AccPOSNewSummaryData(_viewModel), PrintMode.DIRECT_PRINT.ToString());
        }
        #endregion Print Design

        #region TransactionPrint

        /// <summary>
        /// Returns true only when the save or update succeeded and printing then succeeded.
        /// </summary>
        private bool TransactionPrint()
        {
            // Looks up the pending id for the header's branch and the current user before anything
            // is saved.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved = false;
            if (!editMode)
            {
                // A new voucher is saved and then printed with variation 1. Variation 2 is used
                // only by reprint.
                if (SaveMechanism())
                {
                    saved = PrintMechanism(1);//Save
                }
            }
            else
            {
                // In edit mode the voucher is updated instead. Edit mode is cleared only after a
                // successful update, so a failed update stays in edit mode.
                if (UpdateMechanism(true))
                {
                    saved = PrintMechanism(1);//Update
                    editMode = false;
                }
            }
            // Focus goes back to the article combo whether or not saving and printing worked.
            comboArticle.Focus();
            return saved;
        }

        // Print Mechanism
        private bool PrintMechanism(int printVariation)
        {
            // Removes the last charges and deductions row before printing. Each call removes one
            // more row from the shared list, and an empty list is left alone.
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            List<PrintingDataObjects> pdo = new List<PrintingDataObjects>();

            //For Bodydata.
            pdo.Add(new PrintingDataObjects { Name = "POS", ObjList = _viewModel._bodyDataSource });
            // The same body collection goes into both the "POS" and "Body1" sections.
            pdo.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });

            //For ChargesDeductions.
            pdo.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });

            //For Exchange body
            pdo.Add(new PrintingDataObjects { Name = "Exchange", ObjList = _viewModel._exchangebodyDataSource });

            //For CreditVoucher
            pdo.Add(new PrintingDataObjects { Name = "Credit Vouchers", ObjList = _viewModel._creditVoucherDataSource });

            bool retVal = false;
            // Writes the form's voucher series and number into the header. Reprint sets these
            // fields first, so the printout carries the reprinted voucher's number.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // Builds the combined series-and-number text shown on the printout and used as the
            // email voucher number.
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);

            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
            // The summary's row count is taken from the body rows being printed.
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;

            // When sendEmail is set, the print helper is switched to email and given the voucher
            // number and the party's email address.
            if (sendEmail)
            {
                ph._emailPrintHelper = true;
                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                ph._toMailId = _viewModel._headerData.PartyEmail;
            }

            // printVariation tells the print helper what kind of print this is: 1 after save or
            // update, 2 for reprint.
            retVal = ph.PrintProcess(_viewModel._headerData, pdo, _viewModel._summaryData, true, printVariation);

            if (retVal)
            {
                // Only a successful print refreshes the form, so a failed print leaves the voucher
                // on screen.
                RefreshTransaction();
            }
            return retVal;
        }
        #endregion TransactionPrint

        #region TransactionReprint
        // Printing process for Reprint
        private bool TransactionReprint()
        {

            // Modal dialog where the user enters the series and number to reprint.
            ReprintWindow reprint = new ReprintWindow(_fmData.MenuItemId);
            reprint.txtVoucherSeries.Focus();
            reprint.cwin.ShowDialog();
            if (reprint.cwin.OKClicked)
            {
                ReprintMechanism(reprint.VoucherSeries, reprint.VoucherNo);
            }
            // Returns true whether or not the dialog was confirmed or the reprint worked.
            return true;
        }

        //Function for Reprinting
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            // A number above zero and a non-empty series are both needed. Any other input is
            // handed to ReprintTransaction instead.
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string voucherSeries_Reprint = reprintVoucherSeries;
                int voucherNo_Reprint = reprintVoucherNo;

                // Sets the form's current voucher series and number, which PrintMechanism later
                // copies into the header.
                _voucherSeries = voucherSeries_Reprint;
                voucherNo = voucherNo_Reprint;

                DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
            }
            else
            {
                ReprintTransaction();
            }
        }

        // Reprint Mechanism
        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                string xml = string.Empty;

                // The first lookup uses the POS menu item id together with the voucher series and
                // number.
                XElement ele = new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ACCOUNTING_POS)),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)
                    )
                );

                xml = _viewModel.dch.GetResultFromDataBase(SPName.FILLREPRINTDATA.ToString(), ele, TransType.REPRINT.ToString());

                // If nothing is found under the POS menu id, the lookup is repeated with the
                // form's base menu item id.
                if (string.IsNullOrEmpty(xml))
                {
                    XElement ele1 = new XElement("Voucher",
                        new XElement("VoucherData",
                            new XAttribute("MenuItemId", _fmData.BaseMenuItemId),
                            new XAttribute("VS", voucherSeries_Reprint),
                            new XAttribute("VN", voucherNo_Reprint)
                        )
                    );

                    xml = _viewModel.dch.GetResultFromDataBase(SPName.FILLREPRINTDATA.ToString(), ele1, TransType.REPRINT.ToString());
                }

                if (!string.IsNullOrEmpty(xml))
                {
                    // Existing transaction values are cleared before the stored voucher is loaded,
                    // so nothing from the current entry carries over.
                    _viewModel.ClearingTheTransactionValues();

                    XElement xele = XElement.Parse(xml);

                    // Fills the view model from the stored voucher XML. The true argument is
                    // passed through to the fill routine.
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(xele, true);

                    // Marks the header so the printout is labelled "Duplicate".
                    _viewModel._headerData.DuplicateCopy = "Duplicate";

                    // Sets pending data for the loaded rows before printing.
                    SetPendingDataForEdit();

                    // Reprints with variation 2. A successful print also refreshes the form
                    // through PrintMechanism.
                    return PrintMechanism(2);//Reprint
                }
                else
                {
                    // An unknown voucher shows an error and reopens the reprint dialog. The
                    // method still returns false.
                    msh.MessageBox(MessageType.ERROR, "Please enter valid Voucher No");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Any exception during lookup, parsing or printing is shown to the user, and the
                // method returns false.
                msh.MessageBox(MessageType.EXCEPTION, ex.Message);
            }
            return false;
        }
        #endregion TransactionReprint

        #region TransactionConfiguration
        //Configuration Mechanism
        private bool TransactionConfigure()
        {
            ConfigHelperForTrans configHelper = new ConfigHelperForTrans();
            // Hands the form's menu data and this control to the configuration helper, which
            // supplies the result.
            return configHelper.GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }
        #endregion TransactionConfiguration

        #region TransactionValidation

        #region Validations
        /// <summary>
        /// Checks run in a fixed order: view model save checks, user-defined checks, header fields,
        /// body, body fields, bill value, credit voucher, exchange amount, exchange payment,
        /// collection, amounts, stock and duplicate products. The first failure shows a message and
        /// the method returns false.
        /// </summary>
        private bool TransactionValidation()
        {
            // A failure here and a header-field failure below show the same message.
            if (_viewModel.TransactionValidForSaveInAccountingPOS())
            {
                if (_viewModel.DoUserDefinedRequiredValidation())
                {
                    bool headerVal = ch.DoUserRequiredHeaderValidation(wpHeader);

                    if (headerVal)
                    {
                        if (_viewModel.BodyValidation())
                        {
                            // Passes the grid, the body rows, the row count plus one, and the
                            // user-required body field map.
                            bool bodyval = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict);

                            if (bodyval)
                            {
                                // BillValidation shows no message of its own. Its caller reports
                                // the "greater than zero" error.
                                if (BillValidation())
                                {
                                    // On failure the credit voucher check and the exchange amount
                                    // check show their own messages, so nothing is added at this
                                    // level.
                                    if (BillValueValidationForCreditVoucherAmount())
                                    {
                                        if (ValidationForExchangeAmount())
                                        {
                                            // On failure this check shows no message itself. The
                                            // else branch below reports it.
                                            if (BillValueValidationForExchangeAmount())
                                            {
                                                if (_viewModel.CollectionValidationForPOS())
                                                {
                                                    if (_viewModel.AmountValidation())
                                                    {
                                                        // A non-empty list means some products would go
                                                        // below zero stock.
                                                        List<NegativeBalancesData> balances = _viewModel.DoNotAllowNegativeStockValidation();
                                                        if (balances.Count > 0)
                                                        {
                                                            // With negative stock disallowed, the window's true
                                                            // answer blocks the save. Otherwise the save goes on
                                                            // to the duplicate product check.
                                                            if (LoginUserOptions.DoNotAllowNegativeStock)
                                                            {
                                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(balances, true))
                                                                {
                                                                    return false;
                                                                }
                                                                else
                                                                {
                                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                        return true;
                                                                    else
                                                                        msh.MessageBox(MessageType.ERROR, "Duplicate Products exists in Body, please give another Products.");
                                                                }
                                                            }
                                                            else if (LoginUserOptions.EnableNegativeStockWarnings)
                                                            {
                                                                if (new ConfigHelperForTrans().NegativeBalancesListWindow(balances, false))
                                                                {
                                                                    if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                        return true;
                                                                    else
                                                                        msh.MessageBox(MessageType.ERROR, "Duplicate Products exists in Body, please give another Products.");
                                                                }
                                                                else
                                                                {
                                                                    return false;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (_viewModel.DoNotAllowDuplicateProductsInSales())
                                                                return true;
                                                            else
                                                                msh.MessageBox(MessageType.ERROR, "Duplicate Products exists in Body, please give another Products.");
                                                        }
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.ERROR, "Bill value should be greater than or equal to adjustments amount.");
                                                    }

                                                }
                                                else
                                                {
                                                    // A credit bill whose balance total is zero gets a
                                                    // warning instead of the collection error.
                                                    if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                    {
                                                        msh.MessageBox(MessageType.WARNING, "For CreditBill balance should not be zero");
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        msh.MessageBox(MessageType.ERROR, "Collection Amount should not be less than Bill Value.");
                                                        // Focus goes to whichever payment box holds an
                                                        // amount, checking cash before card.
                                                        if (_viewModel._summaryData.Cash > 0)
                                                        {
                                                            txtCash.Focus();
                                                            txtCash.SelectAll();
                                                        }
                                                        else if (_viewModel._summaryData.Card > 0)
                                                        {
                                                            txtCard.Focus();
                                                            txtCard.SelectAll();
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (_viewModel._summaryData.CreditBill == 1 && _viewModel._summaryData.BalanceTotal == 0)
                                                {
                                                    msh.MessageBox(MessageType.WARNING, "For CreditBill balance should not be zero");
                                                    return false;
                                                }
                                                else
                                                {
                                                    msh.MessageBox(MessageType.ERROR, "Collection Amount should not be less than Bill Value.");
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.ERROR, "Bill Value should be greater than zero.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.ERROR, "Please enter required fields in Body.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.ERROR, "Please enter required fields in Body or fixe the errors in Body");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.ERROR, "Please enter the required Fields in Header.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR, "Please enter the required Fields.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.ERROR, "Please enter the required Fields in Header.");
            }
            return false;
        }

        private bool BillValueValidationForExchangeAmount()
        {
            // Applies only when an exchange amount is entered. With no exchange amount the check
            // passes.
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                // Needs a positive net and a bill value that is not negative. Any failure returns
                // false without a message, and the caller reports it.
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    if (_viewModel._summaryData.TotalValue >= 0)
                    {
                        // For a cash bill, cash plus card must cover the total value. For example,
                        // 300 cash and 200 card pass against a total of 450 and fail against 600.
                        if (_viewModel._summaryData.CreditBill == 0)
                        {
                            if ((_viewModel._summaryData.Cash + _viewModel._summaryData.Card) >= _viewModel._summaryData.TotalValue)
                            {
                                return true;
                            }
                            else return false;
                        }
                        else
                        {
                            // For a credit bill the payment split is not checked. A positive
                            // balance total is enough.
                            if (_viewModel._summaryData.BalanceTotal > 0)
                            {
                                return true;
                            }
                            else return false;
                        }
                    }
                    else return false;
                }
                else return false;
            }
            return true;
        }

        private bool ValidationForExchangeAmount()
        {
            // With no exchange amount the check passes. Otherwise net must be positive and bill
            // value must not be negative.
            if (_viewModel._summaryData.ExchangeAmount > 0)
            {
                if (_viewModel._summaryData.Net > 0 && _viewModel._summaryData.BillValue >= 0)
                {
                    // The exchange may not exceed the bill unless the bill is a refund. For
                    // example, an exchange of 100 on a bill of 80 fails when IsRefund is 0 and
                    // passes when it is 1.
                    if (_viewModel._summaryData.ExchangeAmount <= _viewModel._summaryData.BillValue || _viewModel._summaryData.IsRefund == 1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.ERROR, "Exchange amount should be less than or equal to billvalue.");
                        return false;
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.ERROR, "BiilValue sholud be greater than zero.");
                    return false;
                }
            }
            return true;
        }

        public bool BillValueValidationForCreditVoucherAmount()
        {
            // A credit voucher amount of zero or less skips the check. Otherwise the bill value
            // must be above zero and, unless the bill is a refund, at least the voucher amount.
            if (_viewModel._summaryData.CreditVoucherAmount > 0)
            {
                if (_viewModel._summaryData.BillValue > 0)
                {
                    if (_viewModel._summaryData.CreditVoucherAmount <= _viewModel._summaryData.BillValue || _viewModel._summaryData.IsRefund == 1)
                    {
                        return true;
                    }
                    else
                    {
                        msh.MessageBox(MessageType.ERROR, "Credit Voucher Amount Should be Less than or equals to Bill Value.");
                    }
                }
                else
                {

                    msh.MessageBox(MessageType.ERROR, "Bill Value Should not be Zero.");
                }
            }
            else return true;
            // Reached after either error message, so a shown error always returns false.
            return false;
        }

        private bool BillValidation()
        {
            // A complimentary bill passes even when its bill value is zero.
            if (_viewModel._summaryData.IsComplementary == 1)
            {
                return true;
            }
            else if (_viewModel._summaryData.BillValue > 0)
            {
                return true;
            }
            return false;
        }

        private bool OnSaveValidationForPendings()
        {
            // Only new vouchers are checked. In edit mode the method returns true at once.
            if (!editMode)
            {
                var root = new XElement("Pending");

                foreach (AccPOSNewBodyData eachSource in _viewModel._bodyDataSource)
                {
                    // Only rows tied to a pending record are sent, each with its pending id and
                    // quantity.
                    if (eachSource.PendingId > 0)
                    {
                        root.Add(new XElement("PendingData",
                            new XAttribute("PendingId", eachSource.PendingId),
                                new XAttribute("Qty", eachSource.Qty)
                            )
                        );
                    }
                }
                // With no pending rows, the database is not queried and the save may go on.
                if (root.HasElements)
                {
                    string xmlResult = _viewModel.dch.GetResultFromDataBase(SPName.GET_DATA_FOR_CHECK_PENDING_EXECUTED.ToString(), root, TransType.PENDINGS_SETOFF_CHECKING.ToString());
                    if (!string.IsNullOrEmpty(xmlResult))
                    {
                        var xele = XElement.Parse(xmlResult);
                        // Any returned element means a pending record has already been executed,
                        // which blocks the save.
                        if (xele != null && xele.HasElements)
                        {
                            List<NegativeBalancesData> listNegativeBalances = new List<NegativeBalancesData>();
                            foreach (var item in xele.Elements())
                            {
                                NegativeBalancesData negativeData = new NegativeBalancesData();
                                if (item.Attribute("VoucherNo") != null)
                                    negativeData.Description = item.Attribute("VoucherNo").Value;

                                // Keeps each voucher number once, so a voucher named by several
                                // returned rows appears in the window only one time.
                                if (listNegativeBalances.Where(x => x.Description.Equals(negativeData.Description)).ToList().Count == 0)
                                    listNegativeBalances.Add(negativeData);
                            }

                            new ConfigHelperForTrans().PendingsExecutedWindow(listNegativeBalances);
                            return false;
                        }
                        return true;
                    }
                    return true;
                }
                return true;
            }
            return true;

        }

        //Clear Transaction Values
        private void ClearingTheTransactionValues()
        {
            // Leaves edit mode and clears the date picker before the view model is cleared.
            editMode = false;
            dpDate.ClearSelDate();

            _viewModel.ClearingTheTransactionValues();

            // The pre-edit snapshots of body and exchange rows are replaced with empty lists, so
            // the next edit starts with no earlier state.
            _viewModel.beforeEditingList = new List<AccPOSNewBodyData>();

            _viewModel.beforeEditingExchangeList = new List<AccountingExchangeData>();

            // Summary totals are recomputed only after all data has been cleared.
            _viewModel.UpdateSummaryData();

            // Shows the form's last saved voucher number in the summary and in the voucher series
            // display.
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);

            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
        }

        // Clear and Focus
        private void ClearingBodyValues()
        {
            //Clears all body data's
            ClearBody();

            // The grid is bound to the body collection again after clearing. Focus moves into the
            // grid only for new entries.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }


        public void ClearBody()
        {
            // Clears body rows and charges and deductions together. Exchange and credit voucher
            // lists are left as they are.
            _viewModel._bodyDataSource.Clear();
            _viewModel._chargesDeductionDataSource.Clear();
        }

        #endregion Validations

        #endregion TransactionValidation

        #region TransactionCancellation
        // Transaction Cancellation Process
        private void CancelMechanism()
        {
            // Modal dialog titled "Cancel Transaction" where the user picks the voucher to cancel.
            NewEditTransactionWindow ce = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            ce.txtVoucherNo.Focus();
            ce.cwin.ShowDialog();
            if (ce.cwin.OKClicked)
            {
                // When the dialog is confirmed with a missing series or a number that is not above
                // zero, the method calls itself to show the dialog again.
                if (ce.VoucherNo > 0 && !string.IsNullOrEmpty(ce.VoucherSeries))
                {
                    // A false result is reported as the voucher already being cancelled.
                    if (ch.CheckForVoucherCancellation(ce.VoucherSeries, ce.VoucherNo, Convert.ToInt32(MenuItemId.ACCOUNTING_POS)))
                    {
                        if (ch.GivenIdIsValidAgainstInvoice(ce.VoucherSeries, ce.VoucherNo, Convert.ToInt32(MenuItemId.ACCOUNTING_POS)))
                        {
                            // Zero means no pending records from this voucher have been executed.
                            // Any other value blocks cancellation.
                            int result = ch.CheckPendingsExecuted(ce.VoucherSeries, ce.VoucherNo, Convert.ToInt32(MenuItemId.ACCOUNTING_POS));
                            if (result == 0)
                            {
                                // Both the sales invoice check and the POS and POS exchange check
                                // run in "delete" mode, and both must pass before cancelling.
                                if (ValidationForAccountingSalesInvoiceEditAndDelete(ce.VoucherSeries, ce.VoucherNo, "delete")//SalesInvoice
                                            && ValidationForAccountingPOSAndPOSExchangeEditAndDelete(ce.VoucherSeries, ce.VoucherNo, "delete")//Accounting POS and POS Exchange
                                    )
                                { 
                                CancelMechanism(ce.VoucherSeries, ce.VoucherNo);
                                }
                            }
                            else
                            {
                                // When pending records have been executed, the linked transaction
                                // control is created for this voucher's series and number, with
                                // false as its second argument.
                                string linkedVNos = vsd.GetVoucherSeriesNoWithCharacter(ce.VoucherSeries, ce.VoucherNo);
                                GetLinkedTransactionWindowUC linkedTransactions = new GetLinkedTransactionWindowUC(linkedVNos, false, Convert.ToInt32(MenuItemId.ACCOUNTING_POS));
                            }
                        }
                        else
                        {
                            string vouchers = vsd.GetVoucherSeriesNoWithCharacter(ce.VoucherSeries, ce.VoucherNo);
                            GetLinkedTransactionWindowUC linkedTransactions = new GetLinkedTransactionWindowUC(vouchers, false, Convert.ToInt32(MenuItemId.ACCOUNTING_POS));
                        }
                    }
                    else
                    {
                        string vouchers = vsd.GetVoucherSeriesNoWithCharacter(ce.VoucherSeries, ce.VoucherNo);
                        msh.MessageBox(MessageType.ERROR, "Transaction '" + vouchers + "' Already Cancelled");
                    }
                }
                else
                {
                    CancelMechanism();
                }
            }
        }

        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            if (cancelVoucherNo > 0 && !string.IsNullOrEmpty(cancelVoucherSeries))
            {
                // Finds the POS menu item entry in the logged-in session's menu list. If there is
                // no such entry, nothing is done.
                List<LandevelMenuItemData> fmData = TalleTor.Constants.LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.ACCOUNTING_POS))).ToList();

                if (fmData != null && fmData.Count > 0)
                {
                    // Result 3 reopens the cancel dialog. Result 1 goes on to update the voucher.
                    // Any other result ends the method with nothing more done.
                    int Result = ch.TransactionsCancellationProcess(fmData[0], cancelVoucherSeries, cancelVoucherNo, SPName.GETDATA_FOR_CANCEL.ToString());

                    if (Result == 3)
                    {
                        CancelMechanism();
                    }
                    else if (Result == 1)
                    {
                        // The update runs only when the helper returns an element to send.
                        XElement ele = ch.GetCancelledXelementForUpdate(fmData[0], cancelVoucherSeries, cancelVoucherNo);

                        if (ele != null)
                        {
                            // Writes the cancel data and updates the voucher status through the
                            // cancel stored procedure under the form's own menu data.
                            ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(ele, SPName.VOUCHER_UPDATION_FOR_CANCEL.ToString(), TransType.ACL_FOR_CANCEL.ToString(), _fmData);
                        }
                    }
                }
            }
            else
            {
                CancelMechanism();
            }
        }
        #endregion TransactionCancellation

        #region TransactionDeletion
        // Delete Mechanism
        private void DeleteMechanism()
        {
            // The delete dialog opens with the header's date text and the POS menu item id.
            NewDeleteTransactionWindow dt = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, Convert.ToInt32(MenuItemId.ACCOUNTING_POS));
            dt.txtVoucherNo.Focus();
            dt.cwin.ShowDialog();
            if (dt.cwin.OKClicked)
            {
                // Once the dialog is confirmed, the chosen series and number go to the
                // two-argument DeleteMechanism.
                DeleteMechanism(dt.VoucherSeries, dt.VoucherNo);
            }
        }
        #endregion TransactionDeletion

        #endregion Common Mechanism
    }
}
