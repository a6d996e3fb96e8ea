using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using PrivoLia;
using RalbeFen.Helpers;
using TalleTor.LandevelEnums;
using ListHelper = TalleTor.Helpers.ListHelper;
using DataConnHelper = TalleTor.Helpers.DataConnHelper;
using TransType = TalleTor.LandevelEnums.TransType;

namespace RalbeFen
{
    /// <summary>
    /// What the supermarket point-of-sale screens share: a button shows its icon (from the ICONS
    /// folder beside the program) above its caption, a scale barcode is split into SKU and
    /// quantity by the splitable barcode configuration, and a barcode, a product name or a split
    /// SKU gives the stock row of the storage bin (the first, as AccountBarcodeHelper reads them),
    /// or null.
    /// </summary>
    public class SMTransactionHelper
    {
        AccountBarcodeHelper abh = new AccountBarcodeHelper();

        public void SetButtonContent(Button button, string iconFileName)
        {
            if (button == null || !File.Exists(iconFileName))
                return;
            StackPanel content = new StackPanel();
            content.Children.Add(new Image { Source = new BitmapImage(new Uri(iconFileName, UriKind.Absolute)), Width = 24, Height = 24 });
            if (button.Content is string)
                content.Children.Add(new TextBlock { Text = (string)button.Content });
            button.Content = content;
        }

        public void SetButtonsContentAndImage(Button button, string iconName)
        {
            SetButtonContent(button, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ICONS", iconName));
        }

        public List<SplitableBarcodeConfigurationData> GetSMSplitableBarcodeConfigurationDataListBaseOnLength()
        {
            return abh.GetSplitableBarcodeConfigurationDataList();
        }

        /// <summary>The scanned text as &lt;Data&gt;&lt;Barcode SKU=".." Qty=".."/&gt;&lt;/Data&gt;.</summary>
        public string SetSMSplitableBarcodeConfigurationXElementForQty(List<SplitableBarcodeConfigurationData> sbConfigList, string scanned)
        {
            if (string.IsNullOrEmpty(scanned))
                return string.Empty;
            decimal? qty;
            string sku = abh.SplitBarcode(scanned, sbConfigList, out qty);
            return new XElement("Data", new XElement("Barcode", new XAttribute("SKU", sku), new XAttribute("Qty", qty ?? 0))).ToString();
        }

        public XElement BarcodeDataAddedtoBodyByEnteringSerialNo(string serialNo, CommonMstData storageBin, int menuItemId)
        {
            return FirstRow(abh.BarcodeDataByBarcodeWithStock(serialNo, storageBin == null ? 0 : storageBin.Id));
        }

        public XElement BarcodeDataAddedtoBodyByEnteringSplitableBarcode(string sku, CommonMstData storageBin, int menuItemId)
        {
            return BarcodeDataAddedtoBodyByEnteringSerialNo(sku, storageBin, menuItemId);
        }

        public XElement BarcodeDataAddedtoBodyByEnteringProductName(string productName, CommonMstData storageBin, int menuItemId)
        {
            CommonMstData product = new ListHelper().GetMasterDataFromDataBaseUsingName(productName, Convert.ToInt32(MstTypeId.Products));
            if (product == null || product.Id <= 0)
                return null;
            return FirstRow(abh.BarcodeDataAddedtoBodyByProductIdForInputScreens(product.Id, storageBin == null ? 0 : storageBin.Id));
        }

        static XElement FirstRow(string rows)
        {
            return string.IsNullOrEmpty(rows) ? null : XElement.Parse(rows).Elements().FirstOrDefault();
        }

        /// <summary>The last PLU code number given by AddingBarcodesAtSavingForSMGoodReceipts.</summary>
        public int barcodeInstNo;

        /// <summary>
        /// The PLU code of a row created at saving: the number after instNo, the last one given in
        /// this save, or, while none is given yet (0), after the latest barcode instance number,
        /// never below 50000000, as the goods receipt numbers its new PLU codes.
        /// </summary>
        public string AddingBarcodesAtSavingForSMGoodReceipts(BarcodePolicyMstData barcodePolicy, CommonMstData branch, CommonMstData party, DateTime date, CommonMstData product, decimal basicCost, int instNo)
        {
            barcodeInstNo = instNo > 0 ? instNo : GetSMBarcodeInstNo();
            barcodeInstNo++;
            return barcodeInstNo.ToString();
        }

        int GetSMBarcodeInstNo()
        {
            int instNo = 0;
            try
            {
                string result = new DataConnHelper().GetResultFromDataBase(SPName.LandevelGetLatestDataCount.ToString(), new XElement("Value"), TransType.TrnslInstNo.ToString());
                if (!string.IsNullOrEmpty(result))
                    instNo = Convert.ToInt32(result);
            }
            catch
            {
            }
            return instNo < 50000000 ? 50000000 : instNo;
        }

        /// <summary>
        /// The stock row of a barcode in the storage bin (as BarcodeDataAddedtoBodyByEnteringSerialNo),
        /// or an RMAData element without attributes when there is none.
        /// </summary>
        public XElement BarcodeDataAddedtoBodyByEnteringSerialNoInputScreens(string code, long binId, int menuItemId)
        {
            return FirstRow(abh.BarcodeDataByBarcodeWithStock(code, binId)) ?? new XElement("RMAData");
        }
    }
}
