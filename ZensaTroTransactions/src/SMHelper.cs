/*
 * Handles barcode scans for purchase and sales transaction bodies. It reads the scanned text from
 * the header data, looks up matching product rows in the database, and then either adds a quantity
 * to a body row that already matches or builds a new body row from the body tab's default
 * dictionary; calculations and summary refreshes follow. There are two entry points:
 * ProductBarcodeProcessWithBin for the purchase body and OutBarcodeAddingProcess for sales. Each
 * one first requires a Godown id greater than zero and non-empty search text, then branches on
 * LoginUserOptions.EnableItemWiseRateInSM. When an item-wise lookup returns several rows, a
 * SMDuplicateBarcodesWin dialog lists them. Its OK handler adds the focused row and relies on the
 * FConfigData and duplicateBarcodeUC fields, which are set just before the dialog is shown.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.Helpers;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.Masters;
using ZendaVan.LandevelDesigner;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Data;
using System.ComponentModel;
using System.Windows.Controls;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Struct whose fields hold helper instances and the state shared between the duplicate-barcode
    /// dialog and its OK handler. Callers work on their own copy of these fields.
    /// </summary>
    public struct SMHelper
    {

        PrepareQueryHelper _pqh;
        /// <summary>
        /// Grid helper used by StaticBarcodeProcess, StaticBarcodeAddingToBody,
        /// BodyRowsAddingProcess and BodyFillingProcessByBarcode. The other methods create a new
        /// FIDevExpHelper on each call instead.
        /// </summary>
        FIDevExpHelper _dexHelp;


        /// <summary>
        /// Dialog opened by PurchaseBarcodeProductAddingProcessForItemWiseRates. The OK handler
        /// reads it to find the dialog's own view grid and to close the window.
        /// </summary>
        SMDuplicateBarcodesWin duplicateBarcodeUC;
        /// <summary>
        /// Transaction configuration captured before the dialog opens, so that the OK handler adds
        /// the chosen row to that transaction's purchase body rather than to the dialog's body.
        /// </summary>
        FTransFeaturesData FConfigData;

        #region Purchase and Sales Barcode scanning process in SMUserControl
        /// <summary>
        /// this method is used to add records to purchase body
        /// </summary>
        /// <param name="configData"></param>
        public void ProductBarcodeProcessWithBin(FTransFeaturesData configData)
        {
            // A Godown id of zero or below means no bin is chosen, so the scan stops with the
            // "Please Select Bin" message and nothing is queried.
            long Godown = configData._headerData.GetCMDTValue(FCols.Godown.ToString()).Id;
            if (Godown > 0)
            {
                // The scanned text comes from the header SearchText field. Null or empty text
                // shows "Barcode should not be empty." and adds nothing.
                string BarCode = configData._headerData.GetStringTValue(FCols.SearchText.ToString());
                if (!string.IsNullOrEmpty(BarCode))
                {
                    // With item-wise rates on, the barcode is resolved against master data and may
                    // match several rows. With it off, a single-row query is built from the header
                    // data.
                    if (LoginUserOptions.EnableItemWiseRateInSM)
                    {
                        BarcodeAddingProcessForEnableItemWiseRatesInPV(BarCode, configData);
                    }
                    else
                    {
                        ProductBarcodeProcessWithoutOption(BarCode, configData);
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Barcode should not be empty.").ShowDialog();
                }

            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Please Select Bin").ShowDialog();
            }

        }
        /// <summary>
        /// barcode scanning process with option  EnableItemWiseRateInSM = false
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="configData"></param>
        public void ProductBarcodeProcessWithoutOption(string barcode, FTransFeaturesData configData)
        {
            // The query built below comes from the header data, so the SearchText read here is the
            // value that drives the lookup.
            string BarCode = configData._headerData.GetStringTValue(FCols.SearchText.ToString());
            if (!string.IsNullOrEmpty(BarCode))
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
                string query = new SMTransQuerysHelper().GetBarcodeValuesInPVWithoutOptionQuery(configData._headerData);
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                CommonMstData commonData = new CommonMstData();
                if (dt != null && dt.Rows.Count > 0)
                {
                    #region Header
                    // Builds a blank row from the body tab's default dictionary. It then copies
                    // each result column whose name is already a key, taking values from the first
                    // result row only. For example, columns ProductId, Rate and Extra copy just
                    // ProductId and Rate when only those two are keys.
                    FTransDynamicData bodyDyn = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bfd)));
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        if (bodyDyn._MyDict.ContainsKey(dt.Columns[i].ColumnName))
                        {
                            bodyDyn.AssignKeyValue(dt.Columns[i].ColumnName, dt.Rows[0][dt.Columns[i]]);
                        }
                    }
                    // The StockUOM list gets exactly one entry, built from BarcodeId and Barcodes.
                    // If either column is absent, that part of the entry keeps its default from a
                    // new CommonMstData.
                    List<CommonMstData> lstStockUOMs = new List<CommonMstData>();
                    CommonMstData cmdtStockUom = new CommonMstData();
                    if (dt.Columns.Contains("BarcodeId"))
                        cmdtStockUom.Id = Convert.ToInt64(dt.Rows[0]["BarcodeId"]);
                    if (dt.Columns.Contains("Barcodes"))
                        cmdtStockUom.Name = dt.Rows[0]["Barcodes"].ToString();
                    lstStockUOMs.Add(cmdtStockUom);
                    bodyDyn.AddMemberToDict(FCols.StockUOM.ToString(), FDataTypes.cmdt.ToString(), lstStockUOMs);

                    #endregion


                    // SMPurchaseAddProcess decides how the scanned row enters the body and returns
                    // the resulting row. SearchText is cleared only when this result is not null.
                    FTransDynamicData bodyPurchaseData = new SMPurchaseAddProcess().AddBarcodesToBodyWhileBarcodeScanWithoutOption(bodyDyn, lstStockUOMs, configData);
                    // The returned row is recalculated with the flag pattern (false, true, true,
                    // false). CalculateMargings then runs on the row that was built from the
                    // query.
                    new SMCalculationHelper().SMCalculations(bodyPurchaseData, configData._headerData, false, true, true, false);
                    new SMTransHelper().CalculateMargings(bodyDyn);
                    if (bodyPurchaseData != null)
                    {
                        // Clearing SearchText readies the header for the next scan. It happens
                        // only after a row came back.
                        configData._headerData.AssignKeyValue(FCols.SearchText.ToString(), string.Empty);
                    }
                    // Bill value before round-off is calculated first, then bill value and
                    // balance, then the grid summary is refreshed. Each step reads totals left by
                    // the one before it.
                    new SMCalculationHelper().CalculateBVBfrRoundoff(bfd, configData);
                    new SMCalculationHelper().CalculateBillValueAndBalance(configData);
                    new FIDevExpHelper().UpdateBodySummaryData(bfd);
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
                }
            }
        }

        /// <summary>
        /// Item-wise-rate purchase path. A barcode that matches exactly one master row is added
        /// directly by SMPurchaseAddProcess. Several matches open the picker dialog, and no match
        /// shows "Barcode invalid or sold.".
        /// </summary>
        private void BarcodeAddingProcessForEnableItemWiseRatesInPV(string barcode, FTransFeaturesData configData)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
            string query = new SMTransQuerysHelper().GetProductBarcodeDataFromMasterQuery(barcode);
            DataTable dtBarcodeValues = new GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (dtBarcodeValues != null && dtBarcodeValues.Rows.Count > 0)
            {
                // Example: a barcode returning 3 master rows goes to the dialog so the user can
                // pick one, while a barcode returning 1 row skips the dialog.
                if (dtBarcodeValues.Rows.Count == 1)
                {
                    new SMPurchaseAddProcess().BodyRowsAddingProcess(dtBarcodeValues, configData);
                }
                else
                {
                    PurchaseBarcodeProductAddingProcessForItemWiseRates(dtBarcodeValues, configData);
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
            }
        }

        /// <summary>
        /// Loads every matching row into the dialog's own view body, using SMPVViewBodyTab with
        /// win._configData. The transaction body changes only when the user presses OK, and the
        /// using block disposes the window once ShowDialog returns.
        /// </summary>
        public void PurchaseBarcodeProductAddingProcessForItemWiseRates(DataTable dt, FTransFeaturesData configData)
        {
          FConfigData = configData;
          using (SMDuplicateBarcodesWin win = new SMDuplicateBarcodesWin(0, string.Empty, null))
            {
                duplicateBarcodeUC = win;
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVViewBodyTab.ToString(), win._configData);
                // Fills the dialog grid from the query result, with scheme type 0 and the false
                // flag.
                new SIBarcodeAddingProcess().BodyFillingProcessByBarcode(dt, bfd, win._configData, new SMSchemesTypes(0), false);

                // Subscribing an instance method of a struct boxes a copy of the struct. The
                // handler therefore sees the field values as they are at this point, which is why
                // FConfigData and duplicateBarcodeUC are assigned before this line.
                win.cwin._ButtonOkClickEvent += DupBarwin1__ButtonOkClickEvent;
                // ShowDialog blocks until the window closes, so the OK handler runs before the
                // using block disposes the window.
                win.cwin.ShowDialog();
            }
        }

        /// <summary>
        /// adding to body in pv transaction while scanning
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DupBarwin1__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            // Reads the dialog's grid, not the transaction grid. A row is added only if the grid
            // has rows and one is focused. The window is closed in every case, so pressing OK with
            // nothing focused just closes it.
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVViewBodyTab.ToString(), duplicateBarcodeUC._configData);
            List<FTransDynamicData> lstbodyRecord = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();
            if (lstbodyRecord != null && lstbodyRecord.Count > 0)
            {
                FTransDynamicData selectedRowData = new FIDevExpHelper().GetFocusedRow(bfd);
                if (selectedRowData != null)
                {
                    AddAllProductsToBodyForItemWiseRates(selectedRowData, FConfigData);
                }
            }
            duplicateBarcodeUC.cwin.Close();
        }

        /// <summary>
        /// All Products Adding To Body For ItemWiseRates
        /// </summary>
        /// <param name="rowData"></param>
        /// <param name="configData"></param>
        /// <returns></returns>
        public FTransDynamicData AddAllProductsToBodyForItemWiseRates(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // Unless DoNotAppendQtyWhileScanning is set, scanning a product that already has a row
            // raises that row's Price value by one instead of adding a new row. With the option
            // set, each scan adds a new row.
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                ObservableCollection<FTransDynamicData> bodySource = new FIDevExpHelper().GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    // A row matches only if all of these are equal: the Barcode id (compared as
                    // text), PRate and the Barcodes text. Its Price must also be above zero, so
                    // rows with Price 0 are never merged into. Example: an existing row with
                    // Barcode id 15, PRate 100, Barcodes "A1" and Price 2 matches a selected row
                    // with the same id, PRate and code.
                    List<FTransDynamicData> lstbodyRecord = bodySource.Where(x => x.GetCMDTValue(FCols.Barcode.ToString()).Id.ToString().Equals(rowData.GetCMDTValue(FCols.Barcode.ToString()).Id.ToString()) && x.GetDecimalTValue(FCols.Price.ToString()) > decimal.Zero && x.GetDecimalTValue(FCols.PRate.ToString()).Equals(rowData.GetDecimalTValue(FCols.PRate.ToString())) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(rowData.GetStringTValue(FCols.Barcodes.ToString()))).ToList();
                    if (lstbodyRecord != null && lstbodyRecord.Count() > 0)
                    {
                        decimal editedValue = Convert.ToDecimal(lstbodyRecord[0].GetEditTValue(FCols.Price.ToString()));
                        decimal dcvalue = lstbodyRecord[0].GetDecimalTValue(FCols.Price.ToString());
                        decimal avlQty = rowData.GetDecimalTValue("SPAvlQty");
                        // Only the first match is raised by one. In the example above, Price goes
                        // from 2 to 3, and any further matching rows stay unchanged.
                        lstbodyRecord[0].AssignKeyValue(FCols.Price.ToString(), lstbodyRecord[0].GetDecimalTValue(FCols.Price.ToString()) + Convert.ToDecimal(1));
                        // The merged row is recalculated with the flags (false, true, false,
                        // true), which differ from the new-row path. The summary is then refreshed
                        // and the existing row is returned.
                        new SMCalculationHelper().SMCalculations(lstbodyRecord[0], configData._headerData, false, true, false, true);
                        new FIDevExpHelper().UpdateBodySummaryData(bfd);
                        return lstbodyRecord[0];
                    }
                    else
                    {
                        // No row has the same barcode, rate and code with a positive Price, so a
                        // fresh row is appended.
                        return AddProductsToBodyForItemWiseRates(bfd, rowData, configData);
                    }
                }
                else
                {
                    // The body is empty or has no source, so the first scan always appends a new
                    // row.
                    return AddProductsToBodyForItemWiseRates(bfd, rowData, configData);
                }
            }
            else
            {
                return AddProductsToBodyForItemWiseRates(bfd, rowData, configData);
            }

        }

        /// <summary>
        /// Adds a new body row for the selected product with item-wise rates
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="rowData"></param>
        /// <param name="configData"></param>
        private FTransDynamicData AddProductsToBodyForItemWiseRates(BFD bfd, FTransDynamicData rowData, FTransFeaturesData configData)
        {
            // Builds a blank row from the body dictionary, fills it from the picked row, appends
            // it to the grid source and refreshes the summary. The new row is returned to the
            // caller.
            FTransDynamicData bodyDyn = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(new FIDevExpHelper().GetBodyDict(bfd)));
            bodyDyn = AddProductsForItemWiseRates(rowData, bodyDyn, configData);
            new FIDevExpHelper().AddItemsToSource(bfd, bodyDyn);
            new FIDevExpHelper().UpdateBodySummaryData(bfd);
            return bodyDyn;


        }

        /// <summary>
        /// Copies descriptive, rate, tax and discount fields from the picked row into the new body
        /// row. Fields not listed here keep the defaults from the body dictionary.
        /// </summary>
        private FTransDynamicData AddProductsForItemWiseRates(FTransDynamicData rowData, FTransDynamicData bodyData, FTransFeaturesData configData)
        {
            bodyData.AssignKeyValue(FCols.Barcode.ToString(), rowData.GetCMDTValue(FCols.Barcode.ToString()));
            bodyData.AssignKeyValue(FCols.Barcodes.ToString(), rowData.GetStringTValue(FCols.Barcodes.ToString()));
            bodyData.AssignKeyValue(FCols.Brand.ToString(), rowData.GetCMDTValue(FCols.Brand.ToString()));
            bodyData.AssignKeyValue(FCols.Category.ToString(), rowData.GetCMDTValue(FCols.Category.ToString()));
            bodyData.AssignKeyValue(FCols.SubCategory.ToString(), rowData.GetCMDTValue(FCols.SubCategory.ToString()));
            bodyData.AssignKeyValue(FCols.Type.ToString(), rowData.GetCMDTValue(FCols.Type.ToString()));
            bodyData.AssignKeyValue(FCols.Colour.ToString(), rowData.GetCMDTValue(FCols.Colour.ToString()));
            bodyData.AssignKeyValue(FCols.Size.ToString(), rowData.GetCMDTValue(FCols.Size.ToString()));
            bodyData.AssignKeyValue(FCols.PartNo.ToString(), rowData.GetStringTValue(FCols.PartNo.ToString()));
            bodyData.AssignKeyValue(FCols.StyleNo.ToString(), rowData.GetStringTValue(FCols.StyleNo.ToString()));
            bodyData.AssignKeyValue(FCols.DesignNo.ToString(), rowData.GetStringTValue(FCols.DesignNo.ToString()));
            bodyData.AssignKeyValue(FCols.PRate.ToString(), rowData.GetDecimalTValue(FCols.PRate.ToString()));
            bodyData.AssignKeyValue(FCols.Rate.ToString(), rowData.GetDecimalTValue(FCols.Rate.ToString()));
            bodyData.AssignKeyValue(FCols.MRP.ToString(), rowData.GetDecimalTValue(FCols.MRP.ToString()));
            bodyData.AssignKeyValue(FCols.Tax.ToString(), rowData.GetDecimalTValue(FCols.Tax.ToString()));
            bodyData.AssignKeyValue(FCols.Disc.ToString(), rowData.GetDecimalTValue(FCols.Disc.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDiscRate.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
            bodyData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), rowData.GetDecimalTValue(SMColsNames.RSPDisc.ToString()));
            // WSP is copied only when EnableWSP is on; otherwise it keeps its default.
            if (LoginUserOptions.EnableWSP)
                bodyData.AssignKeyValue(SMColsNames.WSP.ToString(), rowData.GetDecimalTValue(SMColsNames.WSP.ToString()));
            // A new row starts with a Price of 1, the same unit that a repeat scan adds in
            // AddAllProductsToBodyForItemWiseRates.
            bodyData.AssignKeyValue(FCols.Price.ToString(), Convert.ToDecimal(1));
            // PCost is calculated only when the body layout has that key. It uses the picked row's
            // PRate and the new row's PDiscPerQty, which is not copied above and so holds its
            // dictionary default.
            if (bodyData._MyDict.ContainsKey(SMColsNames.PCost.ToString()))
            {
                new SMTransHelper().CalculatePCost(bodyData, rowData.GetDecimalTValue(FCols.PRate.ToString()), bodyData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), configData);
            }
            // The first calculation flag is false when PRate is positive and true when PRate is
            // zero or negative. For example, a PRate of 0 takes the second call.
            if (rowData.GetDecimalTValue(FCols.PRate.ToString()) > decimal.Zero)
            {
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, false, true, true, false);
            }
            else
            {
                new SMCalculationHelper().SMCalculations(bodyData, configData._headerData, true, true, true, false);
            }
            return bodyData;
        }

        /// <summary>
        /// static barcode process for sales and Purchase Body
        /// </summary>
        /// <param name="barcode"></param>
        /// <param name="configData"></param>
        private void StaticBarcodeProcess(string barcode, FTransFeaturesData configData)
        {
            // Looks up the product id and code for a static barcode. Only the first result row is
            // used, and no result shows "Barcode invalid or sold.".
            string commandText = new SMTransQuerysHelper().GetStaticBarcodeProdcutIdQuery(barcode);
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(commandText);
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
                ObservableCollection<FTransDynamicData> bodySource = _dexHelp.GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    // A row matches when its Barcode id equals ProductId and its Barcodes text
                    // equals Code. Unlike the other merge paths, there is no Price above zero test
                    // here, and no summary refresh follows.
                    List<FTransDynamicData> lstBodyRecord = bodySource.Where(x => x.GetCMDTValue(FCols.Barcode.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString()) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(dt.Rows[0]["Code"].ToString())).ToList();
                    if (lstBodyRecord != null && lstBodyRecord.Count() > 0)
                    {
                        // Raises the first matching row's Price by one and recalculates only that
                        // row.
                        lstBodyRecord[0].AssignKeyValue(FCols.Price.ToString(), lstBodyRecord[0].GetDecimalTValue(FCols.Price.ToString()) + decimal.One);
                        new SMCalculationHelper().SMCalculations(lstBodyRecord[0], configData._headerData, false, true, false, true);
                    }
                    else
                    {
                        // The product is not in the body yet, so a new row is built for it.
                        StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                    }
                }
                else
                {
                    StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                }
            }
            else
            {
                new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
            }

        }
        /// <summary>
        /// adding in body if barcode not exists
        /// </summary>
        /// <param name="configData"></param>
        /// <param name="productId"></param>
        /// <param name="productCode"></param>
        private void StaticBarcodeAddingToBody(FTransFeaturesData configData, string productId, string productCode)
        {
            // Builds a row with Barcode set to the product id string and Price 1. Convert.ToInt64
            // throws a FormatException if productId is not numeric.
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
            FTransDynamicData bodyDyn = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
            bodyDyn.AssignKeyValue(FCols.Barcode.ToString(), productId);
            bodyDyn.AssignKeyValue(FCols.Price.ToString(), 1);
            //List barcode
            List<CommonMstData> lstBarcode = new List<CommonMstData>();
            CommonMstData cmd = new CommonMstData();
            cmd.Id = Convert.ToInt64(productId);
            cmd.Name = productCode;
            lstBarcode.Add(cmd);
            bodyDyn.AssignKeyValue(FCols.Barcodes.ToString(), cmd.Name);
            bodyDyn.AddMemberToDict(FCols.StockUOM.ToString(), FDataTypes.cmdt.ToString(), lstBarcode);
            //end
            new SMCalculationHelper().SMCalculations(bodyDyn, configData._headerData, true, true, true, false);
            _dexHelp.AddItemsToSource(bfd, bodyDyn);
        }
        #endregion

        #region Sales and Purchase Body Barcode Sacnning

        /// <summary>
        /// Entry point for sales-body scanning. The barcode comes from SearchText and falls back to
        /// FreeSearch when SearchText is empty.
        /// </summary>
        internal void OutBarcodeAddingProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData, int menuItemId, string transTypeName, SMSchemesTypes _sms)
        {
            string BarCode = string.Empty;
            BarCode = configData._headerData.GetStringTValue(FCols.SearchText.ToString());
            if (string.IsNullOrEmpty(BarCode))
                BarCode = configData._headerData.GetStringTValue(FCols.FreeSearch.ToString());

            long Godown = configData._headerData.GetCMDTValue(FCols.Godown.ToString()).Id;
            string Transdate = configData._headerData.GetDateTimeTValue(FCols.TransDate.ToString()).ToString("yyyy-MM-dd");
            // A Godown id of zero or below shows "StorageBin should not be empty." and stops the
            // scan.
            if (Godown > 0)
            {
                if (!string.IsNullOrEmpty(BarCode))
                {
                    if (LoginUserOptions.EnableItemWiseRateInSM)
                    {
                        string query;
                        DataTable dtBarcodeValues;
                        // With item-wise rates on, the lookup is filtered by both the barcode and
                        // the selected godown id.
                        query = new SMTransQuerysHelper().GetProductBarcodeDataFromMastersForSalesScanningQuery(BarCode, configData._headerData.GetCMDTValue(FCols.Godown.ToString()).Id);
                        dtBarcodeValues = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                        if (dtBarcodeValues != null && dtBarcodeValues.Rows.Count > 0)
                        {
                            BodyRowsAddingProcess(dtBarcodeValues, configData, _sms);
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
                        }
                    }
                    else
                    {
                        string query;
                        DataTable dtBarcodeValues;
                        // Otherwise, the query text is loaded for transTypeName and menuItemId.
                        // Its placeholders are filled from the header data before it runs.
                        query = new GetLandevelQueiresHelper().GetLandevelQueriesData(transTypeName, menuItemId);
                        dtBarcodeValues = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(query, configData._headerData, null);
                        if (dtBarcodeValues != null && dtBarcodeValues.Rows.Count > 0)
                        {
                            // Both lookup paths feed the same merge-or-add routine with the same
                            // scheme value.
                            BodyRowsAddingProcess(dtBarcodeValues, configData, _sms);
                        }
                        else
                        {
                            new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
                        }
                    }
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Barcode should not be empty.").ShowDialog();
                }

            }
            else
            {
                new CustomMessageBox(MessageType.Information, "StorageBin should not be empty.").ShowDialog();
            }

        }

        /// <summary>
        /// Adding Records To Body while Barcode scan, or increasing the quantity of a matching row
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="configData"></param>
        /// <param name="_sms"></param>
        public void BodyRowsAddingProcess(DataTable dt, FTransFeaturesData configData, SMSchemesTypes _sms)
        {

            // Does nothing for a null or empty table. Otherwise it merges into a matching row or
            // adds new rows, then recalculates every body row and refreshes the summary, so totals
            // are rebuilt in both cases.
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.SMPVBodyTab.ToString(), configData);
                ObservableCollection<FTransDynamicData> bodySource = _dexHelp.GetBodyDataSource(bfd);
                if (bodySource != null && bodySource.Count > 0)
                {
                    string productId = string.Empty;
                    string barcodes = string.Empty;
                    string brandid = string.Empty;
                    string categoryId = string.Empty;
                    string subCatId = string.Empty;
                    string typeId = string.Empty;
                    string colorid = string.Empty;
                    string sizeId = string.Empty;
                    string partNo = string.Empty;
                    string styleNo = string.Empty;
                    string designNo = string.Empty;
                    // Every field is read from dt.Rows[0]. A missing column makes the DataTable
                    // indexer throw, and a DBNull in IsSerialNoProduct makes Convert.ToInt32
                    // throw.
                    int IsSerialNoProduct = 0;
                    if (dt.Rows[0]["ProductId"].ToString() != null)
                        productId = dt.Rows[0]["ProductId"].ToString();
                    if (dt.Rows[0]["IsSerialNoProduct"].ToString() != null)
                        IsSerialNoProduct = Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);
                    // With item-wise rates on, for the SerialNos, ProductSerailNos and PluOnWeigh
                    // types, the value to compare is taken from PLU or EAN according to
                    // IsPLUASBarcode. Every other case takes it from the Barcodes column.
                    if (LoginUserOptions.EnableItemWiseRateInSM && (IsSerialNoProduct == (int)ProductBarcodeType.SerialNos || IsSerialNoProduct == (int)ProductBarcodeType.ProductSerailNos || IsSerialNoProduct == (int)ProductBarcodeType.PluOnWeigh))
                    {
                        if (LoginUserSession.IsPLUASBarcode)
                            barcodes = dt.Rows[0]["PLU"].ToString();
                        else
                            barcodes = dt.Rows[0]["EAN"].ToString();
                    }
                    else
                    {
                        if (dt.Rows[0]["Barcodes"].ToString() != null)
                            barcodes = dt.Rows[0]["Barcodes"].ToString();
                    }
                    if (dt.Rows[0]["BrandId"].ToString() != null)
                        brandid = dt.Rows[0]["BrandId"].ToString();
                    if (dt.Rows[0]["CategoryId"].ToString() != null)
                        categoryId = dt.Rows[0]["CategoryId"].ToString();
                    if (dt.Rows[0]["SubCategoryId"].ToString() != null)
                        subCatId = dt.Rows[0]["SubCategoryId"].ToString();
                    if (dt.Rows[0]["TypeId"].ToString() != null)
                        typeId = dt.Rows[0]["TypeId"].ToString();
                    if (dt.Rows[0]["ColourId"].ToString() != null)
                        colorid = dt.Rows[0]["ColourId"].ToString();
                    if (dt.Rows[0]["SizeId"].ToString() != null)
                        sizeId = dt.Rows[0]["SizeId"].ToString();
                    if (dt.Rows[0]["PartNo"].ToString() != null)
                        partNo = dt.Rows[0]["PartNo"].ToString();
                    if (dt.Rows[0]["StyleNo"].ToString() != null)
                        styleNo = dt.Rows[0]["StyleNo"].ToString();
                    if (dt.Rows[0]["DesignNo"].ToString() != null)
                        designNo = dt.Rows[0]["DesignNo"].ToString();

                    // A body row matches only if it has a positive Price and agrees on the product
                    // id, the barcode text, the brand, category, subcategory, type, colour and
                    // size ids, and the part, style and design numbers. Any single difference,
                    // such as another size id, leads to a new row.
                    List<FTransDynamicData> lstbodyRecord = bodySource.Where(x => x.GetCMDTValue(FCols.Barcode.ToString()).Id.ToString().Equals(productId) && x.GetDecimalTValue(FCols.Price.ToString()) > decimal.Zero
                                                            && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes) && x.GetCMDTValue(FCols.Brand.ToString()).Id.ToString().Equals(brandid)
                                                            && x.GetCMDTValue(FCols.Category.ToString()).Id.ToString().Equals(categoryId) && x.GetCMDTValue(FCols.SubCategory.ToString()).Id.ToString().Equals(subCatId)
                                                            && x.GetCMDTValue(FCols.Type.ToString()).Id.ToString().Equals(typeId) && x.GetCMDTValue(FCols.Colour.ToString()).Id.ToString().Equals(colorid) && x.GetCMDTValue(FCols.Size.ToString()).Id.ToString().Equals(sizeId)
                                                            && x.GetStringTValue(FCols.PartNo.ToString()).Equals(partNo) && x.GetStringTValue(FCols.StyleNo.ToString()).Equals(styleNo) && x.GetStringTValue(FCols.DesignNo.ToString()).Equals(designNo)).ToList();
                    if (lstbodyRecord != null && lstbodyRecord.Count() > 0)
                    {
                        decimal editedValue = Convert.ToDecimal(lstbodyRecord[0].GetEditTValue(FCols.Price.ToString()));
                        decimal dcvalue = lstbodyRecord[0].GetDecimalTValue(FCols.Price.ToString());
                        // Adds the first result row's Qty to the first match's Price. For example,
                        // Price 2 with Qty 1 becomes 3. In this merge path, result rows after the
                        // first are not used, while the add path turns every result row into a
                        // body row.
                        lstbodyRecord[0].AssignKeyValue(FCols.Price.ToString(), dcvalue + Convert.ToDecimal(dt.Rows[0]["Qty"]));
                    }
                    else
                    {
                        BodyFillingProcessByBarcode(dt, bfd, configData, _sms);
                    }
                }
                else
                {
                    BodyFillingProcessByBarcode(dt, bfd, configData, _sms);
                }
                // All rows are recalculated, not only the merged or added one.
                new SMCalculationHelper().SMCalculationsForAllRows(bfd, configData._headerData, false, true, true, false);
                _dexHelp.UpdateBodySummaryData(bfd);
            }
        }

        /// <summary>
        /// Filling Records To Sales or Purchase Body From Header Dictionary While Sacnning Barcodes
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, SMSchemesTypes _sms)
        {
            // Builds one new body row for each result row.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FTransDynamicData bodyData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
                    // Adds TableColId, ProductWStockRow, IsSerialNoProduct and SPAvlQty with 0 as
                    // their value, so the later reads of TableColId and IsSerialNoProduct find a
                    // key.
                    bodyData.AddMemberToDict(FCols.TableColId.ToString(), FDataTypes.Int.ToString(), 0);
                    bodyData.AddMemberToDict(FCols.ProductWStockRow.ToString(), FDataTypes.Int.ToString(), 0);
                    bodyData.AddMemberToDict(FCols.IsSerialNoProduct.ToString(), FDataTypes.Int.ToString(), 0);
                    bodyData.AddMemberToDict(FCols.SPAvlQty.ToString(), FDataTypes.Bool.ToString(), 0);

                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn dc = dt.Columns[j];
                        // A result column is mapped when some body column's TableColumnName equals
                        // its name, and the value is stored under that body column's ColumnName as
                        // a string. If bodyColsList is empty, nothing from the result is copied.
                        if (bfd.bodyColsList.Count() > 0)
                        {
                            TransColumnPropertiesData[] selectedColumnRow = bfd.bodyColsList.Where(x => x.TableColumnName.Equals(dc.ColumnName)).ToArray();
                            if (selectedColumnRow != null && selectedColumnRow.Count() > 0)
                            {
                                string columnValue = dt.Rows[i][dc].ToString();
                                bodyData.AssignKeyValue(selectedColumnRow[0].ColumnName, columnValue);
                            }
                            else
                            {
                                // For unmapped columns with item-wise rates on, only PLU, EAN and
                                // Barcodes are used, and all of them feed the Barcodes field. With
                                // the option off, the column is stored under its own name.
                                if (LoginUserOptions.EnableItemWiseRateInSM)
                                {
                                    if (dc.ColumnName == "PLU" && LoginUserSession.IsPLUASBarcode)
                                        bodyData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dc]);
                                    else if (dc.ColumnName == "EAN" && !LoginUserSession.IsPLUASBarcode)
                                        bodyData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dc]);
                                    else if (dc.ColumnName == "Barcodes")
                                    {
                                        // This reads the IsSerialNoProduct value already on the
                                        // row. It reflects the result only if that column came
                                        // earlier in the column order; otherwise it is still the 0
                                        // set above.
                                        if (bodyData.GetIntTValue(FCols.IsSerialNoProduct.ToString()) == (int)ProductBarcodeType.Barcodes)
                                            bodyData.AssignKeyValue(FCols.Barcodes.ToString(), dt.Rows[i][dc]);
                                    }
                                }
                                else
                                    bodyData.AssignKeyValue(dc.ColumnName, dt.Rows[i][dc]);
                            }

                        }
                    }
                    // Each row takes its supplier from the header's SupplierMTT value.
                    bodyData.AssignKeyValue(FCols.SupplierMT.ToString(), configData._headerData.GetCMDTValue(FCols.SupplierMTT.ToString()));
                    if (bodyData._MyDict.ContainsKey(SMColsNames.PCost.ToString()))
                    {
                        new SMTransHelper().CalculatePCost(bodyData, bodyData.GetDecimalTValue(FCols.PRate.ToString()), bodyData.GetDecimalTValue(SMColsNames.PDiscPerQty.ToString()), configData);
                    }
                    //List Barcode
                    List<CommonMstData> lstBarcode = new List<CommonMstData>();
                    CommonMstData cmd = new CommonMstData();
                    // StockUOM gets one entry: the Id is TableColId, which stays 0 unless the
                    // result supplied it, and the Name is the row's Barcodes text.
                    cmd.Id = Convert.ToInt64(bodyData.GetIntTValue(FCols.TableColId.ToString()));
                    cmd.Name = bodyData.GetStringTValue(FCols.Barcodes.ToString());

                    lstBarcode.Add(cmd);
                    bodyData.AddMemberToDict(FCols.StockUOM.ToString(), FDataTypes.cmdt.ToString(), lstBarcode);
                    //end

                    _dexHelp.AddItemsToSource(bfd, bodyData);

                }
            }
        }
        #endregion
    }
}
