/*
 * Builds column definitions for transaction screens. Each method returns newly created
 * TransColumnPropertiesData objects that set a column's name, data type, caption, visibility and
 * read-only state, and for some columns the header table and column they map to. The struct holds
 * no state, so callers supply a starting position and an address, and every object returned
 * carries both. Most array builders pre-increment the position for each column, so their output is
 * numbered from position+1. The roundoff builder and the two single-column builders use the
 * position unchanged. Because position is passed by value, a caller building a full layout must
 * advance its own counter by the returned array's length before calling the next builder.
 */
using ZendaVan.BriroRen.Models;
using ZendaVan.BriroRen.Helpers;
using System;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;

namespace ZendaVan.BriroRen.Views
{
    /// <summary>
    /// Has no fields, and every member only builds new objects from its arguments, so a default
    /// instance works for any call.
    /// </summary>
    public struct CommonScreenHelper
    {
        #region PaymentsSummaryColumns
        /// <summary>
        /// Returns one read-only numeric Payments column at position+1, so a passed 3 gives
        /// Position 4. No table or table column is set on it.
        /// </summary>
        internal TransColumnPropertiesData[] PaymentsSummaryColumns(int position, string address)
        {
            // Every call builds new objects, so a caller may change the returned columns without
            // affecting later calls.
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.Payments.ToString()
                  ,DataType = FDataTypes.Numeric.ToString()
                  ,Caption="Payments"
                  ,IsReadOnly=true
                  ,Position = ++position
                  ,Address = address
            }
            };
        }
        #endregion
        #region BuyBackSummaryColumns
        /// <summary>
        /// Returns one hidden, read-only decimal column mapped to the buy-back amount on the sales
        /// header table, placed at the passed position plus one.
        /// </summary>
        internal TransColumnPropertiesData[] BuyBackSummaryColumns(int position, string address)
        {
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.BBAmt.ToString()
                  ,Caption="BB Amt"
                  ,IsHidden=true
                  ,DataType = FDataTypes.Decimal.ToString()
                  ,IsReadOnly=true
                  ,TableName = FTables .DALDEFENSalesHeader.ToString()
                  ,TableColumnName = FTableColumns.BuyBackAmt.ToString()
                  ,Position = ++position
                  ,Address = address
            }
            };
        }
        #endregion
        #region CustomerCreationSummaryColumns
        /// <summary>
        /// Returns seven customer columns numbered in the order written, so a position of 10 gives
        /// them 11 through 17. The first is a hidden customer id mapped to the sales header table.
        /// The other six have no table mapping and are autocomplete fields. Of those six, only name
        /// and mobile number stay visible and are marked read-only. Email, the three address lines
        /// and GSTN are hidden and have no IsReadOnly setting.
        /// </summary>
        internal TransColumnPropertiesData[] CustomerCreationSummaryColumns(int position, string address)
        {
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.CustomerId.ToString()
                ,DataType = FDataTypes.TextBox.ToString()
                ,IsReadOnly=true
                ,IsHidden=true
                ,TableName = FTables .DALDEFENSalesHeader.ToString()
                  ,TableColumnName = FTableColumns.CustomerId.ToString()
                  ,Position = ++position
                  ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustName.ToString()
                ,Caption="Customer"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsReadOnly=true
                ,Position = ++position
                ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustMobileNo.ToString()
                ,Caption="Mobile No"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsReadOnly=true
                ,Position = ++position
                ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustEmail.ToString()
                ,Caption="Email"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsHidden=true
                ,Position = ++position
                ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustAddress1.ToString()
                ,Caption="Address1"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsHidden=true
                ,Position = ++position
                ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustAddress2.ToString()
                ,Caption="Address2"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsHidden=true
                ,Position = ++position
                ,Address = address
            },
            new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustAddress3.ToString()
                ,Caption="Address3"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsHidden=true
                ,Position = ++position
                ,Address = address
            },
             new TransColumnPropertiesData
            {  ColumnName = FColumnNames.CustGSTN.ToString()
                ,Caption="GSTN"
                ,DataType = FDataTypes.AutoComplete.ToString()
                ,IsHidden=true
                ,Position = ++position
                ,Address = address
            }
};
        }
        #endregion
        #region BuyBackHeaderColumns
        /// <summary>
        /// Returns one hidden account column mapped to the sales header's buy-back account id, at
        /// position+1. Its MstTypeGroup is a new MstType whose Id is the MstTypeId.BuyBackAccType
        /// value converted to Int64.
        /// </summary>
        internal TransColumnPropertiesData[] BuyBackHeaderColumns(int position, string address)
        {
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.BBAcc.ToString()
                  ,Caption="BB A/C"
                  ,IsHidden=true
                  ,DataType = FDataTypes.XmlAccount.ToString()
                  ,MstTypeGroup=new PrivoLia.MstType{ Id=Convert.ToInt64(MstTypeId.BuyBackAccType)}
                  ,TableName = FTables .DALDEFENSalesHeader.ToString()
                  ,TableColumnName = FTableColumns.BuyBackAccId.ToString()
                  ,Position = ++position
                  ,Address = address
            }
            };
        }
        #endregion
        #region ChargesDeductionsSummaryColumns
        /// <summary>
        /// Returns three read-only numeric columns at position+1, +2 and +3. Charges and deductions
        /// are hidden, which leaves only Total Charges visible, and none of the three is mapped to
        /// a table.
        /// </summary>
        internal TransColumnPropertiesData[] ChargesDeductionsSummaryColumns(int position, string address)
        {
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.CDCharges.ToString()
                  ,DataType = FDataTypes.Numeric.ToString()
                  ,Caption="Charges"
                  ,IsHidden=true
                  ,IsReadOnly=true
                  ,Position = ++position
                  ,Address = address}
            ,
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.CDDeductions.ToString()
                  ,DataType = FDataTypes.Numeric.ToString()
                  ,Caption="Deductions"
                  ,IsHidden=true
                  ,IsReadOnly=true
                  ,Position = ++position
                  ,Address = address}
            ,
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.CDTotalCharges.ToString()
                  ,DataType = FDataTypes.Numeric.ToString()
                  ,Caption="Total Charges"
                  ,IsReadOnly=true
                  ,Position = ++position
                  ,Address = address
            }};
        }
        #endregion
        #region RoundoffTypeColumns
        /// <summary>
        /// Unlike the other array builders, this one never increments position, so the roundoff
        /// type and roundoff amount columns both get exactly the passed value, for example 8 and 8.
        /// Both map to the header table. The type column takes its MstTypeGroup id from
        /// FMstTypeId.TransRoundoffType, which is a different enum from the MstTypeId used by the
        /// buy-back builder. The amount column has no caption.
        /// </summary>
        internal TransColumnPropertiesData[] RoundoffTypeColumns(int position, string address)
        {
            return new TransColumnPropertiesData[] {
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.RoundoffType.ToString()
                  ,DataType = FDataTypes.Xml.ToString()
                  ,Caption="Roundoff Type"
                  ,TableName = FTables .DALDEFENHeader.ToString()
                  ,TableColumnName = FTableColumns.RoundoffTypeId.ToString()
                  ,MstTypeGroup=new PrivoLia.MstType{ Id=Convert.ToInt64(FMstTypeId.TransRoundoffType)}
                  ,Position = position
                  ,Address = address}
            ,
            new TransColumnPropertiesData
            {     ColumnName = FColumnNames.Roundoff.ToString()
                  ,DataType = FDataTypes.Numeric.ToString()
                  ,IsReadOnly=true
                  ,TableName = FTables .DALDEFENHeader.ToString()
                  ,TableColumnName = FTableColumns.RoundoffAmt.ToString()
                  ,Position = position
                  ,Address = address
            }};
        }
        #endregion
        #region GetColumnPropertiesData
        /// <summary>
        /// Returns one hidden checkbox column for the header table's Inclusive field at the
        /// unchanged position. It has a tooltip but no caption.
        /// </summary>
        internal TransColumnPropertiesData InclusiveColumn(int position, string address)
        {
            return new TransColumnPropertiesData()
            {
                ColumnName = FColumnNames.Inclusive.ToString()
                                 ,
                ToolTip = "Inclusive"
                                 ,
                DataType = FDataTypes.CheckBox.ToString()
                                 ,
                TableName = FTables.DALDEFENHeader.ToString()
                                 ,
                TableColumnName = FTableColumns.Inclusive.ToString()
                                 ,
                IsHidden = true
                                 ,
                Address = address
                                 ,
                Position = position
            };
        }
        /// <summary>
        /// Builds a general checkbox column. The position is stored as given, without incrementing,
        /// so the caller picks the exact slot. IsReadOnly is never assigned here.
        /// </summary>
        internal TransColumnPropertiesData GetCheckBoxColumn(FColumnNames columnName, string caption, string toolTip, FTables tableName, FTableColumns tableColumnName, bool isHidden, int position, string address)
        {
            TransColumnPropertiesData lResult = new TransColumnPropertiesData();
            // Column, table and table column names are stored as enum member names, so renaming
            // those enum members changes the strings written to the result.
            lResult.ColumnName = columnName.ToString();
            lResult.ToolTip = toolTip;
            lResult.DataType = FDataTypes.CheckBox.ToString();
            lResult.Position = position;
            lResult.Address = address;
            lResult.TableColumnName = tableColumnName.ToString();
            lResult.TableName = tableName.ToString();
            lResult.Caption = caption;
            lResult.IsHidden = isHidden;
            return lResult;
        }
        #endregion
    }
}
