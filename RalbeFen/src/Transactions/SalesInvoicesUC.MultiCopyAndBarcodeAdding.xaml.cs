/*
 * Adds the sales invoice screen's dialogs for creating customers and products, copying several
 * earlier vouchers into the invoice body, and adding body rows by scanned serial number or by
 * chosen product. It also handles the free-item and bill-discount toggles, loads and searches the
 * product combo box, and handles grid key presses and row edits. All of it reads and changes the
 * shared _viewModel: header data such as Party, StorageBin, PriceList, SerialNo and Product, plus
 * the body rows, footer and payments. The editMode and IsDuplicateSMWindow flags are shared state
 * too. A multi-voucher copy runs in this order: the voucher dialog, then a stored procedure taking
 * XML voucher ids, then a question about clearing the body, then the fill (with an optional
 * barcode check), then the stock attribute step and finally the customer discount. Every body
 * change ends with _viewModel.DoNotAllowDuplicateProductsInSales.
 */
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Masters;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using FenlaTra.Helpers;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using RalbeFen.Masters;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for SalesInvoicesUC.xaml
    /// </summary>
    public partial class SalesInvoicesUC : UserControl, ITransaction, ITransEInv
    {
        #region Methods
        /// <summary>
        /// Opens the account creation control in a modal 950 by 800 window and reads the new
        /// account's id back from the control's Tag. When the Tag parses as a long and the database
        /// returns a master with Id above zero, the header party is set to that account and
        /// comboParty is rebound. A null or non-numeric Tag leaves the party and the list as they
        /// were.
        /// </summary>
        private void GetCustomer()
        {
            try
            {
                AccountsCreationUC accountsCreationUC = new AccountsCreationUC(new TalleTor.Constants.LandevelMenuItemData());
                CustomWindow cwin = new CustomWindow(accountsCreationUC, "Ok", "Cancel", "Customer Creation");
                cwin.Height = 800;
                cwin.Width = 950;
                cwin.ShowDialog();
                if (accountsCreationUC.Tag != null)
                {
                    long mstId = 0;
                    // The Tag is turned into text before parsing, so a Tag holding 123 or "123"
                    // both give mstId 123; any other text skips everything below.
                    if (long.TryParse(accountsCreationUC.Tag.ToString(), out mstId))
                    {
                        CommonMstData partyData = lh.GetMasterDataFromDataBaseUsingMstId(mstId.ToString());

                        if (partyData != null && partyData.Id > 0)
                        {
                            // Entries are matched to the returned master by Id, and only the first
                            // match, accountsList[0], is updated.
                            List<CommonMstData> accountsList = _viewModel.PartyList.Where(x => x.Id.Equals(partyData.Id)).ToList();

                            if (accountsList != null && accountsList.Count() > 0)
                            {

                                // The fields are copied onto the object already in PartyList
                                // rather than adding partyData to the list, so the list keeps one
                                // entry per id and anything bound to that entry sees the new
                                // values.
                                accountsList[0].Name = partyData.Name;
                                accountsList[0].Code = partyData.Code;
                                accountsList[0].Description = partyData.Description;
                                accountsList[0].Group = partyData.Group;
                                accountsList[0].GroupId = partyData.GroupId;
                                accountsList[0].Inactive = partyData.Inactive;
                                accountsList[0].Name = partyData.Name;
                                accountsList[0].ParentId = partyData.ParentId;
                                accountsList[0].RoleId = partyData.RoleId;
                                accountsList[0].TypeId = partyData.TypeId;
                                accountsList[0].TypeIds = partyData.TypeIds;
                                accountsList[0].TypeName = partyData.TypeName;
                                accountsList[0].VoucherSeriesText = partyData.VoucherSeriesText;
                            }

                            // The header party is resolved against PartyList after the update, and
                            // ItemsSource is assigned again so the combo is rebound to that list.
                            _viewModel._headerData.Party = lh.ValidateWithGivenIdAndList(partyData, _viewModel.PartyList);
                            comboParty.ItemsSource = _viewModel.PartyList;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void btnPC_Click(object sender, RoutedEventArgs e)
        {
            GetProduct();
        }

        /// <summary>
        /// Opens the product creation control in a modal 950 by 800 window; nothing is read back
        /// from it, so the header product and the product lists stay as they were.
        /// </summary>
        private void GetProduct()
        {
            ProductCreationUC productCreationUC = new ProductCreationUC(new TalleTor.Constants.LandevelMenuItemData());
            CustomWindow cwin = new CustomWindow(productCreationUC, "Ok", "Cancel", "Produt Creation");
            cwin.Height = 800;
            cwin.Width = 950;
            cwin.ShowDialog();
        }

        /// <summary>
        /// When the cash bill option is cleared, all payment rows are removed and the payment
        /// summary is recalculated, so the summary does not count amounts from the removed rows.
        /// </summary>
        private void chbxCashBill_Unchecked(object sender, RoutedEventArgs e)
        {
            _viewModel._paymentsDataSource.Clear();
            _viewModel.UpdatePaymentsSummary();
        }

        private void btnMPCVNo_Click(object sender, RoutedEventArgs e)
        {
            MultiCopyVNoProcess();
        }
        /// <summary>
        /// Hands the current copy list to the voucher dialog along with the menu item id and
        /// editMode. The list is replaced and the voucher data loaded only when OK is clicked and
        /// the dialog returns at least one row. Cancel or an empty result leaves both the copy list
        /// and the body unchanged.
        /// </summary>
        private void MultiCopyVNoProcess()
        {
            MultipleCopyVouchersWindowUC multipleCopyVNoWindow = new MultipleCopyVouchersWindowUC(_fmData.MenuItemId, editMode, _viewModel._copyVNoDataSource);
            // Focus is set on the voucher box before ShowDialog, because ShowDialog blocks until
            // the window closes.
            multipleCopyVNoWindow.txtCopyVoucher.Focus();
            multipleCopyVNoWindow._cwin.ShowDialog();
            if (multipleCopyVNoWindow._cwin.OKClicked)
            {
                if (multipleCopyVNoWindow._bodyDataSource != null && multipleCopyVNoWindow._bodyDataSource.Count > 0)
                {
                    _viewModel._copyVNoDataSource = multipleCopyVNoWindow._bodyDataSource;

                    GetMultipleCopyVNoDataByTransId();
                }
            }
        }
        /// <summary>
        /// Builds a Voucher element with one VoucherData child per chosen voucher; for example,
        /// TransIds 15 and 22 give two VoucherData elements with TransId 15 and 22. The element
        /// goes to the copy stored procedure with the SALES type. A non-empty reply is parsed as
        /// XML and drives the fill. An empty reply means no voucher data, and the user is asked for
        /// a valid number. Any exception, including a reply that is not valid XML, is shown as an
        /// error message.
        /// </summary>
        private void GetMultipleCopyVNoDataByTransId()
        {
            try
            {
                XElement copyVNoXEle = new XElement("Voucher");

                foreach (MultipleCopyVNoBodyData data in _viewModel._copyVNoDataSource)
                {
                    XElement dataXEle = new XElement("VoucherData",
                                       new XAttribute("TransId", data.TransId)
                                        );
                    copyVNoXEle.Add(dataXEle);
                }
                string result = dch.GetResultFromDataBase(SPName.SP_RETURNMULTIPLECOPYVOUCHERNODATABYID.ToString(), copyVNoXEle, TransType.SALES.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    XElement editedvNoDataXEle = XElement.Parse(result);
                    // Clearing is the default. The question is asked only when the body has more
                    // than one row and the screen is not in edit mode; answering No passes false
                    // to the fill methods.
                    bool bodyClearingRequired = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Question, "Do you want to clear the data?", "Yes", "No"))
                            {
                                bodyClearingRequired = false;
                            }
                        }
                        else
                        {
                            // In edit mode no question is asked, clearing stays true and editMode
                            // is switched off, so a later copy on the same invoice gets the
                            // question.
                            editMode = false;
                        }
                    }

                    // With RMA enabled, the barcodes on the copied lines are first checked against
                    // the storage bin, and the fill happens only on the outcomes handled in that
                    // method; otherwise the lines are filled straight away.
                    if (LoginUserOptions.EnableRMA)
                    {
                        CheckBarcodeExistsOrNotForMultiPleCopyVNoAndThenAddProductsIntoBody(editedvNoDataXEle, bodyClearingRequired);
                    }
                    else
                    {
                        _viewModel.FillingForMultipleCopyVNo(editedvNoDataXEle, bodyClearingRequired);
                    }

                    // Runs after the fill, on the same parsed reply, and only when stock-based
                    // copying is switched on.
                    if (LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(editedvNoDataXEle);
                    }

                    // The customer discount is set last, after the body has been filled from the
                    // copied vouchers.
                    SetBillCustomerDiscByCopyVNo();
                }
                else
                {
                    msh.MessageBox(MessageType.Question, "Please enter valid Voucher No.");
                }
            }
            catch (Exception err)
            {
                msh.MessageBox(MessageType.Error, err.Message);
            }
        }
        /// <summary>
        /// Takes the LineInfo attribute of each product line in the copied data and checks the
        /// non-empty values against the header storage bin through a stored procedure that returns
        /// the accepted barcodes as elements with a Barcode attribute. If the counts match, the
        /// copy is filled. If some barcodes are missing, they are listed and the fill happens only
        /// when the user agrees. An empty reply lists every barcode as invalid and fills nothing.
        /// When there are no Products elements or no LineInfo values, nothing is filled and no
        /// message is shown.
        /// </summary>
        private void CheckBarcodeExistsOrNotForMultiPleCopyVNoAndThenAddProductsIntoBody(XElement editedVoucherNoDataXEle, bool bodyClearingRequired)
        {

            List<XElement> products = editedVoucherNoDataXEle.Elements().Elements("Products").ToList();
            if (products != null && products.Count > 0)
            {
                // The path is root, then its child elements, then their Products children, then
                // each product line's LineInfo; lines without that attribute add nothing to the
                // list.
                List<string> barcodeStringsList = products.Elements().Attributes("LineInfo").Select(x => x.Value).ToList();

                if (barcodeStringsList != null && barcodeStringsList.Count > 0)
                {
                    // The header StorageBin must be set, since its Id is read directly into the
                    // BinId attribute.
                    XElement checkBarcodesExistXele = new XElement("Barcode", new XAttribute("BinId", _viewModel._headerData.StorageBin.Id));
                    foreach (string bacodeStr in barcodeStringsList)
                    {
                        // Empty LineInfo values are kept in barcodeStringsList but are not sent to
                        // the procedure.
                        if (!string.IsNullOrEmpty(bacodeStr))
                        {
                            XElement barcodeXele = new XElement("BarcodeData",
                           new XAttribute("BarcodeString", bacodeStr));
                            checkBarcodesExistXele.Add(barcodeXele);
                        }
                    }
                    string result = dch.GetResultFromDataBase(SPName.SP_CHECKBARCODESARENOTMERGEDFORMASTERPRODUCTS.ToString(), checkBarcodesExistXele, TransType.SALES.ToString());
                    if (!string.IsNullOrEmpty(result))
                    {
                        XElement resultXele = XElement.Parse(result);
                        if (resultXele.HasElements)
                        {
                            // The list is rebuilt on each call, so it holds only the barcodes
                            // accepted for this copy, and it stays on the view model where the
                            // fill method can reach it.
                            _viewModel.validBarcodesList = new List<string>();
                            foreach (XElement barcodexele in resultXele.Elements())
                            {
                                _viewModel.validBarcodesList.Add(barcodexele.Attribute("Barcode").Value);
                            }

                            if (_viewModel.validBarcodesList != null && _viewModel.validBarcodesList.Count > 0)
                            {
                                // Example: three barcodes sent and two returned means the counts
                                // differ, so each sent barcode is looked up in the returned list
                                // with an exact, case-sensitive Equals, and the one not found is
                                // collected.
                                if (!(barcodeStringsList.Count == _viewModel.validBarcodesList.Count))
                                {
                                    List<string> notEqualBarcodes = new List<string>();
                                    foreach (string barcodeStr in barcodeStringsList)
                                    {
                                        if (!string.IsNullOrEmpty(barcodeStr))
                                        {
                                            List<string> equalBarcode = _viewModel.validBarcodesList.Where(x => x.Equals(barcodeStr)).ToList();
                                            if (equalBarcode != null && equalBarcode.Count == 0)
                                            {
                                                notEqualBarcodes.Add(barcodeStr);
                                            }
                                        }
                                    }

                                    // The missing barcodes are joined with " , ", so A1 and B2
                                    // become "A1 , B2" in the question.
                                    string noEqualBarcodeText = string.Empty;
                                    if (notEqualBarcodes != null && notEqualBarcodes.Count > 0)
                                    {
                                        foreach (string barcodeString in notEqualBarcodes)
                                        {
                                            if (string.IsNullOrEmpty(noEqualBarcodeText))
                                            {
                                                noEqualBarcodeText = barcodeString;
                                            }
                                            else
                                            {
                                                noEqualBarcodeText = noEqualBarcodeText + " , " + barcodeString;
                                            }
                                        }

                                        // On Yes the whole copied XML is handed to the fill, with
                                        // validBarcodesList holding only the accepted barcodes; on
                                        // No nothing is added.
                                        if (msh.MessageBox(MessageType.Question, "Given barcodes " + noEqualBarcodeText + " are invalid. \n Are you sure want to add remaining barcodes ?", true))
                                        {
                                            _viewModel.FillingForMultipleCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired);
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the counts differ but every non-empty
                                        // barcode sent was accepted, for example when some lines
                                        // have an empty LineInfo.
                                        _viewModel.FillingForMultipleCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired);
                                    }
                                }
                                else
                                {
                                    // Every barcode sent came back as accepted, so the copy is
                                    // filled without asking.
                                    _viewModel.FillingForMultipleCopyVNo(editedVoucherNoDataXEle, bodyClearingRequired);

                                }
                            }
                            else
                            {
                                string barcodesText = string.Empty;
                                foreach (string barcodeString in barcodeStringsList)
                                {
                                    if (string.IsNullOrEmpty(barcodesText))
                                    {
                                        barcodesText = barcodeString;
                                    }
                                    else
                                    {
                                        barcodesText = barcodesText + " , " + barcodeString;
                                    }
                                }
                                msh.MessageBox(MessageType.Question, "Given barcodes " + barcodesText + " are invalid.");
                            }
                        }
                    }
                    else
                    {
                        // An empty reply from the procedure means no barcode was accepted: all of
                        // them are listed in one message and the body is left unchanged.
                        string barcodesText = string.Empty;
                        foreach (string barcodeString in barcodeStringsList)
                        {
                            if (string.IsNullOrEmpty(barcodesText))
                            {
                                barcodesText = barcodeString;
                            }
                            else
                            {
                                barcodesText = barcodesText + " , " + barcodeString;
                            }
                        }
                        msh.MessageBox(MessageType.Question, "Given barcodes " + barcodesText + " are invalid.");
                    }
                }
            }
        }


        private void chbxFM_Checked(object sender, RoutedEventArgs e)
        {
            BodyFMFilling();
        }

        private void chbxFM_Unchecked(object sender, RoutedEventArgs e)
        {
            BodyFMFilling();
        }

        /// <summary>
        /// Copies the header FMIR flag onto the RFM flag of each body row that has a product with
        /// Id above zero. FMIR 1 gives RFM 1, and any other value gives 0. Rows without a product
        /// keep their RFM. Both the check and the uncheck handler call this, and it reads the value
        /// from the header rather than from the checkbox.
        /// </summary>
        private void BodyFMFilling()
        {
            if (_viewModel._bodyDataSource.Count > 0)
            {
                int rowsCount = 0;
                foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
                {
                    if (rowsCount < _viewModel._bodyDataSource.Count)
                    {

                        if (data.Product.Id > 0)
                        {
                            if (_viewModel._headerData.FMIR == 1)
                                data.RFM = 1;
                            else
                                data.RFM = 0;
                        }
                    }
                }
            }
        }

        private void chbxRFM_Checked(object sender, RoutedEventArgs e)
        {
            // The checkbox's DataContext is its body row; checking and unchecking both reprice
            // that row through FillMRP.
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                AccountingSalesBodyData data = cb.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    FillMRP(data);
                }
            }
        }

        private void chbxRFM_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox cb = sender as CheckBox;
            if (cb != null)
            {
                AccountingSalesBodyData data = cb.DataContext as AccountingSalesBodyData;
                if (data != null)
                {
                    FillMRP(data);
                }
            }
        }

        /// <summary>
        /// Changes the rate only when dgBody returns a row for the item and barcode-wise rates are
        /// enabled. With RFM 1 and an MRP above zero, the rate becomes the MRP and DiscRate is
        /// cleared; for example, MRP 120 and SalesRate 100 give Rate 120 and DiscRate 0. RFM 1 with
        /// a zero MRP, or RFM 0, sets the rate back to SalesRate. With the option off, the row is
        /// left unchanged.
        /// </summary>
        private void FillMRP(AccountingSalesBodyData data)
        {
            try
            {
                DataGridRow row = dgBody.GetRow(_viewModel._bodyDataSource.IndexOf(data));

                if (row != null)
                {
                    if (LoginUserOptions.EnableBarcodeWiseRates)
                    {
                        decimal mrp = decimal.Zero;
                        if (data.RFM == 1)
                        {
                            mrp = data.MRP;
                            if (mrp > decimal.Zero)
                            {
                                data.Rate = mrp;
                                data.DiscRate = 0;
                            }

                            else
                            {
                                data.Rate = data.SalesRate;
                            }

                        }
                        else
                        {
                            data.Rate = data.SalesRate;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void chbxApplyBillDisc_Checked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the bill discount panel and sets the footer total and every row's BillDisc to
        /// zero, so no bill discount is kept on the rows once the option is cleared.
        /// </summary>
        private void chbxApplyBillDisc_Unchecked(object sender, RoutedEventArgs e)
        {
            spTotalBillDisc.Visibility = Visibility.Collapsed;
            _viewModel._footerData.TotalBillDisc = decimal.Zero;
            foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
            {
                data.BillDisc = decimal.Zero;
            }
        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedForWSProductComboBox();
        }
        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForWSProductCB(sender, e);
        }
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            PreviewTextInputForWSProdcutCB(sender, e);
        }
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key up goes straight to the shared combo helper, with no price-list, party or group
            // choice.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Picks the source for the product combo. When the label in spWSProduct gives group ids,
        /// products are loaded by those ids: by price list first, then by party, otherwise for the
        /// PRODUCT type. Without group ids, the price-list list, the party's top 50 or the full
        /// list without serial numbers is stored in WSProductList and shown. With group ids, only
        /// ItemsSource changes and WSProductList keeps its previous contents.
        /// </summary>
        private void LoadedForWSProductComboBox()
        {
            List<CommonMstData> productsList = new List<CommonMstData>();
            List<long> parentIdList = GetParentIdList();
            if (parentIdList != null && parentIdList.Count > 0)
            {
                // With the price list option on, the header PriceList must be set, since its Id is
                // read directly; the same holds for Party under the party option.
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    productsList = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.PRODUCT), MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PRICE_LIST, "%", _viewModel._headerData.PriceList.Id, parentIdList);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    productsList = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.PRODUCT), MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, "%", _viewModel._headerData.Party.Id, parentIdList);
                }
                else
                {
                    List<int> typeIds = new List<int>();
                    typeIds.Add(Convert.ToInt32(MstTypeId.PRODUCT));
                    // The generic lookup takes a list of type ids, here only PRODUCT, together
                    // with the group ids as parents.
                    productsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(typeIds, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS, "%", parentIdList);
                }
            }
            else
            {
                if (LoginUserOptions.EnablePriceListWiseProducts)
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListBaedOnPriceListInCommonMstFormat(false, _viewModel._headerData.PriceList);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                {
                    if (parentIdList != null && parentIdList.Count > 0)
                    {
                        productsList = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.PRODUCT), MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, "%", _viewModel._headerData.Party.Id, parentIdList);
                    }
                    else
                    {
                        _viewModel.WSProductList = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.PRODUCT, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, _viewModel._headerData.Party);
                    }
                }
                else
                    _viewModel.WSProductList = lh.GetWithOutSerialNoProductListCommonMstFormat(false);
                // In the branch without group ids, the combo shows whatever WSProductList was just
                // set to.
                productsList = _viewModel.WSProductList;
            }
            comboWSProduct.ItemsSource = productsList;
        }
        /// <summary>
        /// Chooses the search helper for a key press in this order. First, the price list option
        /// with a price list set. Next, the party option with no group ids, which searches
        /// ProductList by party id. Then group ids, searched by party when the party option is on
        /// and a party is set, otherwise by group. Last, the generic PRODUCTS search over
        /// WSProductList with id 0.
        /// </summary>
        private void PreviewKeyDownForWSProductCB(object sender, KeyEventArgs e)
        {
            List<long> parentsList = GetParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PRICE_LIST, _viewModel._headerData.PriceList.Id, parentsList);
            else if (LoginUserOptions.EnablePartyWiseProducts && parentsList != null && parentsList.Count == 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.ProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, _viewModel._headerData.Party.Id);
            else if (parentsList != null && parentsList.Count > 0)
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null)
                    ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, _viewModel._headerData.Party.Id, parentsList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS, parentsList);
            }
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.PRODUCTS, 0);
        }

        /// <summary>
        /// Uses the same order of choices as the key-down handler. The one difference is that the
        /// party-with-groups case passes ProductList instead of WSProductList.
        /// </summary>
        private void PreviewTextInputForWSProdcutCB(object sender, TextCompositionEventArgs e)
        {
            List<long> parentsList = GetParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PRICE_LIST, _viewModel._headerData.PriceList.Id, parentsList);
            else if (LoginUserOptions.EnablePartyWiseProducts && parentsList != null && parentsList.Count == 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.ProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, _viewModel._headerData.Party.Id);
            else if (parentsList != null && parentsList.Count > 0)
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && parentsList != null && parentsList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.ProductList, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS_BY_PARTY, _viewModel._headerData.Party.Id, parentsList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, MasterType.STOCKABLE_PRODUCTS_WITHOUT_SERIAL_NOS, parentsList);

            }
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.PRODUCT, sender as ComboBox, e, _viewModel.WSProductList, MasterType.PRODUCTS, 0);
        }

        /// <summary>
        /// Reads the GroupId of the first CustomLabel in spWSProduct and splits it on commas into
        /// ids; for example "12,40" gives [12, 40]. With no label or an empty GroupId the result is
        /// an empty list, never null. A part that is not a number makes Convert.ToInt64 throw a
        /// FormatException.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> parentIdList = new List<long>();
            string strGroupAttachedTo = string.Empty;
            List<CustomLabel> labelsList = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (labelsList != null && labelsList.Count > 0)
                strGroupAttachedTo = labelsList[0].GroupId;
            if (!string.IsNullOrEmpty(strGroupAttachedTo))
            {
                string[] groupAttachedList = strGroupAttachedTo.Split(',');
                if (groupAttachedList != null && groupAttachedList.Count() > 0)
                {
                    foreach (var item in groupAttachedList)
                    {
                        parentIdList.Add(Convert.ToInt64(item));
                    }
                }
            }
            return parentIdList;
        }

        #endregion
        #region Body

        /// <summary>
        /// Enter starts the serial lookup and then refreshes expiry settings on every row. It is
        /// ignored while IsDuplicateSMWindow is true, which is the time the duplicate barcode
        /// picker in BarcodeAddingProcess is open.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (!IsDuplicateSMWindow)
                {
                    BarcodeAddingProcess();
                    ExpiryDateForScanning();
                }
            }
        }
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            ExpiryDateForScanning();
        }
        /// <summary>
        /// Typed serial text takes priority over a selected product. With neither, the user is
        /// asked for the serial number when a branch is set, and for the branch otherwise, with
        /// focus moved to the box that needs input.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                ProductAddedToBodyByEnteringProduct();
            }
            else
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Question, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Question, "Please enter Branch.");
                    comboBranch.Focus();
                }
            }
        }
        /// <summary>
        /// Validates the header serial number against the storage bin through abh and turns its
        /// reply into a list of elements. With exactly one match, or FIFO on in the header, the
        /// first match is added directly: through the SM barcode path when barcodes are allowed in
        /// accounting sales, otherwise through the RMA path. Several matches without FIFO open a
        /// picker, and only the chosen element is added on OK. No match adds nothing and skips the
        /// duplicate check.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string alreadyExists = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);

            List<XElement> xeleFromDataBaseAfterSerialNoValidation = abh.GetXelementListByGivenString(alreadyExists);
            if (xeleFromDataBaseAfterSerialNoValidation != null && xeleFromDataBaseAfterSerialNoValidation.Count > 0)
            {
                // Example: three matches with FIFO on means the first element of the list is added
                // without asking the user.
                if (xeleFromDataBaseAfterSerialNoValidation.Count == 1 || _viewModel._headerData.FIFO)
                {
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                        _viewModel.AddSMBarcodeDatatoDataGrid(xeleFromDataBaseAfterSerialNoValidation[0], editMode);
                    else
                        _viewModel.AddRMADatatoDataGrid(xeleFromDataBaseAfterSerialNoValidation[0], editMode);
                    txtSerialNo.Focus();
                }
                else
                {
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                    {
                        // The flag is raised before the picker is built and lowered after its
                        // result is read, so an Enter in txtBarcode is ignored in between.
                        IsDuplicateSMWindow = true;
                        DuplicateSMBarcodePopUpUC popUpUC = new DuplicateSMBarcodePopUpUC(xeleFromDataBaseAfterSerialNoValidation, _fmData.MenuItemId);

                        if (popUpUC._cwin.OKClicked)
                        {
                            _viewModel.AddSMBarcodeDatatoDataGrid(popUpUC.xEle, editMode);
                            txtSerialNo.Focus();
                        }
                        else
                            txtSerialNo.Focus();
                        IsDuplicateSMWindow = false;
                    }
                    else
                    {
                        DuplicateBarcodePopUpUC popUpUC = new DuplicateBarcodePopUpUC(xeleFromDataBaseAfterSerialNoValidation, _fmData.MenuItemId);

                        if (popUpUC.cwin.OKClicked)
                        {
                            _viewModel.AddRMADatatoDataGrid(popUpUC.xEle, editMode);
                            txtSerialNo.Focus();
                        }
                    }
                }
                // Runs after any lookup that returned matches, even when the picker was cancelled
                // and no row was added.
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
        }

        /// <summary>
        /// Needs a header product with Id above zero. The row is added, duplicates are checked and
        /// focus goes back to the serial box; otherwise the user is asked for the product and the
        /// combo gets focus.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                _viewModel.DoNotAllowDuplicateProductsInSales();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Question, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }
        /// <summary>
        /// Runs ExpiryDateEnableProcess on every body row, not only the one just added.
        /// </summary>
        private void ExpiryDateForScanning()
        {
            foreach (AccountingSalesBodyData data in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(data);
            }
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            BodyPreviewKeyDownEventProcess(sender, e);
        }
        /// <summary>
        /// Delete in full-row selection removes the current row after confirmation, renumbers the
        /// row headers and recalculates the footer. This happens only when the body has more than
        /// one row, so the last row is never removed this way. In cell selection, Delete is passed
        /// to the grid helper instead. The selection unit ends as CellOrRowHeader on every path.
        /// </summary>
        private void BodyPreviewKeyDownEventProcess(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    var item = dgBody.CurrentCell;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;

                            if (msh.MessageBox(MessageType.Question, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(data);
                                dgBody.RefreshingDataGridRowHeaderByRowDeletion(_viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Question, "Row deleted successfully.");
                            }
                    }
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    AccountingSalesBodyData data = dgBody.CurrentCell.Item as AccountingSalesBodyData;
                    
                    
                        dgBody.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(e);

                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are numbered from 1, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }
        /// <summary>
        /// Recalculates the row formulas on the grid and then the footer. A new row holding the
        /// header master values is added when CanAddNewRow allows it, and when event args are
        /// present focus moves to that row's first cell, so a null e is accepted. The duplicate
        /// check runs last on every call.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.CalculateFormula(dg);
            _viewModel.UpdateFooterData();

            //Row adding by checking whether the last row filled with data or not
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();

                if (e != null)
                    dg.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(e);
            }
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }
        #endregion
    }
}
