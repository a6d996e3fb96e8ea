/*
 * Lets the user build and edit a grid of value-based gift products for one POS body line, then
 * checks their quantities before confirming. The constructor copies the body line's value-based
 * gift entries into an observable collection bound to the grid, and hosts the control in a dialog
 * window. A barcode entered with Enter, Tab or the Add button is looked up through a stored
 * procedure using the header's location, storage bin and branch. A row is added only when that
 * lookup returns the body line's own product id. OK closes the window with okClicked set only if
 * no barcode's total quantity exceeds its looked-up applicable quantity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows.Input;
using System.Collections.ObjectModel;

using GarlaRex.ControlFactory;
using PrivoLia;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SMValueBasedSchemeProductsUC.xaml
    /// </summary>
    public partial class SMValueBasedSchemeProductsUC : UserControl
    {
        /// <summary>
        /// Dialog window that hosts this control; the constructor wires its OK button to
        /// btnOk_Click.
        /// </summary>
        public CustomWindow cwin;
        /// <summary>
        /// Stays false unless OK passes quantity validation, so a caller can tell confirmation from
        /// cancel after the dialog closes.
        /// </summary>
        AccountingPOSViewModelNew _viewModel = new AccountingPOSViewModelNew(); public bool okClicked = false;
        /// <summary>
        /// _dataSource holds the grid rows; _bodyData is the POS line whose gift products are being
        /// edited and whose product id every added barcode must match.
        /// </summary>
        public ObservableCollection<AccountingGiftProductsBodyData> _dataSource; AccountingPOSBodyDataNew _bodyData = new AccountingPOSBodyDataNew();
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper(); MSGHelper msh; ConfigurationHelper ch = new ConfigurationHelper();

        public SMValueBasedSchemeProductsUC(AccountingPOSViewModelNew viewModel, AccountingPOSBodyDataNew data)
        {
            InitializeComponent();

            // Both arguments must be assigned before AssignDataSource runs, because it reads
            // _bodyData and the lookup reads _viewModel's header.
            _viewModel = viewModel; _bodyData = data;
            _dataSource = new ObservableCollection<AccountingGiftProductsBodyData>();

            AssignDataSource();
            // The collection is filled before binding, and later Add/Remove calls on it update the
            // grid directly.
            dgBody.ItemsSource = _dataSource; // Assining Collections to Datagrid Item Source

            cwin = new CustomWindow(this, "OK", "Cancel", "Schemes", true);
            cwin.Width = 800; cwin.Height = 400;
            cwin.btnOk.Click += new RoutedEventHandler(btnOk_Click);

            // Numbers each row header as it loads.
            dgBody.LoadingRow += new EventHandler<DataGridRowEventArgs>(dgBody_LoadingRow);
        }

        /// <summary>
        /// Copies only entries with ValueBased == 1 into new row objects, so the grid rows are
        /// separate objects from the entries in GiftDataSource.
        /// </summary>
        private void AssignDataSource()
        {
            if (_bodyData.GiftDataSource != null && _bodyData.GiftDataSource.Count > 0)
            {
                foreach (AccountingGiftProductsBodyData prod in _bodyData.GiftDataSource)
                {
                    AccountingGiftProductsBodyData data = new AccountingGiftProductsBodyData();

                    if (prod.ValueBased == 1)
                    {
                        // ApplicableQty is re-read from the barcode lookup rather than copied; if
                        // the lookup returns no Qty attribute, it keeps its default.
                        XElement dataXElement = GettingValuesOfTheEnteredBarcode(prod.Barcode);
                        if (dataXElement != null)
                        {
                            if (dataXElement.Attribute("Qty") != null)
                            {
                                data.ApplicableQty = Convert.ToDecimal(dataXElement.Attribute("Qty").Value);
                            }
                        }
                        data.Select = prod.Select; data.Barcode = prod.Barcode;
                        data.Product = prod.Product; data.ValueBased = 1;
                        // The unit shown comes from the product's base unit master data, not from
                        // the source entry.
                        MstBaseUnitData baseunit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                        data.Unit = baseunit.BaseUnit;
                        data.Qty = prod.Qty; data.Rate = prod.Rate;
                        data.Brand = prod.Brand; data.Category = prod.Category;
                        data.Type = prod.Type; data.SubType = prod.SubType;
                        data.Style = prod.Style; data.Variant = prod.Variant;
                        _dataSource.Add(data);
                    }
                }
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The dialog stays open when validation fails, so the user can correct quantities.
            if (BarcodeQtyValidation())
            {
                okClicked = true;
                cwin.Close();
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Please add valid qty of barcode products data.");
            }
        }

        /// <summary>
        /// For each row, adds its Qty to the Qty of the view model's body rows carrying the same
        /// barcode, then fails if that total exceeds the row's ApplicableQty. With ApplicableQty 5,
        /// other body rows summing to 3 and a grid Qty of 3, the total is 6 and the check fails. An
        /// empty grid passes.
        /// </summary>
        private bool BarcodeQtyValidation()
        {
            if (_dataSource != null && _dataSource.Count > 0)
            {
                foreach (AccountingGiftProductsBodyData ss in _dataSource)
                {
                    decimal qty = 0;
                    // The barcode match ignores case and surrounding spaces. Rows whose
                    // RefProductRNo equals this body line's 1-based position are excluded, so this
                    // line's own gift rows are not counted twice. For example, if _bodyData sits
                    // at index 2, rows with RefProductRNo 3 are skipped.
                    List<AccountingPOSBodyDataNew> _bodyDataList = _viewModel._bodyDataSource.Where(x => x.Barcode.Trim().ToLower().Equals(ss.Barcode.Trim().ToLower()) && !(x.RefProductRNo == _viewModel._bodyDataSource.IndexOf(_bodyData) + 1)).ToList();
                    if (_bodyDataList != null && _bodyDataList.Count > 0)
                    {
                        qty = qty + _bodyDataList.Sum(x => x.Qty);
                    }
                    qty = qty + ss.Qty;
                    if (qty > ss.ApplicableQty)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter and Tab both act like the Add button, and both paths need a branch selected in
            // the header.
            if (e.Key == Key.Return || e.Key == Key.Tab)
            {
                if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    bool productExist = CheckSameBarcodeExist(txtBarcode.Text);
                    if (productExist)
                    {
                        XElement dataXElement = GettingValuesOfTheEnteredBarcode(txtBarcode.Text);
                        // Adds the row only when the lookup returned a positive ProductId equal to
                        // the body line's product. An empty lookup result has no ProductId, so it
                        // reaches the message branch.
                        if (dataXElement.Attribute("ProductId") != null && Convert.ToInt64(dataXElement.Attribute("ProductId").Value) > 0 && _bodyData.Product != null && (_bodyData.Product.Id == Convert.ToInt64(dataXElement.Attribute("ProductId").Value)))
                        {
                            AddingBarcodeToBodyProduct(dataXElement, txtBarcode.Text);
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Message, "Please enter valid barcode of product " + _bodyData.Product.Name + ".");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// New rows start with Qty 1 and Rate 0. ApplicableQty comes from the lookup's Qty
        /// attribute and is later checked by BarcodeQtyValidation.
        /// </summary>
        private void AddingBarcodeToBodyProduct(XElement dataXElement, string barcodeString)
        {
            AccountingGiftProductsBodyData data = new AccountingGiftProductsBodyData();
            data.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXElement.Attribute("ProductId").Value);
            data.Barcode = barcodeString;
            data.Qty = 1; data.Rate = 0;
            data.ApplicableQty = Convert.ToDecimal(dataXElement.Attribute("Qty").Value);
            data.ValueBased = 1;
            _dataSource.Add(data);
        }

        /// <summary>
        /// Returns an attribute-less "Data" element in each failure case: empty barcode, no storage
        /// bin, empty result, or a result with no child elements. Callers detect failure by the
        /// missing attributes rather than by null.
        /// </summary>
        private XElement GettingValuesOfTheEnteredBarcode(string barcodeString)
        {
            XElement dataXElement = new XElement("Data");
            if (!string.IsNullOrEmpty(barcodeString))
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    // The stored procedure receives location, storage bin, barcode and branch as
                    // attributes on one Options element.
                    XElement parsedXElement = new XElement("ReportData",
                                                        new XElement("Options",
                                                            new XAttribute("LocationId", _viewModel._headerData.Location.Id),
                                                            new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                                                            new XAttribute("BarcodeString", barcodeString),
                                                            new XAttribute("BranchId", _viewModel._headerData.Branch.Id)));
                    string xelementOutput = dch.GetResultFromDataBase(SPName.SPmGETdATAfROMbARCODE.ToString(), parsedXElement, TransType.LvRunningBalanceReport.ToString());
                    if (!string.IsNullOrEmpty(xelementOutput))
                    {
                        XElement xelement = XElement.Parse(xelementOutput);
                        List<XElement> dataXElementList = xelement.Elements().ToList();
                        if (dataXElementList != null && dataXElementList.Count > 0)
                        {
                            // Only the first child of the returned XML is used; any further
                            // matches are ignored.
                            dataXElement = dataXElementList[0];
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Message, "Please Select Storage Bin in the Header.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Message, "Barcode should not be empty.");
            }
            return dataXElement;
        }

        /// <summary>
        /// Returns true when no grid row already has this barcode, comparing trimmed, lower-cased
        /// text, and false on a duplicate. Callers treat true as permission to add, so " ABC " is
        /// refused when "abc" is already listed.
        /// </summary>
        public bool CheckSameBarcodeExist(string barCode)
        {
            if (_dataSource != null && _dataSource.Count > 0)
            {
                foreach (AccountingGiftProductsBodyData data in _dataSource)
                {
                    if (data.Barcode.Trim().ToLower().Equals(barCode.Trim().ToLower()))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            if (_dataSource.Count > 0)
            {
                // The row to delete is taken from the current cell, not from the selection.
                AccountingGiftProductsBodyData data = dgBody.CurrentCell.Item as AccountingGiftProductsBodyData;
                if (data != null)
                {
                    bool yes = msh.MessageBox(MessageType.Message, "Are you sure, want to delete the Row?", true);
                    if (yes)
                    {
                        // Removing a row from the bound collection also removes it from the grid;
                        // the row headers are then renumbered.
                        _dataSource.Remove(data);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Message, "Row deleted successfully");
                    }
                }
            }
            // Selection mode is reset after every delete attempt, whether or not a row was
            // removed.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Follows the same checks and add path as pressing Enter or Tab in the barcode box.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtBarcode.Text) && _viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                bool productExist = CheckSameBarcodeExist(txtBarcode.Text);
                if (productExist)
                {
                    XElement dataXElement = GettingValuesOfTheEnteredBarcode(txtBarcode.Text);
                    if (dataXElement.Attribute("ProductId") != null && Convert.ToInt64(dataXElement.Attribute("ProductId").Value) > 0 && _bodyData.Product != null && (_bodyData.Product.Id == Convert.ToInt64(dataXElement.Attribute("ProductId").Value)))
                    {
                        AddingBarcodeToBodyProduct(dataXElement, txtBarcode.Text);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Message, "Please enter valid barcode of product " + _bodyData.Product.Name + ".");
                    }
                }
            }
        }

        /// <summary>
        /// Opens a modal list of the body product's schemes for the header branch and date,
        /// filtered to the "ValueBased" scheme type only.
        /// </summary>
        private void btnViewSchemes_Click(object sender, RoutedEventArgs e)
        {
            List<string> schemeList = new List<string>();
            schemeList.Add("ValueBased");
            AvailableSchemesonProductUC wc = new AvailableSchemesonProductUC(_viewModel._headerData.Branch.Id, _viewModel._headerData.Date, _bodyData.Product, schemeList);
            wc.cwin.ShowDialog();
        }
    }
}
