/*
 * Builds the Adhoc Stock pop-up, a single header panel of product fields shown in an OK/Close
 * window. The nested design struct supplies the default column layout, which is then adjusted for
 * the logged-in user's role before the grid and window are built from it. Leaving the product
 * field runs the header calculations. The config handlers can rebuild the whole window from a
 * newly assigned configuration, or hand back the default layout with window-size defaults filled
 * in.
 */
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using GarlaRex.Rules;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ZendaVan.FusilDesigner;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.Tool;
using System.Windows;


namespace WelvoNo.Transactions
{
    public class CYRARELAdhocStockUC : FusilBaseTrans, IFSubWindowConfig
    {
        FusilTransDesigner _dh;
        CustomGrid mainGrid;
        public FICustomWindow cwin;
        public FusilTransProcess _oth;
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Helper instances are created once per control and reused by every handler below.
        /// </summary>
        FIDevExpHelper _dexph = new FIDevExpHelper();
        FusilDesignerHelper _fdh = new FusilDesignerHelper();

        /// <summary>
        /// The order matters: the role-specific configuration must be merged into _configData
        /// before the header and body are designed from it. The window size is applied last, after
        /// zero sizes have been replaced by defaults, so a window is never sized to 0.
        /// </summary>
        public CYRARELAdhocStockUC()
        {
            _dh = new FusilTransDesigner(this);
            mainGrid = new CustomGrid();
            _configData = new CYRARELAdocStockDesign().GetCYRARELAdockStockCols();
            _configData = new FApplyScreenConfigHelper().ApplyConfiguration((int)FOtherTabs.AdhockStockWin, LoginUserSession._userRoleId, _configData);

            _dh.GetHeaderDesignProcess(_configData, mainGrid);
            mainGridPanel = _oth.MainGridProcess(mainGrid);
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
            cwin = new FICustomWindow(mainGridPanel, "OK", "Close", "Adhoc Stock", false, this);
            // A stored size of 0 stands for "not configured", so defaults are filled in here
            // before being copied to the window.
            _configData = SetWindowHeightWidth(_configData);

            cwin.Height = _configData.WindowHeight;
            cwin.Width = _configData.WindowWidth;

        }
        /// <summary>
        /// Replaces each zero dimension with its own default, independently of the other. For
        /// example, height 0 and width 800 become 600 and 800. Values that are already set,
        /// including negatives, pass through unchanged.
        /// </summary>
        private FTransFeaturesData SetWindowHeightWidth(FTransFeaturesData configdata)
        {
            if (configdata.WindowHeight == 0)
                configdata.WindowHeight = 600;
            if (configdata.WindowWidth == 0)
                configdata.WindowWidth = 640;
            return configdata;
        }

        #region Override Methods 
        /// <summary>
        /// Only columns whose Address starts with "H" (header columns) are handled here, and of
        /// those only HProduct triggers work. The base result is returned in every case, including
        /// when columnData is null.
        /// </summary>
        public override int LostKeyboardFocus(object sender, TransColumnPropertiesData columnData, FTransDynamicData rowData)
        {
            if (columnData != null && columnData.Address.StartsWith("H"))
            {
                BFD bfd = _fdh.GetBFD(FTabs.Header.ToString(), _configData);

                switch (columnData.ColumnName)
                {
                    case "HProduct":
                        {
                            CYRARELCalculationHelper cal = new CYRARELCalculationHelper();
                            // The header data is passed as both arguments, so the calculations
                            // read from and write to the same header record.
                            cal.CYRARELHeaderCalculations(_configData._headerData, _configData._headerData,true,true,true);
                            break;
                        }
                }

            }
            return base.LostKeyboardFocus(sender, columnData, rowData);
        }
        #endregion

        #region Config

        /// <summary>
        /// Runs only when the sub-window configuration is assigned successfully. The current window
        /// is closed and a fresh instance is built, which repeats the full design and role-config
        /// pass. When OK is pressed on the new window, this instance takes over the new instance's
        /// config and window, then forwards the click to the closed window's btnOkkkK_Click
        /// handler.
        /// </summary>
        public void GetConfigData(object sender)
        {
            FConfigHelper configHelper = new FConfigHelper();
            if (configHelper.AssignSubWindowConfiguration(FOtherTabs.AdhockStockWin, _configData, this))
            {
                cwin.Close();

                CYRARELAdhocStockUC customerWin = new CYRARELAdhocStockUC();
                FICustomWindow closed = cwin;
                customerWin.cwin._ButtonOkClickEvent += (s, args) => { _configData = customerWin._configData; cwin = customerWin.cwin; closed.btnOkkkK_Click(s, args); };
                customerWin.cwin.ShowDialog();
            }
        }

        /// <summary>
        /// Returns the raw default layout, with no role configuration and no size defaults applied.
        /// </summary>
        public override FTransFeaturesData GetTransConfigBtnClick(object sender)
        {
            return new CYRARELAdocStockDesign().GetCYRARELAdockStockCols();
        }

        /// <summary>
        /// Unlike the button handler above, this fills in the default window size, so the restored
        /// layout always has a non-zero height and width.
        /// </summary>
        public override FTransFeaturesData GetTransConfigRestoreClick(object sender)
        {
            FTransFeaturesData config = new CYRARELAdocStockDesign().GetCYRARELAdockStockCols();
            config = SetWindowHeightWidth(config);
            return config;
        }

        public struct CYRARELAdocStockDesign
        {



            /// <summary>
            /// Every field goes into one header group box. The pre-increment gives the fields
            /// positions 1 to 15 in the order they are added, so inserting a line shifts the
            /// position of every field after it.
            /// </summary>
            public FTransFeaturesData GetCYRARELAdockStockCols()
            {
                FTransFeaturesData configData = new FTransFeaturesData(0);
                configData.DefaultVS = "Adhock Stock";

                HFD hfd1 = new HFD(0);
                hfd1.MaxHeaderHeight = 500;
                hfd1.GridLength = 100;
                hfd1.GBName = "Product Details";
                hfd1.address = FTabs.Header.ToString();
                hfd1.RowDefinitions = 0;
                hfd1.ColumnDefinitions = 0;

                int count = 0;
                configData.HeaderColsList.Add(new FHeaderProduct(++count, hfd1.address).colData);
                configData.HeaderColsList.Add(new FIColour(++count, hfd1.address,false,false).colData);
                configData.HeaderColsList.Add(new FISize(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIBrand(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FICategory(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FISubCategory(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIType(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIPartNo(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIStyleNo(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIDesignNo(++count, hfd1.address, false, false).colData);
                configData.HeaderColsList.Add(new FIQty(++count, hfd1.address).colData);
                configData.HeaderColsList.Add(new RGFPRateForAS(++count, hfd1.address).colData);
                configData.HeaderColsList.Add(new RGFMRP(++count, hfd1.address, false).colData);
                configData.HeaderColsList.Add(new RGFRSP(++count, hfd1.address, false).colData);
                configData.HeaderColsList.Add(new CYRARELBarcodes(++count, hfd1.address, false,true).colData);
                configData.HfdList.Add(hfd1);
                return configData;
            }
        }
        #endregion
    }
}
