using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using RalbeFen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket point of sale's fields that the other pieces use (the menu item, the
    /// helpers PrepareConstructorObjects1 makes, the edit and print flags), its constructor from a
    /// menu entry, the handlers its view wires and its save, done as the point of sale
    /// (AccountingPosUC) saves with the view model's sections. The keyboard pop-up of the header
    /// fields follows the barcode and short-name boxes (EnableKeyboardInSM).
    /// </summary>
    public partial class AccountingPOSAdvancedUC : UserControl
    {
        private LandevelMenuItemData _fmData;
        private int menuItemId;
        private MSGHelper msh = new MSGHelper();
        private ConfigurationHelper ch;
        private ListHelper lh;
        private ImportHelper ih;
        private DataConnHelper dch;
        private SMTransactionHelper sth;
        private SuperMarketHelper smh;
        private MasterPropertiesHelper mph;
        private PoleDisplayHelper pdh;
        private VoucherSeriesNoDisplayHelper vdh;
        private AccountBarcodeHelper abh;
        private ResourceDictionary myStyle;
        private List<SplitableBarcodeConfigurationData> sbConfigList;
        private Dictionary<string, string> userRequiredBodyDict;
        private List<CommonMstData> ProductsList;
        private XElement poleDisplayXEle;
        private string SerialPort;
        private string discSchemeData;
        private CustomWindow cwin;
        private string _voucherSeries = string.Empty;
        private string editedVoucherSeries = string.Empty;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;
        private bool editMode, isReposting, sendSMS, sendEmail, isCtrlKeyDown, imageVisible, editDone, deleteDone, reprintDone;

        /// <summary>The screen of a menu entry: the view first, then the helpers and the view model.</summary>
        public AccountingPOSAdvancedUC(LandevelMenuItemData fmData)
            : this()
        {
            _fmData = fmData;
            PrepareConstructorObjects1();
        }

        private void AccountingPOSAdvancedUC_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocusToBarcode();
        }

        /// <summary>Ctrl is remembered while held: the body grid's paste and cut keys read it.</summary>
        private void AccountingPOSAdvancedUC_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = true;
        }

        private void AccountingPOSAdvancedUC_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                isCtrlKeyDown = false;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void txtBarcode_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                    BarcodeAddingProcess();
                else if (e.Key != Key.Tab)
                {
                    msh.MessageBox(MessageType.Message, "Branch && Barcode is Required.", true);
                    SetFocusToBarcode();
                }
            }
        }

        private void comboParty_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(false, true, false, lblParty.Text, _viewModel.PartyList, null);
                popUp.cwin.ShowDialog();
                if (popUp.cwin.OKClicked && popUp._headerData.ShortDesc != null && popUp._headerData.ShortDesc.Id > 0)
                    _viewModel._headerData.Party = popUp._headerData.ShortDesc;
            }
        }

        private void comboRoundoffType_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(false, false, true, lblRoundoffType.Text, null, _viewModel.roundoffTypeList);
                popUp.cwin.ShowDialog();
                MstType roundoffType = popUp.txtMstType.SelectedItem as MstType;
                if (popUp.cwin.OKClicked && roundoffType != null)
                    _viewModel._summaryData.RoundoffType = roundoffType;
            }
        }

        private void txtBillDiscRate_GotFocus(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableKeyboardInSM)
            {
                GetSMSStatusUC popUp = new GetSMSStatusUC(true, false, false, lblBillDiscRate.Text, null, null);
                popUp.cwin.ShowDialog();
                decimal rate;
                if (popUp.cwin.OKClicked && decimal.TryParse(popUp.txtResult.Text, out rate))
                    _viewModel._summaryData.BillDiscRate = rate;
            }
        }

        /// <summary>The customer's details (mobile, email, address, card) for the name entered.</summary>
        private void GetCustomerDetails()
        {
            new SMCustomerInfoUC(_viewModel);
            SetFocusToBarcode();
        }

        private void btnTender_Click(object sender, RoutedEventArgs e)
        {
            new ShowTenderWindowAfterSaveUC(_viewModel._summaryData).cwin.ShowDialog();
            SetFocusToBarcode();
        }

        /// <summary>Schemes are applied before saving, as for printing.</summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            ApplySchemes();
            if (TransSaveProcess())
                RefreshTransaction();
            SetFocusToBarcode();
        }

        /// <summary>Combo batches first, then the free-quantity offers, then the quantity discounts.</summary>
        private void ApplySchemes()
        {
            SetComboSchemesNew();
            SetNormalSchemesNew();
            SetDiscSchemesNew();
            _viewModel.UpdateSummaryData();
        }

        /// <summary>
        /// The combo batches whose every product is on the bill in at least the batch's quantity.
        /// </summary>
        private List<int> GetValidBatches(XElement xDocument)
        {
            return xDocument.Elements().Where(x => x.Attribute("Batch") != null).GroupBy(x => Convert.ToInt32(x.Attribute("Batch").Value))
                .Where(batch => batch.All(x => _viewModel._bodyDataSource.Where(b => b.Product.Id.Equals(Convert.ToInt64(x.Attribute("ProductId").Value))).Sum(b => b.Qty) >= Convert.ToDecimal(x.Attribute("Qty").Value)))
                .Select(batch => batch.Key).ToList();
        }

        /// <summary>
        /// The header fields that the supermarket bill does not show, hidden whatever the
        /// configuration set (as the retail point of sale does).
        /// </summary>
        private void UnHideHeaderFeilds()
        {
            foreach (FrameworkElement sp in new FrameworkElement[] { spAgent, spBillDiscRate, spBranch, spCardAccount, spCashAccount, spCouponAccount, spCurrency, spExchangeRate, spExchangeRateType, spHeaderExecutive, spIsCreditBill, spLCI, spLocation, spLoyalityAccount, spParty, spPriceList, spRoundoffType, spSalesAccount, spStorageBin, spTaxClass, spTransporter, spVoucherType })
                sp.Visibility = Visibility.Collapsed;
        }

        /// <summary>The header's height by the number of header fields shown.</summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
                wpHeader.MaxHeight = 220;
            else if (visibleColumnCount > 16 && visibleColumnCount < 21)
                wpHeader.MaxHeight = 190;
            else if (visibleColumnCount < 17)
                wpHeader.MaxHeight = 150;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vdh.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            txtLastVNo.Foreground = System.Windows.Media.Brushes.Black;
        }

        private bool TransactionValidation()
        {
            string message = null;
            if (!_viewModel.TransactionValidForSave() || !ch.DoUserRequiredHeaderValidation(wpHeader))
                message = "Please enter the required Fields in Header.";
            else if (!_viewModel.BodyValidation() || !ch.DoUserRequiredBodyValidation(dgBody, _viewModel._bodyDataSource, _viewModel._bodyDataSource.Count + 1, userRequiredBodyDict))
                message = "Please enter required fields in Body or fix the errors in Body";
            else if (!_viewModel.BillValueValidation() || !_viewModel.BillValueValidationForExchangeAmount())
                message = "Bill value should be greater than zero and not less than the exchange amount.";
            else if (_viewModel.ValidationForLoyalityAccount() && _viewModel.CollectionValidationForPOS())
                return true;
            if (message != null)
                msh.MessageBox(MessageType.Critical_Warning, message);
            return false;
        }

        /// <summary>
        /// A new bill is saved and numbered; an edited one is stored first and then updated (an
        /// empty answer is success). The last voucher is shown again after either.
        /// </summary>
        private bool TransSaveProcess()
        {
            if (!TransactionValidation())
                return false;
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            if (!editMode)
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string response = dch.GetResultFromDataBase(SPName.SpTranProcessing.ToString(), GetXElementForSave(), TransType.AccountingPOS.ToString());
                if (!int.TryParse(response, out voucherNo) || voucherNo <= 0)
                {
                    msh.MessageBox(MessageType.Check_Warning, "Please check the entered values.");
                    return false;
                }
            }
            else
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SpTranProStoreData.ToString());
                if (!string.IsNullOrEmpty(dch.GetResultFromDataBase(SPName.SpTranProcessingForUpdate.ToString(), GetXElementForSave(), TransType.AccountingPOS.ToString())))
                {
                    msh.MessageBox(MessageType.Check_Warning, "Please check the entered values.");
                    return false;
                }
                _voucherSeries = editedVoucherSeries;
                voucherNo = editedVoucherNo;
                editMode = false;
            }
            _fmData.LastVoucherSeries = _voucherSeries;
            _fmData.LastVoucherNo = voucherNo;
            if (!isReposting)
                msh.MessageBox(MessageType.Critical_Warning, "Transaction saved successfully with VoucherNo " + vdh.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo));
            isReposting = false;
            if (sendSMS)
                new SMSHelper().SMSProcess(_fmData, _viewModel._headerData, _viewModel._summaryData);
            SetColorToTheLastVoucherNo();
            return true;
        }

        private XElement GetXElementForSave()
        {
            if (!editMode)
                _viewModel._headerData.TransactedUser = LoginUserSession._userName;
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            XElement xele = new XElement("Trans");
            if (!editMode)
                xele.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            xele.Add(_viewModel.GetHeaderDataXElement(), _viewModel.GetProductsDataXElementRowWise(), _viewModel.GetPendingBalanceDataXElement(),
                _viewModel.GetPendingSetoffDataXElement(), _viewModel.GetLedgerDataXElementRowWise(), _viewModel.GetStockLedgerDataXElementRowWise(),
                _viewModel.GetStockValuationDataXElementRowWise(), _viewModel.GetSummaryDataXElement(), _viewModel.GetCollectionDataXElement(),
                _viewModel.GetPaymentCardDataXElement(), _viewModel.GetExchangeXElementData(), _viewModel.GetBodyTaxAccountsDataXElement(),
                _viewModel.GetLoyalityPointsXElement(), _viewModel.GetRedemptionLoyalityPointsXElement(), _viewModel.GetCouponsDataXElement());
            if (LoginUserOptions.EnableRMA)
                xele.Add(editMode ? _viewModel.GetProductsBarcodeDataXElementRowWiseForOutputEditMode() : _viewModel.GetProductsBarcodeDataXElementRowWiseForOutput(),
                    _viewModel.GetExchangeProductsBarcodeSalesDataXElementRowWise());
            return xele;
        }
    }
}
