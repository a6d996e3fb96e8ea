/*
 * Builds a small popup with OK and Close buttons for putting a transaction on hold. The
 * constructor gets the hold layout from HoldTransDesign and has FusilTransDesigner lay its header
 * out on a new grid. It then fills in the given voucher series and number and wraps the grid in a
 * 300 by 150 window, exposed as cwin.
 */
using System;
using ZendaVan.BriroRen.Helpers;
using TalleTor.FusilEnums;
using TalleTor.DataModel;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using System.Windows;
using ZendaVan.Others;
using ZendaVan.FusilDesigner;

namespace ZensaTro.Transactions
{
    public class SMHoldTransactionUC:IDisposable
    {
        #region Dynamic Grid related
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FTransFeaturesData _configData;
        #endregion
        public FICustomWindow cwin;

        public SMHoldTransactionUC(string vs, int vno)
        {
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            HoldTransDesign hd = new HoldTransDesign();
            _configData = hd.GetHolTransactionCols();
            _dh.GetHeaderDesignProcess(_configData, this.mainGrid);
            // These values are set after the header design step has run on the grid.
            _configData._headerData.AssignKeyValue(FCols.FVS.ToString(), vs);
            _configData._headerData.AssignKeyValue(FCols.FVNO.ToString(), vno);
            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Hold Transaction", false);
            cwin.Height = 150;
            cwin.Width = 300;
        }

        public void Dispose()
        {
            
        }
    }
}
