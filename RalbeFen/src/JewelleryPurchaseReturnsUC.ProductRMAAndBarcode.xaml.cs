/*
 * Drives the row-entry grid of a jewellery purchase-returns screen, whose rows live in
 * _viewModel._bodyDataSource. Header input flows from a serial number or a product through
 * BarcodeAddingProcess or ProductAddingProcess into view-model add methods, then a
 * duplicate-product check, then ExpiryDateForScanning, which enables or disables each row's
 * expiry-date cell. The RMA button opens a modal BarcodeWindowForSales dialog, held in the shared
 * buc and cwin fields. Its serial entries replace the current row's RMADataSource only when their
 * count fits the row; otherwise the saved entries are put back. CanAddNewRow reads those same RMA
 * counts to decide whether another row may be added.
 */
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{


    public partial class JewelleryPurchaseReturnsUC : ITransaction
    {

        /// <summary>
        /// Walks every body row and returns false as soon as a row has no product or a Qty of zero
        /// or less. For barcode-tracked products with RMA and a row barcode option on, a unique
        /// serial or manual row needs one RMA entry per unit (Qty 3 needs 3 entries), and any other
        /// tracked row needs exactly one entry. An empty grid returns false because the flag is
        /// never set.
        /// </summary>
        private bool CanAddNewRow()
        {
            // Set true only by rows that pass. Every failing row returns early, so reaching the
            // end with true means all rows passed.
            bool isNewRowEnabled = false;



            foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                if (data.Product.Id > 0 && data.Qty > 0)
                {
                    // Fetched per row for IsSerialNoProduct, which both barcode validations branch
                    // on.
                    MstBaseUnitData masterData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    if (LoginUserOptions.EnableRMA && (LoginUserOptions.EnableRowWiseMultipleBarcodes || LoginUserOptions.EnableRowWiseSingleBarcode) && _viewModel.bvh.ValidationForAllBarcodeTypes(masterData.IsSerialNoProduct))
                    {
                        if (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(masterData.IsSerialNoProduct) && data.IsUnique.Equals(1))
                        {
                            if (data.Qty == data.RMADataSource.Count)
                            {
                                isNewRowEnabled = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            if (data.RMADataSource.Count == 1)
                            {
                                isNewRowEnabled = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else
                    {
                        isNewRowEnabled = true;
                    }
                }
                else return false;
            }
            // The duplicate-product check runs only after every row has passed, and its return
            // value becomes the final answer.
            if (isNewRowEnabled)
                isNewRowEnabled = _viewModel.DoNotAllowDuplicateProducts();


            return isNewRowEnabled;
        }

        //RowNo Click To Select Whole Row From DataGrid
        private void DataGridRNo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clicking the row number selects the whole row. miDelete_Click later switches the
            // grid back to CellOrRowHeader.
            dgBody.SelectionUnit = DataGridSelectionUnit.FullRow;
            dgBody.SelectedItem = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
        }

        private void dpExpiryDate_Loaded(object sender, RoutedEventArgs e)
        {
            // Moves keyboard focus into the date picker as soon as its editing template loads.
            var dp = (sender as TransDefaultDatePicker);
            dp.Focus();
        }


        #region previous retrurn version updated pending

        /// <summary>
        /// Deletes the current row after a Yes/No confirmation, but only when more than one row
        /// exists, so the grid always keeps at least one row. The selection unit is reset to
        /// CellOrRowHeader whether or not anything was deleted.
        /// </summary>
        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var A = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewelleryOpeningStockBodyData data = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(data);
                        // Renumbers the row headers for the reduced count before the footer totals
                        // are recalculated.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        _viewModel.UpdateFooterData();
                        msh.MessageBox(MessageType.Information, "Row deleted successfully.");
                    // Re-run because removing a row changes which products appear more than once.
                    _viewModel.DoNotAllowDuplicateProducts();
                }

            }
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        /// <summary>
        /// Inserts a blank row above the current one, but only when more than one row exists and
        /// the current item is in the collection. The new row takes the header's contra account,
        /// executive and location.
        /// </summary>
        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;
            if (_viewModel._bodyDataSource.Count > 1)
            {
                JewelleryOpeningStockBodyData data = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                if (_viewModel._bodyDataSource.Contains(data) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    JewelleryOpeningStockBodyData d = new JewelleryOpeningStockBodyData(_viewModel);

                    d.ContraAccount = _viewModel._headerData.ContraAccount;
                    d.Executive = _viewModel._headerData.Executive;
                    d.Location = _viewModel._headerData.Location;

                    // Inserting at the current row's index pushes that row down by one. For
                    // example, with the current row at index 2, the new row takes index 2 and the
                    // old one moves to 3.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(data), d);
                        // The same renumbering helper is called with the increased count, so the
                        // headers include the inserted row.
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                        msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }

            }
        }
        #endregion
        #region Combo leave or got focus purchase Account

        /// <summary>
        /// Acts only while constructorOpen is true and no account window is flagged open through
        /// the static CustomComboBox.accoountWindowOpened. A row with no contra account (Id 0) gets
        /// the party list, with cash and bank accounts, for the header branch. Otherwise an empty
        /// list is passed together with the row's current account.
        /// </summary>
        private void dgComboPurchaseAcc_Loaded(object sender, RoutedEventArgs e)
        {
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox customCombo = sender as ComboBox;
                if (customCombo != null)
                {
                    customCombo.Focus();
                    JewelleryOpeningStockBodyData data = customCombo.DataContext as JewelleryOpeningStockBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> accountslist = new List<CommonMstData>();
                        if (data.ContraAccount.Id == 0)
                        {
                            accountslist = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.MST_PARTIES, MasterType.LEDGER, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(customCombo, data.ContraAccount, _viewModel.ContraAccountList, accountslist);
                    }
                }
            }
        }

        /// <summary>
        /// Typed text is searched against ContraAccountList as parties of ledger type, limited to
        /// the header branch.
        /// </summary>
        private void dgComboPurchaseAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.comboCommonMstPreviewTextInput(MstTypeId.MST_PARTIES, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.LEDGER, _viewModel._headerData.Branch);
        }

        /// <summary>
        /// Key navigation uses the same list, type and branch as the text-input handler so both
        /// stay consistent.
        /// </summary>
        private void dgComboPurchaseAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.MST_PARTIES, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.LEDGER, _viewModel._headerData.Branch);
        }

        #endregion

        #region Commo combo selection changed, loaded, getfocus, paste, copy, keyDown

        /// <summary>
        /// Unit combo loading is handed wholly to the combo helper.
        /// </summary>
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ch.UnitLoadingProcessForCommonMstData(sender);
        }
        #endregion

        /// <summary>
        /// Alias search runs over ProductAliasList with the product-alias master type.
        /// </summary>
        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PRODUCTALIAS, 0);
        }

        /// <summary>
        /// Key handling for the alias combo uses the same list and type as its text input.
        /// </summary>
        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.PRODUCTALIAS, 0);
        }


        /// <summary>
        /// Follows the product combo's load pattern. When the row has no alias, the top 50 alias
        /// masters are loaded from the database. The KeyUp handler is attached on every load,
        /// whether or not the preload ran.
        /// </summary>
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    JewelleryOpeningStockBodyData data = combo.DataContext as JewelleryOpeningStockBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> tempList = new List<CommonMstData>();
                        if (data.ProductAlias.Id == 0)
                        {
                            tempList = lh.GetTop50MastersFromDataBase(MstTypeId.MST_TYPEID_LEDGER, MasterType.PRODUCTALIAS);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.ProductAlias, _viewModel.ProductAliasList, tempList);
                    }
                }
                combo.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        
        #region Product_Entry

        /// <summary>
        /// While the screen is being constructed, focuses the product combo and loads it. A row
        /// with no product (Id 0) gets the top 50 ledger-type masters from the database; otherwise
        /// an empty list is passed with the row's current product.
        /// </summary>
        private void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox combo = sender as ComboBox;
            if (combo != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    combo.Focus();
                    JewelleryOpeningStockBodyData data = combo.DataContext as JewelleryOpeningStockBodyData;
                    if (data != null)
                    {
                        List<CommonMstData> tempList = new List<CommonMstData>();
                        if (data.Product.Id == 0)
                        {
                            tempList = lh.GetTop50MastersFromDataBase(MstTypeId.MST_TYPEID_LEDGER, MasterType.LEDGER);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, data.Product, _viewModel.ProductList, tempList);
                    }
                }
                combo.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        /// <summary>
        /// Uses the auto variant of the search helper over ProductList.
        /// </summary>
        private void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.ProductList, MasterType.LEDGER, 0);
        }

        private void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {

            }

            int tabIndex = (sender as ComboBox).TabIndex;
        }
        private void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Opens the master screen whose menu item id equals the combo's TypeId. Nothing happens
        /// when TypeId is 0 or less.
        /// </summary>
        private void AccountsMasterWindowOpen(ProductComboBox customCombo)
        {
            if (customCombo.TypeId > 0)
            {

                // A matching menu item must exist: indexing [0] on an empty list throws
                // ArgumentOutOfRangeException.
                var accountWindow = (from d in LoginUserSession._FusilMenuItemDataList
                                     where d.MenuItemId.Equals(customCombo.TypeId)
                                     select d).ToList()[0];

                MainWindowPanelHelper mwph = new MainWindowPanelHelper();
                MainWindowPanel mainWindow = mwph.GetMainWindow();
                // With no main window, the screen is not assigned and the static type id is left
                // unchanged.
                if (mainWindow != null)
                {
                    mwph.AssignScreenToContentPanel(mainWindow, accountWindow.MenuItemId);
                    mainWindow.MinimizeContainer.IsEnabled = false;
                    // Recorded in a static field, so it is shared by every ProductComboBox.
                    ProductComboBox.typeIdOfComboBox = customCombo.TypeId;
                }

            }
        }


        /// <summary>
        /// Key handling pairs with the auto text-input search over ProductList.
        /// </summary>
        private void comboProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.ProductList, MasterType.LEDGER, 0);
        }

        /// <summary>
        /// Key-up handling goes through the auto helper, with no master list passed.
        /// </summary>
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        /// <summary>
        /// Reads the row from the grid's current cell rather than from the sender, then
        /// re-evaluates whether that row's expiry cell is editable.
        /// </summary>
        private void comboProduct_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            JewelleryOpeningStockBodyData data = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
            ExpiryDateEnableProcess(data);
        }


        #endregion
        #region RMA logic
        /// <summary>
        /// All checks and the dialog live in NewRMAButtonClickProcess, which is public.
        /// </summary>
        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            NewRMAButtonClickProcess();
        }

        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            // Focuses the RMA button as soon as it appears in the cell.
            var btn = sender as Button;
            btn.Focus();
        }

        /// <summary>
        /// Needs a storage bin on the header, and a current row with a product and Qty of at least
        /// 1. Each failed condition shows its own message instead of opening the dialog.
        /// </summary>
        public void NewRMAButtonClickProcess()
        {
            var customCell = dgBody.CurrentCell;
            if (_viewModel._headerData.StorageBin.Id > 0)
            {
                JewelleryOpeningStockBodyData data = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
                if (data != null && data.Product != null && data.Product.Id > 0 && data.Qty >= 1)
                {
                    // Forcing IsUnique to 0 makes the row use row-level RMA, with one entry for
                    // the whole quantity.
                    if (LoginUserOptions.EnableRowWiseSingleBarcode)
                        data.IsUnique = 0; //For Row level RMA
                    MstBaseUnitData masterData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // Since && binds tighter than ||, the dialog opens for serial or manual
                    // barcode products, or for batch products whose row has IsUnique 0.
                    if (data != null && data.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(masterData.IsSerialNoProduct) ||
                        _viewModel.bvh.ValidationForBatchBarcodeTypes(masterData.IsSerialNoProduct) && data.IsUnique.Equals(0)))
                    {
                        NewRMAUCLoadingProcess(data);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select manual barcode.");
                    }
                }
                else if (data == null || data.Product == null || (data.Product.Id == 0 && data.Qty < 1))
                {
                    // Reached when the row or product is missing, or when the product Id is 0 and
                    // Qty is below 1 together.
                    msh.MessageBox(MessageType.Information, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (data.Product.Id == 0)
                {
                    // Product is empty while Qty is at least 1.
                    msh.MessageBox(MessageType.Information, "Product should not be Empty.");
                }
                else if (data.Qty < 1)
                {
                    // Product is set but Qty is below 1.
                    msh.MessageBox(MessageType.Information, "Qty should not be less than One.");
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please select the storage bin.");
            }
        }

        /// <summary>
        /// Opens the RMA dialog modally, giving it the storage bin, product, quantity, the row's
        /// RMA list, all rows, IsUnique and editMode. Rows from opening-stock pending entries
        /// cannot pick a serial number. After the dialog closes, the row's LineInfo is rebuilt from
        /// whatever RMA entries remain.
        /// </summary>
        public void NewRMAUCLoadingProcess(JewelleryOpeningStockBodyData data)
        {
            buc = new BarcodeWindowForSales(_viewModel._headerData.StorageBin, data.Product, data.Qty, data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(buc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            if (data.PendingTypeId == Convert.ToInt32(TalleTor.LandevelEnums.PendingType.OpeningStockPendingTypeId))
                buc.comboSerialNo.IsEnabled = false;
            cwin.ShowDialog();
            // Re-reads the current row after the modal dialog. Results go to whichever row is
            // current when the dialog closes.
            data = dgBody.CurrentCell.Item as JewelleryOpeningStockBodyData;
            if (cwin.OKClicked)
            {
                // The entries are accepted when their count equals the row quantity. For example,
                // Qty 3 with 3 serials is accepted.
                if (data.Qty == buc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData rma in buc._dataSource)
                    {
                        // Copies five fields into a new RMAData, so the row holds its own objects
                        // rather than the dialog's.
                        RMAData r = new RMAData();
                        r.SerialNo = rma.SerialNo;
                        r.VoucherNo = rma.VoucherNo;
                        r.Date = rma.Date;
                        r.Details = rma.Details;
                        r.AgainstTransId = rma.AgainstTransId;
                        data.RMADataSource.Add(r);
                        buc._tempDataSource.Add(r);//To clear Deleted DataSource from tempDataSource
                        // Applies barcode attributes for each entry in turn, so with several
                        // entries the last one's values remain on the row.
                        BarcodeAttributesAddingProcessForRMA(data, rma);
                    }
                    // Emptied once the row's list has been replaced from the dialog.
                    buc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // Row-level case: a non-unique row accepts a single entry whatever its
                    // quantity. For example, Qty 5 with one batch barcode is accepted.
                    if (data.IsUnique.Equals(0) && buc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData rma in buc._dataSource)
                        {
                            RMAData r = new RMAData();
                            r.SerialNo = rma.SerialNo;
                            r.VoucherNo = rma.VoucherNo;
                            r.Date = rma.Date;
                            r.Details = rma.Details;
                            r.AgainstTransId = rma.AgainstTransId;
                            data.RMADataSource.Add(r);
                            buc._tempDataSource.Add(r);//To clear Deleted DataSource from tempDataSource
                            BarcodeAttributesAddingProcessForRMA(data, rma);
                        }
                        buc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // The dialog stays as it is and the entries held in
                        // buc._tempRowRMADataSource are appended back onto the row.
                        msh.MessageBox(MessageType.Information, "Qty doesn't Match.");
                        //To add again RMAData to the RMADataSource when Qty not match
                        foreach (RMAData rma in buc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(rma);
                        }
                    }
                }
            }
            else
            {
                //To add again RMAData to the RMADataSource when Cancel Clicked
                foreach (RMAData rma in buc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(rma);
                }
            }
            // Joins the serial numbers with ", " and leaves no trailing separator. For example,
            // A1, A2, A3 gives "A1, A2, A3". An empty list leaves LineInfo unchanged.
            if (data.RMADataSource.Count > 0)
            {
                int count = 0;
                data.LineInfo = System.String.Empty;
                foreach (RMAData dt in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + dt.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + dt.SerialNo;
                    }
                }
            }
        }

        /// <summary>
        /// Only with row-wise single barcode on: looks up the barcode configuration for the entry's
        /// serial number in the header storage bin and applies the first element returned.
        /// </summary>
        private void BarcodeAttributesAddingProcessForRMA(JewelleryOpeningStockBodyData data,RMAData rmaData)
        {
            if (LoginUserOptions.EnableRowWiseSingleBarcode)
            {
                string barcodeConfigString = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(rmaData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);
                List<XElement> eleList = abh.GetXelementListByGivenString(barcodeConfigString);
                if (eleList != null && eleList.Count > 0)
                {
                    AddNewRMADatatoBody(eleList[0], data);
                }
            }
        }

        /// <summary>
        /// Copies optional attributes from the barcode element onto the row. A missing attribute
        /// leaves its field unchanged. Colour and size ids are resolved to master data, and
        /// SalesRate sets both SalesRate and SRate. Any exception is caught and ignored, so fields
        /// before a bad value stay set and later ones are skipped. For example, an unreadable PRate
        /// keeps colour through expiry date but sets no PRate or sales rates.
        /// </summary>
        public void AddNewRMADatatoBody(XElement xele, JewelleryOpeningStockBodyData data)
        {
            try
            {
                #region Color
                if (xele.Attribute("ColorId") != null)
                    data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                #endregion
                #region Size
                if (xele.Attribute("SizeId") != null)
                    data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                #endregion
                #region Margin Percentage
                if (xele.Attribute("MarginRate") != null)
                    data.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                #endregion
                #region Sales Discount Percentage
                if (xele.Attribute("SDiscRate") != null)
                    data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                #endregion
                #region Expiry Date
                if (xele.Attribute("ExpiryDate") != null)
                    data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                #endregion
                #region P Rate
                if (xele.Attribute("PRate") != null)
                    data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                #endregion
                #region Sales Rate
                if (xele.Attribute("SalesRate") != null)
                {
                    data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
                #endregion
            }
            catch
            {
            }
        }
        #endregion
        #region Text_Entry

        /// <summary>
        /// Enter adds the scanned serial, then re-checks expiry-cell enablement for every row.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                BarcodeAddingProcess();
                //To allow for scanning and typing process
                ExpiryDateForScanning();
            }
        }

        /// <summary>
        /// Routes to the serial-number or the product path, depending on which header field is
        /// filled.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
            //To allow for scanning and typing process
            ExpiryDateForScanning();
        }

        #endregion

        #region product_Entry



        /// <summary>
        /// With EnableSM on, Enter goes through the barcode-aware product path; otherwise the
        /// product is added directly.
        /// </summary>
        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                if (LoginUserOptions.EnableSM)
                {
                    ProductAddingProcess();
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
        }
        #endregion


        #region JewelleryAttributes

        /// <summary>
        /// Looks up the jewellery barcode configuration for the header serial number. A single
        /// match is added at once. Several matches open DuplicateBarcodePopUpUC, and the element
        /// picked there is added only when OK was clicked. When nothing is found, no row is added.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            string barcodeConfigString = abh.BarcodeDataAddedtoBodyByEnteringSerialNoForJewellery(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sBConfigList);
            List<XElement> eleList = abh.GetXelementListByGivenString(barcodeConfigString);
            if (eleList != null && eleList.Count > 0)
            {
                if (eleList.Count == 1)
                {
                    _viewModel.AddRMADatatoDataGridPurchaseReturns(eleList[0]);
                    txtSerialNo.Focus();
                }
                else
                {
                    DuplicateBarcodePopUpUC buc = new DuplicateBarcodePopUpUC(eleList, _fmData.MenuItemId);
                    if (buc.cwin.OKClicked)
                    {
                        _viewModel.AddRMADatatoDataGridPurchaseReturns(buc.xEle);
                        txtSerialNo.Focus();
                    }
                }

                // Runs whenever any element was found, even if the popup was cancelled.
                _viewModel.DoNotAllowDuplicateProducts();




            }
        }

        /// <summary>
        /// Requires a header product. Barcode-tracked products are resolved through their barcode
        /// configuration, with the same single-or-popup choice as serial entry. Other products fall
        /// back to ProductAddedToBodyByEnteringProduct.
        /// </summary>
        private void ProductAddingProcess()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                MstBaseUnitData masterData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_viewModel._headerData.Product.Id);
                if (_viewModel.bvh.ValidationForAllBarcodeTypes(masterData.IsSerialNoProduct))
                {
                    string barcodeConfigString = abh.ProductDataAddedtoBody(_viewModel._headerData.Product, _viewModel._headerData.StorageBin, comboWSProduct, comboBranch);
                    List<XElement> eleList = abh.GetXelementListByGivenString(barcodeConfigString);
                    if (eleList != null && eleList.Count > 0)
                    {
                        if (eleList.Count == 1)
                        {
                            _viewModel.AddRMADatatoDataGridPurchaseReturns(eleList[0]);
                            // Clears the header product after a successful add so the next entry
                            // starts empty.
                            _viewModel._headerData.Product = null;
                            txtSerialNo.Focus();
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC buc = new DuplicateBarcodePopUpUC(eleList, _fmData.MenuItemId);
                            if (buc.cwin.OKClicked)
                            {
                                _viewModel.AddRMADatatoDataGridPurchaseReturns(buc.xEle);
                                _viewModel._headerData.Product = null;
                                txtSerialNo.Focus();
                            }
                        }

                        _viewModel.DoNotAllowDuplicateProducts();
                    }
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Re-evaluates every row, since a scan may add or change several rows.
        /// </summary>
        private void ExpiryDateForScanning()
        {
            foreach (JewelleryOpeningStockBodyData data in _viewModel._bodyDataSource)
            {
                ExpiryDateEnableProcess(data);
            }
        }

        /// <summary>
        /// Finds the row's expiry-date cell and disables it for barcode-tracked products, enabling
        /// it for others. Rows with no product leave the cell unchanged. Nothing happens if the row
        /// or cell container cannot be produced.
        /// </summary>
        private void ExpiryDateEnableProcess(JewelleryOpeningStockBodyData data)
        {
            int index = _viewModel._bodyDataSource.IndexOf(data);

            // With a virtualizing grid, ContainerFromIndex returns null for rows not yet
            // generated, hence the layout update and scroll before the retry.
            DataGridRow row = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(index);


            if (row == null)
            {
                this.dgBody.UpdateLayout();
                this.dgBody.ScrollIntoView(this.dgBody.Items[index]);
                row = (DataGridRow)this.dgBody.ItemContainerGenerator.ContainerFromIndex(index);
            }
            if (row != null)
            {
                DataGridCellsPresenter presenter = GetVisualChild<DataGridCellsPresenter>(row);
                if (presenter == null)
                {
                    // Scrolling to the first column makes the grid generate the row's cells before
                    // the presenter is searched again.
                    this.dgBody.ScrollIntoView(this.dgBody.Items[index], this.dgBody.Columns[0]);
                    presenter = GetVisualChild<DataGridCellsPresenter>(row);
                }


                if (presenter != null)
                {
                    if (presenter.Items != null)
                    {
                        // The cell is found by the expiry column's position in Columns.
                        int itemIndex = this.dgBody.Columns.IndexOf(dgtcExpiryDate);
                        DataGridCell gridCell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(itemIndex);

                        if (gridCell != null)
                        {
                            if (data.Product != null && data.Product.Id > 0)
                            {
                                MstBaseUnitData masterData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                                if (_viewModel.bvh.ValidationForAllBarcodeTypes(masterData.IsSerialNoProduct))
                                {
                                    gridCell.IsEnabled = false;
                                }
                                else
                                    gridCell.IsEnabled = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first descendant of type T. Each child is tested
        /// before its own subtree is searched. Returns null when no descendant matches.
        /// </summary>
        public static T GetVisualChild<T>(System.Windows.Media.Visual parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);

            int numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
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
        /// Priority order: a header serial number wins, then a header product, and otherwise a
        /// prompt. The prompt asks for a branch when none is set and for a serial number when a
        /// branch is set.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                BarcodeAddingProcess();
            }
            else if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (LoginUserOptions.EnableSM)
                {
                    ProductAddingProcess();
                }
                else
                {
                    ProductAddedToBodyByEnteringProduct();
                }
            }
            else
            {
                if ((_viewModel._headerData.Branch != null && _viewModel._headerData.Branch.Id > 0))
                {
                    if (String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
                    {
                        msh.MessageBox(MessageType.Information, "Please enter SerialNo.");
                        txtSerialNo.Focus();
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Information, "Please enter Branch.");
                    comboBranch.Focus();
                }

            }
        }

        /// <summary>
        /// Adds the header product as a plain row, with no barcode lookup, and returns focus to the
        /// serial box.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                _viewModel.AddProductDatatoDataGrid();
                txtSerialNo.Focus();
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }
        }

        /// <summary>
        /// Both branches search WSProductList, using ledger type under EnableSM and jewellery type
        /// otherwise.
        /// </summary>
        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (LoginUserOptions.EnableSM)
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.WSProductList, MasterType.LEDGER, 0);
            }
            else
            {
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MST_TYPEID_LEDGER, sender as ComboBox, e, _viewModel.WSProductList, MasterType.JEWELLERY, 0);
            }
        }


        /// <summary>
        /// Key-up handling goes through the same auto helper as the product combo.
        /// </summary>
        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion

    }
}
