/*
 * Handles part of the deliveries entry screen: events on the body grid's account, unit and
 * product-alias combos, narration editing through a popup, row insert and delete, and attaching
 * RMA serial numbers to a body row. The RMA path starts in RMAButtonClickProcess, which checks the
 * storage bin, product, quantity and barcode type. It then goes to RMAUCLoadingProcess, which
 * opens a modal barcode window and copies the chosen serials back into the row. From there
 * AddRMADatatoBody fills row attributes from a barcode XML element when row-wise single barcodes
 * are enabled. The WS product strip adds rows either from an entered serial number or from a
 * chosen product, and its combo narrows its list by the comma-separated group ids on the strip's
 * first CustomLabel. The methods share the view model's _headerData and _bodyDataSource, and the
 * IsShortCtrlKeyDown flag links the narration KeyDown and KeyUp handlers.
 */
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.Configuration;
using RalbeFen.Helpers;
using RalbeFen.Reports;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Linq;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for DeliveriesUC.xaml
    /// </summary>
    public partial class DeliveriesUC : UserControl, ITransaction, ITransEInv
    {
        //Start Control Event Region
        #region Start Control Event Region

        private List<long> GetBodyProductParentIdList()
        {
            // Turns dgtmpProduct.GroupId, a comma-separated id string, into longs, so "4,12" gives
            // [4, 12]. A null or empty GroupId gives an empty list, and any part that is not a
            // whole number makes Convert.ToInt64 throw, since nothing here catches it.
            List<long> list = new List<long>();

            if (!String.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] ids = dgtmpProduct.GroupId.Split(',');
                if (ids != null && ids.Count() > 0)
                {
                    foreach (string id in ids)
                    {
                        list.Add(System.Convert.ToInt64(id));
                    }
                }
            }

            return list;
        }

        #endregion
        //End Control Event Region

        //start Dg ComboBox Event Region
        #region Start Dg ComboBox Event Region
        private void dgComboSalesAcc_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only while constructorOpen is true and CustomComboBox.accoountWindowOpened is
            // false; otherwise the Loaded event leaves the combo as it is and does not take focus.
            if (constructorOpen && !CustomComboBox.accoountWindowOpened)
            {
                ComboBox combo = sender as ComboBox;
                if (combo != null)
                {
                    combo.Focus();
                    SalesInvoicesBodyData curr = combo.DataContext as SalesInvoicesBodyData;
                    if (curr != null)
                    {
                        List<CommonMstData> partyCommonDataList = new List<CommonMstData>();
                        // A row with no contra account yet (Id 0) gets the result of
                        // GetPartyListWithCashAndBankAccountsBasedOnBranch for the header branch
                        // as its starting list. A row that already has an account passes an empty
                        // list instead.
                        if (curr.ContraAccount.Id == 0)
                        {
                            partyCommonDataList = ch.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.Accounts, MasterType.sales, _viewModel._headerData.Branch);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(combo, curr.ContraAccount, _viewModel.ContraAccountList, partyCommonDataList);
                    }
                }
            }
        }

        private void dgComboSalesAcc_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The typing and key-down handlers pass the same account type, ContraAccountList,
            // sales master type and header branch, so both keep working from one list and one
            // branch.
            ch.comboCommonMstPreviewTextInput(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.sales, _viewModel._headerData.Branch);
        }

        private void dgComboSalesAcc_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.comboCommonMstPreviewKeyDown(MstTypeId.Accounts, sender as ComboBox, e, _viewModel.ContraAccountList, MasterType.sales, _viewModel._headerData.Branch);
        }

        //end the Dg ComboBox Event Region
        #endregion

        //Start Control Event Region
        #region Start Control Event Region
        private void txtNarration_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                {
                    IsShortCtrlKeyDown = true;
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void miNotepad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The row comes from the grid's current cell. An item that is not a
                // SalesInvoicesBodyData gives null, and NotepadCallingProcess then does nothing.
                var cell = dgBody.CurrentCell;
                SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                NotepadCallingProcess(data);
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void NotepadCallingProcess(SalesInvoicesBodyData data)
        {
            try
            {
                if (data != null)
                {
                    // The result is read from uc.win.OKClicked straight after construction, with
                    // no separate show call here. Only on OK does Narration1 take the edited text;
                    // otherwise the old narration stays.
                    NarrationShortCutKeyForBodyUC uc = new NarrationShortCutKeyForBodyUC(data.Narration1, "Narration");
                    if (uc.win.OKClicked)
                    {
                        data.Narration1 = uc._narrationData.Narration1;
                    }
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void txtNarration_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if (IsShortCtrlKeyDown)
                {
                    if (e.Key == Key.I)
                    {
                        DeliveriesKeyUp(sender as TextBox);
                    }
                }
                IsShortCtrlKeyDown = false;
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }
        /// <summary>
        /// Public entry that accepts any sender. Anything that is not a TextBox bound to a
        /// SalesInvoicesBodyData row does nothing.
        /// </summary>
        public void DeliveriesKeyUp(object sender)
        {
            try
            {
                TextBox textbox = sender as TextBox;
                if (textbox != null)
                {
                    SalesInvoicesBodyData data = textbox.DataContext as SalesInvoicesBodyData;
                    NotepadCallingProcess(data);
                }
            }
            catch (Exception ex)
            {
                msh.MessageBox(MessageType.Error, ex.Message);
            }
        }

        private void txtNarration1_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox textbox = sender as TextBox;
            if (textbox != null)
            {
                // Moves keyboard focus into the narration box as soon as it is loaded.
                textbox.Focus();
            }
        }

        private void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            // The button and any other caller go through the same validation in
            // RMAButtonClickProcess before the popup can open.
            RMAButtonClickProcess();
        }

        private void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            Button btnRMA = sender as Button;
            btnRMA.Focus();
        }

        /// <summary>
        /// Guards the RMA popup. It needs a header storage bin, then a current row with a product
        /// and Qty+FreeQty of at least 1, then a barcode type the view model's validators accept.
        /// Only then does RMAUCLoadingProcess run.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var cell = dgBody.CurrentCell;
            if (_viewModel._headerData.StorageBin.Id > 0)
            {
                SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                // Free quantity counts toward the minimum, so Qty 0 with FreeQty 1 passes.
                if (data != null && data.Product != null && data.Product.Id > 0 && ((data.Qty + data.FreeQty) >= 1))
                {
                    // With row-wise single barcodes on, the row is forced to IsUnique 0 before the
                    // barcode-type check. This lets the batch branch below accept it.
                    if (LoginUserOptions.EnableRowWiseSingleBarcode)
                        data.IsUnique = 0;

                    MasterPropertiesHelper _mh = new MasterPropertiesHelper();
                    // The product's base unit data supplies IsSerialNoProduct, which both barcode
                    // validations use.
                    MstBaseUnitData _mdata = _mh.GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // Accepted when the serial/manual barcode validation passes, or when the batch
                    // validation passes and the row has IsUnique 0. Anything else gets the manual
                    // barcode message.
                    if (data != null && data.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(_mdata.IsSerialNoProduct) ||
                        (_viewModel.bvh.ValidationForBatchBarcodeTypes(_mdata.IsSerialNoProduct) && (data.IsUnique.Equals(0)))))
                    {
                        RMAUCLoadingProcess(data);
                    }
                    else
                    {
                        msh.MessageBox(MessageType.Information, "Please select manual barcode.");
                    }
                }
                else if (data == null || data.Product == null || (data.Product.Id == 0 && data.Qty < 1))
                {
                    msh.MessageBox(MessageType.Information, "Product should not be Empty and Qty should not be less than One.");
                }
                else if (data.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Information, "Product should not be Empty.");
                }
                else if (data.Qty < 1)
                {
                    msh.MessageBox(MessageType.Information, "Qty should not be less than One.");
                }
            }
            else
            {
                // Reached when the header storage bin Id is 0 or below; no row checks are made.
                msh.MessageBox(MessageType.Information, "Please select the storage bin.");
            }


           
        }

        /// <summary>
        /// Opens the barcode window for the row's product and Qty+FreeQty, passing the row's
        /// current RMADataSource, the whole body collection, the row's IsUnique and editMode. It
        /// shows the window as a modal dialog, then writes the chosen serials back into the row.
        /// </summary>
        public void RMAUCLoadingProcess(SalesInvoicesBodyData data)
        {
            uc = new BarcodeWindowForSales(_viewModel._headerData.StorageBin, data.Product, (data.Qty + data.FreeQty), data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;
            // Rows whose PendingTypeId is the direct-sales type that creates no pending entry get
            // the serial number combo disabled in the popup.
            if (data.PendingTypeId == System.Convert.ToInt32(PendingType.SalesInvoice_DirectSales_that_will_not_create_Pending))
                uc.comboSerialNo.IsEnabled = false;
            cwin.ShowDialog();

            // After the dialog closes, the row is read again from the grid's current cell,
            // replacing the argument. Everything below works on whatever row is current at that
            // point.
            data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
            if (cwin.OKClicked)
            {
                // Exact match: the number of chosen entries must equal Qty+FreeQty, so Qty 2 with
                // FreeQty 1 needs 3 entries. The row's list is then rebuilt from field-by-field
                // copies, and each copy is also appended to uc._tempDataSource.
                if ((data.Qty + data.FreeQty) == uc._dataSource.Count)
                {
                    data.RMADataSource.Clear();
                    foreach (RMAData rData in uc._dataSource)
                    {
                        RMAData data1 = new RMAData();
                        data1.SerialNo = rData.SerialNo;
                        data1.VoucherNo = rData.VoucherNo;
                        data1.Date = rData.Date;
                        data1.Details = rData.Details;
                        data1.AgainstTransId = rData.AgainstTransId;

                        data.RMADataSource.Add(data1);

                        uc._tempDataSource.Add(data1);

                        // Each accepted serial can also overwrite the row's colour, size, rates
                        // and expiry through BarcodeAttributesAddingProcessForRMA. With several
                        // serials, the last one applied wins.
                        BarcodeAttributesAddingProcessForRMA(data, rData);
                    }
                    // Cleared once the selection is accepted. The mismatch and Cancel paths
                    // instead append its entries to data.RMADataSource.
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // A count mismatch is still accepted when the row has IsUnique 0 and exactly
                    // one entry was chosen, for example Qty 10 with a single batch serial. The
                    // copying then works the same way as in the exact-match case.
                    if ((data.IsUnique.Equals(0) && uc._dataSource.Count == 1))
                    {
                        data.RMADataSource.Clear();
                        foreach (RMAData rData in uc._dataSource)
                        {
                            RMAData data1 = new RMAData();
                            data1.SerialNo = rData.SerialNo;
                            data1.VoucherNo = rData.VoucherNo;
                            data1.Date = rData.Date;
                            data1.Details = rData.Details;
                            data1.AgainstTransId = rData.AgainstTransId;

                            data.RMADataSource.Add(data1);

                            uc._tempDataSource.Add(data1);
                            BarcodeAttributesAddingProcessForRMA(data, rData);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // The chosen entries are not stored here. The popup stays open, and the
                        // row's RMADataSource gets the entries of uc._tempRowRMADataSource
                        // appended.
                        msh.MessageBox(MessageType.Information, "Qty doesn't Match.");
                        foreach (RMAData rData in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(rData);
                        }
                    }
                }
            }
            else
            {
                // On Cancel the chosen entries are dropped, and the entries of
                // uc._tempRowRMADataSource are appended to the row's list, as in the mismatch
                // case.
                foreach (RMAData rData in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(rData);
                }
            }

            // LineInfo is rebuilt as the serials joined by ", " with no trailing separator, so
            // serials A1, A2 and A3 give "A1, A2, A3". An empty list skips this block and leaves
            // LineInfo as it was.
            if (data.RMADataSource.Count > 0)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData rdata in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + rdata.SerialNo + ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + rdata.SerialNo;
                    }
                }

            }
        }

        /// <summary>
        /// Acts only when row-wise single barcodes are enabled. The serial is looked up with the
        /// header storage bin, and the returned string is parsed into XML elements. Only the first
        /// element is applied to the row; no elements leaves the row unchanged.
        /// </summary>
        private void BarcodeAttributesAddingProcessForRMA(SalesInvoicesBodyData data, RMAData rmaData)
        {
            if (LoginUserOptions.EnableRowWiseSingleBarcode)
            {
                string barData = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(rmaData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);

                List<XElement> xList = abh.GetXelementListByGivenString(barData);
                if (xList != null && xList.Count > 0)
                {
                    AddRMADatatoBody(xList[0], data);
                }
            }
        }

        /// <summary>
        /// Copies each attribute that is present on the element into the row, and a missing
        /// attribute leaves its field unchanged. Any exception ends the method silently, and fields
        /// set before the failing attribute keep their new values.
        /// </summary>
        public void AddRMADatatoBody(XElement xele, SalesInvoicesBodyData data)
        {
            try
            {
                // The colour and size ids are resolved to master data before they are assigned.
                if (xele.Attribute("ColorId") != null)
                    data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);

                if (xele.Attribute("SizeId") != null)
                    data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                if (xele.Attribute("MarginRate") != null)
                    data.MarginPercentage = System.Convert.ToDecimal(xele.Attribute("MarginRate").Value);

                if (xele.Attribute("SDiscRate") != null)
                    data.SaleDiscPercentage = System.Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                if (xele.Attribute("ExpiryDate") != null)
                {
                    // ExpiryDateString is refreshed from ExpiryDateAsddMMyyyy right after the
                    // date, so the two stay in step.
                    data.ExpiryDate = System.Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                    data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                }

                //----------> Set the Rate from PLu -------------------
                if (_viewModel.SetRateAndMRPByChangeOfProductOrUnit(data.Product.Id) == false)
                {
                    // SalesRate becomes Rate only when SetRateAndMRPByChangeOfProductOrUnit
                    // returns false for the product. When it returns true, this attribute is not
                    // copied to Rate.
                    if (xele.Attribute("SalesRate") != null)
                        data.Rate = System.Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }

                // MRP, commission rate and purchase rate are copied whatever the rate call above
                // returned.
                if (xele.Attribute("MRP") != null)
                    data.MRP = System.Convert.ToDecimal(xele.Attribute("MRP").Value);

                if (xele.Attribute("AddlCommissionRate") != null)
                    data.AddlCommissionRate = System.Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);

                if (xele.Attribute("PRate") != null)
                    data.PRate = System.Convert.ToDecimal(xele.Attribute("PRate").Value);

                if (xele.Attribute("SalesRate") != null)
                {
                    // SalesRate and SRate always get the same value, whether or not Rate was set
                    // above.
                    data.SalesRate = System.Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                    data.SRate = System.Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                }
            }
            catch
            {
            }
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;
            // Deletion is only offered while the body has more than one row, so the last row can
            // never be removed. With one row, the handler only resets SelectionUnit.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                if (msh.MessageBox(MessageType.Information, "Are you sure, want to delete the Row?", "Yes", "No"))
                {
                    _viewModel._bodyDataSource.Remove(data);
                    // Row headers are renumbered for the new count so the visible row numbers stay
                    // in sequence.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    // Footer totals are recalculated right after the removal, before the duplicate
                    // check and scheme reapplication.
                    _viewModel.UpdateFooterData();

                    msh.MessageBox(MessageType.Information, "Row deleted successfully.");

                    // The duplicate-product check runs after every deletion, as it does after
                    // every add in the WS product strip.
                    _viewModel.DoNotAllowDuplicateProductsInSales();

                    //Product Wise Schemes
                    if (LoginUserOptions.EnableProductWiseSchemes)
                    {
                        // With product-wise schemes on, every remaining row gets the discount,
                        // quantity-based discount and combo schemes reapplied, in that order.
                        foreach (SalesInvoicesBodyData curr in _viewModel._bodyDataSource)
                        {
                            _viewModel.ApplyDiscSchemes(curr);
                            _viewModel.ApplyQtyBaseDiscSchemes(curr);
                            _viewModel.ApplyComboSchemes(curr);
                        }
                    }
                }
            }

            // Reset on every exit from the handler, including when deletion was skipped or
            // declined.
            dgBody.SelectionUnit = DataGridSelectionUnit.CellOrRowHeader;
        }

        private void miInsertRow_Click(object sender, RoutedEventArgs e)
        {
            var cell = dgBody.CurrentCell;
            // Needs more than one row and a current item that is still in the body before the
            // confirmation is shown.
            if (_viewModel._bodyDataSource.Count > 1)
            {
                SalesInvoicesBodyData data = dgBody.CurrentCell.Item as SalesInvoicesBodyData;
                if (_viewModel._bodyDataSource.Contains(data) && msh.MessageBox(MessageType.Information, "Are you sure, Want To Insert the Row?", "Yes", "No"))
                {
                    // The new row takes the header's contra account and executive.
                    SalesInvoicesBodyData data1 = new SalesInvoicesBodyData(_viewModel) { ContraAccount = _viewModel._headerData.ContraAccount, Executive = _viewModel._headerData.Executive };
                    // Inserted at the current row's index, so it goes above that row. With the
                    // current row at index 2, the new row takes index 2 and the old row moves to
                    // 3.
                    _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(data), data1);
                    // The same renumbering helper used for deletion refreshes the row headers
                    // after the insert.
                    DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    msh.MessageBox(MessageType.Information, "Row Inserted successfully.");
                }
            }
        }

        #endregion
        //End Control Event Region

        //Start DataGrid Event Region
        #region Start DataGrid Event Region
        //Start ComoboBox Event Region
        #region Start ComoboBox Event Region
        private void dgComboUnit_Loaded(object sender, RoutedEventArgs e)
        {
            // Unit combo loading is passed on with only the sender.
            ch.UnitLoadingProcessForCommonMstData(sender);
        }
        #endregion
        //end ComoboBox Event Region

        //----------------------16/12/2017----->Product Alias Checking and Set Focus--------------
        private void comboProductAlias_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox productcombo = sender as ComboBox;
            if (productcombo != null)
            {
                // Uses the same guard as the account combo, but checks
                // ProductComboBox.accoountWindowOpened.
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    productcombo.Focus();

                    SalesInvoicesBodyData curr = productcombo.DataContext as SalesInvoicesBodyData;
                    if (curr != null)
                    {
                        List<CommonMstData> productCommonDataList = new List<CommonMstData>();
                        // A row with no alias yet (Id 0) gets the result of
                        // GetTop50MastersFromDataBase for product aliases as its starting list;
                        // otherwise an empty list is passed.
                        if (curr.ProductAlias.Id == 0)
                        {
                            productCommonDataList = lh.GetTop50MastersFromDataBase(MstTypeId.ProductAliasMstTypeId, MasterType.CommonAutoComplete);
                        }
                        ch.GetMastersListInMasterLoadedEventForAllTypes(productcombo, curr.ProductAlias, _viewModel.ProductAliasList, productCommonDataList);
                    }

                }

                // The KeyUp handler is attached whether or not the guard above passed.
                productcombo.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }

        private void comboProductAlias_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The alias handlers use the CommonAutoComplete master type and pass 0 as the last
            // argument, where the account handlers pass the header branch.
            ch.MasterComboBoxPreviewTextInputNew(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.CommonAutoComplete, 0);
        }

        private void comboProductAlias_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyDown(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.ProductAliasList, MasterType.CommonAutoComplete, 0);
        }
        #endregion
        //End DataGrid Event Region

        //Start PreviewKeyUp Event Region
        #region Start PreviewKeyUp Event Region
        private void comboProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }
        #endregion
        //End PreviewKeyUp Event Region




        // Start Right Click Custom RowHeader
        #region Start Right Click Custom RowHeader
        private void DataGridRNo_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With RMA enabled, right-clicking a row-header label hides every context menu item
            // whose header text is exactly "Insert". Other items stay visible.
            if (LoginUserOptions.EnableRMA)
            {
                ReportDataGridRowHeaderLabel lbl = sender as ReportDataGridRowHeaderLabel;
                if (lbl != null)
                {
                    List<MenuItem> MenuList = new List<MenuItem>();
                    var menuitem = lbl.ContextMenu;
                    if (menuitem != null)
                    {
                        if (menuitem.HasItems == true)
                        {
                            MenuList = menuitem.Items.Cast<MenuItem>().ToList();

                            if (MenuList != null && MenuList.Count > 0)
                            {
                                foreach (MenuItem menu in MenuList)
                                {
                                    if (menu.Header.ToString() == "Insert")
                                    {
                                        menu.Visibility = Visibility.Collapsed;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion
        // End Right Click 

        //Start WSProduct
        #region Start WSProduct
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the barcode box runs the same serial lookup as the Add button does when a
            // serial is present.
            if (e.Key == Key.Enter)
            {
                BarcodeAddingProcess();
            }
        }

        private void comboWSProduct_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the product combo adds the chosen product straight away, without checking
            // the serial box.
            if (e.Key == Key.Enter)
            {
                ProductAddedToBodyByEnteringProduct();
            }
        }

        private void btnAdd_Click_1(object sender, RoutedEventArgs e)
        {
            SetSerialNoDataorProductDatatoDataGridByClickingAddButton();
        }

        /// <summary>
        /// Needs a header serial number and a passing user-defined required check. The lookup
        /// result is parsed into elements. One element is added directly, several open
        /// DuplicateBarcodePopUpUC so the user can pick one, and none adds nothing.
        /// </summary>
        private void BarcodeAddingProcess()
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
            {
                if (DoArticleUserDefinedRequiredValidation())
                {
                    string barData = abh.BarcodeDataAddedtoBodyByEnteringSerialNo(_viewModel._headerData.SerialNo, _viewModel._headerData.StorageBin, txtSerialNo, comboBranch, sbConfigList);

                    List<XElement> xList = abh.GetXelementListByGivenString(barData);
                    if (xList != null && xList.Count > 0)
                    {
                        // Focus returns to txtSerialNo only after a row was added.
                        if (xList.Count == 1)
                        {
                            AddRMADatatoDataGrid(xList[0], editMode);
                            txtSerialNo.Focus();
                        }
                        else
                        {
                            DuplicateBarcodePopUpUC uc = new DuplicateBarcodePopUpUC(xList, _fmData.MenuItemId);

                            if (uc.cwin.OKClicked)
                            {
                                AddRMADatatoDataGrid(uc.xEle, editMode);
                                txtSerialNo.Focus();
                            }
                        }

                        // Runs whenever at least one element was found, even if the duplicate
                        // popup was cancelled.
                        _viewModel.DoNotAllowDuplicateProductsInSales();
                    }
                }
            }
        }

        /// <summary>
        /// A serial number takes priority over a chosen product, so with both filled the barcode
        /// path runs. With neither filled, a missing branch is reported first, then a missing
        /// serial.
        /// </summary>
        private void SetSerialNoDataorProductDatatoDataGridByClickingAddButton()
        {
            if (!String.IsNullOrEmpty(_viewModel._headerData.SerialNo))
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
        /// The product path needs a product Id above 0 and the user-defined required check. After
        /// adding, focus moves to txtSerialNo.
        /// </summary>
        private void ProductAddedToBodyByEnteringProduct()
        {
            if (_viewModel._headerData.Product != null && _viewModel._headerData.Product.Id > 0)
            {
                if (DoArticleUserDefinedRequiredValidation())
                {
                    AddProductDatatoDataGrid();

                    _viewModel.DoNotAllowDuplicateProductsInSales();
                    txtSerialNo.Focus();
                }
            }
            else
            {
                msh.MessageBox(MessageType.Information, "Please enter the Product.");
                comboWSProduct.Focus();
            }

        }

        private void comboWSProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<CommonMstData> cmnList = new List<CommonMstData>();

            // When the strip's first CustomLabel has group ids, the list is fetched by those
            // parent ids for the product-alias master type with the "%" argument. Otherwise the
            // preloaded WSProductList is used.
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
            {
                List<int> masterIds = new List<int>();
                masterIds.Add(System.Convert.ToInt32(MstTypeId.ProductAliasMstTypeId));

                cmnList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(masterIds, MasterType.ProductGridCategories, "%", ids);
            }
            else
            {
                cmnList = _viewModel.WSProductList;
            }

            comboWSProduct.ItemsSource = cmnList;
        }

        private void comboWSProduct_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Key-down and text-input make the same choice between parent ids and WSProductList as
            // the Loaded handler, with ProductGridCategories or SalesInvoice as the master type.
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, MasterType.ProductGridCategories, ids);
            else
                ch.ComboMastersPreviewKeyDownForAuto(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.WSProductList, MasterType.SalesInvoice, 0);
        }

        private void comboWSProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> ids = GetParentIdList();
            if (ids != null && ids.Count > 0)
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, MasterType.ProductGridCategories, ids);
            else
                ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.ProductAliasMstTypeId, sender as ComboBox, e, _viewModel.WSProductList, MasterType.SalesInvoice, 0);
        }

        /// <summary>
        /// Reads GroupId from the first CustomLabel child of spWSProduct and splits it on commas,
        /// so "7,9" gives [7, 9]. No label or an empty GroupId gives an empty list, and a
        /// non-numeric part throws.
        /// </summary>
        private List<long> GetParentIdList()
        {
            List<long> list = new List<long>();
            string ids = string.Empty;

            List<CustomLabel> comboList = spWSProduct.Children.OfType<CustomLabel>().ToList();
            if (comboList != null && comboList.Count > 0)
                ids = comboList[0].GroupId;

            if (!string.IsNullOrEmpty(ids))
            {
                string[] idList = ids.Split(',');
                if (idList != null && idList.Count() > 0)
                {
                    foreach (string id in idList)
                    {
                        list.Add(System.Convert.ToInt64(id));
                    }
                }
            }

            return list;
        }

        private void comboWSProduct_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Key-up handling for the WS product combo is the same call the body product combo
            // uses.
            ch.ComboMastersPreviewKeyUPForAuto(sender as ComboBox, e);
        }

        #endregion
        //End WSProduct
    }
}
