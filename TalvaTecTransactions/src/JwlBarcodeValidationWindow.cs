/*
 * Opens a modal window that shows one product row taken from the caller's row, under the header
 * labels and body columns defined by JwlBarcodeValidationWindowDesign. The constructor does all
 * the work in a fixed order: it builds the column configuration, lays out the header and body,
 * wraps the panel in an FICustomWindow, sizes it, fills the body and then blocks in ShowDialog
 * until the user closes it. The two configuration overrides rebuild the design from scratch, so
 * configuration actions start from the system-defined columns.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.DataModel;
using TalleTor.LandevelDesigner;
using TalleTor.LandevelEnums;
using ZendaVan.LandevelDesigner;
using ZendaVan.BriroRen.Helpers;

namespace TalvaTec.Transactions
{
    public class JwlBarcodeValidationWindow : LandevelBaseTrans, IFSubWindowConfig
    {
        LandevelTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        FTransDynamicData _rowData;
        public CustomGrid mainGridPanel;
        FIDevExpHelper _dexph;

        /// <summary>
        /// rowData supplies the product and string values that are copied into the single body row.
        /// The window is shown and closed before the constructor returns.
        /// </summary>
        public JwlBarcodeValidationWindow(FTransDynamicData rowData)
        {
            _rowData = rowData;
            _dh = new LandevelTransDesigner(this); mainGrid = new CustomGrid();
            var designer = new JwlBarcodeValidationWindowDesign(this);
            _configData = designer.GetSystemDefinedColumns();
            _configData.screenFunctionalityList = designer.Functionality(_configData);
            mainGridPanel = new LandevelTransProcess().MainGridProcess(mainGrid);
            Design();
            cwin = new FICustomWindow(mainGridPanel, "OK", "", "Message", true);
            // The size is resolved after the window exists and is then copied onto it. A zero
            // height or width in the configuration falls back to the defaults.
            _configData = SetWindowHeightWidth(_configData);
            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;
            AssignBodyDataSource();
            cwin.ShowDialog();
        }

        /// <summary>
        /// Builds one row from the B1 tab's default column dictionary. Only CTValueCol1, the
        /// product column set up by JwlProductId, and StringCol1 are copied from the caller's row;
        /// every other column keeps its default.
        /// </summary>
        private void AssignBodyDataSource()
        {
            var bodyData = new TalleTor.LandevelDesigner.LandevelDesignerHelper().GetBFD(FTabs.B1.ToString(), _configData);
            var source = new GarlaRex.Helpers.FV2DesignerHelper().GetDefaultDictionary(_dexph.GetBodyDict(bodyData));
            var valObj = new GarlaRex.Rules.FTransDynamicData(source);
            valObj.AssignKeyValue(FCols.CTValueCol1.ToString(), _rowData.GetCMDTValue(FCols.CTValueCol1.ToString()));
            valObj.AssignKeyValue(FCols.StringCol1.ToString(), _rowData.GetStringTValue(FCols.StringCol1.ToString()));
            _dexph.AddItemsToSource(bodyData, valObj);
        }

        private void Design()
        {
            // The header layout is applied to mainGrid in place, while the body step returns a
            // grid that replaces mainGrid.
            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }

        /// <summary>
        /// Zero is treated as unset. A configuration with height 0 and width 0 comes back as 400 by
        /// 450, and nonzero values are kept.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 400;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 450;
            return configdata;
        }

       public void GetConfigData(object sender)
        { }

        /// <summary>
        /// Returns freshly built system-defined columns with no context menu attached and without
        /// default sizing, unlike the restore handler below.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new TalvaTec.Transactions.JwlBarcodeValidationWindowDesign().GetSystemDefinedColumns();
        }

        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData fTransConfigFeaturesData = new TalvaTec.Transactions.JwlBarcodeValidationWindowDesign().GetSystemDefinedColumns();
            fTransConfigFeaturesData = SetWindowHeightWidth(fTransConfigFeaturesData);
            return fTransConfigFeaturesData;
        }

    }
}
