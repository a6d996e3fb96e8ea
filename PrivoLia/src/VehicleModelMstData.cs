using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PrivoLia
{
    /// <summary>
    /// A vehicle model master (and one row of the models grid when importing): its group, chassis prefix,
    /// axles and weight, with its rates, taxes, colours and the imported model rows.
    /// </summary>
    public class VehicleModelMstData : INotifyPropertyChanged
    {
        private CommonMstData _baseData = new CommonMstData();
        private long _mStId = 0;
        private string _name = string.Empty;
        private string _code = string.Empty;
        private string _description = string.Empty;
        private CommonMstData _group = new CommonMstData();
        private MstType _groupData = new MstType();
        private CommonMstData _chassisPrefix = new CommonMstData();
        private CommonMstData _priceList = new CommonMstData();
        private string _hSN = string.Empty;
        private int _import = 0;
        private decimal _unladenWeight = decimal.Zero;
        private string _bodyType = string.Empty;
        private string _frontA = string.Empty;
        private string _rearA = string.Empty;
        private string _otherAxle = string.Empty;
        private string _tandemAxle = string.Empty;
        private ObservableCollection<VehicleModelMstData> _mastersDataSource = new ObservableCollection<VehicleModelMstData>();
        private ObservableCollection<ProductRatesData> _ratesDataSource = new ObservableCollection<ProductRatesData>();
        private ObservableCollection<ProductTaxesData> _taxesDataSource = new ObservableCollection<ProductTaxesData>();
        private ObservableCollection<VehicleModelColorData> _colorsDataSource = new ObservableCollection<VehicleModelColorData>();

        public CommonMstData BaseData { get { return _baseData; } set { _baseData = value; FirePropertyChanged("BaseData"); } }
        public long MStId { get { return _mStId; } set { _mStId = value; FirePropertyChanged("MStId"); } }
        public string Name { get { return _name; } set { _name = value; FirePropertyChanged("Name"); } }
        public string Code { get { return _code; } set { _code = value; FirePropertyChanged("Code"); } }
        public string Description { get { return _description; } set { _description = value; FirePropertyChanged("Description"); } }
        public CommonMstData Group { get { return _group; } set { _group = value; FirePropertyChanged("Group"); } }
        public MstType GroupData { get { return _groupData; } set { _groupData = value; FirePropertyChanged("GroupData"); } }
        public CommonMstData ChassisPrefix { get { return _chassisPrefix; } set { _chassisPrefix = value; FirePropertyChanged("ChassisPrefix"); } }
        public CommonMstData PriceList { get { return _priceList; } set { _priceList = value; FirePropertyChanged("PriceList"); } }
        public string HSN { get { return _hSN; } set { _hSN = value; FirePropertyChanged("HSN"); } }
        public int Import { get { return _import; } set { _import = value; FirePropertyChanged("Import"); } }
        public decimal UnladenWeight { get { return _unladenWeight; } set { _unladenWeight = value; FirePropertyChanged("UnladenWeight"); } }
        public string BodyType { get { return _bodyType; } set { _bodyType = value; FirePropertyChanged("BodyType"); } }
        public string FrontA { get { return _frontA; } set { _frontA = value; FirePropertyChanged("FrontA"); } }
        public string RearA { get { return _rearA; } set { _rearA = value; FirePropertyChanged("RearA"); } }
        public string OtherAxle { get { return _otherAxle; } set { _otherAxle = value; FirePropertyChanged("OtherAxle"); } }
        public string TandemAxle { get { return _tandemAxle; } set { _tandemAxle = value; FirePropertyChanged("TandemAxle"); } }
        public ObservableCollection<VehicleModelMstData> MastersDataSource { get { return _mastersDataSource; } set { _mastersDataSource = value; FirePropertyChanged("MastersDataSource"); } }
        public ObservableCollection<ProductRatesData> RatesDataSource { get { return _ratesDataSource; } set { _ratesDataSource = value; FirePropertyChanged("RatesDataSource"); } }
        public ObservableCollection<ProductTaxesData> TaxesDataSource { get { return _taxesDataSource; } set { _taxesDataSource = value; FirePropertyChanged("TaxesDataSource"); } }
        public ObservableCollection<VehicleModelColorData> ColorsDataSource { get { return _colorsDataSource; } set { _colorsDataSource = value; FirePropertyChanged("ColorsDataSource"); } }
        private string _errorLabel = string.Empty, _toolTip = string.Empty;
        public string ErrorLabel { get { return _errorLabel; } set { _errorLabel = value; FirePropertyChanged("ErrorLabel"); } }
        public string ToolTip { get { return _toolTip; } set { _toolTip = value; FirePropertyChanged("ToolTip"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        public void FirePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null && !string.IsNullOrEmpty(propertyName))
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
