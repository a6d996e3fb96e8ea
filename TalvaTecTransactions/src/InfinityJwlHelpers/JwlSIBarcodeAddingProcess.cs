/*
 * Turns a scanned barcode on a transaction header into lines of the B1 body grid.
 * BarcodeAddingProcess (with a storage bin) and ProductBarcodeProcessWithoutBin read the code from
 * the header, run a query configured for the transaction type and menu item, and then either raise
 * the quantity of a matching body line, fill an existing line whose Barcodes value is empty, or
 * build new lines from the query rows. When the configured query finds nothing, the bin path falls
 * back to a direct product lookup by code. Lines linked to another tab through a visible
 * collection column get that tab filled with stone rows from JwlStonesDetails, whose totals are
 * carried back into the line. The user option DoNotAppendQtyWhileScanning decides whether a
 * repeated scan may raise the quantity of an existing line.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;

namespace TalvaTec.Transactions.InfinityJwlHelpers
{
    /// <summary>
    /// Keeps no scan state between calls beyond its three fields; each method creates the designer,
    /// query and calculation helpers it needs on every call.
    /// </summary>
    public class JwlSIBarcodeAddingProcess : IDisposable
    {
        /// <summary>
        /// Grid helper through which every body read, row insertion, clearing and summary refresh
        /// in this class goes.
        /// </summary>
        FIDevExpHelper _dexHelp;
        /// <summary>
        /// Owning transaction screen, used to load the configuration of linked tabs and to produce
        /// their default rows. When it is null, linked tabs use a newly constructed
        /// FTransFeaturesData and no default row is appended.
        /// </summary>
        LandevelBaseTrans _baseTrans;
        /// <summary>
        /// Rates keyed by long id. They are passed only to JwlCalculationsForProductBarcodeAdding
        /// when BodyFillingProcessByBarcode creates new lines; the other paths calculate without
        /// them.
        /// </summary>
        Dictionary<long, decimal> _goldRatesDictList;
        /// <summary>
        /// Stores both references as given. The dictionary is not copied, so later changes the
        /// caller makes to it are seen here.
        /// </summary>
        public JwlSIBarcodeAddingProcess(LandevelBaseTrans baseTrans, Dictionary<long, decimal> goldRatesDictList)
        {
            this._baseTrans = baseTrans;
            this._goldRatesDictList = goldRatesDictList;
        }
        /// <summary>
        /// Scanning Product Barcodes with a Storage Bin
        /// </summary>
        internal void BarcodeAddingProcess(TransColumnPropertiesData columnData, FTransFeaturesData configData,int menuItemId, string transTypeName)
        {
            String barcode = String.Empty;
            // The scanned code is read from StKeyNo. When that field is empty, the Remarks header
            // field is used instead, so a code typed into Remarks is also accepted.
            barcode = configData._headerData.GetStringTValue(FCols.StKeyNo.ToString());
            if (String.IsNullOrEmpty(barcode))
                barcode= configData._headerData.GetStringTValue(FCols.Remarks.ToString());
            // A bin id of 0 or less counts as no bin. In that case the storage-bin message is
            // shown before the barcode is checked, so this message wins when both values are
            // missing.
            long storageBinId = configData._headerData.GetCMDTValue(FCols.StorageBinId.ToString()).Id;
            string transDate = configData._headerData.GetDateTimeTValue(FCols.TDate.ToString()).ToString("yyyy-MM-dd");
            if (storageBinId > 0)
            {
                if (!String.IsNullOrEmpty(barcode))
                {
                    // The SQL text is looked up by transaction type name and menu item id, then
                    // run with header values substituted in. Its result columns decide what lands
                    // in the body lines.
                    string simpleProductbarcodeQuery = new GetLandevelQueiresHelper().GetLandevelQueriesData(transTypeName, menuItemId);
                    DataTable dt = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(simpleProductbarcodeQuery, configData._headerData, null);
                    // Any returned row sends the scan to BodyRowsAddingProcess. A null or empty
                    // result falls back to StaticBarcodeProcess, which searches the product master
                    // by code.
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        BodyRowsAddingProcess(dt, configData, barcode);
                    }
                    else
                    {
                        StaticBarcodeProcess(barcode, configData);
                    }
                }
                else
                    new CustomMessageBox(MessageType.Information, "Barcode should not be empty.").ShowDialog();
            }
            else
                new CustomMessageBox(MessageType.Information, "StorageBin should not be empty.").ShowDialog();
        }
        /// <summary>
        /// Decides where a scanned product lands, taking the product id, barcode text, serial flag
        /// and balance from the first query row only. It first looks for body lines of the same
        /// product with the same Barcodes text and Qty above zero. Failing that, it fills a line of
        /// that product with an empty Barcodes value. Otherwise it builds new lines from every
        /// query row.
        /// </summary>
        public void BodyRowsAddingProcess(DataTable dt, FTransFeaturesData configData, string barcode)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                ObservableCollection<FTransDynamicData> bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                // ProductId is compared as text against the Id of each line's MstId value, so the
                // long id and the query value must print identically.
                string productId = dt.Rows[0]["ProductId"].ToString();
                if (bodyDataSource != null && bodyDataSource.Count > 0)
                {
                    string barcodes = dt.Rows[0]["Barcodes"].ToString();
                    int IsSerialNoProduct = Convert.ToInt32(dt.Rows[0]["IsSerialNoProduct"]);
                    // Barcodes is matched by exact ordinal string equality. A line whose Barcodes
                    // holds a joined list such as A,B therefore does not match a scan of A.
                    List<FTransDynamicData> updationCheckList = (from x in bodyDataSource where x.GetCMDTValue(FCols.MstId.ToString()).Id.ToString().Equals(productId) && x.GetDecimalTValue(FCols.Qty.ToString()) > 0 && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodes) select x).ToList();
                    // Pending lines are lines of the same product whose Barcodes value is empty,
                    // whatever their Qty, including zero.
                    List<FTransDynamicData> zeroValuecheckList = (from x in bodyDataSource where x.GetCMDTValue(FCols.MstId.ToString()).Id.ToString().Equals(productId) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals("") select x).ToList();
                    if (updationCheckList != null && updationCheckList.Count() > 0)
                    {
                        decimal bodyTotalQty = updationCheckList.Sum(x => Convert.ToDecimal(x.GetEditTValue(FCols.Qty.ToString())));
                        decimal totalQty = updationCheckList.Sum(x => x.GetDecimalTValue(FCols.Qty.ToString()));
                        decimal dtBalQty = Convert.ToDecimal(dt.Rows[0]["BalQty"]);
                        // bodyTotalQty sums the edit value of Qty over the matches and totalQty
                        // sums the current decimal value; the scan is accepted only while the
                        // absolute total minus bodyTotalQty stays below BalQty. Example: totalQty
                        // 3, bodyTotalQty 1, BalQty 5 gives 2 < 5, so the scan is accepted. With
                        // BalQty 2, the test 2 < 2 fails and the already-scanned message appears.
                        // A BalQty of 0 always rejects.
                        if (((Math.Abs(totalQty) - bodyTotalQty < dtBalQty) && dtBalQty != 0))
                        {   
                            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
                            {
                                // The new quantity is one more than the first matching line's own
                                // quantity, written to that line only.
                                updationCheckList[0].AssignKeyValue(FCols.Qty.ToString(), updationCheckList[0].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                                // Recalculates the dependent values of that line from the header
                                // after the quantity change; no new line is created on this path.
                                new JwlCalculationHelper().JwlCalculations(updationCheckList[0], configData._headerData, true, true);
                            }
                            else
                            {
                                // With appending switched off, an accepted scan goes to a pending
                                // line of the same product if one exists. Otherwise new lines are
                                // built from the query rows.
                                if (bodyDataSource != null && bodyDataSource.Count>0)
                                {
                                    List<FTransDynamicData> pendingQtyCheckList = (from x in bodyDataSource where x.GetCMDTValue(FCols.MstId.ToString()).Id.ToString().Equals(productId) &&  x.GetStringTValue(FCols.Barcodes.ToString()).Equals("") select x).ToList();
                                    if (pendingQtyCheckList!=null && pendingQtyCheckList.Count > 0)
                                    {
                                        // Only the first pending line is filled, even when several
                                        // exist.
                                        BodyFillingProcessForPendingQtyByBarcode(dt, bfd, configData, pendingQtyCheckList[0]);
                                    }
                                    else
                                        BodyFillingProcessByBarcode(dt, bfd, configData);
                                }
                                else
                                    BodyFillingProcessByBarcode(dt, bfd, configData);
                            }
                        }
                        else
                            new CustomMessageBox(MessageType.Information, "Already scanned or Qty exceeded.").ShowDialog();
                    }
                    else if (zeroValuecheckList != null && zeroValuecheckList.Count > 0)
                    {
                        // No line carries this barcode yet, so the first pending line of the
                        // product takes the scanned data instead of a new line being created.
                        BodyFillingProcessForPendingQtyByBarcode(dt, bfd, configData, zeroValuecheckList[0]);
                    }
                    else
                    {
                        BodyFillingProcessByBarcode(dt, bfd, configData);
                    }
                }
                else
                {
                    // An empty or missing body skips all matching and builds new lines directly.
                    BodyFillingProcessByBarcode(dt, bfd, configData);
                }
                // Body totals are refreshed after every branch, including the one that only shows
                // the exceeded message.
                _dexHelp.UpdateBodySummaryData(bfd);
            }
        }
        /// <summary>
        /// Fallback lookup used when the configured query found nothing. It takes at most one
        /// product whose Code matches the scan and whose IsSerialNoProduct is 2. It then either
        /// adds one to an existing line for that product and code or adds a new line with Qty 1.
        /// </summary>
        public void StaticBarcodeProcess(string barcode, FTransFeaturesData configData)
        {
            // Single quotes in the scan are doubled so the value stays inside the string literal,
            // and a null barcode becomes an empty pattern. LIKE still treats % and _ in the scan
            // as wildcards, so such a scan can match several codes, of which top(1) keeps one.
            string staticBarcodeQuery = " select top(1) a.MstId as ProductId, a.Code as Code from dbo.Mst a  join dbo.MstBaseUnit b on a.MstId =b.MstId" +
                "  where Code like '" + (barcode ?? string.Empty).Replace("'", "''") + "' and IsSerialNoProduct = 2";
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(staticBarcodeQuery);
            if (dt != null && dt.Rows.Count > 0)
            {
                BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
                {
                    ObservableCollection<FTransDynamicData> bodyDataSource = _dexHelp.GetBodyDataSource(bfd);
                    if (bodyDataSource != null && bodyDataSource.Count > 0)
                    {
                        // An existing line counts only when both its product id and its Barcodes
                        // text equal the Id and Code of the product found.
                        List<FTransDynamicData> updateCheckBinId = (from x in bodyDataSource where x.GetCMDTValue(FCols.MstId.ToString()).Id.ToString().Equals(dt.Rows[0]["ProductId"].ToString()) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(dt.Rows[0]["Code"].ToString()) select x).ToList();
                        if (updateCheckBinId != null && updateCheckBinId.Count() > 0)
                        {
                            // Adds exactly one to the first match and recalculates it; the body
                            // summary is not refreshed on this path.
                            updateCheckBinId[0].AssignKeyValue(FCols.Qty.ToString(), updateCheckBinId[0].GetDecimalTValue(FCols.Qty.ToString()) + 1);
                            new JwlCalculationHelper().JwlCalculations(updateCheckBinId[0], configData._headerData, true, true);
                        }
                        else
                        {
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
                    // With appending switched off, every scan of a static code adds a line of its
                    // own.
                    StaticBarcodeAddingToBody(configData, dt.Rows[0]["ProductId"].ToString(), dt.Rows[0]["Code"].ToString());
                }
            }
            else
            {
                // Shown when no product has that code together with serial setting 2.
                new CustomMessageBox(MessageType.Information, "Barcode invalid or sold.").ShowDialog();
            }
        }
        /// <summary>
        /// Builds a fresh line from the default B1 body dictionary, with the product id, Qty 1 and
        /// the code used both as Barcodes text and as the single Barcodeitems entry. That entry
        /// takes the product id as its Id, so its Id and the MstId of the line are the same number.
        /// Calculations run before the line is added to the source.
        /// </summary>
        private void StaticBarcodeAddingToBody(FTransFeaturesData configData,string productId, string productCode)
        {
            var bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
            FTransDynamicData transData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
            transData.AssignKeyValue(FCols.MstId.ToString(), productId);
            transData.AssignKeyValue(FCols.Qty.ToString(), 1);
            List<CommonMstData> barcodeList = new List<CommonMstData>();
            CommonMstData barcodeData = new CommonMstData();
            // Convert.ToInt64 throws FormatException when the ProductId text is not a whole
            // number.
            barcodeData.Id = Convert.ToInt64(productId);
            barcodeData.Name = productCode;
            barcodeList.Add(barcodeData);
            transData.AssignKeyValue(FCols.Barcodes.ToString(), barcodeData.Name);
            transData.AddMemberToDict(FCols.Barcodeitems.ToString(), FDataTypes.MCMultiValues.ToString(), barcodeList);
            new JwlCalculationHelper().JwlCalculations(transData, configData._headerData, true, true);
            _dexHelp.AddItemsToSource(bfd, transData);
        }
        /// <summary>
        /// Function for filling body rows in Bit Barcode
        /// </summary>
        public void BodyFillingProcessByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData)
        {
            // Creates one new body line per query row. Each line starts from the default B1 body
            // dictionary and receives every column of the row under that column's name. It then
            // gets a single-entry Barcodeitems list and its linked stone tabs are filled. Finally
            // it is added to the body and calculated with the gold rates.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FTransDynamicData rowData = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
                    // These four keys are added with zero values before the query columns are
                    // copied, so the line carries them even when the query returns no such column.
                    rowData.AddMemberToDict(FCols.BarcodeId.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.Rate.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.IsSerialNoProduct.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.TotalWeight.ToString(), FDataTypes.Decimal.ToString(), 0);
                    long transId = 0;
                    int rno = 0;
                    // StonesTransId and SubRNo select the stone rows later read from
                    // JwlStonesDetails. When the query has no such column, both stay 0 and the
                    // stone query runs with RNo = 0 and TransId = 0.
                    if (dt.Columns.Contains("StonesTransId"))
                        transId = Convert.ToInt64(dt.Rows[i]["StonesTransId"]);
                    if (dt.Columns.Contains("SubRNo"))
                        rno = Convert.ToInt32(dt.Rows[i]["SubRNo"]);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn column = dt.Columns[j];
                        rowData.AssignKeyValue(column.ColumnName, dt.Rows[i][column]);
                    }
                    // When the line dictionary has a NewRackId key, it is set to the RackId value
                    // just copied, so the new rack starts out equal to the current one.
                    if (rowData._MyDict.ContainsKey(JwlColNames.NewRackId.ToString()))
                        rowData.AssignKeyValue(JwlColNames.NewRackId.ToString(), rowData.GetCMDTValue(JwlColNames.RackId.ToString()));
                    List<CommonMstData> barcodeList = new List<CommonMstData>();
                    CommonMstData barcodeData = new CommonMstData();
                    // The Barcodeitems entry is built from the copied BarcodeId and Barcodes
                    // values, so it mirrors the query row. Without those columns it holds the zero
                    // BarcodeId set above.
                    barcodeData.Id = Convert.ToInt64(rowData.GetIntTValue(FCols.BarcodeId.ToString()));
                    barcodeData.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                    barcodeList.Add(barcodeData);
                    rowData.AddMemberToDict(FCols.Barcodeitems.ToString(), FDataTypes.MCMultiValues.ToString(), barcodeList);
                    // Linked tabs are the visible body columns of type CollectionProperty with
                    // OtherTabId above zero. Each such column receives the filled configuration of
                    // its tab as its value.
                    TransColumnPropertiesData[] otherTabIdList = bfd.bodyColsList.Where(y => y.DataType.Equals(FDataTypes.CollectionProperty.ToString()) && y.OtherTabId > 0 && !y.IsHidden).ToArray();
                    if (otherTabIdList != null && otherTabIdList.Count() > 0)
                    {
                        for (int k = 0; k < otherTabIdList.Count(); k++)
                        {
                            var otherTabConfig = new FTransFeaturesData();
                            if (_baseTrans != null) otherTabConfig = _baseTrans.GetSubWindowsConfigData(_baseTrans, otherTabIdList[k].OtherTabId);
                            for (int l = 0; l < otherTabConfig.BfdList.Count(); l++)
                            {
                                _dexHelp.RecreateDevExpBodyForButtons(otherTabConfig.BfdList[l], this as IFControls);
                                // The linked tab's body is recreated and cleared before stone rows
                                // are added, so rows left from a previously scanned line do not
                                // stay in it.
                                _dexHelp.ClearBodyDataSource(otherTabConfig.BfdList[l]);
                                var tbfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), otherTabConfig);
                                var otherTabBodyDict = _dexHelp.GetBodyDict(otherTabConfig.BfdList[l]);
                                // A body dictionary with fewer than two entries is first filled
                                // from the tab's columns, so the default row built from it has
                                // every column.
                                if (otherTabBodyDict.Count < 2)
                                    new LandevelTransViewProcess(_baseTrans).AddColumnsToDictionary(otherTabConfig.BfdList[l], otherTabBodyDict);
                                string caratQuery = "select StoneId,Qty as StonesQty,Carat,StonesWeight,StonesAmount,StonesCharges from dbo.JwlStonesDetails where RNo = " + rno + " and TransId = " + transId + "";
                                DataTable carattable = new GetDataBaseResultHelper().GetDataTableByQuery(caratQuery);
                                // When there are no stone rows, the column does not receive the
                                // tab configuration and no totals are carried forward for that
                                // tab.
                                if (carattable != null && carattable.Rows.Count > 0)
                                {
                                    for (int p = 0; p < carattable.Rows.Count; p++)
                                    {
                                        // Each stone row becomes a line of the linked tab's B1
                                        // body. The query reads Qty under the name StonesQty, so
                                        // the value lands in that column and not in the tab's Qty.
                                        var data = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(tbfd)));
                                        data.AddMemberToDict(FCols.Rate.ToString(), FDataTypes.Long.ToString(), 0);
                                        for (int q = 0; q < carattable.Columns.Count; q++)
                                        {
                                            DataColumn column = carattable.Columns[q];
                                            data.AssignKeyValue(column.ColumnName, carattable.Rows[p][column]);
                                        }
                                        _dexHelp.AddItemsToSource(tbfd, data);
                                    }
                                    rowData.AssignKeyValue(otherTabIdList[k].ColumnName, otherTabConfig);
                                    // An extra row is appended only when the tab already holds
                                    // rows, its DontRequiredDefaultRow is 0 and the owning screen
                                    // is set. The row comes from the screen's row-edit-ending
                                    // logic, or from the tab's default dictionary when that
                                    // returns null.
                                    if (_dexHelp.GetBodyDataSource(otherTabConfig.BfdList[l]).Count() > 0)
                                    {
                                        if (otherTabConfig.BfdList[l].DontRequiredDefaultRow == 0)
                                        {
                                            if (_baseTrans != null)
                                            {
                                                var rData = _baseTrans.DataGridRowEditEnding(otherTabConfig.BfdList[l].dgBody, null, otherTabConfig.BfdList[l]);
                                                if (rData != null)
                                                    _dexHelp.AddItemsToSource(otherTabConfig.BfdList[l], rData);
                                                else
                                                    _dexHelp.AddItemsToSource(otherTabConfig.BfdList[l], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(otherTabBodyDict)));
                                            }
                                        }
                                    }
                                    _dexHelp.UpdateBodySummaryData(otherTabConfig.BfdList[l]);
                                    var helper = new LandevelFormulaAndFunctionProcess();
                                    // Pushes the linked tab's totals into the body line. This runs
                                    // after the tab summary is refreshed and before the line
                                    // itself is calculated.
                                    helper.CarryForwordTotals(otherTabConfig.BfdList.ToArray(), rowData);
                                }
                            }
                        }
                    }
                    // The line is added to the body before calculation, so
                    // JwlCalculationsForProductBarcodeAdding works on a line that is already in
                    // the source, using the gold rates given to the constructor.
                    _dexHelp.AddItemsToSource(bfd, rowData);
                    new JwlCalculationHelper().JwlCalculationsForProductBarcodeAdding(rowData, configData._headerData, _goldRatesDictList, true, true, true);
                }
            }
        }
        /// <summary>
        /// In Barcode addition, we are adding products as qty with zero value or pending
        /// </summary>
        public void BodyFillingProcessForPendingQtyByBarcode(DataTable dt, BFD bfd, FTransFeaturesData configData, FTransDynamicData rowData)
        {
            // Fills an existing pending line in place instead of creating one. Every query row is
            // written into the same rowData, so with two rows the values of the second remain. The
            // line is not added to the source again, and it is calculated with JwlCalculations,
            // without gold rates.
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Same zero-valued keys as for a new line, added to the pending line before
                    // the query columns are copied over it.
                    rowData.AddMemberToDict(FCols.BarcodeId.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.Rate.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.IsSerialNoProduct.ToString(), FDataTypes.Long.ToString(), 0);
                    rowData.AddMemberToDict(FCols.TotalWeight.ToString(), FDataTypes.Decimal.ToString(), 0);
                    long transId = 0;
                    int rno = 0;
                    if (dt.Columns.Contains("StonesTransId"))
                        transId = Convert.ToInt64(dt.Rows[i]["StonesTransId"]);
                    if (dt.Columns.Contains("SubRNo"))
                        rno = Convert.ToInt32(dt.Rows[i]["SubRNo"]);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        DataColumn column = dt.Columns[j];
                        rowData.AssignKeyValue(column.ColumnName, dt.Rows[i][column]);
                    }
                    if (rowData._MyDict.ContainsKey(JwlColNames.NewRackId.ToString()))
                        rowData.AssignKeyValue(JwlColNames.NewRackId.ToString(), rowData.GetCMDTValue(JwlColNames.RackId.ToString()));
                    List<CommonMstData> barcodeList = new List<CommonMstData>();
                    CommonMstData barcodeData = new CommonMstData();
                    barcodeData.Id = Convert.ToInt64(rowData.GetIntTValue(FCols.BarcodeId.ToString()));
                    barcodeData.Name = rowData.GetStringTValue(FCols.Barcodes.ToString());
                    barcodeList.Add(barcodeData);
                    rowData.AddMemberToDict(FCols.Barcodeitems.ToString(), FDataTypes.MCMultiValues.ToString(), barcodeList);

                    #region Other File Templ Processing

                    // Stone tabs are filled exactly as for new lines, and the resulting tab
                    // configuration is assigned to the column of the pending line.
                    TransColumnPropertiesData[] otherTabIdList = bfd.bodyColsList.Where(y => y.DataType.Equals(FDataTypes.CollectionProperty.ToString()) && y.OtherTabId > 0 && !y.IsHidden).ToArray();
                    if (otherTabIdList != null && otherTabIdList.Count() > 0)
                    {
                        for (int k = 0; k < otherTabIdList.Count(); k++)
                        {
                            var otherTabConfig = new FTransFeaturesData();
                            if (_baseTrans != null) otherTabConfig = _baseTrans.GetSubWindowsConfigData(_baseTrans, otherTabIdList[k].OtherTabId);
                            for (int l = 0; l < otherTabConfig.BfdList.Count(); l++)
                            {
                                _dexHelp.RecreateDevExpBodyForButtons(otherTabConfig.BfdList[l], this as IFControls);
                                _dexHelp.ClearBodyDataSource(otherTabConfig.BfdList[l]);
                                var tbfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), otherTabConfig);
                                var otherTabBodyDict = _dexHelp.GetBodyDict(otherTabConfig.BfdList[l]);
                                if (otherTabBodyDict.Count < 2)
                                    new LandevelTransViewProcess(_baseTrans).AddColumnsToDictionary(otherTabConfig.BfdList[l], otherTabBodyDict);
                                string caratQuery = "select StoneId,Qty as StonesQty,Carat,StonesWeight,StonesAmount,StonesCharges from dbo.JwlStonesDetails where RNo = " + rno + " and TransId = " + transId + "";
                                DataTable carattable = new GetDataBaseResultHelper().GetDataTableByQuery(caratQuery);
                                if (carattable != null && carattable.Rows.Count > 0)
                                {
                                    for (int p = 0; p < carattable.Rows.Count; p++)
                                    {
                                        var data = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(tbfd)));
                                        data.AddMemberToDict(FCols.Rate.ToString(), FDataTypes.Long.ToString(), 0);
                                        for (int q = 0; q < carattable.Columns.Count; q++)
                                        {
                                            DataColumn column = carattable.Columns[q];
                                            data.AssignKeyValue(column.ColumnName, carattable.Rows[p][column]);
                                        }
                                        _dexHelp.AddItemsToSource(tbfd, data);
                                    }
                                    rowData.AssignKeyValue(otherTabIdList[k].ColumnName, otherTabConfig);
                                    if (_dexHelp.GetBodyDataSource(otherTabConfig.BfdList[l]).Count() > 0)
                                    {
                                        if (otherTabConfig.BfdList[l].DontRequiredDefaultRow == 0)
                                        {
                                            if (_baseTrans != null)
                                            {
                                                var rData = _baseTrans.DataGridRowEditEnding(otherTabConfig.BfdList[l].dgBody, null, otherTabConfig.BfdList[l]);
                                                if (rData != null)
                                                    _dexHelp.AddItemsToSource(otherTabConfig.BfdList[l], rData);
                                                else
                                                    _dexHelp.AddItemsToSource(otherTabConfig.BfdList[l], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(otherTabBodyDict)));
                                            }
                                        }
                                    }
                                    _dexHelp.UpdateBodySummaryData(otherTabConfig.BfdList[l]);
                                    var helper = new LandevelFormulaAndFunctionProcess();
                                    helper.CarryForwordTotals(otherTabConfig.BfdList.ToArray(), rowData);
                                }
                            }
                        }
                    }
                    #endregion

                    // Calculation runs after the stone totals have been carried into the line.
                    new JwlCalculationHelper().JwlCalculations(rowData, configData._headerData, true, true);
                }
            }
        }
        /// <summary>
        /// Barcode scan in Sales 
        /// </summary>
        public void ProductBarcodeProcessWithoutBin(FTransFeaturesData configData,int menuItemId, string transTypeName)
        {
            // Without a storage bin, the code comes only from StKeyNo; an empty value returns
            // without any message.
            string barcode = configData._headerData.GetStringTValue(FCols.StKeyNo.ToString());
            if (!String.IsNullOrEmpty(barcode))
            {
                var bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
                string simpleProductbarcodeQuery = new GetLandevelQueiresHelper().GetLandevelQueriesData(transTypeName, menuItemId);
                DataTable dt = new GetLandevelQueiresHelper().ReplaceValuesAndExecuteQuery(simpleProductbarcodeQuery, configData._headerData, null);
                var barcodesData = new CommonMstData();
                // Only the first query row is used; an empty result leaves the body unchanged and
                // shows no message.
                if (dt != null && dt.Rows.Count > 0)
                {
                    var data = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(bfd)));
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        // Only columns whose names already exist in the line dictionary are
                        // copied, whereas the bin path assigns every column of the row.
                        if (data._MyDict.ContainsKey(dt.Columns[i].ColumnName))
                        {
                            data.AssignKeyValue(dt.Columns[i].ColumnName, dt.Rows[0][dt.Columns[i]]);
                        }
                    }
                    List<CommonMstData> barcodeList = new List<CommonMstData>();
                    CommonMstData barcodeData = new CommonMstData();
                    // A missing BarcodeId or Barcodes column leaves the Id or Name of the entry at
                    // the CommonMstData defaults.
                    if (dt.Columns.Contains("BarcodeId"))
                        barcodeData.Id = Convert.ToInt64(dt.Rows[0]["BarcodeId"]);
                    if (dt.Columns.Contains("Barcodes"))
                        barcodeData.Name = dt.Rows[0]["Barcodes"].ToString();
                    barcodeList.Add(barcodeData);
                    data.AddMemberToDict(FCols.Barcodeitems.ToString(), FDataTypes.MCMultiValues.ToString(), barcodeList);
                    long transId = 0;
                    int rno = 0;
                    if (dt.Columns.Contains("StonesTransId"))
                    {
                        transId = Convert.ToInt64(dt.Rows[0]["StonesTransId"]);
                    }
                    if (dt.Columns.Contains("SubRNo"))
                    {
                        rno = Convert.ToInt32(dt.Rows[0]["SubRNo"]);
                    }
                    // The returned line is either the existing line whose quantity was raised or
                    // the newly added line, and it is the line recalculated next.
                    var barcodesAdd = AddAllProductsToBodyWhileBarcodeScan(data, barcodeList, configData, transId, rno);
                    new JwlCalculationHelper().JwlCalculations(barcodesAdd, configData._headerData, true, true);
                    if (barcodesAdd != null)
                    {
                        // Clearing StKeyNo once the line is placed readies the header field for
                        // the next scan.
                        configData._headerData.AssignKeyValue(FCols.StKeyNo.ToString(), string.Empty);
                    }
                    // Recomputes the bill value before round-off, then the bill value and balance,
                    // then the grid summary, in that order and after the line calculation above.
                    new JwlCalculationHelper().CalculateBVBfrRoundoff(bfd, configData);
                    new JwlCalculationHelper().CalculateBillValueAndBalance(configData);
                    new FIDevExpHelper().UpdateBodySummaryData(bfd);
                }
            }

        }
        /// <summary>
        /// Barcode scan in Purchase and transfer
        /// </summary>
        public FTransDynamicData AddAllProductsToBodyWhileBarcodeScan(FTransDynamicData rowData, List<CommonMstData> barcodeList, FTransFeaturesData configData, long transId, int rno)
        {
            // Places a scanned line in the B1 body and returns the line that now holds it. When
            // appending is allowed, an existing line with the same MstId Id and the same Barcodes
            // text gets the incoming Qty added. In every other case the stone tabs are filled and
            // rowData is added as a new line.
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), configData);
            if (!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                List<FTransDynamicData> bfdData = _dexHelp.GetBodyDataSource(bfd).ToList();
                if (bfdData != null)
                {
                    var updateCheckList = (from x in bfdData where x.GetCMDTValue(FCols.MstId.ToString()).Id.Equals(rowData.GetCMDTValue(FCols.MstId.ToString()).Id) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(rowData.GetStringTValue(FCols.Barcodes.ToString())) select x).ToList();
                    if (updateCheckList != null && updateCheckList.Count() > 0)
                    {
                        // The incoming Qty is added rather than a fixed one: an existing 2 plus a
                        // scanned 1 gives 3, while a scanned Qty of 0 leaves it at 2.
                        updateCheckList[0].AssignKeyValue(FCols.Qty.ToString(), updateCheckList[0].GetDecimalTValue(FCols.Qty.ToString()) + rowData.GetDecimalTValue(FCols.Qty.ToString()));
                        // Only lines whose IsSerialNoProduct equals BitBarcode collect the scanned
                        // barcodes. Other lines keep their single entry and only their quantity
                        // changes.
                        if (updateCheckList[0].GetIntTValue(FCols.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.BitBarcode)))
                        {
                            if (updateCheckList[0].GetTValue(FCols.Barcodeitems.ToString()) != null && updateCheckList[0].GetTValue(FCols.Barcodeitems.ToString()) is List<CommonMstData>)
                            {
                                List<CommonMstData> barCodeData = (updateCheckList[0].GetTValue(FCols.Barcodeitems.ToString()) as List<CommonMstData>);
                                // The list stored on the line is extended in place and assigned
                                // back, then Barcodes is rebuilt from it. For entries A and B the
                                // text becomes A,B, so a later scan matches this line only when
                                // its Barcodes text equals that whole string.
                                barCodeData.AddRange(barcodeList);
                                updateCheckList[0].AssignKeyValue(FCols.Barcodeitems.ToString(), barCodeData);
                                updateCheckList[0].AssignKeyValue(FCols.Barcodes.ToString(), GetConatinationBarodes(barCodeData));
                            }
                        }

                        // The summary is refreshed here for the merged case; the new-line branches
                        // do not refresh it in this method.
                        _dexHelp.UpdateBodySummaryData(bfd);
                        return updateCheckList[0];

                    }
                    else
                    {
                        // Stone tabs are filled before the line is added, so the carried totals
                        // are already on the line when it enters the body.
                        ButtonBodyFillingInPurchaseBarcodeScan(bfd, rowData, transId, rno);
                        _dexHelp.AddItemsToSource(bfd, rowData);
                        return rowData;
                    }
                }
                else
                {
                    ButtonBodyFillingInPurchaseBarcodeScan(bfd, rowData, transId, rno);
                    _dexHelp.AddItemsToSource(bfd, rowData);
                    return rowData;
                }
            }
            else
            {
                ButtonBodyFillingInPurchaseBarcodeScan(bfd, rowData, transId, rno);
                _dexHelp.AddItemsToSource(bfd, rowData);
                return rowData;
            }
        }
        /// <summary>
        /// For barcode scan in Purchase and transfer
        /// </summary>
        private void ButtonBodyFillingInPurchaseBarcodeScan(BFD bfd, FTransDynamicData rowData, long transId, int rno)
        {
            // Fills every linked stone tab of rowData with JwlStonesDetails rows selected by rno
            // and transId, then assigns the tab configuration to the linking column. It also adds
            // a default row where the tab requires one and carries the tab totals back into
            // rowData. Nothing is added to the main body here; the caller does that afterwards.
            TransColumnPropertiesData[] otherTabIdList = bfd.bodyColsList.Where(y => y.DataType.Equals(FDataTypes.CollectionProperty.ToString()) && y.OtherTabId > 0 && !y.IsHidden).ToArray();
            if (otherTabIdList != null && otherTabIdList.Count() > 0)
            {
                for (int i = 0; i < otherTabIdList.Count(); i++)
                {
                    var otherTabConfig = new FTransFeaturesData();
                    if (_baseTrans != null) otherTabConfig = _baseTrans.GetSubWindowsConfigData(_baseTrans, otherTabIdList[i].OtherTabId);
                    for (int j = 0; j < otherTabConfig.BfdList.Count(); j++)
                    {
                        _dexHelp.RecreateDevExpBodyForButtons(otherTabConfig.BfdList[j], this as IFControls);
                        _dexHelp.ClearBodyDataSource(otherTabConfig.BfdList[j]);
                        var tbfd = new LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), otherTabConfig);
                        var otherTabBodyDict = _dexHelp.GetBodyDict(otherTabConfig.BfdList[j]);
                        if (otherTabBodyDict.Count < 2)
                            new LandevelTransViewProcess(_baseTrans).AddColumnsToDictionary(otherTabConfig.BfdList[j], otherTabBodyDict);
                        // The query text is built from the two numbers. With both at 0, it selects
                        // the rows stored under RNo 0 and TransId 0.
                        string caratQuery = "select StoneId,Qty as StonesQty,Carat,StonesWeight,StonesAmount,StonesCharges from dbo.JwlStonesDetails where RNo = " + rno + " and TransId = " + transId + "";
                        DataTable carattable = new GetDataBaseResultHelper().GetDataTableByQuery(caratQuery);
                        if (carattable != null && carattable.Rows.Count > 0)
                        {
                            for (int k = 0; k < carattable.Rows.Count; k++)
                            {
                                var data = new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(_dexHelp.GetBodyDict(tbfd)));
                                data.AddMemberToDict(FCols.Rate.ToString(), FDataTypes.Long.ToString(), 0);
                                for (int l = 0; l < carattable.Columns.Count; l++)
                                {
                                    DataColumn column = carattable.Columns[l];
                                    data.AssignKeyValue(column.ColumnName, carattable.Rows[k][column]);
                                }
                                _dexHelp.AddItemsToSource(tbfd, data);
                            }
                            rowData.AssignKeyValue(otherTabIdList[i].ColumnName, otherTabConfig);
                            if (_dexHelp.GetBodyDataSource(otherTabConfig.BfdList[j]).Count() > 0)
                            {
                                if (otherTabConfig.BfdList[j].DontRequiredDefaultRow == 0)
                                {
                                    if (_baseTrans != null)
                                    {
                                        // Asks the owning screen to produce the row that ends an
                                        // edit in this tab's grid. A null result is replaced by a
                                        // row built from the tab's default dictionary.
                                        var rData = _baseTrans.DataGridRowEditEnding(otherTabConfig.BfdList[j].dgBody, null, otherTabConfig.BfdList[j]);
                                        if (rData != null)
                                            _dexHelp.AddItemsToSource(otherTabConfig.BfdList[j], rData);
                                        else
                                            _dexHelp.AddItemsToSource(otherTabConfig.BfdList[j], new FTransDynamicData(new FV2DesignerHelper().GetDefaultDictionary(otherTabBodyDict)));
                                    }
                                }
                            }
                            _dexHelp.UpdateBodySummaryData(otherTabConfig.BfdList[j]);
                            var helper = new LandevelFormulaAndFunctionProcess();
                            // Carries the totals of all bodies of the linked tab into rowData,
                            // after the summary of the current body has been refreshed.
                            helper.CarryForwordTotals(otherTabConfig.BfdList.ToArray(), rowData);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Joins the Name of each entry with commas, leaving no trailing comma. A, B, C gives
        /// A,B,C; a single entry gives just its name; an empty list gives an empty string; and a
        /// null Name contributes nothing between its commas.
        /// </summary>
        private string GetConatinationBarodes(List<CommonMstData> barcodeList)
        {
            string barcodes = string.Empty;
            for (int i = 0; i < barcodeList.Count(); i++)
            {
                if ((i == (barcodeList.Count() - 1)))
                {
                    barcodes += barcodeList[i].Name;
                }
                else
                {
                    barcodes += barcodeList[i].Name + ",";
                }
            }
            return barcodes;
        }
        public void Dispose()
        {
        }
    }
   
}
