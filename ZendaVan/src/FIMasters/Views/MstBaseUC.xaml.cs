/*
 * Builds a master-entry screen in code. The constructor creates a three-row grid inside an outer
 * panel and fills a configuration object with one header group of four column definitions. It then
 * passes that configuration to a designer, which lays out the header and body controls in the
 * grid. The order matters: the configuration must be filled before Design runs, because the
 * designer reads it. When the control loads, focus goes to the first control described by the same
 * configuration, and clearing the screen goes through the designer's helper with that
 * configuration.
 */
using GarlaRex.ControlFactory;
using GarlaRex.FIMasters;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using ZendaVan.BriroRen;
using ZendaVan.BriroRen.Helpers;
using ZendaVan.BriroRen.TransHelper;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ZendaVan.FIMasters.Views
{
    public class MstBaseUC : FBaseMaster
    {
        public CustomGrid mainGrid;
        public CustomGrid mainGridPanel;
        /// <summary>
        /// Created with this control; it lays out the header and body, and its _fdh member also
        /// clears them later.
        /// </summary>
        private LandevelMstDesigner _dh;
        public MstBaseUC(LandevelMenuItemData fmData) : base(fmData)
        {
            mainGrid = new CustomGrid();

            // Created first so that GetMstBaseDesign and Design, which both read _configData, work
            // on the same object.
            _configData = new FMstFeaturesData(0);

            _dh = new LandevelMstDesigner(this);

            mainGridPanel = MainGridProcess(mainGrid);

            // The return value is not used, because the header lists are filled in place on
            // _configData.
            GetMstBaseDesign(_configData);

            Design();

            // Focus waits for Loaded, when the designed controls are part of the visual tree and
            // can take keyboard focus.
            this.Loaded += MstBaseUC_Loaded;
        }

        private void MstBaseUC_Loaded(object sender, RoutedEventArgs e)
        {

            FControlsFocusHelper focusHelper = new FControlsFocusHelper();
            focusHelper.ScreenOpenFirstControlGotFocus(_configData);
        }



        private void Design()
        {
            // Content is set before the designer adds controls to mainGrid, which is already the
            // panel's child, so those controls show without setting Content again.
            this.Content = mainGridPanel;

            _dh.GetHeaderDesignProcess(_configData, mainGrid);

            // mainGrid is replaced by the grid the designer returns.
            mainGrid = _dh.BodyDesignProcess(_configData, mainGrid);
        }


        public CustomGrid MainGridProcess(CustomGrid mainGrid)
        {
            CustomGrid mainGridPanel = new CustomGrid();

            // Cycle makes Tab wrap from the last control back to the first one inside the panel
            // instead of moving out of it.
            KeyboardNavigation.SetTabNavigation(mainGridPanel, KeyboardNavigationMode.Cycle);

            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            mainGrid.RowDefinitions.Add(new RowDefinition());
            // With GridUnitType.Auto the numbers 5 and 45 are ignored, so rows 0 and 1 size to
            // their content. Row 2 is star-sized and takes the remaining height; its weight of 50
            // has no effect because it is the only star row.
            mainGrid.RowDefinitions[0].Height = new GridLength(5, GridUnitType.Auto);
            mainGrid.RowDefinitions[1].Height = new GridLength(45, GridUnitType.Auto);
            mainGrid.RowDefinitions[2].Height = new GridLength(50, GridUnitType.Star);

            mainGridPanel.Children.Add(mainGrid);


            return mainGridPanel;
        }
        public FMstFeaturesData GetMstBaseDesign(FMstFeaturesData configData)
        {
            #region Header

            // h1 is the single header group. Its address string is given to every column below,
            // which ties the columns to this group.
            MstHFD h1 = new MstHFD(0);
            h1.MaxHeaderHeight = 300;
            h1.GridLength = 45;
            h1.GBName = "Header";
            h1.RowDefinitions = 0;
            h1.ColumnDefinitions = 1;
            h1.address = FTabs.H1.ToString();
            h1.WPOrientation = Orientation.Vertical;
            // position is pre-incremented, so the columns get positions in the order they are
            // added: Name 1, Group 2, Code 3, Description 4.
            int position = 0;
            configData.HeaderColsList.Add(new FIMstName(++position, h1.address).colData);
            // 1571 is passed as typeId and becomes the Id of the column's MstTypeGroup.
            configData.HeaderColsList.Add(new FIMstGroup(++position, h1.address, 1571).colData);
            configData.HeaderColsList.Add(new FIMstCode(++position, h1.address).colData);
            configData.HeaderColsList.Add(new FIMstDescription(++position, h1.address).colData);

            configData.HfdList.Add(h1);

            #endregion


            return configData;
        }

        public override int LostKeyboardFocus(object sender, FMstColumnPropertiesData columnData, FMstDynamicData rowdata)
        {
            return base.LostKeyboardFocus(sender, columnData, rowdata);
        }


        public override void CreateMaster()
        {
            string query = string.Empty;
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(query);
            GetDataBaseResultHelper getData = new GetDataBaseResultHelper();
            var result = getData.ExecuteQueryFromDB(sb.ToString());
            if (!string.IsNullOrEmpty(result))
            {
            }
        }      
        /// <summary>
        /// Clears the header first and then the body, using the same configuration that built them.
        /// </summary>
        public override void ClearAllControls()
        {            
            _dh._fdh.HeaderClearProcess(_configData);
            _dh._fdh.BodyClearProcess(_configData);
        }

         
    }
    /// <summary>
    /// Each of these structs only builds colData in its constructor, and the caller reads .colData
    /// straight away.
    /// </summary>
    public struct FIMstName
    {
        /// <summary>
        /// used for column data
        /// </summary>
        public FMstColumnPropertiesData colData;

        /// <param name="position"> for ReOrder columns in the control access based upon position.</param>
        /// <param name="address"> H1 for Masters parent in control access </param>
        public FIMstName(int position, string address)
        {
            // Of the four columns, only Name sets IsRequired.
            colData = new FMstColumnPropertiesData
            {
                ColumnName = "Name",
                Caption = "Name",
                DataType = TalleTor.LandevelEnums.FDataTypes.Text.ToString(),
                TableName = "Mst",
                TableColumnName = "Name",
                Position = position,
                Address = address,
                IsRequired = true
            };
        }
    }
    public struct FIMstGroup
    {
        /// <summary>
        /// used for column data
        /// </summary>
        public FMstColumnPropertiesData colData;

        /// <param name="position"> for ReOrder columns in the control access based upon position.</param>
        /// <param name="address"> H1 for Masters parent in control access </param>
        public FIMstGroup(int position, string address, int typeId)
        {
            // Unlike the text columns, this one uses the ComboGroup data type and stores its value
            // in the ParentId column. The typeId is wrapped in an MstType object.
            colData = new FMstColumnPropertiesData
            {
                ColumnName = "Group",
                DataType = "ComboGroup",
                Caption = "Group",
                MstTypeGroup = new PrivoLia.MstType { Id = typeId },
                TableName = "Mst",
                TableColumnName = "ParentId",
                Position = position,
                Address = address
            };

           
        }


    }
    public struct FIMstCode
    {
        /// <summary>
        /// used for column data
        /// </summary>
        public FMstColumnPropertiesData colData;

        /// <param name="position"> for ReOrder columns in the control access based upon position.</param>
        /// <param name="address"> H1 for Masters parent in control access </param>
        public FIMstCode(int position, string address)
        {
            // Built the same way as Name, except that IsRequired is not set.
            colData = new FMstColumnPropertiesData
            {
                ColumnName = "Code",
                Caption = "Code",
                DataType = TalleTor.LandevelEnums.FDataTypes.Text.ToString(),
                TableName = "Mst",
                TableColumnName = "Code",
                Position = position,
                Address = address
            };
        }


    }
    public struct FIMstDescription
    {
        /// <summary>
        /// used for column data
        /// </summary>
        public FMstColumnPropertiesData colData;

        /// <param name="position"> for ReOrder columns in the control access based upon position.</param>
        /// <param name="address"> H1 for Masters parent in control access </param>
        public FIMstDescription(int position, string address)
        {
            // Another text column, mapped to the Description column of the Mst table.
            colData = new FMstColumnPropertiesData
            {
                ColumnName = "Description",
                Caption = "Description",
                DataType = TalleTor.LandevelEnums.FDataTypes.Text.ToString(),
                TableName = "Mst",
                TableColumnName = "Description",
                Position = position,
                Address = address
            };
        }
    }
}
