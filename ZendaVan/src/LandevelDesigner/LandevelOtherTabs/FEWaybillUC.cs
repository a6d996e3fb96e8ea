/*
 * Shows a modal dialog of header-only e-waybill fields, pre-filled with values the caller
 * supplies. The constructor builds the layout, overlays the saved settings for the EWAYBILL tab
 * and the user's role, copies matching non-null values from _dictList into the header and then
 * blocks in ShowDialog. OK closes the dialog only after header validation passes, and sets
 * OKClicked to mark it as confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using GarlaRex.ControlFactory;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.BriroRen.Helpers;
using TalleTor.Helpers;
using ZendaVan.BriroRen.Tool;
using ZendaVan.BriroRen.TransHelper;


namespace ZendaVan.LandevelDesigner.LandevelOtherTabs
{
    public class FEWaybillUC : LandevelBaseTrans, IFSubWindowConfig
    {
        #region Global Variables
        private LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        /// <summary>
        /// Values to pre-fill, keyed by header column name; keys that do not match a header column
        /// are ignored.
        /// </summary>
        private Dictionary<string, object> _dictList;
        #endregion

        public FEWaybillUC(Dictionary<string, object> dictList)
        {
            #region Variables Initialization
            _dictList = dictList;
            _dh = new LandevelTransDesigner(this);
            mainGrid = new CustomGrid();
            FEWaybillDesign h_designcontrols = new FEWaybillDesign(this);
            _configData = h_designcontrols.GetEWayBbillCols();
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.EWAYBILL), LoginUserSession._userRoleId, _configData);
            // Only a header is designed here; there is no body grid, so OK validates the header
            // alone.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            cwin = new FICustomWindow(mainGrid, "OK", "Close", "E-Waybill Details", false, this);
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight; 
            cwin.Width = _configData.WindowWidth;   
            #endregion

            cwin.Loaded += new RoutedEventHandler(cwin_Loaded);
            // Pre-filling runs after the header has been designed and before the dialog is shown.
            this.AssignPreviousEnteredValues ();
            cwin._ButtonOkClickEvent += new GarlaRex.ControlFactory.FICustomWindow.ButtonOkRoutedEventHandler(btnOk_Click);
            cwin.ShowDialog();
        }

        private void cwin_Loaded(object sender, RoutedEventArgs e)
        {
            FControlsFocusHelper focusHelper = new FControlsFocusHelper();
            focusHelper.ScreenOpenFirstControlGotFocus(_configData);
        }

        /// <summary>
        /// Treats a height or width of 0 as unset and substitutes 360 high and 700 wide.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 360;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 700;

            return configdata;
        }

        private void btnOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            LandevelTransValidationHelper validationhelper = new LandevelTransValidationHelper();
            if (validationhelper.HeaderValidation(_configData, _configData._headerData))
            {
                cwin.OKClicked = true;
                cwin.Close();
            }
        }

        /// <summary>
        /// Walks the header dictionary by index. For each key that is also in _dictList with a
        /// non-null value, it assigns that value; an empty _dictList leaves the header as designed.
        /// </summary>
        private void AssignPreviousEnteredValues()
        {
            if (_dictList.Count > 0)
            {
                for (int i = 0; i < _configData._headerData._MyDict.Count; i++)
                {
                    KeyValuePair<string, FTransValuesData> item = (from x in _configData._headerData._MyDict
                                                                   select x).ElementAt(i);
                    if (_dictList.ContainsKey(item.Key))
                    {
                        object data = null;
                        if (_dictList.TryGetValue(item.Key, out data))
                            if (data != null)
                                _configData._headerData.AssignKeyValue(item.Key, data);
                    }
                }
            }
        }

        #region Context Menu Process Start
        /// <summary>
        /// No context menu actions are handled in this dialog.
        /// </summary>
        public override FTransDynamicData MenuItemClick(object sender)
        {
            return null;
        }
        #endregion

        #region Sub Window Config Methods
        /// <summary>
        /// The new instance's constructor blocks in ShowDialog until the reopened window closes.
        /// The assignments that follow therefore copy that window's final configuration and the
        /// window itself into this instance, so whoever holds this object sees the result of the
        /// reopened dialog.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.EWAYBILL, this._configData, this))
            {
                cwin.Close();
                FEWaybillUC reopened = new FEWaybillUC(_dictList);
                this._configData = reopened._configData;
                this.cwin = reopened.cwin;
            }
        }

        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new FEWaybillDesign(this).GetEWayBbillCols();
        }

        /// <summary>
        /// Restore returns the design's column layout with the default window size applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData = new FEWaybillDesign(this).GetEWayBbillCols();
            configData = SetWindowHeightWidth(configData);
            return configData;
        }
        #endregion
    }
}
