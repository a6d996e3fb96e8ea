using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PrintMode = ValdaVio.PrintMode;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The point-of-sale returns' fields that the other pieces use (the menu item and the helpers
    /// the constructor makes) and its save, edit, view, print, cancel and delete, done as the
    /// point of sale (AccountingPosUC) does them with the view model's return sections: a return
    /// against an invoice number takes the header, products, ledger, stock ledger and loyalty
    /// sections built against that invoice.
    /// </summary>
    public partial class AccountingPOSReturnsUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        private ListHelper lh;
        private TrailVersionHelper tvh;
        private AccountBarcodeHelper abh;
        private ReportHelper rh;
        private SequenceHelper sh;
        private VoucherSeriesNoDisplayHelper vsd;
        private Dictionary<string, string> userRequiredBodyDict;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;

        private void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            else
                _viewModel.LocationList = new List<CommonMstData>();
            comboLocation.ItemsSource = _viewModel.LocationList;
        }

        private void comboLocation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
                _viewModel.StorageBinList = ch.GetStorageBinsExceptDamagedBins(_viewModel._headerData.Location.Id);
            else
                _viewModel.StorageBinList = new List<CommonMstData>();
        }

        private void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (LoginUserOptions.EnablePartyWiseDiscStructuresInSales && _viewModel._headerData.Party != null)
            {
                _viewModel.DiscStructureList = lh.GetPartyWiseDiscStructures(_viewModel._headerData.Party.Id);
                comboDiscStructure.ItemsSource = _viewModel.DiscStructureList;
            }
        }

        private void txtExchangeRate_LostFocus(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.ExchangeRate == 0)
                _viewModel._headerData.ExchangeRate = 1;
        }

        private void txtQty_GotFocus(object sender, RoutedEventArgs e)
        {
            txtQty.SelectAll();
        }

        private bool ValidTransactionProcess()
        {
            if (!_viewModel.TransactionValidForSaveForPOSReturns())
                msh.MessageBox(MessageType.Error, "Please enter Date, Branch, Location, Storage Bin, Party, Sales Account and Cash Account.");
            else if (_viewModel.DoUserDefinedRequiredValidation() && ch.DoUserRequiredHeaderValidation(wpHeader))
            {
                bool bodyValid = _viewModel._articlesData.AgainstInvNo ? _viewModel.DoBodyTransactionValidationForExcessAdv(editMode) : _viewModel.BodyValidation();
                if (!bodyValid)
                    msh.MessageBox(MessageType.Error, "Please enter valid Products and Qty (not above the invoice balance).");
                else if (ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict))
                    return _viewModel.ValidationForLoyalityAccount() && _viewModel.AmountValidation();
            }
            return false;
        }

        private int SaveTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool result = editMode ? UpdateMechanism() : SaveMechanism(false);
            if (result)
            {
                editMode = false;
                RefreshTransaction();
            }
            return Convert.ToInt32(result);
        }

        private bool SaveMechanism(bool printMode)
        {
            if (!ValidTransaction())
                return false;
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            string response = dch.GetResultFromDataBase(SPName.SpTranProcessing.ToString(), GetXElementForSave(), TransType.AccountingPOS.ToString());
            if (!int.TryParse(response, out voucherNo) || voucherNo <= 0)
                return false;
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            if (!printMode || !LoginUserOptions.DonotPromptSaveMessageWhilePrintingInSales)
                msh.MessageBox(MessageType.Normal, "Transaction saved successfully with VoucherNo " + _viewModel._summaryData.LastVno);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            if (sendSMS)
                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
            return true;
        }

        private bool UpdateMechanism()
        {
            if (!ValidTransaction())
                return false;
            ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SpTranProStoreData.ToString());
            string saveResult = dch.GetResultFromDataBase(SPName.SpTranProcessingForUpdate.ToString(), GetXElementForSave(), TransType.AccountingPOS.ToString());
            // The update procedure answers an empty text on success.
            if (!string.IsNullOrEmpty(saveResult))
                return false;
            _voucherSeries = editedVoucherSeries;
            voucherNo = editedVoucherNo;
            ch.RemoveBRSTransactionDetails(_viewModel._transId);
            _viewModel._transId = 0;
            if (!isReposting)
                msh.MessageBox(MessageType.Normal, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
            isReposting = false;
            return true;
        }

        private XElement GetXElementForSave()
        {
            bool againstInv = _viewModel._articlesData.AgainstInvNo;
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xele = new XElement("Trans");
            if (!editMode)
                xele.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xele.Add(againstInv ? _viewModel.GetHeaderDataXElementForPOSReturnsAgainstTransId() : _viewModel.GetHeaderDataXElementForPOSReturns(),
                againstInv ? _viewModel.GetProductsDataXElementRowWiseForPOSReturnsAgainstInvoice() : _viewModel.GetProductsDataXElementRowWiseForPOSReturns(),
                _viewModel.GetPendingBalanceDataXElementForRetailPOSReturns(),
                againstInv ? _viewModel.GetLedgerDataXElementRowWiseForPOSReturnsAgainstInvoiceForAT() : _viewModel.GetLedgerDataXElementRowWiseForPOSReturns(),
                againstInv ? _viewModel.GetStockLedgerDataXElementRowWiseForPOSReturnsAgainstForInput() : _viewModel.GetStockLedgerDataXElementRowWiseForPOSReturns(),
                _viewModel.GetStockValuationDataXElementRowWise(),
                _viewModel.GetSummaryDataXElement(),
                _viewModel.GetCollectionDataXElementforPOSReturn(),
                _viewModel.GetBodyTaxAccountsDataXElement(),
                againstInv ? _viewModel.GetLoyalityPointsXElementForPOSRtAgainstInvoice() : _viewModel.GetLoyalityPointsXElement(),
                againstInv ? _viewModel.GetRedemptionLoyalityPointsXElementForPOSRtAgainstInvoice() : _viewModel.GetRedemptionLoyalityPointsXElement());
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.AllowBarcodesInAccountingSales)
                    xele.Add(againstInv ? _viewModel.GetSMProductsBarcodeDataXElementRowWiseForPOSReturnsAgainstInVoice() : _viewModel.GetSMProductsBarcodeDataXElementRowWiseForPOSReturns());
                else
                    xele.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForPOSReturns());
            }
            return xele;
        }

        private void EditTransactionProcess()
        {
            NewEditTransactionWindow editWindow = new NewEditTransactionWindow(_fmData);
            editWindow.txtVoucherNo.Focus();
            editWindow.cwin.ShowDialog();
            if (editWindow.cwin.OKClicked)
                EditMechanism(editWindow.VoucherSeries, editWindow.VoucherNo);
        }

        /// <summary>
        /// A voucher that is valid for this menu, not cancelled and with no pendings executed
        /// against it is loaded for editing; else the linked transactions are shown.
        /// </summary>
        private void EditMechanism(string editVoucherSeries, int editVoucherNo)
        {
            if (editVoucherNo <= 0 || string.IsNullOrEmpty(editVoucherSeries))
                return;
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(editVoucherSeries, editVoucherNo);
            if (!ch.GivenIdIsValidAgainstInvoice(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Info, "Please enter valid Voucher No");
            else if (!ch.CheckForVoucherCancellation(editVoucherSeries, editVoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Info, "Transaction '" + voucherSeriesNo + "' is Cancelled");
            else if (ch.CheckPendingsExecuted(editVoucherSeries, editVoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(voucherSeriesNo, true, _fmData.MenuItemId);
            else if (ch.GenerateOTPForDeletionOrEditionProcess(editVoucherSeries, editVoucherNo, _fmData, false, _viewModel._headerData, _viewModel._summaryData))
                DoEditMechanism(editVoucherSeries, editVoucherNo);
        }

        /// <summary>Loads the saved voucher into the screen in edit mode; empty when none is found.</summary>
        private string DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            XElement inputDT = new XElement("Voucher", new XElement("VoucherData", new XAttribute("POSReturnMenuItemId", _fmData.MenuItemId), new XAttribute("VS", voucherSeries_Edit), new XAttribute("VN", voucherNo_Edit), new XAttribute("MenuItemId", _fmData.MenuItemId)));
            string result = dch.GetResultFromDataBase(SPName.spFSGetVoucherForEdit.ToString(), inputDT, TransType.spFSGetVoucher_Accounting.ToString());
            if (string.IsNullOrEmpty(result))
            {
                msh.MessageBox(MessageType.Info, "Please enter valid Voucher No");
                return string.Empty;
            }
            _viewModel.ClearingTheTransactionValues();
            XElement userDetails = XElement.Parse(result);
            editMode = true;
            _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForPOS(userDetails, editMode);
            editedVoucherNo = voucherNo_Edit;
            _viewModel._summaryData.LastVno = userDetails.Element("Voucher").Attribute("VoucherNo").Value;
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 1);
            editedVoucherSeries = vsd.GetVoucherSeriesAndVoucherNoBySpliting(_viewModel._summaryData.LastVno)[0];
            _viewModel.UpdateSummaryData();
            return result;
        }

        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow objWin = new NewEditTransactionWindow(_fmData, "View Transaction");
            objWin.txtVoucherNo.Focus();
            objWin.cwin.ShowDialog();
            if (objWin.cwin.OKClicked)
                ViewMechanism(objWin.VoucherSeries, objWin.VoucherNo);
        }

        /// <summary>The voucher is loaded read-only: edit mode stays off.</summary>
        private void ViewMechanism(string viewVoucherSeries, int viewVoucherNo)
        {
            if (viewVoucherNo > 0 && !string.IsNullOrEmpty(viewVoucherSeries) && !string.IsNullOrEmpty(DoEditMechanism(viewVoucherSeries, viewVoucherNo)))
            {
                vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 2);
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
        }

        private void PrintDesignTransactionProcess()
        {
            List<PrintingDataObjects> pdoList = new List<PrintingDataObjects>();
            pdoList.Add(new PrintingDataObjects() { Name = "POS", Obj = new AccountingPOSBodyData(_viewModel) });
            new NewPrintDesignHelper(_fmData.MenuItemId).PrintDesignProcess(new AccountingPOSHeaderData(_viewModel), pdoList,
                new AccountingPOSSummaryData(_viewModel), PrintMode.Generate.ToString());
        }

        /// <summary>Saves a new return (or updates an edited one), then prints it.</summary>
        private bool PrintTransactionProcess()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved = editMode ? UpdateMechanism() : SaveMechanism(true);
            if (!saved)
                return false;
            editMode = false;
            return PrintMechanism(1);
        }

        private bool PrintMechanism(int printVariation)
        {
            List<PrintingDataObjects> pdoList = new List<PrintingDataObjects>();
            pdoList.Add(new PrintingDataObjects() { Name = "POS", ObjList = _viewModel._bodyDataSource });
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;
            NewPrintHelper pph = new NewPrintHelper(_fmData.MenuItemId);
            if (sendEmail)
            {
                pph._emailPrintHelper = true;
                pph._emailVoucherNo = _viewModel._headerData.VoucherSeriesNo;
                pph._toMailId = _viewModel._headerData.PartyEmail;
            }
            bool printStatus = pph.PrintProcess(_viewModel._headerData, pdoList, _viewModel._summaryData, true, printVariation);
            if (printStatus)
                RefreshTransaction();
            return printStatus;
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked)
                ReprintMechanism(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
            return true;
        }

        /// <summary>Loads the saved return and prints it as a duplicate.</summary>
        private void ReprintMechanism(string reprintVoucherSeries, int reprintVoucherNo)
        {
            if (reprintVoucherNo > 0 && !string.IsNullOrEmpty(reprintVoucherSeries) && !string.IsNullOrEmpty(DoEditMechanism(reprintVoucherSeries, reprintVoucherNo)))
            {
                editMode = false;
                reprintClicked = true;
                _voucherSeries = reprintVoucherSeries;
                voucherNo = reprintVoucherNo;
                _viewModel._headerData.DuplicateCopy = "Duplicate";
                PrintMechanism(2);
                reprintClicked = false;
            }
        }

        private bool ConfigureTransactionProcess()
        {
            return new ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        private void ClearTransactionProcess()
        {
            editMode = false;
            _viewModel.ClearingTheTransactionValues();
            _viewModel.UpdateSummaryData();
            _viewModel._summaryData.LastVno = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._summaryData.LastVno, 0);
        }

        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
                ClearTransactionProcess();
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData mvnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if ((mvnd.saveClicked || mvnd.printClicked) && mvnd.VoucherNo > 0)
            {
                voucherNo = mvnd.VoucherNo;
                _voucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.VoucherNo = mvnd.VoucherNo;
                _viewModel._headerData.VoucherSeries = mvnd.VoucherSeries;
                _viewModel._headerData.ManualVoucher = 1;
                if (mvnd.saveClicked)
                    SaveTransaction();
                else
                    PrintTransaction();
            }
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            return 1;
        }

        private void CancelMechanism()
        {
            NewEditTransactionWindow cancelWindow = new NewEditTransactionWindow(_fmData, "Cancel Transaction");
            cancelWindow.txtVoucherNo.Focus();
            cancelWindow.cwin.ShowDialog();
            if (!cancelWindow.cwin.OKClicked || cancelWindow.VoucherNo <= 0 || string.IsNullOrEmpty(cancelWindow.VoucherSeries))
                return;
            string voucherSeriesNo = vsd.GetVoucherSeriesNoWithCharacter(cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
            if (!ch.CheckForVoucherCancellation(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId))
                msh.MessageBox(MessageType.Error, "Transaction '" + voucherSeriesNo + "' Already Cancelled");
            else if (!ch.GivenIdIsValidAgainstInvoice(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId)
                || ch.CheckPendingsExecuted(cancelWindow.VoucherSeries, cancelWindow.VoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(voucherSeriesNo, false, _fmData.MenuItemId);
            else if (ch.TransactionsCancellationProcess(_fmData, cancelWindow.VoucherSeries, cancelWindow.VoucherNo, SPName.DelBarcodeQtyDetails.ToString()) == (int)ResultFlage.Success)
            {
                XElement xEleCancelledStatus = ch.GetCancelledXelementForUpdate(_fmData, cancelWindow.VoucherSeries, cancelWindow.VoucherNo);
                if (xEleCancelledStatus != null)
                    ch.GetCancelVoucherDataInsertionAndVoucherStatusUpdation(xEleCancelledStatus, SPName.InsCancelVouchers.ToString(), TransType.CancelVoucher.ToString(), _fmData);
            }
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow deleteWindow = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsString, _fmData);
            deleteWindow.txtVoucherNo.Focus();
            deleteWindow.cwin.ShowDialog();
            if (deleteWindow.cwin.OKClicked)
                DeleteMechanism(deleteWindow.VoucherSeries, deleteWindow.VoucherNo);
        }

        private void DeleteMechanism(string deleteVoucherSeries, int deleteVoucherNo)
        {
            if (deleteVoucherNo <= 0 || string.IsNullOrEmpty(deleteVoucherSeries))
                return;
            if (!ch.GivenIdIsValidAgainstInvoice(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId)
                || ch.CheckPendingsExecuted(deleteVoucherSeries, deleteVoucherNo, _fmData.MenuItemId) != 0)
                new GetLinkedTransactionWindowUC(vsd.GetVoucherSeriesNoWithCharacter(deleteVoucherSeries, deleteVoucherNo), false, _fmData.MenuItemId);
            else if (ch.TransactionsDeletionProcessForAccounting(_fmData, deleteVoucherSeries, deleteVoucherNo, SPName.DelBarcodeQtyDetails.ToString()) != (int)ResultFlage.VoucherDeleted)
                RefreshTransaction();
        }
    }
}
