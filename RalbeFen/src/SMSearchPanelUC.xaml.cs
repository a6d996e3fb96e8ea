using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using GarlaRex;
using GarlaRex.ControlFactory;
using PrivoLia.TransactionsModel;
using TalleTor.LandevelEnums;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using ListHelper = TalleTor.Helpers.ListHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// The supermarket point of sale's search panel, opened in a CustomWindow: Find lists the
    /// barcodes of the bill's storage bin that match the text typed (barcode or description), by
    /// the barcode search the transaction screens' search panel (SearchPanelUC) runs; the user
    /// types the quantity to take on each line (QtyIssued) in the result grid (dynamicReport), and
    /// the caller takes the lines above zero from _searchPanelList, or the focused line.
    /// </summary>
    public partial class SMSearchPanelUC : UserControl
    {
        public List<SMPOSSearchPanelBodyData> _searchPanelList = new List<SMPOSSearchPanelBodyData>();
        public DevExpReportGridControl dynamicReport;
        DataConnHelper dch = new DataConnHelper();
        ListHelper lh = new ListHelper();
        MSGHelper msh = new MSGHelper();
        long _binId;

        public SMSearchPanelUC(long binId)
        {
            InitializeComponent();
            _binId = binId;
            dynamicReport = new DevExpReportGridControl();
            dynamicReport.SetValue(Grid.RowProperty, 1);
            mainGrid.Children.Add(dynamicReport);
        }

        private void btnFind_Click(object sender, RoutedEventArgs e)
        {
            _searchPanelList = new List<SMPOSSearchPanelBodyData>();
            XElement searchEle = new XElement("SearchData", new XElement("Data",
                new XAttribute("BinId", _binId),
                new XAttribute("Barcode", "%" + txtSearch.Text + "%")));
            string result = dch.GetResultFromDataBase(SPName.FGSP_ACC_POS.ToString(), searchEle, TransType.TT_BARCODE_SEARCH_PANEL.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                int rNo = 0;
                foreach (XElement element in XElement.Parse(result).Elements())
                {
                    SMPOSSearchPanelBodyData row = new SMPOSSearchPanelBodyData();
                    row.RNo = ++rNo;
                    row.Barcode = Value(element, "Barcode");
                    row.SKUCode = row.Barcode;
                    row.ENCode = Value(element, "ENCode");
                    row.Description = Value(element, "Description");
                    row.Product = lh.GetMasterDataFromDataBaseUsingMstId(Value(element, "ProductId", "0"));
                    row.AvailableQty = Convert.ToDecimal(Value(element, "Qty", "0"));
                    row.Rate = Convert.ToDecimal(Value(element, "Rate", "0"));
                    row.MRP = Convert.ToDecimal(Value(element, "MRP", "0"));
                    row.DiscRate = Convert.ToDecimal(Value(element, "DiscRate", "0"));
                    if (element.Attribute("ExpiryDate") != null) row.ExpiryDate = Convert.ToDateTime(element.Attribute("ExpiryDate").Value);
                    _searchPanelList.Add(row);
                }
            }
            dynamicReport.dgReport.ItemsSource = _searchPanelList;
            if (_searchPanelList.Count == 0)
                msh.MessageBox(MessageType.Warning, "There are no barcodes for the given text.");
        }

        private static string Value(XElement element, string name, string empty = "")
        {
            return element.Attribute(name) != null ? element.Attribute(name).Value : empty;
        }
    }
}
