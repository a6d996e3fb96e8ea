/*
 * A WPF user control for KOT bills that builds a view model from the menu item data it is given,
 * fills section, table and room lists from stored procedures that return XML, and binds its
 * header, summary, body grids and footer grids to that view model. Setup runs in a fixed order:
 * helpers, then lists, then bindings, then screen configuration, then a snapshot of default
 * values, then event wiring and user rights. Reordering a column in either of two body grids is
 * mirrored onto its footer grid through two shared fields, currentDisplayIndex and
 * StopDisplayIndexChanging. The configuration constructor only builds the visual tree and sets
 * custom labels, with no view model.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for KOTBills.xaml
    /// </summary>
    public partial class KOTBills : UserControl, ITransaction
    {
        #region Fields
        /// <summary>
        /// Lookup helper for common master data, used to resolve price list ids in the table
        /// loaders and to fill the exchange rate type combo.
        /// </summary>
        ListHelper lh = new ListHelper();

        private bool editMode = false;

        bool fromTag = false;

        /// <summary>
        /// Set to true in PrepareConstructorObjects when the split panel is still visible after
        /// screen configuration has been applied.
        /// </summary>
        bool splitVisible = false;
        bool isreprint = false;
        bool isMergeTable = false;

        /// <summary>
        /// Guard for the column reorder mirroring; the handlers reset it to false whenever
        /// currentDisplayIndex is back at -1.
        /// </summary>
        bool StopDisplayIndexChanging = false;
        /// <summary>
        /// Display index that a body grid column had when a drag started, recorded by the
        /// ColumnReordering handlers; -1 means no reorder is pending.
        /// </summary>
        int currentDisplayIndex = -1;

        #endregion
        #region Constructors

        /// <summary>
        /// This constructor initializes the class for View Creation
        /// </summary>
        public KOTBills(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            // _fmData has to be stored before the view model is built, because the view model
            // takes its menu item id.
            _fmData = fmData;
            this._viewModel = new KOTViewModel(this._fmData.MenuItemId);
            PrepareConstructorObjects();

        }

        /// <summary>
        /// This constructor initializes the class for user defined controls
        /// </summary>
        public KOTBills(bool forConfiguration)
        {
            InitializeComponent();
            // No view model or helpers are created on this path, so PrepareConstructorObjects and
            // its data loading never run for a configuration instance.
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        #endregion

        #region Events
        /// <summary>
        /// This method will call the necessary function to load the form.
        /// </summary>
        private void BillTransactionUC_Loaded(object sender, RoutedEventArgs e)
        {
            // All loading logic lives in LoadingProcess; the handler only forwards to it.
            this.LoadingProcess();
        }
        #endregion
        #region Methods

        /// <summary>
        /// Does all view set-up for the data constructor. The order matters: dch has to exist
        /// before ListLoading queries the database, the lists have to be filled before they are
        /// bound, and ApplyingScreenConfiguration has to run before the spSplit checks and
        /// ApplyDefaultValues so that both see the configured state.
        /// </summary>
        private void PrepareConstructorObjects()
        {
            _menuItemId = LandevelEnums.MenuItemId.Transactions_SaleForHotel_KOTBills;
            // Every list loader below sends its request through dch, so it must be created before
            // ListLoading is called.
            dch = new DataConnHelper();
            vsd = new VoucherSeriesNoDisplayHelper();
            rh = new ReportHelper();
            ch = new ConfigurationHelper();
            msh = new MSGHelper();
            userRequiredBodyDict = new Dictionary<string, string>();
            ListLoading();
            // These item sources read lists that ListLoading has just filled.
            comboSections.ItemsSource = this._viewModel.SectionList;
            this.comboTableNo.ItemsSource = this._viewModel.TableNoList;

            // Rooms are queried only when the header's IsRoom value is exactly 1; otherwise
            // RoomsList keeps whatever the view model holds.
            if (this._viewModel._headerData.IsRoom.Equals(1))
            {
                this._viewModel.RoomsList = this.RoomsListLoading();
            }
            ApplyDataContextandItemSource();
            // Builds the last voucher number shown in the header from the series and number
            // carried in the menu item data.
            _viewModel._headerData.LastVNo = vsd.GetVoucherSeriesNoWithCharacter(_fmData.LastVoucherSeries, _fmData.LastVoucherNo);
            DatagridEvents();

            // Sets up the context menus for the complimentary check box columns before the screen
            // configuration below can hide those columns.
            ComplimentaryDataGridCheckBoxColumnsContextMenuMechanism();

            ApplyingScreenConfiguration();
            if (this.spSplit.Visibility == Visibility.Visible)
            {
                this.splitVisible = true;
            }
            // Runs after configuration so the values it copies are the configured ones, not the
            // view model's initial ones.
            ApplyDefaultValues();
            // In split mode the table fetch button is hidden and the table combo is widened to 150
            // to use the freed space.
            if (this.spSplit.Visibility == Visibility.Visible)
            {
                this.btnTableGet.Visibility = Visibility.Collapsed;
                this.comboTableNo.Width = 150;
            }
            // When configuration hides the complimentary check box, the matching row and footer
            // columns are hidden too, so the grid never shows a flag that cannot be set.
            if (this.chbxIsComplimentary.Visibility == Visibility.Collapsed)
            {
                this.dgtcRowComplimentary.Visibility = Visibility.Collapsed;
                this.dgtcftrIsComplimetery.Visibility = Visibility.Collapsed;
            }
            // Selection handlers are attached only after item sources and defaults are set, so
            // selection changes raised during that set-up reach none of them.
            comboSections.SelectionChanged += comboSection_SelectionChanged;
            comboTableNo.SelectionChanged += comboTableNo_SelectionChanged;
            comboRoom.SelectionChanged += comboRoom_SelectionChanged;
            comboSplit.SelectionChanged += comboSplit_SelectionChanged;
            this._viewModel.SplitList = new VoucherHelper().GetKOTSplitList();
            // Clearing ItemsSource before assigning the new list makes the combo rebind even if
            // the same list instance were given again.
            comboSplit.ItemsSource = null;
            comboSplit.ItemsSource = this._viewModel.SplitList;
            comboExchangeRateType.ItemsSource = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Miscellaneous_ExchangeRateType);
            GotFocusForTextFields();
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            AssignUserRights();
            SetTableId();
            txtNumericSplit.GotFocus += txtNumericSplit_GotFocus;
            txtNoOfPersons.GotFocus += txtNoOfPersons_GotFocus;
            txtNoOfPersons.LostFocus += txtNoOfPersons_LostFocus;
            // The login option makes prices tax inclusive by default for this hotel screen.
            if (LoginUserOptions.InclusiveInHotel)
            {
                _viewModel._headerData.Inclusive = true;
            }
            // With multi-currency payments enabled, currency data is loaded for the view model and
            // the separate bill collection button is hidden.
            if (LoginUserOptions.EnableMultiCurrencyPayments)
            {
                _viewModel._currenciesDataSource = _viewModel.GetCurrenciesData();
                btnBillCollection.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// This method will process the list loading for data bind.
        /// </summary>
        public void ListLoading()
        {
            
            // Sections always come from KOTHelper; only the source of the table list depends on
            // the login option below.
            this._viewModel.SectionList = new KOTHelper().SectionListLoading();
            // With role-wise tables enabled, the table combo shows only the tables returned for
            // the logged-in user's role; otherwise all tables of the KOT table type are shown.
            if (LoginUserOptions.DisplayUserRoleWiseTables)
            {
                this._viewModel.TableNoList = this.GetSectionUserRoleWiseTableList();
            }
            
            else
            {
                this._viewModel.TableNoList = this.TableListLoading();
            }

            // The full table list is loaded on both branches, so AllTableNoList does not depend on
            // the role filter.
            _viewModel.AllTableNoList = this.AllTableListLoading();
        }

        /// <summary>
        /// Sends a KOT/KOTData request with the table type id and menu item id, asking for
        /// GetAllTableList, and maps each child element of the reply into a PartyMstData. A null or
        /// empty reply gives an empty list. Every child must carry MstId, Name, TypeId, Code,
        /// Description, Inactive and PriceListId; since XElement.Attribute returns null for a
        /// missing name, reading Value on a missing one throws NullReferenceException.
        /// </summary>
        public List<PartyMstData> AllTableListLoading()
        {
            List<PartyMstData> AllTableList = new List<PartyMstData>();

            XElement xmlLoad = new XElement("KOT",
                                   new XElement("KOTData",
                                       new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.Miscellaneous_KOT_Table)),
                                       new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Transactions_SaleForHotel_KOTBill))));
            string xmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.sp_bus_trn_GetList.ToString(), xmlLoad, LandevelEnums.TransType.GetAllTableList.ToString());

            if (!String.IsNullOrEmpty(xmlResult))
            {
                XElement xeAccountsDetail = XElement.Parse(xmlResult);
                foreach (XElement xl in xeAccountsDetail.Elements())
                {
                    PartyMstData mr = new PartyMstData();
                    mr.BaseData.Id = Convert.ToInt64(xl.Attribute("MstId").Value);
                    mr.BaseData.Name = xl.Attribute("Name").Value;
                    mr.BaseData.TypeId = Convert.ToInt32(xl.Attribute("TypeId").Value);
                    mr.BaseData.Code = xl.Attribute("Code").Value;
                    mr.BaseData.Description = xl.Attribute("Description").Value;
                    mr.BaseData.Inactive = Convert.ToInt32(xl.Attribute("Inactive").Value);
                    mr.PreferencesData.PriceList = lh.GetCommonMstData(xl.Attribute("PriceListId").Value);
                    AllTableList.Add(mr);
                }
            }
            return AllTableList;
        }

        /// <summary>
        /// Same request as AllTableListLoading but with GetTableList. PriceListId, TemporaryTable
        /// and DivisionId are optional here. A nonzero TemporaryTable value is kept in
        /// PreferencesData.DueDays to mark the table as temporary.
        /// </summary>
        public List<PartyMstData> TableListLoading()
        {
            List<PartyMstData> AccountsList = new List<PartyMstData>();



            XElement xmlLoad = new XElement("KOT",
                                    new XElement("KOTData",
                                        new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.Miscellaneous_KOT_Table)),
                                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Transactions_SaleForHotel_KOTBill))));
            string xmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.sp_bus_trn_GetList.ToString(), xmlLoad, LandevelEnums.TransType.GetTableList.ToString());

            if (!String.IsNullOrEmpty(xmlResult))
            {
                XElement xeAccountsDetail = XElement.Parse(xmlResult);
                foreach (XElement xl in xeAccountsDetail.Elements())
                {
                    PartyMstData mr = new PartyMstData();
                    mr.BaseData.Id = Convert.ToInt64(xl.Attribute("MstId").Value);
                    mr.BaseData.Name = xl.Attribute("Name").Value;
                    mr.BaseData.TypeId = Convert.ToInt32(xl.Attribute("TypeId").Value);
                    mr.BaseData.Code = xl.Attribute("Code").Value;
                    mr.BaseData.Description = xl.Attribute("Description").Value;
                    mr.BaseData.Inactive = Convert.ToInt32(xl.Attribute("Inactive").Value);
                    if (xl.Attribute("PriceListId")!=null)
                    {
                        mr.PreferencesData.PriceList = lh.GetCommonMstData(xl.Attribute("PriceListId").Value);
                    }
                    if (xl.Attribute("TemporaryTable")!=null)
                    {
                        mr.PreferencesData.DueDays = Convert.ToInt32(xl.Attribute("TemporaryTable").Value);
                    }
                    // For a temporary table with a positive division, the division is appended to
                    // the name and also stored in Transporter.RoleId. Example: Name "T1",
                    // TemporaryTable 1, DivisionId 3 gives Name "T1 3" and RoleId 3; with
                    // TemporaryTable 0 or DivisionId 0 the name stays "T1".
                    if (mr.PreferencesData.DueDays != 0)
                    {
                        if (xl.Attribute("DivisionId") !=null)
                        {
                            if (Convert.ToInt32(xl.Attribute("DivisionId").Value) > 0)
                            {
                                mr.BaseData.Name = mr.BaseData.Name + " " + xl.Attribute("DivisionId").Value;
                                mr.PreferencesData.Transporter.RoleId = Convert.ToInt32(xl.Attribute("DivisionId").Value);
                            }
                        }
                    }
                    AccountsList.Add(mr);
                }
            }
            return AccountsList;
        }

        /// <summary>
        /// Asks the section/role stored procedure for the tables allowed to the logged-in user
        /// role, sending the session role id and menu item id. The mapping matches
        /// TableListLoading, including the temporary table suffix, except that PriceListId is
        /// required here and throws when absent.
        /// </summary>
        public List<PartyMstData> GetSectionUserRoleWiseTableList()
        {
            List<PartyMstData> AccountsList = new List<PartyMstData>();

            XElement xmlLoad = new XElement("Mst",
                                    new XElement("MstData",
                                        new XAttribute("UserRoleId", LoginUserSession._userRoleId),
                                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Transactions_SaleForHotel_KOTBill))));
            string xmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.sp_plm_bus_trn_Dishwise_SectionWrite_WithRole.ToString(), xmlLoad, LandevelEnums.TransType.GetUserRoleWiseTableList.ToString());

            if (!String.IsNullOrEmpty(xmlResult))
            {
                XElement xeAccountsDetail = XElement.Parse(xmlResult);
                foreach (XElement xl in xeAccountsDetail.Elements())
                {
                    PartyMstData mr = new PartyMstData();
                    mr.BaseData.Id = Convert.ToInt64(xl.Attribute("MstId").Value);
                    mr.BaseData.Name = xl.Attribute("Name").Value;
                    mr.BaseData.TypeId = Convert.ToInt32(xl.Attribute("TypeId").Value);
                    mr.BaseData.Code = xl.Attribute("Code").Value;
                    mr.BaseData.Description = xl.Attribute("Description").Value;
                    mr.BaseData.Inactive = Convert.ToInt32(xl.Attribute("Inactive").Value);
                    mr.PreferencesData.PriceList = lh.GetCommonMstData(xl.Attribute("PriceListId").Value);
                    if (xl.Attribute("TemporaryTable") != null)
                        mr.PreferencesData.DueDays = Convert.ToInt32(xl.Attribute("TemporaryTable").Value);
                    if (mr.PreferencesData.DueDays != 0)
                    {
                        if (xl.Attribute("DivisionId") != null)
                        {
                            if (Convert.ToInt32(xl.Attribute("DivisionId").Value) > 0)
                            {
                                mr.BaseData.Name = mr.BaseData.Name + " " + xl.Attribute("DivisionId").Value;
                                mr.PreferencesData.Transporter.RoleId = Convert.ToInt32(xl.Attribute("DivisionId").Value);
                            }
                        }
                    }
                    AccountsList.Add(mr);
                }
            }
            return AccountsList;
        }

        /// <summary>
        /// dgBody and dgBody1 get row numbering plus column reorder mirroring to their footers;
        /// dgBody2 only gets row numbering, so reordering its columns does not move its footer's
        /// columns.
        /// </summary>
        public void DatagridEvents()
        {
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgKOTBill_LoadingRow);
            dgBody.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody_ColumnReordering);
            dgBody.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody_ColumnDisplayIndexChanged);

            dgBody1.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody1_LoadingRow);
            dgBody1.ColumnReordering += new EventHandler<DataGridColumnReorderingEventArgs>(dgBody1_ColumnReordering);
            dgBody1.ColumnDisplayIndexChanged += new EventHandler<DataGridColumnEventArgs>(dgBody1_ColumnDisplayIndexChanged);

            dgBody2.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody2_LoadingRow);
        }

        /// <summary>
        /// Row headers are one-based: the row at index 0 shows "1", the row at index 4 shows "5".
        /// </summary>
        void dgBody2_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Reordering happens in two steps: ColumnReordering records the dragged column's starting
        /// index, and the first display index change after it moves the footer column at that index
        /// to the new index. Example: a drag from 2 to 4 sets currentDisplayIndex to 2, then the
        /// event for a column now at 4 moves footer column 2 to 4. currentDisplayIndex is reset to
        /// -1, so any further change events from the same move are ignored.
        /// </summary>
        void dgBody1_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                dgBody1ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }

            // Because currentDisplayIndex was just reset to -1, this also clears the guard in the
            // same call, leaving the handler ready for the next drag.
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Records the column's display index before the drag, because that is the footer column
        /// that has to be moved.
        /// </summary>
        void dgBody1_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        void dgBody1_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                dgBodyChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }

            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }
        /// <summary>
        /// The footer grid must have a column at the recorded index;
        /// DataGrid.ColumnFromDisplayIndex throws ArgumentOutOfRangeException otherwise, so the
        /// footer has to keep the same column count as dgBody.
        /// </summary>
        private void dgBodyChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn oldColumn = dgKOTSummaryBodyFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            oldColumn.DisplayIndex = newDisplayIndex;
        }

        /// <summary>
        /// Mirrors dgBody1 onto dgBodyDetailedFooter in the same way; the two grids must have
        /// matching column counts and order.
        /// </summary>
        private void dgBody1ChangingDisplayIndex(int newDisplayIndex)
        {
            DataGridColumn oldColumn = dgBodyDetailedFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            oldColumn.DisplayIndex = newDisplayIndex;
        }

        /// <summary>
        /// Starts the dgBody reorder by storing the source index that
        /// dgBody_ColumnDisplayIndexChanged then uses.
        /// </summary>
        void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            currentDisplayIndex = e.Column.DisplayIndex;          
        }



        void dgKOTBill_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Loads rooms as common master records of the room type through the generic master list
        /// procedure. A null or empty reply gives an empty list, and each element must carry all
        /// six attributes that are read.
        /// </summary>
        public List<CommonMstData> RoomsListLoading()
        {
            List<CommonMstData> RoomsList = new List<CommonMstData>();


            XElement xmlLoad = new XElement("KOT",
                                    new XElement("KOTData",
                                        new XAttribute("TypeId", Convert.ToInt32(LandevelEnums.MstTypeId.Miscellaneous_KOT_Room)),
                                        new XAttribute("MenuItemId", Convert.ToInt32(LandevelEnums.MenuItemId.Transactions_SaleForHotel_KOTBill)))
                                         );
            string xmlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.sp_Bus_CmnMstGetList.ToString(), xmlLoad, LandevelEnums.TransType.GetAllList.ToString());

            if (!String.IsNullOrEmpty(xmlResult))
            {
                XElement xeAccountsDetail = XElement.Parse(xmlResult);
                foreach (XElement xl in xeAccountsDetail.Elements())
                {
                    CommonMstData mr = new CommonMstData();
                    mr.Id = Convert.ToInt64(xl.Attribute("MstId").Value);
                    mr.Name = xl.Attribute("Name").Value;
                    mr.TypeId = Convert.ToInt32(xl.Attribute("TypeId").Value);
                    mr.Code = xl.Attribute("Code").Value;
                    mr.Description = xl.Attribute("Description").Value;
                    mr.Inactive = Convert.ToInt32(xl.Attribute("Inactive").Value);
                    RoomsList.Add(mr);
                }
            }
            return RoomsList;
        }
        /// <summary>
        /// This method will process the data context binding and the item source binding to the controls.
        /// </summary>
        public void ApplyDataContextandItemSource()
        {
            // All three footer grids bind to the same _summaryDataSource, so one set of summary
            // rows appears under the summary, detailed and split bodies.
            wpHeader.DataContext = this._viewModel._headerData;
            wpSummary.DataContext = this._viewModel._summaryData;
            comboPriceList.ItemsSource = this._viewModel.PriceListList;
            comboTaxClass.ItemsSource = this._viewModel.TaxClassList;
            comboDivision.ItemsSource = this._viewModel.DivisionList;
            // The round-off list is built here instead of in ListLoading and must be set before
            // comboRoundoffType is bound a few lines below.
            this._viewModel.roundoffTypeList = new VoucherHelper().GetRoundoffTypeList();
            dgBody.ItemsSource = _viewModel._kotSummaryBodyDataSource;
            dgBody1.ItemsSource = _viewModel._bodyDataSource;
            dgBody2.ItemsSource = _viewModel._kotSplitBodyDataSource;
            dgKOTSummaryBodyFooter.ItemsSource = _viewModel._summaryDataSource;
            dgBodyDetailedFooter.ItemsSource = _viewModel._summaryDataSource;
            dgBodySplitFooter.ItemsSource = _viewModel._summaryDataSource;
            wpVoucherDisplay.DataContext = this._viewModel._headerData;
            comboRoundoffType.ItemsSource = this._viewModel.roundoffTypeList;
            comboParty.ItemsSource = this._viewModel.PartyList;
        }

        /// <summary>
        /// This method will initialize the apply default values method before Configuration
        /// </summary>
        private void ApplyDefaultValues()
        {
            // Copies the current header and summary values into their ForConfiguration or Default
            // counterparts. Because PrepareConstructorObjects calls this after
            // ApplyingScreenConfiguration, the copies hold the configured starting state.
            _viewModel._summaryData.IsRowWiseSCForConfiguration = _viewModel._summaryData.IsRowWiseSC;
            _viewModel._headerData.SectionDataForConfiguration = _viewModel._headerData.SectionData;
            _viewModel._headerData.IsComplimentaryforConfiguration = _viewModel._headerData.IsComplimentary;
            _viewModel._headerData.IsBillWiseSplitForConfiguration = _viewModel._headerData.IsBillWiseSplit;
            _viewModel._headerData.IsItemWiseSplitForConfiguration = _viewModel._headerData.IsItemWiseSplit;
            _viewModel._headerData.IsCVSTForConfiguration = _viewModel._headerData.IsCVST;
            _viewModel._headerData.IsNoChargeForConfiguration = _viewModel._headerData.IsNoCharge;
            _viewModel._headerData.NCPercentageForConfiguration = _viewModel._headerData.NCPercentage;
            // The starting service charge rate is kept as DefaultServiceChargeRate, next to the
            // live ServiceChargeRate.
            _viewModel._summaryData.DefaultServiceChargeRate = _viewModel._summaryData.ServiceChargeRate;
            _viewModel._headerData.IsRoomForConfiguration = _viewModel._headerData.IsRoom;
            _viewModel._headerData.PriceListForConfiguration = _viewModel._headerData.PriceList;
            _viewModel._headerData.IsCSTGForConfiguration = _viewModel._headerData.IsCSTG;
            _viewModel._summaryData.DiscRateForConfiguration = _viewModel._summaryData.DiscRate;

            // The CGSC flag and the LQ discount rate are captured the same way as the values
            // above.
            _viewModel._headerData.IsCGSCForConfiguration = _viewModel._headerData.IsCGSC;
            _viewModel._summaryData.LQDiscRateForConfiguration = _viewModel._summaryData.LQDiscRate;

        }

        #endregion

    }
}
