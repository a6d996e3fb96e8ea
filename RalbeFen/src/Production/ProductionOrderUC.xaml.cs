/*
 * Code-behind for a WPF user control where a user builds a production transaction for a finished
 * product and then saves, edits, prints, reprints or deletes it through the ITransaction
 * operations. The constructor binds the header panels, body grid and footer grid to one view model
 * and fills the combo boxes. It also applies XML screen configuration for the user's role and
 * wires the selection and grid events. Fetching fills the body from a database result for the
 * chosen finished product, multiplying each row's BOM quantity by the header's finished-product
 * quantity. Save and update both validate, build a Trans XML document and send it to the same
 * stored procedure name with different transaction types. The fields editMode, voucherNo,
 * _voucherSeries, editedVoucherNo and editedVoucherSeries carry state between the edit, save,
 * print and manual-voucher paths, so where they are reset matters.
 */
using PrivoLia.ProductionModels;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace RalbeFen.Production
{
    /// <summary>
    /// Interaction logic for ProductionOrderUC.xaml
    /// </summary>
    public partial class ProductionOrderUC : UserControl, ITransaction
    {
        /// <summary>
        /// Menu item data passed to the main constructor; it supplies MenuItemId, the last voucher
        /// series and number, and lock days, and SaveMechanism writes the new last voucher back
        /// into it.
        /// </summary>
        private LandevelMenuItemData _fmData = null;
        /// <summary>
        /// Every binding on the control points into this view model's header data, body collection
        /// and summary collection, so replacing it would detach the UI.
        /// </summary>
        public ProductionProductionViewModel _viewModel = null;
        private ConfigurationHelper ch = null;
        /// <summary>
        /// Passed by ref to ApplyingAdvancedBodyConfiguration, which receives the variable itself
        /// and may reassign it.
        /// </summary>
        private Dictionary<string, string> userRequiredBodyDict = null;
        private TrailVersionHelper tvh = null;
        private ListHelper lh = null;
        private VoucherSeriesNoDisplayHelper vsnd = null;
        private MSGHelper msh;
        private string text = string.Empty;
        /// <summary>
        /// Set true only by the menu-item constructor; the product, group and grade Loaded handlers
        /// focus their combo and fill its list only while this is true.
        /// </summary>
        private bool constructorOpen = false;

        /// <summary>
        /// Order matters here: the view model must exist before the DataContexts and ItemsSources
        /// are set, and LastVNo must be filled before the Loaded handler displays it. The selection
        /// and focus handlers are attached only after the combo lists and screen configuration are
        /// applied, so selection changes raised during that setup do not reach them.
        /// </summary>
        public ProductionOrderUC(LandevelMenuItemData fmData)
        {
            this.InitializeComponent();
            _fmData = fmData;
            constructorOpen = true;
            this.ch = new ConfigurationHelper();
            // dch is declared further down the class but must be assigned here, because the fetch,
            // save, update, edit and reprint paths all call it.
            this.dch = new DataConnHelper();
            this.tvh = new TrailVersionHelper();
            this.lh = new ListHelper();
            this.vsnd = new VoucherSeriesNoDisplayHelper();
            this.msh = new MSGHelper();
            this._viewModel = new PrivoLia.ProductionModels.ProductionProductionViewModel(this._fmData.MenuItemId);
            this.userRequiredBodyDict = new Dictionary<string, string>();
            this.wpVoucherDisplay.DataContext = _viewModel._headerData;
            this.wpHeader.DataContext = this._viewModel._headerData;
            this.dgBody.ItemsSource = this._viewModel._bodyDataSource;
            this.dgFooter.ItemsSource = this._viewModel._summaryDataSource;
            // Joins series and number with one space, for example series "A" and number 12 give "A
            // 12"; EditProcess and DoReprintMechanism later split on that space.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo;
            this.dgBody.LoadingRow += dgBody_LoadingRow;
            this.dgBody.RowEditEnding += dgBody_RowEditEnding;
            _viewModel._headerData.Currency = ch.GetCompanyCurrency();
            ApplyComboBoxesItemsSouce();
            ApplyingScreenConfiguration();
            comboBranch.SelectionChanged += comboBranch_SelectionChanged;
            comboFinishedProduct.SelectionChanged += comboFinishedProduct_SelectionChanged;
            txtFinishedProdcutQty.GotFocus += txtFinishedProdcutQty_GotFocus;
            this.Loaded += ProductionOrderUC_Loaded;
        }

        /// <summary>
        /// Runs once the control is in the visual tree, showing the last voucher with the mode
        /// value 0 (the edit path passes 1) and then applying focus to the header panel.
        /// </summary>
        void ProductionOrderUC_Loaded(object sender, RoutedEventArgs e)
        {
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
            ch.ControlFocusApplying(this.wpHeader);
        }

        /// <summary>
        /// Selecting all text on focus lets a typed quantity replace the old one instead of being
        /// appended to it.
        /// </summary>
        void txtFinishedProdcutQty_GotFocus(object sender, RoutedEventArgs e)
        {
            txtFinishedProdcutQty.SelectAll();
        }

        /// <summary>
        /// A new finished product makes the existing body rows stale, so they are discarded and one
        /// row is added with the header master values; when the body is already empty nothing is
        /// cleared or added.
        /// </summary>
        void comboFinishedProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                _viewModel._bodyDataSource.Clear();
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            }
        }

        /// <summary>
        /// Only a branch with Id above 0 loads its locations; a null or unset branch gives an empty
        /// list. ItemsSource is reassigned because LocationList is replaced with a new list object
        /// each time rather than edited in place.
        /// </summary>
        void comboBranch_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                _viewModel.LocationList = ch.GetLocationsListToARequiredBranch(_viewModel._headerData.Branch.Id);
            }
            else
            {
                _viewModel.LocationList = new List<CommonMstData>();
            }
            this.comboPlant.ItemsSource = _viewModel.LocationList;
        }

        void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Footer totals are recomputed on every row commit. A new row is appended, with focus
        /// moved to its first cell, only when CanAddNewRow finds no incomplete row, so at most one
        /// blank entry row exists at a time.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }
        }

        /// <summary>
        /// Returns true for an empty body. Example: rows (Product.Id 5, Qty 2) and (Product.Id 0,
        /// Qty 0) give false at the second row, so no further row is added.
        /// </summary>
        private bool CanAddNewRow()
        {
            foreach (ProductionProductionBodyData body in _viewModel._bodyDataSource)
            {
                if (body.Product.Id < 1 || body.Qty == 0)
                {
                    return false;
                }
            }
            return true;
        }

        void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        /// <summary>
        /// Deletion is allowed only while more than one row exists, so the grid always keeps at
        /// least one row. After removal the row headers are renumbered, since LoadingRow numbers
        /// rows only as they are generated, and the footer totals are recomputed.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var currentCell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                var data = dgBody.CurrentCell.Item as ProductionProductionBodyData;
                bool sure = msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No");
                if (sure)
                {
                    _viewModel._bodyDataSource.Remove(data);                    
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(this.dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                }
            }
            // Runs whether or not a row was deleted, restoring cell-or-row-header selection on the
            // grid.
            this.dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Branches are read from the database, limited to the top 50; the other combos take lists
        /// already held by the view model. The plant list is replaced again whenever the branch
        /// changes.
        /// </summary>
        private void ApplyComboBoxesItemsSouce()
        {
            _viewModel.BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.AC20BranchMst1101, MasterType.Branch);
            this.comboBranch.ItemsSource = _viewModel.BranchList;
            this.comboCurrency.ItemsSource = _viewModel.TranseCurrencyList;
            this.comboExchangeRateType.ItemsSource = _viewModel.ExchangeRateTypeList;
            this.comboPlant.ItemsSource = _viewModel.LocationList;
            this.comboFinishedProduct.ItemsSource = _viewModel.ProductList;
            this.comboPriceList.ItemsSource = _viewModel.PriceList;
            this.comboVoucherType.ItemsSource = _viewModel.VoucherTypeList;
            this.comboExecutiv.ItemsSource = _viewModel.ExecutiveList;
        }

        /// <summary>
        /// Each combo's TypeId is what AccountsMasterWindowOpen compares with a menu item's
        /// MenuItemId to decide which master screen to open.
        /// </summary>
        private void SetMstTypeIdsToCustomComboBoxForMasterWindowOpen()
        {
            this.comboBranch.TypeId = System.Convert.ToInt32(MstTypeId.AC20BranchMst1101);
            this.comboCurrency.TypeId = System.Convert.ToInt32(MstTypeId.AC20Currency1187);
            this.comboFinishedProduct.TypeId = System.Convert.ToInt32(MstTypeId.InventoryProductMst1119);
            this.comboExchangeRateType.TypeId = System.Convert.ToInt32(MstTypeId.AC20ExchangeRateTypeMst1188);
            this.comboPlant.TypeId = System.Convert.ToInt32(MstTypeId.InventoryLocationMst1102);
            this.comboPriceList.TypeId = System.Convert.ToInt32(MstTypeId.InventoryPriceLevelMst1104);
            this.comboVoucherType.TypeId = System.Convert.ToInt32(MstTypeId.AC20VoucherTypeMst1105);
            this.comboExecutiv.TypeId = System.Convert.ToInt32(MstTypeId.AdminExecutivesMst1106);
        }

        /// <summary>
        /// Builds a bare instance whose labels carry type ids; none of the helpers, the view model
        /// or the event handlers are set up, and constructorOpen stays false.
        /// </summary>
        public ProductionOrderUC(bool forConfiguration)
        {
            this.InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        private void SettingMstTypeIdsToCustomLabelsForConfiguration()
        {
            // Branch and plant take literal ids here, while the other labels take MstTypeId
            // values.
            this.lblBranch.TypeId = 7;
            this.lblCurrency.TypeId = System.Convert.ToInt32(MstTypeId.AC20Currency1187);
            this.lblFinishedProduct.TypeId = System.Convert.ToInt32(MstTypeId.InventoryProductMst1119);
            this.lblExchangeRateType.TypeId = System.Convert.ToInt32(MstTypeId.AC20ExchangeRateTypeMst1188);
            this.lblPlant.TypeId = 8;
            this.lblPriceList.TypeId = System.Convert.ToInt32(MstTypeId.InventoryPriceLevelMst1104);
            this.lblVoucherType.TypeId = System.Convert.ToInt32(MstTypeId.AC20VoucherTypeMst1105);
            this.lblExecutive.TypeId = System.Convert.ToInt32(MstTypeId.AdminExecutivesMst1106);
        }

        private void ApplyingScreenConfiguration()
        {
            // The configuration is looked up per menu item and per logged-in user role; a null
            // result or one with no child elements falls through to the defaults in the else
            // branch.
            XElement screenConfigurationData = ch.GetScreenConfigurationData(_fmData.MenuItemId, LoginUserSession._userRoleId);
            if (screenConfigurationData != null && screenConfigurationData.HasElements)
            {
                foreach (XElement mainElem in screenConfigurationData.Elements())
                {
                    if (mainElem.Name.ToString() == "Header")
                    {
                        List<XElement> mainElemChildren = mainElem.Elements().ToList();
                        ch.GetMasterNameAndConfigValuesAfterConfiguration(mainElemChildren, _viewModel._headerData, this.wpHeader);
                        ch.GetTopFieldsConfiguraion(mainElemChildren, wpVoucherDisplay);
                        int visibleColumnCount = 0;
                        // The foreach casts every child of wpHeader to StackPanel, so any child of
                        // another type would throw InvalidCastException; only visible panels are
                        // counted.
                        foreach (StackPanel child in this.wpHeader.Children)
                        {
                            if (child.Visibility == System.Windows.Visibility.Visible)
                            {
                                ++visibleColumnCount;
                            }
                        }
                        SalesScreenConfigurationAdjustmentProcess(visibleColumnCount);
                    }
                    else if (mainElem.Name.ToString() == "Body")
                    {
                        // Body configuration may replace userRequiredBodyDict through the ref
                        // parameter.
                        ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, mainElem, ref userRequiredBodyDict);
                    }
                }
            }
            else
            {
                // Defaults are applied by passing an empty header list and a null body element to
                // the same helpers used for a real configuration.
                ch.GetMasterNameAndConfigValuesAfterConfiguration(new List<XElement>(), _viewModel._headerData, this.wpHeader);
                ch.ApplyingAdvancedBodyConfiguration(dgBody, dgFooter, null, null, ref userRequiredBodyDict);
            }
        }

        /// <summary>
        /// Maps the visible header field count to a height: 17 to 20 fields give 190, 13 to 16 give
        /// 150, and 12 or fewer give 120. For example, 14 visible fields give 150. At 21 or more no
        /// branch matches and MaxHeight keeps its current value.
        /// </summary>
        private void SalesScreenConfigurationAdjustmentProcess(int visibleColumnCount)
        {
            if (visibleColumnCount > 16 && visibleColumnCount < 21)
            {
                this.wpHeader.MaxHeight = 190d;
            }
            if (visibleColumnCount > 12 && visibleColumnCount < 17)
            {
                this.wpHeader.MaxHeight = 150d;
            }
            if (visibleColumnCount < 13)
            {
                this.wpHeader.MaxHeight = 120d;
            }
        }

        private void btnFetchProducts_Click(object sender, RoutedEventArgs e)
        {
            DoFetchProcess();
        }

        private void DoFetchProcess()
        {
            // The body is cleared first in every case, so a fetch always replaces the rows instead
            // of adding to them.
            _viewModel._bodyDataSource.Clear();
            // Nothing is requested unless a finished product is selected; with Id 0 the body ends
            // with only the row added at the end of the method.
            if (_viewModel._headerData.FinishedProduct.Id > 0)
            {
                XElement head = new XElement("Mst",
                    new XElement("MstData",
                        new XAttribute("ProductId", _viewModel._headerData.FinishedProduct.Id)
                        )
                    );

                // The request is a Mst/MstData element carrying ProductId, sent under the
                // ProductionProduction transaction type; a non-empty reply is parsed as XML with
                // one child per component row.
                string result = dch.GetResultFromDataBase(SPName.NewTransactionSaverUpdater.ToString(), head, TransType.ProductionProduction.ToString());

                if (!string.IsNullOrEmpty(result))
                {
                    XElement res = XElement.Parse(result);
                    foreach (XElement elem in res.Elements())
                    {
                        ProductionProductionBodyData body = new ProductionProductionBodyData(_viewModel);
                        // Each reply child must carry RawMaterialId; Value is read directly, so a
                        // child without it throws NullReferenceException.
                        body.Product = new ListHelper().GetMasterDataFromDataBaseUsingMstId(elem.Attribute("RawMaterialId").Value);
                        // Qty is optional; without it BOMQty keeps whatever default the body data
                        // object starts with.
                        if (elem.Attribute("Qty") != null)
                            body.BOMQty = Convert.ToDecimal(elem.Attribute("Qty").Value);
                        body.FinishedProductQty = _viewModel._headerData.FinishedProductQty;
                        // Row quantity is BOM quantity times the header's finished quantity, for
                        // example BOMQty 2.5 and FinishedProductQty 4 give Qty 10.
                        body.Qty = body.BOMQty * body.FinishedProductQty;
                        _viewModel._bodyDataSource.Add(body);
                        // Footer totals are recomputed after each added row, so they are current
                        // once the loop ends.
                        _viewModel.UpdateFooterData();
                    }
                }
                else
                {
                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    // With an empty reply the finished quantity is reset to 0 after a blank row is
                    // added.
                    _viewModel._headerData.FinishedProductQty = 0;
                }
            }
            // Runs in every case, leaving a row after any fetched rows for further entry.
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
        }


        public int TransID { get; set; }
        public string TransName { get; set; }
        /// <summary>
        /// Looks up the pending id for the header branch before choosing between a new save and an
        /// update of an edited voucher. The returned value comes from converting a bool, so it is 1
        /// on success and 0 otherwise, never the actual voucher number. On success the form is
        /// cleared, totals are recomputed and the control leaves edit mode.
        /// </summary>
        public int SaveTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            int voucherNo = 0;
            if (editMode == false)
            {
                voucherNo = TransSaveProcess();
            }
            else if (editMode == true)
            {
                voucherNo = TransUpdateProcess(false);
            }
            if (voucherNo > 0)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
                editMode = false;
            }

            return voucherNo;
        }

        private int TransSaveProcess()
        {
            int voucherNo = 0;
            // Convert.ToInt32 turns the bool from SaveMechanism into 1 or 0.
            voucherNo = Convert.ToInt32(SaveMechanism());
            return voucherNo;
        }

        /// <summary>
        /// After a successful update the last saved voucher (not the edited one) is shown again and
        /// the screen is refreshed through RefreshTransaction.
        /// </summary>
        private int TransUpdateProcess(bool printMode)
        {
            int voucherNo = 0;
            voucherNo = Convert.ToInt32(UpdateMechanism(printMode));
            if (voucherNo > 0)
            {
                SetColorToTheLastVoucherNo();
                RefreshTransaction();
            }
            return voucherNo;
        }

        /// <summary>
        /// For an update, success means the stored procedure returned null or an empty string; any
        /// returned text counts as failure and shows no message. Validation runs first and, on
        /// failure, shows its own message and sends nothing.
        /// </summary>
        private bool UpdateMechanism(bool printMode)
        {
            bool result = false;
            if (ValidTransaction())
            {
                XElement head = GetXElementForSave();

                string res = dch.GetResultFromDataBase(SPName.NewTransactionSaverUpdater.ToString(), head, TransType.ProductionProductionUpdate.ToString());


                if (string.IsNullOrEmpty(res))
                {
                    // In print mode the edited series and number are copied into the fields that
                    // PrintMechanism reads, so the printout carries the edited voucher instead of
                    // a new one.
                    if (printMode == true)
                    {
                        _voucherSeries = editedVoucherSeries;
                        voucherNo = editedVoucherNo;
                    }
                    result = true;
                    // The trans id is reset so a later save computes a fresh one.
                    _viewModel._transId = 0;
                    msh.MessageBox(MessageType.Information, "Transaction '" + _voucherSeries + " " + editedVoucherNo + "' updated successfully.");
                }
            }
            return result;
        }

        /// <summary>
        /// Validates, derives the next trans id, sends the XML under the save transaction type and
        /// expects the new voucher number back as text. A reply that does not parse as an integer
        /// shows an error and returns false; a reply that parses to 0 or less returns true without
        /// a message or an update of the last voucher.
        /// </summary>
        private bool SaveMechanism()
        {
            bool result = false;
            if (ValidTransaction())
            {
                // The new trans id is the branch's current value plus one, for example 41 becomes
                // 42.
                _viewModel._transId = ch.GetTransIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id) + 1;

                XElement head = GetXElementForSave();

                string res = dch.GetResultFromDataBase(SPName.NewTransactionSaverUpdater.ToString(), head, TransType.ProductionProductionSave.ToString());

                // The parse writes straight into the voucherNo field, which PrintMechanism later
                // reads when printing after a save.
                result = int.TryParse(res, out voucherNo);
                if (result && voucherNo > 0)
                {
                    msh.MessageBox(MessageType.Information, "Transaction saved successfully with VoucherNo " + _voucherSeries + " " + voucherNo);
                    // The new voucher is recorded both on screen and in _fmData, so
                    // SetColorToTheLastVoucherNo can restore it after later edits.
                    _viewModel._headerData.LastVNo = _voucherSeries + " " + voucherNo;
                    vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
                    _fmData.LastVoucherSeries = _voucherSeries;
                    _fmData.LastVoucherNo = voucherNo;
                }
                else if (!result)
                {
                    msh.MessageBox(MessageType.Error, "Please check the entered values.");
                }

            }
            return result;
        }

        private XElement GetXElementForSave()
        {
            // An empty body row is appended and then removed at the next step, so the body count
            // is unchanged before the XML is built.
            _viewModel._bodyDataSource.Add(new ProductionProductionBodyData(_viewModel));
            XElement head = new XElement("Trans");

            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);

            // The series is derived from menu item, date, the branch, executive and voucher type
            // series texts, the manual voucher flag and the current _voucherSeries, and is stored
            // in the field used by the save message and by printing.
            _voucherSeries = new VoucherHelper().GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                string.Empty, string.Empty,
                _viewModel._headerData.ManualVoucher, _voucherSeries);

            // Carries the series, the new and edited voucher numbers, the edit flag and the trans
            // id for the stored procedure.
            XElement trans = ch.GetAdvancedVoucherDataXElement(_fmData.MenuItemId, _voucherSeries, voucherNo, editedVoucherNo, editMode, _viewModel._transId, 0);

            XElement header = _viewModel.GetHeaderDataXElement();
            XElement body = _viewModel.GetProductsDataXElementRowWise();
            XElement productionOrderTrackerTable = _viewModel.GetPendingBalanceDataXElement();

            // In edit mode the trans element is left out, so an update sends only header, body and
            // tracker data; a new save puts trans first.
            if (editMode)
            {
                head.Add(header, body, productionOrderTrackerTable);
            }
            else
            {
                head.Add(trans, header, body, productionOrderTrackerTable);
            }

            return head;
        }

        /// <summary>
        /// True from a successful EditProcess until a save, print or manual-voucher run resets it;
        /// it decides whether save and print go through the update path.
        /// </summary>
        bool editMode = false;
        /// <summary>
        /// Number of the voucher loaded for editing; it goes into the update XML and the update
        /// message.
        /// </summary>
        int editedVoucherNo = 0;
        /// <summary>
        /// Series part of the loaded voucher, the text before the first space of its
        /// series-and-number string.
        /// </summary>
        string editedVoucherSeries = string.Empty;

        /// <summary>
        /// Shared voucher number: set by SaveMechanism's parse, the manual voucher dialog and the
        /// reprint dialog, and read by PrintMechanism and GetXElementForSave.
        /// </summary>
        int voucherNo = 0;
        /// <summary>
        /// Current voucher series, recomputed by GetXElementForSave and ManuVoucherProcess and
        /// parsed from the stored voucher on reprint.
        /// </summary>
        string _voucherSeries = string.Empty;



        /// <summary>
        /// Assigned in the main constructor only.
        /// </summary>
        DataConnHelper dch = null;

        /// <summary>
        /// Opens a modal dialog for the voucher to edit. With a number above 0 and a non-empty
        /// series, the voucher is loaded only if CheckPendingsExecuted returns 0; any other value
        /// shows a refusal. A missing number or series reopens the dialog recursively until the
        /// user cancels or gives both.
        /// </summary>
        public void EditTransaction()
        {
            NewEditTransactionWindow editTransaction = new NewEditTransactionWindow(_fmData);
            editTransaction.txtVoucherNo.Focus();
            editTransaction.cwin.ShowDialog();
            if (editTransaction.cwin.OKClicked)
            {
                int voucherNo_Edit;
                string voucherSeries_Edit;
                if (editTransaction.VoucherNo > 0 && !string.IsNullOrEmpty(editTransaction.VoucherSeries))
                {
                    voucherSeries_Edit = editTransaction.VoucherSeries;
                    voucherNo_Edit = editTransaction.VoucherNo;
                    int res_Edit = ch.CheckPendingsExecuted(voucherSeries_Edit, voucherNo_Edit, _fmData.MenuItemId);
                    if (res_Edit == 0)
                    {
                        DoEditMechanism(voucherSeries_Edit, voucherNo_Edit);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherSeries_Edit + " " + voucherNo_Edit + "' can not be edited \n because of pendings executed.");
                    }
                }
                else
                {
                    EditTransaction();
                }
            }
        }

        /// <summary>
        /// An empty load result means the voucher was not found and a message has already been
        /// shown, so the control leaves edit mode and reopens the edit dialog; exceptions are shown
        /// as error messages instead of propagating.
        /// </summary>
        private void DoEditMechanism(string voucherSeries_Edit, int voucherNo_Edit)
        {
            try
            {
                string res_Edit = EditProcess(voucherSeries_Edit, voucherNo_Edit);
                if (string.IsNullOrEmpty(res_Edit))
                {
                    editMode = false;
                    EditTransaction();
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private string EditProcess(string voucherSeries_Edit, int voucherNo_Edit)
        {
            string result = string.Empty;
            // Voucher/VoucherData carries MenuItemId, VS and VN, the same shape DoReprintMechanism
            // sends with the same transaction type.
            XElement voucherHead_Edit = new XElement("Voucher",
                        new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Edit),
                                        new XAttribute("VN", voucherNo_Edit)
                                    )
                        );
            result = dch.GetResultFromDataBase(SPName.NewTransactionSaverUpdater.ToString(), voucherHead_Edit, TransType.TransForEditingByVoNo.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                // The body is cleared while editMode is still false, so focus moves to the grid
                // before the stored values are filled in.
                ClearingAccountsBodyValues();
                XElement resElem = XElement.Parse(result);

                // editMode must be true before the fill call, which receives it as an argument,
                // and before any later save so that save takes the update path; the branch combo
                // is locked for the edited voucher.
                editMode = true;
                _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resElem, true, editMode);
                comboBranch.IsEnabled = false;

                editedVoucherNo = voucherNo_Edit;
                string editedVoucherSeriesNo = tvh.GetEditedVoucherVS(resElem);
                _viewModel._headerData.LastVNo = editedVoucherSeriesNo;
                vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 1);
                // Only the text before the first space is kept, for example "A 12" gives
                // editedVoucherSeries "A".
                string[] vs = editedVoucherSeriesNo.Split(new char[] { ' ' });
                editedVoucherSeries = vs[0];
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                editMode = false;
            }
            return result;
        }

        /// <summary>
        /// Returns the root element name of the data returned for the given table name; a null
        /// result from GetXElementDataByGivenTableName would throw here.
        /// </summary>
        private string GetXElementRootWithFileName(string fileName)
        {
            string rootName = string.Empty;
            XElement fileData = tvh.GetXElementDataByGivenTableName(fileName);
            rootName = fileData.Name.ToString();
            return rootName;
        }

        private void ClearingAccountsBodyValues()
        {
            _viewModel.ClearBody();
            // ItemsSource is bound again after ClearBody, and grid focus is applied only outside
            // edit mode.
            this.dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (editMode == false)
                ch.GotFocusToBodyDataGrid(this.dgBody);
        }

        public void PrintDesignTransaction()
        {
            // Passes new header, body and summary objects built on the view model to the print
            // design helper in Normal print mode.
            NewPrintDesignHelper newpdh = new NewPrintDesignHelper(_fmData.MenuItemId, PrintMode.Normal.ToString());

            newpdh.PrintDesignProcess(new ProductionProductionheaderData(_viewModel),
                new ProductionProductionBodyData(_viewModel), new ProductionProductionSummaryData(_viewModel), PrintMode.Normal.ToString());

        }

        /// <summary>
        /// Follows the same pending-id and save-or-update split as SaveTransaction, then prints
        /// with variation 1. Convert.ToBoolean is true for any non-zero int, so a result of 1 leads
        /// to printing. After an update the last saved voucher is shown again and edit mode ends
        /// before printing.
        /// </summary>
        public bool PrintTransaction()
        {
            _viewModel._pendingId = ch.GetPendingIdForARequiredBranchAndUserId(_viewModel._headerData.Branch.Id);

            bool result = false;
            if (editMode == false)
            {

                if (Convert.ToBoolean(TransSaveProcess()))
                {
                    result = PrintMechanism(1);
                }
            }
            else
            {
                if (Convert.ToBoolean(TransUpdateProcess(true)))
                {
                    SetColorToTheLastVoucherNo();
                    editMode = false;
                    result = PrintMechanism(1);
                }
            }
            return result;
        }


        private bool PrintMechanism(int printVariation)
        {
            bool result = false;
            // The header's series, number and combined text are set from the shared fields, for
            // example "A" and 12 give "A 12", so the printout shows the saved, edited or reprinted
            // voucher.
            _viewModel._headerData.VoucherSeries = _voucherSeries;
            _viewModel._headerData.VoucherNo = voucherNo;
            _viewModel._headerData.VoucherSeriesNo = _viewModel._headerData.VoucherSeries + " " + _viewModel._headerData.VoucherNo;
            

            NewPrintHelper _newPrint = new NewPrintHelper(_fmData.MenuItemId);


            // The last body row is removed before counting, so the body must hold at least one
            // row; for example 4 rows become 3 and RowCount is 3.
            _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
            _viewModel._summaryData.RowCount = _viewModel._bodyDataSource.Count;

            result = _newPrint.PrintProcess(_viewModel._headerData, _viewModel._bodyDataSource, _viewModel._summaryData, true, printVariation);

            // Only a successful print clears the form and recomputes totals; after a failed print
            // the body stays one row shorter.
            if (result)
            {
                ClearingTheTransactionValues();
                _viewModel.UpdateFooterData();
            }
            return result;
        }

        private void SetColorToTheLastVoucherNo()
        {
            // Rebuilds the display text from _fmData, which holds the last saved voucher.
            _viewModel._headerData.LastVNo = _fmData.LastVoucherSeries + " " + _fmData.LastVoucherNo.ToString();
            vsnd.VoucherSeriesDisplay(_viewModel._headerData.LastVNo, 0);
        }

        /// <summary>
        /// Always returns true. A valid series and number are stored in voucherNo before reprinting
        /// so PrintMechanism prints that number; invalid input reopens the dialog recursively, and
        /// a cancel leaves everything unchanged.
        /// </summary>
        public bool ReprintTransaction()
        {
            ReprintWindow reprintTransaction = new ReprintWindow(_fmData.MenuItemId);
            reprintTransaction.txtVoucherSeries.Focus();
            reprintTransaction.cwin.ShowDialog();
            if (reprintTransaction.cwin.OKClicked)
            {
                int voucherNo_Reprint;
                string voucherSeries_Reprint;
                if (reprintTransaction.VoucherNo > 0 && !string.IsNullOrEmpty(reprintTransaction.VoucherSeries))
                {
                    voucherSeries_Reprint = reprintTransaction.VoucherSeries;
                    voucherNo_Reprint = reprintTransaction.VoucherNo;
                    voucherNo = voucherNo_Reprint;
                    DoReprintMechanism(voucherSeries_Reprint, voucherNo_Reprint);
                    RefreshTransaction();
                }
                else
                {
                    ReprintTransaction();
                }
            }
            return true;
        }

        public bool DoReprintMechanism(string voucherSeries_Reprint, int voucherNo_Reprint)
        {
            bool result = false;
            try
            {
                // Fetches the stored voucher with the same request used for editing.
                XElement voucherHead_Reprint = new XElement("Voucher",
                        new XElement("VoucherData",
                                        new XAttribute("MenuItemId", _fmData.MenuItemId),
                                        new XAttribute("VS", voucherSeries_Reprint),
                                        new XAttribute("VN", voucherNo_Reprint)
                                    )
                        );
                string resultMst = string.Empty;
                resultMst = dch.GetResultFromDataBase(SPName.NewTransactionSaverUpdater.ToString(), voucherHead_Reprint, TransType.TransForEditingByVoNo.ToString());
                if (!string.IsNullOrEmpty(resultMst))
                {
                    // The form is cleared before the stored voucher is filled in, then printed
                    // with variation 2.
                    ClearingTheTransactionValues();
                    XElement resElem = XElement.Parse(resultMst);
                    string editedVoucherSeriesNo = tvh.GetEditedVoucherVS(resElem);
                    string[] vs = editedVoucherSeriesNo.Split(new char[] { ' ' });
                    _voucherSeries = vs[0];

                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNo(resElem, true, true);

                    // This replaces the series parsed from the stored voucher with the last saved
                    // series after printing.
                    result = PrintMechanism(2);
                    _voucherSeries = _fmData.LastVoucherSeries;
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter valid Voucher No.");
                    // When the voucher is not found, the reprint dialog opens again.
                    ReprintTransaction();
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the fetch, parse or print are shown as error messages and the
                // method returns false.
                msh.MessageBox(MessageType.Error, ex.Message);
            }
            return result;
        }

        public bool ConfigureTransaction()
        {
            // Passes this control with the menu item data so configuration can be applied to this
            // screen.
            ch.ConfigurationInTransactions(_fmData, this);
            return true;
        }

        public bool ValidTransaction()
        {
            if (DoTransactionValidation())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks run in order header, non-empty body, body rows; only the first failure is
        /// reported, each with its own message, and true is returned only when all three pass.
        /// </summary>
        public bool DoTransactionValidation()
        {
            if (_viewModel.DoHeaderValidationForProductionOrder())
            {
                if (_viewModel._bodyDataSource.Count > 0)
                {
                    if (_viewModel.DoBodyValidation())
                    {
                        return (true);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please enter the required fields in Body.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Body should contain atleast one row.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the required fields in Header.");
            }
            return false;
        }

        public void RefreshTransaction()
        {
            // Both refresh and clear delegate to helpers given the menu item data; nothing in this
            // control is reset here directly.
            ch.NewMenuCallingWhenRefreshTransaction(_fmData);
        }

        public void ClearTransaction()
        {
            ch.NewMenuCallingWhenClearTransaction(_fmData);
        }

        private void ClearingTheTransactionValues()
        {
            // Body is cleared before header.
            ClearingBodyValues();
            ClearingHeaderValues();
        }

        private void ClearingHeaderValues()
        {
            _viewModel.ClearingTextFields();
        }
        private void ClearingBodyValues()
        {
            _viewModel.ClearBody();
            // ItemsSource is bound again after ClearBody, and grid focus is applied only when not
            // editing.
            dgBody.ItemsSource = _viewModel._bodyDataSource;
            if (editMode == false)
                ch.GotFocusToBodyDataGrid(this.dgBody);
        }

        /// <summary>
        /// Always returns 1, whatever the dialog outcome.
        /// </summary>
        public int DeleteTransaction()
        {
            DeleteMechanism();
            return 1;
        }

        private void DeleteMechanism()
        {
            // The delete dialog receives the header date in yyyyMMdd form together with the menu
            // item data.
            NewDeleteTransactionWindow deleteWin = new NewDeleteTransactionWindow(_viewModel._headerData.DateAsyyyyMMdd, _fmData);
            deleteWin.txtVoucherNo.Focus();
            deleteWin.cwin.ShowDialog();
            if (deleteWin.cwin.OKClicked)
            {
                int voucherNo;
                string voucherSeries;
                if (deleteWin.VoucherNo > 0 && !string.IsNullOrEmpty(deleteWin.VoucherSeries))
                {
                    voucherSeries = deleteWin.VoucherSeries;
                    voucherNo = deleteWin.VoucherNo;
                    // Deletion proceeds only when CheckPendingsExecuted returns 0; any other value
                    // shows a refusal message.
                    int res = ch.CheckPendingsExecuted(voucherSeries, voucherNo, _fmData.MenuItemId);
                    if (res == 0)
                    {
                        int resVal = ch.TransactionsDeletionProcess(_fmData, voucherSeries, voucherNo, SPName.NewTransactionSaverUpdater.ToString());
                        // A deletion result of 3 reopens the delete dialog recursively; any other
                        // value refreshes the screen.
                        if (resVal != 3)
                        {
                            RefreshTransaction();
                        }
                        else
                        {
                            DeleteMechanism();
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Transaction '" + voucherSeries + " " + voucherNo + "' can not be deleted");
                    }
                }
                else
                {
                    // A missing number or series also reopens the dialog, until the user cancels
                    // or gives both.
                    DeleteMechanism();
                }
            }
        }

        public int ImportTransaction()
        {
            // Returns 1 without doing any work.
            return 1;
        }

        public int GenerateStatementOfTransaction()
        {
            // The statement is generated under one fixed menu item id, whatever screen this
            // control serves.
            MenuItemId mii = MenuItemId.AccountsToolsTransGenStmts1232;
            ch.GenerateStatementOfRequiredTransaction(mii, _fmData);
            return 1;
        }

        public void ViewTransaction()
        {
        }

        /// <summary>
        /// Leaving edit mode first clears the form and shows the last saved voucher again, so a
        /// manual voucher always goes through the new-save path.
        /// </summary>
        public int ManualVoucherTransaction()
        {
            if (editMode == true)
            {
                ClearingTheTransactionValues();
                SetColorToTheLastVoucherNo();
                editMode = false;
            }
            ManuVoucherProcess();
            return 1;
        }

        private void ManuVoucherProcess()
        {
            // The series is computed with manual flag 0 and an empty current series, so it does
            // not depend on any earlier _voucherSeries value.
            _voucherSeries = new VoucherHelper()
                        .GetAdvancedVoucherSeries(_fmData.MenuItemId, _viewModel._headerData.Date,
                                            _viewModel._headerData.Branch.VoucherSeriesText, string.Empty,
                                            _viewModel._headerData.Executive.VoucherSeriesText, _viewModel._headerData.VoucherType.VoucherSeriesText,
                                            string.Empty, string.Empty,
                                            0, string.Empty);
            ManualVoucherNoData result = ch.ManualVoucherProcess(_fmData, _voucherSeries, _viewModel._headerData.VoucherNo);
            // Only a save or print choice copies the dialog's number and series into the header
            // and shared fields; a number of 0 or less stops before anything is saved.
            if (result.saveClicked || result.printClicked)
            {
                _viewModel._headerData.VoucherNo = result.VoucherNo;
                voucherNo = _viewModel._headerData.VoucherNo;
                _voucherSeries = result.VoucherSeries;
                _viewModel._headerData.VoucherSeries = result.VoucherSeries;
                if (voucherNo > 0)
                {
                    // ManualVoucher is 1 only while SaveTransaction or PrintTransaction runs, so
                    // GetXElementForSave sees the manual flag.
                    _viewModel._headerData.ManualVoucher = 1;
                    if (result.saveClicked)
                    {
                        int res = SaveTransaction();
                    }
                    else if (result.printClicked)
                    {
                        bool res = PrintTransaction();
                    }

                }
            }
            // Always reset afterwards, so a later normal save is not treated as manual and does
            // not reuse this voucher number.
            _viewModel._headerData.ManualVoucher = 0;
            voucherNo = 0;
            editMode = false;
        }

        /// <summary>
        /// Focuses the combo and prepares its product list only while the main constructor has run
        /// and no master window is open. With a group set, the top 50 products under that group are
        /// loaded; with no group and no product, the top 50 of both master types are loaded. With a
        /// product already chosen and no group, an empty list is passed along with the current
        /// product.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox procombo = sender as ProductComboBox;
            if (procombo != null)
            {
                if ((constructorOpen == true) && (ProductComboBox.accoountWindowOpened == false))
                {
                    procombo.Focus();
                    ProductioPurchaseBodyData _bodyData = procombo.DataContext as ProductioPurchaseBodyData;
                    if (_bodyData != null)
                    {
                        List<CommonMstData> tmpProductList = new List<CommonMstData>();
                        if (_bodyData.ProductsGroupMstType.Id > 0)
                        {
                            tmpProductList = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.InventoryProductMst1119, MasterType.Product, _bodyData.ProductsGroupMstType.Id.ToString());
                        }
                        else
                        {
                            if (_bodyData.Product.Id == 0)
                            {
                                tmpProductList = lh.GetTop50MastersFromDataBase(MstTypeId.InventoryProductMst1119, MasterType.Both);
                            }
                        }

                        ch.GetMastersListInMasterLoadedEventForAllTypes(procombo, _bodyData.Product,
                            _viewModel.ProductList, tmpProductList);
                    }
                }
                // KeyUp is subscribed each time this Loaded handler runs.
                procombo.KeyUp += comboProduct_KeyUp;
            }
        }

        /// <summary>
        /// Typed text searches products within the row's group when one is set, otherwise all
        /// products with group id 0.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ProductComboBox procombo = sender as ProductComboBox;
            if (procombo != null)
            {
                ProductioPurchaseBodyData body = procombo.DataContext as ProductioPurchaseBodyData;
                if (body.ProductsGroupMstType.Id > 0)
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.InventoryProductMst1119, sender as ProductComboBox, e, _viewModel.GroupBasedProductList, MasterType.Product, body.ProductsGroupMstType.Id);
                }
                else
                {
                    ch.MasterComboBoxPreviewTextInputNew(MstTypeId.InventoryProductMst1119, sender as ProductComboBox, e, _viewModel.ProductList, MasterType.Both, 0);
                }
            }
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int tabindex = (sender as ProductComboBox).TabIndex;
        }


        void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// TypeId must match some menu item's MenuItemId; ToList()[0] throws
        /// ArgumentOutOfRangeException when none matches. The master screen opens in the main
        /// window's content panel with its minimize container disabled.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                LandevelMenuItemData fmtmdt = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];

                MainWindowPanelHelper mwph = new MainWindowPanelHelper();
                MainWindowPanel mwp = mwph.GetMainWindow();
                if (mwp != null)
                {
                    mwph.AssignScreenToContentPanel(mwp, fmtmdt.MenuItemId);
                    mwp.MinimizeContainer.IsEnabled = false;
                    //for locating the respective master into the respective combobox
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void dgCACBUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit loading is handed the sender as is.
            ch.UnitLoadingProcess(sender);
        }

        private void comboFinishedProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Searches all products, as the body combo does when no group is set.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.InventoryProductMst1119, sender as ProductComboBox, e, _viewModel.ProductList, MasterType.Both, 0);
        }

        private void comboBranch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Branch search uses the Branch master type and the view model's branch list.
            ch.comboCommonMstPreviewTextInput(MstTypeId.AC20BranchMst1101, sender as CustomComboBox, e, _viewModel.BranchList, MasterType.Branch);
        }

        private void comboProductsGroup_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox procombo = sender as ProductComboBox;
            if (procombo != null)
            {
                if ((constructorOpen == true) && (ProductComboBox.accoountWindowOpened == false))
                {
                    procombo.Focus();
                    ProductionProductionBodyData body = procombo.DataContext as ProductionProductionBodyData;
                    // Only in the main-constructor state with no master window open, the group
                    // combo gets the top 50 groups for products along with the row's current
                    // group.
                    ch.GetProductsGroupListInGroupLoadedEvent(procombo, body.ProductsGroupMstType, _viewModel.ProductGroupList, lh.GetTop50GroupList(MstTypeId.InventoryProductMst1119));
                }
            }
        }

        private void comboProductsGroup_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.ProductGroupComboBox_PreviewTextInput(sender as ProductComboBox, e,
                                              _viewModel.ProductGroupList, string.Empty);
        }

        /// <summary>
        /// With a product chosen, the combo shows that product's grades, and a current grade
        /// missing from them is cleared; for example grade Id 3 with a list holding Ids 1 and 2
        /// becomes an empty CommonMstData. Without a product the grade is cleared and the general
        /// grade list is shown. A row that is not production body data just gets the general list.
        /// </summary>
        private void comboGrade_Loaded(object sender, RoutedEventArgs e)
        {
            ProductComboBox procombo = sender as ProductComboBox;
            if (procombo != null)
            {
                if ((constructorOpen == true) && (ProductComboBox.accoountWindowOpened == false))
                {
                    procombo.Focus();

                    ProductionProductionBodyData data = procombo.DataContext as ProductionProductionBodyData;
                    if (data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            List<CommonMstData> list = lh.GetGradesListBasedOnProduct(data.Product);
                            procombo.ItemsSource = list;
                            int count = list.Where(x => x.Id.Equals(data.Grade.Id)).Count();
                            if (count == 0)
                            {
                                data.Grade = new CommonMstData();
                            }
                        }
                        else
                        {
                            data.Grade = new CommonMstData();
                            procombo.ItemsSource = _viewModel.GradeList;
                        }
                    }
                    else
                    {
                        procombo.ItemsSource = _viewModel.GradeList;
                    }
                }
            }
        }


        // This is related to Transaction implementation
        public DateTime GettingTransactionDate(out int lockDays)
        {
            // Lock days come from the menu item data and the date from the header, both returned
            // to the caller.
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        /// <summary>
        /// Returns 1 without doing any work.
        /// </summary>
        public int CancelTransaction()
        {
            return 1;
        }
    }
}
