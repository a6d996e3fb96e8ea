/*
 * Runs a modal "Charges Deductions" sub-window for one transaction row, where costs are entered in
 * a single body grid. The constructor loads the standard columns and functionality and overlays
 * the user role's saved screen configuration. It then builds the grid, reloads any cost data
 * already stored on the row under the IC key, sizes the window and blocks in ShowDialog. When the
 * window loads, every row's formulas are recalculated. On OK the whole configuration, with its
 * rows, is stored back on the row and its totals are carried forward into it. Reconfiguring closes
 * the window and opens a new instance on the same row.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.Others
{
    public class ImportCostsUC : FusilBaseTrans, IFSubWindowConfig
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;

        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        EditTransDetails _editTransDetails;

        public ImportCostsUC(FTransDynamicData rowData, EditTransDetails editTransDetails)
        {
            _editTransDetails = editTransDetails;
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            ImportCostsUCDesign _designer = new ImportCostsUCDesign(this);

            this._configData = _designer.GetStandardColumns();

            // The standard columns may come without a functionality list, so one is created before
            // the designer's functionality entries are appended.
            if (_configData.screenFunctionalityList == null) _configData.screenFunctionalityList = new System.Collections.Generic.List<GarlaRex.Helpers.ScreenLevelFunctionalityData>();
            _configData.screenFunctionalityList.AddRange(_designer.GetFunctionality());

            #region  #. Applying Saved Configuration
            FApplyScreenConfigHelper clnApplyConfig = new FApplyScreenConfigHelper();

            // Saved configuration for the ImportCosts screen and the current role is applied after
            // functionality is added, and its result replaces _configData.
            this._configData = clnApplyConfig.ApplyConfiguration(Convert.ToInt32(FOtherTabs.ImportCosts), LoginUserSession._userRoleId, _configData);
            #endregion

            this.mainGrid = _dh.BodyDesignProcess(this._configData, mainGrid);
            var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), _configData); //Body Fields Manipulation

            // Only a value of type FTransFeaturesData stored under the IC key counts as earlier
            // data; any other value leaves the grid as newly built.
            if (rowData.GetTValue(ButtonNamesEnums.IC.ToString()) != null && rowData.GetTValue(ButtonNamesEnums.IC.ToString()) is FTransFeaturesData)
            {
                GetExistingData((FTransFeaturesData)rowData.GetTValue(ButtonNamesEnums.IC.ToString()));
            }

            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Charges Deductions", false, this);
            // A height or width of zero from configuration falls back to 500 or 900.
            this._configData = SetWindowHeightWidth(this._configData);
            cwin.Height = this._configData.WindowHeight;
            cwin.Width = this._configData.WindowWidth;

            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.Loaded += Cwin_Loaded;
            cwin.ShowDialog();
        }

        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {
            var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData); //Body Fields Manipulation
            // Focus goes to the first column of the last row, index Count - 1, when the grid has a
            // data source.
            if (e != null && bfd.dgBody != null && bfd.dgBody._bodyDataSource!=null) DataGridHelper.FirstRowFocusToFirstColumn(bfd.dgBody, bfd.dgBody._bodyDataSource.Count - 1);

            // Recalculates formula columns for each row against the header data, so rows copied
            // from earlier data show current values.
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count; i++)
            {
                FusilFormulaAndFunctionProcess _formulaCalc = new FusilFormulaAndFunctionProcess();
                _formulaCalc.AllFormulaColsCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData, bfd.bodyColsList);
            }
        }

        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0) configdata.WindowHeight = 500;

            if (configdata.WindowWidth == 0) configdata.WindowWidth = 900;

            return configdata;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var bfd = this._fdh.GetBFD(FTabs.B1.ToString(), this._configData); //Body Fields Manipulation
            // With more than one row, header and body validation must both pass; a failure leaves
            // the window open and the row unchanged. With one row or none, the configuration is
            // stored without validation.
            if (bfd.dgBody._bodyDataSource.Count() > 1)
            {
                if (new FusilTransValidationHelper().HeaderValidation(this._configData, this._configData._headerData))
                {
                    if (new FusilTransValidationHelper().BodyValidation(this._configData))
                    {
                        cwin.OKClicked = true;
                        // The full configuration, not just its rows, is stored under the IC key;
                        // the constructor reads it back through GetExistingData the next time this
                        // row is opened.
                        _rowData.AssignKeyValue(ButtonNamesEnums.IC.ToString(), this._configData);
                        new FusilFormulaAndFunctionProcess().CarryForwordTotals(this._configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.IC.ToString(), this._configData);
                new FusilFormulaAndFunctionProcess().CarryForwordTotals(this._configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
        }

        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    // Bodies without rows are skipped; the others are matched by address to the
                    // body of the current configuration.
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        var bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, this._configData); //Body Fields Manipulation

                        // The saved rows are placed in a new ObservableCollection, so adding or
                        // removing rows here does not change the saved list. ItemsSource is
                        // rebound and the summary is recomputed.
                        bfd.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                }
            }
        }

        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData); //Body Fields Manipulation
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
            }

            // Whatever the column, the result is always the base class's.
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, System.Windows.Controls.DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            // Row handling is left entirely to the designer; its result, null included, is
            // returned unchanged.
            var rowData = _dh.RowEditEndingProcess(dg, e, bfd);
            if (rowData != null)
            {
            }

            return rowData;
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                var menu = sender as GarlaRex.ControlFactory.CustomMenuItem;
                if (menu != null)
                {
                    // Only a string header equal to "Delete" routes to the sub-window delete
                    // process; every other item or sender returns null.
                    switch (((MenuItem)menu).Header)
                    {
                        case "Delete":
                            return _dh.RowDeleteProcessForSubWindows(menu, this._configData, this, _editTransDetails);
                        default:
                            break;
                    }
                }
            }

            return null;
        }

        public void GetConfigData(object sender)
        {
            FConfigHelper helper = new FConfigHelper();
            // When the configuration is assigned, this window closes and a new instance reopens on
            // the same row and details, so the saved configuration is loaded again.
            if (helper.AssignSubWindowConfiguration(FOtherTabs.ImportCosts, this._configData, this))
            {
                cwin.Close();
                new ImportCostsUC(this._rowData, this._editTransDetails);
            }
        }

        /// <summary>
        /// Returns the factory columns without any saved configuration; unlike
        /// GetTransConfigRestoreClick, the window size is left unset.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _configData;
            ImportCostsUCDesign _designer = new ImportCostsUCDesign();
            _configData = _designer.GetStandardColumns();

            return _configData;
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _configData;
            ImportCostsUCDesign _designer = new ImportCostsUCDesign();
            _configData = _designer.GetStandardColumns();
            // Restoring also applies the 500 by 900 size fallback, so restored defaults carry a
            // usable window size.
            _configData = SetWindowHeightWidth(_configData);
            return _configData;
        }
    }
}
