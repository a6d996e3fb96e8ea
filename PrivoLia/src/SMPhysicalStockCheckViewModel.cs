/*
 * Builds the XML payload for a physical stock check entry: one header element, one product row per
 * body line, stock ledger rows for lines whose DQty is nonzero, and one barcode row per line. It
 * also keeps totals in a single summary object. Callers fill the public header, body and footer
 * fields before calling the builders; the constructor only records the menu item id and creates
 * empty containers. Each builder walks _bodyDataSource in order, numbers rows from 1, and stamps
 * _menuItemId and _transId on every element, so _transId should be set first. In all three row
 * builders the sign of DQty decides direction.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class SMPhysicalStockCheckViewModel
    {
        private int _menuItemId;
        /// <summary>
        /// Public and not set by the constructor, so it stays 0 until a caller assigns it; every
        /// element built below carries this value as TransId.
        /// </summary>
        public long _transId;

        public SMPhysicalStockCheckHeaderData _headerData;
        public ObservableCollection<SMPhysicalStockCheckBodyData> _bodyDataSource;
        public SMPhysicalStockCheckSummaryData _footerData;
        /// <summary>
        /// Holds exactly one entry, the same object as _footerData, so updating _footerData's
        /// totals changes what this collection exposes without adding or replacing items.
        /// </summary>
        public ObservableCollection<SMPhysicalStockCheckSummaryData> _footerDataSource; 

        /// <summary>
        /// These lists start empty rather than null, so callers can add to them or enumerate them
        /// without a null check.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        #region Constructors

        /// <summary>
        /// Only stores the menu item id and allocates empty header, body and footer objects. The
        /// header's Branch, Location, Currency and StorageBin are not created here, and the XML
        /// builders read their Id properties.
        /// </summary>
        public SMPhysicalStockCheckViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new SMPhysicalStockCheckHeaderData();
            _bodyDataSource = new ObservableCollection<SMPhysicalStockCheckBodyData>();
            _footerData = new SMPhysicalStockCheckSummaryData();
            _footerDataSource = new ObservableCollection<SMPhysicalStockCheckSummaryData>();
            _footerDataSource.Add(_footerData);
        }

        #endregion

        #region xElement to Save

        /// <summary>
        /// Returns a Header element wrapping a single HeaderData element. Date comes from the
        /// header data, while DueDate, RefBillDate and LRDate are always today's date as
        /// yyyy-MM-dd. Most account and dimension ids are written as fixed 0 or empty strings. A
        /// null Branch, Location, Currency or StorageBin on _headerData throws when its Id is read.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", 0),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("VATAccountId", 0),
                        new XAttribute("RoundoffAccountId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("VoucherTypeId", 0),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", string.Empty),
                        new XAttribute("RefBillDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("LRNo", string.Empty),
                        new XAttribute("LRDate", System.DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Remarks", string.Empty),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", string.Empty),
                        new XAttribute("Waybill", string.Empty),
                        new XAttribute("Vehicle", string.Empty),
                        new XAttribute("Driver", string.Empty),
                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            header.Add(headerData);
            return header;
        }

        /// <summary>
        /// Emits one ProductsData element for every body row, including rows with DQty 0. RNo runs
        /// 1, 2, 3 in collection order.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement productsData = new XElement("Products");

            int RNo = 0;

            foreach (var item in _bodyDataSource)
            {
                // Qty is the absolute value of DQty, so the direction of the difference is lost
                // here; for example, DQty -3 and DQty 3 both write Qty 3.
                decimal Qty = 0;
                if (item.DQty < 0)
                    Qty = -item.DQty;
                else
                    Qty = item.DQty;

                RNo++;

                // MRPAmount, Gross and Net multiply by item.Qty, not by the absolute DQty computed
                // above. Several tax-named attributes carry stock-check values: BED holds PQty,
                // EdCess holds Qty and SHEdCess holds the signed DQty. SKU, EAN, PLU and expiry
                // are written into LineInfo, Narration2, Narration3 and Date1. DueDate is a
                // DateTime, so XAttribute writes it in XML date-time form with the time included,
                // unlike the yyyy-MM-dd strings used for Date2 and Date3.
                XElement productOutwardData = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", RNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", item.Product.Id),
                        new XAttribute("ContraAccountId", 0),
                        new XAttribute("UnitId", item.Unit.Id),
                        new XAttribute("Qty", Qty),
                        new XAttribute("CF", 1),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", item.MRP),
                        new XAttribute("MRPAmount", item.MRP * item.Qty),
                        new XAttribute("Rate", item.SalesRate),
                        new XAttribute("Gross", item.SalesRate * item.Qty),
                        new XAttribute("DiscRate", 0),
                        new XAttribute("Disc", (double)0),
                        new XAttribute("AddlDiscRate", item.Disc2Percentage),
                        new XAttribute("AddlDisc", (double)0),
                        new XAttribute("GrossMinusDisc", (double)0),
                        new XAttribute("AssVal", 0),
                        new XAttribute("ServiceTaxRate", (double)0),
                        new XAttribute("ServiceTax", (double)0),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", item.PQty),
                        new XAttribute("EdCessRate", (double)0),
                        new XAttribute("EdCess", item.Qty),
                        new XAttribute("SHEdCessRate", (double)0),
                        new XAttribute("SHEdCess", item.DQty),
                        new XAttribute("CSTRate", (double)0),
                        new XAttribute("CST", (double)0),
                        new XAttribute("VATRate", (double)0),
                        new XAttribute("VAT", (double)0),
                        new XAttribute("Net", item.SalesRate * item.Qty),
                        new XAttribute("ExecutiveId", 0),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", 0),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", item.SKUCode),
                        new XAttribute("SizeId", 0),
                        new XAttribute("ColorId", 0),
                        new XAttribute("DueDate", DateTime.Now),
                        new XAttribute("Narration1", string.Empty),
                        new XAttribute("Narration2", item.EANCode),
                        new XAttribute("Narration3", item.PLUCode),
                        new XAttribute("Narration4", string.Empty),
                        new XAttribute("Narration5", string.Empty),
                        new XAttribute("Date1", item.ExpiryDateAsyyyyMMdd),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", item.SalesRate),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", item.Disc1Percentage),
                        new XAttribute("AddlDuty", 0),
                        new XAttribute("TypeId", 0),
                        new XAttribute("SubTypeId", 0),
                        new XAttribute("StyleId", 0),
                        new XAttribute("VariantId", 0),
                        new XAttribute("MarginRate", 0),
                        new XAttribute("SDiscRate", 0),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                    );
                productsData.Add(productOutwardData);
            }
            return productsData;
        }

        /// <summary>
        /// Builds StockLedger rows only for lines whose DQty is nonzero. RNo counts only the
        /// emitted rows, so it can differ from the product rows' RNo: body DQty values 0, -2, 5
        /// give product RNo 1, 2, 3 but ledger RNo 1, 2.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWise()
        {
            XElement stockLedgerData = new XElement("StockLedger");

            int RNo = 0;

            foreach (var item in _bodyDataSource)
            {
                if (item.DQty != 0)
                {
                    decimal Qty = 0;
                    decimal PQty = 0;
                    decimal OQty = 0;
                    decimal OValue = 0;

                    // Exactly one side is filled per row and the other stays 0. With SalesRate 10,
                    // DQty -2 gives Qty 2 and OValue 20, while DQty 5 gives PQty 5 and OQty 50.
                    RNo++;
                    if (item.DQty < 0)
                    {
                        Qty = -item.DQty;
                        OValue = Qty * item.SalesRate;
                    }
                    else if (item.DQty > 0)
                    {
                        PQty = item.DQty;
                        OQty = PQty * item.SalesRate;
                    }

                    // Uses _headerData.DateAsString here, while the header element uses
                    // DateAsyyyyMMdd. Size and Color must be non-null on every row that reaches
                    // this call.
                    XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RNo, _headerData.DateAsString,
                        _headerData.Branch.Id, _headerData.Location.Id, item.Product.Id, PQty, OQty, Qty, OValue, item.Size.Id, item.Color.Id, _headerData.StorageBin.Id,0,item.SKUCode, 0);

                    stockLedgerData.Add(stockLedger);
                }
            }
            return stockLedgerData;
        }

        /// <summary>
        /// Emits one AccountingBarcodes entry per body row with no DQty filter, so its RNo sequence
        /// matches the product rows. The same RNo is passed for both of the helper's first two
        /// row-number arguments.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            XElement productsBarcodeData = new XElement("AccountingBarcodes");

            int RNo = 0;

            foreach (var item in _bodyDataSource)
            {
                RNo++;

                decimal InwardQty = 0;
                decimal OutwardQty = 0;

                // A negative DQty becomes an OutwardQty of the same magnitude, and a positive DQty
                // becomes an InwardQty. With DQty 0 both stay 0 and the row is still written.
                if (item.DQty < 0)
                {
                    OutwardQty = -item.DQty;
                }
                else if (item.DQty > 0)
                {
                    InwardQty = item.DQty;
                }

                XElement barcodeData = new VoucherDataHelper().GetAccountingBarcodesXelementData(_menuItemId, _transId, RNo, RNo,
                                        _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                                        item.EANCode, item.Product.Id, 0, 0, 0, 0, 0, 0, InwardQty, OutwardQty, 0, string.Empty, item.PLUCode, 0,
                                        item.Disc1Percentage, item.Disc2Percentage, item.SalesRate, _headerData.Currency.Id,
                                        _headerData.ExchangeRate, item.ExpiryDateAsString, item.MRP, 0, 0, 0, 0, 0,
                                        item.SDiscRate, 0, string.Empty, 0, 0, 0);

                productsBarcodeData.Add(barcodeData);
            }
            return productsBarcodeData;
        }

        #endregion

        #region Method


        /// <summary>
        /// Recomputes the Qty, DQty and PQty totals over all body rows and writes them into the
        /// shared footer object in place. An empty body gives 0 for each total. None of the XML
        /// builders call this method, so callers must run it after editing rows for the footer to
        /// match the body.
        /// </summary>
        public void UpdateSummaryData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.DQty = _bodyDataSource.Sum(x => x.DQty);
            _footerData.PQty = _bodyDataSource.Sum(x => x.PQty);
        }
        #endregion

       
    }
}
