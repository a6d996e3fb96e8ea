/*
 * Builds SQL statement text for the stock ledger table from a transaction's header and grid rows,
 * including per-barcode lines for serial-tracked items. DALDEFENStockQueryPreparation is the entry
 * point. It does nothing when the header's WOIValidation flag is set, and otherwise chooses a
 * barcode-generation or for-sale path from slData.TransBarcodeType. For each qualifying row, an
 * unsaved row (EntryId 0) goes to an insert builder and a saved row to an update builder. Rows
 * with tracking type 1 or 4 expand to one statement per barcode, and on updates the row's pre-edit
 * barcode list is compared with the current one to insert, update or delete lines. The
 * barcodeMstId field carries the master id counter across rows within a call, and all statements
 * are returned as text rather than run here.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.Constants;
using TalleTor.FusilEnums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.FusilDesigner
{
    /// <summary>
    /// As a value type, methods run on this instance's own fields, so barcodeMstId changes made by
    /// nested calls persist through one DALDEFENStockQueryPreparation call, while a copy of the
    /// struct keeps a separate counter.
    /// </summary>
    public struct DALDEFENStockLederBarcodeQuery
    {
        /// <summary>
        /// _fqh supplies the per-row values (bin, barcode, quantities, ledger type), the barcode
        /// lookups and the text of the ledger and barcode master statements.
        /// </summary>
        FusilQueryHelper _fqh;
        /// <summary>
        /// _pqh is used only to turn the list of deleted row numbers into the text placed inside
        /// the IN ( ) clause.
        /// </summary>
        BriroRen.TransHelper.PrepareQueryHelper _pqh;
        /// <summary>
        /// Holds the last barcode master id handed out. It is set from GetMaxBarcodeMstId only on
        /// the BarcodeStockGeneration path and pre-incremented before each new master insert, so if
        /// the maximum is 120 the next two new barcodes get 121 and 122, even across rows. The
        /// public builders, called outside that path, start from whatever the instance holds, which
        /// is 0 for a fresh struct.
        /// </summary>
        long barcodeMstId;
        /// <summary>
        /// Purpose : DALDEFEN Stockledger barcode insert
        /// </summary>
        public string DALDEFENStockQueryPreparation(FTransStockLedgerData slData, long transId, BFD bfd, FTransDynamicData headerData, int rowsCount, FTransFeaturesData configData)
        {
            // Every qualifying row adds its statements as lines here, so insert, update and delete
            // text all end up in one string.
            StringBuilder sb = new StringBuilder();
            // Nothing is produced when WOIValidationForDALDEFEN returns false, so the result is an
            // empty string rather than null.
            if (WOIValidationForDALDEFEN(headerData))
            {
                // TransBarcodeType is compared with the enum names as strings, so it must be
                // non-null; a type matching neither name yields no statements.
                if (slData.TransBarcodeType.Equals(TransBarcodeTypes.BarcodeStockGeneration.ToString()))
                {
                    // Read once per call before the loop, so master inserts for every row in this
                    // call number upward from the same starting maximum.
                    barcodeMstId = _fqh.GetMaxBarcodeMstId();
                    int updatedRNo = 0;
                    // A row is skipped when GetRowDataByIndex returns null, when
                    // ConditionCheckProcess rejects it, or when its value in the column named by
                    // slData.Key is 0.
                    for (int index = 0; index < rowsCount; index++)
                    {
                        FIDevExpHelper fdeh = new FIDevExpHelper();
                        FTransDynamicData rowData = fdeh.GetRowDataByIndex(bfd, index);
                        if (rowData != null)
                        {
                            if (_fqh.ConditionCheckProcess(slData, rowData))
                            {
                                if (rowData.GetDecimalTValue(slData.Key) != 0)
                                {
                                    int rno = rowData.GetIntTValue(FCols.EntryId.ToString());
                                    // EntryId 0 marks a row not yet saved, which gets a fresh
                                    // number and insert statements; a saved row keeps its EntryId
                                    // and goes to the update builder.
                                    if (rno == 0)
                                    {
                                        fdeh = new FIDevExpHelper();
                                        // The number given to the previous unsaved row is passed
                                        // in and replaced by the result, so each unsaved row's
                                        // number depends on those before it in this loop; GetCRNo
                                        // walks the same chain to find these numbers again.
                                        int sno = fdeh.GetMaxRNoForDevExpBody(bfd, updatedRNo);
                                        updatedRNo = sno;
                                        sb.AppendLine(GetStockLedgerQueryWithBarcodeGeneration(transId, slData, updatedRNo, rowData, headerData));
                                    }
                                    else
                                    {
                                        sb.AppendLine(GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(transId, slData, rno, rowData, headerData, bfd));
                                    }
                                }
                            }
                        }
                    }
                }
                else if (slData.TransBarcodeType.Equals(TransBarcodeTypes.BarcodeStockForSale.ToString()))
                {
                    // This path does not read GetMaxBarcodeMstId, because its builders create no
                    // barcode master rows and take barcode ids from the row's existing list.
                    int updatedRNo = 0;
                    for (int index = 0; index < rowsCount; index++)
                    {
                        FIDevExpHelper fdeh = new FIDevExpHelper();
                        FTransDynamicData rowData = fdeh.GetRowDataByIndex(bfd, index);
                        if (rowData != null)
                        {
                            if (_fqh.ConditionCheckProcess(slData, rowData))
                            {
                                if (rowData.GetDecimalTValue(slData.Key) != 0)
                                {
                                    int rno = rowData.GetIntTValue(FCols.EntryId.ToString());
                                    if (rno == 0)
                                    {
                                        fdeh = new FIDevExpHelper();
                                        int sno = fdeh.GetMaxRNoForDevExpBody(bfd, updatedRNo);
                                        updatedRNo = sno;
                                        // configData is passed on so GetCRNo can find the body row
                                        // that holds each barcode being sold.
                                        sb.AppendLine(GetStockLedgerQueryWithBarcodeForSale(transId, slData, updatedRNo, rowData, headerData, configData));
                                    }
                                    else
                                    {
                                        sb.AppendLine(GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(transId, slData, rno, rowData, headerData, bfd, configData));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Empty when WOIValidation blocks the run, when no row qualifies, or when the barcode
            // type matches neither branch.
            return sb.ToString();
        }

        /// <summary>
        /// Returns true when the header has no WOIValidation column, or when that column is false.
        /// Only a true WOIValidation suppresses the DALDEFEN ledger statements.
        /// </summary>
        private bool WOIValidationForDALDEFEN(FTransDynamicData headerData)
        {
            // The key check comes first, so a header without the WOIValidation column counts as
            // not blocked instead of reading a missing value.
            if (headerData._MyDict.ContainsKey(FCols.WOIValidation.ToString()))
            {
                if (!headerData.GetBooleanTValue(FCols.WOIValidation.ToString()))
                    return true; else return false;
            }
            else return true;
        }

        /// <summary>
        /// Builds a single delete against the stock ledger table for grid rows the user removed,
        /// matched by TransId and by each row's EntryId as RNo. Deleted rows with EntryId 3 and 7,
        /// both with EntryCompleted 0, give one statement covering RNo 3 and 7 for this transId. An
        /// empty string comes back when nothing was deleted or no deleted row qualifies.
        /// </summary>
        public string DeletedRowsPrepareStockLedgerAndCurrentStockQuery(BFD bfd, long transId)
        {
            StringBuilder sb = new StringBuilder();
            FIDevExpHelper fdeh = new FIDevExpHelper();
            List<FTransDynamicData> delRowsList = fdeh.GetDeletedRowsList(bfd);
            if (delRowsList != null && delRowsList.Count > 0)
            {
                // Rows whose EntryCompleted is non-zero are left out, so their ledger lines stay.
                List<string> rnoList = delRowsList.Where(y => y.GetIntTValue(FCols.EntryCompleted.ToString()).Equals(0)).Select(x => x.GetIntTValue(FCols.EntryId.ToString()).ToString()).ToList();
                if (rnoList.Count > 0)
                {
                    string rnoSeriesWithCommaSeparator = _pqh.list<string>(rnoList);
                    sb.AppendLine("Delete from dbo." + BriroRen.Helpers.FTables.FStockLedger.ToString() + " where TransId = " + transId.ToString() + " and RNo IN( " + rnoSeriesWithCommaSeparator + " ) ");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds insert statements for one unsaved row on the barcode-generation path; a row with
        /// non-zero EntryCompleted yields an empty string. Tracking types 1 and 4 are expanded per
        /// barcode, and any other type gives a single ledger line.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGeneration(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();

            if (rowData.GetIntTValue(FCols.EntryCompleted.ToString()).Equals(0))
            {
                if (rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(1)
                    || rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparation(transId, rno, slData, rowData, headerData));
                }
                else
                {
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                    // For a non-serial row the row number is passed both as rno and as the
                    // following argument, with 0 after it; the serial builders put a per-barcode
                    // number in that following argument instead.
                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barCodeId, inputQty, outputQty, stockLedgerType, binId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds per-barcode insert statements for a serial-tracked row, returning an empty string
        /// unless the row's barcode list is non-empty and BatchQty is above 0. Only barcodes with
        /// Id 0 are written. Each one's name is looked up, and an unknown name gets a new master
        /// row numbered from barcodeMstId before its ledger line.
        /// </summary>
        private string SerialNoBarcodeQueryPreparation(long transId, int rno,
           FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                if (rowData.GetDecimalTValue(FCols.BatchQty.ToString()) > 0)
                {
                    long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                    // Each barcode line counts one unit, so a positive quantity becomes 1, while 0
                    // or a negative value is passed on unchanged.
                    if (inputQty > 0) inputQty = 1;
                    if (outputQty > 0) outputQty = 1;
                    for (int index = 0; index < barcodeList.Count(); index++)
                    {
                        if (barcodeList[index].Id == 0)
                        {
                            // The number comes from the barcode's position in the whole list,
                            // skipped entries included: for Ids 5, 0, 0 the two new barcodes get 2
                            // and 3.
                            int CRNo = index + 1;
                            // BarcodeExists returns 0 for an unknown name; any other value is used
                            // directly as the barcode id in the ledger line.
                            int productIdExists = _fqh.BarcodeExists(barcodeList[index].Name);
                            if (productIdExists == 0)
                            {
                                // The pre-increment makes the master insert and the ledger line
                                // after it use the same new id.
                                sb.AppendLine(_fqh.InsertFusilBarcodeMst((++barcodeMstId), barcodeList[index].Name, barCodeId));
                                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, CRNo, 0, barcodeMstId, inputQty, outputQty, stockLedgerType, binId));
                            }
                            else
                            {
                                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, CRNo, 0, productIdExists, inputQty, outputQty, stockLedgerType, binId));
                            }
                        }
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Update counterpart of GetStockLedgerQueryWithBarcodeGeneration for a saved row, keeping
        /// the same EntryCompleted and tracking-type rules.
        /// </summary>
        public string GetStockLedgerQueryWithBarcodeGenerationInTransactionUpdation(long transId, FTransStockLedgerData slData, int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            if (rowData.GetIntTValue(FCols.EntryCompleted.ToString()).Equals(0))
            {
                if (rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(1)
                    || rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationInTransUpdation(transId, rno, slData, rowData, headerData, bfd));
                }
                else
                {
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    long oldBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
                    // When no previous bin is recorded (0), the current bin is passed as the old
                    // bin too, so the update gets the same bin for both.
                    if (oldBinId == 0) oldBinId = binId;
                    long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barCodeId, inputQty, outputQty, stockLedgerType, binId, oldBinId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the column named by slData.InputQty from the header or the row: an empty
        /// InputQtyTabName, or one starting with the TemplateMast.H name, means the header, and any
        /// other tab name means the row. It returns 0 when the column name is empty, the value is
        /// missing, or the text does not parse, since decimal.TryParse leaves 0 on failure.
        /// </summary>
        internal decimal GetOldValueInputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal returnVal = new decimal();
            if (!string.IsNullOrEmpty(slData.InputQty))
            {
                if (!string.IsNullOrEmpty(slData.InputQtyTabName))
                {
                    if (slData.InputQtyTabName.StartsWith(TemplateMast.H.ToString()))
                    {
                        FTransValuesData fTabFTransData = headerData.GetValue(slData.InputQty);
                        if(fTabFTransData != null && fTabFTransData.TEditValue != null)
                        decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                    }
                    else
                    {
                        FTransValuesData fTabFTransData = rowData.GetValue(slData.InputQty);
                        if (fTabFTransData != null && fTabFTransData.TEditValue != null)
                            decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                    }
                }
                else
                {
                    FTransValuesData fTabFTransData = headerData.GetValue(slData.InputQty);
                    if (fTabFTransData != null && fTabFTransData.TEditValue != null)
                        decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Performs the same lookup as GetOldValueInputQty, using OutputQty and OutputQtyTabName
        /// instead.
        /// </summary>
        internal decimal GetOldValueOutputQty(FTransStockLedgerData slData, FTransDynamicData headerData, FTransDynamicData rowData)
        {
            decimal returnVal = new decimal();
            if (!string.IsNullOrEmpty(slData.OutputQty))
            {
                if (!string.IsNullOrEmpty(slData.OutputQtyTabName))
                {
                    if (slData.OutputQtyTabName.StartsWith(TemplateMast.H.ToString()))
                    {
                        FTransValuesData fTabFTransData = headerData.GetValue(slData.OutputQty);
                        if (fTabFTransData != null && fTabFTransData.TEditValue != null)
                            decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                    }
                    else
                    {
                        FTransValuesData fTabFTransData = rowData.GetValue(slData.OutputQty);
                        if (fTabFTransData != null && fTabFTransData.TEditValue != null)
                            decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                    }
                }
                else
                {
                    FTransValuesData fTabFTransData = headerData.GetValue(slData.OutputQty);
                    if (fTabFTransData != null && fTabFTransData.TEditValue != null)
                        decimal.TryParse(fTabFTransData.TEditValue.ToString(), out returnVal);
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Builds update statements for a saved serial-tracked row and needs BatchQty above 0.
        /// Barcodes with Id 0 are new on this edit: each gets a group number, and when its name is
        /// not yet in the master, a master insert plus a ledger insert. Barcodes that already have
        /// an Id get a ledger update keyed by their GroupId, and removed barcodes are deleted
        /// afterwards.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationInTransUpdation(long transId, int rno,
           FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd)
        {
            StringBuilder sb = new StringBuilder();
            if (rowData.GetDecimalTValue(FCols.BatchQty.ToString()) > 0)
            {
                int batchQty = Convert.ToInt32(rowData.GetDecimalTValue(FCols.BatchQty.ToString()));
                long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                long binId = _fqh.GetBinId(slData, headerData, rowData);
                long oldBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
                if (oldBinId == 0) oldBinId = binId;
                int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                if (inputQty > 0) inputQty = 1;
                if (outputQty > 0) outputQty = 1;
                // Here the list comes from _fqh.GetBarcodeList rather than from the row helper,
                // and its GroupId values drive both the new numbering and the updates.
                List<CommonMstData> barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);
                if (barcodeList != null && barcodeList.Count > 0)
                {
                    int updatedRNo = 0;
                    for (int index = 0; index < barcodeList.Count(); index++)
                    {
                        if (barcodeList[index].Id == 0)
                        {
                            // The value is chained, so the first new barcode starts above the
                            // existing groups and each later one in this row takes the next
                            // number.
                            updatedRNo = GetMaxBarcodeRefRNo(bfd, barcodeList, updatedRNo, rowData);
                            int productIdExists = _fqh.BarcodeExists(barcodeList[index].Name);
                            // A new barcode whose name BarcodeExists already knows produces no
                            // statement in this branch.
                            if (productIdExists == 0)
                            {
                                sb.AppendLine(_fqh.InsertFusilBarcodeMst((++barcodeMstId), barcodeList[index].Name, barCodeId));
                                sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNo, 0, barcodeMstId, inputQty, outputQty, stockLedgerType, binId));
                            }
                        }
                        else
                        {
                            int groupId = barcodeList[index].GroupId;
                            // Existing barcodes pass their GroupId as the argument after rno,
                            // along with the current and old bin; the delete for removed barcodes
                            // matches that same GroupId against PRNo.
                            sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, groupId, 0, barcodeList[index].Id, inputQty, outputQty, stockLedgerType, binId, oldBinId));

                        }
                    }
                }
                // Appended for every row that passes the BatchQty check, even when the barcode
                // list is empty.
                sb.AppendLine(DeletedBarcodesDataDeleteFromStockLedger(bfd, rno, transId, slData, rowData, headerData));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Deletes ledger lines for barcodes that were on the row before the edit but are missing,
        /// by Id, from its current list. Each delete is scoped by BarcodeId, the row's RNo,
        /// TransId, and the old barcode's GroupId as PRNo. For example, old Ids 11 and 12 with
        /// current Ids 12 and 13 give one delete, for 11.
        /// </summary>
        private string DeletedBarcodesDataDeleteFromStockLedger(BFD bfd, int rno, long transId,
            FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            List<CommonMstData> barcodeMstList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeMstList != null)
            {

                // The edit list is indexed without a null check, so GetEditBarcodeValuesList must
                // return a list whenever the current list is non-null.
                List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    List<CommonMstData> y = barcodeMstList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (y != null && y.Count == 0)
                    {
                        sb.AppendLine(" delete from dbo."
                            + BriroRen.Helpers.FTables.FStockLedger.ToString()
                            + "  where BarcodeId = "
                            + oldBarcodesList[i].Id.ToString()
                            + " and RNo = "
                            + rno.ToString()
                            + " and TransId = "
                            + transId.ToString()
                            + " and PRNo = "
                            + oldBarcodesList[i].GroupId.ToString());
                    }
                }
            }
            return sb.ToString();
        }







        /// <summary>
        /// Returns the next group number for a new barcode. maxRefRNo is the highest GroupId saved
        /// before the edit (0 if none) and enteredMaxGroupId the highest in the current list. Once
        /// updatedRNo passes maxRefRNo it just counts up; before that it starts one above the
        /// larger maximum. With old groups 1 and 2 and a current maximum of 3, a call with 0
        /// returns 4, and the next call with 4 returns 5.
        /// </summary>
        private int GetMaxBarcodeRefRNo(BFD bfd, List<CommonMstData> barcodeMstList, int updatedRNo, FTransDynamicData rowData)
        {
            int maxRefRNo = 0;
            // Max throws on an empty sequence; both callers reach this only with a non-empty list,
            // one after checking Count and the other from inside a loop over the list.
            int enteredMaxGroupId = barcodeMstList.Max(x => x.GroupId);
            List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
            if (oldBarcodesList != null && oldBarcodesList.Count() > 0)
            {
                maxRefRNo = oldBarcodesList.Select(x => x.GroupId).Max();
            }

            if (updatedRNo > maxRefRNo)
            {
                return ++updatedRNo;
            }
            else
            {
                if (maxRefRNo < enteredMaxGroupId) return ++enteredMaxGroupId; else return ++maxRefRNo;
            }
        }


        /// <summary>
        /// Builds insert statements for an unsaved row on the for-sale path, returning an empty
        /// string when EntryCompleted is non-zero. The barcode list is read before that check and
        /// is used only by the serial branch.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSale(long transId, FTransStockLedgerData slData,
           int rno, FTransDynamicData rowData, FTransDynamicData headerData, FTransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            List<CommonMstData> barcodeList = _fqh.GetBarcodeList(slData, headerData, rowData);

            if (rowData.GetIntTValue(FCols.EntryCompleted.ToString()).Equals(0))
            {
                if (rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(1)
                    || rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSale(transId, rno, slData, barcodeList, rowData, headerData, configData));

                }
                else
                {
                    long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerQuery(transId, rno, rno, 0, barCodeId, inputQty, outputQty, stockLedgerType, binId));
                }
            }
            return sb.ToString();
        }



        /// <summary>
        /// Writes one ledger line per barcode in the list, with no master inserts, and returns an
        /// empty string for a null or empty list. The argument after rno is the barcode's 1-based
        /// position, and the one after that is the body row number GetCRNo finds for the barcode
        /// name and product.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSale(long transId, int rno,
           FTransStockLedgerData slData, List<CommonMstData> barcodeList, FTransDynamicData rowData, FTransDynamicData headerData, FTransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
            if (barcodeList != null && barcodeList.Count > 0)
            {
                if (inputQty > 0) inputQty = 1;
                if (outputQty > 0) outputQty = 1;
                for (int index = 0; index < barcodeList.Count(); index++)
                {
                    int CRNo = index + 1;
                    // This holds the body row number from GetCRNo, which is 0 when no row matches;
                    // the barcode's own Id goes in the argument after it.
                    int barcodeId = GetCRNo(configData, barcodeList[index].Name, barCodeId);
                    // Append is used, not AppendLine, so no line break is added between the lines
                    // for successive barcodes.
                    sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, CRNo, barcodeId, barcodeList[index].Id,
                        inputQty, outputQty, stockLedgerType, binId));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Looks in the B2 body for the row whose product id equals productId and whose
        /// comma-separated BarCode text contains barcodeName exactly, and returns that row's
        /// number. It returns 0 when nothing matches or the body is empty. The BFD is rebuilt from
        /// configData on every call, so the whole body is walked once per barcode looked up.
        /// </summary>
        int GetCRNo(FTransFeaturesData configData, string barcodeName, long productId)
        {
            int returnNo = 0;
            BFD _bfd;
            FusilDesignerHelper fdh = new FusilDesignerHelper();
            _bfd = fdh.GetBFD(BriroRen.Helpers.FTabs.B2.ToString(), configData);
            FIDevExpHelper fdeh;
            fdeh = new FIDevExpHelper();
            List<FTransDynamicData> bodyData = fdeh.GetBodyDataSource(_bfd).ToList();
            int updatedRNo = 0;
            if (bodyData != null && bodyData.Count() > 0)
            {
                for (int index = 0; index < bodyData.Count; index++)
                {
                    fdeh = new FIDevExpHelper();
                    // Each row is read both from bodyData and through GetRowDataByIndex at the
                    // same index, so the two must list the body in the same order.
                    FTransDynamicData rowData = fdeh.GetRowDataByIndex(_bfd, index);
                    if (rowData != null)
                    {
                        int rno = rowData.GetIntTValue(FCols.EntryId.ToString());
                        // Unsaved rows must be numbered in the same order as in
                        // DALDEFENStockQueryPreparation, so the number found here matches the one
                        // written for that row.
                        if (rno == 0)
                        {
                            fdeh = new FIDevExpHelper();
                            int sno = fdeh.GetMaxRNoForDevExpBody(_bfd, updatedRNo);
                            updatedRNo = sno;
                        }
                        else
                        {
                            updatedRNo = rno;
                        }
                        if (bodyData[index].GetCMDTValue(FCols.ProductId.ToString()).Id.Equals(productId))
                        {
                            // Split keeps surrounding spaces: in BarCode text "X1, X2" the second
                            // entry is " X2", which would not equal a name "X2".
                            string[] strArrayData = bodyData[index].GetStringTValue(FCols.BarCode.ToString()).Split(',');
                            if (strArrayData.Count() > 0)
                            {
                                if (strArrayData.Contains(barcodeName))
                                {
                                    return updatedRNo;
                                }
                            }
                        }
                    }
                }
            }
            return returnNo;
        }


        /// <summary>
        /// Update counterpart of GetStockLedgerQueryWithBarcodeForSale for a saved row. A
        /// non-serial row gets one ledger update, with the old bin falling back to the current one
        /// when it is 0.
        /// </summary>
        private string GetStockLedgerQueryWithBarcodeForSaleInTransUpdation(long transId, FTransStockLedgerData slData,
           int rno, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd, FTransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            if (rowData.GetIntTValue(FCols.EntryCompleted.ToString()).Equals(0))
            {
                if (rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(1)
                    || rowData.GetIntTValue(FCols.TrackingType.ToString()).Equals(4))
                {
                    sb.AppendLine(SerialNoBarcodeQueryPreparationForSaleInUpdation(transId, rno, slData, rowData,
                        headerData, bfd, configData));

                }
                else
                {
                    long binId = _fqh.GetBinId(slData, headerData, rowData);
                    long oldBinId = _fqh.GetOldBinValue(slData, headerData, rowData);
                    if (oldBinId == 0) oldBinId = binId;
                    long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
                    decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
                    decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
                    int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
                    sb.AppendLine(_fqh.PrepareStockLedgerUpdateQuery(transId, rno, rno, 0, barCodeId, inputQty, outputQty, stockLedgerType, binId,oldBinId));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds update statements for a saved serial-tracked row on the for-sale path. Only
        /// barcodes whose Id is absent from the pre-edit list get a ledger insert, barcodes present
        /// in both lists produce nothing, and barcodes dropped from the row are deleted afterwards.
        /// </summary>
        private string SerialNoBarcodeQueryPreparationForSaleInUpdation(long transId, int rno,
           FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData, BFD bfd, FTransFeaturesData configData)
        {
            StringBuilder sb = new StringBuilder();
            long barCodeId = _fqh.GetBarcodeId(slData, headerData, rowData);
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            decimal inputQty = _fqh.GetInputQty(slData, headerData, rowData);
            decimal outputQty = _fqh.GetOutputQty(slData, headerData, rowData);
            int stockLedgerType = _fqh.GetStockLedgerTabId(slData);
            // As in the other serial builders, a positive quantity becomes 1 per barcode line, and
            // here this happens before the list is checked.
            if (inputQty > 0) inputQty = 1;
            if (outputQty > 0) outputQty = 1;
            List<CommonMstData> barcodesList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodesList != null)
            {
                int updatedRNo = 0;
                int updatedCRNo = 0;
                List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int index = 0; index < barcodesList.Count(); index++)
                {
                    // Presence is tested by Id against the pre-edit list, which is used without a
                    // null check.
                    List<CommonMstData> y = oldBarcodesList.Where(x => x.Id.Equals(barcodesList[index].Id)).ToList();
                    if (y != null && y.Count == 0)
                    {
                        // updatedRNo takes the argument after rno, where the insert path puts the
                        // position, and updatedCRNo the one after it; updatedRNo is chained the
                        // same way as in the generation update path.
                        updatedRNo = GetMaxBarcodeRefRNo(bfd, barcodesList, updatedRNo, rowData);
                        updatedCRNo = GetCRNo(configData, barcodesList[index].Name, barCodeId);

                        sb.Append(_fqh.PrepareStockLedgerQuery(transId, rno, updatedRNo, updatedCRNo, barcodesList[index].Id, inputQty, outputQty, stockLedgerType, binId));

                    }
                }
            }
            // This runs even when the current list is null, in which case
            // UpdateCurrentStockFromDeletedBarcodes returns an empty string.
            sb.AppendLine(UpdateCurrentStockFromDeletedBarcodes(bfd, rno, transId, slData, rowData, headerData));
            return sb.ToString();
        }

        /// <summary>
        /// Produces the same deletes as DeletedBarcodesDataDeleteFromStockLedger: one for each
        /// pre-edit barcode whose Id is no longer in the row's current list, scoped by BarcodeId,
        /// RNo, TransId and the old GroupId as PRNo.
        /// </summary>
        private string UpdateCurrentStockFromDeletedBarcodes(BFD bfd, int rno, long transId,
           FTransStockLedgerData slData, FTransDynamicData rowData, FTransDynamicData headerData)
        {
            StringBuilder sb = new StringBuilder();
            long binId = _fqh.GetBinId(slData, headerData, rowData);
            List<CommonMstData> barcodeMstList = new FIDevExpHelper().GetBarcodeList(rowData);
            if (barcodeMstList != null)
            {

                List<CommonMstData> oldBarcodesList = new FIDevExpHelper().GetEditBarcodeValuesList(rowData);
                for (int i = 0; i < oldBarcodesList.Count; i++)
                {
                    List<CommonMstData> y = barcodeMstList.Where(x => x.Id.Equals(oldBarcodesList[i].Id)).ToList();
                    if (y != null && y.Count == 0)
                    {
                        sb.AppendLine(" delete from dbo."
                            + BriroRen.Helpers.FTables.FStockLedger.ToString()
                            + "  where BarcodeId = "
                            + oldBarcodesList[i].Id.ToString()
                            + " and RNo = "
                            + rno.ToString()
                            + " and TransId = "
                            + transId.ToString()
                            + " and PRNo = "
                            + oldBarcodesList[i].GroupId.ToString());
                    }
                }
            }
            return sb.ToString();
        }

    }
}
