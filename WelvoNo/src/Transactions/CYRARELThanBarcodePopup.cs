/*
 * Shows a small quantity dialog for one row, with a read-only balance quantity and a required
 * quantity to enter, laid out from a header design that ThanBarQtyDesign builds. The constructor
 * builds the design, seeds the balance, attaches the Loaded and OK handlers and then opens the
 * window. Clicking OK runs OKCLickValidation on the entered quantity, the body quantity passed in
 * and the balance. Only a passing check sets OKClicked and closes the window. Close leaves
 * OKClicked untouched by this class.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.Others;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace WelvoNo.Transactions
{
    public class CYRARELThanBarcodePopup : FBaseIFControls, IDisposable
    {
        private FusilTransDesigner _dh;

        private CustomGrid mainGrid = new CustomGrid();

        public FTransFeaturesData _configData;

        public FICustomWindow cwin;

        FTransDynamicData _rowData;
        /// <summary>
        /// Body quantity from the caller, which OKCLickValidation adds to the entered Qty before
        /// comparing the sum with the balance.
        /// </summary>
        decimal _bodyQty;
        public CYRARELThanBarcodePopup(FTransDynamicData rowData, decimal balQty, decimal bodyQty)
        {
            _rowData = rowData;
            _bodyQty = bodyQty;
            _dh = new FusilTransDesigner(this);
            _configData = new ThanBarQtyDesign().GetThanBarQtyCols();
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            // The row's own BalQty wins when it is positive, so a row at 0 or below falls back to
            // the balQty argument. For example, a row BalQty of 0 with balQty 12 shows 12.
            if(_rowData.GetDecimalTValue(FCols.BalQty.ToString())>0)
            {
                _configData._headerData.AssignKeyValue(FCols.BalQty.ToString(), _rowData.GetDecimalTValue(FCols.BalQty.ToString()));

            }
            else
            {
            _configData._headerData.AssignKeyValue(FCols.BalQty.ToString(), balQty);

            }
            cwin = new GarlaRex.ControlFactory.FICustomWindow(mainGrid, "OK", "Close", "Qty Updation", false);
            // The handlers are attached before ShowDialog, so the first field gets focus on load
            // and OK always goes through validation.
            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            cwin.btnOk.Click += btnOk_Click;
            cwin.Height = 150;
            cwin.Width = 300;
            cwin.ShowDialog();
        }

        void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);
        }
        public void Dispose()
        {
            
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if(OKCLickValidation())
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
        }
        private bool OKCLickValidation()
        {
            // The first check needs the absolute sum of the body quantity and the entered Qty to
            // be no more than BalQty, and BalQty to be non-zero. Body 3 with Qty 2 and BalQty 10
            // gives 5, which passes. Body 8 with Qty 5 gives 13, which shows "Qty exceeded". A
            // BalQty of 0 fails here for any Qty.
            if(Math.Abs(_bodyQty+_configData._headerData.GetDecimalTValue(FCols.Qty.ToString()))<=
                _configData._headerData.GetDecimalTValue(FCols.BalQty.ToString()) &&
                _configData._headerData.GetDecimalTValue(FCols.BalQty.ToString())!=0)
            {
                // The second check rejects a Qty of zero or below and a Qty above BalQty. Body -4
                // with Qty 2 and BalQty 10 passes the first test, since the absolute sum is 2, and
                // passes here too. Qty 0 reaches the error below.
                if(_configData._headerData.GetDecimalTValue(FCols.BalQty.ToString())>=
                    _configData._headerData.GetDecimalTValue(FCols.Qty.ToString())&&
                    _configData._headerData.GetDecimalTValue(FCols.Qty.ToString())>0)
                {
                    return true;
                }
                else
                {
                    new CustomMessageBox(MessageType.ErrorMessage, "Qty should be less than balqty or qty should be grater than zero.").ShowDialog();
                    return false;

                }
            }

            else
            {
                new CustomMessageBox(MessageType.ErrorMessage, "Qty exceeded.Please enter valid quantity").ShowDialog();
                return false;

            }

            
        }
    }

    public struct ThanBarQtyDesign
    {
        public ThanBarQtyDesign(object iContextMenu)
            : this()
        {

        }
        /// <summary>
        /// Builds one header group on the General tab holding BalQty, then Qty. Each position comes
        /// from HeaderColsList.Count() before its add, so BalQty gets 0 and Qty gets 1.
        /// </summary>
        public FTransFeaturesData GetThanBarQtyCols()
        {
            FTransFeaturesData configData = new FTransFeaturesData(0);
            configData.DefaultVS = "TH";
            HFD hfdls = new HFD(0);
            hfdls.MaxHeaderHeight = 200.0;
            hfdls.GridLength = 100.0;
            hfdls.address = FTabs.Generaltab.ToString();
            hfdls.RowDefinitions = 0;
            hfdls.ColumnDefinitions = 0;
            configData.HeaderColsList.Add(BalQty(configData.HeaderColsList.Count(), hfdls.address));
            configData.HeaderColsList.Add(Qty(configData.HeaderColsList.Count(), hfdls.address));
            configData.HfdList.Add(hfdls);

            return configData;
        }
        /// <summary>
        /// Read-only, so the balance shown in the dialog can't be edited there.
        /// </summary>
        private TransColumnPropertiesData BalQty(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = FCols.BalQty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsReadOnly=true

            };
            return tsc;
        }
        /// <summary>
        /// Required decimal field that holds the quantity checked by OKCLickValidation.
        /// </summary>
        private TransColumnPropertiesData Qty(int position, string address)
        {
            TransColumnPropertiesData tsc = new TransColumnPropertiesData
            {
                ColumnName = FCols.Qty.ToString(),
                DataType = FDataTypes.Decimal.ToString(),
                Position = position,
                Address = address,
                IsRequired=true
            };
            return tsc;
        }
        
    }
}
