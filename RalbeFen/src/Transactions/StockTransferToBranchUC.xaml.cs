/*
 * Declares part of a user control that implements ITransaction, keeping helper objects plus
 * voucher, edit, barcode and SMS state in fields. It can be built in one of two ways: the
 * menu-item constructor stores its data and then prepares its objects, while the configuration
 * constructor only sets up labels for configuration. Loading work is done in the Loaded handler,
 * not in either constructor.
 */
using DevExpress.Xpf.Printing;
using PrivoLia;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.Rules;
using ValdaVio;
using RalbeFen.Helpers;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Transactions {
    /// <summary>
    /// Interaction logic for StockTransferToBranchUC.xaml
    /// </summary>
    public partial class StockTransferToBranchUC : UserControl, ITransaction {
        private InterBranchViewModel _viewModel;
        private LandevelMenuItemData _fmData;
        private TrailVersionHelper tvH;
        private ListHelper lh;
        private ReportHelper rh;
        private ConfigurationHelper ch;
        private DataConnHelper dch;
        private MSGHelper msh;
        private VoucherSeriesNoDisplayHelper vsd;

        private bool sendSMS = false;
        private string text = string.Empty;
        private string _voucherSeries;
        private bool editMode = false;
        private bool constructorOpen = false;
        private bool isCtrlKeyDown = false;
        private int editedVoucherNo;
        private string editedVoucherSeries;
        private int voucherNo;
        private int byLocation = 0;
        private long groupId = 0;
        private Dictionary<string, string> userRequiredBodyDict;
        private AccountBarcodeHelper abh;
        /// <summary>
        /// Created at declaration, so this list is empty rather than null whichever constructor
        /// runs.
        /// </summary>
        private List<InterBranchBodyData> bsdFinalList = new List<InterBranchBodyData>();
        private List<SplitableBarcodeConfigurationData> sbConfigList;
        private CustomWindow qtyCwin;
        public int _baseMenuItemId = 0;
        private CustomWindow cwin;
        private bool isBarcodeGenerate = false;

        #region New Constructor

        public StockTransferToBranchUC(LandevelMenuItemData fmData) {
            InitializeComponent();
            // _fmData is assigned before PrepareConstructorObjects runs, so that call can already
            // read it.
            _fmData = fmData;
            PrepareConstructorObjects();
        }

        /// <summary>
        /// This path neither sets _fmData nor calls PrepareConstructorObjects, so those reference
        /// fields stay null unless set elsewhere.
        /// </summary>
        public StockTransferToBranchUC(bool forConfiguration) {
            InitializeComponent();
            SettingMstTypeIdsToCustomLabelsForConfiguration();
        }

        /// <summary>
        /// Calls LoadingProcess each time this handler receives a Loaded event.
        /// </summary>
        private void StockTransferToBranchUC_Loaded(object sender, RoutedEventArgs e) {
            LoadingProcess();
        }

        #endregion New Constructor

    }
}
