/*
 * Screen for cancelling production purchase quotations: it lets the user pull pending entries into
 * a body grid, then saves header, product and set-off data to the database as one XML document.
 * The constructor wires the view model's header, body and footer data to the controls, applies the
 * role's screen configuration and fills the combo boxes before the screen is shown.
 * DoPendingsProcess loads pending vouchers for the chosen branch and currency and merges their
 * rows into the body. SaveTransaction, reached directly or through ManuVoucherProcess, builds the
 * XML in GetXElementForSave and clears the screen only after a positive voucher number comes back.
 * The voucher series, voucher number and edit flag are fields shared between these paths.
 */
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Production
{
    public partial class ProductionCancelQuotationsUC : UserControl, ITransaction
    {
        LandevelMenuItemData _fmData;
        /// <summary>
        /// Passed to the view model constructor while still 0; SaveMechanism later assigns a real
        /// id to the view model's own _transId, not to this field.
        /// </summary>
        int _transId = 0;
        public ProductionPurchaseViewModel _viewModel;

        #region Class Level Variables

        int _menuItemId;
        /// <summary>
        /// Changes what is saved: SaveTransaction only saves when false, and GetXElementForSave
        /// omits the voucher header element when true.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Set by GetXElementForSave or ManuVoucherProcess and reused in the success message and
        /// the last-voucher display after a save.
        /// </summary>
        string _voucherSeries;
        string text = string.Empty;
        /// <summary>
        /// Holds the manual number chosen in ManuVoucherProcess until GetXElementForSave uses it,
        /// is then overwritten by the parsed stored-procedure result, and is reset to 0 at the end
        /// of ManuVoucherProcess.
        /// </summary>
        int voucherNo;

        /// <summary>
        /// Filled by reference in ApplyingAdvancedBodyConfiguration with the body settings for this
        /// screen and role.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        TrailVersionHelper tvh;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;
        #endregion

        #region Constructor

        /// <summary>
        /// Runtime constructor; the bool overload below builds a bare control used only for
        /// configuration.
        /// </summary>
        public ProductionCancelQuotationsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;

            ch = new ConfigurationHelper();
            dch = new DataConnHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = default(MSGHelper);

            // The view model owns the header, body and footer collections, so it must exist before
            // any binding or configuration step below.
            _viewModel = new ProductionPurchaseViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            // Order matters: the combo TypeIds are set first, then the screen configuration is
            // applied to the header, and only then are item sources loaded, because the party list
            // depends on the header's Branch.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            AssignComboBoxesItemsSource();

            // With LastVoucherNo 12, LastVNo becomes the series, a space, and "12".
            wpVoucherDisplay.DataContext = _viewModel._headerData;
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;

            // Drops the final row of the body collection; RemoveAt(Count - 1) throws
            // ArgumentOutOfRangeException if the collection is empty.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            // Row headers are numbered on each row load rather than stored in the data.
            dgBody.LoadingRow += dgBody_LoadingRow;

            // The last voucher number is shown only once the control is loaded, so the display
            // helper runs after the visual tree exists.
            this.Loaded += ProductionCancelQuotationsUC_Loaded;
        }
        void ProductionCancelQuotationsUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
        }
        /// <summary>
        /// Skips the view model and helpers entirely, so only the label TypeIds are usable on an
        /// instance built this way.
        /// </summary>
        public ProductionCancelQuotationsUC(bool forConfiguration)
        {
            InitializeComponent();

            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            lblPriceList.TypeId = Convert.ToInt32(MstTypeId.AmountTemplate);
            lblVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            lblExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            lblAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            lblTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
            lblCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
        }

        #endregion

        public int TransID { get; set; }

        public string TransName { get; set; }

        #region Methods

        /// <summary>
        /// Branches come from a top-50 query; the party list depends on the
        /// ShowOnlySuppliersInPurchase login option and on the currently selected branch.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.BranchOffice, MasterType.MasterFromDifferentTables);
            comboBranch.ItemsSource = _viewModel.BranchList;

            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;

            comboExecutive.ItemsSource = _viewModel.ExecutiveList;

            comboCurrency.ItemsSource = _viewModel.CurrencyList;

            // The same option check is repeated in the party combo's text-input and key-down
            // handlers, so search results use the same account group as this initial list.
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);
            comboPartyAccount.ItemsSource = _viewModel.PartyList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;

            comboAgent.ItemsSource = _viewModel.AgentList;

            comboTransporter.ItemsSource = _viewModel.TransporterList;

            comboPriceList.ItemsSource = _viewModel.PriceListList;
        }
        /// <summary>
        /// TypeIds tell each custom combo which master type to open when the user asks for a new or
        /// edited master.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = Convert.ToInt32(MstTypeId.BranchOffice);
            comboCurrency.TypeId = Convert.ToInt32(MstTypeId.Currency);
            comboPartyAccount.TypeId = Convert.ToInt32(MstTypeId.PartyAccount);
            comboTaxClass.TypeId = Convert.ToInt32(MstTypeId.TaxClass);
            comboPriceList.TypeId = Convert.ToInt32(MstTypeId.AmountTemplate);
            comboVoucherType.TypeId = Convert.ToInt32(MstTypeId.VoucherType);
            comboExecutive.TypeId = Convert.ToInt32(MstTypeId.Executive);
            comboAgent.TypeId = Convert.ToInt32(MstTypeId.Agent);
            comboTransporter.TypeId = Convert.ToInt32(MstTypeId.Transporter);
        }
        /// <summary>
        /// GetIndex is zero-based, so the first row is labelled "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        /// <summary>
        /// Returns 0 without saving when editMode is true; on a positive result the screen is
        /// cleared and the view model's trans id and the edit flag are reset for the next entry.
        /// </summary>
        public int SaveTransaction()
        {
            int SavedOrNot = 0;

            if (!editMode)
            {
                SavedOrNot = TransSaveProcess();
            }

            if (SavedOrNot > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                editMode = false;
            }

            return SavedOrNot;
        }
        int TransSaveProcess()
        {
            int result = 0;

            // Convert.ToInt32 turns the bool from SaveMechanism into 1 for a save and 0 for a
            // failure.
            result = Convert.ToInt32(SaveMechanism());
            return result;
        }
        /// <summary>
        /// Reads the XML configuration for this menu item and the login user's role; an element
        /// named "Header" drives header fields and layout, and one named "Body" drives grid columns
        /// and the footer.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            XElement screenConfig = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);

            if (screenConfig != null && screenConfig.HasElements)
            {
                foreach (XElement topConfigElement in screenConfig.Elements())
                {
                    if (topConfigElement.Name.ToString() == "Header")
                    {
                        List<XElement> xconfig = topConfigElement.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(xconfig, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(xconfig, wpVoucherDisplay);

                        int visibleColumnsCount = 0;
                        // Every child of wpHeader is cast to StackPanel; a child of another type
                        // would raise InvalidCastException here.
                        foreach (StackPanel sp in wpHeader.Children)
                        {
                            if (sp.Visibility == Visibility.Visible)
                            {
                                visibleColumnsCount += 1;
                            }
                        }
                        // The count of visible header fields decides the header's maximum height.
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnsCount);
                    }
                    else if (topConfigElement.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, topConfigElement, ref userRequiredBodyDict);

                    }
                }
            }

            else
            {
                //When Login user doesn't have Any Screen Configurations

                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);

                // With no configuration, defaults are applied by passing an empty header list and
                // a null body element.
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// The ranges do not overlap, so at most one height is set: for example 18 visible fields
        /// falls in 17–20 and gives 180. Each band of four fields adds 30 to the height, and 29 or
        /// more fields leaves MaxHeight unchanged.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 24 && visibleColumnCount < 29)
            {
                wpHeader.MaxHeight = 240;
            }
            if (visibleColumnCount > 20 && visibleColumnCount < 25)
            {
                wpHeader.MaxHeight = 210;
            }
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                wpHeader.MaxHeight = 180;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                wpHeader.MaxHeight = 150;
            }
            if (visibleColumnCount < 13)
            {
                wpHeader.MaxHeight = 120;
            }
        }

        /// <summary>
        /// ValidTransaction currently returns true, so every call reaches the database; result is
        /// true only when the stored procedure returns a positive integer voucher number.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The next id is the helper's value plus one; if it returns 41, this transaction
                // is saved as 42.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                // Must run before the parse below, because it reads voucherNo (the manual number,
                // if any) and recomputes _voucherSeries.
                XElement data = GetXElementForSave();
                // Sends the whole XML with the Insert operation and gets the voucher number back
                // as a string.
                string voucherString = dch.GetResultFromDataBase(SPName.ProductionPurchasesMasterIAE.ToString(), data, TransType.Insert.ToString());
                // When the stored procedure returns a non-numeric string, 0 or a negative number,
                // result is false and a check-values message appears.
                result = Int32.TryParse(voucherString, out voucherNo);
                if (result && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.MessagesWithSingleButton, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);
                    // Stored in the menu data so the constructor and SetColorToTheLastVoucherNo
                    // can redisplay the last voucher later.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else
                {
                    result = false;
                    msh.MessageBox(MessageType.MessagesWithDoubleButtons, "Please check the entered values.");
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a "Trans" root whose children are, in order, the voucher header (new entries
        /// only), the enquiry header, product rows and pending set-off rows.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement data = new XElement("Trans");
            // The current _voucherSeries and the ManualVoucher flag are passed in, so a series
            // chosen in the manual voucher dialog is handled here too.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, 
                _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty, _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Carries the voucher number, edit flag and the trans id just assigned in
            // SaveMechanism.
            XElement headerData = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);
            XElement enqHeaderData = _viewModel.GetHeaderDataXElementForEnquires();
            XElement productsData = _viewModel.GetProductsDataXElementRowWiseForPurchaseQuotation();
            XElement pendingSetoffData = _viewModel.GetPendingSetoffDataXElementForPurchaseQuotationCancellation();

            if (editMode)
            {

                data.Add(enqHeaderData, productsData, pendingSetoffData);
            }
            else
            {
                data.Add(headerData, enqHeaderData, productsData, pendingSetoffData);
            }
            return data;
        }

        /// <summary>
        /// Body is cleared before the header.
        /// </summary>
        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();

        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            // Repeats the constructor's removal of the last body row after the view model clears
            // the body.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
        }

        public void EditTransaction()
        {

        }

        /// <summary>
        /// Runs the print designer in reprint mode with empty header and body data and a summary
        /// built from the view model.
        /// </summary>
        public void PrintDesignTransaction()
        {
            NewPrintDesignHelper npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.ReprintTransaction.ToString());
            npdh.PrintDesignProcess(new ProductionPurchaseHeaderData(null), new ProductioPurchaseBodyData(null), 
                new ProductionPurchaseSummaryData(_viewModel), PrintMode.ReprintTransaction.ToString());
        }

        public bool PrintTransaction()
        {
            return true;
        }

        public bool ReprintTransaction()
        {
            return true;
        }

        /// <summary>
        /// Menu items with a positive BaseMenuItemId are configured as derived transactions; others
        /// get the extra argument 1.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
                ch.ConfigurationInTransactions(_fmData, this);   //NOT BASE TRANSACTIONS
            else
                ch.ConfigurationInTransactions(_fmData, this, 1); //BASE TRANSACTIONS

            return true;
        }

        public bool ValidTransaction()
        {
            return true;
        }

        /// <summary>
        /// Refresh and clear both hand the menu data back to the configuration helper rather than
        /// resetting fields here.
        /// </summary>
        public void RefreshTransaction()
        {
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }



        public int DeleteTransaction()
        {
            return 1;
        }

        public int ImportTransaction()
        {
            return 1;
        }

        /// <summary>
        /// Opens the date-wise register for this menu item; always returns 1.
        /// </summary>
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId.DateWiseRegister, _fmData);
            return 1;

        }

        /// <summary>
        /// Loads pending entries of the SalesEnquiry type using the ProductionSalesEnquiry menu id.
        /// </summary>
        private void btGetQuotations_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesEnquiry, Convert.ToInt32(MenuItemId.ProductionSalesEnquiry));
        }

        /// <summary>
        /// Needs a branch and a party with positive ids; otherwise it shows a message and moves
        /// focus to the missing combo.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {

            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();

                    // The query uses branch, menu item, currency and the header date in yyyyMMdd
                    // form; the first argument is 0.
                    ObservableCollection<PendingsData> pDataCollection = ph.GetPendingsDataCollectionForProductionPurchaseQuaotation(0, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                    if (pDataCollection.Count > 0)
                    {
                        Transactions.PendingsWindow pw = new Transactions.PendingsWindow(pDataCollection, pendingType.ToString());
                        // Modal; the selection is read only after the window closes.
                        pw.cwin.ShowDialog();

                        if (pw.SelectedVouchersList.Count > 0)
                        {
                            XElement purchasePendingsDataForSelectedVoucherNos = ph.GetProductionPurchasePendingDataBySelectedVoucherNos(pw.SelectedVouchersList, menuItemId, pendingType);

                            bool append = false;

                            // A null result leaves the body untouched but the grid is still
                            // rebound and the footer recalculated below.
                            if (purchasePendingsDataForSelectedVoucherNos != null)
                            {
                                //Clear Datasource if not any Previous Entry, else append to present rows
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // A false return keeps other rows but removes those tied
                                        // to the selected pending ids, so re-selected pendings are
                                        // not added twice; a true return appends to all existing
                                        // rows.
                                        if (!msh.MessageBox(MessageType.MessagesWithSingleButton, "Do you want to clear the data?", "Yes", "No"))
                                        {
                                            append = false;
                                            //Clear Only Filling Pendings Data
                                            foreach (XElement e in purchasePendingsDataForSelectedVoucherNos.Elements())
                                            {
                                                if (e.Attribute("PendingId") != null)
                                                {
                                                    long pId = Convert.ToInt64(e.Attribute("PendingId").Value);
                                                    ClearTheFilledPendingMIData(pId);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            append = true;
                                        }
                                    }
                                    else
                                    {
                                        // In edit mode the screen leaves edit mode and the body is
                                        // refilled rather than appended to.
                                        editMode = false;
                                        append = false;
                                    }
                                }

                                // The append flag decides whether the filled rows replace or
                                // extend the current body.
                                _viewModel.BodyFillingValuesForEnquriyAndQuotation(purchasePendingsDataForSelectedVoucherNos, pendingType, append, true);
                                foreach (var v in _viewModel._bodyDataSource)
                                {
                                    // Each row's last purchase price is looked up by its product
                                    // id after filling.
                                    v.LastPurchasePrice = ch.GetLastPurchasePriceFilling(v.Product.Id);
                                }

                                // Drops the last row again after filling, as the constructor does.
                                _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                            }

                            // Rebinding is needed because ClearTheFilledPendingMIData replaces the
                            // collection instance, and the grid would otherwise keep showing the
                            // old one.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            // Footer totals are recalculated from the body after every fill.
                            _viewModel.UpdateFooterData();
                        }
                    }
                    else
                    {
                        // Shown when the query returns no pending entries.
                        msh.MessageBox(MessageType.MessagesWithSingleButton, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.MessagesWithSingleButton, "Please select the Party.");
                    comboPartyAccount.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.MessagesWithSingleButton, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        private void ClearTheFilledPendingMIData(long pendingId)
        {
            // Builds a new collection without the rows for this pending id; anything bound to the
            // previous instance does not see the change until rebound.
            _viewModel._bodyDataSource = new ObservableCollection<ProductioPurchaseBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingId.Equals(pendingId)).ToList());
        }

        /// <summary>
        /// Clicking the row-number area switches to full-row selection and selects the current
        /// cell's row; the as-cast gives null, and so no selection, for items of another type.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = (dgBody.CurrentCell.Item as ProductioPurchaseBodyData);
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
        }

        public void ViewTransaction()
        {
        }

        /// <summary>
        /// Leaves edit mode first, clearing the screen and restoring the last voucher display, then
        /// opens the manual voucher flow; always returns 1.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();

            return 1;
        }

        /// <summary>
        /// The series is built from branch, party, executive, voucher type and contra account texts
        /// with ManualVoucher 0, before the dialog lets the user change it.
        /// </summary>
        private void ManuVoucherProcess()
        {

            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, _viewModel._headerData.Party.VoucherSeriesText,
                _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);

            ManualVoucherNoData manuVData = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // A dialog closed without save or print leaves the header unchanged.
            if (manuVData.saveClicked || manuVData.printClicked)
            {
                _viewModel._headerData.VoucherNo = manuVData.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = manuVData.VoucherSeries;
                _viewModel._headerData.VoucherSeries = manuVData.VoucherSeries;

                // A number of 0 or less copies the series and number but neither saves nor prints.
                if (voucherNo > 0)
                {
                    // The flag tells GetXElementForSave and the voucher header that the number was
                    // entered by hand.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (manuVData.saveClicked)
                    {
                        // The save path runs SaveTransaction, so the manual number reaches
                        // GetXElementForSave through the voucherNo field.
                        int trans = SaveTransaction();
                    }
                    else if (manuVData.printClicked)
                    {
                        bool trans = PrintTransaction();
                    }
                }
            }

            // Reset on every path, so the next ordinary save does not reuse the manual number or
            // flag.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Rebuilds the displayed last voucher from the menu data, discarding a value shown while
        /// editing.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo);

        }
        #endregion

        #region ComboBox PreviewTextInput and PreviewKeyDown

        private void comboPartyAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter ("\r") is not passed on to the search.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);
                }
                else
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);
                }
            }
        }

        /// <summary>
        /// Branch search uses the same list and master type as the initial branch load.
        /// </summary>
        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.BranchOffice, sender as ComboBox, e, _viewModel.BranchList, MasterType.MasterFromDifferentTables);
        }
        #endregion
        /// <summary>
        /// Gives callers the header date and, through lockDays, the menu's lock-day setting.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;

            return _viewModel._headerData.Date;
        }

        /// <summary>
        /// Unlike the text-input handler, every key is passed on, including Enter.
        /// </summary>
        private void comboPartyAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);

            }
            else
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.DifferentMasterTablesButOneSpType, _viewModel._headerData.Branch);

            }
        }

        /// <summary>
        /// Returns 1 without changing any state.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
    }
}
