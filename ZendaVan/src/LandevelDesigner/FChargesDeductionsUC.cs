/*
 * Opens a modal charges-and-deductions sub-window for one parent transaction row and writes the
 * edited grid configuration back onto that row. The constructor builds the column configuration
 * and applies the role's saved screen settings. It lays out the body grid, seeds the contra
 * account from the parent's party or account-group value, reloads any earlier entries stored under
 * the CD key, and then blocks in ShowDialog. While the window is open, the focus-loss and row-edit
 * overrides keep charges and deductions exclusive and restamp the contra account. OK validates,
 * stores the configuration on the parent row and carries totals forward. Every handler shares
 * _configData and reaches the B1 body through _fdh.GetBFD.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalleTor;
using TalleTor.DataModel;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;

using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using ZendaVan.BriroRen.Tool;

using System.Windows;
using System.Windows.Controls;

namespace ZendaVan.LandevelDesigner
{
    public class FChargesDeductionsUC : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        /// <summary>
        /// Kept so the window can be rebuilt with the same arguments when its configuration is
        /// reassigned.
        /// </summary>
        int _transactionType = 0;
        /// <summary>
        /// Holds the key name used to read the parent's party value, not the value itself; it is
        /// set once in the constructor and reused on every row edit.
        /// </summary>
        string partyName = string.Empty;
        /// <summary>
        /// Passed on to the sub-window row delete and to a rebuilt window.
        /// </summary>
        EditTransDetails _editTransDetails;
        public FChargesDeductionsUC(FTransDynamicData rowData, int transactionType, EditTransDetails editTransDetails)
        {
            _editTransDetails = editTransDetails;
            _transactionType = transactionType;
            _rowData = rowData;

            _dh = new LandevelTransDesigner(this);

            mainGrid = new CustomGrid();
            FChargesDeductionsDesign fDesign = new FChargesDeductionsDesign(this);

            _configData = fDesign.GetChargesDeductionCols();

            // The list can come back null from the design class, so it is created here before
            // AddRange.
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // Transaction-specific functionality is appended to the design's own entries instead
            // of replacing them.
            _configData.screenFunctionalityList.AddRange(fDesign.GetFunctionality(_configData, transactionType));

            //commom method execution
            _configData = new ZendaVan.LandevelDesigner.FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(LandevelEnums.FOtherTabs.Charges_Deductions), TalleTor.Constants.LoginUserSession._userRoleId, _configData);
            // Must run after ApplyConfiguration so the grid is laid out from the role-adjusted
            // configuration.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            
            //Carry Forwarding Account
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            // Parent rows that carry a Party column supply the contra account from it; all others
            // fall back to the account-group column.
            if (_rowData._MyDict.ContainsKey(FColumnNames.Party.ToString()))
                partyName = FColumnNames.Party.ToString();
            else
                partyName = LandevelEnums.FCols.MorderAccountGroup.ToString();

            // Only when the body holds exactly one row is that row given the contra account up
            // front; later rows receive it in DataGridRowEditEnding.
            if (bfd.dgBody._bodyDataSource.Count == 1)
            {
                bfd.dgBody._bodyDataSource[0].AssignKeyValue(FColumnNames.CDLedgerContraAccount.ToString(), _rowData.GetCMDTValue(partyName));
            }

            // A CD value that is an FTransFeaturesData means this window was opened and confirmed
            // before, so its rows are reloaded instead of starting empty.
            if (rowData.GetTValue(ButtonNamesEnums.CD.ToString()) != null &&
               rowData.GetTValue(ButtonNamesEnums.CD.ToString()) is FTransFeaturesData)
            {
                GetExistingData((FTransFeaturesData)rowData.GetTValue(ButtonNamesEnums.CD.ToString()));
            }

            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Charges Deductions", false, this);

            // Must run before Height and Width are read, since a zero size in the configuration
            // means no size was saved.
            _configData = SetWindowHeightWidth(_configData);

            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.Loaded += Cwin_Loaded;

            // ShowDialog blocks, so the constructor returns only after the window closes and the
            // caller reads the results from rowData.
            cwin.ShowDialog();
        }

        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // Focus goes to the first column of the last row, for example row index 2 when three
            // rows exist.
            if (e != null && bfd.dgBody != null && bfd.dgBody._bodyDataSource != null)
                DataGridHelper.FirstRowFocusToFirstColumn(bfd.dgBody, bfd.dgBody._bodyDataSource.Count() - 1);

            // Formula columns are recomputed for every row on load, because rows reloaded by
            // GetExistingData arrive with stored values only.
            for (int i = 0; i < bfd.dgBody._bodyDataSource.Count(); i++)
            {
                new LandevelFormulaAndFunctionProcess().AllFormulaColsCalculation(bfd.dgBody._bodyDataSource[i], _configData._headerData, bfd.bodyColsList);
            }
        }
        /// <summary>
        /// Treats 0 as unset and falls back to 500 by 900; it changes the passed object and returns
        /// that same object.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;

            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 900;

            return configdata;
        }
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // Header and body validation run only when the body has more than one row; with one
            // row or none the data is accepted as it is.
            if (bfd.dgBody._bodyDataSource.Count() > 1)
            {
                if (new LandevelTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new LandevelTransValidationHelper().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        // The whole configuration, not just the rows, is stored under the CD key;
                        // the constructor later checks for it there to reload entries.
                        _rowData.AssignKeyValue(ButtonNamesEnums.CD.ToString(), _configData);

                        // Totals are carried forward after the configuration is stored, so the
                        // parent row ends up with both the rows and their sums.
                        new LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);

                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.CD.ToString(), _configData);

                new LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);

                cwin.Close();
            }

        }
        /// <summary>
        /// Copies each saved body that has rows into the matching body of the fresh configuration,
        /// matched by its address, and rebinds the grid so totals show.
        /// </summary>
        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        var bfd = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        // A new collection is built over the same row objects, so the grid gets
                        // its own list while rows still come from the saved configuration.
                        bfd.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                        // Summary totals are refreshed here because assigning ItemsSource alone
                        // does not recompute them.
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                }
            }
        }
        /// <summary>
        /// Reacts only to body columns, whose addresses start with "B". Charges and deductions are
        /// kept exclusive before the row's taxes are recalculated.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            var bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            if (columnData != null)
            {
                if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "CDAccount":
                                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, true);
                                break;
                            case "CDCharges":
                                // Entering a charge clears any deduction: with Deductions 50 and
                                // Charges then set to 20, Deductions becomes 0 before the taxes
                                // are recalculated.
                                if (rowData.GetDecimalTValue(FColumnNames.CDDeductions.ToString()) > 0 && rowData.GetDecimalTValue(FColumnNames.CDCharges.ToString()) > 0)
                                    rowData.AssignKeyValue(FColumnNames.CDDeductions.ToString(), 0);
                                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, true);
                                break;
                            case "CDDeductions":
                                // The reverse rule applies here: a positive deduction zeroes both
                                // Charges and TotalCharges, and the recalculation gets false
                                // instead of true.
                                if (rowData.GetDecimalTValue(FColumnNames.CDCharges.ToString()) > 0 && rowData.GetDecimalTValue(FColumnNames.CDDeductions.ToString()) > 0)
                                {
                                    rowData.AssignKeyValue(FColumnNames.CDCharges.ToString(), 0);
                                    rowData.AssignKeyValue(FColumnNames.CDTotalCharges.ToString(), 0);
                                }
                                new LandevelTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, false);
                                break;
                            default:
                                break;
                        }
            }
                    // Runs for any body column, even with a null row, so grid totals stay current.
                    bfd.dgBody.UpdateSummaryData(bfd);
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        /// <summary>
        /// Every committed row is stamped with the parent's contra account, which covers rows added
        /// after the first.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            FTransDynamicData rowData = _dh.RowEditEndingProcess(dg, e, bfd);

            if (rowData != null)
            {
                rowData.AssignKeyValue(FColumnNames.CDLedgerContraAccount.ToString(), _rowData.GetCMDTValue(partyName));
            }
            return rowData;
        }
        public override FTransDynamicData MenuItemClick(Object sender)
        {
            if (sender != null)
            {
                CustomMenuItem currency = sender as CustomMenuItem;

                if (currency != null)
                {
                    // Only the "Delete" menu entry is handled; any other item, or a sender that is
                    // not a CustomMenuItem, returns null.
                    if (currency.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcessForSubWindows(currency, _configData, this, _editTransDetails);
                    }
                }
            }
            return null;
        }

        public void GetConfigData(Object sender)
        {
            //Carry out the Master Button Clicking Process

            FConfigHelper fcf = new FConfigHelper();
            // When the configuration is reassigned, the window is closed and rebuilt with the same
            // inputs so the new layout applies; the new instance opens modally from inside this
            // handler.
            if (fcf.AssignSubWindowConfiguration(LandevelEnums.FOtherTabs.Charges_Deductions, _configData, this))
            {
                cwin.Close();
                new FChargesDeductionsUC(_rowData,_transactionType,_editTransDetails);
            }
        }

        /// <summary>
        /// Returns the untouched design defaults without a window size, unlike the restore handler
        /// below.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData _transData;
            FChargesDeductionsDesign design = new FChargesDeductionsDesign();
            _transData = design.GetChargesDeductionCols();
            return _transData;
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData _transData;
            FChargesDeductionsDesign design = new FChargesDeductionsDesign();
            _transData = design.GetChargesDeductionCols();

            // Restore also applies the default 500 by 900 size, so a restored configuration never
            // carries a zero size.
            _transData = SetWindowHeightWidth(_transData);
            return _transData;
        }
    }
}
