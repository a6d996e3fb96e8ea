/*
 * Loads a saved transaction back into the transaction screen so it can be viewed.
 * ViewTransactionProcess asks for a voucher series and number, and ViewMechanism resolves them to
 * a TransId. ViewMechanism then fills the header, the Button-linked sub-screens, every body grid
 * and the extra view queries, in that order. All results are written into state shared through
 * TransFeaturesData: the header's _headerData dictionary and each body's dgBody._bodyDataSource.
 * Order matters because body rows read the Inclusive flag from header data, so the header must be
 * filled before any body.
 */
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using LandevelYesNo = TalleTor.FusilEnums.YesNo;

namespace ZendaVan.BriroRen.TransHelper
{
    /// <summary>
    /// Has no fields, so nothing carries over between calls. Every method creates the helper
    /// objects it needs, and all results go into the TransFeaturesData passed in.
    /// </summary>
    public struct TransViewProcess
    {
        /// <summary>
        /// Shows the voucher dialog modally and returns the TransId it resolves to. When the lookup
        /// fails, the method shows a message and calls itself again, so the user is re-prompted
        /// until a valid voucher is entered or the dialog is cancelled. Cancelling goes through
        /// NewMenuCallingWhenRefreshTransaction and returns 0.
        /// </summary>
        public long ViewTransactionProcess(LandevelMenuItemData fmData, TransFeaturesData configData)
        {
            var viewTransWin = new V2ViewTransWindow(fmData, "View Transaction");
            // Focus is set before ShowDialog, which blocks, so the voucher number box is ready for
            // typing as soon as the dialog opens.
            viewTransWin.txtVoucherNo.Focus();
            viewTransWin.cwin.ShowDialog();
            if (viewTransWin.cwin.OKClicked)
            {
                // When ViewMechanism finds the voucher, it has already filled the screen by the
                // time it returns. A result of 0 or less means nothing was loaded.
                var transId = ViewMechanism(viewTransWin.VoucherSeries, viewTransWin.VoucherNo, fmData.MenuItemId, configData);
                if (transId > 0)
                {
                    var vsHelper = new VSDisplayHelper(fmData);
                    string voucherSeriesDisp = vsHelper.GetVoucherSeriesNoWithCharacter(viewTransWin.VoucherSeries, viewTransWin.VoucherNo);
                    // The voucher series display is refreshed only after the data is loaded. It
                    // uses the series-plus-number text built by GetVoucherSeriesNoWithCharacter.
                    vsHelper.VoucherSeriesDisplay(voucherSeriesDisp, (int)LandevelDefaultWindowTypes.TransViewWindow);
                    // The session flag is set only on this successful path, never on the cancel or
                    // retry paths.
                    LoginUserSession._viewTransactionClicked = true;
                    return transId;
                }
                else
                {
                    new CustomMessageBox(MessageType.Information, "Please enter valid Voucher No.").ShowDialog();
                    // The value of the retried call becomes this call's result, so a TransId found
                    // on a later attempt is passed back up through every earlier call.
                    return ViewTransactionProcess(fmData, configData);
                }
            }
            else
            {
                var th = new TransHelpers();
                th.NewMenuCallingWhenRefreshTransaction(fmData);
            }
            return 0;
        }

        /// <summary>
        /// Runs each extra view query for the transaction and hands the result table to
        /// FillingOfGivenValues under the entry's TabName. Placeholders in a query are written as a
        /// name wrapped in "@@#" markers. TransId is replaced with the transId argument. Any other
        /// name is looked up among the header columns by ColumnName and replaced with the value
        /// from header data. A name that matches no column is replaced with an empty string.
        /// Entries with a null or empty Query are skipped.
        /// </summary>
        public void LandevelTransExtViewProcess(TransFeaturesData configData, int menuItemId, long transId, LandevelTransExtViewData[] extViewList)
        {
            if (extViewList != null && extViewList.Count() > 0)
            {
                for (int i = 0; i < extViewList.Count(); i++)
                {
                    if (!String.IsNullOrEmpty(extViewList[i].Query))
                    {
                        string query = extViewList[i].Query;
                        // Splitting on the marker produces both SQL text fragments and placeholder
                        // names. Example: "select * from T where Id = @@#TransId@@#" splits into
                        // "select * from T where Id = ", "TransId" and "".
                        string[] arr = Regex.Split(query, "@@#");
                        if (arr != null && arr.Count() > 0)
                        {
                            var headerList = configData.TransHeaderColsList.SelectMany(x => x.headerColsList);
                            var colNames = headerList.ToArray();
                            foreach (var item in arr)
                            {
                                // A segment is treated as a placeholder only if it appears wrapped
                                // in markers in the current query, so plain SQL fragments fail
                                // this test. Replace swaps every occurrence at once, so a name
                                // that repeats is matched on its first pass and skipped on later
                                // ones. Tracing the example with transId 42 gives "select * from T
                                // where Id = 42".
                                if (query.Contains("@@#" + item + "@@#"))
                                {
                                    var value = string.Empty;
                                    if (item.Equals(FColumnNames.TransId.ToString()))
                                    {
                                        value = transId.ToString();
                                    }
                                    else
                                    {
                                        // Only the first header column with a matching ColumnName
                                        // is used. Its DataType decides how GetValueByType turns
                                        // the value in _headerData into query text.
                                        var arrCol = colNames.Where(x => x.ColumnName.Equals(item)).ToArray();
                                        if (arrCol != null && arrCol.Count() > 0)
                                        {
                                            var obj = new OtherFunHelper();
                                            value = obj.GetValueByType(arrCol[0].DataType, arrCol[0].ColumnName, configData._headerData);
                                        }
                                    }

                                    // Trim runs after every replacement, so an empty value at the
                                    // end of the query leaves no trailing whitespace.
                                    query = query.Replace("@@#" + item + "@@#", value).Trim();
                                }
                            }
                        }

                        // The query runs even when it contains no placeholders. Filling happens
                        // only when a table comes back.
                        var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
                        if (dt != null)
                        {
                            var customFill = new LandevelCustomFillingHelper();
                            customFill.FillingOfGivenValues(extViewList[i].TabName, configData, dt);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the voucher to a TransId and, only when the TransId is positive, rebuilds the
        /// whole screen from the database. The steps run in order: header, Button sub-screens, each
        /// body grid, then the extra views. The TransId is returned either way, so a value of 0 or
        /// less means configData was not touched.
        /// </summary>
        internal long ViewMechanism(string viewVoucherSeries, int viewVoucherNo, int menuItemId, TransFeaturesData configData)
        {
            var th = new TransHelpers(0);
            var transId = th.VoucherTransIdGetting(viewVoucherSeries, viewVoucherNo, menuItemId);
            if (transId > 0)
            {
                var gsph = new TransViewHelper();
                // The extra view list is loaded once for the menu item. It is reused both by the
                // Button sub-screens and by the main screen at the end.
                var extViewList = gsph.GetLandevelTransExtViewData(menuItemId);
                var headerTablesList = th.GetHeaderTablesList(null, configData);
                // The header must come first. BodyFinancialCalculation reads the Inclusive flag
                // from _headerData, and ButtonsFillingProcess passes that same header to its own
                // body rows.
                GetHeaderDataAndFillValues(transId, headerTablesList, configData);
                ButtonsFillingProcess(transId, configData, th, extViewList);
                for (int i = 0; i < configData.TransBodyColsList.Count(); i++)
                {
                    var bodyTablesList = th.GetBodyTables(null, configData.TransBodyColsList[i]);
                    // Clearing the grid first keeps rows from a previously viewed transaction from
                    // mixing with the new ones.
                    configData.TransBodyColsList[i].dgBody._bodyDataSource.Clear();
                    BodyValuesFillingProcess(bodyTablesList, transId, configData.TransBodyColsList[i], configData._headerData, 0);
                    if (configData.TransBodyColsList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        // A blank entry row is added after the loaded rows only when rows were
                        // loaded and DontRequiredDefaultRow is No. A grid left empty gets no blank
                        // row here.
                        if (configData.TransBodyColsList[i].DontRequiredDefaultRow == (int)LandevelYesNo.No)
                        {
                            configData.TransBodyColsList[i].dgBody._bodyDataSource.Add(new TransDynamicData(configData.TransBodyColsList[i].dgBody._bodyDict));
                        }
                    }
                    // Summary data is recomputed after the grid is complete, including any blank
                    // row.
                    th.UpdateSummaryData(configData.TransBodyColsList[i]);
                }
                LandevelTransExtViewProcess(configData, menuItemId, transId, extViewList);
            }
            return transId;
        }

        #region Header 
        /// <summary>
        /// Reads each header table by TransId and fills header data from the first row only. Each
        /// DataTable column is matched to a header column definition by TableColumnName, not
        /// ColumnName. Only the first match is used, and columns with no match are ignored. A null
        /// table list or a table with no rows leaves the header unchanged.
        /// </summary>
        private void GetHeaderDataAndFillValues(long transId, string[] headerTablesList, TransFeaturesData configData)
        {
            if (headerTablesList != null)
            {
                var headerList = configData.TransHeaderColsList.SelectMany(x => x.headerColsList);
                var colNames = headerList.ToArray();
                for (int i = 0; i < headerTablesList.Count(); i++)
                {
                    var dt = GetDataTableByTableName(headerTablesList[i], transId);
                    if (dt != null && dt.Rows.Count > 0)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            var col = dt.Columns[j];
                            if (colNames.Count() > 0)
                            {
                                var arrCol = colNames.Where(x => x.TableColumnName.Equals(col.ColumnName)).ToArray();
                                if (arrCol != null && arrCol.Count() > 0)
                                {
                                    var obj = new OtherFunHelper();
                                    // The cell is passed as text, so a DBNull cell arrives as an
                                    // empty string. HeaderFillingProcess receives the column
                                    // definition and converts the text to the form that definition
                                    // needs.
                                    obj.HeaderFillingProcess(arrCol[0], dt.Rows[0][col].ToString(), configData._headerData);
                                }
                            }
                        }
                        // Customer details are added before formulas run, so formulas can use
                        // them.
                        CustomerFilling(headerTablesList[i], dt.Rows[0], configData._headerData);
                        var fth = new LandevelTransHelper();
                        // Formulas are recalculated after each table, so values from later tables
                        // are included in later recalculations.
                        fth.FormulaCalculation(configData._headerData, colNames);
                    }
                }
            }
        }
        #endregion

        #region Customer Filling

        /// <summary>
        /// Acts only on the sales header table. It reads CustomerId from the header row, loads that
        /// customer from the customer master, and copies name, mobile number, email, three address
        /// lines and GSTN into header data under the Cust keys. If CustomerId is DBNull or not
        /// numeric, TryParse leaves it at 0 and the lookup runs with 0. When no customer row comes
        /// back, the Cust keys are left as they were.
        /// </summary>
        private void CustomerFilling(string tableName, DataRow dr, TransDynamicData headerData)
        {
            if (tableName.Equals(FTables.DALDEFENSalesHeader.ToString()))
            {
                long customerId;
                long.TryParse(dr["CustomerId"]?.ToString(), out customerId);
                string query = " select * from dbo." + FTables.FCustomerMst.ToString() + " Where CustomerId =  " + customerId.ToString();
                var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
                if (dt != null && dt.Rows.Count > 0)
                {
                    headerData.AssignKeyValue(FColumnNames.CustName.ToString(), dt.Rows[0]["Name"]);
                    headerData.AssignKeyValue(FColumnNames.CustMobileNo.ToString(), dt.Rows[0]["MobileNo"]);
                    headerData.AssignKeyValue(FColumnNames.CustEmail.ToString(), dt.Rows[0]["Email"]);
                    headerData.AssignKeyValue(FColumnNames.CustAddress1.ToString(), dt.Rows[0]["Address1"]);
                    headerData.AssignKeyValue(FColumnNames.CustAddress2.ToString(), dt.Rows[0]["Address2"]);
                    headerData.AssignKeyValue(FColumnNames.CustAddress3.ToString(), dt.Rows[0]["Address3"]);
                    headerData.AssignKeyValue(FColumnNames.CustGSTN.ToString(), dt.Rows[0]["GSTN"]);
                }
            }
        }

        #endregion

        #region Body Section
        /// <summary>
        /// The first table in the list creates the grid rows. Each later table is merged into those
        /// rows by position. Example: if the first table has 3 rows and the second has 2, the grid
        /// holds 3 rows, and only the first two get the second table's columns.
        /// </summary>
        internal void BodyValuesFillingProcess(string[] bodyTablesList, long transId, TransBodyFeaturesData bfd, TransDynamicData headerData, int tabId)
        {
            if (bodyTablesList.Count() > 0)
            {
                for (int i = 0; i < bodyTablesList.Count(); i++)
                {
                    var dt = GetDataTableByTableName(bodyTablesList[i], transId);
                    if (i == 0)
                    {
                        BodyFilling(dt, bfd, transId, headerData, tabId);
                    }
                    else
                    {
                        AppendBodyValuesToList(dt, bfd);
                    }
                }
            }
        }

        /// <summary>
        /// Row i of the table is merged into existing grid row i. Table rows beyond the grid's
        /// current row count are dropped. Columns are matched by TableColumnName and filled through
        /// HeaderFillingProcess. Unmatched columns are stored raw under the DataTable column name,
        /// but only when the body has at least one column definition. Formulas are rerun for each
        /// row that was touched.
        /// </summary>
        internal void AppendBodyValuesToList(DataTable dt, TransBodyFeaturesData bfd)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (bfd.dgBody._bodyDataSource.Count() > i)
                    {
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            var col = dt.Columns[j];
                            var colNames = bfd.bodyColsList;
                            if (colNames.Count() > 0)
                            {
                                var arrCol = colNames.Where(x => x.TableColumnName.Equals(col.ColumnName)).ToArray();
                                if (arrCol != null && arrCol.Count() > 0)
                                {
                                    var obj = new OtherFunHelper();
                                    obj.HeaderFillingProcess(arrCol[0], dt.Rows[i][col].ToString(), bfd.dgBody._bodyDataSource[i]);
                                }
                                else
                                {
                                    bfd.dgBody._bodyDataSource[i].AssignKeyValue(col.ColumnName, dt.Rows[i][col]);
                                }
                            }
                        }
                        var fth = new LandevelTransHelper();
                        fth.FormulaCalculation(bfd.dgBody._bodyDataSource[i], bfd.bodyColsList.ToArray());
                    }
                }
            }
        }
        /// <summary>
        /// Builds one grid row for each DataTable row. Each row starts from the _bodyDict template
        /// with RefRNo and RNo seeded to 0, so they exist even if the table lacks them. Column
        /// values are mapped as in AppendBodyValuesToList. Then, in order: financial values are
        /// computed using the header's Inclusive flag, barcodes are attached by the row's RNo,
        /// formulas and column functions are run, and finally the row is appended to the grid.
        /// </summary>
        internal void BodyFilling(DataTable dt, TransBodyFeaturesData bfd, long transId, TransDynamicData headerData, int tabId)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var rowData = new TransDynamicData(bfd.dgBody._bodyDict);
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                    rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        var col = dt.Columns[j];
                        var colNames = bfd.bodyColsList;
                        if (colNames.Count() > 0)
                        {
                            var arrCol = colNames.Where(x => x.TableColumnName.Equals(col.ColumnName)).ToArray();
                            if (arrCol != null && arrCol.Count() > 0)
                            {
                                var obj = new OtherFunHelper();
                                obj.HeaderFillingProcess(arrCol[0], dt.Rows[i][col].ToString(), rowData);
                            }
                            else
                            {
                                rowData.AssignKeyValue(col.ColumnName, dt.Rows[i][col]);
                            }
                        }
                    }
                    BodyFinancialCalculation(rowData, headerData);
                    // The stored RNo identifies this row within the transaction for the barcode
                    // lookup, together with TransId and tabId.
                    if (dt.Rows[i][FColumnNames.RNo.ToString()] != null)
                    {
                        int rNo = (int)dt.Rows[i][FColumnNames.RNo.ToString()];
                        AssignBarcodes(transId, rNo, rowData, tabId);
                    }
                    var fth = new LandevelTransHelper();
                    fth.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());
                    var obj1 = new TransactionFunctionalityHelper();
                    obj1.FunctionCalculationForAllCols(bfd.bodyColsList.ToArray(), rowData);
                    bfd.dgBody._bodyDataSource.Add(rowData);
                }
            }
        }

        /// <summary>
        /// Same steps as BodyFilling, with two differences. Table columns are matched to body
        /// columns by ColumnName instead of TableColumnName. FunctionCalculationForAllCols is not
        /// run, so only formulas are recalculated for each row.
        /// </summary>
        internal void BodyFillingByColumnName(DataTable dt, TransBodyFeaturesData bfd, long transId, TransDynamicData headerData, int tabId)
        {
            if (dt != null && dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    var rowData = new TransDynamicData(bfd.dgBody._bodyDict);
                    rowData.AddMemberToDict(FColumnNames.RefRNo.ToString(), 0);
                    rowData.AddMemberToDict(FColumnNames.RNo.ToString(), 0);
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        var col = dt.Columns[j];
                        var colNames = bfd.bodyColsList;
                        if (colNames.Count() > 0)
                        {
                            var arrCol = colNames.Where(x => x.ColumnName.Equals(col.ColumnName)).ToArray();
                            if (arrCol != null && arrCol.Count() > 0)
                            {
                                var obj = new OtherFunHelper();
                                obj.HeaderFillingProcess(arrCol[0], dt.Rows[i][col].ToString(), rowData);
                            }
                            else
                            {
                                rowData.AssignKeyValue(col.ColumnName, dt.Rows[i][col]);
                            }
                        }
                    }
                    BodyFinancialCalculation(rowData, headerData);
                    if (dt.Rows[i][FColumnNames.RNo.ToString()] != null)
                    {
                        int rNo = (int)dt.Rows[i][FColumnNames.RNo.ToString()];
                        AssignBarcodes(transId, rNo, rowData, tabId);
                    }
                    var fth = new LandevelTransHelper();
                    fth.FormulaCalculation(rowData, bfd.bodyColsList.ToArray());
                    bfd.dgBody._bodyDataSource.Add(rowData);
                }
            }
        }

        /// <summary>
        /// Reads the Inclusive flag from the header, then runs base unit, gross value and
        /// after-discount calculation on the row in that fixed order. Header data must already be
        /// filled when this runs.
        /// </summary>
        private void BodyFinancialCalculation(TransDynamicData rowData, TransDynamicData headerData)
        {
            var bool_Inclusive = headerData.GetBoolResultOfMember(FColumnNames.Inclusive.ToString());
            var obj = new LandevelTransHelper();
            obj.GetBaseUnitByProduct(rowData);
            obj.GetGrossValue(rowData);
            obj.GetAfterDiscCalculation(rowData, bool_Inclusive);
        }

        /// <summary>
        /// Fetches the comma-separated barcode text and the comma-separated barcode ids for one row
        /// of the transaction within the given tab. The barcode text is stored in Barcodes only
        /// when IsSerialNoProduct does not equal the SerialNo barcode type. BarcodesList is stored
        /// only when ids come back; it pairs each id with the name at the same position.
        /// </summary>
        internal void AssignBarcodes(long transId, int rno, TransDynamicData rowData, int tabId)
        {
            var getBarcodesObj = new GetBarcodesInfo();
            string barcodes = getBarcodesObj.GetBarcodesString(transId, rno, tabId);
            if (!rowData.GetIntResultOfMember(FColumnNames.IsSerialNoProduct.ToString()).Equals(Convert.ToInt32(BarcodeTypeId.SerialNo)))
                rowData.AddMemberToDict(FColumnNames.Barcodes.ToString(), barcodes);
            getBarcodesObj = new GetBarcodesInfo();
            string barcodeIds = getBarcodesObj.GetBarcodeIdsString(transId, rno, tabId);
            if (!String.IsNullOrEmpty(barcodeIds))
            {
                var intList = GetBarcodeListByIds(barcodeIds, barcodes);
                rowData.AddMemberToDict(FColumnNames.BarcodesList.ToString(), intList);
            }
        }

        /// <summary>
        /// Pairs ids with names by their position in the comma-separated lists. Whitespace is
        /// removed from ids but not from names. An empty id is skipped, but the position still
        /// advances. Example: ids "5, 7,,9" and names "A,B" give (5,"A"), (7,"B") and (9,""), since
        /// position 3 has no name. A non-numeric id makes Convert.ToInt64 throw a FormatException.
        /// </summary>
        public List<CommonMstData> GetBarcodeListByIds(string productBarcodeIds, string barcodeNames)
        {
            List<CommonMstData> result = new List<CommonMstData>();
            if (!String.IsNullOrEmpty(productBarcodeIds))
            {
                string[] valArr = productBarcodeIds.Split(',');
                for (int i = 0; i < valArr.Count(); i++)
                {
                    string id = new string(valArr[i].Where(x => !char.IsWhiteSpace(x)).ToArray());
                    if (!String.IsNullOrEmpty(id))
                    {
                        string name = string.Empty;
                        if (!String.IsNullOrEmpty(barcodeNames))
                        {
                            string[] barcodeArr = barcodeNames.Split(',');
                            if (barcodeArr.Count() > 0)
                            {
                                if (barcodeArr.Count() > i)
                                {
                                    name = barcodeArr[i];
                                }
                            }
                        }
                        result.Add(new CommonMstData(Convert.ToInt64(id), name));
                    }
                }
            }
            return result;
        }

        #endregion

        #region DataTable

        /// <summary>
        /// Returns every row of the named table for the transaction. The table name and TransId are
        /// inserted directly into the query text.
        /// </summary>
        internal DataTable GetDataTableByTableName(string tableName, long transId)
        {
            string query = " select * from dbo." + tableName + " where TransId = " + transId;
            var dt = new TalleTor.Helpers.GetDataBaseResultHelper().GetDataTableByQuery(query);
            return dt;
        }
        #endregion

        #region  Value Filling Process

        /// <summary>
        /// A null value converts to 0 and non-numeric text throws. The master name is looked up
        /// only for a positive Id; otherwise Name keeps its default.
        /// </summary>
        public CommonMstData GetCommonMstData(string value)
        {
            var result = new CommonMstData();
            result.Id = Convert.ToInt64(value);
            if (result.Id > 0)
            {
                result.Name = new TransHelpers().GetMstNameById(value);
            }
            return result;
        }

        /// <summary>
        /// For a WPF ComboBox whose ItemsSource is a List of CommonMstData, returns the existing
        /// item with the same Id, so the result is an instance already in the list. If no item has
        /// that Id, data is added to the list and ItemsSource is reassigned. When ItemsSource is
        /// empty or not such a list, a list holding only data becomes the ItemsSource and data is
        /// returned. Any other element returns data unchanged.
        /// </summary>
        private CommonMstData GetComboList(object element, CommonMstData data)
        {
            if (element is System.Windows.Controls.ComboBox cb)
            {
                var items = cb.ItemsSource as List<CommonMstData>;
                if (items != null && items.Count() > 0)
                {
                    var items1 = items.Where(x => x.Id.Equals(data.Id)).ToList();
                    if(items1 != null && items1.Count() > 0)
                    {
                        return items1[0];
                    }
                    else
                    {
                        items.Add(data);
                        cb.ItemsSource = items;
                        return items[0];
                    }                    
                }
                else
                {
                    if (items == null)
                        items = new List<CommonMstData>();
                    items.Add(data);
                    cb.ItemsSource = items;
                    return items[0];
                }
            }
            return data;
        }

        /// <summary>
        /// Builds the master entry from the id text, then, for a ComboBox, resolves it against the
        /// combo's items as GetComboList does.
        /// </summary>
        private CommonMstData GetComboResult(string value, object element)
        {
            var result = GetCommonMstData(value);
            if (element != null && element is System.Windows.Controls.ComboBox)
            {
                return GetComboList(element, result);
            }
            else
            {
                return result;
            }
        }

        #endregion
    
        #region System Defined Columns - Buttons

        /// <summary>
        /// Fills the sub-screens behind header Button columns that have an OtherTabId greater than
        /// 0. For each one, the other tab's configuration is loaded and its header and bodies are
        /// filled for the same TransId. That sub-configuration object is stored in the main header
        /// data under the button's ColumnName. Its summary values are then calculated into the main
        /// header. Body rows use the main header's Inclusive flag, not the sub-header's.
        /// </summary>
        public void ButtonsFillingProcess(long transId, TransFeaturesData configData, TransHelpers th, LandevelTransExtViewData[] extViewList)
        {
            var colList = configData.TransHeaderColsList.SelectMany(x => x.headerColsList.Where(y => y.DataType.Equals(FDataTypes.Button.ToString()) && y.OtherTabId > 0));
            var decColNames = colList.ToArray();
            if (decColNames != null && decColNames.Count() > 0)
            {
                for (int i = 0; i < decColNames.Count(); i++)
                {
                    var screenConfig = new FScreenConfigData();
                    var otherConfigData = screenConfig.GetSystmeDefinedColumns(decColNames[i].OtherTabId, new TransFeaturesData(0));
                    var headerTablesList = th.GetHeaderTablesList(null, otherConfigData);
                    GetHeaderDataAndFillValues(transId, headerTablesList, otherConfigData);
                    for (int j = 0; j < otherConfigData.TransBodyColsList.Count(); j++)
                    {
                        var bodyTablesList = th.GetBodyTables(null, otherConfigData.TransBodyColsList[j]);
                        otherConfigData.TransBodyColsList[j].dgBody._bodyDataSource.Clear();
                        // When a body's template has fewer than 2 keys, it is given default values
                        // from its column list, so the rows built from it have every column.
                        if (otherConfigData.TransBodyColsList[j].dgBody._bodyDict.Count() < 2)
                            AddColumnsToDictionary(otherConfigData.TransBodyColsList[j]);
                        // The tab id is used for the barcode lookup. Tax buttons map to the WTax
                        // price display type; all others map to 0.
                        var tabId = GetTabId(decColNames[i]);
                        BodyValuesFillingProcess(bodyTablesList, transId, otherConfigData.TransBodyColsList[j], configData._headerData, tabId);
                        if (otherConfigData.TransBodyColsList[j].dgBody._bodyDataSource.Count() > 0)
                        {
                            if (otherConfigData.TransBodyColsList[j].DontRequiredDefaultRow == (int)LandevelYesNo.No)
                            {
                                otherConfigData.TransBodyColsList[j].dgBody._bodyDataSource.Add(new TransDynamicData(otherConfigData.TransBodyColsList[j].dgBody._bodyDict));
                            }
                        }                   
                        th.UpdateSummaryData(otherConfigData.TransBodyColsList[j]);
                        // This runs on every body pass and stores the same sub-configuration
                        // object each time, so the header entry always refers to it.
                        configData._headerData.AssignKeyValue(decColNames[i].ColumnName, otherConfigData);
                        var othObj = new OtherFunHelper();
                        othObj.CalculateSummaryValues(otherConfigData.TransBodyColsList[j], configData._headerData);
                    }
                    // The extra view list loaded for the main menu item is run again against the
                    // sub-configuration, so its placeholders resolve from the sub-screen's header
                    // columns and header data.
                    LandevelTransExtViewProcess(otherConfigData, decColNames[i].OtherTabId, transId, extViewList);
                }
            }
        }

        private int GetTabId(TransColumnPropertiesData colData)
        {
            switch (colData.OtherTabId)
            {
                case (int)SysColTypes.Tax:
                    return (int)FPriceDisplayTypes.WTax;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Adds a default value for each body column that is not already in the template, chosen by
        /// DataType. String gets an empty string, Date the current time at the moment of the call,
        /// the combo types an empty CommonMstData, Amount, Qty, Rate and Decimal a decimal 0, and
        /// CheckBox false. Other types are skipped, and keys already present are left unchanged.
        /// </summary>
        private void AddColumnsToDictionary(TransBodyFeaturesData bfd)
        {
            if (bfd.bodyColsList.Count() > 0)
            {
                for (int i = 0; i < bfd.bodyColsList.Count(); i++)
                {
                    if (!bfd.dgBody._bodyDict.ContainsKey(bfd.bodyColsList[i].ColumnName))
                    {
                        switch (bfd.bodyColsList[i].DataType)
                        {
                            case nameof(FDataTypes.String):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, string.Empty);
                                break;
                            case nameof(FDataTypes.Date):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, DateTime.Now);
                                break;
                            case nameof(FDataTypes.ComboString):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, new CommonMstData());
                                break;
                            case nameof(FDataTypes.Combo):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, new CommonMstData());
                                break;
                            case nameof(FDataTypes.CustomCombo):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, new CommonMstData());
                                break;
                            case nameof(FDataTypes.Amount):
                            case nameof(FDataTypes.Qty):
                            case nameof(FDataTypes.Rate):
                            case nameof(FDataTypes.Decimal):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, (decimal)0);
                                break;
                            case nameof(FDataTypes.CheckBox):
                                bfd.dgBody._bodyDict.Add(bfd.bodyColsList[i].ColumnName, false);
                                break;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
