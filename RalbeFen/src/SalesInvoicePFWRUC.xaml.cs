/*
 * Handles the saving, printing, reprinting and checking of a sales invoice transaction, all
 * working on the shared _viewModel (header, body, payments, charges and footer data) plus the
 * editMode, voucherNo and _voucherSeries fields. Incoming voucher products are first checked
 * against a barcode validation procedure and loaded into the view model only when they pass or the
 * user accepts the invalid ones. PrintTransaction saves a new voucher or updates an edited one,
 * and prints only if that step succeeded. A successful print then clears the transaction. Reprint
 * fetches a stored voucher by series and number, refills the view model and prints it.
 * DoTransactionValidation runs a fixed chain of header, body, credit, balance, rate and bill
 * checks and stops at the first failure.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using ZendaVan;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class SalesInvoicePFWRUC : UserControl, ITransaction
    {
        #region Additional Functions...

        /// <summary>
        /// Collects barcodes from the LineInfo attributes of the rows inside every Products element
        /// two levels below the root. It sends them with the header storage bin id to the
        /// BARCODE_VALIDATION procedure and treats each Barcode attribute in the result as valid.
        /// The voucher is loaded with FillValuesOfTheTransactionForTheEditedVoucherNo (third
        /// argument false) only when the counts match, when every barcode matches, or when the user
        /// accepts a warning listing the unmatched ones. An empty result lists every barcode as
        /// invalid and loads nothing.
        /// </summary>
        private void CheckBarcodeExistsOrNotAndThenAddProductsIntoBody(XElement editedVoucherNoDataXEle, bool bodyClearingRequired)
        {
            // When no Products element exists, the method ends here with neither a load nor a
            // message.
            List<XElement> productsEleList = editedVoucherNoDataXEle.Elements().Elements("Products").ToList();
            if (productsEleList != null && productsEleList.Count > 0)
            {
                // Only rows that carry a LineInfo attribute contribute. For example, with two
                // product rows where one has LineInfo="A1" and the other has none, the list is
                // ["A1"] and the second row is not checked.
                List<string> newReceivedBarcodesList = productsEleList.Elements().Attributes("LineInfo").Select(x => x.Value).ToList();
                if (newReceivedBarcodesList != null && newReceivedBarcodesList.Count > 0)
                {
                    // Builds a request of the form <Barcode BinId=...><BarcodeData
                    // BarcodeString=.../>...</Barcode>, with one child per received barcode and
                    // duplicates included. It requires the header StorageBin to be set.
                    XElement xe_BarcodesData = new XElement("Barcode", new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                    foreach (string barcodeStr in newReceivedBarcodesList)
                    {
                        XElement BarcodeEle = new XElement("BarcodeData", new XAttribute("BarcodeString", barcodeStr));
                        xe_BarcodesData.Add(BarcodeEle);
                    }

                    // A null or empty reply goes to the final else branch, which reports every
                    // sent barcode as invalid.
                    string resultXmlStr = dch.GetResultFromDataBase(LandevelEnums.SPName.BARCODE_VALIDATION.ToString(), xe_BarcodesData, LandevelEnums.TransType.PFW.ToString());
                    if (!string.IsNullOrEmpty(resultXmlStr))
                    {
                        XElement resultEle = XElement.Parse(resultXmlStr);
                        // A parsed result with no child elements ends the method silently, with no
                        // load and no warning.
                        if (resultEle.HasElements)
                        {
                            // The valid list is rebuilt on each call and stays on the view model
                            // afterwards. Each result child must carry a Barcode attribute,
                            // because .Value on a missing attribute throws a
                            // NullReferenceException.
                            _viewModel.validBarcodesList = new List<string>();
                            foreach (XElement ele in resultEle.Elements())
                            {
                                _viewModel.validBarcodesList.Add(ele.Attribute("Barcode").Value);
                            }

                            if (_viewModel.validBarcodesList != null && _viewModel.validBarcodesList.Count > 0)
                            {
                                // Validity is first judged by comparing counts. If the user sends
                                // the same barcode twice and the result lists it once, the counts
                                // differ even though nothing is invalid. In that case no invalid
                                // barcode is found and the voucher loads as it is.
                                if (newReceivedBarcodesList.Count != _viewModel.validBarcodesList.Count)
                                {
                                    // Collects each received barcode that has no exact,
                                    // case-sensitive match in the valid list. For example, sending
                                    // [A, B, C] with valid [A, C] gives counts 3 and 2, so
                                    // invalidBarcodeStrList becomes [B].
                                    List<string> invalidBarcodeStrList = new List<string>();
                                    foreach (string barcodeStr in newReceivedBarcodesList)
                                    {
                                        List<string> validBarcodeStrList = _viewModel.validBarcodesList.Where(x => x.Equals(barcodeStr)).ToList();
                                        if (validBarcodeStrList != null && validBarcodeStrList.Count == 0)
                                        {
                                            invalidBarcodeStrList.Add(barcodeStr);
                                        }
                                    }

                                    // Joins the invalid barcodes with " , ". For example, [B, D]
                                    // becomes "B , D".
                                    string invalidBarcodeStr = string.Empty;
                                    // The prompt appears only when at least one barcode is missing
                                    // from the result. If the counts differ but every barcode
                                    // matches, the voucher loads with no message.
                                    if (invalidBarcodeStrList != null && invalidBarcodeStrList.Count > 0)
                                    {
                                        foreach (string barcodeStr in invalidBarcodeStrList)
                                        {
                                            if (string.IsNullOrEmpty(invalidBarcodeStr))
                                            {
                                                invalidBarcodeStr = barcodeStr;
                                            }
                                            else
                                            {
                                                invalidBarcodeStr = invalidBarcodeStr + " , " + barcodeStr;
                                            }
                                        }


                                        // On confirmation, the voucher element is passed on
                                        // exactly as received, with the caller's body-clearing
                                        // flag. Declining leaves the transaction unchanged.
                                        if (msh.MessageBox(MessageType.Warning, "Given barcodes " + invalidBarcodeStr + " are invalid. \n Are you sure want to add remaining barcodes ?", true))
                                        {
                                            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                        }
                                    }
                                    else
                                    {
                                        _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                    }
                                }
                                else
                                {
                                    // Equal counts are accepted as all valid, without any
                                    // per-barcode matching.
                                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(editedVoucherNoDataXEle, bodyClearingRequired, false);
                                }
                            }
                            else
                            {
                                string invalidBarcodeStr = string.Empty;
                                foreach (string barcodeStr in newReceivedBarcodesList)
                                {
                                    if (string.IsNullOrEmpty(invalidBarcodeStr))
                                    {
                                        invalidBarcodeStr = barcodeStr;
                                    }
                                    else
                                    {
                                        invalidBarcodeStr = invalidBarcodeStr + " , " + barcodeStr;
                                    }
                                }
                                msh.MessageBox(MessageType.Warning, "Given barcodes " + invalidBarcodeStr + " are invalid.");
                            }
                        }
                    }
                    else
                    {
                        // Reached when the procedure returns nothing. Every received barcode is
                        // joined into the warning and no voucher data is loaded.
                        string invalidBarcodeStr = string.Empty;
                        foreach (string barcodeStr in newReceivedBarcodesList)
                        {
                            if (string.IsNullOrEmpty(invalidBarcodeStr))
                            {
                                invalidBarcodeStr = barcodeStr;
                            }
                            else
                            {
                                invalidBarcodeStr = invalidBarcodeStr + " , " + barcodeStr;
                            }
                        }
                        msh.MessageBox(MessageType.Warning, "Given barcodes " + invalidBarcodeStr + " are invalid.");
                    }
                }
            }
        }

        #endregion

        #region Print Design Settings...

        /// <summary>
        /// Supplies design-time sample objects rather than live rows. The "Sales Invoices" and
        /// "Body1" sections each get one body-data object built over the view model. Charges are
        /// built from the header date, exchange rate and tax class with "2". Payments and Bills
        /// Adjustments get empty new instances. The header and summary objects also wrap the view
        /// model.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> printObjectsList = new List<PrintingDataObjects>();
            printObjectsList.Add(new PrintingDataObjects { Name = "Sales Invoices", Obj = new PrivoLia.ProductionFENTAZASalesBodyData(this._viewModel) });
            printObjectsList.Add(new PrintingDataObjects { Name = "Body1", Obj = new PrivoLia.ProductionFENTAZASalesBodyData(this._viewModel) });
            printObjectsList.Add(new PrintingDataObjects { Name = "Charges Deductions", Obj = new PrivoLia.TransactionsModel.ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2") });
            printObjectsList.Add(new PrintingDataObjects { Name = "Payments", Obj = new PaymentsData() });
            printObjectsList.Add(new PrintingDataObjects { Name = "Bills Adjustments", Obj = new PrivoLia.BillsAdjustmentsData(new PrivoLia.BillsAdjustmentsViewModel()) });

            pdh.PrintDesignProcess(new PrivoLia.ProductionFENTAZASalesHeaderData(this._viewModel), printObjectsList, new PrivoLia.ProductionFENTAZASalesSummaryData(this._viewModel), ValdaVio.PrintMode.Print.ToString());
        }

        #endregion

        #region Specific...

        /// <summary>
        /// Saves a new voucher or updates an edited one, and prints only if Convert.ToBoolean of
        /// that step's result is true. It returns false when saving or updating fails, and
        /// otherwise returns the print result.
        /// </summary>
        public bool PrintTransaction()
        {
            // The pending id is set from the header branch before either save path runs.
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool value = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    value = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    // After a successful update, the last voucher number is recoloured and
                    // editMode is cleared before printing. Because of this, ClearingBodyValues
                    // inside PrintMechanism sees editMode false and moves focus to the body grid.
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    value = PrintMechanism(1);
                }
            }
            return value;
        }

        /// <summary>
        /// printVariation is 1 when called from PrintTransaction and 2 from a reprint. The method
        /// stamps the voucher series and number into the header, then drops the last row of the
        /// body, payments and charges sources. RowCount therefore counts only the rows left: 4 body
        /// rows print as 3 with RowCount 3. These removals are not undone if printing fails.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool result = false;
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            // With series "SI" and voucherNo 15, VoucherSeriesNo becomes "SI 15".
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + voucherNo.ToString();
            NewPrintHelper nph = new NewPrintHelper(_fmData.MenuItemId);
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            if (_viewModel._paymentsDataSource.Count > 0)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
            if (_viewModel._chargesDeductionDataSource.Count > 0)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            // The email settings are set only on this printer helper instance, using the combined
            // series and number and the party email from the header.
            if (sendEmail == true)
            {
                nph._emailPrintHelper = true;
                nph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                nph._toMailId = _viewModel._headerData.PartyEmail;
            }
            SetPendingHeaderFieldsData();
            List<PrintingDataObjects> printObjectsList = new List<PrintingDataObjects>();
            printObjectsList.Add(new PrintingDataObjects { Name = "Sales Invoices", ObjList = _viewModel._bodyDataSource });
            printObjectsList.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });
            printObjectsList.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
            printObjectsList.Add(new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
            printObjectsList.Add(new PrintingDataObjects { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
            result = nph.PrintProcess(_viewModel._headerData, printObjectsList, _viewModel._footerData, true, printVariation);
            // After a successful print, the footer and summary are recalculated from the
            // now-cleared transaction, so they show empty totals.
            if (result)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return result;
        }

        #endregion

        #region Reprint Mechanism...

        /// <summary>
        /// Shows the reprint dialog modally and reprints only when OK was clicked. It returns true
        /// whether or not the reprint happened or succeeded.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow rw = new ReprintWindow(_fmData.MenuItemId);
            rw.txtVoucherSeries.Focus();
            rw.cwin.ShowDialog();
            if (rw.cwin.OKClicked == true)
            {
                ReprintMechanism(rw.VoucherSeries, rw.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// Accepts the input only when the number is positive and the series is not empty. Any
        /// other input reopens the dialog, which repeats until valid input is given or the dialog
        /// is cancelled. voucherNo is set before printing so PrintMechanism stamps the requested
        /// number. RefreshTransaction runs after DoReprintMechanism whatever its result.
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string vs = reprintVoucherSeries;
                int vn = reprintVoucherNo;
                voucherNo = vn;
                DoReprintMechanism(vs, vn);
                RefreshTransaction();
            }
            else
            {
                ReprintTransaction();
            }
        }

        /// <summary>
        /// Requests &lt;Voucher&gt;&lt;VoucherData MenuItemId VS VN/&gt;&lt;/Voucher&gt; from
        /// SP_REPRINT_VOUCHER. On a non-empty reply, it clears the transaction, refills the view
        /// model with body clearing and the third flag both true, restores pending data and prints
        /// with variation 2. An empty reply warns, reopens the dialog and returns false. Any
        /// exception is shown as an error and also returns false. The clearing happens before
        /// parsing, so a parse failure leaves the screen cleared.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement ReprintDataXEle = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Reprint), new XAttribute("VN", voucherNo_Reprint)));
                string resultXmlStr = string.Empty;
                resultXmlStr = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_REPRINT_VOUCHER.ToString(), ReprintDataXEle, LandevelEnums.TransType.REPRINT.ToString());
                if (!string.IsNullOrEmpty(resultXmlStr))
                {
                    ClearingTheTransactionValues();
                    XElement resultXmlEle = XElement.Parse(resultXmlStr);
                    string editedVoucherVSNo = tvh.GetEditedVoucherVS(resultXmlEle);
                    // Takes the series as the text before the first space. For example, "SI 15"
                    // gives "SI"; a value without a space is used whole.
                    string[] strings = editedVoucherVSNo.Split(new char[] { ' ' });
                    _voucherSeries = strings[0];
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resultXmlEle, true, true);
                    SetPendingDataForEdit();
                    return PrintMechanism(2);
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        #endregion

        #region ITransaction...

        /// <summary>
        /// A BaseMenuItemId of zero or less adds the extra argument 1 to the configuration call.
        /// The method always returns true.
        /// </summary>
        public bool ConfigureTransaction()
        {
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

        public bool ValidTransaction()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure: view-model header,
        /// user-required header, body rows, user-required body, credit limit, sales account
        /// balance, rate range, bill value, reference bill number, then amount. Failures of the
        /// credit limit and rate checks show their own messages, so no extra message is shown here
        /// for them. Both header failures show the same text, and so do both body failures.
        /// </summary>
        private bool DoTransactionValidation()
        {
            bool resultEditBarcode = _viewModel.DoHeaderTransactionValidation();
            if (resultEditBarcode)
            {
                bool result = ch.DoUserRequiredHeaderValidation(wpHeader);
                if (result)
                {
                    bool resultForBodyValidation = DoBodyTransactionValidation();
                    if (resultForBodyValidation)
                    {
                        bool resultForRequiredFieldsValidation = ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict);
                        if (resultForRequiredFieldsValidation)
                        {
                            bool resultForCreditLimit = CreditLimtValidation();
                            if (resultForCreditLimit)
                            {
                                if (ValidationForSalesAccountBalance())
                                {
                                    if (ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate())
                                    {
                                        if (_viewModel.BillValueValidation())
                                        {
                                            if (RefBillNoValidation())
                                            {
                                                if (_viewModel.AmountValidation())
                                                {
                                                    return true;
                                                }
                                                else { msh.MessageBox(MessageType.Warning, "Bill value should be greater than or equal to adjustments amount."); }
                                            }
                                            else
                                            {
                                                msh.MessageBox(MessageType.Warning, "Same Ref Bill Number exists for the party \nplease give another Ref Bill Number.");
                                            }
                                        }
                                        else
                                        {
                                            msh.MessageBox(MessageType.Warning, "Bill Value should be greater than zero.");
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Negative balance is not allowed for Sales A/C.");
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body.");
                        }
                    }
                    else { msh.MessageBox(MessageType.Warning, "Please enter the required fields in Body."); }
                }
                else { msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header."); }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Please enter the required fields in Header.");
            }
            return false;
        }

        /// <summary>
        /// Checks every body row except the last, since i &lt; Count excludes it. Each checked row
        /// needs positive Product, ContraAccount and SizeSet ids, a non-zero Qty, and a Qty equal
        /// to the sum of its size quantities. For example, Qty 10 with sizes 4 and 6 passes, while
        /// 4 and 5 returns false. An empty body or a body of one row returns false, because result
        /// starts false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool result = false; int i = 0;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                foreach (PrivoLia.ProductionFENTAZASalesBodyData bodyData in _viewModel._bodyDataSource)
                {
                    i++;
                    if (i < _viewModel._bodyDataSource.Count)
                    {
                        if (bodyData.Product.Id > 0 && bodyData.ContraAccount.Id > 0 && bodyData.Qty != 0 && bodyData.SizeSet.Id > 0)
                        {
                            decimal _pendingQty = bodyData.SizesDataSource.Sum(x => x.Qty);
                            if (bodyData.Qty == _pendingQty)
                            {
                                result = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }


        #endregion

        #region Validations...

        /// <summary>
        /// The duplicate check runs only when the option is on and a reference bill number was
        /// entered. Otherwise the number is accepted, including when it is empty.
        /// </summary>
        private bool RefBillNoValidation()
        {
            bool resultBillNo = false;
            if (LoginUserOptions.DoNotAllowDuplicateRefBillNoForSamePartyInSales && !string.IsNullOrEmpty(_viewModel._headerData.RefBillNo))
                resultBillNo = ch.RefBillNumberValidation(_fmData.MenuItemId, _viewModel._transId, _viewModel._headerData.Party.Id, _viewModel._headerData.RefBillNo, editMode);
            else
                resultBillNo = true;
            return resultBillNo;
        }

        /// <summary>
        /// When the option is on, it sends the header contra account id and the footer bill value,
        /// then parses the reply as a decimal. The balance must be above zero: "0" fails and
        /// "125.50" passes. An empty or unparseable reply passes, as does a disabled option.
        /// </summary>
        private bool ValidationForSalesAccountBalance()
        {
            if (LoginUserOptions.DoNotAllowExcessLimitForSalesAccountInSales)
            {
                XElement xe = new XElement("Mst", new XElement("MstData", new XAttribute("AccountId", _viewModel._headerData.ContraAccount.Id),
                                                           new XAttribute("BillValue", _viewModel._footerData.BillValue)));
                string resultxmlstr = dch.GetResultFromDataBase(LandevelEnums.SPName.SP_CHECK_ACCOUNT_BALANCE.ToString(), xe, LandevelEnums.TransType.CHECK_ACCOUNT_BALANCE.ToString());
                if (!string.IsNullOrEmpty(resultxmlstr))
                {
                    decimal accountBalance;
                    if (decimal.TryParse(resultxmlstr, out accountBalance))
                    {
                        if (accountBalance > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks every body row except the last, testing the minimum rate before the maximum, and
        /// fails on the first violation with its own message. For example, Rate 90 with MinRate 100
        /// shows the minimum-rate warning. With either option on but no row checked (an empty or
        /// one-row body), result stays false and the check fails without any message.
        /// </summary>
        private bool ValidationForRateGreaterThanMaxRateAndRateSmallerThenMinRate()
        {
            bool result = false; int i = 0;
            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate || LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    foreach (PrivoLia.ProductionFENTAZASalesBodyData bodyData in _viewModel._bodyDataSource)
                    {
                        i++;
                        if (i < _viewModel._bodyDataSource.Count)
                        {
                            if (LoginUserOptions.DoNotAllowIfRateSmallerThanMinRate)
                            {
                                if (bodyData.Rate >= bodyData.MinRate)
                                {
                                    result = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Rate should not be smaller than Min Rate."); return false;
                                }
                            }
                            if (LoginUserOptions.DoNotAllowIfRateGreaterThanMaxRate)
                            {
                                if (bodyData.Rate <= bodyData.MaxRate)
                                {
                                    result = true;
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Rate should not be greater than Max Rate."); return false;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                return true;
            }
            return result;
        }

        /// <summary>
        /// The margin is the credit limit minus the sum of the party balance and the footer
        /// balance. For example, a limit of 1000, a balance of 700 and a footer balance of 400 give
        /// -100, which counts as exceeded, while exactly 0 passes. The hard block takes precedence;
        /// the warning option is consulted only when the block is off, and then the user's choice
        /// decides the result.
        /// </summary>
        public bool CreditLimtValidation()
        {
            if (LoginUserOptions.DoNotSaveTransactionIfCreditLimitExceededInSales == true)
            {
                decimal checkingValue = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance + _viewModel._footerData.Balance);
                if (checkingValue < 0)
                {
                    msh.MessageBox(MessageType.Warning, "Transaction could not be saved because " + _viewModel._headerData.Party.Name + " your credit limit exceeded"); return false;
                }
            }
            else
            {
                if (LoginUserOptions.EnableCreditLimitWarningsInSales == true)
                {
                    decimal checkingValue = _viewModel._headerData.PartyCreditLimit - (_viewModel._headerData.PartyBalance + _viewModel._footerData.Balance);
                    if (checkingValue < 0)
                    {
                        if (msh.MessageBox(MessageType.Prompt, _viewModel._headerData.Party.Name + " Credit Limit has been Exceeded. \n Are You Sure To Save This Transaction", "Ok", "Cancel"))
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        #region Refreshing, Clearing & ClearingTransactionValues Methods...

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        /// <summary>
        /// Clears the body first and then the header. Only atEditMode is reset; editMode keeps its
        /// value.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingBodyValues();
            ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
            atEditMode = false;
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // Rebinds the grid to the view model's current body source after clearing it. Focus
            // moves to the grid only when not in edit mode.
            dgBody.ItemsSource = _viewModel._bodyDataSource; if (editMode == false)
                ch.GotFocusToBodyDataGrid(dgBody);
        }

        #endregion

        #region Control EventHandeling...

        private void dgCACBUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcess(sender);
        }

        /// <summary>
        /// Runs the PFW sales pending-order process under its own menu item id, and only afterwards
        /// disables the product colour quantity or number-of-packs columns.
        /// </summary>
        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingProcess(LandevelEnums.PendingType.PFW_SALES_PENDING_ORDER, Convert.ToInt32(LandevelEnums.MenuItemId.PFW_SALES_PENDING_ORDER));
            DisableProductColorQtyOrNoofPacksColumns(true);
        }

        #endregion
    }
}
