/*
 * Validates barcode quantities on stock transactions, checks whether vouchers or grid rows may be
 * deleted, fills rate and attribute columns for a barcode, and converts purchase cost into MRP,
 * RSP and WSP margins and back. The save checks read the body grid through FIDevExpHelper and sort
 * rows by their FCols.IsSerialNoProduct code. Rows coded 1 are checked as serial rows, rows coded
 * 6 or 13 as batch rows, and all other rows pass. Balances come from FBarcodeWiseBin through
 * GetBalQtyBarcodeBalQtyByBin, and a failed check makes the caller refuse the save or delete. The
 * voucher delete checks run a single SQL batch against FStockLedger and read back "1" or "0". The
 * margin helpers are plain decimal formulas that CalculateMargings and CalculateAmountsByMargins
 * apply to a row's columns.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using ZendaVan;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// The only instance state is _fdh. Every other value comes from arguments, the grid rows or
    /// database queries.
    /// </summary>
    public struct SMTransHelper
    {
        /// <summary>
        /// Supplies column properties through GetColumnDataByNameAndList and the body definition
        /// through GetBFD to the focus and validation methods.
        /// </summary>
        LandevelDesignerHelper _fdh;

        #region Focus
        public void ProductOrAliasFocus(FTransFeaturesData configData)
        {
            // Focus goes to the field FCols.ProductAlias when it is a visible ComboBox. In every other case
            // it falls back to the product field FCols.ProductId.
            TransColumnPropertiesData cpd = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList,
                FCols.ProductAlias.ToString());

            if (cpd != null)
            {
                if (!cpd.IsHidden)
                {
                    // The column properties come from HeaderColsList, but the live control comes
                    // from _headerData. Both must have an entry for the alias field before focus
                    // can land there.
                    FTransValuesData fd = configData._headerData.GetValue(FCols.ProductAlias.ToString());

                    if (fd != null)
                    {
                        if (fd.Element != null)
                        {
                            // Only a ComboBox element is focused. Any other control type for the
                            // alias column sends focus to the product field.
                            if (fd.Element is ComboBox)
                            {
                                ((ComboBox)fd.Element).Focus();
                            }
                            else
                            {
                                ProductComboFocus(configData);
                            }
                        }
                        else
                        {
                            ProductComboFocus(configData);
                        }
                    }
                    else
                    {
                        ProductComboFocus(configData);
                    }
                }
                else
                {
                    ProductComboFocus(configData);
                }
            }
            else
            {
                ProductComboFocus(configData);
            }
        }

        /// <summary>
        /// Runs the same chain of checks for FCols.ProductId. If any check fails, no control
        /// receives focus and no error is raised.
        /// </summary>
        private void ProductComboFocus(FTransFeaturesData configData)
        {
            TransColumnPropertiesData cpd = _fdh.GetColumnDataByNameAndList(configData.HeaderColsList,
                FCols.ProductId.ToString());

            if (cpd != null)
            {
                if (!cpd.IsHidden)
                {
                    FTransValuesData fd = configData._headerData.GetValue(FCols.ProductId.ToString());

                    if (fd != null)
                    {
                        if (fd.Element != null)
                        {
                            if (fd.Element is ComboBox)
                            {
                                ((ComboBox)fd.Element).Focus();
                            }
                        }
                    }
                }
            }
        }
#endregion

        /// <summary>
        /// PrepareQueryHelper.list turns the barcode list into a single string, and
        /// LandevelQueryHelper builds the delete statement from it. When that string is null or
        /// empty, the result is an empty string, so callers get no statement.
        /// </summary>
        public string PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(List<string> barcodesList)
        {
            string barcodes = new PrepareQueryHelper().list<string>(barcodesList);
            if (!string.IsNullOrEmpty(barcodes))
            {
                return new LandevelQueryHelper().PrepareDeleteQueryFromBarcodeMstAttributesRatesSeries(barcodes);
            }
            return string.Empty;
        }

        #region TransactionDelete Validation (Barcode)
        /// <summary>
        /// Returns the BarcodeId of every stock-ledger row on the voucher as text, one entry per
        /// ledger row. A barcode with several ledger rows therefore appears several times. A
        /// missing table or an empty result gives an empty list.
        /// </summary>
        public List<string> BarcodesListByVoucher(long transId)
        {
            List<string> barcodeList = new List<string>();

            // transId is a long, so only digits go into the query text.
            string Query = " select sl.BarcodeId from dbo.FStockLedger sl " +
                            " where sl.TransId = " + transId;

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(Query);

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        // The column check is repeated for each row. If the result has no
                        // BarcodeId column, nothing is added.
                        if (dt.Columns.Contains("BarcodeId"))
                            barcodeList.Add(dt.Rows[i]["BarcodeId"].ToString());
                    }
                }
            }
            return barcodeList;
        }


        public bool DeleteTransactionValidationForInputBarcodes(long transId)
        {
            #region Query

            // Checks whether any barcode on this voucher whose product has a nonzero IsSerialNoProduct
            // has a ledger row with output quantity above zero. If it does, the query returns 1
            // and the delete is refused.
            string query = " select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine +
                           " into #temp From dbo.FStockLedger where TransId =" + transId +
                           " group by BarcodeId " + Environment.NewLine +
                           " if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 " + Environment.NewLine +
                           " and BarcodeId in (Select Barcode from dbo.#temp join dbo.MstBaseUnit ON MstId = BarcodeId and IsSerialNoProduct!=0)) " + Environment.NewLine +
                           " select 1 else select 0 drop table #temp ";

            #endregion

            // Only the exact string "1" refuses the delete. "0" or any other result allows it.
            string result = new GetDataBaseResultHelper().GetResultFromDB(query); 
            if (result.Equals("1")) return false;

            else return true;
        }
        #endregion

        public bool DeleteTransactionValidationForStockTransferBarcodes(long transId)
        {
            #region Query

            // The temp table groups the voucher's ledger rows by barcode. Only its Barcode column
            // is used by the existence test, which joins it to MstBaseUnit to keep barcodes with a
            // nonzero IsSerialNoProduct.
            string query = " select BarcodeId as Barcode, SUM(InputQty) as InputQty, SUM(OutputQty) as OutputQty " + Environment.NewLine +
                           " into #temp From dbo.FStockLedger where TransId =" + transId +
                           " group by BarcodeId " + Environment.NewLine +
                            " declare @toBinId bigint set @toBinId = (select LinkedId from dbo.FLinkedData where TransId = " + transId + ")" + Environment.NewLine +
                           " if exists(select BarcodeId from dbo.FStockLedger where OutputQty > 0 and BinId = @toBinId" + Environment.NewLine +
                           " and BarcodeId in (Select Barcode from dbo.#temp join dbo.MstBaseUnit ON MstId = BarcodeId and IsSerialNoProduct!=0)) " + Environment.NewLine +
                           " select 1 else select 0 drop table #temp ";

            #endregion

            // As in the input check, "1" means a blocking output exists and the method returns
            // false.
            string result = new GetDataBaseResultHelper().GetResultFromDB(query); 
            if (result.Equals("1")) return false;

            else return true;
        }

        #region Barcode Validation (Qty of the Selected BarcodeId) ...

        /// <summary>
        /// The header's boolean column SMColsNames.DNAQWS picks the path. When it is false, each
        /// body row is checked alone by BarcodeValidation. When it is true, rows are grouped by
        /// product and barcode string and each group is checked once against the bin.
        /// </summary>
        public bool BarcodeValidationProcess(FTransFeaturesData configData, long binId)
        {
            if (!configData._headerData.GetBooleanTValue(SMColsNames.DNAQWS.ToString()))
            {
                return BarcodeValidation(configData, binId);
            }
            else
            {
                return BarcodeValCheckWhenDNAQWSOptionEnable(configData, binId);
            }
        }


        /// <summary>
        /// Checks the body grid in groups, so rows that share a product and a barcode string are
        /// compared together with one bin balance. It returns false at the first failing group. It
        /// returns true when a group passes, when a group's summed quantity is zero or less, or
        /// when no row passes the serial filter. An empty body leaves value false.
        /// </summary>
        private bool BarcodeValCheckWhenDNAQWSOptionEnable(FTransFeaturesData configData, long binId)
        {
            bool value = false;

            #region set BFD Model

            // Resolves the body tab definition. GetBodyDataSource needs it to read the grid rows.
            BFD bfd = _fdh.GetBFD(FTabs.BODY.ToString(), configData);

            #endregion

            #region get Body
            List<FTransDynamicData> valuesDataList =
                new FIDevExpHelper().GetBodyDataSource(bfd).ToList<FTransDynamicData>();
            #endregion

            #region check barcodes Availability
            if (valuesDataList != null)
            {
                if (valuesDataList.Count > 0)
                {
                    // Builds the distinct product ids from rows whose column FCols.IsSerialNoProduct is above
                    // zero. Rows with zero there are never checked against the bin.
                    var productsList = valuesDataList.Where(x => x.GetIntTValue(TalleTor.LandevelEnums.FCols.IsSerialNoProduct.ToString()) > 0).
                        Select(x => x.GetCMDTValue(TalleTor.LandevelEnums.FCols.ProductId.ToString()).Id).
                        Distinct().ToList<long>();

                    if (productsList != null)
                    {
                        // When no row passes the FCols.IsSerialNoProduct filter, productsList is
                        // empty and the else branch below sets value to true.
                        if (productsList.Count > 0)
                        {
                            for (int i = 0; i < productsList.Count; i++)
                            {
                                // Within one product, rows are grouped by their barcode string
                                // from column FCols.Barcodes. Each group's quantity is summed before it
                                // is compared with the bin balance.
                                var barcodesStringList = valuesDataList.Where(x =>
                                x.GetCMDTValue(TalleTor.LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productsList[i])).
                                Select(x => x.GetStringTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString())).
                                Distinct().ToList<String>();

                                if (barcodesStringList != null)
                                {
                                    if (barcodesStringList.Count > 0)
                                    {
                                        for (int j = 0; j < barcodesStringList.Count; j++)
                                        {
                                            // Each group holds the rows of one product whose
                                            // FCols.Barcodes string matches exactly. Rows with the
                                            // same barcodes in a different order form separate
                                            // groups.
                                            List<FTransDynamicData> mySameValuesList = valuesDataList.
                                                Where(x => x.GetCMDTValue(TalleTor.LandevelEnums.FCols.ProductId.ToString()).Id.Equals(productsList[i])
                                                && x.GetStringTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString()).Equals(barcodesStringList[j])).
                                                ToList<FTransDynamicData>();
                                            if (mySameValuesList != null)
                                            {
                                                if (mySameValuesList.Count > 0)
                                                {
                                                    // qty sums what GetEditTValue returns for FCols.Qty
                                                    // on each row of the group. totalQty sums
                                                    // GetDecimalTValue for the same column. Example: two
                                                    // rows of 3 and 2 with edit values 2 and 0 give
                                                    // totalQty 5 and qty 2.
                                                    decimal qty = mySameValuesList.Sum(x => Convert.ToDecimal(x.GetEditTValue(TalleTor.LandevelEnums.FCols.Qty.ToString())));
                                                    decimal totalQty = (mySameValuesList.Sum(x => x.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString())));
                                                    // A group whose quantities total zero or less skips
                                                    // the stock lookup and counts as passing.
                                                    if (totalQty > 0)
                                                    {
                                                        // Only the first barcode of the group's first row is
                                                        // looked up in the bin. A row with no barcodes
                                                        // leaves value unchanged for this group.
                                                        List<CommonMstData> barcodesvaluesList = new FIDevExpHelper().GetBarcodeList(mySameValuesList[0]);
                                                        if (barcodesvaluesList.Count > 0)
                                                        {
                                                            decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcodesvaluesList[0].Id, binId);
                                                            // balNewRow is true when the bin holds stock. With a
                                                            // zero balance it is true only while _EditTransId is
                                                            // above zero, so a zero balance with _EditTransId
                                                            // zero or less fails the group.
                                                            bool balNewRow = false;
                                                            if (balQty == 0)
                                                            {
                                                                if (configData._editTransDetails._EditTransId > 0)
                                                                {
                                                                    balNewRow = true;
                                                                }

                                                                else balNewRow = false;
                                                            }

                                                            else balNewRow = true;

                                                            // Example: totalQty 5, qty 2 and balQty 3 give 5 - 2
                                                            // = 3, which is at most 3, so the group passes. With
                                                            // balQty 2 the method returns false at once without
                                                            // checking later groups.
                                                            if (Math.Abs(totalQty) - qty <= balQty && balNewRow)
                                                            {
                                                                value = true;
                                                            }
                                                            else
                                                            {
                                                                return false;
                                                            }
                                                        }
                                                    }
                                                    else value = true;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else value = true;
                    }
                }
            }
            #endregion

            // If the body list is empty, or no row passes the FCols.IsSerialNoProduct filter and so no product
            // id is found, value stays false and the save is refused.
            return value;
        }


        /// <summary>
        /// Reads the quantity of one barcode in one bin from FBarcodeWiseBin. When there is no
        /// table or no row it returns 0, which the callers treat as no stock. When there are
        /// several rows, only the first is used.
        /// </summary>
        private decimal GetBalQtyBarcodeBalQtyByBin(long barcodeId, long binId)
        {
            decimal decQty = new decimal();

            string query = " select Qty as Qty from dbo." + FTables.FBarcodeWiseBin.ToString() + " a " +
                           " Where a.BarcodeId IN(" + barcodeId + ") and a.BinId IN(" +
                           binId + ")";

            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    return Convert.ToDecimal(dt.Rows[0]["Qty"]);
                }
            }
            return decQty;
        }
        #endregion

        #region Barcode Validation (found or not  => On Cancel And Save)

        #region BarcodeValidation

        /// <summary>
        /// Passes the current _EditTransId along so the row checks can accept a zero balance while
        /// a transaction is being edited.
        /// </summary>
        private bool BarcodeValidation(FTransFeaturesData configData, long binId)
        {
            #region set BFD Model

            BFD bfd = _fdh.GetBFD(FTabs.BODY.ToString(), configData);

            #endregion

            if (BarcodeValidationWhileSave(bfd, binId,configData._editTransDetails._EditTransId))
            {
                return true;
            }
            else return false;
        }

        #region BarcodeValidationWhileSave

        /// <summary>
        /// Checks each body row by its FCols.IsSerialNoProduct code, and the first failing row
        /// returns false. An empty body returns false because _value is never set.
        /// </summary>
        private bool BarcodeValidationWhileSave(BFD bfd, long binId,long editTransId)
        {
            bool _value = false;
            List<FTransDynamicData> valuesDataList =
               new FIDevExpHelper().GetBodyDataSource(bfd).ToList<FTransDynamicData>();
            for (int i = 0; i < valuesDataList.Count; i++)
            {
                // Codes are compared exactly. A code such as 2 falls into the last branch and
                // passes without any stock check.
                int isSerialNoProduct = valuesDataList[i].GetIntTValue(TalleTor.LandevelEnums.FCols.IsSerialNoProduct.ToString());// isSerialNoProduct

                if (isSerialNoProduct.Equals(1))
                {
                    //For SerialNo
                    if (BarcodeValidationCheck(valuesDataList[i], binId,editTransId))
                    {
                        _value = true;
                    }
                    else return false;
                }
                else if (isSerialNoProduct.Equals(6) || isSerialNoProduct.Equals(13)) //For BatchWise and Purchase
                {
                    if (BarcodeValidationCheckForBatch(valuesDataList[i], binId,editTransId))
                    {
                        _value = true;
                    }
                    else return false;
                }
                else // for Non-serialProducts
                {
                    _value = true;
                }
            }
            return _value;
        }

        /// <summary>
        /// Checks one serial-number row. The row needs a non-empty FCols.Barcodes string, and
        /// GetBarcodeList must return at least one entry; otherwise the result is false. Only the
        /// first barcode's bin balance is compared, however many barcodes the row lists.
        /// </summary>
        private bool BarcodeValidationCheck(FTransDynamicData rowData, long binId, long editTransId)
        {
            if (!string.IsNullOrEmpty(rowData.GetTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString()).ToString()))// "BarcodeId"
            {
                string barcodeStringList = rowData.GetTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString()).ToString();// "BarcodeId"
                // Split always returns a non-null array with at least one element, so both checks
                // below hold once the string is non-empty.
                string[] barcodeArray = barcodeStringList.Split(',');

                if (barcodeArray != null)
                {
                    if (barcodeArray.Count() > 0)
                    {
                        List<CommonMstData> barcodeList = new FIDevExpHelper().GetBarcodeList(rowData);

                        if (barcodeList.Count > 0)
                        {
                            decimal qty = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString());                       
                        

                            #region Check within Temp_barcode Stock

                            decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcodeList[0].Id, binId);
                            // editQty and totalQty are absolute values, so negative rows are
                            // compared by size. qty keeps its sign for the negative-quantity
                            // cases.
                            decimal editQty = Math.Abs(Convert.ToDecimal(rowData.GetEditTValue(TalleTor.LandevelEnums.FCols.Qty.ToString())));
                            decimal totalQty = Math.Abs(rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()));

                            // A zero balance is accepted only while editing (editTransId above
                            // zero) or when qty is negative. Otherwise the row fails.
                            bool balNewRow = false;
                            if (balQty == 0)
                            {
                                if (editTransId > 0)
                                {
                                    balNewRow = true;
                                }

                                else if (qty < 0) //for sales delete(on save)
                                {
                                    balNewRow = true;
                                }
                                else
                                    balNewRow = false;
                            }

                            else balNewRow = true;

                            if (balNewRow)
                            {
                                // Example: balQty 2, totalQty 5 and editQty 3 give 2 >= 5 - 3, so
                                // the row passes. With editQty 0 it passes only if qty is
                                // negative; otherwise control reaches the final return false.
                                if (balQty >= totalQty - editQty)
                                {
                                    return true;
                                }
                                else if (qty < 0) return true;
                            }
                            else
                            {
                                return false;
                            }
                            #endregion
                        }
                    }
                }
            }
            return false;
        }

        private bool BarcodeValidationCheckForBatch(FTransDynamicData rowData, long binId, long editTransId)
        {
            // Batch rows carry their barcodes as a List<CommonMstData> in column FCols.BarcodesList. Any
            // other value, or null, fails the row.
            if (rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) != null && rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcodeList = rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) as List<CommonMstData>;

                if (barcodeList != null)
                {
                    if (barcodeList.Count > 0)
                    {
                        decimal qty = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString());//ProductQuantity

                        #region Check within Temp_barcode Stock

                        // Applies the same balance rules as BarcodeValidationCheck, with the first
                        // entry of FCols.BarcodesList as the barcode looked up in the bin.
                        decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcodeList[0].Id, binId);
                        decimal editQty = Math.Abs(Convert.ToDecimal(rowData.GetEditTValue(TalleTor.LandevelEnums.FCols.Qty.ToString())));
                        decimal totalQty = Math.Abs(rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()));

                        bool balNewRow = false;
                        if (balQty == 0)
                        {
                            if (editTransId > 0)
                            {
                                balNewRow = true;
                            }
                            else if (qty < 0) //for sales delete(on save)
                            {
                                balNewRow = true;
                            }
                            else
                                balNewRow = false;
                        }

                        else balNewRow = true;

                        if (balNewRow)
                        {
                            if (balQty >= totalQty - editQty)
                            {
                                return true;
                            }
                            else if (qty < 0) return true;
                        }
                        else
                        {
                            // This branch is the only one that warns, and it runs when a zero
                            // balance is not accepted. A balance that is too small for the
                            // quantity returns false after the if, with no message. The row number
                            // shown comes from FCols.RNo.
                            int roundOff = rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.RNo.ToString());//RowIndex
                            // balQty is always 0 in this branch, so the available figure equals
                            // editQty. Example: editQty 0 and totalQty 4 show "Avl Qty:0.00 given
                            // Qty:4.00".
                            new CustomMessageBox(MessageType.WARNING,"Row " + roundOff + ": Avl Qty:" + (balQty + editQty).ToString("0.00") 
                                + " given Qty:" + (totalQty).ToString("0.00")
                                + ". Avl Qty should be greaterthan or equals to given qty.").ShowDialog();
                            return false;
                        }
                        #endregion
                    }
                }
            }
            return false;
        }

        #endregion

        #endregion

        #endregion

        #region BarcodeValidation for Purchase (found or not  => On Cancel And Save)

        /// <summary>
        /// Purchase entry point. Unlike BarcodeValidationProcess, it ignores the DNAQWS flag and
        /// _EditTransId and always checks rows one at a time.
        /// </summary>
        public bool PurchaseBarcodeValidation(FTransFeaturesData configData, long binId)
        {
            #region set BFD Model

            BFD bfd = _fdh.GetBFD(FTabs.BODY.ToString(), configData);

            #endregion

            if (PurchaseBarcodeValidationWhileSave(bfd, binId))
            {
                return true;
            }
            else return false;
        }

        #region BarcodeValidationWhileSave

        /// <summary>
        /// Dispatches rows the same way as BarcodeValidationWhileSave: code 1 goes to
        /// PurchaseBarcodeValidationCheck, 6 or 13 to PurchaseBarcodeValidationCheckForBatch, and
        /// other codes pass. An empty body returns false.
        /// </summary>
        private bool PurchaseBarcodeValidationWhileSave(BFD bfd, long binId)
        {
            bool _value = false;
            List<FTransDynamicData> valuesDataList =
               new FIDevExpHelper().GetBodyDataSource(bfd).ToList<FTransDynamicData>();
            for (int i = 0; i < valuesDataList.Count; i++)
            {
                int isSerialNoProduct = valuesDataList[i].GetIntTValue(TalleTor.LandevelEnums.FCols.IsSerialNoProduct.ToString());

                if (isSerialNoProduct.Equals(1))
                {
                    //For SerialNo
                    if (PurchaseBarcodeValidationCheck(valuesDataList[i]))
                    {
                        _value = true;
                    }
                    else return false;
                }
                else if (isSerialNoProduct.Equals(6) || isSerialNoProduct.Equals(13)) //For BatchWise and Purchase
                {
                    if (PurchaseBarcodeValidationCheckForBatch(valuesDataList[i], binId))
                    {
                        _value = true;
                    }
                    else return false;
                }
                else // for Non-serialProducts
                {
                    _value = true;
                }
            }
            return _value;
        }

        /// <summary>
        /// Purchase serial rows are never compared with stock. An empty FCols.Barcodes string
        /// passes. A non-empty string passes unless FCols.IsUnique is set and the barcode count
        /// differs from the quantity.
        /// </summary>
        private bool PurchaseBarcodeValidationCheck(FTransDynamicData rowData)
        {
            if (!string.IsNullOrEmpty(rowData.GetTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString()).ToString()))//"BarcodeId"
            {
                string barcodeStringList = rowData.GetTValue(TalleTor.LandevelEnums.FCols.Barcodes.ToString()).ToString();//"BarcodeId"
                string[] barcodeArray = barcodeStringList.Split(',');

                if (barcodeArray != null)
                {
                    if (barcodeArray.Count() > 0)
                    {
                        if(rowData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.IsUnique.ToString()))                        
                        {
                            // When the flag in column FCols.IsUnique is set, the number of
                            // comma-separated barcodes must equal the row quantity exactly.
                            // Example: "A,B,C" with quantity 3 passes.
                            if (barcodeArray.Count() == rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()))//ProductQuantity
                            {
                                #region Check within Temp_barcode Stock

                                return true;
                                #endregion
                            }
                            else
                            {
                                // Example: "A,B" with quantity 3 shows this warning and fails.
                                // Split also counts empty pieces, so "A,,B" counts as three
                                // barcodes.
                                new CustomMessageBox(MessageType.WARNING,"Mismatch of Qty and Barcodes.").ShowDialog();
                                return false;
                            }
                        }
                        return true;                      
                    }
                }
            }
            else return true;
            return false;
        }

        /// <summary>
        /// Batch purchase rows pass when FCols.BarcodesList is null or not a
        /// List&lt;CommonMstData&gt;. An empty list shows the mismatch warning and fails the row.
        /// </summary>
        private bool PurchaseBarcodeValidationCheckForBatch(FTransDynamicData rowData, long binId)
        {
            if (rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) != null && rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) is List<CommonMstData>)
            {
                List<CommonMstData> barcodeList = rowData.GetTValue(TalleTor.LandevelEnums.FCols.BarcodesList.ToString()) as List<CommonMstData>;

                if (barcodeList != null)
                {
                    if (barcodeList.Count > 0)
                    {
                        #region Check within Stock and Qty

                        // Unlike the sale checks, editQty and totalQty keep their sign here.
                        decimal balQty = GetBalQtyBarcodeBalQtyByBin(barcodeList[0].Id, binId);
                        decimal editQty = Convert.ToDecimal(rowData.GetEditTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()));
                        decimal totalQty = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString());//ProductQuantity

                        // Example: editQty 10 and balQty 4 require a quantity of at least 6. A
                        // quantity of 5 fails with "Qty should be greater than or equals to 6.00",
                        // and 7 passes.
                        if (totalQty >= editQty - balQty)
                        {
                            #region Set Validation Template
                            return true;
                            #endregion
                        }
                        else
                        {
                            int roundOff = rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.RNo.ToString());//RowIndex
                            new CustomMessageBox(MessageType.WARNING,"Qty should be greater than or equals to " + (editQty - balQty).ToString("0.00")).ShowDialog();
                            return false;
                        }
                        #endregion
                    }
                    else
                    {
                        new CustomMessageBox(MessageType.WARNING,"Mismatch of Qty and Barcodes.").ShowDialog();
                        return false;
                    }
                }
            }
            else return true;

            return false;
        }

        #endregion

        #endregion

        #region Barcode Validation when Barcode Entered Manually

        /// <summary>
        /// Confirms that a typed barcode belongs to barcodeId. An empty barcode returns false, and
        /// a barcode missing from FBarcodeMst returns true. A barcode that is found returns true
        /// only if one of its rows has BarcodeId equal to barcodeId.
        /// </summary>
        public bool BarcodeNameValidation(string barcode, int barcodeId)
        {
            bool returnValue = false;
            if (!string.IsNullOrEmpty(barcode))
            {
                // Single quotes in the text are doubled so the value stays inside the quoted
                // literal.
                string query = " select BarcodeId from dbo.FBarcodeMst where Barcode = '" + barcode.Replace("'", "''") + "'";

                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null && dt.Rows.Count > 0)
                {
                    // Every matching row is scanned, and one equal id is enough to return true.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (dt.Columns.Contains("BarcodeId"))
                        {
                            int barcodeIdValue = Convert.ToInt32(dt.Rows[i]["BarcodeId"]);

                            if (barcodeId == barcodeIdValue)
                                returnValue = true;
                        }
                    }
                }
                else
                    return true;
            }
            return returnValue;
        }
#endregion

        #region BarcodePropetiesFillingProcess
        public void BarcodePropetiesFillingProcessInEdit(string barcode, long binId, string date, FTransDynamicData rowData)
        {
            #region Query
            string[] barcodeIdArray = barcode.Split(',');
            if (barcodeIdArray != null)
            {
                if (barcodeIdArray.Count() > 0)
                {
                    // The first barcode and the date have their quotes doubled before they are
                    // embedded. A null date becomes empty text.
                    string query = " Declare @barcodeId bigint set @barcodeId = (select BarcodeId from dbo.FBarcodeMst where Barcode in ('" + barcodeIdArray[0].Replace("'", "''") + "'))  " + Environment.NewLine +
                    " declare @date nvarchar(250) set @date = '" + (date ?? string.Empty).Replace("'", "''") + "'  " + Environment.NewLine +                    
                    "  Select top(1) BarcodeId as BarcodeId, MRP as MRP, RSP as RSP, RSPDiscRate as RSPDiscRate ,a.PRate as PRate, a.PDiscRate as PDiscRate, a.PDisc as PDisc,  " + Environment.NewLine +
                    "   a.PDiscPerQty as PDiscPerQty,a.PCost as PCost, a.RSPDisc as RSPDisc  " + Environment.NewLine +
                    "   into #tempBRates From dbo.FBRates a    " + Environment.NewLine +
                    "   Where a.BarcodeId IN(@barcodeId)  " + Environment.NewLine +
                    "   And a.EFD <= (@date)  " + Environment.NewLine +
                    "   Order by a.EFD desc  " + Environment.NewLine +
                    "   Select top(1) BarcodeId as BarcodeId, TokenAmt as TokenAmt, TokenRate as TokenRate  " + Environment.NewLine +
                    "   into #tempToken From dbo.FBToken a    " + Environment.NewLine +
                    "   Where a.BarcodeId IN(@barcodeId)  " + Environment.NewLine +
                    "   And a.EFD <= (@date)  " + Environment.NewLine +
                    "   Order by a.EFD desc  " + Environment.NewLine +
                    "   Select top(1) BarcodeId as BarcodeId,WSP as WSP  " + Environment.NewLine +
                    "   into #tempWSP From dbo.FBWSP a    " + Environment.NewLine +
                    "   Where a.BarcodeId IN(@barcodeId)  " + Environment.NewLine +
                    "   And a.EFD <= (@date)  " + Environment.NewLine +
                    "   Order by a.EFD desc  " + Environment.NewLine +
                    "   Select top(1)  *  " + Environment.NewLine +
                    "   into #tempAttribute From dbo.FBAttributes a    " + Environment.NewLine +
                    "   Where a.BarcodeId IN(@barcodeId)  " + Environment.NewLine +
                    "   select br.RSP as RSP, br.RSPDiscRate as RSPDiscRate,br.RSPDisc as RSPDisc,   " + Environment.NewLine +
                    "   br.PRate as PRate,br.PDiscRate as PDiscRate, br.PDisc as PDisc,br.PDiscPerQty as PDiscPerQty,br.PCost as PCost,   " + Environment.NewLine +
                    "   br.MRP as MRP,--bt.TokenAmt as TokenAmt, bt.TokenRate as TokenRate," + Environment.NewLine +
                    "   bw.WSP as WSP,ba.BrandId as BrandId,ba.CategoryId as CategoryId,ba.SubCategoryId as SubCategoryId,ba.TypeId as TypeId,   " + Environment.NewLine +
                    "   ba.ColourId as ColourId,ba.SizeId as SizeId,ba.PartNo as PartNo,ba.StyleNo as StyleNo, ba.DesignNo as DesignNo  " + Environment.NewLine +
                    "   from #tempAttribute ba   " + Environment.NewLine +
                    "   join #tempBRates br on ba.BarcodeId = br.BarcodeId   " + Environment.NewLine +
                    "   --join #tempToken bt on bt.BarcodeId = br.BarcodeId   " + Environment.NewLine +
                    "   left join #tempWSP bw on ba.BarcodeId = bw.BarcodeId    " + Environment.NewLine +
                    "   where ba.BarcodeId = @barcodeId  " + Environment.NewLine +
                    "   drop table #tempAttribute,#tempBRates,#tempToken,#tempWSP";
                    #endregion


                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                    // Each temp table keeps at most one row, so the result has at most one row and
                    // the outer loop runs at most once.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            DataColumn column = dt.Columns[j];

                            // Only column names already present as keys in _MyDict are assigned,
                            // so columns the grid row lacks are dropped.
                            if (rowData._MyDict.ContainsKey(column.ColumnName))
                                rowData.AssignKeyValue(column.ColumnName, dt.Rows[i][column]);
                        }

                    }

                }
            }
        }
        #endregion

        #region cals
        #region Margincals
        /// <summary>
        /// Gives the markup of mrp over prate as a percentage of prate. Example: prate 80 and mrp
        /// 100 give (100 - 80) / 80 × 100 = 25. If either argument is zero or less, the result is
        /// 0.
        /// </summary>
        public decimal MRPMarginCalculation(decimal prate, decimal mrp)
        {
            
            if(mrp > decimal.Zero && prate > decimal.Zero)
            {
                return ((mrp - prate) / prate) * 100;
            }

            return decimal.Zero;
        }

        /// <summary>
        /// Inverse of MRPMarginCalculation. Example: prate 80 with margin 25 gives 80 + 80 × 25 /
        /// 100 = 100. A margin or prate of zero or less returns 0.
        /// </summary>
        public decimal MRPCalculationByMargin(decimal mrpMargin, decimal prate)
        {
            if(mrpMargin > decimal.Zero && prate > decimal.Zero)
            {
                return (prate + ((prate * mrpMargin) / 100));
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Uses the same markup formula for RSP. Example: prate 50 and rsp 60 give 20.
        /// </summary>
        public decimal RSPMarginCalculation(decimal prate, decimal rsp)
        {
            if(rsp > decimal.Zero && prate > decimal.Zero)
            {
                return ((rsp - prate) / prate) * 100; 
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Inverse of RSPMarginCalculation. Example: prate 50 with margin 20 gives 60, and a
        /// non-positive input returns 0.
        /// </summary>
        public decimal RSPCalculationByMargin(decimal rspMargin, decimal prate)
        {
            if (rspMargin > decimal.Zero && prate > decimal.Zero)
            {
                return (prate + ((prate * rspMargin) / 100));
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Uses the same markup formula for WSP. Example: prate 40 and wsp 44 give 10.
        /// </summary>
        public decimal WSPMarginCalculation(decimal prate, decimal wsp)
        {
            if (wsp > decimal.Zero && prate > decimal.Zero)
            {
                return ((wsp - prate) / prate) * 100;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Takes prate first, unlike MRPCalculationByMargin and RSPCalculationByMargin. Example:
        /// prate 40 with margin 10 gives 44.
        /// </summary>
        public decimal WSPCalculationByMargin(decimal prate, decimal wspMargin)
        {
            if(wspMargin >decimal.Zero && prate > decimal.Zero)
            {
                return (prate + ((prate * wspMargin) /100));
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Gives the discount as a percentage of value. Example: disc 15 and value 60 give 25. The
        /// result is 0 when either input is zero or less or when disc exceeds value, so a returned
        /// rate is never above 100.
        /// </summary>
        public decimal RSPDiscRateCalculation(decimal disc, decimal value)
        {
            if (value > decimal.Zero && disc > decimal.Zero && value >= disc)
            {
                return ((disc / value) * 100);
            }
            return decimal.Zero;        
        }

        /// <summary>
        /// Turns a discount rate into an amount. Example: rsp 200 at rate 10 gives 20. A discount
        /// equal to or above rsp, such as rate 100 or more, returns 0, and so does an rsp of zero
        /// or less.
        /// </summary>
        public decimal RSPDiscCalculation(decimal rsp, decimal rspDiscRate)
        {
            if(rsp > decimal.Zero)
            {
                decimal disc = ((rspDiscRate * rsp) / 100); 
                if (disc < rsp) return disc;
            }

            return decimal.Zero;
        }
        #endregion


        #region deleteEventCheck
        /// <summary>
        /// Decides whether a grid row may be removed, using the same FCols.IsSerialNoProduct codes
        /// as the save checks. Code 1 sums the stock of all its serial barcodes, 6 or 13 checks the
        /// first batch barcode, and any other code allows the delete.
        /// </summary>
        public bool CheckBarcodesExecutedWhileDeleteRow(FTransDynamicData rowData)
        {
            bool _value = false;
            int isSerialNoProduct = rowData.GetIntTValue(TalleTor.LandevelEnums.FCols.IsSerialNoProduct.ToString());// isSerialNoProduct

            if (isSerialNoProduct.Equals(1))
            {
                //For SerialNo
                _value = SerialNoBarcodeCheckProcess(rowData);

            }
            else if (isSerialNoProduct.Equals(6) || isSerialNoProduct.Equals(13)) //For BatchWise and Purchase
            {
                _value = BatchBarcodeCheckProcessWhileDelete(rowData);
            }
            else // for Non-serialProducts
            {
                _value = true;
            }
            return _value;
        }

        /// <summary>
        /// Looks up the first batch barcode in FBarcodeWiseBin with no bin filter and compares the
        /// first returned Qty with the row quantity. A row with no barcodes may be deleted. A null
        /// table leaves the result false, and an empty result or a smaller balance also refuses the
        /// delete.
        /// </summary>
        private bool BatchBarcodeCheckProcessWhileDelete(FTransDynamicData rowData)
        {
            bool _value = false;

            List<CommonMstData> barcodesList = new FIDevExpHelper().GetBarcodeList(rowData); // "BarcodeId"

            if (barcodesList.Count > 0)
            {
                
                #region Query

                string query = " select Qty as Qty from dbo." + FTables.FBarcodeWiseBin.ToString() + " a " +
                            " Where a.BarcodeId IN(" + barcodesList[0].Id + ")";

                #endregion

                DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                if (dt != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        // Example: a balance of 5 allows a row quantity of 5, and a quantity of 6
                        // refuses the delete.
                        decimal productQty = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString()); // ProductQuantity

                        decimal balQty = Convert.ToDecimal(dt.Rows[0]["Qty"]);

                        if (balQty >= productQty) _value = true;
                        else
                        {
                            return false;
                        }
                    }

                    else
                    {
                        return false;
                    }
                }
            }
            else _value = true;
            return _value;
        }

        private bool SerialNoBarcodeCheckProcess(FTransDynamicData rowData)
        {
            bool _value = false;

            List<CommonMstData> barcodesList = new FIDevExpHelper().GetBarcodeList(rowData); // "BarcodeId"

            if (barcodesList.Count > 0)
            {
                // Every serial barcode must have a stock row, and their balances together must
                // cover the row quantity. A missing stock row refuses the delete.
                decimal totalBalQty = decimal.Zero;
                for (int k = 0; k < barcodesList.Count; k++)
                {
                    #region Query

                    // No bin filter is applied, so the first row found for the barcode is used,
                    // whatever its bin.
                    string query = " select Qty as Qty from dbo." + FTables.FBarcodeWiseBin.ToString() + " a " +
                                   " Where a.BarcodeId IN(" + barcodesList[k].Id + ")";

                    #endregion

                    DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(query);

                    if (dt != null && dt.Rows.Count > 0)
                    {
                        decimal balQty = Convert.ToDecimal(dt.Rows[0]["Qty"]);
                        totalBalQty += balQty;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Example: three barcodes with balances 1, 1 and 0 total 2, so a row quantity of 3
                // refuses the delete. A row with no barcodes is allowed.
                decimal productQty = rowData.GetDecimalTValue(FCols.Qty.ToString()); // ProductQuantity
                if (totalBalQty >= productQty) _value = true;
                else
                {
                    return false;
                }
            }
            else _value = true;
            return _value;
        }

        #endregion

        #region Margin calculation

        /// <summary>
        /// Recomputes the MRP and RSP margins, and the WSP margin when LoginUserOptions.EnableWSP
        /// is set, from the row's SMColsNames.PCost. It writes them to the margin columns. A cost
        /// of zero or less writes margins of 0, because the helpers return 0 for it.
        /// </summary>
        public void CalculateMargings(FTransDynamicData rowData)
        {
            decimal pCost = rowData.GetDecimalTValue(SMColsNames.PCost.ToString());


            decimal mrpMargin = MRPMarginCalculation(pCost, rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.MRP.ToString())); // MRP

            rowData.AssignKeyValue(SMColsNames.MRPMargin.ToString(), mrpMargin);

            decimal rspMargin = RSPMarginCalculation(pCost, rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.RSP.ToString())); // RSP

            rowData.AssignKeyValue(SMColsNames.RSPMargin.ToString(), rspMargin);

            if (LoginUserOptions.EnableWSP)
            {
                decimal wspMargin = WSPMarginCalculation(pCost, rowData.GetDecimalTValue(SMColsNames.WSP.ToString()));

                rowData.AssignKeyValue(SMColsNames.WSPMargin.ToString(), wspMargin);
            }
        }

        #endregion

        #region amount calculation

        /// <summary>
        /// Reverse of CalculateMargings. MRP, RSP and WSP are overwritten only when their margin is
        /// above zero, so a zero margin leaves the typed price as it is. WSP is recomputed here
        /// whether or not LoginUserOptions.EnableWSP is set.
        /// </summary>
        public void CalculateAmountsByMargins(FTransDynamicData rowData)
        {
            decimal pCost = rowData.GetDecimalTValue(SMColsNames.PCost.ToString());

            decimal mrpMargin = rowData.GetDecimalTValue(SMColsNames.MRPMargin.ToString());

            if (mrpMargin > decimal.Zero)
            {
                decimal mrp = MRPCalculationByMargin(mrpMargin, pCost);
                rowData.AssignKeyValue(TalleTor.LandevelEnums.FCols.MRP.ToString(), mrp);
            }
            decimal rspMargin = rowData.GetDecimalTValue(SMColsNames.RSPMargin.ToString());

            if (rspMargin > decimal.Zero)
            {
                decimal rsp = RSPCalculationByMargin(rspMargin, pCost);
                rowData.AssignKeyValue(TalleTor.LandevelEnums.FCols.RSP.ToString(), rsp);
            }

            // RSPDisc is always rewritten, and after RSP, so it uses the newly computed price.
            // Example: RSP 200 with RSPDiscRate 10 stores 20.
            decimal disc = RSPDiscCalculation(rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.RSP.ToString()), rowData.GetDecimalTValue(SMColsNames.RSPDiscRate.ToString()));
            rowData.AssignKeyValue(SMColsNames.RSPDisc.ToString(), disc);

            decimal wspMargin = rowData.GetDecimalTValue(SMColsNames.WSPMargin.ToString());

            if (wspMargin > decimal.Zero)
            {
                decimal wsp = WSPCalculationByMargin(pCost, wspMargin);
                rowData.AssignKeyValue(SMColsNames.WSP.ToString(), wsp);
            }
                
        }
        #endregion


        /// <summary>
        /// Spreads the purchase discount over the quantity. Example: pDisc 30 and qty 6 store 5. If
        /// either value is zero or less, 0 is stored.
        /// </summary>
        public void CalculatePDiscPerQty(FTransDynamicData rowData, decimal qty, decimal pDisc)
        {
            if (pDisc>decimal.Zero && qty>decimal.Zero) 
                rowData.AssignKeyValue(SMColsNames.PDiscPerQty.ToString(), pDisc/qty);
            else rowData.AssignKeyValue(SMColsNames.PDiscPerQty.ToString(), decimal.Zero);
        }

        /// <summary>
        /// Stores SMColsNames.PCost for the row. In the inclusive case, AV 500 and Qty 4 give 125.
        /// Otherwise the cost is prate minus pDiscPerQty with no floor at zero; for example, 100 -
        /// 5 gives 95.
        /// </summary>
        public void CalculatePCost(FTransDynamicData rowData, decimal prate, decimal pDiscPerQty, FTransFeaturesData configData)
        {
            // When header flag FCols.Inclusive is set, the cost per unit is column FCols.AV divided by
            // quantity. A zero quantity stores a cost of 0.
            if(configData._headerData.GetBooleanTValue(TalleTor.LandevelEnums.FCols.Inclusive.ToString()))
            {
                decimal discount = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.AV.ToString());
                decimal qty = rowData.GetDecimalTValue(TalleTor.LandevelEnums.FCols.Qty.ToString());

                rowData.AssignKeyValue(SMColsNames.PCost.ToString(), qty != decimal.Zero ? discount/qty : decimal.Zero);
            } 

            else rowData.AssignKeyValue(SMColsNames.PCost.ToString(), prate - pDiscPerQty);
        }

        /// <summary>
        /// Gives the net selling price after discount, floored at zero. Example: 200 - 20 gives
        /// 180, and 20 - 30 gives 0.
        /// </summary>
        public decimal CalculateNetRSP(decimal rsp, decimal rspDisc)
        {
            decimal value = rsp - rspDisc;
            if (value > decimal.Zero) return value;
            else return decimal.Zero;
        }
        #endregion
    }
}
