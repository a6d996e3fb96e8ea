using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using PrivoLia;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen.Helpers
{
    /// <summary>
    /// The jewellery sales screens' barcode search panel, opened in a CustomWindow: Find lists the
    /// barcodes of the voucher's storage bin as the point-of-sale search panel finds them
    /// (FGSP_ACC_POS, TT_BARCODE_SEARCH_PANEL), with their jewellery values read by attribute name;
    /// the user types the quantity to take on each line (QtyIssued), and the caller adds the lines
    /// above zero from _jewellerysearchPanelList.
    /// </summary>
    public partial class SearchPanelJewllary : UserControl
    {
        public List<JewellerySearchPanelBodyData> _jewellerysearchPanelList = new List<JewellerySearchPanelBodyData>();
        AccountingPOSSearchPanelData _searchPanelData = new AccountingPOSSearchPanelData();
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();

        public SearchPanelJewllary(long binId, long priceListId, string date, bool isPurchase)
        {
            InitializeComponent();
            _searchPanelData.Bin = new CommonMstData(binId, string.Empty);
            _searchPanelData.PriceList = new CommonMstData(priceListId, string.Empty);
            _searchPanelData.Date = date;
            wpSearchPanel.DataContext = _searchPanelData;
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            _jewellerysearchPanelList = new List<JewellerySearchPanelBodyData>();
            XElement searchEle = new XElement("SearchData", new XElement("Data",
                new XAttribute("BinId", _searchPanelData.Bin.Id),
                new XAttribute("PriceListId", _searchPanelData.PriceList.Id),
                new XAttribute("Date", _searchPanelData.Date ?? string.Empty),
                new XAttribute("TypeId", _searchPanelData.Type.Id),
                new XAttribute("ProductId", _searchPanelData.Product.Id),
                new XAttribute("ConsignmentNo", "%" + _searchPanelData.ConsignmentNo + "%"),
                new XAttribute("BrandId", _searchPanelData.Brand.Id),
                new XAttribute("CategoryId", _searchPanelData.Category.Id),
                new XAttribute("SubCategoryId", _searchPanelData.SubCategory.Id),
                new XAttribute("PartNo2", _searchPanelData.PartNo2 + "%"),
                new XAttribute("SizeId", _searchPanelData.Size.Id),
                new XAttribute("ColorId", _searchPanelData.Color.Id),
                new XAttribute("Barcode", "%" + _searchPanelData.Barcode + "%")));
            string result = dch.GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), searchEle, TransType.TT_BARCODE_SEARCH_PANEL.ToString());
            if (!string.IsNullOrEmpty(result))
                foreach (XElement element in XElement.Parse(result).Elements())
                    _jewellerysearchPanelList.Add(GetSearchPanelRow(element));
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _jewellerysearchPanelList;
            if (_jewellerysearchPanelList.Count == 0)
                msh.MessageBox(MessageType.Warning, "There are no barcodes for selected attributes.");
        }

        /// <summary>A result row, read by the attribute names the barcode search returns.</summary>
        private JewellerySearchPanelBodyData GetSearchPanelRow(XElement element)
        {
            JewellerySearchPanelBodyData row = new JewellerySearchPanelBodyData();
            row.Barcode = Value(element, "Barcode");
            row.LineInfo = row.Barcode;
            row.Product = lh.GetMasterDataFromDataBaseUsingMstId(Value(element, "ProductId", "0"));
            row.ConsignmentNo = Value(element, "ConsignmentNo");
            row.PartNo2 = Value(element, "PartNo2");
            row.Brand = lh.GetCommonMstData(Value(element, "BrandId", "0"));
            row.Category = lh.GetCommonMstData(Value(element, "CategoryId", "0"));
            row.SubCategory = lh.GetCommonMstData(Value(element, "SubCategoryId", "0"));
            row.Size = lh.GetCommonMstData(Value(element, "SizeId", "0"));
            row.Color = lh.GetCommonMstData(Value(element, "ColorId", "0"));
            row.Rack = lh.GetCommonMstData(Value(element, "RackId", "0"));
            row.AvailableQty = Number(element, "Qty");
            row.PRate = Number(element, "PRate");
            row.Rate = Number(element, "Rate");
            row.SalesRate = Number(element, "SalesRate");
            row.SRate = row.SalesRate;
            row.MRP = Number(element, "MRP");
            row.Weight = Number(element, "Weight");
            row.Gold = Number(element, "Gold");
            row.Carat = Number(element, "Carat");
            row.GivenPercentage = Number(element, "GivenPercentage");
            row.WastagePercentage = Number(element, "WastagePercentage");
            row.WastageGrams = Number(element, "WastageGrams");
            row.MakingCharges = Number(element, "MakingCharges");
            row.StonesWeight = Number(element, "StonesWeight");
            row.StonesCharges = Number(element, "StonesCharges");
            if (element.Attribute("CurrencyId") != null) row.CurrencyId = Convert.ToInt64(element.Attribute("CurrencyId").Value);
            if (element.Attribute("ExchangeRate") != null) row.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);
            if (element.Attribute("ExpiryDate") != null) row.ExpiryDate = Convert.ToDateTime(element.Attribute("ExpiryDate").Value);
            return row;
        }

        private static string Value(XElement element, string name, string empty = "")
        {
            return element.Attribute(name) != null ? element.Attribute(name).Value : empty;
        }

        private static decimal Number(XElement element, string name)
        {
            return Convert.ToDecimal(Value(element, name, "0"));
        }

        /// <summary>
        /// The jewellery sales order clears the result grid as dynamicReport.dgReport, as the
        /// transaction screens clear SearchPanelUC's; here the result grid is dgBody.
        /// </summary>
        public SearchPanelJewllary dynamicReport { get { return this; } }
        public DataGrid dgReport { get { return dgBody; } }
    }
}
