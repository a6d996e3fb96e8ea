/*
 * Builds the stock ledger and barcode master changes for the body rows of a transaction grid as
 * one block of SQL text, which the caller runs. Only the padding, prefix-policy and series lookups
 * query the database here. CYRARELStockQueryPreparation walks the rows and picks an insert or
 * update builder from the barcode type and whether the row already has an RNo. Each builder then
 * branches on BarcodeTracking into serial, batch or plain handling. New master ids come from
 * barcodeMstId and generated numbers continue per prefix through bsbnDict, so the builders depend
 * on state that CYRARELStockQueryPreparation resets first. Deleted grid rows and barcodes removed
 * from a row become separate DELETE statements.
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
using System.Data;
using System.Linq;
using System.Text;

namespace ZendaVan.LandevelDesigner
{
    public partial struct CYRARELStockLederBarcodeQuery
    {
        /// <summary>
        /// Source of most statement text and lookups used here; this struct decides which of its
        /// builders to call and in what order, and concatenates what they return.
        /// </summary>
        LandevelQueryHelper _fqh;
        /// <summary>
        /// Used only to turn the deleted rows' RNo values into the text placed inside the IN ( )
        /// clause.
        /// </summary>
        PrepareQueryHelper _pqh;
        /// <summary>
        /// Last barcode master id handed out; seeded from the database maximum at the start of each
        /// preparation and pre-incremented before each master insert, so new ids in one batch do
        /// not repeat. Example: a stored maximum of 500 gives 501, 502 and so on to the first new
        /// barcodes.
        /// </summary>
        long barcodeMstId;
        /// <summary>
        /// Next number to use for each generated prefix in this preparation, so two rows with the
        /// same prefix continue one sequence instead of both reading the same maximum from the
        /// database, which cannot yet include this batch's unexecuted inserts.
        /// </summary>
        Dictionary<string, string> bsbnDict;
        /// <summary>
        /// Zero-padding width for generated numbers, loaded from the header's CmId only on the Row
        /// barcode path; 0 means no padding.
        /// </summary>
        int incrementalDigits;
        /// <summary>
        /// Prefix policy for the header's CmId, also loaded only on the Row path; GetBarcodeData
        /// reads its Count, so it has to be set before any number is generated.
        /// </summary>
        List<FBarcodePolicyData> bpList;

        /// <summary>
        /// Entry point for body rows; returns the concatenated statements for each qualifying row.
        /// A row qualifies when it is non-null, passes _fqh.ConditionCheckProcess for this ledger
        /// setup and has a non-zero value in the slData.Key column; other rows add nothing.
        /// </summary>
        public string CYRARELStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            // Cleared on each call so prefixes and cached numbers do not carry over from an
            // earlier call.
            bsbnDict = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            // Read before any row is processed; each new barcode below pre-increments this value.
            barcodeMstId = _fqh.GetMaxBarcodeMstId();
            // The Row type generates barcode numbers, so it needs the padding width and prefix
            // policy first; the Uniform branch takes barcode names from the row instead, and any
            // other type gives an empty result.
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.Row.ToString()))
            {
                incrementalDigits = GetBarcodeLength(headerData);
                bpList = GetBarcodePolicyData(headerData);
                // Highest RNo handed out so far in this call, fed back into GetMaxRNoForDevExpBody
                // so each new row's number is computed from the previous one.
                int maxRNoBody = 0;
                for (int rowCnt = 0; rowCnt < rowsCount; rowCnt++)
                {
                    var ctrlData = new FIDevExpHelper().GetRowDataByIndex(bfd, rowCnt);
                    if (ctrlData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, ctrlData))
                        {
                            if (ctrlData.GetDecimalTValue(slData.Key) != 0)
                            {
                                // A zero RNo marks a row not yet saved, which gets a fresh number
                                // and insert statements; a saved row keeps its RNo and goes to the
                                // update builder.
                                var eId = ctrlData.GetIntTValue(FCols.RNo.ToString());
                                if (eId == 0)
                                {
                                    maxRNoBody = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, maxRNoBody);
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGeneration(transId, slData, maxRNoBody, ctrlData, headerData));
                                }
                                else
                                {
                                    // The stored RNo is passed as rno so the update statements
                                    // target the entries already written for this row.
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(transId, slData, eId, ctrlData, headerData, bfd));
                                }
                            }
                        }
                    }
                }

            }
            else if (slData.TransBarcodeType.Equals(TransBarcodeTypes.Uniform.ToString()))
            {
                // Same qualification and numbering as the Row branch, but routed to the sale
                // builders, which work from barcodes already listed on the row.
                int maxRNoBody = 0;
                for (int rr1 = 0; rr1 < rowsCount; rr1++)
                {
                    var ctrlData = new FIDevExpHelper().GetRowDataByIndex(bfd, rr1);
                    if (ctrlData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, ctrlData))
                        {
                            if (ctrlData.GetDecimalTValue(slData.Key) != 0)
                            {
                                var eId = ctrlData.GetIntTValue(FCols.RNo.ToString());
                                if (eId == 0)
                                {
                                    maxRNoBody = new FIDevExpHelper().GetMaxRNoForDevExpBody(bfd, maxRNoBody);
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSale(transId, slData, maxRNoBody, ctrlData, headerData, bfd));
                                }
                                else
                                {
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(transId, slData, eId, ctrlData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }

            // Each row's statements end with a line break from AppendLine, so a row that yields
            // nothing still adds an empty line.
            return sb.ToString();
        }

        /// <summary>
        /// Builds one DELETE removing the ledger entries of grid rows marked deleted whose EId is
        /// 0, matched by TransId and RNo; returns an empty string when there are no such rows.
        /// </summary>
        public string DeletedRowsPrepareStockLedgerAndCurrentStockQuery(BFD bfd, long transId)
        {
            StringBuilder sb = new StringBuilder();

            var deletedRowsList = new FIDevExpHelper().GetDeletedRowsList(bfd);

            if (deletedRowsList != null && deletedRowsList.Count > 0)
            {
                // Deleted rows with a non-zero EId are left out; the remaining RNo values become
                // strings, so rows 3 and 7 give the list 3, 7 for _pqh.list.
                List<string> rNos = deletedRowsList.Where(y => y.GetIntTValue(FCols.EId.ToString()).Equals(0)).Select(x => x.GetIntTValue(FCols.RNo.ToString()).ToString()).ToList();
                if (rNos.Count > 0)
                {
                    string result = _pqh.list(rNos);
                    sb.AppendLine("Delete from dbo." + FTables.FStockLedger.ToString() + " where TransId = " + transId.ToString() + " and RNo IN( " + result + " ) ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Insert builder for a new row on the Row barcode type. BarcodeTracking 1 or 4 goes to
        /// serial handling, 6 or 13 to batch handling, and any other value writes one ledger entry
        /// for the row's own barcode id. Rows whose EId is non-zero produce an empty string.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGeneration(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            var TrackingItem = rowData.GetIntTValue(FCols.BarcodeTracking.ToString());
            if (rowData.GetIntTValue(FCols.EId.ToString()).Equals(0))
            {
                if (TrackingItem.Equals(1) || TrackingItem.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparation(transId, rno, slData, rowData, headerData));
                }
                else if (TrackingItem.Equals(6) || TrackingItem.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparation(transId, rno, slData, rowData, headerData));
                }
                else
                {
                    // The plain case passes rno twice, so the entry's sub-row number equals its
                    // row number, and the row's quantities are recorded unchanged.
                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, tabId, GodownId));
                }

            }

            return sb.ToString();
        }
        /// <summary>
        /// Serial handling for a new row. When the row lists barcodes, each becomes one ledger
        /// entry numbered 1, 2, 3 by position. A master is created for ids of 0, and existing ids
        /// get their rates, token and WSP refreshed. When the row lists none, ExpectedQty barcodes
        /// are generated from the policy prefix and their names are written back to the row.
        /// </summary>
        private string SerialNoBarcodeQueryPreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                int tabId = _fqh.GetStockLedgerTabId(slData);

                // Free items are clamped to 1 per barcode; other rows pass the row's full
                // quantities to each barcode entry, unlike the generated branch below, which
                // clamps regardless of the free flag.
                if (rowData.GetBooleanTValue(FCols.IsFreeItem.ToString()))
                {
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;
                }

                // count is the position plus one and becomes the sub-row number of each ledger
                // entry, so three listed barcodes get sub-rows 1, 2 and 3.
                for (int brcd = 0; brcd < barcodeList.Count; brcd++)
                {
                    var count = brcd + 1;
                    // Id 0 means the barcode has a name on the row but no master yet: the master,
                    // attributes, rates, token and WSP rows are inserted under the new id before
                    // the ledger entry that references it.
                    if (barcodeList[brcd].Id == 0)
                    {
                        // create barcode
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                    else
                    {
                        // edit
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FCols.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FCols.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenAmt.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenRate.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                        // An existing barcode's entry references its stored id, and barcodeMstId
                        // is left unchanged; its rates, token and WSP are updated as of the header
                        // VDate in yyyyMMdd form.
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                    }
                }
            }
            else
            {
                // Generation runs only for a positive ExpectedQty; otherwise a row with no listed
                // barcodes yields no statements.
                if (rowData.GetDecimalTValue(FCols.ExpectedQty.ToString()) > 0)
                {
                    // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5
                    // gives 2 barcodes, and 0.4 gives none while still writing an empty
                    // EditBarcodeValue below.
                    var qty = Convert.ToInt32(rowData.GetDecimalTValue(FCols.ExpectedQty.ToString()));
                    // generating barcodes without edit id
                    string bs = GetBarcodeData(headerData, rowData);
                    string bn = string.Empty;
                    // The first row with a prefix reads the next number from the database; later
                    // rows with the same prefix continue from the cached value, which includes
                    // numbers generated earlier in this batch.
                    if (!bsbnDict.ContainsKey(bs))
                    {
                        bn = GetMaxBN(bs);
                        bsbnDict.Add(bs, bn);
                    }
                    else
                        bn = bsbnDict[bs];

                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    // Each generated barcode carries a quantity of 1 when positive; zero or
                    // negative quantities pass through unchanged.
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;

                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    string barcodes = string.Empty;
                    for (int i = 0; i < qty; i++)
                    {
                        int count = i + 1;
                        // Example with 4 digits: prefix Ni-42, next number 0005 and ExpectedQty 3
                        // give Ni-420005, Ni-420006 and Ni-420007 with sub-rows 1 to 3, leaving
                        // 0008 as the next number.
                        var bno = bs + bn.ToString();
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, bno, barcodeId));
                        // Prefix and number go to the series insert separately, matching the BS
                        // and BN split that GetMaxBN queries.
                        sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, bs, bn));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                        // Builds a comma-separated list with no trailing comma, such as A,B,C for
                        // three barcodes.
                        if (i + 1 < qty)
                            barcodes = barcodes + bno + ",";
                        else
                            barcodes = barcodes + bno;
                        // Advanced after each barcode so the next iteration and the cache both see
                        // the following number.
                        bn = GetMaxBNoInStr(bn);
                    }

                    // The generated names are written back into the row's EditBarcodeValue, so the
                    // caller's row data carries the new barcodes.
                    rowData.AssignKeyValue(FCols.EditBarcodeValue.ToString(), barcodes);
                    // Storing the advanced number lets the next row with this prefix start after
                    // the last one used here.
                    if (bsbnDict.ContainsKey(bs))
                        bsbnDict[bs] = bn;
                }

            }

            return sb.ToString();
        }
        /// <summary>
        /// Increments a padded number string and pads it again to incrementalDigits. Example with 4
        /// digits: 0099 gives 0100, and 9999 gives 10000 because the D format pads but does not
        /// truncate. Text that does not parse as an int counts as 0 and gives 0001.
        /// </summary>
        private string GetMaxBNoInStr(string maxBNo)
        {
            int bNO = 0;
            int.TryParse(maxBNo, out bNO);
            bNO += 1;
            maxBNo = bNO.ToString("D" + incrementalDigits.ToString());
            return maxBNo;
        }
        /// <summary>
        /// Reads the padding width for the header's CmId from BarcodeIncrementalData. Returns 0,
        /// meaning no padding, when CmId is not positive, the lookup returns nothing or the value
        /// does not parse.
        /// </summary>
        private int GetBarcodeLength(FTransDynamicData headerData)
        {
            long cmId = headerData.GetCMDTValue(FCols.CmId.ToString()).Id;
            int length = 0;
            if(cmId >0)
            {
                string query = " select IncrementalDigits from dbo.BarcodeIncrementalData where MstId =" + cmId.ToString();
                string result = new GetDataBaseResultHelper().GetResultFromDB(query);
                if (!string.IsNullOrEmpty(result))
                {
                    int.TryParse(result, out length);
                }
            }
            return length;
        }
        /// <summary>
        /// Returns the first number to use for a prefix in this batch: the highest BN saved for
        /// that BS plus one, padded to incrementalDigits. Example: a stored maximum of 41 with 5
        /// digits gives 00042. No rows, an empty result or an unparsable value give 1, padded, such
        /// as 00001.
        /// </summary>
        private string GetMaxBN(string bs)
        {
            int maxBN = 0;
            // Single quotes in the prefix are doubled so the prefix stays one string literal;
            // ISNULL turns a series with no rows into 0.
            string query = "select ISNULL(MAX(BN),0) from dbo.FBarcodeSeries where BS='" + (bs ?? string.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(query);
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out maxBN);
            }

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
        /// Builds the barcode prefix from the policy list in list order. Each option is looked up
        /// in the header first and then in the row, its text is cut to OptionLength when longer,
        /// and its Separator is appended unless it is None. Example: Brand Nike with length 2 and
        /// separator -, then Size 42 with length 3 and separator None, give Ni-42. Options found
        /// nowhere or with no value add nothing, and an empty policy gives an empty prefix.
        /// </summary>
        private string GetBarcodeData(FTransDynamicData headerData, FTransDynamicData rowData)
        {
            StringBuilder sb = new StringBuilder();
            if (bpList.Count > 0)
            {
                for (int i = 0; i < bpList.Count; i++)
                {
                    var data = headerData.GetValue(bpList[i].BarcodeOption);
                    if (data == null)
                    {
                        data = rowData.GetValue(bpList[i].BarcodeOption);
                    }
                    if (data != null)
                    {
                        // Combo-style values contribute the Name of their CommonMstData, and a
                        // value of another type in these cases adds nothing; every other data type
                        // contributes TValue.ToString().
                        switch (data.DataType)
                        {
                            case "Combo":
                            case "CustomCombo":
                            case "ComboString":
                            case "ImportString":
                                if (data.TValue != null)
                                {
                                    var comboData = data.TValue as CommonMstData;
                                    if (comboData != null)
                                    {
                                        // Text is cut only when longer than OptionLength; an
                                        // OptionLength of 0 leaves just the separator.
                                        if (comboData.Name.Length > bpList[i].OptionLength)
                                        {
                                            if (bpList[i].Separator == "None")
                                                sb.Append(comboData.Name.ToString().Substring(0,bpList[i].OptionLength));
                                            else
                                                sb.Append(comboData.Name.ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                        }
                                        else
                                        {
                                            if (bpList[i].Separator == "None")
                                                sb.Append(comboData.Name.ToString());
                                            else
                                                sb.Append(comboData.Name.ToString() + bpList[i].Separator);
                                        }
                                           
                                    }
                                   
                                }
                                break;
                            default:
                                if (data.TValue == null)
                                    break;
                                // Same cut and separator rule as the combo case, applied to the
                                // value's string form, so a number 12345 with length 3 contributes
                                // 123.
                                if (data.TValue.ToString().Length > bpList[i].OptionLength)
                                {
                                    if (bpList[i].Separator == "None")
                                        sb.Append(data.TValue.ToString().Substring(0,bpList[i].OptionLength));
                                    else
                                        sb.Append(data.TValue.ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                }
                                else
                                {
                                    if (bpList[i].Separator == "None")
                                        sb.Append(data.TValue.ToString());
                                    else
                                        sb.Append(data.TValue.ToString() + bpList[i].Separator);
                                }
                                break;
                        }
                    }
                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Loads the prefix policy rows for the header's CmId from BarcodePolicyDetails into a new
        /// list. Returns an empty list when CmId is not positive or no rows match, and
        /// GetBarcodeData then builds an empty prefix.
        /// </summary>
        private List<FBarcodePolicyData> GetBarcodePolicyData(FTransDynamicData headerData)
        {
            long cmId = headerData.GetCMDTValue(FCols.CmId.ToString()).Id;
            List<FBarcodePolicyData> bpList = new List<FBarcodePolicyData>();
            if(cmId >0)
            {
                string query = "  "
                    + " Select " +
                    " a.Options as BarcodeOption, " +
                    " a.Separator as Separator," +
                    " a.OptionLength as OptionLength," +
                    " a.RNo as RNo" +
                    " From dbo.BarcodePolicyDetails a where a.MstId = " + cmId.ToString() + "";
                // The query runs immediately, unlike the statements this struct returns for the
                // caller.
                System.Data.DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);
                if( dt != null && dt.Rows.Count> 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        FBarcodePolicyData bpData = new FBarcodePolicyData();
                        bpData.BarcodeOption = dt.Rows[i]["BarcodeOption"].ToString();
                        bpData.Separator = dt.Rows[i]["Separator"].ToString();
                        bpData.OptionLength = Convert.ToInt32(dt.Rows[i]["OptionLength"]);
                        bpData.RNo= Convert.ToInt32(dt.Rows[i]["RNo"]);
                        bpList.Add(bpData);
                    }
                }
            }
            
            return bpList;
        }
        /// <summary>
        /// Batch handling for a new row. Listed barcodes are handled as in serial handling: they
        /// are numbered by position and keep the row's full quantity unless the item is free. With
        /// no listed barcodes, one barcode is generated for the whole row.
        /// </summary>
        private string BatchBarcodePreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                int tabId = _fqh.GetStockLedgerTabId(slData);

                // Only free items are clamped to 1; otherwise each batch barcode records the row's
                // whole quantity.
                if (rowData.GetBooleanTValue(FCols.IsFreeItem.ToString()))
                {
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;
                }

                for (int brcd = 0; brcd < barcodeList.Count; brcd++)
                {
                    var count = brcd + 1;
                    // Ids of 0 get a master and its attribute, rate, token and WSP rows before the
                    // ledger entry; other ids are updated in place.
                    if (barcodeList[brcd].Id == 0)
                    {
                        // create barcode
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                    else
                    {
                        
                        // edit rates, tokens, wsp
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FCols.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FCols.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenAmt.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenRate.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                    }
                }
            }
            else
            {
                // Unlike serial generation, this branch does not look at ExpectedQty and creates
                // exactly one barcode, with unclamped quantities.
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                int tabId = _fqh.GetStockLedgerTabId(slData);
                string bs = GetBarcodeData(headerData, rowData);
                string bn = string.Empty;
                // Shares the per-prefix cache with serial generation, so serial and batch rows
                // with the same prefix draw from one sequence.
                if (!bsbnDict.ContainsKey(bs))
                {
                    bn = GetMaxBN(bs);
                    bsbnDict.Add(bs, bn);
                }
                else
                    bn = bsbnDict[bs];

                // Example: prefix B7- with next number 012 gives the single barcode B7-012 and
                // leaves 013 cached.
                var bno = bs + bn.ToString();
                // create barcode
                sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, bno, barcodeId));
                sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, bs, bn));
                sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                // rno is also the sub-row number here, as in the plain untracked case.
                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                // Advance and cache the number for the next row with this prefix; the one name is
                // then written back to EditBarcodeValue.
                bn = GetMaxBNoInStr(bn);
                if (bsbnDict.ContainsKey(bs))
                    bsbnDict[bs] = bn;
                rowData.AssignKeyValue(FCols.EditBarcodeValue.ToString(), bno);
            }
            return sb.ToString();
        }
        /// <summary>
        /// Update builder for a saved row on the Row barcode type, dispatching on BarcodeTracking
        /// like the insert builder but to the update variants. The plain case rewrites the row's
        /// single ledger entry and passes both the current and the earlier godown. Rows whose EId
        /// is non-zero produce an empty string.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();

            var TrackingItem = rowData.GetIntTValue(FCols.BarcodeTracking.ToString());

            if (rowData.GetIntTValue(FCols.EId.ToString()).Equals(0))
            {
                if (TrackingItem.Equals(1) || TrackingItem.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                }
                else if (TrackingItem.Equals(6) || TrackingItem.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                }
                else
                {
                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);

                    // A zero earlier bin falls back to the current one, so the update receives the
                    // same godown twice rather than 0.
                    if (oldGodownId == 0)
                        oldGodownId = GodownId;

                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int tabId = _fqh.GetStockLedgerTabId(slData);

                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, tabId, GodownId, oldGodownId));
                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Batch update for a saved row, using the barcode list from _fqh rather than the grid
        /// helper. Positive ids get attribute, rate and token updates, WSP only when
        /// LoginUserOptions.EnableWSP is set, and their ledger entry is updated at the sub-row in
        /// GroupId. Ids of 0 or below are created as new masters. A null or empty list yields no
        /// statements, since nothing is generated here.
        /// </summary>
        private string BatchBarcodePreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();

            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            // Same fallback as the plain case: no earlier bin means the current godown is used for
            // both.
            long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);

            if (oldGodownId == 0)
                oldGodownId = GodownId;

            int tabId = _fqh.GetStockLedgerTabId(slData);

            // As in the insert path, only free items are clamped to 1.
            if (rowData.GetBooleanTValue(FCols.IsFreeItem.ToString()))
            {
                if (inputQty > 0)
                    inputQty = 1;
                if (outputQty > 0)
                    outputQty = 1;
            }

            var barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);

            if (barcodeList != null && barcodeList.Count > 0)
            {
                // Last sub-row handed to a new barcode in this loop, fed back so a second new
                // barcode gets the next number.
                int updatedRNoMax = 0;
                for (int brcd = 0; brcd < barcodeList.Count; brcd++)
                {
                    // edit
                    if (barcodeList[brcd].Id > 0)
                    {
                        // Attributes are refreshed only on the update paths; the insert paths
                        // write them once through InsertBarcodeAttributes.
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(barcodeList[brcd].Id.ToString(), rowData.GetCMDTValue(FCols.CMDTValue1.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue2.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue3.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue5.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue6.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue4.ToString()).Id, rowData.GetStringTValue(FCols.SValue1.ToString()), rowData.GetStringTValue(FCols.SValue3.ToString()), rowData.GetStringTValue(FCols.SValue2.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FCols.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FCols.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenAmt.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenRate.ToString())));
                        if (LoginUserOptions.EnableWSP)
                        {
                            sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                        }

                        // The stored GroupId is the sub-row, so each existing barcode updates the
                        // entry it was written under rather than one chosen by position.
                        sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, barcodeList[brcd].GroupId, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId, oldGodownId));
                    }
                    else // create new barcode
                    {

                        // Computed before the inserts so the ledger entry below uses the sub-row
                        // returned by GetMaxBarcodeRefRNo.
                        updatedRNoMax = GetMaxBarcodeRefRNo(bfd, barcodeList, updatedRNoMax, rowData);

                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNoMax, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Reads the TEditValue, not TValue, of the configured input quantity column. It reads from
        /// the header when InputQtyTabName starts with H or is empty, and from the row otherwise.
        /// Returns 0 when no column is configured, the value is missing or it does not parse as a
        /// decimal.
        /// </summary>
        internal decimal GetOldValueInputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal inputQty = 0;
            if (!string.IsNullOrEmpty(slData.InputQty))
            {
                if (!string.IsNullOrEmpty(slData.InputQtyTabName))
                {
                    // Only the first letter of the tab name is checked, so any name beginning with
                    // H reads from the header.
                    if (slData.InputQtyTabName.StartsWith("H"))
                    {
                        var value = headerData.GetValue(slData.InputQty);
                        if (value != null && value.TEditValue != null)
                            decimal.TryParse(value.TEditValue.ToString(), out inputQty);
                    }
                    else
                    {
                        var value = rowData.GetValue(slData.InputQty);
                        if (value != null && value.TEditValue != null)
                            decimal.TryParse(value.TEditValue.ToString(), out inputQty);
                    }
                }
                else
                {
                    var value = headerData.GetValue(slData.InputQty);
                    if (value != null && value.TEditValue != null)
                        decimal.TryParse(value.TEditValue.ToString(), out inputQty);
                }
            }
            return inputQty;
        }
        /// <summary>
        /// Output counterpart of GetOldValueInputQty with the same lookup rules and defaults, using
        /// OutputQty and OutputQtyTabName.
        /// </summary>
        internal decimal GetOldValueOutputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal outputQty = 0;
            if (!string.IsNullOrEmpty(slData.OutputQty))
            {
                if (!string.IsNullOrEmpty(slData.OutputQtyTabName))
                {
                    if (slData.OutputQtyTabName.StartsWith("H"))
                    {
                        var value = headerData.GetValue(slData.OutputQty);
                        if (value != null && value.TEditValue != null)
                            decimal.TryParse(value.TEditValue.ToString(), out outputQty);
                    }
                    else
                    {
                        var value = rowData.GetValue(slData.OutputQty);
                        if (value != null && value.TEditValue != null)
                            decimal.TryParse(value.TEditValue.ToString(), out outputQty);
                    }
                }
                else
                {
                    var value = headerData.GetValue(slData.OutputQty);
                    if (value != null && value.TEditValue != null)
                        decimal.TryParse(value.TEditValue.ToString(), out outputQty);
                }
            }
            return outputQty;
        }
        /// <summary>
        /// Serial update for a saved row. With barcodes from _fqh, ids of 0 become new masters with
        /// a new sub-row, positive ids are updated at their GroupId sub-row, and negative ids
        /// produce no statements. With none, ExpectedQty barcodes are generated, skipping numbers
        /// that already exist. The deletion pass for barcodes dropped from the row runs in both
        /// cases.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            // A null list becomes empty so the generation branch can read Count and add to it.
            if (barcodeList == null)
                barcodeList = new List<CommonMstData>();
            if (barcodeList != null && barcodeList.Count > 0)
            {
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long GodownId = _fqh.GetBinId(slData, headerData, rowData);

                long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);

                if (oldGodownId == 0)
                    oldGodownId = GodownId;

                int tabId = _fqh.GetStockLedgerTabId(slData);

                // Positive quantities become 1 per barcode regardless of the free flag; negatives
                // are kept.
                if (inputQty > 0)
                    inputQty = 1;
                if (outputQty > 0)
                    outputQty = 1;

                int updatedRNoMax = 0;
                for (int brcd = 0; brcd < barcodeList.Count; brcd++)
                {
                    // create new
                    if (barcodeList[brcd].Id == 0)
                    {
                        updatedRNoMax = GetMaxBarcodeRefRNo(bfd, barcodeList, updatedRNoMax, rowData);

                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                        // New barcodes on a saved row are inserted with PrepareStockLedgerQuery
                        // rather than updated, since they have no stored entry.
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNoMax, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                    else
                    {
                        // edit
                        if (barcodeList[brcd].Id > 0)
                        {
                            sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(barcodeList[brcd].Id.ToString(), rowData.GetCMDTValue(FCols.CMDTValue1.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue2.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue3.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue5.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue6.ToString()).Id, rowData.GetCMDTValue(FCols.CMDTValue4.ToString()).Id, rowData.GetStringTValue(FCols.SValue1.ToString()), rowData.GetStringTValue(FCols.SValue3.ToString()), rowData.GetStringTValue(FCols.SValue2.ToString())));
                            sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBRatesUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FCols.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FCols.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()), rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()), rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                            sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBTokenUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenAmt.ToString()), rowData.GetDecimalTValue(FTableColumns.TokenRate.ToString())));
                            if (LoginUserOptions.EnableWSP)
                            {
                                sb.AppendLine(new CYRARELBarcodeAttUpdateHelper().FBWSPUpdationProcess(barcodeList[brcd].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.VDate.ToString()), rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                            }

                            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, barcodeList[brcd].GroupId, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId, oldGodownId));
                        }
                    }
                }
            }
            else
            {
                // Generation needs a positive ExpectedQty; otherwise only the deletion pass below
                // runs.
                if (rowData.GetDecimalTValue(FCols.ExpectedQty.ToString()) > 0)
                {
                    var qty = Convert.ToInt32(rowData.GetDecimalTValue(FCols.ExpectedQty.ToString()));
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);

                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);

                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;

                    // generating barcodes without edit id
                    string bs = GetBarcodeData(headerData, rowData);
                    string bn = string.Empty;
                    if (!bsbnDict.ContainsKey(bs))
                    {
                        bn = GetMaxBN(bs);
                        bsbnDict.Add(bs, bn);
                    }
                    else
                        bn = bsbnDict[bs];

                    // The list is empty in this branch, so qtyDiff equals qty, and a non-positive
                    // difference generates nothing.
                    if (qty != barcodeList.Count)
                    {
                        int qtyDiff = qty - barcodeList.Count();
                        if (qtyDiff > 0)
                        {
                            int maxRNo = 0;
                            for (int i = 0; i < qtyDiff; i++)
                            {
                                // Each pass adds its barcode to barcodeList with its sub-row as
                                // GroupId, so the next GetMaxBarcodeRefRNo call sees it and
                                // returns a higher number.
                                maxRNo = GetMaxBarcodeRefRNo(bfd, barcodeList, maxRNo, rowData);
                                // A number that already exists as a barcode gets no statements,
                                // but the number still advances. Example: prefix P, 0003 existing,
                                // 0004 free and qtyDiff 2 insert only P0004.
                                var result = _fqh.BarcodeExists(bs + bn.ToString());
                                if (result == 0)
                                {
                                    var bno = bs + bn.ToString();
                                    sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, bno, barcodeId));
                                    sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, bs, bn));
                                    sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                                    sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                                    sb.AppendLine(_fqh.InsertBarcodeToken(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                                    sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));
                                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, maxRNo, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                                }

                                var cmData = new CommonMstData(barcodeMstId, bs + bn.ToString());
                                cmData.TypeId = rno;
                                cmData.GroupId = maxRNo;
                                barcodeList.Add(cmData);
                                bn = GetMaxBNoInStr(bn);
                            }

                            // The advanced number is cached for later rows with this prefix.
                            if (bsbnDict.ContainsKey(bs))
                                bsbnDict[bs] = bn;

                        }

                    }

                }

            }


            // Appended after the inserts and updates, so the row's removals come last in its
            // statements.
            sb.AppendLine(DeletedBarcodesDataDeleteFromStockLedger(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }
        /// <summary>
        /// Compares the barcodes now on the row with its EditBarcodeValue list. For each old id
        /// that is no longer present, it deletes that barcode's ledger entry for this transaction
        /// and RNo at PRNo equal to the old GroupId. It then removes the barcode's master data
        /// through PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries. Returns empty when the
        /// row has no current list.
        /// </summary>
        private string DeletedBarcodesDataDeleteFromStockLedger(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);
            if(barcodeList != null)
            {
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    // Barcodes are matched by Id only; names are not compared.
                    var result = barcodeList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if(result != null)
                    {
                        if (result.Count == 0)
                        {
                            // PRNo is compared with the old GroupId, the same value the update
                            // paths pass as the sub-row number.
                            sb.AppendLine(" delete from dbo."+FTables.FStockLedger.ToString()+"  where BarcodeId = "+ oldBarcodesList[i].Id.ToString()+" and RNo = "+ rno.ToString()+" and TransId = "+ transId.ToString()+" and PRNo = " + oldBarcodesList[i].GroupId.ToString());
                            sb.AppendLine(_fqh.PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(oldBarcodesList[i].Id.ToString()));
                        }
                    }
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Returns the next sub-row number for a new barcode on a saved row. Let stored be the
        /// highest GroupId in the row's EditBarcodeValue list and listed the highest in
        /// barcodeMstList, each 0 when the list is empty. If updatedRNo exceeds stored, the result
        /// is updatedRNo + 1; otherwise it is the larger of stored and listed, plus 1. Example:
        /// stored 3 and listed 3 give 4, and passing 4 back gives 5.
        /// </summary>
        private int GetMaxBarcodeRefRNo(BFD bfd, List<CommonMstData> barcodeMstList, int updatedRNo, FTransDynamicData rowData)
        {
            int barcodeRefRNO = 0;
            int deletedLastRNo = 0;
            if (barcodeMstList.Count > 0)
                deletedLastRNo = barcodeMstList.Select(x => x.GroupId).Max();

            var barcodes = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
            if (barcodes != null && barcodes.Count() > 0)
            {
                barcodeRefRNO = barcodes.Select(x => x.GroupId).Max();
            }
            if (updatedRNo > barcodeRefRNO)
                return updatedRNo = updatedRNo + 1;
            else
            {
                if (barcodeRefRNO < deletedLastRNo)
                    return deletedLastRNo = deletedLastRNo + 1;
                else
                    return barcodeRefRNO = barcodeRefRNO + 1;
            }
        }
        /// <summary>
        /// Insert builder for a new row on the Uniform barcode type; it takes the barcode list from
        /// _fqh and dispatches on BarcodeTracking like the Row builder. Rows whose EId is non-zero
        /// produce an empty string.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            var TrackingItem = rowData.GetIntTValue(FCols.BarcodeTracking.ToString());
            if (rowData.GetIntTValue(FCols.EId.ToString()).Equals(0))
            {
                if (TrackingItem.Equals(1) || TrackingItem.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSale(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else if (TrackingItem.Equals(6) || TrackingItem.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationForSale(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else
                {
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    // A negative output is recorded as an input of its absolute value, replacing
                    // any input value: output -3 becomes input 3 and output 0.
                    if(outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }
                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, tabId, GodownId));

                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Serial sale entries for a new row. Each listed barcode gets one ledger entry, numbered
        /// by position, with quantities reduced to their sign. Barcodes with an id of 0 or below
        /// first get a master, attributes and ad hoc rates, without token or WSP, under a new id. A
        /// null or empty list yields no statements.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);

            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int tabId = _fqh.GetStockLedgerTabId(slData);

            // The sign flip runs before the clamp, so output -5 ends as input 1 and output 0.
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            // Quantities are clamped only when there are barcodes to record; otherwise nothing is
            // written anyway.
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

                for (int brcd = 0; brcd < barcodeList.Count(); brcd++)
                {
                    var count = brcd + 1;
                    if (barcodeList[brcd].Id > 0)
                    {
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRatesForAdhocStock(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                }


            }

            return sb.ToString();
        }
        /// <summary>
        /// Batch sale entries for a new row, built like the serial case except that each barcode
        /// keeps the row's full quantities rather than 1.
        /// </summary>
        private string BatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);

            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int tabId = _fqh.GetStockLedgerTabId(slData);

            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int brcd = 0; brcd < barcodeList.Count(); brcd++)
                {
                    var count = brcd + 1;
                    if (barcodeList[brcd].Id > 0)
                    {
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[brcd].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRatesForAdhocStock(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.VDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, count, 0, barcodeMstId, inputQty, outputQty, tabId, GodownId));
                    }
                }


            }

            return sb.ToString();
        }
        /// <summary>
        /// Update builder for a saved row on the Uniform type. The plain case applies the insert
        /// builder's negative-output flip and falls back to the current godown when no earlier one
        /// is found.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
            var TrackingItem = rowData.GetIntTValue(FCols.BarcodeTracking.ToString());
            if (rowData.GetIntTValue(FCols.EId.ToString()).Equals(0))
            {
                if (TrackingItem.Equals(1) || TrackingItem.Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSaleInUpdation(transId, rno, slData, barcodeList, rowData, headerData, bfd));
                }
                else if (TrackingItem.Equals(6) || TrackingItem.Equals(13))
                {
                    sb.AppendLine(BatchBarcodePreparationForSaleForUpdation(transId, rno, slData, barcodeList, rowData, headerData));
                }
                else
                {
                    long GodownId = _fqh.GetBinId(slData, headerData, rowData);
                    long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);
                    if (oldGodownId == 0)
                        oldGodownId = GodownId;

                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    if (outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }

                    int tabId = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcodeId, inputQty, outputQty, tabId, GodownId, oldGodownId));
                }

            }
            return sb.ToString();
        }
        /// <summary>
        /// Serial sale update for a saved row, working from the grid's current barcode list and its
        /// EditBarcodeValue list rather than the barcodeList argument. Current barcodes not in the
        /// old list get a new ledger entry at the next sub-row, and those already there are updated
        /// at their old GroupId. Ledger entries of barcodes removed from the row are then deleted,
        /// and their masters are left in place.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSaleInUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();

            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldGodownId == 0)
                oldGodownId = GodownId;

            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int tabId = _fqh.GetStockLedgerTabId(slData);

            // Quantities are reduced to their sign first, and inside the loop a negative output
            // then becomes input, so output -2 ends as input 1 and output 0 for each barcode.
            if (inputQty > 0)
                inputQty = 1;
            else if (inputQty < 0)
                inputQty = -1;

            if (outputQty > 0)
                outputQty = 1;
            else if (outputQty < 0)
                outputQty = -1;
            var barcodesList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodesList != null)
            {
                int maxRno = 0;
                int maxBarcodeRefRno = 0;
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int b = 0; b < barcodesList.Count; b++)
                {
                    if (outputQty < 0)
                    {
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }

                    // Presence of the Id in the old list decides between a new entry and an
                    // update.
                    var result = oldBarcodesList.Where(x => x.Id.Equals(barcodesList[b].Id)).ToList();
                    if(result != null)
                    {
                        if (result.Count == 0)
                        {
                            // Sub-rows for added barcodes come from GetMaxBarcodeRefRNo, fed the
                            // last value so several additions get consecutive numbers.
                            maxRno = GetMaxBarcodeRefRNo(bfd, barcodesList, maxRno, rowData);
                            sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, maxRno, maxBarcodeRefRno, barcodesList[b].Id, inputQty, outputQty, tabId, GodownId));
                        }
                        else
                        {
                            sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, result[0].GroupId, 0, barcodesList[b].Id, inputQty, outputQty, tabId, GodownId, oldGodownId));
                        }
                    }
                }
            }

            // Removals for this row are appended after its inserts and updates.
            sb.AppendLine(UpdateCurrentStockFromDeletedBarcodes(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }
        /// <summary>
        /// Deletes the ledger entries, matched by BarcodeId, RNo, TransId and PRNo, of barcodes
        /// listed in EditBarcodeValue but no longer on the row. Unlike
        /// DeletedBarcodesDataDeleteFromStockLedger, it leaves the barcode master data in place.
        /// </summary>
        private string UpdateCurrentStockFromDeletedBarcodes(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            var barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeList != null)
            {
                var oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    var result = barcodeList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (result != null)
                    {
                        if (result.Count == 0)
                        {
                            sb.AppendLine(" delete from dbo." + FTables.FStockLedger.ToString() + "  where BarcodeId = " + oldBarcodesList[i].Id.ToString() + " and RNo = " + rno.ToString() + " and TransId = " + transId.ToString() + " and PRNo = " + oldBarcodesList[i].GroupId.ToString() + "");
                        }
                    }
                }
            }

            return sb.ToString();
        }
        /// <summary>
        /// Batch sale update: each listed barcode's ledger entry is updated with the row's full
        /// quantities after the negative-output flip. A null or empty list yields no statements.
        /// </summary>
        private string BatchBarcodePreparationForSaleForUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long GodownId = _fqh.GetBinId(slData, headerData, rowData);
            long oldGodownId = _fqh.GetOldBinValue(slData, headerData, rowData);

            if (oldGodownId == 0)
                oldGodownId = GodownId;

            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int tabId = _fqh.GetStockLedgerTabId(slData);

            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int brcd = 0; brcd < barcodeList.Count(); brcd++)
                {
                    var count = brcd + 1;
                    // The sub-row is the list position brcd + 1, not the barcode's stored GroupId.
                    sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, count, 0, barcodeList[brcd].Id, inputQty, outputQty, tabId, GodownId, oldGodownId));
                }
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// One prefix policy rule: BarcodeOption names the field looked up in the header and then the
    /// row, OptionLength caps its text, Separator follows it unless it is None, and RNo holds the
    /// detail row's RNo column.
    /// </summary>
    public struct FBarcodePolicyData
    {
        public string BarcodeOption { get; set; }
        public string Separator { get; set; }
        public int OptionLength { get; set; }
        public int RNo { get; set; }
    }
}
