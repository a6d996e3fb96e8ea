using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Fields and members of KOTBills that the other pieces use and none holds, written from
    /// their callers and the built sibling screens (StudentRegistrationFormNewUC, KOTBillCollections).
    /// </summary>
    public partial class KOTBills
    {
        #region Fields
        TalleTor.LandevelEnums.MenuItemId _menuItemId;
        string _voucherSeries = string.Empty;
        int voucherNo = 0;
        string editedVoucherSeries = string.Empty;
        ReportHelper rh;
        Dictionary<string, string> userRequiredBodyDict;

        enum PrintVariation { Print, ShowPrintAndSave }
        enum VoucherSeriesDisplay { Last, Editing, Viewing }
        #endregion

        #region Loading and configuration
        private void LoadingProcess()
        {
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VoucherSeriesDisplay.Last);
            ch.ControlFocusApplying(wpHeader);
            ch.TransactionsUCComboBoxFocusAfterMasterCreation();
            ScreenLoadingFromReport();
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = Convert.ToInt32(MstTypeId.Branch);
        }

        private void ApplyingScreenConfiguration()
        {
            XElement _xeleConfigData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (_xeleConfigData != null && _xeleConfigData.HasElements)
            {
                foreach (XElement _xeleHeader in _xeleConfigData.Elements("Header"))
                {
                    List<XElement> _xeleHeaders = _xeleHeader.Elements().ToList();
                    ch.GetMasterNameAndConfigValuesAfterConfigurationNew(_xeleHeaders, _viewModel._headerData, wpHeader);
                    ch.GetTopFieldsConfiguraion(_xeleHeaders, wpVoucherDisplay);
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfigurationNew(new List<XElement>(), _viewModel._headerData, wpHeader);
            }
        }

        private bool ConfigureTransactionProcess()
        {
            return new RalbeFen.Helpers.ConfigHelperForTrans().GetTransactionConfigurationForGroupFiltering(_fmData, this);
        }

        /// <summary>
        /// Select-all / clear-all on the complimentary column of the body grid.
        /// </summary>
        private void ComplimentaryDataGridCheckBoxColumnsContextMenuMechanism()
        {
            ContextMenu cm = new ContextMenu();
            MenuItem selectAll = new MenuItem() { Header = "Select All" };
            selectAll.Click += (s, e) => { foreach (KOTBodyData item in _viewModel._bodyDataSource) item.IsComplimentary = 1; };
            MenuItem clearAll = new MenuItem() { Header = "Clear All" };
            clearAll.Click += (s, e) => { foreach (KOTBodyData item in _viewModel._bodyDataSource) item.IsComplimentary = 0; };
            cm.Items.Add(selectAll);
            cm.Items.Add(clearAll);
            dgBody1.ContextMenu = cm;
        }

        private void GotFocusForTextFields()
        {
            ch.ControlFocusApplying(wpHeader);
        }

        /// <summary>
        /// Reads the role's rights for child menu items, as KOTBillCollections does, and shows each
        /// shortcut panel when any of the save, print, reprint and view rights of the menu item its
        /// button opens is on (hides it when all four are off); a menu item missing from the answer
        /// leaves its panel as it is.
        /// </summary>
        private void AssignUserRights()
        {
            XElement XEle = new XElement("URData", new XElement("UR", new XAttribute("MenuItemTypeId", MenuItemType.ParentMenuItem_ChildMenuItems), new XAttribute("UserRoleId", LoginUserSession._userRoleId)));
            string Result = new DataConnHelper().GetResultFromDataBase(SPName._TransSP_BCSP.ToString(), XEle, PrivoLia.TransType.URData.ToString());
            if (string.IsNullOrEmpty(Result))
                return;
            Dictionary<int, UIElement> panels = new Dictionary<int, UIElement>()
            {
                { (int)MenuItemId.KOTTableStatus, spTableStatus }, { (int)MenuItemId.KOT, spKOT }, { (int)MenuItemId.KOTCancellation, spKOTCancellation },
                { (int)MenuItemId.KOTTableTransfer, spTableTransfer }, { (int)MenuItemId.KOTBillCollection, spBillCollection }, { (int)MenuItemId.KOTTakeAway, spTakeAway }
            };
            string[] rights = { "CanSave", "CanPrint", "CanReprint", "CanView" };
            foreach (XElement e in XElement.Parse(Result).Elements())
            {
                UIElement panel;
                if (e.Attribute("MenuItemId") == null || !panels.TryGetValue(Convert.ToInt32(e.Attribute("MenuItemId").Value), out panel))
                    continue;
                bool allGiven = rights.All(x => e.Attribute(x) != null);
                panel.Visibility = !allGiven || rights.Any(x => e.Attribute(x).Value == "1") ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Selects the header's table in the table combo, if one is set.
        /// </summary>
        private void SetTableId()
        {
            if (_viewModel._headerData.TableNo != null && _viewModel._headerData.TableNo.BaseData != null && _viewModel._headerData.TableNo.BaseData.Id > 0)
                comboTableNo.Text = _viewModel._headerData.TableNo.BaseData.Name;
        }
        #endregion

        #region Table KOTs
        /// <summary>
        /// Loads the pending KOTs of the selected table (or merged tables) into the bill.
        /// </summary>
        private void GetTableWiseKOT()
        {
            if (_viewModel._headerData.TableNo == null || _viewModel._headerData.TableNo.BaseData == null)
                return;
            XElement xe = new XElement("KOTData", new XElement("KOT",
                new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOT)),
                new XAttribute("TableId", _viewModel._headerData.TableNo.BaseData.Id)));
            string s = dch.GetResultFromDataBase(SPName.FSP_KOT_Transaction.ToString(), xe,
                (isMergeTable ? TransType.GetMergeTableWiseKOTs : TransType.GetTableWiseKOTs).ToString());
            _viewModel.DataGridClearingProcess();
            if (!string.IsNullOrEmpty(s))
                FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(s), false, editMode);
        }

        private List<PartyMstData> MergeTableListLoading()
        {
            return new KOTHelper().TableListLoading();
        }

        private void FillComplimentoryData()
        {
            foreach (KOTBodyData item in _viewModel._bodyDataSource)
                item.IsComplimentary = 1;
        }
        #endregion

        #region Split
        /// <summary>
        /// Builds the split rows: bill-wise, each row shared evenly among NoOfPersons; item-wise,
        /// each row once, for person 1, to be changed in the grid.
        /// </summary>
        private void BillAndItemWiseSplitProcess()
        {
            _viewModel._kotSplitBodyDataSource.Clear();
            if (!ValidationForBillAndItemSplitProcess())
                return;
            int persons = _viewModel._headerData.IsBillWiseSplit == 1 ? _viewModel._headerData.NoOfPersons : 1;
            for (int p = 1; p <= persons; p++)
            {
                foreach (KOTBodyData row in _viewModel._kotSummaryBodyDataSource)
                {
                    KOTBodyData split = new KOTBodyData(_viewModel);
                    split.PendingId = row.PendingId;
                    split.Product = row.Product;
                    split.Unit = row.Unit;
                    split.CF = row.CF;
                    split.OriginalRate = row.OriginalRate;
                    split.Rate = row.Rate;
                    split.Qty = row.Qty / persons;
                    split.PersonNo = new CommonMstData() { Id = p, Name = Convert.ToString(p) };
                    _viewModel._kotSplitBodyDataSource.Add(split);
                }
            }
        }

        private List<KOTBodyData> KOTBillSplitBodyListForPrinting(List<KOTBodyData> bodyData)
        {
            return bodyData;
        }

        private KOTBillCollectionData UpdateFooterDataForBillSplit(List<KOTBodyData> list)
        {
            KOTBillCollectionData data = new KOTBillCollectionData(_viewModel);
            data.Gross = list.Sum(x => x.Gross);
            data.VAT = list.Sum(x => x.VAT);
            data.Net = list.Sum(x => x.Net);
            data.BillValue = data.Net;
            return data;
        }

        private List<CurrenciesData> CurrenciesDataForSplit(decimal billValue)
        {
            List<CurrenciesData> list = _viewModel.GetCurrenciesData();
            foreach (CurrenciesData c in list)
                if (c.ExchangeRate > 0)
                    c.CurrencyValue = Math.Ceiling(billValue / c.ExchangeRate);
            return list;
        }

        private void chbxIsRoom_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel.RoomsList = RoomsListLoading();
            comboRoom.ItemsSource = _viewModel.RoomsList;
            spRoom.Visibility = Visibility.Visible;
        }

        private void chbxIsRoom_Unchecked(object sender, RoutedEventArgs e)
        {
            spRoom.Visibility = Visibility.Collapsed;
        }

        private void chbxIsBillWiseSplit_Checked(object sender, RoutedEventArgs e)
        {
            BillAndItemWiseSplitProcess();
        }

        private void chbxIsBillWiseSplit_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._kotSplitBodyDataSource.Clear();
        }

        private void chbxIsItemWiseSplit_Checked(object sender, RoutedEventArgs e)
        {
            BillAndItemWiseSplitProcess();
        }

        private void chbxIsItemWiseSplit_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._kotSplitBodyDataSource.Clear();
        }

        private void btnMerge_Click(object sender, RoutedEventArgs e)
        {
            isMergeTable = true;
            GetTableWiseKOT();
        }

        private void btnCurrency_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._currenciesDataSource = CurrenciesDataForSplit(_viewModel._summaryData.BillValue);
        }
        #endregion

        #region Transaction processes
        private bool ValidTransactionProcess()
        {
            if (_viewModel._kotSummaryBodyDataSource.Count == 0)
            {
                msh.MessageBox(MessageType.Information, "Please Enter Required Fields.");
                return false;
            }
            return true;
        }

        private void ClearTransactionProcess()
        {
            _viewModel.ClearValues();
            ApplyDataContextandItemSource();
            editMode = false;
            SetColorToTheLastVoucherNo();
        }

        private bool ReprintTransactionProcess()
        {
            ReprintWindow _reprintWindow = new ReprintWindow(_fmData.MenuItemId);
            _reprintWindow.txtVoucherSeries.Focus();
            _reprintWindow.cwin.ShowDialog();
            if (_reprintWindow.cwin.OKClicked)
            {
                if (_reprintWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_reprintWindow.VoucherSeries))
                {
                    DoReprintMechanism(_reprintWindow.VoucherSeries, _reprintWindow.VoucherNo);
                    RefreshTransaction();
                }
                else
                {
                    ReprintTransaction();
                }
            }
            return true;
        }

        private bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            try
            {
                XElement xe = new XElement("Voucher", new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", voucherSeries_Reprint),
                    new XAttribute("VN", voucherNo_Reprint)));
                string s = dch.GetResultFromDataBase(SPName.GetKOTEditDetails.ToString(), xe, TransType.EditDetails.ToString());
                if (!string.IsNullOrEmpty(s))
                {
                    _viewModel.ClearValues();
                    FillValuesOfTheTransactionForTheEditedVoucherNo(XElement.Parse(s), true, false);
                    _voucherSeries = voucherSeries_Reprint;
                    voucherNo = voucherNo_Reprint;
                    return PrintMechanism(2);
                }
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return false;
        }

        private void ViewTransactionProcess()
        {
            NewEditTransactionWindow _viewTransWindow = new NewEditTransactionWindow(_fmData, "View Transaction");
            _viewTransWindow.txtVoucherNo.Focus();
            _viewTransWindow.cwin.ShowDialog();
            if (_viewTransWindow.cwin.OKClicked)
            {
                if (_viewTransWindow.VoucherNo > 0 && !string.IsNullOrEmpty(_viewTransWindow.VoucherSeries))
                    ViewMechanism(_viewTransWindow.VoucherSeries, _viewTransWindow.VoucherNo);
            }
            else
            {
                RefreshTransaction();
            }
        }

        private void ViewMechanism(string voucherSeries_View, int voucherNo_View)
        {
            string mode = EditMechanism(voucherSeries_View, voucherNo_View);
            vsd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, (int)VoucherSeriesDisplay.Viewing);
            if (!string.IsNullOrEmpty(mode))
            {
                editMode = false;
                LoginUserSession._viewTransactionClicked = true;
            }
            else
            {
                RefreshTransaction();
            }
        }

        public void FillValuesOfTheTransactionForTheEditedVoucherNoAtViewMode(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillValuesOfTheTransactionForTheEditedVoucherNo(editedDataXEle, requiredClear, editMode);
        }

        private int ManualVoucherTransactionProcess()
        {
            if (editMode)
            {
                _viewModel.ClearValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, 0, string.Empty);
            ManualVoucherNoData _mvData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (_mvData.saveClicked || _mvData.printClicked)
            {
                _voucherSeries = _mvData.VoucherSeries;
                voucherNo = _mvData.VoucherNo;
                _viewModel._headerData.VoucherSeries = _mvData.VoucherSeries;
                _viewModel._headerData.VoucherNo = _mvData.VoucherNo;
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (_mvData.saveClicked)
                        SaveTransaction();
                    else
                        PrintTransaction();
                }
            }
            return 1;
        }

        private void DeleteMechanism()
        {
            NewDeleteTransactionWindow dlg = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsyyyyMMdd, _fmData);
            dlg.txtVoucherNo.Focus();
            dlg.cwin.ShowDialog();
            if (dlg.cwin.OKClicked)
            {
                if (dlg.VoucherNo > 0 && !string.IsNullOrEmpty(dlg.VoucherSeries))
                {
                    if (DeleteMechanism(dlg.VoucherSeries, dlg.VoucherNo))
                    {
                        int flag = ch.TransactionsDeletionProcessForAccounting(_fmData, dlg.VoucherSeries, dlg.VoucherNo, SPName.Spfework_di.ToString());
                        if (flag == 3)
                            DeleteMechanism();
                        else
                            RefreshTransaction();
                    }
                }
                else
                {
                    DeleteMechanism();
                }
            }
        }

        private bool DeleteMechanism(string voucherSeries_Delete, int voucherNo_Delete)
        {
            return ch.TransactionsDeletionProcess(_fmData, voucherSeries_Delete, voucherNo_Delete, SPName.ProcTransInfo.ToString()) != 0;
        }
        #endregion
    }
}
