/*
 * Defines a hidden but required autocomplete column whose lookup is limited to the BarcodePolicy
 * master type group. The System import serves Convert.ToInt64, which turns that enum into the
 * numeric group Id.
 */
using System;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;

namespace ZensaTro.Transactions
{
    public struct SMBarcodePolicy
    {
        public TransColumnPropertiesData colData;

        public SMBarcodePolicy(int position, string address)
        {
         colData = new TransColumnPropertiesData
            {
                ColumnName = FCols.fcBarcodePolicyId.ToString(),
                DataType=FDataTypes.AutoComplete.ToString(),
                Caption= "Barcode Policy",
                MstTypeGroup=new MstType { Id=Convert.ToInt64(MstTypeGroups.BarcodePolicy)},
                Position=position,
                Address=address,
                IsHidden = true,
                IsRequired = true
            };
        }
    }
}
