/*
 * Wires the product, unit and sales-account combo boxes in the body grid `dgBody`, the product RMA
 * dialog, the LTI rate picker, the sales-rate dialog and a few focus and menu handlers. The
 * product combo handlers all first build parent ids from `dgtmpProduct.GroupId`, then pick a
 * master type from the login options and the header data in `_viewModel._headerData`, and pass
 * both to `ch`. The RMA flow runs in order: `RMAButtonClickProcess` validates the current row,
 * `RMAUCLoadingProcess` shows the dialog and copies its entries back into the row,
 * `BarcodeAttributesAddingProcessForRMA` and `AddRMADatatoBody` copy barcode attributes, and the
 * row's serial numbers are joined into `LineInfo`. Most handlers act on `dgBody.CurrentCell`
 * rather than on the sender, so the grid's current row decides which line is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;

using PrivoLia;
using PrivoLia.HospitalManagementModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Markup;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using TalleTor.DataModel;
using RalbeFen.Transactions;
using System.Security.Cryptography;
using System.Runtime.Remoting.Messaging;
using System.Windows.Automation.Peers;
using DevExpress.Xpf.Grid;
using FensaLia;
using FenlaTra;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction,HSPPatientCommonProperties
    {
        /// <summary>
        /// Forwards the key-up event to `ch` unchanged; no parent-id or master-type choice is made
        /// here, unlike the key-down and text-input handlers.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Reads the row from the grid's current cell, not from the combo's DataContext, and then
        /// re-applies the expiry-date cell's enabled state for that row.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HSPMedicinesSalesBodyData data = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
            ExpiryDateEnableProcess(data);
    
        }
        /// <summary>
        /// Loaded handler for the body product combo; it chooses which candidate list `cmData` to
        /// hand to `ch` along with the row's current product and `_viewModel.ProductList`.
        /// </summary>
        private void LoadedForBodyProductComboBox(object sender, RoutedEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                // Nothing is focused or loaded unless `constructorOpen` is true and
                // `ProductComboBox.accoountWindowOpened` is false.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    HSPMedicinesSalesBodyData data = cb.DataContext as HSPMedicinesSalesBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> cmData = new List<CommonMstData>();
                        // Rows that have no product yet, with party-wise products off, are checked
                        // in this order: a price list on the header wins; then `NonInventory == 1`
                        // selects the `NewItemWithZeroStock` type; otherwise the item master is
                        // used. In both of the last two cases a non-empty parent-id list filters
                        // by group, and without one the top-50 lookup is used.
                        if (data.Product.Id == 0 && !LoginUserOptions.EnablePartyWiseProducts)
                        {
                            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                            {
                                cmData = lh.GetProductCommonMasterListInCommonMstDataFormatByPriceList(Convert.ToInt32(MstTypeId.ItemMaster), MasterType.ItemMaster_ByPriceList, "%", _viewModel._headerData.PriceList.Id, parentIdList);
                            }
                            else if (_viewModel._headerData.NonInventory == 1)
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> mstTypeIdList = new List<int>();
                                    mstTypeIdList.Add(Convert.ToInt32(MstTypeId.ItemMaster));
                                    cmData = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIdList, MasterType.NewItemWithZeroStock, "%", parentIdList);
                                }
                                else
                                    cmData = lh.GetTop50MastersFromDataBase(MstTypeId.ItemMaster, MasterType.NewItemWithZeroStock);
                            }
                            else
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> mstTypeIdList = new List<int>();
                                    mstTypeIdList.Add(Convert.ToInt32(MstTypeId.ItemMaster));
                                    if (LoginUserOptions.EnablePartyWiseProducts)
                                    {
                                        cmData = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.ItemMaster), MasterType.ItemMaster_ByParty, "%", _viewModel._headerData.Party.Id, parentIdList);
                                    }
                                    else
                                    {
                                        cmData = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(mstTypeIdList, MasterType.ItemMaster_ByParentId, "%", parentIdList);
                                    }
                                }
                                else
                                    cmData = lh.GetTop50MastersFromDataBase(MstTypeId.ItemMaster, MasterType.ItemMaster);
                            }
                        }
                        else if (LoginUserOptions.EnablePartyWiseProducts)
                        {
                            if (parentIdList != null && parentIdList.Count > 0)
                            {
                                cmData = lh.GetProductCommonMasterListInCommonMstDataFormatByParty(Convert.ToInt32(MstTypeId.ItemMaster), MasterType.ItemMaster_ByParty, "%", _viewModel._headerData.Party.Id, parentIdList);
                            }
                            else
                            {
                                cmData = lh.GetTop50MastersFromDataBaseBasedOnParty(MstTypeId.ItemMaster, MasterType.ItemMaster_ByParty, _viewModel._headerData.Party);
                            }
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.Product, _viewModel.ProductList, cmData);
                    }
                }
            }
        }

        /// <summary>
        /// Turns the comma-separated `dgtmpProduct.GroupId` into ids, e.g. "3,7" gives [3, 7]. A
        /// null or empty GroupId gives an empty list, so the result is never null.
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            List<long> parentIdList = new List<long>();
            if (!String.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] groupIdList = dgtmpProduct.GroupId.Split(',');
                if (groupIdList != null && groupIdList.Count() > 0)
                {
                    foreach (var Id in groupIdList)
                    {
                        // `Convert.ToInt64` tolerates surrounding spaces (e.g. "3, 7"). An empty
                        // element such as the one in "3,,7", or any non-numeric text, throws a
                        // FormatException out of this method and out of the handler that called
                        // it.
                        parentIdList.Add(Convert.ToInt64(Id));
                    }
                }
            }
            return parentIdList;
        }

        /// <summary>
        /// Text typed into the product combo is routed by this priority: a price list on the
        /// header; party-wise products with a party and group ids; party-wise products with no
        /// group ids; `NonInventory == 1`; then the plain item master. For example, party-wise on,
        /// a party set and GroupId "5" give the `ItemMaster_ByParty` call with [5].
        /// </summary>
        private void PreviewTextInputForBodyProductCB(object sender, TextCompositionEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByPriceList, _viewModel._headerData.PriceList.Id, parentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && parentIdList != null && parentIdList.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByParty, _viewModel._headerData.Party.Id, parentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && parentIdList != null && parentIdList.Count == 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByParty, _viewModel._headerData.Party.Id);
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, MasterType.NewItemWithZeroStock, parentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.NewItemWithZeroStock, 0);
            }
            else
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, MasterType.ItemMaster_ByParentId, parentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster, 0);
            }
        }

        /// <summary>
        /// Uses the same price-list and party-with-groups checks as the text-input handler, but
        /// party-wise products without group ids are only tested after the `NonInventory` check. So
        /// with party-wise on, `NonInventory == 1` and no groups, key-down uses
        /// `NewItemWithZeroStock` while text input uses `ItemMaster_ByParty`.
        /// </summary>
        private void PreviewKeyDownForBodyProductCB(object sender, KeyEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)
                ch.ComboMastersPreviewKeyDownForProductByPriceList(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByPriceList, _viewModel._headerData.PriceList.Id, parentIdList);
            else if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && parentIdList != null && parentIdList.Count > 0)
                ch.ComboMastersPreviewKeyDownForProductByParty(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByParty, _viewModel._headerData.Party.Id, parentIdList);
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, MasterType.NewItemWithZeroStock, parentIdList);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.NewItemWithZeroStock, 0);
            }
            else
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, MasterType.ItemMaster_ByParentId, parentIdList);
                else if (LoginUserOptions.EnablePartyWiseProducts)
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster_ByParty, _viewModel._headerData.Party.Id);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ItemMaster, sender as ComboBox, e, _viewModel.ProductList, MasterType.ItemMaster, 0);
            }
        }
        

        /// <summary>
        /// Delegates so that this key-down handler and any other caller share one routing.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            PreviewKeyDownForBodyProductCB(sender, e);
        }

        /// <summary>
        /// Enables or disables the expiry-date cell of the given row by walking the row's visual
        /// tree. If the row or its cells cannot be realized, the method silently does nothing.
        /// </summary>
        private void ExpiryDateEnableProcess(HSPMedicinesSalesBodyData data)
        {
            var index = _viewModel._bodyDataSource.IndexOf(data);
            // With row virtualization, rows that are out of view have no container, so this can be
            // null.
            DataGridRow row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (row == null)
            {
                // Forces a layout pass and scrolls the row into view so that a container is
                // generated before the second lookup.
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                row = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                DataGridCellsPresenter dgCellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (dgCellsPresenter == null)
                {
                    // Second attempt to realize the row's cells before reading the cells presenter
                    // again.
                    dgBody.ScrollIntoView(index, dgBody.Columns[0]);
                    dgCellsPresenter = GetVisualChild<DataGridCellsPresenter>(row);
                }
                if (dgCellsPresenter != null)
                {
                    if (dgCellsPresenter.Items != null)
                    {
                        // find the column that contains specific controls
                        int iCreditAmountCol = dgBody.Columns.IndexOf(dgtcExpiryDate);
                        // If `dgtcExpiryDate` is not in `dgBody.Columns`, the index is -1, no cell
                        // is returned and the state is left unchanged.
                        DataGridCell dgCell = (DataGridCell)dgCellsPresenter.ItemContainerGenerator.ContainerFromIndex(iCreditAmountCol);
                        if (dgCell != null)
                        {
                            // Only `IsUnique == 1` disables the cell; every other value enables
                            // it.
                            if (data.IsUnique == 1)
                                dgCell.IsEnabled = false;
                            else
                                dgCell.IsEnabled = true;
                        }
                    }
                }
            }
        }

        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            LoadedEventForProductUnitsCB(sender, e);
        }

        /// <summary>
        /// Builds the unit list for the row's product with the base unit first, followed by
        /// alternative units whose Id differs from the base unit's. Example: base unit Id 4 with
        /// alternatives Id 9 and Id 4 gives [unit 4, unit 9].
        /// </summary>
        private void LoadedEventForProductUnitsCB(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                cb.Focus();
                HSPMedicinesSalesBodyData data = cb.DataContext as HSPMedicinesSalesBodyData;
                if (data != null)
                {
                    // Rows without a product (Id 0) leave the combo's ItemsSource as it was.
                    if (data.Product.Id > 0)
                    {
                        // `_viewModel.UnitList` is replaced on every load, so it always holds the
                        // units of the row loaded last.
                        _viewModel.UnitList = new List<CommonMstData>();
                        MasterPropertiesHelper mph = new MasterPropertiesHelper();
                        MstBaseUnitData bUnit = mph.GetMstBaseUnitDataByGivenId(data.Product.Id);
                        List<ItemAlternativeUnitsData> alternativeUnitsDatas = mph.GetMstAlternativeUnitsDataListByGivenId(data.Product.Id);
                        _viewModel.UnitList.Add(bUnit.BaseUnit);
                        foreach (ItemAlternativeUnitsData alterdata in alternativeUnitsDatas)
                        {
                            if (alterdata.AlternativeUnit.Id != bUnit.BaseUnit.Id)
                            {
                                _viewModel.UnitList.Add(alterdata.AlternativeUnit);
                            }
                        }
                        cb.ItemsSource = _viewModel.UnitList;
                    }
                }
            }
        }

        /// <summary>
        /// Loaded handler for the sales-account combo, guarded the same way as the product combo by
        /// `constructorOpen` and `CustomComboBox.accoountWindowOpened`.
        /// </summary>
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox cb = sender as ComboBox;
                if (cb != null)
                {
                    cb.Focus();
                    HSPMedicinesSalesBodyData data = cb.DataContext as HSPMedicinesSalesBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> cmData = new List<CommonMstData>();
                        // The party list with cash and bank accounts for the header branch is
                        // fetched only when no contra account is chosen. Otherwise an empty list
                        // goes to `ch` together with the existing account.
                        if (data.ContraAccount.Id == 0)
                        {
                            cmData = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.PartyMaster, MasterType.PartyMaster, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, data.ContraAccount, _viewModel.ContraAccountList, cmData);
                    }
                }
            }
        }

        /// <summary>
        /// Typing and key navigation both use the party master type filtered by the header's
        /// branch, matching the list loaded above.
        /// </summary>
        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.PartyMaster, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartyMaster, _viewModel._headerData.Branch);
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.PartyMaster, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.PartyMaster, _viewModel._headerData.Branch);
        }

        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }

        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }

        /// <summary>
        /// Validates the current row before opening the RMA dialog. A storage bin (Id &gt; 0) is
        /// required first, then a product and a combined quantity of at least 1. For example, Qty 0
        /// with FreeQty 1 passes.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            DataGridCellInfo currentCell = dgBody.CurrentCell;
            if (_viewModel._headerData.StorageBin.Id > 0)
            {
                HSPMedicinesSalesBodyData bodydata = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                if (bodydata != null && bodydata.Product != null && bodydata.Product.Id > 0 && bodydata.Qty + bodydata.FreeQty >= 1)
                {
                    // With row-wise single barcodes, `IsUnique` is reset to 0 before validation,
                    // so the batch-barcode branch below can accept the row.
                    if (LoginUserOptions.EnableRowWiseSingleBarcode)
                        bodydata.IsUnique = 0;
                    MstBaseUnitData bUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(bodydata.Product.Id);
                    // The dialog opens when the base unit passes the serial/manual barcode check,
                    // or when it passes the batch check and the row is not unique; any other case
                    // shows the manual-barcode message.
                    if (bodydata != null && bodydata.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(bUnit.IsSerialNoProduct) ||
                        (_viewModel.bvh.ValidationForBatchBarcodeTypes(bUnit.IsSerialNoProduct) && bodydata.IsUnique.Equals(0))))
                    {
                        RMAUCLoadingProcess(bodydata);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Key, "Please select manual barcode.");
                    }
                }
                else if (bodydata == null || bodydata.Product == null || (bodydata.Product.Id == 0 && bodydata.Qty < 1))
                {
                    msh.MessageBox(MessageType.Key, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (bodydata.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Key, "Product should not be Empty.");
                }
                else if (bodydata.Qty < 1)
                {
                    msh.MessageBox(MessageType.Key, "Qty should not be less than One.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Key, "Please select the storage bin.");
            }
        }

        /// <summary>
        /// Opens the RMA dialog for a row and merges its result back. `uc` and `cwin` are instance
        /// fields, so they hold the last dialog opened. The dialog receives the storage bin, the
        /// product, Qty + FreeQty, the row's current RMA list, all body rows, `IsUnique` and
        /// `editMode`.
        /// </summary>
        public void RMAUCLoadingProcess(HSPMedicinesSalesBodyData data)
        {
            uc = new BarcodeWindowForSales(_viewModel._headerData.StorageBin, data.Product, data.Qty + data.FreeQty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            // For rows whose pending type is `CompletedWithReturn`, the serial-number combo in the
            // dialog cannot be changed.
            if (data.PendingTypeId == Convert.ToInt32(PendingType.CompletedWithReturn))
                uc.comboSerialNo.IsEnabled = false;
            cwin.ShowDialog();

            // After the modal dialog closes, `data` is re-read from the grid's current cell, so
            // the result is applied to whichever row is current at that moment.
            data = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
            if (cwin.OKClicked)
            {
                // The dialog's entries are accepted when their count equals Qty + FreeQty. For
                // example, Qty 3 with FreeQty 1 needs exactly 4 entries.
                if (data.Qty + data.FreeQty == uc._dataSource.Count)
                {
                    // The row's RMA list is cleared and refilled with new `RMAData` objects copied
                    // field by field. Each copy is also added to `uc._tempDataSource`, and its
                    // barcode attributes are applied to the row.
                    data.RMADataSource.Clear();
                    foreach (RMAData item in uc._dataSource)
                    {
                        RMAData rData = new RMAData();
                        rData.SerialNo = item.SerialNo;
                        rData.VoucherNo = item.VoucherNo;
                        rData.Date = item.Date;
                        rData.Details = item.Details;
                        rData.AgainstTransId = item.AgainstTransId;
                        data.RMADataSource.Add(rData);
                        uc._tempDataSource.Add(rData);
                        BarcodeAttributesAddingProcessForRMA(data, item);
                    }
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A row with `IsUnique` 0 is also accepted with exactly one entry, whatever
                    // its quantity.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData rData = new RMAData();
                            rData.SerialNo = item.SerialNo;
                            rData.VoucherNo = item.VoucherNo;
                            rData.Date = item.Date;
                            rData.Details = item.Details;
                            rData.AgainstTransId = item.AgainstTransId;
                            data.RMADataSource.Add(rData);
                            uc._tempDataSource.Add(rData);
                            BarcodeAttributesAddingProcessForRMA(data, item);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // On a count mismatch, the entries in `uc._tempRowRMADataSource` are
                        // appended back to the row's RMA list and the window is not closed here.
                        msh.MessageBox(MessageType.Key, "Qty doesn't Match.");
                        foreach (RMAData rData in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(rData);
                        }
                    }
                }
            }
            else
            {
                // On Cancel, the entries in `uc._tempRowRMADataSource` are likewise appended back
                // to the row.
                foreach (RMAData rData in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(rData);
                }
            }
            // Joins the serial numbers with ", " into `LineInfo`, e.g. A1, A2, A3 gives "A1, A2,
            // A3". An empty RMA list leaves `LineInfo` as it was.
            if (data.RMADataSource.Count > 0)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData item in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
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
        /// Applies only when row-wise single barcodes are enabled. It looks up the barcode data for
        /// the serial number through `abh`, parses it into elements, and uses only the first
        /// element; when none is found, the row is left unchanged.
        /// </summary>
        private void BarcodeAttributesAddingProcessForRMA(HSPMedicinesSalesBodyData data, RMAData rmaData)
        {
            if (LoginUserOptions.EnableRowWiseSingleBarcode)
            {
                string strTextLines = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(rmaData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
                List<XElement> xdata = abh.GetXelementListByGivenString(strTextLines);
                if (xdata != null && xdata.Count > 0)
                {
                    AddRMADatatoBody(xdata[0], data);
                }
            }
        }

        /// <summary>
        /// Copies barcode attributes from the element onto the row. Each attribute overwrites its
        /// field only when it is present, and string values are converted with `Convert`, which
        /// follows the current culture.
        /// </summary>
        public void AddRMADatatoBody(XElement xele, HSPMedicinesSalesBodyData data)
        {
            // If any lookup or conversion throws, the remaining assignments are skipped, while
            // fields already set keep their new values; no message is shown.
            try
            {
                if (xele.Attribute("ColorId") != null)
                    data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                if (xele.Attribute("SizeId") != null)
                    data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                if (xele.Attribute("MarginRate") != null)
                    data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                if (xele.Attribute("SDiscRate") != null)
                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                if (xele.Attribute("ExpiryDate") != null)
                {
                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                    // The display string is refreshed from `ExpiryDateAsddMMyyyy` right after the
                    // date changes so the two stay in step.
                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                }

                // `Rate` is taken from `SalesRate` only when
                // `SetRateAndMRPByChangeOfProductOrUnit` returns false for the product.
                if (!_viewModel.SetRateAndMRPByChangeOfProductOrUnit(data.Product.Id))
                {
                    if (xele.Attribute("SalesRate") != null)
                        data.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }

                if (xele.Attribute("MRP") != null)
                    data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);

                if (xele.Attribute("AddlCommissionRate") != null)
                    data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                if (xele.Attribute("PRate") != null)
                    data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);

                // `SalesRate` and `SRate` are set from the attribute whatever the result of the
                // rate check above.
                if (xele.Attribute("SalesRate") != null)
                {
                    data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
            }
            catch
            {

            }
        }

        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as TransDefaultDatePicker).Focus();
        }

        private void btnLTI_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                (sender as Button).Focus();
            }
        }

        /// <summary>
        /// Requires both a product (Id &gt; 0) and a header party (Id &gt; 0) on the current row
        /// before building `LTIWindowUC`. `OKClicked` on its window is read right after
        /// construction.
        /// </summary>
        private void btnLTI_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo currentCell = dgBody.CurrentCell;
            HSPMedicinesSalesBodyData bodydata = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
            if (bodydata != null && bodydata.Product != null && bodydata.Product.Id > 0 && _viewModel._headerData.Party != null && _viewModel._headerData.Party.Id > 0)
            {
                LTIWindowUC ucLRI = new LTIWindowUC(bodydata.Product, _viewModel._headerData.Party);
                if (ucLRI._cwin.OKClicked)
                {
                    if (ucLRI._bodyDataSource != null && ucLRI._bodyDataSource.Count > 0)
                    {
                        // When several LTI rows are selected, the first one in list order supplies
                        // the rate.
                        List<LTIWindowData> selectedLTIData = ucLRI._bodyDataSource.Where(x => x.Select).ToList();
                        if (selectedLTIData != null && selectedLTIData.Count > 0)
                        {
                            bodydata.Rate = selectedLTIData[0].Rate;
                        }
                    }

                }
                // Runs whether or not OK was pressed, but only when the sender is a Button. It
                // shows the rate rounded to two decimals; decimal rounding is to even, so 12.345
                // becomes "12.34".
                if (sender is Button)
                {
                    bodydata.LTIContent = Math.Round(bodydata.Rate, 2).ToString(); 
                }
            }
            else
            {
                // The combined message appears only when both the product and the party are
                // missing; otherwise the message names whichever one is absent.
                if ((bodydata == null || bodydata.Product == null || bodydata.Product.Id == 0) && (_viewModel._headerData.Party == null || _viewModel._headerData.Party.Id == 0))
                {
                    msh.MessageBox(MessageType.Key, "Please select the Party and Product.");
                }
                else if (_viewModel._headerData.Party == null || _viewModel._headerData.Party.Id == 0)
                {
                    msh.MessageBox(MessageType.Key, "Please select the Party.");
                }
                else
                {
                    msh.MessageBox(MessageType.Key, "Please select the Product.");
                }
            }


        }

        private void chbxChangeSaleRate_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }

        /// <summary>
        /// Opens the sales-rate dialog with the row's VAT ratios, rates, exchange data and previous
        /// percentage. On OK, the new sales rate, profit percentage and exchange rate are copied
        /// back to the row.
        /// </summary>
        private void chbxChangeSaleRate_Click(object sender, RoutedEventArgs e)
        {
            Button cButton = sender as Button;
            if (cButton != null)
            {
                HSPMedicinesSalesBodyData data = cButton.DataContext as HSPMedicinesSalesBodyData;
                if (data != null)
                {
                    if (data.Product.Id > 0)
                    {
                        SalesRateModificationUC salesRateModificationUC = new SalesRateModificationUC(data.RatioWithVAT, data.RatioWithoutVAT, data.Rate,data.PRate,
                            data.ExchangeRate, data.CurrencyId, data.PrevPerc, data.NewExchangeRate);
                        salesRateModificationUC.cwin.ShowDialog();

                        if (salesRateModificationUC.cwin.OKClicked)
                        {
                            data.Rate = salesRateModificationUC._data.SalesRate;
                            data.PrevPerc = salesRateModificationUC._data.ProfitPerc;
                            data.NewExchangeRate = salesRateModificationUC._data.NewExchangeRate;
                        }
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Key, "Please Select Product");
                    }
                }
            }
        }

        private void txtNarration_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Either Ctrl key sets `IsShortCtrlKeyDown`; this handler never clears the flag.
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Critical, ex.Message);
            }
        }

        /// <summary>
        /// Passes the current cell's row to `NotepadCallingProcess`. The value may be null when the
        /// current item is not a body row, and any exception is shown as a critical message.
        /// </summary>
        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataGridCellInfo currentCell = dgBody.CurrentCell;
                HSPMedicinesSalesBodyData bodydata = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                NotepadCallingProcess(bodydata);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Critical, ex.Message);
            }
        }
    }
}
