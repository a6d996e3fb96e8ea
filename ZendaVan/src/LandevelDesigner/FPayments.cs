/*
 * Builds and shows a modal Payments window holding one editable grid tab addressed B1, and stores
 * what the user enters back on the caller's row. The constructor takes the column layout from
 * FPaymentsDesign and adds ledger posting rules chosen by the transaction type. It then applies
 * role-based screen configuration, builds the grid, presets the Party value and reloads any
 * earlier payment data found on the row under the Pay key. On OK, the whole configuration is
 * written back under that same key and its totals are carried forward to the row, which is how the
 * next opening finds it again.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor;
using TalleTor.DataModel;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constants = TalleTor.Constants;

namespace ZendaVan.LandevelDesigner
{
    /// <summary>
    /// Sub-window controller whose grid events and context-menu callbacks come back to it through
    /// the overrides below.
    /// </summary>
    public class FPayments: LandevelBaseTrans, IFSubWindowConfig
    {

        /// <summary>
        /// Designer helper built with this instance; it builds the grid body and handles row edits
        /// and deletes.
        /// </summary>
        private LandevelTransDesigner _dh = null;
        private CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        int _transactionType;
        EditTransDetails _editTransDetails;        
        /// <summary>
        /// Because ShowDialog blocks, this constructor only returns after the window has closed, so
        /// every handler must be wired before the last call.
        /// </summary>
        public FPayments(FTransDynamicData rowData, int transactionType, EditTransDetails editTransDetails)
        {
            _editTransDetails = editTransDetails;
            _rowData = rowData;
            _transactionType = transactionType;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();

            FPaymentsDesign po = new FPaymentsDesign(this);
            _configData = po.GetPaymentsCols();

            //Set Functionality Data
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            // Appends to any functionality already in the configuration: type 1 gets purchase
            // (debit) ledger rules, type 2 gets sales (credit) rules, and any other type adds
            // none.
            _configData.screenFunctionalityList.AddRange(po.GetFunctionality(_configData, _transactionType));

            // ApplyConfiguration returns the configuration that is used from here on, so later
            // steps must read _configData and not the earlier object.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(TalleTor.LandevelEnums.FOtherTabs.ChargesDeductions), Constants.LoginUserSession._userRoleId, _configData);

            // The grid must be built here before GetBFD can find the B1 tab and its data source
            // below.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);

            BFD bsBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);
            // Only when the grid starts with exactly one row is that row seeded with the caller's
            // Party value; with zero or several rows nothing is preset.
            if (bsBfd.dgBody._bodyDataSource.Count == 1)
            {
                bsBfd.dgBody._bodyDataSource[0].AssignKeyValue(FColumnNames.Party.ToString(), this._rowData.GetCMDTValue(FColumnNames.Party.ToString()));

            }

            // Saved data is reloaded only when the Pay value is an FTransFeaturesData; any other
            // stored type is ignored. This runs after the Party seeding, so a tab with saved rows
            // has its seeded row replaced.
            if (rowData.GetTValue(ButtonNamesEnums.Pay.ToString()) != null)
            {
                if (rowData.GetTValue(ButtonNamesEnums.Pay.ToString()) is FTransFeaturesData)
                {
                    GetExistingData((FTransFeaturesData)rowData.GetTValue(ButtonNamesEnums.Pay.ToString()));
                }
            }



            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Payments", false, this);
            // Fills in the 500 by 900 defaults for any size the configuration left at zero.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin._ButtonOkClickEvent += new FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.Loaded += Cwin_Loaded;
            cwin.ShowDialog();

        }

        /// <summary>
        /// Once the window has loaded, moves focus to the first column of the last row, index Count
        /// - 1. For example, 3 rows focus index 2, and an empty source passes -1.
        /// </summary>
        private void Cwin_Loaded(object sender, RoutedEventArgs e)
        {

            BFD bsBfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            if (e != null && bsBfd.dgBody != null && bsBfd.dgBody._bodyDataSource != null)
                GarlaRex.Helpers.DataGridHelper.FirstRowFocusToFirstColumn(bsBfd.dgBody, bsBfd.dgBody._bodyDataSource.Count - 1);

        }

        /// <summary>
        /// Treats zero as unset, so an explicit height or width is kept and only a missing
        /// dimension gets its default. The same object is changed and returned.
        /// </summary>
        FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {

            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 900;
            return configdata;

        }

        /// <summary>
        /// After the designer's normal row processing, stamps the caller's Party on the edited row
        /// so each row carries it. A null row is returned unchanged.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            var row = _dh.RowEditEndingProcess(dg, e, bfd);
            if (row != null)
            {
                row.AssignKeyValue(FColumnNames.Party.ToString(), this._rowData.GetCMDTValue(FColumnNames.Party.ToString()));

            }
            return row;
        }

        /// <summary>
        /// With more than one row, both header and body validation must pass before anything is
        /// stored; if either fails, the window stays open. With zero or one row, the data is stored
        /// and the window closes without validation.
        /// </summary>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {

            BFD bfd = _fdh.GetBFD(FTabs.B1.ToString(), _configData);

            if (bfd.dgBody._bodyDataSource.Count() > 1)
            {
                if (new LandevelTransValidationHelper().HeaderValidation(_configData, _configData._headerData))
                {
                    if (new LandevelTransValidationHelper().BodyValidation(_configData))
                    {
                        cwin.OKClicked = true;


                        // Stores the full configuration, not just its rows, under the Pay key,
                        // where the constructor reads it back through GetExistingData.
                        _rowData.AssignKeyValue(ButtonNamesEnums.Pay.ToString(), _configData);


                        // Runs after the store so the totals come from the same tabs the row now
                        // holds.
                        new GarlaRex.Helpers.LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }

            else
            {
                cwin.OKClicked = true;


                _rowData.AssignKeyValue(ButtonNamesEnums.Pay.ToString(), _configData);


                new GarlaRex.Helpers.LandevelFormulaAndFunctionProcess().CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }



        }

        /// <summary>
        /// For each saved tab with at least one row, finds the tab with the same address in the
        /// current configuration. It copies the row references into a new ObservableCollection,
        /// rebinds the grid and recomputes its summary. Saved tabs with no rows leave the current
        /// tab as it is.
        /// </summary>
        void GetExistingData(FTransFeaturesData existConfigData)
        {
            if (existConfigData.BfdList.Count() > 0)
            {


                for (int j = 0; j < existConfigData.BfdList.Count(); j++)
                {
                    if (existConfigData.BfdList[j].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD bfd = _fdh.GetBFD(existConfigData.BfdList[j].address, _configData);
                        // Using a new collection means adding or removing rows here does not
                        // change the saved list's membership, though the row objects are shared.
                        bfd.dgBody._bodyDataSource = new ObservableCollection<FTransDynamicData>(existConfigData.BfdList[j].dgBody._bodyDataSource);
                        bfd.dgBody.ItemsSource = bfd.dgBody._bodyDataSource;
                        bfd.dgBody.UpdateSummaryData(bfd);
                    }
                }
            }
        }

        /// <summary>
        /// Only a CustomMenuItem whose header equals "Delete" is acted on; a null sender, a
        /// different type or any other header returns null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {

            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if (cm != null)
                {
                    if (cm.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcessForSubWindows(cm, this._configData, this, _editTransDetails);
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// When the helper reports that a new configuration was assigned, closes this window and
        /// opens a fresh one with the same arguments so the grid is rebuilt from it. Rows entered
        /// in the closed window are not carried over unless they were stored under Pay before.
        /// </summary>
        public void GetConfigData(object sender)
        {

            FConfigHelper helper = new FConfigHelper();
            if (helper.AssignSubWindowConfiguration(TalleTor.LandevelEnums.FOtherTabs.ChargesDeductions, this._configData, this))
            {
                cwin.Close();
                new FPayments(_rowData, _transactionType, _editTransDetails);
            }
        }

        /// <summary>
        /// Returns the default layout with its default size. The struct is built with its
        /// parameterless constructor, so no Delete menu item is attached and no ledger
        /// functionality is added.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData fData = new FPaymentsDesign().GetPaymentsCols();
            fData = SetWindowHeightWidth(fData);
            return fData;
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData fData = new FPaymentsDesign().GetPaymentsCols();
            fData = SetWindowHeightWidth(fData);
            return fData;
        }
    }

    /// <summary>
    /// Supplies the column layout and ledger posting rules for the Payments window.
    /// </summary>
    public struct FPaymentsDesign
    {
        IFContextMenu _iContextMenu;
        /// <summary>
        /// The argument is kept only when it implements IFContextMenu; otherwise the Delete menu
        /// item is left out.
        /// </summary>
        public FPaymentsDesign(object iContextMenu)
        {
            _iContextMenu = iContextMenu as IFContextMenu;
        }
        /// <summary>
        /// Builds one body tab B1 with a required footer and eight columns. Each column is given
        /// the current column count as its index, so they are numbered 0 to 7 in the order added.
        /// </summary>
        public FTransFeaturesData GetPaymentsCols()
        {
            FTransFeaturesData insData = new FTransFeaturesData(0);

            insData.DefaultVS = "SO";

            #region Body

            BFD bdesign = new BFD(0);
            bdesign.TabName = "Payments";
            bdesign.address = FTabs.B1.ToString();
            bdesign.RequiredFooter = 1;
            if (_iContextMenu != null)
            {
                CustomMenuItem cmenu = new CustomMenuItem(_iContextMenu, "Delete");
                cmenu.address = bdesign.address;
                bdesign._menuItemsList = new CustomMenuItem[] { cmenu };
            }

            bdesign.bodyColsList.Add(new PayAccount(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayHeaderAccount(bdesign.bodyColsList.Count(), bdesign.address).colData);          
            bdesign.bodyColsList.Add(new PayAmount(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayInstrumentType(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayInstrumentNo(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayInstrumentDate(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayInstrumentDetails(bdesign.bodyColsList.Count(), bdesign.address).colData);
            bdesign.bodyColsList.Add(new PayNarration(bdesign.bodyColsList.Count(), bdesign.address).colData);
            insData.BfdList.Add(bdesign);

            #endregion
            return insData;
        }

        /// <summary>
        /// Picks the ledger rules by transaction type: 1 is purchase, 2 is sales, and anything else
        /// gives an empty list.
        /// </summary>
        public List<ScreenLevelFunctionalityData> GetFunctionality(FTransFeaturesData configData, int transactionType)
        {

            if (transactionType == 1)
            {
                return GetPurchaseLedgerFunctionality(configData);
            }
            else if (transactionType == 2)
            {
                return GetSalesLedgerFunctionality(configData);
            }
            else
                return new List<ScreenLevelFunctionalityData>();

        }

        /// <summary>
        /// One ledger entry: the Payments amount from tab B1 is posted against the Party account,
        /// with the row's PayAccount as the contra account.
        /// </summary>
        internal List<ScreenLevelFunctionalityData> GetSalesLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();

            ScreenLevelFunctionalityData _screenLevelFunctionalityData = new ScreenLevelFunctionalityData(0);

            _screenLevelFunctionalityData.address = FTabs.B1.ToString();
            FTransLedgerData _ledger = new FTransLedgerData(0);

            _ledger.Key = FColumnNames.Payments.ToString();
            _ledger.Date = FColumnNames.Date.ToString();
            _ledger.BranchId = FColumnNames.Branch.ToString();
            _ledger.AccountId = FColumnNames.Party.ToString();
            _ledger.ContraAccountId = FColumnNames.PayAccount.ToString();
            _ledger.ContraAccountIdTabName = FTabs.B1.ToString();
            // Sales and purchase differ only here and in the tab-name field: the amount is a
            // credit for sales and a debit in the purchase version below.
            _ledger.Credit = FColumnNames.Payments.ToString();
            _ledger.Narration = FColumnNames.Narration.ToString();
            _ledger.NarrationTabName = FTabs.B1.ToString();
            _ledger.CreditTabName = FTabs.B1.ToString();
            _ledger.TabId = LedgerTabIds.HF.ToString();
            _screenLevelFunctionalityData._screenLevelLedgerList.Add(_ledger);
            list.Add(_screenLevelFunctionalityData);

            return list;
        }

        internal List<ScreenLevelFunctionalityData> GetPurchaseLedgerFunctionality(FTransFeaturesData configData)
        {
            List<ScreenLevelFunctionalityData> list = new List<ScreenLevelFunctionalityData>();

            ScreenLevelFunctionalityData _screenLevelFunctionalityData = new ScreenLevelFunctionalityData(0);

            _screenLevelFunctionalityData.address = FTabs.B1.ToString();
            FTransLedgerData _ledger = new FTransLedgerData(0);

            _ledger.Key = FColumnNames.Payments.ToString();
            _ledger.Date = FColumnNames.Date.ToString();
            _ledger.BranchId = FColumnNames.Branch.ToString();
            _ledger.AccountId = FColumnNames.Party.ToString();
            _ledger.ContraAccountId = FColumnNames.PayAccount.ToString();
            _ledger.ContraAccountIdTabName = FTabs.B1.ToString();
            // Debit mirrors the Credit side used for sales.
            _ledger.Debit = FColumnNames.Payments.ToString();
            _ledger.Narration = FColumnNames.Narration.ToString();
            _ledger.NarrationTabName = FTabs.B1.ToString();
            _ledger.DebitTabName = FTabs.B1.ToString();
            _ledger.TabId = LedgerTabIds.HF.ToString();
            _screenLevelFunctionalityData._screenLevelLedgerList.Add(_ledger);
            list.Add(_screenLevelFunctionalityData);

            return list;
        }
    }
}
