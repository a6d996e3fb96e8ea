using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Fields, constructor, transaction actions and the small steps of KOTBillCollections that the
    /// other pieces use and none holds, written from their callers and the sibling KOTBills screen.
    /// </summary>
    public partial class KOTBillCollections
    {
        #region Fields
        MSGHelper msh = new MSGHelper();
        bool editMode = false;
        string _voucherSeries = string.Empty;
        string _voucherSeries1 = string.Empty;
        int voucherNo = 0;
        string editedVoucherSeries = string.Empty;
        int editedVoucherNo = 0;
        decimal editedFooterBalance = 0;
        bool sendSMS = false;
        bool listAllSaved = false;
        bool newCard = false;
        bool isCollAssignedToRoom = false;
        bool cashAccVisible = true;
        bool cardAccVisible = true;
        List<XElement> itemWiseBillXelement = new List<XElement>();
        CustomWindow cwin;
        CustomWindow cwin1;
        CustomerCreationForHotelUC custUC;
        LoyalityPointsUC uc1;
        #endregion

        public KOTBillCollections(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _viewModel = new KOTViewModel(_fmData.MenuItemId);
            _viewModel.SectionList = new KOTHelper().SectionListLoading();
            comboSections.ItemsSource = _viewModel.SectionList;
            TableListRefressProcess();
            wpHeader.DataContext = _viewModel._headerData;
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            comboParty.ItemsSource = _viewModel.PartyList;
            AssignUserRights();
            SetColorToTheLastVoucherNo();
        }

        #region ITransaction

        public void EditTransaction()
        {
            NewEditTransactionWindow editWin = new NewEditTransactionWindow(_fmData);
            editWin.txtVoucherNo.Focus();
            editWin.cwin.ShowDialog();
            if (editWin.cwin.OKClicked && editWin.VoucherNo > 0 && !string.IsNullOrEmpty(editWin.VoucherSeries))
            {
                string result = GetVoucherData(editWin.VoucherSeries, editWin.VoucherNo);
                if (string.IsNullOrEmpty(result))
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    return;
                }
                _viewModel.ClearValues();
                editMode = true;
                FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(result), true, true);
                _viewModel.UpdateFooterDataKOTBillCollection();
                isCollAssignedToRoom = _viewModel._KOTBillCollectionSummaryData.AssignBillToRoom == 1;
                editedVoucherSeries = editWin.VoucherSeries;
                editedVoucherNo = editWin.VoucherNo;
                editedFooterBalance = _viewModel._KOTBillCollectionSummaryData.Balance;
                _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(editedVoucherSeries, editedVoucherNo);
                vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
            }
        }

        /// <summary>
        /// The bill collection has no print layout of its own to design.
        /// </summary>
        public void PrintDesignTransaction()
        {
        }

        /// <summary>
        /// Saves (or updates) the collection; true when it was saved.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);
            bool saved = editMode ? UpdateMechanism(true) : SaveMechanism(true);
            if (saved && editMode)
            {
                editMode = false;
                isCollAssignedToRoom = false;
            }
            return saved;
        }

        /// <summary>
        /// Shows a saved collection again (read only).
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            reprintWindow.txtVoucherSeries.Focus();
            reprintWindow.cwin.ShowDialog();
            if (reprintWindow.cwin.OKClicked && reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(reprintWindow.VoucherSeries))
            {
                string result = GetVoucherData(reprintWindow.VoucherSeries, reprintWindow.VoucherNo);
                if (!string.IsNullOrEmpty(result))
                {
                    _viewModel.ClearValues();
                    FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(result), true, false);
                    _viewModel.UpdateFooterDataKOTBillCollection();
                }
            }
            return true;
        }

        #endregion

        #region Lists and save data

        /// <summary>
        /// A saved bill collection voucher, as the KOT bills read theirs.
        /// </summary>
        private string GetVoucherData(string voucherSeries, int voucherNo)
        {
            XElement xe = new XElement("Voucher", new XElement("VoucherData",
                new XAttribute("MenuItemId", _fmData.MenuItemId),
                new XAttribute("VS", voucherSeries),
                new XAttribute("VN", voucherNo)));
            return dch.GetResultFromDataBase(SPName.GetKOTEditDetails.ToString(), xe, TransType.EditDetails.ToString());
        }

        public List<PartyMstData> TableListLoading()
        {
            return new KOTHelper().TableListLoading();
        }

        /// <summary>
        /// With role-wise display on, only the tables for the user's role are offered.
        /// </summary>
        private void TableListRefressProcess()
        {
            if (LoginUserOptions.DisplayUserRoleWiseTables)
                _viewModel.TableNoList = GetSectionUserRoleWiseTableList();
            else
                _viewModel.TableNoList = TableListLoading();
            comboTableNo.ItemsSource = _viewModel.TableNoList;
        }

        /// <summary>
        /// The collection with its tender lines (cash in each currency, cards and cheques).
        /// </summary>
        private XElement GetXElementForSaveForTender()
        {
            XElement xele = GetXElementForSave();
            xele.Add(_viewModel.GetCashdDataXElementRowWiseForKOTBillCollForTender(),
                _viewModel.GetCardDataXElementRowWiseForKOTBillCollForTender(),
                _viewModel.GetChequeDataXElementRowWiseForKOTBillCollForTender());
            return xele;
        }

        /// <summary>
        /// The item-wise KOT bills of a collection first assigned to a room while editing, for
        /// the room services saved with them (only the collection's own bills).
        /// </summary>
        private void GetRoomServicesItemWiseAtEditModeWhenInitiallyCollNotAssignedToRoom()
        {
            XElement xele = new XElement(TalleTor.LandevelEnums.Trans.Trans.ToString(), new XElement(TalleTor.LandevelEnums.Trans.TransData.ToString(),
                new XAttribute(TalleTor.LandevelEnums.TableData.MenuItemId.ToString(), Convert.ToInt32(MenuItemId.KOTBillCollection)),
                new XAttribute(TalleTor.LandevelEnums.Trans.TableNoId.ToString(), _viewModel._headerData.TableNo.BaseData.Id),
                new XAttribute(TalleTor.LandevelEnums.BaseData.SplitId.ToString(), _viewModel._headerData.Split.Id == 0 ? _viewModel._headerData.MultiSplit : _viewModel._headerData.Split.Id)));
            string str = dch.GetResultFromDataBase(SPName.SP_GetKOTBillCollectionData.ToString(), xele, TransType.KOTBillCollection.ToString());
            if (string.IsNullOrEmpty(str))
                return;
            List<string> billNos = _viewModel._bodyDataSource.Select(x => x.BillNo).ToList();
            itemWiseBillXelement = XElement.Parse(str).Elements()
                .Where(x => x.Attribute(TalleTor.LandevelEnums.Trans.BillNo.ToString()) != null && billNos.Contains(x.Attribute(TalleTor.LandevelEnums.Trans.BillNo.ToString()).Value)).ToList();
        }

        /// <summary>
        /// The deleted collection's cash, card, refund and roundoff.
        /// </summary>
        private void CollectionFillingValuesForDeletedVoucherNo(XElement collectionXEle)
        {
            if (collectionXEle.Attribute("CashAccountId") != null)
                _viewModel._headerData.CashAccount = lh.GetCommonMstDataByGivenList(collectionXEle.Attribute("CashAccountId").Value, _viewModel.CashAccountList);
            if (collectionXEle.Attribute("CardAccountId") != null)
                _viewModel._headerData.CardAccount = lh.GetCommonMstDataByGivenList(collectionXEle.Attribute("CardAccountId").Value, _viewModel.CardAccountList);
            _viewModel._KOTBillCollectionSummaryData.Cash = (decimal?)collectionXEle.Attribute("Cash") ?? 0m;
            _viewModel._KOTBillCollectionSummaryData.Card = (decimal?)collectionXEle.Attribute("Card") ?? 0m;
            _viewModel._KOTBillCollectionSummaryData.Refund = (decimal?)collectionXEle.Attribute("Refund") ?? 0m;
            _viewModel._summaryData.Roundoff = (decimal?)collectionXEle.Attribute("Roundoff") ?? 0m;
        }

        /// <summary>
        /// One bill of the deleted collection, with the collection's bill value from its summary.
        /// </summary>
        private void KOTBillCollFillingValuesForDeletedVoucherNo(XElement billXEle, XElement summaryXEle)
        {
            KOTBodyData bodyData = new KOTBodyData(_viewModel);
            bodyData.BillNo = (string)billXEle.Attribute("BillNo") ?? string.Empty;
            bodyData.BillId = (long?)billXEle.Attribute("BillId") ?? 0;
            bodyData.BillValue = (decimal?)billXEle.Attribute("BillValue") ?? 0m;
            bodyData.Select = 1;
            _viewModel._bodyDataSource.Add(bodyData);
            if (summaryXEle != null && summaryXEle.Attribute("BillValue") != null)
                _viewModel._KOTBillCollectionSummaryData.BillValue = Convert.ToDecimal(summaryXEle.Attribute("BillValue").Value);
        }

        #endregion

        #region Events

        private void CollectionTransactionUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            comboTableNo.Focus();
        }

        /// <summary>
        /// The tender window splits the bill over cash, card and cheque; OK saves (or prints) with it.
        /// </summary>
        private void btnTenderWindow_Click(object sender, RoutedEventArgs e)
        {
            TenderWindowUC tenderWindow = new TenderWindowUC(_viewModel);
            if (tenderWindow._cwin.OKClicked)
            {
                if (tenderWindow._printClicked)
                    PrintTransaction();
                else
                    SaveTransaction();
            }
        }

        /// <summary>
        /// A credit bill takes no cash or card.
        /// </summary>
        private void chbxIsCreditBill_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.IsCreditBill = 1;
            _viewModel._KOTBillCollectionSummaryData.Cash = 0;
            _viewModel._KOTBillCollectionSummaryData.Card = 0;
        }

        private void chbxIsCreditBill_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._headerData.IsCreditBill = 0;
            AssignBillValueToCash();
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

        private void btnTableStatus_Click(object sender, RoutedEventArgs e)
        {
            new GarlaRex.Helpers.MainWindowPanelHelper().AssignScreenToContentPanel(Convert.ToInt32(MenuItemId.KOTTableStatus));
        }

        #endregion
    }
}
