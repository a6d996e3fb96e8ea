/*
 * Handles a material receipt's body grid: closing or accepting the window that modifies a grid
 * line, recomputing serial-linked quantities across all lines, routing the add-products button,
 * and filling product and attribute combo boxes when they load in a grid row. Cancel rebuilds the
 * current line's serial list from the window's temporary copy. OK copies the window's edited data
 * onto the current line or into a new line, rebuilds the line's serial text, closes the window and
 * recalculates PreviousQty for every serial in the grid. Each Loaded handler focuses its combo and
 * fetches starting items only when the row has nothing selected.
 */
using DevExpress.Xpf.Grid;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Tools;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using TalleTor.FusilEnums;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for MaterialReceiptsUC.xaml
    /// </summary>
    public partial class MaterialReceiptsUC : UserControl, ITransaction
    {
        #region Body Events...
        #region cancel button click in edit window..
        /// <summary>
        /// Cancel of the modify window: the current grid line's serial list is rebuilt from
        /// editModifyUC._rmaTempDataSource. Nothing happens if the current cell's item is not a
        /// PurchaseVouchersBodyData.
        /// </summary>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (dataContext != null)
            {
                // Clearing first discards edits made in the window; without it the restored
                // entries would be appended after the edited ones.
                dataContext.RMADataSource.Clear();
                foreach (var item in editModifyUC._rmaTempDataSource)
                {
                    // Each entry is copied field by field into a new RMAData, so the line does not
                    // share instances with the window's temporary list. Only these seven fields
                    // are carried over; Status, for one, is not.
                    RMAData rData = new RMAData();
                    rData.SerialNo = item.SerialNo;
                    rData.ValidAvailableQty = item.ValidAvailableQty;
                    rData.PreviousQty = item.PreviousQty;
                    rData.VoucherNo = item.VoucherNo;
                    rData.Date = item.Date;
                    rData.Details = item.Details;
                    rData.AgainstTransId = item.AgainstTransId;
                    dataContext.RMADataSource.Add(rData);
                }
            }
        }
        #endregion
        #region modify ok button click...
        /// <summary>
        /// OK of the modify window. When AddNewRowInModify is 1, the current line can be cut down
        /// to its sold quantity and the rest of the window's data goes into a new line. Otherwise
        /// the window's data overwrites the current line. Both paths rebuild LineInfo, close the
        /// window and recompute PreviousQty across the grid.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var dataContext = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (dataContext != null)
            {
                // A product must be chosen in the window; otherwise only an information message is
                // shown and the window stays open.
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    // If ModifyOkClickValid rejects the line, a message is shown and nothing is
                    // written to the grid.
                    if (ModifyOkClickValid(dataContext))
                    {
                        // Two lookups are needed because the product can be changed in the window:
                        // bUnitdata describes the line's existing product and modifiedBUnitdata
                        // the window's product. Each decides the barcode-type test for the line
                        // that carries that product.
                        MstBaseUnitData bUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(dataContext.Product.Id);
                        MstBaseUnitData modifiedBUnitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {
                            #region Barcode
                            // With a sold quantity, the current line keeps only that quantity. For
                            // example, CurrentRowSoldQty 3 sets the line's Qty to 3.
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                dataContext.Qty = editModifyUC._headerData.CurrentRowSoldQty;
                                // The serial trimming applies only when the product's barcode type
                                // is UNIQUE_BARCODE_BASED or CUSTOM and the line's IsUnique is 1.
                                if ((bUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UNIQUE_BARCODE_BASED)) && dataContext.IsUnique == 1) || (bUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.CUSTOM)) && dataContext.IsUnique == 1))
                                {
                                    // Serials not marked "Sold" are removed from the current line,
                                    // so it keeps only its sold serials. ToList takes a snapshot,
                                    // because removing from the collection while enumerating it
                                    // would throw. The comparison is exact and case-sensitive.
                                    List<RMAData> rm = dataContext.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    if (rm != null && rm.Count > 0)
                                    {
                                        foreach (var item in rm)
                                        {
                                            dataContext.RMADataSource.Remove(item);
                                        }
                                    }
                                }
                            }
                            #endregion
                            // A new line is added only when the window's Qty is above zero.
                            // Otherwise only the current line was adjusted, and the window closes
                            // below.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                PurchaseVouchersBodyData newRowData = new PurchaseVouchersBodyData(_viewModel);
                                // The new line is built from the window's data by reflection,
                                // copying each writable property by name.
                                var propertyInfos = newRowData.GetType().GetProperties();
                                if (propertyInfos != null)
                                {
                                    // LineInfo is saved before the copy and written back after it,
                                    // so the copy loop's setters cannot leave it with another
                                    // value. GetRowLineInfo later rebuilds it from the serials.
                                    string _LineInfo = editModifyUC._headerData.LineInfo;
                                    // Product is assigned directly before the loop, because the
                                    // loop excludes it.
                                    newRowData.Product = editModifyUC._headerData.Product;
                                    // Sorting by MetadataToken makes the setters run in the order
                                    // the properties are declared, instead of the unspecified
                                    // order GetProperties returns.
                                    List<System.Reflection.PropertyInfo> sortedList = propertyInfos.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (var item in sortedList)
                                    {
                                        // Product, ProductAlias, RMADataSource and RateConverter
                                        // are skipped; the serial list is deep-copied below. Each
                                        // other property is read from _headerData by the same
                                        // name, so the header's type must expose every such name,
                                        // or GetProperty returns null and the call throws.
                                        if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                            newRowData.GetType().GetProperty(item.Name).SetValue(newRowData, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                    }
                                    newRowData.LineInfo = _LineInfo;
                                }
                                // This test uses the window's product, because the new line
                                // carries that product.
                                if ((modifiedBUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.UNIQUE_BARCODE_BASED)) && editModifyUC._headerData.IsUnique == 1) || (modifiedBUnitdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.CUSTOM)) && editModifyUC._headerData.IsUnique == 1))
                                {
                                    // Sold serials are removed from the window's list before it is
                                    // copied, so they remain only on the current line and are not
                                    // duplicated on the new one.
                                    List<RMAData> rMAData = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    if (rMAData != null && rMAData.Count > 0)
                                    {
                                        foreach (var item in rMAData)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(item);
                                        }
                                    }
                                }
                                // The remaining serials are copied as new RMAData objects with the
                                // same seven fields used by cancel.
                                foreach (var item in editModifyUC._headerData.RMADataSource)
                                {
                                    RMAData rData = new RMAData();
                                    rData.SerialNo = item.SerialNo;
                                    rData.ValidAvailableQty = item.ValidAvailableQty;
                                    rData.PreviousQty = item.PreviousQty;
                                    rData.VoucherNo = item.VoucherNo;
                                    rData.Date = item.Date;
                                    rData.Details = item.Details;
                                    rData.AgainstTransId = item.AgainstTransId;
                                    newRowData.RMADataSource.Add(rData);
                                }

                                // LineInfo is rebuilt from the copied serials and replaces the
                                // value restored above.
                                GetRowLineInfo(newRowData);

                                // Both flags are cleared, so a later modify of the new line is
                                // treated as an ordinary edit and not as another split.
                                newRowData.AddNewRowInModify = 0;
                                newRowData.CurrentRowSoldQty = 0;
                                // Inserting at Count - 1 places the new line before the last item.
                                // With 5 items it goes in at index 4, and the former last item
                                // moves to index 5. The collection must hold at least one item, or
                                // the index is -1.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, newRowData);
                                // The grid's row headers are refreshed against the new item count.
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                                // RNo is renumbered because the insertion shifted the positions of
                                // the lines after it.
                                UpdateRowNos();
                            }
                            // The window closes before the grid-wide recalculation. Passing false
                            // makes that recalculation also shift available quantities by each
                            // serial's change.
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                        else
                        {
                            // In-place edit: the same ordered reflection copy writes the window's
                            // values onto the current line.
                            var propertyInfos = dataContext.GetType().GetProperties();
                            if (propertyInfos != null)
                            {
                                string _LineInfo = editModifyUC._headerData.LineInfo;
                                dataContext.Product = editModifyUC._headerData.Product;
                                List<System.Reflection.PropertyInfo> sortedList = propertyInfos.OrderBy(x => x.MetadataToken).ToList();
                                foreach (var item in sortedList)
                                {
                                    if (item.CanWrite && item.Name.ToString() != "Product" && item.Name.ToString() != "ProductAlias" && item.Name.ToString() != "RMADataSource" && item.Name.ToString() != "RateConverter")
                                        dataContext.GetType().GetProperty(item.Name).SetValue(dataContext, editModifyUC._headerData.GetType().GetProperty(item.Name).GetValue(editModifyUC._headerData, null), null);
                                }
                                dataContext.LineInfo = _LineInfo;
                            }


                            // The line's serials are replaced by the window's.
                            dataContext.RMADataSource.Clear();
                            foreach (var item in editModifyUC._headerData.RMADataSource)
                            {
                                RMAData rData = new RMAData();
                                rData.SerialNo = item.SerialNo;
                                rData.ValidAvailableQty = item.ValidAvailableQty;
                                rData.PreviousQty = item.PreviousQty;
                                rData.VoucherNo = item.VoucherNo;
                                rData.Date = item.Date;
                                rData.Details = item.Details;
                                rData.AgainstTransId = item.AgainstTransId;
                                dataContext.RMADataSource.Add(rData);
                            }

                            // The line's serial text is rebuilt from its new serial list.
                            GetRowLineInfo(dataContext);

                            editModifyUC.win.Close();
                            SetBarcodePreviousQty(false);
                        }
                    }
                    else
                    {
                        // Shown when ModifyOkClickValid fails; the window stays open for
                        // correction.
                        msh.MessageBox(MessageType.Information, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select product.");
                }
            }
        }

        /// <summary>
        /// Sets LineInfo to the line's serial numbers joined by ", ", with no trailing separator.
        /// The count test finds the last entry. For example, serials A, B and C give "A, B, C", and
        /// an empty list gives an empty string. A null line is left unchanged.
        /// </summary>
        private void GetRowLineInfo(PurchaseVouchersBodyData data)
        {
            if (data != null)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (var item in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + item.SerialNo;
                    }
                }
            }
        }

        /// <summary>
        /// For each serial on each line, PreviousQty becomes the serial's total quantity over every
        /// grid line that lists it, the line itself included. Each matching line adds
        /// GetRMAQty(IsUnique, Qty + FreeQty, Product) once per occurrence of the serial. With
        /// fromFirstTimeEdit false, the change is also applied to the available quantities.
        /// </summary>
        private void SetBarcodePreviousQty(bool fromFirstTimeEdit)
        {
            foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                foreach (RMAData rData in data.RMADataSource)
                {
                    // With the SM, garments or footwear option on, lines must also match on
                    // margin, MRP, purchase rate, sales rate, sale discount and expiry date, not
                    // just on product and serial.
                    if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                    {
                        // The old value is captured before it is overwritten, so the difference
                        // can be applied below.
                        decimal previousQty = default(decimal);
                        previousQty = rData.PreviousQty;
                        // Serials are compared after ToLower, so "ab1" and "AB1" count as the same
                        // serial. Expiry dates are compared by date only, ignoring the time.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.MarginPercentage.Equals(data.MarginPercentage) && x.MRP.Equals(data.MRP) && x.PRate.Equals(data.PRate) && x.SalesRate.Equals(data.SalesRate) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, (x.Qty + x.FreeQty), x.Product)));
                        if (!fromFirstTimeEdit)
                        {
                            // The change between new and old PreviousQty is added to three totals.
                            // For example, old 2 and new 5 add 3, taking ValidAvailableQty from 10
                            // to 13. The line's totals receive this change once for each of its
                            // serials.
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - previousQty;
                            data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty - previousQty;
                            data.PreviousQty = data.PreviousQty + rData.PreviousQty - previousQty;
                        }
                    }
                    else
                    {
                        decimal previousQty = default(decimal);
                        previousQty = rData.PreviousQty;
                        // Without those options, lines match on product id and case-insensitive
                        // serial only.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id) && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList() != null && x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Count > 0).Sum(x => x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, (x.Qty + x.FreeQty), x.Product)));
                        if (!fromFirstTimeEdit)
                        {
                            // Same difference update as the option branch above.
                            rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty - previousQty;
                            data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty - previousQty;
                            data.PreviousQty = data.PreviousQty + rData.PreviousQty - previousQty;
                        }
                    }
                }
            }
        }

        void UpdateRowNos()
        {
            int vno = 0;
            foreach (PurchaseVouchersBodyData data in _viewModel._bodyDataSource)
            {
                vno++;
                data.RNo = vno;
            }
        }
        #endregion
        #region btnAddProducts click...        
        /// <summary>
        /// Opens the product-details flow that fits the enabled option. Garments is checked first,
        /// so it wins when both garments and footwear are on. With neither on, the click does
        /// nothing.
        /// </summary>
        void btnAddProducts_Click(object sender, RoutedEventArgs e)
        {
            
            if (LoginUserOptions.EnableGarments)
            {
                // Garments tests IsMB, while the footwear branch tests IsMBProduct.
                if (_viewModel._productDetailsData.IsMB == 0)
                {
                    GenerateClickButtonProcessForRetail();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
            else if (LoginUserOptions.EnableFootwear)
            {
                if (_viewModel._productDetailsData.IsMBProduct == 0)
                {
                    ProductDetailsForFootWearWindow();
                }
                else
                {
                    GarmentsAndFootwearProductDetailsForMBProduct();
                }
            }
            
        }
        #endregion

        #region ComboBox ProductsGroup lost in DataGridRow..
        /// <summary>
        /// Runs only when constructorOpen is true and ProductComboBox.accoountWindowOpened is
        /// false. Otherwise the combo is neither focused nor filled.
        /// </summary>
        void comboProductsGroup_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if ((constructorOpen == true) && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<MstType> items = new List<MstType>();
                        // Starting items are fetched only when the row has no group selected. With
                        // a group already set, an empty list goes to ch together with the current
                        // selection and the cached group list.
                        if (dataContext.ProductsGroupMstType.Id == 0)
                        {
                            items = lh.GetTop50GroupList(MstTypeId.PURCHASE_VOUCHERS);
                        }
                        ch.GetProductsGroupListInGroupLoadedEvent(comboBox, dataContext.ProductsGroupMstType, _viewModel.ProductGroupList, items);
                    }
                }
            }
        }
        #endregion
        #region ComboBox ProductAlias lost in DataGridRow..
        /// <summary>
        /// Same guard and fetch rule as the group combo, applied to the alias.
        /// </summary>
        void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if ((constructorOpen == true) && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.ProductAlias.Id == 0)
                        {
                            items = lh.GetTop50MastersFromDataBase(MstTypeId.PURCHASE_VOUCHERS, MasterType.ProductAlias);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.ProductAlias, _viewModel.ProductAliasList, items);
                    }
                }
                // The KeyUp handler is attached whether or not the guard let the combo load, and
                // it is the same handler the product combo uses.
                comboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        #endregion
        #region ComboBox product_Loaded... 
        /// <summary>
        /// Chooses the product list source. When a group is selected and group-based filtering is
        /// enabled, the list is fetched by group id. Otherwise it is fetched unfiltered, but only
        /// when no product is chosen yet. In every other case ch gets an empty list.
        /// </summary>
        void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if ((constructorOpen == true) && !ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        // The group filter takes priority even when a product is already chosen on
                        // the line.
                        if (dataContext.ProductsGroupMstType.Id > 0 && LoginUserOptions.EnableProductGroupBasedProductFiltering)
                        {

                            // When DNIP is 1, both the grouped and the ungrouped queries use the
                            // ReturnAgainst master types instead of the plain product types.
                            if (_viewModel._headerData.DNIP == 1)
                                items = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.PURCHASE_VOUCHERS, MasterType.ReturnAgainstProductBasedOnGroup, dataContext.ProductsGroupMstType.Id.ToString());
                            else
                                items = lh.GetTop50MastersFromDataBaseBasedOnParentId(MstTypeId.PURCHASE_VOUCHERS, MasterType.ProductBasedOnGroup, dataContext.ProductsGroupMstType.Id.ToString());
                        }
                        else if (dataContext.Product.Id == 0)
                        {
                            if (_viewModel._headerData.DNIP == 1)
                                items = lh.GetTop50MastersFromDataBase(MstTypeId.PURCHASE_VOUCHERS, MasterType.ReturnAgainstProduct);
                            else
                                items = lh.GetTop50MastersFromDataBase(MstTypeId.PURCHASE_VOUCHERS, MasterType.Product);
                        }
                        // ch receives the row's current product, the cached product list and any
                        // fetched items.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.Product, _viewModel.ProductList, items);
                    }
                }
                // Attached after the guard, so it is added even when loading was skipped.
                comboBox.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        #endregion
        #region ComboBoxes (SM Related)
        /// <summary>
        /// Brand, SubType, Category, SubCategory, Type, Style
        /// </summary>
        void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            // Unlike the product combos, the SM attribute combos check only
            // ProductComboBox.accoountWindowOpened and do not require constructorOpen. Brand items
            // are fetched only when the row has no brand.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.Brand.Id == 0)
                        {
                            // The brand list is queried with MstTypeId.BRAND and
                            // MasterType.Product.
                            items = lh.GetTop50MastersFromDataBase(MstTypeId.BRAND, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.Brand, _viewModel.BrandList, items);
                    }
                }
            }
        }
        
        void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            // Same pattern for sub type. The items come through _viewModel.lh, whereas brand,
            // category and sub category use lh directly.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.SubType.Id == 0)
                        {
                            items = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.SUB_TYPE, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.SubType, _viewModel.SubTypeList, items);
                    }
                }
            }
        }
        void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            // Category combo: items are fetched only when the row's Category Id is 0, and the
            // cached CategoryList goes to ch.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.Category.Id == 0)
                        {
                            items = lh.GetTop50MastersFromDataBase(MstTypeId.CATEGORY, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.Category, _viewModel.CategoryList, items);
                    }
                }
            }
        }
        void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {

            // Sub category combo: items are fetched only when the row's SubCategory Id is 0.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.SubCategory.Id == 0)
                        {
                            items = lh.GetTop50MastersFromDataBase(MstTypeId.SUB_CATEGORY, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.SubCategory, _viewModel.SubCategoryList, items);
                    }
                }
            }
        }

        void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            // Type combo: items come through _viewModel.lh, and only when the row's Type Id is 0.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.Type.Id == 0)
                        {
                            items = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.TYPE, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.Type, _viewModel.TypeList, items);
                    }
                }
            }
        }


        void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            // Style combo: items come through _viewModel.lh, and only when the row's Style Id is
            // 0. The cached StyleList goes to ch.
            ComboBox comboBox = sender as ComboBox;
            if (comboBox != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    comboBox.Focus();
                    var dataContext = comboBox.DataContext as PurchaseVouchersBodyData;
                    if (dataContext != null)
                    {
                        List<CommonMstData> items = new List<CommonMstData>();
                        if (dataContext.Style.Id == 0)
                        {
                            items = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.STYLE, MasterType.Product);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(comboBox, dataContext.Style, _viewModel.StyleList, items);
                    }
                }
            }
        }
        #endregion
        #endregion
    }
}
