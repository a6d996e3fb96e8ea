/*
 * Implements a voucher-entry screen: a header of master selections, a product grid filled from
 * pending vouchers chosen for a party, and a footer, all bound to one ProductionPurchaseViewModel.
 * The constructor builds the helpers and view model, binds the panels, applies the role's XML
 * screen configuration and loads the combo box lists. A button opens a pendings dialog, and the
 * selected vouchers' product rows are merged into the body. Saving, either directly or through the
 * manual voucher path, builds a Trans XML document and sends it to a stored procedure. The fields
 * _voucherSeries, voucherNo and editMode carry state between these two save paths.
 */
using PrivoLia;
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = PrivoLia.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MstTypeGroup = TalleTor.MstTypeGroup;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for ProductionPurchaseEnquiryCancellationsUC.xaml
    /// </summary>
    public partial class ProductionPurchaseEnquiryCancellationsUC : UserControl, ITransaction
    {
        /// <summary>
        /// Menu item data for this screen; it supplies the menu id, lock days and the last saved
        /// series and number, which SaveMechanism updates after each successful save.
        /// </summary>
        LandevelMenuItemData _fmData;
        public ProductionPurchaseViewModel _viewModel;
        private int _menuItemId;
        /// <summary>
        /// Voucher series last computed by GetXElementForSave or chosen in ManuVoucherProcess; it
        /// is used in the success message and in LastVNo.
        /// </summary>
        string _voucherSeries;
        /// <summary>
        /// Voucher number sent in the advanced voucher data; it is set by the manual voucher dialog
        /// or by the save result, and ManuVoucherProcess resets it to 0.
        /// </summary>
        int voucherNo;
        int _transId = 0;
        /// <summary>
        /// Starts false. SaveTransaction saves only while it is false, and GetXElementForSave adds
        /// the voucher data element only while it is false.
        /// </summary>
        private bool editMode = false;
        /// <summary>
        /// Filled by reference in ApplyingAdvancedBodyConfiguration during
        /// ApplyingScreenConfiguration.
        /// </summary>
        Dictionary<string, string> userRequiredBodyDict;
        ConfigurationHelper ch;
        ListHelper lh;
        TrailVersionHelper tvh;
        DataConnHelper dch;
        VoucherSeriesNoDisplayHelper vsnd;
        MSGHelper msh;

        public ProductionPurchaseEnquiryCancellationsUC(LandevelMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            _menuItemId = _fmData.MenuItemId;
            ch = new ConfigurationHelper();
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            dch = new DataConnHelper();
            vsnd = new VoucherSeriesNoDisplayHelper();
            msh = new MSGHelper();

            // _transId is still 0 here, so the view model starts without a transaction id;
            // SaveMechanism assigns the real one later.
            _viewModel = new ProductionPurchaseViewModel(_menuItemId, _transId);
            userRequiredBodyDict = new Dictionary<string, string>();

            wpHeader.DataContext = _viewModel._headerData;
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            dgFooter.ItemsSource = _viewModel._footerDataSource;

            // AssignComboBoxesItemsSource runs after the configuration step, which receives
            // _headerData, because the party list query reads _headerData.Branch.
            SetMstTypeIdsToCustomComboBoxForMasterWindowOpen();
            ApplyingScreenConfiguration();
            AssignComboBoxesItemsSource();

            wpVoucherDisplay.DataContext = _viewModel._headerData;
            // LastVNo is the series and number joined by one space; series "A" with number 5 gives
            // "A 5".
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;

            // removing the dummy row (last row) of DataGrid
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count -1);

            dgBody.LoadingRow += dgBody_LoadingRow;

            Loaded += ProductionPurchaseEnquiryCancellationsUC_Loaded;
        }

        /// <summary>
        /// Shows the last voucher number once the control is loaded into the visual tree.
        /// </summary>
        private void ProductionPurchaseEnquiryCancellationsUC_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Configuration-only constructor: it only tags the labels with master type ids, and
        /// _viewModel, _fmData and every helper field stay null on this path.
        /// </summary>
        public ProductionPurchaseEnquiryCancellationsUC(bool forConfiguration)
        {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }
        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            lblBranch.TypeId = 7;
            lblTaxClass.TypeId = (int)MstTypeId._1107;
            lblPriceList.TypeId = (int)MstTypeId._1104;
            lblVoucherType.TypeId = (int)MstTypeId._1105;
            lblExecutive.TypeId = (int)MstTypeId._1106;
            lblAgent.TypeId = (int)MstTypeId._1181;
            lblTransporter.TypeId = (int)MstTypeId._1182;
            lblCurrency.TypeId = (int)MstTypeId._1187;
        }
        /// <summary>
        /// Row headers are 1-based: the row at index 0 shows "1".
        /// </summary>
        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Branch uses a top-50 database query. The party list depends on the
        /// ShowOnlySuppliersInPurchase option and on the header branch. The other lists come from
        /// the view model as they are.
        /// </summary>
        private void AssignComboBoxesItemsSource()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId._1101, MasterType.Branch);
            comboBranch.ItemsSource = _viewModel.BranchList;
            comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            comboExecutive.ItemsSource = _viewModel.ExecutiveList;
            comboCurrency.ItemsSource = _viewModel.CurrencyList;
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            else
                _viewModel.PartyList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, MasterType.Party, _viewModel._headerData.Branch);
            comboPartyAccount.ItemsSource = _viewModel.PartyList;

            comboTaxClass.ItemsSource = _viewModel.TaxClassList;
            comboAgent.ItemsSource = _viewModel.AgentList;
            comboTransporter.ItemsSource = _viewModel.TransporterList;

            comboPriceList.ItemsSource = _viewModel.PriceListList;
        }

        /// <summary>
        /// The type ids tell each custom combo box which master window to open.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            comboBranch.TypeId = (int)MstTypeId._1101;
            comboCurrency.TypeId = (int)MstTypeId._1187;
            comboPartyAccount.TypeId = (int)LandevelEnums.MstTypeId._1004;
            comboTaxClass.TypeId = (int)MstTypeId._1107;
            comboPriceList.TypeId = (int)MstTypeId._1104;
            comboVoucherType.TypeId = (int)MstTypeId._1105;
            comboExecutive.TypeId = (int)MstTypeId._1106;
            comboAgent.TypeId = (int)MstTypeId._1181;
            comboTransporter.TypeId = (int)MstTypeId._1182;
        }
        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Returns 1 when SaveMechanism succeeds and 0 otherwise, including in edit mode, where
        /// nothing is saved. A positive result clears the screen, resets the view model's
        /// transaction id and leaves edit mode.
        /// </summary>
        public int SaveTransaction()
        {
            int val = 0;
            
            if (!editMode)
            {
                val = TransSaveProcess();
            }

            if (val > 0)
            {
                ClearingTheTransactionValues();
                _viewModel._transId = 0;
                editMode = false;
            }

            return val;
        }

        /// <summary>
        /// Converts SaveMechanism's bool to an int: true gives 1, false gives 0.
        /// </summary>
        private int TransSaveProcess()
        {
            int val = 0;
            val = Convert.ToInt32(SaveMechanism());

            return val;
        }

        /// <summary>
        /// With no configuration, or one without elements, defaults are applied: an empty header
        /// list and a null body element. Otherwise "Header" and "Body" elements are handled, and
        /// any other element name is skipped.
        /// </summary>
        private void ApplyingScreenConfiguration()
        {
            var xc = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (xc != null && xc.HasElements)
            {
                foreach (var xElement in xc.Elements())
                {
                    if (xElement.Name.ToString() == "Header")
                    {
                        var list = xElement.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(list, _viewModel._headerData, wpHeader);
                        ch.GetTopFieldsConfiguraion(list, wpVoucherDisplay);

                        int visibleCount = 0;
                        // The foreach casts every header child to StackPanel, so the header panel
                        // must hold only StackPanels. The visible count then sets the header
                        // height.
                        foreach (StackPanel item in wpHeader.Children)
                        {
                            if (item.Visibility == System.Windows.Visibility.Visible)
                            {
                                visibleCount++;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleCount);
                    }
                    else if (xElement.Name.ToString() == "Body")
                    {
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, xElement, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, wpCustomRunBinding, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// The ranges do not overlap, so at most one height is set: 25 to 28 gives 240, 21 to 24
        /// gives 210, 17 to 20 gives 180, 13 to 16 gives 150, and 12 or fewer gives 120. For
        /// example, 18 visible fields give 180. A count of 29 or more leaves MaxHeight unchanged.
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

        private bool SaveMechanism()
        {
            var flag = false;
            if (ValidTransaction() == true)
            {
                // The new transaction id is the branch's current id plus one; 41 gives 42. It is
                // set before GetXElementForSave, which writes it into the voucher data.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;
                // This call also recomputes _voucherSeries, which the success message below
                // depends on, so it must run before the message.
                var xml = GetXElementForSave();
                var voucherNumber = dch.GetResultFromDataBase(SPName.Advanced_Voucher_Enquire_Save.ToString(), xml, TransType.Save.ToString());
                // voucherNo is overwritten by the number the database returns. flag is true only
                // when that result parses as a positive integer, and it is the value passed back to
                // SaveTransaction.
                flag = int.TryParse(voucherNumber, out voucherNo);

                // A zero or negative number with a successful parse shows an alert and sets flag
                // to false, so SaveTransaction keeps the entered values on screen.
                if (flag && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Success, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo.ToString();

                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    // Storing the series and number in _fmData lets SetColorToTheLastVoucherNo
                    // show them again after a manual voucher entry.
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (flag && voucherNo <= 0)
                {
                    flag = false;
                    msh.MessageBox(MessageType.Alert, "Please check the entered values.");
                }
                else
                {
                    // A failed parse leaves flag false and voucherNo 0.
                    msh.MessageBox(MessageType.Alert, "Please check the entered values.");
                }
            }

            return flag;
        }

        /// <summary>
        /// Builds the Trans root with the voucher data, header, body and pending set-off elements,
        /// in that order. In edit mode the voucher data element is left out.
        /// </summary>
        private XElement GetXElementForSave()
        {
            XElement xel = new XElement("Trans");

            // The current _voucherSeries and ManualVoucher are passed in, so a series picked in
            // the manual voucher dialog reaches this calculation.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
                    string.Empty, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, string.Empty, string.Empty,
                    _viewModel._headerData.ManualVoucher, _voucherSeries);

            var advancedVoucherDataXel = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, 0, editMode, _viewModel._transId, _viewModel._headerData.ManualVoucher);

            var headerXel = _viewModel.GetHeaderDataXElementForEnquires();
            var bodyXel = _viewModel.GetProductsDataXElementRowWiseForPurchaseQuotation();
            var pendingsXel = _viewModel.GetPendingSetoffDataXElementForPurchaseEnquiryCancellation();

            if (editMode)
            {
                xel.Add(headerXel, bodyXel, pendingsXel);
            }
            else
            {
                xel.Add(advancedVoucherDataXel, headerXel, bodyXel, pendingsXel);
            }

            return xel;
        }

        private void ClearingTheTransactionValues()
        {
            ClearingAccountsBodyValues();
            ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
        }

        /// <summary>
        /// RemoveAt(Count - 1) drops the last row after the view model clears the body, as the
        /// constructor does. It throws if the collection is empty at that point.
        /// </summary>
        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearingAccountsBodyValues();
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
        }

        private void miDelete_Click(object sender, System.Windows.RoutedEventArgs e)
        {

        }

        /// <summary>
        /// The current cell's item is cast with as, so an item of another type selects nothing.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as ProductioPurchaseBodyData;
        }
        public void EditTransaction()
        {

        }

        public void PrintDesignTransaction()
        {
            // The print designer gets empty header and body objects and a summary built from the
            // live view model.
            var npdh = new NewPrintDesignHelper(_menuItemId, PrintMode.Production.ToString());
            npdh.PrintDesignProcess(new ProductionPurchaseHeaderData(null), new ProductioPurchaseBodyData(null), new ProductionPurchaseSummaryData(_viewModel), PrintMode.Production.ToString());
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
        /// When the menu item has a base menu item, the two-argument overload is used; otherwise an
        /// extra 1 is passed.
        /// </summary>
        public bool ConfigureTransaction()
        {
            if (_fmData.BaseMenuItemId > 0)
            {
                ch.ConfigurationInTransactions(_fmData, this);
            }
            else
            {
                ch.ConfigurationInTransactions(_fmData, this, 1);
            }
            return true;
        }
        public bool ValidTransaction()
        {
            return true;
        }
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
        public int GenerateStatementOfTransaction()
        {
            ch.GenerateStatementOfRequiredTransaction(MenuItemId._5656, _fmData);
            return 1;
        }
        private void btnGetPurchaseEnquiries_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType._2052041, Convert.ToInt32(MenuItemId._2360));
        }

        /// <summary>
        /// Works only when the branch and the party are both selected; otherwise a message is shown
        /// and focus moves to the missing combo. Pendings are queried by party, branch, menu id,
        /// currency and the date as yyyyMMdd.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    PendingsHelper ph = new PendingsHelper();
                    ObservableCollection<PendingsData> _pendingsDataCollection = ph.GetPendingsDataCollectionForProductionPurchaseQuaotation(_viewModel._headerData.Party.Id,
                        _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                    if (_pendingsDataCollection.Count > 0)
                    {
                        PendingsWindow pw = new PendingsWindow(_pendingsDataCollection, pendingType.ToString());
                        // ShowDialog blocks until the user closes the window, so
                        // SelectedVouchersList is final when it is read below.
                        pw.cwin.ShowDialog();
                        if (pw.SelectedVouchersList.Count > 0)
                        {
                            XElement xel = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId), new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)));
                            foreach (var item in pw.SelectedVouchersList)
                            {
                                XElement innerXelement = new XElement("VoucherData", new XAttribute("VoucherNo", item));
                                xel.Add(innerXelement);
                            }

                            var productionPurchasePendingXel = ph.GetProductionPurchasePendingDataBySelectedVoucherNos(pw.SelectedVouchersList, menuItemId, pendingType);

                            bool clearAll = false;
                            if (productionPurchasePendingXel != null)
                            {
                                // Existing rows matter only when the body has more than one row.
                                // With one row or none, clearAll stays false.
                                if (_viewModel._bodyDataSource.Count > 1)
                                {
                                    if (!editMode)
                                    {
                                        // When MessageBox returns false, only rows from the
                                        // re-selected pendings are removed, so those vouchers are
                                        // not added twice. When it returns true, clearAll asks the
                                        // fill step to replace the body.
                                        if (!msh.MessageBox(MessageType.Success, "Do you want to clear the data?", "Yes", "No"))
                                        {
                                            clearAll = false;
                                            foreach (var item in productionPurchasePendingXel.Elements())
                                            {
                                                if (item.Attribute("PendingId") != null)
                                                {
                                                    long pendingId = Convert.ToInt64(item.Attribute("PendingId").Value);
                                                    ClearTheFilledPendingMIData(pendingId);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            clearAll = true;
                                        }
                                    }
                                    else
                                    {
                                        // In edit mode nothing is asked: edit mode is left and the
                                        // rows are kept.
                                        editMode = false;
                                        clearAll = false;
                                    }
                                }

                                _viewModel.BodyFillingValuesForEnquriyAndQuotation(productionPurchasePendingXel, pendingType, clearAll, true);

                                foreach (ProductioPurchaseBodyData body in _viewModel._bodyDataSource)
                                {
                                    // Every row, old or new, gets its last purchase price
                                    // refreshed by product id.
                                    body.LastPurchasePrice = ch.GetLastPurchasePriceFilling(body.Product.Id);
                                }
                            }

                            // Rebinding is needed because ClearTheFilledPendingMIData replaces the
                            // collection instance, and the grid would otherwise keep showing the
                            // old one.
                            dgBody.ItemsSource = _viewModel._bodyDataSource;
                            _viewModel.UpdateFooterData();

                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Success, "There are no Pending " + pendingType + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Success, "Please select the Party.");
                    comboPartyAccount.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Success, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Builds a new collection without the rows of one pending: rows with PendingId 7, 7 and 9
        /// filtered by 7 leave only the row with 9. The instance changes, so bindings must be reset
        /// afterwards.
        /// </summary>
        private void ClearTheFilledPendingMIData(long pendingId)
        {
            _viewModel._bodyDataSource = new ObservableCollection<ProductioPurchaseBodyData>(_viewModel._bodyDataSource.Where(x => !x.PendingId.Equals(pendingId)).ToList());
        }
        public void ViewTransaction()
        {

        }
        /// <summary>
        /// Edit mode is cleared first, which restores the last voucher display, so the manual
        /// number starts from an empty screen. The method always returns 1.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if(editMode)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }

            ManuVoucherProcess();

            return 1;
        }

        /// <summary>
        /// Unlike GetXElementForSave, the series is built from the party and contra account series
        /// texts as well. The dialog returns the chosen number and series and which button was
        /// pressed.
        /// </summary>
        private void ManuVoucherProcess()
        {
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date, _viewModel._headerData.Branch.VoucherSeriesText,
               _viewModel._headerData.Party.VoucherSeriesText, _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText, 
               _viewModel._headerData.ContraAccount.VoucherSeriesText, string.Empty, 0, string.Empty);
            ManualVoucherNoData MVnd = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            if (MVnd.saveClicked || MVnd.printClicked)
            {
                _viewModel._headerData.VoucherNo = MVnd.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;

                _voucherSeries = MVnd.VoucherSeries;
                _viewModel._headerData.VoucherSeries = MVnd.VoucherSeries;
                // A manual number is used only when it is positive. Save takes precedence over
                // print when both flags are set, and the save path reads ManualVoucher 1 and this
                // series in GetXElementForSave.
                if (voucherNo > 0)
                {
                    _viewModel._headerData.ManualVoucher = 1;
                    if (MVnd.saveClicked)
                    {
                        var save = SaveTransaction();
                    }
                    else if (MVnd.printClicked)
                    {
                        var print = PrintTransaction();
                    }
                }
            }
            // These resets always run, so a later ordinary save starts with ManualVoucher 0,
            // voucherNo 0 and edit mode off.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Rebuilds LastVNo from _fmData, which holds the last successful save, and redisplays it.
        /// </summary>
        private void SetColorToTheLastVoucherNo()
        {
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
		}

        private void comboPartyAccount_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Enter, which arrives as "\r", is not passed to the search. Other text searches
            // within the same account group that AssignComboBoxesItemsSource chose.
            if (e.Text != "\r")
            {
                if (LoginUserOptions.ShowOnlySuppliersInPurchase)
                {
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
                }
                else
                    ch.comboCommonMstPreviewTextInput(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId._1101, sender as ComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        /// <summary>
        /// Returns the header date and sets lockDays from the menu item data, so callers can check
        /// the date against the lock period.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }
        /// <summary>
        /// Unlike the text handler, every key reaches the helper, including Enter.
        /// </summary>
        private void comboPartyAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().SupplierAccountsWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
            }
            else
                ch.comboCommonMstPreviewKeyDown(new MstTypeGroup().PartiesGroupWithCashBankODAccounts, sender as ComboBox, e, _viewModel.PartyList, MasterType.Party, _viewModel._headerData.Branch);
        }

        public int CancelTransaction()
        {
            return 1;
        }
    }
}
