/*
 * Provides ready-made column definitions and database read helpers for the transaction designer.
 * Each struct wraps one TransColumnPropertiesData with a fixed column name, data type, caption and
 * visibility, and takes only the position and address from the caller. TransViewHelper builds
 * plain SQL strings from table names, column lists and ids and runs them through
 * GetDataBaseResultHelper. It reads the extra view tabs of a menu item and reads header or body
 * tables by TransId. GetTablesList and GetTableColumnsNames work out, from a list of column
 * definitions, which tables are involved and which of their columns are bound. Their outputs fit
 * the table-name and column-list inputs of the readers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZendaVan.LandevelDesigner;
using GarlaRex.Rules;
using TalleTor.Helpers;
using GarlaRex.Helpers;
using GarlaRex.ControlFactory;
using System.Windows.Controls;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Hidden, read-only numeric Charges column; position and address come from the caller.
    /// </summary>
    public struct FICDCharges
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FICDCharges(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Charges.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption ="Charges",
                IsHidden=true,
                IsReadOnly=true
            };
        }
    }

    /// <summary>
    /// Same shape as FICDCharges, for the Deductions column.
    /// </summary>
    public struct FICDDeductions
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FICDDeductions(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Deductions.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Deductions",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Hidden, read-only numeric column captioned Total Charges.
    /// </summary>
    public struct FICDTotalCharges
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FICDTotalCharges(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.TotalCharges.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Total Charges",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }

    /// <summary>
    /// Hidden, read-only numeric ICAmt column, captioned IC Amount.
    /// </summary>
    public struct FIICAmount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIICAmount(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.ICAmt.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "IC Amount",
                IsHidden = true,
                IsReadOnly = true
            };
        }
    }
    /// <summary>
    /// Hidden, read-only numeric column that, unlike the charge columns, is bound to the
    /// BVBfrRoundoff column of the FSecHeader table. That binding lets GetTablesList and
    /// GetTableColumnsNames pick it up.
    /// </summary>
    public struct FIBVBfrRoundoff
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;

        public FIBVBfrRoundoff(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BVBfrRoundoff.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "BV Bfr Roundoff",
                TableName = BriroRen.Helpers.FTables.FSecHeader.ToString(),
                TableColumnName = BriroRen.Helpers.FTableColumns.BVBfrRoundoff.ToString(),
                IsHidden = true,
                IsReadOnly = true,
            };
        }
    }

    /// <summary>
    /// Hidden, read-only master drop-down for AccountId, 200 wide and bound to FAccounts.AccountId.
    /// Its choices are limited to the BankCashAccounts master type group, whose Id is that enum
    /// member's numeric value.
    /// </summary>
    public struct FIPayHeaderAccount
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIPayHeaderAccount(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.AccountId.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.MstDropDown.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
                IsHidden = true,
                TableName = BriroRen.Helpers.FTables.FAccounts.ToString(),
                TableColumnName = BriroRen.Helpers.FTableColumns.AccountId.ToString(),
                Width = 200,
                MstTypeGroup = new PrivoLia.MstType()
                {
                    Id = Convert.ToInt64(TalleTor.LandevelEnums.MstTypeGroups.BankCashAccounts),
                    Name = TalleTor.LandevelEnums.MstTypeGroups.BankCashAccounts.ToString()
                },
            };
        }
    }

    /// <summary>
    /// Hidden, read-only numeric column captioned Payments.
    /// </summary>
    public struct FIPayments
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;

        public FIPayments(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.FPayments.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                Caption = "Payments",
                IsHidden=true,
                IsReadOnly=true,
            };
        }
    }

    /// <summary>
    /// Read-only numeric Balance column; it is the only definition here that is not set hidden.
    /// </summary>
    public struct FIBalance
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIBalance(int position, string address)
            {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Balance.ToString(),
                Caption="Balance",
                DataType = TalleTor.LandevelEnums.FDataTypes.Numeric.ToString(),
                Position = position,
                Address = address,
                IsReadOnly = true,
            };
        }
    }

    /// <summary>
    /// Hidden button column whose OtherTabId is the BillsAdjustment tab, with a matching tooltip.
    /// </summary>
    public struct FISearchPanel
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FISearchPanel(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.SearchPanel.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Button.ToString(),
                OtherTabId = Convert.ToInt32(TalleTor.LandevelEnums.FOtherTabs.BillsAdjustment),
                Position = position,
                Address = address,
                ToolTip = "Bills Adjustment",
                IsHidden = true,
            };
        }
    }
    /// <summary>
    /// Hidden Barcode button column with a Barcode Policy tooltip; unlike FISearchPanel it sets no
    /// OtherTabId.
    /// </summary>
    public struct FIBC
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIBC(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.Barcode.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Barcode Policy",
                IsHidden = true,
            };
        }
    }
    /// <summary>
    /// Hidden BCBrowse button column with a Barcodes Browse tooltip.
    /// </summary>
    public struct FIBBrowse
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;
        public FIBBrowse(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.BCBrowse.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.Button.ToString(),
                Position = position,
                Address = address,
                IsHidden = true,
                ToolTip = "Barcodes Browse",
            };
        }
    }
    /// <summary>
    /// Hidden check box column DonotPostLedger, carrying the tooltip text shown.
    /// </summary>
    public struct FIDonotPostLedger
    {
        public TalleTor.DataModel.TransColumnPropertiesData colData;

        public FIDonotPostLedger(int position, string address)
        {
            colData = new TalleTor.DataModel.TransColumnPropertiesData()
            {
                ColumnName = TalleTor.LandevelEnums.FCols.DonotPostLedger.ToString(),
                DataType = TalleTor.LandevelEnums.FDataTypes.CheckBox.ToString(),
                Position = position,
                Address = address,
                ToolTip = "Only Inventory Posting Like OS.",
                IsHidden=true,
            };
        }
    }

    /// <summary>
    /// Holds no state; each method creates its own query and result helpers, so a default instance
    /// is enough.
    /// </summary>
    public struct TransViewHelper
    {
        /// <summary>
        /// Reads the extra tabs configured for a menu item. It returns null when the query yields
        /// no table or no rows; otherwise it returns one entry per row, in the order returned.
        /// TabName is read from every row, while Query and OtherTabId are read only when those
        /// columns exist in the result.
        /// </summary>
        public LandevelTransExtViewData[] GetLandevelTransExtViewData(int menuItemId)
        {
            LandevelTransExtViewData[] arrList = null;
            string sql = "  select OtherTabId, TabName, Query from dbo." + BriroRen.Helpers.FTables.LandevelTransExtViewData.ToString();
            // menuItemId is an int, so only its digits are appended to the SQL.
            sql += " where MenuItemId = " + menuItemId.ToString();
            DataTable dt = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
            if (dt != null)
            {
                if (dt.Rows.Count > 0)
                {
                    arrList = new LandevelTransExtViewData[dt.Rows.Count];
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        arrList[i] = new LandevelTransExtViewData();
                        arrList[i].TabName = dt.Rows[i]["TabName"].ToString();
                        if (dt.Columns.Contains("Query"))
                            arrList[i].Query = dt.Rows[i]["Query"].ToString();
                        if (dt.Columns.Contains("OtherTabId"))
                            arrList[i].OtherTabId = Convert.ToInt32(dt.Rows[i]["OtherTabId"]);
                    }
                }
            }

            return arrList;
        }

        //------------------------------------------------------------------------------
        // This function Used to give table names based on p_colsList and
        // This function gives only addtional tables for getting distinct table names
        // if p_TablesList is not null adding additional tables list is there
        //------------------------------------------------------------------------------
        public string[] GetTablesList(string[] tablesList, List<TalleTor.DataModel.TransColumnPropertiesData> colsList)
        {
            // Example: tablesList {A} with columns bound to A, B, B and one with no table gives
            // {A, B}; with tablesList null the same columns also give {A, B}. An empty colsList,
            // or one with no table names, returns tablesList as passed, which may be null.
            if (colsList.Count() > 0)
            {
                string[] p_TablesList = (from x in colsList
                                         where !string.IsNullOrEmpty(x.TableName)
                                         select x.TableName).Distinct().ToArray();

                if (p_TablesList != null && p_TablesList.Count() > 0)
                {
                    if (tablesList != null)
                    {
                        for (int i = 0; i < p_TablesList.Count(); i++)
                        {
                            if (!tablesList.Contains(p_TablesList[i]))
                            {
                                // Concat builds a new array on each addition, keeping the existing
                                // entries first and appending new tables in first-seen order.
                                tablesList = tablesList.Concat(new string[] { p_TablesList[i] }).ToArray();
                            }
                        }
                    }
                    else
                        tablesList = p_TablesList;
                }
            }

            return tablesList;
        }
        //------------------------------------------------------------------------------
        // This function gives Comma seperated Table Column Names based Table Names
        //------------------------------------------------------------------------------
        public string GetTableColumnsNames(List<TalleTor.DataModel.TransColumnPropertiesData> colsList, string tableName)
        {

            string colNames = string.Empty;

            // Only columns bound to exactly tableName (case-sensitive) with a non-empty
            // TableColumnName are used, and duplicates are dropped; when none match, an empty
            // string is returned.
            string[] p_colNames = (from x in colsList
                                   where x.TableName != null && x.TableName.Equals(tableName) && !string.IsNullOrEmpty(x.TableColumnName)
                                   select x.TableColumnName).Distinct().ToArray();
            if (p_colNames != null && p_colNames.Count() > 0)
            {
                BriroRen.TransHelper.PrepareQueryHelper phelper = new BriroRen.TransHelper.PrepareQueryHelper();
                colNames = phelper.list(p_colNames);
            }

            return colNames;
        }
        //------------------------------------------------------------------------------
        // This function gives DataTable based on Table Name and TransId
        //------------------------------------------------------------------------------
        internal DataTable GetDataTableByTableName(string tableName, long transId)
        {
            // tableName is placed into the SQL as given; transId is numeric, so only digits are
            // added.
            string sql = " select * from dbo." + tableName;
            sql += " where TransId = " + transId.ToString();
            return new GetDataBaseResultHelper().GetDataTableByQuery(sql);
        }
        //------------------------------------------------------------------------------
        // This function gives DataTable Table Names,Table Column Names and TransId
        //------------------------------------------------------------------------------
        internal DataTable GetDataTableByTableName(string tableName, long transId, string tableColNames)
        {
            // An empty column list returns an empty DataTable without querying, rather than null.
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(tableColNames))
            {
                string sql = " select " + tableColNames + " from dbo." + tableName;
                sql += " where TransId = " + transId.ToString();
                dt = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
            }
            return dt;
        }

        public DataTable GetDataTableForBodyByTableName(string tableName, long transId, string tableColNames)
        {
            DataTable dt = new DataTable();
            if (!string.IsNullOrEmpty(tableColNames))
            {
                string sql = " select " + tableColNames + " from dbo." + tableName;
                // Ordering by RNo returns the body rows in row-number order.
                sql += " where TransId = " + transId.ToString() + " Order by RNo ";
                dt = new GetDataBaseResultHelper().GetDataTableByQuery(sql);
            }
            return dt;
        }
    }
}
