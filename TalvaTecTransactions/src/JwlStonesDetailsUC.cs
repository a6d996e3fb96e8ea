/*
 * A modal window for entering the stone lines of one parent row. The constructor builds the
 * layout, applies the role's saved screen settings, designs the grid, wires handlers and calls
 * ShowDialog, so it returns only after the window closes. On load, stone data already stored in
 * the parent row under StonesDetails is copied into the grid. Leaving a body cell recalculates
 * that line's weight, carat and charges and refreshes totals. OK validates the body, stores the
 * whole configuration back in the parent row and passes its totals on.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constants = TalleTor.Constants;

namespace TalvaTec.Transactions
{
    public class JwlStonesDetailsUC : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;

        public JwlStonesDetailsUC(FTransDynamicData rowData)
        {
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            JwlStonesDetailsDesign design = new JwlStonesDetailsDesign(this);
            _configData = design.GetSystemDefinedColumns(false);
            _configData.screenFunctionalityList = design.Functionality(_configData);
            // The saved configuration for the OldGoldPurchaseSubWindow screen and the current
            // user's role replaces the system-defined layout before the grid is designed.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.OldGoldPurchaseSubWindow), Constants.LoginUserSession._userRoleId, _configData);
            mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);
            Design();
            BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
            ObservableCollection<FTransDynamicData> rowDataList = _dexph.GetBodyDataSource(bfd);
            // When the body holds a single row, its stone quantity starts at 1.
            if (rowDataList.Count == 1)
                rowDataList[0].AssignKeyValue(JwlColNames.StonesQty.ToString(), 1);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Old Gold", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            // Handlers must be attached before ShowDialog, which blocks until the window closes.
            cwin.Loaded += cwin_Loaded;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(cwin__ButtonOkClickEvent);
            cwin.ShowDialog();
        }

        /// <summary>
        /// For each saved body tab that has rows, the grid with the same address in the current
        /// layout gets a new collection of those rows. It is then rebound to that collection and
        /// its summary totals are recalculated. Tabs without rows are skipped.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD bfd1 = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        bfd1.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bfd1.dgBody.ItemsSource = bfd1.dgBody._bodyDataSource;
                        bfd1.dgBody.UpdateSummaryData(bfd1);
                    }
                }
            }
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            return MenuItemClicksProcess(sender);
        }

        /// <summary>
        /// Only a menu item whose header is "Delete" is handled; any other sender returns null.
        /// </summary>
        private FTransDynamicData MenuItemClicksProcess(object sender)
        {
            if (sender != null)
            {
                GarlaRex.ControlFactory.CustomMenuItem item = sender as GarlaRex.ControlFactory.CustomMenuItem;
                if (item != null)
                {
                    if (item.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(item, _configData, this);
                    }
                }
            }
            return null;
        }

        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return _dh.RowEditEndingProcess(dg, e, bfd);
        }

        /// <summary>
        /// While body validation fails nothing happens and the window stays open. On success the
        /// whole current configuration is stored in the parent row under StonesDetails, which
        /// cwin_Loaded reads back the next time the window opens for that row. The body tabs and
        /// the parent row then go to CarryForwordTotals before the window closes.
        /// </summary>
        void cwin__ButtonOkClickEvent(object sender, RoutedEventArgs e)
        {
            if (new LandevelTransValidationHelper().BodyValidation(_configData))
            {
                cwin.OKClicked = true;

                _rowData.AssignKeyValue(JwlColNames.StonesDetails.ToString(), _configData);

                new LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
                cwin.Close();
            }
        }

        private void Design()
        {
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            new FControlsFocusHelper().ScreenOpenFirstControlGotFocus(_configData);

            // The type check also rules out null, so only stored stone configuration is reloaded.
            if (_rowData.GetTValue(JwlColNames.StonesDetails.ToString()) != null && _rowData.GetTValue(JwlColNames.StonesDetails.ToString()) is FTransFeaturesData)
            {
                GetExistingData(((FTransFeaturesData)_rowData.GetTValue(JwlColNames.StonesDetails.ToString())));
            }
        }

        /// <summary>
        /// Summary totals are refreshed for any body column, even without a row; the per-column
        /// recalculations need a row.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            // Picking a stone (Id > 0) sets its quantity to 1.
                            case "StoneId":
                                if (rowData.GetCMDTValue(JwlColNames.StoneId.ToString()).Id > 0)
                                    rowData.AssignKeyValue(JwlColNames.StonesQty.ToString(), 1);
                                break;
                            // A quantity or carat change recomputes weight from carat before
                            // charges. A weight change instead recomputes carat from weight, so
                            // either edit keeps the two in step.
                            case "StonesQty":
                            case "Carat":
                                GetStonesWeight(rowData);
                                GetStoneValue(rowData);
                                break;
                            case "StonesWeight":
                                GetCaratValue(rowData);
                                GetStoneValue(rowData);
                                break;
                            case "StonesAmount":
                                GetStoneValue(rowData);
                                break;
                        }
                    }
                    bfd.dgBody.UpdateSummaryData(bfd);
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        /// <summary>
        /// Weight becomes carat times the factor from JwlCalculationHelper; with carat 0 or less
        /// the existing weight is kept. Example: carat 2 and factor f give weight 2f.
        /// </summary>
        private void GetStonesWeight(FTransDynamicData rowData)
        {
            if (rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) > 0)
            {
                rowData.AssignKeyValue(JwlColNames.StonesWeight.ToString(), rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) * new JwlCalculationHelper().GetStoneCaratCalculationMenber());
            }
        }

        private void GetCaratValue(FTransDynamicData rowData)
        {
            if (rowData.GetDecimalTValue(JwlColNames.StonesWeight.ToString()) > 0)
            {
                rowData.AssignKeyValue(JwlColNames.Carat.ToString(), rowData.GetDecimalTValue(JwlColNames.StonesWeight.ToString()) * new JwlCalculationHelper().GetStoneWeightCalculationMenber());
            }
        }

        /// <summary>
        /// Charges are quantity × carat × amount, e.g. 3 × 0.5 × 1000 = 1500; a zero in any of them
        /// gives 0.
        /// </summary>
        private void GetStoneValue(FTransDynamicData rowData)
        {
            rowData.AssignKeyValue(JwlColNames.StonesCharges.ToString(), (
                    rowData.GetDecimalTValue(JwlColNames.StonesQty.ToString()) *
                    rowData.GetDecimalTValue(JwlColNames.Carat.ToString()) *
                    rowData.GetDecimalTValue(JwlColNames.StonesAmount.ToString())));
        }

        /// <summary>
        /// Fills in only dimensions that are still 0, using 400 high and 750 wide. Values already
        /// set are kept.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 750;

            return configdata;
        }

        /// <summary>
        /// Passes only when the body grid has at least one row; otherwise it shows an error and
        /// returns false.
        /// </summary>
        private bool OKCLickValidation()
        {
            BFD bfd = _fdh.GetBFD(FTabs.TransBodyTab.ToString(), _configData);
            if (_dexph.GetRowsCountOfBody(bfd) > 0)
            {
                return true;
            }
            else
            {
                new GarlaRex.ControlFactory.CustomMessageBox(TalleTor.LandevelEnums.MessageType.Error, "Body should have atleast one row").ShowDialog();
                return false;
            }
        }
       
        /// <summary>
        /// When the helper accepts the new sub-window configuration, this window closes and a fresh
        /// instance opens for the same parent row. Its constructor rebuilds the layout with the new
        /// settings and shows its own dialog.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.OldGoldPurchaseSubWindow, _configData, this))
            {
                cwin.Close();
                new JwlStonesDetailsUC(_rowData);
            }
        }

        /// <summary>
        /// The struct's default constructor passes no context-menu object, so the editable layout's
        /// Delete item is built with a null handler.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new JwlStonesDetailsDesign().GetSystemDefinedColumns(false);
        }

        /// <summary>
        /// Same system-defined layout, with the default 400 by 750 size filled in where unset.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData = new JwlStonesDetailsDesign().GetSystemDefinedColumns(false);
            configData = SetWindowHeightWidth(configData);
            return configData;
        }

    }
}
