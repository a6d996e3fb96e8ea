/*
 * Fills the body grid of a stock transfer screen in several ways: from a serial number or header
 * product, from a search panel of stock, by copying an existing voucher given as series and
 * number, and from outstanding pending vouchers. Most paths read selections from
 * _viewModel._headerData and write rows into _viewModel._bodyDataSource. They then append a row
 * through AddNewRowToTheDataGridWithHeaderMstValues and refresh totals with UpdateFooterData.
 * Database results arrive as strings that are parsed as XML and mapped attribute by attribute.
 * Missing header prerequisites are reported through msh.MessageBox and stop the path.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.ProductionFENTAZAModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for StockTransferToBranch.xaml
    /// </summary>
    public partial class StockTransferToBranchPFWRUC : UserControl, ITransaction
    {
        #region BarcodeAdditionalImplementation

        /// <summary>
        /// Picks one add path by precedence: a non-empty SerialNo wins over a selected Product, and
        /// a Product wins over a Branch-only header. For example, with both SerialNo and Product
        /// set, only the barcode path runs. A header with a Branch but neither of the other two
        /// gets a SerialNo error. A header without even a Branch is told to pick one, and focus
        /// moves to comboBranch.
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
            else if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
            {
                if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    msh.MessageBox(MessageType.Error, "Please enter SerialNo.");
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter Branch.");
                comboBranch.Focus();
            }
        }

        private void BarcodeAddingProcess()
        {
        }

        /// <summary>
        /// Re-checks the product itself so it does not depend on the caller having done so; a
        /// product with Id 0 counts as not entered.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please enter the Product.");
            }
        }

        #endregion BarcodeAdditionalImplementation

        #region Events

        #region ComboControls Events

        #region Heaction Comboboxes Events

        /// <summary>
        /// The contra account lookup gets the header Branch along with the list, so the suggestions
        /// can depend on the branch already chosen.
        /// </summary>
        private void comboContraAccount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.SupplierOrCustomerOrBranch, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.Id, _viewModel._headerData.Branch);
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.ProductLite, sender as ComboBox, e, _viewModel.WSProductList, MasterType.WSProduct, 0);
        }

        /// <summary>
        /// With a header Location whose Id is above zero, the product lookup is keyed by
        /// MasterType.locationId and that Id. Otherwise it falls back to MasterType.Id with 0.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                ch.ComboMastersPreviewKeyDown(MstTypeId.ProductLite, sender as ComboBox, e, _viewModel.ProductList, MasterType.locationId, _viewModel._headerData.Location.Id);
            }
            else
            {
                ch.ComboMastersPreviewKeyDown(MstTypeId.ProductLite, sender as ComboBox, e, _viewModel.ProductList, MasterType.Id, 0);
            }
        }

        private void comboBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.BranchList, MasterType.BranchSeriesId, 0);
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }

        #endregion Heaction Comboboxes Events

        #region Body Comboboxes Events

        private void comboToBranch_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.Branch, sender as ComboBox, e, _viewModel.ToBranchList, MasterType.BranchId, 0);
        }

        #endregion Body Comboboxes Events

        #endregion ComboControls Events

        #region ChildMenu Events...

        /// <summary>
        /// Hands the header date back together with the lock days from _fmData through the out
        /// parameter, so a caller gets both values in one call.
        /// </summary>
        public DateTime GettingTransactionDate(out int lockDays)
        {
            lockDays = _fmData.LockDays;
            return _viewModel._headerData.Date;
        }

        #endregion ChildMenu Events...

        #endregion Events

        #region Search Panel

        private void btnSearchPanel_Click(object sender, RoutedEventArgs e)
        {
            SearchPanel();
        }

        /// <summary>
        /// Needs a StorageBin before anything opens, and the bin's Id is passed to the panel with
        /// the price list and date. After the user clicks Add, the picked lines are merged into the
        /// body. The method then calls itself, so the panel reopens until the user closes it
        /// without Add or issues no quantity. Any exception is only logged, so a failure ends the
        /// loop silently.
        /// </summary>
        private void SearchPanel()
        {
            try
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    SearchPanelUC soSearch = new SearchPanelUC(_viewModel._headerData.StorageBin.Id, _viewModel._headerData.PriceList.Id, _viewModel._headerData.DateAsString, false);
                    CustomWindow w = new CustomWindow(soSearch, "Add", "Close", "Search Panel");
                    w.Width = 1300;
                    w.Height = 520;
                    w.ShowDialog();
                    if (w.OKClicked)
                    {
                        // Only lines with a positive QtyIssued are taken; lines left at zero are
                        // ignored.
                        List<AccountingPOSSearchPanelBodyData> slist = soSearch._searchPanelList.Where(x => x.QtyIssued > 0).ToList();
                        if (slist != null && slist.Count > 0)
                        {
                            #region Need Remove The last row

                            // Taking the trailing row off first makes matched and new lines land
                            // before it; a replacement row is appended after the loop.
                            if (_viewModel._bodyDataSource.Count > 0)
                            {
                                _viewModel._bodyDataSource.Remove(_viewModel._bodyDataSource[_viewModel._bodyDataSource.Count - 1]);
                            }

                            #endregion Need Remove The last row

                            foreach (var data in slist)
                            {
                                // Lines are matched on LineInfo. Two picked lines with the same
                                // LineInfo therefore give one new row, and the second is merged
                                // into it.
                                List<ProductionFENTAZAInterBranchBodyDataNew> foundPrd = _viewModel._bodyDataSource.Where(x => x.LineInfo.Equals(data.LineInfo)).ToList();
                                if (foundPrd != null && foundPrd.Count == 0)
                                {
                                    ProductionFENTAZAInterBranchBodyDataNew bind = new ProductionFENTAZAInterBranchBodyDataNew(_viewModel);

                                    // The product is reloaded by its Id rather than taken from the
                                    // panel line, while the other fields are copied as they stand.
                                    bind.Product = lh.GetMasterDataFromDataBaseUsingMstId(data.Product.Id.ToString());
                                    bind.ConsignmentNo = data.ConsignmentNo;
                                    bind.Brand = data.Brand;
                                    bind.Category = data.Category;
                                    bind.SubCategory = data.SubCategory;
                                    bind.PartNo2 = data.PartNo2;
                                    bind.Qty = data.QtyIssued;
                                    bind.Rate = data.SalesRate;
                                    bind.PRate = data.PRate;
                                    bind.SalesRate = data.SRate;
                                    bind.RatioWithVAT = data.RatioWithVAT;
                                    bind.RatioWithoutVAT = data.RatioWithoutVAT;
                                    bind.Size = data.Size;
                                    bind.Color = data.Color;
                                    bind.LineInfo = data.LineInfo;
                                    bind.CurrencyId = data.CurrencyId;
                                    bind.ExchangeRate = data.ExchangeRate;
                                    bind.MRP = data.MRP;

                                    _viewModel._bodyDataSource.Add(bind);
                                    _viewModel.UpdateFooterData();
                                }
                                else
                                {
                                    // A merge is refused when it would exceed the line's
                                    // AvailableQty. For example, an existing Qty of 3 plus 2
                                    // issued against 4 available gives 5 > 4, so the error is
                                    // shown and the row is left unchanged.
                                    if (foundPrd[0].Qty + data.QtyIssued <= data.AvailableQty)
                                    {
                                        foundPrd[0].Qty = foundPrd[0].Qty + data.QtyIssued;
                                        // A merged row takes SalesRate as Rate, the same as a new
                                        // row.
                                        foundPrd[0].Rate = data.SalesRate;
                                    }
                                    else msh.MessageBox(MessageType.Error, "Already Scanned or Qty exceeded.");
                                }
                            }

                            _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                            // Clearing the old panel's grid source happens before the recursive
                            // call builds a fresh panel.
                            soSearch.dynamicReport.dgReport.ItemsSource = null;
                            SearchPanel();
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the Bin.");
                    comboStorageBin.Focus();
                }
            }
            catch (Exception ex)
            {
                ch.WriteErrorLog(ex.Message);
            }
        }

        #endregion Search Panel

        #region Grid ComboBox

        /// <summary>
        /// Does nothing while ProductComboBox.accoountWindowOpened is true. The top 50 colours are
        /// fetched only for a row with no colour yet (Id 0); a row that already has a colour passes
        /// an empty list.
        /// </summary>
        private void dgComboColor_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbcolor = sender as ComboBox;
            if (cbcolor != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    cbcolor.Focus();
                    if (cbcolor.DataContext is ProductionFENTAZAInterBranchBodyDataNew obj)
                    {
                        List<CommonMstData> list = new List<CommonMstData>();
                        if (obj.Color.Id == 0)
                        {
                            list = lh.GetTop50MastersFromDataBase(MstTypeId.Color, MasterType.Id);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbcolor, obj.Color, _viewModel.ColorList, list);
                    }
                }
            }
        }

        private void dgComboColor_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList, MasterType.Id, 0);
        }

        private void dgComboColor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Color, sender as ComboBox, e, _viewModel.ColorList, MasterType.Id, 0);
        }

        /// <summary>
        /// The size list comes from the row's SizeSet when it has one. Failing that, a product
        /// flagged as a SerialNo barcode type gets every Size master, and any other product gets an
        /// empty list. A row without a product leaves _viewModel.SizeList as it was, yet still
        /// binds it to the combo.
        /// </summary>
        private void dgComboSize_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboSize = sender as ComboBox;
            if (comboSize != null)
            {
                if (comboSize.DataContext is ProductionFENTAZAInterBranchBodyDataNew obj)
                {
                    if (obj.Product != null && obj.Product.Id > 0)
                    {
                        MasterPropertiesHelper masterPropsHelper = new MasterPropertiesHelper();
                        MstBaseUnitData firstData = masterPropsHelper.GetMstBaseUnitDataByGivenId(obj.Product.Id);

                        if (obj.SizeSet != null && obj.SizeSet.Id > 0)
                        {
                            _viewModel.SizeList = GetSizesListBasedOnSizeSetId(obj.SizeSet);
                        }
                        else if (firstData != null && firstData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                        {
                            _viewModel.SizeList = lh.GetCommonMstDataList((int)MstTypeId.Size);
                        }
                        else _viewModel.SizeList = new List<CommonMstData>();
                    }
                    comboSize.ItemsSource = _viewModel.SizeList;
                }
            }
        }

        private void dgComboSize_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList, MasterType.Id, 0);
        }

        private void dgComboSize_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(MstTypeId.Size, sender as ComboBox, e, _viewModel.SizeList, MasterType.Id, 0);
        }

        /// <summary>
        /// Sends the size set Id to FGetProductionFENTAZAProductSizes and turns each child of the
        /// returned root into an Id/Name pair. Each child needs both SizeId and SizeName
        /// attributes, because both are read without a null check. An empty result gives an empty
        /// list.
        /// </summary>
        private List<CommonMstData> GetSizesListBasedOnSizeSetId(CommonMstData sizeSet)
        {
            List<CommonMstData> objBindingList = new List<CommonMstData>();

            XElement sizesEle = new XElement("MstData",
                                       new XAttribute("SizeSetId", sizeSet.Id));

            DataConnHelper dch = new DataConnHelper();
            string sizesResult = dch.GetResultFromDataBase(SPName.FGetProductionFENTAZAProductSizes.ToString()
                                                    , sizesEle, TransType.Data.ToString());
            if (!string.IsNullOrEmpty(sizesResult))
            {
                XElement mstEle = XElement.Parse(sizesResult);
                foreach (XElement ele in mstEle.Elements())
                {
                    CommonMstData objBind = new CommonMstData();
                    objBind.Id = Convert.ToInt64(ele.Attribute("SizeId").Value);
                    objBind.Name = ele.Attribute("SizeName").Value;
                    objBindingList.Add(objBind);
                }
            }
            return objBindingList;
        }

        #endregion Grid ComboBox

        #region Copy Vocuher Fill

        /// <summary>
        /// Blank text does nothing. Otherwise FCheckPendingPOTFW is asked about the typed voucher,
        /// and only the exact reply "0" lets the copy go ahead. Any other reply, an empty one
        /// included, shows the pendings error.
        /// </summary>
        private void btnCopyFill_Click(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                XElement xEle = new XElement("PendingVouchersData",
                                                new XAttribute("ProductionPlanningMenuItemId", Convert.ToInt32(MenuItemId.ProductionPlanning)),
                                                new XAttribute("MaterialReceiptsMenuItemId", Convert.ToInt32(MenuItemId.MaterialReceiptsProductionFENTAZA)),
                                                new XAttribute("TransId", txtCopyVNo.Text.Trim()));

                string strResult = dch.GetResultFromDataBase(SPName.FCheckPendingPOTFW.ToString(), xEle, TransType.XMLCopyTranType.ToString());
                if (strResult == "0")
                {
                    ValidCopyVNo();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Pendings Cannot Be Executed.");
                }
            }
        }

        /// <summary>
        /// Expects series and number separated by a single space; "ABC 12" gives series "ABC" and
        /// number 12. With no space, indexing nos[1] throws, and a non-numeric number fails
        /// Convert.ToInt32. Both land in the catch as "Invalid Voucher Number". A double space
        /// makes nos[1] empty, which gives the same message through the else branch.
        /// </summary>
        private void ValidCopyVNo()
        {
            if (!string.IsNullOrEmpty(txtCopyVNo.Text.Trim()))
            {
                string[] nos = txtCopyVNo.Text.Trim().Split(new char[] { ' ' });

                string voucherSeries_Copy = nos[0];
                if (!string.IsNullOrEmpty(voucherSeries_Copy.ToLower()))
                {
                    try
                    {
                        string Voucher = nos[1];

                        if (!string.IsNullOrEmpty(Voucher))
                        {
                            int voucherNo_Copy = Convert.ToInt32(nos[1]);
                            DoCopyVNoFillMechanism(voucherSeries_Copy, voucherNo_Copy);
                        }
                        else msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                    }
                    catch
                    {
                        msh.MessageBox(MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else msh.MessageBox(MessageType.Error, "Invalid Voucher Series.");
            }
        }

        /// <summary>
        /// openNewTab starts true and is passed on with the parsed voucher. The question is asked
        /// only when the body has more than one row and the screen is not in edit mode, and
        /// answering No sets the flag to false. In edit mode the prompt is skipped and editMode is
        /// reset, so a second copy in the same session will ask. Any exception is shown as a
        /// warning carrying its message.
        /// </summary>
        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, Int32 voucherNo_Copy)
        {
            try
            {
                string resultStr = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);

                if (!string.IsNullOrEmpty(resultStr))
                {
                    XElement xEle = XElement.Parse(resultStr);
                    bool openNewTab = true;
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        if (!editMode)
                        {
                            if (!msh.MessageBox(MessageType.Error, "Do you want to clear the data?", "Yes", "No"))
                            {
                                openNewTab = false;
                            }
                        }
                        else
                        {
                            editMode = false;
                        }
                    }
                    _viewModel.FillValuesOfTheTransactionForTheEditedVoucherNoForSTB(xEle, openNewTab, false);
                }
                else
                    msh.MessageBox(MessageType.Error, "Please enter valid Voucher No.");
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Warning, ex.Message);
            }
        }

        #endregion Copy Vocuher Fill

        #region Header Navigation

        /// <summary>
        /// Only the Return key moves focus on, from the header towards dgBody.
        /// </summary>
        private void dpDate_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ch.HeaderKeyDownEventForFocusToNextControl(sender, wpHeader, dgBody);
            }
        }

        #endregion Header Navigation

        #region Pending Qty

        /// <summary>
        /// Both Location and StorageBin must be set first, because the pending lookup reads their
        /// Ids without further checks. The column disabling runs after the fill, even when the user
        /// picks nothing.
        /// </summary>
        private void btnPendingStock_Click(object sender, RoutedEventArgs e)
        {
            if (_viewModel._headerData.Location != null && _viewModel._headerData.Location.Id > 0)
            {
                if (_viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0)
                {
                    DoPendingProcessforMR();
                    DisableProductColorQtyOrNoofPacksColumns();
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please select the StorageBin.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Error, "Please select the Location.");
            }
        }

        /// <summary>
        /// Lists pending vouchers for the header location, bin and date, and lets the user select
        /// some in a modal window. Once selected vouchers are confirmed, the body is cleared first.
        /// All of their voucher numbers then go in one request for their product lines.
        /// FillingBarcode, the new row and the size-wise reassignment run even when that request
        /// returns null, so they act on the cleared body.
        /// </summary>
        private void DoPendingProcess()
        {
            PendingsHelper ph = new PendingsHelper();

            XElement xele = new XElement("PendingVouchersData",
                                                   new XAttribute("LocationId", _viewModel._headerData.Location.Id),
                                                   new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                                                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPlanning)),
                                                    new XAttribute("SOMenuItemId", Convert.ToInt32(MenuItemId.SalesOrderFENTAZA)),
                                                    new XAttribute("STBMenuItemId", _fmData.MenuItemId),
                                                   new XAttribute("Date", _viewModel._headerData.DateAsString));

            ObservableCollection<ProductionFENTAZASalesOrderPendingWindow> pendingsCollection = GetPendingsDataCollectionForProduction(xele, SPName.FGetPendingPOTFW, TransType.PendingPrmryData);
            if (pendingsCollection.Count > 0)
            {
                SalesOrdersProductionFENTAZAPendingWindow poPendingUC = new SalesOrdersProductionFENTAZAPendingWindow(pendingsCollection, "PendingWindow");
                poPendingUC.cwin.ShowDialog();
                if (poPendingUC.SelectedVouchersList.Count > 0)
                {
                    _viewModel._bodyDataSource.Clear();
                    XElement xele1 = new XElement("PendingVouchersData",
                                                       new XAttribute("STBMenuItemId", _fmData.MenuItemId),
                                                       new XAttribute("SOMenuItemId", Convert.ToInt32(MenuItemId.SalesOrderFENTAZA)),
                                                       new XAttribute("MRMenuItemId", Convert.ToInt32(MenuItemId.MaterialReceiptsProductionFENTAZA)),
                                                       new XAttribute("SEMenuItemId", Convert.ToInt32(MenuItemId.SalesEstimateFENTAZA)),
                                                       new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.ProductionPlanning)));
                    foreach (var data in poPendingUC.SelectedVouchersList)
                    {
                        // One VoucherData child is added per selected voucher, keyed by its
                        // WOVoucherNo.
                        XElement xele2 = new XElement("VoucherData", new XAttribute("VoucherNo", data.WOVoucherNo));
                        xele1.Add(xele2);
                    }
                    XElement Result = ph.GetProductsXElementByGivenPendingsXElement(xele1, SPName.FGetPendingPOTFW, TransType.PendingProductsData);
                    if (Result != null)
                    {
                        _viewModel._pendingMRData = true;
                        XElement bele = new XElement("Data");

                        BodyFillingValues(Result);
                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        DisableProductColorQtyOrNoofPacksColumns();
                        _viewModel.UpdateFooterData();
                    }

                    FillingBarcode();

                    _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                    ReassignSizeWiseQtysOnPacksWiseOrder();
                }
            }
        }

        /// <summary>
        /// Unlike DoPendingProcess, this does not clear the body and sends one request per selected
        /// line. Each request carries that line's voucher number, ProductId and RNo. The child
        /// elements of all replies are pooled in btest. The grid is refilled, given a new row,
        /// re-totalled and barcode-filled only if at least one element came back.
        /// </summary>
        private void DoPendingProcessforMR()
        {
            PendingsHelper ph = new PendingsHelper();

            XElement xele = new XElement("PendingsData",
                                                   new XAttribute("LocationId", _viewModel._headerData.Location.Id),
                                                   new XAttribute("StorageBinId", _viewModel._headerData.StorageBin.Id),
                                                   new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.MaterialReceiptsProductionFENTAZA)),
                                                    new XAttribute("PendingTypeId", Convert.ToInt64(PendingType.OutstandingMRsBasedOnRDate)),
                                                   new XAttribute("Date", _viewModel._headerData.DateAsString));

            ObservableCollection<NewProductionFENTAZAPendingsData> pendingsCollection = GetPendingsDataCollectionForMaterialReceipts(xele, SPName.FNewGetPendingsProductionFRW, TransType.AddSingleData);
            if (pendingsCollection.Count > 0)
            {
                NewProductionFENTAZAPendingsWindow soPendingUC = new NewProductionFENTAZAPendingsWindow(pendingsCollection, "Pending Window");
                soPendingUC.cwin.ShowDialog();
                if (soPendingUC.SelectedVouchersList.Count > 0)
                {
                    List<XElement> btest = new List<XElement>();

                    foreach (var data in soPendingUC.SelectedVouchersList)
                    {
                        XElement xele1 = new XElement("PendingVouchersData");
                        XElement xele2 = new XElement("VoucherData", new XAttribute("VoucherNo", data.PendingVNo),
                            new XAttribute("ProductId", data.ProductId),
                            new XAttribute("RNo", data.RNo)
                            );
                        xele1.Add(xele2);
                        XElement Result = ph.GetProductsXElementByGivenPendingsXElement(xele1, SPName.FNewGetPendingsProductionFRW, TransType.PendingProductsDataNew);
                        if (Result != null)
                        {
                            if (Result.HasElements) btest.AddRange(Result.Elements());
                        }
                    }
                    if (btest != null && btest.Count > 0)
                    {
                        _viewModel._pendingMRData = true;
                        BodyFillingValues1(btest);

                        dgBody.ItemsSource = _viewModel._bodyDataSource;
                        _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                        _viewModel.UpdateFooterData();
                        FillingBarcode();
                    }
                }
            }
        }

        #region For Material Receipt

        /// <summary>
        /// Runs the given procedure and maps each child of the returned root to one pending line.
        /// Every attribute is optional, and a missing one leaves that property at its default. A
        /// present but malformed number makes the Convert call throw. An empty result gives an
        /// empty collection, and DoPendingProcessforMR then opens no window.
        /// </summary>
        public ObservableCollection<NewProductionFENTAZAPendingsData> GetPendingsDataCollectionForMaterialReceipts(XElement inputXEle, SPName spname, TransType trasType)
        {
            ObservableCollection<NewProductionFENTAZAPendingsData> pendingsData = new ObservableCollection<NewProductionFENTAZAPendingsData>();

            string strMastersResult = dch.GetResultFromDataBase(spname.ToString()
                                                    , inputXEle, trasType.ToString());
            if (!string.IsNullOrEmpty(strMastersResult))
            {
                XElement mstEle = XElement.Parse(strMastersResult);
                foreach (XElement ele in mstEle.Elements())
                {
                    NewProductionFENTAZAPendingsData objBind = new NewProductionFENTAZAPendingsData();
                    if (ele.Attribute("PendingVNo") != null) objBind.PendingVNo = ele.Attribute("PendingVNo").Value;
                    if (ele.Attribute("PendingVNoDate") != null) objBind.PendingVNoDate = ele.Attribute("PendingVNoDate").Value;
                    if (ele.Attribute("RefBillNo") != null) objBind.RefBillNo = ele.Attribute("RefBillNo").Value;
                    if (ele.Attribute("RefBillDate") != null) objBind.RefBillDate = ele.Attribute("RefBillDate").Value;
                    if (ele.Attribute("SOVNo") != null) objBind.SOVNo = ele.Attribute("SOVNo").Value;
                    if (ele.Attribute("ProductId") != null) objBind.ProductId = Convert.ToInt64(ele.Attribute("ProductId").Value);
                    if (ele.Attribute("Product") != null) objBind.Product = ele.Attribute("Product").Value;
                    if (ele.Attribute("Color") != null) objBind.Color = ele.Attribute("Color").Value;
                    if (ele.Attribute("PRaisedQty") != null) objBind.PRaisedQty = Convert.ToDecimal(ele.Attribute("PRaisedQty").Value);
                    if (ele.Attribute("BalQty") != null) objBind.BalQty = Convert.ToDecimal(ele.Attribute("BalQty").Value);
                    if (ele.Attribute("RNo") != null) objBind.RNo = Convert.ToInt32(ele.Attribute("RNo").Value);
                    pendingsData.Add(objBind);
                }
            }
            return pendingsData;
        }

        #endregion For Material Receipt

        #endregion Pending Qty
    }
}
