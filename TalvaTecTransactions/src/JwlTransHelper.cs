/*
 * Loads barcode data into transaction grid rows, copies barcode attributes into a row while
 * editing, and checks stock before rows or whole transactions are deleted or saved. The struct
 * keeps no state: each method reads and writes the FTransDynamicData row dictionaries and runs SQL
 * through GetDataBaseResultHelper. The save checks run through the body grid and pick a rule for
 * each row by its Pcs value. Every stock rule reads its balance from GetBalQtyBarcodeBalQtyByBin,
 * and the loop stops at the first failing row. The gold rate methods only build and return SQL
 * text for the caller to run.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using TalvaTec.Transactions.JwlOtherTabs;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// A struct with no fields, so copies are interchangeable. Every method builds the helpers it
    /// needs on each call and keeps nothing between calls.
    /// </summary>
    public struct JwlTransHelper
    {
        /// <summary>
        /// Fetches the barcodes linked to a transaction row and stores them in rowData twice: as
        /// the OrgBarcodes text and as the Barcodes list. The RawBalFixing transaction type reads
        /// the hold barcodes. Every other type reads the ordinary ones. Both calls pass 0 as their
        /// third argument.
        /// </summary>
        public void AssignJwlBarcodes(long transId, int rno, FTransDynamicData rowData, int tabId, long pendingId,string columnName, bool editClicked, long binId,string transactionType)
        {
            DataTable barcodesInfo = null;
            if (TypeOfInterface.RawBalFixing.ToString().Equals(transactionType))
            {
                ZendaVan.BriroRen.TransHelper.GetBarcodesInfo barcodes = new ZendaVan.BriroRen.TransHelper.GetBarcodesInfo();
                barcodesInfo = barcodes.GetCYRARELHoldBarcodes(transId, rno, 0, tabId, pendingId, binId);
            }
            else
            {
                ZendaVan.BriroRen.TransHelper.GetBarcodesInfo barcodes = new ZendaVan.BriroRen.TransHelper.GetBarcodesInfo();
                barcodesInfo = barcodes.GetCYRARELBarcodes(transId, rno, 0, tabId, pendingId, binId);
            }
                
            // A null or empty result leaves OrgBarcodes and Barcodes as they were. The only
            // exception is the Pcs reset at the end.
            if(barcodesInfo != null && barcodesInfo.Rows.Count > 0)
            {
                string transNoWithBarcodes = string.Empty;
                LandevelDesignerHelper helper = new LandevelDesignerHelper();
                // GetBarcodesListByVoucher returns the list and also sets, through its out
                // parameter, the text later stored as OrgBarcodes.
                List<CommonMstData> barcMstDataList = helper.GetBarcodesListByVoucher(barcodesInfo, transId, rno,out transNoWithBarcodes);
                rowData.AssignKeyValue(FCols.OrgBarcodes.ToString(), transNoWithBarcodes);
                rowData.AddMemberToDict(FCols.Barcodes.ToString(), FDataTypes.mCmDT.ToString(), barcMstDataList);

                // In edit mode TEditValue gets its own list holding the same items. Later changes
                // to the Barcodes list therefore do not change the edit snapshot.
                if (editClicked)
                {
                    FTransValuesData data = rowData.GetValue(FCols.Barcodes.ToString());
                    List<CommonMstData> ls = new List<CommonMstData>();
                    for (int i = 0; i < barcMstDataList.Count(); i++)
                    {
                        ls.Add(barcMstDataList[i]);
                    }
                    data.TEditValue = ls;
                }
            }
            
            // This runs even after the assignment above. A row whose Pcs is 0 always leaves with
            // an empty OrgBarcodes.
            if (rowData.GetIntTValue(FCols.Pcs.ToString()).Equals(0))
                rowData.AssignKeyValue(FCols.OrgBarcodes.ToString(), string.Empty);
        }
        
        /// <summary>
        /// Used in edit mode. Reads the attribute ids and numbers of one barcode from FBAttributes
        /// and writes them into rowData. Only columns that already exist in the row's _MyDict are
        /// written, so the query adds no new keys.
        /// </summary>
        public void BarcodePropetiesFillingProcessInEdit(string barcode, long binId, string date, FTransDynamicData rowData)
        {
            // Only the first comma-separated barcode is looked up. Any others in the string are
            // ignored.
            string[] barcodeList = barcode.Split(',');
            if(barcodeList != null && barcodeList.Count() > 0)
            {
                // Doubling single quotes keeps an apostrophe in the barcode or the date inside the
                // quoted SQL literal.
                string safeBarcode = barcodeList[0].Replace("'", "''");
                string safeDate = date == null ? date : date.Replace("'", "''");
                // Takes a single FBAttributes row for the barcode with top(1), so the loop below
                // normally writes at most one set of values. If the barcode is unknown, @barcodeId
                // is null, no row comes back, and rowData is left as it was.
                string queryStr = @" Declare @barcodeId bigint set @barcodeId = (select BarcodeId from dbo.FBarcodeMst where Barcode in ('" + safeBarcode + "')) " + Environment.NewLine
                                     + @" declare @date nvarchar(250) set @date = '" + safeDate + "' " + Environment.NewLine
                                     + @" Select top(1)  * " + Environment.NewLine
                                     + @" into #tempAttribute From dbo.FBAttributes a " + Environment.NewLine
                                     + @" Where a.BarcodeId IN(@barcodeId) " + Environment.NewLine
                                     + @" select ba.BrandId as BrandId,ba.CategoryId as CategoryId,ba.SubCategoryId as SubCategoryId,ba.TypeId as TypeId, " + Environment.NewLine
                                     + @" ba.ColourId as ColourId,ba.SizeId as SizeId,ba.PartNo as PartNo,ba.StyleNo as StyleNo, ba.DesignNo as DesignNo " + Environment.NewLine
                                     + @" from #tempAttribute ba where ba.BarcodeId = @barcodeId " + Environment.NewLine
                                     + @" drop table #tempAttribute";

                GetDataBaseResultHelper helper = new GetDataBaseResultHelper();
                DataTable dt = helper.GetDataTableByQuery(queryStr);
                // Each column name is matched to a row key of the same name. The query's aliases
                // (BrandId, CategoryId, PartNo and so on) must therefore match the FCols keys the
                // grid uses.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        DataColumn col = dt.Columns[c];
                        if (rowData._MyDict.ContainsKey(col.ColumnName))
                            rowData.AssignKeyValue(col.ColumnName, dt.Rows[i][col]);
                    }
                }
            }
            
        }

        /// <summary>
        /// Returns false when the delete must be blocked. The query gathers the barcodes posted by
        /// this transaction in FStockLedger and keeps only those whose MstBaseUnit row has
        /// IsSerialNoProduct not zero. If any of them has a ledger row with OutputQty above zero,
        /// in this or any other transaction, the query selects 1.
        /// </summary>
        public bool DeleteTransactionValidationForInputBarcodes(long transId)
        {
            string queryStr = @" select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine
                             + @" into #temp From dbo.FStockLedger where TransId =" + transId.ToString() + " group by BarcodeId " + Environment.NewLine
                             + @" if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 " + Environment.NewLine
                             + @" and BarcodeId in (Select Barcode from dbo.#temp join dbo.MstBaseUnit ON MstId = BarcodeId and IsSerialNoProduct!=0)) " + Environment.NewLine
                             + @" select 1 else select 0 drop table #temp ";

            string res = new GetDataBaseResultHelper().GetResultFromDB(queryStr);
            // Any answer other than "1", including "0", allows the delete.
            if (res.Equals("1"))
                return false;

            else
                return true;
        }

        public bool DeleteTransactionValidationForStockTransferBarcodes(long transId)
        {
            string queryStr = @" select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine
                            + @" into #temp From dbo.FStockLedger where TransId =" + transId.ToString() + " group by BarcodeId " + Environment.NewLine
                            + @" declare @toBinId bigint set @toBinId = (select LinkedId from dbo.FLinkedData where TransId = " + transId.ToString() + ")"+Environment.NewLine
                            + @" if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 and BinId = @toBinId" + Environment.NewLine
                            + @" and BarcodeId in (Select Barcode from dbo.#temp join dbo.MstBaseUnit ON MstId = BarcodeId and IsSerialNoProduct!=0)) " + Environment.NewLine
                            + @" select 1 else select 0 drop table #temp ";

            string res = new GetDataBaseResultHelper().GetResultFromDB(queryStr);
            if (res.Equals("1"))
                return false;

            else
                return true;
        }

        /// <summary>
        /// Picks a stock check by the row's Pcs value. Values 1 or 4 sum the stock of every
        /// barcode. Values 6 or 13 use only the first barcode. Any other value passes straight
        /// away. True means the row may be deleted.
        /// </summary>
        public bool CheckBarcodesExecutedWhileDeleteRow(FTransDynamicData rowData)
        {
            bool result = false;
            int detailsTypeId = rowData.GetIntTValue(FCols.Pcs.ToString());


            if (detailsTypeId.Equals(1) || detailsTypeId.Equals(4))
            {
                result = SerialNoBarcodeCheckProcess(rowData);
            }
            else if(detailsTypeId.Equals(6) || detailsTypeId.Equals(13))
            {
                result = BatchBarcodeCheckProcessWhileDelete(rowData);
            }

            else
                result = true;

            return result;
        }

        /// <summary>
        /// Passes when the JwlCurrentStock Qty of the row's first barcode is at least the row's
        /// TQty. For example, stock 5 and TQty 3 pass, while stock 2 and TQty 3 fail. A barcode
        /// with no stock row fails, and a row with no barcodes passes.
        /// </summary>
        private bool BatchBarcodeCheckProcessWhileDelete(FTransDynamicData rowData)
        {
            bool result = false;
            List<CommonMstData> barcMstDataList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcMstDataList.Count > 0)
            {

                // Only the first stock row returned is read. If the barcode has rows in several
                // bins, which one is used depends on the order the database returns them.
                string queryStr = @" select Qty as Qty from dbo." + JwlTables.JwlCurrentStock.ToString() + " a  Where a.BarcodeId IN(" + barcMstDataList[0].Id.ToString() + ")";

                GetDataBaseResultHelper helper = new GetDataBaseResultHelper();
                DataTable dt = helper.GetDataTableByQuery(queryStr);
                if (dt != null && dt.Rows.Count > 0)
                {
                    decimal editedQty = rowData.GetDecimalTValue(FCols.TQty.ToString());
                    decimal currentQty = Convert.ToDecimal(dt.Rows[0]["Qty"]);

                    if (currentQty >= editedQty)
                        result = true;
                    else
                        return false;
                }
                else
                {
                    return false;
                }
            }
            else
                result = true;
            return result;
        }

        /// <summary>
        /// Runs one query per barcode and sums the first stock Qty found for each. For example,
        /// barcodes with 1, 1 and 0 in stock total 2, so TQty 3 fails and TQty 2 passes. Any
        /// barcode with no stock row fails the whole row at once.
        /// </summary>
        private bool SerialNoBarcodeCheckProcess(FTransDynamicData rowData)
        {
            bool result = false;
            List<CommonMstData> barcMstDataList = new FIDevExpHelper().GetBarcodeList(rowData);
            if(barcMstDataList.Count > 0)
            {
                decimal totalCurrentQty = decimal.Zero;
                for(int i=0;i<barcMstDataList.Count;i++)
                {
                    string queryStr = @" select Qty as Qty from dbo." + JwlTables.JwlCurrentStock.ToString() + " a  Where a.BarcodeId IN("+barcMstDataList[i].Id.ToString()+")";

                    GetDataBaseResultHelper helper = new GetDataBaseResultHelper();
                    DataTable dt = helper.GetDataTableByQuery(queryStr);
                    if(dt != null && dt.Rows.Count > 0)
                    {
                        decimal currentQty = Convert.ToDecimal(dt.Rows[0]["Qty"]);
                        totalCurrentQty += currentQty;
                    }
                    else
                    {
                        return false;
                    }
                }
                decimal editedQty = rowData.GetDecimalTValue(FCols.TQty.ToString());
                if (totalCurrentQty >= editedQty)
                    result = true;
                else
                    return false;
            }
            else
                result = true;
            return result;
        }

        /// <summary>
        /// Only runs for rows whose Pcs is 1, 4, 6 or 13, and only when rowData is not null. The
        /// whole body data source is passed along with the row and the TQty column name.
        /// </summary>
        public void JwlManualBarcodeProcess(FTransDynamicData rowData, FTransFeaturesData configData)
        {
            if (rowData != null)
            {
                int detailsTypeId = rowData.GetIntTValue(FCols.Pcs.ToString());
                if (detailsTypeId.Equals(1) || detailsTypeId.Equals(4) || detailsTypeId.Equals(6) || detailsTypeId.Equals(13))
                {
                    BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
                    ObservableCollection<FTransDynamicData> ds = new FIDevExpHelper().GetBodyDataSource(bfd);
                    // The using block is empty, so JwlManualBarcodeProcessUC does all its work in
                    // its constructor. It is disposed as soon as the constructor returns.
                    using (new JwlManualBarcodeProcessUC(rowData, FCols.TQty.ToString(), ds))
                    {
                    }
                }
            }
        }

        /// <summary>
        /// The user option DoNotAppendQtyWhileScanning picks the rule. When it is off, each row is
        /// checked on its own. When it is on, rows sharing a product and barcode text are summed
        /// before the check.
        /// </summary>
        public bool BarcodeValidationProcess(FTransFeaturesData configData,long binId)
        {
            if(!LoginUserOptions.DoNotAppendQtyWhileScanning)
            {
                return BarcodeValidation(configData, binId);
            }
            else
            {
                return BarcodeValCheckWhenDNAQWSOptionEnable(configData, binId);
            }
        }

        /// <summary>
        /// Groups the body rows by product id and by barcode text, then checks each group's net
        /// change against the bin balance. Fails at the first group that does not fit. An empty
        /// body returns false. A body with no row whose Pcs is above 0 returns true.
        /// </summary>
        private bool BarcodeValCheckWhenDNAQWSOptionEnable(FTransFeaturesData configData, long binId)
        {
            bool result = false;
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            List<FTransDynamicData> dts = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();

            if(dts != null && dts.Count > 0)
            {
                // Products are taken only from rows with Pcs above 0. The grouping below then
                // matches every row of such a product, whatever its Pcs value.
                var productsList = dts.Where(x => x.GetIntTValue(FCols.Pcs.ToString())>0).Select(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id).Distinct().ToList();

                if(productsList!=null && productsList.Count > 0)
                {
                    for(int i=0;i<productsList.Count;i++)
                    {
                        var barcodesStringList = dts.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals( productsList[i])).Select(x => x.GetStringTValue(FCols.Barcodes.ToString())).Distinct().ToList();
                        if(barcodesStringList != null && barcodesStringList.Count > 0)
                        {
                            for(int b=0;b<barcodesStringList.Count;b++)
                            {
                                var cbarcodeRows = dts.Where(x => x.GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(productsList[i]) && x.GetStringTValue(FCols.Barcodes.ToString()).Equals(barcodesStringList[b])).ToList();
                                if(cbarcodeRows != null && cbarcodeRows.Count>0)
                                {
                                    // totalBarcodeQty sums the edit values of TQty, and totalQty
                                    // sums the current values. Their difference is the quantity
                                    // this save adds for the group.
                                    decimal totalBarcodeQty = cbarcodeRows.Sum(x => Convert.ToDecimal(x.GetEditTValue(FCols.TQty.ToString())));
                                    decimal totalQty = cbarcodeRows.Sum(x => x.GetDecimalTValue(FCols.TQty.ToString()));

                                    // Groups whose current total is zero or negative pass without
                                    // touching the stock table.
                                    if(totalQty > decimal.Zero)
                                    {
                                        FIDevExpHelper helper = new FIDevExpHelper();
                                        List<CommonMstData> barcMstDataList = helper.GetBarcodeList(cbarcodeRows[0]);

                                        if (barcMstDataList.Count > 0)
                                        {
                                            // Balance is read for the first barcode of the group's
                                            // first row, using that row's rack. The other rows in
                                            // the group are assumed to share it.
                                            decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcMstDataList[0].Id, binId, cbarcodeRows[0].GetCMDTValue(JwlColNames.RackId.ToString()).Id);
                                            bool flag = false;

                                            // A zero balance passes only while editing a saved
                                            // transaction (EditTransId above 0). When creating a
                                            // new one, it always fails.
                                            if(balQty == decimal.Zero)
                                            {
                                                if(configData._editTransDetails._EditTransId > 0)
                                                {
                                                    flag = true;
                                                }
                                                else
                                                    flag = false;
                                            }
                                            else
                                            {
                                                flag = true;
                                            }

                                            // For example, totalQty 5, edit total 2 and balance 3
                                            // give 5 - 2 = 3 <= 3, which passes. With a balance of
                                            // 2 the same group fails.
                                            if (Math.Abs(totalQty) - totalBarcodeQty <= balQty && flag)
                                            {
                                                result = true;
                                            }
                                            else
                                            {
                                                JwlBarcodeValidationWindow window = new JwlBarcodeValidationWindow(cbarcodeRows[0]);
                                                return false;
                                                
                                            }
                                                
                                        }
                                    }
                                    else
                                        result = true;
                                }
                            }
                        }
                    }
                }
                else
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Returns the Qty of the first JwlCurrentStock row matching the barcode, bin and rack, or
        /// zero when none exists. Callers cannot tell a missing row from a zero balance. Both feed
        /// the "zero balance" rule.
        /// </summary>
        private decimal GetBalQtyBarcodeBalQtyByBin(long barcodeId,long binId,long rackId)
        {
            decimal result = decimal.Zero;
            string queryStr = @" select Qty as Qty from dbo." + JwlTables.JwlCurrentStock.ToString() + " a  Where a.BarcodeId IN(" + barcodeId.ToString() + ") and a.BinId IN("+binId.ToString()+")and a.RackId IN("+rackId.ToString()+")";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(queryStr);
            if(dt !=null && dt.Rows.Count > 0)
            {
                return Convert.ToDecimal(dt.Rows[0]["Qty"]);
            }
            return result;
        }

        /// <summary>
        /// The id of the transaction being edited is passed down so a zero balance can be accepted
        /// when editing an existing one.
        /// </summary>
        private bool BarcodeValidation(FTransFeaturesData configData,long binId)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            if (BarcodeValidationWhileSave(bfd,binId,configData._editTransDetails._EditTransId))
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// Checks the body rows in order and stops at the first failure. An empty body returns
        /// false. Rows with a Pcs other than 1, 4, 6 or 13 pass unchecked.
        /// </summary>
        private bool BarcodeValidationWhileSave(BFD bfd,long binId,long editTransId)
        {
            bool result = false;
            List<FTransDynamicData> ds = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();

            for(int i=0;i<ds.Count;i++)
            {
                int editedPcs = ds[i].GetIntTValue(FCols.Pcs.ToString());
                if(editedPcs.Equals(1)|| editedPcs.Equals(4))
                {
                    if (BarcodeValidationCheck(ds[i],binId,editTransId))
                    {
                        result = true;

                    }
                    else
                        return false;
                }

                else if(editedPcs.Equals(6) || editedPcs.Equals(13))
                {
                    if(BarcodeValidationCheckForBatch(ds[i],binId,editTransId))
                    {
                        result = true;
                    }
                    else
                        return false;
                }
                else
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Used for Pcs 1 or 4. A row with an empty OrgBarcodes, or with no barcode list, falls
        /// through to false without any message.
        /// </summary>
        private bool BarcodeValidationCheck(FTransDynamicData rowData,long binId, long editTransId)
        {
            if(!string.IsNullOrEmpty(rowData.GetTValue(FCols.OrgBarcodes.ToString()).ToString()))
            {
                var barcodes = rowData.GetTValue(FCols.OrgBarcodes.ToString()).ToString().Split(',');
                if(barcodes != null && barcodes.Count() > 0)
                {
                    List<CommonMstData> barcMstDataList = new FIDevExpHelper().GetBarcodeList(rowData);
                    if (barcMstDataList.Count > 0)
                    {
                        decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcMstDataList[0].Id,binId, rowData.GetCMDTValue(JwlColNames.RackId.ToString()).Id);
                        // editedQty is the value TQty had before this edit, and currentTransQty
                        // the value now. Both are made positive, so the sign of the quantity does
                        // not matter.
                        decimal editedQty = Math.Abs(Convert.ToDecimal(rowData.GetEditTValue(FCols.TQty.ToString())));
                        decimal currentTransQty = Math.Abs(rowData.GetDecimalTValue(FCols.TQty.ToString()));
                        bool flag = false;
                        if(balQty == decimal.Zero)
                        {
                            if(editTransId > 0)
                            {
                                flag = true;
                            }
                            else
                                flag = false;
                        }
                        else
                        {
                            flag = true;
                        }
                        // The balance must cover the added quantity. For example, balance 2, old 3
                        // and new 5 give 2 >= 2, which passes. A new quantity of 6 fails.
                        if (flag && balQty >= currentTransQty - editedQty)
                        {
                            return true;
                        }
                        else
                        {
                            // The row is passed to JwlBarcodeValidationWindow before the check
                            // reports failure.
                            JwlBarcodeValidationWindow window = new JwlBarcodeValidationWindow(rowData);
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Used for Pcs 6 or 13. Uses the Barcodes value only when it is a
        /// List&lt;CommonMstData&gt;, and checks only its first barcode. If the value is missing,
        /// not a list or empty, the row fails with no message.
        /// </summary>
        private bool BarcodeValidationCheckForBatch(FTransDynamicData rowData,long binId,long editTransId)
        {
            if(rowData.GetTValue(FCols.Barcodes.ToString())!=null && rowData.GetTValue(FCols.Barcodes.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcMstDataList = rowData.GetTValue(FCols.Barcodes.ToString()) as List<CommonMstData>;
                if(barcMstDataList != null && barcMstDataList.Count>0)
                {
                    decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcMstDataList[0].Id,binId,rowData.GetCMDTValue(JwlColNames.RackId.ToString()).Id);
                    decimal editedQty = Math.Abs(Convert.ToDecimal(rowData.GetEditTValue(FCols.TQty.ToString())));
                    decimal currentTransQty = Math.Abs(rowData.GetDecimalTValue(FCols.TQty.ToString()));
                    bool flag = false;
                    if (balQty == decimal.Zero)
                    {
                        if (editTransId > 0)
                        {
                            flag = true;
                        }
                        else
                            flag = false;
                    }
                    else
                    {
                        flag = true;
                    }
                    if (flag && balQty >= currentTransQty - editedQty)
                    {
                        return true;
                    }
                    else
                    {
                        int rno = rowData.GetIntTValue(FCols.RNo.ToString());
                        // The available quantity shown includes the old row quantity. For example,
                        // balance 1, old 2 and new 4 fail with "Avl Qty:3.00 given Qty:4.00".
                        GarlaRex.ControlFactory.CustomMessageBox custom = new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning, "Row " + rno.ToString() + ": Avl Qty:" + (balQty + editedQty).ToString("0.00") + " given Qty:" + currentTransQty.ToString("0.00") + ". Avl Qty should be greaterthan or equals to given qty.");
                        custom.ShowDialog();
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as BarcodeValidation but without the edit transaction id, so the zero-balance
        /// rule does not apply here.
        /// </summary>
        public bool PurchaseBarcodeValidation(FTransFeaturesData configData, long binId)
        {
            BFD bfd = new LandevelDesignerHelper().GetBFD(FTabs.Body.ToString(), configData);
            if (PurchaseBarcodeValidationWhileSave(bfd, binId))
            {
                return true;

            }
            return false;
        }

        /// <summary>
        /// Uses the same Pcs routing and stop-at-first-failure loop as BarcodeValidationWhileSave.
        /// It also returns false for an empty body.
        /// </summary>
        private bool PurchaseBarcodeValidationWhileSave(BFD bfd,long binId)
        {
            bool result = false;
            List<FTransDynamicData> ds = new FIDevExpHelper().GetBodyDataSource(bfd).ToList();

            for (int i = 0; i < ds.Count; i++)
            {
                int editedPcs = ds[i].GetIntTValue(FCols.Pcs.ToString());
                if (editedPcs.Equals(1) || editedPcs.Equals(4))
                {
                    if (PurchaseBarcodeValidationCheck(ds[i]))
                    {
                        result = true;

                    }
                    else
                        return false;
                }
                else if (editedPcs.Equals(6) || editedPcs.Equals(13))
                {
                    if (PurchaseBarcodeValidationCheckForBatch(ds[i],binId))
                    {
                        result = true;
                    }
                    else
                        return false;
                }
                else
                    result = true;
            }
            return result;
        }

        /// <summary>
        /// Unlike the sales check, an empty OrgBarcodes passes here. When the NoOfPcs flag is set,
        /// the number of comma-separated barcodes must equal TQty. For example, "A,B,C" needs TQty
        /// 3.
        /// </summary>
        private bool PurchaseBarcodeValidationCheck(FTransDynamicData rowData)
        {
            if (!string.IsNullOrEmpty(rowData.GetTValue(FCols.OrgBarcodes.ToString()).ToString()))
            {
                var barcodes = rowData.GetTValue(FCols.OrgBarcodes.ToString()).ToString().Split(',');
                if (barcodes != null && barcodes.Count() > 0)
                {
                    if(rowData.GetBooleanTValue(FCols.NoOfPcs.ToString()))
                    {
                        if (Convert.ToDecimal(barcodes.Count()) == rowData.GetDecimalTValue(FCols.TQty.ToString()))
                        {
                            return true;
                        }
                        else
                        {
                            GarlaRex.ControlFactory.CustomMessageBox custom = new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.");
                            custom.ShowDialog();
                            return false;
                        }
                    }
                    return true;

                }
            }
            else
                return true;

            return false;
        }

        /// <summary>
        /// Here quantities keep their sign. The new quantity may not fall below the old quantity
        /// minus the bin balance. For example, old 10 and balance 4 require at least 6. A Barcodes
        /// value that is missing or not a list passes, but an empty list fails with a message.
        /// </summary>
        private bool PurchaseBarcodeValidationCheckForBatch(FTransDynamicData rowData,long binId)
        {
            if (rowData.GetTValue(FCols.Barcodes.ToString()) != null && rowData.GetTValue(FCols.Barcodes.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcMstDataList = rowData.GetTValue(FCols.Barcodes.ToString()) as List<CommonMstData>;
                if (barcMstDataList != null && barcMstDataList.Count > 0)
                {
                    decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcMstDataList[0].Id, binId,rowData.GetCMDTValue(JwlColNames.RackId.ToString()).Id);
                    decimal editedQty =Convert.ToDecimal(rowData.GetEditTValue(FCols.TQty.ToString()));
                    decimal currentTransQty = rowData.GetDecimalTValue(FCols.TQty.ToString());
                    if (currentTransQty >= editedQty-balQty)
                    {
                        return true;
                    }
                    else
                    {
                        int rno = rowData.GetIntTValue(FCols.RNo.ToString());
                        // The message shows the same lower limit the check uses, old quantity
                        // minus balance.
                        GarlaRex.ControlFactory.CustomMessageBox custom = new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning, "Qty should be greater than or equals to " + (editedQty - balQty).ToString("0.00"));
                        custom.ShowDialog();
                        return false;
                    }
                }
                else
                {
                    GarlaRex.ControlFactory.CustomMessageBox custom = new GarlaRex.ControlFactory.CustomMessageBox(MessageType.Warning, "Mismatch of Qty and Barcodes.");
                    custom.ShowDialog();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds SQL for the latest rate of each active top-level Mst entry with TypeId 1126,
        /// taken from JwlMetalTypeRates on or before the header's transaction date. RANK numbers
        /// rates within each MetalTypeId from newest to oldest. Two rates on that same latest date
        /// both get rank 1 and are both returned.
        /// </summary>
        public string GetGoldRatesByMetalTypeIdQuery(FTransDynamicData headerData)
        {
            string queryStr = @" select MstId into #tempSubTypes from dbo.Mst where TypeId = 1126 and GroupId = 0 and Inactive = 0 " + Environment.NewLine
                            + @" select MetalTypeId,Rate as GoldRate,(Rank ()OVER (PARTITION BY MetalTypeId ORDER BY  Date desc )) as RankNo into #tempdailyGoldRate " + Environment.NewLine
                            + @" from dbo.JwlMetalTypeRates where MetalTypeId in (select MstId from #tempSubTypes) and date <= '" + headerData.GetDateyyyyMMddTValue(FCols.TDate.ToString()) + @"'  " + Environment.NewLine
                            + @" select * from dbo.#tempdailyGoldRate where RankNo <= 1  " + Environment.NewLine
                            + @" drop table #tempSubTypes,#tempdailyGoldRate";
            return queryStr;
        }

        /// <summary>
        /// Works like the latest-rate query but keeps up to five ranked rates for each metal type,
        /// newest first, with Remarks. Style 105 in CONVERT formats the date as dd-mm-yyyy.
        /// </summary>
        public string GetAssignedGoldRatesListQuery(FTransDynamicData headerData)
        {
            string queryStr = @" select MstId into #tempSubTypes from dbo.Mst where TypeId = 1126 and GroupId = 0 and Inactive = 0 " + Environment.NewLine
                            + @" select *,(Rank ()OVER (PARTITION BY a.MetalTypeId ORDER BY  a.Date desc )) as RankNo into #tempdailyGoldRate" + Environment.NewLine
                            + @" from dbo.JwlMetalTypeRates a where a.MetalTypeId in (select MstId from #tempSubTypes) and a.date <= '" + headerData.GetDateyyyyMMddTValue(FCols.TDate.ToString()) + "'" + Environment.NewLine
                            + @" select CONVERT(nvarchar(250),a.Date,105) as Date,MetalTypeId,Rate as GoldRate,RankNo,Remarks from dbo.#tempdailyGoldRate a where RankNo <= 5" + Environment.NewLine
                            + @" order by a.Date desc drop table #tempSubTypes,#tempdailyGoldRate";
            return queryStr;
        }

        /// <summary>
        /// Builds SQL listing the rate rows already saved for the header's metal type on exactly
        /// the header date, with their voucher series and number from Voucher. The date is compared
        /// as a yyyyMMdd string literal.
        /// </summary>
        public string GetGoldRateSaveOrUpdateValidationQuery(FTransDynamicData headerData)
        {
            string queryStr = @" select a.TransId,dbo.VoucherSeriesNo(a.TransId) as VSNo,v.VS,v.VN from dbo.JwlMetalTypeRates a " + Environment.NewLine
                            + @" join dbo.Voucher v on a.TransId = v.TransId where MetalTypeId = "+ headerData.GetCMDTValue(JwlColNames.MetalTypeId.ToString()).Id.ToString() + Environment.NewLine
                            + @" and date = '"+headerData.GetDateyyyyMMddTValue(FCols.TDate.ToString())+"'";
            return queryStr;
        }
    }
}
