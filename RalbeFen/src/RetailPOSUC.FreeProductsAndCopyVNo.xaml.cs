/*
 * Handles several input paths of the retail POS screen. These are merging gift rows from freePrUC
 * into the body grid, adding items chosen in the items combo box, recording scanned copy voucher
 * numbers, and loading pending sales-order deliveries. Each path updates
 * _viewModel._bodyDataSource or its related collections through the view model, then calls
 * _viewModel.UpdateSummaryData so totals follow the grid. Free rows added by
 * FillingFreeProductsDataToBody are then disabled in dgBody through
 * SetSchemeProductsInBodyToNonEditableMode, which relies on GetVisualChild. The combo box handlers
 * share the parent id list read from the spItems label, and fall back to _viewModel.ProductList
 * when that list is empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;
using DevExpress.Xpf.Core;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using FensaLia;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for RetailPOSUC.xaml
    /// </summary>
    public partial class RetailPOSUC : UserControl
    {
        #region Free Products Code
        /// <summary>
        /// Filling Free Products Data To Body
        /// </summary>
        private void FillingFreeProductsDataToBody()
        {
            // Only gift rows with Select equal to 1 and a real product (Id above 0) are copied to
            // the body. Every other entry in _giftDataSource is ignored.
            foreach (var gfData in freePrUC._giftDataSource)
            {
                if (gfData.Select == 1 && gfData.Product.Id > 0)
                {
                    var bodyData = new List<RetailPOSBodyData>();
                    // With supermarket, garments or footwear options on, an existing free row must
                    // match on the wider stock key (MRP, purchase and sales rate, expiry, margin,
                    // discount percent, rack, style no and UPLUG). Otherwise it must match on
                    // product, unit, barcode, colour, size and rate. In both cases the row must
                    // also be a free row (FreeQtyGiven) given by the same triggering product
                    // (ByProduct), so a free line is never merged into a paid line of the same
                    // item.
                    if (TalleTor.Constants.LoginUserOptions.EnableSM == true || TalleTor.Constants.LoginUserOptions.EnableGarments == true || TalleTor.Constants.LoginUserOptions.EnableFootwear == true)
                    {
                        // The gift's ExpiryDate is a string, so it is converted before comparing.
                        // The new-row branch below stores both the converted date and the original
                        // string.
                        bodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(gfData.Product.Id) &&
                             x.Unit.Id.Equals(gfData.Unit.Id) &&
                             x.Barcode.ToLower().Equals(gfData.Barcode.ToLower()) &&
                             x.Color.Id.Equals(gfData.Color.Id) &&
                             x.Size.Id.Equals(gfData.Size.Id) &&
                             x.MRP.Equals(gfData.MRP) &&
                             x.PRate.Equals(gfData.PRate) &&
                             x.SalesRate.Equals(gfData.SalesRate) &&
                             x.ExpiryDate.Equals(Convert.ToDateTime(gfData.ExpiryDate)) &&
                             x.MarginPercentage.Equals(gfData.MarginPercentage) &&
                             x.SaleDiscPercentage.Equals(gfData.SaleDiscPercentage) &&
                             x.Rack.Id.Equals(gfData.Rack.Id) &&
                             x.StyleNo.ToLower().Equals(gfData.StyleNo.ToLower()) &&
                             x.UPLUG.Equals(gfData.UPLUG) &&
                             x.FreeQtyGiven == true && x.ByProduct.Id.Equals(gfData.FreeProduct.Id)
                        ).ToList();
                    }
                    else
                    {
                        bodyData = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(gfData.Product.Id) &&
                             x.Unit.Id.Equals(gfData.Unit.Id) &&
                             x.Barcode.ToLower().Equals(gfData.Barcode.ToLower()) &&
                             x.Color.Id.Equals(gfData.Color.Id) &&
                             x.Size.Id.Equals(gfData.Size.Id) &&
                             x.Rate.Equals(gfData.Rate) &&
                             x.FreeQtyGiven == true && x.ByProduct.Id.Equals(gfData.FreeProduct.Id)
                        ).ToList();
                    }

                    // Only the first matching row is updated, so the gift quantity is merged into
                    // one line rather than split across duplicates.
                    if (bodyData != null && bodyData.Count > 0)
                    {
                        // Example: an existing free row with Qty 2 at Rate 50 and Disc 100
                        // receives a gift of Qty 1, giving Qty 3 and Disc 150.
                        bodyData[0].Qty += gfData.Qty;
                        // When a matching free row already exists, the discount for the new
                        // quantity is added to that row's Disc, in the same way as new rows below
                        // set Disc to Qty * Rate.
                        bodyData[0].Disc += gfData.Qty * bodyData[0].Rate;
                        // Stock balance is re-read for the header's branch, location and storage
                        // bin after the quantity change.
                        bodyData[0].Balance = bodyData[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData[0].Product);
                    }
                    else
                    {
                        // No matching free row exists, so a new row is built from the gift data
                        // and tied to the triggering product through ByProduct.
                        var bData = new RetailPOSBodyData(_viewModel);
                        bData.Barcode = gfData.Barcode;
                        bData.Product = gfData.Product;
                        bData.Unit = gfData.Unit;
                        bData.Qty = gfData.Qty;
                        bData.Brand = gfData.Brand;
                        bData.Category = gfData.Category;
                        bData.SubCategory = gfData.SubCategory;
                        bData.ConsignmentNo = gfData.ConsignmentNo;
                        bData.PartNo2 = gfData.PartNo2;
                        bData.Color = gfData.Color;
                        bData.Size = gfData.Size;
                        bData.Type = gfData.Type;
                        bData.SubType = gfData.SubType;
                        bData.Style = gfData.Style;
                        bData.Variant = gfData.Variant;
                        bData.SalesAccount = _viewModel._headerData.SalesAccount;
                        // Rate is copied only when the gift carries a positive rate; otherwise the
                        // row keeps whatever rate the RetailPOSBodyData constructor set.
                        if (gfData.Rate > 0)
                            bData.Rate = gfData.Rate;
                        bData.PRate = gfData.PRate;
                        bData.MRP = gfData.MRP;
                        bData.SalesRate = gfData.SalesRate;
                        bData.MarginPercentage = gfData.MarginPercentage;
                        bData.SaleDiscPercentage = gfData.SaleDiscPercentage;
                        bData.RatioWithVAT = gfData.RatioWithVAT;
                        bData.RatioWithoutVAT = gfData.RatioWithoutVAT;
                        bData.ExpiryDate = Convert.ToDateTime(gfData.ExpiryDate);
                        bData.ExpiryDateString = gfData.ExpiryDate;
                        bData.Currency = gfData.Currency;
                        bData.ExchangeRate = gfData.ExchangeRate;
                        bData.Rack = gfData.Rack;
                        bData.StyleNo = gfData.StyleNo;
                        bData.UPLUG = gfData.UPLUG;
                        // The discount equals the full value of the free quantity, for example Qty
                        // 2 at Rate 40 gives Disc 80.
                        bData.Disc = bData.Qty * bData.Rate;
                        bData.FreeQtyGiven = true;
                        bData.ByProduct = gfData.FreeProduct;
                        bData.Balance = bData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bData.Product);
                        _viewModel._bodyDataSource.Add(bData);
                        // The row is added first so its index exists in the grid, then that grid
                        // row is disabled so the cashier cannot edit the scheme line.
                        SetSchemeProductsInBodyToNonEditableMode(_viewModel._bodyDataSource.IndexOf(bData));
                    }
                }
            }
            // Totals are recalculated once, after all selected gifts are merged or added.
            _viewModel.UpdateSummaryData();
        }

        /// <summary>
        /// Disables the dgBody row at index i. The index must exist in dgBody.Items. When the row
        /// container has not been generated yet (for example a row just added or scrolled out of
        /// view), a layout pass and scroll are forced before retrying. If no DataGridRowsPresenter
        /// is found under the row even after a second attempt, the row itself is disabled.
        /// Otherwise the child at position i of that presenter is disabled, provided it has more
        /// than i children.
        /// </summary>
        public void SetSchemeProductsInBodyToNonEditableMode(int i)
        {
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            if (row == null)
            {
                dgBody.UpdateLayout();
                // ScrollIntoView makes the grid realise the container for item i, so the second
                // ContainerFromIndex call can return it.
                dgBody.ScrollIntoView(dgBody.Items[i]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(i);
            }
            if (row != null)
            {
                DataGridRowsPresenter dgg = GetVisualChild<DataGridRowsPresenter>(row);
                if (dgg == null)
                {
                    dgBody.UpdateLayout();
                    dgBody.ScrollIntoView(i, dgBody.Columns[0]);
                    dgg = GetVisualChild<DataGridRowsPresenter>(row);

                }
                if (dgg == null)
                {
                    var dataGridRow = row as DataGridRow;
                    if (dataGridRow != null)
                    {
                        {
                            dataGridRow.IsEnabled = false;
                        }
                    }
                }
                if (dgg != null)
                {
                    if (dgg.Children != null && dgg.Children.Count > i)
                    {
                        var dataGridRow = dgg.Children[i] as DataGridRow;
                        if (dataGridRow != null)
                        {
                            {
                                dataGridRow.IsEnabled = false;
                            }
                        }
                    }

                }
            }

        }


        /// <summary>
        /// Depth-first search that returns the first descendant of type T, checking each child
        /// before the child's own subtree. The parent itself is never tested. Returns null when no
        /// descendant matches. The search stops at the first hit, so among several matches only the
        /// earliest in visual-tree order is returned.
        /// </summary>
        public static T GetVisualChild<T>(Visual parent) where T : Visual
        {
            T child = default(T);
            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                Visual v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    // A child that is not a T is searched recursively; a non-null result ends the
                    // loop below.
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }


        #endregion Free Products Code
        #region Loading Of Item Details Items - Combo Box

        private void comboItems_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo box source is built when the control loads, so the cached ProductList is
            // ready before the preview handlers need it.
            LoadedForItemsComboBox();
        }

        /// <summary>
        /// Loaded Fucntion For Items Combo Box
        /// </summary>
        private void LoadedForItemsComboBox()
        {
            // When the spItems label supplies parent group ids, the source is every item master
            // under those parents (with "%" as the filter). Otherwise it is the top 50 items, also
            // cached in _viewModel.ProductList. The preview handlers search that cached list when
            // there are no parent ids.
            var structureData = new List<CommonMstData>();
            List<Int64> parentIdList = GetParentIdListForItems();
            if (parentIdList != null && parentIdList.Count > 0)
            {
                var lstMstIds = new List<int>();
                lstMstIds.Add(Convert.ToInt32(LandevelEnums.MstTypeId.Items));
                structureData = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(lstMstIds, LandevelEnums.MasterType.Master, "%", parentIdList);
            }
            else
            {
                _viewModel.ProductList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Items, LandevelEnums.MasterType.All);
                structureData = _viewModel.ProductList;
            }

            comboItems.ItemsSource = structureData;
        }

        private void comboItems_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter or Tab commits the chosen item, and only when an item with Id above 0 is
            // selected.
            if (e.Key == Key.Enter || e.Key == Key.Tab)
            {
                if (_viewModel._headerData.Items != null && _viewModel._headerData.Items.Id > 0)
                {
                    var baseUnit = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Items.Id);

                    // Items whose base unit has a barcode type accepted by
                    // ValidationForAllBarcodeTypes, or a serial, serial-batch or weight-batch
                    // type, go through barcode scanning. So does every item when item-wise rate in
                    // SM is enabled. All other items use ProductAddToBody.
                    if (_viewModel.bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct) || baseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.SerialBarcode)) || baseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.SerialBatchBarcode)) || baseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.WeightBatchBarcode)) || TalleTor.Constants.LoginUserOptions.EnableItemWiseRateInSM == true)
                    {
                        // To Check the Product, Whether The Selected Item Name Added Or Not To The Body Grid.
                        string barcodes = abh.ProductDataAddedtoBody(_viewModel._headerData.Items, _viewModel._headerData.StorageBin, comboItems, comboBranch);

                        BarcodeScaning(barcodes, 0);
                        // The current grid item is read with an "as" cast, so it is null when that
                        // item is not AccountingPOSBodyData.
                        var orderdata = dgBody.CurrentCell.Item as AccountingPOSBodyData;
                        POSPoleDisplayProcess(2, orderdata);
                    }
                    else
                    {
                        ProductAddToBody(_viewModel._headerData.Items, e);
                    }
                    // The selection and text are cleared after either path, so a second Enter does
                    // not add the same item again.
                    _viewModel._headerData.Items = null;
                    comboItems.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Adds one unit (or an entered weight) of a product to the body. This happens only when
        /// the product, branch and storage bin all have Id above 0; otherwise nothing happens. An
        /// existing row for the product in its base unit has its quantity increased; otherwise a
        /// new row is added. In both paths, nothing is changed unless
        /// ApplySchemesAndOffersForFreeProducts returns true for a quantity of 1.
        /// </summary>
        private void ProductAddToBody(CommonMstData Product, KeyEventArgs e)
        {
            if (Product.Id > 0 && (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.StorageBin != null && _viewModel._headerData.StorageBin.Id > 0))
            {
                int index = 0;
                var bodyData = new RetailPOSBodyData(_viewModel);
                bodyData.Product = Product;

                if (Product != null && Product.Id > 0)
                {
                    var baseUnit = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id);
                    // Existing rows are matched on product id and the product's base unit id, so a
                    // row of the same product in another unit does not count as existing.
                    var obj = _viewModel._bodyDataSource.Where(i => i.Product.Id.Equals(Product.Id) && i.Unit.Id.Equals(new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Product.Id).BaseUnit.Id)).ToList();
                    if (obj != null && obj.Count > 0)
                    {
                        bool isFreeProductsAvailable = false;
                        string Narration5 = string.Empty;
                        if (ApplySchemesAndOffersForFreeProducts(obj[0].Product.Id, 1, out isFreeProductsAvailable, _viewModel._headerData.Barcode, out Narration5))
                        {
                            if (isFreeProductsAvailable && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                            {
                                // The existing row records the gift quantity from freePrUC before
                                // the gift rows are merged into the body.
                                obj[0].GivenFreeQty = freePrUC._giftData.Qty;
                                FillingFreeProductsDataToBody();
                            }

                            if (baseUnit != null && baseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.WeightBatchBarcode)))
                            {
                                // Weight-batch products ask for the weight. On OK the entered
                                // quantity is added; on cancel the quantity stays unchanged, but
                                // the balance, scheme and focus steps below still run for the row.
                                var smPWin = new SMProductWeightWindow(Product.Name);

                                if (smPWin._cwin.OKClicked)
                                {
                                    obj[0].Qty = obj[0].Qty + smPWin.data.Qty;
                                }
                                else
                                {
                                    Product.Name = string.Empty;
                                    Product = null;
                                    _viewModel._headerData.Items = null;
                                }
                            }
                            else
                            {
                                // Non-weight products go up by one unit, for example Qty 3 becomes
                                // 4.
                                obj[0].Qty = obj[0].Qty + 1;
                            }
                            index = _viewModel._bodyDataSource.IndexOf(obj[0]);
                            obj[0].Balance = obj[0].GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, obj[0].Product);

                            // When the chosen storage bin is the voucher's edit bin, the row's
                            // PendingRaisedQty is added back to the balance. For example, a
                            // balance of 5 with 2 pending shows 7.
                            if (_viewModel._headerData.StorageBin.Id.Equals(_viewModel._headerData.EditBinId))
                                obj[0].Balance = obj[0].Balance + obj[0].PendingRaisedQty;

                            if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                            {
                                // Discount and combo schemes are re-applied to the updated row,
                                // located by the index taken above.
                                _viewModel.ApplyDiscSchemes(_viewModel._bodyDataSource[index]);
                                _viewModel.ApplyComboSchemes(_viewModel._bodyDataSource[index]);
                            }
                            // Narration5 from the scheme check is stored only when product-wise
                            // schemes are enabled and the text is not empty.
                            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(Narration5))
                                _viewModel._bodyDataSource[index].Narration5 = Narration5;

                            SetLastProductData(obj[0]);
                        }
                    }
                    else
                    {
                        bool isFreeProductsAvailable = false;
                        string Narration5 = string.Empty;
                        if (ApplySchemesAndOffersForFreeProducts(Product.Id, 1, out isFreeProductsAvailable, _viewModel._headerData.Barcode, out Narration5))
                        {
                            if (baseUnit != null && baseUnit.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.WeightBatchBarcode)))
                            {
                                var smPWin = new SMProductWeightWindow(Product.Name);

                                if (smPWin._cwin.OKClicked)
                                {
                                    // For a new weight-batch row, the entered weight becomes the
                                    // whole quantity. On cancel the row is still added below, with
                                    // the quantity the constructor left.
                                    bodyData.Qty = smPWin.data.Qty;
                                }
                                else
                                {
                                    Product.Name = string.Empty;
                                    Product = null;
                                    _viewModel._headerData.Items = null;
                                }
                            }
                            else
                            {
                                bodyData.Qty = 1;
                            }
                            bodyData.SalesAccount = _viewModel._headerData.SalesAccount;
                            // The row is added before its index and balance are taken, and before
                            // any free rows. This puts the gift lines after the product that
                            // earned them.
                            _viewModel._bodyDataSource.Add(bodyData);
                            index = _viewModel._bodyDataSource.IndexOf(bodyData);
                            bodyData.Balance = bodyData.GetBarcodeProductBalanceByBranchAndLocation(_viewModel._headerData.Branch.Id, _viewModel._headerData.Location.Id, _viewModel._headerData.StorageBin.Id, bodyData.Product);
                            if (isFreeProductsAvailable && freePrUC != null && freePrUC._giftDataSource != null && freePrUC._giftDataSource.Count > 0)
                                FillingFreeProductsDataToBody();
                            if (TalleTor.Constants.LoginUserOptions.EnableProductWiseSchemes && !string.IsNullOrEmpty(Narration5)) bodyData.Narration5 = Narration5;
                            SetLastProductData(bodyData);

                            _viewModel.ApplyDiscSchemes(bodyData);
                            _viewModel.ApplyComboSchemes(bodyData);
                            _viewModel.UpdateSummaryData();
                        }
                    }
                }
                // This runs even when the scheme check failed, in which case index stays 0 and
                // focus moves to the first row.
                _viewModel.UpdateSummaryData();
                GetBorderRowFocus(index);

                ShowingFocusOnRecentlyAddedProduct(index);
            }

        }

        private void comboItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Parent ids are re-read on every key, so a change to the spItems label takes effect
            // in the next search.
            List<Int64> parentIdList = GetParentIdListForItems();
            if (parentIdList != null && parentIdList.Count > 0)
            {
                ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Items, sender as ComboBox, e, LandevelEnums.MasterType.Master, parentIdList);
            }
            else
            {
                // Without parent ids the search uses the ProductList cached by
                // LoadedForItemsComboBox.
                ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.All);
            }
        }

        private void comboItems_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<Int64> parentIdList = GetParentIdListForItems();
            if (parentIdList != null && parentIdList.Count > 0)
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.Items, sender as ComboBox, e, LandevelEnums.MasterType.Master, parentIdList);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.Items, sender as ComboBox, e, _viewModel.ProductList, LandevelEnums.MasterType.All);
            }
        }

        private void comboItems_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion Loading Of Item Details Items - Combo Box
        #region Order No Reference
        /// <summary>
        /// To Get the Particular Products
        /// </summary>
        private List<Int64> GetParentIdListForItems()
        {
            // Reads the GroupId of the first CustomLabel in spItems as comma-separated numbers.
            // For example "12,40" gives [12, 40]. No label or an empty GroupId gives an empty
            // list, which makes callers fall back to the unfiltered item list. A part that is not
            // a valid Int64 makes Convert.ToInt64 throw.
            var parentIdList = new List<Int64>();
            string GroupId = string.Empty;
            var commlabelData = spItems.Children.OfType<CustomLabel>().ToList();
            if (commlabelData != null && commlabelData.Count > 0)
                GroupId = commlabelData[0].GroupId;
            if (!string.IsNullOrEmpty(GroupId))
            {
                string[] splitvalues = GroupId.Split(',');
                if (splitvalues != null && splitvalues.Count() > 0)
                {
                    foreach (string value in splitvalues)
                    {
                        parentIdList.Add(Convert.ToInt64(value));
                    }
                }
            }
            return parentIdList;
        }
        #endregion Order No Reference

        #region Scan Copy VNo
        private void txtMulCopyVNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter scans the typed copy voucher number.
            if (e.Key == Key.Enter)
                MultipleCopyVNoProcess();
        }
        #endregion Scan Copy VNo
        #region Scan Copy VNo
        private void txtMulDeliveries_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter loads the typed voucher as an outstanding sales order.
            if (e.Key == Key.Enter)
                MultiplePendingDeliveriesProcess(LandevelEnums.PendingType.OutstandingOrders, Convert.ToInt32(LandevelEnums.MenuItemId.SalesOrder));
        }
        #endregion Scan Copy VNo
        #region multiple Copy VNo Process
        private void MultipleCopyVNoProcess()
        {
            // An empty list always proceeds. Otherwise the voucher proceeds only when no recorded
            // CopyVoucher equals MulCopyVNo, ignoring case, so "ab/12" is rejected after "AB/12".
            // The input is cleared after GetCopyVNoData even if that call showed an error.
            if (_viewModel._copyVNoDataSource.Count > 0 ? _viewModel._copyVNoDataSource.ToList().Where(x => x.CopyVoucher.ToLower().Equals(_viewModel._headerData.MulCopyVNo.ToLower())).Count() == 0 : true)
            {
                GetCopyVNoData(_viewModel._headerData.MulCopyVNo);
                _viewModel._headerData.MulCopyVNo = string.Empty;
            }
            else
                msh.MessageBox(LandevelEnums.MessageType.Error, "Voucher Number Already Scanned.");
        }

        /// <summary>
        /// Splits the text into series (element 0) and number (element 1), then fills the
        /// transaction from that voucher. Empty text does nothing. An empty series reports an
        /// invalid series.
        /// </summary>
        private void GetCopyVNoData(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {

                string[] texts = vsd.GetVoucherSeriesAndVoucherNoBySpliting(text);
                string voucherSeries = texts[0];
                if (!string.IsNullOrEmpty(voucherSeries.ToLower()))
                {
                    try
                    {
                        // A split with no second element throws here, inside the try, and is
                        // reported as an invalid voucher number.
                        string txtVNo = texts[1];
                        if (!string.IsNullOrEmpty(txtVNo))
                        {
                            // Non-numeric or out-of-range numbers make Convert.ToInt32 throw, and
                            // the catch below reports them as invalid.
                            int voucherNo = Convert.ToInt32(texts[1]);
                            DoCopyVNoFillMechanism(voucherSeries, voucherNo);
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Error, "Invalid Voucher Number.");
                        }
                    }
                    catch
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Error, "Invalid Voucher Number.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Invalid Voucher Series.");
                }
            }
        }

        private void DoCopyVNoFillMechanism(string voucherSeries_Copy, int voucherNo_Copy)
        {
            try
            {
                // CopyVNoTransId is reset before the lookup, so the barcode-attribute step never
                // reads an id left over from an earlier copied voucher.
                _viewModel._headerData.CopyVNoTransId = 0;
                string descr = ch.GetCopyVNoDataByVSVN(voucherSeries_Copy, voucherNo_Copy);
                if (!string.IsNullOrEmpty(descr))
                {
                    // Malformed XML makes Parse throw; the catch below shows the message and
                    // nothing is filled.
                    XElement xele = XElement.Parse(descr);
                    // FillValuesOfTheTransactionForTheCopyVNo must run before the
                    // barcode-attribute step, because that step reads
                    // _viewModel._headerData.CopyVNoTransId.
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNo(xele, false);
                    if (TalleTor.Constants.LoginUserOptions.EnableCopyVNoBasedOnAvailableStock)
                    {
                        DoCopyVNoFillMechanismForBarcodeAttributes(xele);
                    }
                    // The voucher is recorded in _copyVNoDataSource last, so the duplicate check
                    // in MultipleCopyVNoProcess sees it on the next scan.
                    CopyVNoBodyFillingValues(xele, voucherSeries_Copy, voucherNo_Copy);
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please enter valid Voucher No.");
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        /// <summary>
        /// Fetches barcode attribute data for the copied transaction id and passes it to the view
        /// model together with the original voucher XML. Its own catch shows any error without
        /// stopping the caller, so the voucher is still recorded afterwards.
        /// </summary>
        private void DoCopyVNoFillMechanismForBarcodeAttributes(XElement xele)
        {
            try
            {
                //To Get VSVN For Selected TransId 
                string descr = ch.GetCopyVNoDataForBarcodeAttributes(_viewModel._headerData.CopyVNoTransId);
                if (!string.IsNullOrEmpty(descr))
                {
                    XElement xele_2 = XElement.Parse(descr);
                    // To Update the Warranty date and Free warranty date by using barcode
                    _viewModel.FillValuesOfTheTransactionForTheCopyVNoOfBarcodeAttributes(xele_2, xele);
                }
            }

            catch (Exception ex)
            {
                msh.MessageBox(LandevelEnums.MessageType.Exception, ex.Message);
            }
        }

        private void CopyVNoBodyFillingValues(XElement dataXEle, string vs, int vn)
        {

            // Only the first grandchild element is read (see the break). Each voucher therefore
            // adds at most one entry, with its formatted series-number text, TransId and Date when
            // those attributes exist. XML without grandchildren adds nothing, and the voucher can
            // then be scanned again.
            foreach (var product in dataXEle.Elements().Elements())
            {
                var copyvoucherData = new MultipleCopyVNoBodyData();
                copyvoucherData.CopyVoucher = vsd.GetVoucherSeriesNoWithCharacter(vs, vn);
                if (product.Attribute("TransId") != null) copyvoucherData.TransId = Convert.ToInt64(product.Attribute("TransId").Value);
                if (product.Attribute("Date") != null)
                {
                    copyvoucherData.VoucherDate = Convert.ToDateTime(product.Attribute("Date").Value);
                }

                _viewModel._copyVNoDataSource.Add(copyvoucherData);
                break;
            }
        }

        #endregion multiple Copy VNo Process
        #region Multiple Pending Deliveries Process

        /// <summary>
        /// Multiple Pending Deliveries Process
        /// </summary>
        private void MultiplePendingDeliveriesProcess(LandevelEnums.PendingType pendingType, int menuItemId)
        {
            // Branch, party, currency and voucher text are checked in that order, and the first
            // missing one is reported.
            if (_viewModel._headerData.Branch.Id > 0)
            {
                if (_viewModel._headerData.Party.Id > 0)
                {
                    if (_viewModel._headerData.Currency.Id > 0)
                    {

                        if (!string.IsNullOrEmpty(_viewModel._headerData.MulDeliveries))
                        {
                            var pendingsHelper = new PendingsHelper();
                            // The typed voucher number is trimmed before the pending lookup. The
                            // lookup is limited to the header's party, branch, currency and date,
                            // and to the given menu item.
                            ObservableCollection<PendingsData> pendingVouchersData = pendingsHelper.GetPendingsDataForDeliveriesByVoucherNo(_viewModel._headerData.Party.Id, _viewModel._headerData.Branch.Id, menuItemId, _viewModel._headerData.Currency.Id, _viewModel._headerData.DateAsyyyyMMdd, _viewModel._headerData.MulDeliveries.Trim());
                            if (pendingVouchersData != null && pendingVouchersData.Count > 0)
                            {
                                //--- If the count of the _multipleDeliveriesDataSource is 0 means, we need to fill the Header Values also.
                                int j = _viewModel._multipleDeliveriesDataSource.Count;

                                // The transaction is cleared before the duplicate check below.
                                if (j == 0)
                                    _viewModel.ClearingTheTransactionValues();

                                // The duplicate test compares only the first returned pending
                                // voucher's number, ignoring case.
                                if (_viewModel._multipleDeliveriesDataSource.ToList().Where(x => x.VoucherNo.ToLower().Equals(pendingVouchersData[0].VoucherNo.ToLower())).Count() == 0)
                                {
                                    //Fill Multiple Vouchers To the XELEment 
                                    XElement xElement_Vouchers = new XElement("PendingVouchersData",
                                                               new XAttribute("MenuItemId", menuItemId));
                                    // The request XML holds exactly one voucher: a
                                    // PendingVouchersData root carrying MenuItemId, with one
                                    // VoucherData child carrying VoucherNo.
                                    XElement xElement_Voucher_i = new XElement("VoucherData",
                                                                    new XAttribute("VoucherNo", pendingVouchersData[0].VoucherNo)
                                                               );
                                    xElement_Vouchers.Add(xElement_Voucher_i);
                                    //To Get the Product Details Based On Given Vouchers XElement 
                                    XElement xeleProducts = pendingsHelper.GetProductsXElementByGivenPendingsXElement(xElement_Vouchers, LandevelEnums.SPName.SP_Transactions, LandevelEnums.TransType.SalesOrder);

                                    // When no products come back, nothing is filled and the typed
                                    // voucher number is kept.
                                    if (xeleProducts != null && xeleProducts.HasElements)
                                    {
                                        // An empty Data element is passed as the link element to
                                        // BodyFillingValuesForPendingSalesOrders.
                                        var xEle_PORequestLink = new XElement("Data");
                                        //--- To Fill Header Values If the count of the _multipleDeliveriesDataSource is 0
                                        if (j == 0)
                                            _viewModel.HeaderFillingProcessForPendings(xeleProducts, 1);
                                        //--- To Fill _multipleDeliveriesDataSource And _bodyDataSource Values
                                        _viewModel.BodyFillingValuesForPendingSalesOrders(xeleProducts, xEle_PORequestLink, false, (PrivoLia.PendingType)pendingType);

                                        // To bind the body details to the body grid.
                                        dgBody.ItemsSource = _viewModel._bodyDataSource;

                                        // Totals are refreshed and the input cleared only after a
                                        // voucher was actually loaded.
                                        _viewModel.UpdateSummaryData();
                                        _viewModel._headerData.MulDeliveries = string.Empty;
                                    }
                                }
                                else
                                {
                                    msh.MessageBox(LandevelEnums.MessageType.Error, "Voucher already added.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(LandevelEnums.MessageType.Error, "There are no Pending given voucher");
                            }
                        }
                        else
                        {
                            msh.MessageBox(LandevelEnums.MessageType.Error, "Please enter the voucher number.");
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Error, "Please select the Currency.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Error, "Please select the Party.");
                }
            }
            else
            {
                msh.MessageBox(LandevelEnums.MessageType.Error, "Please select the Branch.");
            }
        }

        #endregion Multiple Pending Deliveries Process
        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show one-based positions, so the first row reads "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }
    }
}
