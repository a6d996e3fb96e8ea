/*
 * Turns the rows of a transaction grid into one block of statement text for stock ledger, hold
 * stock and barcode records. SMStockQueryPreparation walks the rows and routes each one by the
 * ledger's barcode type and by whether the row already has a TransRNo (new versus edited).
 * SMHoldStockQueryPreparation does the same for hold entries, and
 * DeletedRowsPrepareStockLedgerAndCurrentStockQuery covers removed rows. The builders share class
 * state: barcodeMstId is a running id counter, bsbnDict keeps the next batch number for each
 * generated prefix, and incrementalDigits and bpList hold the padding width and the prefix policy.
 * SMStockQueryPreparation seeds that state, so it must run before any builder.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// The fields hold per-save state, so one instance builds one save at a time. A later
    /// SMStockQueryPreparation call reseeds the id counter and clears the batch cache, and
    /// concurrent calls on one instance would share both.
    /// </summary>
    public class SMStockLederBarcodeQuery
    {
        FusilQueryHelper _fqh;
        PrepareQueryHelper _pqh;
        /// <summary>
        /// Running barcode master id. SMStockQueryPreparation seeds it from
        /// _fqh.GetMaxBarcodeMstId, and each new barcode takes ++barcodeMstId, so with a stored
        /// maximum of 500 the first new barcode gets 501 and the next gets 502, across all rows of
        /// one save. The attribute, rate and ledger lines that follow an insert reuse the current
        /// value, so nothing may increment it between an insert and those lines.
        /// </summary>
        long barcodeMstId;
        /// <summary>
        /// Maps a generated barcode prefix to the batch-number string that the next barcode with
        /// that prefix will use. The first row with a prefix fills the entry from GetMaxBN. Later
        /// rows read it and write back the advanced number, so two rows with prefix "AB-" get
        /// consecutive numbers without a second database read.
        /// </summary>
        Dictionary<string, string> bsbnDict;
        /// <summary>
        /// Zero-padding width for batch numbers, used as the "D" format width. With 4, batch 42
        /// becomes "0042"; with 0, no padding is added. It is loaded only in the BarcodeIndicator
        /// branch.
        /// </summary>
        int incrementalDigits;
        /// <summary>
        /// Prefix policy parts read by GetBarcodeData. Only the BarcodeIndicator branch of
        /// SMStockQueryPreparation loads it, so any path that builds a generated prefix depends on
        /// that branch having run first in the same save.
        /// </summary>
        List<SMBarcodePolicyData> bpList;

        /// <summary>
        /// Builds the ledger and barcode text for every qualifying grid row of a save. A row counts
        /// only when it is non-null, passes _fqh.ConditionCheckProcess and has a nonzero value in
        /// the slData.Key column. Rows with TransRNo 0 are new and get a fresh RNo; rows with a
        /// TransRNo keep it and go to the edit-mode builder. Each row's text is appended as its own
        /// line. A barcode type that is neither BarcodeIndicator nor BarcodeList yields an empty
        /// string.
        /// </summary>
        public string SMStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            // The batch cache is cleared for each save, so the first row of each prefix always
            // reads its starting number from the database.
            bsbnDict = new Dictionary<string, string>();
            StringBuilder sb = new StringBuilder();
            // Seeded before any row is processed, because every builder reached below increments
            // this shared counter for each new barcode.
            barcodeMstId = _fqh.GetMaxBarcodeMstId();
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.BarcodeIndicator.ToString()))
            {
                // The padding width and the prefix policy depend only on the header's MfgBase
                // value, so they are loaded once here rather than once per row.
                incrementalDigits = GetBarcodeLength(headerData);
                bpList = GetBarcodePolicyData(headerData);
                // Carries the last assigned RNo from one new row to the next.
                // GetMaxRNoForDevExpBody receives the previous value, so new rows are numbered in
                // the order the loop meets them.
                int updatedRNo = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FIDevExpHelper devexpHelper;
                    FTransDynamicData rowData;
                    devexpHelper = new FIDevExpHelper();
                    // Rows are read by index from 0 to rowsCount - 1. A null result skips that
                    // index rather than ending the loop.
                    rowData = devexpHelper.GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {
                            // A zero value in the slData.Key column skips the row, so such rows
                            // produce no statements at all.
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                // TransRNo is read as skuTypeId. A value of 0 marks a row that has
                                // not been saved yet; any other value is reused as the RNo of the
                                // row being edited.
                                int skuTypeId = rowData.GetIntTValue(FCols.TransRNo.ToString());
                                if (skuTypeId == 0)
                                {
                                    devexpHelper = new FIDevExpHelper();
                                    // Only new rows consume RNo numbers. Edited rows keep their
                                    // stored TransRNo and leave updatedRNo unchanged.
                                    int maxRNo = devexpHelper.GetMaxRNoForDevExpBody(bfd, updatedRNo);
                                    updatedRNo = maxRNo;
                                    //Without Edit Mode
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGeneration(transId, slData, updatedRNo, rowData, headerData));
                                }
                                else
                                {
                                    //With Edit Mode
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(transId, slData, skuTypeId, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            else if (slData.TransBarcodeType.Equals(TransBarcodeTypes.BarcodeList.ToString()))
            {
                // Uses the same row filter and the same new-versus-edit split as the
                // BarcodeIndicator branch. Here the barcodes come from the row's list, so
                // incrementalDigits and bpList are not loaded.
                int updatedRNo = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FIDevExpHelper devexpHelper;
                    FTransDynamicData rowData;
                    devexpHelper = new FIDevExpHelper();
                    rowData = devexpHelper.GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                int skuTypeId = rowData.GetIntTValue(FCols.TransRNo.ToString());
                                if (skuTypeId == 0)
                                {
                                    devexpHelper = new FIDevExpHelper();
                                    int maxRNo = devexpHelper.GetMaxRNoForDevExpBody(bfd, updatedRNo);
                                    updatedRNo = maxRNo;
                                    //Without Edit Mode
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSale(transId, slData, updatedRNo, rowData, headerData, bfd));
                                }
                                else
                                {
                                    //With Edit Mode
                                    sb.AppendLine(GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(transId, slData, skuTypeId, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds one delete covering the ledger rows of removed grid rows. Only removed rows whose
        /// BatchId is 0 count, and their TransRNo values become the RNo filter. With no removed
        /// rows, or none with BatchId 0, the result is an empty string.
        /// </summary>
        public string DeletedRowsPrepareStockLedgerAndCurrentStockQuery(BFD bfd, long transId)
        {
            StringBuilder sb = new StringBuilder();
            List<FTransDynamicData> depdDynamicData = new List<FTransDynamicData>();
            FIDevExpHelper devexpHelper;
            devexpHelper = new FIDevExpHelper();
            depdDynamicData = devexpHelper.GetDeletedRowsList(bfd);
            if (depdDynamicData != null && depdDynamicData.Count > 0)
            {
                // Example: removed rows with BatchId 0 and TransRNo 3 and 7 give {"3", "7"}.
                // Removed rows with any other BatchId are left out.
                List<string> skutypeIdFilterValues = depdDynamicData
                  .Where(y => y.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
                 .Select(x => x.GetIntTValue(FCols.TransRNo.ToString()).ToString()).ToList();
                if (skutypeIdFilterValues.Count > 0)
                {
                    // The string returned by _pqh.list is placed between the IN( and ) of the
                    // delete. The statement is emitted only when at least one value exists, so an
                    // empty IN list is never written.
                    string skutypeFilter = _pqh.list(skutypeIdFilterValues);
                    // The delete is scoped to this transId as well as to the RNo list, so ledger
                    // rows of other transactions with the same RNo are untouched.
                    sb.AppendLine("Delete from dbo." + FTables.FStockLedger.ToString() + " where TransId = " + transId + " and RNo IN( " + skutypeFilter + " ) ");
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Builds the BarcodeIndicator text for one new row with the given rno. Rows with a nonzero
        /// BatchId produce an empty string. With EnableItemWiseRateInSM on, every row takes the
        /// product-as-barcode path. Otherwise the QWN value picks the builder: 1 goes to
        /// SerialNoBarcodeQueryPreparation, 6, 9 or 13 go to BatchBarcodePreparation, and anything
        /// else goes to the product path. The method relies on the class state seeded in
        /// SMStockQueryPreparation.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGeneration(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            int barcodeIndicatorTypeId = rowData.GetIntTValue(FCols.QWN.ToString());
            if (rowData.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
            {
                if (LoginUserOptions.EnableItemWiseRateInSM == false)
                {
                    if (barcodeIndicatorTypeId.Equals(1))
                    {
                        sb.AppendLine(SerialNoBarcodeQueryPreparation(transId, rno, slData, rowData, headerData));
                    }
                    else if (barcodeIndicatorTypeId.Equals(6) || barcodeIndicatorTypeId.Equals(9) || barcodeIndicatorTypeId.Equals(13))
                    {
                        sb.AppendLine(BatchBarcodePreparation(transId, rno, slData, rowData, headerData));
                    }
                    else
                    {
                        // The product path appends into sb itself instead of returning text, which
                        // is why it is called without AppendLine.
                        ProductIdAsBarcodeIdStockLedgerPreparationInSaving(transId, slData, rno, rowData, headerData, sb);
                    }
                }
                else
                {
                    ProductIdAsBarcodeIdStockLedgerPreparationInSaving(transId, slData, rno, rowData, headerData, sb);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes one ledger line for the row using the id from _fqh.GetBarcodeId. It passes rno
        /// both as RNo and as the reference number, with 0 for the argument after them. Quantities
        /// go in as returned, with no clamping, and no barcode record is inserted.
        /// </summary>
        private void ProductIdAsBarcodeIdStockLedgerPreparationInSaving(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, StringBuilder sb)
        {
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcode, inputQty, outputQty, slTabId, binId));

        }

        /// <summary>
        /// Serial-number barcodes for a new row. If the grid row carries a barcode list, each entry
        /// becomes one ledger line with reference number position + 1. Entries with Id 0 are
        /// inserted as new barcodes; the others get rate and WSP update text and a ledger line on
        /// their existing id. With no list, the method generates one barcode per pack from the
        /// policy prefix and the next batch number, and writes the generated codes back into the
        /// row.
        /// </summary>
        private string SerialNoBarcodeQueryPreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData;
            FIDevExpHelper devexpHelper;
            devexpHelper = new FIDevExpHelper();
            commonCommonMstData = devexpHelper.GetBarcodeList(rowData);
            if (commonCommonMstData != null && commonCommonMstData.Count > 0)
            {
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal iQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal oQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int slTabId = _fqh.GetStockLedgerTabId(slData);
                // With the MFNSMfgAdvPaid flag set, each listed barcode stands for one unit: a
                // positive quantity of 12 becomes 1 on every line, while 0 or a negative quantity
                // is left as it is. Without the flag, each line carries the full row quantity.
                if (rowData.GetBooleanTValue(FCols.MFNSMfgAdvPaid.ToString()))
                {
                    if (iQty > 0)
                        iQty = 1;
                    if (oQty > 0)
                        oQty = 1;
                }
                for (int i = 0; i < commonCommonMstData.Count; i++)
                {
                    // Reference numbers follow list position, so the third entry is referenced as
                    // 3 whatever its id.
                    int refRNo = i + 1;
                    if (commonCommonMstData[i].Id == 0)
                    {
                        // The pre-increment claims the next id once. The attribute, rate, WSP and
                        // ledger lines after it reuse the same barcodeMstId, so they all point at
                        // the barcode just inserted, alongside the entry's Name and the row's
                        // barcodeId.
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, commonCommonMstData[i].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeMstId, iQty, oQty, slTabId, binId));
                    }
                    else
                    {
                        // An entry with a nonzero Id already exists. Instead of insert text it
                        // gets rate update text built from the row's amount, price, discount and
                        // cost columns, dated with the header transaction date in yyyyMMdd form.
                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBRatesUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()), rowData.GetDecimalTValue(FCols.NetAmount.ToString()),
                   rowData.GetDecimalTValue(FCols.MaxPrice.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()),
                   rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()),
                   rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBWSPUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()),
                       rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, commonCommonMstData[i].Id, iQty, oQty, slTabId, binId));
                    }
                }
            }
            else
            {
                // Generation runs only for a positive Packs value. With Packs 0 or negative and no
                // list, the row produces no text at all.
                if (rowData.GetDecimalTValue(FCols.Packs.ToString()) > 0)
                {
                    // Convert.ToInt32 rounds a fractional pack count to the nearest integer,
                    // sending halves to the even number, so 2.5 packs generate 2 barcodes and 3.5
                    // packs generate 4.
                    int maxNumberValue = Convert.ToInt32(rowData.GetDecimalTValue(FCols.Packs.ToString()));
                    // The prefix depends on the header and row values named by the policy. Rows
                    // with the same values share a prefix and therefore one batch counter.
                    string barcodeSeriesBarcodeData = GetBarcodeData(headerData, rowData);
                    string batchNumber = string.Empty;
                    // The first time a prefix appears in this save, its next number is read from
                    // the database. Later rows continue from the cached value, which keeps numbers
                    // unique across rows that are not yet stored.
                    if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData) == false)
                    {
                        batchNumber = GetMaxBN(barcodeSeriesBarcodeData);
                        bsbnDict.Add(barcodeSeriesBarcodeData, batchNumber);
                    }
                    else
                        batchNumber = bsbnDict[barcodeSeriesBarcodeData];
                    long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    int slTabId = _fqh.GetStockLedgerTabId(slData);

                    // In generation mode each generated barcode always stands for one unit,
                    // whatever the flag: a positive row quantity of 5 becomes 1 on each ledger
                    // line.
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;
                    string strbArNoValues = string.Empty;
                    for (int i = 0; i < maxNumberValue; i++)
                    {

                        int refRNo = i + 1;
                        // Example: prefix "AB-" with batch number "0042" gives "AB-0042", and the
                        // next pass uses "0043".
                        string generatedBarcodeData = barcodeSeriesBarcodeData + batchNumber.ToString();
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, generatedBarcodeData, barcode));
                        // Generated barcodes, unlike list entries, also get series text that
                        // records their prefix and batch number.
                        sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, barcodeSeriesBarcodeData, batchNumber));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                        // Codes are joined with commas and no trailing comma: 3 packs starting
                        // from "AB-0042" give "AB-0042,AB-0043,AB-0044".
                        if ((i + 1) < maxNumberValue)
                            strbArNoValues = strbArNoValues + generatedBarcodeData + ",";
                        else
                            strbArNoValues += generatedBarcodeData;
                        // The number is advanced after the code is used, so when the loop ends
                        // batchNumber holds the first unused number for this prefix.
                        batchNumber = GetMaxBNoInStr(batchNumber);
                        
                    }
                    // The comma list is stored in the row under the IsCf key, so the row carries
                    // the codes generated for it.
                    rowData.AssignKeyValue(FCols.IsCf.ToString(), strbArNoValues);
                    // Writes the first unused number back to the cache. The key is always present
                    // here, because it was added above if it was missing.
                    if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData))
                        bsbnDict[barcodeSeriesBarcodeData] = batchNumber;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns the batch number after maxBNo, padded to incrementalDigits digits. Text that
        /// does not parse counts as 0, so "" gives "1" padded ("0001" with 4 digits). Padding never
        /// truncates: "9999" with 4 digits gives "10000".
        /// </summary>
        private string GetMaxBNoInStr(string maxBNo)
        {
            int bn = 0;
            int.TryParse(maxBNo, out bn);
            bn++;
            maxBNo = bn.ToString("D" + incrementalDigits.ToString());
            return maxBNo;
        }

        /// <summary>
        /// Reads the padding width for the header's MfgBase id. The result is 0 when the id is 0 or
        /// less, when the query returns nothing, or when the value does not parse. A local named
        /// like the field holds the value, and the caller stores it into the field.
        /// </summary>
        private int GetBarcodeLength(FTransDynamicData headerData)
        {
            long mstId = headerData.GetCMDTValue(FCols.MfgBase.ToString()).Id;
            int incrementalDigits = 0;
            if (mstId > 0)
            {
                string cmd = " select IncrementalDigits from dbo.BarcodeIncrementalData where MstId =" + mstId.ToString();
                string result = new GetDataBaseResultHelper().GetResultFromDB(cmd);
                if (string.IsNullOrEmpty(result) == false)
                {
                    int.TryParse(result, out incrementalDigits);
                }
            }
            return incrementalDigits;
        }

        /// <summary>
        /// Returns the next batch number for prefix bs: the largest stored BN for that BS plus one,
        /// padded to incrementalDigits. Example: a stored maximum of 41 with 4 digits gives "0042".
        /// Single quotes in the prefix are doubled before it goes into the query, and a null prefix
        /// is sent as empty text.
        /// </summary>
        private string GetMaxBN(string bs)
        {
            int bn = 0;
            string cmd = "select ISNULL(MAX(BN),0) from dbo.FBarcodeSeries where BS='" + (bs ?? string.Empty).Replace("'", "''") + "'";
            string result = new GetDataBaseResultHelper().GetResultFromDB(cmd);
            if (string.IsNullOrEmpty(result) == false)
            {
                int.TryParse(result, out bn);
            }
            // A maximum of 0, or an empty or unparseable result, starts the series at 1.
            if (bn == 0)
            {
                bn++;
                return bn.ToString("D" + incrementalDigits.ToString());
            }
            else
            {
                bn++;
                return bn.ToString("D" + incrementalDigits.ToString());
            }
        }

        /// <summary>
        /// Builds the barcode prefix from the policy parts in list order. Each part's option is
        /// looked up in the header first, and in the row only if the header has no such value; a
        /// part with no value in either is skipped. Each value is cut to OptionLength characters
        /// and followed by its separator, unless the separator is the literal "None". An empty
        /// policy list gives an empty prefix.
        /// </summary>
        private string GetBarcodeData(FTransDynamicData headerData, FTransDynamicData rowData)
        {
            StringBuilder sb = new StringBuilder();

            if (bpList.Count > 0)
            {
                for (int i = 0; i < bpList.Count; i++)
                {
                    FTransValuesData colvalue = headerData.GetValue(bpList[i].BarcodeOption);
                    if (colvalue == null)
                    {
                        colvalue = rowData.GetValue(bpList[i].BarcodeOption);
                    }
                    if (colvalue != null)
                    {
                        switch (colvalue.DataType)
                        {
                            // For combo-style columns the prefix uses the Name of the selected
                            // CommonMstData. A value of any other type fails the as-cast and
                            // contributes nothing.
                            case "Combo":
                            case "CustomCombo":
                            case "ComboString":
                            case "ImportString":
                                {
                                    if (colvalue.TValue != null)
                                    {
                                        CommonMstData comboData = colvalue.TValue as CommonMstData;

                                        if (comboData != null)
                                        {
                                            // Only values longer than OptionLength are cut.
                                            // Example: Name "COTTON" with OptionLength 3 and
                                            // separator "-" adds "COT-"; Name "SILK" with length 6
                                            // adds "SILK-".
                                            if (comboData.Name.Length > bpList[i].OptionLength)
                                            {
                                                if (bpList[i].Separator == "None")
                                                {
                                                    sb.Append(comboData.Name.ToString().Substring(0, bpList[i].OptionLength));
                                                }
                                                else
                                                {
                                                    sb.Append(comboData.Name.ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                                }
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
                                }
                            default:
                                {
                                    // Other column types use TValue's string form under the same
                                    // cut-and-separator rule. A null TValue skips the part.
                                    if (colvalue.TValue == null)
                                        break;
                                    if (colvalue.TValue.ToString().Length > bpList[i].OptionLength)
                                    {
                                        if (bpList[i].Separator == "None")
                                        {
                                            sb.Append(colvalue.TValue.ToString().Substring(0, bpList[i].OptionLength));
                                        }
                                        else
                                        {
                                            sb.Append(colvalue.TValue.ToString().Substring(0, bpList[i].OptionLength) + bpList[i].Separator);
                                        }
                                    }
                                    else
                                    {
                                        if (bpList[i].Separator == "None")
                                            sb.Append(colvalue.TValue.ToString());
                                        else
                                            sb.Append(colvalue.TValue.ToString() + bpList[i].Separator);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Loads the prefix policy parts for the header's MfgBase id. An id of 0 or less, or no
        /// matching rows, gives an empty list. Parts keep the order the rows come back in, since
        /// the query has no ordering clause.
        /// </summary>
        private List<SMBarcodePolicyData> GetBarcodePolicyData(FTransDynamicData headerData)
        {
            long mstId = headerData.GetCMDTValue(FCols.MfgBase.ToString()).Id;
            List<SMBarcodePolicyData> bpList = new List<SMBarcodePolicyData>();
            if (mstId > 0)
            {
                string cmd = "  Select" +
                                       "  a.Options as BarcodeOption, " +
                                       "  a.Separator as Separator, " +
                                       "  a.OptionLength as OptionLength, " +
                                       "  a.RNo as RNo " +
                                       " From " +
                                       "  dbo.BarcodePolicyDetails a " +
                                       " where a.MstId = " + mstId.ToString();
                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(cmd);
                if (dt != null && dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        SMBarcodePolicyData temp;
                        temp = new SMBarcodePolicyData();
                        temp.BarcodeOption = dt.Rows[i]["BarcodeOption"].ToString();
                        temp.Separator = dt.Rows[i]["Separator"].ToString();
                        // Each returned row becomes one policy part, with OptionLength and RNo
                        // converted to integers by Convert.ToInt32.
                        temp.OptionLength = Convert.ToInt32(dt.Rows[i]["OptionLength"]);
                        temp.RNo = Convert.ToInt32(dt.Rows[i]["RNo"]);
                        bpList.Add(temp);
                    }
                }
            }
            return bpList;
        }

        /// <summary>
        /// Batch barcodes for a new row. With a barcode list it behaves like the serial builder:
        /// one line per entry with reference position + 1, new entries inserted and existing ones
        /// updated. Without a list it generates exactly one barcode for the whole row, not one per
        /// pack, and references it with rno itself.
        /// </summary>
        private string BatchBarcodePreparation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData;
            FIDevExpHelper devexpHelper;
            devexpHelper = new FIDevExpHelper();
            commonCommonMstData = devexpHelper.GetBarcodeList(rowData);

            if (commonCommonMstData != null && commonCommonMstData.Count > 0)
            {
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal iQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal oQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int slTabId = _fqh.GetStockLedgerTabId(slData);
                if (rowData.GetBooleanTValue(FCols.MFNSMfgAdvPaid.ToString()))
                {
                    if (iQty > 0)
                        iQty = 1;
                    if (oQty > 0)
                        oQty = 1;
                }
                for (int i = 0; i < commonCommonMstData.Count; i++)
                {
                    int refRNo = i + 1;
                    if (commonCommonMstData[i].Id == 0)
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, commonCommonMstData[i].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeMstId, iQty, oQty, slTabId, binId));
                    }
                    else
                    {
                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBRatesUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()), rowData.GetDecimalTValue(FCols.NetAmount.ToString()),
                   rowData.GetDecimalTValue(FCols.MaxPrice.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()),
                   rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()),
                   rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBWSPUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()),
                       rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, commonCommonMstData[i].Id, iQty, oQty, slTabId, binId));
                    }
                }
            }
            else
            {
                // Generation here does not check Packs and does not clamp quantities, so the
                // single generated barcode carries the full row quantity.
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long binId = _fqh.GetBinId(slData, headerData, rowData);
                int slTabId = _fqh.GetStockLedgerTabId(slData);

                string barcodeSeriesBarcodeData = GetBarcodeData(headerData, rowData);
                string batchNumber = string.Empty;
                if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData) == false)
                {
                    batchNumber = GetMaxBN(barcodeSeriesBarcodeData);
                    bsbnDict.Add(barcodeSeriesBarcodeData, batchNumber);
                }
                else
                    batchNumber = bsbnDict[barcodeSeriesBarcodeData];
                // Example: prefix "AB-" and cached batch "0007" give "AB-0007", and the cache then
                // holds "0008" for the next row with that prefix.
                string generatedBarcodeData = barcodeSeriesBarcodeData + batchNumber.ToString();
                sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, generatedBarcodeData, barcodeId));
                sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, barcodeSeriesBarcodeData, batchNumber));
                sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
               
                batchNumber = GetMaxBNoInStr(batchNumber);
                if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData))
                    bsbnDict[barcodeSeriesBarcodeData] = batchNumber;
                // The row's IsCf entry receives the single generated code, where the serial
                // builder stores a comma list.
                rowData.AssignKeyValue(FCols.IsCf.ToString(), generatedBarcodeData);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Edit-mode counterpart of GetStockLedgerQueryWithBarcodeGeneration for a row that already
        /// has TransRNo rno. It uses the same BatchId, option and QWN routing. The builders it
        /// calls emit update text and handle barcodes added to or removed from the row since it was
        /// loaded.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            int barcodeIndicatorTypeId = rowData.GetIntTValue(FCols.QWN.ToString());
            if (rowData.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
            {
                if (LoginUserOptions.EnableItemWiseRateInSM == false)
                {
                    if (barcodeIndicatorTypeId.Equals(1))
                    {
                        sb.AppendLine(SerialNoBarcodeQueryPreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                    }
                    else if (barcodeIndicatorTypeId.Equals(6) || barcodeIndicatorTypeId.Equals(9) || barcodeIndicatorTypeId.Equals(13))
                    {
                        sb.AppendLine(BatchBarcodePreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                    }
                    else
                    {
                        ProductIdAsBarcodeIdStockLedgerPreparationInUpdation(transId, slData, rno, rowData, headerData, sb);
                    }
                }
                else
                {
                    ProductIdAsBarcodeIdStockLedgerPreparationInUpdation(transId, slData, rno, rowData, headerData, sb);

                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits one ledger update for the row, passing both the current bin and the bin the row
        /// had when loaded. An old bin of 0 is replaced by the current bin, so a row with no
        /// recorded bin is updated in place.
        /// </summary>
        private void ProductIdAsBarcodeIdStockLedgerPreparationInUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, StringBuilder sb)
        {
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
            long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldBinValue == 0)
                oldBinValue = binId;
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcode, inputQty, outputQty, slTabId, binId, oldBinValue));
        }

        /// <summary>
        /// Edit-mode batch barcodes, using a list from _fqh.GetBarcodeList rather than the grid
        /// helper. Entries with a positive Id get attribute and rate update text, WSP update text
        /// when EnableWSP is set, and a ledger update referenced by the entry's GroupId. Other
        /// entries are inserted as new barcodes with the next free reference number. With no list
        /// nothing is emitted, so edit mode never generates batch codes.
        /// </summary>
        private string BatchBarcodePreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldBinValue == 0)
                oldBinValue = binId;
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            if (rowData.GetBooleanTValue(FCols.MFNSMfgAdvPaid.ToString()))
            {
                if (inputQty > 0)
                    inputQty = 1;
                if (outputQty > 0)
                    outputQty = 1;
            }
            List<CommonMstData> commonCommonMstData = _fqh.GetBarcodeList(slData, headerData, rowData);
            if (commonCommonMstData != null && commonCommonMstData.Count > 0)
            {
                int updatedRNo = 0;
                for (int i = 0; i < commonCommonMstData.Count; i++)
                {
                   
                    if (commonCommonMstData[i].Id > 0)
                    {
                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(commonCommonMstData[i].Id.ToString(), rowData.GetCMDTValue(FCols.Mfg.ToString()).Id, rowData.GetCMDTValue(FCols.Wght.ToString()).Id,
                         rowData.GetCMDTValue(FCols.ItemColor.ToString()).Id, rowData.GetCMDTValue(FCols.CnP.ToString()).Id, rowData.GetCMDTValue(FCols.Manufacturer.ToString()).Id,
                         rowData.GetCMDTValue(FCols.PAUnitOfSale.ToString()).Id, rowData.GetStringTValue(FCols.MfgBarCode.ToString()), rowData.GetStringTValue(FCols.MfgAdvPaid.ToString()),
                         rowData.GetStringTValue(FCols.MfgName.ToString())));

                        sb.AppendLine(new SMBarcodeAttUpdateHelper().FBRatesUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()), rowData.GetDecimalTValue(FCols.NetAmount.ToString()),
                    rowData.GetDecimalTValue(FCols.MaxPrice.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()),
                    rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()),
                    rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                        if (LoginUserOptions.EnableWSP)
                            sb.AppendLine(new SMBarcodeAttUpdateHelper().FBWSPUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()),
                           rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));
                        // Existing barcodes keep the reference number stored in GroupId, so the
                        // update targets the same ledger line as before.
                        sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, commonCommonMstData[i].GroupId, 0, commonCommonMstData[i].Id, inputQty, outputQty, slTabId, binId, oldBinValue));
                    }
                    else
                    {
                        // updatedRNo carries the last reference handed out, so two new entries in
                        // one row get consecutive numbers above both the loaded and the listed
                        // maxima.
                        updatedRNo = GetMaxBarcodeRefRNo(bfd, commonCommonMstData, updatedRNo, rowData);
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, commonCommonMstData[i].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the quantity that the configured input column held when the row was loaded, read
        /// from TEditValue rather than the current value. The column is looked up in the header
        /// when InputQtyTabName is empty or starts with "H", and in the row otherwise. An empty
        /// InputQty name, a missing column, a null edit value or text that does not parse all give
        /// 0.
        /// </summary>
        internal decimal GetOldValueInputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal oldValue;
            oldValue = default(decimal);
            if (string.IsNullOrEmpty(slData.InputQty) == false)
            {
                if (string.IsNullOrEmpty(slData.InputQtyTabName) == false)
                {
                    if (slData.InputQtyTabName.StartsWith("H"))
                    {
                        FTransValuesData ik = headerData.GetValue(slData.InputQty);
                        if (ik != null && ik.TEditValue != null)
                            decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                    }
                    else
                    {
                        FTransValuesData ik = rowData.GetValue(slData.InputQty);
                        if (ik != null && ik.TEditValue != null)
                            decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                    }
                }
                else
                {
                    FTransValuesData ik = headerData.GetValue(slData.InputQty);
                    if (ik != null && ik.TEditValue != null)
                        decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                }
            }
            return oldValue;
        }

        /// <summary>
        /// Mirror of GetOldValueInputQty for the configured output column, with the same
        /// header-or-row choice and the same 0 on missing or unparseable values.
        /// </summary>
        internal decimal GetOldValueOutputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal oldValue;
            oldValue = default(decimal);
            if (string.IsNullOrEmpty(slData.OutputQty) == false)
            {
                if (string.IsNullOrEmpty(slData.OutputQtyTabName) == false)
                {
                    if (slData.OutputQtyTabName.StartsWith("H"))
                    {
                        FTransValuesData ik = headerData.GetValue(slData.OutputQty);
                        if (ik != null && ik.TEditValue != null)
                            decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                    }
                    else
                    {
                        FTransValuesData ik = rowData.GetValue(slData.OutputQty);
                        if (ik != null && ik.TEditValue != null)
                            decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                    }
                }
                else
                {
                    FTransValuesData ik = headerData.GetValue(slData.OutputQty);
                    if (ik != null && ik.TEditValue != null)
                        decimal.TryParse(ik.TEditValue.ToString(), out oldValue);
                }
            }

            return oldValue;
        }

        /// <summary>
        /// Edit-mode serial barcodes. With a stored list, new entries (Id 0) are inserted with the
        /// next free reference number, and existing ones (Id above 0) get attribute, rate, optional
        /// WSP and ledger update text; entries with a negative Id produce nothing. With no list and
        /// a positive Packs value, a barcode is generated for each pack. In every case, deletions
        /// for barcodes dropped from the row are appended last.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationInTransUpdation(long transId, int rno, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData = _fqh.GetBarcodeList(slData, headerData, rowData);

            // A null list is replaced by an empty one, so the generation branch below can count it
            // and add the entries it creates.
            if (commonCommonMstData == null)
                commonCommonMstData = new List<CommonMstData>();
            if (commonCommonMstData != null && commonCommonMstData.Count > 0)
            {
                int NPack = Convert.ToInt32(rowData.GetDecimalTValue(FCols.Packs.ToString()));
                long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long binId = _fqh.GetBinId(slData, headerData, rowData);
                long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
                if (oldBinValue == 0)
                    oldBinValue = binId;
                int slTabId = _fqh.GetStockLedgerTabId(slData);
                // In edit mode every serial barcode stands for one unit, whatever the
                // MFNSMfgAdvPaid flag: a positive quantity of 4 becomes 1 on each line.
                if (inputQty > 0)
                    inputQty = 1;
                if (outputQty > 0)
                    outputQty = 1;
                int updatedRNo = 0;
                for (int i = 0; i < commonCommonMstData.Count; i++)
                {
                    if (commonCommonMstData[i].Id == 0)
                    {
                        updatedRNo = GetMaxBarcodeRefRNo(bfd, commonCommonMstData, updatedRNo, rowData);
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, commonCommonMstData[i].Name, barcodeId));
                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                        sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));


                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                    }
                    else
                    {
                        if (commonCommonMstData[i].Id > 0)
                        {
                            sb.AppendLine(new SMBarcodeAttUpdateHelper().FBAttributiesUpdationProcess(commonCommonMstData[i].Id.ToString(), rowData.GetCMDTValue(FCols.Mfg.ToString()).Id, rowData.GetCMDTValue(FCols.Wght.ToString()).Id,
                            rowData.GetCMDTValue(FCols.ItemColor.ToString()).Id, rowData.GetCMDTValue(FCols.CnP.ToString()).Id, rowData.GetCMDTValue(FCols.Manufacturer.ToString()).Id,
                            rowData.GetCMDTValue(FCols.PAUnitOfSale.ToString()).Id, rowData.GetStringTValue(FCols.MfgBarCode.ToString()), rowData.GetStringTValue(FCols.MfgAdvPaid.ToString()),
                            rowData.GetStringTValue(FCols.MfgName.ToString())));

                            sb.AppendLine(new SMBarcodeAttUpdateHelper().FBRatesUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()), rowData.GetDecimalTValue(FCols.NetAmount.ToString()),
                       rowData.GetDecimalTValue(FCols.MaxPrice.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.RSPDisc.ToString()),
                       rowData.GetDecimalTValue(FTableColumns.Rate.ToString()), rowData.GetDecimalTValue(FTableColumns.DiscRate.ToString()), rowData.GetDecimalTValue(FTableColumns.Disc.ToString()),
                       rowData.GetDecimalTValue(FTableColumns.PDiscPerQty.ToString()), rowData.GetDecimalTValue(FTableColumns.PCost.ToString())));
                            if (LoginUserOptions.EnableWSP)
                                sb.AppendLine(new SMBarcodeAttUpdateHelper().FBWSPUpdationProcess(commonCommonMstData[i].Id.ToString(), headerData.GetDateyyyyMMddTValue(FCols.TransDate.ToString()),
                               rowData.GetDecimalTValue(FTableColumns.WSP.ToString())));


                            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, commonCommonMstData[i].GroupId, 0, commonCommonMstData[i].Id, inputQty, outputQty, slTabId, binId, oldBinValue));
                        }

                    }
                }
            }
            else
            {
                if (rowData.GetDecimalTValue(FCols.Packs.ToString()) > 0)
                {
                    int NPack = Convert.ToInt32(rowData.GetDecimalTValue(FCols.Packs.ToString()));
                    long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    int slTabId = _fqh.GetStockLedgerTabId(slData);
                    if (inputQty > 0)
                        inputQty = 1;
                    if (outputQty > 0)
                        outputQty = 1;
                    string barcodeSeriesBarcodeData = GetBarcodeData(headerData, rowData);
                    string batchNumber = string.Empty;
                    if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData) == false)
                    {
                        batchNumber = GetMaxBN(barcodeSeriesBarcodeData);
                        bsbnDict.Add(barcodeSeriesBarcodeData, batchNumber);
                    }
                    else
                        batchNumber = bsbnDict[barcodeSeriesBarcodeData];
                    if (NPack != commonCommonMstData.Count)
                    {

                        // This branch runs only when the list was empty, so the remaining count
                        // equals the pack count: Packs 3 generates 3 barcodes. A pack count that
                        // rounds to 0 generates none.
                        int remaingBarcodeQty = (NPack) - commonCommonMstData.Count();
                        if (remaingBarcodeQty > 0)
                        {
                            int maxRefRNo = 0;

                            for (int i = 0; i < remaingBarcodeQty; i++)
                            {
                                // Each generated entry is added to the list with its reference
                                // number in GroupId, so the next call sees it and returns a number
                                // one higher. With no stored references, the passes get 1, 2 and
                                // 3.
                                maxRefRNo = GetMaxBarcodeRefRNo(bfd, commonCommonMstData, maxRefRNo, rowData);
                                // If a barcode with the candidate code already exists, no insert
                                // text is written for it. The entry is still added to the list and
                                // the batch number still advances, so that code is passed over.
                                int barCodeExits = _fqh.BarcodeExists(barcodeSeriesBarcodeData + batchNumber.ToString());
                                if (barCodeExits == 0)
                                {
                                    string generatedBarcodeData = barcodeSeriesBarcodeData + batchNumber.ToString();
                                    sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, generatedBarcodeData, barcodeId));
                                    sb.AppendLine(_fqh.InsertFusilBarcodeSeries(barcodeMstId, barcodeSeriesBarcodeData, batchNumber));
                                    sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                                    sb.AppendLine(_fqh.InsertBarcodeRates(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                                    sb.AppendLine(_fqh.InsertBarcodeWSP(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));
                                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, maxRefRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                                   
                                }

                                CommonMstData temp;
                                temp = new CommonMstData(barcodeMstId, barcodeSeriesBarcodeData + batchNumber.ToString());
                                temp.TypeId = rno;
                                temp.GroupId = maxRefRNo;
                                commonCommonMstData.Add(temp);

                                batchNumber = GetMaxBNoInStr(batchNumber);
                                
                            }
                            // The number after the last candidate goes back to the cache, so later
                            // rows with this prefix continue from it.
                            if (bsbnDict.ContainsKey(barcodeSeriesBarcodeData))
                                bsbnDict[barcodeSeriesBarcodeData] = batchNumber;
                        }
                    }
                }
            }
            // Removal handling runs after the additions, whichever branch ran, so a row whose list
            // shrank gets its dropped barcodes deleted in the same batch.
            sb.AppendLine(DeletedBarcodesDataDeleteFromStockLedger(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }

        /// <summary>
        /// Compares the barcodes the row had when loaded (GetEditBarcodeValuesList) with its
        /// current list by Id. Each loaded barcode missing from the current list gets a ledger
        /// delete for this transId, the row's RNo and a PRNo equal to its stored GroupId. That
        /// delete is followed by the delete text from _fqh for the barcode's records. If the
        /// current list is null, nothing is emitted.
        /// </summary>
        private string DeletedBarcodesDataDeleteFromStockLedger(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            List<CommonMstData> upamBarcodeMstList;
            upamBarcodeMstList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (upamBarcodeMstList != null)
            {
                List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    List<CommonMstData> list2 = upamBarcodeMstList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (list2 != null && list2.Count == 0)
                    {
                        long refRNo = oldBarcodesList[i].GroupId;
                        // Delete from SL
                        sb.AppendLine(" delete from dbo." + FTables.FStockLedger.ToString() + "  where BarcodeId = " + oldBarcodesList[i].Id + " and RNo = " +
                            rno + " and TransId = " + transId + " and PRNo = " + refRNo + "");
                        sb.AppendLine(_fqh.PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(oldBarcodesList[i].Id.ToString()));
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Updation Process for Barcode Generation
        /// </summary>
        /// <param name="bfd"></param>
        /// <param name="barcodeMstList"></param>
        /// <param name="updatedRNo"></param>
        /// <returns></returns>
        private int GetMaxBarcodeRefRNo(BFD bfd, List<CommonMstData> barcodeMstList, int updatedRNo, FTransDynamicData rowData)
        {
            // Returns the next free barcode reference number for a row. Example: loaded barcodes
            // reach GroupId 4, the given list reaches 6 and updatedRNo is 0, so the result is 7;
            // called again with updatedRNo 7, which is above 4, it returns 8. An empty list with
            // no loaded barcodes gives 1.
            int seriesRefRNo = 0;
            int barcodeMstListMaxRefRNo = 0;
            if (barcodeMstList.Count > 0)
                barcodeMstListMaxRefRNo = barcodeMstList.Select(x => x.GroupId).Max();
            List<CommonMstData> commonCommonMstData;           
            commonCommonMstData = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
            if (commonCommonMstData != null && (commonCommonMstData.Count()) > 0)
            {
                seriesRefRNo = commonCommonMstData.Select(x => x.GroupId).Max();
            }
            if (updatedRNo > seriesRefRNo)
            {
                return updatedRNo = updatedRNo + 1;
            }
            else
            {
                if (seriesRefRNo < barcodeMstListMaxRefRNo)
                    return barcodeMstListMaxRefRNo = barcodeMstListMaxRefRNo + 1;
                else
                    return seriesRefRNo = seriesRefRNo + 1;
            }
        }

        /// <summary>
        /// BarcodeList-mode builder for a new row. The barcode list is read from
        /// _fqh.GetBarcodeList before routing and handed to the chosen builder. Routing by BatchId,
        /// EnableItemWiseRateInSM and QWN matches the generation builders.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData = _fqh.GetBarcodeList(slData, headerData, rowData);
            int barcodeIndicatorTypeId = rowData.GetIntTValue(FCols.QWN.ToString());
            if (rowData.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
            {
                if (LoginUserOptions.EnableItemWiseRateInSM == false)
                {
                    if (barcodeIndicatorTypeId.Equals(1))
                    {
                        sb.AppendLine(SerialNoBarcodeQueryPreparationForSale(transId, rno, slData, commonCommonMstData, rowData, headerData));
                    }
                    else if (barcodeIndicatorTypeId.Equals(6) || barcodeIndicatorTypeId.Equals(9) || barcodeIndicatorTypeId.Equals(13))
                    {
                        sb.AppendLine(BatchBarcodePreparationForSale(transId, rno, slData, commonCommonMstData, rowData, headerData, bfd));
                    }
                    else
                    {
                        ProductIdAsBarcodeIdStockLedgerPreparationInSalesSaving(transId, slData, rno, rowData, headerData, sb);
                    }
                }
                else
                    ProductIdAsBarcodeIdStockLedgerPreparationInSalesSaving(transId, slData, rno, rowData, headerData, sb);
            }

            return sb.ToString();
        }

        /// <summary>
        /// A negative output quantity is turned into input: output -5 becomes input 5 and output 0,
        /// replacing whatever input the helper returned. A non-negative output leaves both
        /// quantities as returned.
        /// </summary>
        private void ProductIdAsBarcodeIdStockLedgerPreparationInSalesSaving(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, StringBuilder sb)
        {
            long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
           
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barcode, inputQty, outputQty, slTabId, binId));
        }

        /// <summary>
        /// Serial barcodes from a supplied list for a new row. After the negative-output flip, each
        /// quantity is reduced to its sign (5 becomes 1, -2 becomes -1, 0 stays 0), so each barcode
        /// counts as one unit. Entries with a positive Id get a ledger line only. Others are
        /// inserted with the adhoc-stock rate text and no WSP text. A null or empty list gives an
        /// empty string.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            //check out put quantity less than zero to add or subtract to stack
            //FTRet - For Retailer sales out put quanity will be in minus
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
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
                    int refRNo = i + 1;
                    if (barcodeList[i].Id > 0)
                    {
                        // Existing barcodes use Append rather than AppendLine, so their lines are
                        // separated only by whatever line ending the returned text carries.
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId));
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeId));

                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRatesForAdhocStock(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                        
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Batch barcodes from a supplied list for a new row. Unlike the serial builder, quantities
        /// are not reduced to one, so every listed barcode carries the full row quantity: input 3
        /// with two barcodes gives two lines of 3. Reference numbers follow list position. Entries
        /// without a positive Id are inserted as new barcodes first.
        /// </summary>
        private string BatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            //check out put quantity less than zero to add or subtract to stack
            //FTRet - For Retailer sales out put quanity will be in minus
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }

            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int refRNo = i + 1;
                    if (barcodeList[i].Id > 0)
                    {
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId));
                        
                    }
                    else
                    {
                        sb.AppendLine(_fqh.InsertFusilBarcodeMst(++barcodeMstId, barcodeList[i].Name, barcodeId));

                        sb.AppendLine(_fqh.InsertBarcodeAttributes(barcodeMstId, rowData));
                        sb.AppendLine(_fqh.InsertBarcodeRatesForAdhocStock(barcodeMstId, rowData, headerData.GetDateTimeTValue(FCols.TransDate.ToString())));

                        sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, refRNo, 0, barcodeMstId, inputQty, outputQty, slTabId, binId));
                       
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Edit-mode BarcodeList builder for a row with TransRNo rno. Routing matches
        /// GetStockLedgerQueryWithBarcodeForSale, but the builders it calls emit update text.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData = _fqh.GetBarcodeList(slData, headerData, rowData);
            int barcodeIndicatorTypeId = rowData.GetIntTValue(FCols.QWN.ToString());
            if (rowData.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
            {
                if (LoginUserOptions.EnableItemWiseRateInSM == false)
                {
                    if (barcodeIndicatorTypeId.Equals(1))
                    {
                        sb.AppendLine(SerialNoBarcodeQueryPreparationForSaleInUpdation(transId, rno, slData, commonCommonMstData, rowData, headerData, bfd));
                    }
                    else if (barcodeIndicatorTypeId.Equals(6) || barcodeIndicatorTypeId.Equals(9) || barcodeIndicatorTypeId.Equals(13))
                    {
                        sb.AppendLine(BatchBarcodePreparationForSaleForUpdation(transId, rno, slData, commonCommonMstData, rowData, headerData));
                    }
                    else
                    {
                        ProductIdAsBarcodeIdStockLedgerPreparationInSalesUpdation(transId, slData, rno, rowData, headerData, sb);
                    }
                }
                else
                {
                    ProductIdAsBarcodeIdStockLedgerPreparationInSalesUpdation(transId, slData, rno, rowData, headerData, sb);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Applies the same negative-output flip as the saving path, then emits one ledger update
        /// carrying the current bin and the loaded bin, with a loaded bin of 0 replaced by the
        /// current one.
        /// </summary>
        private void ProductIdAsBarcodeIdStockLedgerPreparationInSalesUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, StringBuilder sb)
        {
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldBinValue == 0)
                oldBinValue = binId;
            long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            //check out put quantity less than zero to add or subtract to stack
            //FTRet - For Retailer sales out put quanity will be in minus
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barcode, inputQty, outputQty, slTabId, binId, oldBinValue));
        }

        /// <summary>
        /// Edit-mode serial barcodes for sale. It walks the grid's current list and checks each Id
        /// against the list loaded with the row. Unknown ids get a new ledger line with the next
        /// free reference number; known ones get an update on their stored GroupId. Removed
        /// barcodes then get ledger deletes from UpdateCurrentStockFromDeletedBarcodes. The
        /// barcodeList parameter supplies the ids written for known entries.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSaleInUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            long barcodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldBinValue == 0)
                oldBinValue = binId;
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            // Here quantities are reduced to their sign before the negative-output flip, so output
            // -3 becomes -1, and the flip inside the loop then yields input 1 and output 0.
            if (inputQty > 0)
                inputQty = 1;
            else if (inputQty < 0)
                inputQty = -1;
            if (outputQty > 0)
                outputQty = 1;
            else if (outputQty < 0)
                outputQty = -1;
           
            FIDevExpHelper devexpHelper;
            List<CommonMstData> barcodesList;
            devexpHelper = new FIDevExpHelper();
            barcodesList = devexpHelper.GetBarcodeList(rowData);
            if (barcodesList != null)
            {
                int updatedRNo = 0;
                int refRNo = 0;
                List<CommonMstData> editBarcodesList;
                editBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < barcodesList.Count; i++)
                {
                    //check out put quantity less than zero to add or subtract to stack
                    //FTRet - For Retailer sales out put quanity will be in minus
                    if (outputQty < 0)
                    {
                        // After the first pass the output is 0, so the flip changes values only
                        // once, and every later line uses the same flipped quantities.
                        inputQty = Math.Abs(outputQty);
                        outputQty = 0;
                    }

                    List<CommonMstData> list2 = editBarcodesList.Where(x => x.Id.Equals(barcodesList[i].Id)).ToList();
                    if (list2 != null && list2.Count == 0)
                    {
                        updatedRNo = GetMaxBarcodeRefRNo(bfd, barcodesList, updatedRNo, rowData);
                        // New entries pass refRNo, which stays 0, as the argument after the
                        // reference number. They use the running updatedRNo, so several additions
                        // to one row get consecutive numbers.
                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNo, refRNo, barcodesList[i].Id, inputQty, outputQty, slTabId, binId));
                    }
                    else
                    {

                        // A known barcode is updated on the GroupId it was loaded with, so its
                        // ledger line keeps its reference number.
                        sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, list2[0].GroupId, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId, oldBinValue));
                    }
                }
            }
            sb.AppendLine(UpdateCurrentStockFromDeletedBarcodes(bfd, rno, transId, slData, rowData,   headerData));
            return sb.ToString();
        }

        /// <summary>
        /// Makes the same comparison as DeletedBarcodesDataDeleteFromStockLedger, but emits only
        /// the ledger delete for each barcode dropped since loading. The barcode's own records are
        /// not deleted by this method.
        /// </summary>
        private string UpdateCurrentStockFromDeletedBarcodes(BFD bfd, int rno, long transId, FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            List<CommonMstData> upamBarcodeMstList;
            upamBarcodeMstList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (upamBarcodeMstList != null)
            {
                List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    List<CommonMstData> list2 = upamBarcodeMstList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (list2 != null && list2.Count == 0)
                    {
                        long refRNo = oldBarcodesList[i].GroupId;
                        // Delete from SL
                        sb.AppendLine(" delete from dbo." + FTables.FStockLedger.ToString() + "  where BarcodeId = " + oldBarcodesList[i].Id + " and RNo = " +
                            rno + " and TransId = " + transId + " and PRNo = " + refRNo + "");
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Edit-mode batch barcodes for sale. It emits one ledger update per listed barcode,
        /// referenced by list position + 1 and carrying the full quantity after the negative-output
        /// flip. It writes no insert text, and a null or empty list gives an empty string.
        /// </summary>
        private string BatchBarcodePreparationForSaleForUpdation(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            long oldBinValue = _fqh.GetOldBinValue(slData, headerData, rowData);
            if (oldBinValue == 0)
                oldBinValue = binId;
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            //check out put quantity less than zero to add or subtract to stack
            //FTRet - For Retailer sales out put quanity will be in minus
            if (outputQty < 0)
            {
                inputQty = Math.Abs(outputQty);
                outputQty = 0;
            }
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int refRNo = i + 1;
                    sb.Append(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, refRNo, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId, oldBinValue));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Hold-stock counterpart of SMStockQueryPreparation. Only the BarcodeList type is handled,
        /// and only new rows (TransRNo 0) produce text; edited rows and other types give nothing.
        /// It neither seeds barcodeMstId nor clears the batch cache, and the hold builders read
        /// neither.
        /// </summary>
        public string SMHoldStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount)
        {
            
            StringBuilder sb = new StringBuilder();
            
            if (slData.TransBarcodeType.Equals(TransBarcodeTypes.BarcodeList.ToString()))
            {
                int updatedRNo = 0;
                for (int i = 0; i < rowsCount; i++)
                {
                    FIDevExpHelper devexpHelper;
                    FTransDynamicData rowData;
                    devexpHelper = new FIDevExpHelper();
                    rowData = devexpHelper.GetRowDataByIndex(bfd, i);
                    if (rowData != null)
                    {
                        if (_fqh.ConditionCheckProcess(slData, rowData))
                        {
                            if (rowData.GetDecimalTValue(slData.Key) != 0)
                            {
                                int skuTypeId = rowData.GetIntTValue(FCols.TransRNo.ToString());
                                if (skuTypeId == 0)
                                {
                                    devexpHelper = new FIDevExpHelper();
                                    int maxRNo = devexpHelper.GetMaxRNoForDevExpBody(bfd, updatedRNo);
                                    updatedRNo = maxRNo;
                                    //Without Edit Mode
                                    sb.AppendLine(GetHoldStockQueryWithBarcodeForSale(transId, slData, updatedRNo, rowData, headerData, bfd));
                                }
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Routes a new row to a hold builder by the same BatchId, EnableItemWiseRateInSM and QWN
        /// rules as the sale builders. The list from _fqh.GetBarcodeList is passed to the serial
        /// and batch builders.
        /// </summary>
        private string GetHoldStockQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> commonCommonMstData = _fqh.GetBarcodeList(slData, headerData, rowData);
            int barcodeIndicatorTypeId = rowData.GetIntTValue(FCols.QWN.ToString());
            if (rowData.GetIntTValue(FCols.BatchId.ToString()).Equals(0))
            {
                if (LoginUserOptions.EnableItemWiseRateInSM == false)
                {
                    if (barcodeIndicatorTypeId.Equals(1))
                    {
                        sb.AppendLine(HoldSerialNoBarcodeQueryPreparationForSale(transId, rno, slData, commonCommonMstData, rowData, headerData));
                    }
                    else if (barcodeIndicatorTypeId.Equals(6) || barcodeIndicatorTypeId.Equals(9) || barcodeIndicatorTypeId.Equals(13))
                    {
                        sb.AppendLine(HoldBatchBarcodePreparationForSale(transId, rno, slData, commonCommonMstData, rowData, headerData, bfd));
                    }
                    else
                    {
                        HoldProductIdAsBarcodeIdHoldStockLedgerPreparation(transId, slData, rno, rowData, headerData, sb);
                    }
                }
                else
                {
                    HoldProductIdAsBarcodeIdHoldStockLedgerPreparation(transId, slData, rno, rowData, headerData, sb);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Emits one hold line per listed barcode with reference position + 1 and quantities
        /// reduced to their sign (4 becomes 1). There is no negative-output flip here, so a
        /// negative output stays -1 on each line.
        /// </summary>
        private string HoldSerialNoBarcodeQueryPreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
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
                    int refRNo = i + 1;
                    sb.Append(_fqh.PrepareSMHoldStockQuery(transId, rno, refRNo, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits hold lines per listed barcode with reference position + 1 and the full row
        /// quantities as they come from the helper. A null or empty list gives an empty string.
        /// </summary>
        private string HoldBatchBarcodePreparationForSale(long transId, int rno, FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
           
            if (barcodeList != null && barcodeList.Count > 0)
            {
                for (int i = 0; i < barcodeList.Count(); i++)
                {
                    int refRNo = i + 1;
                    sb.Append(_fqh.PrepareSMHoldStockQuery(transId, rno, refRNo, 0, barcodeList[i].Id, inputQty, outputQty, slTabId, binId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits one hold line for the row on the id from _fqh.GetBarcodeId, with rno as both RNo
        /// and reference and quantities as returned.
        /// </summary>
        private void HoldProductIdAsBarcodeIdHoldStockLedgerPreparation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, StringBuilder sb)
        {
            long barcode = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int slTabId = _fqh.GetStockLedgerTabId(slData);
            sb.AppendLine(_fqh.PrepareSMHoldStockQuery(transId, rno, rno, 0, barcode, inputQty, outputQty, slTabId, binId));
        }
    }
}
