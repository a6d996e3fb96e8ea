/*
 * Defines column descriptors for jewellery transaction screens. Each struct's constructor fills a
 * new TransColumnPropertiesData with a fixed column name, caption, data type and lookup settings,
 * plus the position and address the caller passes, and exposes it through the public colData
 * field. Callers construct one and read colData to add it to a header or body column list.
 */
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using ZendaVan.BriroRen.Helpers;
using System;
using TalleTor.FusilEnums;

namespace TalvaTec.Transactions
{
    /// <summary>
    /// Read-only amount column bound to GoldRate, shown bold at font size 14 with a height of 30.
    /// </summary>
    public struct JwlGoldRate
    {
        public TransColumnPropertiesData colData;

        public JwlGoldRate(int position, string address)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = JwlColNames.GoldRate.ToString();
            colData.Caption = "Metal Rate";
            colData.DataType = FDataTypes.AmountNumber.ToString();
            colData.Position = position;
            colData.Address = address;
            colData.IsReadOnly = true;
            colData.FontWeight = "Bold";
            colData.Height = 30;
            colData.FontSize = 14;
        }
    }


    public struct JwlMetalType
    {
        public TransColumnPropertiesData colData;

        public JwlMetalType(int position, string address)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = JwlColNames.MetalTypeId.ToString();
            colData.Caption = "Metal Type";
            colData.DataType = FDataTypes.NumberText.ToString();
            colData.IsRequired = true;
            // Lookup values come from the JwlMetalType type group. TableName and TableColumnName
            // below tie the chosen id to the MetalTypeId column of the JwlMetalTypeRates table.
            colData.MstTypeGroup = new MstType()
            {
                Id = Convert.ToInt64(JwlMstTypeGroups.JwlMetalType)
            };
            colData.TableName = JwlTables.JwlMetalTypeRates.ToString();
            colData.TableColumnName = "MetalTypeId";
            colData.Position = position;
            colData.Address = address;
        }
    }
    /// <summary>
    /// Same MetalTypeId column and type group as JwlMetalType, but typed as Text, not marked
    /// required and with no table binding.
    /// </summary>
    public struct JwlROMetalType
    {
        public TransColumnPropertiesData colData;

        public JwlROMetalType(int position, string address)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = JwlColNames.MetalTypeId.ToString();
            colData.Caption = "Metal Type";
            colData.DataType = FDataTypes.Text.ToString();
            colData.MstTypeGroup = new MstType()
            {
                Id = Convert.ToInt64(JwlMstTypeGroups.JwlMetalType)
            };
            colData.Position = position;
            colData.Address = address;
        }
    }

    public struct JwlSIMetalType
    {
        public TransColumnPropertiesData colData;

        /// <summary>
        /// Binds to HMetalTypeId rather than MetalTypeId and leaves required and read-only to the
        /// caller, so one struct serves both editable and locked uses.
        /// </summary>
        public JwlSIMetalType(int position, string address,bool isRequired,bool isReadOnly)
        {
            colData = new TransColumnPropertiesData();
            colData.ColumnName = JwlColNames.HMetalTypeId.ToString();
            colData.Caption = "Metal Type";
            colData.DataType = FDataTypes.NumberText.ToString();
            colData.IsRequired = isRequired;
            colData.IsReadOnly = isReadOnly;
            colData.MstTypeGroup = new MstType()
            {
                Id = Convert.ToInt64(JwlMstTypeGroups.JwlMetalType)
            };
            colData.Position = position;
            colData.Address = address;
        }
    }
}
