/*
 * Builds and sizes a duplicate-barcodes window, but does not open it here. The constructor lays
 * out an initial design, applies role settings and creates the window. AssignDynamicBody then
 * swaps the body tab for the duplicate-barcodes tab and lays it out again under the same role
 * settings. The branch id, barcode and row are kept so GetConfigData can build a replacement
 * window with the same arguments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TalleTor.LandevelEnums;
using GarlaRex.ControlFactory;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using GarlaRex.Rules;
using GarlaRex.Helpers;
using TalvaTec.Transactions.InfinityJwlColumns;
using TalleTor.Constants;


namespace TalvaTec.Transactions.JwlOtherTabs
{
    public class JwlSRDuplicateBarcodesUC : LandevelBaseTrans,IFSubWindowConfig
    {
        CustomGrid mainGrid;
        LandevelTransDesigner _dh;
        public FICustomWindow cwin;
        public CustomGrid mainGridPanel;
        public LandevelTransProcess _oth;
        private FIDevExpHelper _dexph;
        long _branchId;
        string _barcode;
        FTransDynamicData _rowData;
        public JwlSRDuplicateBarcodesUC(long branchId,string barcode,FTransDynamicData rowData)
        {
            _barcode = barcode;
            _branchId = branchId;
            _rowData = rowData;
            mainGrid = new CustomGrid();
            _dh = new LandevelTransDesigner(this);
            this._configData = new JwlDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            // _oth is never assigned in this class; LandevelTransProcess is a stateless struct, so
            // its default value serves.
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            // Role settings for FOtherTabs.CYRARELDuplicateBarcodes are applied here after the
            // first body layout. They are applied again in AssignDynamicBody once the tab list is
            // replaced.
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CYRARELDuplicateBarcodes), LoginUserSession._userRoleId, _configData);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Duplicate Barcodes Window", false, this);
            // A zero height or width falls back to 400 by 1000.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            AssignDynamicBody();
        }
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;

            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 1000;
            return configdata;
        }

        /// <summary>
        /// Replaces the body: the grid of the current body tab is removed from mainGrid, and the
        /// tab list is emptied and refilled by GetDuplicateBarcodesBFD, whose return value is not
        /// used. Role settings are then reapplied and the body is laid out again. The old grid must
        /// come out before the list is cleared, because its BFD is looked up through that list.
        /// </summary>
        void AssignDynamicBody()
        {
            BFD bfd = _fdh.GetBFD(FTabs.ST_b.ToString(), _configData);
            mainGrid = _dexph.RemoveDevBodyGrid(bfd.DevExpGC, mainGrid);
            _configData.BfdList.Clear();
            new JwlDuplicateBarcodeDesign().GetDuplicateBarcodesBFD(_configData);
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration(Convert.ToInt32(FOtherTabs.CYRARELDuplicateBarcodes), LoginUserSession._userRoleId, _configData);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }
        /// <summary>
        /// A true result from the config helper closes this window and builds a new one from the
        /// stored branch id, barcode and row.
        /// </summary>
        public void GetConfigData(object sender)
        {
            if (new FConfigHelper().AssignSubWindowConfiguration(FOtherTabs.CYRARELDuplicateBarcodes, _configData, this))
            {
                cwin.Close();
                new JwlSRDuplicateBarcodesUC(_branchId, _barcode, _rowData);
            }
        }

        /// <summary>
        /// Both config handlers return the initial design from GetCYRARELDuplicateBarcodeCols, not
        /// the tab set by AssignDynamicBody, and neither adds size defaults.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new JwlDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            return configData;
        }
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData configData;
            configData = new JwlDuplicateBarcodeDesign().GetCYRARELDuplicateBarcodeCols();
            return configData;
        }
    }
}
