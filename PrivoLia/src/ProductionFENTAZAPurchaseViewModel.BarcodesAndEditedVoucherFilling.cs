/*
 * Turns the purchase view model's header and body rows into XElement fragments for the server, and
 * loads a saved voucher's XML back into the model. The builder methods read the shared
 * _headerData, _bodyDataSource and _accountingBarcodeModifiedDataList and give each output row its
 * 1-based position. The barcode builders pass each serial or line to
 * VoucherDataHelper.GetAccountingBarcodesXelementData along with a running barcode counter.
 * Barcode entries are written only for products whose base-unit IsSerialNoProduct equals the
 * Purchase, Manual or RMA barcode type. Loading walks two levels below the given root and sends
 * each section to a filling method by element name, usually followed by a summary refresh, so the
 * order of sections within one parent decides what the Products step receives.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Media;
using System.Data.SqlClient;
using System.Windows.Controls;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Data.SqlTypes;
using System.Windows.Threading;
using BrivaVio;
using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;
using Newtonsoft.Json.Linq;
using System.Net.NetworkInformation;
using TalleTor.LandevelEnums;

namespace PrivoLia
{
    public partial class ProductionFENTAZAPurchaseViewModel
    {
        #region for purchase 
        /// <summary>
        /// Wraps a single MultiCurrencyHeaderData element inside MultiCurrencyHeader, carrying the
        /// transaction keys and the header's currency, exchange rate type and rate.
        /// FillingValuesForServer sends an element with the same outer name to
        /// FillingMultiCurrencyHeaderValues.
        /// </summary>
        public XElement GetMultiCurrencyHeaderDataXElement()
        {
            XElement xMultiCurrencyHeader = new XElement("MultiCurrencyHeader");
            XElement xMultiCurrencyHeaderData = new XElement("MultiCurrencyHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate)

                );

            xMultiCurrencyHeader.Add(xMultiCurrencyHeaderData);

            return xMultiCurrencyHeader;
        }

        /// <summary>
        /// Builds one AccountingBarcodes element with an entry for each editable serial of each
        /// qualifying purchase row, all filed under the header's storage bin.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForPurhaseVouchers()
        {
            VoucherDataHelper mr = new VoucherDataHelper();
            XElement xbarcodes = new XElement("AccountingBarcodes");
            // count is the 1-based row position passed to the helper. countProduct numbers serials
            // across the whole voucher and is never reset between rows.
            int count = 0;
            int countProduct = 0;


            foreach (ProductionFENTAZAPurchaseBodyData singlerow in _bodyDataSource)
            {
                // This guard lets only the first Count - 1 rows through. With 3 rows, count
                // becomes 1 and then 2 for the first two rows; for the third row the test 2 < 2
                // fails and nothing is added.
                if (count < _bodyDataSource.Count - 1)
                {
                    // Incremented before the pending-type and barcode-type checks, so a row
                    // skipped by those checks still uses up a position and later rows keep their
                    // grid position.
                    count = count + 1;

                    // Rows whose PendingTypeId equals PendingInward produce no barcodes here.
                    if (singlerow.PendingTypeId != Convert.ToInt32(PendingType.PendingInward))
                    {
                        // A new MasterPropertiesHelper is created for each row that passes the
                        // pending check, whereas the other builders use the shared _mph field.
                        MasterPropertiesHelper _mph = new MasterPropertiesHelper();
                        // The base-unit data is looked up again for each comparison. Only products
                        // whose IsSerialNoProduct equals the Purchase, Manual or RMA barcode type
                        // go on to emit serials.
                        if (_mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Purchase)) || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Manual)) || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.RMA)))
                        {
                            foreach (RMAData rmaRowData in singlerow.RMADataSource)
                            {
                                // Counted before the editable check, so serials on non-editable
                                // rows still advance the numbering. For example, two serials on a
                                // locked row followed by one serial on an editable row give that
                                // serial the number 3.
                                countProduct = countProduct + 1;
                                if (singlerow.IsBarcodeEditable == true)
                                {
                                    // Each serial becomes one element. The quantity slot is filled
                                    // by GetRMAQty, so a unique non-RMA product sends 1 per
                                    // serial, while RMA or non-unique products send the row Qty.
                                    // Currency and exchange rate come from the header, and the
                                    // trailing arguments are fixed empty values and zeros.
                                    XElement xSinlePurchaseBarcodeData = mr.GetAccountingBarcodesXelementData(_menuItemId, _transId, countProduct, count,
                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                        rmaRowData.SerialNo, singlerow.Product.Id,
                                        singlerow.Color.Id, singlerow.Size.Id, singlerow.Brand.Id, singlerow.Category.Id, singlerow.SubCategory.Id,
                                        0, GetRMAQty(singlerow.IsUnique, singlerow.Qty, singlerow.Product), 0, singlerow.Rate, singlerow.ConsignmentNo, singlerow.PartNo2, singlerow.PRate, singlerow.RatioWithVAT, singlerow.RatioWithoutVAT, singlerow.SalesRate,
                                        _headerData.Currency.Id, _headerData.ExchangeRate, string.Empty, decimal.Zero, 0, 0, 0, 0, decimal.Zero, decimal.Zero, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                                    xbarcodes.Add(xSinlePurchaseBarcodeData);
                                }
                            }
                        }
                    }        
                }
            }

            // Returns an empty AccountingBarcodes element when no row qualifies, for example on a
            // voucher with a single body row.
            return xbarcodes;
        }

        /// <summary>
        /// Follows the same traversal and filters as the purchase-voucher builder, including
        /// leaving out the last row. It uses the shared _mph field for lookups and files each
        /// serial under the header's AcceptedBin instead of the storage bin.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForMaterialReceipts()
        {
            //count for Material Receipt
            VoucherDataHelper mr = new VoucherDataHelper();
            XElement xbarcodes = new XElement("AccountingBarcodes");
            int count = 0;
            int countProduct = 0;


            foreach (ProductionFENTAZAPurchaseBodyData singlerow in _bodyDataSource)
            {
                // As in the purchase builder, only the first Count - 1 rows pass this check.
                if (count < _bodyDataSource.Count - 1)
                {
                    count = count + 1;

                    if (singlerow.PendingTypeId != Convert.ToInt32(PendingType.PendingInward))
                    {
                        if (_mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Purchase)) || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Manual)) || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.RMA)))
                        {
                            foreach (RMAData rmaRowData in singlerow.RMADataSource)
                            {
                                countProduct = countProduct + 1;
                                if (singlerow.IsBarcodeEditable == true)
                                {
                                    // The only argument that differs from the purchase builder is
                                    // the bin, which here is AcceptedBin.Id.
                                    XElement xSinlePurchaseBarcodeData = mr.GetAccountingBarcodesXelementData(_menuItemId, _transId, countProduct, count,
                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.AcceptedBin.Id,
                                        rmaRowData.SerialNo, singlerow.Product.Id,
                                        singlerow.Color.Id, singlerow.Size.Id, singlerow.Brand.Id, singlerow.Category.Id, singlerow.SubCategory.Id,
                                        0, GetRMAQty(singlerow.IsUnique, singlerow.Qty, singlerow.Product), 0, singlerow.Rate, singlerow.ConsignmentNo, singlerow.PartNo2, singlerow.PRate, singlerow.RatioWithVAT, singlerow.RatioWithoutVAT, singlerow.SalesRate,
                                        _headerData.Currency.Id, _headerData.ExchangeRate, string.Empty, decimal.Zero, 0, 0, 0, 0, decimal.Zero, decimal.Zero, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                                    xbarcodes.Add(xSinlePurchaseBarcodeData);
                                }
                            }
                        }
                    }
                }
            }

            return xbarcodes;
        }

        /// <summary>
        /// Builds a one-row BarcodeModification element for the given row, keyed by its RNo and
        /// product, carrying the purchase Rate and the SalesRate as SRate. RNo is whatever the row
        /// currently holds; GetProductsDataXElementRowWiseForPRAgainestMRT overwrites it with the
        /// row's position.
        /// </summary>
        public XElement GetModifyDataInPurchaseVouchers(ProductionFENTAZAPurchaseBodyData data)
        {
            XElement xProductBarcodeData = new XElement("BarcodeModification");
            XElement xProductBarcodeDataOne = new XElement("BarcodeModificationData",
                new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", data.RNo),
                     new XAttribute("ProductId", data.Product.Id),
                     new XAttribute("Rate", data.Rate),
                     new XAttribute("SRate", data.SalesRate)

                );
            xProductBarcodeData.Add(xProductBarcodeDataOne);
            return xProductBarcodeData;
        }

        /// <summary>
        /// Emits one AccountingBarcodeModificationData per entry in
        /// _accountingBarcodeModifiedDataList. Each combines the header's branch, location and
        /// storage bin with the row's brand, category, color, size, consignment number and PartNo2.
        /// </summary>
        public XElement GetModifyDataXElementRowWise()
        {
            XElement xbarcodes = new XElement("AccountingBarcodeModification");
            int count = 0;
            foreach (ProductionFENTAZAPurchaseBodyData singlerow in _accountingBarcodeModifiedDataList)
            {
                // count is at most Count - 1 before each check, so this test never excludes an
                // entry, and count itself is never written out. An empty list yields an empty
                // AccountingBarcodeModification element.
                if (count < _accountingBarcodeModifiedDataList.Count)
                {
                    count = count + 1;
                    XElement xSinleBarcode = new XElement("AccountingBarcodeModificationData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BrandId", singlerow.Brand.Id),
                        new XAttribute("CategoryId", singlerow.Category.Id),
                        new XAttribute("ColorId", singlerow.Color.Id),
                        new XAttribute("SizeId", singlerow.Size.Id),
                        new XAttribute("ConsignmentNo", singlerow.ConsignmentNo),
                        new XAttribute("PartNo2", singlerow.PartNo2)
                    );
                    xbarcodes.Add(xSinleBarcode);
                }
            }
            return xbarcodes;
        }

        /// <summary>
        /// Returns the quantity to record per serial. When isUnique is anything other than 1, qty
        /// is returned as is. For unique rows, qty is returned only when the product's barcode type
        /// is RMA, and 1 otherwise. For example, isUnique 1 with Purchase type and qty 5 gives 1,
        /// while the same row with RMA type gives 5.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, PrivoLia.CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                if (_mph.GetMstBaseUnitDataByGivenId(product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.RMA)))
                    return qty;
                else
                    return 1;
            }
            else
            {
                return qty;
            }
        }

        /// <summary>
        /// Builds barcode entries for every row whose LineInfo is non-empty and whose product has
        /// the Purchase, Manual or RMA barcode type, using LineInfo itself as the serial. Unlike
        /// the purchase builders, there is no pending-type or editable filter, and the last row is
        /// included.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWise()
        {
            VoucherDataHelper salesVoucherDataHelper = new VoucherDataHelper();
            XElement xbarcodes = new XElement("AccountingBarcodes");
            int count = 0;
            int countProduct = 0;
            foreach (ProductionFENTAZAPurchaseBodyData singlerow in _bodyDataSource)
            {
                // This is always true inside the loop, so every row reaches the LineInfo test.
                if (count < _bodyDataSource.Count)
                {
                    count = count + 1;
                    if (!string.IsNullOrEmpty(singlerow.LineInfo) && (_mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Purchase))
                    || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.Manual))
                    || _mph.GetMstBaseUnitDataByGivenId(singlerow.Product.Id).IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.RMA))))
                    {
                        // Increments once per written row, so countProduct equals the number of
                        // entries written so far. count keeps the row position, including rows
                        // that were skipped.
                        countProduct = countProduct + 1;
                        // The argument layout differs from the purchase builders: the slot they
                        // fill with GetRMAQty gets 0 here, and the row Qty goes into the following
                        // slot. Currency and exchange rate come from the row rather than the
                        // header.
                        XElement xSinlePurchaseBarcodeData = salesVoucherDataHelper.GetAccountingBarcodesXelementData(_menuItemId, _transId, countProduct, count,
                            _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            singlerow.LineInfo, singlerow.Product.Id,
                            singlerow.Color.Id, singlerow.Size.Id, singlerow.Brand.Id, singlerow.Category.Id, singlerow.SubCategory.Id,
                            0, 0, singlerow.Qty, singlerow.Rate, singlerow.ConsignmentNo, singlerow.PartNo2, singlerow.PRate, singlerow.RatioWithVAT, singlerow.RatioWithoutVAT, singlerow.SalesRate,
                            singlerow.CurrencyId, singlerow.ExchangeRate, string.Empty, decimal.Zero, 0, 0, 0, 0, decimal.Zero, decimal.Zero, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                        xbarcodes.Add(xSinlePurchaseBarcodeData);
                    }
                }
            }
            // Empty when no row has LineInfo together with a qualifying barcode type.
            return xbarcodes;
        }

        /// <summary>
        /// Builds the Header element for this voucher. Several attributes carry values from fields
        /// with different names: AreaId holds AgainstInvNo, OrderVNoId holds Inclusive, MRVNoId
        /// holds MrVNo, and BEDAccountId holds the barcode policy's BaseData id. Many other
        /// attributes are fixed zeros, and BRSClearDate takes the session's default date. A reader
        /// of this element finds these values under the attribute names, not the field names.
        /// </summary>
        public XElement GetHeaderDataXElementForPRAgainestMRT()
        {
            XElement xHeader = new XElement("Header");
            // If Convert.ToInt32 cannot convert AgainstInvNo or Inclusive, it throws while the
            // attributes are being built, and the method returns nothing.
            XElement xHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", _headerData.DueDateAsString),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", Convert.ToInt32(_headerData.AgainstInvNo)),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", _headerData.MrVNo),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id),
                new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", TalleTor.Constants.LoginUserSession._defaultDate)
                );
            xHeader.Add(xHeaderData);
            return xHeader;
        }

        /// <summary>
        /// Builds one ProductsData element per body row, again leaving out the last row. As a side
        /// effect, it writes each row's 1-based position into its RNo, so later code that reads
        /// RNo, such as GetModifyDataInPurchaseVouchers, sees the renumbered value.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForPRAgainestMRT()
        {
            XElement xProducts = new XElement("Products");
            int count = 0;
            foreach (ProductionFENTAZAPurchaseBodyData singlerow in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count = count + 1;
                    // Set before the element is built, so the RNo attribute matches the row. The
                    // excluded last row keeps its previous RNo, and the written rows are numbered
                    // 1 to Count - 1.
                    singlerow.RNo = count;
                    // Attribute names do not always match the row fields. PendingId carries
                    // AgainstRNo, ProfitCentreId carries ManualBarcode and CostCentreId carries
                    // IsUnique. AreaId, BeatId and RouteId carry the brand, category and
                    // sub-category ids, and Narration2 and Narration3 carry PartNo2 and
                    // ConsignmentNo. Date1 to Date3 hold the current local date as yyyy-MM-dd.
                    XElement xProductData = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                   new XAttribute("TransId", _transId),
                   new XAttribute("RNo", count),
                   new XAttribute("PendingId", singlerow.AgainstRNo),
                   new XAttribute("ProductId", singlerow.Product.Id),
                   new XAttribute("ContraAccountId", singlerow.ContraAccount.Id),
                   new XAttribute("UnitId", singlerow.Unit.Id),
                   new XAttribute("Qty", singlerow.Qty),
                   new XAttribute("CF", singlerow.CF),
                   new XAttribute("FreeUnitId", singlerow.FreeUnit.Id),
                   new XAttribute("FreeQty", singlerow.FreeQty),
                   new XAttribute("FreeCF", singlerow.FreeCF),
                   new XAttribute("MRP", singlerow.MRP),
                   new XAttribute("MRPAmount", singlerow.MRPAmount),
                   new XAttribute("Rate", singlerow.Rate),
                   new XAttribute("Gross", singlerow.Gross),
                   new XAttribute("DiscRate", singlerow.DiscRate),
                   new XAttribute("Disc", singlerow.Disc),
                   new XAttribute("AddlDiscRate", 0.00),
                   new XAttribute("AddlDisc", 0.00),
                   new XAttribute("GrossMinusDisc", singlerow.GrossMinusDisc),
                   new XAttribute("AssVal", singlerow.AssVal),
                   new XAttribute("ServiceTaxRate", singlerow.STRate),
                   new XAttribute("ServiceTax", singlerow.ST),
                   new XAttribute("BEDRate", 0.00),
                   new XAttribute("BED", 0.00),
                   new XAttribute("EdCessRate", singlerow.EdCessRate),
                   new XAttribute("EdCess", singlerow.EdCess),
                   new XAttribute("SHEdCessRate", singlerow.SHEdCessRate),
                   new XAttribute("SHEdCess", singlerow.SHEdCess),
                   new XAttribute("CSTRate", singlerow.CSTRate),
                   new XAttribute("CST", singlerow.CST),
                   new XAttribute("VATRate", singlerow.VATRate),
                   new XAttribute("VAT", singlerow.VAT),
                   new XAttribute("Net", singlerow.Net),
                   new XAttribute("LocationId", _headerData.Location.Id),
                   new XAttribute("WarehouseId", 0),
                   new XAttribute("AgentId", _headerData.Agent.Id),
                   new XAttribute("TransporterId", _headerData.Transporter.Id),
                   new XAttribute("ExecutiveId", singlerow.Executive.Id),
                   new XAttribute("DepartmentId", 0),
                   new XAttribute("DivisionId", 0),
                   new XAttribute("ProjectId", 0),
                   new XAttribute("ProfitCentreId", singlerow.ManualBarcode),
                   new XAttribute("CostCentreId", singlerow.IsUnique),
                   new XAttribute("BinId", _headerData.StorageBin.Id),
                   new XAttribute("AreaId", singlerow.Brand.Id),
                   new XAttribute("BeatId", singlerow.Category.Id),
                   new XAttribute("RouteId", singlerow.SubCategory.Id),
                   new XAttribute("LineInfo", singlerow.LineInfo),
                   new XAttribute("SizeId", singlerow.Size.Id),
                   new XAttribute("DueDate", singlerow.DueDateAsString),
                   new XAttribute("ColorId", singlerow.Color.Id),
                   new XAttribute("Narration1", singlerow.Narration1),
                   new XAttribute("Narration2", singlerow.PartNo2),
                   new XAttribute("Narration3", singlerow.ConsignmentNo),
                   new XAttribute("Narration4", string.Empty),
                   new XAttribute("Narration5", string.Empty),
                    new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                   new XAttribute("CustomsDutyRate", decimal.Zero),
                   new XAttribute("CustomsDuty", decimal.Zero),
                   new XAttribute("AddlDutyRate", decimal.Zero),
                   new XAttribute("AddlDuty", decimal.Zero),
                   new XAttribute("TypeId", 0),
                   new XAttribute("SubTypeId", 0),
                   new XAttribute("StyleId", 0),
                   new XAttribute("VariantId", 0),
                   new XAttribute("MarginRate", decimal.Zero),
                   new XAttribute("SDiscRate", decimal.Zero),
                   new XAttribute("RackId", 0),
                 new XAttribute("StyleNo", ""),
                 new XAttribute("UPLUG", 0));
                    xProducts.Add(xProductData);
                }
            }

            // With a single body row, nothing passes the Count - 1 guard, so the returned Products
            // element is empty.
            return xProducts;
        }
        #endregion



        /// <summary>
        /// Entry point for loading a saved voucher; it passes all its arguments unchanged to
        /// FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Expects a root whose children each group several section elements. Only the
        /// grandchildren are matched by name, so sections placed directly under the root are
        /// ignored. When requiredClear is false, the Header, AcceptedRejectedInfo, AddToCostValues
        /// and ToLocationHeader sections are skipped, while body, cost, summary and payment
        /// sections are still filled.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement element in editedDataXEle.Elements())
            {
                // Reset for each group. The empty Data element stands in for AcceptedRejectedInfo
                // until one is seen, so Products receives the accepted/rejected data only if that
                // section comes before it in the same group and requiredClear is true.
                XElement ex = new XElement("Data");
                foreach (var xElement in element.Elements())
                {
                    // XName.ToString includes any namespace in braces, so only elements without a
                    // namespace match these plain names. The tests are separate ifs, but because
                    // the names differ, at most one matches each element. A repeated section runs
                    // its handler again.
                    if (xElement.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValues(xElement, editMode);
                        }
                    }

                    if (xElement.Name.ToString() == "AcceptedRejectedInfo")
                    {
                        if (requiredClear)
                        {
                            AcceptedRejectedInfoFillingValues(xElement, editMode);
                            // This is the only place the empty placeholder is replaced, and the
                            // replacement lasts for the rest of the current group.
                            ex = xElement;
                        }
                    }

                    if (xElement.Name.ToString() == "AddToCostValues")
                    {
                        {
                            if (requiredClear)
                            {
                                AddToCostValuesFilling(xElement);
                            }
                        }
                    }

                    if (xElement.Name.ToString() == "ToLocationHeader")
                    {
                        if (requiredClear)
                        {
                            ToLocationHeaderFillingValues(xElement, editMode);
                        }
                    }

                    if (xElement.Name.ToString() == "Products")
                    {
                        {
                            // default(PendingType) passes the enum's zero value, and requiredClear
                            // is forwarded unchanged. Footer totals are recomputed right after the
                            // rows are filled.
                            BodyFillingValues(xElement, ex, requiredClear, default(PendingType));
                            UpdateFooterData();
                        }
                    }

                    if (xElement.Name.ToString() == "ChargesDeductions")
                    {
                        // For each section of this kind, its rows are filled first and its summary
                        // is refreshed immediately afterwards, in that order.
                        ChargesDeductionsFillingValues(xElement);
                        UpdateChargedDeductionsSummary();
                    }

                    if (xElement.Name.ToString() == "OtherCosts")
                    {
                        OtherCostsFillingValues(xElement);
                        UpdateOtherCostsSummary();
                    }

                    if (xElement.Name.ToString() == "AllocatedCosts")
                    {
                        // After the allocated costs are filled, both the allocated-cost summary
                        // data and the summary are refreshed.
                        AllocatedCostsFillingValues(xElement);
                        UpdateAllocatedCostsSummaryData();
                        UpdateAllocatedCostsSummary();
                    }

                    if (xElement.Name.ToString() == "ImportCosts")
                    {
                        ImportCostsFillingValues(xElement);
                        UpdateImportCostsSummary();
                    }

                    if (xElement.Name.ToString() == "ProductMarginDetails")
                    {
                        // Unlike the other sections, the allocated-cost summary is refreshed here
                        // before the margin details are filled, not after.
                        UpdateAllocatedCostsSummary();
                        BodyFillingMarginDetailsValues(xElement);
                    }

                    if (xElement.Name.ToString() == "Summary")
                    {
                        SummaryFillingProcess(xElement);
                    }

                    if (xElement.Name.ToString() == "Accounts")
                    {
                        PaymentsDataFillingProcess(xElement);
                        UpdatePaymentsSummary();
                    }

                    // The element name is matched exactly as spelled here, so an element named
                    // with a different spelling is not routed to the bills adjustment filler.
                    if (xElement.Name.ToString() == "BillsAdjusment")
                    {
                        BillsAdjustmentFillingValues(xElement);
                        UpdateBillsAdjustmentsSummary();
                    }

                    if (xElement.Name.ToString() == "MultiCurrencyHeader")
                    {
                        FillingMultiCurrencyHeaderValues(xElement);
                    }

                    if (xElement.Name.ToString() == "Vendor")
                    {
                        FillingVendorValues(xElement);
                    }

                    // Inventory level body and header sections are handled separately, in whatever
                    // order they appear, and neither is followed by a summary refresh.
                    if (xElement.Name.ToString() == "InventoryLevels")
                    {
                        FillingInventoryLevelBodyValues(xElement);
                    }

                    if (xElement.Name.ToString() == "DefineInventoryLevelsHeader")
                    {
                        FillingInventoryLevelHeaderValues(xElement);
                    }

                    if (xElement.Name.ToString() == "StockTransfer")
                    {
                        // A StockTransfer section is filled through
                        // HeaderFillingValuesForToLocation and, unlike ToLocationHeader, is
                        // handled whatever the value of requiredClear.
                        HeaderFillingValuesForToLocation(xElement, editMode);
                    }

                    if (xElement.Name.ToString() == "VoucherDocuments")
                    {
                        // The three document paths are blanked before filling, so any path the
                        // filling step does not set stays empty rather than keeping an earlier
                        // value.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(xElement);
                    }
                }
            }
        }

        /// <summary>
        /// Called just before DocumentAttachmentFillingProcess whenever a VoucherDocuments section
        /// is loaded.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
        }
    }
}
