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
    /// The retail sales invoice's exchange window: a scanned barcode of a sold item is looked up
    /// as the point of sale's exchange window looks it up, with the retail sales and returns menu
    /// items, and its rows come into the exchange list (a barcode scanned again replacing its
    /// rows). _mrVNoId holds the bills the exchanged items came from; in edit mode the rows
    /// removed are kept in _editedExchangeList for the caller.
    /// </summary>
    public partial class RetailExchangeUC : UserControl
    {
        public CustomWindow _cwin;
        public ObservableCollection<RetailExchangeData> _bodyDataSource = new ObservableCollection<RetailExchangeData>();
        public List<RetailExchangeData> _editedExchangeList = new List<RetailExchangeData>();
        public string _mrVNoId = string.Empty;
        DataConnHelper dch = new DataConnHelper();
        MSGHelper msh = new MSGHelper();
        long _binId;
        bool _inclusive;
        bool _editMode;

        public RetailExchangeUC(ObservableCollection<RetailExchangeData> exchangeDataSource, DateTime date, bool inclusive, long binId, bool editMode)
        {
            InitializeComponent();
            _binId = binId;
            _inclusive = inclusive;
            _editMode = editMode;
            foreach (RetailExchangeData data in exchangeDataSource)
                _bodyDataSource.Add(data);
            dgBody.ItemsSource = _bodyDataSource;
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
                new XAttribute("POSMenuItemId", Convert.ToInt32(MenuItemId.Retail_Sales)),
                new XAttribute("POSReturnMenuItemId", Convert.ToInt32(MenuItemId.RetailSalesReturn))));
            List<RetailExchangeData> rows = dch.GetReportDataList(SPName.USP_GetSalesExchangedBarcodeData.ToString(), xEle, TransType.HospitalExchangingBarcodeResultAsDataTable.ToString(), new RetailExchangeData()).Cast<RetailExchangeData>().ToList();
            if (rows == null || rows.Count == 0)
            {
                msh.MessageBox(MessageType.Error, "Please Enter valid Barcode.");
            }
            else
            {
                foreach (RetailExchangeData old in _bodyDataSource.Where(x => string.Equals(x.Barcode, txtBarcode.Text, StringComparison.OrdinalIgnoreCase)).ToList())
                    RemoveRow(old);
                foreach (RetailExchangeData row in rows)
                {
                    row.Inclusive = _inclusive ? 1 : 0;
                    _bodyDataSource.Add(row);
                }
            }
            _mrVNoId = string.Join(",", _bodyDataSource.Select(x => x.VoucherNo).Where(x => !string.IsNullOrEmpty(x)).Distinct());
            txtBarcode.Text = string.Empty;
            txtBarcode.Focus();
        }

        private void miDelete_Click(object sender, RoutedEventArgs e)
        {
            RetailExchangeData data = dgBody.SelectedItem as RetailExchangeData;
            if (data != null)
                RemoveRow(data);
        }

        private void RemoveRow(RetailExchangeData data)
        {
            _bodyDataSource.Remove(data);
            if (_editMode)
                _editedExchangeList.Add(data);
        }
    }
}
