/*
 * Handles the OK button of the row editor for an opening-stock grid, and wires up the master-data
 * combo boxes in that grid's body rows. btnOk_Click reads the edited row from dgBody's current
 * cell and checks it with ModifyOkClickValid. It then either copies the editor's header data onto
 * that row, or, in add-new-row mode, splits the row: the current row keeps its sold part and a new
 * row built from the editor is inserted. After either path the editor window closes and
 * SetBarcodePreviousQty recomputes per-serial quantities across _viewModel._bodyDataSource, the
 * collection every method here reads or writes. The combo handlers repeat one pattern for Brand,
 * Category, SubCategory, Type, SubType and Style.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;

namespace RalbeFen.Transactions
{
    public partial class OpeningStockAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Nothing happens when the current cell's item is not a body row. A missing editor product
        /// only shows a warning and leaves the editor open. The validity check runs before any row
        /// is touched, so a failed check changes no data.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var editcellData = dgBody.CurrentCell.Item as OpeningStockAdvanceBodyData;
            if (editcellData != null)
            {
                if (editModifyUC._headerData != null && editModifyUC._headerData.Product != null)
                {
                    if (ModifyOkClickValid(editcellData))
                    {
                        var productBarcodeType = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editcellData.Product.Id);
                        var currentModifyProductType = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
                        // AddNewRowInModify of 1 splits the edited row: it keeps only what is
                        // already sold, and the editor's remaining quantity becomes a new row.
                        if (editModifyUC._headerData.AddNewRowInModify == 1)
                        {
                            // Example: a row of 5 with CurrentRowSoldQty 2 is left with Qty 2.
                            // When the barcode-type check passes and IsUnique is 1, only serial
                            // entries whose Status is "Sold" stay on this row.
                            if (editModifyUC._headerData.CurrentRowSoldQty > 0)
                            {
                                editcellData.Qty = editModifyUC._headerData.CurrentRowSoldQty;
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productBarcodeType.IsSerialNoProduct) && editcellData.IsUnique == 1)
                                {
                                    // The unsold entries are gathered with ToList first, because
                                    // removing items from the collection while enumerating it
                                    // directly would throw.
                                    var tempRMAList = editcellData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                    if (tempRMAList != null && tempRMAList.Count > 0)
                                    {
                                        foreach (var t in tempRMAList)
                                        {
                                            editcellData.RMADataSource.Remove(t);
                                        }
                                    }
                                }
                            }
                            // A new row is created only when the editor still holds a positive
                            // quantity. With Qty 0 the edited row is just trimmed and the editor
                            // closes.
                            if (editModifyUC._headerData.Qty > 0)
                            {
                                var newEditRowEd = new OpeningStockAdvanceBodyData(_viewModel);
                                var props = newEditRowEd.GetType().GetProperties();
                                if (props != null)
                                {
                                    var _lineInfo = editModifyUC._headerData.LineInfo;
                                    newEditRowEd.Product = editModifyUC._headerData.Product;
                                    newEditRowEd.LineInfo = _lineInfo;
                                    // Ordering by MetadataToken gives a stable copy order instead
                                    // of the unspecified order of GetProperties. Product is
                                    // skipped because it is assigned directly above, and
                                    // RMADataSource because the serials are rebuilt below as new
                                    // RMAData objects.
                                    var orderedProps = props.OrderBy(x => x.MetadataToken).ToList();
                                    foreach (var prop in orderedProps)
                                    {
                                        if (prop.CanWrite)
                                        {
                                            // Each copied name must also exist as a readable
                                            // property on the editor's header data; otherwise
                                            // GetProperty returns null and the call throws.
                                            if (prop.Name.ToString() != "Product" && prop.Name.ToString() != "RMADataSource")
                                                newEditRowEd.GetType().GetProperty(prop.Name).SetValue(newEditRowEd, editModifyUC._headerData.GetType().GetProperty(prop.Name).GetValue(editModifyUC._headerData));
                                        }
                                    }
                                }
                                // Sold serials stay with the original row, so they are removed
                                // from the editor's own list before the rest are copied into the
                                // new row. Note that this changes the editor's collection itself.
                                if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(productBarcodeType.IsSerialNoProduct) && editModifyUC._headerData.IsUnique == 1)
                                {
                                    var tempRMAList = editModifyUC._headerData.RMADataSource.Where(x => x.Status == "Sold").ToList();
                                    if (tempRMAList != null && tempRMAList.Count > 0)
                                    {
                                        foreach (var t in tempRMAList)
                                        {
                                            editModifyUC._headerData.RMADataSource.Remove(t);
                                        }
                                    }
                                }
                                // Only SerialNo, ValidAvailableQty and PreviousQty are carried
                                // over; any other RMAData fields, Status included, start at their
                                // defaults on the new entries.
                                foreach (var rmaData in editModifyUC._headerData.RMADataSource)
                                {
                                    var data = new RMAData();
                                    data.SerialNo = rmaData.SerialNo;
                                    data.ValidAvailableQty = rmaData.ValidAvailableQty;
                                    data.PreviousQty = rmaData.PreviousQty;
                                    newEditRowEd.RMADataSource.Add(data);
                                }
                                GetRowLineInfo(newEditRowEd);
                                // The reflection copy brought over the editor's split flag and
                                // sold quantity, so both are reset to 0 on the new row.
                                newEditRowEd.AddNewRowInModify = 0;
                                newEditRowEd.CurrentRowSoldQty = 0;
                                // Inserting at Count - 1 places the new row just above the last
                                // row of the collection. The collection must hold at least one
                                // row, because index -1 would throw.
                                _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.Count - 1, newEditRowEd);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                // Renumbering is needed because every row from the insert position
                                // down shifts by one place.
                                UpdateRowNos();
                            }
                            editModifyUC.win.Close();
                            // Runs only after the rows have changed, so the per-serial totals
                            // reflect both halves of the split.
                            SetBarcodePreviousQty();
                        }
                        else
                        {
                            // Plain edit: the editor's values overwrite the current row in place,
                            // using the same ordered reflection copy and the same skipped names as
                            // the split path.
                            var props = editcellData.GetType().GetProperties();
                            if (props != null)
                            {
                                var _lineInfo = editModifyUC._headerData.LineInfo;
                                editcellData.Product = editModifyUC._headerData.Product;
                                editcellData.LineInfo = _lineInfo;
                                var orderedProps = props.OrderBy(x => x.MetadataToken).ToList();
                                foreach (var prop in orderedProps)
                                {
                                    if (prop.CanWrite)
                                    {
                                        if (prop.Name.ToString() != "Product" && prop.Name.ToString() != "RMADataSource")
                                            editcellData.GetType().GetProperty(prop.Name).SetValue(editcellData, editModifyUC._headerData.GetType().GetProperty(prop.Name).GetValue(editModifyUC._headerData));
                                    }
                                }
                            }
                            // The editor's serials replace the row's existing collection as new
                            // RMAData objects.
                            var editorRMAList = editModifyUC._headerData.RMADataSource.ToList();
                            // The editor's list is snapshotted before Clear, so the copy still
                            // works even if both rows refer to the same collection.
                            editcellData.RMADataSource.Clear();
                            foreach (var rmaData in editorRMAList)
                            {
                                var data = new RMAData();
                                data.SerialNo = rmaData.SerialNo;
                                data.ValidAvailableQty = rmaData.ValidAvailableQty;
                                data.PreviousQty = rmaData.PreviousQty;
                                editcellData.RMADataSource.Add(data);
                            }
                            // Called only once both the copied values and the rebuilt serials are
                            // in place on the row.
                            GetRowLineInfo(editcellData);
                            editModifyUC.win.Close();
                            SetBarcodePreviousQty();
                        }
                    }
                    else
                    {
                        msh.MessageBox(LandevelEnums.MessageType.Warning, "Qty or Total no of serial nos are not valid.Please provide correct data based on product barcode type.");
                    }
                }
                else
                {
                    msh.MessageBox(LandevelEnums.MessageType.Warning, "Please select product.");
                }
            }
        }

        /// <summary>
        /// Numbers the rows 1 to n in collection order, ignoring any earlier RNo values. For
        /// example, after an insert at index 1 of three rows, the new row gets 2 and the row below
        /// it moves to 3.
        /// </summary>
        private void UpdateRowNos()
        {
            var rNo = 0;
            foreach (var t in _viewModel._bodyDataSource)
            {
                rNo += 1;
                t.RNo = rNo;
            }
        }

        /// <summary>
        /// Returns true when the editor's quantity and serial entries fit the editor product's
        /// barcode type. The decision reads only the editor's product type and its own
        /// RMADataSource, never the grid row's serials.
        /// </summary>
        private bool ModifyOkClickValid(OpeningStockAdvanceBodyData data)
        {
            var productBarcodeType = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
            var currentModifyProductType = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(editModifyUC._headerData.Product.Id);
            // In add-new-row mode a zero or negative Qty passes, since only the sold-part trimming
            // then applies. In plain edit mode the same input falls through to false.
            if (editModifyUC._headerData.AddNewRowInModify == 1)
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    // BarcodeQty products pass on quantity alone, with no serial entries required.
                    if (currentModifyProductType != null && currentModifyProductType.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BarcodeQty)))
                        return true;
                    // Every other barcode type needs at least one serial entry; an empty list
                    // reaches the final return false.
                    if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (currentModifyProductType.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Manual)))
                        {
                            if (editModifyUC._headerData.IsUnique == 1)
                            {
                                // Example: Qty 2 with serials A (Sold), B and C gives two unsold
                                // entries and passes, while Qty 3 fails. Sold entries are excluded
                                // because the split leaves them on the original row.
                                var tempRMA = editModifyUC._headerData.RMADataSource.Where(x => x.Status != "Sold").ToList();
                                if (tempRMA != null && editModifyUC._headerData.Qty == tempRMA.Count())
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                // Manual products without unique serials, and non-Manual types
                                // that reach here, pass once a serial entry exists.
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (editModifyUC._headerData.Qty > 0)
                {
                    if (currentModifyProductType.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.BarcodeQty)))
                        return true;
                    if (editModifyUC._headerData.RMADataSource.Count > 0)
                    {
                        if (currentModifyProductType.IsSerialNoProduct.Equals(Convert.ToInt32(PrivoLia.BarcodeTypeId.Manual)))
                        {
                            if (editModifyUC._headerData.IsUnique == 1)
                            {
                                // In plain edit mode every serial counts, sold or not, so Qty must
                                // equal the full list length; with Qty 2 and serials A (Sold), B
                                // and C the check fails.
                                if (editModifyUC._headerData.RMADataSource != null && editModifyUC._headerData.Qty == editModifyUC._headerData.RMADataSource.Count())
                                {
                                    return true;
                                }
                            }
                            else
                            {
                                return true;
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sets each serial's PreviousQty to the total quantity that matching rows hold for that
        /// serial, then shifts the serial's ValidAvailableQty and the row's ValidAvailableQty and
        /// PreviousQty by the change. Only the difference from the old value is applied, so a
        /// second call on unchanged rows computes the same totals and adds zero.
        /// </summary>
        private void SetBarcodePreviousQty()
        {
            foreach (var data in _viewModel._bodyDataSource)
            {
                // With any of these options on, rows match only when Product, MarginPercentage,
                // MRP, PRate, SalesRate, SaleDiscPercentage and the date part of ExpiryDate all
                // agree; otherwise product alone decides.
                if (LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear)
                {
                    foreach (var rData in data.RMADataSource)
                    {
                        var tempPrevQty = new decimal();
                        tempPrevQty = rData.PreviousQty;
                        // Serials compare case-insensitively through ToLower, and a row holding
                        // the serial twice adds GetRMAQty once per matching entry. GetRMAQty is
                        // passed the matching row's IsUnique, Qty and Product, not PreviousQty.
                        // Every row's Product and each SerialNo must be non-null here.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x =>
                                                x.Product.Id.Equals(data.Product.Id) &&
                                                x.MarginPercentage.Equals(data.MarginPercentage) &&
                                                x.MRP.Equals(data.MRP) &&
                                                x.PRate.Equals(data.PRate) &&
                                                x.SalesRate.Equals(data.SalesRate) &&
                                                x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) &&
                                                x.ExpiryDate.Date.Equals(data.ExpiryDate.Date) &&
                                                x.RMADataSource.ToList().Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())) != null ?
                                                    x.RMADataSource.ToList().Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).Count() > 0 : false).Sum(x =>
                                x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                        // Example: old PreviousQty 1 and new total 3 give a change of +2. A serial
                        // ValidAvailableQty of 4 then becomes 6, and the row's ValidAvailableQty
                        // and PreviousQty each rise by 2.
                        rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty -
                                                       tempPrevQty;
                        data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty -
                                                 tempPrevQty;
                        data.PreviousQty = data.PreviousQty + rData.PreviousQty -
                                           tempPrevQty;
                    }
                }
                else
                {
                    foreach (var rData in data.RMADataSource)
                    {
                        var tempPrevQty = new decimal();
                        tempPrevQty = rData.PreviousQty;
                        // Same total as above, but matched on product alone, so rows of one
                        // product at different rates or expiry dates share a serial's total.
                        rData.PreviousQty = _viewModel._bodyDataSource.Where(x =>
                                                x.Product.Id.Equals(data.Product.Id) && x.RMADataSource.ToList().Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())) != null ?
                                                x.RMADataSource.ToList().Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).Count() > 0 : false).Sum(x =>
                                x.RMADataSource.Where(y => y.SerialNo.ToLower().Equals(rData.SerialNo.ToLower())).ToList().Sum(y => _viewModel.GetRMAQty(x.IsUnique, x.Qty, x.Product)));
                        // Applies the same delta as the option branch: the new total minus the
                        // serial's previous value, added to all three quantities.
                        rData.ValidAvailableQty = rData.ValidAvailableQty + rData.PreviousQty -
                                                   tempPrevQty;
                        data.ValidAvailableQty = data.ValidAvailableQty + rData.PreviousQty -
                                             tempPrevQty;
                        data.PreviousQty = data.PreviousQty + rData.PreviousQty -
                                           tempPrevQty;
                    }
                }
            }
        }

        #region BodyData ComboBox event

        #region Brand

        /// <summary>
        /// While ProductComboBox.accoountWindowOpened is set, the combo is neither focused nor
        /// filled. Otherwise a row with no brand chosen (Id 0) gets a starting list from
        /// GetTop50MastersFromDataBase. A row that already has a brand passes an empty list
        /// instead, and both cases go on with the row's current Brand and the view model's
        /// BrandList.
        /// </summary>
        private void crBrand_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.Brand.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Brand);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Brand, _viewModel.BrandList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Typed text is forwarded with the Brand master type and BrandList; each of the other five
        /// masters has the same pair of handlers with its own type and list.
        /// </summary>
        private void dgComboBrand_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Brand, sender as ComboBox, e, _viewModel.BrandList);
        }

        /// <summary>
        /// Key presses take the same route as typed text, using the Brand type and BrandList.
        /// </summary>
        private void dgComboBrand_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.Brand, sender as ComboBox, e, _viewModel.BrandList);
        }

        #endregion

        #region Category

        /// <summary>
        /// Same steps as the Brand load handler, for Category: the database list is fetched only
        /// when the row's Category Id is 0, and the helper gets CategoryList.
        /// </summary>
        private void dgComboCategory_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.Category.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Category);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Category, _viewModel.CategoryList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards typed text with the Category type and CategoryList.
        /// </summary>
        private void dgComboCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList);
        }

        /// <summary>
        /// Forwards key presses with the Category type and CategoryList.
        /// </summary>
        private void dgComboCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.Category, sender as ComboBox, e, _viewModel.CategoryList);
        }

        #endregion

        #region SubCategory

        /// <summary>
        /// Same load steps for SubCategory, fetching a starting list only when the row's
        /// SubCategory Id is 0.
        /// </summary>
        private void dgComboSubCategory_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.SubCategory.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.SubCategory);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.SubCategory, _viewModel.SubCategoryList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards typed text with the SubCategory type and SubCategoryList.
        /// </summary>
        private void dgComboSubCategory_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList);
        }

        /// <summary>
        /// Forwards key presses with the SubCategory type and SubCategoryList.
        /// </summary>
        private void dgComboSubCategory_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.SubCategory, sender as ComboBox, e, _viewModel.SubCategoryList);
        }

        #endregion

        #region Type

        /// <summary>
        /// Same load steps for Type, fetching a starting list only when the row's Type Id is 0.
        /// </summary>
        private void dgComboType_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.Type.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Type);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Type, _viewModel.TypeList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards typed text with the Type master type and TypeList.
        /// </summary>
        private void dgComboType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList);
        }

        /// <summary>
        /// Forwards key presses with the Type master type and TypeList.
        /// </summary>
        private void dgComboType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.Type, sender as ComboBox, e, _viewModel.TypeList);
        }

        #endregion

        #region SubType

        /// <summary>
        /// Same load steps for SubType, fetching a starting list only when the row's SubType Id is
        /// 0.
        /// </summary>
        private void dgComboSubType_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.SubType.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.SubType);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.SubType, _viewModel.SubTypeList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards typed text with the SubType type and SubTypeList.
        /// </summary>
        private void dgComboSubType_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList);
        }

        /// <summary>
        /// Forwards key presses with the SubType type and SubTypeList.
        /// </summary>
        private void dgComboSubType_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.SubType, sender as ComboBox, e, _viewModel.SubTypeList);
        }

        #endregion

        #region Style

        /// <summary>
        /// Same load steps for Style, fetching a starting list only when the row's Style Id is 0.
        /// </summary>
        private void dgComboStyle_Loaded(object sender, RoutedEventArgs e)
        {
            var combo = sender as ComboBox;
            if (combo != null)
            {
                if (!ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    var data = combo.DataContext as OpeningStockAdvanceBodyData;
                    if (data != null)
                    {
                        var lstMstData = new List<CommonMstData>();
                        if (data.Style.Id == 0)
                        {
                            lstMstData = _viewModel.lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Style);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Style, _viewModel.StyleList, lstMstData);
                    }
                }
            }
        }

        /// <summary>
        /// Forwards typed text with the Style type and StyleList.
        /// </summary>
        private void dgComboStyle_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList);
        }

        /// <summary>
        /// Forwards key presses with the Style type and StyleList.
        /// </summary>
        private void dgComboStyle_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboProduct_PreviewKeyDown(LandevelEnums.MstTypeId.Style, sender as ComboBox, e, _viewModel.StyleList);
        }

        #endregion

        #endregion
    }
}
