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

namespace RalbeFen
{
    /// <summary>
    /// The transaction screens' barcode search panel, opened in a CustomWindow: Find lists the
    /// barcodes of the voucher's storage bin that match the entered barcode, consignment and part
    /// numbers, by the barcode search that ChangeBarcodeAttributesUC runs (FGSP_ACC_POS,
    /// TT_BARCODE_SEARCH_PANEL), with the voucher's price list and date; the user types the
    /// quantity to take on each line (QtyIssued), and the caller adds the lines above zero from
    /// _searchPanelList. The callers check a line against AvailableQty themselves.
    /// </summary>
    public partial class SearchPanelUC : UserControl
    {
        public List<AccountingPOSSearchPanelBodyData> _searchPanelList = new List<AccountingPOSSearchPanelBodyData>();
        AccountingPOSSearchPanelData _searchPanelData = new AccountingPOSSearchPanelData();
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();

        /// <summary>
        /// The last argument is true where the caller is a purchase (the purchase order); the
        /// panel lists the same lines either way.
        /// </summary>
        public SearchPanelUC(long binId, long priceListId, string date, bool isPurchase)
        {
            InitializeComponent();
            _searchPanelData.Bin = new CommonMstData(binId, string.Empty);
            _searchPanelData.PriceList = new CommonMstData(priceListId, string.Empty);
            _searchPanelData.Date = date;
            wpSearchPanel.DataContext = _searchPanelData;
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            _searchPanelList = new List<AccountingPOSSearchPanelBodyData>();
            // Consignment No and Barcode match anywhere in the stored text, Part No 2 from its start.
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
            {
                foreach (XElement element in XElement.Parse(result).Elements())
                {
                    _searchPanelList.Add(GetSearchPanelRow(element));
                }
            }
            dgBody.ItemsSource = null;
            dgBody.ItemsSource = _searchPanelList;
            if (_searchPanelList.Count == 0)
            {
                msh.MessageBox(MessageType.Warning, "There are no barcodes for selected attributes.");
            }
        }

        /// <summary>A result row, read by the attribute names the barcode search returns.</summary>
        private AccountingPOSSearchPanelBodyData GetSearchPanelRow(XElement element)
        {
            AccountingPOSSearchPanelBodyData row = new AccountingPOSSearchPanelBodyData();
            row.Barcode = Value(element, "Barcode");
            // LineInfo carries the barcode, which the callers match grid lines by.
            row.LineInfo = row.Barcode;
            row.Product = lh.GetMasterDataFromDataBaseUsingMstId(Value(element, "ProductId", "0"));
            row.ConsignmentNo = Value(element, "ConsignmentNo");
            row.PartNo2 = Value(element, "PartNo2");
            row.Brand = lh.GetCommonMstData(Value(element, "BrandId", "0"));
            row.Category = lh.GetCommonMstData(Value(element, "CategoryId", "0"));
            row.SubCategory = lh.GetCommonMstData(Value(element, "SubCategoryId", "0"));
            row.Size = lh.GetCommonMstData(Value(element, "SizeId", "0"));
            row.Color = lh.GetCommonMstData(Value(element, "ColorId", "0"));
            if (element.Attribute("TypeId") != null) row.Type = lh.GetCommonMstData(element.Attribute("TypeId").Value);
            row.AvailableQty = Convert.ToDecimal(Value(element, "Qty", "0"));
            row.PRate = Convert.ToDecimal(Value(element, "PRate", "0"));
            row.Rate = Convert.ToDecimal(Value(element, "Rate", "0"));
            row.SalesRate = Convert.ToDecimal(Value(element, "SalesRate", "0"));
            row.SRate = row.SalesRate;
            row.MRP = Convert.ToDecimal(Value(element, "MRP", "0"));
            row.RatioWithVAT = Convert.ToDecimal(Value(element, "RatioWithVAT", "0"));
            row.RatioWithoutVAT = Convert.ToDecimal(Value(element, "RatioWithoutVAT", "0"));
            if (element.Attribute("CurrencyId") != null) row.CurrencyId = Convert.ToInt64(element.Attribute("CurrencyId").Value);
            if (element.Attribute("ExchangeRate") != null) row.ExchangeRate = Convert.ToDecimal(element.Attribute("ExchangeRate").Value);
            if (element.Attribute("ExpiryDate") != null) row.ExpiryDate = Convert.ToDateTime(element.Attribute("ExpiryDate").Value);
            return row;
        }

        private static string Value(XElement element, string name, string empty = "")
        {
            return element.Attribute(name) != null ? element.Attribute(name).Value : empty;
        }

        /// <summary>
        /// The transaction screens clear the result grid as dynamicReport.dgReport, the name of the
        /// report grid control of the report view; here the result grid is dgBody.
        /// </summary>
        public SearchPanelUC dynamicReport { get { return this; } }
        public DataGrid dgReport { get { return dgBody; } }
    }
}
