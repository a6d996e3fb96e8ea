/*
 * Runs the modal modify-row dialog for sales and purchase transaction grids. Each public entry
 * point builds an SMModifyRowWindow over the row, fills the window's body grid with the row's
 * barcodes and their stock status from the database, and then blocks in ShowDialog. The window's
 * OK event goes to a handler. The handler validates the edited quantity against the barcode rows
 * according to the item's barcode type, copies the window's header values back onto the row,
 * records the selected barcodes, recalculates the transaction totals and closes the window. The
 * handlers reach the window through the shared modifyWin field and the totals through _configdata,
 * both set by the entry point before the dialog opens.
 */
using GarlaRex.ControlFactory;

using GarlaRex.Helpers;

using GarlaRex.Rules;

using TalleTor.Constants;

using TalleTor.DataModel;

using TalleTor.LandevelDesigner;

using TalleTor.LandevelEnums;

using TalleTor.Helpers;

using ZendaVan.BriroRen.Helpers;

using System;

using System.Collections.Generic;

using System.Data;

using System.Linq;

using System.Windows;



namespace ZensaTro.Transactions

{

   /// <summary>
   /// One instance serves one dialog at a time, because every call to an entry point overwrites
   /// modifyWin and _configdata, and the OK handlers read them later.
   /// </summary>
   public class SMModifyHelper

    {

        /// <summary>
        /// Resolves the body data source (BFD) for a tab name and a config; every method here asks
        /// it for the ExpenseFooterTab source.
        /// </summary>
        private LandevelDesignerHelper _fdh;

        /// <summary>
        /// Used by the purchase path and for the body dictionary schema; the sales path creates a
        /// fresh FIDevExpHelper for each call instead.
        /// </summary>
        private FIDevExpHelper _dexph;

        /// <summary>
        /// Config of the main transaction. After OK, totals are recalculated on this config and not
        /// on the window's own modifyWin._configData.
        /// </summary>
        private FTransFeaturesData _configdata;

        /// <summary>
        /// Window of the most recent dialog; the OK handlers read its _cwin, _configData and
        /// _rowData.
        /// </summary>
        private SMModifyRowWindow modifyWin;



        #region Sales Modify

        public FTransDynamicData ProcessForSalesModifyRow(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue, IFControls ifBaseControls, FTransFeaturesData configData)

        {

            // Stored before the dialog opens because btnSaleOk_Click recalculates totals on it
            // after OK.
            _configdata = configData;

            BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), configData);

            modifyWin = new SMModifyRowWindow(FOtherTabs.SalesTab, colsList, rowData, ifBaseControls, currentCellValue, bfd, configData._editTransDetails.EditCatogery);

            // Subscribed before ShowDialog, which blocks until the window closes, so the OK click
            // is handled while this method is still waiting.
            modifyWin._cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnSaleOk_Click);

            // Needs modifyWin already assigned, since the fill reads modifyWin._configData. The Id
            // of the header's Item value is passed as the binId filter of the stock lookup.
            AssignModifyWindowBodyDataSource(rowData, configData._headerData.GetCMDTValue(FCols.Item.ToString()).Id);

            modifyWin._cwin.ShowDialog();

            // Returns the same row object it was given; any change made by the dialog reaches the
            // caller only through that object.
            return rowData;

        }

        private void btnSaleOk_Click(object sender, RoutedEventArgs e)

        {

            // OKClicked is checked in addition to the event, so the body runs only for a confirmed
            // OK.
            if (modifyWin != null && modifyWin._cwin.OKClicked)

            {

                // If validation fails, a message has already been shown and the window stays open,
                // so the user can correct the quantity and press OK again.
                if (SalesBarcodeCheckForEdit(modifyWin._configData, modifyWin._rowData))

                {

                    // Copies every header field of the window into the row by key, overwriting any
                    // existing value of the same key.
                    for (int i = 0; i < modifyWin._configData._headerData._MyDict.Count; i++)

                    {

                        var x = modifyWin._configData._headerData._MyDict.ElementAt(i);

                        var val = modifyWin._configData._headerData.GetValue(x.Key);

                        modifyWin._rowData.AssignKeyValue(x.Key, val.TValue);

                    }

                    // Marks the row with IsRowClean set to 1 after the header values have been
                    // copied in.
                    modifyWin._rowData.AddMemberToDict(FCols.IsRowClean.ToString(), FDataTypes.Int.ToString(), 1);

                    BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), modifyWin._configData);

                    // The window's body grid is read back after editing, so the barcode list
                    // reflects the grid rows as they stand when OK is pressed.
                    int gridRows = new FIDevExpHelper().GetDevExpGridRowsCount(bfd);

                    var barocodeList = new List<CommonMstData>();

                    for (int i = 0; i < gridRows; i++)

                    {

                        var getRowdata = new FIDevExpHelper().GetRowDataByIndex(bfd, i);

                        var barcodeData = getRowdata.GetCMDTValue(FCols.BarCode.ToString());

                        // Here Tag holds the status text, whereas AssignModifyWindowBodyDataSource
                        // put the available quantity in Tag and the status in Code.
                        barcodeData.Tag = getRowdata.GetStringTValue(FCols.Status.ToString());

                        barocodeList.Add(barcodeData);

                    }

                    modifyWin._rowData.AssignKeyValue(FCols.SelectedBarcodes.ToString(), barocodeList);

                    string barcodeStr = string.Empty;

                    // Joins barcode names with commas: names A, B and C give "A,B,C". If the first
                    // name is null or empty, the string stays empty, so the next name is written
                    // without a leading comma.
                    for (int i = 0; i < barocodeList.Count; i++)

                    {

                        if (string.IsNullOrEmpty(barcodeStr))

                            barcodeStr = barocodeList[i].Name;

                        else

                            barcodeStr = barcodeStr + "," + barocodeList[i].Name;

                    }

                    modifyWin._rowData.AssignKeyValue(FCols.BarcodeStr.ToString(), barcodeStr);



                    // Totals are recalculated on the main transaction's data source from
                    // _configdata, not on the window's. The order is body summary, bill value
                    // before round-off, bill value, then cash and card values.
                    var dataSource = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), _configdata);

                    new FIDevExpHelper().UpdateBodySummaryData(dataSource);

                    new SMCalculationHelper().CalculateBVBfrRoundoff(dataSource, _configdata);

                    new SMCalculationHelper().CalculateBV(_configdata);

                    new SMCalculationHelper().AssignCashCardValues(_configdata);

                    // Closed only on the success path.
                    modifyWin._cwin.Close();

                }

            }

        }

        /// <summary>
        /// Chooses the validation by the row's CodeGenType. Serial-mapped barcode types are checked
        /// against the number of body rows, batch-mapped types against available batch stock, and
        /// any other type passes.
        /// </summary>
        private bool SalesBarcodeCheckForEdit(FTransFeaturesData modifyWinconfigData, FTransDynamicData rowData)

        {

            BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), modifyWinconfigData);

            var windBodyDataSource = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();

            // Quantity of the original row, passed to the serial check.
            decimal editQtyValue = rowData.GetDecimalTValue(FCols.Qty.ToString());

            int codeGenEnumValue = rowData.GetIntTValue(FCols.CodeGenType.ToString());

            if (codeGenEnumValue.Equals((int)BarcodeTypeEnum.PeritemBarcodeMapToSerail) || codeGenEnumValue.Equals((int)BarcodeTypeEnum.PerQtyBarcodeMapToSerail))

            {

                return SalesSerialNoBarcodeValidation(editQtyValue, modifyWinconfigData._headerData, windBodyDataSource);

            }

            else if (codeGenEnumValue.Equals((int)BarcodeTypeEnum.PeritemBarcodeMapToBatch) || codeGenEnumValue.Equals((int)BarcodeTypeEnum.PerQtyBarcodeMapToBatch))

            {

                // The quantity before editing comes from the TEditValue of the row's Qty. It stays
                // 0 when TEditValue is null or does not parse as a decimal.
                var curQty = rowData.GetValue(FCols.Qty.ToString());

                decimal beforeQty;

                beforeQty = 0;

                if (curQty.TEditValue != null)

                    decimal.TryParse(curQty.TEditValue.ToString(), out beforeQty);

                return SalesBatchBarcodeValidation(beforeQty, modifyWinconfigData._headerData, windBodyDataSource);

            }

            return true;

        }

        private bool SalesSerialNoBarcodeValidation(decimal beforeQty, FTransDynamicData winConfigData, List<FTransDynamicData> windBodyDataSource)

        {

            // Passes only when the Qty in the window header equals the number of body rows
            // exactly. For example, Qty 3 with three barcode rows passes, while Qty 2 or 4 shows
            // the message and fails.
            decimal editQtyValue = winConfigData.GetDecimalTValue(FCols.Qty.ToString());

            decimal count = Convert.ToDecimal(windBodyDataSource.Count());

            if (editQtyValue == count)

            {

                return true;

            }

            new CustomMessageBox(MessageType.Information, "Qty Should be equals to body data count").ShowDialog();

            return false;

        }

        private bool SalesBatchBarcodeValidation(decimal editQtyValue, FTransDynamicData windowHeaderData, List<FTransDynamicData> winBodyDataSource)

        {

            // A header Qty of zero or less fails. With no body rows, any positive Qty passes.
            // Otherwise only the first body row's available quantity is taken as the batch stock.
            decimal qty = windowHeaderData.GetDecimalTValue(FCols.Qty.ToString());

            if (qty > 0)

            {

                if (winBodyDataSource.Count() > 0)

                {

                    decimal stockInwardQty = winBodyDataSource[0].GetDecimalTValue(FCols.AvailableBatchQty.ToString());

                    // Example: 10 in stock in the batch and 4 on the row before editing gives a
                    // limit of 14; the new quantity must not exceed it. The row's own quantity
                    // counts as available again while it is being edited.
                    decimal validateqty = stockInwardQty + editQtyValue;

                    if (validateqty >= qty)

                    {

                        return true;

                    }

                    // The limit in the message is shown with two decimals, for example "14.00".
                    new CustomMessageBox(MessageType.Information, "Qty Should be less than or equals to " + validateqty.ToString("0.00")).ShowDialog();

                }

                else

                {

                    return true;

                }

            }

            else

            {

                new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to 1").ShowDialog();

            }

            return false;

        }

        /// <summary>
        /// Adds one body row to the window grid for each barcode held by the row, each row carrying
        /// its stock status for the given bin.
        /// </summary>
        private void AssignModifyWindowBodyDataSource(FTransDynamicData rowData, long binId)

        {

            var modifyWinbfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), modifyWin._configData);

            List<CommonMstData> barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);

            // An empty barcode list adds no rows.
            if (barcodeList.Count > 0)

            {

                for (int i = 0; i < barcodeList.Count; i++)

                {

                    FTransDynamicData barcodeColdata;

                    // Each body row starts from the default values of the window body's
                    // dictionary, so every body column exists before BarCode is set.
                    barcodeColdata = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(modifyWinbfd)));

                    barcodeColdata.AssignKeyValue(FCols.BarCode.ToString(), barcodeList[i]);

                    // Looks up the barcode's inward stock in the given bin. The barcode Id and
                    // binId are written directly into the SQL text.
                    string selQuery = " select * from dbo." + FTables.fstock_inwardbarcodedetails.ToString() + " a  Where a.BarcodeId IN(" + barcodeList[i].Id + ") and a.BinId = " + binId;

                    var dt = new GetDataBaseResultHelper().GetDataTableByQuery(selQuery);

                    // A matching row means the barcode is still in stock. The Qty of the first
                    // result row becomes AvailableBatchQty, which the batch validations read. No
                    // match marks the barcode Sold with a Tag of 0.
                    if (dt != null && dt.Rows.Count > 0)

                    {

                        barcodeColdata.AssignKeyValue(FCols.AvailableBatchQty.ToString(), dt.Rows[0]["Qty"]);

                        barcodeColdata.AssignKeyValue(FCols.Status.ToString(), "Available");

                        barcodeList[i].Tag = dt.Rows[0]["Qty"];

                        barcodeList[i].Code = "Available";

                    }

                    else

                    {

                        barcodeColdata.AssignKeyValue(FCols.Status.ToString(), "Sold");

                        barcodeList[i].Tag = 0m;

                        barcodeList[i].Code = "Sold";

                    }

                    // Appended to the window grid's source, one row per barcode in list order.
                    new FIDevExpHelper().AddItemsToSource(modifyWinbfd, barcodeColdata);

                }

            }

        }

        #endregion



        #region Purchase modify

        /// <summary>
        /// Same flow as ProcessForSalesModifyRow, but with the purchase tab and with
        /// btnPurchaseOk_Click as the OK handler.
        /// </summary>
        public FTransDynamicData ProcessForPurchaseModifyRowProcess(List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, string currentCellValue, IFControls ifBaseControls, FTransFeaturesData configData)

        {

            _configdata = configData;

            BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), configData);

            // _configdata was just set from configData, so both refer to the same config here.
            modifyWin = new SMModifyRowWindow(FOtherTabs.PurchaseTab, colsList, rowData, ifBaseControls, currentCellValue, bfd, _configdata._editTransDetails.EditCatogery);

            modifyWin._cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnPurchaseOk_Click);

            AssignModifyWindowBodyDataSource(rowData, configData._headerData.GetCMDTValue(FCols.Item.ToString()).Id);

            modifyWin._cwin.ShowDialog();

            return rowData;

        }

        /// <summary>
        /// Same steps as btnSaleOk_Click up to the barcode string. For the totals it calls
        /// CalculateBillValueAndBalance in place of the bill value and cash/card steps.
        /// </summary>
        private void btnPurchaseOk_Click(object sender, RoutedEventArgs e)

        {

            if (modifyWin != null && modifyWin._cwin.OKClicked)

            {

                if (PurchaseBarcodeCheckForEdit(modifyWin._configData, modifyWin._rowData))

                {

                    for (int i = 0; i < modifyWin._configData._headerData._MyDict.Count; i++)

                    {

                        var x = modifyWin._configData._headerData._MyDict.ElementAt(i);

                        var val = modifyWin._configData._headerData.GetValue(x.Key);

                        modifyWin._rowData.AssignKeyValue(x.Key, val.TValue);

                    }

                    modifyWin._rowData.AddMemberToDict(FCols.IsRowClean.ToString(), FDataTypes.Int.ToString(), 1);

                    BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), modifyWin._configData);

                    int gridRows = new FIDevExpHelper().GetDevExpGridRowsCount(bfd);

                    var barocodeList = new List<CommonMstData>();

                    for (int i = 0; i < gridRows; i++)

                    {

                        var getRowdata = new FIDevExpHelper().GetRowDataByIndex(bfd, i);

                        var barcodeData = getRowdata.GetCMDTValue(FCols.BarCode.ToString());

                        barcodeData.Tag = getRowdata.GetStringTValue(FCols.Status.ToString());

                        barocodeList.Add(barcodeData);

                    }

                    modifyWin._rowData.AssignKeyValue(FCols.SelectedBarcodes.ToString(), barocodeList);

                    string barcodeStr = string.Empty;

                    for (int i = 0; i < barocodeList.Count; i++)

                    {

                        if (string.IsNullOrEmpty(barcodeStr))

                            barcodeStr = barocodeList[i].Name;

                        else

                            barcodeStr = barcodeStr + "," + barocodeList[i].Name;

                    }

                    modifyWin._rowData.AssignKeyValue(FCols.BarcodeStr.ToString(), barcodeStr);



                    var dataSource = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), _configdata);

                    // Uses the shared _dexph here, where the sales path creates a new helper.
                    _dexph.UpdateBodySummaryData(dataSource);

                    new SMCalculationHelper().CalculateBVBfrRoundoff(dataSource, _configdata);

                    new SMCalculationHelper().CalculateBillValueAndBalance(_configdata);

                    modifyWin._cwin.Close();

                }

            }

        }

        /// <summary>
        /// Same dispatch by CodeGenType as the sales check, but both branches receive the row's
        /// current Qty from GetDecimalTValue, not the TEditValue from before editing.
        /// </summary>
        private bool PurchaseBarcodeCheckForEdit(FTransFeaturesData modifyWinconfigData, FTransDynamicData rowData)

        {

            BFD bfd = _fdh.GetBFD(FTabs.ExpenseFooterTab.ToString(), modifyWinconfigData);

            var windBodyDataSource = _dexph.GetBodyDataSource(bfd).ToList();

            decimal editQtyValue = rowData.GetDecimalTValue(FCols.Qty.ToString());

            int codeGenEnumValue = rowData.GetIntTValue(FCols.CodeGenType.ToString());

            if (codeGenEnumValue.Equals((int)BarcodeTypeEnum.PeritemBarcodeMapToSerail) || codeGenEnumValue.Equals((int)BarcodeTypeEnum.PerQtyBarcodeMapToSerail))

            {

                return PurchaseSerialNoBarcodeValidation(editQtyValue, modifyWinconfigData._headerData, windBodyDataSource);

            }

            else if (codeGenEnumValue.Equals((int)BarcodeTypeEnum.PeritemBarcodeMapToBatch) || codeGenEnumValue.Equals((int)BarcodeTypeEnum.PerQtyBarcodeMapToBatch))

            {

                return PurchaseBatchBarcodeValidation(editQtyValue, modifyWinconfigData._headerData, windBodyDataSource);

            }

            return true;

        }

        private bool PurchaseSerialNoBarcodeValidation(decimal beforeQty, FTransDynamicData winConfigData, List<FTransDynamicData> windBodyDataSource)

        {

            // The header Qty must be positive and at least the number of body rows. With 5 barcode
            // rows, Qty 5 or 6 passes and Qty 4 fails.
            decimal editQtyValue = winConfigData.GetDecimalTValue(FCols.Qty.ToString());

            if (editQtyValue > 0)

            {

                decimal count = Convert.ToDecimal(windBodyDataSource.Count());

                if (editQtyValue >= count)

                {

                    // Counts body rows whose Status is Sold. The quantity must be at least that
                    // count, and the message prints the count with two decimals, for example
                    // "2.00".
                    var alreadySoldBarcodes = windBodyDataSource.Where(x => x.GetStringTValue(FCols.Status.ToString()).Equals("Sold")).ToList();

                    if (alreadySoldBarcodes != null && alreadySoldBarcodes.Count > 0)

                    {

                        if (editQtyValue >= alreadySoldBarcodes.Count)

                        {

                            return true;

                        }

                        else

                        {

                            new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to " + alreadySoldBarcodes.Count().ToString("0.00")).ShowDialog();

                            return false;

                        }

                    }

                    else

                        return true;

                }

                else

                {

                    new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to body data count").ShowDialog();

                    return false;

                }

            }

            else

            {

                new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to 1").ShowDialog();

                return false;

            }

        }

        /// <summary>
        /// qty is the row's quantity passed in from PurchaseBarcodeCheckForEdit, and count is the
        /// window header's Qty.
        /// </summary>
        private bool PurchaseBatchBarcodeValidation(decimal qty, FTransDynamicData windowHeaderData, List<FTransDynamicData> winBodyDataSource)

        {

            decimal count = windowHeaderData.GetDecimalTValue(FCols.Qty.ToString());

            if (count > 0)

            {

                if (winBodyDataSource.Count() > 0)

                {

                    decimal stockInwardQty = winBodyDataSource[0].GetDecimalTValue(FCols.AvailableBatchQty.ToString());

                    // The new quantity must be strictly greater than the row quantity minus the
                    // first body row's available batch quantity. For example, row Qty 10 with 3
                    // available gives 7, so 8 passes and 7 fails.
                    if (count > (qty - stockInwardQty))

                    {

                        return true;

                    }

                    else

                    {

                        new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to " + (qty - stockInwardQty).ToString("0.00")).ShowDialog();

                    }

                }

                else

                {

                    // With no barcode rows, any positive header quantity passes.
                    return true;

                }

            }

            else

            {

                // A header quantity of zero or less is rejected before any body row is examined.
                new CustomMessageBox(MessageType.Information, "Qty Should be greater than or equals to 1").ShowDialog();

            }

            // Reached after the message of a failed limit check or a failed positive-quantity
            // check.
            return false;

        }

        #endregion

    }

}
