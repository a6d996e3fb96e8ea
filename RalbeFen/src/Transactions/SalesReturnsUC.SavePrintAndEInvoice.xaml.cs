using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using RalbeFen.Helpers;
using FensaLia;
using ZendaVan.LandevelDesigner.LandevelOtherTabs;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The sales return screen's fields and transaction commands: the data lives in
    /// SalesInvoicesViewModel; a voucher is saved through atSRetSave (as the e-invoice path does),
    /// updated through spXMLVoucherUpdateRawVersion, loaded by EditProcess and printed through
    /// NewPrintHelper, as the delivery return screen does.
    /// </summary>
    public partial class SalesReturnsUC : UserControl, ITransaction, ITransEInv, IComponentConnector, IStyleConnector
    {
        LandevelMenuItemData _fmData;
        public SalesInvoicesViewModel _viewModel;
        int voucherNo, editedVoucherNo;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ReportHelper rh;
        VoucherSeriesNoDisplayHelper vsd;
        TransCommonHelper tch;
        ListHelper lh;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        MSGHelper msh;
        SequenceHelper sh;
        ImportHelper ih;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sBConfigList;
        Dictionary<string, string> userRequiredBodyDict;

        // The view is built in code (SalesReturnsUC.Layout), so nothing connects through these.
        void IComponentConnector.Connect(int connectionId, object target) { }

        void IStyleConnector.Connect(int connectionId, object target) { }

        #region Save and update
        /// <summary>Saves a new voucher or updates the edited one; after a save the screen is cleared.</summary>
        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            dgBodyRowEditEndingProcess(dgBody, null);
            if (editMode)
            {
                int updated = Convert.ToInt32(UpdateMechanism(false));
                if (updated > 0)
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    RefreshTransaction();
                }
                return updated;
            }
            int result = _viewModel._headerData.Import == 0 ? Convert.ToInt32(SaveMechanism()) : 0;
            if (result > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
                _viewModel._transId = 0;
            }
            return result;
        }

        private bool SaveMechanism()
        {
            bool saveResult = false;
            if (ValidTransaction())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                XElement inputXEle = _viewModel._headerData.AgainstInvNo ? GetXElementForSaveForAgainstInvoice() : GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.atSRetSave.ToString(), inputXEle, TransType.SalRet.ToString());
                saveResult = int.TryParse(result, out voucherNo);
                if (saveResult && voucherNo > 0)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    new TransAuthHelper().SetAuthorizationStatus(_fmData.MenuItemId, _viewModel._transId, _viewModel._footerData.BillValue, _viewModel._footerData.Qty);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                }
                else
                {
                    saveResult = false;
                    msh.MessageBox(MessageType.Warning, "Please check the entered values.");
                }
            }
            return saveResult;
        }

        private bool UpdateMechanism(bool printMode)
        {
            bool returnValue = false;
            if (ValidTransaction())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.spVoucherEditInsertion.ToString());
                XElement dataElement = _viewModel._headerData.AgainstInvNo ? GetXElementForSaveForAgainstInvoice() : GetXElementForSave();
                string result = dch.GetResultFromDataBase(SPName.spXMLVoucherUpdateRawVersion.ToString(), dataElement, TransType.BTr.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    returnValue = true;
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    if (sendSMS)
                        new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
                }
            }
            return returnValue;
        }

        /// <summary>The voucher (left out on update), header, rows, pendings, ledger, stock, tax accounts, payments, bills adjustment, loyalty and summary.</summary>
        private XElement GetXElementForSave()
        {
            XElement xEleTrans = GetVoucherXElement();
            xEleTrans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(), _viewModel.GetPendingBalanceDataXElementForSalesReturns(),
                _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsForAT(), _viewModel.GetStockLedgerDataXElementRowWiseForInput(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetBodyTaxAccountsDataXElement(), _viewModel.GetPaymentsDataXElement(), _viewModel.GetBillsAdjustmentDataXElement(), _viewModel.GetSummaryDataXElement());
            if (LoginUserOptions.EnableRMA)
                xEleTrans.Add(_viewModel.GetProductRMADataXElementForSalesReturn());
            return xEleTrans;
        }

        /// <summary>As GetXElementForSave, with the rows, stock, tax accounts and loyalty points of a return against an invoice.</summary>
        private XElement GetXElementForSaveForAgainstInvoice()
        {
            XElement xEleTrans = GetVoucherXElement();
            xEleTrans.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWiseForSRAgainstInvoice(), _viewModel.GetPendingBalanceDataXElementForSalesReturns(),
                _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWiseForSalesReturnsAgainstInvoiceForAT(), _viewModel.GetStockLedgerDataXElementRowWiseSRAgainstForInput(),
                new VoucherDataHelper().GetChargesDeductionXElement(_fmData.MenuItemId, _viewModel._transId, _viewModel._chargesDeductionDataSource.ToList()),
                _viewModel.GetBodyTaxAccountsDataXElementForSRAgainstInvoice(), _viewModel.GetMultiCurrencyBodyDataXElementForSRAgainstInvoice(),
                _viewModel.GetLoyalityPointsXElementForSRAgainstInvoice(), _viewModel.GetRedemptionLoyalityPointsXElementForSRAgainstInvoice(), _viewModel.GetSummaryDataXElement());
            if (LoginUserOptions.EnableRMA)
                xEleTrans.Add(_viewModel.GetProductsBarcodeDataXElementRowWiseForSalesReturnAgainstInvoice());
            return xEleTrans;
        }

        private XElement GetVoucherXElement()
        {
            XElement xEleTrans = new XElement("Trans");
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            if (!editMode)
                xEleTrans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            return xEleTrans;
        }
        #endregion

        #region Print and reprint
        private void PrintDesignTransactionProcess()
        {
            NewPrintDesignHelper h = new NewPrintDesignHelper(_fmData.MenuItemId, ValdaVio.PrintMode.MultipleDesign.ToString());
            h.PrintDesignProcess(new SalesInvoicesHeaderData(null), new SalesInvoicesBodyData(), new SalesInvoicesSummaryData(null), ValdaVio.PrintMode.MultipleDesign.ToString());
        }

        /// <summary>A new voucher is printed after it saves; an edited one after it updates.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            dgBodyRowEditEndingProcess(dgBody, null);
            if (editMode)
            {
                if (UpdateMechanism(true))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    return PrintMechanism(1);
                }
                return false;
            }
            return SaveMechanism() && PrintMechanism(1);
        }

        private bool PrintMechanism(int printVariation)
        {
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            NewPrintHelper printHelper = new NewPrintHelper(_fmData.MenuItemId);
            // The blank entry row is neither printed nor counted.
            if (_viewModel._bodyDataSource.Count > 0)
                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._footerData.RowCount = _viewModel._bodyDataSource.Count;
            if (sendEmail)
            {
                printHelper._emailPrintHelper = true;
                printHelper._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                printHelper._toMailId = _viewModel._headerData.PartyEmail;
            }
            bool printResult = printHelper.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._footerData, true, printVariation);
            if (printResult)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                _viewModel.UpdateSummaryValues();
            }
            return printResult;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprint = new ReprintWindow(_fmData.MenuItemId);
            reprint.txtVoucherSeries.Focus();
            reprint.cwin.ShowDialog();
            if (reprint.cwin.OKClicked)
                ReprintMechanism(reprint.VoucherSeries, reprint.VoucherNo);
            return true;
        }

        /// <summary>The saved voucher is loaded as for an edit and printed as a reprint (variation 2).</summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries))
            {
                if (!string.IsNullOrEmpty(EditProcess(reprintVoucherSeries, reprintVoucherNo)))
                {
                    editMode = false;
                    reprintClicked = true;
                    _voucherSeries = reprintVoucherSeries;
                    voucherNo = reprintVoucherNo;
                    PrintMechanism(2);
                }
                RefreshTransaction();
            }
            else
                ReprintTransaction();
        }
        #endregion

        #region Configure, validate, clear
        private bool ConfigureTransactionProcess()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, new SalesReturnsUC(true));
            else
                ch.ConfigurationInTransactions(_fmData, new SalesReturnsUC(true), 1);
            return true;
        }

        /// <summary>Header, user-required header fields, body (against an invoice: its own check), user-required body fields, duplicates.</summary>
        private bool ValidTransactionProcess()
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Party == null || _viewModel._headerData.Location == null || _viewModel._headerData.StorageBin == null
                || _viewModel._headerData.Branch.Id <= 0 || _viewModel._headerData.Party.Id <= 0 || _viewModel._headerData.Location.Id <= 0 || _viewModel._headerData.StorageBin.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please enter the data in Header");
                return false;
            }
            if (!ch.DoUserRequiredHeaderValidation(wpHeader))
                return false;
            bool bodyValid = _viewModel._headerData.AgainstInvNo ? _viewModel.DoBodyTransactionValidationForAgainstInvoiceForSalesReturn(editMode) : _viewModel.DoBodyTransactionValidation();
            if (!bodyValid)
            {
                msh.MessageBox(MessageType.Information, "Please enter the data in Body");
                return false;
            }
            if (!ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count, userRequiredBodyDict))
                return false;
            if (!_viewModel.DoNotAllowDuplicateProductsInSales())
            {
                msh.MessageBox(MessageType.Information, "Duplicate Products exists in Body, please give another Products.");
                return false;
            }
            return true;
        }

        private void ClearingTheTransactionValues()
        {
            dpDate.ClearSelDate();
            dpDueDate.ClearSelDate();
            dpRefBillDate.ClearSelDate();
            dpLRDate.ClearSelDate();
            _viewModel.ClearingTextFields();
            ClearingBodyValues();
        }

        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (!editMode)
                ch.GotFocusToBodyDataGrid(dgBody);
        }
        #endregion

        #region Cancel, delete, view, manual voucher
        private void CancelMechanism()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked)
            {
                if (ne.VoucherNo > 0 && !string.IsNullOrEmpty(ne.VoucherSeries))
                {
                    if (ch.CheckForVoucherCancellation(ne.VoucherSeries, ne.VoucherNo, _fmData.MenuItemId))
                        CancelMechanism(ne.VoucherSeries, ne.VoucherNo);
                    else
                        msh.MessageBox(MessageType.Information, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(ne.VoucherSeries, ne.VoucherNo) + "' Already Cancelled");
                }
                else
                    CancelMechanism();
            }
        }

        private void CancelMechanism(string cancelVoucherSeries, int cancelVoucherNo)
        {
            int result = ch.TransactionsCancellationProcess(_fmData, cancelVoucherSeries, cancelVoucherNo, SPName.VwSalesInvoiceForCancellation.ToString());
            if (result == 3)
                CancelMechanism();
            else if (result == 1)
            {
                XElement cElement = ch.GetCancelledXelementForUpdate(_fmData, cancelVoucherSeries, cancelVoucherNo);
                if (cElement != null)
                    ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(cElement, SPName.UpdateTransactionStatus.ToString(), TransType.SalRet.ToString(), _fmData);
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow ne = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked)
                DeleteMechanism(ne.VoucherSeries, ne.VoucherNo);
        }

        /// <summary>A voucher whose products were used or that went out as an e-invoice is not deleted.</summary>
        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo > 0 && !string.IsNullOrEmpty(deleteVoucherSeries))
            {
                if (!ValidationForAccountingInputQtyEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete")
                    || !EInvValidationForAccountingSalesInvoiceEditAndDelete(deleteVoucherSeries, deleteVoucherNo, "delete"))
                    return;
                int result = ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.VwSalesInvoiceForCancellation.ToString());
                if (result == 3)
                    DeleteMechanism();
                else
                    RefreshTransaction();
            }
            else
                DeleteMechanism();
        }

        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow ne = new NewEditTransactionWindow(_fmData, "View Transaction");
            ne.txtVoucherNo.Focus();
            ne.cwin.ShowDialog();
            if (ne.cwin.OKClicked)
                ViewMechanism(ne.VoucherSeries, ne.VoucherNo);
            else
                RefreshTransaction();
        }

        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries))
            {
                string result = EditProcess(viewVoucherSeries, viewVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 2);
                if (!string.IsNullOrEmpty(result))
                {
                    editMode = false;
                    LoginUserSession._viewTransactionClicked = true;
                }
                else
                    RefreshTransaction();
            }
        }

        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            var mResult = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (mResult.saveClicked || mResult.printClicked)
            {
                _viewModel._headerData.VoucherNo = mResult.VoucherNo;
                voucherNo = mResult.VoucherNo;
                _voucherSeries = mResult.VoucherSeries;
                _viewModel._headerData.VoucherSeries = mResult.VoucherSeries;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (mResult.saveClicked)
                        SaveTransaction();
                    else
                        PrintTransaction();
                }
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
            return 1;
        }
        #endregion

        #region Edit and invoice fill
        private void ReassignPartyMstDataItemsSources()
        {
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            comboParty.ItemsSource = _viewModel.PartyList;
        }

        /// <summary>Rows loaded from pendings get their pending voucher, quantities and balance back.</summary>
        private void SetPendingDataForEdit()
        {
            foreach (SalesInvoicesBodyData item in _viewModel._bodyDataSource)
            {
                if (item.PendingId <= 0)
                    continue;
                XElement dataElement = new XElement("Voucher", new XElement("VoucherData", new XAttribute("PendingId", item.PendingId)));
                string result = dch.GetResultFromDataBase(SPName.spXmlPendingDetailsByPendingIdRawVersion.ToString(), dataElement, TransType.Pn.ToString());
                if (string.IsNullOrEmpty(result))
                    continue;
                foreach (XElement xe in XElement.Parse(result).Elements())
                {
                    item.PendingTypeId = Convert.ToInt32(xe.Attribute("PendingTypeId").Value);
                    item.PendingVNo = xe.Attribute("PendingVNo").Value;
                    if (xe.Attribute("PendingDate") != null)
                        item.PendingDate = xe.Attribute("PendingDate").Value;
                    item.PendingQty = Convert.ToDecimal(xe.Attribute("PendingValue").Value);
                    // The row's own quantity is added back: the stored setoff already holds it.
                    item.PendingBalanceQty = item.PendingQty - Convert.ToDecimal(xe.Attribute("PendingSetoffValue").Value) + item.QtyInBase;
                }
            }
        }

        /// <summary>The invoice's lookup: the sales invoice menu item it is read from and this return's.</summary>
        private string GetInvoiceNoData(string vs, int vno)
        {
            XElement xEle = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice)),
                new XAttribute("SRMenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", vs), new XAttribute("VN", vno)));
            return dch.GetResultFromDataBase(SPName.CommonInvNoDataFillForSorR.ToString(), xEle, TransType.Invoice.ToString());
        }

        /// <summary>The invoice's header and rows fill the return; an empty answer means no such invoice.</summary>
        private void DoInvNoFillMechanism(string voucherSeries_Inv, int voucherNo_Inv)
        {
            string xml = GetInvoiceNoData(voucherSeries_Inv, voucherNo_Inv);
            if (!string.IsNullOrEmpty(xml))
            {
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(xml), true, false);
                dgBody.ItemsSource = _viewModel._bodyDataSource;
                FillingInvoiceDetails();
            }
            else
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
        }

        /// <summary>The date and bill reference of the invoice named in InvNo ("series number").</summary>
        private void FillingInvoiceDetails()
        {
            if (string.IsNullOrEmpty(_viewModel._headerData.InvNo))
                return;
            string[] vSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._headerData.InvNo);
            int vNo;
            if (vSeries.Length < 2 || !int.TryParse(vSeries[1], out vNo))
                return;
            string result = GetInvoiceNoData(vSeries[0], vNo);
            if (string.IsNullOrEmpty(result))
                return;
            foreach (XElement header in XElement.Parse(result).Descendants("Header").Elements())
            {
                _viewModel._headerData.InvDate = Convert.ToDateTime(header.Attribute("Date").Value).ToShortDateString();
                if (header.Attribute("RefBillNo") != null)
                    _viewModel._headerData.InvRefBillNo = header.Attribute("RefBillNo").Value;
                if (header.Attribute("RefBillDate") != null)
                    _viewModel._headerData.InvRefBillDate = Convert.ToDateTime(header.Attribute("RefBillDate").Value).ToShortDateString();
            }
        }

        /// <summary>The barcode as sold from this bin (sales invoice to sales return), else an empty string.</summary>
        private string GettingValuesOfTheEnteredBarcodeForSalesReturn(string barcodeString, CommonMstData bin, TextBox txtSerialNo, List<SplitableBarcodeConfigurationData> spBConfigDataList)
        {
            XElement xele = new XElement("RMA", new XElement("RMAData",
                new XAttribute("BarcodeString", barcodeString),
                new XAttribute("BinId", bin.Id),
                new XElement("MenuItemIdData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.SalesInvoice))),
                new XElement("MenuItemIdData", new XAttribute("ReturnMenuItemId", _fmData.MenuItemId))));
            string barcodeDetails = LoginUserOptions.EnableSM
                ? dch.GetResultFromDataBase(SPName.GetBarcodeBalanceSM.ToString(), xele, TransType.GetBarcodeForSalesReturn.ToString())
                : dch.GetResultFromDataBase(SPName.GetBarcodeBalance.ToString(), xele, TransType.GetBarcodeForSalesReturn.ToString());
            if (!string.IsNullOrEmpty(barcodeDetails))
                return barcodeDetails;
            msh.MessageBox(MessageType.Warning, "Barcode invalid or sold.");
            txtSerialNo.Focus();
            txtSerialNo.SelectAll();
            return string.Empty;
        }
        #endregion

        #region E-invoice, e-way bill, loyalty
        /// <summary>The fiscal device's answer goes to the header when IsZRA is 1.</summary>
        private void FillESDResponseData(ESDJSNData data)
        {
            if (_viewModel._headerData.IsZRA.Equals(1) && data != null)
            {
                _viewModel._headerData.TerminalId = data.TerminalId;
                _viewModel._headerData.InvoiceCode = data.InvoiceCode;
                _viewModel._headerData.InvoiceNumber = data.InvoiceNumber;
                _viewModel._headerData.InvoiceFiscalCode = data.FiscalCode;
                _viewModel._headerData.InvoiceDate_Time = data.InvoiceTime;
                DateTime dt;
                if (DateTime.TryParseExact(data.InvoiceTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                {
                    _viewModel._headerData.InvoiceDate = dt.ToShortDateString();
                    _viewModel._headerData.InvoiceTime = dt.ToString("HH:mm");
                }
            }
        }

        private void btnEWaybill_Click(object sender, RoutedEventArgs e)
        {
            EWaybillButtonProcess();
        }

        /// <summary>The e-way bill details window; its answer marks the details as entered.</summary>
        private void EWaybillButtonProcess()
        {
            FEWaybillUC ewbUC = new FEWaybillUC(AssignEWaybillDetailsToDict());
            if (ewbUC.cwin.OKClicked)
            {
                AssignEWaybillDetailsFromDict(ewbUC._configData._headerData);
                _viewModel._headerData.IsEwaybillEntered = true;
            }
        }

        /// <summary>The e-way bill fields of the header, under the keys the details window reads.</summary>
        private Dictionary<string, object> AssignEWaybillDetailsToDict()
        {
            SalesInvoicesHeaderData h = _viewModel._headerData;
            return new Dictionary<string, object>
            {
                { "DispName", h.EWbDispName }, { "DispAddress1", h.EWbDispAddress1 }, { "DispAddress2", h.EWbDispAddress2 }, { "DispLocation", h.EWbDispLocation },
                { "DispPin", h.EWbDispPin }, { "DispStatecode", h.EWbDispStatecode }, { "ShipGSTIN", h.EWbShipGSTIN }, { "ShipLegalName", h.EWbShipLegalName },
                { "ShipTradeName", h.EWbShipTradeName }, { "ShipAddress1", h.EWbShipAddress1 }, { "ShipAddress2", h.EWbShipAddress2 }, { "ShipLocation", h.EWbShipLocation },
                { "ShipPin", h.EWbShipPin }, { "ShipStatecode", h.EWbShipStatecode }, { "TrpDocNo", h.EWbTrpDocNo }, { "TrpDocDate", h.EWbTrpDocDate },
                { "TrpId", h.EWbTrpId }, { "TrpName", h.EWbTrpName }, { "Distance", h.EWbDistance }, { "ModeOfTrp", h.EWbModeOfTrp },
                { "VehicleType", h.EWbVehicleType }, { "VehicleNo", h.EWbVehicleNo }
            };
        }

        private void AssignEWaybillDetailsFromDict(FTransDynamicData headerData)
        {
            SalesInvoicesHeaderData h = _viewModel._headerData;
            h.EWbDispName = headerData.GetStringTValue("DispName");
            h.EWbDispAddress1 = headerData.GetStringTValue("DispAddress1");
            h.EWbDispAddress2 = headerData.GetStringTValue("DispAddress2");
            h.EWbDispLocation = headerData.GetStringTValue("DispLocation");
            h.EWbDispPin = headerData.GetIntTValue("DispPin");
            h.EWbDispStatecode = headerData.GetCMDTValue("DispStatecode");
            h.EWbShipGSTIN = headerData.GetStringTValue("ShipGSTIN");
            h.EWbShipLegalName = headerData.GetStringTValue("ShipLegalName");
            h.EWbShipTradeName = headerData.GetStringTValue("ShipTradeName");
            h.EWbShipAddress1 = headerData.GetStringTValue("ShipAddress1");
            h.EWbShipAddress2 = headerData.GetStringTValue("ShipAddress2");
            h.EWbShipLocation = headerData.GetStringTValue("ShipLocation");
            h.EWbShipPin = headerData.GetIntTValue("ShipPin");
            h.EWbShipStatecode = headerData.GetCMDTValue("ShipStatecode");
            h.EWbTrpDocNo = headerData.GetStringTValue("TrpDocNo");
            h.EWbTrpDocDate = headerData.GetDateTimeTValue("TrpDocDate");
            h.EWbTrpId = headerData.GetStringTValue("TrpId");
            h.EWbTrpName = headerData.GetStringTValue("TrpName");
            h.EWbDistance = headerData.GetIntTValue("Distance");
            h.EWbModeOfTrp = headerData.GetCMDTValue("ModeOfTrp");
            h.EWbVehicleType = headerData.GetCMDTValue("VehicleType");
            h.EWbVehicleNo = headerData.GetStringTValue("VehicleNo");
        }

        /// <summary>The party and loyalty account of the card number in the header.</summary>
        private void GetCustomerLoyalityPointsInfo()
        {
            if (string.IsNullOrEmpty(_viewModel._headerData.CardNo))
                return;
            XElement xele = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.CardNo)));
            string res = dch.GetResultFromDataBase(SPName.LoyalityPoints_Pos_Sel.ToString(), xele, TransType.Selection.ToString());
            if (string.IsNullOrEmpty(res))
                return;
            foreach (XElement row in XElement.Parse(res).Elements())
            {
                CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(row.Attribute("MstId").Value);
                _viewModel._headerData.LoyalityAccount = lh.ValidateWithGivenIdAndList(mstData, _viewModel.LoyalityAccountList);
            }
        }

        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.CashBankLedger, _viewModel._headerData.Branch);
        }

        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

        #region Header handlers
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            string[] cpVNo = txtCopyVNo.Text.Trim().Split(' ');
            int voucherNo_Copy;
            if (cpVNo.Length < 2 || string.IsNullOrEmpty(cpVNo[0]) || !int.TryParse(cpVNo[1], out voucherNo_Copy))
            {
                msh.MessageBox(MessageType.Information, "Invalid Voucher Number.");
                return;
            }
            string copyData = ch.GetCopyVNoData(_fmData.MenuItemId, cpVNo[0], voucherNo_Copy);
            if (string.IsNullOrEmpty(copyData))
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No");
                return;
            }
            bool willClear = true;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (!editMode)
                    willClear = msh.MessageBox(MessageType.Information, "Do you want to clear the data?", "Yes", "No");
                else
                    editMode = false;
            }
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(copyData), willClear, false);
        }

        /// <summary>The header's discount rate goes to every row.</summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            decimal discRate;
            decimal.TryParse(txtDiscRate.Text, out discRate);
            foreach (SalesInvoicesBodyData row in _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0))
                row.DiscRate = discRate;
            _viewModel.UpdateFooterData();
            _viewModel.UpdateSummaryValues();
        }

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.LocationList = _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0
                ? ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id) : new List<CommonMstData>();
            comboLocation.ItemsSource = _viewModel.LocationList;
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(LoginUserOptions.ShowOnlyCustomersInSales ? new MstTypeGroup().CustomerAccountsWithCashBankODAccounts : new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Account, _viewModel._headerData.Branch);
                comboParty.ItemsSource = _viewModel.PartyList;
                _viewModel.ContraAccountList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.SalesReturnAccountsGroup, MasterType.Account, _viewModel._headerData.Branch);
                comboContraAccount.ItemsSource = _viewModel.ContraAccountList;
            }
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
            comboStorageBin.ItemsSource = _viewModel.StorageBinList;
        }

        /// <summary>The chosen party sets its alias (not while the alias sets the party).</summary>
        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isPartyAlias)
            {
                isParty = true;
                _viewModel._headerData.PartyAlias = ch.ComboBoxSelectionChangedPartyAlias(comboPartyAlias, _viewModel._headerData.Party, _viewModel.PartyAliasList, true);
                isParty = false;
            }
        }

        /// <summary>The chosen party alias selects its party (not while the party sets the alias).</summary>
        private void comboPartyAlias_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnableMasterAlias && !isParty)
            {
                isPartyAlias = true;
                _viewModel._headerData.Party = ch.ComboBoxSelectionChangedPartyAlias(comboParty, _viewModel._headerData.PartyAlias, _viewModel.PartyList, false);
                isPartyAlias = false;
            }
        }
        #endregion
    }
}
