/*
 * Builds the SQL text that records inward stock for a transaction's grid rows, and checks that
 * serial-numbered rows carry the right number of barcodes.
 * GetBarcodeMstAndCurrentStockQueryPreparation reads the highest stored BarcodeId once, walks the
 * body rows, and looks up each comma-separated barcode with BarcodeExists. It joins barcode master
 * inserts and stock ledger inserts into one script that it returns without running. New ids come
 * from incrementing that maximum locally, so they stay unique only if nothing else inserts into
 * the barcode master before the script runs. AddNewRow and BarcodeValidationWhileSave apply the
 * barcode count checks, and FusilBaseInterface answers every IMenuItem callback with 0.
 */
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Text;

namespace ZendaVan.BriroRen.Views
{
    public struct FusilBarcodeHelper
    {
        /// <summary>
        /// Matches barcode master rows whose Barcode text equals productId written as a number, so
        /// 512 matches '512', and returns that row's BarcodeId and Barcode. The loop returns inside
        /// its first pass, so when several rows match only the first is used. With no match, or a
        /// null table, an empty CommonMstData comes back.
        /// </summary>
        public CommonMstData GetBarcodeOFNormalProduct(long productId)
        {
            string query = " Select * from dbo." + FTables.FBarcodeMst.ToString() + " a where Barcode = '" + productId.ToString() + "'";
            System.Data.DataTable retDT = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
            if (retDT != null && retDT.Rows.Count > 0)
            {
                for (int i = 0; i < retDT.Rows.Count; i++)
                {
                    CommonMstData commonData = new CommonMstData();
                    // The direct casts need BarcodeId to come back as a bigint and Barcode as a
                    // non-null string; any other type, including DBNull, throws
                    // InvalidCastException.
                    commonData.Id = (long)retDT.Rows[i][FTableColumns.BarcodeId.ToString()];
                    commonData.Name = (string)retDT.Rows[i][FTableColumns.Barcode.ToString()];
                    return commonData;
                }
            }
            return new CommonMstData();
        }

       

        #region Save Barcodes and Stock Ledger

        /// <summary>
        /// Returns one script of insert statements for transaction transId and executes nothing, so
        /// the caller must run it. Rows whose IsNonInventory is not 0 are skipped. Serial-numbered
        /// rows (IsSerialNoProduct 1 or 4) get one ledger line of quantity 1 per barcode, plus a
        /// master insert for each barcode not yet stored. Every other row gets a single ledger line
        /// carrying its Qty.
        /// </summary>
        public string GetBarcodeMstAndCurrentStockQueryPreparation(TransBodyFeaturesData bfd, TalleTor.DataModel.TransDynamicData headerData, long transId)
        {
            StringBuilder sb = new StringBuilder();

            // This is read once for the whole pass. With a stored maximum of 120, the first two
            // new barcodes get 121 and 122; on an empty table the query's default of 100 makes the
            // first new id 101.
            int MaxBarcodeId = GetMaxBarcodeMstId();
            int count = 0;

            // Unless DontRequiredDefaultRow is 1, the grid's last row is treated as the blank
            // entry row and left out, so 4 source rows give a count of 3.
            if (bfd.DontRequiredDefaultRow == 1)
                count = bfd.dgBody._bodyDataSource.Count();
            else
                count = bfd.dgBody._bodyDataSource.Count() - 1;

            for (int j = 0; j < count; j++)
            {
                // rNo is the 1-based grid row position, and it is written as PRNo on every ledger
                // line for that row.
                int rNo = j + 1;
                if (bfd.dgBody._bodyDataSource[j].GetIntResultOfMember(FColumnNames.IsNonInventory.ToString()).Equals(0))
                {
                    if (bfd.dgBody._bodyDataSource[j].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[j].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                    {
                        string barcodes = bfd.dgBody._bodyDataSource[j].GetStringResultOfMember(FColumnNames.Barcodes.ToString());
                        // A serial-numbered row with empty Barcodes writes nothing at all, not
                        // even a ledger line.
                        if (!string.IsNullOrEmpty(barcodes))
                        {
                            // Entries are trimmed here, so " A1" and "A1" are the same barcode
                            // on insert, matching the lookup below, which trims before
                            // comparing.
                            string[] barcodeArray = barcodes.Split(',').Select(b => b.Trim()).ToArray();
                            string strBarcodeMstList = string.Empty;
                            string strStockLedgerList = string.Empty;
                            string transDate = headerData.GetDateTimeResultOfMember(FColumnNames.Date.ToString()).ToString("yyyy-MM-dd");

                            long productId = bfd.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember("Product").Id;
                            long storageBinId = headerData.GetCommonMstDataResultOfMember("StorageBin").Id;

                            for (int k = 0; k < barcodeArray.Count(); k++)
                            {
                                // prNo is the 1-based position of the barcode within the row and
                                // becomes the ledger RNo, so 'A1,B2' in grid row 3 gives lines
                                // (RNo 1, PRNo 3) and (RNo 2, PRNo 3).
                                int prNo = k + 1;
                                // A result of 0 means the barcode is not stored yet. Inserts built
                                // earlier in this pass have not run, so a barcode repeated in the
                                // same list or in an earlier row is still unstored here, and each
                                // occurrence takes its own new id.
                                int stringBarcodeId = BarcodeExists(barcodeArray[k]);
                                if (stringBarcodeId == 0)
                                {
                                    // The pre-increment runs inside this call, before slValues
                                    // reads MaxBarcodeId, so the ledger line below carries the id
                                    // just assigned.
                                    strBarcodeMstList += InsertFusilBarcodeMst(++MaxBarcodeId, barcodeArray[k], productId); //For Barcode Query Preparation
                                    FStockLedgerColumns slValues = new FStockLedgerColumns(FStockLedgerType.Inwards)
                                    {
                                        TransId = transId,
                                        RNo = prNo,
                                        PRNo = rNo,
                                        BarcodeId = MaxBarcodeId,
                                        InputQty = 1,
                                    };
                                    strStockLedgerList += InsertFStockLedger(slValues);  //For Stock Ledger Query preparation
                                }
                                else
                                {
                                    FStockLedgerColumns slValues = new FStockLedgerColumns(FStockLedgerType.Inwards)
                                    {
                                        TransId = transId,
                                        RNo = prNo,
                                        PRNo = rNo,
                                        BarcodeId = stringBarcodeId,
                                        InputQty = 1,
                                    };
                                    strStockLedgerList += InsertFStockLedger(slValues);
                                }
                            }

                            // A row's master inserts are appended before its ledger lines, so a
                            // new barcode row exists before any ledger line in the same script
                            // refers to its id.
                            if (!string.IsNullOrEmpty(strBarcodeMstList)) //Barcode query
                            {
                                sb.AppendLine(strBarcodeMstList);
                            }

                            if (!string.IsNullOrEmpty(strStockLedgerList)) //SL Query
                            {
                                sb.AppendLine(strStockLedgerList);
                            }
                        }
                    }
                    else //SL for other type products
                    {
                        // Rows that are not serial-numbered become one ledger line with RNo 1 and
                        // InputQty taken from Qty, which may be fractional. The product id fills
                        // the BarcodeId column.
                        long storageBinId = headerData.GetCommonMstDataResultOfMember("StorageBin").Id;
                        long productId = bfd.dgBody._bodyDataSource[j].GetCommonMstDataResultOfMember("Product").Id;

                        //StockLedger
                        FStockLedgerColumns slValues = new FStockLedgerColumns(FStockLedgerType.Inwards)
                        {
                            TransId = transId,
                            RNo = 1,
                            PRNo = rNo,
                            BarcodeId = productId,  //For other product barcode id will not there, so map with product id
                            InputQty = bfd.dgBody._bodyDataSource[j].GetDecimalResultOfMember("Qty")
                        };
                        sb.AppendLine(InsertFStockLedger(slValues));
                    }
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Single quotes in the barcode are doubled so the text stays one SQL string literal, and a
        /// null barcode becomes an empty string.
        /// </summary>
        private string InsertFusilBarcodeMst(long barcodeId, string barcode, long productId)
        {
            return ("Insert into dbo." + FTables.FBarcodeMst.ToString() + " (" + FTableColumns.BarcodeId.ToString() + "," + FTableColumns.Barcode.ToString() + "," + FTableColumns.ProductId.ToString() + ") values (" + barcodeId.ToString() + ",'" + (barcode ?? string.Empty).Replace("'", "''") + "'," + productId.ToString() + " )");
        }

        /// <summary>
        /// Writes every FStockLedgerColumns value, including OutputQty and TabId, which the callers
        /// here leave at whatever the FStockLedgerColumns constructor sets. All values go in
        /// unquoted through ToString, so each one is written as a numeric literal.
        /// </summary>
        public string InsertFStockLedger(FStockLedgerColumns slValues)
        {
            string strQuery = ("Insert into dbo." + FTables.FStockLedger.ToString() +
                " (" + FTableColumns.TransId.ToString() + "," + FTableColumns.RNo.ToString() + "," + FTableColumns.PRNo.ToString() + "," +
                FTableColumns.BarcodeId.ToString() + "," + FTableColumns.InputQty.ToString() + "," + FTableColumns.OutputQty.ToString() + "," +
                FTableColumns.TabId.ToString() + ") values( " + slValues.TransId.ToString() + "," + slValues.RNo.ToString() + " ," + slValues.PRNo.ToString() + "," +
                slValues.BarcodeId.ToString() + ", " + slValues.InputQty.ToString() + ", " +
                slValues.OutputQty.ToString() + ", " + slValues.TabId.ToString() + ")");
            return strQuery;
        }

        /// <summary>
        /// Trims and quote-doubles the barcode before the lookup. It returns the stored BarcodeId,
        /// or 0 when no row matches or the result does not parse as an int; a null barcode throws
        /// NullReferenceException at Trim.
        /// </summary>
        public int BarcodeExists(string barcode)
        {
            int retVal = 0;
            string strQuery = " select BarcodeId as BarcodeId from dbo." + FTables.FBarcodeMst.ToString() + " Where Barcode ='" + barcode.Trim().Replace("'", "''") + "' ";

            string result = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(strQuery);
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out retVal);
            }

            return retVal;
        }

        /// <summary>
        /// ISNULL turns the MAX of an empty table into 100. A result that does not parse as an int
        /// leaves 0, so new ids would then start at 1.
        /// </summary>
        public int GetMaxBarcodeMstId()
        {
            int retVal = 0;
            string strQuery = "select ISNULL(Max(BarcodeId),100) from dbo." + FTables.FBarcodeMst.ToString();

            string result = new TalleTor.Helpers.GetDataBaseResultHelper().GetResultFromDB(strQuery);
            if (!string.IsNullOrEmpty(result))
            {
                int.TryParse(result, out retVal);
            }

            return retVal;
        }
        #endregion


        #region Barcode Validation

        /// <summary>
        /// Checks every grid row, including a trailing blank row, and treats IsSerialNoProduct 1
        /// and 4 alike using the plain Barcodes count. It returns false at the first failing serial
        /// row and true if all rows pass. An empty grid gives false, because retVal starts false.
        /// </summary>
        public bool AddNewRow(TransBodyFeaturesData bfd)
        {
            bool retVal = false;
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1) || bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        retVal = true;
                    }
                    else
                        return false;
                }
                else
                    retVal = true;
            }
            return retVal;
        }


        /// <summary>
        /// Walks only the GetRowsCountOfBody rows, and checks IsSerialNoProduct 4 rows against
        /// BarcodesList instead of the Barcodes text. It returns false at the first failure, and
        /// also false when there are no rows.
        /// </summary>
        public bool BarcodeValidationWhileSave(TransBodyFeaturesData bfd)
        {
            bool retVal = false;
            int rowCount = new TransHelpers().GetRowsCountOfBody(bfd);
            for (int i = 0; i < rowCount; i++)
            {
                if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(1))
                {
                    if (BarcodeValidationCheck(bfd.dgBody._bodyDataSource[i]))
                    {
                        retVal = true;
                    }
                    else
                        return false;
                }
                else if (bfd.dgBody._bodyDataSource[i].GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(4))
                {
                    if (BarcodeValidationCheckForComposite(bfd.dgBody._bodyDataSource[i]))
                    {
                        retVal = true;
                    }
                    else
                        return false;
                }
                else
                    retVal = true;
            }
            return retVal;
        }

        /// <summary>
        /// Passes when the number of comma-split entries equals Qty: 'A1,B2,C3' with Qty 3 passes,
        /// while a Qty of 2.5 can never pass. Entries are not trimmed or deduplicated here, so
        /// 'A1,,A1' counts as 3.
        /// </summary>
        private bool BarcodeValidationCheck(TalleTor.DataModel.TransDynamicData rowData)
        {
            if (!string.IsNullOrEmpty(rowData.GetStringResultOfMember(FColumnNames.Barcodes.ToString())))
            {
                string[] array = rowData.GetStringResultOfMember(FColumnNames.Barcodes.ToString()).Split(',');
                if (array != null && array.Count() > 0)
                {
                    if ((decimal)array.Count() == rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString()))
                    {
                        return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// BarcodesList must hold a List&lt;CommonMstData&gt; with two entries per unit, so Qty 3
        /// needs exactly 6 entries. A null value or any other object type fails.
        /// </summary>
        private bool BarcodeValidationCheckForComposite(TalleTor.DataModel.TransDynamicData rowData)
        {
            if (rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString())!=null && rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) is System.Collections.Generic.List<CommonMstData>)
            {
                System.Collections.Generic.List<CommonMstData> barcodeList = rowData.GetObjectResultOfMember(FColumnNames.BarcodesList.ToString()) as System.Collections.Generic.List<CommonMstData>;
                if(barcodeList!=null)
                {
                    if ((decimal)barcodeList.Count() == rowData.GetDecimalResultOfMember(FColumnNames.Qty.ToString())*2)
                    {
                        return true;
                    }
                }                
            }
            return false;
        }        
        #endregion        
    }

    /// <summary>
    /// Implements IMenuItem with every handler doing nothing but returning 0.
    /// </summary>
    public class FusilBaseInterface : IMenuItem
    {
        public int MenuItemClickEvent(object sender)
        {
            return 0;
        }

        public int DatePickerSelectedDateChanged(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int LostKeyboardFocus(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxLoadedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ComboBoxSelectionChangedProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int ButtonProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int CheckBoxProcess(object sender, TalleTor.DataModel.TransColumnPropertiesData columnData)
        {
            return 0;
        }

        public int DataGridRowEditEnding(GarlaRex.ControlFactory.TransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, TransBodyFeaturesData bfd)
        {
            return 0;
        }
    }
}
