/*
 * Shows a modal buy-back entry window for one parent transaction row and stores what the user
 * enters back into that row under the BB key. The constructor builds the column configuration,
 * applies role-based settings, designs only the body grid, restores any buy-back data saved in the
 * row earlier, and opens the dialog. OK validates the entries and carries the body totals forward
 * into the row. Configuration changes rebuild the window from scratch.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;
using System.Xml.Serialization;
using System.Windows.Threading;
using TalleTor.FusilEnums;
using Helpers = ZendaVan.BriroRen.Helpers;

namespace ZendaVan.FusilDesigner
{
    public class FBuyBack : FusilBaseTrans, IFSubWindowConfig
    {
        /// <summary>
        /// Design helper bound to this window; it builds the body and handles row edit-ending and
        /// deletion.
        /// </summary>
        FusilTransDesigner _dh;
        CustomGrid mainGrid;//fusil grid variable creation
        public FICustomWindow cwin;
        /// <summary>
        /// Parent row that supplies saved buy-back data and receives the BB configuration and
        /// totals.
        /// </summary>
        FTransDynamicData _rowData;

        /// <summary>
        /// No header is designed here, only the body. ShowDialog at the end blocks, so the
        /// constructor returns only after the window closes.
        /// </summary>
        public FBuyBack(FTransDynamicData rowData)
        {
            _rowData = rowData;
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            FBuyBackDesign b = new FBuyBackDesign(this);
            _configData = b.GetBuyBackCols();
            if (_configData.screenFunctionalityList == null)
                _configData.screenFunctionalityList = new List<ScreenLevelFunctionalityData>();

            // Role-based screen configuration is applied before the body is designed so that the
            // grid reflects it.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.BuyBack), LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Rows saved by an earlier OK are reloaded into the new grid.
            if (rowData.GetTValue(Helpers.FColumnNames.BB.ToString()) != null && rowData.GetTValue(Helpers.FColumnNames.BB.ToString()) is FTransFeaturesData)
            {
                GetExistingData((FTransFeaturesData)rowData.GetTValue(Helpers.FColumnNames.BB.ToString()));
            }

            // The window wraps mainGrid directly, without an outer grid.
            cwin = new FICustomWindow(mainGrid, "OK", "Close", "Buy Back", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            cwin.Loaded += cwin_Loaded;
            cwin._ButtonOkClickEvent += btnOk_Click;
            cwin.ShowDialog();//OTS Window opening
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper cf = new FControlsFocusHelper();
            cf.ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Row commits are delegated to the design helper.
        /// </summary>
        public override FTransDynamicData DataGridRowEditEnding(FTransEntryDataGrid dg, DataGridRowEditEndingEventArgs e, BFD bfd)
        {
            return _dh.RowEditEndingProcess(dg, e, bfd);
        }

        /// <summary>
        /// Method is used to configure window height and width based on config data
        /// </summary>
        /// <param name="configdata">Return Config Data</param>
        /// <returns>Return's the Config DATA</returns>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // A size of 0 is taken as unset and replaced by the 500 x 900 default; the same object
            // is changed and returned.
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 900;
            return configdata;
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            //Checking grid contains atleast certain number of data
            BFD _bfd = _fdh.GetBFD(Helpers.FTabs.B1.ToString(), _configData);
            // Header and body validation run only when the B1 grid has more than one row; with
            // zero or one row the window stores the data and closes without validating.
            if (_bfd.dgBody._bodyDataSource.Count() >1)
            {
                FusilTransValidationHelper fvh = new FusilTransValidationHelper();
                if(fvh.HeaderValidation(_configData,_configData._headerData))
                {
                    //Body Validation
                    fvh = new FusilTransValidationHelper();
                   if(fvh.BodyValidation(_configData))
                    {
                        //Closing Event
                        cwin.OKClicked = true;
                        // The configuration is stored under FCols.BB here, but under
                        // Helpers.FColumnNames.BB in the branch without validation.
                        _rowData.AssignKeyValue(FCols.BB.ToString(), _configData);
                        FusilFormulaAndFunctionProcess RutValidation = new FusilFormulaAndFunctionProcess();
                        RutValidation.CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                        cwin.Close();
                    }
                }
            }
            else
            {
                //Closing Event
                cwin.OKClicked = true;
                _rowData.AssignKeyValue(Helpers.FColumnNames.BB.ToString(), _configData);
                FusilFormulaAndFunctionProcess RutValidation = new FusilFormulaAndFunctionProcess();
                RutValidation.CarryForwordTotals(_configData.BfdList.ToArray(), _rowData);
                cwin.Close();
            }
        }

        private void GetExistingData(FTransFeaturesData existConfigData)
        {
            // Each saved body with rows is matched by address to the current body, placed in a new
            // collection and rebound, and its summary is recomputed.
            if (existConfigData.BfdList.Count() > 0)
            {
                for (int i = 0; i < existConfigData.BfdList.Count(); i++)
                {
                    if (existConfigData.BfdList[i].dgBody._bodyDataSource.Count() > 0)
                    {
                        BFD _bfdtemp = _fdh.GetBFD(existConfigData.BfdList[i].address, _configData);
                        _bfdtemp.dgBody._bodyDataSource = new System.Collections.ObjectModel.ObservableCollection<FTransDynamicData>(existConfigData.BfdList[i].dgBody._bodyDataSource);
                        _bfdtemp.dgBody.ItemsSource = _bfdtemp.dgBody._bodyDataSource;
                        _bfdtemp.dgBody.UpdateSummaryData(_bfdtemp);
                    }
                }
            }
        }

        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowdata)
        {
            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }

        #region Override
        /// <summary>
        /// Only a context-menu item whose header is "Delete" is handled; anything else returns
        /// null.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cm = sender as CustomMenuItem;
                if(cm!=null)
                {
                    if(cm.Header.Equals("Delete"))
                    {
                        return _dh.RowDeleteProcess(cm,_configData,this);
                    }
                }
            }
            return null;
        }

        #region IFSubWindowConfig
        /// <summary>
        /// After new settings are applied successfully, this window closes and a new FBuyBack is
        /// built for the same row, opening a new dialog.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper cnh = new FConfigHelper();
            if (cnh.AssignSubWindowConfiguration(TalleTor.LandevelEnums.FOtherTabs.BuyBack, _configData, this))
            {
                cwin.Close();
                new FBuyBack(_rowData);
            }
        }
        #endregion

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FBuyBackDesign b = new FBuyBackDesign(this);
            return b.GetBuyBackCols();
        }
        /// <summary>
        /// Default buy-back columns with the default window size applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FBuyBackDesign b = new FBuyBackDesign(this);
            FTransFeaturesData configdata = b.GetBuyBackCols();
            configdata = SetWindowHeightWidth(configdata);
            return configdata;
        }
        #endregion
    }
}
