/*
 * Builds the layout data for the hold-transaction popup: one header group on the first tab,
 * holding a required voucher series text box and a required voucher number combo.
 * GetHolTransactionCols creates the feature data, adds the two columns through the private
 * builders, and then registers the header group. The builders only fill in and return a column
 * description and share no state.
 */
using System;
using System.Linq;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using GarlaRex.Rules;

namespace ZensaTro.Transactions
{
    public struct HoldTransDesign
    {
        public HoldTransDesign(object iContextMenu)
        {
        }
        public FTransFeaturesData GetHolTransactionCols()
        {
            FTransFeaturesData data = new FTransFeaturesData(0);
            data.DefaultVS = "POSHold";
            // Header 
            HFD hfd3 = new HFD(0);
            hfd3.MaxHeaderHeight = 200;
            hfd3.GridLength = 100;
            hfd3.GBName = "Hold";
            hfd3.address = FTabs.Tab1.ToString();
            hfd3.RowDefinitions = 0;
            hfd3.ColumnDefinitions = 0;
            // Each position is the list count before the add, so the series column gets 0 and the
            // number column gets 1. Reordering these two lines swaps their positions.
            data.HeaderColsList.Add(GetVoucherSeries(data.HeaderColsList.Count(), hfd3.address));
            data.HeaderColsList.Add(GetVoucherNo(data.HeaderColsList.Count(), hfd3.address));

            // The group is added after its columns, and each column carries the same address
            // string as the group, here the name of Tab1.
            data.HfdList.Add(hfd3);

            return data;
        }
        private TransColumnPropertiesData GetUnHold(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = FCols.FNARI.ToString(),
                DataType = FDataTypes.BUTTON.ToString(),
                Position = position,
                Address = address,
                Width = 220,
                Caption = "Un Hold"
            };
            return _data;
        }
        private TransColumnPropertiesData GetVoucherSeries(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = FCols.FVS.ToString(),
                DataType = FDataTypes.TEXTBOX_AUTO.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "VS"
            };

            return _data;
        }
        private TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            TransColumnPropertiesData _data = new TransColumnPropertiesData()
            {
                ColumnName = FCols.FVNO.ToString(),
                DataType = FDataTypes.COMBO_FIXED.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption = "V No"
            };

            return _data;
        }
    }
}
