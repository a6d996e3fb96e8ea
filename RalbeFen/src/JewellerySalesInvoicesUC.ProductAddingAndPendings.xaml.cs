/*
 * Handles the ways rows get into the jewellery sales invoice grid in this control: a scanned
 * serial number, a chosen product, a bulk product picker, and pending sales orders looked up by
 * party or by card number. The Add-button path picks serial-number entry first, then product
 * entry, and most paths that add rows finish by calling
 * DoNotAllowDuplicateProductsInJewellerySales on the view model. The product combo box gets its
 * item list and its typing behaviour from the login options for price-list-wise or party-wise
 * products, and from the parent ids held on the first label in spWSProduct. The two pending-order
 * paths each build an XML filter of the selected voucher numbers, fetch their product lines,
 * optionally clear the body, and refill it before updating the footer totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PrivoLia.JewelleryModel;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using ZendaVan.Configuration;
using System.Xml.Linq;
using TalleTor.Rules;
using RalbeFen.Helpers;
using System.Collections.ObjectModel;
using BrivaVio;
using System.Data;
using System.Windows.Threading;
using FenlaTra;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for JewellerySalesInvoicesUC.xaml
    /// </summary>
    public partial class JewellerySalesInvoicesUC : UserControl, ITransaction
    {
        /// <summary>
        /// Chooses how to add a row from the header fields. A non-empty SerialNo wins even when a
        /// Product is also selected. If neither is set, the user is asked for the branch first,
        /// then for the serial number.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            // A serial number goes through the barcode lookup; otherwise a product with a positive
            // Id is added directly.
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                BarcodeAddingProcess();
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
                ProductAddedToBodyByEnteringProduct();
            else
            {
                // With a branch chosen, the missing value reported is the serial number, not the
                // product, and focus moves to the serial-number box.
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Error, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Looks up the header SerialNo in the current storage bin and adds the matching row. A
        /// lookup with no matches adds nothing and shows nothing from this method.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            // The helper returns the matches as a string, which is split into one XElement per
            // matching barcode record.
            string barcodeDataStr = abh.BarcodeDataAddedtoBodyByEnteringSerialNoForJewellery(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            List<System.Xml.Linq.XElement> xeleList = abh.GetXelementListByGivenString(barcodeDataStr);
            if (xeleList != null && xeleList.Count > 0)
            {
                // A single match is added at once and focus returns to the serial-number box so
                // the next barcode can be scanned.
                if (xeleList.Count == 1)
                {
                    _viewModel.AddRMADatatoDataGrid(xeleList[0], editMode);
                    txtSerialNo.Focus();
                }
                else
                {
                    // Several records share the barcode, so the user picks one in a popup. Only
                    // the element it exposes as xEle is added, and only when its window reports
                    // OKClicked.
                    DuplicateBarcodePopUpUC duplicatewindow = new DuplicateBarcodePopUpUC(xeleList, _fmData.MenuItemId);
                    if (duplicatewindow.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGrid(duplicatewindow.xEle, editMode);
                        txtSerialNo.Focus();
                    }
                }
                // Runs after any non-empty lookup, including when the duplicate popup was
                // cancelled and nothing was added.
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            }
        }

        /// <summary>
        /// Adds the selected header product as a body row. It checks the product again because the
        /// combo box Return key calls it directly, not only the Add-button path.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Pressing Return in the product combo box adds the product without using the Add button.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                ProductAddedToBodyByEnteringProduct();
        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForWSProductComboBox();
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            PreviewTextInputForWSProdcutCB(sender, e);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForWSProductCB(sender, e);
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Fills the product combo box. When the product label carries parent ids, the list is
        /// filtered by those ids, and the login options decide whether the price list or the party
        /// also narrows the query. Without parent ids, the list is stored in
        /// _viewModel.WSProductList, and that same list then becomes the items source.
        /// </summary>
        private void LoadedForWSProductComboBox()
        {
            List<CommonMstData> masterData = new List<CommonMstData>();
            // Parent ids come from the GroupId of the first label in spWSProduct; see
            // GetParentIdList.
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
            {
                // The price-list option is checked before the party option, so when both are
                // enabled the price-list query is used.
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    masterData = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.Products), MasterType.ProductListWithSerialNo, "%", _viewModel._headerData.PriceList.Id, ids);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    masterData = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.Products), MasterType.Top50ProductListByPartyWithSerialNo, "%", _viewModel._headerData.Party.Id, ids);
                }
                else
                {
                    List<int> msttypeId = new List<int>();
                    msttypeId.Add(Convert.ToInt32(MstTypeId.Products));
                    masterData = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(msttypeId, MasterType.Top50WSProducts, "%", ids);
                }
            }
            else
            {
                // Without parent ids, the chosen list goes to WSProductList, which the preview key
                // and text handlers later pass to the combo helper.
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    if (ids != null && ids.Count > 0)
                    {
                        masterData = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.Products), MasterType.Top50ProductListByPartyWithSerialNo, "%", _viewModel._headerData.Party.Id, ids);
                    }
                    else
                    {
                        _viewModel.WSProductList = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.Products, MasterType.Top50ProductListByPartyWithSerialNo, _viewModel._headerData.Party);
                    }
                }
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
                // masterData is replaced by WSProductList here, so that list is what the combo box
                // shows in this branch.
                masterData = _viewModel.WSProductList;
            }
            // Every branch above ends up setting the items source, possibly to an empty list.
            comboWSProduct.ItemsSource = masterData;
        }

        /// <summary>
        /// Sends a key press in the product combo box to the ch helper overload that fits the
        /// active filtering mode, so search-as-you-type queries the same kind of list that
        /// LoadedForWSProductComboBox loaded.
        /// </summary>
        private void PreviewKeyDownForWSProductCB(object sender, System.Windows.Input.KeyEventArgs e)
        {
            List<long> ids = GetParentIdList();
            // The price-list mode applies only when a price list is present, and it takes
            // precedence over party mode and parent ids.
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.Products, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductListWithSerialNo, _viewModel._headerData.PriceList.Id, ids);
            else if (LoginUserOptions.EnablePartyWiseProducts && ids != null && ids.Count == 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.ProductList, MasterType.Top50ProductListByPartyWithSerialNo, _viewModel._headerData.Party.Id);
            else if (ids != null && ids.Count > 0)
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null)
                    ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.Products, sender as ComboBox, e, _viewModel.WSProductList, MasterType.Top50ProductListByPartyWithSerialNo, _viewModel._headerData.Party.Id, ids);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, MasterType.Top50WSProducts, ids);

            }
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.WSProductList, MasterType.Top50Products, 0);
        }

        /// <summary>
        /// Does for typed text what PreviewKeyDownForWSProductCB does for key presses, using the
        /// same order of checks, so typing and key navigation go through the same kind of product
        /// query.
        /// </summary>
        private void PreviewTextInputForWSProdcutCB(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            List<long> ids = GetParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.Products, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductListWithSerialNo, _viewModel._headerData.PriceList.Id, ids);
            else if (LoginUserOptions.EnablePartyWiseProducts && ids != null && ids.Count == 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.ProductList, MasterType.Top50ProductListByPartyWithSerialNo, _viewModel._headerData.Party.Id);
            else if (ids != null && ids.Count > 0)
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && ids != null && ids.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.Products, sender as ComboBox, e, _viewModel.ProductList, MasterType.Top50ProductListByPartyWithSerialNo, _viewModel._headerData.Party.Id, ids);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Products, sender as ComboBox, e, MasterType.Top50WSProducts, ids);
            }
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Products, sender as ComboBox, e, _viewModel.WSProductList, MasterType.Top50Products, 0);
        }

        /// <summary>
        /// Turns the comma-separated GroupId of the first CustomLabel in spWSProduct into a list of
        /// ids. For example, "12,45" gives [12, 45]. With no label or an empty GroupId, the list is
        /// empty, never null. Only the first label is read.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> selectedParentIds = new List<long>();
            string parentId = string.Empty;
            // OfType skips any child of spWSProduct that is not a CustomLabel.
            List<CustomLabel> labels = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (labels != null && labels.Count > 0)
                parentId = labels[0].GroupId;
            if (!string.IsNullOrEmpty(parentId))
            {
                // Each piece must parse as a 64-bit integer. Convert.ToInt64 throws a
                // FormatException on an empty or non-numeric piece, such as the empty piece that a
                // trailing comma produces.
                string[] parentIds = parentId.Split(',');
                if (parentIds != null && parentIds.Count() > 0)
                {
                    foreach (string s in parentIds)
                    {
                        selectedParentIds.Add(Convert.ToInt64(s));
                    }
                }
            }
            return selectedParentIds;
        }

        private void btnGetProducts_Click(object sender, RoutedEventArgs e)
        {
            GetProductsButtonClickProcess();
        }

        /// <summary>
        /// Opens the product picker in a 500 by 500 modal window. Rows are added only when the user
        /// confirms with Ok.
        /// </summary>
        private void GetProductsButtonClickProcess()
        {
            GetProductsDataUC GetProductsData = new GetProductsDataUC();
            CustomWindow cwin = new CustomWindow(GetProductsData, "Ok", "Cancel", "Products");
            cwin.Height = 500;
            cwin.Width = 500;
            cwin.ShowDialog();
            if(cwin.OKClicked)
            {
                // The picker's _dataSource is read after the dialog closes, so it holds the
                // quantities the user entered.
                AddProductsDataToBody(GetProductsData._dataSource);
                _viewModel.DoNotAllowDuplicateProductsInJewellerySales();
            }
        }

        /// <summary>
        /// Replaces or extends the body with picked products, then recalculates the footer. A body
        /// with one row or fewer is treated as empty and cleared without asking.
        /// </summary>
        private void AddProductsDataToBody(List<GetProductsData> productsDataSource)
        {
            // More than one row means the body holds real lines besides a single trailing row.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                {
                    // When the prompt returns false, the existing lines are kept. Only the last
                    // row is removed, which is the blank row that ProductsDataAddToBody appends,
                    // so the new lines follow the old ones and a single blank row stays at the
                    // end.
                    _viewModel._bodyDataSource.RemoveAt(_viewModel._bodyDataSource.Count - 1);
                    ProductsDataAddToBody(productsDataSource);
                }
                else
                {
                    _viewModel._bodyDataSource.Clear();
                    ProductsDataAddToBody(productsDataSource);
                }
            }
            else
            {
                _viewModel._bodyDataSource.Clear();
                ProductsDataAddToBody(productsDataSource);
            }
            _viewModel.UpdateFooterData();
        }

        /// <summary>
        /// Adds one body row per picked product with a positive quantity, so rows left at zero are
        /// ignored. Each new row takes its contra account from the header.
        /// </summary>
        private void ProductsDataAddToBody(List<GetProductsData> productsDataSource)
        {
            foreach(GetProductsData data in productsDataSource)
            {
                if(data.Qty>0)
                {
                    JewellerySalesInvoicesBodyData jsiBodyData = new JewellerySalesInvoicesBodyData(_viewModel);
                    jsiBodyData.Product = data.Product;
                    jsiBodyData.Qty = data.Qty;
                    jsiBodyData.ContraAccount = _viewModel._headerData.ContraAccount;
                    _viewModel._bodyDataSource.Add(jsiBodyData);
                }
            }
            // A blank row is appended after the products, giving the grid an empty line for
            // further entry. AddProductsDataToBody relies on this when it removes the last row.
            _viewModel._bodyDataSource.Add(new JewellerySalesInvoicesBodyData(_viewModel));
        }

        private void btnPendingOrders_Click(object sender, RoutedEventArgs e)
        {
            DoPendingsProcess(PendingType.SalesOrder, Convert.ToInt32(MenuItemId.SalesOrder));
        }

        /// <summary>
        /// Loads pending sales orders by card number. The branch and the card number must both be
        /// set before GetPendingByPendingTypeAndLcardNo runs; on a missing value, focus goes to the
        /// matching control.
        /// </summary>
        private void btnPendingByLCardNo_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (!string.IsNullOrEmpty(_viewModel._headerData.CardNo))
                {
                    GetPendingByPendingTypeAndLcardNo(PendingType.SalesOrder, Convert.ToInt32(MenuItemId.SalesOrder));
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Enter CardNo.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Loads pending vouchers for the header party. Branch, Party and Currency must each have a
        /// positive Id, checked in that order. The user picks vouchers in PendingsWindow, then
        /// their product lines are fetched and written into the body through
        /// BodyFillingValuesForJewellerySI.
        /// </summary>
        private void DoPendingsProcess(PendingType pendingType, int menuItemId)
        {
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {
                        // The adjustment runs before the pending list is fetched, whether or not
                        // any pendings exist.
                        if (LoginUserOptions.AdjustSalesOrderValue)
                        {
                            DoSalesOrderBillsAdjustmentProcess();
                        }
                        PendingsHelper ph = new PendingsHelper();
                        // Pendings are filtered by party, branch, menu item, currency and the
                        // header date in yyyyMMdd form.
                        ObservableCollection<PendingsData> pds = ph.GetPendingsDataCollection(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd);
                        if (pds.Count > 0)
                        {
                            RalbeFen.Transactions.PendingsWindow pw = new Transactions.PendingsWindow(pds, pendingType.ToString());
                            pw.cwin.ShowDialog();
                            if (pw.SelectedVouchersList.Count > 0)
                            {
                                // Builds a filter such as PendingVouchersData MenuItemId="5" with
                                // one VoucherData child for each selected voucher number. The
                                // helper then loads the product lines of those vouchers.
                                XElement filterXElement = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                                foreach (string s in pw.SelectedVouchersList)
                                {
                                    XElement VoucherNoData = new XElement("VoucherData", new XAttribute("VoucherNo", s));
                                    filterXElement.Add(VoucherNoData);
                                }
                                XElement pendingData = ph.GetProductsXElementByGivenPendingsXElement(filterXElement, SPName.LandevelPendingsSorPctBillLoadProductsWise, TransType.GetPendingProducts);
                                if (pendingData != null && pendingData.HasElements)
                                {
                                    // checkEditMode is passed to the body-filling step and becomes
                                    // false only when the user's answer leads to the earlier
                                    // pending data being cleared.
                                    bool checkEditMode = true;
                                    if (_viewModel._bodyDataSource.Count > 1)
                                    {
                                        // Outside edit mode, loading sales orders over an existing
                                        // body asks whether to clear it. In edit mode, the first
                                        // load skips the prompt and switches editMode off, so
                                        // later loads do ask.
                                        if (!editMode)
                                        {
                                            if (pendingType == PendingType.SalesOrder)
                                            {
                                                if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                                                {
                                                    checkEditMode = false;
                                                    ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                                }
                                            }
                                        }
                                        else
                                            editMode = false;
                                    }
                                    XElement jewelleryXEle = new XElement("Data");
                                    // jewelleryXEle starts as an empty Data element that
                                    // BodyFillingValuesForJewellerySI receives together with the
                                    // fetched product lines.
                                    BodyFillingValuesForJewellerySI(pendingData, jewelleryXEle, checkEditMode, pendingType);
                                    // The grid is bound again to the view model's body collection
                                    // after filling, so it shows the rows just written.
                                    dgBody.ItemsSource = _viewModel._bodyDataSource;
                                    _viewModel.UpdateFooterData();
                                    if (pendingType == PendingType.SalesOrder)
                                    {
                                        // ordersDataFilled records that sales-order lines were
                                        // loaded into the body.
                                        ordersDataFilled = true;
                                        // The per-voucher adjustment runs only when the body has
                                        // at most two rows, for example one product line plus the
                                        // trailing blank row.
                                        if (LoginUserOptions.AdjustSalesOrderValue && (_viewModel._bodyDataSource.Count <= 2))
                                        {
                                            _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "There are no Pending " + pendingType.ToString() + " for the Selected Party '" + _viewModel._headerData.Party.Name + "'");
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Error, "Please select the Currency.");
                        comboCurrency.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Party.");
                    comboParty.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Branch.");
                comboBranch.Focus();
            }
        }

        /// <summary>
        /// Follows the same voucher selection and body-filling steps as DoPendingsProcess, but the
        /// pending list comes from GetPendingsDataCollection in this control, keyed by card number
        /// instead of party. Party and currency are not checked here; the caller checks only branch
        /// and card number.
        /// </summary>
        private void GetPendingByPendingTypeAndLcardNo(PendingType pendingType, int menuItemId)
        {
            if (LoginUserOptions.AdjustSalesOrderValue)
            {
                DoSalesOrderBillsAdjustmentProcess();
            }
            PendingsHelper ph = new PendingsHelper();
            // Uses the local overload, which filters by CardNo; the PendingsHelper instance is
            // still used below to load the product lines.
            ObservableCollection<PendingsData> pds = GetPendingsDataCollection(_viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd, _viewModel._headerData.CardNo);
            if (pds.Count > 0)
            {
                RalbeFen.Transactions.PendingsWindow pw = new Transactions.PendingsWindow(pds, pendingType.ToString());
                pw.cwin.ShowDialog();
                if (pw.SelectedVouchersList.Count > 0)
                {
                    // Same voucher filter format as in DoPendingsProcess: one VoucherData element
                    // per selected voucher number under the menu item id.
                    XElement filterXElement = new XElement("PendingVouchersData", new XAttribute("MenuItemId", menuItemId));
                    foreach (string s in pw.SelectedVouchersList)
                    {
                        XElement VoucherNoData = new XElement("VoucherData", new XAttribute("VoucherNo", s));
                        filterXElement.Add(VoucherNoData);
                    }
                    XElement pendingData = ph.GetProductsXElementByGivenPendingsXElement(filterXElement, SPName.LandevelPendingsSorPctBillLoadProductsWise, TransType.GetPendingProducts);
                    if (pendingData != null && pendingData.HasElements)
                    {
                        // The same clear-or-keep rules apply as in DoPendingsProcess, including
                        // switching editMode off on the first load in edit mode.
                        bool checkEditMode = true;
                        if (_viewModel._bodyDataSource.Count > 1)
                        {
                            if (!editMode)
                            {
                                if (pendingType == PendingType.SalesOrder)
                                {
                                    if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                                    {
                                        checkEditMode = false;
                                        ClearTheFilledPendingData(Convert.ToInt32(pendingType));
                                    }
                                }
                            }
                            else
                                editMode = false;
                        }
                        XElement jewelleryXEle = new XElement("Data");
                        BodyFillingValuesForJewellerySI(pendingData, jewelleryXEle, checkEditMode, pendingType);
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        _viewModel.UpdateFooterData();
                        if (pendingType == PendingType.SalesOrder)
                        {
                            ordersDataFilled = true;
                            if (LoginUserOptions.AdjustSalesOrderValue && (_viewModel._bodyDataSource.Count <= 2))
                            {
                                _viewModel.DoSalesOrderBillsAdjustmentByPendingVoucherWiseProcess();
                            }
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "There are no Pending " + pendingType.ToString() + " for the Entered CardNo: '" + _viewModel._headerData.CardNo + "'");
            }
        }

        /// <summary>
        /// Builds a PendingsData list from the pending vouchers that match a card number. An empty
        /// or null database result gives an empty collection.
        /// </summary>
        private ObservableCollection<PendingsData> GetPendingsDataCollection(long branchId, int menuItemId, long currencyId, string dateAsString, string cardNo)
        {
            ObservableCollection<PendingsData> pds = new ObservableCollection<PendingsData>();
            // The root filter element carries card number, branch, currency and date as
            // attributes, and the requested menu item goes in as the first Data child.
            XElement filterXelement = new XElement("PendingsData", new XAttribute("CardNo", cardNo), new XAttribute("BranchId", branchId), new XAttribute("CurrencyId", currencyId), new XAttribute("Date", dateAsString));
            XElement dataAttributeXEle = new XElement("Data", new XAttribute("MenuItemId", menuItemId));
            filterXelement.Add(dataAttributeXEle);
            // Adds one more Data child for each menu item whose BaseMenuItemId equals menuItemId.
            // For example, menu item 5 with derived items 31 and 32 yields Data children 5, 31 and
            // 32, so pendings of derived menus are included.
            List<LandevelMenuItemData> landevelMenuItemDataList = LoginUserSession._LandevelMenuItemDataList.Where(x => x.BaseMenuItemId.Equals(menuItemId)).ToList();
            if (landevelMenuItemDataList != null && landevelMenuItemDataList.Count > 0)
            {
                foreach (var f in landevelMenuItemDataList)
                {
                    XElement dataXEle = new XElement("Data", new XAttribute("MenuItemId", f.MenuItemId));
                    filterXelement.Add(dataXEle);
                }
            }
            string pendingsStr = GetPendingVoucherData(filterXelement);
            if (!string.IsNullOrEmpty(pendingsStr))
            {
                // XElement.Parse throws on malformed XML, so the result must be a single
                // well-formed root element.
                XElement pendingsXEle = XElement.Parse(pendingsStr);
                foreach (XElement xEle in pendingsXEle.Elements())
                {
                    PendingsData pd = new PendingsData();
                    // Each attribute is optional; when one is missing, the matching PendingsData
                    // property keeps whatever value the new object already had.
                    if (xEle.Attribute("VoucherNo") != null)
                        pd.VoucherNo = xEle.Attribute("VoucherNo").Value;
                    if (xEle.Attribute("Date") != null)
                        pd.Date = xEle.Attribute("Date").Value;
                    if (xEle.Attribute("RefBillNo") != null)
                        pd.RefBillNo = xEle.Attribute("RefBillNo").Value;
                    if (xEle.Attribute("RefBillDate") != null)
                        pd.RefBillDate = xEle.Attribute("RefBillDate").Value;
                    pds.Add(pd);
                }
            }
            return pds;
        }

        /// <summary>
        /// Sends the filter XML to the pending-voucher stored procedure through dch, with the
        /// GetPendingVouchers transaction type, and returns the raw string result that
        /// GetPendingsDataCollection parses.
        /// </summary>
        public string GetPendingVoucherData(XElement filterXElement)
        {
            return dch.GetResultFromDataBase(SPName.LandevelPendingsGetPendingVoucher.ToString(), filterXElement, TransType.GetPendingVouchers.ToString());
        }
    }
}
