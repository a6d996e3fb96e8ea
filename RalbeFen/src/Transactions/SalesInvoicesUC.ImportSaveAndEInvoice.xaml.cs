/*
 * Saves sales invoices along three paths: an import that splits the grid rows into many invoices
 * and saves each one, an update of an edited voucher, and an e-invoice save that must get an IRN
 * before the voucher is stored. Each path builds a "Trans" XElement from the view model's sections
 * and hands it to a stored procedure through dch.GetResultFromDataBase. For saves, a numeric reply
 * is the new voucher number; for the update, an empty reply means success. The methods share
 * _voucherSeries, voucherNo, _viewModel._transId, editMode and the _fmData last-voucher fields, so
 * the trans id must be set before GetXElementForSave reads it. ViewTransactionEInv and
 * ViewTransactionEWB load a saved voucher and then start IRN or e-way bill generation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using System.Threading.Tasks;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Principal;
using System.Xml.Linq;
using Newtonsoft.Json;
using FensaLia;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, TalleTor.Rules.ITransaction, TalleTor.Rules.ITransEInv
    {
        #region Import  Transaction

        /// <summary>
        /// Saves every imported invoice group as its own transaction. It returns false at the first
        /// group that fails, and also when the grid yields no groups. Otherwise it returns the
        /// result of the last group saved.
        /// </summary>
        private bool ImportSaveProcess(bool printMode)
        {
            bool result = false;

            // The body's last row is always dropped, since the grid keeps a trailing entry row. It
            // is the same kind of blank row that FillCashBillAutoPayments appends after its
            // payment.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // Charges and payments drop their trailing row only when more than one row exists, so
            // a lone row is kept as data.
            if (_viewModel._chargesDeductionDataSource.Count > 1)
                _viewModel._chargesDeductionDataSource.RemoveAt(_viewModel._chargesDeductionDataSource.Count - 1);

            if (_viewModel._paymentsDataSource.Count > 1)
                _viewModel._paymentsDataSource.RemoveAt(_viewModel._paymentsDataSource.Count - 1);

            // Rows that match on all seven key values (day, party, ref bill no, remarks, voucher
            // type, ref bill date, executive) become one invoice. For example, five rows with the
            // same day, party and executive, three with ref bill A and two with ref bill B, give
            // two groups.
            var view = _viewModel._bodyDataSource.GroupBy(t => new { Date = t.DateAsyyyyMMdd, PartyId = t.Party.Id, t.RefBillNo, t.Remarks, VoucherTypeId = t.VoucherType.Id, RefBillDate = t.RefBillDateAsString, ExecutiveId = t.Executive.Id });
            // Each group becomes a key-only AccountingSalesBodyData whose party, voucher type and
            // executive are reloaded from their ids through lh. The group's real rows are fetched
            // again inside the loop below.
            var groupByView = view.Select(grpByView => new AccountingSalesBodyData(_viewModel)
            {
                Date = Convert.ToDateTime(grpByView.Key.Date),
                Party = lh.GetMasterDataFromDataBaseUsingMstId(grpByView.Key.PartyId.ToString()),
                RefBillNo = grpByView.Key.RefBillNo,
                Remarks = grpByView.Key.Remarks,
                VoucherType = lh.GetCommonMstData(grpByView.Key.VoucherTypeId),
                RefBillDate = Convert.ToDateTime(grpByView.Key.RefBillDate),
                Executive=lh.GetCommonMstData(grpByView.Key.ExecutiveId),
            });

            // Materialising the groups fixes the count and stops the lazy grouping query from
            // running again on later use.
            List<AccountingSalesBodyData> list = groupByView.ToList();

            if (list != null && list.Count > 0)
            {
                // get no.of.invoices for import
                ImportInvoiceCount = list.Count;

                foreach (AccountingSalesBodyData data in list)
                {
                    // Selects the body rows that belong to this group by the same seven values,
                    // comparing both dates by calendar day after Convert.ToDateTime.
                    var bodySourcedata = _viewModel._bodyDataSource.Where(x => Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && Convert.ToDateTime(x.RefBillDate).Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id)).ToList();

                    if (bodySourcedata != null && bodySourcedata.Count > 0)
                    {
                        // Each group gets its own pending id, trans id and voucher number inside
                        // SavingTransactionsProcess.
                        result = SavingTransactionsProcess(bodySourcedata);
                    
                        // Groups saved before a failure stay saved. The attachment save below is
                        // skipped on this path.
                        if (!result)
                            return false;
                    }
                }
                // Attachments are saved once, after every group has saved.
                if (_viewModel._documentAttachmentsData != null)
                    new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            }
            
            return (result);
        }

        /// <summary>
        /// Saves one imported invoice. The rows passed in must all share the group key, because the
        /// header, series and charges are taken from the first row.
        /// </summary>
        private bool SavingTransactionsProcess(List<AccountingSalesBodyData> filterList)
        {
            bool result = false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            // The next trans id is the branch's current one plus one. It must be set before the
            // XML is built, because the voucher and charges elements carry it.
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            
            XElement root = GetXElementForSave(filterList);
            string resultDbinfo = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), root, TransType.SalesInvoices.ToString());
            // TryParse writes straight into the voucherNo field, so a non-numeric reply leaves it
            // at 0 and the result false.
            result = int.TryParse(resultDbinfo, out voucherNo);
            // A positive number becomes the displayed last voucher and is stored in _fmData for
            // later edit and print calls.
            if (result && voucherNo > 0)
            {
                                
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                _fmData.LastVoucherSeries = _voucherSeries;
                _fmData.LastVoucherNo = voucherNo;
                // Copies the series and number back onto the source body rows that match each
                // filter row. Select is used for its side effect, and ToList forces it to run.
                foreach (var data in filterList)
                {
                    //add voucherNo and VoucherSeries
                    _viewModel._bodyDataSource.Where(x => Convert.ToDateTime(x.Date).Date.Equals(Convert.ToDateTime(data.Date).Date) && x.Party.Id.Equals(data.Party.Id) && x.RefBillNo.Equals(data.RefBillNo) && x.Remarks.Equals(data.Remarks) && x.VoucherType.Id.Equals(data.VoucherType.Id) && Convert.ToDateTime(x.RefBillDate).Date.Equals(Convert.ToDateTime(data.RefBillDate).Date) && x.Executive.Id.Equals(data.Executive.Id))
                        .Select(x => { x.VoucherSeries = _voucherSeries; x.VoucherNo = voucherNo; return x; })
                        .ToList();
                }
            }
            else if (result && !(voucherNo > 0))
            {
            }
            else
            {
                // Only a non-numeric reply shows this warning. A numeric reply of zero or less
                // returns true with no message.
                msh.MessageBox(MessageType.Warning, "Please check the entered values.");
            }
            return result;
        }

        #endregion
        
        /// <summary>
        /// Commits the grid edit, runs the update, and returns 1 on success and 0 otherwise.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int result = 0;
            // Ends the row being edited so that its values reach the body source before the XML is
            // built.
            dgBodyRowEditEndingProcess(dgBody, null);
            result = Convert.ToInt32(UpdateMechanism(printMode));
            if (result > 0)
            {
                SetColorToTheLastVoucherNo();
                // Refreshing is skipped while reposting. The reposting flag is cleared after every
                // successful update.
                if(!isReposting)
                RefreshTransaction();
                isReposting = false;
            }
            return result;
        }
        /// <summary>
        /// Updates an existing voucher in place. It returns true only when validation passes and
        /// uspUpdateTrans replies with an empty string.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            
            if (this.ValidTransaction())
            {

                // Passes the edited series, the edited number and the current trans id to
                // VoucherEditInsertionProcess before the replacement data is built.
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.uspVoucherImportExport.ToString());

                // On a cash bill, the payment row is rebuilt from the current bill value so that
                // the payments element matches the edit.
                FillCashBillAutoPayments();

                XElement root = GetXElementForSave();

                string resultDbinfo = dch.GetResultFromDataBase(SPName.uspUpdateTrans.ToString(), root, TransType.SalesInvoicesRefresh.ToString());
                // Any text in the reply counts as failure. In that case the method returns false
                // and shows no message here.
                if (string.IsNullOrEmpty(resultDbinfo))
                {
                    // In print mode the edited voucher becomes the current one, so the print that
                    // follows finds it in _voucherSeries and voucherNo.
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }

                    string lastvNoUpdated = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                    // BRS details are removed under the trans id before that id is reset to 0.
                    ch.RemoveBRSTransactionDetails(_viewModel._transId);
                    result = true;
                    _viewModel._transId = 0;
                    // isAT only suppresses the success message, and it is cleared after each
                    // successful update.
                    if (!_viewModel.isAT)
                    {
                        if(!isReposting)
                        msh.MessageBox(MessageType.Information,"Transaction '" + lastvNoUpdated + "' updated successfully.");
                    }
                    _viewModel.isAT = false;
                    // The footer balance of this bill is added to the party balance shown in the
                    // header.
                    _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;
                    if (!isReposting)
                    {
                        if (sendSMS)
                        {
                            //send sms
                            new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                        }
                    }
                    
                }
            }
            return (result);
        }

        /// <summary>
        /// Rebuilds LastVNo from the series and number stored in _fmData and passes it to
        /// VoucherSeriesDisplay with 0.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Builds the Trans XML for a single invoice entered on screen. The sections are added in a
        /// fixed order, and the voucher element comes first only for new vouchers.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement root = new XElement("Trans");
            // A new voucher is stamped with the logged-in user. An edited one keeps the user it
            // already had.
            if (!editMode)
                _viewModel._headerData.TransactedUser = TalleTor.Constants.LoginUserSession._userName;
            // The series is worked out again on each build from the date and the series text of
            // the branch, party, executive, voucher type and contra account. The current
            // _voucherSeries is passed as the last argument.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement header = _viewModel.GetHeaderDataXElement();
            XElement product;
            // The barcode-aware product builder is used only when RMA and barcodes in accounting
            // sales are both enabled.
            if (LoginUserOptions.EnableRMA && LoginUserOptions.AllowBarcodesInAccountingSales)
            {
                product = _viewModel.GetProductsDataXElementRowWiseForSMBarcodes();
            }
            else
                product = _viewModel.GetProductsDataXElementRowWise();
            XElement taxCharges = _viewModel.GetTCSDataXElement();
            XElement packageUnit = _viewModel.GetProductPackageUnitXElement();
            XElement pending = new XElement("Pending"); 
            XElement pendingSetoff = _viewModel.GetPendingSetoffDataXElement();
            XElement ledger = new XElement("Ledger");
            XElement authorizationPending = new XElement("Pending");
            // Bills above the authorization limit go out with an unapproved pending element and
            // empty Ledger and Pending sections. For example, with AuthBillValue 10000 a bill of
            // 12000 takes this branch, while a bill of exactly 10000 does not, because the
            // comparison is strict.
            if (isAuthorize && _viewModel._footerData.BillValue > AuthBillValue)
            {
                authorizationPending = _viewModel.GetPendingDataXElementForAuthorization(PendingType.UnApproved);
            }
            else
            {
                // When authorization is not needed, the ledger and pending balance are built
                // normally and authorizationPending stays an empty "Pending" element.
                ledger = _viewModel.GetLedgerDataXElementRowWiseForAT();
                pending = _viewModel.GetPendingBalanceDataXElement();
            }
            XElement stockLedger = _viewModel.GetStockLedgerDataXElementRowWiseForOutput();
            XElement stockValuation = _viewModel.GetStockValuationDataXElementRowWiseForOutput();
            XElement chargeDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList());
            XElement summary = _viewModel.GetSummaryDataXElement();
            XElement collection = _viewModel.GetCollectionDataXElement();
            XElement payments = _viewModel.GetPaymentsDataXElement();
            XElement billsAdjustment = _viewModel.GetBillsAdjustmentDataXElement();
            XElement taxAccounts = _viewModel.GetBodyTaxAccountsDataXElement();
            XElement documentAttachments = _viewModel.GetDocumentAttachmentsDataXElement();
            XElement cVNo = _viewModel.GetCopyVNoDataXElement();
            XElement loyaltyPoints = _viewModel.GetLoyalityPointsXElement();
            XElement loyaltyRedemption = _viewModel.GetRedemptionLoyalityPointsXElement();

            // Attachments are saved while the XML is built, before the stored procedure runs, so
            // they are written even when the save later fails.
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            // Edit mode leaves out the voucher element. Every other section goes in the same order
            // in both branches.
            if (editMode)
            {
                root.Add(new object[] { 
                    header,
                    product,
                    packageUnit,
                    pending,
                    pendingSetoff,
                    taxCharges,
                    collection,
                    ledger,
                    stockLedger,
                    stockValuation,
                    chargeDeduction,
                    summary,
                    payments,
                    billsAdjustment,
                    loyaltyPoints,
                    loyaltyRedemption,
                    taxAccounts,
                    documentAttachments,
                    cVNo,
                    authorizationPending
                });
            }
            else
            {
                root.Add(new object[] { 
                    voucher,
                    header,
                    product,
                    packageUnit,
                    pending,
                    pendingSetoff,
                    taxCharges,
                    collection,
                    ledger,
                    stockLedger,
                    stockValuation,
                    chargeDeduction,
                    summary,
                    payments,
                    billsAdjustment,
                    loyaltyPoints,
                    loyaltyRedemption,
                    taxAccounts,
                    documentAttachments,
                    cVNo,
                    authorizationPending
                });
            }


            // The barcode section is appended after the main sections, and its builder is chosen
            // from the same login options.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.AllowBarcodesInAccountingSales)
                {
                    XElement productsBarcodeRows = _viewModel.GetSMProductsBarcodeDataXElementRowWise();
                    root.Add(productsBarcodeRows);
                }
                else
                {
                    if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                    {
                        XElement productsBarcodeRows = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodes();
                        root.Add(productsBarcodeRows);
                    }
                    else
                    {
                        XElement productsBarcodeRows = _viewModel.GetProductsBarcodeSalesDataXElementRowWise();
                        root.Add(productsBarcodeRows);
                    }
                }
            }
            
            return (root);
        }

        #region for Importing

        /// <summary>
        /// Builds the Trans XML for one imported invoice. Header values come from the group's first
        /// row, and body-derived sections are built from the whole filter list.
        /// </summary>
        private XElement GetXElementForSave(List<AccountingSalesBodyData> filterList)
        {
            XElement root = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = TalleTor.Constants.LoginUserSession._userName;
            // The series uses the first row's date, party, executive and voucher type, while
            // branch and contra account come from the screen header.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, filterList[0].Date, _viewModel._headerData.Branch.VoucherSeriesText, filterList[0].Party.VoucherSeriesText, filterList[0].Executive.VoucherSeriesText, filterList[0].VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement voucher = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement header = _viewModel.GetHeaderDataXElementForImport(filterList[0]);
            XElement product = _viewModel.GetProductsDataXElementRowWiseSalesInvoiceMultiple(filterList);
            XElement pendingSummary = _viewModel.GetPendingBalanceDataXElementForSalesInvoicesMultiple(filterList);
            XElement pendingSetoff = _viewModel.GetPendingSetoffDataXElementForImportSave(filterList);
            // Charges and payments are matched to the invoice only by the first row's RefBillNo,
            // not by the other key values.
            List<ChargesDeductionData> chargesDeductionFilterList = _viewModel._chargesDeductionDataSource
               .Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();
            List<PaymentsData> paymentsFilterList = _viewModel._paymentsDataSource
               .Where(x => x.RefBillNo.Equals(filterList[0].RefBillNo)).ToList();

            // The ledger receives both filtered lists and the total invoice count of the import.
            XElement ledger = _viewModel.GetLedgerDataXElementRowWiseForSIImportSave(filterList, chargesDeductionFilterList, paymentsFilterList, ImportInvoiceCount);
            XElement stockLedger = _viewModel.GetStockLedgerDataXElementRowWiseForSIForImportSave(filterList);
            XElement stockValuation = _viewModel.GetStockValuationDataXElementRowWiseForOutput(filterList);
            XElement summary = _viewModel.GetSummaryDataXElementForSalesInvoicesMultiple(filterList, ImportInvoiceCount);
            XElement taxAccounts = _viewModel.GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(filterList);

            // A blank ChargesDeductionData row, with the "2" argument as it stands, is appended
            // only when more than one charge matched. With zero or one match, nothing is added.
            if (chargesDeductionFilterList.Count > 1)
                chargesDeductionFilterList.Add(new ChargesDeductionData(_viewModel._headerData.Date, _viewModel._headerData.ExchangeRate, _viewModel._headerData.TaxClass, "2"));
            XElement chargeDeduction = new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, chargesDeductionFilterList);
            // Payments are built from the body filter list. The RefBillNo-filtered payments list
            // goes only to the ledger above.
            XElement payments = _viewModel.GetPaymentsDataXElementForSIImportSave(filterList);

            if (editMode)
            {
                root.Add(new object[] { 
                    header,
                    product,
                    pendingSummary,
                    pendingSetoff,
                    ledger,
                    stockLedger,
                    stockValuation,
                    taxAccounts,
                    summary,
                    chargeDeduction,
                    payments
                });
            }
            else
            {
                root.Add(new object[] { 
                    voucher,
                    header,
                    product,
                    pendingSummary,
                    pendingSetoff,
                    ledger,
                    stockLedger,
                    stockValuation,
                    taxAccounts,
                    summary,
                    chargeDeduction,
                    payments
                });
            }


            // Unlike the single-invoice build, this path has no accounting-sales barcode branch.
            // The row-wise barcode options choose between the two import builders.
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                {
                    XElement productsBarcodeRows = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesImportSave(filterList);
                    root.Add(productsBarcodeRows);
                }
                else
                {
                    XElement productsBarcodeRows = _viewModel.GetProductsBarcodeSalesDataXElementRowWiseImportSave(filterList);
                    root.Add(productsBarcodeRows);
                }
            }

            return root;
        }

        #endregion

        /// <summary>
        /// For cash bills only, the payments are replaced with one row for the part of the bill not
        /// yet adjusted. For example, a bill value of 1000 with 250 adjusted gives 750, and an
        /// exchange rate of 2 makes AmountInCC 1500.
        /// </summary>
        private void FillCashBillAutoPayments()
        {
            if (_viewModel._headerData.IsCashBill == 1)
            {
                // Clearing first means a cash bill never keeps payments entered earlier.
                _viewModel._paymentsDataSource.Clear();


                PaymentsData payment = new PaymentsData();
                payment.Account = _viewModel._headerData.CashBillAccount;
                payment.Amount = _viewModel._footerData.BillValue - _viewModel._footerData.Adjusted;
                payment.AmountInCC = payment.Amount * _viewModel._headerData.ExchangeRate;
                // The payment and a trailing blank row are added only when there is a real account
                // and a positive amount. Otherwise the payments stay empty, but the summary is
                // still updated.
                if (payment.Account != null && (payment.Account.Id > 0 && (payment.Amount > 0 )))
                {
                    _viewModel._paymentsDataSource.Add(payment);
                    _viewModel._paymentsDataSource.Add(new PaymentsData());
                }
                _viewModel.UpdatePaymentsSummary();
            }
        }
        #region EInvoice

        /// <summary>
        /// Runs the e-invoice save only for a new, non-imported voucher. It returns 1 on success
        /// and 0 otherwise, including in edit mode.
        /// </summary>
        private async Task<int> SaveTransactionProcessForEInv()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            int result = 0;
            if (!editMode)
            {
                dgBodyRowEditEndingProcess(dgBody, null);
                if (_viewModel._headerData.Import == 0)
                {
                    bool resultbool = await SaveMechanismForEInv();
                    result = Convert.ToInt32(resultbool);
                }
            }
            if (result > 0)
            {
                // After a successful save the screen is cleared back to its configured defaults,
                // ready for a new voucher.
                ClearingTheTransactionValues();
                SetConfigurationDefaultValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0;
                editMode = false;
            }
            return result;
        }
        
        /// <summary>
        /// Validates the voucher, the e-invoice data and the seller details, and checks that the
        /// device is active. It then builds the XML, generates the IRN, and only after that saves.
        /// Any failed step returns false.
        /// </summary>
        private async Task<bool> SaveMechanismForEInv()
        {
            bool saveResult = false;

            if (ValidTransaction())
            {
                if (ValidationForEInvoice())
                {
                    CompanyData compData = new CompanyDetailsHelper().GetCompanyDetails();
                    if (ValidationForEInvoiceBuyerAndSellerDetails(compData))
                    {

                        JSNFileHelper jsonH = new JSNFileHelper();
                        if (jsonH.IsESDDeviceActive(_viewModel._headerData.IsZRA))
                        {
                            if (LoginUserOptions.EnableAutoSalesBillsAdjustment)
                            {
                                // Automatic bill adjustment runs only when the option is on and
                                // nothing has been adjusted by hand yet.
                                decimal adjustedValue = _viewModel._billsAdjustmentsDataSource.Sum(x => x.Adjustments);
                                if (adjustedValue == 0)
                                {
                                    _viewModel.AutoBillsAdjustmentProcessWhenAutoSalesBAEnabled();
                                }
                            }

                            FillCashBillAutoPayments();

                            // The trans id is set before GetXElementForSave, because the voucher
                            // element built there depends on it.
                            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                            XElement inputXEle = GetXElementForSave();

                            // Reads the VN attribute of the first child of the Voucher element, so
                            // the e-invoice document number matches the voucher about to be saved.
                            foreach (var vXele in inputXEle.Elements("Voucher").Elements())
                            {
                                voucherNo = Convert.ToInt32(vXele.Attribute("VN").Value);
                                break;
                            }

                            // Fixed e-invoice values are set here. The IGST flag is replaced by
                            // the first character of the tax class description when a tax class is
                            // set. For example, a description starting "Y" gives "Y".
                            _viewModel._headerData.EInvCategory = "B2B";
                            _viewModel._headerData.EInvRegRev = "N";
                            _viewModel._headerData.EInvDocType = "INV";
                            _viewModel._headerData.EInvIGSTOnINTRA = "N";
                            if (_viewModel._headerData.TaxClass != null && _viewModel._headerData.TaxClass.Id > 0 && !string.IsNullOrEmpty(_viewModel._headerData.TaxClass.Description))
                            {
                                _viewModel._headerData.EInvIGSTOnINTRA = _viewModel._headerData.TaxClass.Description.Substring(0, 1);
                            }

                            // The document number joins the series and number with a hyphen. For
                            // example, series "SI" and number 45 give "SI-45".
                            _viewModel._headerData.EInvDocNo = _voucherSeries + "-" + voucherNo.ToString();
                            // The date is written day first with invariant culture. For example,
                            // day 5 of month 3 becomes "05/03/" followed by the year.
                            _viewModel._headerData.EInvDocDate = _viewModel._headerData.Date.ToString("dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture);

                            EInvHelper einv = new EInvHelper();

                            await einv.GetEInvStatus();

                            bool resultIRN = await einv.GenerateIRN(compData, _viewModel);
                          
                            // The voucher is saved only when IRN generation succeeds. Otherwise
                            // nothing is written and false is returned.
                            if (resultIRN)
                            {
                                string result = dch.GetResultFromDataBase(SPName.uspSaveTrans.ToString(), inputXEle, TransType.SalesInvoices.ToString());
                                // The stored procedure's reply overwrites voucherNo, replacing the
                                // number that was read from the XML.
                                saveResult = int.TryParse(result, out voucherNo);

                                if (saveResult && voucherNo > 0)
                                {
                                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                                    // The device response held by jsonH is applied only after a
                                    // successful save.
                                    FillESDResponseData(jsonH.data);
                                    
                                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                                    // PSUser is set only when the voucher is not a copy of another
                                    // transaction.
                                    if (_viewModel._headerData.CopyVNoTransId == 0)
                                        _viewModel._headerData.PSUser = TalleTor.Constants.LoginUserSession._userName;
                                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                                    _fmData.LastVoucherSeries = _voucherSeries;
                                    _fmData.LastVoucherNo = voucherNo;
                                    _viewModel._headerData.PartyBalance = _viewModel._headerData.PartyBalance + _viewModel._footerData.Balance;

                                    if (sendSMS)
                                    {
                                        //send sms
                                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                                    }

                                }
                                else if (saveResult && !(voucherNo > 0))
                                {
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                                }
                            }
                        }
                    }
                }
            }
            return saveResult;
        }

        /// <summary>
        /// Saves through the e-invoice path and, only if that succeeds, prints with
        /// PrintMechanism(1). Unlike SaveTransactionProcessForEInv, it does not check editMode and
        /// does not clear the screen.
        /// </summary>
        private async Task<bool> PrintTransactionProcessForEInv()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = false;
            
            dgBodyRowEditEndingProcess(dgBody, null);
            if (_viewModel._headerData.Import == 0)
            {
                bool resultbool = await SaveMechanismForEInv();
                if (resultbool)
                {
                    result = PrintMechanism(1);
                }
            }

            return result;
        }

        /// <summary>
        /// Checks the company fields in a fixed order: GST, name, address, city, PIN, state code.
        /// The first one that fails shows its own warning and returns false. Only when all of them
        /// pass does VerifySellerDetails decide.
        /// </summary>
        private bool ValidationForEInvoiceBuyerAndSellerDetails(CompanyData compData)
        {
            if (!string.IsNullOrEmpty(compData.GST))
            {
                if (!string.IsNullOrEmpty(compData.CompanyName))
                {
                    if (!string.IsNullOrEmpty(compData.Address1))
                    {
                        if (!string.IsNullOrEmpty(compData.City))
                        {
                            if (!string.IsNullOrEmpty(compData.PIN))
                            {
                                int PINNumber = 0;

                                // The PIN must parse as an int. For example, "123456" passes and
                                // "12 3456" fails.
                                if (int.TryParse(compData.PIN, out PINNumber))
                                {
                                    if (!string.IsNullOrEmpty(compData.StateCode))
                                    {
                                        if (VerifySellerDetails())
                                            return true;
                                    }
                                    else
                                    {
                                        msh.MessageBox(MessageType.Warning, "Seller State Code is missing in company details.");
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(MessageType.Warning, "Seller PIN Code is invalid in company details.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "Seller PIN Code is missing in company details.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Seller Location(city) is missing in company details.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Seller Address1 is missing in company details.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Seller Legal Name(company name) is missing in company details.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Warning, "Seller GST No is missing in company details.");
            }
            return false;
        }

        #endregion

        #region ViewTransactionEInvoice

        /// <summary>
        /// Temporarily switches _fmData.MenuItemId so that EditProcess loads the voucher under the
        /// given menu, then restores it. After that it starts IRN generation and always returns
        /// true.
        /// </summary>
        public bool ViewTransactionEInv(int menuItemId, string transId, string vs, int vn)
        {
            int currentMID = _fmData.MenuItemId;
            _fmData.MenuItemId = menuItemId;


            EditProcess(vs,vn);
            _fmData.MenuItemId = currentMID;
            // The IRN task is not awaited, so this method returns before generation finishes.
            var task = GenerateIRN(transId, vs, vn);
            return true;
        }

        #endregion

        #region EWB

        /// <summary>
        /// Follows the same menu-swap and load order as ViewTransactionEInv, then starts e-way bill
        /// generation without awaiting it and always returns true.
        /// </summary>
        public bool ViewTransactionEWB(int menuItemId, string transId, string vs, int vn)
        {
            int currentMID = _fmData.MenuItemId;
            _fmData.MenuItemId = menuItemId;
            
            EditProcess(vs, vn);

            _fmData.MenuItemId = currentMID;
            var task = GenerateEWBFromReport(transId, vs, vn);
            return true;
        }

        #endregion

    }
}
