/*
 * Builds a dialog for choosing a party and pulling that party's pending sales orders or deliveries
 * into a POS view model. The constructor stores the view model, a pending type and two edit flags,
 * then builds controls that bind to the view model's header data. The pending button checks
 * branch, party and currency, and can first run a bills adjustment. It then fetches pendings and
 * lets the user pick vouchers in a second window. The picked vouchers are turned into product XML
 * that fills the view model, and the dialog closes through the same check the Ok button uses.
 * Changing the party drops pending-derived body rows, and nothing here shows cwin, which is public
 * so the caller can display it.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Xml.Linq;
using MstTypeGroup = TalleTor.MstTypeGroup;
using Constants = TalleTor.Constants;

namespace RalbeFen
{
    /// <summary>
    /// The visible UI lives in cwin, not in this Window itself; all state is read from and written
    /// to the shared view model.
    /// </summary>
    public class AccRetailPOSPendingWindow : Window
    {
        ConfigurationHelper ch = new ConfigurationHelper();
        MSGHelper msh = new MSGHelper();
        AccountingPOSViewModelNew _viewModel;
        /// <summary>
        /// A value of 1 selects sales orders and 2 selects deliveries; any other value leaves the
        /// button without a caption, and clicking it does nothing.
        /// </summary>
        int _pendingType = 0;
        public CustomWindow cwin;
        /// <summary>
        /// editMode is passed to BillsAdjustment and stops the Adjusted reset on party change. It
        /// is also cleared after the first fill in edit mode, so later fills ask whether to clear
        /// rows.
        /// </summary>
        bool editMode = false, atEditMode = false;
        public AccRetailPOSPendingWindow(AccountingPOSViewModelNew viewModel, int pendingType, bool editModeP, bool ateditModeP)
        {
            _viewModel = viewModel;
            _pendingType = pendingType;
            this.editMode = editModeP;
            this.atEditMode = ateditModeP;
            // Controls are built here, so the view model must already hold _headerData,
            // _summaryData and PartyList.
            AddControlsToGrid();
        }
        public void AddControlsToGrid()
        {
            CustomGrid gridsource = new CustomGrid();
            HorizontalWrapPanel panel = new HorizontalWrapPanel() { Name = "header" };
            HorizontalStackPanel spParty = new HorizontalStackPanel() { Margin = new Thickness(10, 10, 0, 0), Name = "spParty" };
            CustomLabel lblParty = new CustomLabel() { Name = "lblParty", Text = "Party", Width = 80 };
            CustomPartyComboBox comboParty = new CustomPartyComboBox() { Name = "comboParty", Width = 160 };
            // The binding has no source of its own and resolves against gridsource's DataContext,
            // which is _headerData, so the selected party lands in _headerData.Party.
            Binding b = new Binding();
            b.Path = new PropertyPath("Party");
            b.Mode = BindingMode.TwoWay;
            b.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            comboParty.DisplayMemberPath = "Name";
            comboParty.SetBinding(Selector.SelectedItemProperty, b);
            comboParty.PreviewKeyDown += new KeyEventHandler(comboParty_PreviewKeyDown);
            comboParty.PreviewKeyUp += new KeyEventHandler(comboParty_PreviewKeyUp);
            comboParty.PreviewTextInput += new TextCompositionEventHandler(comboParty_PreviewTextInput);
            comboParty.SelectionChanged += new SelectionChangedEventHandler(comboParty_SelectionChanged);
            comboParty.ItemsSource = _viewModel.PartyList;
            // Whatever value this checkbox sets, the pending fill copies header values only when
            // _headerData.FPH equals 1.
            CheckBox chkIsAgnstRef = new CheckBox() { Margin = new Thickness(10, 20, 0, 0), Content = "FPH", ToolTip = "Fill Pending Header", Width = 60, Height = 30 };
            Binding b1 = new Binding("FPH");
            b1.Mode = BindingMode.TwoWay;
            b1.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            chkIsAgnstRef.SetBinding(CheckBox.IsCheckedProperty, b1);
            spParty.Children.Add(lblParty);
            spParty.Children.Add(comboParty);
            spParty.Children.Add(chkIsAgnstRef);

            HorizontalStackPanel spPendings = new HorizontalStackPanel();
            spParty.Name = "spPendings";
            spPendings.Margin = new Thickness(80, 10, 0, 0);
            CustomButton btnPending = new CustomButton();
            if (_pendingType == 1)
                btnPending.Content = "Get Pending Orders";
            else if (_pendingType == 2)
                btnPending.Content = "Get Pending Deliveries";
            btnPending.Width = 150;
            btnPending.Click += new RoutedEventHandler(getPendings_Click);
            spPendings.Children.Add(btnPending);


            panel.Children.Add(spParty);
            panel.Children.Add(spPendings);
            gridsource.Children.Add(panel);
            gridsource.DataContext = _viewModel._headerData;
            // The header flag is seeded from the summary each time the controls are built, so the
            // checkbox starts at the summary's value.
            _viewModel._headerData.FPH = _viewModel._summaryData.FPH;
            comboParty.Focus();
            cwin = new CustomWindow(gridsource, "Ok", "Cancel", "Pending Orders");
            cwin.Height = 200;
            cwin.Width = 400;
            cwin.isOkClickEventDisabled = true;
            // Ok is routed to OKClickProcess, so the window only closes once a party with a
            // positive Id is chosen.
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            OKClickProcess();
        }
        /// <summary>
        /// This is also called at the end of a successful pending fill. Because that path has
        /// already checked the party, the dialog closes there.
        /// </summary>
        void OKClickProcess()
        {
            if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Please select the Party.");
            }
        }
        void getPendings_Click(object sender, RoutedEventArgs e)
        {
            // Orders are fetched under the SalesPOSVoucherCreation menu id and deliveries under
            // SalesDirectInvoice; that id is also written into the voucher XML.
            if (_pendingType == 1)
                DoPendingsProcess(LandevelEnums.PendingType.SalesOrder, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesPOSVoucherCreation));
            else if (_pendingType == 2)
                DoPendingsProcess(LandevelEnums.PendingType.SalesDelivery, Convert.ToInt32(TalleTor.LandevelEnums.MenuItemId.SalesDirectInvoice));

        }
        /// <summary>
        /// The checks run in the order branch, party, currency, and the first one that fails shows
        /// its message. Only Party is tested for null; Branch and Currency are dereferenced
        /// directly.
        /// </summary>
        void DoPendingsProcess(TalleTor.LandevelEnums.PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // When the option is on, the adjustment runs on every click, before the
                        // pendings are fetched.
                        if (Constants.LoginUserOptions.AdjustSalesOrderValue)
                        {
                            DoSalesOrderBillsAdjustmentProcess();
                        }
                        PendingsHelper ph = new PendingsHelper();
                        // The same helper call serves both orders and deliveries; only menuItemId
                        // differs, and the header date is passed in its yyyyMMdd form.
                        ObservableCollection<PendingsData> dt = ph.GetPendingsDataForDeliveries(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId,
                           _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);

                        if (dt.Count > 0)
                        {
                            PendingsWindow window = new PendingsWindow(pendingType.ToString(), dt);
                            window.cwin.ShowDialog();
                            // If the user picks no voucher, nothing changes and this dialog stays
                            // open.
                            if (window.SelectedVouchersList.Count > 0)
                            {
                                // The result has the form PendingVouchersData with a MenuItemId
                                // attribute; for example, picking two vouchers adds two
                                // VoucherData children, each carrying its VoucherNo.
                                XElement pendingVouchersData = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));

                                foreach (string voucherNo in window.SelectedVouchersList)
                                {
                                    XElement voucherData = new XElement("VoucherData", new XAttribute("VoucherNo", voucherNo));
                                    pendingVouchersData.Add(voucherData);
                                }

                                XElement xmlProducts = ph.GetProductsXElementByGivenPendingsXElement(pendingVouchersData, LandevelEnums.SPName.FuncPendingsSelPendingDataByMenuItemId, LandevelEnums.TransType.Sales);

                                // When the product XML is null or empty, the view model is left
                                // untouched and the dialog stays open.
                                if (xmlProducts != null && xmlProducts.HasElements)
                                {
                                    // clearData stays true unless the user declines clearing. With
                                    // one body row or fewer, no question is asked.
                                    bool clearData = true;
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        if (!editMode)
                                        {
                                            // getPendings_Click only passes SalesOrder or
                                            // SalesDelivery, so this test always holds here.
                                            if (pendingType == LandevelEnums.PendingType.SalesOrder || pendingType == LandevelEnums.PendingType.SalesDelivery)
                                            {
                                                if (msh.MessageBox(LandevelEnums.MessageType.Info, "Do you want to clear the data?", "Yes", "No") == false)
                                                {
                                                    clearData = false;
                                                    // Declining still removes existing rows of this same
                                                    // pending type, matched by the enum's numeric value;
                                                    // manual rows and rows of the other type are kept,
                                                    // and the new rows are then added to them.
                                                    ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                                }

                                            }
                                        }
                                        else
                                        {
                                            editMode = false;
                                        }
                                    }

                                    // An empty Data element is handed to the body fill.
                                    XElement toFilldata = new XElement("Data");

                                    if (_viewModel._headerData.FPH == 1)
                                    { _viewModel.HeaderFillingProcessForPendings(xmlProducts, window.SelectedVouchersList.Count); }
                                    // Enum.Parse converts by member name from the TalleTor enum to
                                    // PrivoLia.PendingType, so both enums need matching names; a
                                    // name missing from PrivoLia throws ArgumentException.
                                    _viewModel.BodyFillingValuesForPendingSalesOrders(xmlProducts, toFilldata, clearData, (PrivoLia.PendingType)Enum.Parse(typeof(PrivoLia.PendingType), pendingType.ToString()));
                                    _viewModel.UpdateSummaryData();
                                    if (pendingType == LandevelEnums.PendingType.SalesOrder)
                                    {
                                        if (Constants.LoginUserOptions.AdjustSalesOrderValue)
                                        {
                                            // The voucher-wise adjustment runs only when the body
                                            // holds at most two rows after the fill.
                                            if (_viewModel._bodyDataSource.Count <= 2)
                                            {
                                                _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                                            }
                                        }
                                    }
                                    OKClickProcess();
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Info, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Info, "Please select the Currency.");
                    }

                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Info, "Please select the Party.");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Info, "Please select the Branch.");
            }
        }

        void ClearTheFilledPendingData(int pendingTypeId)
        {
            // The collection is replaced with a new instance rather than edited in place. For
            // example, rows with PendingTypeId 0, 1, 1 and 2 filtered with id 1 leave the rows
            // with 0 and 2.
            _viewModel._bodyDataSource = new ObservableCollection<AccountingPOSBodyDataNew>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(pendingTypeId) == false).ToList());
        }

        #region Adjust SalesOrder Value

        /// <summary>
        /// Opens BillsAdjustment for sales invoices with the amount BalanceTotal plus Adjusted,
        /// then copies that window's adjustment list back into the POS view model. Party is not
        /// null-checked here because the only caller has already checked it.
        /// </summary>
        void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        VoucherDataHelper helper = new VoucherDataHelper();
                        XElement inputXelement = helper.BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, TalleTor.LandevelEnums.PendingType.SalesInvoice, _viewModel._headerData.Currency, false);

                        BillsAdjustment window = new BillsAdjustment(inputXelement, _viewModel._summaryData.BalanceTotal + _viewModel._summaryData.Adjusted, editMode, atEditMode, _viewModel._billsAdjustmentsDataSource,
                            true, Convert.ToInt32(LandevelEnums.MenuItemId.AccountingPOSVoucherCreation));

                        _viewModel._billsAdjustmentsDataSource = window._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }
        #endregion Adjust SalesOrder Value
        /// <summary>
        /// Every selection change, whether from the user or from code, runs the cleanup below.
        /// </summary>
        void comboParty_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ClearingThePendingDataByChangingBranchOrParty();
        }
        /// <summary>
        /// With more than one row, only rows with PendingTypeId 0 are kept. The summary is then
        /// always recomputed, and outside edit mode, with the adjust option on, Adjusted is reset
        /// to 0.
        /// </summary>
        void ClearingThePendingDataByChangingBranchOrParty()
        {
            if (_viewModel._bodyDataSource.Count > 1)
            {
                _viewModel._bodyDataSource = new ObservableCollection<AccountingPOSBodyDataNew>(_viewModel._bodyDataSource.Where(x => x.PendingTypeId.Equals(0) == true).ToList());
            }

            _viewModel.UpdateSummaryData();
            if (!editMode)
            {
                if (Constants.LoginUserOptions.AdjustSalesOrderValue)
                    _viewModel._summaryData.Adjusted = 0;
            }
        }
        void comboParty_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up handling for the auto-complete combo is left entirely to ConfigurationHelper.
            ch.ComboMastersPreviewKeyUPForAuto(sender as System.Windows.Controls.ComboBox, e);
        }
        /// <summary>
        /// The account group used for filtering depends on the show-only-customers option. The
        /// filter also receives the party list and the header branch.
        /// </summary>
        void comboParty_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (Constants.LoginUserOptions.ShowOnlyCustomersInSales)
            {
                List<int> mstTypeGroup = new MstTypeGroup().CustomerAccountsWithCashBankODAccounts;
                ch.comboCommonMstPreviewTextInputForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                List<int> mstTypeGroup = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
                ch.comboCommonMstPreviewTextInputForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
            }
        }
        /// <summary>
        /// This must pick the same account group as the text-input handler, so that typing and key
        /// navigation filter the same parties.
        /// </summary>
        void comboParty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (Constants.LoginUserOptions.ShowOnlyCustomersInSales)
            {
                List<int> mstTypeGroup = new MstTypeGroup().CustomerAccountsWithCashBankODAccounts;
                ch.comboCommonMstPreviewKeyDownForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
            }
            else
            {
                List<int> mstTypeGroup = new MstTypeGroup().PartiesGroupWithCashBankODAccounts;
                ch.comboCommonMstPreviewKeyDownForAuto(mstTypeGroup, sender as ComboBox, e, _viewModel.PartyList, LandevelEnums.MasterType.Account, _viewModel._headerData.Branch);
            }
        }
    }
}
