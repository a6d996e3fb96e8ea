/*
 * Manages the product-type, product, store and GST parts of the customer account form, and all of
 * them read and write the shared _viewModel._partyMstData record. Check-box and context-menu
 * handlers set an All flag and Select values on product-type rows, and btnGet fills those rows
 * from the logged-in session's company masters. CanAddNewRowForProducts and CanAddNewRowForStores
 * walk their grids' rows and mark missing or repeated entries with an error label and tooltip.
 * DeleteProductsDataGridRowData calls the product check after removing a row, then decides whether
 * to append a blank row. GST validation sends the entered GSTIN to a web search service and shows
 * the reply in SearchGSTUC; on OK it copies names, address, state and registration type into the
 * record and sets GSTValid, which GSTValidateEnableDisableProcess reads to choose between the
 * validate and re-validate buttons.
 */
using PrivoLia;
using GarlaRex;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.SqlServer.Server;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Markup;
using ListHelper = TalleTor.Helpers.ListHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen.Masters
{
    /// <summary>
    /// Interaction logic for customeraccountsnewuc.xaml
    /// </summary>
    public partial class CustomerAccountsNewUC : UserControl, IMaster, IComponentConnector
    {
        #region Privates

        /// <summary>
        /// Checks every store row against the rest and sets an error label and tooltip on each row
        /// that needs one. A chosen store that appears once is cleared. A negative id is marked as
        /// missing. In a repeated store, every copy after the first is marked. result is reassigned
        /// on every row, so the value returned reflects only the last row in the list.
        /// </summary>
        private bool CanAddNewRowForStores()
        {
            bool result = true;
            int rowcount = 0;
            int errorrowcount = 0;

            foreach (var branchData in _viewModel._partyMstData.StoresDataSource)
            {
                rowcount += 1;

                // Collects every row with this row's store id, including the row itself, so a
                // count above one means the store is repeated.
                List<CustomerAccountsStoresData> transList = _viewModel._partyMstData.StoresDataSource.Where(x => x.Store.Id.Equals(branchData.Store.Id)).ToList();

                if ((branchData.Store.Id > 0) && (!(transList.Count > 1)))
                {
                    result = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else
                {
                    if (branchData.Store.Id < 0)
                    {
                        result = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "Please Enter Store";
                    }
                    else if (transList.Count > 1)
                    {
                        // j counts positions among the repeats and i keeps this row's position.
                        // For ids 4, 7, 4 the first 4 gets i = 1 and is cleared, while the third
                        // row gets i = 2 and is marked "There is same Store", so only later copies
                        // carry the mark.
                        int i = 0, j = 0;
                        foreach (var partyAddress in transList)
                        {
                            j += 1;
                            if (partyAddress == branchData)
                            {
                                i = j;
                            }
                        }

                        if (i > 1)
                        {
                            result = true;
                            branchData.ErrorLabel = "*";
                            branchData.ToolTip = "There is same Store";
                        }
                        else
                        {
                            result = false;
                            branchData.ErrorLabel = "";
                            branchData.ToolTip = "";
                        }
                    }
                    else if (branchData.Store.Id < 0)
                    {
                        result = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "Please Enter Store";
                    }
                    else
                    {
                        // Reached for an id of zero that appears once, such as a fresh blank row.
                        // Its labels are left as they are and the row counts as open for entry.
                        result = true;
                    }
                }
                rowcount += 1;
                if (rowcount.Equals(_viewModel._partyMstData.StoresDataSource.Count))
                {
                    var transData = _viewModel._partyMstData.StoresDataSource[_viewModel._partyMstData.StoresDataSource.Count - 1];
                    if (string.IsNullOrEmpty(transData.Store.Name))
                    {
                        transData.ErrorLabel = "";
                        transData.ToolTip = "";
                    }
                }
                if (branchData.ErrorLabel == "*")
                {
                    errorrowcount += 1;
                }
            }
            return result;
        }

        #endregion Privates

        #region PartyMast ProductType DataGrid Events

        /// <summary>
        /// Ticking All sets the flag, hides the Get panel and the product-type grid, and empties
        /// the list, so no per-type rows remain while all types apply.
        /// </summary>
        private void chbxAll_Checked(object sender, RoutedEventArgs e)
        {
            this._viewModel._partyMstData.ProductTypeData.All = 1;
            this.spGet.Visibility = Visibility.Collapsed;
            this.gProductType.Visibility = Visibility.Collapsed;
            this._viewModel._partyMstData.ProductTypeDataSource.Clear();
        }

        /// <summary>
        /// Unticking restores the flag and visibility but does not refill the list; the rows come
        /// back only when Get is pressed.
        /// </summary>
        private void chbxAll_Unchecked(object sender, RoutedEventArgs e)
        {
            this._viewModel._partyMstData.ProductTypeData.All = 0;
            this.spGet.Visibility = Visibility.Visible;
            this.gProductType.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Rebuilds the product-type rows from the session's master entries whose GroupId is zero
        /// and whose TypeId is the company type, with one row per entry. The list is cleared only
        /// when at least one entry matches, so an empty match keeps the existing rows.
        /// </summary>
        private void btnGet_Click(object sender, RoutedEventArgs e)
        {
            var productType = LoginUserSession._LoginMstDataList.Where(x => x.GroupId.Equals(0) && x.TypeId.Equals(Convert.ToInt32(MstTypeId.Company))).ToList();
            if (productType != null && productType.Count > 0)
            {
                this._viewModel._partyMstData.ProductTypeDataSource.Clear();

                foreach (var transData in productType)
                {
                    CustomerAccountsProductTypeData data = new CustomerAccountsProductTypeData();
                    data.ProductType = transData;
                    this._viewModel._partyMstData.ProductTypeDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Makes the Select column header a text block that carries a Check All / Uncheck All
        /// context menu, so right-clicking the header offers both actions over every product-type
        /// row.
        /// </summary>
        private void ProductTypeDataGridCheckBoxColumnsContextMenuMechanism()
        {
            MenuItem menuItemCheckAll = new MenuItem() { Header = "Check All" };
            menuItemCheckAll.Click += miProductTypeCheckAll_Click;

            MenuItem menuItemuncheckAll = new MenuItem() { Header = "Uncheck All" };
            menuItemuncheckAll.Click += miProductTypeUnCheckAll_Click;

            ContextMenu cm = new ContextMenu();
            cm.Items.Add(menuItemCheckAll);
            cm.Items.Add(menuItemuncheckAll);

            TextBlock tbHeader = new TextBlock() { Text = "Select" };
            tbHeader.Margin = new Thickness(20, 0, 0, 0);
            tbHeader.ContextMenu = cm;
            this.dgcheckProductType.Header = tbHeader;

            cm.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.LightYellow);
        }

        /// <summary>
        /// Does nothing when there are no product-type rows, so the grid is only rebound when there
        /// is something to change.
        /// </summary>
        private void miProductTypeCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._partyMstData.ProductTypeDataSource.Count > 0)
            {
                foreach (CustomerAccountsProductTypeData productTypeData in this._viewModel._partyMstData.ProductTypeDataSource)
                {
                    
                    // Rows that are already checked are left alone. The grid is then bound to the
                    // data source and refreshed, so it shows the changed Select values.
                    if (productTypeData.Select == 0)
                    {
                        productTypeData.Select = 1;
                    }
                }
                dgProductType.ItemsSource = this._viewModel._partyMstData.ProductTypeDataSource;
                dgProductType.Items.Refresh();
            }
        }

        private void miProductTypeUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._partyMstData.ProductTypeDataSource.Count > 0)
            {
                foreach (CustomerAccountsProductTypeData productTypeData in this._viewModel._partyMstData.ProductTypeDataSource)
                {
                   
                    // Only rows that are currently checked are changed. The grid is then bound
                    // to the data source and refreshed.
                    if (productTypeData.Select == 1)
                    {
                        productTypeData.Select = 0;
                    }
                }
                dgProductType.ItemsSource = this._viewModel._partyMstData.ProductTypeDataSource;
                dgProductType.Items.Refresh();
            }
        }
        #endregion PartyMast ProductType DataGrid Events

        #region PartyMast Product DataGrid

        /// <summary>
        /// Scrolls the outer scroll viewer by the wheel delta in the opposite direction. For
        /// example, a delta of 120 at offset 300 moves the viewer to 180, which scrolls up. Focus
        /// then returns to the grid.
        /// </summary>
        private void dgProducts_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            this.svdgProducts.ScrollToVerticalOffset(this.svdgProducts.VerticalOffset - e.Delta);
            this.dgProducts.Focus();
        }

        /// <summary>
        /// To Check whether DataRow is Clicked or not
        /// </summary>
        private void dgclProductsRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to full-row selection and selects the item under the current cell. If that
            // item is not a product row, the cast yields null and the selection is cleared.
            dgProducts.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgProducts.SelectedItem = dgProducts.CurrentCell.Item as CustomerAccountsProductsData;
        }

        /// <summary>
        /// Runs the product-row delete for the current cell of dgProducts.
        /// </summary>
        private void DeleteStoresMenuItem_Click_1(object sender, RoutedEventArgs e)
        {
            DeleteProductsDataGridRowData();
        }


        /// <summary>
        /// Performs Row Delete Operation on DataGrid
        /// </summary>
        private void DeleteProductsDataGridRowData()
        {
            // Full-row mode is set while the row is removed and reset to cell-or-row-header at the
            // end. Nothing is removed when the list is empty or the user answers No.
            var currentCell = dgProducts.CurrentCell;
            dgProducts.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._partyMstData.ProductsDataSource.Count > 0)
            {
                CustomerAccountsProductsData slsData = dgProducts.CurrentCell.Item as CustomerAccountsProductsData;
                if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Invalid Rows?", "Yes", "No"))
                {
                    CustomerAccountsProductsData tdata = _viewModel._partyMstData.ProductsDataSource[_viewModel._partyMstData.ProductsDataSource.Count - 1];
                    // If the deleted row was the last one, a fresh blank row replaces it so the
                    // grid keeps an entry row. Otherwise the row headers are renumbered for the
                    // shorter list.
                    if (slsData == tdata)
                    {
                        _viewModel._partyMstData.ProductsDataSource.Remove(slsData);
                        _viewModel._partyMstData.ProductsDataSource.Add(new CustomerAccountsProductsData());

                    }
                    else
                    {
                        _viewModel._partyMstData.ProductsDataSource.Remove(slsData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgProducts, _viewModel._partyMstData.ProductsDataSource.Count);
                    }

                    // Refreshes the error marks on the remaining rows, so the check below reads
                    // current ErrorLabel values.
                    CanAddNewRowForProducts();

                    CustomerAccountsProductsData data = _viewModel._partyMstData.ProductsDataSource[_viewModel._partyMstData.ProductsDataSource.Count - 1];
                    // A blank row is appended only when the last row holds a chosen product with
                    // no error mark. For rows [A, B, blank], deleting A leaves the blank row last;
                    // its Id is not above zero, so nothing is added.
                    if (data.Product.Id > 0 && data.ErrorLabel != "*")
                    {
                        _viewModel._partyMstData.ProductsDataSource.Add(new CustomerAccountsProductsData());
                    }
                    msh.MessageBox(MessageType.Question, "Row deleted successfully");
                }
            }
            dgProducts.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            this.dgProducts.Focus();
        }

        /// <summary>
        /// Applies the store rules to product rows. A chosen product that appears once is cleared,
        /// a negative id gets "Please Enter Products", and every repeat after the first gets "There
        /// is same Products". As with stores, the returned value comes from whichever row was
        /// checked last.
        /// </summary>
        private bool CanAddNewRowForProducts()
        {
            bool result = true;
            int rowcount = 0;
            int errorrowcount = 0;

            foreach (var branchData in _viewModel._partyMstData.ProductsDataSource)
            {
                rowcount += 1;

                // Gathers all rows with this row's product id, including the row itself. A count
                // above one marks a repeat.
                List<CustomerAccountsProductsData> transList = _viewModel._partyMstData.ProductsDataSource.Where(x => x.Product.Id.Equals(branchData.Product.Id)).ToList();

                if ((branchData.Product.Id > 0) && (!(transList.Count > 1)))
                {
                    result = false;
                    branchData.ErrorLabel = "";
                    branchData.ToolTip = "";
                }
                else
                {
                    if (branchData.Product.Id < 0)
                    {
                        result = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "Please Enter Products";
                    }
                    else if (transList.Count > 1)
                    {
                        // i ends as this row's position among the rows with the same product. Only
                        // a position of 2 or more is marked, so the first copy stays valid.
                        int i = 0, j = 0;
                        foreach (var partyAddress in transList)
                        {
                            j += 1;
                            if (partyAddress == branchData)
                            {
                                i = j;
                            }
                        }

                        if (i > 1)
                        {
                            result = true;
                            branchData.ErrorLabel = "*";
                            branchData.ToolTip = "There is same Products";
                        }
                        else
                        {
                            result = false;
                            branchData.ErrorLabel = "";
                            branchData.ToolTip = "";
                        }
                    }
                    else if (branchData.Product.Id < 0)
                    {
                        result = true;
                        branchData.ErrorLabel = "*";
                        branchData.ToolTip = "Please Enter Products";
                    }
                    else
                    {
                        result = true;
                    }
                }
                rowcount += 1;
                if (rowcount.Equals(_viewModel._partyMstData.ProductsDataSource.Count))
                {
                    var transData = _viewModel._partyMstData.ProductsDataSource[_viewModel._partyMstData.ProductsDataSource.Count - 1];
                    if (string.IsNullOrEmpty(transData.Product.Name))
                    {
                        transData.ErrorLabel = "";
                        transData.ToolTip = "";
                    }
                }
                if (branchData.ErrorLabel == "*")
                {
                    errorrowcount += 1;
                }
            }
            return result;
        }

        /// <summary>
        /// When a row's product combo box loads, it takes focus. The method then passes the row's
        /// current product, the shared ProductList and the top 50 product masters read from the
        /// database to ch.GetMastersListInMasterLoadedEventForAllTypes.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                comboBox.Focus();

                // Only combo boxes whose DataContext is a product row are filled; any other combo
                // box is only focused.
                var transData = comboBox.DataContext as CustomerAccountsProductsData;
                if (transData != null)
                {
                    List<CommonMstData> commonDataList = new List<CommonMstData>();
                    commonDataList = new ListHelper().GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.Master);
                    ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, transData.Product, _viewModel.ProductList, commonDataList);
                }
            }
        }
        /// <summary>
        /// The text-input, preview key-down and preview key-up handlers below pass the product
        /// combo's events to ch, using the product master type and the shared ProductList.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Master, 0);
        }
        private void comboProduct_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }
        private void comboProduct_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.Master, 0);
        }

        private void comboProduct_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion PartyMast Product DataGrid

        #region Gst

        private void btnGstValidate_Click(object sender, RoutedEventArgs e)
        {
            GSTValidationProcess();
        }

        /// <summary>
        /// Starts the GSTIN search only when a GST value has been entered. The returned task is not
        /// awaited, so this method returns at once and the search finishes later on its own.
        /// </summary>
        private void GSTValidationProcess()
        {
            if (!string.IsNullOrEmpty(_viewModel._partyMstData.RegistrationInfoData.GST))
            {
                // GSTIN API
                Task<string> p = this.SearchGSTIN("YOUR_ASP_ID", "YOUR_ASP_PASSWORD");
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Please Enter GST.");
            }
        }

        /// <summary>
        /// Checks the entered GSTIN, asks the search service about it and, if the user accepts the
        /// result shown by SearchGSTUC, copies the returned details into the party record. Each
        /// failure path shows a message instead of throwing, and the returned string is empty in
        /// every case.
        /// </summary>
        public async Task<string> SearchGSTIN(string aspid, string password)
        {
            //Get the GSTIN
            if (!string.IsNullOrEmpty(_viewModel._partyMstData.RegistrationInfoData.GST))
            {
                // A GSTIN must be exactly 15 characters long; any other length stops here with a
                // message and no request is sent.
                if (_viewModel._partyMstData.RegistrationInfoData.GST.Length == 15)
                {
                    try
                    {
                        // Input GST number
                        string gstin = _viewModel._partyMstData.RegistrationInfoData.GST;

                        // API base url
                        string API_BASE_URL = "https://deprecatedgstapi.charteredinfo.com/commonapi/v1.1/";

                        // Action TP is sent with the same GSTIN as both Gstin and SearchGstin, and
                        // the id and password are passed as query parameters.
                        string action = "TP";
                        string endpointUrl = (API_BASE_URL + "search?aspid=" + aspid + "&password=" + password + "&Action=" + action + "&Gstin=" + gstin + "&SearchGstin=" + gstin);

                        using (HttpClient client = new HttpClient())
                        {
                            // Network failures throw here and are reported by the catch below as a
                            // connection problem. A reply with a non-success status shows the
                            // status code instead.
                            HttpResponseMessage response = await client.GetAsync(endpointUrl);

                            if (response.IsSuccessStatusCode)
                            {
                                string responseData = await response.Content.ReadAsStringAsync();

                                if (!string.IsNullOrEmpty(responseData))
                                {
                                    // The raw reply text goes to SearchGSTUC, and data is copied
                                    // back only when uc.cwin.OKClicked is true.
                                    SearchGSTUC uc = new SearchGSTUC(responseData);
                                    if (uc.cwin.OKClicked == true)
                                    {
                                        if (_viewModel._partyMstData != null)
                                        {
                                            // The trade name becomes Name, the legal name becomes
                                            // Description, and the district is stored in Address3.
                                            _viewModel._partyMstData.BaseData.Name = uc._headerData.TradeName;
                                            _viewModel._partyMstData.BaseData.Description = uc._headerData.LegalNameofBusiness;
                                            _viewModel._partyMstData.RegistrationInfoData.GST = uc._headerData.GSTIN;
                                            _viewModel._partyMstData.AddressData.Address1 = uc._headerData.Address1;
                                            _viewModel._partyMstData.AddressData.Address2 = uc._headerData.Address2;
                                            _viewModel._partyMstData.AddressData.Address3 = uc._headerData.District;
                                            _viewModel._partyMstData.AddressData.City = uc._headerData.Location;
                                            _viewModel._partyMstData.AddressData.PIN = uc._headerData.Pincode;
                                            
                                            if (this._viewModel.StatesList != null && this._viewModel.StatesList.Count > 0)
                                            {
                                                // The state is matched by prefix, and the first list
                                                // entry whose name starts with the returned state
                                                // name is used. For example, a returned "North"
                                                // would select "North Region". With no match, the
                                                // current state is kept.
                                                var statesLists = this._viewModel.StatesList.Where(x => x.Name.StartsWith(uc._headerData.State.Name)).ToList();
                                                if (statesLists != null && statesLists.Count > 0)
                                                {
                                                    _viewModel._partyMstData.AddressData.MstState = statesLists[0];
                                                }
                                            }

                                            if (this._viewModel.GstRegTypeList != null && this._viewModel.GstRegTypeList.Count > 0)
                                            {
                                                // The registration type is matched by Id; with no
                                                // match, the current type stays.
                                                var gstregTypeList = this._viewModel.GstRegTypeList.Where(x => x.Id.Equals(uc._headerData.GSTRegType.Id)).ToList();
                                                if (gstregTypeList != null && gstregTypeList.Count > 0)
                                                {
                                                    _viewModel._partyMstData.RegistrationInfoData.GSTRegType = gstregTypeList[0];
                                                }
                                            }
                                            // Marks the GSTIN as validated.
                                            // GSTValidateEnableDisableProcess reads this flag to
                                            // decide which buttons to show.
                                            _viewModel._partyMstData.RegistrationInfoData.GSTValid = 1;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Handle error response
                                msh.MessageBox(MessageType.Question, string.Format("GSTIN invalid. Please enter valid GSTIN. \n \n {0}", response.StatusCode));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exception occurred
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

        /// <summary>
        /// Re-validation runs the same process as the first validation, so a new search can
        /// overwrite the copied details.
        /// </summary>
        private void btnGSTReValidate_Click(object sender, RoutedEventArgs e)
        {
            GSTValidationProcess();
        }

        /// <summary>
        /// Shows the re-validate button and label when GSTValid is 1, and the validate pair for any
        /// other value, so only one pair is visible at a time.
        /// </summary>
        private void GSTValidateEnableDisableProcess()
        {
            int value = _viewModel._partyMstData.RegistrationInfoData.GSTValid;
            if (value == 1)
            {
                this.btnGStValidate.Visibility = Visibility.Collapsed;
                this.lblGSTValidate.Visibility = Visibility.Collapsed;

                this.btnGSTReValidate.Visibility = Visibility.Visible;
                this.lblGSTReValidate.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnGStValidate.Visibility = Visibility.Visible;
                this.lblGSTValidate.Visibility = Visibility.Visible;

                this.btnGSTReValidate.Visibility = Visibility.Collapsed;
                this.lblGSTReValidate.Visibility = Visibility.Collapsed;
            }
        }

        #endregion Gst

    }
}
