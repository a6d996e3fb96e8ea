using System.Collections.Generic;
using GarlaRex;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.TransactionsModel;
using RalbeFen.Helpers;
using TalleTor.Helpers;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;

namespace RalbeFen.Transactions
{
    /// <summary>
    /// The retail purchase voucher screen's fields and constructor: its data lives in
    /// PurchaseVouchersViewModel; PrepareConstructorObjects (RetailPurchaseVouchersUC.xaml.cs)
    /// builds the helpers and binds the view.
    /// </summary>
    public partial class RetailPurchaseVouchersUC : System.Windows.Markup.IStyleConnector
    {
        private FusilMenuItemData _fmData;
        public PurchaseVouchersViewModel _viewModel;
        int _transId = 0, _menuItemId, voucherNo, editedVoucherNo, currentDisplayIndex = -1, barcodeInstNo;
        long pluMaxInstNo = 0;
        string _voucherSeries = string.Empty, editedVoucherSeries = string.Empty;
        decimal editedFooterBalance = 0;
        bool editMode, constructorOpen, sendSMS, sendEmail, isReposting, editTransactionFromReport, reprintDone, editDone,
            deleteDone, isBarcodeGenerate, ordersDataFilled, materialReceiptsDataFilled;
        Dictionary<string, string> userRequiredBodyDict;
        List<SplitableBarcodeConfigurationData> sbConfigList;
        ConfigurationHelper ch;
        DataConnHelper dch;
        ListHelper lh;
        MSGHelper msh;
        AccountBarcodeHelper abh;
        SequenceHelper sh;
        VoucherSeriesNoDisplayHelper vsnd;

        public RetailPurchaseVouchersUC(FusilMenuItemData fmData)
        {
            InitializeComponent();
            _fmData = fmData;
            PrepareConstructorObjects();
        }
    }
}
