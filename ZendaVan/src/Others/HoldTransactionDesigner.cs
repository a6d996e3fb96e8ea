/*
 * Defines a small form for holding a point-of-sale transaction. HoldTransDesign describes one
 * header group, "Hold", with two required fields: voucher series and voucher number.
 * HoldTransactionUC builds a grid from that description and pre-fills both fields from its
 * arguments. It then wraps the grid in a 150 by 300 window with OK and Close buttons. The
 * constructor creates the window but does not show it.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.Others
{
    public class HoldTransactionUC : IDisposable
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FTransFeaturesData _configData;
        public FICustomWindow cwin;

        public HoldTransactionUC(string vs, int vno)
        {

            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            HoldTransDesign _designer = new HoldTransDesign();

            // The configuration has to exist before the designer builds the header grid from it;
            // the voucher values are written into its header data only after the grid is built.
            this._configData = _designer.GetHolTransactionCols();
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

           
            // Series and number go into the header data under the same column names the design
            // gives its two fields; vno is an int, while the number column's data type is Decimal.
            _configData._headerData.AssignKeyValue(FCols.VoucherSeries.ToString(), vs);
            _configData._headerData.AssignKeyValue(FCols.VoucherNo.ToString(), vno);

            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Hold Transaction", false);

            cwin.Height = 150d;
            cwin.Width = 300d;
        }

        public void Dispose()
        {
            
        }
    }

    public struct HoldTransDesign
    {
        public HoldTransDesign(object iContextMenu)
        {

        }

        public FTransFeaturesData GetHolTransactionCols()
        {
            var trans = new FTransFeaturesData();
            // The default voucher series for this screen is the literal "POSHold".
            trans.DefaultVS = "POSHold";

            #region #. Header
            // A single header group with maximum height 200 and grid length 100; both definitions
            // counts are zero.
            var HFD1 = new HFD();
            HFD1.MaxHeaderHeight = 200;
            HFD1.GridLength = 100;
            HFD1.GBName = "Hold";

            HFD1.address = FTabs.H1.ToString();

            HFD1.RowDefinitions = 0;
            HFD1.ColumnDefinitions = 0;

            #region #. HFD1 Columns
            // Each column takes its Position from the list count before it is added, so voucher
            // series gets 0 and voucher number gets 1, both in group H1.
            trans.HeaderColsList.Add(GetVoucherSeries(trans.HeaderColsList.Count(), HFD1.address));
            trans.HeaderColsList.Add(GetVoucherNo(trans.HeaderColsList.Count(), HFD1.address));
            #endregion

            trans.HfdList.Add(HFD1);
            #endregion

            return trans;
        }

        TransColumnPropertiesData GetVoucherSeries(int position, string address)
        {
            // Voucher series is a required string field captioned "VS".
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VoucherSeries.ToString(),
                DataType = FDataTypes.String.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption="VS"
            };
            return iTC;
        }

        TransColumnPropertiesData GetVoucherNo(int position, string address)
        {
            // Voucher number is a required decimal field captioned "V No".
            TransColumnPropertiesData iTC = new TransColumnPropertiesData()
            {
                ColumnName = FCols.VoucherNo.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsRequired = true,
                Caption="V No"
            };
            return iTC;
        }
    }
}
