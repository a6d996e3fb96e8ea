/*
 * Shows a modal charges-and-deductions grid for one parent transaction row and writes the edited
 * configuration back into that row. The constructor builds the column configuration, applies
 * role-based screen settings, designs the grid, restores earlier edits stored on the row, then
 * blocks on ShowDialog. While the dialog is open, the focus-loss and row-edit overrides
 * recalculate taxes and stamp rows with the parent's sequence number. OK stores the configuration
 * on the parent row under the Transaction key and carries totals forward. _configData and _rowData
 * are shared by every handler.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using Constants = TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WelvoNo.Transactions
{
    public class CYRARELChargesDeductionsUC : FusilBaseTrans, IFSubWindowConfig
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        /// <summary>
        /// Kept so GetConfigData can rebuild the window with the same transaction type.
        /// </summary>
        int _transactionType = 0;
        public CYRARELChargesDeductionsUC(FTransDynamicData rowData, int transactionType)
        {
            _transactionType = transactionType;
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();

            CYRARELChargesDeductionsDesign rtax = new CYRARELChargesDeductionsDesign(this);
            _configData = rtax.GetChargesDeductionCols();
            // Guarding null lets the AddRange below run without throwing.
            if (_configData.screenFunctionalityList == null) _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            _configData.screenFunctionalityList.AddRange(rtax.GetFunctionality(_configData, transactionType));
            // Runs after the functionality list is filled, so the role's settings are applied to
            // the complete configuration, which then replaces _configData.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.ChargeAndDe), Constants.LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            var _bh = _fdh.GetBFD(FTabs.SubBody1.ToString(), _configData);
            // When the grid starts with exactly one row, that row is tied to the parent by setting
            // its FTransID to the parent's SequenceNumber.
            if (_bh.dgBody._bodyDataSource.Count == 1) _bh.dgBody._bodyDataSource[0].AssignKeyValue(FCols.FTransID.ToString(), 
                _rowData.GetCMDTValue(FCols.SequenceNumber.ToString()));
			
            // A configuration saved by an earlier OK is stored on the parent row under the
            // Transaction key; the type check ignores any other value kept there.
            if ((_rowData.GetTValue(ButtonNamesEnums.Transaction.ToString()) != null) && (_rowData.GetTValue(ButtonNamesEnums.Transaction.ToString()) is FTransFeaturesData))
            {
                GetExistingData((FTransFeaturesData)_rowData.GetTValue(ButtonNamesEnums.Transaction.ToString()));
            }

            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Charges Deductions", false, this);
            cwin.Height = 500;
            cwin.Width = 900;
            // Subscribed before ShowDialog because ShowDialog blocks this constructor until the
            // window closes.
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.ShowDialog();
        }
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            var _bh = _fdh.GetBFD(FTabs.SubBody1.ToString(), _configData);
            // With more than one row, header and body validation must both pass or the window
            // stays open; with one row or none, the data is saved without validation.
            if (_bh.dgBody._bodyDataSource.Count() > 1)
            {
                if (new FusilTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new FusilTransValidationHelper().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;
                        // Stored under the same key the constructor reads, so reopening the window
                        // restores these rows.
                        _rowData.AssignKeyValue(ButtonNamesEnums.Transaction.ToString(), _configData);
                        new FusilFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(ButtonNamesEnums.Transaction.ToString(), _configData);
                new FusilFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
            
        }

        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            // Each saved body that has rows is matched by address to a body in the current
            // configuration, gets a copy of those rows in a new collection, is rebound and has its
            // summary refreshed; bodies without rows keep their defaults.
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int count = 0; count < existConfigData.BfdList.Count(); count++)
                {
                    if (existConfigData.BfdList[count].dgBody._bodyDataSource.Count() > 0)
                    {
                        var Searcher = _fdh.GetBFD(existConfigData.BfdList[count].address, _configData);
                        Searcher.dgBody._bodyDataSource =
                             new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[count].dgBody._bodyDataSource);
                        Searcher.dgBody.ItemsSource = Searcher.dgBody._bodyDataSource;
                        Searcher.dgBody.UpdateSummaryData(Searcher);
                    }
                }
            }
        }

        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            // Fetched up front because the summary is refreshed for any body-column focus loss,
            // even when rowData is null.
            var _bh = _fdh.GetBFD(FTabs.SubBody1.ToString(), _configData);
            
            if (columnData != null)
            {
                // Only body columns, whose address starts with "B", trigger recalculation.
                if (columnData.Address.StartsWith("B"))
                {
                    if (rowData != null)
                    {
                        switch (columnData.ColumnName)
                        {
                            case "CDAccount":
                                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, true);
                                break;
                            case "CDCharges":
                                // A charge keeps only its debit amount: when both debit and credit
                                // are positive, the credit is cleared before taxes are calculated
                                // with the charges flag set.
                                if (rowData.GetDecimalTValue(FCols.DrAmountLCY.ToString()) > 0 && rowData.GetDecimalTValue(FCols.CrAmountLCY.ToString()) > 0)
                                {
                                    rowData.AssignKeyValue(FCols.CrAmountLCY.ToString(), 0m);
                                }
                                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, true);
                                // Local currency amount is the tax plus the SC, SBC and KKC parts;
                                // for example 10 + 2 + 1 + 1 gives 14.
                                rowData.AssignKeyValue(FCols.LocalCurrencyAmt.ToString(), rowData.GetDecimalTValue(FCols.CDChargesTaxAmount.ToString()) + rowData.GetDecimalTValue(FCols.CDChargesSC.ToString()) + rowData.GetDecimalTValue(FCols.CDChargesSBC.ToString()) + rowData.GetDecimalTValue(FCols.CDChargesKKC.ToString()));
                                break;
                            case "CDDeductions":
                                // Mirror of the charges case: a deduction keeps only its credit
                                // amount, and taxes are calculated with the flag cleared.
                                if (rowData.GetDecimalTValue(FCols.CrAmountLCY.ToString()) > 0 && rowData.GetDecimalTValue(FCols.DrAmountLCY.ToString()) > 0)
                                {
                                    rowData.AssignKeyValue(FCols.DrAmountLCY.ToString(), 0m);
                                }
                                new FusilTransHelper().CalculateChargesDeductionsTaxes(rowData, _rowData, false);
                                break;
                            
                        }
                    }
                    _bh.dgBody.UpdateSummaryData(_bh);
                }
            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }

        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            // Every row that finishes editing gets the parent's sequence number, matching the
            // single starting row stamped in the constructor.
            FTransDynamicData rawRowData = _dh.RowEditEndingProcess(dg, e, bfd);
            if (rawRowData != null)
                rawRowData.AssignKeyValue(FCols.FTransID.ToString(), _rowData.GetCMDTValue(FCols.SequenceNumber.ToString()));

            return rawRowData;
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cusMenu = sender as CustomMenuItem;
                if (cusMenu != null)
                {
                    // Only the "Delete" menu entry is handled; every other item falls through to
                    // return null.
                    if (cusMenu.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(cusMenu, _configData, this);
                    }
                }
            }
            return null;
        }

        public void GetConfigData(object sender)
        {
            var configHelper = new FConfigHelper();
            // When the sub-window configuration is accepted, this window closes and a new instance
            // is built for the same row and type; its constructor opens its own dialog showing the
            // new configuration.
            if(configHelper.AssignSubWindowConfiguration(FOtherTabs.ChargeAndDe, _configData, this))
            {
                cwin.Close();
                CYRARELChargesDeductionsUC rbc = new CYRARELChargesDeductionsUC(_rowData,_transactionType);
            }
        }

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // Returns the default column layout built without this control, with no functionality
            // list or role settings applied.
            FTransFeaturesData _configData;
            var rtax = new CYRARELChargesDeductionsDesign();
            _configData = rtax.GetChargesDeductionCols();
            return _configData;
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            // Restore yields the same default layout as the configure button.
            FTransFeaturesData _configData;
            var rtax = new CYRARELChargesDeductionsDesign();
            _configData = rtax.GetChargesDeductionCols();
            return _configData;
        }
    }
}
