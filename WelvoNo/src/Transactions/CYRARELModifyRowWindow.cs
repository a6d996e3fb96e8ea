/*
 * Builds a sub-window for changing one grid row. Its header section is made from the passed
 * columns and holds the row's values, and its body tab lists barcode rows. The constructor creates
 * a default configuration, applies the role-based screen configuration on top of it, designs the
 * header and the body, then copies the row's values into the header. The parent grid's body
 * descriptor (_mainbfd) is shared, so a Delete from this window's context menu acts on rows of the
 * parent grid. After the sub-window configuration is saved, the window closes and a new one is
 * built from the same arguments so that the configuration is applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;

namespace WelvoNo.Transactions
{
    public class CYRARELModifyRowWindow : FusilBaseTrans, IFSubWindowConfig
    {
        #region variables

        List<TransColumnPropertiesData> _colsList;
        public FTransDynamicData _rowData;
        IFControls _ifBaseControls;
        public FICustomWindow _cwin;
        CustomGrid mainGrid;
        CustomGrid mainGridPanel;
        string _currentCellValue;
        TalleTor.LandevelEnums.FOtherTabs _otEnum;
        FusilTransDesigner _dh;
        private BFD _mainbfd;
        string _editCategory;

        #endregion variables

        #region new constructor
        /// <summary>
        /// The order matters. GetConfigData must run first because it replaces _configData, and the
        /// role configuration is applied to that result. The header is designed before the body.
        /// ModifyWindowPreparation then reads the header keys as they stand after the design steps.
        /// </summary>
        public CYRARELModifyRowWindow(FOtherTabs otEnum, List<TransColumnPropertiesData> colsList, FTransDynamicData rowData, IFControls ifBaseControls, string currentCellValue, BFD mainBfd, string editcategory)
        {
            _mainbfd = mainBfd;
            _otEnum = otEnum;
            _colsList = colsList;
            _rowData = rowData;
            _ifBaseControls = ifBaseControls;
            _currentCellValue = currentCellValue;
            _editCategory = editcategory;
            mainGrid = new CustomGrid();
            // mainGridPanel is what the window shows; the design steps below work on mainGrid.
            mainGridPanel = new FusilTransProcess().MainGridProcess(mainGrid);
            GetConfigData();
            _dh = new FusilTransDesigner(ifBaseControls);
            // The screen is identified by the enum's integer value, and the role comes from the
            // logged-in session.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(otEnum), LoginUserSession._userRoleId, _configData);
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            ModifyWindowPreparation();

            ReadonlyWindowColsByEditCatogery(editcategory);
        }

        /// <summary>
        /// A null or empty category leaves the header columns as designed. Otherwise each header
        /// column is passed to the helper with the category, and the helper decides which columns
        /// become read-only.
        /// </summary>
        private void ReadonlyWindowColsByEditCatogery(string editcategory)
        {
            if (!string.IsNullOrEmpty(editcategory))
            {
                for (var i = 0; i < _configData.HeaderColsList.Count(); i++)
                {
                    new FV2DesignerHelper().MakeReadOnlyInventoryAndFinancialColumns(_configData.HeaderColsList[i], _configData._headerData, editcategory);
                }
            }
        }

        #endregion new constructor

        #region user controls clicked events
        /// <summary>
        /// A delete happens only when the menu item's Header equals "Delete" exactly; it removes
        /// rows through the parent descriptor. The base handling runs in every case, after the
        /// delete as well.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            if (sender != null)
            {
                var menuItem = sender as CustomMenuItem;
                if (menuItem != null)
                {
                    if (menuItem.Header.Equals("Delete"))
                    {
                        var bfd = _fdh.GetBFD(FTabs.B.ToString(), _configData);
                        new FIDevExpHelper().DeleteRowInDevExpGridForModifyRowWindow(bfd, _configData._headerData, _mainbfd);
                    }
                }
            }

            return base.MenuItemClick(sender);
        }
        #endregion user controls clicked events

        #region user control loaded

        /// <summary>
        /// Overwrites _configData with a new default configuration and also returns it. A caller
        /// that must keep the current configuration saves the field and restores it around the
        /// call, as the configuration button handlers do. The header and the body tab both use
        /// address B.
        /// </summary>
        FTransFeaturesData GetConfigData()
        {
            _configData = new FTransFeaturesData(0);
            var hfd = new HFD(0)
            {
                MaxHeaderHeight = 250,
                GridLength = 30,
                GBName = "Modify Row " + _currentCellValue,
                RowDefinitions = 0,
                ColumnDefinitions = 0,
                address = FTabs.B.ToString()
            };

            _configData.HeaderColsList.AddRange(_colsList);
            _configData.HfdList.Add(hfd);
            var bfd = new BFD(1)
            {
                TabName = "Barcodes",
                address = FTabs.B.ToString(),
                RequiredFooter = 1,
                DontRequiredDefaultRow = 1
            };
            // The Delete item carries the body tab's address, and the body tab is the one
            // MenuItemClick looks up when Delete is chosen.
            var menuItem = new CustomMenuItem(this, "Delete") {address = bfd.address};
            bfd._menuItemsList = new[] { menuItem };
            // Each column takes the current column count as its index, so these three get 0, 1 and
            // 2 in this order.
            bfd.bodyColsList.Add(new FIBarcodeModify(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodeAvlQty(bfd.bodyColsList.Count(), bfd.address).colData);
            bfd.bodyColsList.Add(new FIBarcodesStatus(bfd.bodyColsList.Count(), bfd.address).colData);
            _configData.BfdList.Add(bfd);
            return _configData;
        }
        /// <summary>
        /// Copies values key by key from _rowData into the header. Every key in the header
        /// dictionary must exist in the row, because the result of GetValue is dereferenced without
        /// a null check.
        /// </summary>
        private void ModifyWindowPreparation()
        {
            var scrollViewer = new CustomScrollViewer();
            scrollViewer.Content = mainGridPanel;

            var _myHd = new Dictionary<string, FTransValuesData>();

            // The window is created before the size is set, and the size is then copied from the
            // configuration.
            _cwin = new FICustomWindow(scrollViewer, "Ok", "Close", "Modify", false, this);

            _configData = SetWindowHeightWidth(_configData);
            _cwin.Height = _configData.WindowHeight;
            _cwin.Width = _configData.WindowWidth;
            for (var i = 0; i < _configData._headerData._MyDict.Count; i++)
            {
                var dc = _configData._headerData._MyDict.ElementAt(i);
                var data = _rowData.GetValue(dc.Key);
                _configData._headerData.AssignKeyValue(dc.Key, data.TValue);
            }
        }
        /// <summary>
        /// Zero means unset: an unset height becomes 500 and an unset width becomes 600, while
        /// non-zero sizes are kept. The passed object is changed and returned.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {

            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 500;

            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 600;

            return configdata;
        }
        #endregion user control loaded

        #region get config
        /// <summary>
        /// Only when saving the sub-window configuration succeeds does it close the open window and
        /// build a new one from the same arguments. The new instance is not kept here; its own
        /// constructor creates and sizes its window.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(_otEnum, _configData, this))
            {
                _cwin.Close();
                new CYRARELModifyRowWindow(_otEnum, _colsList, _rowData, _ifBaseControls, _currentCellValue, _mainbfd, _editCategory);
            }
        }
        /// <summary>
        /// Returns a fresh default configuration while the open window keeps its filled one. The
        /// window rebuilt after a saved configuration takes the parent grid's current body columns
        /// instead of the columns it was first opened with.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            var openConfigData = _configData;
            var configData = GetConfigData();
            _configData = openConfigData;

            _colsList = _mainbfd.bodyColsList;
            return configData;
        }
        /// <summary>
        /// Same as the configuration button, with the default window size filled in on the
        /// returned configuration.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            var openConfigData = _configData;
            var configData = GetConfigData();
            _configData = openConfigData;

            _colsList = _mainbfd.bodyColsList;

            configData = SetWindowHeightWidth(configData);
            return configData;
        }
        #endregion get config
    }
}
