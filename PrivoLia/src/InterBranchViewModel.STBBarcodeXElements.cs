/*
 * Builds one AccountingBarcodes XML element from the voucher's body lines, using header data and
 * ids held elsewhere on this partial view model. Each line with LineInfo whose product passes the
 * barcode check adds an entry on the header's storage bin. When the header's IsTBDisable is 0, the
 * same line also adds a matching entry on the transit bin.
 */
using System.Collections.Generic;

namespace PrivoLia
{
    public partial class InterBranchViewModel
    {
        /// <summary>
        /// Builds the accounting barcodes Xml for STB - one entry per barcoded line
        /// </summary>
        /// <returns>Accounting barcodes XElement</returns>
        public System.Xml.Linq.XElement GetProductsBarcodeSalesDataXElementRowWiseForSTB(List<InterBranchBodyData> finalList)
        {
            // One helper instance builds every child entry in the loop.
            TalleTor.Helpers.VoucherDataHelper _voucherDataHelper = new TalleTor.Helpers.VoucherDataHelper();
            System.Xml.Linq.XElement xml1 = new System.Xml.Linq.XElement("AccountingBarcodes");
            // Counts every line, including skipped ones, so it records each line's position in the
            // list.
            int barcodeSlNo = 0;
            // Counts only lines that produce entries. With lines A (qualifies), B (skipped) and C
            // (qualifies), A gets 1/1 and C gets slNo 2 with barcodeSlNo 3.
            int slNo = 0;


            foreach (InterBranchBodyData singlePurchaseData in finalList)
            {
                barcodeSlNo = barcodeSlNo + 1;
                // The base-unit lookup runs for every line, even one whose empty LineInfo then
                // skips it.
                PrivoLia.MstBaseUnitData _mstBaseUnitData = new PrivoLia.MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(singlePurchaseData.Product.Id);
                // The product's IsSerialNoProduct flag decides whether bvh accepts the line.
                if (!string.IsNullOrEmpty(singlePurchaseData.LineInfo) && bvh.ValidationForAllBarcodeTypes(_mstBaseUnitData.IsSerialNoProduct))
                {
                    // Both entries for this line share the same slNo and barcodeSlNo.
                    slNo += 1;
                    //From
                    System.Xml.Linq.XElement xml2 = _voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, slNo, barcodeSlNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, singlePurchaseData.LineInfo, singlePurchaseData.Product.Id, singlePurchaseData.Color.Id, singlePurchaseData.Size.Id, singlePurchaseData.Brand.Id, singlePurchaseData.Category.Id, singlePurchaseData.SubCategory.Id, 0M, 0M, singlePurchaseData.Qty, singlePurchaseData.Rate, singlePurchaseData.ConsignmentNo, singlePurchaseData.PartNo2, singlePurchaseData.PRate, singlePurchaseData.RatioWithVAT, singlePurchaseData.RatioWithoutVAT, singlePurchaseData.SalesRate, singlePurchaseData.CurrencyId, singlePurchaseData.ExchangeRate, singlePurchaseData.ExpiryDateAsString, singlePurchaseData.MRP, singlePurchaseData.Type.Id, singlePurchaseData.SubType.Id, singlePurchaseData.Style.Id, singlePurchaseData.Variant.Id, singlePurchaseData.MarginPercentage, singlePurchaseData.SaleDiscPercentage, singlePurchaseData.Rack.Id, singlePurchaseData.StyleNo, singlePurchaseData.UPLUG, 0m, 0m);
                    xml1.Add(xml2);
                    //To 
                    if (_headerData.IsTBDisable.Equals(0))
                    {
                        // This call differs from the first only in the transit bin and in Qty's
                        // position among the three amount arguments.
                        System.Xml.Linq.XElement xml3 = _voucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, slNo, barcodeSlNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id, singlePurchaseData.LineInfo, singlePurchaseData.Product.Id, singlePurchaseData.Color.Id, singlePurchaseData.Size.Id, singlePurchaseData.Brand.Id, singlePurchaseData.Category.Id, singlePurchaseData.SubCategory.Id, 0M, singlePurchaseData.Qty, 0M, singlePurchaseData.Rate, singlePurchaseData.ConsignmentNo, singlePurchaseData.PartNo2, singlePurchaseData.PRate, singlePurchaseData.RatioWithVAT, singlePurchaseData.RatioWithoutVAT, singlePurchaseData.SalesRate, singlePurchaseData.CurrencyId, singlePurchaseData.ExchangeRate, singlePurchaseData.ExpiryDateAsString, singlePurchaseData.MRP, singlePurchaseData.Type.Id, singlePurchaseData.SubType.Id, singlePurchaseData.Style.Id, singlePurchaseData.Variant.Id, singlePurchaseData.MarginPercentage, singlePurchaseData.SaleDiscPercentage, singlePurchaseData.Rack.Id, singlePurchaseData.StyleNo, singlePurchaseData.UPLUG, 0m, 0m);
                        xml1.Add(xml3);
                    }
                }
            }
            // An empty list returns the root element with no children.
            return xml1;
        }
    }
}
