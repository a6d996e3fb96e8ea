/*
 * Event handlers for the KOT billing screen. They check bill and item splits, restore rates when
 * no-charge is cleared, and list pending KOTs. They reload the table and split lists when the
 * section or table changes, and toggle the service-charge grid columns. They also fill the per-row
 * person combos, switch to the other KOT screens, and load a saved voucher for editing. All
 * handlers share _viewModel and the editMode, fromTag and isreprint flags. Those flags stop
 * selection changes from clearing the grids while a voucher is being loaded, tagged or reprinted.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using ValdaVio;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTBills.xaml
    /// </summary>
    public partial class KOTBills : UserControl, ITransaction
    {
        #region Property Values

        /// <summary>
        /// Menu item record set by the KOT navigation buttons. EditMechanism reads its MenuItemId
        /// for the edit query, so it must be assigned before an edit is requested.
        /// </summary>
        LandevelMenuItemData _fmData;
        public KOTViewModel _viewModel;

        /// <summary>
        /// Voucher number most recently loaded through EditMechanism.
        /// </summary>
        int editedVoucherNo;

        /// <summary>
        /// Helper instances created once per control and reused by every handler: party combo
        /// input, database calls, voucher number formatting and message boxes.
        /// </summary>
        ConfigurationHelper ch = new ConfigurationHelper();
        DataConnHelper dch = new DataConnHelper();
        VoucherSeriesNoDisplayHelper vsd = new VoucherSeriesNoDisplayHelper();
        MSGHelper msh = new MSGHelper();

        #endregion


        #region Common

        /// <summary>
        /// Returns true only when the chosen split can go ahead. In bill-wise mode, each distinct
        /// product's total quantity must divide evenly by NoOfPersons. For example, lines of 2 and
        /// 4 of one product give 6, which passes for 3 persons, while a total of 5 does not. In
        /// item-wise mode, a positive NoOfPersons is enough. With no split mode, zero persons or an
        /// empty bill-wise body, the result stays false.
        /// </summary>
        private bool ValidationForBillAndItemSplitProcess()
        {
            bool flag = false;
            if (_viewModel._headerData.IsBillWiseSplit == 1)
            {
                if (_viewModel._headerData.NoOfPersons > 0)
                {
                    // Each product is checked once, with its quantities summed across every body
                    // row that holds it.
                    List<long> productId = _viewModel._bodyDataSource.Select(x => x.Product.Id).Distinct().ToList();

                    foreach (long producttId in productId)
                    {
                        decimal sum = 0;
                        int divideValue = 0;
                        sum = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(producttId)).Sum(x => x.Qty);
                        // Convert.ToInt32 rounds a decimal quantity to the nearest whole number,
                        // ties to even, before the remainder is taken, so 4.5 becomes 4.
                        divideValue = Convert.ToInt32(sum) % _viewModel._headerData.NoOfPersons;
                        if (divideValue == 0)
                        {
                            flag = true;
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Alert, "KOT Bill can't be split.");
                            // The first product that fails stops the check with an alert, and the
                            // remaining products are not examined.
                            return false;
                        }
                    }
                }
            }
            else if (_viewModel._headerData.IsItemWiseSplit == 1)
            {
                if (_viewModel._headerData.NoOfPersons > 0)
                {
                    flag = true;
                }
            }

            return flag;
        }

        #endregion


        #region Combo Box Events

        private void chbxNoCharge_Unchecked(object sender, RoutedEventArgs e)
        {
            // Select is lazy, so ToList is what actually runs the assignments. This restores
            // OriginalRate in the detailed, summary and split collections together.
            _viewModel._bodyDataSource.Select(x => x.Rate = x.OriginalRate).ToList();
            _viewModel._kotSummaryBodyDataSource.Select(x => x.Rate = x.OriginalRate).ToList();
            _viewModel._kotSplitBodyDataSource.Select(x => x.Rate = x.OriginalRate).ToList();
        }

        private void chbxNoCharge_Checked(object sender, RoutedEventArgs e)
        {
            // Raising the NCPercentage change notification lets the bindings that depend on it
            // recalculate.
            _viewModel._headerData.FirePropertyChanged("NCPercentage");
        }

        private void btnPendingKOT_Click(object sender, RoutedEventArgs e)
        {
            GetPendingKOT();
        }

        #endregion


        #region Get Pending Details

        private void GetPendingKOT()
        {
            // The request carries only the KOT menu item id. The stored procedure returns every
            // pending KOT for that menu.
            XElement xelement = new XElement("KOT",
                             new XElement("KOTData",
                                 new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.KOT))));

            List<PendingKOTWindowData> pendingKOTWindoDataSource = dch.GetReportDataList(SPName.GetPendingKOTDetailsForkotWindowAnsyn.ToString(),
                                                                                        xelement, TransType.PendingKOT.ToString(),
                                                                                        new PendingKOTWindowData()).Cast<PendingKOTWindowData>().ToList();

            // The list is shown in a 950 by 500 modal window only when rows came back; otherwise
            // the user gets an alert.
            if (pendingKOTWindoDataSource != null && pendingKOTWindoDataSource.Count > 0)
            {
                PendingKOTUC pkot = new PendingKOTUC(pendingKOTWindoDataSource);
                CustomWindow cw = new CustomWindow(pkot, "ok", "cancel", string.Empty);
                cw.Height = 500;
                cw.Width = 950;
                cw.ShowDialog();
            }
            else
            {
                msh.MessageBox(MessageType.Alert, "There are no Pending KOT'S");
            }

            // Focus returns to the table combo whichever branch ran.
            comboTableNo.Focus();
        }

        #endregion


        #region Commands

        private void btnGetRMDetails_Click(object sender, RoutedEventArgs e)
        {
            GetTableWiseKOT();
        }

        private void chbxIsComplimentary_Checked(object sender, RoutedEventArgs e)
        {
            FillComplimentoryData();
        }

        private void chbxIsComplimentary_Unchecked(object sender, RoutedEventArgs e)
        {
            // Item flags are reset only when the header flag has already turned 0 and there are
            // body rows. The details tab is focused first, so the grid showing those rows is
            // active.
            if (_viewModel._headerData.IsComplimentary == 0)
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    detailsTabItem.Focus();
                    foreach (KOTBodyData item in _viewModel._bodyDataSource)
                    {
                        item.IsComplimentary = 0;
                    }
                }
            }
        }

        #endregion


        #region Combo / Text Box Events

        private void comboSplit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A user change clears the grids. Changes raised during edit mode, or after a tag or
            // reprint load, keep the data. fromTag and isreprint are one-shot: they are reset
            // here, so the next user change clears normally. editMode is not reset.
            if (!editMode && !fromTag && !isreprint)
            {
                _viewModel.DataGridClearingProcess();
            }
            else
            {
                fromTag = false;
                isreprint = false;
            }
        }

        private void comboRoom_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _viewModel.DataGridClearingProcess();
        }

        private void comboSection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With a real section selected (Id above 0), the full table list is reloaded. The
            // combo then gets only the tables whose preference price list Id matches the section
            // Id.
            if (_viewModel._headerData.SectionData != null && _viewModel._headerData.SectionData.BaseData.Id > 0)
            {
                _viewModel.TableNoList = TableListLoading();

                var data = _viewModel.TableNoList.Where(x => x.PreferencesData.PriceList != null &&
                                                        x.PreferencesData.PriceList.Id.Equals(_viewModel._headerData.SectionData.BaseData.Id)).ToList();

                // Setting ItemsSource to null before reassigning makes the combo rebind even when
                // the list reference is unchanged.
                comboTableNo.ItemsSource = null;
                comboTableNo.ItemsSource = data;

                var data1 = MergeTableListLoading();
            }
            else
            {
                // With no section, the tables come either from the user-role-wise list or the full
                // list, depending on the login option. The split list is also reloaded.
                if (LoginUserOptions.DisplayUserRoleWiseTables)
                {
                    _viewModel.TableNoList = GetSectionUserRoleWiseTableList();
                }
                else
                {
                    _viewModel.TableNoList = TableListLoading();
                }

                comboTableNo.ItemsSource = null;
                comboTableNo.ItemsSource = _viewModel.TableNoList;

                _viewModel.SplitList = new VoucherHelper().GetKOTSplitList();
                comboSplit.ItemsSource = null;
                comboSplit.ItemsSource = _viewModel.SplitList;
            }
        }

        private void comboTableNo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Body rows, summary rows and the KOT user are cleared only for a plain user
            // selection, using the same flag test as the split combo. Unlike that handler, this
            // one leaves the flags unchanged.
            if (!editMode && !fromTag && !isreprint)
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel._kotSummaryBodyDataSource.Clear();
                _viewModel._headerData.KOTUser = string.Empty;
            }

            // Picks one of three layouts. A table whose preference DueDays equals 1 uses the
            // numeric split: its split is cleared and MultiSplit is copied from the table's
            // Transporter.RoleId. When splitVisible is set, the split combo and Get button are
            // shown and MultiSplit is 0. Otherwise only the table Get button shows, and the combo
            // narrows to 120.
            if (_viewModel._headerData.TableNo != null && _viewModel._headerData.TableNo.PreferencesData.DueDays == 1)
            {
                spSplit.Visibility = Visibility.Collapsed;
                spNumericSplit.Visibility = Visibility.Visible;
                btnGet.Visibility = Visibility.Collapsed;
                btnTableGet.Visibility = Visibility.Collapsed;
                comboTableNo.Width = 150;
                _viewModel._headerData.Split = null;
                _viewModel._headerData.MultiSplit = _viewModel._headerData.TableNo.PreferencesData.Transporter.RoleId;
            }
            else if (splitVisible)
            {
                spSplit.Visibility = Visibility.Visible;
                spNumericSplit.Visibility = Visibility.Collapsed;
                btnGet.Visibility = Visibility.Visible;
                btnTableGet.Visibility = Visibility.Collapsed;
                comboTableNo.Width = 150;
                _viewModel._headerData.MultiSplit = 0;
            }
            else
            {
                spNumericSplit.Visibility = Visibility.Collapsed;
                btnTableGet.Visibility = Visibility.Visible;
                comboTableNo.Width = 120;
                _viewModel._headerData.Split = null;
                _viewModel._headerData.MultiSplit = 0;
            }
        }

        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            GetTableWiseKOT();
        }

        private void comboTableNo_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }

        private void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            MstTypeGroup mstGroup = new MstTypeGroup();

            // Passes the keystroke, the customer accounts group and the party list to
            // ConfigurationHelper for type-ahead on the party combo.
            ch.PartyComboBoxPreviewTextInputNewForAuto(mstGroup.CustomerAccountsGroup, sender as ComboBox, e,
                                                        _viewModel.PartyList, MasterType.Customer);
        }

        private void txtNoOfPersons_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the persons box reruns the split process with the new count.
            BillAndItemWiseSplitProcess();
        }

        private void txtNoOfPersons_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNoOfPersons.SelectAll();
        }

        private void txtNumericSplit_GotFocus(object sender, RoutedEventArgs e)
        {
            txtNumericSplit.SelectAll();
        }
        #endregion


        #region UI Events

        private void comboTableNo_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the table combo loads that table's KOTs, the same as the Get buttons.
            if (e.Key == Key.Enter)
            {
                GetTableWiseKOT();
            }
        }

        /// <summary>
        /// Shows the service-charge rate and amount columns, and their footer columns, in the
        /// summary, detailed and split grids. The unchecked handler must hide exactly the same
        /// twelve columns.
        /// </summary>
        private void chbxRowWiseSC_Checked(object sender, RoutedEventArgs e)
        {
            dgtcSumSCRate.Visibility = Visibility.Visible;
            dgtcSumSC.Visibility = Visibility.Visible;
            dgtcFtrSumSCRate.Visibility = Visibility.Visible;
            dgtcFtrSumSC.Visibility = Visibility.Visible;

            dgtcSCRate.Visibility = Visibility.Visible;
            dgtcSC.Visibility = Visibility.Visible;
            dgtcFtrSCRate.Visibility = Visibility.Visible;
            dgtcFtrSC.Visibility = Visibility.Visible;

            dgtcSplitSCRate.Visibility = Visibility.Visible;
            dgtcSplitSC.Visibility = Visibility.Visible;
            dgtcFtrSplitSCRate.Visibility = Visibility.Visible;
            dgtcFtrSplitSC.Visibility = Visibility.Visible;
        }

        private void chbxRowWiseSC_Unchecked(object sender, RoutedEventArgs e)
        {
            dgtcSumSCRate.Visibility = Visibility.Collapsed;
            dgtcSumSC.Visibility = Visibility.Collapsed;
            dgtcFtrSumSCRate.Visibility = Visibility.Collapsed;
            dgtcFtrSumSC.Visibility = Visibility.Collapsed;

            dgtcSCRate.Visibility = Visibility.Collapsed;
            dgtcSC.Visibility = Visibility.Collapsed;
            dgtcFtrSCRate.Visibility = Visibility.Collapsed;
            dgtcFtrSC.Visibility = Visibility.Collapsed;

            dgtcSplitSCRate.Visibility = Visibility.Collapsed;
            dgtcSplitSC.Visibility = Visibility.Collapsed;
            dgtcFtrSplitSCRate.Visibility = Visibility.Collapsed;
            dgtcFtrSplitSC.Visibility = Visibility.Collapsed;
        }

        #endregion


        #region ComboBox Events

        /// <summary>
        /// Each row's person combo is filled when it loads, with entries 1 to NoOfPersons. For
        /// example, 3 persons gives Ids 1, 2 and 3 named "1", "2" and "3". Zero persons gives an
        /// empty list. The list is built at load time, not when NoOfPersons changes.
        /// </summary>
        private void comboPersonNo_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is ComboBox)
            {
                ComboBox cb = sender as ComboBox;

                if (cb.DataContext is KOTBodyData)
                {
                    KOTBodyData data = cb.DataContext as KOTBodyData;

                    List<CommonMstData> dataSource = new List<CommonMstData>();

                    if (_viewModel._headerData.NoOfPersons > 0)
                    {
                        for (int i = 1; i <= _viewModel._headerData.NoOfPersons; i++)
                        {
                            CommonMstData cd = new CommonMstData();
                            cd.Id = i;
                            cd.Name = Convert.ToString(i);

                            dataSource.Add(cd);
                        }
                    }

                    cb.ItemsSource = dataSource;
                }
            }
        }

        #endregion


        #region KOT Menu Commands

        /// <summary>
        /// Each navigation button takes the first session menu item with the matching id and stores
        /// it in _fmData. Indexing with [0] requires that menu item to be in the session list. It
        /// then has MainWindowPanelHelper place that screen in the main content panel.
        /// </summary>
        private void btnKOT_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOT))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        private void btnKOTCancellation_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTCancellation))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        private void btnBillCollection_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTBillCollection))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        private void btnTakeAway_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTTakeAway))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        private void btnTableTransfer_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTTableTransfer))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }

        private void btnTableStatus_Click(object sender, RoutedEventArgs e)
        {
            _fmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(Convert.ToInt32(MenuItemId.KOTTableStatus))).ToList()[0];
            new MainWindowPanelHelper().AssignScreenToContentPanel(_fmData.MenuItemId);
        }



        #endregion


        #region Edit Mechanism

        /// <summary>
        /// Loads a saved KOT by voucher series and number for read-only viewing and returns the raw
        /// XML string. The string is empty when nothing matched, or when an exception was raised
        /// before the query returned. A non-empty result switches the screen into edit mode and
        /// binds it to the view-only copies of the data. An empty result shows an error and returns
        /// to ViewTransaction. Any exception is shown as an alert.
        /// </summary>
        private string EditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string s = string.Empty;
            try
            {
                XElement xe = new XElement("Voucher",
                               new XElement("VoucherData",
                                   new XAttribute("MenuItemId", _fmData.MenuItemId),
                                   new XAttribute("VS", voucherSeries_Edit),
                                   new XAttribute("VN", voucherNo_Edit)));

                // The database result is an XML document. Its Voucher element carries VS and VN
                // attributes, which are read further down.
                s = dch.GetResultFromDataBase(SPName.GetKOTEditDetails.ToString(), xe, TransType.EditDetails.ToString());

                if (!string.IsNullOrEmpty(s))
                {
                    _viewModel.ClearValues();

                    XElement x = XElement.Parse(s);

                    // editMode is set before the combos are rebound. The selection handlers check
                    // it, so any selection change raised by the rebinding skips clearing the
                    // grids.
                    editMode = true;
                    wpHeader.DataContext = _viewModel._headerDataForView;
                    wpSummary.DataContext = _viewModel._summaryDataForView;

                    // The detailed and summary grids and both footers are switched to the
                    // view-only collections, so the loaded voucher does not overwrite the working
                    // data.
                    dgBody.ItemsSource = _viewModel._kotSummaryBodyDataSourceForView;
                    dgBody1.ItemsSource = _viewModel._bodyDataSourceForView;

                    dgKOTSummaryBodyFooter.ItemsSource = _viewModel._summaryDataSourceForView;
                    dgBodyDetailedFooter.ItemsSource = _viewModel._summaryDataSourceForView;
                    wpVoucherDisplay.DataContext = _viewModel._headerDataForView;

                    FillValuesOfTheTransactionForTheEditedVoucherNoAtViewMode(x,false,editMode);

                    ReassigningPartyMstDataItemSources();

                    // The filled summary object is added to the footer collection, so both footer
                    // grids show the loaded totals.
                    _viewModel._summaryDataSourceForView.Add(_viewModel._summaryDataForView);

                    // The table list is reduced to just the voucher's table, so the combo can show
                    // it without offering other tables.
                    _viewModel.TableNoList.Clear();
                    _viewModel.TableNoList.Add(_viewModel._headerDataForView.TableNo);
                    comboTableNo.ItemsSource = null;
                    comboTableNo.ItemsSource = _viewModel.TableNoList;

                    editedVoucherNo = voucherNo_Edit;
                    // The displayed voucher number is built from the VS and VN attributes in the
                    // returned XML, not from the method's arguments.
                    string vNo = vsd.GetVoucherSeriesNoWithCharacter(x.Element("Voucher").Attribute("VS").Value.ToString(), Convert.ToInt32(x.Element("Voucher").Attribute("VN").Value));
                    _viewModel._headerDataForView.LastVNo = vNo;
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Enter Valid Voucher No");
                    editMode = false;
                    ViewTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Alert, ex.Message);
            }
            return s;
        }

        #endregion
    }
}
