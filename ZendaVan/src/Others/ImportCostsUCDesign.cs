/*
 * Builds the column definitions for a grid. Each private method returns a new
 * TransColumnPropertiesData for one column. The caller supplies the position and address, and the
 * method fixes the name, data type and width. Name and data type are stored as enum names turned
 * into strings.
 */
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZendaVan.Others
{
    /// <summary>
    /// Supplies the column layout and the screen functions for the import costs sub-window.
    /// </summary>
    public partial struct ImportCostsUCDesign
    {
        ImportCostsUC _parent;



        /// <summary>
        /// Serial number column: it is typed as an integer, is 80 wide and is marked read-only.
        /// </summary>
        private TransColumnPropertiesData GetSNo(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.SNo.ToString(),
                DataType = FDataTypes.Int.ToString(),
                Position = position,
                Address = address,
                Width = 80,
                IsReadOnly = true
            };
            return iTC;
        }

        /// <summary>
        /// Ledger column, 400 wide and typed as a search combo. Unlike the other two columns, its
        /// data type comes from FSDataType rather than FDataTypes.
        /// </summary>
        private TransColumnPropertiesData GetLedgerName(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Ledger.ToString(),
                DataType = FSDataType.SearchCombo.ToString(),
                Position = position,
                Address = address,
                IsTotalInFooter = false,
                Width = 400
            };
            return iTC;
        }

        /// <summary>
        /// Amount column, typed as decimal and 80 wide, with IsTotalInFooter set to false.
        /// </summary>
        private TransColumnPropertiesData GetAmount(int position, string address)
        {
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.Amount.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsTotalInFooter = false,
                Width = 80
            };
            return iTC;
        }

    }
}
