/*
 * Handles the purchase voucher body grid's commands: editing a group of matching rows through the
 * modify-by-style window, copying one row and pasting a reflected duplicate above the selected
 * row, showing purchase history for the current row's product, filling and filtering the product
 * combo box, and collecting RMA serial entries for a row through a barcode dialog. Every row
 * command works on the current cell's item and on _viewModel._bodyDataSource. Copy stores the row
 * in the obj field and paste reads it, so paste does nothing until a copy has run.
 * RMAUCLoadingProcess keeps its dialog in the uc and cwin fields, and it rebuilds the row's
 * LineInfo. The modify-by-style command later uses LineInfo as part of its match key.
 */
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors;
using PrivoLia.TransactionsModel;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Xml.Linq;
using MessageType = TalleTor.LandevelEnums.MessageType;
using MasterType = TalleTor.LandevelEnums.MasterType;
using PendingType = TalleTor.LandevelEnums.PendingType;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// Interaction logic for PurchaseVouchersUC.xaml
    /// </summary>
    public partial class PurchaseVouchersUC : UserControl, ITransaction, IComponentConnector, IStyleConnector
    {
        /// <summary>
        /// Runs only when RMA is enabled, garments or footwear is enabled, and the voucher is in
        /// edit mode. It gathers the rows that share the current row's attributes and shows them in
        /// the modify-by-style window, using the current row as the template. On OK it writes the
        /// window's edited values back onto those rows.
        /// </summary>
        void miModifyByStyleNo_Click(object sender, RoutedEventArgs e)
        {
            if (LoginUserOptions.EnableRMA)
            {
                if((LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && editMode)
                {
                    PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if (data != null)
                    {
                        // Rows are grouped only when every listed field is equal. A Rate of 10
                        // against 10.5, or a different Color id, keeps rows apart. LineInfo is
                        // compared lower-cased, so "SN1" and "sn1" count as the same, while rows
                        // carrying different RMA serial lists do not match.
                        List<PurchaseVouchersBodyData> list = _viewModel._bodyDataSource.Where(x => x.ConsignmentNo.Equals(data.ConsignmentNo) && x.Product.Id.Equals(data.Product.Id) && x.PartNo2.Equals(data.PartNo2) && x.Rate.Equals(data.Rate) && x.SalesRate.Equals(data.SalesRate) && x.MarginPercentage.Equals(data.MarginPercentage) && x.SaleDiscPercentage.Equals(data.SaleDiscPercentage) && x.Type.Id.Equals(data.Type.Id) && x.SubType.Id.Equals(data.SubType.Id) && x.Style.Id.Equals(data.Style.Id) && x.Variant.Id.Equals(data.Variant.Id) && x.Color.Id.Equals(data.Color.Id) && x.Brand.Id.Equals(data.Brand.Id) && x.Category.Id.Equals(data.Category.Id) && x.SubCategory.Id.Equals(data.SubCategory.Id) && data.LineInfo.ToLower().Equals(x.LineInfo.ToLower())).ToList();

                        // Each matched row is converted to the window's row type. The current row
                        // is converted a second time on its own as the single record the window
                        // edits.
                        if (list != null && list.Count > 0)
                        {
                            List<ModifyByStyleNoWindowData> bodyData = new List<ModifyByStyleNoWindowData>();

                            foreach (PurchaseVouchersBodyData item in list)
                            {
                                ModifyByStyleNoWindowData mbsnwdData = GetModifyByStyleNoWindowData(item);
                                bodyData.Add(mbsnwdData);
                            }

                            ModifyByStyleNoWindowData data1 = GetModifyByStyleNoWindowData(data);

                            OpeningStockAdvanceModifyByStyleNoWindowUC obj = new OpeningStockAdvanceModifyByStyleNoWindowUC(data1, bodyData);
                            obj.cwin.ShowDialog();

                            // Nothing is written back unless the user pressed OK and the window
                            // still holds at least one row.
                            if (obj.cwin.OKClicked)
                            {
                                if (obj._bodyDataSource != null && obj._bodyDataSource.Count > 0)
                                {
                                    foreach (PurchaseVouchersBodyData item in list)
                                    {
                                        // Rows whose valid available quantity is below their
                                        // previous quantity are skipped and keep their values.
                                        // ValidAvailableQty 3 with PreviousQty 5 is left alone,
                                        // while 5 with 5 is updated.
                                        if (item.ValidAvailableQty >= item.PreviousQty)
                                        {
                                            item.Brand = obj._data.Brand;
                                            item.Category = obj._data.Category;
                                            item.SubCategory = obj._data.SubCategory;
                                            item.Type = obj._data.Type;
                                            item.SubType = obj._data.SubType;
                                            item.Style = obj._data.Style;
                                            item.Variant = obj._data.Variant;
                                            item.Color = obj._data.Color;
                                            // This is a reference comparison, so Size is changed
                                            // only on the row the command was started from. The
                                            // other matched rows keep their own sizes.
                                            if (item == data)
                                                item.Size = obj._data.Size;
                                            item.ConsignmentNo = obj._data.ConsignmentNo;
                                            item.PartNo2 = obj._data.PartNo2;
                                            item.Rate = obj._data.Rate;
                                            item.PRate = obj._data.PRate;
                                            item.MRP = obj._data.MRP;
                                            item.MarginPercentage = obj._data.MarginPercentage;
                                            item.SalesRate = obj._data.SalesRate;
                                            item.SaleDiscPercentage = obj._data.SaleDiscPercentage;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                      
            }
        }
        
        void miPaste_Click(object sender, RoutedEventArgs e)
        {
            AddNewRowToTheDataGrid();
        }
        /// <summary>
        /// Inserts a duplicate of the row held in obj just above the selected row. It does nothing
        /// when the body has one row or fewer, or when nothing has been copied yet.
        /// </summary>
        private void AddNewRowToTheDataGrid()
        {
            var a = dgBody.CurrentCell;
            if(_viewModel._bodyDataSource.Count > 1 && obj != null)
            {
                try
                {
                    // The new row is built against the view model, and then every writable
                    // property is filled from the copied row in declaration order.
                    PurchaseVouchersBodyData data = new PurchaseVouchersBodyData(_viewModel);

                    PropertyMethod(obj, data);

                    PurchaseVouchersBodyData selectedItem = dgBody.SelectedItem as PurchaseVouchersBodyData;

                    if(selectedItem != null)
                    {
                        // RNo is the selected row's 1-based position. With the third row selected
                        // (index 2), the copy gets RNo 3 and is inserted at index 2, which moves
                        // the selected row down to index 3. The row header helper is then given
                        // the new row count.
                        data.RNo = _viewModel._bodyDataSource.IndexOf(selectedItem) + 1;
                        _viewModel._bodyDataSource.Insert(_viewModel._bodyDataSource.IndexOf(selectedItem), data);
                        DataGridHelper.RefreshingDataGridRowHeaderByRowDeletion(dgBody, _viewModel._bodyDataSource.Count);
                    }                    
                }
                catch (Exception ex)
                {
                                        
                }
            }
        }
        /// <summary>
        /// Puts the cursor in column 2 of the given row, makes that cell the grid's current cell,
        /// and starts editing it. It does nothing when the body is empty or when
        /// DataGridHelper.GetCell returns null for that position.
        /// </summary>
        public void FocusToProduct(int index)
        {
            if(_viewModel._bodyDataSource != null && _viewModel._bodyDataSource.Count > 0)
            {
                DataGridCell cell = DataGridHelper.GetCell(dgBody, index, 2);
                if (cell != null)
                {
                    cell.Focus();
                    DataGridCellInfo gridCellInfo = new DataGridCellInfo(cell);
                    dgBody.CurrentCell = gridCellInfo;
                    dgBody.BeginEdit();                    
                }
            }
        }
        /// <summary>
        /// Copies each writable public property from dataOld to dataNew by matching names.
        /// Properties are read from dataNew's type and ordered by MetadataToken, so the setters run
        /// in the order the properties are declared. Any setter that depends on an earlier property
        /// therefore sees the copied value. It does nothing if either argument is null.
        /// </summary>
        void PropertyMethod(object dataOld, object dataNew)
        {
            if(dataOld != null && dataNew != null)
            {
                var propertyList = dataNew.GetType().GetProperties();

                if (propertyList != null)
                {
                    List<PropertyInfo> propertyInfoCollection = propertyList.OrderBy(x => x.MetadataToken).ToList();
                    
                    foreach (PropertyInfo pro in propertyInfoCollection)
                    {                        
                        if (pro.CanWrite)
                        {
                            if (pro.CanWrite)
                            {
                                dataNew.GetType().GetProperty(pro.Name).SetValue(dataNew, dataOld.GetType().GetProperty(pro.Name).GetValue(dataOld, null), null);
                            }
                        }
                    }
                }
            }
        }
        void miCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyRowFromDataGrid();   
        }
        /// <summary>
        /// Stores the current cell's item in obj for a later paste. It only runs when the body has
        /// more than one row, so with a single row any earlier copy is kept.
        /// </summary>
        private void CopyRowFromDataGrid()
        {
            var a = dgBody.CurrentCell;
            if(_viewModel._bodyDataSource.Count > 1)
            {
                PurchaseVouchersBodyData selectedItem = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                obj = dgBody.CurrentCell.Item;
            }
            
        }

        void btnHistory_Click(object sender, RoutedEventArgs e)
        {
            GetPurchaseHistoryData();
        }
        /// <summary>
        /// Needs the header's branch, party and location objects, plus positive branch and party
        /// ids, and a current row that has a product. It sends the procedure a ReportData/Options
        /// element with MenuItemId, BranchId, AccountId and ProductId attributes, using the
        /// PrintReport transaction type. The history dialog opens only when the result is
        /// non-empty, parses, and has child elements.
        /// </summary>
        private void GetPurchaseHistoryData()
        {
            // When branch, party or location is null, the method ends here with no message. The
            // "Please Select" message below covers only ids that are zero or less.
            if (_viewModel._headerData.Branch != null && _viewModel._headerData.Party != null && _viewModel._headerData.Location != null)
            {
                if(_viewModel._headerData.Branch.Id > 0 && _viewModel._headerData.Party.Id > 0)
                {
                    var a = dgBody.CurrentCell;
                    PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
                    if(data != null)
                    {
                        if (data.Product != null && data.Product.Id > 0)
                        {
                            XElement xeleRoot = new XElement("ReportData",
                            new XElement("Options",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("BranchId", _viewModel._headerData.Branch.Id),
                                            new XAttribute("AccountId", _viewModel._headerData.Party.Id),
                                            new XAttribute("ProductId", data.Product.Id)));

                            string result = dch.GetResultFromDataBase(SPName.SpGetPurchaseProductHistory.ToString(), xeleRoot, TransType.PrintReport.ToString());
                            // An empty or null result shows the no-history message. A result that
                            // parses but has no child elements shows neither the dialog nor a
                            // message.
                            if (!string.IsNullOrEmpty(result))
                            {
                                XElement xeleResult = cmh.ConvertStringToXElement(result);
                                if (xeleResult != null)
                                {
                                    if (xeleResult.HasElements)
                                    {
                                        PurchaseHistory obj = new PurchaseHistory(xeleResult,_menuItemId,"Purchase History");
                                        // The dialog's header gets the voucher's branch and the
                                        // row's product before it is shown modally.
                                        obj._viewModel._headerData.Branch = _viewModel._headerData.Branch;                                        
                                        obj._viewModel._headerData.Product = data.Product;
                                        obj.cwin.ShowDialog();
                                    }
                                }
                            }
                            else
                            {
                                msh.MessageBox(MessageType.Error, "There is no History for this Product.");
                            }
                        }
                        else
                        {
                            msh.MessageBox(MessageType.Error, "Please Select Product.");
                        }
                    }
                }
                else
                {
                    msh.MessageBox(MessageType.Error, "Please Select Branch,Location and Party.");
                }
            }
        }

        /// <summary>
        /// While constructorOpen is set and the product account window is not open, this focuses
        /// the combo. For a row that has no product yet (Id 0), it preloads a candidate list and
        /// then passes the combo, the row's product, the view model's product list and the
        /// candidates to the combo helper.
        /// </summary>
        void comboProduct_Loaded(object sender, RoutedEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
           
            ComboBox cb = sender as ComboBox;

            if(cb != null)
            {
                if (constructorOpen && !ProductComboBox.accoountWindowOpened)
                {
                    cb.Focus();

                    PurchaseVouchersBodyData item = cb.DataContext as PurchaseVouchersBodyData;
                    if (item != null)
                    {
                        List<CommonMstData> combinedFilteredList = new List<CommonMstData>();

                        // The product kind is chosen the same way as in
                        // comboProduct_PreviewTextInput. DNIP == 1 selects products, NonInventory
                        // == 1 selects non-inventory products, and anything else selects saleable
                        // products. DNIP is checked first, so it wins when both are 1.
                        if (item.Product.Id == 0)
                        {
                            if (_viewModel._headerData.DNIP == 1)
                            {
                                // When the product column has parent group ids, the candidates are
                                // the group master type limited to those parents, with "%" as the
                                // search text. Otherwise the list comes from
                                // GetTop50MastersFromDataBase for the plain type.
                                if(parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> branchListForFilter = new List<int>();
                                    // The filter list holds one entry: the top-product master type
                                    // id converted to int.
                                    branchListForFilter.Add(Convert.ToInt32(MstTypeId.MstTypeIdTopProduct));                                    
                                    combinedFilteredList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(branchListForFilter, MasterType.GroupProducts,"%", parentIdList);
                                }
                                else
                                {
                                    combinedFilteredList = _viewModel.lh.GetTop50MastersFromDataBase(MstTypeId.MstTypeIdTopProduct, MasterType.Products);
                                }

                            }
                            else if(_viewModel._headerData.NonInventory == 1)
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> branchListForFilter = new List<int>();
                                    branchListForFilter.Add(Convert.ToInt32(MstTypeId.MstTypeIdTopProduct));                                    
                                    combinedFilteredList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(branchListForFilter, MasterType.GroupNonInventoryProducts, "%", parentIdList);
                                }
                                else
                                {
                                    combinedFilteredList = lh.GetTop50MastersFromDataBase(MstTypeId.MstTypeIdTopProduct, MasterType.NonInventoryProducts);
                                }
                            }
                            else
                            {
                                if (parentIdList != null && parentIdList.Count > 0)
                                {
                                    List<int> branchListForFilter = new List<int>();
                                    branchListForFilter.Add(Convert.ToInt32(MstTypeId.MstTypeIdTopProduct));                                    
                                    combinedFilteredList = lh.GetCommonMasterListByParentIdInCommonMstDataFormat(branchListForFilter, MasterType.GroupSaleableProduct, "%", parentIdList);
                                }
                                else
                                {
                                    combinedFilteredList = lh.GetTop50MastersFromDataBase(MstTypeId.MstTypeIdTopProduct, MasterType.SaleableProduct);
                                }
                            }
                        }

                        // A row that already has a product skips the preload and reaches the
                        // helper with an empty candidate list.
                        ch.GetMastersListInMasterLoadedEventForAllTypes(cb, item.Product, _viewModel.ProductList, combinedFilteredList);
                    }
                }

                // This line sits outside the constructorOpen check, so the KeyUp handler is added
                // each time the combo raises Loaded.
                cb.KeyUp += new KeyEventHandler(comboProduct_KeyUp);
            }
        }
        /// <summary>
        /// Splits dgtmpProduct.GroupId on commas and parses each piece as a long. For example,
        /// "12,40" gives [12, 40]. A null or empty GroupId gives an empty list. A piece that is not
        /// a number makes Convert.ToInt64 throw a FormatException.
        /// </summary>
        private List<long> GetBodyProductParentIdList()
        {
            List<long> productParentIdList = new List<long>();
            if (!string.IsNullOrEmpty(dgtmpProduct.GroupId))
            {
                string[] groupProductIdListArray = dgtmpProduct.GroupId.Split(new Char[] { ',' });

                if (groupProductIdListArray != null && groupProductIdListArray.Count() > 0)
                {
                    foreach (string productIdandName in groupProductIdListArray)
                    {
                        productParentIdList.Add(Convert.ToInt64(productIdandName));
                    }
                }
            }
            return productParentIdList;
        }
        /// <summary>
        /// Sends typed text to the combo helper, using the same three-way product kind choice as
        /// comboProduct_Loaded. With parent groups it uses the group master type limited to those
        /// parents. Without them it uses the plain type against the view model's product list, with
        /// 0 as the last argument.
        /// </summary>
        void comboProduct_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            List<long> parentIdList = GetBodyProductParentIdList();
            if (_viewModel._headerData.DNIP == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, MasterType.GroupProducts, parentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.Products, 0);
            }
            else if(_viewModel._headerData.NonInventory == 1)
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, MasterType.GroupNonInventoryProducts, parentIdList);
                else
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.NonInventoryProducts, 0);
            }
            else
            {
                if (parentIdList != null && parentIdList.Count > 0)
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, MasterType.GroupSaleableProduct, parentIdList);
                else  
                    ch.MasterComboBoxPreviewTextInputNewForAuto(MstTypeId.MstTypeIdTopProduct, sender as ComboBox, e, _viewModel.ProductList, MasterType.SaleableProduct, 0);
            }
        }
        void comboProduct_KeyDown(object sender, KeyEventArgs e)
        {
            int Index = (sender as ComboBox).TabIndex;
        }
        void comboProduct_KeyUp(object sender, KeyEventArgs e)
        {
        }
        void btnRMA_Click(object sender, RoutedEventArgs e)
        {
            RMAButtonClickProcess();
        }
        void btnRMA_Loaded(object sender, RoutedEventArgs e)
        {
            (sender as Button).Focus();
        }
        /// <summary>
        /// Opens the RMA dialog only when all of these hold: the current row has a product,
        /// ManualBarcode is 1, and the product's barcode type passes either the serial/manual
        /// validation or the batch validation with IsUnique 0. mdata is the product's base unit
        /// master record, looked up by product id.
        /// </summary>
        public void RMAButtonClickProcess()
        {
            var a = dgBody.CurrentCell;
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            MstBaseUnitData mdata = (data != null && data.Product != null) ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id) : null;
            
            if (data != null && data.Product != null && (_viewModel.bvh.ValidationForSerialAndManualBarcodeTypes(mdata.IsSerialNoProduct) || (_viewModel.bvh.ValidationForBatchBarcodeTypes(mdata.IsSerialNoProduct) && (data.IsUnique.Equals(0)))) && data.ManualBarcode.Equals(1))
            {
                // The dialog needs a product id above zero and a total of Qty + FreeQty of at
                // least 1. Qty 0 with FreeQty 1 still opens it.
                if (data.Product.Id > 0 && (data.Qty + data.FreeQty) >= 1)
                {
                    RMAUCLoadingProcess(data);                    
                }
                else if (data.Product.Id == 0 && data.Qty < 1)
                {
                    msh.MessageBox(MessageType.Error, "Product should not be Empty and Qty should not be less than One.");                    
                }
                else if (data.Product.Id == 0)
                {
                    msh.MessageBox(MessageType.Error, "Product should not be Empty.");                    
                }
                else if (data.Qty < 1)
                {
                    msh.MessageBox(MessageType.Error, "Qty should not be less than One.");                    
                }
            }
            else
            {
                // This reports "not a manual barcode item" when the product's type is none of
                // Serial, Manual, BatchSerial, BatchManual or Batch and manual barcode is not set.
                // Every other failed case, including a missing row, asks the user to select manual
                // barcode.
                if (data != null && data.Product != null && data.Product.Id > 0 && (!mdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Serial)) && !mdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Manual)) && !mdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchSerial)) && !mdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.BatchManual)) && !mdata.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Batch))) && !data.ManualBarcode.Equals(1))
                {
                    msh.MessageBox(MessageType.Error, "This product is not a manual barcode item.");
                }
                else 
                {
                    msh.MessageBox(MessageType.Error, "Please select manual barcode.");
                }
            }
        }

        /// <summary>
        /// Creates a BarcodeGenerationUC with the row's product, the total of Qty + FreeQty, the
        /// row's RMA list, the whole body list, IsUnique and the edit mode. It hosts this in a 500
        /// by 400 modal window titled "Product RMA". The row's RMA list is then rebuilt from the
        /// dialog's entries, and LineInfo is rebuilt from the row's RMA list.
        /// </summary>
        public void RMAUCLoadingProcess(PurchaseVouchersBodyData data)
        {
            uc = new BarcodeGenerationUC(data.Product, (data.Qty + data.FreeQty), data.RMADataSource, _viewModel._bodyDataSource, data.IsUnique, editMode);
            cwin = new CustomWindow(uc, "Ok", "Cancel", "Product RMA");
            cwin.Width = 500;
            cwin.Height = 400;

            // The serial number combo is disabled when the row's pending type is RMA.
            if (data.PendingTypeId == Convert.ToInt32(PendingType.RMA))
                uc.comboSerialNo.IsEnabled = false;

            cwin.ShowDialog();

            // After the modal dialog returns, the row is read again from the grid's current cell,
            // and all later steps work on that row instead of the argument.
            data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (cwin.OKClicked)
            {
                // The entries are accepted when their count equals Qty + FreeQty. For example, Qty
                // 4 with FreeQty 1 needs exactly 5 entries.
                if ((data.Qty + data.FreeQty).Equals(uc._dataSource.Count))
                {
                    data.RMADataSource.Clear();                  
                    foreach (RMAData item in uc._dataSource)
                    {
                        // Each accepted entry is copied field by field into a new RMAData with its
                        // serial, voucher number, date, details and against-trans id. The copy is
                        // added both to the row's list and to the dialog's _tempDataSource.
                        RMAData sData = new RMAData();
                        sData.SerialNo = item.SerialNo;
                        sData.VoucherNo = item.VoucherNo;                      
                        sData.Date = item.Date;
                        sData.Details = item.Details;
                        sData.AgainstTransId = item.AgainstTransId;

                        data.RMADataSource.Add(sData);
                        uc._tempDataSource.Add(sData);
                    }
                    uc._tempRowRMADataSource.Clear();
                    cwin.Close();
                }
                else
                {
                    // When the counts differ, the entries are still accepted for a row with
                    // IsUnique 0 that has exactly one entry. In that case a single entry can stand
                    // for the whole quantity.
                    if (data.IsUnique.Equals(0) && uc._dataSource.Count == 1)
                    {
                        data.RMADataSource.Clear();                        
                        foreach (RMAData item in uc._dataSource)
                        {
                            RMAData sData = new RMAData();
                            sData.SerialNo = item.SerialNo;
                            sData.VoucherNo = item.VoucherNo;                            
                            sData.Date = item.Date;
                            sData.Details = item.Details;
                            sData.AgainstTransId = item.AgainstTransId;

                            data.RMADataSource.Add(sData);
                            uc._tempDataSource.Add(sData);
                        }
                        uc._tempRowRMADataSource.Clear();
                        cwin.Close();
                    }
                    else
                    {
                        // When the counts do not match, the row keeps its current list, and the
                        // dialog's _tempRowRMADataSource entries are appended to it.
                        msh.MessageBox(MessageType.Error, "Qty doesn't Match.");
                        foreach (RMAData item in uc._tempRowRMADataSource)
                        {
                            data.RMADataSource.Add(item);
                        }
                    }
                }
            }
            else
            {
                // On cancel, the dialog's _tempRowRMADataSource entries are appended to the row's
                // RMA list.
                foreach (RMAData item in uc._tempRowRMADataSource)
                {
                    data.RMADataSource.Add(item);
                }
            } 

            // LineInfo becomes the serial numbers joined with ", " in list order. For example, A1,
            // A2 and A3 give "A1, A2, A3". An empty list leaves LineInfo as it was.
            if (data.RMADataSource.Count > 0)
            {
                int count = 0;
                data.LineInfo = string.Empty;
                foreach (RMAData info in data.RMADataSource)
                {
                    count++;
                    if (count < data.RMADataSource.Count)
                    {
                        data.LineInfo = data.LineInfo + info.SerialNo+ ", ";
                    }
                    else
                    {
                        data.LineInfo = data.LineInfo + info.SerialNo;
                    }
                }
            }
        }
        /// <summary>
        /// Replaces the current row's RMA list with field copies of
        /// editModifyUC._rmaTempDataSource. Unlike the copies made in RMAUCLoadingProcess, these
        /// also carry ValidAvailableQty and PreviousQty. LineInfo is not rebuilt here. Nothing
        /// happens when the current item is not a body row.
        /// </summary>
        void btnClose_Click(object sender, RoutedEventArgs e)
        {
            PurchaseVouchersBodyData data = dgBody.CurrentCell.Item as PurchaseVouchersBodyData;
            if (data != null)
            {
                data.RMADataSource.Clear();
                foreach (RMAData item in editModifyUC._rmaTempDataSource)
                {
                    RMAData sData = new RMAData();
                    sData.SerialNo = item.SerialNo;
                    sData.ValidAvailableQty = item.ValidAvailableQty;
                    sData.PreviousQty = item.PreviousQty;
                    sData.VoucherNo = item.VoucherNo;                  
                    sData.Date = item.Date;
                    sData.Details = item.Details;
                    sData.AgainstTransId = item.AgainstTransId;

                    data.RMADataSource.Add(sData);
                }                
            }
        }
    }
}
