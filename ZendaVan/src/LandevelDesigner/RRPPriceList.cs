/*
 * Describes a hidden "RRP PriceList" column of type PLCCODE, filled from fixed settings plus the
 * caller's position and address.
 */
using System;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;

namespace ZendaVan.LandevelDesigner
{
    public struct RRPPriceList
    {
        #region Instance Fields

        public TransColumnPropertiesData colData;

        #endregion

        #region Construction

        public RRPPriceList(int position, string address)
        {
            // MstTypeGroup gets only an Id, the underlying number of RRPPRICELISTSALES via
            // Convert.ToInt64; its Name is left unset, unlike in FCardAccount and FCashAccount.
            colData = new TransColumnPropertiesData
            {
                ColumnName = FColumnNames.RRPPriceList.ToString(),
                DataType = FDataTypes.PLCCODE.ToString(),
                Caption = "RRP PriceList",
                MstTypeGroup = new PrivoLia.MstType
                {
                    Id = Convert.ToInt64(MstTypeGroups.RRPPRICELISTSALES)
                },
                Position = position,
                Address = address,
                IsHidden = true
            };
        }

        #endregion
    }
}
