using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using GarlaRex.Helpers;
using PrivoLia;
using PrivoLia.HospitalManagementModel;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using MessageType = TalleTor.LandevelEnums.MessageType;

namespace RalbeFen
{
    /// <summary>
    /// The available-barcodes window of the return and exchange screens: the sold lines that the
    /// scanned barcode matches (one element each) become rows; the user ticks one and OKs. The
    /// pharmacy exchange (its point-of-sale menu item) gets medicine exchange rows, the others
    /// accounting exchange rows.
    /// </summary>
    public partial class BarcodeWindowUC : UserControl
    {
        public ObservableCollection<AccountingExchangeData> _bodyDataSource = new ObservableCollection<AccountingExchangeData>();
        public ObservableCollection<HSPMedicinesSalesExchangeBodyData> _MedcinesExchangeBodyDataSource = new ObservableCollection<HSPMedicinesSalesExchangeBodyData>();
        public CustomWindow _cwin;
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();

        public BarcodeWindowUC(XElement dataXEle, int menuItemId)
        {
            InitializeComponent();
            bool medicines = menuItemId == (int)MenuItemId.HospitalPharmacyPOS;
            foreach (XElement xele in dataXEle.Elements())
            {
                if (medicines)
                    _MedcinesExchangeBodyDataSource.Add(FillRow(new HSPMedicinesSalesExchangeBodyData(), xele));
                else
                    _bodyDataSource.Add(FillRow(new AccountingExchangeData(), xele));
            }
            dgBody.ItemsSource = medicines ? (System.Collections.IEnumerable)_MedcinesExchangeBodyDataSource : _bodyDataSource;
            dgBody.LoadingRow += (s, e) => e.Row.Header = (e.Row.GetIndex() + 1).ToString();

            _cwin = new CustomWindow(this, "Ok", "Cancel", "Available Barcodes", true);
            _cwin.Width = 1200.0;
            _cwin.Height = 400.0;
            _cwin.btnOk.Click += btnOk_Click;
        }

        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            int selected = _bodyDataSource.Count(x => x.Select.Equals(1)) + _MedcinesExchangeBodyDataSource.Count(x => x.Select.Equals(1));
            if (selected == 1)
                _cwin.Close();
            else if (selected > 1)
                msh.MessageBox(MessageType.Message, "Please select only one row.");
            else
                msh.MessageBox(MessageType.Message, "Please select atleast one row.");
        }

        /// <summary>
        /// One sold line: the attributes read without a check must be present. The open quantity
        /// is the balance (as a positive figure); the discount is pro-rated to it.
        /// </summary>
        T FillRow<T>(T data, XElement xele)
        {
            dynamic row = data;
            row.VoucherNo = xele.Attribute("VoucherSeriesNo").Value;
            row.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
            row.TransId = Convert.ToInt64(xele.Attribute("TransId").Value);
            row.Barcode = xele.Attribute("LineInfo").Value;
            row.BillDate = Convert.ToDateTime(xele.Attribute("Date").Value).ToShortDateString();
            row.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
            row.Description = row.Product.Description;
            if (xele.Attribute("UnitId") != null)
                row.Unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
            else
            {
                MstBaseUnitData unit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(row.Product.Id);
                if (unit != null)
                    row.Unit = unit.BaseUnit;
            }
            row.Executive = lh.GetCommonMstData(xele.Attribute("ExecutiveId").Value);
            row.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
            row.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
            if (xele.Attribute("BrandId") != null)
                row.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
            if (xele.Attribute("CategoryId") != null)
                row.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
            if (xele.Attribute("SubCategoryId") != null)
                row.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
            if (xele.Attribute("RackId") != null)
                row.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
            if (xele.Attribute("StyleNo") != null)
                row.StyleNo = xele.Attribute("StyleNo").Value;
            if (xele.Attribute("UPLUG") != null)
                row.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);
            if (xele.Attribute("OrderVNoId") != null)
                row.Inclusive = Convert.ToInt32(xele.Attribute("OrderVNoId").Value);
            if (xele.Attribute("ConsignmentNo") != null)
                row.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
            if (xele.Attribute("PartNo2") != null)
                row.PartNo2 = xele.Attribute("PartNo2").Value;
            if (xele.Attribute("CurrencyId") != null)
                row.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
            if (xele.Attribute("ExchangeRate") != null)
                row.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
            if (xele.Attribute("Date1") != null)
                row.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
            row.PRate = Dec(xele, "PRate");
            row.SRate = Dec(xele, "SRate");
            row.MRP = Dec(xele, "MRP");
            row.RatioWithVAT = Dec(xele, "RatioWithVAT");
            row.RatioWithoutVAT = Dec(xele, "RatioWithoutVAT");
            row.MarginPercentage = Dec(xele, "MarginRate");
            row.SaleDiscPercentage = Dec(xele, "SDiscRate");
            row.CessRate = Dec(xele, "EdCessRate");

            row.IssuedQty = Convert.ToDecimal(xele.Attribute("Qty").Value);
            decimal balance = Convert.ToDecimal(xele.Attribute("BalanceQty").Value);
            row.ReturnedQty = row.IssuedQty - balance;
            row.Qty = Math.Abs(balance);
            row.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
            row.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
            row.DiscRate = Convert.ToDecimal(xele.Attribute("DiscRate").Value);
            row.OriginalDisc = Convert.ToDecimal(xele.Attribute("Disc").Value);
            if (row.IssuedQty > 0)
                row.Disc = row.OriginalDisc * row.Qty / row.IssuedQty;
            row.VATRate = Convert.ToDecimal(xele.Attribute("VATRate").Value);
            row.CSTRate = Convert.ToDecimal(xele.Attribute("ServiceTaxRate").Value);
            return data;
        }

        static decimal Dec(XElement xele, string name)
        {
            return xele.Attribute(name) != null ? Convert.ToDecimal(xele.Attribute(name).Value) : 0;
        }
    }
}
