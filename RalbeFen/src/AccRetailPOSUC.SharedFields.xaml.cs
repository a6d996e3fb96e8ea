using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using TalleTor.Constants;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen
{
    /// <summary>
    /// The retail point of sale's fields that the other pieces use: the menu item, the view model,
    /// the helpers the constructor makes, the free-product popup, the "More" window and the saved
    /// and edited voucher numbers.
    /// </summary>
    public partial class AccRetailPOSUC : UserControl
    {
        private LandevelMenuItemData _fmData;
        public AccountingPOSViewModelNew _viewModel = null;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private MSGHelper msh;
        private DataConnHelper dch;
        private AccountBarcodeHelper abh;
        private VoucherSeriesNoDisplayHelper vsd;
        private SuperMarketHelper smh;
        private MasterPropertiesHelper _mph;
        private ResourceDictionary myStyle;
        private Dictionary<string, string> userRequiredBodyDict;
        private List<SplitableBarcodeConfigurationData> sbConfigList;
        private List<XElement> soFreeProXEleList;
        private AccPOSSchemesAndOffersFreeProductUC freePrUC;
        private XElement moreConigXELe;
        private CustomWindow moreCwin;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;
    }
}
