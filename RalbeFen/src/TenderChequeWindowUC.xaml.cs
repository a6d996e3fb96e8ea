using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The tender window's cheque lines (account, cheque number and date, amount in the company
    /// currency), as TenderCardWindowUC holds the card lines: the caller's list is rewritten only
    /// on OK, and the cheques may not exceed the bill value.
    /// </summary>
    public partial class TenderChequeWindowUC : UserControl
    {
        public ObservableCollection<KOTTenderWindowData> _chequeDataSource = new ObservableCollection<KOTTenderWindowData>();
        public CustomWindow _cwin;
        KOTTenderWindowData _chequeWindowData = new KOTTenderWindowData();
        List<KOTTenderWindowData> _dummyChequeDataSource;
        MSGHelper msh = new MSGHelper();

        public TenderChequeWindowUC(List<KOTTenderWindowData> chequeDataSource, decimal billValue)
        {
            InitializeComponent();
            _dummyChequeDataSource = chequeDataSource;
            foreach (KOTTenderWindowData data in chequeDataSource)
                _chequeDataSource.Add(data);
            _chequeWindowData.BillValue = billValue;
            wpHeader.DataContext = _chequeWindowData;
            comboChequeAccount.ItemsSource = new ListHelper().GetTop50PartyMstDataList(new MstTypeGroup().BankODAssetsAccountsGroup);
            dgBody.ItemsSource = _chequeDataSource;
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Cheque");
            _cwin.Width = 850;
            _cwin.Height = 500;
            _cwin.isOkClickEventDisabled = true;
            _cwin.btnOk.Click += btnOk_Click;
            _cwin.ShowDialog();
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            KOTTenderWindowData data = _chequeWindowData;
            if (data.ChequeAccount == null || data.ChequeAccount.BaseData.Id <= 0 || string.IsNullOrEmpty(data.InsNo) || data.Amount <= 0)
                msh.MessageBox(MessageType.Information, "Please enter valid data.");
            else if (_chequeDataSource.Sum(x => x.AmountInCC) + data.Amount > data.BillValue)
                msh.MessageBox(MessageType.Information, "Sum of cheque amounts should not exceed the billvalue.");
            else
            {
                _chequeDataSource.Add(new KOTTenderWindowData { ChequeAccount = data.ChequeAccount, InsNo = data.InsNo, InsDate = data.InsDate, Amount = data.Amount, AmountInCC = data.Amount });
                data.InsNo = string.Empty;
                data.Amount = 0;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            _dummyChequeDataSource.Clear();
            _dummyChequeDataSource.AddRange(_chequeDataSource);
            _cwin.OKClicked = true;
            _cwin.Close();
        }
    }
}
