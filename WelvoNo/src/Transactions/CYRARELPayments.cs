/*
 * Opens a modal "Payments" window for one parent row. The constructor builds the grid from
 * CYRARELPaymentsDesign plus the screen configuration for the user's role, and reloads payment
 * rows saved on that row earlier. It then blocks in ShowDialog, so it returns only after the
 * window closes. On OK, the whole configuration is stored back on the parent row under the
 * Payments key and its totals are carried forward to that row. Row edits and deletes go through
 * the designer _dh.
 */
using TalleTor;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.Rules;
using System.Collections.Generic;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.FusilDesigner;
using System.Linq;
using System;
using ZendaVan.Others;
using GarlaRex.Helpers;
using TalleTor.FusilEnums;
using TalleTor.Constants;
using GarlaRex.ControlFactory;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;

namespace WelvoNo.Transactions
{
    public class CYRARELPayments : FusilBaseTrans
    {
        /// <summary>
        /// _dh runs the grid build, row-edit and row-delete processes for this screen; _rowData is
        /// the parent row, which is read from and written back to.
        /// </summary>
        private FusilTransDesigner _dh;
        private CustomGrid mainGrid;
        public CustomWindow cwin;
        private FTransDynamicData _rowData;

        public CYRARELPayments(FTransDynamicData rowData, int transactionType)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            CYRARELPaymentsDesign _gc = new CYRARELPaymentsDesign(this);
            _configData = _gc.GetPaymentsCols();
            // The list is created here when the design returns it as null, so the AddRange below
            // has a target.
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            _configData.screenFunctionalityList.AddRange(_gc.GetFunctionality(_configData, transactionType));

            // The role-specific settings replace _configData before the grid is built from it.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.TabForPaymentSalesSummary), LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            BFD bodyPayments = _fdh.GetBFD(FTabs.Tab10.ToString(), _configData);
            // When the Tab10 grid holds exactly one row, that row gets the parent row's Select
            // value, the same value DataGridRowEditEnding puts on edited rows.
            if (bodyPayments.dgBody._bodyDataSource.Count == 1)
                bodyPayments.dgBody._bodyDataSource[0].AssignKeyValue(FCols.Select.ToString(), _rowData.GetCMDTValue(FCols.Select.ToString()));
            // Payments stored by an earlier OK are restored only when the stored value is an
            // FTransFeaturesData.
            if (rowData.GetTValue(ButtonNamesEnums.Payments.ToString()) != null && rowData.GetTValue(ButtonNamesEnums.Payments.ToString()) is FTransFeaturesData)
            {
                GetExistingData((FTransFeaturesData)rowData.GetTValue(ButtonNamesEnums.Payments.ToString()));
            }
            cwin = new CustomWindow(mainGrid, "OK", "Close", "Payments", false)
            {
                Height = 500,
                Width = 900
            };
            // The handler is attached before ShowDialog, which blocks until the window closes.
            cwin.btnOk.Click += btnOk_Click;
            cwin.ShowDialog();
        }

        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData rowData = _dh.RowEditEndingProcess(dg, e, bfd);
            // Every committed row gets the parent's Select value; a null from the edit process is
            // returned unchanged.
            if (rowData != null) rowData.AssignKeyValue(FCols.Select.ToString(), _rowData.GetCMDTValue(FCols.Select.ToString()));
            return rowData;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            BFD bodyPayments = _fdh.GetBFD(FTabs.Tab10.ToString(), _configData);
            // Validation runs only when there is more than one row; with zero or one row, OK is
            // accepted directly. If either check fails, nothing is stored and the window stays
            // open.
            if (bodyPayments.dgBody._bodyDataSource.Count() > 1)
            {
                if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new FusilTransValidationHelper().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        // The whole configuration is stored, and GetExistingData reads back this
                        // same object the next time the window opens for this row.
                        _rowData.AssignKeyValue(ButtonNamesEnums.Payments.ToString(), _configData);
                        new FusilFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.Payments.ToString(), _configData);
                new FusilFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
        }

        /// <summary>
        /// Restores saved rows body by body, matching each to the current body with the same
        /// address; saved bodies with no rows are skipped. A new ObservableCollection is built from
        /// the saved rows, bound to the grid, and the summary totals are recalculated.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD bodyGr = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        bodyGr.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bodyGr.dgBody.ItemsSource = bodyGr.dgBody._bodyDataSource;
                        bodyGr.dgBody.UpdateSummaryData(bodyGr);
                    }
                }
            }
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem menu = sender as CustomMenuItem;
                if (menu != null)
                {
                    // Only a "Delete" item is handled; any other sender, or a sender that is not a
                    // CustomMenuItem, returns null.
                    if (menu.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(menu, _configData, this);
                    }
                }
            }
            return null;
        }
    }
}
