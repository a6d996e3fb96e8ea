/*
 * Backs an opening stock voucher screen. It keeps the header, an editable grid of product rows, a
 * one-row summary and up to three attachments, and builds the XML blocks for saving from them. For
 * a screen save, the caller validates first, then calls GetProductsDataXElementRowWise, which
 * numbers each row (RNo); the stock ledger, valuation, edit-mode barcode and margin builders reuse
 * those numbers, and the ledger builder reads the totals that UpdateFooterData writes. Loading a
 * saved voucher goes through FillingValuesForServer, which sends each section to its own filler.
 * Scans and product picks fill the grid's last row, and import saves run the same builders over a
 * given list. Throughout, the grid is kept ending in exactly one blank entry row.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Holds all state for one voucher as public fields. The header object and every grid row are
    /// built with a reference to this instance, so they can reach its lists, options and helpers.
    /// </summary>
    public class OpeningStockAdvanceViewModel
    {
        /// <summary>
        /// Header values read by every builder: branch, location, bin, currency, exchange rate, the
        /// flags AMLTSR/SMarkUp/FillSR/FetchMRP and the barcode policy.
        /// </summary>
        public OpeningStockAdvanceHeaderData _headerData;
        public OpeningStockAdvanceProductDetailsData _productDetailsData;
        /// <summary>
        /// Grid rows. The last entry is always the blank row where the next product is typed or
        /// scanned, so the row-wise builders skip it.
        /// </summary>
        public ObservableCollection<OpeningStockAdvanceBodyData> _bodyDataSource;
        public OpeningStockAdvanceSummaryData _summaryData;
        /// <summary>
        /// Holds the single _summaryData instance, so a grid bound to this collection shows the
        /// totals UpdateFooterData writes into that object.
        /// </summary>
        public ObservableCollection<OpeningStockAdvanceSummaryData> _summaryDataSource;
        /// <summary>
        /// Attachment paths. DocumentPath1-3 hold full paths under the application folder, and
        /// DocPath1-3 hold the display form set while loading.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Not assigned in this class. HeaderFillingValues matches the loaded branch against it, so
        /// it has to be filled before a voucher is reloaded.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> LocationList;
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList;
        /// <summary>
        /// Written as MenuItemId into every block this class builds.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// 0 for a new voucher. HeaderFillingValues sets it from the saved header in edit mode, and
        /// every block carries it as TransId.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Shared helper used by the scan and product-pick paths. The validation and barcode
        /// builders make their own MasterPropertiesHelper for each row instead.
        /// </summary>
        private MasterPropertiesHelper _mph;
        /// <summary>
        /// Used to classify a product's barcode type from its IsSerialNoProduct value: all barcode
        /// types, serial/manual types, or batch types.
        /// </summary>
        public BarcodesValidationHelper bvh;
        public CommonHelper cmh;
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        /// <summary>
        /// Master-data lookups used for the combo lists and for turning saved ids back into
        /// CommonMstData objects.
        /// </summary>
        public TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// Starts empty here. HeaderFillingValues picks the saved barcode policy from it by id.
        /// </summary>
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        /// <summary>
        /// AccountList, ContraAccountList and SupplierAccountList are the lists that saved account
        /// ids are checked against through ValidateWithGivenIdAndList when a voucher is reloaded.
        /// </summary>
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> SupplierAccountList = new List<CommonMstData>();
        public List<CommonMstData> PDProductList = new List<CommonMstData>();
        /// <summary>
        /// Highest row number already saved. Only read here, as the base from which new rows are
        /// numbered in edit mode with RMA on.
        /// </summary>
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        /// <summary>
        /// Racks come from a different master type than StorageBinList. A saved RackId is resolved
        /// against this list in BodyFillingValues.
        /// </summary>
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();

        /// <summary>
        /// Builds the header before the first grid row. It starts the grid with its one blank row
        /// and ties the summary object to its collection, then loads the combo lists.
        /// </summary>
        public OpeningStockAdvanceViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            cmh = new CommonHelper();
            _headerData = new OpeningStockAdvanceHeaderData(this);
            _productDetailsData = new OpeningStockAdvanceProductDetailsData();
            _bodyDataSource = new ObservableCollection<OpeningStockAdvanceBodyData>();
            // Sets up the invariant that every other method relies on: the grid always ends with a
            // blank entry row.
            _bodyDataSource.Add(new OpeningStockAdvanceBodyData(this));
            _documentAttachmentsData = new DocumentAttachment();

            _summaryData = new OpeningStockAdvanceSummaryData();
            _summaryDataSource = new ObservableCollection<OpeningStockAdvanceSummaryData>();
            // The same object is added rather than a copy, so UpdateFooterData only has to update
            // _summaryData.
            _summaryDataSource.Add(_summaryData);
            AssignDataToComboBoxItemsSourceList();
        }
        /// <summary>
        /// Each list is fetched from master data by type id through lh. Brand, category and
        /// sub-category come from the area, beat and route master types, which matches the
        /// AreaId/BeatId/RouteId columns where rows save them.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            CurrencyList = lh.GetCommonMstDataList(MstTypeId._1187_curr);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId._1188_exrattyp);
            LocationList = lh.GetCommonMstDataList(MstTypeId._1102_MST_LOC);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId._1105_MST_VCHTYP);
            PriceListList = lh.GetCommonMstDataList(MstTypeId._1104_MST_PRCLST);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId._1106_MST_EXEC);
            UnitList = lh.GetCommonMstDataList(MstTypeId._1120_MST_UNIT);
            SizeList = lh.GetCommonMstDataList(MstTypeId._1136_size);
            ColorList = lh.GetCommonMstDataList(MstTypeId._1133_color);
            // The product list is reset to empty here, not loaded from master data.
            ProductList = new List<CommonMstData>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId._1147_bin);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId._1113_MST_PROCEN);
            // BrandList, CategoryList and SubCategoryList are filled from the master types named
            // after area, beat and route; the ids are sent back in the same-named columns.
            BrandList = lh.GetCommonMstDataList(MstTypeId._1121_MST_AREA);
            CategoryList = lh.GetCommonMstDataList(MstTypeId._1123_MST_BEAT);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId._1124_MST_ROUT);
            TypeList = lh.GetCommonMstDataList(MstTypeId._1125_type);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId._1126_sub);
            StyleList = lh.GetCommonMstDataList(MstTypeId._1127_style);
            VariantList = lh.GetCommonMstDataList(MstTypeId._1130_variant);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId._1141_bin);
        }
        #region Validations
        /// <summary>
        /// The header needs a date plus a branch, location and bin with ids above zero before a
        /// save.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // The null checks come before each Id read, so a missing branch, location or bin
            // returns false instead of throwing. Account, contra account, voucher type, currency
            // and the other header values are not checked here, even though GetHeaderDataXElement
            // reads their ids. For example, a header with a date, branch and location but bin id 0
            // fails.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Branch.Id > 0 && _headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Every row but the last must have a product and a positive quantity, and the last row
        /// must stay blank; returns false on the first bad row.
        /// </summary>
        public bool DoBodyTransactionValidationForOpeningStock()
        {
            // Starts false, so a grid where no row sets it (for example a single blank row) is
            // rejected.
            bool validate = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                // count is the 1-based position of the current row. Comparing it to Count tells
                // the entry rows apart from the trailing blank one.
                foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
                {
                    count++;
                    // Rows before the last are real entries and must be filled in.
                    if (count < _bodyDataSource.Count)
                    {
                        // Entry rows are expected to hold a Product object; a product id of 0 or a
                        // qty of 0 or less rejects the whole grid at once.
                        if (data.Product.Id > 0 && data.Qty > 0)
                        {
                            // Fetches the product's base-unit data to learn which barcode type it
                            // uses.
                            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                            // With RMA on, serial or manual barcode products marked unique need
                            // one scanned barcode per unit, e.g. Qty 3 needs 3 entries; other
                            // barcode products need exactly one entry.
                            if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                            {
                                if (bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && data.IsUnique.Equals(1))
                                {
                                    // For a unique serial product the number of scanned barcodes
                                    // must equal the qty exactly. For example, Qty 2 with 3 scans
                                    // fails.
                                    if (data.Qty == data.RMADataSource.Count)
                                    {
                                        validate = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Non-unique barcode products carry one barcode for the whole
                                    // row qty, so zero or several entries fail.
                                    if (data.RMADataSource.Count == 1)
                                    {
                                        validate = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            // A row that got past the barcode checks counts as valid.
                            validate = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && count == _bodyDataSource.Count)
                    {
                        // The last row fails if it has any product with an id above 0, or any
                        // positive qty, because the save builders would silently drop it.
                        if (!(data.Product == null || data.Product.Id <= 0) || data.Qty > 0)
                        {
                            return false;
                        }
                        else
                        {
                            validate = true;
                        }
                    }
                }
            }
            // An empty grid, or one holding only the blank row, returns false.
            return validate;
        }
        #endregion

        #region DataPreparation Whenever used in SaveStockVouchers
        /// <summary>
        /// Builds the header block for the save; several shared columns carry flags from this
        /// screen, e.g. DivisionId holds AMLTSR, ProjectId SMarkUp, MRVNoId FillSR and BEDAccountId
        /// the barcode policy id. HeaderFillingValues reads them back from the same columns.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerXele = new XElement("Header");
            // Columns this screen does not use are written as 0 or empty. DueDate is always today
            // in yyyy-MM-dd. Convert.ToInt32 on the header flags writes 1 or 0. LRDate carries
            // AsAtDate, which HeaderFillingValues reads back from LRDate. Header Account,
            // ContraAccount, VoucherType, Executive, CostCentre, PriceList, Currency,
            // ExchangeRateType and BarcodePolicyData must all be set, since their Id is read
            // directly.
            XElement headerDataXele = new XElement("HeaderData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("Date", this._headerData.DateAsString),
                            new XAttribute("DueDate", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", this._headerData.Branch.Id),
                            new XAttribute("LocationId", this._headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", this._headerData.Account.Id),
                            new XAttribute("ContraAccountId", this._headerData.ContraAccount.Id),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", Convert.ToInt32(this._headerData.AMLTSR)),
                            new XAttribute("ProjectId", Convert.ToInt32(this._headerData.SMarkUp)),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", this._headerData.CostCentre.Id),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", this._headerData.PriceList.Id),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", Convert.ToInt32(_headerData.FillSR)),
                            new XAttribute("RefBillNo", this._headerData.RefBillNo),
                            new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", this._headerData.AsAtDateAsString),
                            new XAttribute("Remarks", this._headerData.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", this._headerData.Broker),
                            new XAttribute("Waybill", this._headerData.Waybill),
                            new XAttribute("Vehicle", this._headerData.Vehicle),
                            new XAttribute("Driver", this._headerData.Driver),
                            new XAttribute("CurrencyId", this._headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                            new XAttribute("BinId", this._headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The returned element wraps one HeaderData child, the shape HeaderFillingValues walks
            // when reloading.
            headerXele.Add(headerDataXele);
            return headerXele;
        }
        /// <summary>
        /// Turns each entry row into a ProductsData element. As a side effect it writes each row's
        /// RNo, which the stock ledger, valuation, edit-mode barcode and margin builders read
        /// afterwards, so it has to be called before them in a save.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement prodXele = new XElement("Products");
            // count counts entry rows only. It is both the loop guard and, outside the edit/RMA
            // case, the new RNo.
            int count = 0;
            // The grid always ends with one blank entry row, so every row-wise builder here stops
            // one short of the last row.
            int maxrNo = _maxRNo;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                // Counting before the check means rows 1..Count-1 are written and the trailing
                // blank row is skipped; with a single blank row nothing is written.
                if (count < _bodyDataSource.Count - 1)
                {
                    // For example, with four rows (three entries and the blank one), count goes 1,
                    // 2, 3 and the fourth row fails the guard.
                    count++;
                    // In edit mode with RMA on, saved rows keep their RNo so their barcodes stay
                    // linked; only new rows (RNo 0) get numbers after _maxRNo, e.g. _maxRNo 7
                    // gives new rows 8, 9.
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        if (data.RNo == 0)
                        {
                            // maxrNo is a local copy, so _maxRNo itself is not raised. Calling
                            // this twice gives the same numbers to rows still at RNo 0, but rows
                            // numbered by the first call keep their RNo on the second.
                            maxrNo = maxrNo + 1;
                            data.RNo = maxrNo;
                        }
                    }
                    else
                    {
                        // Outside that case rows are renumbered 1..n in grid order, and the new
                        // RNo is written back to the row so the ledger, valuation and margin
                        // builders reuse it.
                        data.RNo = count;
                    }
                    // Shared product columns carry other values here: ProfitCentreId holds
                    // ManualBarcode, CostCentreId IsUnique, AreaId/BeatId/RouteId
                    // Brand/Category/SubCategory, Narration2 PartNo2 and Narration3 ConsignmentNo.
                    // BodyFillingValues reads them back the same way.
                    XElement productsDataXele = new XElement("ProductsData",
                        new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", data.RNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", data.Product.Id),
                            new XAttribute("ContraAccountId", data.Supplier.Id),
                            new XAttribute("UnitId", data.Unit.Id),
                            new XAttribute("Qty", data.Qty),
                            new XAttribute("CF", data.CF),
                            new XAttribute("FreeUnitId", 0),
                            new XAttribute("FreeQty", 0),
                            new XAttribute("FreeCF", 0),
                            new XAttribute("MRP", data.MRP),
                            new XAttribute("MRPAmount", data.MRPAmount),
                            new XAttribute("Rate", data.Rate),
                            new XAttribute("Gross", data.Gross),
                            new XAttribute("DiscRate", 0.000),
                            new XAttribute("Disc", 0.000),
                            new XAttribute("AddlDiscRate", 0.000),
                            new XAttribute("AddlDisc", 0.000),
                            new XAttribute("GrossMinusDisc", 0.000),
                            new XAttribute("AssVal", 0.000),
                            new XAttribute("ServiceTaxRate", 0.000),
                            new XAttribute("ServiceTax", 0.000),
                            new XAttribute("BEDRate", 0.000),
                            new XAttribute("BED", 0.000),
                            new XAttribute("EdCessRate", 0.000),
                            new XAttribute("EdCess", 0.000),
                            new XAttribute("SHEdCessRate", 0.000),
                            new XAttribute("SHEdCess", 0.000),
                            new XAttribute("CSTRate", 0.000),
                            new XAttribute("CST", 0.000),
                            new XAttribute("VATRate", 0.000),
                            new XAttribute("VAT", 0.000),
                            new XAttribute("Net", data.Gross),
                            new XAttribute("ExecutiveId", data.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", data.ManualBarcode),
                            new XAttribute("CostCentreId", data.IsUnique),
                            new XAttribute("BinId", data.StorageBin.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AreaId", data.Brand.Id),
                            new XAttribute("BeatId", data.Category.Id),
                            new XAttribute("RouteId", data.SubCategory.Id),
                            new XAttribute("LocationId", 0),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("LineInfo", data.LineInfo),
                            new XAttribute("SizeId", data.Size.Id),
                            new XAttribute("ColorId", data.Color.Id),
                            new XAttribute("DueDate", System.DateTime.Now),
                            new XAttribute("Narration1", data.Narration1),
                            new XAttribute("Narration2", data.PartNo2),
                            new XAttribute("Narration3", data.ConsignmentNo),
                            new XAttribute("Narration4", data.Narration4),
                            new XAttribute("Narration5", data.Narration5),
                            new XAttribute("Date1", data.ExpiryDateAsString),
                            new XAttribute("Date2", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                            new XAttribute("Date3", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                            new XAttribute("CustomsDutyRate", decimal.Zero),
                            new XAttribute("CustomsDuty", decimal.Zero),
                            new XAttribute("AddlDutyRate", decimal.Zero),
                            new XAttribute("AddlDuty", decimal.Zero),
                            new XAttribute("TypeId", data.Type.Id),
                            new XAttribute("SubTypeId", data.SubType.Id),
                            new XAttribute("StyleId", data.Style.Id),
                            new XAttribute("VariantId", data.Variant.Id),
                            new XAttribute("MarginRate", data.MarginPercentage),
                            new XAttribute("SDiscRate", data.SaleDiscPercentage),
                            new XAttribute("RackId", data.Rack.Id),
                            new XAttribute("StyleNo", data.StyleNo),
                            new XAttribute("UPLUG", 0)
                        );
                    // Elements are added in grid order, so the XML order matches the RNo order
                    // except where edit mode kept older numbers.
                    prodXele.Add(productsDataXele);
                }
            }
            return prodXele;
        }
        /// <summary>
        /// Builds one stock-in entry per entry row: quantity in base units, value at Gross, with
        /// output qty and value at zero. The date is the header AsAtDate and the bin is the header
        /// bin, not the row bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOS(bool editMode)
        {
            XElement slXele = new XElement("StockLedger");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    // The same count guard as the products builder, so both blocks cover exactly
                    // the same rows.
                    count++;
                    // Uses the RNo set by GetProductsDataXElementRowWise, so that method has to
                    // run first or the ledger rows will not match the product rows.
                    XElement stockLedgerDataXele = GetStockLedgerDataXelement(
                        this._menuItemId,
                        this._transId,
                        data.RNo,
                        this._headerData.AsAtDateAsString,
                        this._headerData.Branch.Id,
                        this._headerData.Location.Id,
                        data.Product.Id,
                        data.QtyInBase,
                        data.Gross,
                        Convert.ToDecimal(0.000),
                        Convert.ToDecimal(0.000),
                        data.Size.Id,
                        data.Color.Id,
                        this._headerData.StorageBin.Id,
                        0,
                        string.Empty,
                        0);
                    // A non-inventory product adds an empty NonInventoryData element at its
                    // position instead of a ledger row.
                    slXele.Add(stockLedgerDataXele);
                }
            }
            return slXele;
        }
        /// <summary>
        /// The batchId parameter is accepted, but the BatchId attribute is filled from the header
        /// cost centre.
        /// </summary>
        public XElement GetStockLedgerDataXelement(int menuItemId, long transId, int rno, string dateAsString, long branchId, long locationId,
                long productId, decimal inputQty, decimal inputValue, decimal outputQty, decimal outputValue, long sizeId, long colorId, long bindId, long batchId, string serialNo, int TabId)
        {


            // Only inventory products get a stock ledger entry; a non-inventory product gets an
            // empty NonInventoryData element as a placeholder.
            int isNonInv = new ListHelper().CheckProductIsInventoryOrNonInventory(productId);
            // 0 from CheckProductIsInventoryOrNonInventory is treated as an inventory product. Any
            // other value produces the placeholder.
            if (isNonInv == 0)
            {
                // BatchId is taken from the header cost centre, not from the batchId argument.
                XElement stockLedgerDataXele = new XElement("StockLedgerData",
                    new XAttribute("MenuItemId", menuItemId),
                    new XAttribute("TransId", transId),
                    new XAttribute("RNo", rno),
                    new XAttribute("Date", dateAsString),
                    new XAttribute("BranchId", branchId),
                    new XAttribute("LocationId", locationId),
                    new XAttribute("ProductId", productId),
                    new XAttribute("InputQty", inputQty),
                    new XAttribute("InputValue", inputValue),
                    new XAttribute("OutputQty", outputQty),
                    new XAttribute("OutputValue", outputValue),
                    new XAttribute("SizeId", sizeId),
                    new XAttribute("ColorId", colorId),
                    new XAttribute("BinId", bindId),
                    new XAttribute("BatchId", this._headerData.CostCentre.Id),
                    new XAttribute("SerialNo", serialNo),
                    new XAttribute("TabId", TabId)
                    );
                return stockLedgerDataXele;
            }
            else
            {
                // The placeholder has no attributes, so it carries neither RNo nor product.
                return new XElement("NonInventoryData");
            }
        }
        /// <summary>
        /// Builds one valuation entry per entry row through VoucherDataHelper. It takes the
        /// quantity in base units and the value at Gross, with currency id and exchange rate from
        /// the header. The RNo must already be set by the products builder.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForOS()
        {
            XElement svXele = new XElement("StockValuation");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // The value in currency is Gross times the header exchange rate, e.g. 200 at
                    // rate 3.5 gives 700.
                    XElement stockLedgerDataXele = new VoucherDataHelper().GetStockValuationDataXElement(
                             this._menuItemId,
                             this._transId,
                             data.RNo,
                             this._headerData.AsAtDateAsString,
                             this._headerData.StorageBin.Id,
                             data.Product.Id,
                             data.QtyInBase,
                             data.Gross,
                             data.Gross * this._headerData.ExchangeRate,
                             Convert.ToDecimal(0.000),
                             Convert.ToDecimal(0.000),
                             Convert.ToDecimal(0.000),
                             this._headerData.Currency.Id,
                             this._headerData.ExchangeRate,
                             0);
                    // Added in grid order, like the ledger block, so position and RNo line up with
                    // the products block.
                    svXele.Add(stockLedgerDataXele);
                }
            }
            return svXele;
        }
        /// <summary>
        /// The two header accounts must be set, because their ids are read directly.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement ldXele = new XElement("Ledger");
            // A single ledger line for the whole voucher, posted from the contra account to the
            // account for the footer Gross, so UpdateFooterData must have run first.
            new VoucherDataHelper().AddLedgerDataXElement(ldXele, this._menuItemId, this._transId, 1, this._headerData.AsAtDateAsString, this._headerData.Branch.Id, this._headerData.ContraAccount.Id, this._headerData.Account.Id, this._summaryData.Gross, Convert.ToDecimal(0.000), this._headerData.Remarks, 0, this._summaryData.GrossInCC, Convert.ToDecimal(0.000));
            // The block always holds exactly one entry, numbered 1, whatever the number of rows.
            return ldXele;
        }
        /// <summary>
        /// Builds at most one attachment record carrying three relative paths. The photo columns
        /// are always empty strings.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement docatt = new XElement("VoucherDocuments");
            // The element stays empty when no attachment path is set, so no document row is saved.
            if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Stored paths are relative to the application folder: its length is cut from the
                // front, so each path must start with that folder or Remove throws or cuts the
                // wrong characters.
                string docsPath = AppDomain.CurrentDomain.BaseDirectory;
                // For example, a base folder "C:\App\" (7 characters) and the path
                // "C:\App\Documents\a.pdf" give "Documents\a.pdf".
                // DocumentAttachmentFillingProcess adds the base folder back when loading.
                string docPath1 = string.Empty; if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1)) { docPath1 = _documentAttachmentsData.DocumentPath1.Remove(0, docsPath.Length); }
                string docPath2 = string.Empty; if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2)) { docPath2 = _documentAttachmentsData.DocumentPath2.Remove(0, docsPath.Length); }
                string docPath3 = string.Empty; if (!string.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3)) { docPath3 = _documentAttachmentsData.DocumentPath3.Remove(0, docsPath.Length); }
                XElement docattrecords = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("DocumentPath1", docPath1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", docPath2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", docPath3),
                    new XAttribute("DocumentPhoto3", ""));

                docatt.Add(docattrecords);
            }
            return docatt;
        }
        /// <summary>
        /// Writes one barcode row per scanned serial, numbered across the voucher, and links each
        /// to its grid row by position; rows whose barcode cannot be edited are skipped.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchers()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("AccountingBarcodes");
            int count = 0;
            // Numbered across the whole voucher, not per row. For example, row 1 with two serials
            // gets 1 and 2, and row 2 with one serial gets 3.
            int accountingBarcodeRow = 0;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmd in data.RMADataSource)
                        {
                            // The counter moves even for rows whose barcode cannot be edited, so
                            // skipped serials leave gaps in the numbering.
                            accountingBarcodeRow++;
                            if (data.IsBarcodeEditable)
                            {
                                // Passes the grid position (count) as the row link. In a new save
                                // this equals the RNo that GetProductsDataXElementRowWise gave the
                                // row. The barcode qty comes from GetRMAQty, and SalesRateInCC
                                // fills the sales-rate slot.
                                XElement accXele = vdh.GetAccountingBarcodesXelementData(this._menuItemId, this._transId, accountingBarcodeRow, count, this._headerData.Branch.Id, this._headerData.Location.Id, this._headerData.StorageBin.Id, rmd.SerialNo, data.Product.Id,
                                    data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, decimal.Zero, GetRMAQty(data.IsUnique, data.Qty, data.Product), decimal.Zero, data.Rate, data.ConsignmentNo,
                                    data.PartNo2, data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRateInCC, this._headerData.Currency.Id, this._headerData.ExchangeRate, data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginPercentage, data.SaleDiscPercentage, data.Rack.Id, data.StyleNo, 0, data.SchemeQty, data.SchemeDiscRate);
                                prodXele.Add(accXele);
                            }
                        }

                    }

                }
            }
            return prodXele;
        }

        /// <summary>
        /// In edit mode barcodes link by the row's saved RNo instead of its position and are
        /// written whether or not they can be edited.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForRetailPurhaseVouchersEditMode()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("AccountingBarcodes");
            int count = 0;
            int accountingBarcodeRow = 0;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmd in data.RMADataSource)
                        {
                            accountingBarcodeRow++;
                            // The row link is data.RNo, so GetProductsDataXElementRowWise has to
                            // run first in the edit save. Otherwise rows still carry whatever RNo
                            // they had before.
                            XElement accXele = vdh.GetAccountingBarcodesXelementData(this._menuItemId, this._transId, accountingBarcodeRow, data.RNo, this._headerData.Branch.Id, this._headerData.Location.Id, this._headerData.StorageBin.Id, rmd.SerialNo, data.Product.Id,
                                data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, decimal.Zero, GetRMAQty(data.IsUnique, data.Qty, data.Product), decimal.Zero, data.Rate, data.ConsignmentNo,
                                data.PartNo2, data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRateInCC, this._headerData.Currency.Id, this._headerData.ExchangeRate, data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginPercentage, data.SaleDiscPercentage, data.Rack.Id, data.StyleNo, 0, data.SchemeQty, data.SchemeDiscRate);
                            prodXele.Add(accXele);
                        }

                    }

                }
            }
            return prodXele;
        }
        /// <summary>
        /// Each barcode's attributes are written once; a serial that shows up in several rows keeps
        /// the values from the first row.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElement()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("BarcodeAttributes");
            int count = 0;
            // Seen serials are matched with List.Contains, which compares strings exactly, so
            // serials that differ only in letter case are written twice.
            List<string> barcodes = new List<string>();
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmd in data.RMADataSource)
                        {
                            if (!barcodes.Contains(rmd.SerialNo))
                            {
                                // Supplier, brand, category, ratios, expiry, MRP and the header
                                // currency and rate go with each serial. Data.Supplier must be
                                // set.
                                XElement accXele = vdh.GetBarcodeAttributesXelementData(rmd.SerialNo, data.Supplier.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.ConsignmentNo,
                                    data.PartNo2, data.RatioWithVAT, data.RatioWithoutVAT, this._headerData.Currency.Id, this._headerData.ExchangeRate, data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id);
                                prodXele.Add(accXele);
                                barcodes.Add(rmd.SerialNo);
                            }
                        }
                    }
                }
            }
            return prodXele;
        }
        /// <summary>
        /// Writes one margin entry per entry row, keyed by the RNo already set by the products
        /// builder. On reload, BodyFillingMarginDetailsValues matches these entries back to rows by
        /// that RNo.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsOfRetailPurhaseVouchers()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("ProductsMarginDetails");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Passes PRate, SalesRate, SalesRateInCC and the two ratios, with zeros in the
                    // remaining numeric slots.
                    XElement accXele = vdh.GetProductMarginsXelementData(this._menuItemId, this._transId, data.RNo, string.Empty, 0, 0, data.PRate, data.SalesRate, 0, data.SalesRateInCC, data.RatioWithVAT, data.RatioWithoutVAT, Convert.ToDecimal(0.000), Convert.ToDecimal(0.000));
                    prodXele.Add(accXele);
                }
            }
            return prodXele;
        }
        /// <summary>
        /// For a unique product the barcode qty is 1 per serial, unless it is a batch barcode type,
        /// which takes the whole row qty; non-unique rows always take the row qty.
        /// </summary>
        public decimal GetRMAQty(int isUnique, decimal qty, CommonMstData product)
        {
            if (isUnique.Equals(1))
            {
                MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((product.Id));
                // Batch barcodes carry a quantity, so even a unique batch row passes the row qty.
                if (bvh.ValidationForBatchBarcodeTypes(mstBaseUnitData.IsSerialNoProduct)) return qty;
                else return decimal.One;
            }
            else
            {
                return qty;
            }
        }
        #endregion

        #region FillingSectionInSaveMethod
        /// <summary>
        /// Edit and copy loads both come in here. editMode decides whether the saved TransId and
        /// date are kept.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }
        /// <summary>
        /// Expects an outer element holding transactions, each with Header, Products,
        /// ProductsMarginDetails and VoucherDocuments children. The header is reloaded only when
        /// requiredClear is set.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Each child of the outer element is one transaction. With requiredClear set, every
            // Products section clears the grid, so only the last transaction's rows remain.
            // Without it, rows from each transaction are appended to the current grid.
            foreach (XElement transactionXEle in editedDataXEle.Elements())
            {
                foreach (XElement headerXEle in transactionXEle.Elements())
                {
                    if (headerXEle.Name.ToString() == "Header")
                    {
                        // Without requiredClear the current header is left untouched, and loaded
                        // rows take their balances from it.
                        if (requiredClear)
                        {
                            HeaderFillingValues(headerXEle, editMode);
                        }
                    }
                    else if (headerXEle.Name.ToString() == "Products")
                    {
                        // Needs the grid to hold at least its blank row when requiredClear is
                        // false, since that row is removed before loading.
                        BodyFillingValues(headerXEle, requiredClear);
                        // Totals are worked out again after rows are loaded and again after
                        // margins are applied, since margins can change the summed ratios.
                        UpdateFooterData();
                    }
                    else if (headerXEle.Name.ToString() == "ProductsMarginDetails")
                    {
                        // Has to come after Products, because margin rows are matched to grid rows
                        // by RNo.
                        BodyFillingMarginDetailsValues(headerXEle);
                        UpdateFooterData();
                    }
                    else if (headerXEle.Name.ToString() == "VoucherDocuments")
                    {
                        // Old paths are cleared first, so attachments from an earlier voucher
                        // cannot remain alongside the loaded ones.
                        DocumentAttachmentClearProcess();
                        DocumentAttachmentFillingProcess(headerXEle);
                    }
                }
            }

        }
        /// <summary>
        /// Keeps two forms of each path: DocPath has a leading "Documents\" (10 characters) removed
        /// for display, and DocumentPath is the full path under the application folder.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            // Expects VoucherDocumentsData children carrying all three DocumentPath attributes. A
            // missing attribute throws when its Value is read.
            foreach (XElement docAttEle in XEle.Elements())
            {
                #region Creating Local Directory For Images
                // The base folder is created if it is missing, so the full paths built below point
                // into an existing folder.
                string docsPath = AppDomain.CurrentDomain.BaseDirectory;
                DirectoryInfo directory = new DirectoryInfo(docsPath);
                if (!directory.Exists) directory.Create();
                #endregion
                if (!string.IsNullOrEmpty(docAttEle.Attribute("DocumentPath1").Value))
                {
                    _documentAttachmentsData.DocPath1 = docAttEle.Attribute("DocumentPath1").Value;
                    // The test looks anywhere in the path, but the cut always takes the first 10
                    // characters. For example, "Documents\a.pdf" shows as "a.pdf", while
                    // DocumentPath1 becomes the base folder plus "Documents\a.pdf".
                    if (_documentAttachmentsData.DocPath1.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath1 = _documentAttachmentsData.DocPath1.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath1 = docsPath + docAttEle.Attribute("DocumentPath1").Value;
                }
                if (!string.IsNullOrEmpty(docAttEle.Attribute("DocumentPath2").Value))
                {
                    _documentAttachmentsData.DocPath2 = docAttEle.Attribute("DocumentPath2").Value;
                    if (_documentAttachmentsData.DocPath2.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath2 = _documentAttachmentsData.DocPath2.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath2 = docsPath + docAttEle.Attribute("DocumentPath2").Value;
                }
                if (!string.IsNullOrEmpty(docAttEle.Attribute("DocumentPath3").Value))
                {
                    _documentAttachmentsData.DocPath3 = docAttEle.Attribute("DocumentPath3").Value;
                    if (_documentAttachmentsData.DocPath3.Contains(@"Documents\"))
                        _documentAttachmentsData.DocPath3 = _documentAttachmentsData.DocPath3.Remove(0, 10);
                    _documentAttachmentsData.DocumentPath3 = docsPath + docAttEle.Attribute("DocumentPath3").Value;
                }

            }
        }
        /// <summary>
        /// In edit mode the saved TransId and date are kept so the save updates the same voucher;
        /// otherwise it starts as a new voucher dated now.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Reads each HeaderData element. TransId, Date, BranchId, LocationId, CurrencyId,
            // ExchangeRateTypeId, ExchangeRate, AccountId, ContraAccountId, PriceListId,
            // VoucherTypeId, ExecutiveId, RefBillNo, RefBillDate and Remarks are required. The
            // other attributes are read only when present.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    // TransId 0 makes the next save create a new voucher, while the rest of the
                    // header is copied from the saved one.
                    _transId = 0;
                    _headerData.Date = System.DateTime.Now;
                }
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                // Branch, account and contra account are matched against the lists on the screen
                // through ValidateWithGivenIdAndList.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                // Location, currency, rate type, price list, voucher type, executive and cost
                // centre are looked up directly, without checking them against a combo list.
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);



                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(headerDataXEle.Attribute("ExchangeRateTypeId").Value);
                _headerData.ExchangeRate = Convert.ToDecimal(headerDataXEle.Attribute("ExchangeRate").Value);
                // EditBinId records the bin the voucher was saved under, separately from any bin
                // chosen later on screen.
                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }
                CommonMstData account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                _headerData.Account = lh.ValidateWithGivenIdAndList(account, AccountList);
                CommonMstData contraaccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraaccount, ContraAccountList);

                _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);

                _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);

                if (headerDataXEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(headerDataXEle.Attribute("CostCentreId").Value);

                // BEDAccountId is the shared column where GetHeaderDataXElement stores the barcode
                // policy id.
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // A barcode policy is restored only if its id is in BarCodePolicyList;
                    // otherwise the current policy stays.
                    List<BarcodePolicyMstData> bms = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    if (bms != null && bms.Count > 0)
                    {
                        _headerData.BarcodePolicyData = bms[0];
                    }
                }
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                // RefBillDate is parsed with Convert.ToDateTime, so a missing or unparsable value
                // throws and stops the load.
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                if (headerDataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = headerDataXEle.Attribute("Broker").Value;
                }
                if (headerDataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = headerDataXEle.Attribute("Waybill").Value;
                }
                if (headerDataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = headerDataXEle.Attribute("Vehicle").Value;
                }
                if (headerDataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = headerDataXEle.Attribute("Driver").Value;
                }
                // LRDate is where GetHeaderDataXElement stores AsAtDate, the date that the ledger,
                // valuation and stock ledger blocks use.
                if (headerDataXEle.Attribute("LRDate") != null)
                {
                    _headerData.AsAtDate = Convert.ToDateTime(headerDataXEle.Attribute("LRDate").Value);
                }
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                if (headerDataXEle.Attribute("DivisionId") != null)
                {
                    // The flags are stored as integers: "1" gives true, "0" gives false, and any
                    // other nonzero integer also gives true.
                    _headerData.AMLTSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("DivisionId").Value));
                }
                if (headerDataXEle.Attribute("ProjectId") != null)
                {
                    _headerData.SMarkUp = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("ProjectId").Value));
                }
                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.FillSR = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("MRVNoId").Value));
                }
            }
        }
        /// <summary>
        /// Clearing replaces the whole grid; otherwise only the trailing blank row is removed and
        /// the loaded rows are added after the existing ones. A fresh blank row is added at the end
        /// either way.
        /// </summary>
        private void BodyFillingValues(XElement productsXEle, bool clearingRequired)
        {
            // The non-clearing branch calls RemoveAt on the last index, so it needs the grid to
            // hold at least its blank row.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            List<int> brcdExist = new List<int>();

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                // Only ProductsData children become rows; anything else in the section is ignored.
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {

                    OpeningStockAdvanceBodyData data = new OpeningStockAdvanceBodyData(this);
                    // The fill flags stay off while fields are set so property handlers do not
                    // look up MRP or scheme values; they are turned back on once loading is done.
                    data.IsMRPFill = false;
                    data.IsSchemeQtyFill = false;
                    // The saved RNo is kept on the row so that margin details, and edit-mode
                    // barcode links, can find it.
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    // Rows save their supplier in ContraAccountId, and it is accepted only if it
                    // is in SupplierAccountList.
                    if (productsDataXEle.Attribute("ContraAccountId") != null)
                    {
                        CommonMstData contraaccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                        data.Supplier = lh.ValidateWithGivenIdAndList(contraaccount, SupplierAccountList);
                    }
                    data.Description = data.Product.Description;
                    // The balance is worked out from the header branch, location and bin as they
                    // stand, so with requiredClear set the Header section must come before
                    // Products.
                    data.Balance = data.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    data.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;
                    data.PartNo2 = productsDataXEle.Attribute("Narration2").Value;
                    // Brand, category and sub-category come back from the AreaId, BeatId and
                    // RouteId columns, mirroring the products builder.
                    data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("AreaId").Value);
                    data.Category = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("BeatId").Value);
                    data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("RouteId").Value);
                    data.Color = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("ColorId").Value);
                    data.Size = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("SizeId").Value);
                    data.Unit = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("UnitId").Value);
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);
                    if (productsDataXEle.Attribute("Date1") != null) data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);

                    // Child elements are barcode rows; currency, purchase rate, sales rate and
                    // scheme values are read only from the first one.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("CurrencyId") != null)
                        data.CurrencyId = Convert.ToInt64(productsDataXEle.Elements().ToList()[0].Attribute("CurrencyId").Value);
                    data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    // For example, Qty 2 at CF 12 gives 24 base units. This is the quantity the
                    // stock ledger and valuation blocks send.
                    data.QtyInBase = data.Qty * data.CF;
                    // PreviousQty is the total saved qty for the same product, colour and size
                    // across all rows of the voucher, not only this row.
                    data.PreviousQty = productsXEle.Elements().Where(x => (x.Attribute("ProductId").Value.Equals(data.Product.Id.ToString()) && x.Attribute("ColorId").Value.Equals(data.Color.Id.ToString())) && (x.Attribute("SizeId").Value.Equals(data.Size.Id.ToString()))).Sum(x => Convert.ToDecimal(x.Attribute("Qty").Value));


                    // The margin, transaction-level attribute, barcode-flag, rack and style fields
                    // are read only with RMA enabled, so without it they keep the new row's
                    // defaults.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (LoginUserOptions.AdditionalMarginCalculationPerSalesRate && !LoginUserOptions.EnableRatioWiseCalculations)
                        {
                            if (!LoginUserOptions.EnableGarments && !LoginUserOptions.EnableFootwear)
                            {
                                if (productsDataXEle.Attribute("MarginRate") != null)
                                    data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                            }

                        }
                        if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                        {
                            if (productsDataXEle.Attribute("TypeId") != null)
                                data.Type = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("TypeId").Value);
                            if (productsDataXEle.Attribute("SubTypeId") != null)
                                data.SubType = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("SubTypeId").Value);
                            if (productsDataXEle.Attribute("StyleId") != null)
                                data.Style = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("StyleId").Value);
                            if (productsDataXEle.Attribute("VariantId") != null)
                                data.Variant = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("VariantId").Value);
                        }
                        // A saved margin rate is reloaded whenever the header mark-up flag is on,
                        // even if the earlier option block skipped it.
                        if (productsDataXEle.Attribute("MarginRate") != null && _headerData.SMarkUp)
                            data.MarginPercentage = Convert.ToDecimal(productsDataXEle.Attribute("MarginRate").Value);
                        if (productsDataXEle.Attribute("SDiscRate") != null)
                            data.SaleDiscPercentage = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);
                        // ManualBarcode and IsUnique come from the ProfitCentreId and CostCentreId
                        // columns where they were saved. With RMA on, both attributes are
                        // required.
                        data.ManualBarcode = Convert.ToInt32(productsDataXEle.Attribute("ProfitCentreId").Value);
                        data.IsUnique = Convert.ToInt32(productsDataXEle.Attribute("CostCentreId").Value);
                        // The rack is resolved against RacksLIst rather than looked up directly.
                        if (productsDataXEle.Attribute("RackId") != null)
                            data.Rack = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RackId").Value, RacksLIst);
                        if (productsDataXEle.Attribute("StyleNo") != null)
                            data.StyleNo = productsDataXEle.Attribute("StyleNo").Value;
                    }

                    data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    if (productsDataXEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    }
                    // The purchase rate, sales rate and scheme values come only from the first
                    // barcode child. Rows with no children keep their defaults.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("PRate") != null)
                        data.PRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("PRate").Value);
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SalesRate") != null)
                        data.SalesRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SalesRate").Value);
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SchemeQty") != null)
                        data.SchemeQty = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SchemeQty").Value);
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SchemeDiscRate") != null)
                        data.SchemeDiscRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SchemeDiscRate").Value);
                    data.Gross = Convert.ToDecimal(productsDataXEle.Attribute("Gross").Value);
                    // Worked out again rather than stored. For example, Gross 150 at exchange rate
                    // 2 gives 300, using the header rate as it stands at load time.
                    data.GrossInCC = data.Gross * _headerData.ExchangeRate;
                    data.Executive = lh.GetMstNamefromDBifnotexistinLogsession(productsDataXEle.Attribute("ExecutiveId").Value);
                    // LineInfo holds the row's barcode text. AddRMADatatoDataGridPV matches new
                    // scans against it.
                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;
                    if (productsDataXEle.Attribute("Narration1") != null)
                        data.Narration1 = productsDataXEle.Attribute("Narration1").Value;
                    if (productsDataXEle.Attribute("Narration4") != null)
                        data.Narration4 = productsDataXEle.Attribute("Narration4").Value;
                    if (productsDataXEle.Attribute("Narration5") != null)
                        data.Narration5 = productsDataXEle.Attribute("Narration5").Value;
                    if (productsDataXEle.Attribute("Date1") != null)
                    {
                        // ExpiryDate is set a second time here, together with its dd/MM/yyyy
                        // display string.
                        data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);
                        data.ExpiryDateString = data.ExpiryDateAsddMMyyyy;
                    }

                    // Each child becomes one RMAData entry. Its Barcode attribute is the serial,
                    // and AvailableQty is copied when present.
                    if (LoginUserOptions.EnableRMA)
                    {
                        if (productsDataXEle.HasElements)
                        {
                            foreach (XElement value in productsDataXEle.Elements())
                            {
                                // brcdExist gathers barcode RNos but nothing reads it afterwards.
                                brcdExist.Add(Convert.ToInt32(value.Attribute("RNo").Value));

                                RMAData card = new RMAData();
                                card.SerialNo = value.Attribute("Barcode").Value;
                                if (value.Attribute("AvailableQty") != null)
                                    card.ValidAvailableQty = Convert.ToDecimal(value.Attribute("AvailableQty").Value);
                                ExistedRMAsData existedRMAsData = new ExistedRMAsData();
                                existedRMAsData.ProductId = data.Product.Id;
                                existedRMAsData.Barcode = card.SerialNo;
                                // existedRMAsData is filled in but never stored.
                                if (data.IsUnique == 1) existedRMAsData.Qty = decimal.One; else existedRMAsData.Qty = data.Qty;
                                data.RMADataSource.Add(card);
                            }
                        }
                    }
                    if (productsDataXEle.Attribute("AvailableQty") != null)
                    {
                        // The saved available qty is divided by CF to get units, e.g. 24 at CF 12
                        // gives 2; a CF of zero leaves it unset.
                        if (data.CF > 0) data.ValidAvailableQty = Convert.ToDecimal(productsDataXEle.Attribute("AvailableQty").Value) / data.CF;
                    }
                    // PendingRaisedQty starts equal to the loaded qty.
                    data.PendingRaisedQty = data.Qty;
                    // The flags are turned back on only after every field is set.
                    data.IsMRPFill = true;
                    data.IsSchemeQtyFill = true;
                    _bodyDataSource.Add(data);
                }
            }
            // Puts the blank entry row back at the end after loading.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        /// <summary>
        /// Applies saved margin values to rows already in the grid. It must run after the Products
        /// section so that RNo values exist.
        /// </summary>
        private void BodyFillingMarginDetailsValues(XElement productsXEle)
        {
            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsMarginDetailsData")
                {
                    if (_bodyDataSource.Count > 0)
                    {
                        // Only the last grid row with the same RNo, the most recently loaded one,
                        // gets the margin values.
                        List<OpeningStockAdvanceBodyData> bodyData = _bodyDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))).Reverse().ToList();
                        if (bodyData.Count > 0)
                        {
                            // The margin entry's Rate attribute is applied to PRate, Add to
                            // RatioWithVAT and Less to RatioWithoutVAT.
                            if (productsDataXEle.Attribute("Rate") != null)
                                bodyData[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            if (productsDataXEle.Attribute("Add") != null)
                                bodyData[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            if (productsDataXEle.Attribute("Less") != null)
                                bodyData[0].RatioWithoutVAT = Convert.ToDecimal(productsDataXEle.Attribute("Less").Value);
                            if (productsDataXEle.Attribute("SalesRate") != null)
                            {
                                bodyData[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                            }
                            // MarginAmt is applied to SalesRateInCC only when transaction-level
                            // product attributes are enabled.
                            if (LoginUserOptions.EnableTransactionLevelProductAttributes)
                            {
                                if (productsDataXEle.Attribute("MarginAmt") != null)
                                {
                                    bodyData[0].SalesRateInCC = Convert.ToDecimal(productsDataXEle.Attribute("MarginAmt").Value);
                                }
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// The new blank row points at the header's Executive object itself, not a copy, so it
        /// takes whatever executive the header holds at that moment.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            OpeningStockAdvanceBodyData data = new OpeningStockAdvanceBodyData(this);
            PrivoLia.CommonMstData executive = _headerData.Executive;
            data.Executive = executive;
            _bodyDataSource.Add(data);
        }
        /// <summary>
        /// Like AddNewRowToTheDataGridWithHeaderMstValues, but it also sets Executive.Name on the
        /// header's own executive object, which is the same instance the row uses.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            OpeningStockAdvanceBodyData data = new OpeningStockAdvanceBodyData(this);
            PrivoLia.CommonMstData executive = _headerData.Executive;
            data.Executive = executive;
            data.Executive.Name = executive.Name;
            _bodyDataSource.Add(data);
        }
        /// <summary>
        /// Sums every row, including the blank entry row, which adds only its default values.
        /// </summary>
        public void UpdateFooterData()
        {
            // For example, rows with Gross 100 and 250 plus the blank row at 0 give Gross 350.
            // GrossInCC and the two ratio totals are summed the same way.
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _summaryData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.RatioWithVAT = _bodyDataSource.Sum(x => x.RatioWithVAT);
            _summaryData.RatioWithoutVAT = _bodyDataSource.Sum(x => x.RatioWithoutVAT);
        }
        #endregion

        #region Clear All Body Data For New Ref BIll No
        /// <summary>
        /// Empties the grid and adds one blank row back, so the invariant holds for the next entry.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
        #endregion
        /// <summary>
        /// Resets all twelve path fields (document, destination, image and display forms) to empty
        /// strings.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            _documentAttachmentsData.DocumentPath1 = string.Empty;
            _documentAttachmentsData.DocumentPath2 = string.Empty;
            _documentAttachmentsData.DocumentPath3 = string.Empty;
            _documentAttachmentsData.DestinationPath1 = string.Empty;
            _documentAttachmentsData.DestinationPath2 = string.Empty;
            _documentAttachmentsData.DestinationPath3 = string.Empty;
            _documentAttachmentsData.ImagePath1 = string.Empty;
            _documentAttachmentsData.ImagePath2 = string.Empty;
            _documentAttachmentsData.ImagePath3 = string.Empty;

            _documentAttachmentsData.DocPath1 = string.Empty;
            _documentAttachmentsData.DocPath2 = string.Empty;
            _documentAttachmentsData.DocPath3 = string.Empty;
        }
        /// <summary>
        /// Clears the free-text header fields, attachments and voucher numbering. Branch, location,
        /// bin, dates and the grid are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            DocumentAttachmentClearProcess();
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        #region DataPreparation Whenever used in Importing Vouchers

        /// <summary>
        /// The import header takes date, account, voucher type, executive and text fields from the
        /// given row and the rest from the screen header.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(OpeningStockAdvanceBodyData data)
        {
            XElement headerXele = new XElement("Header");
            XElement headerDataXele = new XElement("HeaderData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("Date", data.DateAsString),
                            new XAttribute("DueDate", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", this._headerData.Branch.Id),
                            new XAttribute("LocationId", this._headerData.Location.Id),
                            new XAttribute("WarehouseId", 0),
                            new XAttribute("AccountId", data.Account.Id),
                            new XAttribute("ContraAccountId", this._headerData.ContraAccount.Id),
                            new XAttribute("VATAccountId", 0),
                            new XAttribute("RoundoffAccountId", 0),
                            new XAttribute("VoucherTypeId", data.VoucherType.Id),
                            new XAttribute("ExecutiveId", data.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", Convert.ToInt32(this._headerData.AMLTSR)),
                            new XAttribute("ProjectId", Convert.ToInt32(this._headerData.SMarkUp)),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", 0),
                            new XAttribute("TaxTypeId", 0),
                            new XAttribute("PriceListId", this._headerData.PriceList.Id),
                            new XAttribute("AgentId", 0),
                            new XAttribute("TransporterId", 0),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", 0),
                            new XAttribute("RefBillNo", data.RefBillNo),
                            new XAttribute("RefBillDate", data.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", this._headerData.AsAtDateAsString),
                            new XAttribute("Remarks", data.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", 0),
                            new XAttribute("ServiceTaxAccountId", 0),
                            new XAttribute("BEDAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId", 0),
                            new XAttribute("Broker", data.Broker),
                            new XAttribute("Waybill", data.Waybill),
                            new XAttribute("Vehicle", data.Vehicle),
                            new XAttribute("Driver", data.Driver),
                            new XAttribute("CurrencyId", this._headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", this._headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", this._headerData.ExchangeRate),
                            new XAttribute("BinId", this._headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerXele.Add(headerDataXele);
            return headerXele;
        }
        /// <summary>
        /// Import lists have no blank trailing row, so every row is written and numbered 1..n, with
        /// the number written back to the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<OpeningStockAdvanceBodyData> filterList)
        {
            XElement prodXele = new XElement("Products");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                count++;
                // The number is written back so that a later call to the import margin builder,
                // which also renumbers, gives the same values.
                data.RNo = count;
                XElement productsDataXele = new XElement("ProductsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", count),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", data.Supplier.Id),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", 0),
                        new XAttribute("FreeQty", 0),
                        new XAttribute("FreeCF", 0),
                        new XAttribute("MRP", data.MRP),
                        new XAttribute("MRPAmount", data.MRPAmount),
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", 0.000),
                        new XAttribute("Disc", 0.000),
                        new XAttribute("AddlDiscRate", 0.000),
                        new XAttribute("AddlDisc", 0.000),
                        new XAttribute("GrossMinusDisc", 0.000),
                        new XAttribute("AssVal", 0.000),
                        new XAttribute("ServiceTaxRate", 0.000),
                        new XAttribute("ServiceTax", 0.000),
                        new XAttribute("BEDRate", 0.000),
                        new XAttribute("BED", 0.000),
                        new XAttribute("EdCessRate", 0.000),
                        new XAttribute("EdCess", 0.000),
                        new XAttribute("SHEdCessRate", 0.000),
                        new XAttribute("SHEdCess", 0.000),
                        new XAttribute("CSTRate", 0.000),
                        new XAttribute("CST", 0.000),
                        new XAttribute("VATRate", 0.000),
                        new XAttribute("VAT", 0.000),
                        new XAttribute("Net", data.Gross),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", data.ManualBarcode),
                        new XAttribute("CostCentreId", data.IsUnique),
                        new XAttribute("BinId", data.StorageBin.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", data.Brand.Id),
                        new XAttribute("BeatId", data.Category.Id),
                        new XAttribute("RouteId", data.SubCategory.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AgentId", 0),
                        new XAttribute("TransporterId", 0),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("DueDate", System.DateTime.Now),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", data.PartNo2),
                        new XAttribute("Narration3", data.ConsignmentNo),
                        new XAttribute("Narration4", data.Narration4),
                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", data.ExpiryDateAsString),
                        new XAttribute("Date2", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", decimal.Zero),
                        new XAttribute("CustomsDuty", decimal.Zero),
                        new XAttribute("AddlDutyRate", decimal.Zero),
                        new XAttribute("AddlDuty", decimal.Zero),
                        new XAttribute("TypeId", data.Type.Id),
                            new XAttribute("SubTypeId", data.SubType.Id),
                            new XAttribute("StyleId", data.Style.Id),
                            new XAttribute("VariantId", data.Variant.Id),
                            new XAttribute("MarginRate", data.MarginPercentage),
                            new XAttribute("SDiscRate", data.SaleDiscPercentage),
                            new XAttribute("RackId", data.Rack.Id),
                            new XAttribute("StyleNo", data.StyleNo),
                        new XAttribute("UPLUG", 0)
                    );
                prodXele.Add(productsDataXele);
            }
            return prodXele;
        }
        /// <summary>
        /// Row numbers are positional (1..n), matching the import products block. The entries come
        /// from VoucherDataHelper's stock ledger builder, not GetStockLedgerDataXelement in this
        /// class.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForOSForImportSave(List<OpeningStockAdvanceBodyData> filterList)
        {
            XElement slXele = new XElement("StockLedger");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                count++;
                XElement stockLedgerDataXele = new VoucherDataHelper().GetStockLedgerDataXElement(
                    this._menuItemId,
                    this._transId,
                    count,
                    this._headerData.AsAtDateAsString,
                    this._headerData.Branch.Id,
                    this._headerData.Location.Id,
                    data.Product.Id,
                    data.QtyInBase,
                    data.Gross,
                    Convert.ToDecimal(0.000),
                    Convert.ToDecimal(0.000),
                    data.Size.Id,
                    data.Color.Id,
                    this._headerData.StorageBin.Id,
                    0,
                    string.Empty,
                    0);
                slXele.Add(stockLedgerDataXele);
            }
            return slXele;
        }
        /// <summary>
        /// Positional numbering as in the other import builders. The value in currency is Gross
        /// times the header exchange rate, as in the screen valuation block.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForOSForImportSave(List<OpeningStockAdvanceBodyData> filterList)
        {
            XElement svXele = new XElement("StockValuation");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                count++;
                XElement stockLedgerDataXele = new VoucherDataHelper().GetStockValuationDataXElement(
                         this._menuItemId,
                         this._transId,
                         count,
                         this._headerData.AsAtDateAsString,
                         this._headerData.StorageBin.Id,
                         data.Product.Id,
                         data.QtyInBase,
                         data.Gross,
                         data.Gross * this._headerData.ExchangeRate,
                         Convert.ToDecimal(0.000),
                         Convert.ToDecimal(0.000),
                         Convert.ToDecimal(0.000),
                         this._headerData.Currency.Id,
                         this._headerData.ExchangeRate,
                         0);
                svXele.Add(stockLedgerDataXele);
            }
            return svXele;
        }


        #region OpeningStockVoucher



        /// <summary>
        /// The count check is always true here; every import row is processed, and rows are linked
        /// by position, matching the RNo from GetProductsDataXElementRowWiseForImportSave.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForImportSave(List<OpeningStockAdvanceBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("AccountingBarcodes");
            int count = 0;
            // Numbered across the whole import list in scan order, as in the screen builders.
            int accountingBarcodeRow = 0;
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmd in data.RMADataSource)
                        {
                            accountingBarcodeRow++;
                            // Import passes SalesRate where the screen save passes SalesRateInCC.
                            XElement accXele = vdh.GetAccountingBarcodesXelementData(this._menuItemId, this._transId, accountingBarcodeRow, count, this._headerData.Branch.Id, this._headerData.Location.Id, this._headerData.StorageBin.Id, rmd.SerialNo, data.Product.Id,
                                data.Color.Id, data.Size.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, decimal.Zero, GetRMAQty(data.IsUnique, data.Qty, data.Product), decimal.Zero, data.Rate, data.ConsignmentNo,
                                data.PartNo2, data.PRate, data.RatioWithVAT, data.RatioWithoutVAT, data.SalesRate, this._headerData.Currency.Id, this._headerData.ExchangeRate, data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginPercentage, data.SaleDiscPercentage, data.Rack.Id, data.StyleNo, 0, data.SchemeQty, data.SchemeDiscRate);
                            prodXele.Add(accXele);
                        }

                    }

                }
            }
            return prodXele;
        }
        /// <summary>
        /// Unlike GetBarcodeAttributesDataXElement, this writes attributes only for rows whose
        /// barcode can be edited. Repeated serials keep the values from the first row.
        /// </summary>
        public XElement GetBarcodeAttributesDataXElementForImporting(List<OpeningStockAdvanceBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("BarcodeAttributes");
            int count = 0;
            List<string> barcodes = new List<string>();
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                if (count < filterList.Count)
                {
                    count++;
                    MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId((data.Product.Id));
                    if (bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                    {
                        foreach (RMAData rmd in data.RMADataSource)
                        {
                            if (data.IsBarcodeEditable)
                            {
                                if (!barcodes.Contains(rmd.SerialNo))
                                {
                                    XElement accXele = vdh.GetBarcodeAttributesXelementData(rmd.SerialNo, data.Supplier.Id, data.Brand.Id, data.Category.Id, data.SubCategory.Id, data.ConsignmentNo,
                                        data.PartNo2, data.RatioWithVAT, data.RatioWithoutVAT, this._headerData.Currency.Id, this._headerData.ExchangeRate, data.ExpiryDateAsString, data.MRP, data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id);
                                    prodXele.Add(accXele);
                                    barcodes.Add(rmd.SerialNo);
                                }
                            }

                        }
                    }
                }
            }
            return prodXele;
        }
        /// <summary>
        /// Also sets each row's RNo by position, so the margin numbers agree with the import
        /// products block whichever of the two runs first.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForMarginDetailsForImportSave(List<OpeningStockAdvanceBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement prodXele = new XElement("ProductsMarginDetails");
            int count = 0;
            foreach (OpeningStockAdvanceBodyData data in filterList)
            {
                count++;
                data.RNo = count;
                XElement accXele = vdh.GetProductMarginsXelementData(this._menuItemId, this._transId, count, string.Empty, 0, 0, data.PRate, data.SalesRate, 0, data.SalesRateInCC, data.RatioWithVAT, data.RatioWithoutVAT, Convert.ToDecimal(0.000), Convert.ToDecimal(0.000));
                prodXele.Add(accXele);
            }
            return prodXele;
        }


        #endregion
        #endregion

        #region Add RMA Data With the value from available Row

        /// <summary>
        /// Adds a scanned barcode: if a row already matches the product, unit, barcode and other
        /// attributes, its qty goes up by one; otherwise the blank last row is filled and a new
        /// blank row is added. Any error is caught, shown in a message, and the scan is dropped.
        /// </summary>
        public void AddRMADatatoDataGridPV(XElement xele)
        {
            OpeningStockAdvanceBodyData data = null;
            try
            {
                // The last row is taken as the blank entry row. An empty grid throws here, and the
                // catch below reports it.
                data = _bodyDataSource[_bodyDataSource.Count - 1];
                if (data != null)
                {
                    // The fill flags are switched off while the row is edited, as in
                    // BodyFillingValues, and restored on success or in the catch.
                    data.IsMRPFill = false;
                    data.IsSchemeQtyFill = false;
                    CommonMstData productData = new CommonMstData();
                    CommonMstData unitData = new CommonMstData();
                    if (xele.Attribute("ProductId") != null)
                        productData = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("UnitId") != null)
                        unitData = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    // A unit name, when given, wins over a UnitId; if neither is found the
                    // product's base unit is used.
                    if (xele.Attribute("Unit") != null)
                        unitData = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);
                    // A product id that does not resolve to an id above 0 leaves the grid
                    // unchanged.
                    if (productData.Id > 0)
                    {
                        MstBaseUnitData mData = _mph.GetMstBaseUnitDataByGivenId(productData.Id);
                        // If neither UnitId nor Unit resolves to a unit, the product's base unit
                        // is used, so the row always gets a unit when the product is found.
                        if (unitData.Id == 0)
                        {
                            unitData = mData.BaseUnit;
                        }
                        List<OpeningStockAdvanceBodyData> barcodeStrings = new List<OpeningStockAdvanceBodyData>();
                        // With SM, garments or footwear on, barcode products also have to match
                        // MRP, rates, expiry, margin and sale discount, so a price change starts a
                        // new row. These attributes must be present or the parse throws and the
                        // scan is dropped.
                        if ((LoginUserOptions.EnableSM || LoginUserOptions.EnableGarments || LoginUserOptions.EnableFootwear) && bvh.ValidationForAllBarcodeTypes(mData.IsSerialNoProduct))
                        {
                            // The barcode text is compared to each row's LineInfo without regard
                            // to letter case. Colour, size, rack and style number are compared
                            // only when the scan supplies them.
                            barcodeStrings = _bodyDataSource.Where(x => x.Product.Id.Equals(productData.Id)
                            && x.Unit.Id.Equals(unitData.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())

                              && x.MRP.Equals(Convert.ToDecimal(xele.Attribute("MRP").Value))
                              && x.PRate.Equals(Convert.ToDecimal(xele.Attribute("PRate").Value))
                              && x.SalesRate.Equals(Convert.ToDecimal(xele.Attribute("SalesRate").Value))
                              && x.ExpiryDate.Date.Equals(Convert.ToDateTime(xele.Attribute("ExpiryDate").Value).Date)
                              && x.MarginPercentage.Equals(Convert.ToDecimal(xele.Attribute("MarginRate").Value))
                              && x.SaleDiscPercentage.Equals(Convert.ToDecimal(xele.Attribute("SDiscRate").Value))
                              && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                              && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                              ).ToList();
                        }
                        else
                        {
                            // Without those options, a repeat scan only has to match product,
                            // unit, barcode and any colour, size, rack or style number supplied,
                            // so price differences do not split rows.
                            barcodeStrings = _bodyDataSource.Where(x => x.Product.Id.Equals(productData.Id)
                            && x.Unit.Id.Equals(unitData.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())
                             && (xele.Attribute("ColorId") == null || x.Color.Id.ToString().Equals(xele.Attribute("ColorId").Value)) && (xele.Attribute("SizeId") == null || x.Size.Id.ToString().Equals(xele.Attribute("SizeId").Value))
                             && (xele.Attribute("RackId") == null || x.Rack.Id.ToString().Equals(xele.Attribute("RackId").Value)) && (xele.Attribute("StyleNo") == null || x.StyleNo.ToLower().Equals(xele.Attribute("StyleNo").Value.ToLower()))
                              ).ToList();
                        }
                        if (barcodeStrings != null && barcodeStrings.Count > 0)
                        {
                            // Only the first matching row is raised, and no extra serial entry is
                            // added for it.
                            barcodeStrings[0].Qty = barcodeStrings[0].Qty + decimal.One;
                            // Clearing the header serial box readies it for the next scan in both
                            // outcomes.
                            _headerData.SerialNo = string.Empty;
                        }
                        else
                        {
                            // Nothing matched, so the blank last row becomes the new entry and
                            // takes its values from the scan.
                            data.Product = productData;
                            if (unitData.Id > 0) data.Unit = unitData;
                            if (xele.Attribute("ColorId") != null) data.Color = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) data.Size = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SizeId").Value);
                            if (xele.Attribute("BrandId") != null) data.Brand = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) data.Category = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) data.SubCategory = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("SubCategoryId").Value);
                            if (xele.Attribute("ConsignmentNo") != null) data.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) data.PartNo2 = xele.Attribute("PartNo2").Value;
                            // A new scanned row always starts at qty 1, whatever the Qty attribute
                            // holds; the attribute only has to be present.
                            if (xele.Attribute("Qty") != null) data.Qty = decimal.One;
                            if (xele.Attribute("Rate") != null) data.Rate = Convert.ToDecimal(xele.Attribute("Rate").Value);
                            // Barcode-type products added by scan are marked as manual-barcode and
                            // non-unique. Under GetRMAQty each such barcode then carries the row's
                            // whole qty.
                            if (bvh.ValidationForAllBarcodeTypes(mData.IsSerialNoProduct))
                            {
                                data.ManualBarcode = 1;
                                data.IsUnique = 0;
                            }
                            // LineInfo stores the scanned barcode, so the next scan of the same
                            // code raises this row instead of adding one.
                            if (xele.Attribute("Barcode") != null) data.LineInfo = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("AddlCommissionRate") != null)
                                data.AddlCommissionRate = Convert.ToDecimal(xele.Attribute("AddlCommissionRate").Value);
                            if (xele.Attribute("MRP") != null)
                            {
                                data.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);
                            }
                            // The balance is read with the barcode-aware lookup, using the current
                            // header branch, location and bin.
                            data.Balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                            if (xele.Attribute("RatioWithVAT") != null)
                            {
                                data.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);
                            }
                            if (xele.Attribute("RatioWithoutVAT") != null)
                            {
                                data.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            }
                            if (xele.Attribute("SalesRate") != null)
                            {
                                data.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            }

                            if (xele.Attribute("SDiscRate") != null)
                            {
                                data.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);
                            }
                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                data.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                            }
                            if (xele.Attribute("RackId") != null)
                                data.Rack = lh.GetMstNamefromDBifnotexistinLogsession(xele.Attribute("RackId").Value);
                            if (xele.Attribute("StyleNo") != null)
                                data.StyleNo = xele.Attribute("StyleNo").Value;
                            // The MRP fetch runs after the scanned MRP is set, so a fetched value
                            // replaces it, and gives 0 when nothing is found.
                            if (_headerData.FetchMRP)
                            {
                                data.MRP = FetchLatestMRPByAttributes(data);
                            }
                            // With FillSR on, scheme qty and discount rate are looked up from the
                            // row's attributes.
                            if (_headerData.FillSR) FetchLatestSchemeQtyByAttributes(data);
                            data.IsMRPFill = true;
                            data.IsSchemeQtyFill = true;
                            // The scanned code becomes the row's first serial entry, which the
                            // barcode builders write on save.
                            RMAData item = new RMAData();
                            item.SerialNo = xele.Attribute("Barcode").Value;
                            data.RMADataSource.Add(item);
                            // A new blank row is added after the filled one, so the grid still
                            // ends with a blank entry row.
                            AddNewRowToTheDataGridWithHeaderMstValues();
                            _headerData.SerialNo = string.Empty;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // data is null only if reading the last row failed, so the flags are restored
                // whenever a row was touched.
                if (data != null)
                {
                    data.IsMRPFill = true;
                    data.IsSchemeQtyFill = true;
                }
                BrivaVio.DataLibCustomMessageBox messageBox = new BrivaVio.DataLibCustomMessageBox(BrivaVio.MessageType.Info, "The scanned item could not be added: " + ex.Message);
                messageBox.ShowDialog();
            }
        }
        /// <summary>
        /// Adds the header-picked product in its base unit: an existing row goes up by one,
        /// otherwise the blank row is filled with qty 1. The picker is cleared afterwards.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData mData = _mph.GetMstBaseUnitDataByGivenId(_headerData.Product.Id);
            // Rows typed in a unit other than the base unit do not match, so the same product in
            // another unit gets its own row.
            List<OpeningStockAdvanceBodyData> barcodeStrings = _bodyDataSource.Where(x => x.Product.Id.Equals(_headerData.Product.Id) && x.Unit.Id.Equals(mData.BaseUnit.Id)).ToList();
            if (barcodeStrings != null && barcodeStrings.Count > 0)
            {
                barcodeStrings[0].Qty = barcodeStrings[0].Qty + decimal.One;
            }
            else
            {
                OpeningStockAdvanceBodyData data = _bodyDataSource[_bodyDataSource.Count - 1];
                // The blank row is filled only if its Product object is non-null. Otherwise
                // nothing is added, and the picker is still cleared below.
                if (data.Product != null)
                {
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.Product.Id.ToString());
                    data.Qty = decimal.One;
                    AddNewRowToTheDataGridWithHeaderMstValues();
                }
            }
            // Clearing the header product readies the picker for the next choice, whether or not a
            // row changed.
            _headerData.Product = null;
        }
        #endregion
        /// <summary>
        /// Asks the database for the latest MRP by product, PartNo2, brand, category and size; an
        /// empty or unparsable result gives 0.
        /// </summary>
        public decimal FetchLatestMRPByAttributes(OpeningStockAdvanceBodyData data)
        {
            if (data.Product.Id > 0)
            {
                decimal mrp = decimal.Zero;
                // The request sends product id, PartNo2, brand, category and size from the row.
                // The row must have Brand, Category and Size set.
                XElement xEle = new XElement("Data",
                    new XElement("ProductData",
                        new XAttribute("ProductId", data.Product.Id),

                       new XAttribute("PartNo2", data.PartNo2),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SizeId", data.Size.Id)
                    )
                    );
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2090_SalesForecasting))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2041_PriceListInSalesQuotationD))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2088_BuyerAllocations))));
                // The request and its fixed menu entries go to a stored procedure through
                // DataConnHelper. The reply is expected to be a single number.
                string resultString = new DataConnHelper().GetResultFromDataBase(SPName._727_TargetItems.ToString(), xEle, TransType._2441_FetchSchemeFromSchemeRateSchemeGet.ToString());
                if (!string.IsNullOrEmpty(resultString))
                {
                    // For example, a reply of "125.50" gives 125.50, and text that is not a number
                    // leaves the 0 set above.
                    decimal.TryParse(resultString, out mrp);
                }
                return mrp;
            }
            else return Convert.ToDecimal(0.00);
        }
        /// <summary>
        /// When several scheme rows come back the last one wins; an empty result resets the scheme
        /// qty and rate to zero.
        /// </summary>
        public void FetchLatestSchemeQtyByAttributes(OpeningStockAdvanceBodyData data)
        {
            // Nothing is changed for a row without a product id above 0.
            if (data.Product.Id > 0)
            {
                XElement xEle = new XElement("Data",
                    new XElement("ProductData",
                        new XAttribute("ProductId", data.Product.Id),

                       new XAttribute("PartNo2", data.PartNo2),
                        new XAttribute("BrandId", data.Brand.Id),
                        new XAttribute("CategoryId", data.Category.Id),
                        new XAttribute("SizeId", data.Size.Id)
                    )
                    );
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2090_SalesForecasting))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2041_PriceListInSalesQuotationD))));
                xEle.Add(new XElement("MenuData", new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId._2088_BuyerAllocations))));
                // Sends the same request shape as FetchLatestMRPByAttributes, with a different
                // transaction type. It expects XML whose child elements carry SchemeQty and
                // SchemeDiscRate.
                string resultString = new DataConnHelper().GetResultFromDataBase(SPName._727_TargetItems.ToString(), xEle, TransType._2451_FetchAutoSchemeFromSchemeRateSchemeGet.ToString());
                if (!string.IsNullOrEmpty(resultString))
                {
                    // If the reply does not convert to XML with child elements, the row's scheme
                    // values are left as they were.
                    XElement xEleResult = cmh.ConvertStringToXElement(resultString);
                    if (xEleResult != null && xEleResult.HasElements)
                    {
                        foreach (XElement xEleInner in xEleResult.Elements())
                        {
                            // Both attributes must be present on every returned element, since
                            // their Value is read directly.
                            data.SchemeQty = Convert.ToDecimal(xEleInner.Attribute("SchemeQty").Value);
                            data.SchemeDiscRate = Convert.ToDecimal(xEleInner.Attribute("SchemeDiscRate").Value);
                        }
                    }
                }
                else
                {
                    // An empty reply resets the row, so values from an earlier lookup are not
                    // kept.
                    data.SchemeQty = decimal.Zero;
                    data.SchemeDiscRate = decimal.Zero;
                }

            }
        }
    }
}
