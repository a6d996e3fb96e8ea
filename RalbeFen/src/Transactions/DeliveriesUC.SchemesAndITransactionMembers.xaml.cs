using PrivoLia;
using PrivoLia.Helpers;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using SchemeOffersTypes = TalleTor.LandevelEnums.SchemeOffersTypes;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The deliveries screen's fields, loading, save and transaction commands that no other piece
    /// holds. The data lives in SalesInvoicesViewModel; a new voucher is saved as the import saves
    /// each of its vouchers (spACPRT_FinTransMaster_Insert), with the header of the screen; its rows
    /// raise pendings of the Deliveries type, as the invoice screens read them (a choice: the
    /// import's rows raise PendingType.NA).
    /// </summary>
    public partial class DeliveriesUC
    {
        /// <summary>The result codes of ConfigurationHelper's cancellation and deletion.</summary>
        enum Indicator { Created = 1, Error = 3 }

        private LandevelMenuItemData _fmData;
        public SalesInvoicesViewModel _viewModel;
        int voucherNo = 0, editedVoucherNo = 0;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        ImportHelper ih;
        TrailVersionHelper tvh;
        AccountBarcodeHelper abh;
        SequenceHelper sh;
        MSGHelper msh;
        VoucherSeriesNoDisplayHelper vsd;
        SchemesAndOffersHelper SOH;
        TransCommonHelper tch;
        List<XElement> checkWithDBConfigList;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        Dictionary<string, string> userRequiredBodyDict;
        List<XElement> soFreeProXEleList;
        AccPOSSchemesAndOffersFreeProductUC freePrUC;
        BarcodeWindowForSales uc;
        CustomWindow cwin, win;

        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            if (LoginUserSession.editTransactionFromReport && !editTransactionFromReport)
            {
                DoEditMechanism(LoginUserSession.voucherSeries, LoginUserSession.voucherNo);
                ch.ControlFocusApplying(wpHeader);
                editTransactionFromReport = true;
            }
            List<string> loadingstatus = new ReportHelper().ScreenLoadingFromReport(_fmData);
            if (loadingstatus != null && loadingstatus.Count > 2)
            {
                if (loadingstatus[2] == "Edit")
                    EditMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                else if (loadingstatus[2] == "View")
                {
                    ViewMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                    new ReportHelper().HideSaveAndEditTransactionOnView(this);
                }
                else if (loadingstatus[2] == "Print")
                    ReprintMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
                else if (loadingstatus[2] == "Delete")
                    DeleteMechanism(loadingstatus[0], Convert.ToInt32(loadingstatus[1]));
            }
        }

        /// <summary>The header panel's height steps with the number of visible header fields.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 18) wpHeader.MaxHeight = 260;
            else if (visibleColumnCount > 15) wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 12) wpHeader.MaxHeight = 190;
            else if (visibleColumnCount > 9) wpHeader.MaxHeight = 150;
        }

        /// <summary>
        /// The free product schemes of the header date, and the discount, combo and quantity based
        /// discount schemes the view model applies, as the point of sale reads them.
        /// </summary>
        private void GetSchemesData()
        {
            if (!LoginUserOptions.EnableProductWiseSchemes)
                return;
            string schemeData = dch.GetResultFromDataBase(SPName.FSP_FillPurchaseSchemes.ToString(), GetSchemeInputXele(SchemeOffersTypes.BuyWithAccessAndFP), TransType.TranscationSchemesData.ToString());
            if (!string.IsNullOrEmpty(schemeData))
                soFreeProXEleList.AddRange(XElement.Parse(schemeData).Elements());
            _viewModel.discSchemeData = dch.GetResultFromDataBase(SPName.FSP_FillPurchaseSchemes.ToString(), GetSchemeInputXele(SchemeOffersTypes.Discount), TransType.TranscationSchemesData.ToString());
            _viewModel.comboSchemeDataNew = dch.GetResultFromDataBase(SPName.FSP_FillPurchaseSchemes.ToString(), GetSchemeInputXele(SchemeOffersTypes.BuyAndGetQty), TransType.TranscationSchemesData.ToString());
            _viewModel.qtyBaseDiscSchemeData = dch.GetResultFromDataBase(SPName.FSP_FillPurchaseSchemes.ToString(), GetSchemeInputXele(SchemeOffersTypes.QunatityBasedDiscount), TransType.TranscationSchemesData.ToString());
        }

        private XElement GetSchemeInputXele(SchemeOffersTypes sType)
        {
            return new XElement("Scheme", new XElement("SchemeData",
                new XAttribute("Date", _viewModel._headerData.DateAsyyyyMMdd),
                new XAttribute("SchemeType", Convert.ToInt32(sType))));
        }

        /// <summary>
        /// Looks for free product schemes of the header branch that the product (or its barcode)
        /// reaches with the quantity entered plus the paid lines already in the body, and opens the
        /// free products window as the point of sale does. Returns false only when a scheme applies
        /// and the window was neither accepted nor passed by authentication; isFree is true when
        /// the free products were taken, reason holds the authentication's reason.
        /// </summary>
        private bool ApplySchemesAndOffersForFreeProducts(long productId, decimal qty, out bool isFree, string barcode, out string reason)
        {
            reason = string.Empty;
            isFree = false;
            if (!LoginUserOptions.EnableProductWiseSchemes || soFreeProXEleList == null || soFreeProXEleList.Count == 0)
                return true;
            barcode = barcode ?? string.Empty;
            var sofpList = new List<XElement>();
            foreach (var xEle in soFreeProXEleList.Elements())
            {
                bool isAllBranches = xEle.Attribute("SelectAll") != null && xEle.Attribute("SelectAll").Value == "1";
                foreach (var subEle in xEle.Elements())
                {
                    if (!isAllBranches)
                        isAllBranches = SOH.BranchValidationForSchemesAndOffers(xEle, subEle, _viewModel._headerData.Branch.Id);
                    if (!isAllBranches || subEle.Attribute("ProductId") == null || subEle.Attribute("FreeProduct") == null || subEle.Attribute("Qty") == null
                        || Convert.ToInt64(subEle.Attribute("ProductId").Value) != productId)
                        continue;
                    bool barcodeWise = subEle.Attribute("IsBarcodeWise") != null && subEle.Attribute("IsBarcodeWise").Value == "1" && subEle.Attribute("EANCode") != null;
                    if (barcodeWise && !subEle.Attribute("EANCode").Value.ToLower().Equals(barcode.ToLower()))
                        continue;
                    decimal bodyQty = _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id.Equals(productId) && !x.FreeQtyGiven
                        && (!barcodeWise || (x.Barcode ?? string.Empty).ToLower().Equals(barcode.ToLower()))).Sum(x => x.Qty);
                    if (qty + bodyQty >= Convert.ToDecimal(subEle.Attribute("Qty").Value))
                        sofpList.Add(subEle);
                }
            }
            if (sofpList.Count == 0)
                return true;
            freePrUC = new AccPOSSchemesAndOffersFreeProductUC(sofpList, _viewModel, qty);
            freePrUC.txtBarcode.Focus();
            if (freePrUC._giftDataSource.Sum(x => x.EligFreeQty) <= 0)
                return true;
            freePrUC.cwin.ShowDialog();
            if (freePrUC._okClicked && freePrUC.validClick)
            {
                isFree = true;
                return true;
            }
            if (freePrUC.cwin.OKClicked && freePrUC.validClick)
            {
                SchemesAndAuthenticationUC auc = new SchemesAndAuthenticationUC();
                auc.tbUserName.Focus();
                auc.win.ShowDialog();
                if (auc.win.OKClicked && auc.isValid)
                {
                    reason = auc._data.Reason;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the free products chosen in the free products window as free lines (given by the
        /// scheme's product); addNewRow appends the empty entry row after them.
        /// </summary>
        private void FillingFreeProductsDataToBody(bool addNewRow)
        {
            var lastRow = _viewModel._bodyDataSource.LastOrDefault();
            if (lastRow != null && (lastRow.Product == null || lastRow.Product.Id == 0))
                _viewModel._bodyDataSource.Remove(lastRow);
            foreach (var item in freePrUC._giftDataSource.Where(x => x.Select == 1 && x.Product != null && x.Product.Id > 0))
            {
                var data = new SalesInvoicesBodyData(_viewModel);
                data.Barcode = item.Barcode;
                data.Product = item.Product;
                data.Unit = item.Unit;
                data.Qty = item.Qty;
                data.FreeQtyGiven = true;
                data.ByProduct = item.FreeProduct;
                data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, data.Product);
                _viewModel._bodyDataSource.Add(data);
            }
            if (addNewRow)
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Saves a new voucher (import: one voucher per group of rows). Returns 1 when it was saved.
        /// </summary>
        private int TransSaveProcess(bool printMode)
        {
            if (_viewModel._headerData.Import == 1)
                return Convert.ToInt32(ImportSaveProcess(printMode));
            if (!ValidTransaction())
                return 0;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
            string trans = dch.GetResultFromDataBase(SPName.spACPRT_FinTransMaster_Insert.ToString(), GetXElementForSave(), TransType.Save.ToString());
            if (!int.TryParse(trans, out voucherNo) || voucherNo <= 0)
            {
                msh.MessageBox(MessageType.ErrorOption, "Please check the entered values.");
                return 0;
            }
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            if (_viewModel._documentAttachmentsData != null)
                new ConfigHelperForTrans().DocumentAttachmentDataSaving(_viewModel._documentAttachmentsData);
            if (!printMode)
            {
                msh.MessageBox(MessageType.OkOption, "Transaction '" + _viewModel._headerData.LastVNo + "' saved successfully.");
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                RefreshTransaction();
            }
            if (sendSMS)
                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._footerData);
            return 1;
        }

        /// <summary>The voucher of the screen: the header's series and fields, and every filled row.</summary>
        private XElement GetXElementForSave()
        {
            var rows = _viewModel._bodyDataSource.Where(x => x.Product != null && x.Product.Id > 0).ToList();
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement transXElement = new XElement("Trans");
            if (!editMode)
                transXElement.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            transXElement.Add(_viewModel.GetHeaderDataXElementForDeliveries(),
                _viewModel.GetProductsDataXElementRowWise(),
                _viewModel.GetPendingDataXElement(TalleTor.LandevelEnums.PendingType.Deliveries),
                _viewModel.GetPendingSetoffDataXElement(),
                _viewModel.GetStockLedgerDataXElementRowWiseForDeliveries(rows),
                _viewModel.GetSummaryDataXElement(),
                _viewModel.GetAcceptedRejectedInfoDataXElement());
            if (LoginUserOptions.EnableRMA)
            {
                if (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode)
                    transXElement.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForMultiBarcodesInDeliveries());
                else
                    transXElement.Add(_viewModel.GetProductsBarcodeSalesDataXElementRowWiseForDeliveries());
            }
            return transXElement;
        }

        /// <summary>A printed delivery marked to go on to an invoice (DTEI) opens the sales invoice screen.</summary>
        private void OptionWiseRedirectToSalesInvoices(int dteiOption)
        {
            if (dteiOption == 1)
                new MainWindowPanelHelper().AssignScreenToContentPanel(Convert.ToInt32(MenuItemId.SalesInvoice));
        }

        private void comboVoucherSeries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void comboModeOperandOpeStock_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        #region ITransaction Members

        public int TransID { get; set; }

        public string TransName { get; set; }

        public int SaveTransaction()
        {
            if (editMode)
                return TransUpdateProcess(false);
            return TransSaveProcess(false);
        }

        public void EditTransaction()
        {
            EditTransactionProcess();
        }

        public void PrintDesignTransaction()
        {
            PrintDesignTransactionProcess();
        }

        public bool PrintTransaction()
        {
            return PrintTransactionProcess();
        }

        public bool ReprintTransaction()
        {
            return ReprintTransactionProcess();
        }

        public bool ConfigureTransaction()
        {
            return ConfigureTransactionProcess();
        }

        public bool ValidTransaction()
        {
            return ValidTransactionProcess();
        }

        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        public int CancelTransaction()
        {
            CancelMechanism();
            return 1;
        }

        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        public int ImportTransaction()
        {
            ImportFromExcelProcess();
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction((MenuItemId)_fmData.MenuItemId, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
            ViewTransactionProcess();
        }

        public int ManualVoucherTransaction()
        {
            return ManualVoucherTransactionProcess();
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        #region ITransEInv Members

        /// <summary>A delivery raises no e-invoice or e-way bill here: the voucher is opened for the caller's menu item.</summary>
        public bool ViewTransactionEInv(int menuItemId, string transId, string vs, int vn)
        {
            int saveId = _fmData.MenuItemId; _fmData.MenuItemId = menuItemId;
            EditProcess(vs, vn); _fmData.MenuItemId = saveId;
            return true;
        }

        public bool ViewTransactionEWB(int menuItemId, string transId, string vs, int vn)
        {
            return ViewTransactionEInv(menuItemId, transId, vs, vn);
        }

        #endregion
    }
}
