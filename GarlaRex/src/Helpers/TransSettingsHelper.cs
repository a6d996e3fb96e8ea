/*
 * Settings containers for a transaction screen. TransFeaturesData holds the overall screen
 * settings, the header and body column lists and the tab control. The header and body lists hold
 * per-section structs whose lists of ledger and pending rules come from the helper structs. The
 * constructors create fresh lists and controls, so these are reference types inside value types:
 * copying a struct copies the references, and both copies then share the same lists and controls.
 */
using DevExpress.Xpf.Grid;
using GarlaRex.ControlFactory;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Rules;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace GarlaRex.Helpers
{
    /// <summary>
    /// Screen-wide settings: column configs, header and body feature lists, screen-level rules,
    /// default header data, the tab control and window size.
    /// </summary>
    public struct TransFeaturesData
    {
        public List<ScreenLevelFunctionalityData> screenFunctionalityList;
        public bool SendSMS;
        public TransDynamicData _headerData;
        public string DefaultVS;
        public string configJSONFormat;
        public List<TalleTor.DataModel.TransColumnPropertiesData> headerConfigList;
        public List<TalleTor.DataModel.TransColumnPropertiesData> bodyConfigList;
        public List<TalleTor.DataModel.TransColumnPropertiesData> TransUserDefinedColumnsList;
        public List<TransHeaderFeaturesData> TransHeaderColsList;
        public List<TransBodyFeaturesData> TransBodyColsList;
        public CustomTabControl tabControl;
        public double WindowHeight;
        public double WindowWidth;
        /// <summary>
        /// The UC argument is not read. Each list, the header data and the tab control are new per
        /// call, and the window size starts at 0.
        /// </summary>
        public TransFeaturesData(object UC)
        {
            screenFunctionalityList = new List<ScreenLevelFunctionalityData>();
            SendSMS = false;
            _headerData = new TransDynamicData(new Dictionary<string, object>());
            DefaultVS = string.Empty;
            configJSONFormat = string.Empty;
            headerConfigList = new List<TransColumnPropertiesData>();
            bodyConfigList = new List<TransColumnPropertiesData>();
            TransUserDefinedColumnsList = new List<TransColumnPropertiesData>();
            TransHeaderColsList = new List<TransHeaderFeaturesData>();
            TransBodyColsList = new List<TransBodyFeaturesData>();
            tabControl = new CustomTabControl();
            WindowHeight = 0;
            WindowWidth = 0;

        }
    }

    /// <summary>
    /// Layout and validation settings for one header section, with its own ledger and pending
    /// rules.
    /// </summary>
    public struct TransHeaderFeaturesData
    {
        public string address;
        public List<TransColumnPropertiesData> headerColsList;

        public string GBName;
        public double GridLength;
        public double MaxHeaderHeight;
        public string HorizontalScrollBarVisibility;
        public string VerticalScrollBarVisibility;
        public bool RequiredValidation;
        public int ColumnDefinitions;
        public int RowDefinitions;
        public List<FTransLedgerData> _screenLevelLedgerList;
        public List<TransPendingsData> _screenLevelPendingsList;
        public TransHeaderFeaturesData(object test)
        {
            address = string.Empty;
            headerColsList = new List<TransColumnPropertiesData>();
            GBName = string.Empty;
            GridLength = 0;
            MaxHeaderHeight = 0;
            // Defaults are horizontal scrolling disabled, vertical scrolling automatic, and
            // required-field validation on.
            HorizontalScrollBarVisibility = "Disabled";
            VerticalScrollBarVisibility = "Auto";
            RequiredValidation = true;
            ColumnDefinitions = 0;
            RowDefinitions = 0;
            _screenLevelLedgerList = new List<FTransLedgerData>();
            _screenLevelPendingsList = new List<TransPendingsData>();
        }
    }

    /// <summary>
    /// One body tab. Each instance gets its own tab item, entry grid and footer grid from the
    /// constructor.
    /// </summary>
    public struct TransBodyFeaturesData
    {
        public string address;
        public string TabName;
        public List<TransColumnPropertiesData> bodyColsList;
        public int RequiredFooter;
        public int DontRequiredDefaultRow;
        public CustomTabItem tabItem;
        public TransEntryDataGrid dgBody;
        public TransEntryFooterDataGrid dgFooter;
        public List<CustomMenuItem> _menuItemsList;
        public List<FTransLedgerData> _screenLevelLedgerList;
        public List<TransPendingsData> _screenLevelPendingsList;
        public List<TransPendingsSettoffData> _screenLevelPendingsSetoffList;
        public string Key;

        public TransBodyFeaturesData(object test)
        {
            address = string.Empty;
            TabName = string.Empty;
            bodyColsList = new List<TransColumnPropertiesData>();
            // RequiredFooter and DontRequiredDefaultRow are int flags that start at 0.
            RequiredFooter = 0;
            tabItem = new CustomTabItem();
            dgBody = new TransEntryDataGrid();
            dgFooter = new TransEntryFooterDataGrid();
            _menuItemsList = new List<CustomMenuItem>();
            DontRequiredDefaultRow = 0;
            _screenLevelLedgerList = new List<FTransLedgerData>();
            _screenLevelPendingsList = new List<TransPendingsData>();
            _screenLevelPendingsSetoffList = new List<TransPendingsSettoffData>();
            Key = string.Empty;
        }
    }

    /// <summary>
    /// Screen-level posting rules grouped by kind: ledger, pendings, set-offs, stock ledger and
    /// other-table postings, each list starting empty.
    /// </summary>
    public struct ScreenLevelFunctionalityData
    {
        public string address;
        public List<FTransLedgerData> _screenLevelLedgerList;
        public List<TransPendingsData> _screenLevelPendingsList;
        public List<TransPendingsSettoffData> _screenLevelPendingsSetoffList;
        public List<FTransStockLedgerData> _screenLevelStockLedgerList;
        public List<FOtherTablesPostingsData> _screenLevelOtherTablesPostingsList;
        public ScreenLevelFunctionalityData(object test)
        {
            address = string.Empty;
            _screenLevelLedgerList = new List<FTransLedgerData>();
            _screenLevelPendingsList = new List<TransPendingsData>();
            _screenLevelPendingsSetoffList = new List<TransPendingsSettoffData>();
            _screenLevelStockLedgerList = new List<FTransStockLedgerData>();
            _screenLevelOtherTablesPostingsList = new List<FOtherTablesPostingsData>();
        }
    }
}
