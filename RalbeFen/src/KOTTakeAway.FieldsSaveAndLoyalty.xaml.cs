using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The take-away's fields, constructor, save and update, and the handlers and small steps the
    /// other pieces and its view use and none holds, written from their callers and the sibling
    /// KOTBills and KOTBillCollections screens.
    /// </summary>
    public partial class KOTTakeAway : UserControl, ITransaction
    {
        #region Fields

        LandevelMenuItemData _fmData;
        public KOTViewModel _viewModel;
        ConfigurationHelper ch = new ConfigurationHelper();
        ListHelper lh = new ListHelper();
        DataConnHelper dch = new DataConnHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        MSGHelper msh = new MSGHelper();
        MasterPropertiesHelper mph = new MasterPropertiesHelper();
        string _voucherSeries = string.Empty;
        int voucherNo = 0;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo = 0;
        bool IsKeyDownHit = false;
        bool IsEnterHit = false;
        List<ItemMstData> ProductList = new List<ItemMstData>();

        public int TransID { get; set; }
        public string TransName { get; set; }

        #endregion

        public KOTTakeAway(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new KOTViewModel(_fmData.MenuItemId);
            _viewModel.SectionList = new KOTHelper().SectionListLoading();
            comboSections.ItemsSource = _viewModel.SectionList;
            wpCommonHeader.DataContext = _viewModel._headerData;
            wpSummary.DataContext = _viewModel._summaryData;
            wpItems.DataContext = _viewModel._productSearchData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            comboParty.ItemsSource = _viewModel.PartyList;
            comboRoundoffType.ItemsSource = _viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            GetProductsListBasedOnSectionId();
            SetColorToTheLastVoucherNo();
        }

        #region ITransaction

        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved;
            if (!editMode)
            {
                saved = SaveMechanism(false);
            }
            else
            {
                saved = UpdateMechanism(false);
                if (saved)
                    editMode = false;
            }
            if (saved)
            {
                ClearTransaction();
                _viewModel.DataGridClearingProcess();
                SetColorToTheLastVoucherNo();
            }
            return saved ? 1 : 0;
        }

        public void EditTransaction()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked && editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
            {
                DoEditMechanism(editWin.VoucherSeries, editWin.VoucherNo);
            }
        }

        public int CancelTransaction()
        {
            return 1;
        }

        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion

        #region Save

        /// <summary>
        /// Saves a new take-away bill; the database returns its voucher number.
        /// </summary>
        private bool SaveMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction() && ShowCashOrCardOnSaveAndPrint())
            {
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                string queryResult = dch.GetResultFromDataBase(SPName.SP_GetDataForSave.ToString(), GetXElementForSave(), TransType.HOT_API.ToString());
                result = int.TryParse(queryResult, out voucherNo) && voucherNo > 0;
                if (result)
                {
                    _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_voucherSeries, voucherNo);
                    if (ch.IsSaveMsgPromtTobeShow(printMode))
                        msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _viewModel._headerData.LastVNo);
                    vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }
            }
            return result;
        }

        /// <summary>
        /// Saves the loaded bill again under its own number; an empty reply is success.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction() && ShowCashOrCardOnSaveAndPrint())
            {
                ch.VoucherEditInsertionProcess(_fmData, editedVoucherSeries, editedVoucherNo, _viewModel._transId, SPName.SP_SaveVoucherDataWhenEditing.ToString());
                string queryResult = dch.GetResultFromDataBase(SPName.SP_GetDataForSave.ToString(), GetXElementForSave(), TransType.Hot_Api_Update.ToString());
                if (string.IsNullOrEmpty(queryResult))
                {
                    if (printMode)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    if (ch.IsSaveMsgPromtTobeShow(printMode))
                        msh.MessageBox(MessageType.Success, "Transaction '" + vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo) + "' updated successfully.");
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// The bill: voucher (new bills only), header, KOT header, items, stock, collection,
        /// summary, credit pending and loyalty points, with the view model's take-away parts.
        /// </summary>
        public XElement GetXElementForSave()
        {
            XElement trans = new XElement("Trans");
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                _viewModel._headerData.Party.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);
            if (!editMode)
                trans.Add(ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher));
            trans.Add(_viewModel.GetHeaderDataXElement(),
                _viewModel.GetKotHeaderDataXElement(),
                _viewModel.GetProductsDataXElementRowWiseForKOT(),
                _viewModel.GetStockLedgerDataXElementRowWiseForOutputForTakeAway(),
                _viewModel.GetCollectionDataXElementForTakeAway(),
                _viewModel.GetSummaryDataXElement(),
                _viewModel.GetPendingBalanceDataXElementForTakeAway(),
                _viewModel.GetLoyalityPointsXElementForTakeAway(),
                _viewModel.GetRedemptionLoyalityPointsXElementForTakeAway());
            return trans;
        }

        /// <summary>
        /// A bill needs a branch, a party and at least one item.
        /// </summary>
        public bool EnteredDataIsValid()
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                return false;
            }
            if (_viewModel._headerData.Party == null || _viewModel._headerData.Party.Id <= 0)
            {
                msh.MessageBox(MessageType.Error, "Please select the Party.");
                return false;
            }
            if (_viewModel._bodyDataSource.Count == 0)
            {
                msh.MessageBox(MessageType.Error, "Please add the Items.");
                return false;
            }
            return true;
        }

        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        #endregion

        #region Products

        /// <summary>
        /// The products the product and code searches filter by the chosen section.
        /// </summary>
        private void GetProductsListBasedOnSectionId()
        {
            ProductList = lh.GetItemMstDataList(MstTypeId.Product);
            comboProduct.ItemsSource = ProductList;
            comboCode.ItemsSource = ProductList;
        }

        /// <summary>
        /// The chosen product's base and alternative units, its sales unit (else the base unit)
        /// selected.
        /// </summary>
        private void GetProductUnits()
        {
            CommonMstData product = _viewModel._productSearchData.Product;
            List<CommonMstData> units = new List<CommonMstData>();
            if (product != null && product.Id > 0)
            {
                MstBaseUnitData baseUnitData = mph.GetMstBaseUnitDataByGivenId(product.Id);
                units.Add(baseUnitData.BaseUnit);
                foreach (ItemAlternativeUnitsData alt in mph.GetMstAlternativeUnitsDataListByGivenId(product.Id) ?? new List<ItemAlternativeUnitsData>())
                {
                    if (!units.Any(x => x.Id.Equals(alt.AlternativeUnit.Id)))
                        units.Add(alt.AlternativeUnit);
                }
                ItemPreferencesData prefData = mph.GetMstPreferencesDataByGivenId(product.Id);
                _viewModel._productSearchData.Unit = prefData.SalesUnit.Id > 0 ? prefData.SalesUnit : baseUnitData.BaseUnit;
            }
            comboUnit.ItemsSource = units;
        }

        private void FillComplimentoryData()
        {
            foreach (KOTBodyData item in _viewModel._bodyDataSource)
                item.IsComplimentary = 1;
        }

        #endregion

        #region Events

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            RefreshTransaction();
        }

        private void chbxIsComplimentary_Checked(object sender, RoutedEventArgs e)
        {
            FillComplimentoryData();
        }

        private void chbxIsComplimentary_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.IsComplimentary == 0)
            {
                foreach (KOTBodyData item in _viewModel._bodyDataSource)
                    item.IsComplimentary = 0;
            }
        }

        /// <summary>
        /// A credit bill takes no cash or card.
        /// </summary>
        private void chbxIsCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._summaryData.Cash = 0.00M;
            _viewModel._summaryData.Card = 0.00M;
        }

        private void chbxIsCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Paid by card: the bill value goes to card instead of cash.
        /// </summary>
        private void chbxCard_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._summaryData.Card = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue;
            _viewModel._summaryData.Cash = 0.00M;
        }

        private void chbxCard_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._summaryData.Cash = _viewModel._summaryData.BillValue - _viewModel._summaryData.RedimValue;
            _viewModel._summaryData.Card = 0.00M;
        }

        private void chbxRowWiseSC_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.UpdateFooterData();
        }

        private void chbxRowWiseSC_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel.UpdateFooterData();
        }

        private void comboEdCessAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.EdCessAccountList, MasterType.Account);
        }

        private void comboRoundoffAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.PartyComboBoxPreviewTextInputNewForAuto(new MstTypeGroup().NonPartiesAccountsGroup, sender as ComboBox, e, _viewModel.RoundoffAccountList, MasterType.Account);
        }

        private void comboCashAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BCMT_KotBillCashAccounts, sender as ComboBox, e, _viewModel.CashAccountList, MasterType.Account);
        }

        private void comboCardAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BCMT_KotBillCardAccounts, sender as ComboBox, e, _viewModel.CardAccountList, MasterType.Account);
        }

        private void comboLoyalityAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInputForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }

        private void comboLoyalityAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDownForAuto(new MstTypeGroup().AccountsGroup, sender as ComboBox, e, _viewModel.LoyalityAccountList, MasterType.MstAccount, _viewModel._headerData.Branch);
        }

        private void comboLoyalityAccount_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// The card's customer and available points.
        /// </summary>
        private void txtLCardNo_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(_viewModel._headerData.LCardNo))
                return;
            XElement xele = new XElement("LoyalityPoints", new XElement("LoyalityPointsData", new XAttribute("LCardNo", _viewModel._headerData.LCardNo)));
            string res = dch.GetResultFromDataBase(SPName.LoyalityPoints_Pos_Sel.ToString(), xele, PrivoLia.TransType.Selection.ToString());
            if (string.IsNullOrEmpty(res))
            {
                msh.MessageBox(MessageType.Information, "There is no data for the given card.");
                return;
            }
            foreach (XElement xele1 in XElement.Parse(res).Elements())
            {
                CommonMstData mstData = lh.GetMasterDataFromDataBaseUsingMstId(xele1.Attribute("MstId").Value);
                _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(mstData, _viewModel.PartyList);
                _viewModel._summaryData.AvailableLoyalityPoints = Convert.ToDecimal(xele1.Attribute("AvailablePoints").Value);
                _viewModel._summaryData.RedimLoyalityPoints = decimal.Zero;
                _viewModel._summaryData.RedimValue = decimal.Zero;
            }
        }

        private void txtLCardNo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpCommonHeader, dgBody);
        }

        private void btnLoyalityCardIssue_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch == null || _viewModel._headerData.Branch.Id <= 0)
            {
                msh.MessageBox(MessageType.Information, "Please select the branch.");
                return;
            }
            List<PartyMstData> parties = new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroupWithCashBankODAccounts);
            new LoyalityCardIssuesNewUC(parties, _fmData.MenuItemId, _viewModel._headerData.Branch.Id, _viewModel._headerData.Party).lciwin.ShowDialog();
        }

        /// <summary>
        /// Redeems loyalty points against the bill, as the bill collection does.
        /// </summary>
        private void btnLoyalityRedemption_Click(object sender, RoutedEventArgs e)
        {
            KOTBillCollectionData summary = _viewModel._summaryData;
            if (summary.AvailableLoyalityPoints <= decimal.Zero || _viewModel._loyalityPointsDefData.MinimumPoints > summary.AvailableLoyalityPoints)
            {
                msh.MessageBox(MessageType.Information, "No Available Loyality Points To Redim");
                return;
            }
            LoyalityPointsUC uc = new LoyalityPointsUC(_viewModel._loyalityPointsDefData, summary.AvailableLoyalityPoints, Decimal.One, true);
            CustomWindow win = new CustomWindow(uc, "OK", "Cancel", TextConstants.LoyalityRedumption);
            win.Width = 200;
            win.Height = 300;
            win.ShowDialog();
            if (win.OKClicked && uc._pointsRedemptionData.TotalValue <= summary.BillValue && uc._pointsRedemptionData.RedimPoints <= summary.AvailableLoyalityPoints)
            {
                summary.RedimLoyalityPoints = uc._pointsRedemptionData.RedimPoints;
                summary.RedimValue = uc._pointsRedemptionData.TotalValue;
                summary.Cash = summary.BillValue - summary.RedimValue - summary.Card;
            }
        }

        #endregion
    }
}
