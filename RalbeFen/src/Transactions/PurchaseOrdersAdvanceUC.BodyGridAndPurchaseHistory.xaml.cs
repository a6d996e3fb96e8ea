/*
 * Manages the body grid of a purchase voucher screen and the lookups around it. It loads supplier
 * bill adjustments from a stored procedure and copies header defaults (consignment no, VAT ratios,
 * rack, style no) into product rows. It validates rows before a blank row is appended, deletes or
 * inserts rows with sold-stock and barcode checks, fills the product combo according to header
 * flags and product groups, keeps footer columns aligned with the body, and opens a purchase
 * history dialog. All handlers share `_viewModel._headerData` and `_viewModel._bodyDataSource` and
 * the grid's `SelectionUnit`. Clicking a row number sets the grid to full-row selection, which the
 * Delete key path relies on, and the delete paths set it back to cell selection.
 */
using DevExpress.Xpf.Grid;
using PrivoLia;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseOrdersAdvanceUC.xaml
    /// </summary>
    public partial class PurchaseOrdersAdvanceUC : UserControl, ITransaction
    {
        /// <summary>
        /// Runs the bills-adjustments stored procedure with the given filter XML, turns each child
        /// element of the result into a record through the view model, and keeps only records whose
        /// Balance is not zero. A null filter or an empty result gives an empty collection, never
        /// null. Example: three elements with balances 500, 0 and -120 give a list of two, and the
        /// negative balance is kept.
        /// </summary>
        private ObservableCollection<BillsAdjustmentsData> GetBillsAdjustmentsDataList(XElement filterXEle)
        {
            ObservableCollection<BillsAdjustmentsData> BillsAdjustmentsDataList = new ObservableCollection<BillsAdjustmentsData>();

            if (filterXEle != null)
            {
                // The filter XML is passed as is, and TransType.Select sets the mode of the call.
                string result = dch.GetResultFromDataBase(Convert.ToString(SPName.spGetSuppliersBillsAdjustmentsForPVouchers), filterXEle, Convert.ToString(TransType.Select));

                if (!string.IsNullOrEmpty(result))
                {
                    // XElement.Parse throws on text that is not well-formed XML, and nothing here
                    // catches it.
                    XElement resultXML = XElement.Parse(result);

                    foreach (XElement xEle in resultXML.Elements())
                    {
                        BillsAdjustmentsData billsAdjustments = _viewModel.GetBillsAdjustmentsData(xEle);
                        if (billsAdjustments.Balance != 0)
                        {
                            BillsAdjustmentsDataList.Add(billsAdjustments);
                        }
                    }
                }
            }

            return BillsAdjustmentsDataList;
        }

        private void btnConsignmentNoFill_Click(object sender, RoutedEventArgs e)
        {
            // The negated AND is true when any one of consignment no, the two ratios or a rack
            // with a positive Id is set on the header. A non-empty StyleNo passes as well.
            // Example: empty consignment, both ratios 0, null rack and StyleNo "S1" pass, and only
            // the style-no pass below changes any rows.
            if (!(string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo) &&
                _viewModel._headerData.RatioWithVAT <= 0 &&
                _viewModel._headerData.RatioWithoutVAT <= 0 &&
                (_viewModel._headerData.Rack == null || _viewModel._headerData.Rack.Id <= 0)) ||
                !string.IsNullOrEmpty(_viewModel._headerData.StyleNo))
            {
                if (_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
                {
                    // Each query changes rows inside Select, and ToList forces the deferred Select
                    // to run. Only rows with a product are touched, and a value a row already has
                    // is never overwritten.
                    var GetAllRows = _viewModel._bodyDataSource
                                     .Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.ConsignmentNo) && !string.IsNullOrEmpty(_viewModel._headerData.ConsignmentNo))
                                     .Select(x =>
                                     {
                                         x.ConsignmentNo = _viewModel._headerData.ConsignmentNo;
                                         return x;
                                     }).ToList();

                    var GetAllRows1 = _viewModel._bodyDataSource
                                     .Where(x => x.Product.Id > 0 && x.RatioWithVAT == 0 && _viewModel._headerData.RatioWithVAT > 0)
                                     .Select(x =>
                                     {
                                         // Only rows whose RatioWithVAT is still 0 get the header
                                         // ratio. A header ratio of 0 or below leaves every row as
                                         // it is.
                                         x.EditRatioWithVAT = _viewModel._headerData.RatioWithVAT;
                                         return x;
                                     }).ToList();

                    var GetAllRows2 = _viewModel._bodyDataSource
                                     .Where(x => x.Product.Id > 0 && x.RatioWithoutVAT == 0 && _viewModel._headerData.RatioWithoutVAT > 0)
                                     .Select(x =>
                                     {
                                         x.EditRatioWithoutVAT = _viewModel._headerData.RatioWithoutVAT;
                                         return x;
                                     }).ToList();

                    // The header rack must be non-null with a positive Id. Body rows whose rack Id
                    // is 0 take the header Rack.
                    var GetAllRows3 = _viewModel._bodyDataSource
                                     .Where(x => x.Product.Id > 0 && x.Rack.Id == 0 && _viewModel._headerData.Rack != null && _viewModel._headerData.Rack.Id > 0)
                                     .Select(x =>
                                     {
                                         x.Rack = _viewModel._headerData.Rack;
                                         return x;
                                     }).ToList();

                    var GetAllRows4 = _viewModel._bodyDataSource
                                     .Where(x => x.Product.Id > 0 && string.IsNullOrEmpty(x.StyleNo) && !string.IsNullOrEmpty(_viewModel._headerData.StyleNo))
                                     .Select(x =>
                                     {
                                         x.StyleNo = _viewModel._headerData.StyleNo;
                                         return x;
                                     }).ToList();
                }
            }
            else
            {
                // Shown when the header has none of the five values to copy.
                msh.MessageBox(MessageType.Information, "Please enter Consignment No / Ratio With VAT / Ratio WithOut VAT / Rack / Style No");
            }
        }

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Delete works on a whole row only in full-row mode, which a click on the row number
            // sets. Otherwise the key goes to the cell helper.
            if (e.Key == Key.Delete)
            {
                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    DataGridCellInfo dataGridCellInfo = dgBody.CurrentCell;

                    // In edit mode with RMA or the no-negative-stock option, deletion goes through
                    // miDelete_Click so its sold-quantity checks apply.
                    if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                    {
                        miDelete_Click(sender, e);
                    }
                    else if (_viewModel._bodyDataSource.Count > 1)
                    {
                        // Reached only with more than one row, so the grid always keeps at least
                        // one row.
                        PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                        if (msh.MessageBox(MessageType.Confirmation, @"Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(purchaseVouchersBodyData);
                            // Row headers are renumbered after the removal, then the footer totals
                            // are recomputed from the remaining rows.
                            DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                            _viewModel.UpdateFooterData();
                            msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                        }
                    }

                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                    dgBody.Focus();
                }
                else
                {
                    PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    // In cell mode the key event is handed to the shared helper instead of
                    // deleting a row.
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            // Runs after every key, so any key press returns the grid to cell selection and a
            // later Delete does not remove a row.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers show a 1-based position: the row at index 0 gets "1". Headers are only
            // set as rows load, so the deletion and insertion paths call the refresh helper.
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// Recomputes the footer first. If every row passes CanAddNewRow, it appends a row seeded
        /// with header master values and, when an event is given, moves focus to that row's first
        /// cell. A null event skips the focus step. The duplicate-product check runs again at the
        /// end whether or not a row was added.
        /// </summary>
        private void dgBodyRowEditEndingProcess(DataGrid dg, DataGridRowEditEndingEventArgs e)
        {
            _viewModel.UpdateFooterData();
            if (CanAddNewRow())
            {
                _viewModel.AddNewRowToTheDataGridWithHeaderMstValues();
                if (e != null)
                    DataGridHelper.DataGridRowEditEnding_SettingFocusToTheFirstCellOfTheNewRow(dg, e);
            }

            _viewModel.DoNotAllowDuplicateProducts();
        }

        /// <summary>
        /// Scans every row and returns false at the first one that has no product or no quantity.
        /// IsFQ 0 rows need Qty &gt; 0 and IsFQ 1 rows need FreeQty &gt; 0. With RMA on, barcode
        /// rows must also carry the right number of RMA entries. An empty source returns false
        /// because the flag starts false. Example: (IsFQ 0, product 10, Qty 5) then (IsFQ 1,
        /// product 11, FreeQty 0) fails on the second row and returns false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool rowValidationStatus = false;

            foreach (PurchaseVouchersBodyData purchaseVouchersBodyData in _viewModel._bodyDataSource)
            {
                // && binds tighter than ||, so this reads as two separate alternatives: a
                // paid-quantity row or a free-quantity row.
                if (purchaseVouchersBodyData.IsFQ == 0 && purchaseVouchersBodyData.Product.Id > 0 && purchaseVouchersBodyData.Qty > 0 ||
                    purchaseVouchersBodyData.IsFQ == 1 && purchaseVouchersBodyData.Product.Id > 0 && purchaseVouchersBodyData.FreeQty > 0)
                {
                    MasterPropertiesHelper mph = new MasterPropertiesHelper();
                    // Base-unit data for the row's product is loaded here, once per row.
                    MstBaseUnitData mstBaseUnitData = mph.GetMstBaseUnitDataByGivenId(purchaseVouchersBodyData.Product.Id);
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && purchaseVouchersBodyData.ManualBarcode.Equals(1))
                        {
                            // For a unique barcode, each unit needs its own RMA entry. Qty 3 with
                            // FreeQty 1 needs exactly 4 entries, and 3 or 5 fail.
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && purchaseVouchersBodyData.IsUnique.Equals(1))
                            {
                                if (purchaseVouchersBodyData.Qty + purchaseVouchersBodyData.FreeQty == purchaseVouchersBodyData.RMADataSource.Count)
                                {
                                    rowValidationStatus = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // A manual barcode that is not unique must have exactly one RMA
                                // entry covering the whole quantity.
                                if (purchaseVouchersBodyData.RMADataSource.Count == 1)
                                {
                                    rowValidationStatus = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // A serial-number product without a manual barcode is refused here.
                            if (mstBaseUnitData.IsSerialNoProduct.Equals((long)Convert.ToInt32(BarcodeTypeId.SerialNumber)) && purchaseVouchersBodyData.ManualBarcode.Equals(0))
                            {
                                return false;
                            }
                            rowValidationStatus = true;
                        }
                    }
                    else
                    {
                        rowValidationStatus = true;
                    }
                }
                else
                {
                    return false;
                }
            }

            // Only when every row passed does the duplicate-product check decide the final result.
            if (rowValidationStatus)
                rowValidationStatus = _viewModel.DoNotAllowDuplicateProducts();

            return rowValidationStatus;
        }

        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Switches to full-row selection and selects the clicked row, so the Delete key and
            // the context menu then act on the whole row.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;

            dgBody.SelectedItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
        }

        /// <summary>
        /// Deletes the current row if more than one row remains. In edit mode with RMA or the
        /// no-negative-stock option, a row is refused when some of its stock is already used. That
        /// is when ValidAvailableQty is below PreviousQty, checked first per barcode under RMA. In
        /// every other case only a confirmation is asked for.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dataGridCellInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (purchaseVouchersBodyData != null && purchaseVouchersBodyData.RMADataSource != null)
                        {
                            foreach (RMAData rmaData in purchaseVouchersBodyData.RMADataSource)
                            {
                                // A barcode whose available quantity has fallen below its previous
                                // quantity has been partly sold. The row is blocked when the
                                // quantity it would take back is more than what is left. Example:
                                // PreviousQty 10, ValidAvailableQty 6 and an RMA quantity of 8
                                // give 8 > 6, so the row is blocked.
                                if (rmaData.PreviousQty > rmaData.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(purchaseVouchersBodyData.IsUnique, purchaseVouchersBodyData.Qty, purchaseVouchersBodyData.Product) > rmaData.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Information, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }
                            }

                            // PreviousQty minus ValidAvailableQty is the quantity already sold;
                            // the row can go only when none is sold.
                            if (purchaseVouchersBodyData.ValidAvailableQty >= purchaseVouchersBodyData.PreviousQty)
                            {
                                if (msh.MessageBox(MessageType.Confirmation, @"Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    _viewModel._bodyDataSource.Remove(purchaseVouchersBodyData);
                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    _viewModel.UpdateFooterData();
                                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                            }
                        }
                        // Runs after the RMA branch whether the row was deleted, refused or had no
                        // RMA data.
                        SetBarcodePreviousQty(false);
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // Example: PreviousQty 5 with ValidAvailableQty 5 may be deleted, but with
                        // 4 one unit is already sold and the row is refused.
                        if (purchaseVouchersBodyData.ValidAvailableQty >= purchaseVouchersBodyData.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Confirmation, @"Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(purchaseVouchersBodyData);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }
                }
                else
                {
                    // Outside edit mode, or with neither stock option set, deletion needs only the
                    // user's confirmation.
                    PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if (msh.MessageBox(MessageType.Confirmation, @"Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(purchaseVouchersBodyData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    }
                }
            }
            // Resets to cell selection even when nothing was deleted, for example when only one
            // row exists.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row above the current one, but only when more than one row exists and
        /// the current item is in the source. The new row takes the contra account (reloaded from
        /// the database by the header's Id), the executive and the location from the header.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo dataGridCellInfo = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                if (_viewModel._bodyDataSource.Contains(purchaseVouchersBodyData) && msh.MessageBox(MessageType.Confirmation, @"Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    PurchaseVouchersBodyData newPurchaseVouchersBodyData = new PurchaseVouchersBodyData(_viewModel);

                    newPurchaseVouchersBodyData.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    newPurchaseVouchersBodyData.Executive = _viewModel._headerData.Executive;
                    newPurchaseVouchersBodyData.Location = _viewModel._headerData.Location;

                    // Inserting at the current row's index pushes that row down. If the current
                    // row is at index 2, the new row takes index 2 and the old row moves to 3.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(purchaseVouchersBodyData), newPurchaseVouchersBodyData);
                    // Passes the new count to the same header-refresh helper used after deletion,
                    // so row numbers after the insertion point move up by one.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);

                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Runs as each product combo loads. It acts only while constructorOpen is set and no
        /// account window is open. For a row with no product yet it chooses a list by header flags:
        /// DNIP first, then NonInventory, then ordinary purchase products. With group ids it loads
        /// products by parent group using the "%" pattern, and without them it loads a top-50 list.
        /// A row that already has a product passes an empty list to the helper.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<long> productGroupIdList = GetBodyProductParentIdList();

            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();

                    PurchaseVouchersBodyData purchaseVouchersBodyData = cb.DataContext as PurchaseVouchersBodyData;
                    if (purchaseVouchersBodyData != null)
                    {
                        List<CommonMstData> DGProductsList = new List<CommonMstData>();
                        if (purchaseVouchersBodyData.Product.Id == 0)
                        {
                            // DNIP is checked first, so it wins when both DNIP and NonInventory
                            // are 1.
                            if (_viewModel._headerData.DNIP == 1)
                            {
                                if (productGroupIdList != null && productGroupIdList.Count > 0)
                                {
                                    List<int> typeId = new List<int>();
                                    typeId.Add(Convert.ToInt32(MstTypeId.Product));
                                    DGProductsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(typeId, MasterType.ProductWithStockAndLlProduct, "%", productGroupIdList);
                                }
                                else
                                {
                                    DGProductsList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.ProductWithStockAndMills);
                                }
                            }
                            else if (_viewModel._headerData.NonInventory == 1)
                            {
                                if (productGroupIdList != null && productGroupIdList.Count > 0)
                                {
                                    List<int> typeId = new List<int>();
                                    typeId.Add(Convert.ToInt32(MstTypeId.Product));
                                    DGProductsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(typeId, MasterType.ProductWithNonStockAndLLProduct, "%", productGroupIdList);
                                }
                                else
                                    DGProductsList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.ProductWithNonStockAndMills);
                            }
                            else
                            {
                                if (productGroupIdList != null && productGroupIdList.Count > 0)
                                {
                                    List<int> typeId = new List<int>();
                                    typeId.Add(Convert.ToInt32(MstTypeId.Product));
                                    DGProductsList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(typeId, MasterType.PurchaseProduct, "%", productGroupIdList);
                                }
                                else
                                    DGProductsList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.ProductData);
                            }
                        }

                        // The helper gets the row's current product, the view model's ProductList
                        // and the list fetched above, which is empty when the row already has a
                        // product.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, purchaseVouchersBodyData.Product, _viewModel.ProductList, DGProductsList);
                    }
                }
                cb.KeyUp += comboProduct_KeyUp;
            }
        }

        /// <summary>
        /// Splits the comma-separated GroupId of dgtmpProduct into numbers: "4,17" gives [4, 17].
        /// Null or empty text gives an empty list, never null. Any part that is not a number, such
        /// as the empty part left by a trailing comma, makes Convert.ToInt64 throw.
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            List<long> productGroupIdList = new List<long>();
            if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                var productgroupidarr = dgtmpProduct.GroupId.Split(',');
                if (productgroupidarr != null && productgroupidarr.Count() > 0)
                {
                    foreach (string productgroupid in productgroupidarr)
                    {
                        productGroupIdList.Add(Convert.ToInt64(productgroupid));
                    }
                }
            }

            return productGroupIdList;
        }

        /// <summary>
        /// Makes the same three-way choice as comboProduct_Loaded for type-ahead filtering. The
        /// group-id branches pass the group ids, and the others pass ProductList. Keep both methods
        /// in step when the product rules change.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> productGroupIdList = GetBodyProductParentIdList();

            if (_viewModel._headerData.DNIP == 1)
            {
                if (productGroupIdList != null && productGroupIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.ProductWithStockAndLlProduct, productGroupIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.ProductWithStockAndMills);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (productGroupIdList != null && productGroupIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.ProductWithNonStockAndLLProduct, productGroupIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.ProductWithNonStockAndMills);
            }
            else
            {
                if (productGroupIdList != null && productGroupIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, MasterType.PurchaseProduct, productGroupIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Product, sender as ComboBox, e, _viewModel.ProductList, MasterType.ProductData);
            }
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            ComboBox cb = (sender as ComboBox);
            int tabIndex = (sender as ComboBox).TabIndex;
        }

        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Finds the session menu item whose MenuItemId equals the combo's TypeId and opens that
        /// screen in the main window panel. It then disables the minimize container and records the
        /// TypeId in the static ProductComboBox.typeIdOfComboBox. A TypeId of 0 or below does
        /// nothing, and a null main window skips the opening step.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {
                // Indexing [0] throws when no menu item matches the TypeId.
                FusilMenuItemData fusilMenuItemData = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(customCombo.TypeId)).ToList()[0];

                MainWindowPanelHelper mph = new MainWindowPanelHelper();
                MainWindowPanel mw = mph.GetMainWindow();
                if (mw != null)
                {
                    mph.AssignScreenToContentPanel(mw, fusilMenuItemData.MenuItemId);
                    mw.MinimizeContainer.IsEnabled = false;
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }
            }
        }

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Stores the dragged column's old position so the footer column at that position can
            // be moved to match.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// WPF raises this event for every column whose index shifts, neighbours included. Only the
        /// first event after a drag, while currentDisplayIndex is still set, moves the footer
        /// column. Resetting the index to -1 makes the later events do nothing, and the flag set
        /// just above is cleared again before the call returns.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (StopDisplayIndexChanging != true)
            {
                if (currentDisplayIndex > -1)
                {
                    ChangingDisplayIndex(e.Column.DisplayIndex);
                    StopDisplayIndexChanging = true;
                    currentDisplayIndex = -1;
                }
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Moves the footer column at the body column's old index to the new index. Example: a
            // drag from 3 to 1 moves footer column 3 to position 1.
            DataGridColumn tempColumn = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            tempColumn.DisplayIndex = newDisplayIndex;
        }

        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            GetPurchaseHistoryData();
        }

        /// <summary>
        /// Needs branch, party and location to be non-null and positive branch and party Ids, plus
        /// a current row with a product. It sends the menu item, branch, account (the party) and
        /// product to the last-supplier-bills procedure. A non-empty result opens the history as a
        /// modal dialog. Null header objects or no current row return without a message.
        /// </summary>
        private void GetPurchaseHistoryData()
        {
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null)
            {
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    DataGridCellInfo dataGridCellInfo = dgBody.CurrentCell;
                    PurchaseVouchersBodyData purchaseVouchersBodyData = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if (purchaseVouchersBodyData != null)
                    {
                        if (purchaseVouchersBodyData.Product != null && purchaseVouchersBodyData.Product.Id > 0)
                        {
                            // The procedure reads a ReportData root with one Options element whose
                            // attributes carry the four ids.
                            XElement xEle = new XElement("ReportData",
                                    new XElement("Options",
                                        new XAttribute("MenuItemId", _menuItemId),
                                        new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                        new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                         new XAttribute("ProductId", purchaseVouchersBodyData.Product.Id)
                                       )
                                    );

                            string result = dch.GetResultFromDataBase(Convert.ToString(SPName.spGetLastSuppliersSalesBills), xEle, Convert.ToString(TransType.PurchaseHistory));
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement resultXML = XElement.Parse(result);
                                PurchaseHistory form = new PurchaseHistory(resultXML, _menuItemId, "Purchase History");
                                // The dialog gets the branch and product copied from this screen
                                // after being built from the result XML.
                                form._viewModel._headerData.Branch = _viewModel._headerData.Branch;
                                form._viewModel._headerData.Product = purchaseVouchersBodyData.Product;
                                form.cwin.ShowDialog();
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Information, "There is no History for this Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Information, "Please Select Product.");
                        }
                    }
                }
                else
                {
                    // Shown when the branch or party Id is not positive. The location is only
                    // checked for null above.
                    msh.MessageBox(MessageType.Information, "Please Select Branch,Location and Party.");
                }
            }
        }

        #region RMA
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            // All RMA work is done in RMAButtonClickProcess.
            RMAButtonClickProcess();
        }
        #endregion

        /// <summary>
        /// Gives keyboard focus to the RMA button as soon as it loads.
        /// </summary>
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
    }
}
