/*
 * Handles the row context menu, product combo filling, barcode (RMA) entry and purchase history
 * lookup for the medicines purchase voucher grid. Every handler reads the row under
 * dgBody.CurrentCell and works on the shared _viewModel._bodyDataSource, renumbering row headers
 * and, on deletion, recomputing footer totals after each change. CanAddNewRow requires every row
 * to be complete and, with RMA enabled, checks that the barcode entries match the quantities
 * before applying the duplicate-product rule. RMAButtonClickProcess checks the barcode type and
 * quantities, and RMAUCLoadingProcess then opens the barcode dialog and copies the accepted
 * serials back into the row, rebuilding its LineInfo. The product combo handlers choose their
 * master list from the header flags DNIP and NonInventory and from the group ids parsed out of
 * dgtmpProduct.GroupId.
 */
using PrivoLia.HospitalManagementModel;
using PrivoLia.TransactionsModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using RalbeFen.Tools;
using RalbeFen.Transactions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;
using TalleTor.LandevelEnums;
using MessageType = TalleTor.LandevelEnums.MessageType;
using TransType = PrivoLia.TransType;
namespace RalbeFen
{
    /// <summary>
    /// Interaction logic for HSPMedicinesPurchaseVouchersUC
    /// </summary>
    public partial class HSPMedicinesPurchaseVouchersUC : UserControl, ITransaction
    {
        #region PurchaseButtonChecking
        /// <summary>
        /// Walks every body row and returns false at the first row that is incomplete or whose
        /// barcode entries do not fit its quantity. Only when all rows pass does the result depend
        /// on the duplicate-product check.
        /// </summary>
        bool CanAddNewRow()
        {
            // Starts false, so an empty body source returns false without running the duplicate
            // check.
            var gg = false;
            foreach (MedicinesPurchaseVouchersBodyData j in _viewModel._bodyDataSource)
            {
                // A row counts as filled when it has a product and either is a normal line (IsFQ
                // 0) with Qty above 0 or a free line (IsFQ 1) with FreeQty above 0. For example,
                // IsFQ 0 with Product.Id 12 and Qty 0 fails, while IsFQ 1 with FreeQty 2 passes
                // even with Qty 0. Any other IsFQ value fails.
                if (((j.IsFQ == 0) && (j.Product.Id > 0) && (j.Qty > 0))
                || (((j.IsFQ == 1) && (j.Product.Id > 0) && (j.FreeQty > 0))))
                {
                    // The product's base unit data is looked up for each row to read its barcode
                    // type from IsSerialNoProduct.
                    MstBaseUnitData mst = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(j.Product.Id);
                    // The barcode checks run only when RMA is enabled and the barcode type passes
                    // ValidationForAllBarcodeTypes. Any other filled row is accepted as it is.
                    if (LoginUserOptions.EnableRMA && _viewModel.bvh.ValidationForAllBarcodeTypes(mst.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForAllBarcodeTypes(mst.IsSerialNoProduct) && j.ManualBarcode.Equals(1))
                        {
                            // For serial or manual types with IsUnique 1, each unit needs its own
                            // RMA entry. For example, Qty 3 plus FreeQty 1 needs exactly 4
                            // entries, and 3 or 5 entries fail.
                            if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mst.IsSerialNoProduct) && j.IsUnique.Equals(1))
                            {
                                if ((j.Qty + j.FreeQty) == j.RMADataSource.Count)
                                {
                                    gg = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                // A non-unique manual row must carry exactly one shared RMA entry
                                // that covers its whole quantity.
                                if (j.RMADataSource.Count == 1)
                                {
                                    gg = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else if (mst.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Rental_Serial_No_Manual_TypeAuto_RMANoBatchNoMRPExpiry)) && j.ManualBarcode.Equals(0))
                        {
                            // A row of this rental serial type that is not marked as a manual
                            // barcode blocks new rows until it is marked.
                            return false;
                        }
                        else
                        {
                            // Any other barcode type without a manual barcode needs no RMA entries
                            // here.
                            gg = true;
                        }
                    }
                    else
                    {
                        gg = true;
                    }
                }
                else
                {
                    return false;
                }
            }
            // Runs only after every row has passed, and its answer becomes the final result.
            if (gg)
                gg = _viewModel.DoNotAllowDuplicateProducts();

            return gg;
        }
        #endregion PurchaseButtonChecking
        #region SelectionHighlighter

        /// <summary>
        /// Event Handler For DataGridRNo_MouseLeftButtonUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGridRNo_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Clicking the row number switches the grid to full-row selection so the whole row is
            // highlighted. miDelete_Click switches it back to CellOrRowHeader.
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.FullRow;
            // If the current item is not body data, the cast yields null and the selection is
            // cleared.
            dgBody.SelectedItem = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
        }
        #endregion SelectionHighlighter
        #region miDeleteClick
        /// <summary>
        /// Event Handler For miDelete_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo DGCI = dgBody.CurrentCell;
            // Rows are only deleted while more than one exists, so the grid never becomes empty.
            // With a single row, the handler only resets the selection unit.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                // In edit mode, with RMA or no-negative-stock enabled, a saved row can only be
                // removed if none of its stock has been used since it was saved.
                if (editMode && (LoginUserOptions.EnableRMA || LoginUserOptions.DoNotAllowNegativeStock))
                {
                    MedicinesPurchaseVouchersBodyData bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (bodyData != null && bodyData.RMADataSource != null)
                        {
                            foreach (RMAData rma in bodyData.RMADataSource)
                            {
                                // This applies to each barcode whose saved quantity exceeds what
                                // is still available. For example, with PreviousQty 5 and
                                // ValidAvailableQty 3, an RMA quantity of 4 is more than 3, so the
                                // deletion is refused.
                                if (rma.PreviousQty > rma.ValidAvailableQty)
                                {
                                    if (_viewModel.GetRMAQty(bodyData.IsUnique, bodyData.Qty, bodyData.Product) > rma.ValidAvailableQty)
                                    {
                                        msh.MessageBox(MessageType.Warning, "You can't delete this row as the barcode sold out.");
                                        return;
                                    }
                                }
                            }

                            // Nothing may have been sold since saving, that is ValidAvailableQty
                            // is still at least PreviousQty.
                            if (bodyData.ValidAvailableQty >= bodyData.PreviousQty)
                            {
                                if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                                {
                                    // The row is removed first, then the row headers are
                                    // renumbered for the new count, then the footer totals are
                                    // recomputed. This order keeps the headers and totals in step
                                    // with the remaining rows.
                                    _viewModel._bodyDataSource.Remove(bodyData);
                                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                    _viewModel.UpdateFooterData();
                                    msh.MessageBox(MessageType.Warning, "Row deleted successfully.");
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "You can't delete this row as the some of the qty already sold out.");
                            }


                        }
                        // Runs after every outcome of the RMA branch, including a refused deletion
                        // and a declined prompt.
                        SetBarcodePreviousQty(false);
                    }
                    else if (LoginUserOptions.DoNotAllowNegativeStock)
                    {
                        // Applies the same used-stock rule without the barcode checks. For
                        // example, PreviousQty 10 with ValidAvailableQty 8 is refused.
                        if (bodyData.ValidAvailableQty >= bodyData.PreviousQty)
                        {
                            if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                            {
                                _viewModel._bodyDataSource.Remove(bodyData);
                                DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                                _viewModel.UpdateFooterData();
                                msh.MessageBox(MessageType.Warning, "Row deleted successfully.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "You can't delete this row as the some of the qty already sold out.");
                        }
                    }

                }
                else
                {
                    // Without the edit-mode stock checks, the only condition is the user's
                    // confirmation.
                    MedicinesPurchaseVouchersBodyData bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                    if (msh.MessageBox(MessageType.Warning, "Are you sure, want to delete the Row?", "Yes", "No"))
                    {
                        _viewModel._bodyDataSource.Remove(bodyData);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        // This path also refreshes the footer totals after removal.
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Warning, "Row deleted successfully.");
                    }
                }
            }
            // Restores the selection unit that DataGridRNo_MouseLeftButtonUp changed to FullRow.
            dgBody.SelectionUnit = System.Windows.Controls.DataGridSelectionUnit.CellOrRowHeader;
        }
        #endregion miDeleteClick
        #region InsertClick

        /// <summary>
        /// Event Handler For miInsertRow_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo DGCI = dgBody.CurrentCell;
            // Like deletion, insertion is only offered while more than one row exists.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                MedicinesPurchaseVouchersBodyData bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                // The Contains test ensures the current cell holds an actual body row, so the
                // IndexOf below never returns -1.
                if (_viewModel._bodyDataSource.Contains(bodyData) && msh.MessageBox(MessageType.Warning, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The new row takes the header's executive and location, and its contra
                    // account is reloaded from the database by the header's account id.
                    var bd = new MedicinesPurchaseVouchersBodyData(_viewModel);
                    bd.ContraAccount = _viewModel.lh.GetMasterDataFromDataBaseUsingMstId(_viewModel._headerData.ContraAccount.Id.ToString());
                    bd.Executive = _viewModel._headerData.Executive;
                    bd.Location = _viewModel._headerData.Location;
                    // Inserting at the current row's index places the new row above it and pushes
                    // the current row down one place.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(bodyData), bd);
                    // The renumbering helper only needs the new row count, so it serves for
                    // insertion as well as deletion.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Warning, "Row Inserted successfully.");
                }
            }
        }
        #endregion InsertClick
        #region SummaryModify


        /// <summary>
        /// Event Handler For misummaryModify_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void misummaryModify_Click(object sender, RoutedEventArgs e)
        {
            // Summary modify is only available in RMA edit mode, for rows whose barcode is not
            // editable and which carry no free quantity.
            if (LoginUserOptions.EnableRMA && editMode)
            {
                var temp = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                if (temp != null)
                {
                    if (!temp.IsBarcodeEditable && temp.FreeQty == 0)
                    {
                        // The header's DNIP flag decides which product list, medicines with dosage
                        // forms or plain medicines, is loaded before the editor opens.
                        if (_viewModel._headerData.DNIP == 1)
                            _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Inventory, MasterType.Medicinewithdosageforms);
                        else
                            _viewModel.ProductList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Inventory, MasterType.Medicines);
                        editModifyUC = new MedicinesEditBodyWindow(temp);
                        // The editor dialog is shown only when its header data carries an RMA
                        // source.
                        if (editModifyUC._headerData != null && editModifyUC._headerData.RMADataSource != null)
                        {
                            editModifyUC.win.Width = 1300;
                            editModifyUC.win.Height = 800;
                            // The OK, close and cancel buttons are wired each time the dialog is
                            // created, and cancel shares the close handler.
                            editModifyUC.win.btnOk.Click += new RoutedEventHandler(btnOk_Click);
                            editModifyUC.win.btnClose.Click += new RoutedEventHandler(btnClose_Click);
                            editModifyUC.win.btnCancel.Click += new RoutedEventHandler(btnClose_Click);
                            editModifyUC.constructorOpen = false;
                            editModifyUC.win.ShowDialog();
                        }
                    }

                }
            }
        }

        #endregion SummaryModify
        #region CalculatorClick
        /// <summary>
        /// Event Handler For miCalculator_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miCalculator_Click(object sender, RoutedEventArgs e)
        {
            DataGridCellInfo DGCI = dgBody.CurrentCell;
            MedicinesPurchaseVouchersBodyData bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
            // The calculator receives the row and the header's Inclusive flag. Its Rate is copied
            // back only when OK was clicked and the current item is a body row.
            CalculatorUC uc = new CalculatorUC(bodyData, _viewModel._headerData.Inclusive);
            if (uc.win.OKClicked && bodyData != null)
            {
                bodyData.Rate = uc._calculatordata.Rate;
            }
        }
        #endregion CalculatorClick
        #region ModifyByStyleNoClick
        /// <summary>
        /// Event Handler For miModifyByStyleNo_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void miModifyByStyleNo_Click(object sender, RoutedEventArgs e)
        {
            // Modify by style number applies only with RMA enabled together with garments or
            // footwear, and only in edit mode.
            if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && editMode)
            {
                var bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                if (bodyData != null)
                {
                    // Collects every row that shares the current row's consignment, product, part
                    // number, rates, margin, discount, every attribute id and LineInfo, the last
                    // compared ignoring case. The current row matches its own values, so it is
                    // always in the list.
                    var NoBarcodeChekcEntries = _viewModel._bodyDataSource.Where(x =>
                         x.ConsignmentNo.Equals(bodyData.ConsignmentNo) && x.Product.Id.Equals(bodyData.Product.Id) && x.PartNo2.Equals(bodyData.PartNo2) &&
                        x.Rate.Equals(bodyData.Rate) && x.SalesRate.Equals(bodyData.SalesRate) && x.MarginPercentage.Equals(bodyData.MarginPercentage) && x.SaleDiscPercentage.Equals(bodyData.SaleDiscPercentage) &&
                        x.Type.Id.Equals(bodyData.Type.Id) && x.SubType.Id.Equals(bodyData.SubType.Id) && x.Style.Id.Equals(bodyData.Style.Id) && x.Variant.Id.Equals(bodyData.Variant.Id) && x.Color.Id.Equals(bodyData.Color.Id) && x.Brand.Id.Equals(bodyData.Brand.Id) && x.Category.Id.Equals(bodyData.Category.Id) && x.SubCategory.Id.Equals(bodyData.SubCategory.Id) && (bodyData.LineInfo.ToLower().Equals(x.LineInfo.ToLower()))).ToList();
                    if (NoBarcodeChekcEntries != null && NoBarcodeChekcEntries.Count > 0)
                    {
                        List<ModifyByStyleNoWindowData> list = new List<ModifyByStyleNoWindowData>();
                        foreach (MedicinesPurchaseVouchersBodyData mrData in NoBarcodeChekcEntries)
                        {
                            ModifyByStyleNoWindowData temp = GetModifyByStyleNoWindowData(mrData);
                            list.Add(temp);
                        }
                        // The dialog receives the clicked row's data plus the list of every
                        // matching row.
                        var data = GetModifyByStyleNoWindowData(bodyData);

                        Transactions.OpeningStockAdvanceModifyByStyleNoWindowUC win = new Transactions.OpeningStockAdvanceModifyByStyleNoWindowUC(data, list);
                        win.cwin.ShowDialog();
                        if (win.cwin.OKClicked)
                        {
                            if (win._bodyDataSource != null && win._bodyDataSource.Count > 0)
                            {
                                // On OK, each matched row whose stock has not been used since
                                // saving (ValidAvailableQty at least PreviousQty) takes the edited
                                // attributes and prices. Other rows are left unchanged.
                                foreach (MedicinesPurchaseVouchersBodyData mrData in NoBarcodeChekcEntries)
                                {
                                    if (mrData.ValidAvailableQty >= mrData.PreviousQty)
                                    {
                                        mrData.Brand = win._data.Brand;
                                        mrData.Category = win._data.Category;
                                        mrData.SubCategory = win._data.SubCategory;
                                        mrData.Type = win._data.Type;
                                        mrData.SubType = win._data.SubType;
                                        mrData.Style = win._data.Style;
                                        mrData.Variant = win._data.Variant;
                                        mrData.Color = win._data.Color;
                                        // Size is not among the matching fields, so matched rows
                                        // can differ in size. Only the clicked row takes the new
                                        // size.
                                        if (mrData == bodyData)
                                            mrData.Size = win._data.Size;
                                        mrData.ConsignmentNo = win._data.ConsignmentNo;
                                        mrData.PartNo2 = win._data.PartNo2;
                                        mrData.Rate = win._data.Rate;
                                        mrData.PRate = win._data.PRate;
                                        mrData.MRP = win._data.MRP;
                                        mrData.MarginPercentage = win._data.MarginPercentage;
                                        mrData.SalesRate = win._data.SalesRate;
                                        mrData.SaleDiscPercentage = win._data.SaleDiscPercentage;
                                    }

                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion - ModifyByStyleNoClick
        #region PurchaseHistoryClick
        /// <summary>
        /// Event Handler For btnHistory_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            // The button only delegates, so the lookup can also be started from elsewhere.
            GetPurchaseHistoryData();
        }
        private void GetPurchaseHistoryData()
        {
            //==========current and existing branch checking================//
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null)
            {
                // Branch, party and location must all be set, but only the branch and party ids
                // are checked to be positive. The failure message still names all three.
                if (_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    DataGridCellInfo DGCI = dgBody.CurrentCell;
                    MedicinesPurchaseVouchersBodyData bodyData = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
                    //==========validation for productChecking================//
                    if (bodyData != null)
                    {
                        if (bodyData.Product != null && bodyData.Product.Id > 0)
                        {
                            // Builds a ReportData element with one Options child whose attributes
                            // carry the menu item, branch, party (as AccountId) and product ids.
                            // This element is the parameter set for the history stored procedure.
                            XElement optionsData = new XElement(TagNames.ReportData.ToString(),
                                        new XElement(TagNames.Options.ToString(),
                                        new XAttribute(TagNames.MenuItemId.ToString(), _menuItemId),
                                        new XAttribute(TagNames.BranchId.ToString(), _viewModel._headerData.Branch.Id),
                                        new XAttribute(TagNames.AccountId.ToString(), _viewModel._headerData.Party.Id),
                                        new XAttribute(TagNames.ProductId.ToString(), bodyData.Product.Id)));
                            //==========Method to get PurchaseHistoryData dataset ================//
                            string result = dch.GetResultFromDataBase(SPName.spHSPGetPurchaseHistoryData.ToString(), optionsData, TransType.PurchaseHistory.ToString());
                            // An empty result shows the no-history message. A non-empty result
                            // that parses to nothing, or to an element without children, shows
                            // nothing at all.
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement transResult = cmh.ConvertStringToXElement(result);
                                if (transResult != null && transResult.HasElements)
                                {
                                    //==========History Window Creating at There Only completed================//
                                    PurchaseHistory uc = new PurchaseHistory(transResult, _menuItemId, "Purchase History");
                                    // The history window is given the branch and product for its
                                    // header before it is shown modally.
                                    uc._viewModel._headerData.Branch = _viewModel._headerData.Branch;
                                    uc._viewModel._headerData.Product = bodyData.Product;
                                    uc.cwin.ShowDialog();
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Warning, "There is no History for this Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Warning, "Please Select Product.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Warning, "Please Select Branch,Location and Party.");
                }
            }
        }
        #endregion  PurchaseHistoryClick
        #region Combo Filling
        /// <summary>
        /// Fills a row's product combo when it loads, but only while constructorOpen is set and no
        /// account window is open. The KeyUp handler is attached on every load, whichever way that
        /// test goes.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<long> comboProductparentIdList = GetBodyProductParentIdList();
            ComboBox cb = sender as ComboBox;
            if (cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();
                    var bData = cb.DataContext as MedicinesPurchaseVouchersBodyData;
                    if (bData != null)
                    {
                        List<CommonMstData> dataList = new List<CommonMstData>();
                        // The master list is fetched only for rows without a product. Rows that
                        // already have one pass an empty list to the helper.
                        if (bData.Product.Id == 0)
                        {

                            #region OldCode
                            // Three-way choice: DNIP 1 uses medicines with dosage forms,
                            // NonInventory 1 uses non-inventory medicines, and anything else uses
                            // medicines. When group ids exist, each branch instead loads the
                            // children of those parent ids with a "%" filter. Without group ids,
                            // it takes the top 50 masters.
                            if (_viewModel._headerData.DNIP == 1)
                            {
                                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                                {
                                    List<int> ids = new List<int>();
                                    ids.Add(Convert.ToInt32(MstTypeId.Inventory));
                                    dataList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(ids, MasterType.Inventory_ChildFromInventory, "%", comboProductparentIdList);
                                }
                                else
                                {
                                    dataList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.Inventory, MasterType.Medicinewithdosageforms);
                                }
                            }
                            else if (_viewModel._headerData.NonInventory == 1)
                            {
                                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                                {
                                    List<int> ids = new List<int>();
                                    ids.Add(Convert.ToInt32(MstTypeId.Inventory));
                                    dataList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(ids, MasterType.Inventory_ChildFromNonInventory, "%", comboProductparentIdList);
                                }
                                else
                                    dataList = lh.GetTop50MastersFromDataBase(MstTypeId.Inventory, MasterType.NonInventoryMedicines);

                            }
                            else
                            {
                                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                                {
                                    List<int> ids = new List<int>();
                                    ids.Add(Convert.ToInt32(MstTypeId.Inventory));
                                    dataList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(ids, MasterType.Inventory_ChildFromGroup, "%", comboProductparentIdList);
                                }
                                else
                                    dataList = lh.GetTop50MastersFromDataBase(MstTypeId.Inventory, MasterType.Medicines);
                            }

                            #endregion OldCode
                        }
                        // The helper gets the combo, the row's current product, the view model's
                        // product list and the freshly fetched list.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, bData.Product, _viewModel.ProductList, dataList);

                    }
                }

                cb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);

            }
        }
        /// <summary>
        /// GetBodyProductParentIdList
        /// </summary>
        /// <returns></returns>
        List<long> GetBodyProductParentIdList()
        {
            // Turns the comma-separated GroupId into long ids. For example, "4,17" or "4, 17"
            // gives [4, 17], and a null or empty GroupId gives an empty list.
            List<long> transList = new List<long>();
            {
                if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
                {
                    string[] idStrings = dgtmpProduct.GroupId.Split(',');
                    if (idStrings != null && idStrings.Count() > 0)
                    {
                        foreach (string id in idStrings)
                        {
                            // Convert.ToInt64 throws FormatException on a non-numeric or empty
                            // piece, such as the middle piece of "4,,17", and that exception stops
                            // the handler that called this method.
                            transList.Add(Convert.ToInt64(id));
                        }
                    }
                }
            }
            return transList;
        }
        /// <summary>
        /// Event Handler For combo_PreviewTextInput
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Uses the same three-way choice as comboProduct_Loaded, but hands each keystroke to
            // the search helper. The group-filtered overloads take the parent ids, while the
            // others take ProductList and 0.
            List<long> comboProductparentIdList = GetBodyProductParentIdList();

            if (_viewModel._headerData.DNIP == 1)
            {
                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, MasterType.Inventory_ChildFromInventory, comboProductparentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, _viewModel.ProductList, MasterType.Medicinewithdosageforms,0);
            }
            else if (_viewModel._headerData.NonInventory == 1)
            {
                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, MasterType.Inventory_ChildFromNonInventory, comboProductparentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, _viewModel.ProductList, MasterType.NonInventoryMedicines,0);
            }
            else
            {
                if (comboProductparentIdList != null && comboProductparentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, MasterType.Inventory_ChildFromGroup, comboProductparentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.Inventory, sender as ComboBox, e, _viewModel.ProductList, MasterType.Medicines,0);
            }
        }
        //comboProduct_KeyDown
        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int id = (sender as ComboBox).TabIndex;
        }
        /// <summary>
        /// Event Handler For combo_KeyUp
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// btnRMA_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            // The button only delegates, so the RMA process can also be started without a click.
            RMAButtonClickProcess();
        }
        /// <summary>
        /// Gives keyboard focus to the RMA button as soon as it loads.
        /// </summary>
        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }

        /// <summary>
        /// RMAButtonClickProcess
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var current = dgBody.CurrentCell;
            MedicinesPurchaseVouchersBodyData currentRow = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;
            // The product's base unit data is fetched once currentRow is known to be body data.
            if (currentRow != null)
            {
                // The barcode type is read from the product's base unit data.
                MstBaseUnitData MstProductBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(currentRow.Product.Id);
                // The barcode dialog is allowed only for manual-barcode rows (ManualBarcode 1)
                // whose type is serial or manual, or whose type is batch with IsUnique 0.
                if (currentRow.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(MstProductBaseUnitData.IsSerialNoProduct) ||
                    (_viewModel.bvh.ValidationForBatchBarcodeTypes(MstProductBaseUnitData.IsSerialNoProduct) && currentRow.IsUnique.Equals(0))) && currentRow.ManualBarcode.Equals(1))
                {
                    // Requires a product and a total of at least one unit. For example, Qty 0 with
                    // FreeQty 1 is enough.
                    if (currentRow.Product.Id > 0 && (currentRow.Qty + currentRow.FreeQty) >= 1)
                    {
                        RMAUCLoadingProcess(currentRow);
                    }
                    else if (currentRow.Product.Id == 0 && currentRow.Qty < 1)
                    {
                        // Reached when there is neither a product nor a Qty of at least 1. A row
                        // with a product but a total below one falls through to the Qty-only
                        // message.
                        msh.MessageBox(MessageType.Warning, "Product should not be Empty and Qty should not be less than One.");
                    }
                    else if (currentRow.Product.Id == 0)
                    {
                        msh.MessageBox(MessageType.Warning, "Product should not be Empty.");
                    }
                    else if (currentRow.Qty < 1)
                    {
                        msh.MessageBox(MessageType.Warning, "Qty should not be less than One.");
                    }
                }
                else
                {
                    // When the dialog is not allowed, a row with a product outside the five listed
                    // batch and serial types, and not marked manual, is told it is not a manual
                    // barcode item. Every other case is asked to select manual barcode.
                    if ((currentRow != null && currentRow.Product != null && currentRow.Product.Id > 0) &&
                        !MstProductBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Rental_Serial_No_Manual_TypeAuto_RMANoBatchNoMRPExpiry)) &&
                        !MstProductBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Inventory_Batch_No_MRP_Expiry_Type)) &&
                        !MstProductBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Rental_Batch_Tag_No_IMEI_Quantity_RMANoBatchNoMRP)) &&
                        !MstProductBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Rental_Batch_Tag_IMEI_Quantity_MRP_RMA_Type)) &&
                        !MstProductBaseUnitData.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Inventory_Batch_No_Expiry_Type)) && !currentRow.ManualBarcode.Equals(1))
                    {
                        msh.MessageBox(MessageType.Warning, "This product is not a manual barcode item.");
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Warning, "Please select manual barcode.");
                    }
                }
            }
        }

        /// <summary>
        /// RMAUCLoadingProcess
        /// </summary>
        /// <param name="data"></param>
        public void RMAUCLoadingProcess(MedicinesPurchaseVouchersBodyData data)
        {
            // The dialog is built from the product, the total quantity (Qty plus FreeQty), the
            // row's RMA list, the whole body list, IsUnique and editMode. The dialog and its
            // window are kept in the uc and cwin fields.
            uc = new BarcodeGenerationUC(data.Product, (data.Qty + data.FreeQty), data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            // For rows pending from a sales invoice-to-challan conversion, the serial number combo
            // is disabled.
            if (data.PendingTypeId == Convert.ToInt32(PendingType.Sales_InvoiceToChallan))
                uc.comboSerialNo.IsEnabled = false;
            cwin.ShowDialog();
            // After the dialog closes, the row is re-read from the current cell, so the results go
            // to whichever row is current at that point.
            data = dgBody.CurrentCell.Item as MedicinesPurchaseVouchersBodyData;

            if (cwin.OKClicked)
            {
                // An exact count is accepted. For example, Qty 2 plus FreeQty 1 needs 3 entries.
                // Each entry is copied as a new RMAData carrying five fields and added to both the
                // row and uc._tempDataSource.
                if ((data.Qty + data.FreeQty) == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData temp in uc._dataSource)
                    {
                        RMAData d = new RMAData();
                        d.SerialNo = temp.SerialNo;
                        d.VoucherNo = temp.VoucherNo;
                        d.Date = temp.Date;
                        d.Details = temp.Details;
                        d.AgainstTransId = temp.AgainstTransId;
                        data.RMADataSource.Add(d);
                        uc._tempDataSource.Add(d);
                    }
                    // The saved copy of the row's previous entries is emptied once the new ones
                    // are accepted.
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A non-unique row accepts a single shared entry even when its quantity is
                    // larger.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData temp in uc._dataSource)
                        {
                            RMAData d = new RMAData();
                            d.SerialNo = temp.SerialNo;
                            d.VoucherNo = temp.VoucherNo;
                            d.Date = temp.Date;
                            d.Details = temp.Details;
                            d.AgainstTransId = temp.AgainstTransId;
                            data.RMADataSource.Add(d);
                            uc._tempDataSource.Add(d);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // On a count mismatch, the row's previous entries are added back from
                        // _tempRowRMADataSource, and this code does not close the window.
                        msh.MessageBox(MessageType.Warning, "Qty doesn't Match.");
                        foreach (RMAData temp in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(temp);
                        }
                    }
                }
            }
            else
            {
                // On cancel, the row's previous entries are restored in the same way.
                foreach (RMAData temp in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(temp);
                }
            }
            // LineInfo is rebuilt from the serials, joined with commas; for example, three entries
            // give "S1, S2, S3". With no entries, LineInfo is left as it was.
            if (data.RMADataSource.Count > 0)
            {
                int i = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData temp in data.RMADataSource)
                {
                    i++;
                    if (i < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + temp.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + temp.SerialNo;
                    }
                }
            }

        }
        #endregion Combo Filling
    }
}
