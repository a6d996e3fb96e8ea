/*
 * Handles the edit, print and reprint flows of the jewellery sales invoice screen, and builds the
 * "Trans" XML for saving a group of invoice rows. An edit starts with a voucher-number dialog and
 * then passes a chain of checks: the number is valid, the voucher is not cancelled, no pendings
 * are executed, a stored-procedure validation passes and an OTP step succeeds. Only then is the
 * saved transaction loaded into the view model and editMode set. Printing first saves or updates
 * the transaction, then prints through PrintMechanism, which trims the last entry of several
 * collections and clears the screen when the print succeeds. Reprint reloads a saved voucher
 * through the same stored procedure that edit uses and prints it without any validation. These
 * paths share state through the fields editMode, _voucherSeries, voucherNo, editedVoucherNo,
 * editedVoucherSeries, editedFooterBalance and stoneDatalist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.JewelleryModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using Newtonsoft.Json;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    public partial class JewellerySalesInvoicesUC : ITransaction
    {
        /// <summary>
        /// Builds one "Trans" element for the rows in filterList. The header, the voucher series
        /// lookup and the charges and payments filters all read filterList[0], so an empty list
        /// throws before anything is built.
        /// </summary>
        private XElement GetXElementForSave(List<JewellerySalesInvoicesBodyData> filterList)
        {
            XElement trans = new XElement("Trans");
            // Only new transactions take the logged-in user name; in edit mode the loaded
            // TransactedUser is kept.
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            // The series comes from the menu, the first row's date and the series texts of branch,
            // party, executive, voucher type and contra account; the current _voucherSeries is
            // passed in as well.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, 
                filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, 
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            // This element is built in both modes but is added to the result only for a new save;
            // editedVoucherNo and editMode are passed so the helper can tell the two cases apart.
            XElement VoucherDataXET = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            XElement HeaderDataXET = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement BodyDataXET = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement PendingDataXET = _viewModel.GetPendingBalanceDataXElementForSalesInvoicesMultiple(filterList);
            XElement PendingSetoffDataXET = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges and payments are limited to the first row's RefBillNo; a row whose RefBillNo
            // is null throws on Equals.
            List<ChargesDeductionData> ChargesDedList = _viewModel._chargesDeductionDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> PaymentsList = _viewModel._paymentsDataSource.Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            // The ledger element is built from the filtered charges and payments lists plus
            // ImportInvoiceCount.
            XElement LedgerDataXETForPaymentsCharges = _viewModel.GetLedgerDataXElementRowWiseForSIImportSave(filterList, ChargesDedList, PaymentsList, ImportInvoiceCount);
            XElement StockLedgerDataXET = _viewModel.GetStockLedgerDataXElementRowWiseForSIForImportSave(filterList);
            XElement StockValuationDataXET = _viewModel.GetStockValuationDataXElementRowWiseForOutput(filterList);
            XElement SummaryDataXET = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList);
            XElement BodyTaxAccsDataXET = _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList);
            // The extra ChargesDeductionData row is added only when more than one charge matched,
            // and after the ledger element is built. Only the payment register element below sees
            // it.
            if (ChargesDedList.Count > 1)
                ChargesDedList.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate,
                    _viewModel._headerData.TaxClass, "2"));
            XElement PaymentRegistersXET = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, ChargesDedList);
            XElement PaymentsDataXET = _viewModel.GetPaymentsDataXElementForSIImportSave(filterList);
            // The children are added in a fixed order; an edit omits the voucher data element,
            // while a new save puts it first.
            if (editMode)
            {
                trans.Add(HeaderDataXET, BodyDataXET, PendingDataXET, PendingSetoffDataXET, 
                    LedgerDataXETForPaymentsCharges, StockLedgerDataXET, StockValuationDataXET, BodyTaxAccsDataXET, SummaryDataXET, PaymentRegistersXET, PaymentsDataXET);
            }
            else
            {
                trans.Add(VoucherDataXET, HeaderDataXET, BodyDataXET, PendingDataXET, PendingSetoffDataXET,
                    LedgerDataXETForPaymentsCharges, StockLedgerDataXET, StockValuationDataXET, BodyTaxAccsDataXET, SummaryDataXET, PaymentRegistersXET, PaymentsDataXET);
            }
            // A barcode sales element is appended only when EnableRMA is set. Either row-wise
            // barcode option selects the multi-barcode builder; otherwise the single builder is
            // used.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    XElement BarcodeSalesDataXET = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(filterList);
                    trans.Add(BarcodeSalesDataXET);
                }
                else 
                {
                    XElement BarcodeSalesDataXET = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseImportSave(filterList);
                    trans.Add(BarcodeSalesDataXET);
                }
            }
            return trans;
        }

        /// <summary>
        /// Shows the edit dialog modally and continues only when OK was clicked, passing on the
        /// series and number entered in it.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow objNewEditWin = new NewEditTransactionWindow(_fmData);
            objNewEditWin.txtVoucherNo.Focus();
            objNewEditWin.cwin.ShowDialog();
            if (objNewEditWin.cwin.OKClicked)
            {
                EditMechanism(objNewEditWin.VoucherSeries, objNewEditWin.VoucherNo);
            }
        }

        /// <summary>
        /// Each check must pass in turn before DoEditMechanism runs. A non-positive number or an
        /// empty series falls back to EditTransaction().
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string vs = editVoucherSeries;
                int vn = editVoucherNo;
                // When the number is not a valid invoice for this menu, a linked-transaction
                // window is built for the formatted number and the body is cleared.
                if (ch.GivenIdIsValidAgainstInvoice(vs, vn, _fmData.MenuItemId))
                {
                    // A true result continues the edit; false shows the "is Cancelled" warning and
                    // stops.
                    if (ch.CheckForVoucherCancellation(vs, vn, _fmData.MenuItemId))
                    {
                        // Only a result of 0 lets the edit go on; any other value opens the
                        // linked-transaction window and clears the body.
                        int isPendingsExecuted = ch.CheckPendingsExecuted(vs, vn, _fmData.MenuItemId);
                        if (isPendingsExecuted == 0)
                        {
                            // The word "edit" is inserted into the warning text if the validation
                            // blocks the change.
                            if(ValidationForAccountingSalesInvoiceEditAndDelete(vs, vn, "edit"))
                            {
                                // To generate OTP for deletion or edition process
                                if (ch.GenerateOTPForDeletionOrEditionProcess(vs, vn, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                {
                                    // Reached only after the OTP step returns true.
                                    DoEditMechanism(vs, vn);
                                }
                            }
                        }
                        else
                        {
                            string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                            _viewModel.ClearBody();
                        }
                    }
                    else
                    {
                        string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Transaction '" + vsnoWithChar + "' is Cancelled");
                    }
                }
                else
                {
                    string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                    GetLinkedTransactionWindowUC glt = new GetLinkedTransactionWindowUC(vsnoWithChar, true, _fmData.MenuItemId);
                    _viewModel.ClearBody();
                }
            }
            else
            {
                EditTransaction();
            }
        }

        /// <summary>
        /// Sends the menu id, the sales return menu id and the formatted voucher number to a
        /// validation procedure. EnableRMA picks the barcode procedure; otherwise the valuation
        /// procedure runs. A result of "1" shows a warning and returns false, e.g. "You can't edit
        /// this transaction ..." when delOredit is "edit". Any other non-empty result returns true.
        /// An empty or null result returns false with no message.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            string vsnoWithChar = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement xel = new XElement("Voucher", new XElement("VoucherData",
                                new XAttribute("MenuItemId", _fmData.MenuItemId),
                                new XAttribute("ReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewellerySalesReturn)),
                                new XAttribute("VoucherNo", vsnoWithChar)));
            string res = string.Empty;
            if (LoginUserOptions.EnableRMA)
            {
                res = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.ValidationForBarcodeEditAndDelete.ToString(), xel, TalleTor.LandevelEnums.TransType.BarcodeAll.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    if (res == "1")
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnoWithChar + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
            else
            {
                res = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.ValidationForValuationEditAndDelete.ToString(), xel, TalleTor.LandevelEnums.TransType.AccountValuationAll.ToString());
                if (!string.IsNullOrEmpty(res))
                {
                    if (res == "1")
                    {
                        msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "You can't " + delOredit + " this transaction " + vsnoWithChar + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Loads the voucher under BaseMenuItemId when it is non-zero, else under the screen's own
        /// MenuItemId. An empty result resets editMode and falls back to EditTransaction(). Any
        /// exception is shown as an error message and the edit stops.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string returnValue = string.Empty;
                if (_fmData.BaseMenuItemId == 0)
                {
                    returnValue = EditProcess(voucherSeries_Edit, voucherNo_Edit, false);
                }
                else
                {
                    returnValue = EditProcess(voucherSeries_Edit, voucherNo_Edit, true);
                }
                if (string.IsNullOrEmpty(returnValue))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Calls SPFILLEDITEDTRANSDATAVALUES and returns its raw XML string; callers treat an empty
        /// string as "not found". On success the whole screen is switched into edit mode as a side
        /// effect.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit, bool isBaseMenu)
        {
            XElement transId = new XElement("Voucher");
            XElement xel = new XElement("VoucherData",
                            new XAttribute("SalesReturnMenuItemId", Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.JewellerySalesReturn)),
                            new XAttribute("VS", voucherSeries_Edit),
                            new XAttribute("VN", voucherNo_Edit));
            // isBaseMenu decides which menu id the procedure searches under.
            if (isBaseMenu)
                xel.Add(new XAttribute("MenuItemId", _fmData.BaseMenuItemId));
            else
                xel.Add(new XAttribute("MenuItemId", _fmData.MenuItemId));
            transId.Add(xel);
            string returnValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), transId, TalleTor.LandevelEnums.TransType.EditMechanism.ToString());
            if (!string.IsNullOrEmpty(returnValue))
            {
                // The screen is cleared before the loaded XML is parsed. editMode is set before
                // the fill call because it is passed to it as a flag.
                ClearingTheTransactionValues();
                XElement SourceXML = XElement.Parse(returnValue);
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(SourceXML, true, editMode);
                // The combo boxes are rebound to the view model lists after the fill has replaced
                // the data. The branch combo is locked while editing.
                ReassignPartyMstDataItemsSources();
                comboBranch.IsEnabled = false;
                HideButtonsAtEditMode();
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // GetXElementForSave passes editedVoucherNo to the voucher data helper when the
                // edit is saved.
                editedVoucherNo = voucherNo_Edit;

                // Runs after the fill because it walks the body rows that were just loaded.
                SetPendingDataForEdit();

                // The series-and-number string is read from the loaded XML, shown as the last
                // voucher number, then split so that element 0 becomes editedVoucherSeries.
                string ls = tvh.GetEditedVoucherVS(SourceXML);
                _viewModel._headerData.LastVNo = ls;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);

                string[] vsobj = vsd.GetVoucherSeriesAndVoucherNoBySpliting(ls);
                editedVoucherSeries = vsobj[0];

                // The loaded footer balance is subtracted from the party balance and kept in
                // editedFooterBalance. For example, a party balance of 5000 and an invoice balance
                // of 1200 leave 3800.
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;
                editedFooterBalance = _viewModel._footerData.Balance;
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                // The tax class is refreshed here only when reposting, see TaxClassReFilling.
                TaxClassReFilling();
            }
            else
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter valid Voucher No.");
                editMode = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Makes one database call for each body row that has a PendingId above 0; rows with 0 or
        /// less are skipped.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (var row in _viewModel._bodyDataSource)
            {
                if (row.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(row.PendingId, row);
                }
            }
        }

        /// <summary>
        /// Copies pending details onto the row for every child element returned, so when several
        /// elements come back the last one wins. PendingTypeId, PendingValue and PendingSetoffValue
        /// must be present, since reading .Value of a missing attribute throws.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, JewellerySalesInvoicesBodyData data)
        {
            XElement xel = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", pendingId)));
            string returnValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.USP_GETPENDINGPENDINGSETOFFDETAILS.ToString(), xel, TalleTor.LandevelEnums.TransType.FillingPendingOrderData.ToString());
            if (!string.IsNullOrEmpty(returnValue))
            {
                XElement SourceXML = XElement.Parse(returnValue);
                foreach (var xItem in SourceXML.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(xItem.Attribute("PendingTypeId").Value);
                    // The order voucher number, order date, ref bill number and ref bill date are
                    // copied only for the MultipleOrder pending type, and each only when its
                    // attribute is present.
                    if (data.PendingTypeId.Equals(Convert.ToInt32(TalleTor.LandevelEnums.PendingType.MultipleOrder)))
                    {
                        if (xItem.Attribute("PendingVNo") != null)
                        {
                            data.PendingOrderVNo = xItem.Attribute("PendingVNo").Value;
                        }
                        if (xItem.Attribute("PendingDate") != null)
                        {
                            data.PendingOrderDate = xItem.Attribute("PendingDate").Value;
                        }
                        if (xItem.Attribute("RefBillNo") != null)
                        {
                            data.PendingOrderRefBillNo = xItem.Attribute("RefBillNo").Value;
                        }
                        if (xItem.Attribute("RefBillDate") != null)
                        {
                            data.PendingOrderRefBillDate = xItem.Attribute("RefBillDate").Value;
                        }
                    }
                    data.PendingQty = Convert.ToDecimal(xItem.Attribute("PendingValue").Value);
                    decimal PendingSetoffValue = Convert.ToDecimal(xItem.Attribute("PendingSetoffValue").Value);
                    // The row's own base quantity is added back to the remaining pending. For
                    // example, pending 10, set off 7 and row quantity 3 give a balance of 6.
                    data.PendingBalanceQty = data.PendingQty - PendingSetoffValue + data.QtyInBase;
                }
            }
        }

        /// <summary>
        /// Only when reposting and a tax class with Id above 0 is set, the tax class is reloaded
        /// from master data by its id.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id > 0)
                {
                    long tcId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(tcId);
                }
            }
        }

        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>
        /// The pending-orders panel is collapsed while editing.
        /// </summary>
        private void HideButtonsAtEditMode()
        {
            spPendingOrders.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the print designer with one empty sample object for each section and the header
        /// and summary built from the view model, in Print mode. The section names are the same
        /// ones PrintMechanism uses.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper _pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>();
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Jewellery Sales Invoices",
                Obj = new JewellerySalesInvoicesBodyData(_viewModel)
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Stone Details",
                Obj = new Jewellery.StoneDeatilsData()
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate,
                    _viewModel._headerData.TaxClass, "2")
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Payments",
                Obj = new PaymentsData()
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Exchange",
                Obj = new JewelleryExchangeData()
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Bills Adjustments",
                Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())
            });
            objectsList.Add(new PrintingDataObjects()
            {
                Name = "Old Gold Details",
                Obj = new OldGoldDetailsBodyData(new OldGoldDetailsViewModel())
            });
            _pdh.PrintDesignProcess(new JewellerySalesInvoicesHeaderData(_viewModel), objectsList, new JewellerySalesInvoicesSummaryData(_viewModel), ValdaVio.PrintMode.Print.ToString());
        }

        /// <summary>
        /// Fetches the pending id for the header branch first, then saves a new transaction or
        /// updates the edited one. PrintMechanism(1) runs only if that result converts to true.
        /// After an update the last voucher number is coloured and editMode is cleared before
        /// printing.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool ret = false;
            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    ret = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    ret = PrintMechanism(1);
                }
            }
            return ret;
        }

        /// <summary>
        /// Prints only when the header's Import is 0; otherwise ret stays false and nothing is
        /// cleared. The header's voucher series, number and formatted number are set from
        /// _voucherSeries and voucherNo before printing.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool ret = false;            
            if (_viewModel._headerData.Import == 0)
            {
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                // The last entry is removed from the body, payments, charges and old gold
                // collections, each only when non-empty. Exchange and bills adjustments are not
                // trimmed. RowCount is taken after the trim, so 4 body rows print as 3.
                if (_viewModel._bodyDataSource.Count > 0)
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0)
                    _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0)
                    _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                if (_viewModel._oldGoldDataSource.Count > 0)
                    _viewModel._oldGoldDataSource.RemoveAt(_viewModel._oldGoldDataSource.Count - 1);
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
                // When sendEmail is set, the print helper is switched to email mode with the
                // formatted voucher number and the party email.
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.PartyEmail;
                }
                // This must run before the list below is built, because it refills stoneDatalist
                // from the body rows.
                SetStoneDetailsListForPrinting();
                List<PrintingDataObjects> objectsList = new List<PrintingDataObjects>();
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Jewellery Sales Invoices",
                    ObjList = _viewModel._bodyDataSource
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Stone Details",
                    ObjList = stoneDatalist
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Charges Deductions",
                    ObjList = _viewModel._chargesDeductionDataSource
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Payments",
                    ObjList = _viewModel._paymentsDataSource
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Exchange",
                    ObjList = _viewModel._exchangebodyDataSource
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Bills Adjustments",
                    ObjList = _viewModel._billsAdjustmentsDataSource
                });
                objectsList.Add(new PrintingDataObjects()
                {
                    Name = "Old Gold Details",
                    ObjList = _viewModel._oldGoldDataSource
                });
                // printVariation is 1 for print after save and 2 for reprint.
                ret = ph.PrintProcess(_viewModel._headerData, objectsList, _viewModel._footerData, true, printVariation);
            }
            // A successful print clears the screen and recomputes the footer and summary.
            if (ret)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds stoneDatalist and each body row's StoneDetailsListStr from stones that have a
        /// Stone with Id above 0. Each stone adds its name, its weight in the user's quantity
        /// format, and its charge and total formatted "N" plus the amount decimals. For example,
        /// with 2 decimals the format is "N2". Stones are separated by ", " and the last ends with
        /// ";". A row with no qualifying stones keeps an empty string.
        /// </summary>
        public void SetStoneDetailsListForPrinting()
        {
            string reformat_string = new VoucherDataHelper().GetUserPreferedNumericFormatString(LoginUserSession._qtyDecimalPlaces);
            stoneDatalist.Clear();
            foreach (JewellerySalesInvoicesBodyData obj in _viewModel._bodyDataSource)
            {
                obj.StoneDetailsListStr = string.Empty;
                List<Jewellery.StoneDeatilsData> _tempStonesDataSource = obj.StonesDataSource.Where(x => x.Stone != null && x.Stone.Id > 0).ToList();
                if (_tempStonesDataSource != null && _tempStonesDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (Jewellery.StoneDeatilsData data in _tempStonesDataSource)
                    {
                        i++;
                        // i counts from 1, so only the final stone reaches the else branch and
                        // gets ";".
                        if (i < _tempStonesDataSource.Count)
                        {
                            obj.StoneDetailsListStr = obj.StoneDetailsListStr + data.Stone.Name + " " + data.StoneWeight.ToString(reformat_string)
                                + " " + data.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + data.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces)
                                + ", ";
                        }
                        else
                        {
                            obj.StoneDetailsListStr = obj.StoneDetailsListStr + data.Stone.Name + " " + data.StoneWeight.ToString(reformat_string) +
                                " " + data.StoneCharge.ToString("N" + LoginUserSession._amountDecimalPlaces) + " " + data.TotalValue.ToString("N" + LoginUserSession._amountDecimalPlaces)
                                + ";";
                        }
                        // Each stone is tagged with its row's product and then added to the shared
                        // print list.
                        data.Product = obj.Product;
                        stoneDatalist.Add(data);
                    }
                }
            }
        }

        /// <summary>
        /// Shows the reprint dialog modally and returns true whether or not OK was clicked or the
        /// print worked.
        /// </summary>
        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWin = new ReprintWindow(_fmData.MenuItemId);
            reprintWin.txtVoucherSeries.Focus();
            reprintWin.cwin.ShowDialog();
            if (reprintWin.cwin.OKClicked)
            {
                ReprintMechanism(reprintWin.VoucherSeries, reprintWin.VoucherNo);
            }
            return true;
        }

        /// <summary>
        /// A positive number with a non-empty series is reprinted; otherwise the code falls back to
        /// ReprintTransaction().
        /// </summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                string vs = reprintVoucherSeries;
                int vn = reprintVoucherNo;
                // voucherNo is set first because PrintMechanism writes it into the header.
                // RefreshTransaction then runs whatever the reprint returned.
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
        /// Loads the voucher through the same procedure as edit, but always under the screen's own
        /// MenuItemId and with no validation chain. _voucherSeries is taken from the split series
        /// string. The fill receives true as its edit flag, but the editMode field is not changed.
        /// </summary>
        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement transId = new XElement("Voucher", new XElement("VoucherData",
                                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                                    new XAttribute("VS", voucherSeries_Reprint),
                                    new XAttribute("VN", voucherNo_Reprint)));
                string returnValue = dch.GetResultFromDataBase(TalleTor.LandevelEnums.SPName.SPFILLEDITEDTRANSDATAVALUES.ToString(), transId, TalleTor.LandevelEnums.TransType.EditMechanism.ToString());
                if (!string.IsNullOrEmpty(returnValue))
                {
                    ClearingTheTransactionValues();
                    XElement SourceXML = XElement.Parse(returnValue);
                    string ls = tvh.GetEditedVoucherVS(SourceXML);
                    string[] vsobj = vsd.GetVoucherSeriesAndVoucherNoBySpliting(ls);
                    _voucherSeries = vsobj[0];
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(SourceXML, true, true);
                    SetPendingDataForEdit();
                    // Reprint uses print variation 2 and returns whether the print succeeded.
                    return PrintMechanism(2);
                }
                else
                {
                    // An unknown voucher shows a warning, reopens the reprint flow and then
                    // returns false. Exceptions are shown as error messages and also return false.
                    msh.MessageBox(TalleTor.LandevelEnums.MessageType.Warning, "Please enter valid Voucher No.");
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(TalleTor.LandevelEnums.MessageType.Error, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns exactly what DoTransactionValidation returns.
        /// </summary>
        private bool ValidTransactionProcess()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }
    }
}
