/*
 * Runs a modal dialog in which the user spreads a known total quantity across sizes for one
 * product row. The constructor builds the layout from FBarcodeAddProductsDesign and lays out the
 * header and body. It sets the header BCTotalQty to the quantity passed in, then blocks in
 * ShowDialog until the window closes. OK closes the dialog only when the body Qty values sum to
 * that total; otherwise a warning is shown and the dialog stays open. Each committed row edit is
 * stamped with the Party value of the originating row, and the Delete menu item removes rows
 * through the designer.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace ZendaVan.FusilDesigner
{
    public class FBarcodeAddProductsUC : FusilBaseTrans
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public CustomWindow cwin;
        /// <summary>
        /// The row that opened the dialog; its Party value is copied into every body row whose edit
        /// is committed.
        /// </summary>
        private FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;
        public FBarcodeAddProductsUC(FTransDynamicData rowData, decimal qty, List<CommonMstData> sizesList, List<TransColumnPropertiesData> bodyColsList)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            FBarcodeAddProductsDesign _pSADesign = new FBarcodeAddProductsDesign(this);
            _configData = _pSADesign.GetBCAddProductsColumns(sizesList, bodyColsList);
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // mainGridPanel wraps mainGrid and is what the window displays; Design fills mainGrid
            // afterwards.
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            Design();
            // This header total is the target that OKCLickValidation compares the summed body
            // quantities against.
            _configData._headerData.AssignKeyValue(FColumnNames.BCTotalQty.ToString(), qty);
            cwin = new CustomWindow(mainGridPanel, "OK", "Close", "Size Details ", false);
            cwin.Height = 500;
            cwin.Width = 900;
            // Handlers must be attached before ShowDialog, which does not return until the window
            // has closed.
            cwin.Loaded += cwin_Loaded;
            cwin.btnOk.Click += btnOk_Click;
            // OKClicked is set to true only in btnOk_Click, and only after validation passes;
            // closing any other way leaves it unset here.
            cwin.ShowDialog();
        }
        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper focusHelper = new FControlsFocusHelper();
            focusHelper.ScreenOpenFirstControlGotFocus(_configData);
        }
        private void Design()
        {
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            // The grid returned by BodyDesignProcess replaces mainGrid.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            if (OKCLickValidation())
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
        }

        private bool OKCLickValidation()
        {
            BFD bBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            decimal totalbackQty = 0;
            // Sums Qty over every body row. With a header total of 10, rows of 4 and 6 pass, while
            // rows of 4 and 5 fail. The comparison is exact decimal equality.
            for (int i = 0; i < bBfd.dgBody._bodyDataSource.Count(); i++)
            {
                totalbackQty += bBfd.dgBody._bodyDataSource[i].GetDecimalTValue(FColumnNames.Qty.ToString());
            }

            if (_configData._headerData.GetDecimalTValue(FColumnNames.BCTotalQty.ToString()) == totalbackQty)
                return true;
            else
            {
                new CustomMessageBox(MessageType.Warning, "Please Enter Valid Quantity").ShowDialog();
                return false;
            }

        }
        /// <summary>
        /// Copies body rows from another configuration into this one's matching bodies by address,
        /// skipping bodies without rows. Each copy is a new ObservableCollection, so adding or
        /// removing rows here leaves the source list unchanged. Summary rows are then refreshed.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD currBFD = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        currBFD.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        currBFD.dgBody.ItemsSource = currBFD.dgBody._bodyDataSource;
                        currBFD.dgBody.UpdateSummaryData(currBFD);
                    }
                }
            }
        }
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            BFD bBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            default:
                                break;
                        }
                    }
                }
                // Whenever columnData is non-null, header Balance is recomputed as BillValue minus
                // Payments; for example 500 − 200 gives 300.
                _configData._headerData.AssignKeyValue(FColumnNames.Balance.ToString(), _configData._headerData.GetDecimalTValue(FColumnNames.BillValue.ToString()) - _configData._headerData.GetDecimalTValue(FColumnNames.Payments.ToString()));

            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            // A null result from RowEditEndingProcess is returned unchanged and nothing is
            // stamped.
            FTransDynamicData currentRecord = _dh.RowEditEndingProcess(dg, e, bfd);
            if (currentRecord != null)
                currentRecord.AssignKeyValue(FColumnNames.CDLedgerContraAccount.ToString(), _rowData.GetCMDTValue(FColumnNames.Party.ToString()));

            return currentRecord;
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmi = sender as CustomMenuItem;
                if (cmi != null)
                {
                    // Matches the "Delete" header set in FBarcodeAddProductsDesign. Any other
                    // sender, or a null one, yields null.
                    if (cmi.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(cmi, _configData, this);
                    }
                }
            }
            return null;
        }
    }
}
