/*
 * Sales invoice screen logic covering pending-authorization lookup and commit, pushing header
 * discount rates into body rows under per-user limits, a remarks notepad, the non-inventory and
 * import check boxes, generating a sample import file, and the charges/deductions, payments,
 * bills-adjustment and search-panel dialogs. Everything works on the shared _viewModel header,
 * body, footer and side collections. ValidationForVoucherNo fills _authPendingData, which
 * DoPendingAuthorizationMechanism then needs before it will commit. Most dialogs follow one order:
 * build the child control, seed it from the view model, call ShowDialog, and on OK copy its
 * collection back when Validation passes, then refresh the matching summary.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using TalleTor.Rules;
using ZendaVan;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        /// <summary>
        /// Sends MenuItemId, VS, VN and the sales-authorization pending type to the
        /// AccTrnPendingAuthorizationGetData procedure. It fills only PendingId and Amount of
        /// _authPendingData from the reply. It returns true only when both end up greater than
        /// zero, and DoPendingAuthorizationMechanism checks the same condition again later.
        /// </summary>
        private Boolean ValidationForVoucherNo(string vs, int vn)
        {
            XElement updatePendingAuthorization = new XElement("Voucher",
                new XElement("VoucherData",
                    new XAttribute("MenuItemId", _fmData.MenuItemId),
                    new XAttribute("VS", vs),
                    new XAttribute("VN", vn),
                    new XAttribute("PendingTypeId", Convert.ToInt32(LandevelEnums.PendingType.SalesAuthorization))
                    )
                );

            // _authPendingData is cleared first, so an empty result makes this return false.
            _authPendingData = new PendingAuthorizationData();
            // The reply is an XML string whose child elements each describe one pending record.
            string result = dch.GetResultFromDataBase(LandevelEnums.SPName.AccTrnPendingAuthorizationGetData.ToString(), updatePendingAuthorization, LandevelEnums.TransType.Common.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                XElement dt = XElement.Parse(result);
                if (dt != null && dt.HasElements)
                {
                    foreach (XElement xe in dt.Elements())
                    {
                        // A fresh object is built for every element, so only the last element's
                        // values survive. For example, rows (PendingId 5, PendingValue 100) then
                        // (PendingId 7, PendingValue 40) leave PendingId 7 and Amount 40. A
                        // missing attribute leaves that property as a new PendingAuthorizationData
                        // has it.
                        _authPendingData = new PendingAuthorizationData();
                        if (xe.Attribute("PendingId") != null)
                            _authPendingData.PendingId = Convert.ToInt64(xe.Attribute("PendingId").Value);
                        if (xe.Attribute("PendingValue") != null)
                            _authPendingData.Amount = Convert.ToDecimal(xe.Attribute("PendingValue").Value);
                    }
                }
            }
            if (_authPendingData != null && _authPendingData.PendingId > 0 && _authPendingData.Amount > 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Disables every cell of every body row so the grid becomes read-only. With a virtualizing
        /// DataGrid, rows and cells off screen have no containers, so containers are forced into
        /// being before they are disabled. Rows or cells that still cannot be produced are skipped
        /// silently. The grid is matched to the source collection by index i.
        /// </summary>
        public void SetNonEditableFieldsInBody(ObservableCollection<AccountingSalesBodyData> _bodyDataSource, DataGrid dgBody)
        {
            for (var i = 0; i < _bodyDataSource.Count; i++)
            {
                var cell = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                // A null container means the row is virtualized out, so the grid is laid out and
                // scrolled to that item to realize it.
                if (cell == null)
                {
                    // to make the item available
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(dgBody.Items[i]);
                    cell = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
                }
                if (cell != null)
                {
                    // The cells presenter can also be missing for a realized row, so a second
                    // scroll targets column 0 of the same row before trying again.
                    DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(cell);
                    //let's try with virtualizing mode..!!
                    if (presenter == null)
                    {
                        dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                        presenter = GetVisualChild<DataGridCellsPresenter>(cell);
                    }
                    if (presenter != null)
                    {
                        // c is the last column index, so the loop runs inclusive over all columns.
                        // A grid with no columns gives c = -1 and the loop does nothing.
                        int c = dgBody.Columns.Count() - 1;
                        for (int i3 = 0; i3 <= c; i3++)
                        {
                            var gh = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(i3);
                            if (gh != null)
                            {
                                gh.IsEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Commits the authorization only when _authPendingData holds a positive PendingId and
        /// Amount and the body has at least one row. It posts one Trans element, made of row-wise
        /// ledger data plus the pending set-off data, to AccTrnVoucherCommit. An empty reply counts
        /// as success: the user gets a message and the screen is refreshed. A non-empty reply
        /// leaves the screen as it is, with no message here.
        /// </summary>
        private void DoPendingAuthorizationMechanism()
        {
            if (_authPendingData != null && _authPendingData.PendingId > 0 && _authPendingData.Amount > 0 && _viewModel._bodyDataSource.Count > 0)
            {
                XElement ges = new XElement("Trans");
                var ledgerData = _viewModel.GetLedgerDataXElementRowWiseForAT();
                var psData = _viewModel.GetPendingSetoffDataXElementForAuthorization(_authPendingData.TransId, _authPendingData.PendingId, _authPendingData.Amount);
                ges.Add(ledgerData, psData);

                var result = dch.GetResultFromDataBase(LandevelEnums.SPName.AccTrnVoucherCommit.ToString(), ges, LandevelEnums.TransType.Account.ToString());
                if (string.IsNullOrEmpty(result))
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Authorization Completed Successfully");
                    RefreshTransaction();
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Enter Authorization Details.");
            }
        }

        /// <summary>
        /// Copies the header DiscRate into every body row with a real product (Product.Id &gt; 0).
        /// The blank entry row, whose product Id is 0, is left alone.
        /// </summary>
        private void btnDiscUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidDiscRate())
            {
                // Select is used only for its side effect. ToList forces LINQ's deferred query to
                // run; without it no row would change.
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.DiscRate = _viewModel._headerData.DiscRate;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// A zero rate returns false, so zero is never pushed into the rows. Admin users are
        /// checked with DiscPercValidation, and others against the session's _userMaxDiscRate. A
        /// failed check resets the header rate to 0. Example: a limit of 10 with rate 12 resets it
        /// to 0 and returns false, while rate 8 returns true.
        /// </summary>
        private bool IsValidDiscRate()
        {
            if (_viewModel._headerData.DiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.DiscRate)) { return true; }
                    else { _viewModel._headerData.DiscRate = 0; }
                }
                else
                {
                    if (_viewModel._headerData.DiscRate <= LoginUserSession._userMaxDiscRate) { return true; }
                    else { _viewModel._headerData.DiscRate = 0; }
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as btnDiscUpdate_Click, but for AddlDiscRate. It is applied only to rows whose
        /// Product.Id &gt; 0, and ToList forces the update.
        /// </summary>
        private void btnUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (IsValidAddlDiscRate())
            {
                _viewModel._bodyDataSource.Where(x => x.Product.Id > 0).Select(x =>
                {
                    x.AddlDiscRate = _viewModel._headerData.AddlDiscRate;
                    return x;
                }).ToList();
            }
        }

        /// <summary>
        /// Mirrors IsValidDiscRate for AddlDiscRate, with the same admin/limit split and the same
        /// reset to 0 on failure.
        /// </summary>
        private bool IsValidAddlDiscRate()
        {
            if (_viewModel._headerData.AddlDiscRate != 0)
            {
                if (UserValidationHelper.ValidationForAdminUser())
                {
                    if (PercentageHelper.DiscPercValidation(_viewModel._headerData.AddlDiscRate)) { return true; }
                    else { _viewModel._headerData.AddlDiscRate = 0; }
                }
                else
                {
                    if (_viewModel._headerData.AddlDiscRate <= LoginUserSession._userMaxDiscRate) { return true; }
                    else { _viewModel._headerData.AddlDiscRate = 0; }
                }
            }
            return false;
        }

        private void remarksNotePad_Click(object sender, RoutedEventArgs e)
        {
            NotePadCallingForRemarks();
        }

        /// <summary>
        /// Opens the narration editor seeded with the header remarks and writes Narration1 back
        /// only when OK was clicked. OKClicked is read straight after construction, with no
        /// ShowDialog call here. Null remarks open nothing. Any exception is shown as an error
        /// message.
        /// </summary>
        private void NotePadCallingForRemarks()
        {
            try
            {
                if (_viewModel._headerData.Remarks != null)
                {
                    NarrationShortCutKeyForBodyUC cd = new NarrationShortCutKeyForBodyUC(_viewModel._headerData.Remarks, "Remarks");
                    if (cd.win.OKClicked)
                    {
                        _viewModel._headerData.Remarks = cd._narrationData.Narration1;
                    }
                }

            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, ex.Message);
            }
        }

        /// <summary>
        /// Checking the box replaces the body with the preferred non-inventory product from general
        /// settings, when one is configured.
        /// </summary>
        private void chbxNonInventory_Checked(object sender, RoutedEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox != null)
            {
                GetPreferedNIProduct();
            }
        }

        /// <summary>
        /// Unchecking drops all body rows, including any non-inventory row, and leaves one blank
        /// entry row seeded from the header masters.
        /// </summary>
        private void chbxNonInventory_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._bodyDataSource.Clear();
            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
            dgBody.ItemsSource = _viewModel._bodyDataSource;
        }

        /// <summary>
        /// Reads the preferred product id from general settings. An empty value or an id of 0 or
        /// less leaves the body unchanged. When the product resolves to an Id &gt; 0, the body
        /// becomes that product with Qty 1 and the header contra account and executive, followed by
        /// a fresh blank row. The grid is detached while the collection is rebuilt and reattached
        /// afterwards.
        /// </summary>
        private void GetPreferedNIProduct()
        {
            string productMstId = lh.GetPreferedNIProductfromGeneralSettings();
            if (!string.IsNullOrEmpty(productMstId))
            {
                if (Convert.ToInt64(productMstId) > 0)
                {
                    AccountingSalesBodyData _refModel = new AccountingSalesBodyData(_viewModel);
                    _refModel.Product = lh.GetMasterDataFromDataBaseUsingMstId(productMstId);
                    _refModel.Qty = 1m;
                    _refModel.ContraAccount = _viewModel._headerData.ContraAccount;
                    _refModel.Executive = _viewModel._headerData.Executive;
                    if (_refModel.Product != null && _refModel.Product.Id > 0)
                    {
                        dgBody.ItemsSource = null;
                        _viewModel._bodyDataSource.Clear();
                        _viewModel._bodyDataSource.Add(_refModel);
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                    }
                }
            }
        }


        /// <summary>
        /// Checked and unchecked both run the same method, which branches on _headerData.Import
        /// rather than on the check box itself.
        /// </summary>
        private void chbxImport_Checked(object sender, RoutedEventArgs e)
        {
            ImportCheckedAndUnCheckedProcess();
        }

        private void chbxImport_Unchecked(object sender, RoutedEventArgs e)
        {
            ImportCheckedAndUnCheckedProcess();
        }

        /// <summary>
        /// Import value 1 switches the screen to import layout. It clears the body, leaves edit
        /// mode, moves header fields into the body grid, hides them in the header, re-lays out by
        /// visible header count, and shows the sample-file and browse buttons. Value 0 resets the
        /// whole transaction. Any other value does nothing.
        /// </summary>
        private void ImportCheckedAndUnCheckedProcess()
        {
            if (_viewModel._headerData.Import == 1)
            {
                ClearingBodyValues();
                editMode = false;
                SetColorToTheLastVoucherNo();
                SettingMstTypeIdsToCustomLabelsForConfiguration();
                ch.AddHeaderFieldsToBodyWhenImportingNew(wpHeader, dgBody, dgFooter, _viewModel._headerData.Branch);
                ch.SetHeaderFieldsVisibilityCollapsedWhenImporting(wpHeader);

                int headerVisibleItemsCount = 0;
                foreach (var item in wpHeader.Children)
                {
                    // Every child of wpHeader must be a StackPanel, or this cast throws. Only
                    // visible panels are counted for the layout adjustment.
                    if (((StackPanel)item).Visibility == Visibility.Visible)
                    {
                        headerVisibleItemsCount++;
                    }
                }

                SalesScreenConfigurationAdjustmentProcess(headerVisibleItemsCount);
                btnGSF.Visibility = Visibility.Visible;
                btnBrowse.Visibility = Visibility.Visible;
            }
            else if (_viewModel._headerData.Import == 0)
            {
                RefreshTransaction();
            }

        }

        private void btnGSF_Click(object sender, RoutedEventArgs e)
        {
            GenerateSampleExcellFileForImport();
        }

        /// <summary>
        /// The sample workbook gets one tab per grid, in this order: invoice body,
        /// charges/deductions, payments. The two side grids come from the helpers below, so they
        /// carry the extra Ref Bill No column.
        /// </summary>
        private void GenerateSampleExcellFileForImport()
        {
            ChargesDeductionsUC cdUC = GetChargesDeductionsUC();
            PaymentsUC pUC = GetPaymentsUC();
            GenerateSampleFile g = new GenerateSampleFile();
            List<DataGrid> dgList = new List<DataGrid>();
            dgList.Add(dgBody);
            dgList.Add(cdUC.dgBody);
            dgList.Add(pUC.dgBody);
            g.GenerateSampleFileForTransactionsWithTabs(dgList, "Sales Invoices Sample File");
        }

        /// <summary>
        /// Builds a payments control only as a column template for the sample file. It adds a
        /// two-way Ref Bill No column bound to RefBillNo, so the generated file has a place to tie
        /// each payment row to a bill.
        /// </summary>
        private PaymentsUC GetPaymentsUC()
        {
            PaymentsUC pUC = new PaymentsUC(true);
            //creating a new grid column for payments.
            DataGridTextColumn reffNo = new DataGridTextColumn();
            reffNo.Header = "Ref Bill No";
            reffNo.Width = 100;
            Binding bodyRemarkbinding = new Binding("RefBillNo");
            bodyRemarkbinding.Mode = BindingMode.TwoWay;
            bodyRemarkbinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            reffNo.Binding = bodyRemarkbinding;
            pUC.dgBody.Columns.Add(reffNo);
            return pUC;
        }

        /// <summary>
        /// Same as GetPaymentsUC, but for the charges/deductions grid.
        /// </summary>
        private ChargesDeductionsUC GetChargesDeductionsUC()
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(true);
            // Creating a new grid column for charges deductions
            DataGridTextColumn reffNo = new DataGridTextColumn();
            reffNo.Header = "Ref Bill No";
            reffNo.Width = 100;
            Binding bodyRemarkbinding = new Binding("RefBillNo");
            bodyRemarkbinding.Mode = BindingMode.TwoWay;
            bodyRemarkbinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            reffNo.Binding = bodyRemarkbinding;
            cdUC.dgBody.Columns.Add(reffNo);
            return cdUC;
        }
        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            ImportFromExcelProcess();
        }

        private void btnChargesDeductions_Click(object sender, RoutedEventArgs e)
        {
            ChargesAndDeductionsBtnClickProcess();
        }

        /// <summary>
        /// Opens the charges/deductions dialog at 900×400, seeded with the header exchange rate,
        /// date, tax class, footer quantity and COTQ. Existing charges are first recalculated
        /// against the total quantity and handed to the dialog. On OK, the dialog's collection
        /// replaces the view model's only when Validation passes, but the summary is refreshed
        /// either way.
        /// </summary>
        private void ChargesAndDeductionsBtnClickProcess()
        {
            ChargesDeductionsUC cdUC = new ChargesDeductionsUC(_viewModel._headerData.ExchangeRate, _viewModel._headerData.Date, _viewModel._headerData.TaxClass, "2", _viewModel._footerData.Qty, _viewModel._headerData.COTQ);
            CustomWindow cwin = new CustomWindow(cdUC, "Ok", "Close", "Charges Deductions");
            cwin.Width = 900;
            cwin.Height = 400;
            if (_viewModel._chargesDeductionDataSource.Count > 0)
            {
                _viewModel.SetChargesValueBasedOnTotalQty();
                cdUC._chargesDeductionDataSource = _viewModel._chargesDeductionDataSource;
                // ItemsSource is cleared before it is reassigned, so the grid rebinds even when it
                // is given a collection object it may already show.
                cdUC.dgBody.ItemsSource = null;
                cdUC.dgBody.ItemsSource = cdUC._chargesDeductionDataSource;
            }

            cwin.ShowDialog();

            if (cwin.OKClicked)
            {
                if (cdUC.Validation())
                {
                    _viewModel._chargesDeductionDataSource = cdUC._chargesDeductionDataSource;
                }
                _viewModel.UpdateChargedDeductionsSummary();
            }
        }
       
        private void btnPay_Click(object sender, RoutedEventArgs e)
        {
            DoPaymentsProcess();
        }

        /// <summary>
        /// Payments dialog built from the header exchange rate. It is seeded with existing payments
        /// only when there are any. OK with a passing Validation stores the dialog's payments, and
        /// the payments summary is refreshed on any OK.
        /// </summary>
        private void DoPaymentsProcess()
        {
            PaymentsUC pUC = new PaymentsUC(_viewModel._headerData.ExchangeRate);
            if (_viewModel._paymentsDataSource.Count > 0)
            {
                pUC._paymentsDataSource = _viewModel._paymentsDataSource;
                pUC.dgBody.ItemsSource = pUC._paymentsDataSource;
            }

            pUC.cwin.ShowDialog();

            if (pUC.cwin.OKClicked)
            {
                if (pUC.Validation())
                {
                    _viewModel._paymentsDataSource = pUC._paymentsDataSource;
                }

                _viewModel.UpdatePaymentsSummary();
            }
        }

        private void btnBillsAdjustment_Click(object sender, RoutedEventArgs e)
        {
            DoBillsAdjustmentProcess();
        }

        /// <summary>
        /// Needs branch, party and currency, each with Id &gt; 0, checked in that order. The first
        /// missing one produces its own message. The dialog receives Balance + Adjusted as the
        /// amount available to adjust; for example, balance 400 with 100 already adjusted passes
        /// 500. The AutoAdjust flag is carried into the dialog and back out on OK.
        /// </summary>
        private void DoBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        var bAInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, LandevelEnums.PendingType.AccountsSales, _viewModel._headerData.Currency, false);
                        BillsAdjustment _billsAdjustment = new BillsAdjustment(bAInputs, (_viewModel._footerData.Balance + _viewModel._footerData.Adjusted), editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, shouldPopulate: true, _fmData.MenuItemId);
                        _billsAdjustment._viewModel._headerData.AutoAdjust = _viewModel._billsAdjustmentsHeaderData.AutoAdjust;//this is for reactivating the auto adjust checkbox.
                        _billsAdjustment.cwin.ShowDialog();

                        if (_billsAdjustment.cwin.OKClicked)
                        {
                            _viewModel._billsAdjustmentsHeaderData.AutoAdjust = _billsAdjustment._viewModel._headerData.AutoAdjust;
                            _viewModel._billsAdjustmentsDataSource = _billsAdjustment._viewModel._billsAdjustmentsDataSource;
                            _billsAdjustment._viewModel.UpdateSummaryData();
                            _viewModel.UpdateBillsAdjustmentsSummary();

                            // After the first confirmed adjustment in edit mode, atEditMode
                            // becomes true, and that value is passed into the next BillsAdjustment
                            // construction.
                            if (editMode)
                            {
                                atEditMode = true;
                            }
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Party.");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Information, "Please Select Branch.");
            }
        }

        /// <summary>
        /// Same inputs as DoBillsAdjustmentProcess, but no dialog is shown. The adjustments are
        /// taken straight from a populated BillsAdjustment, and no summary is refreshed. A missing
        /// branch, party or currency returns silently.
        /// </summary>
        private void DoSalesOrderBillsAdjustmentProcess()
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        var bAInputs = new VoucherDataHelper().BillsAdjustmentInputsXElement(_viewModel._headerData.Branch, _viewModel._headerData.Party, LandevelEnums.PendingType.AccountsSales, _viewModel._headerData.Currency, false);
                        BillsAdjustment _billsAdjustment = new BillsAdjustment(bAInputs, (_viewModel._footerData.Balance + _viewModel._footerData.Adjusted), editMode, atEditMode, _viewModel._billsAdjustmentsDataSource, shouldPopulate: true, _fmData.MenuItemId);
                        _viewModel._billsAdjustmentsDataSource = _billsAdjustment._viewModel._billsAdjustmentsDataSource;
                    }
                }
            }
        }

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// Needs a storage bin. Rows picked in the search panel with QtyIssued &gt; 0 are merged
        /// into the body. Each row passes an expiry check, then either becomes a new body row or
        /// adds its quantity to a matching existing row. After a merge the panel reopens itself, so
        /// the user can keep adding until Close is pressed or nothing is picked. Exceptions are
        /// only written to the error log.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC search = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow cwindow = new CustomWindow(search, "Add", "Close", "Search Panel");
                    cwindow.Width = 1300;
                    cwindow.Height = 520;
                    cwindow.ShowDialog();
                    if (cwindow.OKClicked)
                    {
                        List<AccountingPOSSearchPanelBodyData> reList = search._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (reList != null && reList.Count > 0)
                        {
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                // The last row is taken to be the blank entry row. It is removed
                                // so new rows go before it, and a new blank row is added after the
                                // loop.
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }
                            foreach (AccountingPOSSearchPanelBodyData data in reList)
                            {
                                if (_viewModel.DoNotAllowExpiryStockForSearchPanel(data.Product.Id, data.ExpiryDate))
                                {
                                    List<AccountingSalesBodyData> preList = new List<AccountingSalesBodyData>();
                                    // Match key for merging. With SM, garments or footwear
                                    // enabled, it also compares MRP, purchase and sales rates,
                                    // expiry date, margin and sale discount. LineInfo and StyleNo
                                    // are compared case-insensitively through ToLower.
                                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) { preList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.LineInfo.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) && data.MRP.Equals(x.MRP) && data.PRate.Equals(x.PRate) && data.SalesRate.Equals(x.SalesRate) && data.ExpiryDate.Date.Equals(x.ExpiryDate.Date) && x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList(); }
                                    else { preList = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.LineInfo.ToLower().Equals(data.LineInfo.ToLower()) && x.Color.Id.Equals(data.Color.Id) && x.Size.Id.Equals(data.Size.Id) && x.Rack.Id.Equals(data.Rack.Id) && x.StyleNo.ToLower().Equals(data.StyleNo.ToLower())).ToList(); }

                                    if (preList != null && preList.Count == 0)
                                    {
                                        AccountingSalesBodyData _refModel = new AccountingSalesBodyData(_viewModel);
                                        _refModel.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                        _refModel.ConsignmentNo = data.ConsignmentNo;
                                        _refModel.Brand = data.Brand;
                                        _refModel.Category = data.Category;
                                        _refModel.SubCategory = data.SubCategory;
                                        _refModel.Type = data.Type;
                                        _refModel.PartNo2 = data.PartNo2;
                                        _refModel.Color = data.Color;
                                        _refModel.Size = data.Size;
                                        _refModel.Qty = data.QtyIssued;
                                        _refModel.PRate = data.PRate;
                                        _refModel.RatioWithVAT = data.RatioWithVAT;
                                        _refModel.RatioWithoutVAT = data.RatioWithoutVAT;

                                        // With FMIR = 1 the MRP becomes the rate and RFM is set,
                                        // falling back to SalesRate when MRP is 0. Example: MRP
                                        // 120 and SalesRate 100 give Rate 120; MRP 0 gives Rate
                                        // 100, with RFM still 1.
                                        decimal RatewithFMIRcondition = default(decimal);
                                        if (_viewModel._headerData.FMIR.Equals(1))
                                        {
                                            RatewithFMIRcondition = data.MRP;
                                            _refModel.RFM = 1;
                                        }
                                        if (RatewithFMIRcondition > 0) { _refModel.Rate = RatewithFMIRcondition; } else { _refModel.Rate = data.SalesRate; }
                                        // SalesRate on the new row is taken from the picked row's
                                        // SRate, not from its SalesRate.
                                        _refModel.SalesRate = data.SRate;
                                        // The scheme rate overrides the rate when the quantity
                                        // reaches SchemeQty. Example: SchemeQty 10 and
                                        // BSchemeDiscRate 90 with quantity 12 gives Rate 90;
                                        // quantity 5 keeps the earlier rate.
                                        if (data.BSchemeDiscRate > 0 && _refModel.Qty >= data.SchemeQty) { _refModel.Rate = data.BSchemeDiscRate; }
                                        _refModel.SchemeQty = data.SchemeQty;
                                        _refModel.BSchemeDiscRate = data.BSchemeDiscRate;
                                        _refModel.LineInfo = data.LineInfo;
                                        _refModel.CurrencyId = data.CurrencyId;
                                        _refModel.ExchangeRate = data.ExchangeRate;
                                        // With SM enabled and negative stock allowed, a picked row
                                        // with no currency takes the header currency.
                                        if (_refModel.CurrencyId == 0 && !LoginUserOptions.DoNotAllowNegativeStock && LoginUserOptions.EnableSM)
                                        {
                                            _refModel.CurrencyId = _viewModel._headerData.Currency.Id;
                                        }
                                        _refModel.ExpiryDate = data.ExpiryDate;
                                        _refModel.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                                        _refModel.MRP = data.MRP;
                                        _refModel.Rack = data.Rack;
                                        _refModel.StyleNo = data.StyleNo;
                                        _refModel.UPLUG = data.UPLUG;
                                        // Contra account and executive come from the header only
                                        // when the row has none (Id 0).
                                        if (_refModel.ContraAccount.Id == 0) _refModel.ContraAccount = _viewModel._headerData.ContraAccount;
                                        if (_refModel.Executive.Id == 0) _refModel.Executive = _viewModel._headerData.Executive;
                                        // Balance is looked up for the header branch, location and
                                        // storage bin of this product.
                                        _refModel.Balance = _refModel.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, _refModel.Product);
                                        _viewModel._bodyDataSource.Add(_refModel);
                                        ExpiryDateEnableProcess(_refModel);
                                        _viewModel.UpdateFooterData();
                                    }
                                    else
                                    {
                                        // Merging adds to the first matching row only, and only
                                        // when QtyValidation accepts the combined quantity.
                                        if (QtyValidation(preList[0].Qty, data.QtyIssued, data.AvailableQty))
                                        {
                                            preList[0].Qty = preList[0].Qty + data.QtyIssued;
                                            // A merged row takes SRate as its rate, without the
                                            // FMIR/MRP choice used for new rows.
                                            preList[0].Rate = data.SRate;
                                            // The scheme is checked against the combined quantity.
                                            // Example: 6 existing + 5 issued = 11, which reaches a
                                            // SchemeQty of 10, so the scheme rate applies.
                                            if (data.BSchemeDiscRate > 0 && preList[0].Qty >= data.SchemeQty) { preList[0].Rate = data.BSchemeDiscRate; }
                                            preList[0].SchemeQty = data.SchemeQty;
                                            preList[0].BSchemeDiscRate = data.BSchemeDiscRate;
                                            preList[0].Balance = preList[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, preList[0].Product);
                                            ExpiryDateEnableProcess(preList[0]);
                                        }
                                        else
                                        {
                                            msh.MessageBox(LandevelEnums.MessageType.Information, "Already Scanned or Qty exceeded.");
                                        }
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(LandevelEnums.MessageType.Information, "Expired products should not be allowed.");
                                }
                            }
                            // Restores the blank entry row and then runs the view model's
                            // duplicate-product handling over the merged body.
                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            _viewModel.DoNotAllowDuplicateProductsInSales();
                            // Reopens the panel recursively. The recursion ends when the user
                            // closes the panel or confirms with no quantities.
                            SearchPanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Information, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        /// <summary>
        /// With SM enabled and negative stock allowed, every quantity is accepted. Otherwise the
        /// existing plus issued quantity must not exceed the available quantity. Example: 3 + 4
        /// against 8 passes, while 3 + 6 fails.
        /// </summary>
        private bool QtyValidation(decimal bodyQty, decimal issuedQty, decimal avilableQty)
        {
            if (LoginUserOptions.EnableSM && !LoginUserOptions.DoNotAllowNegativeStock)
            {
                return true;
            }
            else
            {
                if ((bodyQty + issuedQty) <= avilableQty)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Passes the current attachments to the helper and keeps whatever it returns as the new
        /// attachment data.
        /// </summary>
        private void btnDocumentAttchment_Click(object sender, RoutedEventArgs e)
        {
            _viewModel._documentAttachmentsData = new ConfigHelperForTrans().GetDocumentAttachmentData(_viewModel._documentAttachmentsData);
        }

        private void btnCC_Click(object sender, RoutedEventArgs e)
        {
            GetCustomer();
        }
    }
}
