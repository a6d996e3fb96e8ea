/*
 * Opens a payments sub-window for one transaction row and stores the entered payment grid back on
 * that row. The constructor builds the configuration, applies role-based screen settings, gives a
 * lone body row the parent row's CLMTID, restores payments saved earlier under the Pay key, then
 * calls ShowDialog as its last step. OK saves the configuration under Pay and carries totals into
 * the row, validating only when the grid has more than one row. Row edits and deletes pass through
 * the shared designer, and the config buttons return fresh payment defaults.
 */
using System;
using System.Windows;
using GarlaRex.Rules;
using GarlaRex.ControlFactory;
using ZendaVan.BriroRen.Tool;
using GarlaRex.Helpers;
using System.Linq;
using System.Windows.Controls;
using ZendaVan.BriroRen.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.Constants;

namespace ZendaVan.LandevelDesigner
{
    public class FInfinityPayments : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        int _transactionType;
        EditTransDetails _editTransDetails;
        public FInfinityPayments(FTransDynamicData rowData, int transactionType, EditTransDetails editTransDetails)
        {
            _editTransDetails = editTransDetails;
            _rowData = rowData;
            _transactionType = transactionType;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            FIPaymentsDesign fd = new FIPaymentsDesign(this);
            _configData = fd.GetPaymentsCols();
            // The design may return a null list, so it is created before AddRange.
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new System.Collections.Generic.List<ScreenLevelFunctionalityData>();
            _configData.screenFunctionalityList.AddRange(fd.GetFunctionality(_configData, _transactionType));
            // The returned configuration replaces the design defaults and is picked by the PAYMENT
            // tab and the logged-in user's role.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.PAYMENT), LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // With exactly one row that row gets the parent's CLMTID; with none or several nothing
            // is assigned.
            if (bfd.dgBody._bodyDataSource.Count == 1)
            {
                bfd.dgBody._bodyDataSource[0].AssignKeyValue(FCols.CLMTID.ToString(), _rowData.GetCMDTValue(FCols.CLMTID.ToString()));
            }
            // Payments are restored only when the Pay value is an FTransFeaturesData, as stored by
            // the OK handler.
            if (rowData.GetTValue(ButtonNamesEnums.Pay.ToString()) != null && rowData.GetTValue(ButtonNamesEnums.Pay.ToString()) is FTransFeaturesData)
            {
                GetExistingData((FTransFeaturesData)rowData.GetTValue(ButtonNamesEnums.Pay.ToString()));
            }
            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Payments", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // The OK handler is wired before ShowDialog, since the dialog is shown inside this
            // constructor.
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.ShowDialog();

        }
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // Zero means unset: height 0 becomes 500 and width 0 becomes 900, while nonzero sizes
            // are kept.
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0) configdata.WindowWidth = 900;
            return configdata;
        }
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData RowData = _dh.RowEditEndingProcess(dg, e, bfd);
            // Each edited row inherits the parent's Party value; a null result is returned
            // unchanged.
            if (RowData != null)
                RowData.AssignKeyValue(FColumnNames.Party.ToString(), _rowData.GetCMDTValue(FColumnNames.Party.ToString()));
            return RowData;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // With zero or one row, header and body validation are skipped; otherwise both must
            // pass or the window stays open.
            if (bfd.dgBody._bodyDataSource.Count() > 1)
            {
                if (new LandevelTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new LandevelTransValidationHelper().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        _rowData.AssignKeyValue(ButtonNamesEnums.Pay.ToString(), _configData);
                        new LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.Pay.ToString(), _configData);
                new LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
        }
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    // Sections with no rows are skipped, so the matching section keeps its current
                    // rows.
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        var bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        // Items go into a new collection, so the saved configuration and this grid
                        // do not share one list; the grid is rebound and its summary recomputed.
                        bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                }
            }
        }
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                var item = sender as CustomMenuItem;
                if (item != null)
                {
                    // Only "Delete" is handled; other headers, non-menu senders and null give
                    // null.
                    if (item.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcessForSubWindows(item, _configData, this, _editTransDetails);
                    }
                }
            }
            return null;
        }
        public void GetConfigData(object sender)
        {
            // When the helper reports success this window closes and an FPayments window opens for
            // the same row.
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.PAYMENT, _configData, this))
            {
                cwin.Close();
                new FPayments(_rowData, _transactionType, _editTransDetails);
            }
        }

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // The sender is ignored; a fresh default payments layout with default window size is
            // returned.
            FTransFeaturesData configData = new FPaymentsDesign().GetPaymentsCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // Restore returns the same fresh defaults as the config button.
            FTransFeaturesData configData = new FPaymentsDesign().GetPaymentsCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
    }
}
