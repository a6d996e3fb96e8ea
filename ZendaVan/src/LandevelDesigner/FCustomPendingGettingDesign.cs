/*
 * Builds a view whose content is a panel around a custom grid, configured with one header section
 * named "Custom" and one body tab named "Vouchers" whose columns come from the caller. The
 * constructor creates the grid and a designer bound to this instance, fills the feature
 * configuration, wraps the grid in a panel, then calls Design. Design sets that panel as content
 * and has the designer lay out the header and body from the configuration.
 */
namespace ZendaVan.LandevelDesigner
{
    using TalleTor.DataModel;
    using ZendaVan.BriroRen.Helpers;
    using System.Collections.Generic;
    using System.Windows;
    using GarlaRex.ControlFactory;
    using GarlaRex.Rules;
    using TalleTor.LandevelEnums;

    public class FCustomPendingGettingDesign : LandevelBaseTrans
    {
        public CustomGrid mainGrid;
        public CustomGrid mainGridPanel;
        public LandevelTransProcess _oth;
        private LandevelTransDesigner _dh;
        public FCustomPendingGettingDesign(List<TransColumnPropertiesData> colList)
        {
            this.mainGrid = new CustomGrid();
            this._dh = new LandevelTransDesigner(this);
            this._configData = new FTransFeaturesData(0);
            // The empty configuration from the previous line is passed in and returned with one
            // header and one body entry appended.
            this._configData = this.GetSystemDefinedColumns(this._configData, colList);
            this.mainGridPanel = this._oth.MainGridProcess(this.mainGrid);
            this.Design();
        }
        private void Design()
        {
            this.Content = this.mainGridPanel;
            this._dh.GetHeaderDesignProcess(this._configData, this.mainGrid);
            // BodyDesignProcess returns a grid that replaces the field, so later readers of
            // mainGrid see the designed body.
            this.mainGrid = this._dh.BodyDesignProcess(this._configData, this.mainGrid);
        }
        public FTransFeaturesData GetSystemDefinedColumns(FTransFeaturesData configData, List<TransColumnPropertiesData> colList)
        {
            HFD headerDesignData1 = new HFD(0);
            headerDesignData1.MaxHeaderHeight = 250;
            headerDesignData1.GridLength = 35;
            headerDesignData1.GBName = "Custom";
            headerDesignData1.address = FTabs.H1.ToString();
            headerDesignData1.RequiredValidation = false;
            headerDesignData1.RowDefinitions = 0;
            headerDesignData1.ColumnDefinitions = 0;
            configData.HfdList.Add(headerDesignData1);
            BFD bodyDesignData1 = new BFD(1);
            bodyDesignData1.TabName = "Vouchers";
            bodyDesignData1.RequiredFooter = 1;
            bodyDesignData1.address = FTabs.B1.ToString();
            bodyDesignData1.DontRequiredDefaultRow = 1;
            // The items of colList are copied into the body's own column list, so adding to
            // colList afterwards does not change this definition.
            bodyDesignData1.bodyColsList.AddRange(colList);
            configData.BfdList.Add(bodyDesignData1);
            return configData;
        }
    }
}
