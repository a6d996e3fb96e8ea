/*
 * Builds one block of SQL text that records a transaction's grid rows in the stock ledger, and
 * creates barcode master, series and attribute rows where they are needed; none of the statements
 * are run here. JwlStockQueryPreparation walks the grid rows. For each row it picks the new-row or
 * edited-row path from MRNo, then uses InstSourceType to choose serial-number handling, batch
 * handling or a single plain ledger entry. New barcodes take ids from the barcodeMstId counter.
 * Generated barcode numbers come from a prefix that is built from the policy rows in bpList,
 * followed by a zero-padded running number cached in bsbnDict. The counter, the cache, the digit
 * width and the policy list are set by JwlStockQueryPreparation, and the "OnAdd" branch is the
 * only place that loads the width and the policy list. The hold-stock section at the end writes
 * hold entries for new rows of sale-type transactions.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using TalleTor;
using ZendaVan.BriroRen;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Because this is a struct, each copy has its own counter and caches. A copy taken part way
    /// through carries its own barcodeMstId, so a series of calls must all go through the same
    /// instance for the ids to stay consecutive.
    /// </summary>
    public struct JwlStockLederBarcodeQuery
    {
        /// <summary>
        /// The returned strings of this helper's calls make up nearly every statement this struct
        /// emits: ledger inserts and updates, barcode master inserts, and id, bin and quantity
        /// lookups.
        /// </summary>
        LandevelQueryHelper _fqh;
        PrepareQueryHelper _pqh;
        /// <summary>
        /// Holds the highest barcode master id used so far. JwlStockQueryPreparation loads it, and
        /// every new master insert pre-increments it. The ids written within one batch therefore
        /// follow on from the loaded value, one per new barcode, in the order the rows are
        /// processed.
        /// </summary>
        long barcodeMstId;
        /// <summary>
        /// Maps each generated barcode prefix to the next running number as a padded string. The
        /// inserts are only collected as text and have not reached the database yet, so a second
        /// row with the same prefix must continue from this cache rather than query the stored
        /// maximum again.
        /// </summary>
        Dictionary<string, string> bsbnDict;
        /// <summary>
        /// Minimum digit count used to zero-pad running numbers. A value of 0 gives no padding,
        /// because "D0" prints the plain number.
        /// </summary>
        int incrementalDigits;
        /// <summary>
        /// Barcode policy rows whose options, lengths and separators build the prefix of each
        /// generated barcode. This list is filled only in the "OnAdd" branch of
        /// JwlStockQueryPreparation.
        /// </summary>
        List<JwlBarcodePolicyData> bpList;

        #region StockLedgerEntries

        #region Stock Adjustment,Stock Journal,Opening Stock

        /// <summary>
        /// Entry point for stock adjustment, journal and opening stock. It returns the concatenated
        /// statements for every qualifying row, one AppendLine per row. Any TransBarcodeType other
        /// than "OnAdd" or "OnSale" yields an empty string.
        /// </summary>
        public string JwlStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            // The prefix cache is cleared on every call. Its numbers are valid only within the
            // batch being built, because earlier batches may already have been stored.
            bsbnDict = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            // The counter is reloaded from the database at the start of each call. New master ids
            // in this batch then begin just above the stored maximum.
            barcodeMstId = _fqh.GetMaxBarcodeMstId();

            // In "OnAdd" mode, barcodes can be generated from the row's quantity. The digit width
            // and the policy list that generation needs are loaded here, before any row is
            // processed.
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.OnAdd.ToString()))
            {
                incrementalDigits = GetBarcodeLength(headerData);
                bpList = GetBarcodePolicyData(headerData);

                // rno carries across rows, and the previous value is passed back into
                // GetMaxRNoForDevExpBody each time, so every new row gets its own row number
                // within the transaction.
                int rno = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {

                            // Rows whose key quantity column is zero are skipped entirely and
                            // produce no statement.
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                // MRNo is stored in a variable named bEditIndex. A zero MRNo marks
                                // a row that has not been saved yet; any other value is the row's
                                // existing ledger row number and is reused as rno on the update
                                // path.
                                int bEditIndex = rowData.GetIntTValue(FCols.MRNo.ToString());
                                if (bEditIndex == 0)
                                {
                                    // The result depends on the grid contents and on the previous
                                    // rno passed in. New rows therefore number after both the
                                    // existing rows and the earlier new rows of this loop.
                                    rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, rno);
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGeneration(transId, slData, rno, rowData, headerData));
                                }
                                else
                                {
                                    // An edited row keeps its saved row number (MRNo), so its
                                    // existing ledger rows can be matched and updated rather than
                                    // inserted again.
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(transId, slData, bEditIndex, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            else if (slData.TransBarcodeType.Equals(TransBarcodeTypes.OnSale.ToString()))
            {
                // "OnSale" mode uses barcodes already attached to the row and never builds
                // prefixes. For that reason it does not load the digit width or the policy list.
                int rno = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                int bEditIndex = rowData.GetIntTValue(FCols.MRNo.ToString());
                                if (bEditIndex == 0)
                                {
                                    rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, rno);
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSale(transId, slData, rno, rowData, headerData, bfd));
                                }
                                else
                                {
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(transId, slData, bEditIndex, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            // The statements come back as a newline-separated block for the caller to run.
            return sb.ToString();
        }

        /// <summary>
        /// Deleted records from datagrid deleted from stocklegder if barcode is generated for adjustments and journals.
        /// </summary>
        /// <param name="bfd"></param>
        /// <returns></returns>
        public string DeletedRowsPrepareStockLedgerAndCurrentStockQuery(BFD bfd, long transId)
        {
            // Collects the grid rows that have been removed. The row numbers come from MRNo, and
            // only rows whose BEditIndex is 0 count.
            StringBuilder sb = new StringBuilder();
            List<FTransDynamicData> deletedRowsList = new FIDevExpHelper().GetDeletedRowsList(bfd);
            if (deletedRowsList != null && deletedRowsList.Count > 0)
            {
                // Rows with a nonzero BEditIndex are left out of the delete list. MRNo values are
                // turned into strings so that _pqh.list can join them into the IN clause.
                List<string> rnolist = deletedRowsList.Where(y => y.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
                    .Select(x => x.GetIntTValue(FCols.MRNo.ToString()).ToString()).ToList();

                // If no removed row qualifies, the method returns an empty string rather than a
                // DELETE with an empty IN list.
                if (rnolist.Count > 0)
                {
                    string stringrnos = _pqh.list(rnolist);
                    // One statement removes every ledger entry of this transaction whose RNo is in
                    // the collected list.
                    sb.AppendLine("Delete from dbo." + FTables.FStockLedger.ToString() + " where TransId = " +
                transId.ToString() + " and RNo IN( " + stringrnos + " ) ");
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Individual stock ledger entries gen with barcode for adjustment and journal
        /// </summary>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="slData"></param>
        /// <param name="hData"></param>
        /// <returns></returns>
        public string GetStockLedgerQueryWithBarcodeGeneration(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            int stockLedgerTabSrc = rowData.GetIntTValue(FCols.InstSourceType.ToString());
            // When BEditIndex is nonzero, all the branches are skipped and the method returns an
            // empty string.
            if (rowData.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
            {
                // InstSourceType values 1 and 4 take the per-unit serial path, and 6 and 13 take
                // the batch path. Every other value writes one plain ledger row for the row's own
                // barcode id.
                if (stockLedgerTabSrc.Equals(1) || stockLedgerTabSrc.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparation(transId, rno, slData, rowData, headerData));
                }
                else if (stockLedgerTabSrc.Equals(6) || stockLedgerTabSrc.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparation(transId, rno, slData, rowData, headerData));
                }
                else
                {
                    // In the plain case, rno is passed both as the row number and as the group
                    // number, because the row has only one ledger entry.
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);

                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, stockLedgerTabId, binId));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// SerialNo Barcoode query preparation, based on InstSourceType of InstSourceType PS,NS
        /// </summary>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="slData"></param>
        /// <param name="rowData"></param>
        /// <param name="headerData"></param>
        /// <returns></returns>
        private string SerialNoBarcodeQueryPreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            // These are the barcodes already attached to the row in the grid. When there are any,
            // they decide the ledger rows; otherwise new barcodes are generated from the row's
            // quantity.
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);


            if (barcodeList != null && barcodeList.Count > 0)
            {
                // The reference id, quantities, bin and tab id are the same for every barcode of
                // the row, so they are fetched once before the loop.
                long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
                // For a return row, each barcode stands for one unit. Any positive quantity
                // becomes 1; zero or negative values are kept.
                if (rowData.GetBooleanTValue(FCols.BIsReturn.ToString()))
                {
                    if (inputQty > 0)
                        inputQty = 1;

                    if (outputQty > 0)
                        outputQty = 1;
                }

                // Each barcode gets its own ledger row. The group number runs from 1, so the third
                // barcode of the row is group 3.
                for (int i = 0; i < barcodeList.Count; i++)
                {
                    int grpId = i + 1;
                    // Id 0 means the barcode text is not yet in the master table. The method
                    // inserts the master row under the next counter value, then its attributes,
                    // then the ledger row that points to that new id.
                    if (barcodeList[i].Id == 0)
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeRefId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        // A barcode that already has an id only gets a ledger row; no master or
                        // attribute rows are written for it.
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                }
            }
            else
            {
                // With no barcodes attached, one barcode is generated per unit of DQty. A DQty of
                // zero or less writes nothing for the row.
                if (rowData.GetDecimalTValue(FCols.DQty.ToString()) > 0)
                {
                    // Convert.ToInt32 rounds a decimal to the nearest whole number, with halves
                    // going to the even number, so 2.5 becomes 2 and 3.5 becomes 4.
                    int QtyValue = Convert.ToInt32(rowData.GetDecimalTValue(FCols.DQty.ToString()));

                    var barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    // Each generated barcode stands for a single unit, so any positive quantity is
                    // cut to 1 here, whether or not the row is a return.
                    if (inputQty > 0)
                        inputQty = 1;

                    if (outputQty > 0)
                        outputQty = 1;

                    string refBarcodeString = string.Empty;
                    // The prefix is built from the policy options found on the header or the row.
                    // Rows that share option values share a prefix and therefore a number series.
                    string BarcodeData = GetBarcodeData(headerData, rowData);

                    string maxBN = string.Empty;
                    // The first use of a prefix in this batch asks the database for the next
                    // number; later rows continue from the cached value.
                    if (!bsbnDict.ContainsKey(BarcodeData))
                    {
                        maxBN = GetMaxBN(BarcodeData);
                        bsbnDict.Add(BarcodeData, maxBN);
                    }
                    else
                        maxBN = bsbnDict[BarcodeData];

                    // Example: prefix "R1", a width of 4, a stored maximum of 7 and a DQty of 3.
                    // The cached number starts at "0008", and the loop creates R10008, R10009 and
                    // R10010, each with its own series, attribute and ledger row, in groups 1 to
                    // 3.
                    for (int qty = 0; qty < QtyValue; qty++)
                    {
                        int grpId = qty + 1;
                        string barcodeMstValue = BarcodeData + maxBN.ToString();
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeMstValue, barcodeRefId));

                        // The series row records the prefix and number apart from the full text.
                        // GetMaxBN reads these rows to find where a prefix's numbering stands.
                        sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, BarcodeData, maxBN));

                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));

                        // Builds a comma-separated list of the generated values, with no trailing
                        // comma after the last one, for example "R10008,R10009,R10010".
                        if (qty + 1 < QtyValue)
                            refBarcodeString = refBarcodeString + barcodeMstValue + ",";
                        else
                            refBarcodeString += barcodeMstValue;

                        maxBN = GetMaxBNoInStr(maxBN);
                    }
                    // The generated values are written back into the row's BarcodeMstValue, so the
                    // grid and the caller can see which barcodes were created.
                    rowData.AssignKeyValue(FCols.BarcodeMstValue.ToString(), refBarcodeString);
                    // The key was added before the loop, so this stores the next unused number. In
                    // the example above that is "0011", and a later row with the same prefix would
                    // start there.
                    if (bsbnDict.ContainsKey(BarcodeData))
                        bsbnDict[BarcodeData] = maxBN;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Advances a padded running number by one, keeping the padding. Text that does not parse
        /// counts as 0, so it becomes "1" padded to the current width.
        /// </summary>
        private string GetMaxBNoInStr(string maxBNo)
        {
            int maxBN = 0;
            int.TryParse(maxBNo, out maxBN);
            maxBN++;
            // "D" sets a minimum width, not a maximum. With 4 digits, "0009" becomes "0010", and
            // "9999" becomes "10000", which is one character longer.
            maxBNo = maxBN.ToString("D" + incrementalDigits.ToString());
            return maxBNo;
        }

        /// <summary>
        /// Reads the padding width configured for the transaction's voucher type. It returns 0 when
        /// there is no voucher type, no stored value, or a value that is not numeric.
        /// </summary>
        private int GetBarcodeLength(FTransDynamicData headerData)
        {
            long barcodeType = headerData.GetCMDTValue(FCols.CVchTypeId.ToString()).Id;
            int length = 0;

            if (barcodeType > 0)
            {
                string query = " select IncrementalDigits from dbo.BarcodeIncrementalData where MstId =" + barcodeType.ToString();
                string resultLength = new GetDataBaseResultHelper().GetResultFromDB(query);

                if (!string.IsNullOrEmpty(resultLength))
                {
                    // If the text fails to parse, TryParse leaves length at 0, and numbers are
                    // then printed without padding.
                    Int32.TryParse(resultLength, out length);
                }
            }
            return length;
        }

        /// <summary>
        /// Finds the next running number for a prefix from the highest BN stored for it in the
        /// series table. Single quotes in the prefix are doubled so it stays inside the string
        /// literal, and a null prefix is treated as empty.
        /// </summary>
        private string GetMaxBN(string bs)
        {
            int maxBN = 0;
            string query = "select ISNULL(MAX(BN),0) from dbo.FBarcodeSeries where BS='" + (bs ?? string.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                Int32.TryParse(result, out maxBN);
            }

            // A prefix with no stored numbers gets "1" padded to the width. With a stored maximum
            // of 41 and a width of 4, the result is "0042".
            if (maxBN == 0)
            {
                maxBN++;
                return maxBN.ToString("D" + incrementalDigits.ToString());
            }
            else
            {
                maxBN++;
                return maxBN.ToString("D" + incrementalDigits.ToString());
            }
        }

        /// <summary>
        /// Builds a barcode prefix by joining one piece per policy row, in the order the policy
        /// rows were read. Options that appear on neither the header nor the row add nothing, and
        /// an empty policy list gives an empty prefix.
        /// </summary>
        private string GetBarcodeData(FTransDynamicData headerData, FTransDynamicData rowData)
        {

            StringBuilder sb = new StringBuilder();
            if (bpList.Count > 0)
            {

                for (int i = 0; i < bpList.Count; i++)

                {
                    // A value on the header wins; the row is consulted only when the header has no
                    // entry for the option.
                    FTransValuesData fval = headerData.GetValue(bpList[i].BarcodeOption);
                    if (fval == null)
                    {
                        fval = rowData.GetValue(bpList[i].BarcodeOption);
                    }

                    if (fval != null)
                    {
                        switch (fval.DataType)
                        {
                            // For lookup-type values, the stored object is expected to be a
                            // CommonMstData and its Name is used. A value of any other type, or a
                            // null value, adds nothing.
                            case "Combo": case "CustomCombo": case "ComboString": case "ImportString":
                                if (fval.TValue != null)
                                {
                                    CommonMstData cmd = fval.TValue as CommonMstData;

                                    if (cmd != null)
                                    {
                                        // Text longer than OptionLength is cut to that many
                                        // characters. For example, "GOLD" with a length of 3 and
                                        // separator "-" gives "GOL-". The separator is left out
                                        // only when it is the word "None".
                                        if (cmd.Name.Length > bpList[i].OptionLength)
                                        {
                                            if (bpList[i].Separator == "None")
                                                sb.Append(cmd.Name.ToString().Substring(0, bpList[i].OptionLength));
                                            else
                                                sb.Append(cmd.Name.ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                        }
                                        else
                                        {
                                            if (bpList[i].Separator == "None")
                                                sb.Append((cmd.Name).ToString());
                                            else
                                                sb.Append((cmd.Name).ToString() + bpList[i].Separator);
                                        }
                                    }
                                }

                                break;
                            // Any other data type uses the value's ToString text, with the same
                            // cutting and separator rule as above.
                            default:
                                if (fval.TValue == null)
                                    break;
                                if ((fval.TValue).ToString().Length > bpList[i].OptionLength)
                                {
                                    if (bpList[i].Separator == "None")
                                        sb.Append((fval.TValue).ToString().Substring(0, bpList[i].OptionLength));
                                    else
                                        sb.Append((fval.TValue).ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                }
                                else
                                {
                                    if (bpList[i].Separator == "None")
                                        sb.Append((fval.TValue).ToString());
                                    else
                                        sb.Append((fval.TValue).ToString() + bpList[i].Separator);
                                }
                                break;

                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loads the policy rows for the transaction's voucher type. The list is empty when there
        /// is no voucher type or the query returns no rows.
        /// </summary>
        private List<JwlBarcodePolicyData> GetBarcodePolicyData(FTransDynamicData headerData)
        {
            long barcodeType = headerData.GetCMDTValue(FCols.CVchTypeId.ToString()).Id;
            var bpDataList = new List<JwlBarcodePolicyData>();
            if (barcodeType > 0)
            {
                string query = "  " +
                    "Select " +
                    " a.Options as BarcodeOption" +
                    ", a.Separator as Separator" +
                    ", a.OptionLength as OptionLength" +
                    ", a.RNo as RNo " +
                    "From dbo.BarcodePolicyDetails a where a.MstId = " + barcodeType.ToString() + "";

                var table = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (table != null && table.Rows.Count > 0)
                {
                    for (int i = 0; i < table.Rows.Count; i++)
                    {
                        JwlBarcodePolicyData bpData = new JwlBarcodePolicyData();
                        bpData.BarcodeOption = table.Rows[i]["BarcodeOption"].ToString();
                        bpData.Separator = table.Rows[i]["Separator"].ToString();
                        // Convert.ToInt32 throws on a DBNull value, so OptionLength and RNo must
                        // be present in every policy row.
                        bpData.OptionLength = Convert.ToInt32(table.Rows[i]["OptionLength"]);
                        bpData.RNo = Convert.ToInt32(table.Rows[i]["RNo"]);
                        bpDataList.Add(bpData);
                    }
                }
            }
            return bpDataList;
        }



        /// <summary>
        /// Batch Barcode query preparation , based on InstSourceType PA, NA
        /// </summary>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="slData"></param>
        /// <param name="rowData"></param>
        /// <param name="headerData"></param>
        /// <returns></returns>
        private string BatchBarcodePreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);

            if (barcodeList != null && barcodeList.Count > 0)
            {

                long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
                // As on the serial path, only a return row has its positive quantities cut to 1.
                if (rowData.GetBooleanTValue(FCols.BIsReturn.ToString()))
                {
                    if (inputQty > 0)
                        inputQty = 1;

                    if (outputQty > 0)
                        outputQty = 1;
                }
                for (int i = 0; i < barcodeList.Count; i++)
                {
                    int grpId = i + 1;
                    if (barcodeList[i].Id == 0)
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeRefId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                }


            }
            else
            {
                // The generated batch barcode carries the row's full input and output quantities,
                // unlike the serial path, which writes one unit per barcode.
                long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                string BarcodeData = GetBarcodeData(headerData, rowData);

                string maxBN = string.Empty;
                if (!bsbnDict.ContainsKey(BarcodeData))
                {
                    maxBN = GetMaxBN(BarcodeData);
                    bsbnDict.Add(BarcodeData, maxBN);
                }
                else
                    maxBN = bsbnDict[BarcodeData];

                // The barcode value is the prefix followed by the cached number. The number is
                // then advanced once, so the next batch row with the same prefix gets the
                // following value.
                string barcodeMstValue = BarcodeData + maxBN.ToString();
                sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeMstValue, barcodeRefId));

                sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, BarcodeData, maxBN));

                sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                // A single ledger row is written, and rno is used as its group number as well,
                // matching the plain-entry case.
                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));

                maxBN = GetMaxBNoInStr(maxBN);
                if (bsbnDict.ContainsKey(BarcodeData))
                    bsbnDict[BarcodeData] = maxBN;

                // The generated value is written back to the row so the caller can read which
                // barcode the batch received.
                rowData.AssignKeyValue(FCols.BarcodeMstValue.ToString(), barcodeMstValue);


            }
            return sb.ToString();
        }


        /// <summary>
        /// Individual stock ledger entries gen with barcode for adjustment and journal in transaction updation
        /// </summary>
        /// <param name="transId"></param>
        /// <param name="rno"></param>
        /// <param name="slData"></param>
        /// <param name="hData"></param>
        /// <returns></returns>
        public string GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();

            int stockLedgerTabSrc = rowData.GetIntTValue(FCols.InstSourceType.ToString());
            if (rowData.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
            {
                if (stockLedgerTabSrc.Equals(1) || stockLedgerTabSrc.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                }
                else if (stockLedgerTabSrc.Equals(6) || stockLedgerTabSrc.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                }
                else
                {
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    // The row's earlier bin is sent with the new one so that the existing entry
                    // can be found and moved. When no earlier bin is recorded, the current bin is
                    // used for both.
                    long refBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
                    if (refBinId == 0)
                        refBinId = binId;


                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, stockLedgerTabId, binId, refBinId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Update path for batch rows. Each barcode that already has an id gets its attributes
        /// refreshed and its ledger row updated. Each barcode without an id is inserted as a new
        /// master with a new ledger row. An empty list writes nothing.
        /// </summary>
        private string BatchBarcodePreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long refBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (refBinId == 0)
                refBinId = binId;

            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
            if (rowData.GetBooleanTValue(FCols.BIsReturn.ToString()))
            {
                if (inputQty > 0)
                    inputQty = 1;

                if (outputQty > 0)
                    outputQty = 1;
            }

            // The barcode list comes from the query helper for the row, not from the grid helper
            // used on the new-row path.
            var newBarcodes = _fqh.GetBarcodeList(slData, headerData, rowData);

            if (newBarcodes != null && newBarcodes.Count > 0)
            {
                int rNo = 0;
                for (int i = 0; i < newBarcodes.Count; i++)
                {
                    if (newBarcodes[i].Id > 0)
                    {
                        // Passes the row's implosion ids, gross weight, quantity and purity so the
                        // existing barcode's stored attributes follow the edited row.
                        sb.AppendLine(new JwlBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(
                  newBarcodes[i].Id.ToString()
                  , rowData.GetCMDTValue(FCols.CImplosion1.ToString()).Id
                  , rowData.GetCMDTValue(FCols.CImplosion2.ToString()).Id
                  , rowData.GetCMDTValue(FCols.CImplosion3.ToString()).Id
                  , rowData.GetCMDTValue(FCols.CImplosion5.ToString()).Id
                  , rowData.GetCMDTValue(FCols.CImplosion6.ToString()).Id
                  , rowData.GetCMDTValue(FCols.CImplosion4.ToString()).Id
                  , rowData.GetStringTValue(FCols.GrossWt.ToString())
                  , rowData.GetStringTValue(FCols.Qty.ToString())
                  , rowData.GetStringTValue(FCols.Purity.ToString())

                  ));
                        // An existing barcode keeps the group number it was saved with, so the
                        // update hits the same ledger row.
                        sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, newBarcodes[i].GroupId, 0, newBarcodes[i].Id, inputQty, outputQty, stockLedgerTabId, binId, refBinId));
                    }
                    else
                    {
                        // New barcodes need group numbers that do not clash with the saved ones.
                        // rNo is fed back into GetMaxBarcodeRefRNo so that each further new
                        // barcode in this loop takes the next number.
                        rNo = GetMaxBarcodeRefRNo(bfd, newBarcodes, rNo, rowData);
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, newBarcodes[i].Name, barcodeRefId));

                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rNo, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the input quantity from the field's edit value rather than its current value. The
        /// header is used when the tab name starts with "H" or is empty, and the row otherwise. The
        /// result is 0 when the column name is empty, the field is missing, or the text does not
        /// parse.
        /// </summary>
        internal decimal GetOldValueInputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal data = 0;
            if (!string.IsNullOrEmpty(slData.InputQty))
            {
                if (!string.IsNullOrEmpty(slData.InputQtyTabName))
                {
                    if (slData.InputQtyTabName.StartsWith("H"))
                    {
                        FTransValuesData fval = headerData.GetValue(slData.InputQty);
                        if (fval != null && fval.TEditValue != null)
                            decimal.TryParse(fval.TEditValue.ToString(), out data);
                    }
                    else
                    {
                        FTransValuesData fval = rowData.GetValue(slData.InputQty);
                        if (fval != null && fval.TEditValue != null)
                            decimal.TryParse(fval.TEditValue.ToString(), out data);
                    }
                }
                else
                {
                    FTransValuesData fval = headerData.GetValue(slData.InputQty);
                    if (fval != null && fval.TEditValue != null)
                        decimal.TryParse(fval.TEditValue.ToString(), out data);
                }
            }
            return data;
        }

        /// <summary>
        /// Output counterpart of GetOldValueInputQty, with the same header-or-row choice and the
        /// same fallback to 0.
        /// </summary>
        internal decimal GetOldValueOutputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal data = 0;
            if (!string.IsNullOrEmpty(slData.OutputQty))
            {
                if (!string.IsNullOrEmpty(slData.OutputQtyTabName))
                {
                    if (slData.OutputQtyTabName.StartsWith("H"))
                    {
                        FTransValuesData fval = headerData.GetValue(slData.OutputQty);
                        if (fval != null && fval.TEditValue != null)
                            decimal.TryParse(fval.TEditValue.ToString(), out data);
                    }
                    else
                    {
                        FTransValuesData fval = rowData.GetValue(slData.OutputQty);
                        if (fval != null && fval.TEditValue != null)
                            decimal.TryParse(fval.TEditValue.ToString(), out data);
                    }
                }
                else
                {
                    FTransValuesData fval = headerData.GetValue(slData.OutputQty);
                    if (fval != null && fval.TEditValue != null)
                        decimal.TryParse(fval.TEditValue.ToString(), out data);
                }
            }
            return data;
        }

        /// <summary>
        /// Update path for serial rows. Barcodes on the row are inserted or updated one by one;
        /// when the row has none, missing barcodes are generated from DQty. In every case it then
        /// removes the ledger entries of barcodes taken off the row.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            var newBarcodes = _fqh.GetBarcodeList(slData, headerData, rowData);

            // A null list is replaced with an empty one, so the count checks and the later Add
            // calls work on a real list.
            if (newBarcodes == null)
                newBarcodes = new List<CommonMstData>();



            if (newBarcodes != null && newBarcodes.Count > 0)
            {
                long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                long binId = _fqh.GetBinId(slData, headerData, rowData);
                long refBinId = _fqh.GetOldBinValue(slData, headerData, rowData);

                if (refBinId == 0)
                    refBinId = binId;

                int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
                /* Following condition added for qty based generation to assign correct values into barcodeid */
                if (inputQty > 0)
                    inputQty = 1;

                if (outputQty > 0)
                    outputQty = 1;

                // prnId carries the last group number handed out across loop passes. srlNo stays 0
                // and is passed as the serial argument of each new insert.
                int prnId = 0;
                int srlNo = 0;

                for (int i = 0; i < newBarcodes.Count; i++)
                {
                    // A barcode with id 0 is new. It gets a master row under the next counter
                    // value, its attributes, and a ledger insert under a fresh group number.
                    if (newBarcodes[i].Id == 0)
                    {
                        prnId = GetMaxBarcodeRefRNo(bfd, newBarcodes, prnId, rowData);
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, newBarcodes[i].Name, barcodeRefId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, prnId, srlNo, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        // Only positive ids are updated, so a negative id writes nothing on either
                        // branch.
                        if (newBarcodes[i].Id > 0)
                        {
                            sb.AppendLine(new JwlBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(
        newBarcodes[i].Id.ToString()
        , rowData.GetCMDTValue(FCols.CImplosion1.ToString()).Id
        , rowData.GetCMDTValue(FCols.CImplosion2.ToString()).Id
        , rowData.GetCMDTValue(FCols.CImplosion3.ToString()).Id
        , rowData.GetCMDTValue(FCols.CImplosion5.ToString()).Id
        , rowData.GetCMDTValue(FCols.CImplosion6.ToString()).Id
        , rowData.GetCMDTValue(FCols.CImplosion4.ToString()).Id
        , rowData.GetStringTValue(FCols.GrossWt.ToString())
        , rowData.GetStringTValue(FCols.Qty.ToString())
        , rowData.GetStringTValue(FCols.Purity.ToString())

        ));
                            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, newBarcodes[i].GroupId, 0, newBarcodes[i].Id, inputQty, outputQty, stockLedgerTabId, binId, refBinId));
                        }
                    }

                }
            }
            else
            {
                // With no barcodes on the row, DQty decides how many to create. Unlike the new-row
                // path, every candidate value is first checked against the database.
                if (rowData.GetDecimalTValue(FCols.DQty.ToString()) > 0)
                {
                    int QtyValue = Convert.ToInt32(rowData.GetDecimalTValue(FCols.DQty.ToString()));

                    var barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    if (inputQty > 0)
                        inputQty = 1;

                    if (outputQty > 0)
                        outputQty = 1;


                    string BarcodeData = GetBarcodeData(headerData, rowData);

                    string maxBN = string.Empty;
                    if (!bsbnDict.ContainsKey(BarcodeData))
                    {
                        maxBN = GetMaxBN(BarcodeData);
                        bsbnDict.Add(BarcodeData, maxBN);
                    }
                    else
                        maxBN = bsbnDict[BarcodeData];


                    // On this path the list is empty, so the shortfall equals the rounded DQty.
                    // For example, a DQty of 3 gives 3 new barcodes.
                    if (QtyValue != newBarcodes.Count())
                    {
                        int qty = QtyValue - newBarcodes.Count();
                        if (qty > 0)
                        {

                            int rNo = 0;
                            for (int i = 0; i < qty; i++)
                            {
                                // The group number is worked out again on every pass, because each
                                // pass adds an entry to newBarcodes whose GroupId raises the
                                // maximum that GetMaxBarcodeRefRNo sees.
                                rNo = GetMaxBarcodeRefRNo(bfd, newBarcodes, rNo, rowData);


                                // If the candidate value already exists, no rows are written for
                                // it, but the number still advances. The next pass then tries the
                                // following value.
                                int isBarcodeExists = _fqh.BarcodeExists(BarcodeData + maxBN.ToString());
                                if (isBarcodeExists == 0)
                                {
                                    string barcodeMstValue = BarcodeData + maxBN.ToString();
                                    sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeMstValue, barcodeRefId));

                                    sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, BarcodeData, maxBN));

                                    sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rNo, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));

                                }

                                // The entry is recorded with the current counter value and the
                                // candidate text, with TypeId set to the row number and GroupId
                                // set to the group. Later group calculations count it even when
                                // nothing was inserted.
                                CommonMstData cmd = new CommonMstData(barcodeMstId, BarcodeData + maxBN.ToString());
                                cmd.TypeId = rno;
                                cmd.GroupId = rNo;
                                newBarcodes.Add(cmd);

                                maxBN = GetMaxBNoInStr(maxBN);

                            }
                            if (bsbnDict.ContainsKey(BarcodeData))
                                bsbnDict[BarcodeData] = maxBN;
                        }
                    }
                }
            }

            // Removed barcodes are cleaned up after the insert and update statements, whichever
            // branch above ran.
            sb.AppendLine(DeletedBarcodesDataDeleteFromStockLedger(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }

        /// <summary>
        /// Finds the barcodes that the row had when it was loaded for editing but no longer has.
        /// For each one it emits a delete of its ledger entry, matched by barcode, row number,
        /// transaction and saved group number, and a delete of its master, attribute, rate and
        /// series data. A null grid list writes nothing.
        /// </summary>
        private string DeletedBarcodesDataDeleteFromStockLedger(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            var newBarcodes = new FIDevExpHelper().GetBarcodeList(rowData);
            if (newBarcodes != null)
            {
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);

                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    // The match is by id alone, so a barcode still on the row keeps its entries
                    // even if its group changed.
                    var itemExists = newBarcodes.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (itemExists != null && itemExists.Count == 0)
                    {
                        sb.AppendLine(" delete from dbo." + FTables.FStockLedger.ToString() + "  where BarcodeId = " +
                            oldBarcodesList[i].Id.ToString() +
                            " and RNo = " + rno.ToString() +
                            " and TransId = " + transId.ToString() +
                            " and PRNo = " + oldBarcodesList[i].GroupId.ToString());

                        sb.AppendLine(_fqh.PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(oldBarcodesList[i].Id.ToString()));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// MaxPRNo value from oldLists and barcode values
        /// </summary>
        /// <param name="barcodeMstList"></param>
        /// <param name="updatedRNo"></param>
        /// <param name="rowData"></param>
        /// <returns></returns>
        private int GetMaxBarcodeRefRNo(BFD bfd, List<CommonMstData> barcodeMstList, int updatedRNo, FTransDynamicData rowData)
        {
            int oldRNo = 0;

            int maxRNo = 0;
            if (barcodeMstList.Count > 0)
                maxRNo = barcodeMstList.Select(x => x.GroupId).Max();


            var oldBarcodeMstList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
            if (oldBarcodeMstList != null && oldBarcodeMstList.Count() > 0)
            {
                oldRNo = oldBarcodeMstList.Select(x => x.GroupId).Max();

            }

            // Once the running value has passed the saved maximum, it simply counts up, and the
            // list maximum is not consulted again.
            if (updatedRNo > oldRNo)
            {
                return updatedRNo = updatedRNo + 1;
            }
            else
            {
                if (oldRNo < maxRNo)
                    return maxRNo = maxRNo + 1;
                else
                    return oldRNo = oldRNo + 1;

            }
        }
        #endregion

        #region SalesInvoice,SalesReturn,Delivery Note, POS Invoice, POS Return

        /// <summary>
        /// New-row path for sales, returns, delivery notes and POS documents. It fetches the row's
        /// barcodes once and dispatches on InstSourceType like the adjustment path. None of the
        /// sale paths generate barcodes from a prefix.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            List<CommonMstData> barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            int stockLedgerTabSrc = rowData.GetIntTValue(FCols.InstSourceType.ToString());
            if (rowData.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
            {
                if (stockLedgerTabSrc.Equals(1) || stockLedgerTabSrc.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSale(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else if (stockLedgerTabSrc.Equals(6) || stockLedgerTabSrc.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationForSale(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else
                {
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    // A negative output is recorded as input of the same size. For example, an
                    // output of -2 becomes an input of 2 and an output of 0. Any input read
                    // earlier is replaced.
                    if (outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }
                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, stockLedgerTabId, binId));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Serial sale path: one ledger row per attached barcode, each for a single unit. Barcodes
        /// with a positive id are used as they are; any other entry is inserted as a new master
        /// first. An empty list writes nothing.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }

            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
            // After the sign flip, each quantity is reduced to its sign: a positive value becomes
            // 1 and a negative value becomes -1, while zero stays zero.
            if (barcodeList != null && barcodeList.Count > 0)
            {
                if (inputQty > 0)
                    inputQty = 1;
                else if (inputQty < 0)
                    inputQty = -1;

                if (outputQty > 0)
                    outputQty = 1;
                else if (outputQty < 0)
                    outputQty = -1;


                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int grpId = i + 1;
                    if (barcodeList[i].Id > 0)
                    {
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeRefId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }

                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Batch sale path: one ledger row per attached barcode, each carrying the row's full
        /// quantities without reducing them to units. New masters are inserted for entries without
        /// a positive id.
        /// </summary>
        private string BatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            long barcodeRefId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int grpId = i + 1;
                    if (barcodeList[i].Id > 0)
                    {
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeRefId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, grpId, 0, barcodeMstId, inputQty, outputQty, stockLedgerTabId, binId));
                    }

                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Update path for edited sale-type rows. It dispatches like the new-row sale path and
        /// returns an empty string when BEditIndex is nonzero.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            List<CommonMstData> barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            int stockLedgerTabSrc = rowData.GetIntTValue(FCols.InstSourceType.ToString());
            if (rowData.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
            {
                if (stockLedgerTabSrc.Equals(1) || stockLedgerTabSrc.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSaleInUpdation(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else if (stockLedgerTabSrc.Equals(6) || stockLedgerTabSrc.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationForSaleForUpdation(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else
                {
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    // The earlier bin is used to find the existing entry; it falls back to the
                    // current bin when none is recorded.
                    long refbinId = _fqh.GetOldBinValue(slData, headerData, rowData);
                    if (refbinId == 0)
                        refbinId = binId;

                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    if (outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }
                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, stockLedgerTabId, binId, refbinId));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Update path for serial sale rows. Each barcode on the row is compared with the list
        /// loaded for editing: new ones are inserted and known ones are updated. Afterwards the
        /// ledger entries of removed barcodes are deleted, while their master data is kept.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSaleInUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long refBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (refBinId == 0)
                refBinId = binId;

            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

            if (inputQty > 0)
                inputQty = 1;
            else if (inputQty < 0)
                inputQty = -1;

            if (outputQty > 0)
                outputQty = 1;
            else if (outputQty < 0)
                outputQty = -1;

            // The barcodes are taken from the grid for the row. When that list is null, only the
            // cleanup for removed barcodes is emitted.
            var newBarcodes = new FIDevExpHelper().GetBarcodeList(rowData);
            if (newBarcodes != null)
            {
                int prnId = 0;
                int srlNo = 0;
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < newBarcodes.Count; i++)
                {

                    // Because of the sign reduction above, a negative output is -1 here. On the
                    // first pass it becomes an input of 1 and an output of 0, and later passes
                    // leave those values alone.
                    if (outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }


                    // A barcode that is missing from the edit-time list was added during the edit.
                    // It gets a ledger insert under a fresh group number rather than an update.
                    var itemExists = oldBarcodesList.Where(x => x.Id.Equals(newBarcodes[i].Id)).ToList();
                    if (itemExists != null && itemExists.Count == 0)
                    {
                        prnId = GetMaxBarcodeRefRNo(bfd, newBarcodes, prnId, rowData);
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, prnId, srlNo, newBarcodes[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                    }
                    else
                    {
                        // A known barcode is updated under the group number it was saved with,
                        // taken from the edit-time list.
                        sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, itemExists[0].GroupId, 0, newBarcodes[i].Id, inputQty, outputQty, stockLedgerTabId, binId, refBinId));
                    }
                }
            }
            sb.AppendLine(UpdateCurrentStockFromDeletedBarcodes(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }

        /// <summary>
        /// Emits ledger deletes for barcodes the row had when editing began but no longer has.
        /// Unlike DeletedBarcodesDataDeleteFromStockLedger, it leaves the barcode master,
        /// attributes, rates and series untouched.
        /// </summary>
        private string UpdateCurrentStockFromDeletedBarcodes(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            var newBarcodes = new FIDevExpHelper().GetBarcodeList(rowData);
            if (newBarcodes != null)
            {
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);


                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    var itemExists = newBarcodes.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (itemExists != null && itemExists.Count == 0)
                    {
                        sb.AppendLine(" delete from dbo." + FTables.FStockLedger.ToString() + "  where BarcodeId = " +
                            oldBarcodesList[i].Id.ToString() +
                            " and RNo = " + rno.ToString() +
                            " and TransId = " + transId.ToString() +
                            " and PRNo = " + oldBarcodesList[i].GroupId.ToString());
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Update path for batch sale rows. Every listed barcode gets an update with the row's full
        /// quantities, old and new bin, and group numbers counted from 1. No inserts or deletes are
        /// emitted.
        /// </summary>
        private string BatchBarcodePreparationForSaleForUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList,
            FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long refBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (refBinId == 0)
                refBinId = binId;

            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int grpId = i + 1;
                    sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId, refBinId));
                }
            }
            return sb.ToString();
        }

        #endregion
        #endregion


        #region HoldStock

        /// <summary>
        /// Writes hold-stock entries for "OnSale" transactions. Only rows not yet saved (MRNo 0)
        /// with a nonzero key quantity are handled; edited rows and any other barcode type produce
        /// nothing.
        /// </summary>
        public string CYRARELHoldStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            StringBuilder sb = new StringBuilder();
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.OnSale.ToString()))
            {
                int rno = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FTransDynamicData rowData = new FIDevExpHelper().GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                int bEditIndex = rowData.GetIntTValue(FCols.MRNo.ToString());
                                if (bEditIndex == 0)
                                {
                                    // Row numbers are assigned the same way as in
                                    // JwlStockQueryPreparation, so a new row's hold entries use
                                    // the number its ledger entries would have.
                                    rno = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, rno);
                                    sb.AppendLine(GetHoldStockQueryWithBarcodeForSale(transId, slData, rno, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Chooses the hold-entry form by InstSourceType, with the same values as the ledger paths.
        /// Quantities are passed as read, without turning a negative output into input.
        /// </summary>
        private string GetHoldStockQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            List<CommonMstData> barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            int stockLedgerTabSrc = rowData.GetIntTValue(FCols.InstSourceType.ToString());
            if (rowData.GetIntTValue(FCols.BEditIndex.ToString()).Equals(0))
            {
                if (stockLedgerTabSrc.Equals(1) || stockLedgerTabSrc.Equals(4))
                {
                    sb.AppendLine(HoldSerialNoBarcodeQueryPreparationForSale(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else if (stockLedgerTabSrc.Equals(6) || stockLedgerTabSrc.Equals(13))
                {
                    sb.AppendLine(HoldBatchBarcodePreparationForSale(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else
                {
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);

                    // The single-entry case uses rno as both the row number and the group number.
                    sb.AppendLine(_fqh.PrepareHoldStockQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, stockLedgerTabId, binId));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Writes one hold entry per attached barcode, each reduced to a unit of the quantity's
        /// sign. Barcode ids are used as they are, with no master inserts.
        /// </summary>
        private string HoldSerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            var sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                if (inputQty > 0)
                    inputQty = 1;
                else if (inputQty < 0)
                    inputQty = -1;

                if (outputQty > 0)
                    outputQty = 1;
                else if (outputQty < 0)
                    outputQty = -1;

                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int grpId = i + 1;
                    sb.Append(_fqh.PrepareHoldStockQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Writes one hold entry per attached barcode, each carrying the row's full quantities. The
        /// group numbers count from 1.
        /// </summary>
        private string HoldBatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            var sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

            int stockLedgerTabId = _fqh.GetStockLedgerTabId(slData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int grpId = i + 1;
                    sb.Append(_fqh.PrepareHoldStockQuery(transId, rno, grpId, 0, barcodeList[i].Id, inputQty, outputQty, stockLedgerTabId, binId));
                }
            }
            return sb.ToString();
        }
        #endregion
    }
}
