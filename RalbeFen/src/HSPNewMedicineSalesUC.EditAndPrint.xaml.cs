/*
 * Builds the save payload for a medicine sales voucher and handles editing and printing it, inside
 * a partial user control. On save, GetXElementForSave collects header, body, ledger, stock,
 * charges, payments and other sections from the view model into one Trans element, choosing the
 * barcode and authorization sections from login options. Editing runs from EditTransactionProcess
 * through EditMechanism's chain of database checks to EditProcess, which loads the stored voucher
 * XML, replays it into the view model through FillingValuesForServer and then restores pending row
 * data. Printing saves or updates first, then PrintMechanism drops the last row of each list,
 * prints one voucher or one per imported voucher number, and clears the screen on success.
 */
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using RalbeFen.Masters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl,ITransaction,HSPPatientCommonProperties
    {
        /// <summary>
        /// Assembles the full save document from the view model builders. Edit mode differs only in
        /// leaving out the voucher data element, so only a new voucher carries transDataEle.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement transEle = new XElement(ControlAttributes.Trans);

            // Only a new voucher stamps the current login user as the transacting user; in edit
            // mode the user already in the header is left as it is.
            if (!editMode)
                _viewModel._headerData.TransactedUser = TalleTor.Constants.LoginUserSession._userName;

            // The series is resolved from the menu item, the date and the series texts of branch,
            // party, executive, voucher type and contra account, with the manual voucher flag and
            // the current _voucherSeries also passed in. The result is stored in the field, which
            // PrintMechanism later copies into the header.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                                                                            _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, "", _viewModel._headerData.ManualVoucher,_voucherSeries);
            // Built in both modes but added to the payload only for a new voucher; editedVoucherNo
            // and editMode are passed so the helper sees the edit context.
            XElement transDataEle = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement headerData = _viewModel.GetHeaderDataXElement();
            XElement productsData;
            // The SM barcode row builder is used only when RMA and barcodes in accounting sales
            // are both on; any other combination uses the plain row-wise builder.
            if (LoginUserOptions.EnableRMA && LoginUserOptions.AllowBarcodesInAccountingSales)
            {
                productsData = _viewModel.GetProductsDataXElementRowWiseForSMBarcodes();
            }
                
            else
                productsData = _viewModel.GetProductsDataXElementRowWise();
            XElement pendingBalanceData = _viewModel.GetPendingBalanceDataXElement();
            // Same builder as the line above, limited to the sales orders pending type.
            XElement pendingSetoffData = _viewModel.GetPendingBalanceDataXElement(Convert.ToInt32(PendingType.SalesOrders));
            XElement pendingBalancePartyData = _viewModel.GetPendingBalanceDataXElementForParty();

            XElement collectionsData = _viewModel.GetPendingSetoffDataXElement();
            // Both start as empty elements, so whichever branch below is not taken still
            // contributes an empty section to the payload.
            XElement ledgerData = new XElement(ControlAttributes.Ledger);
            XElement Pending = new XElement("Pending");

            // Under authorization, a bill above AuthBillValue becomes a pending authorization
            // entry instead of ledger postings, so exactly one of Pending and ledgerData gets
            // filled. Example: with AuthBillValue 5000, a BillValue of 5000.01 leaves the ledger
            // empty, while exactly 5000 is posted.
            if (isAuthorize && _viewModel._footerData.BillValue > AuthBillValue)
            {
                Pending = _viewModel.GetPendingDataXElementForAuthorization(PendingType.Authorization);
            }
            else
            {
                ledgerData = _viewModel.GetLedgerDataXElementRowWiseForAT();
            }

            XElement stockLedgerData = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            XElement stockValuationdata = _viewModel.GetStockValuationDataXElementRowWiseForOutput();
            XElement chargesDeductionsData = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summaryData = _viewModel.GetSummaryDataXElement();
            XElement collectionData = _viewModel.GetCollectionDataXElement();
            XElement paymentsData = _viewModel.GetPaymentsDataXElement();
            XElement billsAdjustmentData = _viewModel.GetBillsAdjustmentDataXElement();
            XElement bodyTaxAccountsData = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement documentattachmentData = _viewModel.GetDocumentAttachmentsDataXElement();
            XElement exchangeData = _viewModel.GetExchangeXElementData();
            XElement copyVNoData = _viewModel.GetCopyVNoDataXElement();

            // Attachments are stored through the helper here, separately from the
            // documentattachmentData section that goes into the payload.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);

            // Sections are appended in this fixed order; the edit branch uses the same list
            // without transDataEle.
            if (editMode)
            {
                transEle.Add(headerData,productsData,pendingBalanceData, collectionsData, collectionData, pendingSetoffData, pendingBalancePartyData,
                             ledgerData, stockLedgerData, stockValuationdata, chargesDeductionsData, paymentsData, summaryData,
                             billsAdjustmentData, bodyTaxAccountsData, documentattachmentData, exchangeData, copyVNoData,Pending);
            }
               
            else
                transEle.Add(transDataEle,headerData,productsData, pendingBalanceData, collectionsData, collectionData, pendingSetoffData, pendingBalancePartyData,
                                 ledgerData, stockLedgerData, stockValuationdata, chargesDeductionsData, paymentsData, summaryData,
                                 billsAdjustmentData, bodyTaxAccountsData, documentattachmentData, exchangeData, copyVNoData,Pending);

            // Product barcode sections are added only with RMA on: SM barcodes when barcodes are
            // allowed in accounting sales, otherwise the multi-barcode builder when either
            // row-wise barcode option is on, and the plain barcode builder in all other cases.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.AllowBarcodesInAccountingSales)
                {
                    XElement productsBarcodeData = _viewModel.GetSMProductsBarcodeDataXElementRowWise();
                    transEle.Add(productsBarcodeData);
                }
                else
                {
                    if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                    {
                        XElement productsBarcodeData = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes();
                        transEle.Add(productsBarcodeData);
                    }
                    else
                    {
                        XElement productsBarcodeData = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                        transEle.Add(productsBarcodeData);
                    }
                }
            }

            // The exchange barcode section is appended in every case, after any product barcode
            // section.
            XElement exchangeProductsBarcodeData = _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise();
            transEle.Add(exchangeProductsBarcodeData);
            return transEle;
        }

        private XElement GetXElementForSave(List<HSPMedicinesSalesBodyData> filterList)
        {
            XElement transEle = new XElement(ControlAttributes.Trans);

            return transEle;
        }

        /// <summary>
        /// For cash bills, rebuilds payments as one line on the cash bill account for the amount
        /// not yet adjusted. Example: BillValue 1000, Adjusted 200 and ExchangeRate 1.5 give Amount
        /// 800 and AmountInCC 1200.
        /// </summary>
        private void FillCashBillAutoPayments()
        {
            if (_viewModel._headerData.IsCashBill == 1)
            {
                // Payment lines are cleared first, so with no account, a non-positive account id,
                // or an amount of zero or less, the list stays empty and the summary shows no
                // payments.
                _viewModel._paymentsDataSource.Clear();
                PaymentsData paymentsData = new PaymentsData();
                paymentsData.Account = _viewModel._headerData.CashBillAccount;
                paymentsData.Amount = _viewModel._footerData.BillValue - _viewModel._footerData.Adjusted;
                paymentsData.AmountInCC = paymentsData.Amount * _viewModel._headerData.ExchangeRate;
                if (paymentsData.Account != null && paymentsData.Account.Id > 0 && paymentsData.Amount > 0)
                {
                    _viewModel._paymentsDataSource.Add(paymentsData);
                    // The blank PaymentsData added after the real line is the last row, which
                    // PrintMechanism removes before printing.
                    _viewModel._paymentsDataSource.Add(new PaymentsData());
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }

        /// <summary>
        /// Opens the voucher selection dialog modally and continues only when the user confirms
        /// with OK, passing the chosen series and number on unchanged.
        /// </summary>
        private void EditTransactionProcess()
        {
            NewEditTransactionWindow genWin = new NewEditTransactionWindow(_fmData);
            genWin.txtVoucherNo.Focus();
            genWin.cwin.ShowDialog();

            if (genWin.cwin.OKClicked)
            {
                EditMechanism(genWin.VoucherSeries, genWin.VoucherNo);
            }
        }

        /// <summary>
        /// Runs a chain of checks before loading a voucher for edit: the voucher must be valid for
        /// this menu item, pass the cancellation check, have no executed pendings, pass the barcode
        /// usage validation and pass the OTP step. A number of zero or less, or an empty series,
        /// falls back to EditTransaction.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo > 0 && !string.IsNullOrEmpty(editVoucherSeries))
            {
                string docSeries_Edit = editVoucherSeries;
                int docNo_Edit = editVoucherNo;
                if (ch.GivenIdIsValidAgainstInvoice(docSeries_Edit, docNo_Edit, _fmData.MenuItemId))
                {
                    // A false result leads to the cancelled message below, so only true lets the
                    // edit continue.
                    if (ch.CheckForVoucherCancellation(docSeries_Edit, docNo_Edit, _fmData.MenuItemId))
                    {
                        int pendingsExecuted = ch.CheckPendingsExecuted(docSeries_Edit, docNo_Edit, _fmData.MenuItemId);
                        // Any non-zero count of executed pendings blocks the edit: the voucher
                        // text goes to a linked transaction window and the body is cleared.
                        if (pendingsExecuted == 0)
                        {
                            if (ValidationForAccountingSalesInvoiceEditAndDelete(docSeries_Edit, docNo_Edit, "edit"))
                            {
                                // The edit is loaded only when the OTP step returns true; the
                                // current header and footer data are passed to it.
                                if (ch.GenerateOTPForDeletionOrEditionProcess(docSeries_Edit, docNo_Edit, _fmData, false, _viewModel._headerData, _viewModel._footerData))
                                {
                                    DoEditMechanism(docSeries_Edit, docNo_Edit);
                                }
                            }


                        }
                        else
                        {
                            string voucherSeriesTxtEntryText_Edit = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                            GetLinkedTransactionWindowUC ltiWin = new GetLinkedTransactionWindowUC(voucherSeriesTxtEntryText_Edit, true,_fmData.MenuItemId);
                            _viewModel.ClearBody();
                        }
                    }
                    else
                    {
                        string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(docSeries_Edit, docNo_Edit);
                        msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeriesNo + "' is Cancelled");
                    }
                }
                else
                {
                    // A voucher that is not valid against the invoice takes the same
                    // linked-transaction path as one with executed pendings.
                    string voucherSeriesTxtEntryText_Edit = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
                    GetLinkedTransactionWindowUC ltiWin = new GetLinkedTransactionWindowUC(voucherSeriesTxtEntryText_Edit, true,_fmData.MenuItemId);
                    _viewModel.ClearBody();
                }
            }
            else
            {
                EditTransaction();
            }

        }

        /// <summary>
        /// Asks the database, through SP_Get_SMBarcodes_ByVoucherNo, whether barcodes of the
        /// voucher were sold or used, passing this menu item and the sales return menu item id.
        /// Returns true only for a non-empty result other than "1". A "1" shows an error naming the
        /// delOredit action, and an empty result returns false with no message. The two branches
        /// differ only in the trans type: Modify with RMA on, ModifyForNoBarocde otherwise.
        /// </summary>
        private bool ValidationForAccountingSalesInvoiceEditAndDelete(string vs, int vn, string delOredit)
        {
            // validation for Medincine sales completely sold

            string msg = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
            XElement editedDataXEle = new XElement(ControlAttributes.Voucher,
                new XElement(ControlAttributes.VoucherData, new XAttribute(ControlAttributes.MenuItemId, _fmData.MenuItemId), 
                new XAttribute(ControlAttributes.ReturnMenuItemId, (int)MenuItemId.ACSalesReturn), new XAttribute(ControlAttributes.VoucherNo, msg)));
            string rslt="";
            if (LoginUserOptions.EnableRMA)
            {
                rslt = dch.GetResultFromDataBase(SPName.SP_Get_SMBarcodes_ByVoucherNo.ToString(), editedDataXEle, TransType.Modify.ToString());
                if (!string.IsNullOrEmpty(rslt))
                {
                    if (rslt == "1")
                    {
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + msg + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                return false;
            }
            else
            {
                rslt = dch.GetResultFromDataBase(SPName.SP_Get_SMBarcodes_ByVoucherNo.ToString(), editedDataXEle, TransType.ModifyForNoBarocde.ToString());   
                if (!string.IsNullOrEmpty(rslt))
                {
                    if (rslt == "1")
                    {
                        msh.MessageBox(MessageType.Error, "You can't " + delOredit + " this transaction " + msg + " because some of the barcodes were sold or used.");
                        return false;
                    }
                    else
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Wraps EditProcess. An empty result, meaning no voucher data came back, resets editMode
        /// and falls back to EditTransaction, and any exception is shown as a warning instead of
        /// being rethrown.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit,int voucherNo_Edit)
        {
            try
            {
                string result = EditProcess(voucherSeries_Edit, voucherNo_Edit);

                if (!string.IsNullOrEmpty(result))
                {

                }
                else
                {
                    editMode = false;
                    EditTransaction();
                }

            }
            catch (Exception sfe)
            {
                msh.MessageBox(MessageType.Warning, sfe.Message);
            }
        }

        /// <summary>
        /// Loads a stored voucher by series and number and puts the control into edit mode. Order
        /// matters: values are cleared before the parsed XML is replayed, NotAllowLTIContent stays
        /// true only while filling, and pending row data is fetched after the body rows exist.
        /// Returns the raw database string so callers can test it for empty.
        /// </summary>
        public string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputXEle = new XElement(ControlAttributes.Voucher,
                        new XElement(ControlAttributes.VoucherData, new XAttribute(ControlAttributes.MenuItemId, _fmData.MenuItemId),
                            new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit)));
            string resultFromDB_Edited = dch.GetResultFromDataBase(SPName.SP_GetTransactionDataByVoucherNo_ACSales.ToString(), inputXEle, TransType.Product.ToString());

            if (!string.IsNullOrEmpty(resultFromDB_Edited))
            {
                ClearingTheTransactionValues();
                // Malformed XML makes Parse throw; when called through DoEditMechanism, that shows
                // up as a warning message.
                XElement editDataXEle = XElement.Parse(resultFromDB_Edited);

                // editMode is set before the fill because it is passed into the fill, where it
                // controls header and collection filling and whether pending ids are loaded.
                editMode = true;
                _viewModel._headerData.NotAllowLTIContent = true;

                FillValuesOfTheTransactionForTheEditedVoucherNo(editDataXEle, true, editMode);

                _viewModel._headerData.NotAllowLTIContent = false;
                ReassignPartyMstDataItemsSources();
                // The branch combo is locked while editing, and the next call collapses the
                // pending requests panel.
                comboBranch.IsEnabled = false;
                HideButtonsAtEditMode();
                if (_viewModel._headerData.StorageBin != null)
                    _viewModel._headerData.StorageBin = _viewModel._headerData.StorageBin;
                // GetXElementForSave reads editedVoucherNo when it builds the update payload.
                editedVoucherNo = voucherNo_Edit;
                SetPendingDataForEdit();
                string editedVoucherVS = tvh.GetEditedVoucherVS(editDataXEle);
                _viewModel._headerData.LastVNo = editedVoucherVS;
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // Splitting the edited voucher text gives the series in element 0, which is kept
                // in editedVoucherSeries.
                string[] vsAndvnByspliting = vsd.GetVoucherSeriesAndVoucherNoBySpliting(editedVoucherVS);
                editedVoucherSeries = vsAndvnByspliting[0];
                _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance - _viewModel._footerData.Balance;//Balance sums Twice after refreshing server message
                
                if(_viewModel.isAuth)
                {
                    SetNonEditableFieldsInBody(_viewModel._bodyDataSource, dgBody);
                }
                ExpiryDateForScanning();
                // The footer balance as it stands after the fill is kept in editedFooterBalance.
                editedFooterBalance = _viewModel._footerData.Balance;
                _viewModel.DoNotAllowDuplicateProductsInSales();
                SelectionChangesOfNameAndRegId(1);
                TaxClassReFilling();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
                editMode = false;
            }
            return resultFromDB_Edited;
        }

        /// <summary>
        /// Forwards unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks each top-level element of the result and sends each child, by name, to the
        /// matching view model filler, followed where present by its summary update. Header and
        /// collections are filled only when requiredClear is true, pendings only in edit mode, and
        /// unknown names are ignored. transXE is created once per top-level element and shared by
        /// every products child within it.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement mainXE in editedDataXEle.Elements())
            {
                XElement transXE = new XElement(ControlAttributes.Data);
                foreach (XElement childXE in mainXE.Elements())
                {
                    if (childXE.Name.ToString() == HospiSPHelpersAttributes.Header)
                    {
                        if (requiredClear)
                        {
                            _viewModel.HeaderFillingValues(childXE, editMode);
                            // After the header fills, the patient search window reloads the
                            // patient using the base data id just loaded.
                            patientsSearchWin.GettingPatientsDataUsingMstId(_viewModel._headerData.BaseData.Id);
                        }
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.Products)
                    {
                        _viewModel.BodyFillingValues(childXE, transXE, requiredClear, PendingType.None,true);
                        _viewModel.UpdateFooterData();
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.Collections)
                    {
                        if (requiredClear)
                        {
                            _viewModel.CollectionsFillingValuesForCopyVNo(childXE, editMode);
                        }
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.ChargesDeductions)
                    {
                        _viewModel.ChargesDeductionsFillingValues(childXE);
                        _viewModel.UpdateChargedDeductionsSummary();
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.Exchange)
                    {
                        _viewModel.ExchangeProductsDataFilling(childXE);
                        _viewModel.UpdateExchangeSummaryData();
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.Summary)
                    {
                        _viewModel.SummaryFillingValues(childXE);
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.Accounts)
                    {
                        _viewModel.PaymentsDataFillingProcess(childXE);
                        _viewModel.UpdatePaymentsSummary();
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.BillsAdjusment)
                    {
                        _viewModel.BillsAdjustmentFillingValues(childXE);
                        _viewModel.UpdateBillsAdjustmentsSummary();
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.VoucherDocuments)
                    {
                        // Existing attachments are cleared before filling, so the loaded voucher's
                        // attachments replace what was shown instead of adding to it.
                        _viewModel.DocumentAttachmentClearProcess();
                        _viewModel.DocumentAttachmentFillingProcess(childXE);
                    }
                    else if (childXE.Name.ToString() == HospiSPHelpersAttributes.CopyVNo)
                    {
                        _viewModel.CopyVNoFillingValues(childXE);
                    }
                    else if(childXE.Name.ToString() == HospiSPHelpersAttributes.Pendings)
                    {
                        if (editMode)
                        {
                            _viewModel.FillingPendingIdForEdit(childXE);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Only rows with a positive PendingId get a lookup, one database query per such row.
        /// </summary>
        private void SetPendingDataForEdit()
        {
            foreach (HSPMedicinesSalesBodyData item in _viewModel._bodyDataSource)
            {
                if(item.PendingId > 0)
                {
                    SetRowPendingDataByPendingId(item.PendingId, item);
                }
            }
        }
        /// <summary>
        /// Reads pending data for one pending id and writes it onto the row. Order details are
        /// copied only for the orders pending type and only for attributes that are present, while
        /// PendingTypeId, PendingValue and PendingSetoffValue are read without a presence check. If
        /// several elements come back, the last one's values remain.
        /// </summary>
        private void SetRowPendingDataByPendingId(long pendingId, HSPMedicinesSalesBodyData data)
        {
            XElement pendingDataXE = new XElement(ControlAttributes.Voucher,
                                                    new XElement(ControlAttributes.VoucherData,
                                                        new XAttribute(ControlAttributes.PendingId, pendingId)));
            string dbResult = dch.GetResultFromDataBase(SPName.SP_FAGetPendingsDataByPendingNo_New.ToString(), pendingDataXE, TransType.Load.ToString());
            if (!string.IsNullOrEmpty(dbResult))
            {
                XElement editDataXEle = XElement.Parse(dbResult);
                foreach (XElement headerData in editDataXEle.Elements())
                {
                    data.PendingTypeId = Convert.ToInt32(headerData.Attribute(ControlAttributes.PendingTypeId).Value);
                    if (data.PendingTypeId.Equals(Convert.ToInt32(PendingType.Orders)))
                    {
                        if (headerData.Attribute(ControlAttributes.PendingVNo) != null)
                        {
                            data.PendingOrderVNo = headerData.Attribute(ControlAttributes.PendingVNo).Value;
                        }
                        if (headerData.Attribute(ControlAttributes.PendingDate) != null)
                        {
                            data.PendingOrderDate = headerData.Attribute(ControlAttributes.PendingDate).Value;
                        }
                        if (headerData.Attribute(ControlAttributes.RefBillNo) != null)
                        {
                            data.PendingOrderRefBillNo = headerData.Attribute(ControlAttributes.RefBillNo).Value;
                        }
                        if (headerData.Attribute(ControlAttributes.RefBillDate) != null)
                        {
                            data.PendingOrderRefBillDate = headerData.Attribute(ControlAttributes.RefBillDate).Value;
                        }
                    }
                    data.PendingQty = Convert.ToDecimal(headerData.Attribute(ControlAttributes.PendingValue).Value);
                    decimal pendingSetoffValue = Convert.ToDecimal(headerData.Attribute(ControlAttributes.PendingSetoffValue).Value);
                    // The row's own QtyInBase is added back to the quantity not yet set off.
                    // Example: PendingQty 100, setoff 60 and QtyInBase 20 give 100 - 60 + 20 = 60.
                    data.PendingBalanceQty = (data.PendingQty - pendingSetoffValue)+ data.QtyInBase;
                }
            }
        }

        /// <summary>
        /// Only while reposting, and only for a positive tax class id, the tax class is reloaded
        /// from master data by that id.
        /// </summary>
        private void TaxClassReFilling()
        {
            if (isReposting)
            {
                if (_viewModel._headerData.TaxClass.Id>0)
                {
                    long tcId = _viewModel._headerData.TaxClass.Id;
                    _viewModel._headerData.TaxClass = lh.GetCommonMstData(tcId);
                }
            }
        }
        /// <summary>
        /// Rebinds the branch, contra account and party combos to the view model lists after an
        /// edit load.
        /// </summary>
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;

        }


        private void HideButtonsAtEditMode()
        {
            spPendingRequests.Visibility = Visibility.Collapsed;

        }


        /// <summary>
        /// Opens the print designer with sample objects: each section gets one newly constructed
        /// instance instead of live rows, under the same section names that PrintMechanism uses for
        /// real data.
        /// </summary>
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper pdh = new NewPrintDesignHelper(_fmData.MenuItemId);
            List<PrintingDataObjects> printDesingdataSource = new List<PrintingDataObjects>();
            printDesingdataSource.Add(new PrintingDataObjects { Name = "Sales Invoices",
                Obj = new HSPMedicinesSalesBodyData(_viewModel) });
            printDesingdataSource.Add(new PrintingDataObjects { Name = "Body1",
                Obj = new HSPMedicinesSalesBodyData(_viewModel) });
            printDesingdataSource.Add(new PrintingDataObjects {Name = "Charges Deductions",
                Obj = new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass,"2") });
            printDesingdataSource.Add(new PrintingDataObjects {Name = "Payments",
                Obj = new PaymentsData()});
            printDesingdataSource.Add(new PrintingDataObjects {Name = "Bills Adjustments",
                Obj = new BillsAdjustmentsData(new BillsAdjustmentsViewModel())});
            pdh.PrintDesignProcess(
                new HSPMedicinesSalesHeaderData(_viewModel),
                printDesingdataSource,
                new MedicinesSummaryData(_viewModel), PrintMode.Print.ToString());
        }

        /// <summary>
        /// Saves a new voucher or updates an edited one, and prints only when that step returns a
        /// value that converts to true. The pending id for the header branch is fetched first.
        /// After a successful update, editMode is reset before printing, so the control leaves edit
        /// mode.
        /// </summary>
        private bool PrintTransactionProcess()
        {
            bool isAnyTransactionDone = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            if (!editMode)
            {
                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    isAnyTransactionDone = PrintMechanism(1);
                }

            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();

                    editMode = false;
                    isAnyTransactionDone = PrintMechanism(1);
                }

            }
            return isAnyTransactionDone;

        }



        /// <summary>
        /// Prints the saved voucher and clears the screen if anything printed. With Import 0 the
        /// whole body prints once; otherwise body rows are grouped by VoucherNo and each group
        /// prints as its own voucher.
        /// </summary>
        private bool PrintMechanism(int printVariation)
        {
            bool isAnyTransactionDone = false;
            if (_viewModel._headerData.Import == 0)
            {
                 
                // Header series and number come from the fields set during save, and the display
                // text is built from them.
                _viewModel._headerData.VoucherSeries = _voucherSeries;
                _viewModel._headerData.VoucherNo = voucherNo;
                _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_viewModel._headerData.VoucherSeries, voucherNo);
                NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                // The last row of body, payments and charges is removed before printing, and
                // RowCount is taken afterwards. Example: 4 body rows become 3 printed rows with
                // RowCount 3.
                if (_viewModel._bodyDataSource.Count > 0)
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                if (_viewModel._paymentsDataSource.Count > 0)
                    _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);
                if (_viewModel._chargesDeductionDataSource.Count > 0)
                    _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);
                _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
                // With sendEmail set, the helper switches to email output addressed to the party
                // email and tagged with the voucher number.
                if (sendEmail)
                {
                    ph._emailPrintHelper = true;
                    ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                    ph._toMailId = _viewModel._headerData.PartyEmail;
                }
                SetPendingHeaderFieldsData();
                // The description is replaced with the patient name from the patient search window
                // before printing.
                _viewModel._headerData.Description = patientsSearchWin._viewModel.BasicInfoMstData.BaseData.Name;
                List<PrintingDataObjects> printingDataObjects_Editno = new List<PrintingDataObjects>();
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Sales Invoices", ObjList = _viewModel._bodyDataSource });
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Body1", ObjList = _viewModel._bodyDataSource });
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Exchange", ObjList = _viewModel._exchangebodyDataSource });
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });


                isAnyTransactionDone = ph.PrintProcess(_viewModel._headerData, printingDataObjects_Editno, _viewModel._footerData, true, printVariation);

            }
            else
            {
                // Each distinct VoucherNo in the body becomes one printed voucher. Example: rows
                // numbered 7, 7 and 9 give two prints, one with two rows and one with one row.
                List<int> pNos = _viewModel._bodyDataSource.Select(x => x.VoucherNo).Distinct().ToList();
                List<PrintOptionsData> printingDataOptionsObject1 = new List<PrintOptionsData>();

                ObservableCollection<PrintOptionsData> tempPrintOptionDataSource = new ObservableCollection<PrintOptionsData>();
                int printAttempt = 0;
                if (pNos != null && pNos.Count > 0)
                {
                    foreach (int vNo in pNos)
                    {
                        List<HSPMedicinesSalesBodyData> filterList = _viewModel._bodyDataSource.Where(x => x.VoucherNo.Equals(vNo)).ToList();
                        if (filterList != null && filterList.Count > 0)
                        {
                            NewPrintHelper ph = new NewPrintHelper(_fmData.MenuItemId);
                            SetImportHeaderFeilds(filterList);
                            if (sendEmail)
                            {
                                ph._emailPrintHelper = true;
                                ph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                                ph._toMailId = _viewModel._headerData.PartyEmail;
                            }
                            SetPendingHeaderFieldsData();

                            List<PrintingDataObjects> printingDataObjects_Editno = new List<PrintingDataObjects>();
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Sales Invoices", ObjList = filterList });
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Body1", ObjList = filterList });
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Charges Deductions", ObjList = _viewModel._chargesDeductionDataSource });
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Payments", ObjList = _viewModel._paymentsDataSource });
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Bills Adjustments", ObjList = _viewModel._billsAdjustmentsDataSource });
                            printingDataObjects_Editno.Add(new PrintingDataObjects { Name = "Copy Vouchers", ObjList = _viewModel._copyVNoDataSource });

                            // Footer values are computed for this group alone, with the total
                            // group count passed along.
                            MedicinesSummaryData summaryData = UpdateImportFooterDataForPrinting(filterList, pNos.Count);
                            printAttempt++;
                            // The print design is requested only for the first group, and its
                            // selection and options are reused for every later group. When no
                            // design comes back, each group falls back to PrintProcess.
                            if (printAttempt == 1)
                            {
                                printingDataOptionsObject1 = ph.GetPrintDesign();
                                if (printingDataOptionsObject1!=null&&printingDataOptionsObject1.Count>0)
                                {
                                    tempPrintOptionDataSource = ph.GetPrintOptionsDataSource();

                                }
                            }

                            if (printingDataOptionsObject1.Count > 0)
                            {
                                ph.PrintProcessForSelectedDesign(printingDataOptionsObject1,tempPrintOptionDataSource, _viewModel._headerData, printingDataObjects_Editno, summaryData,printVariation);
                                // The selected-design path sets the done flag directly, while the
                                // fallback uses PrintProcess's return value.
                                isAnyTransactionDone = true;
                            }
                            else
                            {
                                isAnyTransactionDone = ph.PrintProcess(_viewModel._headerData, printingDataObjects_Editno, summaryData, true, printVariation);
                            }
                        }
                    }
                }
            }
            // The transaction is cleared and footer and summary recomputed only if something
            // printed; otherwise the lists keep the rows removed above.
            if (isAnyTransactionDone)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return isAnyTransactionDone;
        }
    }
}
