namespace RalbeFen
{
    using GarlaRex;
    using GarlaRex.ControlFactory;
    using PrivoLia;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Xml.Linq;
    using TalleTor.LandevelEnums;
    using DataConnHelper = TalleTor.Helpers.DataConnHelper;
    using ListHelper = TalleTor.Helpers.ListHelper;
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// The point of sale's exchange window: a scanned barcode of a sold item is looked up as the
    /// medicines sales exchange looks it up (within the exchange days when they are set) and its
    /// rows, filled by column name, come into the exchange list, a barcode scanned again replacing
    /// its rows. In edit mode the rows removed are kept in _editedExchangeList for the caller.
    /// </summary>
    public partial class AccountingExchangeUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<AccountingExchangeData> _bodyDataSource = new ObservableCollection<AccountingExchangeData>();
        public List<AccountingExchangeData> _editedExchangeList = new List<AccountingExchangeData>();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        DateTime _date;
        long _binId;
        bool _editMode;

        /// <summary>The window without data, whose columns the import and sample file use.</summary>
        public AccountingExchangeUC(bool forConfiguration)
        {
            InitializeComponent();
            dgBody.ItemsSource = _bodyDataSource;
        }

        public AccountingExchangeUC(ObservableCollection<AccountingExchangeData> exchangeDataSource, DateTime date, long binId, bool posWithFinancialPosting, bool editMode, DateTime billDate, CommonMstData taxClass)
            : this(false)
        {
            _date = date;
            _binId = binId;
            _editMode = editMode;
            foreach (AccountingExchangeData data in exchangeDataSource)
                _bodyDataSource.Add(data);
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Exchange");
            _cwin.Width = 900;
            _cwin.Height = 500;
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return || string.IsNullOrEmpty(txtBarcode.Text))
                return;
            XElement xEle = new XElement("ReportData", new XElement("Options",
                new XAttribute("BarcodeString", txtBarcode.Text),
                new XAttribute("BinId", _binId),
                new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.AccountingPOS)),
                new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.AccountingPOSReturns))));
            List<AccountingExchangeData> rows;
            int exchangeDays = 0;
            int.TryParse(dch.GetResultFromDataBase(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), new XElement("Trans"), TransType.GetExchangeDaysForAccountingPOS.ToString()), out exchangeDays);
            if (exchangeDays > 0)
            {
                xEle.Add(new XAttribute("Date", _date.ToString("yyyy-MM-dd")), new XAttribute("ExchangeDays", exchangeDays));
                rows = dch.GetReportDataList(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), xEle, TransType.BarcodeDataByBarcodeStringAsDataTableForExchangingWithDate.ToString(), new AccountingExchangeData()).Cast<AccountingExchangeData>().ToList();
            }
            else
            {
                rows = dch.GetReportDataList(SPName.USP_GetSalesExchangedBarcodeData.ToString(), xEle, TransType.HospitalExchangingBarcodeResultAsDataTable.ToString(), new AccountingExchangeData()).Cast<AccountingExchangeData>().ToList();
            }
            if (rows == null || rows.Count == 0)
            {
                msh.MessageBox(MessageType.Error, "Please Enter valid Barcode.");
            }
            else
            {
                foreach (AccountingExchangeData old in _bodyDataSource.Where(x => string.Equals(x.Barcode, txtBarcode.Text, StringComparison.OrdinalIgnoreCase)).ToList())
                    RemoveRow(old);
                foreach (AccountingExchangeData row in rows)
                    _bodyDataSource.Add(row);
            }
            txtBarcode.Text = string.Empty;
            txtBarcode.Focus();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            AccountingExchangeData data = dgBody.SelectedItem as AccountingExchangeData;
            if (data != null)
                RemoveRow(data);
        }

        private void RemoveRow(AccountingExchangeData data)
        {
            _bodyDataSource.Remove(data);
            if (_editMode)
                _editedExchangeList.Add(data);
        }
    }
}
