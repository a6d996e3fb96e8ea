/*
 * Holds the state of one stock-transfer voucher screen (header, grid rows, footer totals and
 * charge lines) and turns it into the XML sections a save sends, and it also rebuilds that state
 * from saved XML. On save, GetProductsDataXElementRowWise or its import twin numbers the rows
 * first, and the ledger, valuation, body-tax and some pending builders then key their entries by
 * those numbers, while every pending builder draws ids from the shared _pendingId counter.
 * Transfer out (STO) books stock leaving the header bin and transfer in (STI) books it arriving
 * there. When the transit bin is on, the import variants add a matching entry at the transit or
 * destination bin for each row. Reloading runs the other way: FillingValuesForServer and the
 * copy-voucher path route each Header and Products section to a filling method and then recompute
 * the footer through UpdateSummaryData. The validation methods check the header and the grid
 * before any of the builders run.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Data;
using System.Windows;

using TalleTor.DataModel;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;

namespace PrivoLia
{
    /// <summary>
    /// Every builder reads the live header, grid and footer objects at the moment it is called, so
    /// a save must run only after the screen has pushed its edits into them, and the builders for
    /// one save must all see the same grid.
    /// </summary>
    public class SMStockTransfersViewModel
    {
        #region Properties

        /// <summary>
        /// Created once in the constructor and never replaced here; the filling methods only
        /// overwrite its properties. Almost every builder dereferences Branch, Location,
        /// StorageBin, Currency, Agent, Transporter and Executive on it for their Id, so each of
        /// these must be non-null before any save builder runs.
        /// </summary>
        public SMStockTransfersHeaderData _headerData;
        /// <summary>
        /// Grid rows in display order. That order drives RNo numbering outside RMA edit mode, the
        /// setoff and STO pending counters and the s serial of every barcode entry, so reordering
        /// rows changes all of these. Being an ObservableCollection, it raises change notifications
        /// on add, remove and clear.
        /// </summary>
        public ObservableCollection<SMStockTransfersBodyData> _bodyDataSource;

        /// <summary>
        /// Running totals. UpdateSummaryData and UpdateChargedDeductionsSummary write into this
        /// object, and GetSummaryDataXElement, GetPendingBalanceDataXElement and the import ledger
        /// read Net, BillValue, Charges, Deductions and Roundoff from it.
        /// </summary>
        public SMStockTransfersSummaryData _footerData;
        /// <summary>
        /// The constructor adds _footerData as the only item, so a grid bound here shows one totals
        /// row whose values change in place as the totals are recomputed.
        /// </summary>
        public ObservableCollection<SMStockTransfersSummaryData> _footerDataSource;

        /// <summary>
        /// Charge and deduction lines. UpdateChargedDeductionsSummary sums their Charges and
        /// Deductions into the footer, and ChargesDeductionsFillingValues rebuilds the list from
        /// XML with a blank entry at the end.
        /// </summary>
        public ObservableCollection<SMChargesAndDeductionsData> _chargesDeductionDataSource;

        /// <summary>
        /// These lookup lists start empty here. BranchList, ToBranchList, PartyList and
        /// ContraAccountList are passed as the second argument to lh.ValidateWithGivenIdAndList
        /// when a saved header is reloaded, so whatever fills them before a reload affects what the
        /// header receives.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<CommonMstData> ToLocationList = new List<CommonMstData>();
        public List<CommonMstData> ToStorageBinList = new List<CommonMstData>();

        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();

        public List<CommonMstData> ProductList = new List<CommonMstData>();
        /// <summary>
        /// Written as MenuItemId on every element built here, next to TransId, so each header, row,
        /// ledger, pending and barcode entry carries both keys.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// 0 for a voucher not yet saved. HeaderFillingValues sets it to the saved id in edit mode
        /// and to 0 otherwise, and the copy path always sets it to 0, so a copy is saved as a new
        /// voucher.
        /// </summary>
        public long _transId;

        /// <summary>
        /// Nothing in this class resets this counter. It is only ever incremented, so ids keep
        /// rising across repeated calls on the same instance, and each save on a fresh instance
        /// starts again from 1.
        /// </summary>
        public long _pendingId;

        /// <summary>
        /// Resolves master records from ids during reload (by database lookup or by
        /// GetCommonMstData) and supplies the server date for the expiry checks.
        /// </summary>
        public ListHelper lh;
        public TrailVersionHelper tvH;
        private VoucherDataHelper vdh;
        private MasterPropertiesHelper _mph;
        private DataConnHelper dch;

        /// <summary>
        /// Highest row number already saved. In RMA edit mode GetProductsDataXElementRowWise
        /// numbers new rows after it. Nothing in this class assigns it, so it stays 0 unless set
        /// from outside, and new rows then start at 1.
        /// </summary>
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        /// <summary>
        /// Id of the voucher that a copy was taken from. GetHeaderDataXElement writes it as BeatId,
        /// and HeaderFillingValues reads it back from BeatId, so a saved copy keeps its source
        /// across reloads.
        /// </summary>
        public long _copyVNoNo = 0;


        public List<CommonMstData> CurrencyList = new List<CommonMstData>();

        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();

        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();

        #region Advanced Properties

        /// <summary>
        /// MonthsList and YearsList are filled once by the constructor through ListPreparation.
        /// ProductsList and the other lists in this block start empty.
        /// </summary>
        public List<CommonMstData> MonthsList = new List<CommonMstData>();
        public List<CommonMstData> YearsList = new List<CommonMstData>();
        public List<CommonMstData> ProductsList = new List<CommonMstData>();


        #endregion

        #region Object Initialization

        /// <summary>
        /// transId arrives as int and is widened into the long field. Inside, the order of steps
        /// matters: _headerData must exist before SetRoundoffAccountByLoginUserSession writes its
        /// RoundoffAccount, or that call would dereference a null header.
        /// </summary>
        public SMStockTransfersViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            #region Helpers
            vdh = new VoucherDataHelper();
            #endregion

            #region Header,Body,Footer Assigning
            // Created before SetRoundoffAccountByLoginUserSession runs further down, because that
            // method reads ContraAccount from this object and writes RoundoffAccount to it.
            _headerData = new SMStockTransfersHeaderData(this);
            _bodyDataSource = new ObservableCollection<SMStockTransfersBodyData>();

            _footerData = new SMStockTransfersSummaryData(this);
            _footerDataSource = new ObservableCollection<SMStockTransfersSummaryData>();
            // Added once here. Later totals update this same object's properties rather than
            // replacing it, so the collection keeps showing the live figures.
            _footerDataSource.Add(_footerData);

            _chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>();
            #endregion

            #region Invoice
            SetRoundoffAccountByLoginUserSession();

            #endregion

            #region ListPreparation

            // Fills only MonthsList and YearsList. The branch, party, account and other lookup
            // lists are left as empty lists.
            ListPreparation();

            #endregion

        }

        private void ListPreparation()
        {
            GetMonthsList();
            GetYerasList();
        }

        #region Lists - Advanced

        private void GetMonthsList()
        {
            // Enum.GetValues returns the members sorted by underlying value, so MonthsList follows
            // the numeric order of Months, whatever order the members are declared in.
            foreach (Months months in Enum.GetValues(typeof(Months)))
            {
                // Month numbers are padded to two digits, so 3 becomes "03".
                int t = Convert.ToInt32(months);

                string s = Convert.ToString(t);
                if (s.Length == 1)
                    s = "0" + s;

                // Id keeps the plain number while Name gets the padded text, so month 3 is stored
                // as Id 3 with Name "03", and month 11 as Id 11 with Name "11".
                CommonMstData c = new CommonMstData(t, s);
                MonthsList.Add(c);
            }
        }

        /// <summary>
        /// Adds one entry per year with Id and Name both set to the year. For example, 2020 becomes
        /// Id 2020 with Name "2020", which gives nine entries in ascending order.
        /// </summary>
        private void GetYerasList()
        {
            // The year range 2017 to 2025 is fixed and inclusive.
            for (int i = 2017; i <= 2025; i++)
            {
                CommonMstData c = new CommonMstData();
                c.Name = Convert.ToString(i);
                c.Id = i;
                YearsList.Add(c);
            }
        }
        #endregion

        #region Validations
        /// <summary>
        /// Alert for negative quantity on grid validation for login user option "EnableNegativeStockWarnings"
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {

            // An empty list means there is nothing to warn about. An empty grid, or both options
            // off, also returns an empty list, so callers cannot tell those cases apart from a
            // clean check.
            List<NegativeBalancesData> ngList = new List<NegativeBalancesData>();

            // Either option turns the check on. This method only reports the products; whether a
            // shortfall blocks the save or only warns is decided by the caller from the returned
            // list.
            if (LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    // The balance is read for every row, including rows that repeat a product,
                    // against the header's branch, location and storage bin, so Branch, Location
                    // and StorageBin must be non-null here, and so must each row's Product.
                    decimal balance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    decimal ng = 0;
                    // ng sums Qty over every row with this product id, not just this row. For
                    // example, two rows of 4 and 3 against a balance of 6 give an ng of 7, which
                    // exceeds 6, so the product is flagged even though neither row alone would be.
                    ng = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                    // A negative stored balance flags the product even when the grid asks for no
                    // stock of it, because the first test does not look at ng.
                    if (balance < 0 || balance < ng)
                    {
                        // The list is keyed by product name, so a product appearing on several
                        // rows is listed once, under the first row that flags it.
                        if (ngList != null && ngList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            NegativeBalancesData n = new NegativeBalancesData();
                            n.Product = data.Product.Name;
                            n.Description = data.Product.Description;
                            ngList.Add(n);
                        }
                    }
                }
            }
            return ngList;
        }
        /// <summary>
        /// Expiry validation for search panel option "DoNotAllowExpiryStockForSales"
        /// </summary>
        public bool DoNotAllowExpiryStockForSearchPanel(long productId, DateTime expiryDate)
        {
            // Defaults to allowed. Only the combination of the option being on, a product that is
            // not a serial-number product and an expiry before today gives false.
            bool status = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                DateTime nowTime = lh.GetServerDate();//serverTime
                MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                // A product whose IsSerialNoProduct equals the SerialNos barcode type skips the
                // date comparison and always passes. The product's base-unit data is fetched by
                // id, so productId must resolve to a record.
                if (!data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNos)))
                {
                    // Only the date parts are compared, so stock expiring today passes and stock
                    // that expired yesterday fails, whatever the time of day on either side.
                    if (expiryDate.Date < nowTime.Date)
                    {
                        status = false;
                    }

                }

            }
            return status;
        }

        /// <summary>
        /// Called from the constructor once _headerData exists. When sales roundoff posting is off,
        /// the header's current contra account is used as the roundoff account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData gdata = LoginUserSession._getGeneralSettingsData;
            // When DoNotPostToSaleAccount is 1, the sales roundoff account comes from the session
            // settings. Any other value falls through to whatever ContraAccount the header holds
            // at the moment of the call, which in the constructor is the header's initial value.
            if (gdata.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = gdata.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }
        #endregion

        #endregion

        #endregion

        #region Common Methods

        /// <summary>
        /// Appends a blank row built with this view model. Any default values come from the
        /// SMStockTransfersBodyData constructor, and RNo is left for the save builders to assign.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            SMStockTransfersBodyData data = new SMStockTransfersBodyData(this);

            _bodyDataSource.Add(data);
        }


        #region On Save
        /// <summary>
        /// Builds the single HeaderData element under a Header root. DueDate and LRDate are always
        /// today's local date in yyyy-MM-dd, and ExchangeRate is fixed at 1, so a currency is
        /// stored but no conversion is recorded. Branch, Location, ToStorageBin, Party,
        /// ContraAccount, VATAccount, RoundoffAccount, ToBranch, PriceList, Agent, Transporter,
        /// VoucherType, Executive, ToLocation, TransitBin, CSTAccount, TaxClass, BarcodePolicyData,
        /// Currency and StorageBin are all dereferenced for their Id, so none may be null.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement xformEle = new XElement("Header");
            // The stock-transfer fields travel in generic voucher columns. WarehouseId holds
            // ToStorageBin, TaxTypeId holds ToBranch, DepartmentId holds ToLocation, BeatId holds
            // the copied voucher id, RouteId holds TransitBin, OrderVNoId holds Inclusive as 0 or
            // 1, and BEDAccountId holds the barcode policy. HeaderFillingValues reads them back
            // from the same attributes, so both sides must change together.
            XElement xEle = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", _headerData.DateAsString),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", _headerData.ToStorageBin.Id),
                            new XAttribute("AccountId", _headerData.Party.Id),
                            new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                            new XAttribute("TaxTypeId", _headerData.ToBranch.Id),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),

                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", _headerData.ToLocation.Id),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", _copyVNoNo),
                            new XAttribute("RouteId", _headerData.TransitBin.Id),
                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                            new XAttribute("MRVNoId", 0),
                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
                            new XAttribute("ExchangeRate", 1),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                            );
            xformEle.Add(xEle);
            return xformEle;
        }


        /// <summary>
        /// Builds one ProductsData element per grid row and assigns RNo as a side effect. In edit
        /// mode with RMA enabled, existing row numbers are kept and only new rows (RNo 0) are
        /// numbered after _maxRNo. For example, with _maxRNo 5 and rows numbered 3, 0, 0, the
        /// result is 3, 6, 7. In every other case, rows are renumbered 1..n in grid order.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement xProductsEle = new XElement("Products");
            // r counts rows in grid order and is the number used outside RMA edit mode, so with
            // three rows it yields 1, 2 and 3 no matter what RNo they held before.
            int r = 0;
            // rNo starts at the saved maximum so that new rows continue after it, and it is
            // advanced only for rows still at 0.
            int rNo = _maxRNo;
            // Each row writes SalesPrice as both Rate and BEDRate, the row's own Gross and Net,
            // and MRPAmount as MRP times Qty. For example, an MRP of 25 with a Qty of 4 gives 100.
            // Location, StorageBin, Agent, Transporter and Executive come from the header and are
            // stamped on every row.
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                r++;
                if (editMode && LoginUserOptions.EnableRMA)
                {
                    // Rows loaded from a saved voucher keep the RNo they were loaded with. Only
                    // rows still at 0 (new since the load) get a number, so a number freed by a
                    // deleted row is not reused.
                    if (data.RNo == 0)
                    {
                        rNo++;
                        data.RNo = rNo;
                    }
                }
                else
                {
                    // The ledger, valuation, body-tax and barcode builders that use data.RNo
                    // depend on this numbering. This method must therefore run before those
                    // builders.
                    data.RNo = r;
                }
                // FreeQty carries PendingQty. LineInfo carries the SKU code, Narration2 the EAN
                // code, Narration3 the PLU code, Date1 the expiry date and CustomsDutyRate the
                // sales price. BodyFillingValues reads these attributes back into the same fields.
                XElement xEle = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", data.RNo),
                                new XAttribute("PendingId", 0),
                                new XAttribute("ProductId", data.Product.Id),
                                new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                new XAttribute("UnitId", data.Unit.Id),
                                new XAttribute("Qty", data.Qty),
                                new XAttribute("CF", 1),
                                new XAttribute("FreeUnitId", data.Unit.Id),
                                new XAttribute("FreeQty", data.PendingQty),
                                new XAttribute("FreeCF", 1),
                                new XAttribute("MRP", data.MRP),
                                new XAttribute("MRPAmount", (data.MRP * data.Qty)),
                                new XAttribute("Rate", data.SalesPrice),
                                new XAttribute("Gross", data.Gross),
                                new XAttribute("DiscRate", data.Disc1Percentage),
                                new XAttribute("Disc", data.Disc1),
                                new XAttribute("AddlDiscRate", data.Disc2Percentage),
                                new XAttribute("AddlDisc", data.Disc2),
                                new XAttribute("GrossMinusDisc", data.Net),
                                new XAttribute("AssVal", data.Net),
                                new XAttribute("ServiceTaxRate", 0),
                                new XAttribute("ServiceTax", 0),
                                new XAttribute("BEDRate", data.SalesPrice),
                                new XAttribute("BED", 0),
                                new XAttribute("EdCessRate", 0),
                                new XAttribute("EdCess", 0),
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
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("LineInfo", data.SKUCode),
                                new XAttribute("SizeId", 0),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("ColorId", 0),
                                new XAttribute("Narration1", data.Narration),
                                new XAttribute("Narration2", data.EANCode),
                                new XAttribute("Narration3", data.PLUCode),
                                new XAttribute("Narration4", string.Empty),
                                new XAttribute("Narration5", string.Empty),
                                new XAttribute("Date1", data.ExpiryDateAsyyyyMMdd),
                                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("CustomsDutyRate", data.SalesPrice),
                                new XAttribute("CustomsDuty", 0.0),
                                new XAttribute("AddlDutyRate", 0.0),
                                new XAttribute("AddlDuty", 0.0),
                                new XAttribute("TypeId", 0),
                                new XAttribute("SubTypeId", 0),
                                new XAttribute("StyleId", 0),
                                new XAttribute("VariantId", 0),
                                new XAttribute("MarginRate", decimal.Zero),
                                new XAttribute("SDiscRate", data.SDiscRate),
                                new XAttribute("RackId", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("UPLUG", 0)
                                );
                xProductsEle.Add(xEle);
            }
            return xProductsEle;
        }

        /// <summary>
        /// Writes a single bill-level pending entry for the party. Warehouse and capital parties
        /// get none, and neither does a zero bill value. The sign picks the type and the value is
        /// stored as an absolute amount. For example, a BillValue of -120 gives PayableBills with a
        /// value of 120.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {
            // Returns an empty Pending root when nothing qualifies, so the caller always receives
            // an element to attach even when no entry is raised.
            XElement xformEle = new XElement("Pending");
            // Party must be non-null here. Its TypeId alone decides whether a balance entry can be
            // raised, before BillValue is even looked at.
            if (!_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Warehouses))
                && !_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Capitals)))
            {
                if (_footerData.BillValue != 0)
                {

                    int pendingType = 0;
                    if (_footerData.BillValue > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.ReceivableBills);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.PayableBills);
                    }

                    // _pendingId is one running counter shared with GetPendingDataXElementForSTO
                    // and the import version. Every element built from any of them takes the next
                    // number, so ids stay unique within one save.
                    _pendingId = _pendingId + 1;
                    // RNo is fixed at 1 and PendingItemId at 0 because this is a single bill-level
                    // entry. GetPendingDataXElementForSTO instead sets the product id per row.
                    // PendingToBranchId is 0, since the entry stays within the header branch.
                    XElement xEle = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingType),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(_footerData.BillValue)),
                        new XAttribute("PendingToBranchId", 0)
                        );

                    xformEle.Add(xEle);
                }
            }
            return xformEle;
        }

        /// <summary>
        /// Only rows linked to an earlier pending entry (PendingId &gt; 0) with a positive quantity
        /// produce a setoff. Setoff RNo counts only those rows. For example, if rows 1 and 3
        /// qualify, they get RNo 1 and 2.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement xformEle = new XElement("PendingSetoff");

            int count = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                // The setoff value is the row's Qty, so a row loaded with 10 pending that now
                // shows 6 sets off 6. Rows with zero or negative Qty produce no setoff, even when
                // they carry a PendingId.
                if (data.PendingId > 0 && data.Qty > 0.00M)
                {
                    count = count + 1;
                    XElement xEle = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", count),
                        new XAttribute("PendingSetoffValue", data.Qty)
                        );
                    xformEle.Add(xEle);

                }
            }

            return xformEle;
        }

        /// <summary>
        /// Opens one pending entry per grid row, keyed to the product. The value is the quantity,
        /// and the entry runs from the source branch to ToBranch. PendingBaseId is the source
        /// branch, not a party.
        /// </summary>
        public XElement GetPendingDataXElementForSTO(PendingType pendingType)
        {
            // Every grid row opens an entry, including rows with zero Qty. Unlike the setoff
            // builder, there is no filter here, and ToBranch must be non-null for every row.
            XElement xformEle = new XElement("Pending");

            // count numbers the rows here, while _pendingId keeps rising across calls. For
            // example, if a balance entry took id 1 earlier in the same save, two rows here get
            // PendingId 2 and 3 with RNo 1 and 2.
            int count = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                count = count + 1;
                _pendingId = _pendingId + 1;
                XElement xEle = new XElement("PendingData",
                    new XAttribute("PendingId", _pendingId),
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", count),
                    new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                    new XAttribute("PendingBranchId", _headerData.Branch.Id),
                    new XAttribute("PendingBaseId", _headerData.Branch.Id),
                    new XAttribute("PendingItemId", data.Product.Id),
                    new XAttribute("PendingValue", data.Qty),
                    new XAttribute("PendingToBranchId", _headerData.ToBranch.Id)
                    );
                xformEle.Add(xEle);

            }

            return xformEle;
        }

        /// <summary>
        /// The stock-ledger helper takes an inward quantity/value pair followed by an outward pair.
        /// Stock transfer out (STO) fills only the outward pair with Qty and Net, at the source
        /// bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTO()
        {
            // rNo here is the loop position, not data.RNo, so STO ledger rows are numbered 1..n by
            // grid position whatever numbering GetProductsDataXElementRowWise applied.
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                ///  ISV
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0.0M, 0.0M, data.Qty, data.Net, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Stock transfer in (STI) is the reverse of STO. Qty and Net go into the inward pair at
        /// the header storage bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTI()
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                // Same call as the STO builder with the pairs swapped: Qty and Net fill the inward
                // pair and the outward pair is zero. Rows are again numbered by loop position at
                // the header branch, location and bin.
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.Net, 0.0M, 0.0M, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Inward quantity here is Qty + PendingQty. For example, 10 + 2 records 12 units valued at
        /// CPValue. Rows are keyed by data.RNo, so GetProductsDataXElementRowWise must already have
        /// run.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput(bool editMode)
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                // Unlike STO and STI, this passes data.RNo, so each ledger row lines up with the
                // products row of the same number. In RMA edit mode those numbers can be
                // non-consecutive, such as 3, 6 and 7.
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty + data.PendingQty, data.CPValue, 0.0M, 0.0M, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// A goods return moves Qty outward at CPValue. PendingQty is not included here, unlike the
        /// input variant.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForGoodsReturns(bool editMode)
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                /// For GOODS RETURN OUT
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0, 0, data.Qty, data.CPValue, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Valuation follows the same inward-then-outward layout as the ledger, with the value
        /// passed twice as amount and base amount. The exchange rate is fixed at 1.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTO()
        {
            // Rows use the header StorageBin and the loop position rNo, like the STO ledger, so
            // the ledger and valuation sections number their rows the same way. Only the outward
            // triple (Qty, Net, Net) is filled.
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                /// ISV
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.Qty, data.Net, data.Net * 1, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Mirror of the STO valuation. Qty, Net and Net fill the inward triple at the header
        /// StorageBin, the outward triple is zero, and rows are numbered by loop position.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTI()
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty, data.Net, data.Net * 1, 0, 0, 0, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Values Qty + PendingQty inward at CPValue and is keyed by data.RNo like the input
        /// ledger. For example, 10 + 2 units with a CPValue of 60 record 12 units worth 60, not 60
        /// per unit.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty + data.PendingQty, data.CPValue, data.CPValue * 1, 0, 0, 0, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Values only Qty outward at CPValue and is keyed by data.RNo, matching the goods-return
        /// ledger. PendingQty does not reduce the valuation here.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForGoodsReturns()
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                rNo = rNo + 1;
                /// for GOODS RETURNS reducing the STOCK VALUATION
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, 0, 0, 0, data.Qty, data.CPValue, data.CPValue * 1, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Gross, GrossMinusDisc and AssVal all carry the footer Net. Balance repeats BillValue
        /// because no payment or adjustment is recorded on this voucher.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {

            XElement xformEle = new XElement("Summary");
            // Qty and QtyInBase both carry the footer Qty because every products row is written
            // with CF 1, so no unit conversion applies between the two.
            XElement xEle = new XElement("SummaryData",

                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Qty", _footerData.Qty),
                            new XAttribute("QtyInBase", _footerData.Qty),
                            new XAttribute("Gross", _footerData.Net),
                            new XAttribute("Disc", _footerData.TotalDisc),
                            new XAttribute("AddlDisc", 0.0),
                            new XAttribute("GrossMinusDisc", _footerData.Net),
                            new XAttribute("AssVal", _footerData.Net),
                            new XAttribute("ServiceTax", 0),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCess", 0),
                            new XAttribute("SHEdCess", 0),
                            new XAttribute("CST", _footerData.CST),
                            new XAttribute("VAT", _footerData.VAT),
                            new XAttribute("AddlVAT", 0),
                            new XAttribute("Net", _footerData.Net),
                            new XAttribute("Charges", _footerData.Charges),
                            new XAttribute("Deductions", _footerData.Deductions),
                            new XAttribute("RoundoffTypeId", 0),
                            new XAttribute("Roundoff", _footerData.Roundoff),
                            new XAttribute("BillValue", _footerData.BillValue),
                            new XAttribute("Adjusted", 0),
                            new XAttribute("Payment", 0),
                            new XAttribute("Balance", _footerData.BillValue),
                            new XAttribute("BillDiscRate", 0),
                            new XAttribute("BillDisc", 0),
                            new XAttribute("TDS", 0),
                            new XAttribute("OtherCosts", 0)
                            );

            xformEle.Add(xEle);
            return xformEle;
        }

        /// <summary>
        /// Writes each row's own VAT and CST account ids, with all other tax accounts at 0, keyed
        /// by data.RNo. It must therefore run after GetProductsDataXElementRowWise has numbered the
        /// rows, or new rows would all carry RNo 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement xformEle = new XElement("BodyTaxAccounts");
            int r = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                r = r + 1;
                XElement xEle = new XElement("BodyTaxAccountsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", data.RNo),
                                new XAttribute("VATAccountId", data.VATAccountId),
                                new XAttribute("CSTAccountId", data.CSTAccountId),
                                new XAttribute("STAccountId", 0),
                                new XAttribute("BEDAccountId", 0),
                                new XAttribute("EdCessAccountId", 0),
                                new XAttribute("SHEdCessAccountId", 0)
                                );
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// The barcode helper takes the inward quantity in the sixteenth argument and the outward
        /// quantity in the seventeenth. Input variants fill the inward slot with Qty + PendingQty.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        { 
            // This local instance shadows the vdh field. Each barcode builder creates its own
            // VoucherDataHelper for the duration of the call.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            // s is passed as both the row number and the serial, so barcode entries are numbered
            // 1..n by grid position rather than by data.RNo, even in RMA edit mode.
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty + data.PendingQty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                            data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// Passes the same arguments as GetProductsBarcodeDataXElementRowWiseForInput, so for the
        /// same grid both produce the same entries.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty + data.PendingQty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M, data.Disc1Percentage,
                                            data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// Works on the given filterlist instead of the grid and passes 0 for both discount
        /// percentages, so imported barcode entries carry no discount rates. Qty + PendingQty still
        /// goes into the inward slot.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputImport(List<SMStockTransfersBodyData> filterlist)
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in filterlist)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty + data.PendingQty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                             0.0M, 0.0M, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        public XElement GetProductsBarcodeDataXElementRowWiseForInputForSTI()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                // For STI only Qty is booked inward. PendingQty is left out, unlike the plain
                // input variant.
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                            data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// Passes the same arguments as GetProductsBarcodeDataXElementRowWiseForInputForSTI: Qty
        /// only, inward at the header StorageBin.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditModeForSTI()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M, data.Disc1Percentage,
                                            data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// When the transit bin is enabled (IsTBDisable 0), each row first gets an outward entry
        /// that empties the transit bin, or ToStorageBin for rows without a pending link. It then
        /// gets the inward entry at the header storage bin. Both entries share the same row and
        /// serial number s.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputImportForSTI(List<SMStockTransfersBodyData> filterlist)
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in filterlist)
            {
                s = s + 1;
                XElement xEle;
                // IsTBDisable 0 means the transit bin is in use. Any other value skips this block,
                // and only the inward entry below is booked.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long binId = 0;
                    // Rows raised against an earlier transfer (PendingId above 0) come out of
                    // their own TransitBin, and other rows come out of their ToStorageBin. The
                    // chosen bin object must therefore be non-null on every row.
                    if (data.PendingId > 0)
                        binId = data.TransitBin.Id;
                    else
                        binId = data.ToStorageBin.Id;


                    XElement transEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                                _headerData.Location.Id, binId, data.EANCode,
                                                data.Product.Id, 0,
                                                0, 0, 0, 0, 0.0M, 0.0M, data.Qty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                                 0.0M, 0.0M, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                                 data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                    barcodeXEle.Add(transEle);
                }
                // The inward entry is always added, after the transit entry when there is one. For
                // example, a linked row of 5 units yields 5 out of its transit bin and then 5 into
                // StorageBin, both under the same s.
                xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, data.Qty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            0.0M, 0.0M, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                            data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// The outward quantity is Qty + PendingQty, matching the input variant's inward total. For
        /// example, 10 + 2 takes 12 units out of the header StorageBin.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutput()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                // Output variants place the quantity in the outward slot (the seventeenth
                // argument).
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, 0.0M, data.Qty + data.PendingQty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                             data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// Passes the same arguments as GetProductsBarcodeDataXElementRowWiseForOutput, so both
        /// yield identical entries for the same grid.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditMode()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0,
                                            0, 0, 0, 0, 0.0M, 0.0M, data.Qty + data.PendingQty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                            data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImport(List<SMStockTransfersBodyData> filterlist)
        {
            return new XElement("AccountingBarcodes");
        }

        /// <summary>
        /// The STO variants pass one extra zero before the quantity block. The quantity still lands
        /// in the outward slot, but the argument positions differ from the input variants.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputForSTO()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                // Only Qty goes out here. PendingQty is left out, unlike
                // GetProductsBarcodeDataXElementRowWiseForOutput, so a row of 10 + 2 moves 10
                // units.
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0, 0,
                                            0, 0, 0, 0.0M, 0.0M, data.Qty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                              data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// Passes the same arguments as GetProductsBarcodeDataXElementRowWiseForOutputForSTO: Qty
        /// outward at the header StorageBin with the extra leading zero.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditModeForSTO()
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in _bodyDataSource)
            {
                s = s + 1;
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0, 0,
                                            0, 0, 0, 0.0M, 0.0M, data.Qty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                            data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                               data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
            }

            return barcodeXEle;
        }

        /// <summary>
        /// With the transit bin enabled, each outward row at the storage bin is paired with an
        /// inward row of the same quantity at TransitBin. This keeps the goods on record until the
        /// receiving side books them.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImportForSTO(List<SMStockTransfersBodyData> filterlist)
        { 
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement barcodeXEle = new XElement("AccountingBarcodes");
            int s = 0;
            foreach (SMStockTransfersBodyData data in filterlist)
            {
                s = s + 1;
                // Imported rows carry no discount rates here, because both discount percentage
                // slots are passed as 0 whatever the row holds.
                XElement xEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.StorageBin.Id, data.EANCode,
                                            data.Product.Id, 0, 0,
                                            0, 0, 0, 0.0M, 0.0M, data.Qty, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                             0.0M, 0.0M, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                barcodeXEle.Add(xEle);
                // With the transit bin in use, 5 units out of StorageBin are followed by 5 units
                // into the header TransitBin under the same s. The goods are therefore recorded at
                // the transit bin rather than dropping out of stock.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement transEle = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, s, s, _headerData.Branch.Id,
                                            _headerData.Location.Id, _headerData.TransitBin.Id, data.EANCode,
                                            data.Product.Id, 0, 0,
                                            0, 0, 0, 0.0M, data.Qty, 0.0M, 0.0M, string.Empty, data.PLUCode, 0.0M,
                                             0.0M, 0.0M, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate,
                                             data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, 0, data.SDiscRate, 0, string.Empty, 0, 0, 0);

                    barcodeXEle.Add(transEle);
                }
            }

            return barcodeXEle;
        }

        #endregion

        #region On Import save

        /// <summary>
        /// Per-voucher fields (date, party, contra account, destination branch, location and bin,
        /// reference and remarks) come from the imported row. Everything else comes from the
        /// header. RouteId holds the row's ToStorageBin here, not the transit bin.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(SMStockTransfersBodyData data)
        {
            XElement xformEle = new XElement("Header");
            // BeatId is written as 0, so an imported voucher records no copied voucher id.
            // ExchangeRate is fixed at 1 as in the screen header, and each row's Party,
            // ContraAccount, ToBranch, ToLocation and ToStorageBin must be non-null.
            XElement xEle = new XElement("HeaderData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Date", data.DateAsString),
                            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("BranchId", _headerData.Branch.Id),
                            new XAttribute("LocationId", _headerData.Location.Id),
                            new XAttribute("WarehouseId", _headerData.ToStorageBin.Id),
                            new XAttribute("AccountId", data.Party.Id),
                            new XAttribute("ContraAccountId", data.ContraAccount.Id),
                            new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                            new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                            new XAttribute("TaxTypeId", data.ToBranch.Id),
                            new XAttribute("PriceListId", _headerData.PriceList.Id),
                            new XAttribute("AgentId", _headerData.Agent.Id),
                            new XAttribute("TransporterId", _headerData.Transporter.Id),

                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", data.ToLocation.Id),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", 0),
                            new XAttribute("BeatId", 0),
                            new XAttribute("RouteId", data.ToStorageBin.Id),
                            new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                            new XAttribute("MRVNoId", 0),
                            new XAttribute("RefBillNo", data.RefBillNo),
                            new XAttribute("RefBillDate", data.RefBillDateAsString),
                            new XAttribute("LRNo", string.Empty),
                            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                            new XAttribute("Remarks", data.Remarks),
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
                            new XAttribute("ExchangeRate", 1),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                            );
            xformEle.Add(xEle);
            return xformEle;
        }

        /// <summary>
        /// Import rows are always renumbered 1..n within filterList. Later import builders read
        /// data.RNo, so this method must run first. Gross is BasicCost × Qty; for example, 12.50 ×
        /// 4 gives 50.00. GrossMinusDisc and AssVal carry CPValue.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<SMStockTransfersBodyData> filterList)
        {
            XElement xProductsEle = new XElement("Products");
            int r = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                r = r + 1;
                data.RNo = r;
                // Rate is BasicCost and BEDRate is CostPrice here, whereas the grid save uses
                // SalesPrice for both. CustomsDuty, AddlDutyRate and AddlDuty carry WSPrice,
                // CDPercentage and CashDisc instead of zeros, and LineInfo carries Barcode instead
                // of the SKU code.
                XElement xEle = new XElement("ProductsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", data.RNo),
                                new XAttribute("PendingId", 0),
                                new XAttribute("ProductId", data.Product.Id),
                                new XAttribute("ContraAccountId", data.ContraAccount.Id),
                                new XAttribute("UnitId", data.Unit.Id),
                                new XAttribute("Qty", data.Qty),
                                new XAttribute("CF", 1),
                                new XAttribute("FreeUnitId", data.Unit.Id),
                                new XAttribute("FreeQty", data.PendingQty),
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
                                new XAttribute("ServiceTaxRate", 0),
                                new XAttribute("ServiceTax", 0),
                                new XAttribute("BEDRate", data.CostPrice),
                                new XAttribute("BED", 0),
                                new XAttribute("EdCessRate", 0),
                                new XAttribute("EdCess", 0),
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
                                new XAttribute("BeatId", 0),
                                new XAttribute("RouteId", 0),
                                new XAttribute("LineInfo", data.Barcode),
                                new XAttribute("SizeId", 0),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("ColorId", 0),
                                new XAttribute("Narration1", data.Narration),
                                new XAttribute("Narration2", data.EANCode),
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
                                new XAttribute("MarginRate", decimal.Zero),
                                new XAttribute("SDiscRate", data.SDiscRate),
                                new XAttribute("RackId", 0),
                                new XAttribute("StyleNo", string.Empty),
                                new XAttribute("UPLUG", 0)
                                );
                xProductsEle.Add(xEle);
            }
            return xProductsEle;
        }

        /// <summary>
        /// filterList[0] supplies the party, so the list must not be empty. The bill value is the
        /// sum of the rows' Net, and its sign picks receivable or payable in the same way as
        /// GetPendingBalanceDataXElement.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("Pending");
            // Only the first row's party is tested and stored. Parties on later rows are not
            // compared, so an import group is treated as belonging to one party.
            if (!filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Warehouses))
                && !filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Capitals)))
            {
                // The sum over Net is recomputed at each use. For example, rows of 70 and -100 sum
                // to -30, which raises PayableBills with a value of 30. Unlike the screen version,
                // charges, deductions and roundoff are not included.
                if (filterList.Sum(x => x.Net) != 0)
                {
                    int pendingType = 0;
                    if (filterList.Sum(x => x.Net) > 0)
                    {
                        pendingType = Convert.ToInt32(PendingType.ReceivableBills);
                    }
                    else
                    {
                        pendingType = Convert.ToInt32(PendingType.PayableBills);
                    }

                    _pendingId = _pendingId + 1;

                    XElement xEle = new XElement("PendingData",
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", 1),
                        new XAttribute("PendingTypeId", pendingType),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", filterList[0].Party.Id),
                        new XAttribute("PendingItemId", 0),
                        new XAttribute("PendingValue", Math.Abs(filterList.Sum(x => x.Net))),
                        new XAttribute("PendingToBranchId", 0)
                        );

                    xformEle.Add(xEle);
                }

            }
            return xformEle;
        }

        /// <summary>
        /// Dated by each row's DateAsString rather than the header date, and keyed by data.RNo.
        /// GetProductsDataXElementRowWiseForImportSave must therefore have numbered filterList
        /// first. Qty + PendingQty goes inward at CPValue.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty + data.PendingQty, data.CPValue, 0.0M, 0.0M, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Same inward quantity, Qty + PendingQty at CPValue, as the import ledger, at the header
        /// StorageBin. Rows are keyed by data.RNo and dated by the row, so ledger and valuation
        /// agree row for row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty + data.PendingQty, data.CPValue, data.CPValue * 1, 0, 0, 0, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Keyed by data.RNo from the import numbering. Only the VAT and CST account ids are
        /// carried, and all other tax accounts are written as 0.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("BodyTaxAccounts");
            int r = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                r = r + 1;
                XElement xEle = new XElement("BodyTaxAccountsData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", data.RNo),
                                new XAttribute("VATAccountId", data.VATAccountId),
                                new XAttribute("CSTAccountId", data.CSTAccountId),
                                new XAttribute("STAccountId", 0),
                                new XAttribute("BEDAccountId", 0),
                                new XAttribute("EdCessAccountId", 0),
                                new XAttribute("SHEdCessAccountId", 0)
                                );
                xformEle.Add(xEle);
            }
            return xformEle;
        }

        /// <summary>
        /// Row totals come from filterList, while Charges, Deductions and Roundoff come from the
        /// screen footer. BillValue and Balance are Net + Charges - Deductions + Roundoff. For
        /// example, Net 1000, Charges 50, Deductions 20 and Roundoff 0.40 give 1030.40. Disc sums
        /// Disc1, Disc2 and CashDisc on each row, and Gross is the sum of CPValue.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<SMStockTransfersBodyData> filterList)
        {

            XElement xformEle = new XElement("Summary");
            XElement xEle = new XElement("SummaryData",

                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                            new XAttribute("QtyInBase", filterList.Sum(x => x.Qty)),
                            new XAttribute("Gross", filterList.Sum(x => x.CPValue)),
                            new XAttribute("Disc", filterList.Sum(x => x.Disc1 + x.Disc2 + x.CashDisc)),
                            new XAttribute("AddlDisc", 0.0),
                            new XAttribute("GrossMinusDisc", filterList.Sum(x => x.CPValue)),
                            new XAttribute("AssVal", filterList.Sum(x => x.CPValue)),
                            new XAttribute("ServiceTax", 0),
                            new XAttribute("BED", 0),
                            new XAttribute("EdCess", 0),
                            new XAttribute("SHEdCess", 0),
                            new XAttribute("CST", filterList.Sum(x => x.CST)),
                            new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                            new XAttribute("AddlVAT", 0),
                            new XAttribute("Net", filterList.Sum(x => x.Net)),
                            new XAttribute("Charges", _footerData.Charges),
                            new XAttribute("Deductions", _footerData.Deductions),
                            new XAttribute("RoundoffTypeId", 0),
                            new XAttribute("Roundoff", _footerData.Roundoff),
                            new XAttribute("BillValue", filterList.Sum(x => x.Net) + _footerData.Charges - _footerData.Deductions + _footerData.Roundoff),
                            new XAttribute("Adjusted", 0),
                            new XAttribute("Payment", 0),
                            new XAttribute("Balance", filterList.Sum(x => x.Net) + _footerData.Charges - _footerData.Deductions + _footerData.Roundoff),
                            new XAttribute("BillDiscRate", 0),
                            new XAttribute("BillDisc", 0),
                            new XAttribute("TDS", 0),
                            new XAttribute("OtherCosts", 0)
                            );

            xformEle.Add(xEle);
            return xformEle;
        }

        /// <summary>
        /// Posts one entry per row for CPValue against the row's contra account. It then posts one
        /// tax entry per row: VAT when non-zero, otherwise CST, and never both. The tax goes to the
        /// row's tax account, or to the contra account when that account id is 0.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<SMStockTransfersBodyData> filterList, List<SMChargesAndDeductionsData> chargesDeductionsValidList)
        {
            XElement xformEle = new XElement("Ledger");
            int r = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                r = r + 1;


                #region Debit Entries - For Product Amt
                // Rows with zero CPValue post no product entry. Going by the roundoff call below,
                // where the debit argument comes before the credit, CPValue sits in the credit
                // position and the debit is zero, and the same holds for its base amount.
                if (data.CPValue != decimal.Zero)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(xformEle, _menuItemId, _transId, data.RNo, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id, decimal.Zero, data.CPValue, data.Narration, 0, decimal.Zero, data.CPValue);
                }
                #endregion

                #region Debit Entries - For Taxes
                // A row with both VAT and CST posts only the VAT. CST is posted only when VAT is
                // exactly zero, so one tax entry at most follows each product entry, sharing its
                // RNo and narration.
                if (data.VAT != decimal.Zero || data.CST != decimal.Zero)
                {
                    decimal creditAmount = 0;
                    decimal creditBaseAmount = 0;
                    long TaxAccountId = 0;
                    if (data.VAT != decimal.Zero)
                    {
                        if (data.VATAccountId > 0)
                        {
                            TaxAccountId = data.VATAccountId;
                        }
                        else
                        {
                            TaxAccountId = data.ContraAccount.Id;
                        }
                        creditAmount = data.VAT;
                        creditBaseAmount = data.VAT * 1;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                        {
                            TaxAccountId = data.CSTAccountId;
                        }
                        else
                        {
                            TaxAccountId = data.ContraAccount.Id;
                        }
                        creditAmount = data.CST;
                        creditBaseAmount = data.CST * 1;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(xformEle, _menuItemId, _transId, data.RNo, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, TaxAccountId, decimal.Zero, creditAmount, data.Narration, 0, decimal.Zero, creditBaseAmount);
                }
                #endregion
            }

            ///  Round offs
            if (_footerData.Roundoff != decimal.Zero)
            {
                // A negative roundoff is posted as a debit of its absolute value and a positive
                // one as a credit. For example, -0.30 debits 0.30 and 0.45 credits 0.45, and the
                // other side stays 0 in each case.
                decimal debitAmount = 0;
                decimal creditAmount = 0;
                decimal debitBaseAmount = 0;
                decimal creditBaseAmount = 0;

                if (_footerData.Roundoff < decimal.Zero)
                {
                    debitAmount = Math.Abs(_footerData.Roundoff);
                    debitBaseAmount = Math.Abs(debitAmount * 1);
                }
                else
                {
                    creditAmount = _footerData.Roundoff;
                    creditBaseAmount = Math.Abs(creditAmount * 1);
                }

                long roundoffAccount = 0;
                // Falls back to the first row's contra account when no roundoff account id is set.
                // This needs filterList to hold at least one row, just as the date and party below
                // do.
                if (_headerData.RoundoffAccount.Id > 0)
                {
                    roundoffAccount = _headerData.RoundoffAccount.Id;
                }
                else
                {
                    roundoffAccount = filterList[0].ContraAccount.Id;
                }

                // Posted once for the whole voucher, after all row entries, with RNo 0 and the
                // first row's date and party, so it never collides with a row's number.
                new VoucherDataHelper().AddLedgerDataXElement(xformEle, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, roundoffAccount, debitAmount, creditAmount, string.Empty, 0, debitBaseAmount, creditBaseAmount);
            }
            return xformEle;
        }

        /// <summary>
        /// With the transit bin enabled, each inward row at the header bin is paired with an
        /// outward row from the destination branch and location. That outward row uses the transit
        /// bin for rows with a pending link, otherwise ToStorageBin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTIForImport(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                // Inward at the header branch, location and StorageBin, using the loop position
                // rNo and each row's own date. CPValue, not Net, is the value booked.
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, 0.0M, 0.0M, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long binId = 0;
                    if (data.PendingId > 0)
                        binId = data.TransitBin.Id;
                    else
                        binId = data.ToStorageBin.Id;
                    // The matching outward entry uses the row's ToBranch and ToLocation with the
                    // bin chosen above, so ToBranch and ToLocation must be non-null on every row
                    // whenever the transit bin is on. Both entries share rNo.
                    XElement xTransEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, data.ToBranch.Id, data.ToLocation.Id, data.Product.Id, 0.0M, 0.0M, data.Qty, data.CPValue, 0, 0, binId, 0, string.Empty, 0);
                    xformEle.Add(xTransEle);
                }
            }
            return xformEle;
        }

        /// <summary>
        /// Follows the STI import ledger: an inward triple at the header StorageBin, then, with the
        /// transit bin on, an outward triple at the transit bin for linked rows or at ToStorageBin
        /// otherwise. The valuation helper takes only a bin, with no branch or location.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTIForImport(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id,
                    data.Qty, data.CPValue, data.CPValue * 1, 0, 0, 0, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long binId = 0;
                    if (data.PendingId > 0)
                        binId = data.TransitBin.Id;
                    else
                        binId = data.ToStorageBin.Id;

                    XElement xTransEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, data.DateAsString, binId, data.Product.Id,
                    0, 0, 0, data.Qty, data.CPValue, data.CPValue * 1, _headerData.Currency.Id, 1, 0);
                    xformEle.Add(xTransEle);
                }
            }
            return xformEle;
        }

        /// <summary>
        /// With the transit bin enabled, each outward row from the storage bin is paired with an
        /// inward row into TransitBin at the same branch and location.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTOForImport(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, 0.0M, 0.0M, data.Qty, data.CPValue, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                xformEle.Add(xEle);

                if (_headerData.IsTBDisable.Equals(0))
                {
                    // The transit entry shares rNo with the outward entry above it, so each row
                    // number appears twice in this section when the transit bin is on. It uses the
                    // header TransitBin, not a per-row one.
                    XElement xTransEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, 0.0M, 0.0M, 0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);
                    xformEle.Add(xTransEle);
                }
            }
            return xformEle;
        }

        /// <summary>
        /// An outward triple at the header StorageBin, then, with the transit bin on, an inward
        /// triple at the header TransitBin. This mirrors the STO import ledger so the two sections
        /// stay paired.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTOForImport(List<SMStockTransfersBodyData> filterList)
        {
            XElement xformEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (SMStockTransfersBodyData data in filterList)
            {
                rNo = rNo + 1;
                XElement xEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id,
                    0, 0, 0, data.Qty, data.CPValue, data.CPValue * 1, _headerData.Currency.Id, 1, 0);
                xformEle.Add(xEle);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement xTransEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId, _transId, rNo, data.DateAsString, _headerData.TransitBin.Id, data.Product.Id,
                    data.Qty, data.CPValue, data.CPValue * 1, 0, 0, 0, _headerData.Currency.Id, 1, 0);
                    xformEle.Add(xTransEle);
                }
            }
            return xformEle;
        }

        #endregion

        #region Validations

        /// <summary>
        /// Returns false when the grid is empty or at the first incomplete row. Rows with a null
        /// party, product or contra account are skipped rather than failing. A row passes if it has
        /// all three ids, a non-zero Qty + PendingQty, and at least one of Barcode, PLU or EAN.
        /// </summary>
        public bool ImportBodyValidation()
        {
            bool status = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    // A row missing any of these is passed over instead of failing. A grid holding
                    // only such rows therefore ends with status still false, and so does an empty
                    // grid.
                    if (data.Party != null && data.Product != null &&
        data.ContraAccount != null)
                    {
                        if (data.Party.Id > 0 && data.Product.Id > 0 && data.ContraAccount.Id > 0
                            && (data.Qty + data.PendingQty) != 0 && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode) || !string.IsNullOrEmpty(data.EANCode)))
                        {
                            status = true;
                        }
                        else
                        {
                            // Returns at the first failing row, so later rows are not examined. A
                            // single passing row before it does not save the result.
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Only Branch is null-checked. Location and StorageBin must already be set.
        /// </summary>
        public bool ImportHeaderValidation()
        {
            if (_headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Requires a non-empty date string and a non-null Branch, Party, ContraAccount, Location
        /// and StorageBin, each with an Id above 0. ToBranch, ToLocation and the transit and
        /// destination bins are not checked here.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!String.IsNullOrEmpty(this._headerData.DateAsString) && this._headerData.Branch != null && this._headerData.Party != null &&
                this._headerData.ContraAccount != null && this._headerData.Location != null && this._headerData.StorageBin != null)
            {
                if (this._headerData.Branch.Id > 0 && this._headerData.Party.Id > 0
                    && this._headerData.ContraAccount.Id > 0 && this._headerData.Location.Id > 0
                    && this._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same pattern as ImportBodyValidation: rows with a null product or contra account are
        /// skipped. Unlike the import check, EAN alone does not satisfy the code requirement.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool status = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ContraAccount != null)
                    {
                        // Only an exact zero total fails. For example, 5 + -5 fails, while -2 + 0
                        // passes, because the sum is compared with zero rather than required to be
                        // positive.
                        if (data.Product.Id > 0 && data.ContraAccount.Id > 0 && data.Qty + data.PendingQty != decimal.Zero
                            && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// For STO only Qty counts, not PendingQty. The SKU code takes the place of Barcode.
        /// </summary>
        public bool DoBodyTransactionValidationForSTO()
        {
            bool status = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    // Only a null Product skips a row. ContraAccount is not looked at here,
                    // although the non-import save builders write each row's ContraAccount.Id.
                    if (data.Product != null)
                    {
                        if (data.Product.Id > 0 && data.Qty != decimal.Zero && (!string.IsNullOrEmpty(data.SKUCode) || !string.IsNullOrEmpty(data.PLUCode)))
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Checks each row's ToBranch and ToLocation. ToStorageBin is not required, which matches
        /// GetStockLedgerDataXElementRowWiseForSTOForImport, since that builder uses the header
        /// TransitBin and never reads a row's ToStorageBin.
        /// </summary>
        public bool DoBodyTransactionValidationForSTOForImport()
        {
            bool status = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ToBranch != null && data.ToLocation != null)
                    {
                        // An EAN alone does not satisfy the code check here; Barcode or PLU is
                        // required. Qty may be negative, since only zero fails.
                        if (data.Product.Id > 0 && data.ToBranch.Id > 0 && data.ToLocation.Id > 0 && data.Qty != decimal.Zero && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }

        /// <summary>
        /// Incoming stock requires a strictly positive Qty. The STO import check only rejects zero.
        /// </summary>
        public bool DoBodyTransactionValidationForSTIForImport()
        {
            bool status = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    // ToStorageBin is checked here because the STI import builders read it as the
                    // source bin for rows without a pending link.
                    if (data.Product != null && data.ToBranch != null && data.ToLocation != null && data.ToStorageBin != null)
                    {
                        if (data.Product.Id > 0 && data.Qty > decimal.Zero && data.ToBranch.Id > 0
                            && data.ToLocation.Id > 0 && data.ToStorageBin.Id > 0
                            && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
                        {
                            status = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return status;
        }
        #endregion

        /// <summary>
        /// An empty grid leaves the previous totals untouched. FixedDisc is Disc1 + Disc2, and
        /// TotalDisc also adds CashDisc. For example, 5 + 3 + 2 gives a FixedDisc of 8 and a
        /// TotalDisc of 10.
        /// </summary>
        public void UpdateSummaryData()
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
                _footerData.PendingQty = _bodyDataSource.Sum(x => x.PendingQty);
                _footerData.PendingBalanceQty = _bodyDataSource.Sum(x => x.PendingBalanceQty);
                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                _footerData.Disc1 = _bodyDataSource.Sum(x => x.Disc1);
                _footerData.Disc2 = _bodyDataSource.Sum(x => x.Disc2);
                _footerData.FixedDisc = (_bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2));
                _footerData.TotalDisc = (_bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2) + _bodyDataSource.Sum(x => x.CashDisc));
                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
                _footerData.CST = _bodyDataSource.Sum(x => x.CST);
                // Net is the sum of row Net only. Charges, Deductions, Roundoff and BillValue are
                // not recomputed here, so they keep whatever other code last set.
                _footerData.Net = _bodyDataSource.Sum(x => x.Net);
                // TotalRows counts every row in the grid, including a blank trailing row if there
                // is one, since rows are not filtered.
                _footerData.TotalRows = _bodyDataSource.Count;
            }
        }

        /// <summary>
        /// Unlike UpdateSummaryData there is no empty check, so an empty charges list sets both
        /// Charges and Deductions to 0.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        #region Common Methods - Advanced
        #region Copy Vier No.

        /// <summary>
        /// Passes its arguments unchanged to FillingValuesForServerForCopyVNo and adds nothing of
        /// its own.
        /// </summary>
        public void FillValuesOfTheTransactionForCopyVNo(XElement editedDataXEle,
                bool requiredClear, bool editMode)
        {
            FillingValuesForServerForCopyVNo(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of the root element. Header is applied only when requiredClear
        /// is true. Each Products element reloads the grid and then recomputes the footer totals.
        /// </summary>
        public void FillingValuesForServerForCopyVNo(XElement editedDataXEle,
            bool requiredClear, bool editMode)
        {
            // Starts as an empty Data element. A StockTransferBetweenBins section replaces it
            // later in the loop, and it is passed along to the body filler.
            XElement barcodesDataXEle = new XElement("Data");
            string Id = string.Empty;

            // Elements().Elements() flattens every voucher under the root into one sequence, so
            // Header and Products sections from several vouchers are handled in document order as
            // one stream.
            foreach (XElement editedXEle in editedDataXEle.Elements().Elements())
            {
                if (editedXEle.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        // editMode is passed on, but HeaderFillingValuesAtEditModeForSTBB resets
                        // _transId to 0 and the date to now whatever its value, so a copy never
                        // overwrites its source voucher.
                        HeaderFillingValuesAtEditModeForSTBB(editedXEle, editMode);
                    }

                }
                else if (editedXEle.Name.ToString() == "Products")
                {
                    // requiredClear is also the clear flag. With false, the header is left alone
                    // and the last grid row is dropped before the copied rows are appended, so the
                    // copy joins the rows already on screen.
                    BodyFillingValuesForStockTransferBetweenBins(editedXEle, barcodesDataXEle, requiredClear);

                    UpdateSummaryData();
                }
                else if (editedXEle.Name.ToString() == "StockTransferBetweenBins")
                {
                    // This element is captured after any Products element already seen has been
                    // processed. BodyFillingValuesForStockTransferBetweenBins does not read it in
                    // any case.
                    barcodesDataXEle = editedXEle;
                }
            }
        }

        /// <summary>
        /// Reloads a saved header as the source for a copy. TransId, BranchId, LocationId, BinId,
        /// CurrencyId, ExecutiveId, RefBillNo, RefBillDate and Remarks are read without a null
        /// check, so a header missing any of them throws. The other attributes are optional.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTBB(XElement headerXEle, bool editMode)
        {
            // Each child element is one header record. With several children, the last one's
            // values win, because every pass overwrites the same fields.
            foreach (XElement xEle in headerXEle.Elements())
            {
                /// For Copy v_no Store copied tarns id in copyvno not in _transid
                _transId = 0;
                // The source voucher's TransId becomes _copyVNoNo, which GetHeaderDataXElement
                // later writes as BeatId, so the saved copy records which voucher it came from.
                _copyVNoNo = Convert.ToInt64(xEle.Attribute("TransId").Value);

                // A copy always takes the current date, never the date of the voucher it was
                // copied from.
                _headerData.Date = System.DateTime.Now;
                if (xEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = xEle.Attribute("TransactedUser").Value;
                }

                // Branch goes through the database lookup and is then matched against BranchList.
                // Location, StorageBin, Currency and Executive come straight from
                // lh.GetCommonMstData without a list check.
                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value), BranchList);
                _headerData.Location = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);


                _headerData.StorageBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                _headerData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                // Convert.ToDateTime parses with the current culture, so a RefBillDate in another
                // format throws here and the rest of the header is not applied.
                _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = xEle.Attribute("Remarks").Value;

                if (xEle.Attribute("AccountId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(data, PartyList);
                }

                if (xEle.Attribute("ContraAccountId") != null)
                {
                    // ContraAccount is not matched against ContraAccountList here, unlike in
                    // HeaderFillingValues, so any contra account the lookup returns is accepted.
                    _headerData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                }

                if (xEle.Attribute("PriceListId") != null)
                {
                    // PriceList, TaxClass, Agent, Transporter and VoucherType use the database
                    // lookup here, where HeaderFillingValues uses GetCommonMstData for them.
                    _headerData.PriceList = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("PriceListId").Value);
                }

                if (xEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("TaxClassId").Value);
                }

                // ExecutiveId is required a few lines above, so this test always passes, and the
                // GetCommonMstData result set earlier is always replaced by the database lookup.
                if (xEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ExecutiveId").Value);
                }



                if (xEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AgentId").Value);
                }

                if (xEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("TransporterId").Value);
                }

                if (xEle.Attribute("VoucherTypeId") != null)
                {
                    // ToBranch, ToLocation, ToStorageBin, TransitBin, Inclusive and the VAT, CST
                    // and roundoff accounts are not read on this path, so a copy keeps whatever
                    // the header already holds for them.
                    _headerData.VoucherType = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("VoucherTypeId").Value);
                }
            }
        }

        /// <summary>
        /// When clearingRequired is false, the last grid row is removed first so it can be
        /// replaced. The grid must hold at least one row, or RemoveAt throws. RNo, ProductId,
        /// UnitId, Qty, LineInfo, Narration1, Narration2 and Date1 are required here.
        /// </summary>
        public void BodyFillingValuesForStockTransferBetweenBins(XElement productsXEle, XElement stockTransferBetweenBinsXEle,
             bool clearingRequired)
        {
            // true empties the grid. false removes only the last row and appends the copied rows
            // after the rows that remain.
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    SMStockTransfersBodyData data = new SMStockTransfersBodyData(this);

                    // RNo keeps the saved number and nothing here renumbers it. A later save
                    // outside RMA edit mode renumbers from 1, while RMA edit mode keeps these
                    // numbers.
                    data.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    // ContraAccountId is not read on this path, so copied rows keep whatever
                    // contra account the SMStockTransfersBodyData constructor gives them.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);

                    data.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);
                    // Qty, like every decimal read in this method, goes through Convert.ToDecimal
                    // with the current culture, so a value written under a different decimal
                    // separator throws.
                    data.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);


                    if (xEle.Attribute("FreeQty") != null)
                        data.PendingQty = Convert.ToDecimal(xEle.Attribute("FreeQty").Value);

                    if (xEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    }
                    if (xEle.Attribute("Rate") != null)
                        data.BasicCost = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                    if (xEle.Attribute("DiscRate") != null)
                        data.Disc1Percentage = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                    if (xEle.Attribute("Disc") != null)
                        data.Disc1 = Convert.ToDecimal(xEle.Attribute("Disc").Value);
                    if (xEle.Attribute("AddlDiscRate") != null)
                        data.Disc2Percentage = Convert.ToDecimal(xEle.Attribute("AddlDiscRate").Value);
                    if (xEle.Attribute("AddlDisc") != null)
                        data.Disc2 = Convert.ToDecimal(xEle.Attribute("AddlDisc").Value);
                    // AssVal is read into CPValue. The grid save writes Net into AssVal, so after
                    // a round trip through the screen CPValue holds the saved Net.
                    if (xEle.Attribute("AssVal") != null)
                        data.CPValue = Convert.ToDecimal(xEle.Attribute("AssVal").Value);
                    // BEDRate is read into CostPrice.
                    if (xEle.Attribute("BEDRate") != null)
                    {
                        data.CostPrice = Convert.ToDecimal(xEle.Attribute("BEDRate").Value);
                    }

                    if (xEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(xEle.Attribute("CSTRate").Value);
                    }

                    if (xEle.Attribute("CST") != null)
                    {
                        data.CST = Convert.ToDecimal(xEle.Attribute("CST").Value);
                    }

                    if (xEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                    }

                    if (xEle.Attribute("VAT") != null)
                    {
                        data.VAT = Convert.ToDecimal(xEle.Attribute("VAT").Value);
                    }

                    if (xEle.Attribute("Net") != null)
                    {
                        data.Net = Convert.ToDecimal(xEle.Attribute("Net").Value);
                    }

                    // LineInfo, Narration1 and Narration2 are required here, unlike in
                    // BodyFillingValues where they are optional, so a products row without them
                    // throws.
                    data.SKUCode = xEle.Attribute("LineInfo").Value;
                    data.Narration = xEle.Attribute("Narration1").Value;
                    data.EANCode = xEle.Attribute("Narration2").Value;
                    if (xEle.Attribute("Narration3") != null)
                    {
                        data.PLUCode = xEle.Attribute("Narration3").Value;
                    }

                    data.ExpiryDate = Convert.ToDateTime(xEle.Attribute("Date1").Value);

                    if (xEle.Attribute("CustomsDutyRate") != null)
                    {
                        data.SalesPrice = Convert.ToDecimal(xEle.Attribute("CustomsDutyRate").Value);
                    }
                    // The grid save writes 0 into CustomsDuty, AddlDutyRate and AddlDuty, so rows
                    // copied from a grid-saved voucher get 0 for WSPrice, CDPercentage and
                    // CashDisc. Import-saved vouchers carry real values in these attributes.
                    if (xEle.Attribute("CustomsDuty") != null)
                    {
                        data.WSPrice = Convert.ToDecimal(xEle.Attribute("CustomsDuty").Value);
                    }
                    if (xEle.Attribute("AddlDutyRate") != null)
                    {
                        data.CDPercentage = Convert.ToDecimal(xEle.Attribute("AddlDutyRate").Value);
                    }
                    if (xEle.Attribute("AddlDuty") != null)
                    {
                        data.CashDisc = Convert.ToDecimal(xEle.Attribute("AddlDuty").Value);
                    }
                    if (xEle.Attribute("SDiscRate") != null)
                    {
                        data.SDiscRate = Convert.ToDecimal(xEle.Attribute("SDiscRate").Value);
                    }

                    _bodyDataSource.Add(data);
                }
            }
        }
        #endregion



        /// <summary>
        /// Passes its arguments unchanged to FillingValuesForServer and adds nothing of its own.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,
                bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Reloads a saved voucher. Each child of the root is one voucher, and its Header, Products
        /// and PendingSetoff sections are handled in the order they appear.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle,
            bool requiredClear, bool editMode)
        {
            // Any exception while reading ends the reload at that point. The catch below discards
            // it, and the sections already applied stay in the header and grid.
            try
            {
                // Starts as an empty Data element, and HasElements is false for it, so a Products
                // section seen before any PendingSetoff gets no PendingId matches.
                XElement barcodesDataXEle = new XElement("Data");
                string Id = string.Empty;

                // The outer loop keeps each voucher element at hand so its VoucherNo can be copied
                // onto that voucher's PendingSetoff section.
                foreach (XElement dataXEle in editedDataXEle.Elements())
                {
                    foreach (XElement editedXEle in dataXEle.Elements())
                    {
                        if (editedXEle.Name.ToString() == "Header")
                        {
                            if (requiredClear)
                            {
                                // With requiredClear false, the header is left as it is and only
                                // the grid is touched, through the drop-last-row path of
                                // BodyFillingValues.
                                HeaderFillingValues(editedXEle, editMode);
                            }

                        }
                        else if (editedXEle.Name.ToString() == "Products")
                        {
                            // The PendingSetoff lookup only sees a PendingSetoff section that came
                            // before this Products section. Any setoff data that follows the
                            // Products section is not matched to rows.
                            BodyFillingValues(editedXEle, barcodesDataXEle, requiredClear, PendingType.None);
                            // With requiredClear true, each Products section clears the grid
                            // first, so after several vouchers only the last one's rows and totals
                            // remain.
                            UpdateSummaryData();
                        }
                        else if (editedXEle.Name.ToString() == "PendingSetoff")
                        {
                            // The VoucherNo attribute of the enclosing voucher is copied onto the
                            // setoff section. It throws if the voucher element has no VoucherNo.
                            editedXEle.Add(new XAttribute("VoucherNo", dataXEle.Attribute("VoucherNo").Value));
                            // Kept as the setoff source for every Products section that follows
                            // it, including sections of later vouchers under the same root, until
                            // another PendingSetoff replaces it.
                            barcodesDataXEle = editedXEle;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the header from a saved voucher. In edit mode the saved TransId and Date are kept,
        /// so the save overwrites the same voucher. Otherwise both are reset, so the save creates a
        /// new voucher dated now.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Every child of Header is applied in turn. With more than one child, later values
            // overwrite earlier ones.
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // TransId and Date are required in edit mode and throw if missing. Outside
                    // edit mode neither attribute is read.
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (xEle.Attribute("BranchId") != null)
                {
                    // Branch, Party, ContraAccount and ToBranch go through the database lookup and
                    // are then matched against their lists. Most other fields use GetCommonMstData
                    // only.
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(data, BranchList);
                }
                if (xEle.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstData(xEle.Attribute("LocationId").Value);
                }

                if (xEle.Attribute("AccountId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(data, PartyList);
                }

                if (xEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(data, ContraAccountList);
                }

                if (xEle.Attribute("VATAccountId") != null)
                {
                    // The VAT, roundoff and CST accounts use the database lookup without a list
                    // check. A saved roundoff account therefore replaces the one the constructor
                    // chose from the session settings.
                    _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("VATAccountId").Value);
                }
                if (xEle.Attribute("RoundoffAccountId") != null)
                {
                    _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("RoundoffAccountId").Value);
                }
                // TaxTypeId stores the destination branch (see GetHeaderDataXElement), so it is
                // read back into ToBranch. The value is checked against ToBranchList.
                if (xEle.Attribute("TaxTypeId") != null)
                {
                    CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("TaxTypeId").Value);
                    _headerData.ToBranch = lh.ValidateWithGivenIdAndList(data, ToBranchList);
                }
                // ToLocation needs ToBranch and ToStorageBin needs ToLocation, so DepartmentId and
                // WarehouseId are read back after TaxTypeId, in that order.
                if (xEle.Attribute("DepartmentId") != null)
                {
                    _headerData.ToLocation = lh.GetCommonMstData(xEle.Attribute("DepartmentId").Value);
                }

                if (xEle.Attribute("WarehouseId") != null)
                {
                    _headerData.ToStorageBin = lh.GetCommonMstData(xEle.Attribute("WarehouseId").Value);
                }

                if (xEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetCommonMstData(xEle.Attribute("PriceListId").Value);
                }

                if (xEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(xEle.Attribute("AgentId").Value);
                }

                if (xEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetCommonMstData(xEle.Attribute("TransporterId").Value);
                }

                if (xEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetCommonMstData(xEle.Attribute("VoucherTypeId").Value);
                }

                if (xEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetCommonMstData(xEle.Attribute("ExecutiveId").Value);
                }



                // BeatId stores the copied voucher id, RouteId stores the transit bin and
                // OrderVNoId stores the Inclusive flag as 0 or 1. These mirror what
                // GetHeaderDataXElement writes.
                if (xEle.Attribute("BeatId") != null)
                {
                    _copyVNoNo = Convert.ToInt64(xEle.Attribute("BeatId").Value);
                }
                if (xEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(xEle.Attribute("RouteId").Value);
                }
                if (xEle.Attribute("OrderVNoId") != null)
                {
                    // The stored value is an integer, so it goes through Convert.ToInt32 first.
                    // Any non-zero value becomes true.
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(xEle.Attribute("OrderVNoId").Value));
                }

                if (xEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = xEle.Attribute("RefBillNo").Value;
                }

                if (xEle.Attribute("RefBillDate") != null)
                {
                    // RefBillDate must parse with Convert.ToDateTime under the current culture. If
                    // it does not, the exception ends the header fill, and the catch in
                    // FillingValuesForServer absorbs it.
                    _headerData.RefBillDate = Convert.ToDateTime(xEle.Attribute("RefBillDate").Value);
                }

                if (xEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = xEle.Attribute("Remarks").Value;
                }

                if (xEle.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("CSTAccountId").Value);
                }

                if (xEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(xEle.Attribute("TaxClassId").Value);
                }

                if (xEle.Attribute("BEDAccountId") != null)
                {
                }

                if (xEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(xEle.Attribute("CurrencyId").Value);
                }

                if (xEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(xEle.Attribute("BinId").Value);
                    // EditBinId keeps the bin the voucher was saved with, so it stays known even
                    // if the user later changes StorageBin.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
            }
        }

        /// <summary>
        /// Same clear-or-drop-last rule as BodyFillingValuesForStockTransferBetweenBins, but every
        /// attribute is optional. PendingRaisedQty records the saved Qty so later edits can be
        /// compared against it.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement pendingSetoffXele, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    SMStockTransfersBodyData data = new SMStockTransfersBodyData(this);

                    // Every attribute here is optional. A missing RNo leaves whatever RNo the
                    // constructor set, and that value is what the setoff match below compares
                    // against.
                    if (xEle.Attribute("RNo") != null)
                        data.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);

                    if (xEle.Attribute("ProductId") != null)
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);

                    // Unlike the copy path, ContraAccountId is read for each row, so reloaded rows
                    // keep their saved contra account.
                    if (xEle.Attribute("ContraAccountId") != null)
                    {
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ContraAccountId").Value);
                    }

                    if (xEle.Attribute("UnitId") != null)
                        data.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);

                    if (xEle.Attribute("Qty") != null)
                    {
                        data.Qty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                        // PendingRaisedQty is set only when Qty is present. For a saved Qty of 8,
                        // both fields start at 8.
                        data.PendingRaisedQty = data.Qty;
                    }


                    // The setoff lookup comes after RNo is set, since it matches on data.RNo;
                    // above the RNo read it would compare against the default. Every setoff entry
                    // must have RNo and PendingId attributes, or the conversion throws.
                    if (pendingSetoffXele != null && pendingSetoffXele.HasElements)
                    {
                        // When several setoff entries share this RNo, the last one's PendingId is
                        // the one that stays.
                        var result = pendingSetoffXele.Elements().Where(x => Convert.ToInt32(x.Attribute("RNo").Value).Equals(data.RNo)).ToList();
                        if (result != null && result.Count > 0)
                        {
                            foreach (XElement pXEle in result)
                            {

                                data.PendingId = Convert.ToInt64(pXEle.Attribute("PendingId").Value);

                            }
                        }
                    }

                    if (xEle.Attribute("FreeQty") != null)
                    {
                        // FreeQty carries PendingQty, as written by both
                        // GetProductsDataXElementRowWise and the import products builder.
                        data.PendingQty = Convert.ToDecimal(xEle.Attribute("FreeQty").Value);
                    }
                    if (xEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    }
                    if (xEle.Attribute("Rate") != null)
                    {
                        data.BasicCost = Convert.ToDecimal(xEle.Attribute("Rate").Value);
                    }
                    if (xEle.Attribute("DiscRate") != null)
                    {
                        data.Disc1Percentage = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                    }
                    if (xEle.Attribute("Disc") != null)
                    {
                        data.Disc1 = Convert.ToDecimal(xEle.Attribute("Disc").Value);
                    }
                    if (xEle.Attribute("AddlDiscRate") != null)
                    {
                        data.Disc2Percentage = Convert.ToDecimal(xEle.Attribute("AddlDiscRate").Value);
                    }
                    if (xEle.Attribute("AddlDisc") != null)
                    {
                        data.Disc2 = Convert.ToDecimal(xEle.Attribute("AddlDisc").Value);
                    }
                    if (xEle.Attribute("AssVal") != null)
                    {
                        // AssVal reloads into CPValue. The grid save writes Net there and the
                        // import save writes CPValue, so the meaning after reload depends on which
                        // path saved the voucher.
                        data.CPValue = Convert.ToDecimal(xEle.Attribute("AssVal").Value);
                    }
                    if (xEle.Attribute("BEDRate") != null)
                    {
                        // BEDRate reloads into CostPrice. The grid save writes SalesPrice there
                        // and the import save writes CostPrice.
                        data.CostPrice = Convert.ToDecimal(xEle.Attribute("BEDRate").Value);
                    }

                    if (xEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(xEle.Attribute("CSTRate").Value);
                    }
                    if (xEle.Attribute("CST") != null)
                    {
                        data.CST = Convert.ToDecimal(xEle.Attribute("CST").Value);
                    }
                    if (xEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                    }
                    if (xEle.Attribute("VAT") != null)
                    {
                        data.VAT = Convert.ToDecimal(xEle.Attribute("VAT").Value);
                    }
                    if (xEle.Attribute("Net") != null)
                    {
                        data.Net = Convert.ToDecimal(xEle.Attribute("Net").Value);
                    }
                    if (xEle.Attribute("LineInfo") != null)
                    {
                        // LineInfo reloads into SKUCode even for import-saved rows, where the save
                        // wrote Barcode into it.
                        data.SKUCode = xEle.Attribute("LineInfo").Value;
                    }
                    if (xEle.Attribute("Narration1") != null)
                    {
                        data.Narration = xEle.Attribute("Narration1").Value;
                    }
                    if (xEle.Attribute("Narration2") != null)
                    {
                        data.EANCode = xEle.Attribute("Narration2").Value;
                    }
                    if (xEle.Attribute("Narration3") != null)
                    {
                        data.PLUCode = xEle.Attribute("Narration3").Value;
                    }

                    if (xEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(xEle.Attribute("Date1").Value);

                    if (xEle.Attribute("CustomsDutyRate") != null)
                    {
                        // CustomsDutyRate holds SalesPrice in both save paths, so this field comes
                        // back the same way whichever path saved it.
                        data.SalesPrice = Convert.ToDecimal(xEle.Attribute("CustomsDutyRate").Value);
                    }
                    if (xEle.Attribute("CustomsDuty") != null)
                    {
                        data.WSPrice = Convert.ToDecimal(xEle.Attribute("CustomsDuty").Value);
                    }
                    if (xEle.Attribute("AddlDutyRate") != null)
                    {
                        data.CDPercentage = Convert.ToDecimal(xEle.Attribute("AddlDutyRate").Value);
                    }
                    if (xEle.Attribute("AddlDuty") != null)
                    {
                        data.CashDisc = Convert.ToDecimal(xEle.Attribute("AddlDuty").Value);
                    }
                    if (xEle.Attribute("SDiscRate") != null)
                    {
                        data.SDiscRate = Convert.ToDecimal(xEle.Attribute("SDiscRate").Value);
                    }


                    _bodyDataSource.Add(data);
                }
            }
        }

        /// <summary>
        /// Rebuilds the charges grid and always ends it with one blank entry. AccountId, Charges,
        /// Deductions and LineInfo are required.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // The list is cleared first, so a header with no ChargesDeductionsData children leaves
            // just the single blank entry added at the end.
            _chargesDeductionDataSource.Clear();
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (xEle.Name.ToString() == "ChargesDeductionsData")
                {
                    // Each entry is created with the header Date and TaxClass, so those must
                    // already be loaded when this runs. AccountId, Charges, Deductions and
                    // LineInfo have no null check.
                    SMChargesAndDeductionsData data = new SMChargesAndDeductionsData(_headerData.Date, 1, _headerData.TaxClass, "1");
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("AccountId").Value);

                    data.Charges = Convert.ToDecimal(xEle.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(xEle.Attribute("Deductions").Value);

                    if (xEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                    if (xEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(xEle.Attribute("CSTRate").Value);

                    if (xEle.Attribute("ExecutiveId") != null)
                        data.Executive = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ExecutiveId").Value);

                    data.LineInfo = xEle.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(data);
                }
            }
            _chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_headerData.Date, 1, _headerData.TaxClass, "1"));

        }

        #endregion

        /// <summary>
        /// Clears the rows and charges but not the header or footer. UpdateSummaryData leaves the
        /// totals untouched on an empty grid, so the footer keeps its old figures until rows are
        /// added again.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            _chargesDeductionDataSource.Clear();
        }

        #region Tax Related Methods

        /// <summary>
        /// This Method Is for getting the Taxes According
        /// to the Effective From Date
        /// </summary>
        public void SetTaxRates(SMStockTransfersBodyData data)
        {
            DateTime headerDate = _headerData.Date;
            CommonMstData taxClass = _headerData.TaxClass;

            // taxClass must be non-null. An Id of 0 or less is treated as no tax class and zeroes
            // both rates without any lookup.
            if (taxClass.Id > 0)
            {
                // Product-level tax entries win. The parent group's entries are used only when the
                // product has none and CalculateProductGroupWiseTaxes is on. For example, a
                // product without entries under a group that has them takes the group's rates only
                // with that option on.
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
                            // Every path that finds no usable entry sets both VATRate and CSTRate
                            // to 0, so a row never keeps a rate left over from an earlier product.
                            data.VATRate = decimal.Zero;
                            data.CSTRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        data.VATRate = decimal.Zero;
                        data.CSTRate = decimal.Zero;
                    }
                }
            }
            else
            {
                data.VATRate = decimal.Zero;
                data.CSTRate = decimal.Zero;
            }
        }

        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource, SMStockTransfersBodyData data)
        {
            // Takes the newest entry for this tax class that is effective on or before the header
            // date. For example, with entries from January and July and a header date in March,
            // the January entry applies.
            var taxFilteredList = from vd in taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom) where vd.EffectiveFrom <= headerDate where vd.TaxClass.Id.Equals(taxClass.Id) select vd;

            // Because of the descending sort, taxList[0] is the newest qualifying entry.
            // OrderByDescending is stable, so entries with the same EffectiveFrom keep their
            // source order.
            List<ItemTaxesData> taxList = taxFilteredList.ToList();
            if (taxList != null && taxList.Count > 0)
            {
                // The rate values come from the session's tax-rate list. A rate id missing from
                // that list yields zero rates.
                if (LoginUserSession._taxRatesDataList.Count > 0)
                {
                    // Only the first session rate whose BaseData.Id matches the entry's
                    // TaxRates.Id is used, and later matches are ignored.
                    List<TalleTor.DataModel.TaxRatesData> resultList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                    if (resultList.Count > 0)
                    {
                        TalleTor.DataModel.TaxRatesData taxRatesData = resultList[0];
                        data.VATRate = taxRatesData.VATRate;
                        data.CSTRate = taxRatesData.CSTRate;
                    }
                    else
                    {
                        data.VATRate = decimal.Zero;
                        data.CSTRate = decimal.Zero;
                    }
                }
                else
                {
                    data.VATRate = decimal.Zero;
                    data.CSTRate = decimal.Zero;
                }

            }
            else
            {
                data.VATRate = decimal.Zero;
                data.CSTRate = decimal.Zero;
            }
        }

        #endregion

        #region Validations

        /// <summary>
        /// Renumbers RNo 1..n as a side effect, even when duplicates are found. Returns false if
        /// any product appears on more than one row.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            // Starts true and becomes false once any product is found on two or more rows. With
            // the option off, the loop does not run, so RNo is left untouched and true is
            // returned.
            bool status = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase)
            {
                int i = 0;
                foreach (SMStockTransfersBodyData data in _bodyDataSource)
                {
                    i = i + 1;
                    data.RNo = i;
                    // Each row counts every row with its product id, so a product on three rows is
                    // found three times. status only records that some duplicate exists, not which
                    // product. Every row's Product must be non-null, or the comparison throws.
                    List<SMStockTransfersBodyData> filteredList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (filteredList != null && filteredList.Count() > 1)
                    {
                        for (int k = 0; k < filteredList.Count(); k++)
                        {
                            if (k == 0)
                            {

                            }
                            else
                            {

                            }
                        }

                        status = false;

                    }
                    else
                    {

                    }

                }
            }

            return status;
        }

        public bool DoNotAllowExpiryStock(XElement xEle)
        {
            // Defaults to allowed. With the option off, the element's attributes are not read at
            // all, so a missing ExpiryDate or ProductId goes unnoticed.
            bool status = true;
            if (LoginUserOptions.DoNotAllowExpiryStockForSales)
            {
                // ExpiryDate and ProductId are required attributes. The rule is the same as
                // DoNotAllowExpiryStockForSearchPanel.
                DateTime expiryDate = Convert.ToDateTime(xEle.Attribute("ExpiryDate").Value);
                DateTime nowTime = lh.GetServerDate();//serverTime
                MstBaseUnitData data = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(Convert.ToInt64(xEle.Attribute("ProductId").Value));
                if (!data.IsSerialNoProduct.Equals(Convert.ToInt32(BarcodeTypeId.SerialNos)))
                {
                    if (expiryDate.Date < nowTime.Date)
                    {
                        status = false;
                    }

                }

            }
            return status;
        }


        /// <summary>
        /// Loads pending lines for setoff. PendingQty holds the originally raised Qty, while Qty
        /// starts at the remaining PendingBalanceQty. For example, with 10 raised and 4 received,
        /// PendingQty is 10 and Qty is 6. ProductId, UnitId, RNo, PendingId, Rate, Qty,
        /// PendingBalanceQty and LineInfo are required, and the clear-or-drop-last rule also
        /// applies.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle,
            bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement xEle in productsXEle.Elements())
            {
                if (xEle.Name.ToString() == "ProductsData")
                {
                    SMStockTransfersBodyData data = new SMStockTransfersBodyData(this);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(xEle.Attribute("ProductId").Value);

                    data.Unit = lh.GetCommonMstData(xEle.Attribute("UnitId").Value);

                    data.RNo = Convert.ToInt32(xEle.Attribute("RNo").Value);
                    // PendingId is required and set directly from the element, so each loaded row
                    // is already linked. GetPendingSetoffDataXElementForStockTransfer later
                    // produces a setoff for every such row whose Qty is positive.
                    data.PendingId = Convert.ToInt64(xEle.Attribute("PendingId").Value);


                    if (xEle.Attribute("Narration2") != null)
                        data.EANCode = xEle.Attribute("Narration2").Value;

                    if (xEle.Attribute("Narration3") != null)
                        data.PLUCode = xEle.Attribute("Narration3").Value;

                    // Rate goes into BasicCost, which the import products builder writes back as
                    // Rate and uses for Gross.
                    data.BasicCost = Convert.ToDecimal(xEle.Attribute("Rate").Value);

                    if (xEle.Attribute("BEDRate") != null)
                        data.CostPrice = Convert.ToDecimal(xEle.Attribute("BEDRate").Value);
                    if (xEle.Attribute("MRP") != null)
                        data.MRP = Convert.ToDecimal(xEle.Attribute("MRP").Value);
                    if (xEle.Attribute("SDiscRate") != null)
                        data.SDiscRate = Convert.ToDecimal(xEle.Attribute("SDiscRate").Value);
                    if (xEle.Attribute("CustomsDutyRate") != null)
                        data.SalesPrice = Convert.ToDecimal(xEle.Attribute("CustomsDutyRate").Value);

                    if (xEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(xEle.Attribute("Date1").Value);
                    if (xEle.Attribute("CustomsDuty") != null)
                        data.WSPrice = Convert.ToDecimal(xEle.Attribute("CustomsDuty").Value);

                    data.PendingQty = Convert.ToDecimal(xEle.Attribute("Qty").Value);
                    data.PendingBalanceQty = Convert.ToDecimal(xEle.Attribute("PendingBalanceQty").Value);

                    // Starting Qty at the remaining balance makes a full setoff the default.
                    // Lowering Qty lowers the setoff value, because the setoff builder writes Qty
                    // as the value.
                    data.Qty = Convert.ToDecimal(xEle.Attribute("PendingBalanceQty").Value);
                    if (xEle.Attribute("AssVal") != null)
                        data.CPValue = Convert.ToDecimal(xEle.Attribute("AssVal").Value);

                    if (xEle.Attribute("DiscRate") != null)
                        data.Disc1Percentage = Convert.ToDecimal(xEle.Attribute("DiscRate").Value);
                    if (xEle.Attribute("AddlDiscRate") != null)
                        data.Disc2Percentage = Convert.ToDecimal(xEle.Attribute("AddlDiscRate").Value);
                    if (xEle.Attribute("Disc") != null)
                        data.Disc1 = Convert.ToDecimal(xEle.Attribute("Disc").Value);
                    if (xEle.Attribute("AddlDisc") != null)
                        data.Disc2 = Convert.ToDecimal(xEle.Attribute("AddlDisc").Value);
                    if (xEle.Attribute("AddlDuty") != null)
                        data.CashDisc = Convert.ToDecimal(xEle.Attribute("AddlDuty").Value);
                    if (xEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(xEle.Attribute("VATRate").Value);
                    if (xEle.Attribute("VAT") != null)
                        data.VAT = Convert.ToDecimal(xEle.Attribute("VAT").Value);
                    if (xEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(xEle.Attribute("CSTRate").Value);
                    if (xEle.Attribute("CST") != null)
                        data.CST = Convert.ToDecimal(xEle.Attribute("CST").Value);
                    if (xEle.Attribute("Net") != null)
                        data.Net = Convert.ToDecimal(xEle.Attribute("Net").Value);
                    // LineInfo is required and reloads into SKUCode, which
                    // DoBodyTransactionValidationForSTO accepts in place of Barcode.
                    data.SKUCode = xEle.Attribute("LineInfo").Value;

                    // TransitBinId is optional. Rows without it keep the default transit bin, and
                    // the import STI builders use it as the source bin for linked rows.
                    if (xEle.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(xEle.Attribute("TransitBinId").Value);
                    }

                    MstBaseUnitData mstUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    _bodyDataSource.Add(data);
                }
            }
        }
        #endregion
        #endregion
    }
}
