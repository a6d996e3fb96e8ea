/*
 * Holds the state of a stock conversion screen: a header plus an input grid and an output grid,
 * each ending in a blank row that scanning or product entry fills before it appends a new blank
 * row. Scan handlers and product pickers edit those grids, the validation methods check them, and
 * the Get...XElement builders turn header and rows into XML sections for the header, product rows,
 * stock ledger, barcodes, barcode attributes and margin details. Most builders skip the trailing
 * blank row. FillValuesOfTheTransactionForTheEditedVoucherNo works the other way and rebuilds
 * header and grids from stored voucher XML, after which FillingInputBalanceValue can attach
 * balance quantities. Master data lookups go through ListHelper and MasterPropertiesHelper, and
 * barcode-type decisions go through BarcodesValidationHelper.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System.Xml.Linq;

namespace PrivoLia
{
    public class StockConversionViewModel
    {
        /// <summary>
        /// Menu id given to the constructor. The row builders write it as MenuItemId, while
        /// GetHeaderDataXElement uses its own parameter of the same name.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Transaction id written into every header and row element. It stays 0 until
        /// HeaderFillingValues loads an edited voucher in edit mode, and a load outside edit mode
        /// sets it back to 0.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Header values shared by all builders. Branch, location, storage bin, executive and price
        /// lists are dereferenced without null checks, so they must be set before any XML is built.
        /// </summary>
        public StockConversionHeaderData _headerData;
        /// <summary>
        /// The first blank input and output rows. The constructor adds them to the grids, and after
        /// that they are ordinary grid rows.
        /// </summary>
        public StockConversionInputData _inputdata;
        public StockConversionOutputData _outputdata;
        public StockConversionOutputData _debodyData;
        /// <summary>
        /// Input grid rows. The constructor, each load and each filled scan or pick leave one blank
        /// row at the end, and most builders and validators treat that row as the terminator, not
        /// as data.
        /// </summary>
        public ObservableCollection<StockConversionInputData> _inputDataSource;
        /// <summary>
        /// Output grid rows, which keep the same trailing blank row as the input grid. Output rows
        /// also carry RMA serial lists that the barcode builders read.
        /// </summary>
        public ObservableCollection<StockConversionOutputData> _outputDataSource;

        public List<CommonMstData> ProductList;
        public List<CommonMstData> UnitList;
        /// <summary>
        /// Brand, category, subcategory and barcode policy lists start empty here. Of these, only
        /// BarCodePolicyList is read in this class, when HeaderFillingValues restores the header
        /// barcode policy.
        /// </summary>
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        /// <summary>
        /// Branch, location, conversion process, storage bin, size and color lists start empty in
        /// the constructor. BranchList is read by HeaderFillingValues to resolve the stored branch
        /// id.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<ConversionProcessMstData> ConversionProcessList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> StorageBinList;
        private ListHelper lh;

        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        /// <summary>
        /// Rack master list, loaded in the constructor and used to resolve RackId on output rows
        /// when an edited voucher is loaded.
        /// </summary>
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        /// <summary>
        /// Serials and barcode quantities found on output rows of a loaded voucher, with one entry
        /// per RMA child element. The load only appends to this list and never clears it.
        /// </summary>
        public List<ExistedRMAsData> _existedRMASList;
        /// <summary>
        /// Decides from a product's IsSerialNoProduct value which barcode rules apply. The
        /// builders, validators and scan handlers all pass through it.
        /// </summary>
        public BarcodesValidationHelper bvh;
        /// <summary>
        /// Used by the two scan handlers for base unit lookups. The other methods create their own
        /// MasterPropertiesHelper on each call.
        /// </summary>
        MasterPropertiesHelper _mph;

        /// <summary>
        /// The header and each row get this view model through their constructors. Unit, executive,
        /// price list and rack masters are loaded once here, and both grids get their first blank
        /// row, which the scan and product handlers fill in place.
        /// </summary>
        public StockConversionViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _headerData = new StockConversionHeaderData(this);
            _inputdata = new StockConversionInputData(this);
            _outputdata = new StockConversionOutputData(this);
            _debodyData = new StockConversionOutputData(this);
            _inputDataSource = new ObservableCollection<StockConversionInputData>();
            _outputDataSource = new ObservableCollection<StockConversionOutputData>();
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            ProductList = new List<CommonMstData>();
            UnitList = lh.GetCommonMstDataList(MstTypeId.MST_PRODUCT_UNIT);//1120
            BranchList = new List<CommonMstData>();
            LocationList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            _existedRMASList = new List<ExistedRMAsData>();

            ConversionProcessList = new List<ConversionProcessMstData>();
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.MST_EXECUTIVE);//1106
            PriceListList = lh.GetCommonMstDataList(MstTypeId.MST_PRICE_LIST);//1104

            RacksLIst = lh.GetCommonMstDataList(MstTypeId.MST_PRODUCT_RACKS);

            // These are the trailing rows that the builders skip through the RNo < Count - 1 test.
            // The validators also expect such a row to have zero product and quantity.
            _inputDataSource.Add(_inputdata);
            _outputDataSource.Add(_outputdata);

            SizeList = new List<CommonMstData>();
            ColorList = new List<CommonMstData>();
        }
        /// <summary>
        /// Builds a Header element with one HeaderData child. Several generic attribute slots hold
        /// this screen's own values: BeatId and RouteId carry ReqQtyValid and FillPRateAndSalesRate
        /// as 0 or 1, OrderVNoId and MRVNoId carry the input and output price list ids, and
        /// BEDAccountId carries the barcode policy id. HeaderFillingValues reads these back from
        /// the same names. DueDate repeats the header date, and the other account and tax slots are
        /// fixed at 0 or empty.
        /// </summary>
        public XElement GetHeaderDataXElement(MenuItemId _menuItemId)
        {
            XElement Header = new XElement("Header");
            // Convert.ToInt64 on the enum parameter writes its numeric value, not its name.
            XElement HeaderData = new XElement("HeaderData"
                , new XAttribute("MenuItemId", Convert.ToInt64(_menuItemId))
                , new XAttribute("TransId", _transId)
                , new XAttribute("Date", _headerData.DateAsyyyyMMdd)
                , new XAttribute("DueDate", _headerData.DateAsyyyyMMdd)
                , new XAttribute("BranchId", _headerData.Branch.Id)
                , new XAttribute("LocationId", _headerData.Location.Id)
                , new XAttribute("WarehouseId", 0)
                , new XAttribute("AccountId", 0)
                , new XAttribute("ContraAccountId", 0)
                , new XAttribute("VATAccountId", 0)
                , new XAttribute("RoundoffAccountId", 0)
                , new XAttribute("TaxTypeId", 0)
                , new XAttribute("PriceListId", _headerData.OutputPriceList.Id)
                , new XAttribute("AgentId", 0)
                , new XAttribute("TransporterId", 0)
                , new XAttribute("VoucherTypeId", 0)
                , new XAttribute("ExecutiveId", _headerData.Executive.Id)
                , new XAttribute("DepartmentId", 0)
                , new XAttribute("DivisionId", 0)
                , new XAttribute("ProjectId", 0)
                , new XAttribute("ProfitCentreId", 0)
                , new XAttribute("CostCentreId", 0)
                , new XAttribute("AreaId", 0)
                , new XAttribute("BeatId", Convert.ToInt32(_headerData.ReqQtyValid))
                , new XAttribute("RouteId", Convert.ToInt32(_headerData.FillPRateAndSalesRate))
                , new XAttribute("OrderVNoId", _headerData.InputPriceList.Id)
                , new XAttribute("MRVNoId", _headerData.OutputPriceList.Id)
                , new XAttribute("RefBillNo", string.Empty)
                , new XAttribute("RefBillDate", string.Empty)
                , new XAttribute("LRNo", string.Empty)
                , new XAttribute("LRDate", string.Empty)
                , new XAttribute("Remarks", _headerData.Remarks)
                , new XAttribute("CSTAccountId", 0)
                , new XAttribute("TaxClassId", 0)
                , new XAttribute("ServiceTaxAccountId", 0)
                , new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id)
                , new XAttribute("EdCessAccountId", 0)
                , new XAttribute("Broker", string.Empty)
                , new XAttribute("Waybill", string.Empty)
                , new XAttribute("Vehicle", string.Empty)
                , new XAttribute("Driver", string.Empty)
                , new XAttribute("SHEdCessAccountId", 0)
                , new XAttribute("CurrencyId", 0)
                , new XAttribute("ExchangeRateTypeId", 0)
                , new XAttribute("ExchangeRate", 0)
                , new XAttribute("BinId", _headerData.StorageBin.Id)
                , new XAttribute("BRSStatus", string.Empty)
                , new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            Header.Add(HeaderData);
            return Header;
        }
        /// <summary>
        /// Writes one InputProductsData element for each input row except the last. RNo is both the
        /// counter and the row number written. With three rows the checks are 0 &lt; 2 and 1 &lt;
        /// 2, so RNo becomes 1 and then 2, and then 2 &lt; 2 fails, so only the trailing blank row
        /// is left out.
        /// </summary>
        public XElement GetInputProductsDataXElementRowWise()
        {
            XElement InputProducts = new XElement("InputProducts");
            int RNo = 0;
            foreach (StockConversionInputData data in _inputDataSource)
            {
                if (RNo < _inputDataSource.Count - 1)
                {
                    RNo++;

                    // Input rows carry no discounts or taxes, so Gross is repeated as
                    // GrossMinusDisc, AssVal and Net. ProjectId is fixed at 1 here, where output
                    // rows write 2, and the date slots get the current date.
                    XElement data1 = new XElement("InputProductsData"
                    , new XAttribute("MenuItemId", _menuItemId)
                    , new XAttribute("TransId", _transId)
                    , new XAttribute("RNo", RNo)
                    , new XAttribute("PendingId", 0)
                    , new XAttribute("ProductId", data.Product.Id)
                    , new XAttribute("ContraAccountId", 0)
                    , new XAttribute("UnitId", data.Unit.Id)
                    , new XAttribute("Qty", data.Qty)
                    , new XAttribute("CF", data.CF)
                    , new XAttribute("FreeUnitId", 0)
                    , new XAttribute("FreeCF", 0)
                    , new XAttribute("FreeQty", 0)
                    , new XAttribute("MRP", 0.00)
                    , new XAttribute("MRPAmount", 0.00)
                    , new XAttribute("Rate", data.Rate)
                    , new XAttribute("Gross", data.Gross)
                    , new XAttribute("DiscRate", 0.00)
                    , new XAttribute("Disc", 0.00)
                    , new XAttribute("AddlDiscRate", 0.00)
                    , new XAttribute("AddlDisc", 0.00)
                    , new XAttribute("GrossMinusDisc", data.Gross)
                    , new XAttribute("AssVal", data.Gross)
                    , new XAttribute("ServiceTaxRate", 0.00)
                    , new XAttribute("ServiceTax", 0.00)
                    , new XAttribute("BEDRate", 0.00)
                    , new XAttribute("BED", 0.00)
                    , new XAttribute("EdCessRate", 0.00)
                    , new XAttribute("EdCess", 0.00)
                    , new XAttribute("SHEdCessRate", 0.00)
                    , new XAttribute("SHEdCess", 0.00)
                    , new XAttribute("CSTRate", 0.00)
                    , new XAttribute("CST", 0.00)
                    , new XAttribute("VATRate", 0.00)
                    , new XAttribute("VAT", 0.00)
                    , new XAttribute("Net", data.Gross)
                    , new XAttribute("LocationId", _headerData.Location.Id)
                    , new XAttribute("WarehouseId", 0)
                    , new XAttribute("AgentId", 0)
                    , new XAttribute("TransporterId", 0)
                    , new XAttribute("ExecutiveId", _headerData.Executive.Id)
                    , new XAttribute("DepartmentId", 0)
                    , new XAttribute("DivisionId", 0)
                    , new XAttribute("ProjectId", 1)
                    , new XAttribute("ProfitCentreId", 0)//Manual Barcode
                    , new XAttribute("CostCentreId", 0)//Unique
                    , new XAttribute("BinId", _headerData.StorageBin.Id)
                    , new XAttribute("AreaId", 0)
                    , new XAttribute("BeatId", 0)
                    , new XAttribute("RouteId", 0)
                    , new XAttribute("LineInfo", data.LineInfo)// Barcode Text
                    , new XAttribute("SizeId", 0)
                    , new XAttribute("ColorId", 0)
                    , new XAttribute("DueDate", DateTime.Now)
                    , new XAttribute("Narration1", string.Empty)
                    , new XAttribute("Narration2", string.Empty)//PartNo
                    , new XAttribute("Narration3", string.Empty)
                    , new XAttribute("Narration4", string.Empty)
                    , new XAttribute("Narration5", string.Empty)
                    , new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd"))//Expiry date
                    , new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("CustomsDutyRate", 0.00)
                    , new XAttribute("CustomsDuty", 0.00)
                    , new XAttribute("AddlDutyRate", 0.00)
                    , new XAttribute("AddlDuty", 0.00)
                    , new XAttribute("TypeId", 0)
                    , new XAttribute("SubTypeId", 0)
                    , new XAttribute("StyleId", 0)
                    , new XAttribute("VariantId", 0)
                    , new XAttribute("MarginRate", 0.00)
                    , new XAttribute("SDiscRate", 0.00)
                    , new XAttribute("RackId", 0)
                    , new XAttribute("StyleNo", string.Empty)
                    , new XAttribute("UPLUG", 0)
                    );
                    InputProducts.Add(data1);
                }
            }
            return InputProducts;
        }
        /// <summary>
        /// Uses the same row filter and attribute layout as the input version, but output rows fill
        /// the spare slots with their own values. ProfitCentreId and CostCentreId hold the manual
        /// barcode and uniqueness flags, AreaId, BeatId and RouteId hold brand, category and
        /// subcategory, Narration3 and Narration2 hold the consignment and part numbers, and Date1
        /// holds the expiry date. BodyFillingValues reads these same attribute names back.
        /// </summary>
        public XElement GetOutputProductsDataXElementRowWise()
        {
            XElement OutputProducts = new XElement("OutputProducts");
            int RNo = 0;
            foreach (StockConversionOutputData data in _outputDataSource)
            {
                if (RNo < _outputDataSource.Count - 1)
                {
                    RNo++;

                    XElement data1 = new XElement("OutputProductsData"
                    , new XAttribute("MenuItemId", _menuItemId)
                    , new XAttribute("TransId", _transId)
                    , new XAttribute("RNo", RNo)
                    , new XAttribute("PendingId", 0)
                    , new XAttribute("ProductId", data.Product.Id)
                    , new XAttribute("ContraAccountId", 0)
                    , new XAttribute("UnitId", data.Unit.Id)
                    , new XAttribute("Qty", data.Qty)
                    , new XAttribute("CF", data.CF)
                    , new XAttribute("FreeUnitId", 0)
                    , new XAttribute("FreeCF", 0)
                    , new XAttribute("FreeQty", 0)
                    , new XAttribute("MRP", data.MRP)
                    , new XAttribute("MRPAmount", 0.00)
                    , new XAttribute("Rate", data.Rate)
                    , new XAttribute("Gross", data.Gross)
                    , new XAttribute("DiscRate", 0.00)
                    , new XAttribute("Disc", 0.00)
                    , new XAttribute("AddlDiscRate", 0.00)
                    , new XAttribute("AddlDisc", 0.00)
                    , new XAttribute("GrossMinusDisc", data.Gross)
                    , new XAttribute("AssVal", data.Gross)
                    , new XAttribute("ServiceTaxRate", 0.00)
                    , new XAttribute("ServiceTax", 0.00)
                    , new XAttribute("BEDRate", 0.00)
                    , new XAttribute("BED", 0.00)
                    , new XAttribute("EdCessRate", 0.00)
                    , new XAttribute("EdCess", 0.00)
                    , new XAttribute("SHEdCessRate", 0.00)
                    , new XAttribute("SHEdCess", 0.00)
                    , new XAttribute("CSTRate", 0.00)
                    , new XAttribute("CST", 0.00)
                    , new XAttribute("VATRate", 0.00)
                    , new XAttribute("VAT", 0.00)
                    , new XAttribute("Net", data.Gross)
                    , new XAttribute("LocationId", _headerData.Location.Id)
                    , new XAttribute("WarehouseId", 0)
                    , new XAttribute("AgentId", 0)
                    , new XAttribute("TransporterId", 0)
                    , new XAttribute("ExecutiveId", _headerData.Executive.Id)
                    , new XAttribute("DepartmentId", 0)
                    , new XAttribute("DivisionId", 0)
                    , new XAttribute("ProjectId", 2)
                    , new XAttribute("ProfitCentreId", data.ManualBarcode)//Manual Barcode
                    , new XAttribute("CostCentreId", data.IsUnique)//Unique
                    , new XAttribute("BinId", _headerData.StorageBin.Id)
                    , new XAttribute("AreaId", data.Brand.Id)
                    , new XAttribute("BeatId", data.Category.Id)
                    , new XAttribute("RouteId", data.SubCategory.Id)
                    , new XAttribute("LineInfo", data.LineInfo)// Barcode Text
                    , new XAttribute("SizeId", data.Size.Id)
                    , new XAttribute("ColorId", data.Color.Id)
                    , new XAttribute("DueDate", DateTime.Now)
                    , new XAttribute("Narration1", data.Narration1)
                    , new XAttribute("Narration2", data.PartNo2)//PartNo
                    , new XAttribute("Narration3", data.ConsignmentNo)
                    , new XAttribute("Narration4", string.Empty)
                    , new XAttribute("Narration5", string.Empty)
                    , new XAttribute("Date1", data.ExpiryDateAsString)//Expiry date
                    , new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd"))
                    , new XAttribute("CustomsDutyRate", 0.00)
                    , new XAttribute("CustomsDuty", 0.00)
                    , new XAttribute("AddlDutyRate", 0.00)
                    , new XAttribute("AddlDuty", 0.00)
                    , new XAttribute("TypeId", 0)
                    , new XAttribute("SubTypeId", 0)
                    , new XAttribute("StyleId", 0)
                    , new XAttribute("VariantId", 0)
                    , new XAttribute("MarginRate", 0.00)
                    , new XAttribute("SDiscRate", 0.00)
                    , new XAttribute("RackId", data.Rack.Id)
                    , new XAttribute("StyleNo", data.StyleNo)
                    , new XAttribute("UPLUG", 0)
                    );
                    OutputProducts.Add(data1);
                }
            }

            return OutputProducts;
        }
        /// <summary>
        /// Builds stock ledger entries for input rows, skipping the trailing row and any row with
        /// zero quantity. RNo still advances for a zero-quantity row, so entry numbers follow grid
        /// positions. The row's BaseQty and Gross go in the two slots after two zeros, which is the
        /// reverse of the placement in the output-side method.
        /// </summary>
        public XElement GetProductionProcessInputStockLedgerDataXElementRowWiseForOutput()
        {
            XElement ProductionProcessInputStockLedger = new XElement("ProductionProcessInputStockLedger");
            int RNo = 0;
            foreach (StockConversionInputData data in _inputDataSource)
            {
                if (RNo < _inputDataSource.Count - 1)
                {
                    RNo++;

                    if (data.Qty != 0)
                    {
                        // A new VoucherDataHelper is created for each entry. Its arguments are
                        // positional, so the order of the slots here decides which parameter
                        // receives the quantity and which the amount.
                        XElement data1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId
                        , RNo
                        , _headerData.DateAsyyyyMMdd
                        , _headerData.Branch.Id
                         , _headerData.Location.Id
                         , data.Product.Id
                         , 0
                         , 0
                         , data.BaseQty
                         , data.Gross
                         , 0
                         , 0
                        , _headerData.StorageBin.Id
                        , 0
                        , string.Empty
                        , 0
                        );
                        ProductionProcessInputStockLedger.Add(data1);
                    }
                }
            }
            return ProductionProcessInputStockLedger;
        }
        /// <summary>
        /// Builds stock ledger entries for output rows. Unlike the other row builders it has no RNo
        /// &lt; Count - 1 check, so only the Qty != 0 test filters the trailing row. BaseQty and
        /// Gross go in the slots straight after the product id, two positions earlier than in the
        /// input-side method.
        /// </summary>
        public XElement GetProductionProcessOutputStockLedgerDataXElementRowWiseForInput()
        {
            XElement ProductionProcessOutputStockLedger = new XElement("ProductionProcessOutputStockLedger");
            int RNo = 0;
            foreach (StockConversionOutputData data in _outputDataSource)
            {
                RNo++;
                if (data.Qty != 0)
                {
                    XElement data1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId
                    , RNo
                    , _headerData.DateAsyyyyMMdd
                    , _headerData.Branch.Id
                     , _headerData.Location.Id
                     , data.Product.Id
                     , data.BaseQty
                     , data.Gross
                     , 0
                     , 0
                     , 0
                     , 0
                    , _headerData.StorageBin.Id
                    , 0
                    , string.Empty
                    , 0
                    );
                    ProductionProcessOutputStockLedger.Add(data1);
                }
            }
            return ProductionProcessOutputStockLedger;
        }
        /// <summary>
        /// Builds one AccountingBarcodes entry for each RMA serial on each output row except the
        /// last, but only for products whose IsSerialNoProduct value passes
        /// ValidationForAllBarcodeTypes. BCNo runs across all rows, while RNo is the grid row. Two
        /// serials on row 1 and one on row 2 give BCNo 1, 2 and 3 with RNo 1, 1 and 2. The quantity
        /// for each serial comes from GetRMAQty.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodes = new XElement("AccountingBarcodes");
            int RNo = 0;
            int BCNo = 0;
            foreach (StockConversionOutputData data in _outputDataSource)
            {
                if (RNo < _outputDataSource.Count - 1)
                {
                    RNo++;

                    // Looks up the product's base unit data on every row through a new helper.
                    // This is where IsSerialNoProduct comes from for the barcode-type check.
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rma in data.RMADataSource)
                        {
                            BCNo++;
                            // For output barcodes the currency is the header's and the exchange
                            // rate is fixed at 1.00. The input-side builder uses each row's own
                            // CurrencyId and ExchangeRate instead.
                            XElement data1 = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, BCNo, RNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id
                                , rma.SerialNo
                                , data.Product.Id, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, 0.00M,
                                GetRMAQty(data.IsUnique, data.Qty, data.Product)
                                , 0.00M, data.Rate, data.ConsignmentNo, data.PartNo2, data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRate
                                , _headerData.Currency.Id, 1.00M, data.ExpiryDateAsString
                                , data.MRP
                                , 0
                                , 0
                                , 0
                                , 0
                                , 0.00M
                                , 0.00M
                                , data.Rack.Id
                                , data.StyleNo
                                , 0
                                , 0.00M
                                , 0.00M
                                );
                            AccountingBarcodes.Add(data1);
                        }
                    }
                }
            }
            return AccountingBarcodes;
        }
        /// <summary>
        /// Builds AccountingBarcodes entries for input rows, one for each row whose product passes
        /// the barcode-type check, with the row's LineInfo as the barcode. The test RNo &lt; Count
        /// is true for every row, because RNo equals the number of rows already seen. So the
        /// trailing row is included, and only the barcode check on its product filters it. With
        /// rows A (barcode), B (not) and C (barcode), the entries get BCNo 1 and 2 with RNo 1 and
        /// 3.
        /// </summary>
        public XElement GetAccountingBarcodesDataXElementRowWiseForStockConversion()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodes = new XElement("AccountingBarcodes");
            int RNo = 0;
            int BCNo = 0;

            foreach (StockConversionInputData data in _inputDataSource)
            {
                if (RNo < _inputDataSource.Count)
                {
                    RNo++;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        BCNo++;
                        // Unlike the output builders, this passes the row's own currency, exchange
                        // rate, type, subtype, style, variant, margin, sale discount and UPLUG
                        // values. AddRMADatatoDataGridPV fills several of these from the scan.
                        XElement data1 = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, BCNo, RNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id
                        , data.LineInfo
                        , data.Product.Id,
                        data.Color.Id,
                        data.Size.Id,
                        data.Brand.Id,
                        data.Category.Id,
                        data.SubCategory.Id
                        , 0.00M, 0.00M
                        , data.Qty, data.Rate
                        , data.ConsignmentNo
                        , data.PartNo2
                        , data.PRate
                        , data.RatioWithVAT
                        , data.RatioWithoutVAT
                        , data.SalesRate
                        , data.CurrencyId
                        , data.ExchangeRate
                        , data.ExpiryDateAsString
                        , data.MRP
                        , data.Type.Id
                        , data.SubType.Id
                        , data.Style.Id
                        , data.Variant.Id
                        , data.MarginPercentage
                        , data.SaleDiscPercentage
                        , data.Rack.Id
                        , data.StyleNo
                        , data.UPLUG
                        , 0.00M, 0.00M
                        );
                        AccountingBarcodes.Add(data1);
                    }
                }

            }
            return AccountingBarcodes;
        }
        /// <summary>
        /// Builds BarcodeAttributes entries for serials on output rows except the last. It only
        /// does so where the product is a barcode type and the row's IsBarcodeEditable is set.
        /// _bcList keeps each serial to one entry across all rows, so a serial that appears on two
        /// rows is written once, with the attributes of the first row that carries it.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement BarcodeAttributes = new XElement("BarcodeAttributes");
            int RNo = 0;
            List<string> _bcList = new List<string>();

            foreach (StockConversionOutputData data in _outputDataSource)
            {
                if (RNo < _outputDataSource.Count - 1)
                {
                    RNo++;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rma in data.RMADataSource)
                        {
                            if (data.IsBarcodeEditable)
                            {
                                // List<string>.Contains compares ordinally and case-sensitively,
                                // so serials that differ only in case are treated as different
                                // here.
                                if (!_bcList.Contains(rma.SerialNo))
                                {
                                    XElement data1 = vdh.GetBarcodeAttributesXelementData(rma.SerialNo
                                        , 0
                                        , data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.ConsignmentNo, data.PartNo2
                                        , data.RatioWithVAT, data.RatioWithoutVAT
                                        , _headerData.Currency.Id, 1.00M, data.ExpiryDateAsString
                                        , data.MRP
                                        , 0
                                        , 0
                                        , 0
                                        , 0
                                        );
                                    BarcodeAttributes.Add(data1);
                                    _bcList.Add(rma.SerialNo);
                                }
                            }
                        }
                    }
                }

            }
            return BarcodeAttributes;
        }
        /// <summary>
        /// Builds AccountingBarcodes entries for output rows, with LineInfo as the barcode and the
        /// row Qty, one for each barcode-type row. As in the input-side barcode builder, RNo &lt;
        /// Count holds for every row, so the trailing row is included and only the barcode check
        /// filters it. Rack and style number are written as 0 and empty here, unlike in the retail
        /// purchase version.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForAccountingShortages()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodes = new XElement("AccountingBarcodes");
            int RNo = 0;
            int BCNo = 0;
            foreach (StockConversionOutputData data in _outputDataSource)
            {
                if (RNo < _outputDataSource.Count)
                {
                    RNo++;

                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        BCNo++;
                        XElement data1 = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, BCNo, RNo, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id
                        , data.LineInfo
                        , data.Product.Id, data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, 0.00M, 0.00M
                        , data.Qty, data.Rate, data.ConsignmentNo, data.PartNo2, data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRate, _headerData.Currency.Id, 1.00M, data.ExpiryDateAsString
                        , data.MRP
                        , 0
                        , 0
                        , 0
                        , 0
                        , 0.00M
                        , 0.00M
                        , 0
                        , string.Empty
                        , 0
                        , 0.00M
                        , 0.00M
                        );
                        AccountingBarcodes.Add(data1);
                    }
                }
            }
            return AccountingBarcodes;
        }
        /// <summary>
        /// Writes one ProductsMarginDetailsData entry for each output row except the last, carrying
        /// PRate, SalesRate, SalesRateInCC and both ratios. RNo is the grid position, and
        /// BodyFillingValues matches margin entries to output rows by RNo when loading.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement ProductsMarginDetails = new XElement("ProductsMarginDetails");
            int RNo = 0;
            foreach (StockConversionOutputData data in _outputDataSource)
            {
                if (RNo < _outputDataSource.Count - 1)
                {
                    RNo++;
                    XElement data1 = vdh.GetProductMarginsXelementData(_menuItemId, _transId, RNo, string.Empty, 0
                        , 0.00M, data.PRate, data.SalesRate
                        , 0.00M, data.SalesRateInCC, data.RatioWithVAT, data.RatioWithoutVAT, 0.00M, 0.00M
                        );
                    ProductsMarginDetails.Add(data1);
                }
            }
            return ProductsMarginDetails;
        }
        #region
        /// <summary>
        /// Returns the quantity recorded for each serial. A row with isUnique 1 gets 1 per serial
        /// unless its product passes ValidationForBatchBarcodeTypes, in which case it keeps the
        /// full row quantity. Any other isUnique value returns qty. For example, a unique row of 5
        /// whose product is not a batch type gives 1 for each serial, while a batch-type product
        /// gives 5.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(product.Id);
                if (bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) return qty; else return 1;
            }
            else
            {
                return qty;
            }
        }

        #endregion

        /// <summary>
        /// Loads a stored voucher into this view model. Each child of the given root is passed to
        /// BodyFillingValues, which dispatches on that child's own children. editMode decides
        /// whether the stored TransId is kept and whether input quantities become pending
        /// quantities for the negative stock check.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in editedDataXEle.Elements())
            {
                BodyFillingValues(headerDataXEle, editMode);
            }
        }
        /// <summary>
        /// Restores header values from one element. The attributes read without a null check must
        /// be present or the Value access throws: TransId in edit mode, Date, BranchId, LocationId,
        /// OrderVNoId, MRVNoId, ExecutiveId and Remarks. BinId, TransactedUser, BEDAccountId,
        /// BeatId and RouteId are optional.
        /// </summary>
        void HeaderFillingValues(XElement dataXEle, bool editMode)
        {
            if (editMode)
            {
                // In edit mode the stored id is kept, so later builders write the same TransId.
                // Otherwise they write 0.
                _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
            }
            else { _transId = 0; }
            _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
            _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value), BranchList);
            _headerData.Location = lh.GetCommonMstData(dataXEle.Attribute("LocationId").Value);
            if (dataXEle.Attribute("BinId") != null)
            {
                // EditBinId remembers the bin of the loaded voucher.
                // DoNotAllowNegativeStockValidation only adds pending quantities back while the
                // current bin is still this one.
                _headerData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("BinId").Value); _headerData.EditBinId = _headerData.StorageBin.Id;
            }
            if (dataXEle.Attribute("TransactedUser") != null) { _headerData.TransactedUser = dataXEle.Attribute("TransactedUser").Value; }
            // Price lists are looked up in PriceListList, which the constructor loads, so the ids
            // that GetHeaderDataXElement writes into OrderVNoId and MRVNoId resolve here.
            _headerData.InputPriceList = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("OrderVNoId").Value, PriceListList);
            _headerData.OutputPriceList = lh.GetCommonMstDataByGivenList(dataXEle.Attribute("MRVNoId").Value, PriceListList);
            _headerData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
            _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
            if (dataXEle.Attribute("BEDAccountId") != null)
            {
                // The barcode policy is only replaced when BarCodePolicyList holds a policy with
                // that base id. With no match, the header keeps its current policy.
                List<BarcodePolicyMstData> existedData = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(dataXEle.Attribute("BEDAccountId").Value))).ToList();
                if (existedData != null && existedData.Count > 0)
                {
                    _headerData.BarcodePolicyData = existedData[0];
                }
            }
            if (dataXEle.Attribute("BeatId") != null)
            {
                // Only the value 1 sets these flags. Any other value leaves the header flag as it
                // was and does not clear it.
                if (Convert.ToInt32(dataXEle.Attribute("BeatId").Value).Equals(1)) _headerData.ReqQtyValid = true;
            }
            if (dataXEle.Attribute("RouteId") != null)
            {
                if (Convert.ToInt32(dataXEle.Attribute("RouteId").Value).Equals(1)) _headerData.FillPRateAndSalesRate = true;
            }
        }
        /// <summary>
        /// Dispatches on each child's name. Header children go to HeaderFillingValues, Input and
        /// Output rebuild their grids from scratch, and ProductsMarginDetails patches output rows
        /// that are already loaded. Margin details find rows by RNo, so the Output element has to
        /// come before them in the XML for them to apply. Other element names are ignored. At the
        /// end one blank row is appended to each grid, which restores the trailing-row layout the
        /// builders rely on.
        /// </summary>
        void BodyFillingValues(XElement headerDataXEle, bool editMode)
        {
            foreach (XElement ele in headerDataXEle.Elements())
            {
                if (ele.Name.ToString() == "Header")
                {
                    foreach (XElement hele in ele.Elements())
                    {
                        HeaderFillingValues(hele, editMode);
                    }
                }
                else if (ele.Name.ToString() == "Input")
                {
                    // Clearing also removes the constructor's blank row. A blank row is added back
                    // at the end of this method.
                    _inputDataSource.Clear();
                    foreach (XElement xele in ele.Elements())
                    {
                        StockConversionInputData data = new StockConversionInputData(this);
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        // The load reads Unit, InputQty and InputBaseQty, which the row builders
                        // in this class do not write. It therefore expects a different XML shape
                        // from the one those builders produce.
                        data.Unit = lh.GetCommonMstData(xele.Attribute("Unit").Value);
                        data.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                        data.Qty = Convert.ToDecimal(xele.Attribute("InputQty").Value);
                        data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                        data.Gross = Convert.ToDecimal(xele.Attribute("Gross").Value);
                        data.BaseQty = Convert.ToDecimal(xele.Attribute("InputBaseQty").Value);
                        data.LineInfo = xele.Attribute("LineInfo").Value;
                        // In edit mode the loaded quantity becomes PendingRaisedQty.
                        // DoNotAllowNegativeStockValidation adds that quantity back to the balance
                        // while the bin is unchanged.
                        if (editMode) data.PendingRaisedQty = data.Qty;
                        // With RMA enabled, barcode attributes are copied from the first child
                        // element only. The break at the end of the first pass skips any further
                        // children.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (xele.HasElements)
                            {
                                foreach (XElement rmaele in xele.Elements())
                                {
                                    if (rmaele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(rmaele.Attribute("ColorId").Value);
                                    if (rmaele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(rmaele.Attribute("SizeId").Value);
                                    if (rmaele.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(rmaele.Attribute("BrandId").Value);
                                    if (rmaele.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(rmaele.Attribute("CategoryId").Value);
                                    if (rmaele.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(rmaele.Attribute("SubCategoryId").Value);
                                    if (rmaele.Attribute("ConsignmentNo") != null) data.ConsignmentNo = rmaele.Attribute("ConsignmentNo").Value;
                                    if (rmaele.Attribute("PartNo2") != null) data.PartNo2 = rmaele.Attribute("PartNo2").Value;
                                    if (rmaele.Attribute("PRate") != null)
                                    {
                                        data.PRate = Convert.ToDecimal(rmaele.Attribute("PRate").Value);
                                    }
                                    if (rmaele.Attribute("SalesRate") != null)
                                    {
                                        data.SalesRate = Convert.ToDecimal(rmaele.Attribute("SalesRate").Value);
                                        // SalesRate and SRate are both set from the same
                                        // attribute, as AddRMADatatoDataGridPV does for a scanned
                                        // input row.
                                        data.SRate = Convert.ToDecimal(rmaele.Attribute("SalesRate").Value);
                                    }
                                    if (rmaele.Attribute("MRP") != null)
                                    {
                                        data.MRP = Convert.ToDecimal(rmaele.Attribute("MRP").Value);
                                    }
                                    if (rmaele.Attribute("RatioWithVAT") != null)
                                    {
                                        data.RatioWithVAT = Convert.ToDecimal(rmaele.Attribute("RatioWithVAT").Value);
                                    }
                                    if (rmaele.Attribute("RatioWithoutVAT") != null)
                                    {
                                        data.RatioWithoutVAT = Convert.ToDecimal(rmaele.Attribute("RatioWithoutVAT").Value);
                                    }
                                    if (rmaele.Attribute("CurrencyId") != null)
                                    {
                                        data.CurrencyId = Convert.ToInt64(rmaele.Attribute("CurrencyId").Value);
                                    }
                                    if (rmaele.Attribute("ExchangeRate") != null)
                                    {
                                        data.ExchangeRate = Convert.ToDecimal(rmaele.Attribute("ExchangeRate").Value);
                                    }
                                    if (rmaele.Attribute("RackId") != null) data.Rack = lh.GetCommonMstData(rmaele.Attribute("RackId").Value);
                                    if (rmaele.Attribute("StyleNo") != null) data.StyleNo = rmaele.Attribute("StyleNo").Value;
                                    if (rmaele.Attribute("UPLUG") != null) data.UPLUG = Convert.ToInt32(rmaele.Attribute("UPLUG").Value);
                                    break;
                                }
                            }
                        }
                        _inputDataSource.Add(data);
                    }
                }
                else if (ele.Name.ToString() == "Output")
                {

                    _outputDataSource.Clear();
                    foreach (XElement xele in ele.Elements())
                    {
                        StockConversionOutputData data = new StockConversionOutputData(this);
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                        // RNo is kept on output rows because ProductsMarginDetails entries are
                        // matched to rows by it. A row loaded without RNo keeps whatever value a
                        // new row starts with, so margin entries may not find it.
                        if (xele.Attribute("RNo") != null) data.RNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                        data.Unit = lh.GetCommonMstData(xele.Attribute("Unit").Value);
                        data.CF = Convert.ToDecimal(xele.Attribute("CF").Value);
                        data.Qty = Convert.ToDecimal(xele.Attribute("OutputQty").Value);
                        data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                        data.Gross = Convert.ToDecimal(xele.Attribute("Gross").Value);
                        data.BaseQty = Convert.ToDecimal(xele.Attribute("OutputBaseQty").Value);
                        if (xele.Attribute("MRP") != null) data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                        if (xele.Attribute("Narration3") != null) data.ConsignmentNo = xele.Attribute("Narration3").Value;
                        if (xele.Attribute("Narration2") != null) data.PartNo2 = xele.Attribute("Narration2").Value;
                        if (xele.Attribute("AreaId") != null) data.Brand = lh.GetCommonMstData(xele.Attribute("AreaId").Value);
                        if (xele.Attribute("BeatId") != null) data.Category = lh.GetCommonMstData(xele.Attribute("BeatId").Value);
                        if (xele.Attribute("RouteId") != null) data.SubCategory = lh.GetCommonMstData(xele.Attribute("RouteId").Value);
                        if (xele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                        if (xele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                        // Rack is resolved against RacksLIst here, while color, size and the other
                        // masters go through GetCommonMstData directly.
                        if (xele.Attribute("RackId") != null) data.Rack = lh.GetCommonMstDataByGivenList(xele.Attribute("RackId").Value, RacksLIst);
                        if (xele.Attribute("StyleNo") != null) data.StyleNo = xele.Attribute("StyleNo").Value;
                        // Manual barcode and uniqueness flags are only restored when RMA is
                        // enabled. Otherwise the rows keep their initial values, which GetRMAQty
                        // and ProductionOutputValidate then use.
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (xele.Attribute("ProfitCentreId") != null) data.ManualBarcode = Convert.ToInt32(xele.Attribute("ProfitCentreId").Value);
                            if (xele.Attribute("CostCentreId") != null) data.IsUnique = Convert.ToInt32(xele.Attribute("CostCentreId").Value);
                        }
                        data.LineInfo = xele.Attribute("LineInfo").Value;
                        if (xele.Attribute("Narration1") != null) data.Narration1 = xele.Attribute("Narration1").Value;
                        if (xele.Attribute("Date1") != null)
                        {
                            // Convert.ToDateTime parses Date1 with the current culture.
                            // ExpiryDateString then takes the ddMMyyyy form that the row exposes.
                            data.ExpiryDate = Convert.ToDateTime(xele.Attribute("Date1").Value);
                            data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                        }
                        // PreviousQty records the loaded quantity before any edits are made on
                        // screen.
                        data.PreviousQty = data.Qty;
                        if (xele.Attribute("AvailableQty") != null)
                        {
                            // AvailableQty is converted from base units to the row's unit by
                            // dividing by CF, so 24 available with CF 12 gives 2. With a CF of 0
                            // or less the value is left unset, which avoids a decimal division by
                            // zero.
                            if (data.CF > 0) data.ValidAvailableQty = Convert.ToDecimal(xele.Attribute("AvailableQty").Value) / data.CF;
                        }
                        if (LoginUserOptions.EnableRMA)
                        {
                            if (xele.HasElements)
                            {
                                // Each child element is one serial. It becomes an RMAData entry on
                                // the row and an ExistedRMAsData record, with quantity 1 for
                                // unique rows and the whole row quantity otherwise. PreviousQty
                                // uses GetRMAQty, so for a unique non-batch row of 3, each serial
                                // records 1.
                                foreach (XElement rmaele in xele.Elements())
                                {
                                    RMAData rmamod = new RMAData();
                                    if (rmaele.Attribute("Barcode") != null) rmamod.SerialNo = rmaele.Attribute("Barcode").Value;
                                    if (rmaele.Attribute("AvailableQty") != null) rmamod.ValidAvailableQty = Convert.ToDecimal(rmaele.Attribute("AvailableQty").Value);
                                    rmamod.PreviousQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                    ExistedRMAsData existedRMAs = new ExistedRMAsData();
                                    existedRMAs.ProductId = data.Product.Id;
                                    existedRMAs.Barcode = rmamod.SerialNo;
                                    if (data.IsUnique == 1) existedRMAs.Qty = 1; else existedRMAs.Qty = data.Qty;
                                    _existedRMASList.Add(existedRMAs);
                                    data.RMADataSource.Add(rmamod);
                                }
                            }
                        }
                        _outputDataSource.Add(data);
                    }
                }
                else if (ele.Name.ToString() == "ProductsMarginDetails")
                {
                    // Each margin entry updates the first output row with the same RNo. Entries
                    // whose RNo matches no row are dropped. MarginAmt feeds SalesRateInCC only
                    // when transaction-level product attributes are enabled.
                    foreach (XElement productsDataXEle in ele.Elements())
                    {
                        if (productsDataXEle.Name.ToString() == "ProductsMarginDetailsData")
                        {
                            if (_outputDataSource.Count > 0)
                            {
                                // RNo is read without a null check, so every
                                // ProductsMarginDetailsData element needs it or the load throws.
                                List<StockConversionOutputData> existedoutputdata = _outputDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).ToList();
                                if (existedoutputdata.Count > 0)
                                {
                                    if (productsDataXEle.Attribute("Rate") != null) existedoutputdata[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                                    if (productsDataXEle.Attribute("Add") != null) existedoutputdata[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                                    if (productsDataXEle.Attribute("Less") != null) existedoutputdata[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                                    if (productsDataXEle.Attribute("SalesRate") != null)
                                    {
                                        existedoutputdata[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                                    }
                                    if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                                    {
                                        if (productsDataXEle.Attribute("MarginAmt") != null)
                                        {
                                            existedoutputdata[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Each call appends one blank row to both grids, even when the element held no Input
            // or Output section.
            _inputDataSource.Add(new StockConversionInputData(this));
            _outputDataSource.Add(new StockConversionOutputData(this));
        }
        /// <summary>
        /// Copies BalQty onto the first input row whose product id matches each Balance child.
        /// Products not in the grid are skipped, and when a product appears on several rows only
        /// the first one is updated. Elements with any other name are ignored completely.
        /// </summary>
        public void FillingInputBalanceValue(XElement balXEle)
        {
            if (balXEle.Name.ToString() == "Balance")
            {
                foreach (XElement rowXEle in balXEle.Elements())
                {
                    List<StockConversionInputData> existedData = _inputDataSource.Where(x => x.Product.Id.Equals(Convert.ToInt64(rowXEle.Attribute("ProductId").Value))).ToList();
                    if (existedData != null && existedData.Count > 0)
                    {
                        existedData[0].BalanceQty = Convert.ToDecimal(rowXEle.Attribute("BalQty").Value);
                    }
                }
            }
        }
        #region
        /// <summary>
        /// The header is valid only with a branch and a location set, both with positive ids,
        /// InputQty above 0 and a non-empty date string. Any other state returns false.
        /// </summary>
        public bool HeaderValidation()
        {
            if (_headerData.Branch != null && _headerData.Location != null && _headerData.InputQty > 0)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Location.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Requires at least one filled row plus the trailing blank row. Every row before the last
        /// needs a product id and a quantity above 0, the last row must have both at 0, and the
        /// first failure returns false. For example, [A qty 2, blank] passes, [blank] alone fails
        /// at the Count &gt; 1 check, and [A qty 0, blank] fails on its first row.
        /// </summary>
        public bool ProductionInputValidate()
        {
            bool isValid = false;
            int i = 0;
            foreach (StockConversionInputData input in _inputDataSource)
            {
                if (_inputDataSource.Count > 1)
                {
                    i++;
                    if (i != _inputDataSource.Count)
                    {
                        if (input.Product.Id > 0 && input.Qty > 0)
                        {
                            isValid = true;
                        }
                        else
                        {
                            isValid = false;
                            return isValid;
                        }
                    }
                    else
                    {
                        if (input.Product.Id.Equals(0) && input.Qty.Equals(0))
                        {
                            isValid = true;
                        }
                        else
                        {
                            isValid = false;
                            return isValid;
                        }
                    }
                }
                else
                {
                    return false;
                }
            }

            return isValid;
        }
        /// <summary>
        /// Checks output rows the same way and also needs a unit id above 0 on filled rows. For
        /// barcode-type products with RMA enabled, serial or manual types on unique rows need as
        /// many RMA entries as the quantity, so qty 3 needs 3 serials. Other barcode rows need
        /// exactly one entry. A grid holding only its blank row returns false, because that single
        /// row meets neither branch and isValid stays false.
        /// </summary>
        public bool ProductionOutputValidate()
        {
            bool isValid = false;
            if (_outputDataSource.Count > 0)
            {
                int j = 0;
                foreach (StockConversionOutputData output in _outputDataSource)
                {
                    j++;
                    if (j < _outputDataSource.Count)
                    {
                        if (output.Product.Id > 0 && output.Qty > 0 && output.Unit.Id > 0)
                        {
                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(output.Product.Id);
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                            {
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && output.IsUnique.Equals(1))
                                {
                                    if (output.Qty == output.RMADataSource.Count)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    if (output.RMADataSource.Count == 1)
                                    {
                                        isValid = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            // Reaching this line marks the row valid, whether or not the RMA block
                            // above ran.
                            isValid = true;
                        }
                        else
                        {
                            isValid = false;
                            return isValid;
                        }
                    }
                    else if (_outputDataSource.Count > 1 && j == _outputDataSource.Count)
                    {
                        if (output.Qty.Equals(0) && output.Product.Id.Equals(0) && output.Unit.Id.Equals(0))
                        {
                            isValid = true;
                        }
                        else
                        {
                            isValid = false;
                            return isValid;
                        }
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// When ReqQtyValid is set, input and output base quantities must balance exactly, and the
        /// sums include the trailing rows. For example, inputs 10 and 5 against outputs 12 and 3
        /// give Diff 0 and pass, while 15 against 14 leaves Diff 1 on the header and fails. Without
        /// the flag the check always passes and Diff is not updated.
        /// </summary>
        public bool InputAndOutputQtyValidate()
        {
            if (_headerData.ReqQtyValid)
            {
                _headerData.Diff = _inputDataSource.Sum(x => x.BaseQty) - _outputDataSource.Sum(x => x.BaseQty);
                if (_headerData.Diff == 0) { return true; } else { return false; }
            }
            else { return true; }
        }
        /// <summary>
        /// Resets only the per-entry header fields. Branch, location, bin, date, price lists and
        /// barcode policy are kept for the next voucher.
        /// </summary>
        public void ClearingHeaderValues()
        {
            _headerData.ConversionProcess = null;
            _headerData.InputQty = 0;
            _headerData.Executive = null;
            _headerData.Remarks = string.Empty;
            _headerData.Diff = 0;
            _headerData.ConsignmentNo = string.Empty;
        }

        #endregion

        /// <summary>
        /// Returns the products whose stock would go short, one entry per product name, or an empty
        /// list when neither negative-stock option is on. The trailing row is skipped. Barcode-type
        /// products with RMA enabled are checked row by row. Other products sum quantity and
        /// pending quantity over all rows of that product, so two rows of 4 against a balance of 6
        /// fail even though each row fits on its own.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> _productsZeroBalanceData = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;
                foreach (StockConversionInputData data in _inputDataSource)
                {
                    i++;
                    if (i < _inputDataSource.Count)
                    {

                        // The balance is fetched per row for the header's branch, location and
                        // bin, and is also stored on the row as Balance below.
                        decimal currentBal = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                        decimal PendingBal = 0; decimal _Qty = 0;

                        if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                        {
                            _Qty = data.Qty;
                            PendingBal= data.PendingRaisedQty;
                        }
                        else
                        {
                            _Qty = _inputDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                            PendingBal = _inputDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                        }

                        data.Balance = currentBal;
                        // Pending quantities are only added back while the bin is still the one
                        // the edited voucher was loaded with. For example, balance 3, pending 5
                        // and quantity 6 give 8, which passes. After a change of bin, the same row
                        // compares 3 with 6 and is reported.
                        if (_headerData.StorageBin != null)
                        {
                            if (_headerData.StorageBin.Id == _headerData.EditBinId)
                            {
                                data.Balance = data.Balance + data.PendingRaisedQty; currentBal = currentBal + PendingBal;
                            }
                        }

                        // Non-inventory rows are never reported. A row fails when the adjusted
                        // balance is negative or below the quantity being consumed.
                        if (!data.IsNonInventory)
                        {
                            if (currentBal < 0 || (currentBal < _Qty))
                            {
                                if (_productsZeroBalanceData != null)
                                {
                                    // Products are deduplicated by name, so a product spread over
                                    // several rows appears once.
                                    if (_productsZeroBalanceData.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                    {
                                        NegativeBalancesData ZeroBalance = new NegativeBalancesData();
                                        ZeroBalance.Product = data.Product.Name;
                                        ZeroBalance.Description = data.Product.Description;
                                        _productsZeroBalanceData.Add(ZeroBalance);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return _productsZeroBalanceData;
        }
        #region
        /// <summary>
        /// Handles a scanned barcode for the output grid. If a matching row exists, its quantity
        /// goes up by 1. Otherwise the trailing blank row is filled and a new blank row is
        /// appended. Any exception ends the call with an error message, leaving the rows as far as
        /// they had been changed.
        /// </summary>
        public void AddRMADatatoDataGridPVForOutputBody(XElement xele)
        {
            try
            {
                // The scan always targets the last row, which is the trailing blank row while the
                // grid keeps its usual layout.
                StockConversionOutputData data = _outputDataSource[_outputDataSource.Count - 1];
                if (data != null)
                {
                    CommonMstData product = new CommonMstData(); CommonMstData unit = new CommonMstData();
                    if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null) unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // A Unit name attribute overrides UnitId when both are present. With neither,
                    // or with no resolved unit, the product's base unit is used below.
                    if (xele.Attribute("Unit") != null) unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // A scan with no resolvable product does nothing, and OPserialNo is left
                    // unchanged.
                    if (product.Id > 0)
                    {
                        // The base unit data also supplies IsSerialNoProduct for the barcode-type
                        // decisions that follow.
                        MstBaseUnitData mstbaseunitdata = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0)
                        {
                            unit = mstbaseunitdata.BaseUnit;
                        }
                        List<StockConversionOutputData> existeddata = new List<StockConversionOutputData>();
                        // When EnableSM, EnableGarments or EnableFootwear is on, a barcode product
                        // only merges with a row whose MRP, PRate, SalesRate, expiry date, margin
                        // and sale discount also match. So the same barcode at a different price
                        // starts a new row. These attributes, like Barcode, are read without null
                        // checks, so a scan missing one throws and ends in the error message.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments
                            || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstbaseunitdata.IsSerialNoProduct))
                        {
                            existeddata = _outputDataSource.Where(x =>
                            x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                            && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                            && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                            ).ToList();
                        }
                        else
                        {
                            // Otherwise rows merge on product, unit and barcode alone. Barcode and
                            // style number compare case-insensitively, and ColorId, SizeId, RackId
                            // and StyleNo only narrow the match when the scan carries them.
                            existeddata = _outputDataSource.Where(x =>
                            x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())  
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                            ).ToList();
                        }
                        

                        if (existeddata != null && existeddata.Count > 0)
                        {
                            // Only the first matching row is increased, and always by 1, whatever
                            // quantity the scan carries.
                            existeddata[0].Qty = existeddata[0].Qty + 1;
                            _headerData.OPserialNo = string.Empty;
                        }
                        else
                        {
                            data.Product = product;
                            if (unit.Id > 0) data.Unit = unit;
                            if (xele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null) data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) data.PartNo2 = xele.Attribute("PartNo2").Value;
                            // PQty only needs to be present. Its value is ignored and the new row
                            // starts at quantity 1.
                            if (xele.Attribute("PQty") != null) data.Qty = 1;
                            if (xele.Attribute("Rate") != null) data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            // Barcode-type products are marked as manual barcode and not unique.
                            // GetRMAQty and ProductionOutputValidate then treat this as a
                            // non-unique row that needs exactly one RMA entry.
                            if (bvh.ValidationForAllBarcodeTypes(mstbaseunitdata.IsSerialNoProduct))
                            {
                                data.ManualBarcode = 1;
                                data.IsUnique = 0;
                            }
                            if (xele.Attribute("Barcode") != null) data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null) data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            // The scanned sales rate is skipped when FillPRateAndSalesRate is set
                            // on the header.
                            if (xele.Attribute("SalesRate") != null && !_headerData.FillPRateAndSalesRate)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }

                            if (xele.Attribute("RackId") != null) data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null) data.StyleNo = xele.Attribute("StyleNo").Value;

                            RMAData rmamod = new RMAData();
                            // The barcode becomes the row's single RMA serial, unless it is empty.
                            rmamod.SerialNo = xele.Attribute("Barcode").Value;
                            if (!string.IsNullOrEmpty(rmamod.SerialNo))
                                data.RMADataSource.Add(rmamod);

                            // Appending a new blank row moves the filled row out of the trailing
                            // position, so builders and validators count it as data.
                            AddNewRowToTheDataGridForOutputBody();
                            _headerData.OPserialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                messageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Adds the product chosen in the header's OPproduct to the output grid. A row with the
        /// same product in its base unit gets +1. Otherwise the trailing row takes the product with
        /// quantity 1, but only when its Product is non-null, and a new blank row follows.
        /// OPproduct is cleared in every case, so it must be set before each call.
        /// </summary>
        public void AddProductDatatoDataGridForOutputBody()
        {
            MstBaseUnitData mstbaseunitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.OPproduct.Id);

            // Picked products merge on product and base unit only, not on barcode. So a scanned
            // row with the same product and base unit absorbs the pick.
            List<StockConversionOutputData> existeddata = _outputDataSource.Where(x => x.Product.Id.Equals(
            _headerData.OPproduct.Id) && x.Unit.Id.Equals(mstbaseunitdata.BaseUnit.Id)
            ).ToList();
            if (existeddata != null && existeddata.Count > 0)
            {
                existeddata[0].Qty = existeddata[0].Qty + 1;
            }
            else
            {
                StockConversionOutputData data = _outputDataSource[_outputDataSource.Count - 1];
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.OPproduct.Id.ToString());
                    data.Qty = 1;
                    AddNewRowToTheDataGridForOutputBody();
                }
            }
            _headerData.OPproduct = null;
        }
        /// <summary>
        /// Appends the blank trailing row that the output scan and pick handlers fill next.
        /// </summary>
        public void AddNewRowToTheDataGridForOutputBody()
        {
            StockConversionOutputData data = new StockConversionOutputData(this);
            _outputDataSource.Add(data);
        }
        #endregion
        #region
        /// <summary>
        /// Handles a scanned barcode for the input grid, with the same matching and row rules as
        /// the output version. This side also takes PRate, currency, exchange rate and UPLUG from
        /// the scan, and it does not build an RMA list. Any exception ends the call with an error
        /// message.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            try
            {
                // Uses the same target as the output handler: the last row of the input grid.
                StockConversionInputData data = _inputDataSource[_inputDataSource.Count - 1];
                if (data != null)
                {
                    CommonMstData product = new CommonMstData(); CommonMstData unit = new CommonMstData();
                    if (xele.Attribute("ProductId") != null) product = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null) unit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null) unit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    if (product.Id > 0)
                    {
                        MstBaseUnitData mstbaseunitdata = _mph.GetMstBaseUnitDataByGivenId(product.Id);
                        if (unit.Id == 0)
                        {
                            unit = mstbaseunitdata.BaseUnit;
                        }
                        List<StockConversionInputData> existeddata = new List<StockConversionInputData>();
                        // Uses the same two matching rules as the output handler. In EnableSM,
                        // EnableGarments or EnableFootwear mode this includes the required MRP,
                        // PRate, SalesRate, ExpiryDate, MarginRate and SDiscRate attributes.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments
                            || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mstbaseunitdata.IsSerialNoProduct))
                        {
                            existeddata = _inputDataSource.Where(x =>
                            x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value)) && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                            && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value)) && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                            && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value)) && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                            ).ToList();
                        }
                        else
                        {
                            existeddata = _inputDataSource.Where(x =>
                            x.Product.Id.Equals(product.Id)
                            && x.Unit.Id.Equals(unit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                            && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value)) && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value))
                            && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                            ).ToList();
                        }

                        if (existeddata != null && existeddata.Count > 0)
                        {
                            // A repeat scan adds 1 to the first matching row and clears the header
                            // SerialNo.
                            existeddata[0].Qty = existeddata[0].Qty + 1;
                            _headerData.SerialNo = string.Empty;
                        }
                        else
                        {
                            data.Product = product;
                            if (unit.Id > 0) data.Unit = unit;
                            if (xele.Attribute("ColorId") != null) data.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) data.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) data.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) data.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null) data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) data.PartNo2 = xele.Attribute("PartNo2").Value;
                            if (xele.Attribute("PQty") != null) data.Qty = 1;
                            if (xele.Attribute("Rate") != null) data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            if (xele.Attribute("PRate") != null)
                            {
                                data.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);
                            }
                            // Unlike the output handler, the sales rate is taken whatever
                            // FillPRateAndSalesRate holds, and SRate gets the same value.
                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                                data.SRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }
                            if (xele.Attribute("Barcode") != null) data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null) data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("CurrencyId") != null)
                            {
                                data.CurrencyId = Convert.ToInt64(xele.Attribute("CurrencyId").Value);
                            }
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }

                            if (xele.Attribute("RackId") != null) data.Rack = lh.GetCommonMstData(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null) data.StyleNo = xele.Attribute("StyleNo").Value;
                            // The UPLUG, currency and exchange rate set here are later written by
                            // GetAccountingBarcodesDataXElementRowWiseForStockConversion.
                            if (xele.Attribute("UPLUG") != null) data.UPLUG = Convert.ToInt32(xele.Attribute("UPLUG").Value);

                            // The filled row stops being the trailing row once the new blank row
                            // is appended.
                            AddNewRowToTheDataGrid();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Error, ex.Message);
                messageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Input-side counterpart of AddProductDatatoDataGridForOutputBody, driven by
        /// _headerData.Product. A row with the same product and base unit gets +1. Otherwise the
        /// trailing row is filled with quantity 1 if its Product is non-null, and a new blank row
        /// follows. _headerData.Product is cleared afterwards in every case.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mstbaseunitdata = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            List<StockConversionInputData> existeddata = _inputDataSource.Where(x => x.Product.Id.Equals(
            _headerData.Product.Id) && x.Unit.Id.Equals(mstbaseunitdata.BaseUnit.Id)
            ).ToList();
            if (existeddata != null && existeddata.Count > 0)
            {
                existeddata[0].Qty = existeddata[0].Qty + 1;
            }
            else
            {
                StockConversionInputData data = _inputDataSource[_inputDataSource.Count - 1];
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Product.Id.ToString());
                    data.Qty = 1;
                    AddNewRowToTheDataGrid();
                }
            }
            _headerData.Product = null;
        }
        /// <summary>
        /// Appends the blank trailing row that input scans and product picks fill next.
        /// </summary>
        public void AddNewRowToTheDataGrid()
        {
            StockConversionInputData data = new StockConversionInputData(this);
            _inputDataSource.Add(data);
        }
        #endregion
    }
}
