/*
 * Holds the state of one voucher: header selections, an observable grid of product rows, a footer
 * of totals, charge lines, bill adjustments and attachments. Footer totals are rebuilt from the
 * rows and charge lines, and the header and rows can be checked before output. The Get...XElement
 * methods turn that state into XML sections. GetProductsDataXElementRowWise assigns the row
 * numbers that the ledger, stock, set-off and tax account builders read later, so it should run
 * before them. Most row builders skip the last grid item as a blank entry row.
 * FillingValuesForServer reloads the model from such XML, section by section.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// Public fields expose the whole state to the view, and the header, barcode properties and
    /// footer objects are each given this model in their constructors. The XML builders read
    /// _headerData references such as Branch, Party, Location and StorageBin without null checks,
    /// so those must be set before any section is built. DoHeaderTransactionValidation tests those
    /// four, together with ContraAccount and the date.
    /// </summary>
    public class RetailPurchaseVouchersViewModel
    {
        /// <summary>
        /// Header selections read by validation and by every XML builder.
        /// ChargesDeductionsFillingValues also copies its Date and TaxClass into each charge line
        /// it loads.
        /// </summary>
        public RetailPurchaseVouchersHeaderData _headerData;
        /// <summary>
        /// Grid rows in display order. The grid is kept with one trailing blank entry row, which
        /// most builders skip by position. BodyFillingValues removes the last row when it appends
        /// without clearing.
        /// </summary>
        public ObservableCollection<RetailPurchaseVoucherBodyData> _bodyDataSource;
        /// <summary>
        /// Footer totals. UpdateSummaryData and UpdateChargedDeductionsSummary overwrite its sums,
        /// while the builders read Roundoff, Balance, BillValue and the bill discount fields as
        /// they stand.
        /// </summary>
        public RetailPurchaseVouchersSummaryData _footerData;
        /// <summary>
        /// Holds the product of the latest barcode scan for AddProductDatatoDataGrid, which sets
        /// Product back to null when it finishes.
        /// </summary>
        public RetailPurchaseVouchersBarcodePropertiesData _barcodePrpertiesData;
        /// <summary>
        /// Single-item collection whose only entry is _footerData, added in the constructor, so a
        /// footer grid can bind to the totals.
        /// </summary>
        public ObservableCollection<RetailPurchaseVouchersSummaryData> _footerDataSource;
        /// <summary>
        /// Charge and deduction lines, ending with a blank entry row. The ledger builder posts
        /// positions 1 to Count - 1, while UpdateChargedDeductionsSummary sums every line.
        /// </summary>
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        /// <summary>
        /// Bill adjustment lines. Only those with Adjustments above 0 reach the PendingSetoff and
        /// BillsAdjusment sections, and both sections number them 1..n in the same order.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Up to three attachment paths, which GetDocumentAttachmentsDataXElement writes relative
        /// to the application base directory.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Written as MenuItemId on every element this model builds.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Written as TransId on every element. HeaderFillingValues replaces it with the saved id
        /// in edit mode and with 0 otherwise.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Counter for new pending ids. GetPendingBalanceDataXElement adds 1 before using it, so
        /// starting from 0 the first new id is 1.
        /// </summary>
        public long _pendingId;
        public ListHelper lh;
        public TrailVersionHelper tvH;
        private VoucherDataHelper vdh;
        private MasterPropertiesHelper _mph;
        private DataConnHelper dch;
        /// <summary>
        /// Starts empty. HeaderFillingValues looks up the saved BEDAccountId here, so a voucher
        /// loaded before this list is filled keeps the header's current barcode policy.
        /// </summary>
        public List<BarcodePolicyMstData> BarCodePolicyList;

        /// <summary>
        /// transId is widened into the long _transId. The header and footer are created with a
        /// reference back to this model, and the footer is the single item of _footerDataSource.
        /// </summary>
        public RetailPurchaseVouchersViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            vdh = new VoucherDataHelper();
            BarCodePolicyList = new List<BarcodePolicyMstData>();
            _headerData = new RetailPurchaseVouchersHeaderData(this);
            _barcodePrpertiesData = new RetailPurchaseVouchersBarcodePropertiesData(this);
            // The product grid starts empty. AddProductDatatoDataGrid and the row builders expect
            // a trailing blank row to have been added before they run.
            _bodyDataSource = new ObservableCollection<RetailPurchaseVoucherBodyData>();
            _footerData = new RetailPurchaseVouchersSummaryData(this);
            _footerDataSource = new ObservableCollection<RetailPurchaseVouchersSummaryData>();
            _footerDataSource.Add(_footerData);
            // The charges grid also starts empty here, without the blank entry row that
            // ChargesDeductionsFillingValues adds after loading.
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            // Bill adjustments start empty, so the set-off and adjustment sections hold no
            // adjustment rows until lines are added.
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            // Starts with no paths, so GetDocumentAttachmentsDataXElement returns an empty element
            // until one is set.
            _documentAttachmentsData = new DocumentAttachment();
            // Must run after _headerData is created, because it writes into it.
            SetRoundoffAccountByLoginUserSession();

            // Month and year lists are built before the master lists are loaded.
            ListPreparation();

            // Field initializers create empty lists before this body runs, and these ten calls
            // replace them with lists loaded per master type. BodyFillingValues resolves AreaId,
            // BeatId, RouteId, ColorId, SizeId and RackId only against the brand, category,
            // subcategory, color, size and rack lists, so rows loaded later see what these lists
            // held here.
            BrandList = lh.GetCommonMstDataList(MstTypeId.MasterBrandList);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.MasterCategoryList);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.MasterSubCategoryList);
            TypeList = lh.GetCommonMstDataList(MstTypeId.MasterTypeList);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.MasterSubTypeList);
            StyleList = lh.GetCommonMstDataList(MstTypeId.MasterStyleList);
            VariantList = lh.GetCommonMstDataList(MstTypeId.MasterVariantList);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.MasterRacksList);
            ColorList = lh.GetCommonMstDataList(MstTypeId.MasterColorList);
            SizeList = lh.GetCommonMstDataList(MstTypeId.MasterSizeList);
        }

        /// <summary>
        /// Appends to MonthsList and YearsList, which already exist because field initializers run
        /// before the constructor body. A second call would add another full set of entries.
        /// </summary>
        private void ListPreparation()
        {
            GetMonthsList();
            GetYerasList();
        }

        private void GetMonthsList()
        {
            // Enum.GetValues returns the Months values in ascending numeric order, so MonthsList
            // follows that order, and each entry's Id is the month's numeric value.
            foreach (Months month in Enum.GetValues(typeof(Months)))
            {
                int id = Convert.ToInt32(month);
                // Name is built from the numeric value, not from the enum member's name.
                string name = Convert.ToString(id);

                // Month numbers are padded to two digits, so 3 becomes "03".
                if (name.Length == 1)
                    name = "0" + name;

                CommonMstData data = new CommonMstData(id, name);
                MonthsList.Add(data);
            }
        }

        private void GetYerasList()
        {
            // Adds the nine years 2017 through 2025 inclusive, each with Id equal to the year and
            // Name the same digits; for example, Id 2020 and Name "2020".
            for (int i = 2017; i <= 2025; i++)
            {
                CommonMstData data = new CommonMstData();
                data.Name = Convert.ToString(i);
                data.Id = i;
                YearsList.Add(data);
            }
        }

        /// <summary>
        /// Round-off goes to the configured sales round-off account only when
        /// DoNotPostToSaleAccount is 1; otherwise it uses the header's contra account at this
        /// moment.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // The session settings object must be non-null, since its DoNotPostToSaleAccount is
            // read directly.
            GeneralSettingsRoundoffSettingsData data = LoginUserSession._getGeneralSettingsData;

            if (data.DoNotPostToSaleAccount == 1)
            {
                // The configured account's BaseData becomes the header's round-off account, to
                // which GetLedgerDataXElementRowWise posts any footer round-off.
                _headerData.RoundoffAccount = data.SalesRoundoffAccount.BaseData;
            }
            else
            {
                // Copies whatever ContraAccount the header holds at this call. Reassigning
                // ContraAccount later does not change RoundoffAccount unless this method runs
                // again.
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Sums each column over every grid row, the trailing blank row included, so TotalRows
        /// counts that row too: three filled rows plus the blank row give 4. Charges, round-off,
        /// bill value and balance are not touched, and the footer must exist because its fields are
        /// set directly.
        /// </summary>
        public void UpdateSummaryData()
        {
            // Count >= 0 holds for any list, so totals are rebuilt whenever the grid exists. An
            // empty grid gives all zeros.
            if (_bodyDataSource != null && _bodyDataSource.Count >= 0)
            {
                // Qty and FreeQty are totalled separately, and FreeQty is not added to Qty in the
                // footer. The stock builders, by contrast, use Qty + FreeQty.
                _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
                _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
                _footerData.CPValue = _bodyDataSource.Sum(x =>x.CPValue);

                _footerData.Disc1 = _bodyDataSource.Sum(x => x.Disc1);
                _footerData.Disc2 = _bodyDataSource.Sum(x => x.Disc2);
                // FixedDisc is both row discounts, and TotalDisc also adds cash discount; Disc1
                // 10, Disc2 5 and CashDisc 2 give FixedDisc 15 and TotalDisc 17.
                _footerData.FixedDisc = _bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2);
                _footerData.TotalDisc = _bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2) + _bodyDataSource.Sum(x => x.CashDisc);

                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                // Tax columns are summed independently, so a row carrying both VAT and CST adds to
                // both footer totals, while the row ledger posting writes only its VAT.
                _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);

                _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
                _footerData.CST = _bodyDataSource.Sum(x => x.CST);
                // Net is the sum of row Nets only; charges and round-off are not added here.
                _footerData.Net = _bodyDataSource.Sum(x => x.Net);
                _footerData.ST = _bodyDataSource.Sum(x => x.ST);
                _footerData.CashDisc = _bodyDataSource.Sum(x => x.CashDisc);
                _footerData.TotalRows = _bodyDataSource.Count;
            }
        }

        /// <summary>
        /// Sums every charge line, including the trailing blank one, which adds nothing while its
        /// values are zero.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
        }

        /// <summary>
        /// Merges one barcode scan into the grid. It finds the product's base unit, then either
        /// raises an existing row's quantity by 1 or fills the blank entry row with quantity 1. In
        /// both cases it refreshes the row's stock balance from the header's branch, location and
        /// storage bin. _barcodePrpertiesData.Product must be set on entry.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            // A new MasterPropertiesHelper is created per call. Its result's BaseUnit is read only
            // for rows whose product id matches, because && stops at the first false test, so a
            // grid with no matching product never touches it.
            MstBaseUnitData mstBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_barcodePrpertiesData.Product.Id);

            // Finds an existing row for the scanned product in its base unit. A match adds one to
            // that row's quantity instead of adding a new row.
            List<RetailPurchaseVoucherBodyData> qtyData = _bodyDataSource.Where(x => x.Product.Id.Equals(_barcodePrpertiesData.Product.Id) && x.Unit.Id.Equals(mstBaseUnitData.BaseUnit.Id)).ToList();

            if (qtyData != null && qtyData.Count > 0)
            {
                // Only the first matching row is changed. If two rows share the product and base
                // unit, the second keeps its quantity.
                qtyData[0].Qty = qtyData[0].Qty + 1;

                // When the bin being edited is the voucher's own bin, the quantity this voucher
                // had already received is added back to the balance so it is not counted twice.
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    qtyData[0].ReturnBalance = qtyData[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, qtyData[0].Product) + qtyData[0].PendingRaisedQty;
                else
                    qtyData[0].ReturnBalance = qtyData[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, qtyData[0].Product);
            }
            else
            {
                // Otherwise the scan fills the trailing blank entry row, which must exist, or
                // indexing throws on an empty grid. It is filled only when that row already has a
                // Product set.
                RetailPurchaseVoucherBodyData data = _bodyDataSource[(_bodyDataSource.Count) - 1];

                // When the blank row has no Product, the scan adds nothing, yet the scanned
                // product is still cleared below.
                if (data.Product != null)
                {
                    // Replaces the row's Product with the record returned for the scanned id,
                    // passed as text, and sets Qty to 1 rather than adding to it.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(_barcodePrpertiesData.Product.Id.ToString());
                    data.Qty = 1;

                    // Unlike the matching-row branch, PendingRaisedQty is not added back here,
                    // whichever bin is selected.
                    data.ReturnBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                }
            }
            // Clears the scanned product so the next scan starts clean.
            _barcodePrpertiesData.Product = null;
        }

        /// <summary>
        /// VATAccount, RoundoffAccount, PriceList, Agent, Currency and TaxClass are not part of
        /// this check. GetHeaderDataXElement reads their ids, so they need to be set separately.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // Every required header reference must be set and must have an id above 0; the date
            // must be non-empty.
            if (!String.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when at least one row has both a product and a contra account set and passes
        /// all checks. Any such row that fails returns false at once. Rows without a product or
        /// contra account, such as the trailing blank row, are ignored. Barcode or PLU code is
        /// required, and Qty + FreeQty must not be 0.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            // flag turns true at the first valid row and stays true unless a later checked row
            // fails, which returns at once.
            bool flag = false;
            // An empty grid skips the loop and returns false, as does a grid in which no row has
            // both a product and a contra account.
            if (_bodyDataSource.Count > 0)
            {
                foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ContraAccount != null)
                    {
                        // Qty and FreeQty are summed before the zero test, so Qty 3 with FreeQty
                        // -3 fails while Qty -2 with FreeQty 0 passes. For quantity, only an exact
                        // zero sum is rejected.
                        if (data.Product.Id > 0 && data.ContraAccount.Id > 0 && (data.Qty + data.FreeQty) != 0 && (!String.IsNullOrEmpty(data.Barcode) || !String.IsNullOrEmpty(data.PLUCode)))
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Wraps a single HeaderData element in Header. Ids come straight from the header's
        /// references, and columns this voucher does not fill are written as 0 or empty text.
        /// DueDate and LRDate take DateTime.Now.ToString(), whose text follows the current culture.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement headerDataXEle = new XElement("Header");

            // Several attributes carry values other than their names: OrderVNoId holds the
            // Inclusive flag as 0 or 1, and BEDAccountId holds the barcode policy id.
            // HeaderFillingValues reads them back the same way, so both sides must change
            // together.
            XElement dataXEle = new XElement("HeaderData",
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("Date", _headerData.DateAsString),
                               new XAttribute("DueDate", DateTime.Now.ToString()),
                               new XAttribute("BranchId", _headerData.Branch.Id),
                               new XAttribute("LocationId", _headerData.Location.Id),
                               new XAttribute("WarehouseId", 0),
                               new XAttribute("AccountId", _headerData.Party.Id),
                               new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                               new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                               new XAttribute("TaxTypeId", 0),
                               new XAttribute("PriceListId", _headerData.PriceList.Id),
                               new XAttribute("AgentId", _headerData.Agent.Id),
                               new XAttribute("TransporterId", _headerData.Transporter.Id),
                               new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                               new XAttribute("ExecutiveId", _headerData.Executive.Id),
                               new XAttribute("DepartmentId", 0),
                               new XAttribute("DivisionId", 0),
                               new XAttribute("ProjectId", 0),
                               new XAttribute("ProfitCentreId", 0),
                               new XAttribute("CostCentreId", 0),
                               new XAttribute("AreaId", 0),
                               new XAttribute("BeatId", 0),
                               new XAttribute("RouteId", 0),
                               new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                               new XAttribute("MRVNoId", _headerData.MrVNo),
                               new XAttribute("RefBillNo", _headerData.RefBillNo),
                               new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                               new XAttribute("LRNo", string.Empty),
                               new XAttribute("LRDate", DateTime.Now.ToString()),
                               new XAttribute("Remarks", _headerData.Remarks),
                               new XAttribute("CSTAccountId", _headerData.CSTAccount.Id),
                               new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                               new XAttribute("ServiceTaxAccountId", 0),
                               new XAttribute("BEDAccountId", _headerData.BarcodePolicyData.BaseData.Id),
                               new XAttribute("EdCessAccountId", 0),
                               new XAttribute("SHEdCessAccountId", 0),
                               new XAttribute("Broker", string.Empty),
                               new XAttribute("Waybill", string.Empty),
                               new XAttribute("Vehicle", string.Empty),
                               new XAttribute("Driver", string.Empty),
                               new XAttribute("CurrencyId", _headerData.Currency.Id),
                               new XAttribute("ExchangeRateTypeId", 0),
                               new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                               new XAttribute("BinId", _headerData.StorageBin.Id),
                               new XAttribute("BRSStatus", string.Empty),
                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            headerDataXEle.Add(dataXEle);
            return headerDataXEle;
        }

        /// <summary>
        /// Writes one ProductsData element per filled row. As a side effect it sets each row's RNo,
        /// which the ledger, stock, set-off and tax account builders read afterwards. editMode
        /// matters only together with LoginUserOptions.EnableRMA.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement prodXEle = new XElement("Products");
            // count tracks the position among filled rows and serves as the RNo outside RMA edit
            // mode.
            int count = 0;
            // New row numbers in RMA edit mode continue after _maxRNo, so rows saved earlier keep
            // their numbers and new rows never reuse one; with _maxRNo 5, two new rows get 6 and
            // 7.
            int rNO = _maxRNo;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                // The grid always keeps one trailing blank entry row, so only the first Count - 1
                // rows are written; with 3 rows, rows 1 and 2 go out and the third is left as the
                // entry row.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Outside RMA edit mode, rows are renumbered 1..n in grid order every time, so
                    // RNo follows the current row position and later sections that read data.RNo
                    // see these numbers.
                    if (editMode && LoginUserOptions.EnableRMA)
                    {
                        // In RMA edit mode a row that already has an RNo keeps it even if the rows
                        // were reordered; only rows with RNo 0 get new numbers.
                        if (data.RNo == 0)
                        {
                            rNO++;
                            data.RNo = rNO;
                        }
                    }
                    else
                    {
                        data.RNo = count;
                    }

                    // Several attributes hold other fields. PendingId carries AgainstRNo, BEDRate
                    // carries CostPrice, BeatId carries IsItemPrice and LineInfo carries Barcode.
                    // Narration2 and Narration3 carry ENCode and PLUCode, CustomsDutyRate and
                    // CustomsDuty carry SalesPrice and WSPrice, and AddlDutyRate and AddlDuty
                    // carry CDPercentage and CashDisc. MRPAmount and Gross are computed here as
                    // MRP × Qty and BasicCost × Qty. CF and FreeCF are fixed at 1, and FreeUnitId
                    // repeats UnitId.
                    XElement prodDataXEle = new XElement("ProductsData",
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", data.RNo),
                                   new XAttribute("PendingId", data.AgainstRNo),
                                   new XAttribute("ProductId", data.Product.Id),
                                   new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                   new XAttribute("UnitId", data.Unit.Id),
                                   new XAttribute("Qty", data.Qty),
                                   new XAttribute("CF", 1),
                                   new XAttribute("FreeUnitId", data.Unit.Id),
                                   new XAttribute("FreeQty", data.FreeQty),
                                   new XAttribute("FreeCF", 1),
                                   new XAttribute("MRP", data.MRP),
                                   new XAttribute("MRPAmount", (data.MRP * data.Qty)),
                                   new XAttribute("Rate", data.BasicCost),
                                   new XAttribute("Gross", (data.BasicCost * data.Qty)),
                                   new XAttribute("DiscRate", data.Disc1Percentage),
                                   new XAttribute("Disc", data.Disc1),
                                   new XAttribute("AddlDiscRate", data.Disc2Percentage),
                                   new XAttribute("AddlDisc", data.Disc2),
                                   new XAttribute("GrossMinusDisc", data.CPValue),
                                   new XAttribute("AssVal", data.CPValue),
                                   new XAttribute("ServiceTaxRate", data.STRate),
                                   new XAttribute("ServiceTax", data.ST),
                                   new XAttribute("BEDRate", data.CostPrice),
                                   new XAttribute("BED", 0),
                                   new XAttribute("EdCessRate", data.CessRate),
                                   new XAttribute("EdCess", data.Cess),
                                   new XAttribute("SHEdCessRate", 0),
                                   new XAttribute("SHEdCess", 0),
                                   new XAttribute("CSTRate", data.CSTRate),
                                   new XAttribute("CST", data.CST),
                                   new XAttribute("VATRate", data.VATRate),
                                   new XAttribute("VAT", data.VAT),
                                   new XAttribute("Net", data.Net),
                                   new XAttribute("LocationId", _headerData.Location.Id),
                                   new XAttribute("WarehouseId", 0),
                                   new XAttribute("AgentId", _headerData.Agent.Id),
                                   new XAttribute("TransporterId", _headerData.Transporter.Id),
                                   new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                   new XAttribute("DepartmentId", 0),
                                   new XAttribute("DivisionId", 0),
                                   new XAttribute("ProjectId", 0),
                                   new XAttribute("ProfitCentreId", 0),
                                   new XAttribute("CostCentreId", 0),
                                   new XAttribute("BinId", _headerData.StorageBin.Id),
                                   new XAttribute("AreaId", 0),
                                   new XAttribute("BeatId", data.IsItemPrice),
                                   new XAttribute("RouteId", 0),
                                   new XAttribute("LineInfo", data.Barcode),
                                   new XAttribute("SizeId", 0),
                                   new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                   new XAttribute("ColorId", 0),
                                   new XAttribute("Narration1", data.Narration),
                                   new XAttribute("Narration2", data.ENCode),
                                   new XAttribute("Narration3", data.PLUCode),
                                   new XAttribute("Narration4", string.Empty),
                                   new XAttribute("Narration5", string.Empty),
                                   new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                                   new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                   new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                   new XAttribute("CustomsDutyRate", data.SalesPrice),
                                   new XAttribute("CustomsDuty", data.WSPrice),
                                   new XAttribute("AddlDutyRate", data.CDPercentage),
                                   new XAttribute("AddlDuty", data.CashDisc),
                                   new XAttribute("TypeId", 0),
                                   new XAttribute("SubTypeId", 0),
                                   new XAttribute("StyleId", 0),
                                   new XAttribute("VariantId", 0),
                                   new XAttribute("MarginRate", data.MarginPercentage),
                                   new XAttribute("SDiscRate", data.SalesDiscount),
                                   new XAttribute("RackId", 0),
                                   new XAttribute("StyleNo", string.Empty),
                                   new XAttribute("UPLUG", 0));

                    prodXEle.Add(prodDataXEle);
                }
            }
            // A grid holding only the blank entry row, or no rows at all, gives an empty Products
            // element.
            return prodXEle;
        }

        /// <summary>
        /// Returns an empty Pending element when the party is cash, bank or retail credit card, or
        /// when footer Balance is 0. Otherwise it returns a single PendingData for the whole
        /// voucher with RNo 1, against the header branch and party. _headerData.Party must be
        /// non-null.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            XElement pendingXEle = new XElement("Pending");

            // Cash, bank and retail credit card parties settle at once, so no pending balance is
            // raised for them.
            if (!_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Cash)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Bank)) && !_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.RetailCreditCard)))
            {
                if (_footerData.Balance != 0)
                {
                    int pendingType = 0;

                    // The sign of Balance picks the pending type: a positive balance raises SALES
                    // and a negative one raises PURCHASE. The stored value is always the absolute
                    // amount, so -250 becomes PURCHASE with a value of 250.
                    if (_footerData.Balance > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.SALES);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.PURCHASE);
                    }
                    long pendingId = 0;
                    // A balance that was already raised keeps its pending id. Otherwise the next
                    // id is taken from _pendingId, which is advanced on every call that needs a
                    // new one.
                    if (_footerData.FooterPendingId == 0)
                    {
                        // The new id is kept in _pendingId but not stored in FooterPendingId. A
                        // second call for the same footer therefore takes the next id: starting
                        // from 7, the first call writes 8 and the next writes 9.
                        _pendingId++;
                        pendingId = _pendingId;
                    }
                    else
                        pendingId = _footerData.FooterPendingId;
                    // PendingBaseId is the party and PendingItemId is 0, so the balance is raised
                    // against the party, not a product.
                    XElement PendingDataEle = new XElement("PendingData",
                               new XAttribute("PendingId", pendingId),
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("RNo", 1),
                               new XAttribute("PendingTypeId", pendingType),
                               new XAttribute("PendingBranchId", _headerData.Branch.Id),
                               new XAttribute("PendingBaseId", _headerData.Party.Id),
                               new XAttribute("PendingItemId", 0),
                               new XAttribute("PendingValue", Math.Abs(_footerData.Balance)),
                               new XAttribute("PendingToBranchId", 0));
                    pendingXEle.Add(PendingDataEle);
                }
            }
            return pendingXEle;
        }

        /// <summary>
        /// For each filled row, posts its value, service tax, cess and VAT or CST. Then it posts
        /// any footer round-off, and, when footer charges or deductions are non-zero, each filled
        /// charge line's taxes and its charge or deduction. Every posting passes leadgerXele to a
        /// new VoucherDataHelper's AddLedgerDataXElement with the header date, branch and party,
        /// and uses the row's own RNo, so GetProductsDataXElementRowWise should have numbered the
        /// rows first.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            XElement leadgerXele = new XElement("Ledger");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                // Same trailing-row skip as the Products builder, so ledger entries cover the same
                // rows that were numbered there.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;

                    // Each row posts its value and taxes as credits (debit 0) against its own
                    // account, with the party as the other account; a zero amount posts nothing.
                    if (data.CPValue != 0)
                    {
                        // The arguments after the posting account are debit, credit, line info,
                        // flag, converted debit and converted credit. The round-off call below
                        // passes debit, credit, debitConv and creditConvs in those places. Row
                        // postings always pass debit 0 and flag 0.
                        new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                    _menuItemId,
                                                                    _transId,
                                                                    data.RNo,
                                                                    _headerData.DateAsyyyyMMdd,
                                                                    _headerData.Branch.Id,
                                                                    _headerData.Party.Id,
                                                                    data.ContraAccount.Id,
                                                                    0,
                                                                    data.CPValue,
                                                                    data.LineInfo,
                                                                    0,
                                                                    0,
                                                                    data.CPValue * _headerData.ExchangeRate);
                    }

                    if (data.ST != 0)
                    {
                        long accountId = 0;

                        // Each tax goes to its own account when one is set (id > 0); otherwise it
                        // falls back to the row's contra account.
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        // The converted amount is the tax times the header exchange rate; ST 18 at
                        // rate 1.5 gives 27. The row value above is converted the same way.
                        decimal conversionAmount = data.ST * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                    _menuItemId,
                                                                    _transId,
                                                                    data.RNo,
                                                                    _headerData.DateAsyyyyMMdd,
                                                                    _headerData.Branch.Id,
                                                                    _headerData.Party.Id,
                                                                    accountId,
                                                                    0,
                                                                    data.ST,
                                                                    data.LineInfo,
                                                                    0,
                                                                    0,
                                                                    conversionAmount);
                    }

                    if (data.Cess != 0)
                    {

                        long accountId = 0;

                        if (data.CessAccountId > 0)
                        {
                            accountId = data.CessAccountId;
                        }
                        else
                        {
                            accountId = data.ContraAccount.Id;
                        }
                        decimal conversionAmount = data.Cess * _headerData.ExchangeRate;

                        new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                    _menuItemId,
                                                                    _transId,
                                                                    data.RNo,
                                                                    _headerData.DateAsyyyyMMdd,
                                                                    _headerData.Branch.Id,
                                                                    _headerData.Party.Id,
                                                                    accountId,
                                                                    0,
                                                                    data.Cess,
                                                                    data.LineInfo,
                                                                    0,
                                                                    0,
                                                                    conversionAmount);
                    }

                    // VAT and CST are treated as exclusive: when both are non-zero, only VAT is
                    // posted.
                    if (data.VAT != 0 || data.CST != 0)
                    {
                        decimal taxAmount = 0;
                        decimal conversionAmount = 0;
                        long accountId = 0;

                        // VAT 12 with CST 4 posts one entry of 12 to the VAT account. VAT 0 with
                        // CST 4 posts 4 to the CST account, or to the contra account when
                        // CSTAccountId is not above 0.
                        if (data.VAT != 0)
                        {
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            taxAmount = data.VAT;
                            conversionAmount = data.VAT * _headerData.ExchangeRate;
                        }
                        else
                        {
                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.ContraAccount.Id;
                            }
                            taxAmount = data.CST;
                            conversionAmount = data.CST * _headerData.ExchangeRate;
                        }

                        new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                    _menuItemId,
                                                                    _transId,
                                                                    data.RNo,
                                                                    _headerData.DateAsyyyyMMdd,
                                                                    _headerData.Branch.Id,
                                                                    _headerData.Party.Id,
                                                                    accountId,
                                                                    0,
                                                                    taxAmount,
                                                                    data.LineInfo,
                                                                    0,
                                                                    0,
                                                                    conversionAmount);
                    }
                }
            }
            if (_footerData.Roundoff != 0)
            {
                // Only one of debit and credit ends up non-zero, and likewise only one converted
                // amount. The converted value is the absolute amount times ExchangeRate, so -0.40
                // at rate 2 gives debitConv 0.80.
                decimal debit = 0;
                decimal credit = 0;
                decimal debitConv = 0;
                decimal creditConvs = 0;


                // A negative round-off is posted as a debit and a positive one as a credit; -0.40
                // gives debit 0.40. Round-off is posted with RNo 0 and no line info.
                if (_footerData.Roundoff < 0)
                {
                    debit = Math.Abs(_footerData.Roundoff);
                    debitConv = Math.Abs(debit * _headerData.ExchangeRate);
                }
                else
                {
                    credit = _footerData.Roundoff;
                    creditConvs = Math.Abs(credit * _headerData.ExchangeRate);
                }

                // Posted to the header's RoundoffAccount, chosen by
                // SetRoundoffAccountByLoginUserSession or restored by HeaderFillingValues, so that
                // account must be set whenever Roundoff is not 0.
                new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                            _menuItemId,
                                                            _transId,
                                                            0,
                                                            _headerData.DateAsyyyyMMdd,
                                                            _headerData.Branch.Id,
                                                            _headerData.Party.Id,
                                                            _headerData.RoundoffAccount.Id,
                                                            debit,
                                                            credit,
                                                            string.Empty,
                                                            0,
                                                            debitConv,
                                                            creditConvs);

            }

            // The test uses the footer totals, not the lines, so lines are posted only when those
            // totals are current. They come from UpdateChargedDeductionsSummary or
            // SummaryFillingProcess. If both totals are 0, no charge line is posted, taxes
            // included.
            if (_footerData.Charges != 0 || _footerData.Deductions != 0)
            {
                int index = 0;
                foreach (ChargesDeductionData data in _chargesDeductionDataSource)
                {
                    // index is 1 for the first line, so charge RNo values run 1..Count-1, apart
                    // from the numbering of the product rows.
                    index++;
                    // The charges grid ends with a blank entry row, so only indexes 1..Count-1 are
                    // posted; index doubles as the RNo of each charge posting.
                    if (index < _chargesDeductionDataSource.Count)
                    {
                        if (data.VAT != 0)
                        {
                            long accountId = 0;

                            // Charge taxes fall back to the charge line's own Account, not to a
                            // contra account, when no separate tax account is set.
                            if (data.VATAccountId > 0)
                            {
                                accountId = data.VATAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }

                            // Charge taxes are posted with the amount times the exchange rate in
                            // the company-currency column, and with flag 1, which sets them
                            // apart from row postings (flag 0).
                            new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                        _menuItemId,
                                                                        _transId,
                                                                        index,
                                                                        _headerData.DateAsyyyyMMdd,
                                                                        _headerData.Branch.Id,
                                                                        _headerData.Party.Id,
                                                                        accountId,
                                                                        0,
                                                                        data.VAT,
                                                                        data.LineInfo,
                                                                        1,
                                                                        0,
                                                                        data.VAT * _headerData.ExchangeRate);
                        }

                        if (data.ST != 0)
                        {
                            long accountId = 0;

                            if (data.STAccountId > 0)
                            {
                                accountId = data.STAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                        _menuItemId,
                                                                        _transId,
                                                                        index,
                                                                        _headerData.DateAsyyyyMMdd,
                                                                        _headerData.Branch.Id,
                                                                        _headerData.Party.Id,
                                                                        accountId,
                                                                        0,
                                                                        data.ST,
                                                                        data.LineInfo,
                                                                       1,
                                                                        0,
                                                                        data.ST * _headerData.ExchangeRate);
                        }

                        if (data.Cess != 0)
                        {
                            long accountId = 0;

                            if (data.CessAccountId > 0)
                            {
                                accountId = data.CessAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                        _menuItemId,
                                                                        _transId,
                                                                        index,
                                                                        _headerData.DateAsyyyyMMdd,
                                                                        _headerData.Branch.Id,
                                                                        _headerData.Party.Id,
                                                                        accountId,
                                                                        0,
                                                                        data.Cess,
                                                                        data.LineInfo,
                                                                        1,
                                                                        0,
                                                                        data.Cess * _headerData.ExchangeRate);
                        }

                        // Unlike row taxes, charge VAT and CST are independent, so a line with
                        // both posts two entries.
                        if (data.CST != 0)
                        {
                            long accountId = 0;

                            if (data.CSTAccountId > 0)
                            {
                                accountId = data.CSTAccountId;
                            }
                            else
                            {
                                accountId = data.Account.Id;
                            }

                            new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                        _menuItemId,
                                                                        _transId,
                                                                        index,
                                                                        _headerData.DateAsyyyyMMdd,
                                                                        _headerData.Branch.Id,
                                                                        _headerData.Party.Id,
                                                                        accountId,
                                                                        0,
                                                                        data.CST,
                                                                        data.LineInfo,
                                                                        1,
                                                                        0,
                                                                        data.CST * _headerData.ExchangeRate);
                        }

                        // Every filled charge line posts its own charge and deduction, with
                        // deductions as debit and charges as credit, plus their converted amounts.
                        new VoucherDataHelper().AddLedgerDataXElement(leadgerXele,
                                                                    _menuItemId,
                                                                    _transId,
                                                                    index,
                                                                    _headerData.DateAsyyyyMMdd,
                                                                    _headerData.Branch.Id,
                                                                    _headerData.Party.Id,
                                                                    data.Account.Id,
                                                                    data.Deductions,
                                                                    data.Charges,
                                                                    data.LineInfo,
                                                                    1,
                                                                    data.DeductionsInCC,
                                                                    data.ChargesInCC);
                    }
                }
            }

            return leadgerXele;
        }



        /// <summary>
        /// Collects set-offs from two sources into one element: product rows raised against a
        /// pending document, then bill adjustment lines. The two groups can repeat RNo values,
        /// since rows use their own RNo and adjustments count from 1.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement xEleprodPendingSetoffData = new XElement("PendingSetoff");
            int count = 0;

            // This loop visits every row, the trailing blank one included, and relies on the
            // PendingId and Qty test to leave that row out.
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                // Only rows raised against a pending document with a positive quantity set it off,
                // by quantity; free quantity is not included.
                if (data.PendingId > 0 && data.Qty > 0)
                {
                    count++;
                    XElement prodDataXEle = new XElement("PendingSetoffData",
                                   new XAttribute("PendingId", data.PendingId),
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", data.RNo),
                                   new XAttribute("PendingSetoffValue", data.Qty));
                    xEleprodPendingSetoffData.Add(prodDataXEle);
                }
            }

            // Bill adjustment set-offs number their rows from 1 again, separate from the product
            // rows above.
            count = 0;

            // RNo is counted the same way as in GetBillsAdjustmentDataXElement, which keeps the
            // same rows in the same order, so each set-off lines up with its adjustment row.
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                if (data.Adjustments > 0)
                {
                    count++;
                    XElement prodDataXEle = new XElement("PendingSetoffData",
                                   new XAttribute("PendingId", data.PendingId),
                                   new XAttribute("MenuItemId", _menuItemId),
                                   new XAttribute("TransId", _transId),
                                   new XAttribute("RNo", count),
                                   new XAttribute("PendingSetoffValue", data.Adjustments));
                    xEleprodPendingSetoffData.Add(prodDataXEle);
                }
            }
            return xEleprodPendingSetoffData;
        }


        /// <summary>
        /// Builds StockLedger movements, using a new VoucherDataHelper for each element. Each
        /// filled row's Size and Color must be non-null because their Id is read, and rows use the
        /// RNo already set on them.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput(bool editMode)
        {
            XElement prodStockLedgerEle = new XElement("StockLedger");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                // Same trailing-row skip as GetProductsDataXElementRowWise.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;

                    // A row raised against an SOCREDIT pending writes an extra movement for its
                    // quantity and value in the transit bin, in the other quantity column from the
                    // normal receipt below.
                    if (data.PendingTypeId == Convert.ToInt32(PendingType.SOCREDIT) && data.PendingId > 0)
                    {
                        // For an SOCREDIT row with Qty 5, FreeQty 1 and CPValue 500, this writes 6
                        // and 500 in the second quantity and value pair for the transit bin. The
                        // block below writes 6 and 500 in the first pair for the storage bin.
                        XElement prodStockLedgerSokcreditEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                                             _transId,
                                                                                             data.RNo,
                                                                                             _headerData.DateAsString,
                                                                                             _headerData.Branch.Id,
                                                                                             _headerData.Location.Id,
                                                                                             data.Product.Id,
                                                                                             0,
                                                                                             0,
                                                                                             (data.Qty + data.FreeQty),
                                                                                             data.CPValue,
                                                                                             data.Size.Id,
                                                                                             data.Color.Id,
                                                                                             _headerData.TransitBin.Id,
                                                                                             0,
                                                                                             string.Empty,
                                                                                             0);
                        prodStockLedgerEle.Add(prodStockLedgerSokcreditEle);
                    }

                    // Every row except an SORETURN row is received into the storage bin for
                    // quantity plus free quantity at the row's value.
                    if (data.PendingTypeId != Convert.ToInt32(PendingType.SORETURN))
                    {
                        XElement prodStockLedgerEle1 = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                                             _transId,
                                                                                             data.RNo,
                                                                                             _headerData.DateAsString,
                                                                                             _headerData.Branch.Id,
                                                                                             _headerData.Location.Id,
                                                                                             data.Product.Id,
                                                                                             (data.Qty + data.FreeQty),
                                                                                             data.CPValue,
                                                                                             0,
                                                                                             0,
                                                                                             data.Size.Id,
                                                                                             data.Color.Id,
                                                                                             _headerData.StorageBin.Id,
                                                                                             0,
                                                                                            string.Empty,
                                                                                             0);
                        prodStockLedgerEle.Add(prodStockLedgerEle1);
                    }
                }
            }
            return prodStockLedgerEle;
        }

        /// <summary>
        /// Builds StockValuation entries in the same row order as the stock ledger, each with the
        /// header currency and exchange rate. Converted values are CPValue × ExchangeRate, so 500
        /// at rate 2 gives 1000. Rows must already carry their RNo.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement prodStockValuationEle = new XElement("StockValuation");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Same SOCREDIT test as the stock ledger. Only a row with a pending id gets
                    // the transit entry, with quantity and value in the second pair.
                    if (data.PendingTypeId == Convert.ToInt32(PendingType.SOCREDIT) && data.PendingId > 0)
                    {
                        XElement prodStockValuationSokcreditEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                                          _transId,
                                                                                          data.RNo,
                                                                                          _headerData.DateAsString,
                                                                                          _headerData.TransitBin.Id,
                                                                                          data.Product.Id,
                                                                                          0,
                                                                                          0,
                                                                                          0,
                                                                                          (data.Qty + data.FreeQty),
                                                                                          data.CPValue,
                                                                                          (data.CPValue * _headerData.ExchangeRate),
                                                                                          _headerData.Currency.Id,
                                                                                          _headerData.ExchangeRate,
                                                                                          0);
                        prodStockValuationEle.Add(prodStockValuationSokcreditEle);
                    }

                    // SORETURN rows write only the free quantity to the storage bin;
                    // currentBalance is 0, so the value and converted value are both 0.
                    if (data.PendingTypeId == Convert.ToInt32(PendingType.SORETURN))
                    {
                        decimal currentBalance = 0;
                        // 0 × Qty is always 0.
                        decimal currentBalanceConv = currentBalance * data.Qty;


                        // Unlike the stock ledger, an SORETURN row still writes a storage-bin
                        // entry here, with FreeQty in the first quantity position and zero values;
                        // FreeQty 2 writes 2 at value 0.
                        XElement prodStockValuationEsoreturnEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                                          _transId,
                                                                                          data.RNo,
                                                                                          _headerData.DateAsString,
                                                                                          _headerData.StorageBin.Id,
                                                                                          data.Product.Id,
                                                                                          data.FreeQty,
                                                                                          currentBalanceConv,
                                                                                          (currentBalanceConv * _headerData.ExchangeRate),
                                                                                          0,
                                                                                          0,
                                                                                          0,
                                                                                          _headerData.Currency.Id,
                                                                                          _headerData.ExchangeRate,
                                                                                          0);
                        prodStockValuationEle.Add(prodStockValuationEsoreturnEle);
                    }
                    else
                    {
                        XElement prodStockValuationEle1 = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                                          _transId,
                                                                                          data.RNo,
                                                                                          _headerData.DateAsString,
                                                                                          _headerData.StorageBin.Id,
                                                                                          data.Product.Id,
                                                                                          (data.Qty + data.FreeQty),
                                                                                          data.CPValue,
                                                                                          (data.CPValue * _headerData.ExchangeRate),
                                                                                          0,
                                                                                          0,
                                                                                          0,
                                                                                          _headerData.Currency.Id,
                                                                                          _headerData.ExchangeRate,
                                                                                          0);
                        prodStockValuationEle.Add(prodStockValuationEle1);
                    }
                }
            }
            return prodStockValuationEle;
        }

        /// <summary>
        /// Gross, discount and adjustment totals are written as 0; qty, tax totals, net, charges,
        /// round-off, bill value and balance come from the footer.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryDataXEle = new XElement("Summary");

            // Footer values are written as they stand. UpdateSummaryData, and either the charge
            // summary or SummaryFillingProcess, must have run for them to match the rows.
            // RoundoffType must be non-null. AssVal carries the footer CPValue.
            XElement dataXEle = new XElement("SummaryData",
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("Qty", _footerData.Qty),
                               new XAttribute("QtyInBase", 0),
                               new XAttribute("Gross", 0),
                               new XAttribute("Disc", 0),
                               new XAttribute("AddlDisc", 0),
                               new XAttribute("GrossMinusDisc", 0),
                               new XAttribute("AssVal", _footerData.CPValue),
                               new XAttribute("ServiceTax", _footerData.ST),
                               new XAttribute("BED", 0),
                               new XAttribute("EdCess", _footerData.Cess),
                               new XAttribute("SHEdCess", 0),
                               new XAttribute("CST", _footerData.CST),
                               new XAttribute("VAT", _footerData.VAT),
                               new XAttribute("AddlVAT", 0),
                               new XAttribute("Net", _footerData.Net),
                               new XAttribute("Charges", _footerData.Charges),
                               new XAttribute("Deductions", _footerData.Deductions),
                               new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                               new XAttribute("Roundoff", _footerData.Roundoff),
                               new XAttribute("BillValue", _footerData.BillValue),
                               new XAttribute("Adjusted", 0),
                               new XAttribute("Payment", 0),
                               new XAttribute("Balance", _footerData.Balance),
                               new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                               new XAttribute("BillDisc", _footerData.BillDisc),
                               new XAttribute("TDS", 0),
                               new XAttribute("OtherCosts", 0));

            summaryDataXEle.Add(dataXEle);
            return summaryDataXEle;
        }

        /// <summary>
        /// Only positive adjustments are written, and they are numbered 1..n in the order they are
        /// kept.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement xEleBillAdjustmentsData = new XElement("BillsAdjusment");
            int index = 0;
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource)
            {
                if (data.Adjustments > 0)
                {
                    index++;

                    // Adjustments is written twice, as PendingSetoffValue and AmountAdjust,
                    // alongside the adjusted bill's date, voucher number, transaction, raised
                    // amount and balance.
                    XElement BillsAdjustmentsDataXEle = new XElement("BillsAdjusmentData",
                               new XAttribute("MenuItemId", _menuItemId),
                               new XAttribute("TransId", _transId),
                               new XAttribute("RNo", index),
                               new XAttribute("PendingSetoffValue", data.Adjustments),
                               new XAttribute("PendingId", data.PendingId),
                               new XAttribute("Date", data.Date),
                               new XAttribute("VoucherNo", data.VoucherNo),
                               new XAttribute("AgainstTransId", data.AgainstTransId),
                               new XAttribute("PendingRaised", data.PendingRaised),
                               new XAttribute("Balance", data.Balance),
                               new XAttribute("AmountAdjust", data.Adjustments),
                               new XAttribute("TabId", 0));
                    xEleBillAdjustmentsData.Add(BillsAdjustmentsDataXEle);
                }
            }
            return xEleBillAdjustmentsData;
        }

        /// <summary>
        /// Returns an empty VoucherDocuments element when no path is set. Otherwise one row holds
        /// the three paths, each empty when unset, and the three photo columns as empty text.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement docXEle = new XElement("VoucherDocuments");

            // Writes a document row only when at least one path is set.
            if (!String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1) || !String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2) || !String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
            {
                // Each stored path is cut by the length of this base directory.
                string root = AppDomain.CurrentDomain.BaseDirectory;
                string path1 = string.Empty;
                if (!String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath1))
                {
                    // Paths are stored relative to the application folder by removing its length
                    // from the front; this assumes each path starts with that folder and throws if
                    // a path is shorter than it.
                    path1 = _documentAttachmentsData.DocumentPath1.Remove(0, root.Length);
                }
                string path2 = string.Empty;
                if (!String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath2))
                {
                    // If the base directory is 7 characters long, a 17-character path keeps its
                    // last 10 characters.
                    path2 = _documentAttachmentsData.DocumentPath2.Remove(0, root.Length);
                }
                string path3 = string.Empty;
                if (!String.IsNullOrEmpty(_documentAttachmentsData.DocumentPath3))
                {
                    path3 = _documentAttachmentsData.DocumentPath3.Remove(0, root.Length);
                }
                XElement dataXEle = new XElement("VoucherDocumentsData",
                                      new XAttribute("MenuItemId", _menuItemId),
                                      new XAttribute("TransId", _transId),
                                      new XAttribute("DocumentPath1", path1),
                                      new XAttribute("DocumentPhoto1", ""),
                                      new XAttribute("DocumentPath2", path2),
                                      new XAttribute("DocumentPhoto2", ""),
                                      new XAttribute("DocumentPath3", path3),
                                      new XAttribute("DocumentPhoto3", ""));
                docXEle.Add(dataXEle);
            }
            return docXEle;
        }

        /// <summary>
        /// Writes one BodyTaxAccountsData per filled row, keyed by the row's RNo, with its VAT, CST
        /// and service tax account ids. BEDAccountId and SHEdCessAccountId are always 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement leadgerXele = new XElement("BodyTaxAccounts");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                count++;
                // count is incremented before the test, so this also skips only the trailing blank
                // row, the same as the Count - 1 test used in the other row loops.
                if (count < _bodyDataSource.Count)
                {
                    long edCessAccId = 0;

                    // The cess account is written only for CESS or SCESS tax types; otherwise 0.
                    if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CESS)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.SCESS)))
                        edCessAccId = data.CessAccountId;

                    XElement xEleleadger = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", data.RNo),
                        new XAttribute("VATAccountId", data.VATAccountId),
                        new XAttribute("CSTAccountId", data.CSTAccountId),
                        new XAttribute("STAccountId", data.STAccountId),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", edCessAccId),
                        new XAttribute("SHEdCessAccountId", 0));
                    leadgerXele.Add(xEleleadger);
                }
            }
            return leadgerXele;
        }

        /// <summary>
        /// Edit-mode and new-entry barcode output are built the same way; row number and barcode
        /// row number are both the 1-based position in the grid, and every row is visited.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            // Every row is passed, the trailing blank one included, so each row's Product must be
            // non-null here because Product.Id is read. Quantity is Qty plus FreeQty, so 10 and 2
            // give 12.
            VoucherDataHelper upDc = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                count++;

                XElement barcodeSubXEle = upDc.GetAccountingBarcodesXelementData(_menuItemId,
                                                _transId,
                                                count,
                                                count,
                                                _headerData.Branch.Id,
                                                _headerData.Location.Id,
                                                _headerData.StorageBin.Id,
                                                data.ENCode,
                                                data.Product.Id,
                                                0,
                                                0,
                                                0,
                                                0,
                                                0,
                                                0,
                                                data.Qty + data.FreeQty,
                                                 0,
                                                0,
                                                string.Empty,
                                                 data.PLUCode,
                                                 0, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SalesDiscount, 0, string.Empty, 0, 0, 0);
                barcodeXEle.Add(barcodeSubXEle);
            }
            return barcodeXEle;
        }

        /// <summary>
        /// Numbers come from grid position, not from data.RNo, so in RMA edit mode they can differ
        /// from the RNo written to Products.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper upDc = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int count = 0;
            foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
            {
                // count is passed twice, as the row number and as the barcode row number, so both
                // follow grid order.
                count++;

                // Like the edit-mode builder, this reads Product.Id for every row, the trailing
                // one included.
                XElement barcodeSubXEle = upDc.GetAccountingBarcodesXelementData(_menuItemId,
                                                _transId,
                                                count,
                                                count,
                                                _headerData.Branch.Id,
                                                _headerData.Location.Id,
                                                _headerData.StorageBin.Id,
                                                data.ENCode,
                                                data.Product.Id,
                                                0,
                                                0,
                                                0,
                                                0,
                                                0,
                                                0,
                                                data.Qty + data.FreeQty,
                                                 0,
                                                0,
                                                string.Empty,
                                                 data.PLUCode,
                                                 0, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SalesDiscount, 0, string.Empty, 0, 0, 0);
                barcodeXEle.Add(barcodeSubXEle);
            }
            return barcodeXEle;
        }

        /// <summary>
        /// Delegates unchanged to FillingValuesForServer with the same three arguments.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Dispatches each section of a saved voucher by element name. The expected shape is root,
        /// then one or more wrappers, then sections. The Header section is applied only when
        /// requiredClear is set, so a merge keeps the current header. Any exception is swallowed,
        /// which can leave the model partly filled.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            try
            {
                foreach (XElement hdrEle in editedDataXEle.Elements())
                {
                    // pendingEle is a fresh, empty container passed as the accepted/rejected
                    // element; BodyFillingValues does not read it.
                    XElement pendingEle = new XElement("Data");
                    // Sections are applied in document order. With requiredClear set, two Products
                    // sections each clear the grid, so only the last one survives. Without it, the
                    // second section first removes the grid's last row, then appends.
                    foreach (XElement dtaEle in hdrEle.Elements())
                    {
                        if (dtaEle.Name.ToString() == "Header")
                        {
                            if (requiredClear)
                            {
                                HeaderFillingValues(dtaEle, editMode);
                            }
                        }
                        else if (dtaEle.Name.ToString() == "Products")
                        {
                            // Summary totals are recomputed right after the rows load, before the
                            // Summary section sets charges, bill discount and round-off.
                            BodyFillingValues(dtaEle, pendingEle, requiredClear, 0);
                            // Because 0 was passed as the pending type, every row loaded here has
                            // PendingTypeId 0.
                            UpdateSummaryData();
                        }
                        else if (dtaEle.Name.ToString() == "ChargesDeductions")
                        {
                            ChargesDeductionsFillingValues(dtaEle);
                            // Sets footer Charges and Deductions from the loaded lines. A Summary
                            // section later in the same load overwrites both with the saved
                            // values.
                            UpdateChargedDeductionsSummary();
                        }
                        else if (dtaEle.Name.ToString() == "Summary")
                        {
                            SummaryFillingProcess(dtaEle);
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Charges and Deductions are required; BillDiscRate, BillDisc and Roundoff are optional
        /// and keep their current values when absent.
        /// </summary>
        private void SummaryFillingProcess(XElement headerXEle)
        {
            foreach (XElement transactionDataXEle in headerXEle.Elements())
            {
                if (transactionDataXEle.Name.ToString() == "SummaryData")
                {
                    // Charges and Deductions replace the totals summed from the charge lines,
                    // while TotalCharges stays as UpdateChargedDeductionsSummary left it. A
                    // missing Charges or Deductions attribute throws, and FillingValuesForServer
                    // swallows the exception.
                    _footerData.Charges = Convert.ToDecimal(transactionDataXEle.Attribute("Charges").Value);
                    _footerData.Deductions = Convert.ToDecimal(transactionDataXEle.Attribute("Deductions").Value);

                    if (transactionDataXEle.Attribute("BillDiscRate") != null)
                    {
                        _footerData.BillDiscRate = Convert.ToDecimal(transactionDataXEle.Attribute("BillDiscRate").Value);
                    }

                    if (transactionDataXEle.Attribute("BillDisc") != null)
                    {
                        _footerData.BillDisc = Convert.ToDecimal(transactionDataXEle.Attribute("BillDisc").Value);
                    }

                    if (transactionDataXEle.Attribute("Roundoff") != null)
                    {
                        _footerData.Roundoff = Convert.ToDecimal(transactionDataXEle.Attribute("Roundoff").Value);
                    }
                }
            }
        }

        /// <summary>
        /// In edit mode the saved TransId and Date are kept. Otherwise TransId is 0 and the date is
        /// now, so saving creates a new voucher from the copied data.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child is applied whatever its name. With several children, later ones overwrite
            // earlier ones field by field, and attributes absent from a child leave the current
            // value.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {

                // editMode is tested once per child, so every child resets _transId and the date.
                if (editMode)
                {
                    // In edit mode TransId and Date must be present, or reading Value throws.
                    _transId = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerDataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                if (headerDataXEle.Attribute("BranchId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    // Branch, party and contra account are accepted only through
                    // ValidateWithGivenIdAndList against the lists that are loaded, unlike the
                    // other header fields.
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(data, BranchList);
                }

                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    // Location, price list, agent, transporter, voucher type, executive, transit
                    // bin, tax class, currency and bin are resolved with GetCommonMstData from the
                    // attribute text, with no list check.
                    _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }

                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(data, PartyList);
                }

                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(data, ContraAccountList);
                }

                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                }

                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    // A saved RoundoffAccountId replaces the account that
                    // SetRoundoffAccountByLoginUserSession chose in the constructor.
                    _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                }

                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(headerDataXEle.Attribute("PriceListId").Value);
                }

                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(headerDataXEle.Attribute("AgentId").Value);
                }

                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(headerDataXEle.Attribute("TransporterId").Value);
                }

                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstData(headerDataXEle.Attribute("VoucherTypeId").Value);
                }

                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                }

                // BeatId in the header is kept as the copied voucher number and not mapped to a
                // master record.
                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    _copyVNoNo = Convert.ToInt64(headerDataXEle.Attribute("BeatId").Value);
                }

                // RouteId in the header is loaded as the transit bin.
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                }

                // OrderVNoId holds the Inclusive flag written as 0 or 1 by GetHeaderDataXElement.
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // Convert.ToBoolean on an int gives false for 0 and true for any other value,
                    // so "2" also sets Inclusive.
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("OrderVNoId").Value));
                }
                if (headerDataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                }
                if (headerDataXEle.Attribute("RefBillDate") != null)
                {
                    // Convert.ToDateTime parses with the current culture. Text it cannot parse
                    // throws, FillingValuesForServer swallows the exception, and the fields and
                    // sections after this point are not applied.
                    _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                }

                if (headerDataXEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                }

                if (headerDataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = headerDataXEle.Attribute("MRVNoId").Value;
                }

                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                }

                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);

                }

                // BEDAccountId carries the barcode policy id. It is matched against
                // BarCodePolicyList, and the current policy is kept when nothing matches, for
                // example when that list has not been filled.
                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // Attribute value is converted once per policy compared.
                    List<BarcodePolicyMstData> policeStyles = BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    if (policeStyles != null && policeStyles.Count > 0)
                    {
                        // Only the first matching policy is used.
                        _headerData.BarcodePolicyData = policeStyles[0];
                    }
                }


                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);

                }

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    // BinId restores the storage bin that GetHeaderDataXElement wrote from
                    // StorageBin. AddProductDatatoDataGrid compares this bin with EditBinId.
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }
            }
        }

        /// <summary>
        /// Turns each ProductsData element into a new row bound to this model. It resolves masters
        /// by id, applies pending quantities, bin overrides and header fallbacks, and appends the
        /// row in XML order. Unlike ChargesDeductionsFillingValues, it adds no blank entry row
        /// after the loaded rows.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired)
            {
                // With clearingRequired the grid is emptied first, so the loaded rows replace
                // every existing row.
                _bodyDataSource.Clear();
            }
            else
            {
                // When the grid is not cleared, the trailing blank entry row is dropped first, so
                // loaded rows are appended after the existing filled rows. This throws if the grid
                // is empty.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement productsDataXEle in productsXEle.Elements())
            {
                // Elements other than ProductsData are ignored. ProductId, BinId, RNo,
                // ContraAccountId, UnitId, CF, Qty, MRP, Rate, DiscRate, ExecutiveId and LineInfo
                // must be present, or reading the attribute's Value throws.
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    RetailPurchaseVoucherBodyData data = new RetailPurchaseVoucherBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    // Both bins start from BinId. The TransitBinId, StorageBinId, AcceptedBinId
                    // and RejectedBinId attributes further down override them, and the later ones
                    // win, so AcceptedBinId beats StorageBinId and RejectedBinId beats
                    // TransitBinId.
                    data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);
                    data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("BinId").Value);

                    // RNo comes from the saved row, so in RMA edit mode
                    // GetProductsDataXElementRowWise keeps it for these rows.
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);

                    // The product lookup must return an object, since its Id is read here.
                    ItemAttributesData prodAttrData = _mph.GetMstAttributesDataByGivenId(data.Product.Id);

                    // On reload, AreaId, BeatId and RouteId fill Brand, Category and SubCategory,
                    // each looked up only in its own master list.
                    if (productsDataXEle.Attribute("AreaId") != null)
                        data.Brand = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("AreaId").Value, BrandList);

                    if (productsDataXEle.Attribute("BeatId") != null)
                        data.Category = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("BeatId").Value, CategoryList);

                    if (productsDataXEle.Attribute("RouteId") != null)
                        data.SubCategory = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RouteId").Value, SubCategoryList);

                    if (productsDataXEle.Attribute("ColorId") != null)
                        data.Color = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("ColorId").Value, ColorList);

                    if (productsDataXEle.Attribute("SizeId") != null)
                        data.Size = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("SizeId").Value, SizeList);

                    // Type uses GetCommonMstData rather than a master list, unlike the attributes
                    // above it.
                    if (productsDataXEle.Attribute("TypeId") != null)
                        data.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);

                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ContraAccountId").Value);
                    data.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);

                    if (productsDataXEle.Attribute("RackId") != null)
                        data.Rack = lh.GetCommonMstDataByGivenList(productsDataXEle.Attribute("RackId").Value, RacksLIst);

                    if (productsDataXEle.Attribute("StyleNo") != null)
                        data.StyleNo = productsDataXEle.Attribute("StyleNo").Value;

                    if (productsDataXEle.Attribute("UPLUG") != null)
                        data.UPLUG = Convert.ToInt32(productsDataXEle.Attribute("UPLUG").Value);

                    // A row saved with no valid contra account falls back to the header's contra
                    // account, so the ledger posting for the row still has an account.
                    if (data.ContraAccount.Id == 0)
                    {
                        // The header's ContraAccount must already be set when a row needs this
                        // fallback, since its Id is read.
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(_headerData.ContraAccount.Id.ToString());
                    }

                    data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // The caller's pending type is stored as its integer value on every row of
                    // this load; the stock builders branch on this value.
                    data.PendingTypeId = Convert.ToInt32(pendingType);

                    if (productsDataXEle.Attribute("PendingVNo") != null)
                    {
                        data.PendingVNo = productsDataXEle.Attribute("PendingVNo").Value;
                    }

                    if (productsDataXEle.Attribute("PendingVNoDate") != null)
                    {
                        data.PendingVDate = Convert.ToDateTime(productsDataXEle.Attribute("PendingVNoDate").Value);
                        // The same text is kept twice: parsed, as PendingVDate, and raw, as
                        // PendingDate.
                        data.PendingDate = productsDataXEle.Attribute("PendingVNoDate").Value;
                    }

                    if (productsDataXEle.Attribute("RefBillNo") != null)
                    {
                        data.PendingRefBillNo = productsDataXEle.Attribute("RefBillNo").Value;
                    }

                    if (productsDataXEle.Attribute("RefBillDate") != null)
                    {
                        data.PendingRefBillDate = productsDataXEle.Attribute("RefBillDate").Value;
                    }

                    // Pending quantities are divided by CF to turn them into row units; a CF of 0
                    // makes these divisions throw.
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);

                    if (productsDataXEle.Attribute("PendingQty") != null)
                    {
                        // PendingQty 24 with CF 12 gives 2 row units; PendingBalanceQty is
                        // converted the same way.
                        data.PendingQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingQty").Value) / data.CF;
                    }

                    if (productsDataXEle.Attribute("PendingBalanceQty") != null)
                    {
                        data.PendingBalanceQty = Convert.ToDecimal(productsDataXEle.Attribute("PendingBalanceQty").Value) / data.CF;
                    }

                    // The same PendingId fills both PendingId and AgainstRNo;
                    // GetProductsDataXElementRowWise writes AgainstRNo back out as PendingId.
                    if (productsDataXEle.Attribute("PendingId") != null)
                    {
                        data.PendingId = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                        data.AgainstRNo = Convert.ToInt64(productsDataXEle.Attribute("PendingId").Value);
                    }

                    // A row loaded against a pending document takes its still-open balance as Qty,
                    // and only falls back to the saved Qty when no balance is left.
                    if (data.PendingBalanceQty > 0)
                    {
                        // PendingBalanceQty 3 overrides a saved Qty of 5, so the row loads with 3;
                        // a balance of 0 keeps 5.
                        data.Qty = data.PendingBalanceQty;
                    }
                    else
                    {
                        data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    }

                    // Stores the loaded quantity so that stock balance checks in the original bin
                    // can add it back; see AddProductDatatoDataGrid.
                    data.PendingRaisedQty = data.Qty;

                    if (productsDataXEle.Attribute("FreeQty") != null)
                    {
                        data.FreeQty = Convert.ToDecimal(productsDataXEle.Attribute("FreeQty").Value);
                    }

                    data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    data.BasicCost = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);

                    // A child element, when present, overrides the purchase rate and sales rate
                    // with its PRate and SalesRate.
                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("PRate") != null)
                        data.BasicCost = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("PRate").Value);

                    if (productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 && productsDataXEle.Elements().ToList()[0].Attribute("SalesRate") != null)
                        data.SalesPrice = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SalesRate").Value);

                    // Gross is computed from the final BasicCost, so it reflects the PRate
                    // override; with Qty 4 and rate 12.50, Gross is 50.
                    data.Gross = data.Qty * data.BasicCost;
                    // DiscRate is loaded into Disc1Percentage and SDiscRate into SalesDiscount,
                    // as GetProductsDataXElementRowWise writes them.
                    data.Disc1Percentage = Convert.ToDecimal(productsDataXEle.Attribute("DiscRate").Value);

                    if (productsDataXEle.Attribute("SDiscRate") != null)
                        data.SalesDiscount = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);

                    if (productsDataXEle.Attribute("ServiceTaxRate") != null)
                    {
                        data.STRate = Convert.ToDecimal(productsDataXEle.Attribute("ServiceTaxRate").Value);
                    }

                    // The cess rate is kept only when the row's tax type is CESS or SCESS;
                    // otherwise the saved rate is ignored.
                    if (productsDataXEle.Attribute("EdCessRate") != null)
                    {
                        // taxTypeId is read from the row as it stands after Product and the other
                        // fields above were set; this method sets no tax type itself.
                        if (data.taxTypeId.Equals(Convert.ToInt32(TaxType.CESS)) || data.taxTypeId.Equals(Convert.ToInt32(TaxType.SCESS)))
                            data.CessRate = Convert.ToDecimal(productsDataXEle.Attribute("EdCessRate").Value);
                    }

                    if (productsDataXEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(productsDataXEle.Attribute("VATRate").Value);
                    }

                    if (productsDataXEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(productsDataXEle.Attribute("CSTRate").Value);
                    }

                    data.Executive = lh.GetCommonMstData(productsDataXEle.Attribute("ExecutiveId").Value);

                    // An executive id of 0 on the row means the row uses the header's executive.
                    if (data.Executive.Id == 0)
                    {
                        // Uses the header's executive as it stands at load time, so the Header
                        // section should come before Products.
                        data.Executive = _headerData.Executive;
                    }

                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    if (productsDataXEle.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("TransitBinId").Value);
                    }

                    if (productsDataXEle.Attribute("StorageBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("StorageBinId").Value);
                    }

                    if (productsDataXEle.Attribute("AcceptedBinId") != null)
                    {
                        data.StorageBin = lh.GetCommonMstData(productsDataXEle.Attribute("AcceptedBinId").Value);
                    }

                    if (productsDataXEle.Attribute("RejectedBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(productsDataXEle.Attribute("RejectedBinId").Value);
                    }

                    if (productsDataXEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(productsDataXEle.Attribute("Date1").Value);

                    if (productsDataXEle.Attribute("Narration4") != null)
                        data.Narration4 = productsDataXEle.Attribute("Narration4").Value;

                    if (productsDataXEle.Attribute("Narration5") != null)
                        data.Narration5 = productsDataXEle.Attribute("Narration5").Value;


                    _bodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Rebuilds the charges grid from scratch. AccountId, Charges, Deductions and LineInfo are
        /// required; the optional rates and executive are applied only when present.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Existing lines, the blank entry row included, are removed before loading.
            _chargesDeductionDataSource.Clear();
            foreach (XElement ChargesDeductionsDataXEle in headerXEle.Elements())
            {
                if (ChargesDeductionsDataXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each loaded line takes the header date and tax class, so the header must
                    // already be loaded.
                    ChargesDeductionData data = new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "1");
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(ChargesDeductionsDataXEle.Attribute("AccountId").Value);
                    // Charges and Deductions are restored as saved amounts. Only the VAT, CST and
                    // cess rates are read back, not tax amounts.
                    data.Charges = Convert.ToDecimal(ChargesDeductionsDataXEle.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(ChargesDeductionsDataXEle.Attribute("Deductions").Value);

                    if (ChargesDeductionsDataXEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(ChargesDeductionsDataXEle.Attribute("VATRate").Value);

                    if (ChargesDeductionsDataXEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(ChargesDeductionsDataXEle.Attribute("CSTRate").Value);

                    if (ChargesDeductionsDataXEle.Attribute("EdCessRate") != null)
                        data.CessRate = Convert.ToDecimal(ChargesDeductionsDataXEle.Attribute("EdCessRate").Value);

                    if (ChargesDeductionsDataXEle.Attribute("ExecutiveId") != null)
                        data.Executive = lh.GetMasterDataFromDataBaseUsingMstId(ChargesDeductionsDataXEle.Attribute("ExecutiveId").Value);

                    data.LineInfo = ChargesDeductionsDataXEle.Attribute("LineInfo").Value;
                    _chargesDeductionDataSource.Add(data);
                }
            }
            // Adds back the trailing blank entry row that the charges grid and the ledger loop
            // expect after the filled rows.
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "1"));
        }


        /// <summary>
        /// Leaves the trailing blank rows out; callers that need them must add them back.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            // Bill adjustments, attachments, header and footer are left as they are.
            _chargesDeductionDataSource.Clear();
        }

        /// <summary>
        /// Tax rates come only from a tax class with an id above 0. Product taxes are tried first,
        /// then the product's parent group when group-wise taxes are enabled; anything else sets
        /// VAT and CST to 0.
        /// </summary>
        public void SetTaxRates(RetailPurchaseVoucherBodyData data)
        {
            DateTime headerDate = _headerData.Date;
            CommonMstData taxClass = _headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                // data.Product must be set. Its Id selects the product's tax rows, and ParentId is
                // used only for the group-wise fallback.
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(data.Product.Id);

                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource, data);
                }
                else
                {
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(data.Product.ParentId);

                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource, data);
                        }
                        else
                        {
                            data.VATRate = 0;
                            data.CSTRate = 0;
                        }
                    }
                    else
                    {
                        data.VATRate = 0;
                        data.CSTRate = 0;
                    }
                }
            }
            else
            {
                data.VATRate = 0;
                data.CSTRate = 0;
            }
        }

        /// <summary>
        /// Uses the newest tax entry for this tax class that is already in force on the header
        /// date; with entries from the 1st and the 15th and a date of the 20th, the 15th entry
        /// wins. Its rate set must be in the session's tax rate list, or both rates are 0.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource, RetailPurchaseVoucherBodyData data)
        {
            // Entries that share the newest date keep their list order, because LINQ orderby is a
            // stable sort, so the first of them in taxesDataSource wins.
            var result = from vd in taxesDataSource

                         orderby vd.EffectiveFrom descending
                         where vd.EffectiveFrom <= headerDate
                         where vd.TaxClass.Id.Equals(taxClass.Id)
                         select vd;

            var taxList = result.ToList();

            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Only the first session entry whose BaseData.Id equals the chosen entry's
                // TaxRates.Id is used.
                List<TalleTor.DataModel.TaxRatesData> taxRatesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();

                if (taxRatesList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRates = taxRatesList[0];
                    data.VATRate = taxRates.VATRate;
                    data.CSTRate = taxRates.CSTRate;
                }
                else
                {
                    data.VATRate = 0;
                    data.CSTRate = 0;
                }
            }
            else
            {
                data.VATRate = 0;
                data.CSTRate = 0;
            }
        }

        /// <summary>
        /// Renumbers every row 1..n as a side effect, even when a duplicate is found. Returns false
        /// when any product id appears more than once, and always true when the option is off.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            bool flag = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase)
            {
                int count = 0;
                foreach (RetailPurchaseVoucherBodyData data in _bodyDataSource)
                {
                    count++;
                    data.RNo = count;
                    // Every row, including the trailing blank one, needs a Product here or this
                    // throws.
                    List<RetailPurchaseVoucherBodyData> result = _bodyDataSource.Where(x => x.Product.Id == data.Product.Id).ToList();

                    // Products 5, 7 and 5 give match counts 2, 1 and 2, so the result is false.
                    // The loop still runs to the end and renumbers all three rows.
                    if (result != null && result.Count() > 1)
                    {
                        flag = false;
                    }
                }
                return flag;
            }
            else
                return flag;
        }

        /// <summary>
        /// HeaderFillingValues and BodyFillingValues pass the branch, party and contra account
        /// lists to ValidateWithGivenIdAndList for loaded ids. These lists start empty here.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<CommonMstData> ToLocationList = new List<CommonMstData>();
        public List<CommonMstData> ToStorageBinList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();

        /// <summary>
        /// Highest row number already saved; in RMA edit mode GetProductsDataXElementRowWise
        /// numbers new rows after it. It starts at 0, so new rows then count from 1.
        /// </summary>
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;

        /// <summary>
        /// Set by HeaderFillingValues from the header's BeatId attribute.
        /// </summary>
        public long _copyVNoNo = 0;

        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();

        /// <summary>
        /// Filled once by GetMonthsList and GetYerasList during construction.
        /// </summary>
        public List<CommonMstData> MonthsList = new List<CommonMstData>();
        public List<CommonMstData> YearsList = new List<CommonMstData>();

        public List<CommonMstData> ProductsList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();

        public bool isRestore = false;
    }
}
