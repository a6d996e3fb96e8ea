/*
 * Builds and shows a modal "Modify Row" dialog for one row of a transaction grid. The row's header
 * columns are shown as editable fields, above a barcode body grid whose context menu offers
 * Delete. The constructor runs the whole setup in a fixed order: it builds the default config,
 * applies any saved screen configuration for the user's role, and designs the header and body. It
 * then creates the window, copies the row's current values into the header fields and makes
 * columns read-only by edit category. The config-button handlers build a fresh default config
 * while the open dialog keeps its own.
 */
using System.Collections.Generic;
using System.Linq;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System;

namespace ZensaTro.Transactions
{
    public class SMModifyRowWindow : FusilBaseTrans, IFSubWindowConfig
    {
        private List<TransColumnPropertiesData> _colsList;
        public FTransDynamicData _rowData;
        private IFControls _ifBaseControls;
        public FICustomWindow _cwin;
        private CustomGrid mainGrid;
        private CustomGrid mainGridPanel;
        private string _currentCellValue;
        private FOtherTabs _otEnum;
        private FusilTransDesigner _dh;
        private BFD _mainbfd;
        private string _editCategory;

        /// <summary>
        /// The order below matters: GetConfigData must fill _configData before ApplyConfiguration
        /// reads it. ModifyWindowPreparation must run after the design calls, because it creates
        /// _cwin, which GetConfigData(object) later closes.
        /// </summary>
        public SMModifyRowWindow(FOtherTabs otEnum,List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, IFControls ifBaseControls, string currentCellValue,BFD mainBfd, string editcategory)
        {
            _mainbfd = mainBfd;
            _otEnum = otEnum;
            _colsList = colsList;
            _rowData = rowData;
            _ifBaseControls = ifBaseControls;
            _currentCellValue = currentCellValue;
            _editCategory = editcategory;

            mainGrid = new CustomGrid();
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            GetConfigData();
            _dh = new FusilTransDesigner(ifBaseControls);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(otEnum), LoginUserSession._userRoleId, _configData);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            ModifyWindowPreparation();
            ReadonlyWindowColsByEditCatogery(editcategory);

        }

        private void ReadonlyWindowColsByEditCatogery(string editcategory)
        {
            // With a null or empty category no column is passed to the helper, so the header stays
            // as designed.
            if (!string.IsNullOrEmpty(editcategory))
            {
                for (int i = 0; i < _configData.HeaderColsList.Count(); i++)
                {
                    // A new helper is created for each header column, and each call is given the
                    // shared header data and the category.
                    new FV2DesignerHelper().MakeReadOnlyInventoryAndFinancialColumns(_configData.HeaderColsList[i], _configData._headerData, editcategory);    
                }                
            }            
        }

        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                CustomMenuItem cmenu = sender as CustomMenuItem;

                if (cmenu != null)
                {
                    // The match is exact and case-sensitive, so only the "Delete" item built in
                    // GetConfigData triggers the removal. Every click, handled or not, is still
                    // passed on to the base handler.
                    if (cmenu.Header.Equals("Delete"))
                    {
                        // The body definition is looked up by the "Modify" address, which
                        // GetConfigData gave to both the header and the body.
                        BFD dBfd = _fdh.GetBFD(FTabs.Modify.ToString(), _configData);

                        new FIDevExpHelper().DeleteRowInDevExpGridForModifyRowWindow(dBfd, _configData._headerData,_mainbfd);
                    }
                   
                }
            }
            return base.MenuItemClick(sender);
        }

        /// <summary>
        /// Replaces _configData with a new default config and returns the same object, so callers
        /// that need to keep the open config must save the field first. For example, a current cell
        /// value of "12" gives the title "Modify Row 12".
        /// </summary>
        private FTransFeaturesData GetConfigData()
        {
            _configData = new FTransFeaturesData();
            HFD hfd = new HFD();
            hfd.MaxHeaderHeight = 250;
            hfd.GridLength = 30;
            hfd.GBName = "Modify Row " + _currentCellValue;
            hfd.RowDefinitions = 0;
            hfd.ColumnDefinitions = 0;
            hfd.address = FTabs.Modify.ToString();
            // The header columns are the caller's column list as it is at call time, and the
            // config-button handlers change that list before later calls.
            _configData.HeaderColsList.AddRange(_colsList);
            _configData.HfdList.Add(hfd);

            BFD bfd = new BFD(1);
            bfd.TabName = "Barcodes";
            bfd.address = FTabs.Modify.ToString();
            bfd.RequiredFooter = 1;
            bfd.DontRequiredDefaultRow = 1;
            CustomMenuItem mItem = new CustomMenuItem(this, "Delete");
            mItem.address = bfd.address;
            bfd._menuItemsList = new CustomMenuItem[] { mItem };
            // Each column's index is the current count, so the three barcode columns get indexes
            // 0, 1 and 2 in the order they are added.
            bfd.bodyColsList.Add(new FIBarcodeModify(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodeAvlQty(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodesStatus(bfd.bodyColsList.Count(), bfd.address).colData);
            _configData.BfdList.Add(bfd);
            return _configData;
        }

        private void ModifyWindowPreparation()
        {
            CustomScrollViewer csv = new CustomScrollViewer();

            csv.Content = mainGridPanel;

            _cwin = new FICustomWindow(csv, "Ok", "Close", "Modify",false,this);

            // Defaults apply only where saved configuration left a size at zero.
            _configData = SetWindowHeightWidth(_configData);
            _cwin.Height = _configData.WindowHeight;
            _cwin.Width = _configData.WindowWidth;

            for (int i = 0; i < _configData._headerData._MyDict.Count; i++)
            {
                // Keys are reached by index through ElementAt, so no enumerator is open while
                // AssignKeyValue writes back into the same dictionary.
                KeyValuePair<string, FTransValuesData> valuesPair = _configData._headerData._MyDict.ElementAt(i);
                // Each header key is read from the row data passed in, so the dialog opens showing
                // the row's current values.
                FTransValuesData tValue = _rowData.GetValue(valuesPair.Key);

                _configData._headerData.AssignKeyValue(valuesPair.Key, tValue.TValue);
            }
        }

        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            // For example, a saved height of 0 and width of 450 give a 500 by 450 window.
            if (configdata.WindowHeight.Equals(0))
                configdata.WindowHeight = 500;
            if (configdata.WindowWidth.Equals(0))
                configdata.WindowWidth = 600;
            return configdata;
        }

        public void GetConfigData(object sender)
        {
            // When the sub-window configuration is applied, the dialog is closed and reopened with
            // the same edit category, so the changes take effect.
            if (new FConfigHelper().AssignSubWindowConfiguration(_otEnum, _configData, this))
            {
                _cwin.Close();
                // The new instance reuses the original row, column list, parent body definition
                // and cell value.
                new SMModifyRowWindow(_otEnum, _colsList, _rowData, _ifBaseControls, _currentCellValue, _mainbfd, _editCategory);
            }
        }
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            // The open dialog keeps its filled config data; a fresh default config is returned.
            FTransFeaturesData openConfigData = _configData;
            // GetConfigData overwrites _configData, so the open config is saved before the call
            // and restored after it.
            FTransFeaturesData configData = GetConfigData();
            _configData = openConfigData;
            // Later default builds take their header columns from the parent grid's body columns.
            _colsList = _mainbfd.bodyColsList;
            return configData;
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData openConfigData = _configData;
            FTransFeaturesData configData = GetConfigData();
            _configData = openConfigData;
            _colsList = _mainbfd.bodyColsList;
            // Unlike the config-button path, the restored config also gets the 500 by 600 default
            // size wherever its size is zero.
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
    }
}
