/*
 * Runs part of a customer account master screen: the stores grid, the product type choice and a
 * GST number lookup. Store rows live in the view model's StoresDataSource, and deleting one
 * re-runs CanAddNewRowForStores, which marks rows that lack a store or repeat an earlier one with
 * "*" and a tooltip. Product types are either "All" (flag 1, grid hidden and emptied) or loaded
 * from the logged-in session's master list and ticked through a header context menu. GST
 * validation sends the entered number to a web lookup, shows the reply in a SearchGSTUC window,
 * and on OK copies name, address, state and registration type into the party data and sets
 * GSTValid to 1. GSTValidateEnableDisableProcess then shows either the validate or the revalidate
 * controls based on that flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;
using FensaLia;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Threading.Tasks;
using System.Net.Http;
using System.Xml.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonMstDataType = TalleTor.LandevelEnums.MstTypeId;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for CustomerAccounts.xaml
    /// </summary>
    public partial class CustomerAccounts : UserControl, IMaster
    {
        #region Stores Section Events


        /// <summary>
        /// Clicking the row number cell switches the grid to full-row selection and selects the row
        /// under the current cell; DeleteStoresDataGridRowData later switches it back to
        /// CellOrRowHeader.
        /// </summary>
        private void dgclStoresRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgStores.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgStores.SelectedItem = dgStores.CurrentCell.Item as UserRoleApplicableBranchesData;
           

        }



        /// <summary>
        /// Deletes the store row at the current cell after a Yes answer, then re-marks the
        /// remaining rows and keeps an empty entry row at the end of the list. Nothing happens when
        /// the list is empty or the user answers No.
        /// </summary>
        private void DeleteStoresDataGridRowData()
        {
            var cell = dgStores.CurrentCell;
            dgStores.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._partyMstData.StoresDataSource.Count > 0)
            {
                var _branchData = dgStores.CurrentCell.Item as CustomerAccountsStoresData;

                if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    var _data = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    // When the deleted row is the last one, which is the entry row, a new empty
                    // row takes its place so the grid still ends with somewhere to type. Otherwise
                    // only the row headers are renumbered to the new count.
                    if (_branchData == _data)
                    {
                        _viewModel._partyMstData.StoresDataSource.Remove(_branchData);
                        _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData() { });
                    }
                    else
                    {
                        _viewModel._partyMstData.StoresDataSource.Remove(_branchData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgStores, _viewModel._partyMstData.StoresDataSource.Count);
                    }

                    // Re-applies the missing and duplicate store marks to every remaining row; the
                    // returned flag is not used here.
                    CanAddNewRowForStores();

                    // Indexing Count - 1 cannot fail at this point: either a row was just added,
                    // or a row other than the last was removed, so at least one row remains. If
                    // that last row holds a store with a positive Id and no "*" mark, an empty row
                    // is appended. For example, deleting B from [A, B, C] leaves C last, and since
                    // C is a valid store, a blank row follows it.
                    var _datas = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    if (_datas.Store.Id > 0 && _datas.ErrorLabel != "*")
                    {
                        _viewModel._partyMstData.StoresDataSource.Add(new CustomerAccountsStoresData());
                    }
                    msh.MessageBox(MessageType.Question, "Row deleted successfully");
                }
            }

            // Runs whether or not a row was deleted, so the grid always returns to cell selection
            // with focus.
            dgStores.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgStores.Focus();

        }

        /// <summary>
        /// Walks every store row and sets its ErrorLabel and ToolTip. A positive Id that appears
        /// once is cleared. A negative Id gets "Please Enter Store". When an Id repeats, the first
        /// row holding it is cleared and each later one gets "There is same Store". For Ids [5, 7,
        /// 5], rows 1 and 2 are cleared and row 3 is marked. The return value comes only from the
        /// last row's branch: false for a clean row, true for a marked row or an unrepeated Id of
        /// zero.
        /// </summary>
        private bool CanAddNewRowForStores()
        {
            bool CanAddNew = true;
            int _i = 0;
            int _errorCount = 0;

            foreach (CustomerAccountsStoresData branchData in _viewModel._partyMstData.StoresDataSource)
            {
                _i += 1;
                // The match includes the row itself, so _query.Count is at least 1, and a count
                // above 1 means another row has the same store Id.
                var _query = _viewModel._partyMstData.StoresDataSource.Where(x => x.Store.Id.Equals(branchData.Store.Id)).ToList();
                if ((branchData.Store.Id > 0) && _query.Count <= 1)
                {
                    CanAddNew = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else if ((branchData.Store.Id < 0))
                {
                    CanAddNew = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter Store";
                }
                else if (_query.Count > 1)
                {
                    int _skuCount = 0;
                    int _j = 0;

                    // Finds this row's position among the rows sharing its Id; a position above 1
                    // means an earlier row already holds that store.
                    foreach (CustomerAccountsStoresData _item in _query)
                    {
                        _j += 1;
                        if (_item == branchData)
                        {
                            _skuCount = _j;
                        }
                    }

                    if (_skuCount > 1)
                    {
                        CanAddNew = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "There is same Store";

                    }
                    else
                    {
                        CanAddNew = false;
                        branchData.ErrorLabel = "";
                        branchData.ToolTip = "";

                    }
                }
                else if ((branchData.Store.Id < 0))
                {
                    CanAddNew = true;
                    branchData.ErrorLabel = "*";
                    branchData.ToolTip = "Please Enter Store";
                }
                else
                {
                    CanAddNew = true;
                }

                _i += 1;
                // When _i reaches the row count, the last row's marks are cleared if it has no
                // store name, so an empty entry row is not shown as an error.
                if ((_i == _viewModel._partyMstData.StoresDataSource.Count))
                {
                    var _element = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    if (string.IsNullOrEmpty(_element.Store.Name))
                    {
                        _element.ErrorLabel = "";
                        _element.ToolTip = "";
                    }
                }

                if (branchData.ErrorLabel == "*") { _errorCount += 1; }
            }
            return CanAddNew;
        }
        #endregion
        #region for product type
        /// <summary>
        /// Checking "All" sets the flag to 1, hides the Get panel and the grid, and empties the
        /// list so no individual product types stay selected.
        /// </summary>
        private void chbxAll_Checked(object sender, RoutedEventArgs e)
        {
            _viewModel._partyMstData.ProductTypeData.All = 1;
            spGet.Visibility = Visibility.Hidden;
            gProductType.Visibility = Visibility.Hidden;
            _viewModel._partyMstData.ProductTypeDataSource.Clear(); ;

        }

        /// <summary>
        /// Unchecking sets the flag to 0 and shows the controls again; the list stays empty until
        /// Get is clicked.
        /// </summary>
        private void chbxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._partyMstData.ProductTypeData.All = 0;
            spGet.Visibility = Visibility.Visible;
            gProductType.Visibility = Visibility.Visible;
        }

      
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            // Takes the session's master entries with GroupId 0 and the ProductType type id, and
            // wraps each one in a fresh row, which drops any earlier ticks. The old list is
            // cleared only when at least one entry is found, so an empty result leaves the current
            // rows as they are.
            List<CommonMstData> _data = LoginUserSession._LoginMstDataList.Where(x => x.GroupId.Equals(0) && x.TypeId.Equals(Convert.ToInt32(CommonMstDataType.ProductType))).ToList();
            if ((_data != null) && _data.Count > 0)
            {
                _viewModel._partyMstData.ProductTypeDataSource.Clear();
                foreach (var _item in _data)
                {
                    var _productTypeData = new CustomerAccountsProductTypeData();
                    _productTypeData.ProductType = _item;
                    _viewModel._partyMstData.ProductTypeDataSource.Add(_productTypeData);
                }
            }

        }

        /// <summary>
        /// Replaces the check column's header with a "Select" text whose right-click menu offers
        /// Check All and Uncheck All, wired to the two handlers below.
        /// </summary>
        private void ProductTypeDataGridCheckBoxColumnsContextMenuMechanism()
        {
            var checkAll = new MenuItem() { Header = "Check All" };
            checkAll.Click += new System.Windows.RoutedEventHandler(miProductTypeCheckAll_Click);

            var unCheckAll = new MenuItem() { Header = "Uncheck All" };
            unCheckAll.Click += new System.Windows.RoutedEventHandler(miProductTypeUnCheckAll_Click);

            var cMenu = new ContextMenu();
            cMenu.Items.Add(checkAll);
            cMenu.Items.Add(unCheckAll);

            var tb = new TextBlock() { Text = "Select" };
            tb.Margin = new Thickness(20, 0, 0, 0);
            tb.ContextMenu = cMenu;

            dgcheckProductType.Header = tb;
            cMenu.Background = new SolidColorBrush(Colors.LightYellow);
        }


        /// <summary>
        /// Sets Select to 1 on every row that has 0; rows with any other value are left alone.
        /// </summary>
        private void miProductTypeCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._partyMstData.ProductTypeDataSource.Count > 0)
            {
                // The grid stays bound to the data source; Select raises PropertyChanged, so the
                // grid redraws the changed values.
                foreach (var item in _viewModel._partyMstData.ProductTypeDataSource)
                {
                    if (item.Select == 0) { item.Select = 1; }

                }

                dgProductType.ItemsSource = _viewModel._partyMstData.ProductTypeDataSource;
            }
        }

        /// <summary>
        /// Sets Select to 0 on every row that has 1.
        /// </summary>
        private void miProductTypeUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._partyMstData.ProductTypeDataSource.Count > 0)
            {
                // Same as Check All, so the grid shows the cleared Select values.
                foreach (var item in _viewModel._partyMstData.ProductTypeDataSource)
                {
                    if (item.Select == 1) { item.Select = 0; }
                }
                dgProductType.ItemsSource = _viewModel._partyMstData.ProductTypeDataSource;
            }

        }
        #endregion

        /// <summary>
        /// Shared by the validate and revalidate buttons. An empty GST number only produces a
        /// prompt.
        /// </summary>
        private void GSTValidationProcess()
        {
            if (string.IsNullOrEmpty(_viewModel._partyMstData.RegistrationInfoData.GST) == false)
            {
                // The task is not awaited, so this method returns before the reply arrives;
                // SearchGSTIN shows its own messages and updates the data itself.
                Task<string> xxx = this.SearchGSTIN("YOUR_ASP_ID", "YOUR_ASP_PASSWORD");
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Please Enter GST.");
            }
        }
        /// <summary>
        /// Checks the GST number again and requires exactly 15 characters before calling the
        /// lookup. The result is written straight into the party data, and every path returns an
        /// empty string.
        /// </summary>
        public async Task<string> SearchGSTIN(string aspid, string password)
        {
            if (string.IsNullOrEmpty(_viewModel._partyMstData.RegistrationInfoData.GST) == false)
            {
                if (_viewModel._partyMstData.RegistrationInfoData.GST.Length == 15)
                {
                    try
                    {

                        string gstin = _viewModel._partyMstData.RegistrationInfoData.GST;
                        string API_BASE_URL = "https://deprecatedgstapi.charteredinfo.com/commonapi/v1.1/";
                        string action = "TP";
                        // The same GST number is sent as both Gstin and SearchGstin, with action
                        // TP.
                        string endpointUrl = API_BASE_URL + "search?aspid=" + aspid + "&password=" + password + "&Action=" + action + "&Gstin=" + gstin + "&SearchGstin=" + gstin;
                        using (HttpClient client = new HttpClient())
                        {
                            // Network failures throw here and reach the catch below, which shows
                            // the connection message.
                            HttpResponseMessage response = await client.GetAsync(endpointUrl);

                            // Any non-success status is reported as an invalid GSTIN, with the
                            // status code appended.
                            if (response.IsSuccessStatusCode)
                            {
                                string result = await response.Content.ReadAsStringAsync();

                                if (string.IsNullOrEmpty(result) == false)
                                {
                                    // SearchGSTUC receives the raw response text. Fields are
                                    // copied only if the user clicks OK; otherwise the party data
                                    // and GSTValid stay unchanged.
                                    SearchGSTUC _searchGSTUC = new SearchGSTUC(result);
                                    if (_searchGSTUC.cwin.OKClicked)
                                    {
                                        if (_viewModel._partyMstData != null)
                                        {

                                            _viewModel._partyMstData.BaseData.Name = _searchGSTUC._headerData.TradeName;
                                            _viewModel._partyMstData.BaseData.Description = _searchGSTUC._headerData.LegalNameofBusiness;
                                            _viewModel._partyMstData.RegistrationInfoData.GST = _searchGSTUC._headerData.GSTIN;
                                            _viewModel._partyMstData.AddressData.Address1 = _searchGSTUC._headerData.Address1;
                                            _viewModel._partyMstData.AddressData.Address2 = _searchGSTUC._headerData.Address2;
                                            // The district goes into the third address line and
                                            // the location into City.
                                            _viewModel._partyMstData.AddressData.Address3 = _searchGSTUC._headerData.District;
                                            _viewModel._partyMstData.AddressData.City = _searchGSTUC._headerData.Location;
                                            _viewModel._partyMstData.AddressData.PIN = _searchGSTUC._headerData.Pincode;
                                            if (_viewModel.StatesList != null && _viewModel.StatesList.Count > 0)
                                            {
                                                // The state is matched by prefix: the first entry in
                                                // StatesList whose name starts with the returned
                                                // state name. With no match, the current state is
                                                // kept.
                                                var stateslist = _viewModel.StatesList.Where(x => x.Name.StartsWith(_searchGSTUC._headerData.State.Name)).ToList<CommonMstData>();
                                                if ((stateslist != null && stateslist.Count > 0))
                                                {
                                                    _viewModel._partyMstData.AddressData.MstState = new MstType(stateslist[0].Id, stateslist[0].Name);
                                                }

                                            }
                                            if (_viewModel.GstRegTypeList != null && _viewModel.GstRegTypeList.Count > 0)
                                            {
                                                // The registration type is matched by Id; with no
                                                // match, the current type is kept.
                                                var stateslist = _viewModel.GstRegTypeList.Where(x => x.Id.Equals(_searchGSTUC._headerData.GSTRegType.Id)).ToList<CommonMstData>();
                                                if ((stateslist != null && stateslist.Count > 0))
                                                {
                                                    _viewModel._partyMstData.RegistrationInfoData.GSTRegType = stateslist[0];
                                                }

                                            }
                                            // This is the flag GSTValidateEnableDisableProcess
                                            // reads to switch from the validate controls to the
                                            // revalidate controls.
                                            _viewModel._partyMstData.RegistrationInfoData.GSTValid = 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Question, "GSTIN invalid. Please enter valid GSTIN. \n \n " + $"{response.StatusCode}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch covers the whole request and copy block, so any exception,
                        // including one raised while the reply is shown or applied, appears under
                        // the internet connection message.
                        msh.MessageBox(MessageType.Question, "Please check your internet connection. \n " + ex.Message.ToString());
                    }
                }

                else
                {
                    msh.MessageBox(MessageType.Question, "GSTIN lenght should be equal to 15 digits.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Please Enter GSTIN.");
            }
            return string.Empty;
        }

        private void btnGstValidate_Click(object sender, RoutedEventArgs e)
        {
            GSTValidationProcess();
        }

        private void btnGSTReValidate_Click(object sender, RoutedEventArgs e)
        {
            GSTValidationProcess();
        }
        /// <summary>
        /// A GSTValid of 1 shows the revalidate button and label and hides the validate pair; any
        /// other value does the reverse. Hidden controls keep their layout space.
        /// </summary>
        private void GSTValidateEnableDisableProcess()
        {
            int validate = _viewModel._partyMstData.RegistrationInfoData.GSTValid;
            if (validate == 1)
            {
                btnGStValidate.Visibility = Visibility.Hidden;
                lblGSTValidate.Visibility = Visibility.Hidden;
                btnGSTReValidate.Visibility = Visibility.Visible;
                lblGSTReValidate.Visibility = Visibility.Visible;
            }
            else
            {
                btnGStValidate.Visibility = Visibility.Visible;
                lblGSTValidate.Visibility = Visibility.Visible;
                btnGSTReValidate.Visibility = Visibility.Hidden;
                lblGSTReValidate.Visibility = Visibility.Hidden;
            }
        }
    }

}
