/*
 * Handles the sales screen's product and barcode entry, its body grid and the matching footer
 * grid. Header events read the serial number, product or MProduct from _viewModel._headerData, add
 * rows to _viewModel._bodyDataSource, and then run ExpiryDateForScanning over every row. Grid
 * events and context-menu items edit that same collection in place, renumber the row headers and
 * recompute the footer. Most changes end with a call to DoNotAllowDuplicateProductsInSales. Column
 * drags on dgBody are mirrored onto dgFooter through currentDisplayIndex and
 * StopDisplayIndexChanging, which hold state from one event to the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using PrivoLia.Helpers;
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using FenlaTra;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using RalbeFen.Tools;
using Newtonsoft.Json;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPNewMedicineSalesUC.xaml
    /// </summary>
    public partial class HSPNewMedicineSalesUC : UserControl, ITransaction, HSPPatientCommonProperties
    {
        #region Header Events

        #region ComboBranch

        /// <summary>
        /// Chooses a product lookup for key presses in the header product combo, first match wins:
        /// the price-list option with a price list set, then the party-wise option with no group
        /// ids, then any group ids, and otherwise ProductNames with 0 as the filter id.
        /// </summary>
        private void PreviewKeyDownForWSProductCB(object sender, KeyEventArgs e)
        {
            // The group ids come from the first CustomLabel in spWSProduct; the list is empty, not
            // null, when there is no label.
            List<long> ids = GetParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)//1138
                ch.ComboMastersPreviewKeyDownForProductByPriceList(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.WSProductList, MasterType.PriceListWiseProductNames, _viewModel._headerData.PriceList.Id, ids);
            else if (LoginUserOptions.EnablePartyWiseProducts && (ids != null && ids.Count == 0))//1138
                ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProductNames, _viewModel._headerData.Party.Id);
            else if (ids != null && ids.Count > 0)//1138
            {
                // With group ids present, party filtering applies only when a Party is selected;
                // otherwise the lookup uses ProductGroupNames with the ids and no product list.
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null)//1138
                    ch.ComboMastersPreviewKeyDownForProductByParty(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.WSProductList, MasterType.PartyWiseProductNames, _viewModel._headerData.Party.Id, ids);
                else
                    ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, MasterType.ProductGroupNames, ids);
            }
            else
            {
                // No option or group applies, so the full WSProductList is searched by
                // ProductNames with a filter id of 0.
                ch.ComboMastersPreviewKeyDownForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductNames, 0);
            }
        }

        /// <summary>
        /// Uses the same order of checks as PreviewKeyDownForWSProductCB, for typed text. Here both
        /// party-wise branches pass ProductList, while the key-down handler passes WSProductList in
        /// its group-filtered party branch.
        /// </summary>
        private void PreviewTextInputForWSProdcutCB(object sender, TextCompositionEventArgs e)
        {
            List<long> ids = GetParentIdList();
            if (LoginUserOptions.EnablePriceListWiseProducts && _viewModel._headerData.PriceList != null)//1138
                ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnPriceList(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.WSProductList, MasterType.PriceListWiseProductNames, _viewModel._headerData.PriceList.Id, ids);
            else if (LoginUserOptions.EnablePartyWiseProducts && (ids != null && ids.Count == 0))//1138
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProductNames, _viewModel._headerData.Party.Id);
            else if (ids != null && ids.Count > 0)//1138
            {
                if (LoginUserOptions.EnablePartyWiseProducts && _viewModel._headerData.Party != null && ids != null && ids.Count > 0)//1138
                    ch.MasterComboBoxPreviewTextInputNewForProductsBasedOnParty(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.ProductList, MasterType.PartyWiseProductNames, _viewModel._headerData.Party.Id, ids);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, MasterType.ProductGroupNames, ids);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.WSProductList, MasterType.ProductNames, 0);
            }
        }

        /// <summary>
        /// Turns the comma-separated GroupId of the first CustomLabel into longs, so "3,17" gives
        /// [3, 17]. Convert.ToInt64 accepts surrounding spaces, as in "3, 17", but throws
        /// FormatException on an empty or non-numeric piece such as "3,,17".
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> ids = new List<long>();
            string groups = string.Empty;
            // Only the first label is read; any later labels in spWSProduct are ignored.
            var group = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (group != null && group.Count > 0)
                groups = group[0].GroupId;
            if (!string.IsNullOrEmpty(groups))
            {
                string[] arr = groups.Split(',');
                if (arr != null && arr.Count() > 0)
                {
                    for (int i = 0; i < arr.Count(); i++)
                    {
                        ids.Add(Convert.ToInt64(arr[i]));
                    }
                }
            }
            return ids;
        }

        /// <summary>
        /// Enter adds by serial number unless IsDuplicateSMWindow is set. Expiry handling then runs
        /// over every body row, not only the one just added.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return && !IsDuplicateSMWindow)
            {
                BarcodeAddingProcess();
                ExpiryDateForScanning();
            }
        }

        /// <summary>
        /// Enter in the header product combo adds the selected product as a body row.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        /// <summary>
        /// The Add button takes the same route as the entry keys, then reapplies expiry handling to
        /// all rows.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            ExpiryDateForScanning();
        }

        /// <summary>
        /// Takes the first source that is set, in this order: serial number, Product, MProduct. A
        /// typed serial number therefore wins even when a product is also chosen. With none set, it
        /// asks for a serial number if a branch is chosen, and for a branch otherwise.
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
            else if (_viewModel._headerData.MProduct != null && _viewModel._headerData.MProduct.Id > 0)//905
            {
                BarcodeProductAddedtoBody();//905
            }
            else
            {
                if (_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0)
                {
                    if (string.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Information, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please select Branch.");
                    comboBranch.Focus();
                }
            }
        }

        /// <summary>
        /// Fetches the MProduct's details as XML and adds them to the grid. One result is added
        /// directly. Several results open MProductPanelUC, and a row is added only on OK. No
        /// results add nothing and show no message.
        /// </summary>
        private void BarcodeProductAddedtoBody()
        {
            if (_viewModel._headerData.MProduct != null && _viewModel._headerData.MProduct.Id > 0)
            {
                // _mProductpanellist is replaced with a new empty list on every call.
                _mProductpanellist = new List<MedicineSalesMproductPanelBodyData>();
                // For product id 42 the request is <SearchData><Data
                // ProductId="42"/></SearchData>.
                XElement SearchData = new XElement("SearchData");
                XElement ele = new XElement("Data", new XAttribute("ProductId", _viewModel._headerData.MProduct.Id));
                SearchData.Add(ele);
                string xMlResult = string.Empty;
                // The option selects both the stored procedure and the transaction-type string
                // sent with it.
                if (!LoginUserOptions.EnablePriceListWiseRatesInRetail)//1138
                    xMlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.fin_Rpt_GetMediProductDetailsbyByProductId.ToString(), SearchData, LandevelEnums.TransType.MedicineHospitalSales.ToString());
                else
                    xMlResult = dch.GetResultFromDataBase(LandevelEnums.SPName.fin_Rpt_GetMMSProductDetailsByProductId.ToString(), SearchData, LandevelEnums.TransType.MedicineSales.ToString());
                List<XElement> Eles = abh.GetXelementListByGivenString(xMlResult);
                if (Eles != null && Eles.Count > 0)
                {
                    if (Eles.Count == 1)
                    {
                        _viewModel.AddSMMBarcodeDatatoDataGrid(Eles[0], editMode);
                        txtSerialNo.Focus();
                    }
                    else
                    {
                        // OKClicked and xEle are read right after the panel is constructed, so the
                        // user's choice has to be complete by then.
                        MProductPanelUC mpvrs = new MProductPanelUC(Eles, _fmData.MenuItemId);
                        if (mpvrs.cwin.OKClicked)
                        {
                            _viewModel.AddSMMBarcodeDatatoDataGrid(mpvrs.xEle, editMode);
                            txtSerialNo.Focus();
                        }
                    }
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSMProduct.Focus();
            }
        }

        /// <summary>
        /// Looks up stock by serial number and storage bin. One match, or any number when the
        /// header's FIFO flag is set, adds the first element. Several matches without FIFO let the
        /// user pick one in DuplicateBarcodePopUpUC. The duplicate check runs for any non-empty
        /// result, even if the popup is cancelled.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string xElements = abh.BarcodeDataAddedtoBodyByEnteringSerialNoForMedicines(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);
            List<XElement> Eles = abh.GetXelementListByGivenString(xElements);
            if (Eles != null && Eles.Count > 0)
            {
                // With FIFO on and several matches, the first element returned is taken, so the
                // order of the result decides which stock item is sold.
                if (Eles.Count == 1 || _viewModel._headerData.FIFO)
                {
                    // AllowBarcodesInAccountingSales picks the method used to add a directly
                    // accepted match.
                    if (LoginUserOptions.AllowBarcodesInAccountingSales)
                        _viewModel.AddSMBarcodeDatatoDataGrid(Eles[0], editMode);
                    else
                        _viewModel.AddRMADatatoDataGrid(Eles[0], editMode);
                    txtSerialNo.Focus();
                }
                else
                {
                    DuplicateBarcodePopUpUC dis = new DuplicateBarcodePopUpUC(Eles, _fmData.MenuItemId);
                    if (dis.cwin.OKClicked)
                    {
                        // A row chosen in the popup always goes through AddRMADatatoDataGrid,
                        // whatever AllowBarcodesInAccountingSales is set to.
                        _viewModel.AddRMADatatoDataGrid(dis.xEle, editMode);
                        txtSerialNo.Focus();
                    }
                }
                _viewModel.DoNotAllowDuplicateProductsInSales();
            }
        }

        /// <summary>
        /// Adds the header product as a row and checks for duplicates. Focus goes back to the
        /// serial-number box so the next scan can follow at once.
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
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Calls ExpiryDateEnableProcess once for every row in the body, including rows added
        /// earlier.
        /// </summary>
        private void ExpiryDateForScanning()
        {
            foreach (var item in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(item);
            }
        }

        #endregion ComboBranch

        #region comboCustomerAc

        #endregion comboCustomerAc

        #region comboPayMode

        #endregion comboPayMode

        #endregion Header Events

        #region Body events

        private void dgBody_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            BodyPreviewKeyDownEventProcess(sender, e);
        }

        /// <summary>
        /// Handles Delete in two modes. In full-row mode, entered by clicking a row number, it asks
        /// for confirmation, removes the current row, renumbers the headers and recomputes the
        /// footer. The last remaining row can never be deleted this way. In cell mode, Delete goes
        /// to the grid helper's key handling. Every key press ends in CellOrRowHeader mode, so
        /// full-row mode lasts only until the next key.
        /// </summary>
        private void BodyPreviewKeyDownEventProcess(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                DataGridCellInfo cell = dgBody.CurrentCell;

                if (dgBody.SelectionUnit == DataGridSelectionUnit.FullRow)
                {
                    if (_viewModel._bodyDataSource.Count > 1)
                    {
                        HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                        if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                        {
                            _viewModel._bodyDataSource.Remove(bd);
                            // LoadingRow numbers only the rows being realised, so the headers of
                            // rows that stay on screen must be refreshed after a removal.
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
                    HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                    DataGridHelper.DataGridPreviewKeyDown_ProcessForLastCellTabKeyBehaviour(dgBody, e);
                    dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void dgBody_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Row headers are 1-based, so the row at index 0 shows "1".
            e.Row.Header = (e.Row.GetIndex() + 1).ToString();
        }

        private void dgBody_RowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            dgBodyRowEditEndingProcess(sender as DataGrid, e);
        }

        /// <summary>
        /// The footer is recomputed first. A new row is added only when every existing row is
        /// complete. A null e skips moving focus to the new row's first cell, while the duplicate
        /// check still runs either way.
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
            _viewModel.DoNotAllowDuplicateProductsInSales();
        }

        /// <summary>
        /// Returns true only when every row has a product and a quantity: Qty &gt; 0 for a normal
        /// row, or FreeQty &gt; 0 when IsFQ is 1. For example, IsFQ = 1 with Qty = 0 and FreeQty =
        /// 2 passes. The first incomplete row returns false at once, so a blank trailing row stops
        /// another row from being added. An empty collection also returns false because result
        /// starts false.
        /// </summary>
        private bool CanAddNewRow()
        {
            bool result = false;
            foreach (var item in _viewModel._bodyDataSource)
            {
                if (item.Product.Id > 0 && ((item.IsFQ == 0 && item.Qty > 0) || (item.IsFQ == 1 && item.FreeQty > 0)))
                {
                    // Base-unit data is loaded for each row that passes the quantity check,
                    // including rows where EnableRMA later makes it unnecessary.
                    MstBaseUnitData mbd = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id);
                    if (LoginUserOptions.EnableRMA)
                    {
                        if ((LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(mbd.IsSerialNoProduct))
                        {
                            // For unique serial or manual barcode products, each unit needs its
                            // own barcode entry. Qty 3 with FreeQty 1 needs exactly 4
                            // RMADataSource items, and 3 items makes the whole result false.
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mbd.IsSerialNoProduct) && item.IsUnique.Equals(1))
                            {
                                if (item.Qty + item.FreeQty == item.RMADataSource.Count)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // Other barcode-validated products must carry exactly one barcode
                                // entry, whatever the quantity.
                                if (item.RMADataSource.Count == 1)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            result = true;
                        }
                    }
                    else
                    {
                        result = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            // Even when every row is complete, the result of DoNotAllowDuplicateProductsInSales
            // has the final say.
            if (result)
                result = _viewModel.DoNotAllowDuplicateProductsInSales();
            return result;
        }

        /// <summary>
        /// Clicking a row number switches the grid to full-row selection and selects the current
        /// item. This lets the next Delete key remove the whole row.
        /// </summary>
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
        }

        #region Contextmenu

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RowDeleteProcess();
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            RowInsertProcess();
        }

        private void miCalculatorRow_Click(object sender, RoutedEventArgs e)
        {
            RateCaluculatorProcess();
        }

        private void miUpdateSaleRate_Click(object sender, RoutedEventArgs e)
        {
            UpdateSalesRateProcess();
        }

        private void miDeleteInValidRows_Click(object sender, RoutedEventArgs e)
        {
            DeleteRatesInvalidRows();
        }

        /// <summary>
        /// Same as the full-row Delete path, but it works in any selection mode and also reruns the
        /// duplicate check. The last remaining row is kept.
        /// </summary>
        private void RowDeleteProcess()
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No")) //Delete the Row
                {
                    _viewModel._bodyDataSource.Remove(bd);
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    _viewModel.UpdateFooterData();
                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    _viewModel.DoNotAllowDuplicateProductsInSales();
                }
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row just above the current row, carrying the header's ContraAccount and
        /// Executive. If the current row is at index 2, the new row takes index 2 and the current
        /// row moves to 3. The Contains check skips items that are not in the collection, such as a
        /// null cast result.
        /// </summary>
        private void RowInsertProcess()
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                if (_viewModel._bodyDataSource.Contains(bd) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No")) //Insert the Row
                {
                    HSPMedicinesSalesBodyData newdata = new HSPMedicinesSalesBodyData(_viewModel);
                    newdata.ContraAccount = _viewModel._headerData.ContraAccount;
                    newdata.Executive = _viewModel._headerData.Executive;
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(bd), newdata);
                    // The renumbering helper is reused after an insert so that every header shifts
                    // down by one.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        /// <summary>
        /// Opens CalculatorUC for the current row, using the header's Inclusive flag. On OK only
        /// Rate is copied back to the row. Like the other context-menu actions, it needs more than
        /// one row.
        /// </summary>
        private void RateCaluculatorProcess()
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                CalculatorUC win = new CalculatorUC(bd, _viewModel._headerData.Inclusive);

                if (win.win.OKClicked && bd != null)
                {
                    bd.Rate = win._calculatordata.Rate;
                }
            }
        }

        /// <summary>
        /// Acts only when GenerateOTPForSaleRateChange is on. It keeps the row's current rate and
        /// product name in the header data, then recomputes the footer.
        /// </summary>
        private void UpdateSalesRateProcess()
        {
            if (LoginUserOptions.GenerateOTPForSaleRateChange)
            {
                DataGridCellInfo cell = dgBody.CurrentCell;
                if (_viewModel._bodyDataSource.Count > 1)
                {
                    HSPMedicinesSalesBodyData bd = dgBody.CurrentCell.Item as HSPMedicinesSalesBodyData;
                    if (msh.MessageBox(MessageType.Information, "Are you sure, want to change the sales rate?", "Yes", "No"))
                    {
                        _viewModel._headerData.OldSaleRate = bd.Rate;
                        _viewModel._headerData.ProductName = bd.Product.Name;
                        try
                        {
                        }
                        catch (Exception ex)
                        {
                            msh.MessageBox(MessageType.Error, ex.Message);
                        }
                        _viewModel.UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Removes rows whose Rate is zero or less, and rows whose Qty is zero or less unless they
        /// are free-quantity rows with FreeQty &gt; 0. So Qty 0, IsFQ 1, FreeQty 2, Rate 10 is
        /// kept, while Qty 5, Rate 0 is removed. After removal, one blank row is added so the grid
        /// still has a row for entry.
        /// </summary>
        private void DeleteRatesInvalidRows()
        {
            DataGridCellInfo cell = dgBody.CurrentCell;
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            if (_viewModel._bodyDataSource.Count > 0)
            {
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Invalid Rows?", "Yes", "No")) //Delete the Row
                {
                    // ToList takes a snapshot first, because removing items while enumerating the
                    // live collection would throw InvalidOperationException.
                    List<HSPMedicinesSalesBodyData> data = _viewModel._bodyDataSource.Where(x => (x.Qty <= 0 && !(x.IsFQ == 1 && x.FreeQty > 0)) || x.Rate <= 0).ToList();
                    if (data.Count > 0)
                    {
                        foreach (var item in data)
                        {
                            _viewModel._bodyDataSource.Remove(item);
                        }
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel._bodyDataSource.Add(new HSPMedicinesSalesBodyData(_viewModel));
                        msh.MessageBox(MessageType.Information, "Invalid rows deleted successfully.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "There is no Invalid Rows.");
                    }
                }
            }
            else
            {
            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
            dgBody.Focus();
        }

        #endregion Contextmenu

        #endregion Body events

        #region Footer Events

        #region grdTotal

        #endregion grdTotal

        #endregion Footer Events

        private void dgBody_ColumnReordering(object sender, DataGridColumnReorderingEventArgs e)
        {
            // Records the dragged column's position before the move, so the matching footer column
            // can be found afterwards.
            currentDisplayIndex = e.Column.DisplayIndex;
        }

        /// <summary>
        /// Mirrors a body column move onto the footer once per drag. The first event resets
        /// currentDisplayIndex to -1, so later DisplayIndexChanged events for columns shifted by
        /// the same move are ignored until the next ColumnReordering. StopDisplayIndexChanging is
        /// cleared again in that same call.
        /// </summary>
        private void dgBody_ColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
            if (!StopDisplayIndexChanging && currentDisplayIndex > -1)
            {
                ChangingDisplayIndex(e.Column.DisplayIndex);
                StopDisplayIndexChanging = true;
                currentDisplayIndex = -1;
            }
            if (currentDisplayIndex == -1)
                StopDisplayIndexChanging = false;
        }

        /// <summary>
        /// Changing Header Display Index directly(Both Data Grid Header and Footer)
        /// </summary>
        /// <param name="newDisplayIndex"></param>
        private void ChangingDisplayIndex(int newDisplayIndex)
        {
            // Relies on the footer's columns having the same display order as the body's. Moving a
            // body column from 2 to 5 moves the footer column at display index 2 to 5.
            // ColumnFromDisplayIndex throws ArgumentOutOfRangeException if the footer has fewer
            // columns.
            DataGridColumn col = dgFooter.ColumnFromDisplayIndex(currentDisplayIndex);
            col.DisplayIndex = newDisplayIndex;
        }

        /// <summary>
        /// Checking the free-quantity box disables the row's Qty cell and moves its quantity into
        /// FreeQty.
        /// </summary>
        private void chbxIsFQ_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                HSPMedicinesSalesBodyData data = chbx.DataContext as HSPMedicinesSalesBodyData;
                if (data != null)
                {
                    DisableQtyField(data, false);
                }
            }
        }

        /// <summary>
        /// Unchecking the box enables the Qty cell again and leaves the quantities as they are.
        /// </summary>
        private void chbxIsFQ_Unchecked(object sender, RoutedEventArgs e)
        {
            CheckBox chbx = sender as CheckBox;
            if (chbx != null)
            {
                HSPMedicinesSalesBodyData data = chbx.DataContext as HSPMedicinesSalesBodyData;
                if (data != null)
                {
                    DisableQtyField(data, true);
                }
            }
        }

        /// <summary>
        /// When enable is false, Qty moves into FreeQty only if FreeQty is 0, then Qty is set to 0.
        /// Qty 5, FreeQty 0 becomes FreeQty 5, Qty 0, while Qty 5, FreeQty 2 becomes FreeQty 2, Qty
        /// 0. With row virtualisation a row has a container only once realised, so the row is laid
        /// out and scrolled into view before it is looked up again.
        /// </summary>
        private void DisableQtyField(HSPMedicinesSalesBodyData data, bool enable)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);
            DataGridRow dgrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            if (dgrow == null)
            {
                dgBody.UpdateLayout();
                dgBody.ScrollIntoView(dgBody.Items[index]);
                dgrow = (DataGridRow)dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (dgrow != null)
            {
                // A row's cells presenter may not exist until the row has been brought into view
                // with a column, so the lookup is retried after scrolling to the first column.
                DataGridCellsPresenter dgitems = GetVisualChild<DataGridCellsPresenter>(dgrow);
                if (dgitems == null)
                {
                    dgBody.ScrollIntoView(dgBody.Items[index], dgBody.Columns[0]);
                    dgitems = GetVisualChild<DataGridCellsPresenter>(dgrow);
                }
                if (dgitems != null)
                {
                    if (dgitems.Items != null)
                    {
                        if (!enable)
                        {
                            if (data.FreeQty == 0)
                                data.FreeQty = data.Qty;
                            data.Qty = 0;
                        }
                        int columnIndex = dgBody.Columns.IndexOf(dgtcQty);
                        DataGridCell cellleft = (DataGridCell)dgitems.ItemContainerGenerator.ContainerFromIndex(columnIndex);
                        if (cellleft != null)
                        {
                            cellleft.IsEnabled = enable;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does a depth-first search below parent, checking the whole subtree of the first child
        /// before its next sibling. It returns the first match of type T, or null when there is
        /// none. The parent itself is not tested.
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
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Acts only while constructorOpen is set and no account window is open. It expects a
        /// SalesInvoicesBodyData data context, so rows of other types load nothing. Only an unset
        /// alias (Id 0) gets the prefetched master list; a set alias passes an empty list.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbx = sender as ComboBox;
            if (cbx != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cbx.Focus();
                    SalesInvoicesBodyData data = cbx.DataContext as SalesInvoicesBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> commonRelatedTopMstlist = new List<CommonMstData>();
                        if (data.ProductAlias.Id == 0)
                        {
                            commonRelatedTopMstlist = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.FrmMediSales, MasterType.ProductAliasNames);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cbx, data.ProductAlias, _viewModel.ProductAliasList, commonRelatedTopMstlist);
                    }
                }
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Searches ProductAliasNames with a filter id of 0, so typed alias text is not limited
            // by party, price list or group.
            ch.MasterComboBoxPreviewTextInputNew(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAliasNames, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key handling for the alias combo uses the same master type and filter id as its text
            // input.
            ch.ComboMastersPreviewKeyDown(LandevelEnums.MstTypeId.FrmMediSales, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.ProductAliasNames, 0);
        }

        //For retail master combo box for Product

        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            // Product combos in body rows share their load logic with the other body product
            // handlers.
            LoadedForBodyProductComboBox(sender, e);
        }

        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Typed text in a body product combo goes to the shared body-product input handler.
            PreviewTextInputForBodyProductCB(sender, e);
        }

        #region Interface Members
        #endregion
    }
}
