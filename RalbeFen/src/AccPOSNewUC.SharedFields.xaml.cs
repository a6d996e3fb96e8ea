using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using ValdaVio;
using System.Data.SqlClient;
using PrivoLia;
using ZendaVan;
using GarlaRex.ControlFactory.CustomControls;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Rules;
using System.Data;
using DevExpress.Xpf.Grid;
using GarlaRex;
using GarlaRex.Helpers;
using TalleTor.Helpers;
using RalbeFen.Helpers;
using FensaLia;
using TalleTor;
using Microsoft.CSharp;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using LoginUserOptions = TalleTor.Constants.LoginUserOptions;
using MasterType = TalleTor.LandevelEnums.MasterType;
using MstTypeGroup = TalleTor.MstTypeGroup;
namespace RalbeFen
{
    /// <summary>
    /// The point of sale's fields that the other pieces use: the menu item, the view model, the
    /// helpers the constructor makes, the saved and edited voucher numbers, and the footer panel
    /// (the SMS and WhatsApp data) the layout piece does not declare.
    /// </summary>
    public partial class AccPOSNewUC : UserControl, ITransaction
    {
        private LandevelMenuItemData _fmData;
        private AccPOSNewViewModel _viewModel;
        private ConfigurationHelper ch;
        private ListHelper lh;
        private AccountBarcodeHelper abh;
        private DataConnHelper dch;
        private VoucherSeriesNoDisplayHelper vsd;
        private ImportHelper ih;
        private SequenceHelper sh;
        private MSGHelper msh;
        private ResourceDictionary myStyle;
        private Dictionary<string, string> userRequiredBodyDict;
        private int voucherNo = 0;
        private int editedVoucherNo = 0;
        internal WrapPanel wpFooter = new WrapPanel();
    }
}
