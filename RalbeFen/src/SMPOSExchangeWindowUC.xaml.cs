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
    using TransType = TalleTor.LandevelEnums.TransType;

    /// <summary>
    /// The supermarket point of sale's exchange window, as the point of sale's (AccountingExchangeUC)
    /// does it for the supermarket's sale and return menu items: a scanned barcode of a sold item is
    /// looked up (within the exchange days when they are set) and its rows, filled by column name,
    /// come into the exchange list, a barcode scanned again replacing its rows. In edit mode the
    /// rows removed are kept in _editedExchangeList. The window is shown by the constructor; the
    /// tax class the caller passes is not told apart.
    /// </summary>
    public partial class SMPOSExchangeWindowUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<SMPOSExchangeData> _bodyDataSource = new ObservableCollection<SMPOSExchangeData>();
        public List<SMPOSExchangeData> _editedExchangeList = new List<SMPOSExchangeData>();
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        DateTime _date;
        long _binId;
        bool _editMode;

        /// <summary>The window without data, whose columns the import and sample file use.</summary>
        public SMPOSExchangeWindowUC(bool forConfiguration)
        {
            InitializeComponent();
            dgBody.ItemsSource = _bodyDataSource;
        }

        public SMPOSExchangeWindowUC(ObservableCollection<SMPOSExchangeData> exchangeDataSource, long taxClassId, DateTime date, long binId, bool editMode)
            : this(false)
        {
            _date = date;
            _binId = binId;
            _editMode = editMode;
            foreach (SMPOSExchangeData data in exchangeDataSource)
                _bodyDataSource.Add(data);
            _cwin = new CustomWindow(this, "Ok", "Cancel", "Exchange");
            _cwin.Width = 900;
            _cwin.Height = 500;
            _cwin.ShowDialog();
        }

        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return || string.IsNullOrEmpty(txtBarcode.Text))
                return;
            XElement xEle = new XElement("ReportData", new XElement("Options",
                new XAttribute("BarcodeString", txtBarcode.Text),
                new XAttribute("BinId", _binId),
                new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.TaxableSalesAccountingPOSAdvanced)),
                new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.ACCT_POS_ADV_RETURN))));
            List<SMPOSExchangeData> rows;
            int exchangeDays = 0;
            int.TryParse(dch.GetResultFromDataBase(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), new XElement("Trans"), TransType.GetExchangeDaysForAccountingPOS.ToString()), out exchangeDays);
            if (exchangeDays > 0)
            {
                xEle.Add(new XAttribute("Date", _date.ToString("yyyy-MM-dd")), new XAttribute("ExchangeDays", exchangeDays));
                rows = dch.GetReportDataList(SPName.USP_GetProductDataBaseOnBarcodeForAccountingExchange.ToString(), xEle, TransType.BarcodeDataByBarcodeStringAsDataTableForExchangingWithDate.ToString(), new SMPOSExchangeData()).Cast<SMPOSExchangeData>().ToList();
            }
            else
            {
                rows = dch.GetReportDataList(SPName.USP_GetSalesExchangedBarcodeData.ToString(), xEle, TransType.HospitalExchangingBarcodeResultAsDataTable.ToString(), new SMPOSExchangeData()).Cast<SMPOSExchangeData>().ToList();
            }
            if (rows == null || rows.Count == 0)
            {
                msh.MessageBox(MessageType.Error, "Please Enter valid Barcode.");
            }
            else
            {
                foreach (SMPOSExchangeData old in _bodyDataSource.Where(x => string.Equals(x.Barcode, txtBarcode.Text, StringComparison.OrdinalIgnoreCase)).ToList())
                    RemoveRow(old);
                foreach (SMPOSExchangeData row in rows)
                    _bodyDataSource.Add(row);
            }
            txtBarcode.Text = string.Empty;
            txtBarcode.Focus();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            SMPOSExchangeData data = dgBody.SelectedItem as SMPOSExchangeData;
            if (data != null)
                RemoveRow(data);
        }

        private void RemoveRow(SMPOSExchangeData data)
        {
            _bodyDataSource.Remove(data);
            if (_editMode)
                _editedExchangeList.Add(data);
        }
    }
}
