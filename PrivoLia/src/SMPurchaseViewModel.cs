/*
 * Holds the state of one stock voucher screen (a header, product rows, a one-item footer and a
 * charges and deductions list) and converts that state to and from the XML element sets a save or
 * load exchanges. Each Get...XElement builder walks the rows and returns one named section:
 * Header, Products, Pending, PendingSetoff, Ledger, StockLedger, StockValuation, Summary,
 * BodyTaxAccounts or AccountingBarcodes. There are separate variants for purchases, goods returns,
 * stock transfer out and in, and row-wise import from a filtered row list.
 * GetProductsDataXElementRowWise and its import twin write each row's RNo, so builders that number
 * by data.RNo must run after them, and the pending builders share the _pendingId counter. The fill
 * methods go the other way: they replace the rows from saved XML and then recompute footer totals
 * through UpdateSummaryData and UpdateChargedDeductionsSummary. Validation, tax-rate lookup,
 * duplicate checks and the negative-stock check all read this same shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows;
using Newtonsoft.Json;

using TalleTor;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;
using System.ComponentModel;
using TalleTor.LandevelEnums;



namespace PrivoLia
{
    public class SMPurchaseViewModel
     {
        #region Fields

        /// <summary>
        /// Header object, built in the constructor with a reference back to this view model. The
        /// XML builders read Branch, Location, StorageBin, Party, Currency and many other header
        /// members without null checks, so every member a builder uses must be set before that
        /// builder runs. Its RoundoffAccount is first assigned in the constructor by
        /// SetRoundoffAccountByLoginUserSession.
        /// </summary>
        public SMPurchaseHeaderData _headerData;
        /// <summary>
        /// Product rows shown in the grid. Builders walk it in grid order, so row order decides the
        /// row numbers they write. The fill methods either clear it or drop its last row before
        /// appending the rows they load.
        /// </summary>
        public ObservableCollection<SMPurchaseBodyData> _bodyDataSource;
        /// <summary>
        /// Footer totals. UpdateSummaryData writes the quantity, value, discount and tax sums here,
        /// and UpdateChargedDeductionsSummary writes Charges and Deductions. The summary, pending
        /// and ledger builders read Roundoff and BillValue from it exactly as they stand.
        /// </summary>
        public SMPurchaseSummaryData _footerData;
        public SMPurchaseBarcodePropertiesData _barcodePrpertiesData;
        /// <summary>
        /// One-item collection holding the same _footerData instance, added in the constructor, so
        /// changes made through either reference reach the same object.
        /// </summary>
        public ObservableCollection<SMPurchaseSummaryData> _footerDataSource;
        /// <summary>
        /// Charges and deductions rows. ChargesDeductionsFillingValues replaces its contents and
        /// UpdateChargedDeductionsSummary sums it into the footer.
        /// </summary>
        public ObservableCollection<SMChargesAndDeductionsData> _chargesDeductionDataSource;
        /// <summary>
        /// Menu item and transaction ids stamped on every record the builders produce.
        /// HeaderFillingValues overwrites _transId, taking it from the XML in edit mode and zero
        /// otherwise, and the copy fill sets it to zero.
        /// </summary>
        public int _menuItemId;
        public long _transId;
        /// <summary>
        /// Last pending id handed out. GetPendingBalanceDataXElement, its import version and
        /// GetPendingDataXElementForSTO each increment it before use, so ids continue from wherever
        /// the previous call stopped. It starts at zero.
        /// </summary>
        public long _pendingId;
        /// <summary>
        /// Resolves ids read from XML into master records during the fill methods, either by a
        /// database lookup or through GetCommonMstData, and matches loaded header picks against the
        /// lists below.
        /// </summary>
        public ListHelper lh;
        public TrailVersionHelper tvH;
        VoucherDataHelper vdh;
        MasterPropertiesHelper _mph;
        DataConnHelper dch;

        /// <summary>
        /// Barcode policies searched by id when HeaderFillingValues reads BEDAccountId. It starts
        /// empty, so until it is filled the header policy stays unchanged on load.
        /// </summary>
        public List<BarcodePolicyMstData> BarCodePolicyList;
        /// <summary>
        /// Lists that ValidateWithGivenIdAndList uses to match a loaded branch, party or contra
        /// account. They start empty in this class.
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
        /// Highest existing row number of an edited voucher. When editing with RMA enabled,
        /// GetProductsDataXElementRowWise numbers new rows after it. Left at zero, new rows start
        /// at 1.
        /// </summary>
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        /// <summary>
        /// Transaction id of the voucher a copy was taken from. It stays zero until
        /// HeaderFillingValuesAtEditModeForSTBB or HeaderFillingValues sets it.
        /// </summary>
        public long _copyVNoNo = 0;


        /// <summary>
        /// Combo source lists. Of these, ListPreparation fills only MonthsList and YearsList during
        /// construction; the rest start empty here.
        /// </summary>
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> MonthsList = new List<CommonMstData>();
        public List<CommonMstData> YearsList = new List<CommonMstData>();
        public List<CommonMstData> ProductsList = new List<CommonMstData>();
        #endregion

        #region Constructor

        /// <summary>
        /// Builds the helpers and the header, barcode-property, body, footer and charges
        /// containers, then sets the round-off account and fills the month and year lists. The
        /// header must exist before SetRoundoffAccountByLoginUserSession runs, because that call
        /// writes into it. The login session's general settings must already be loaded, since that
        /// call reads them. The int transId is widened into the long _transId.
        /// </summary>
        public SMPurchaseViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;

            lh = new ListHelper();
            dch = new DataConnHelper();
            tvH = new TrailVersionHelper();

            _mph = new MasterPropertiesHelper();
            vdh = new VoucherDataHelper();
            BarCodePolicyList=new List<BarcodePolicyMstData>();


            // Header, barcode properties and footer each receive this instance, so they can reach
            // the view model's lists and helpers after construction.
            _headerData = new SMPurchaseHeaderData(this);
            _barcodePrpertiesData = new SMPurchaseBarcodePropertiesData(this);
            _bodyDataSource = new ObservableCollection<SMPurchaseBodyData>();
            _footerData = new SMPurchaseSummaryData(this);
            _footerDataSource = new ObservableCollection<SMPurchaseSummaryData>();
            // The footer collection receives the very object that UpdateSummaryData later updates,
            // so a binding to either one sees the same totals.
            _footerDataSource.Add(_footerData);
            _chargesDeductionDataSource = new ObservableCollection<SMChargesAndDeductionsData>();


            // Round-off must be set after _headerData exists. ListPreparation only fills the month
            // and year lists and does not depend on the round-off account, so the order between
            // these two calls is free.
            SetRoundoffAccountByLoginUserSession();
            ListPreparation();
        }

        #endregion

        #region List Filling

        /// <summary>
        /// Fills only the month and year combo lists; all other lists are left empty.
        /// </summary>
        private void ListPreparation()
        {
            GetMonthsList();
            GetYerasList();
        }


        

        /// <summary>
        /// Adds one item per Months enum value, in the order Enum.GetValues returns them, which is
        /// ordered by value. Id is the numeric value and Name is its text padded to two digits, so
        /// a value of 12 stays "12".
        /// </summary>
        private void GetMonthsList()
        {
            foreach (Months month in Enum.GetValues(typeof(Months)))
            {
                // Convert.ToInt32 on the enum yields its underlying number, which becomes both the
                // item id and the source of the padded text.
                Int32 v = Convert.ToInt32(month);
                string s = Convert.ToString(v);
                // Month numbers are shown with two digits, so for example 3 is shown as "03".
                if (s.Length == 1)
                    s = "0" + s;
                CommonMstData comboItemData = new CommonMstData(v, s);
                MonthsList.Add(comboItemData);
            }
        }

        /// <summary>
        /// Adds one item per year in the loop's fixed inclusive range, nine items in all, with Id
        /// and Name both set to the year. A selected item's id can therefore be used directly as
        /// the year number.
        /// </summary>
        private void GetYerasList()
        {
            for (int year = 2017; year <= 2025; year++)
            {
                CommonMstData comboItemData = new CommonMstData();
                comboItemData.Name = Convert.ToString(year);
                comboItemData.Id = year;
                YearsList.Add(comboItemData);
            }
        }

        #endregion

        #region Validations Loigic

        /// <summary>
        /// Builds the list of products whose stock would run short, or returns an empty list when
        /// neither negative-stock option is enabled; the caller decides whether to warn or block.
        /// Balances are read for the header's branch, location and storage bin, so all three must
        /// be set. For example, product A in two rows with Qty 4 and 3 and a balance of 5 has a
        /// cumulative 7, which exceeds 5, so A is listed once even though both rows fail the test.
        /// </summary>
        public List<TransactionsModel.NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<TransactionsModel.NegativeBalancesData> negativeBalancesDataList = new List<TransactionsModel.NegativeBalancesData>();
            if ((LoginUserOptions.EnableNegativeStockWarnings || LoginUserOptions.DoNotAllowNegativeStock))
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    // Stock is warned about when the balance is negative or smaller than the total
                    // quantity of the same product across all rows. Each product is listed only
                    // once.
                    if (data.Product == null)
                        continue;
                    // The balance is fetched once per row, so a product that appears in three rows
                    // is looked up three times with the same arguments.
                    decimal balQty = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                    decimal cumulativeQty = new decimal();
                    // The cumulative figure sums Qty only; FreeQty is not added in, and rows with
                    // a null product are left out of the sum.
                    cumulativeQty = _bodyDataSource.Where(x => x.Product != null && x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                    if (balQty < decimal.Zero || balQty < cumulativeQty)
                    {
                        // The duplicate test compares product names, so two different products
                        // that share a name are listed once.
                        if (negativeBalancesDataList != null && negativeBalancesDataList.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                        {
                            TransactionsModel.NegativeBalancesData nBData = new TransactionsModel.NegativeBalancesData();
                            nBData.Product = data.Product.Name;
                            nBData.Description = data.Product.Description;
                            negativeBalancesDataList.Add(nBData);
                        }
                    }
                }
            }
            return negativeBalancesDataList;
        }

        #endregion

        #region Logically Filling RoundOffAccount

        /// <summary>
        /// Sets _headerData.RoundoffAccount from the session's general settings. The purchase and
        /// goods-return ledger builders choose their round-off account again from the same settings
        /// instead of reading this property. The header XML and the import ledger do read it.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData grsd = LoginUserSession._getGeneralSettingsData;
            // When the general setting is 1, round-off posts to the configured sales round-off
            // account; otherwise it follows the header contra account. The constructor calls this
            // before any contra account has been chosen.
            if (grsd.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = grsd.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        #endregion

        #region AddRow

        /// <summary>
        /// Appends a new empty row built with this view model. The non-clearing path of the body
        /// fill methods removes the last row before adding loaded rows, which assumes that last row
        /// is such a blank one.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            SMPurchaseBodyData data = new SMPurchaseBodyData(this);
            _bodyDataSource.Add(data);
        }
        #endregion

        #region Getting Data XElements

        /// <summary>
        /// Returns a Header element wrapping one HeaderData element built from _headerData. DueDate
        /// and LRDate are today's date in yyyy-MM-dd. ExchangeRate is written as a fixed 1, and the
        /// division, project, profit centre, cost centre and area ids are fixed zeros. Every header
        /// member it reads must be non-null, including ToBranch, ToLocation, TransitBin,
        /// ToStorageBin, CSTAccount and BarcodePolicyData.BaseData.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The outer Header element carries only the single HeaderData child added below.
            XElement HeaderXEle = new XElement("Header");

            // Several header attributes carry values other than their names: WarehouseId holds
            // ToStorageBin, TaxTypeId holds ToBranch, DepartmentId holds ToLocation, RouteId holds
            // TransitBin, OrderVNoId holds Inclusive as 0 or 1, and BEDAccountId holds the barcode
            // policy id. HeaderFillingValues reads RouteId, OrderVNoId and BEDAccountId back the
            // same way, so both sides must change together.
            XElement HeaderDataXEle =
                new XElement("HeaderData",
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
                    new XAttribute("BRSStatus",string.Empty),
                    new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                        );

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }

        /// <summary>
        /// Returns a Products element with one ProductsData per grid row and, as a side effect,
        /// writes each row's RNo. The stock, tax-account and ledger builders that number by
        /// data.RNo must run after this to use the same numbers. Each row needs Product,
        /// ContraAccount and Unit set. Gross is BasicCost times Qty, so BasicCost 12.50 and Qty 4
        /// give 50.00. MRPAmount is MRP times Qty, and FreeQty is excluded from both.
        /// </summary>
        public XElement GetProductsDataXElementRowWise(bool editMode)
        {
            XElement ProductsXEle = new XElement("Products");
            // i counts every row, so the plain branch writes 1, 2, 3 with no gaps, whatever RNo
            // the rows held before.
            int i = 0;
            // In edit mode with RMA on, rows that already have an RNo keep it and new rows (RNo 0)
            // get numbers after _maxRNo. For example, with _maxRNo 5 and two new rows, they get 6
            // and 7. In every other case rows are renumbered 1, 2, 3 in grid order.
            int maxNSNo = _maxRNo;
            foreach (var data in _bodyDataSource)
            {
                i++;
                // EnableRMA matters only when editMode is true; a new voucher is always renumbered
                // by position.
                if (editMode && LoginUserOptions.EnableRMA)
                {
                    if (data.RNo == 0)
                    {
                        // maxNSNo advances only for rows that had RNo 0, so existing numbers are
                        // kept unchanged. A kept number is never handed out again as long as
                        // _maxRNo really holds the highest one.
                        maxNSNo++;
                        data.RNo = maxNSNo;
                    }
                }
                else
                    data.RNo = i;
                // Line attributes are reused for other fields: BEDRate holds CostPrice,
                // CustomsDutyRate holds SalesPrice, CustomsDuty holds WSPrice, AddlDutyRate holds
                // CDPercentage, AddlDuty holds CashDisc, Narration2 holds ENCode, Narration3 holds
                // PLUCode, LineInfo holds Barcode and Date1 holds the expiry date. The fill
                // methods below read the same names.
                XElement ProductsData = new XElement("ProductsData",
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
                    new XAttribute("FreeQty", data.FreeQty),
                    new XAttribute("FreeCF", 1),
                    new XAttribute("MRP", data.MRP),
                    new XAttribute("MRPAmount", data.MRP*data.Qty),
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
                    new XAttribute("BeatId", 0),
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
                    new XAttribute("MarginRate", decimal.Zero),
                    new XAttribute("SDiscRate", data.SalesDiscount),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                        );

                // Every row is added, including rows whose quantity is zero.
                ProductsXEle.Add(ProductsData);
            }
            return ProductsXEle;
        }

        /// <summary>
        /// Returns a Pending element with at most one PendingData, keyed to the header party, with
        /// RNo "1" and PendingItemId 0. Each call that writes an entry uses up one _pendingId. For
        /// example, a BillValue of -120.00 gives a debit-based entry with PendingValue 120.00, and
        /// a BillValue of 0 returns an empty Pending element.
        /// </summary>
        public XElement GetPendingBalanceDataXElement()
        {

            XElement PendingXEle = new XElement("Pending");
            // Cash and bank parties get no pending entry. For other parties, one pending bill is
            // created for the absolute bill value. A positive value makes it credit based and a
            // negative value makes it debit based, and a zero value writes no entry.
            if (_headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Cash)) || _headerData.Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Bank)))
            { }
            else
            {
                // BillValue is read from the footer as it stands, so the footer must be current
                // before this is called.
                if (_footerData.BillValue != decimal.Zero)
                {
                    int pendingType = 0;
                    if (_footerData.BillValue > decimal.Zero)
                        pendingType = Convert.ToInt32(PendingType.CRBasedPurchaseBills);
                    else
                        pendingType = Convert.ToInt32(PendingType.DRBasedPurchaseBills);

                    // _pendingId is a running counter on the view model, so each call takes the
                    // next id and calling twice uses up two ids.
                    this._pendingId++;

                    XElement PendingDataXEle = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", "1"),
                                                new XAttribute("PendingTypeId", pendingType),
                                                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.Id), 
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", Math.Abs(_footerData.BillValue)),
                                                new XAttribute("PendingToBranchId", 0)
                                                );
                    PendingXEle.Add(PendingDataXEle);
                }
            }
            return PendingXEle;
        }

        /// <summary>
        /// Returns one PendingSetoffData per row that came from a pending and has Qty above zero,
        /// setting off the row quantity against its PendingId; FreeQty is not included. For
        /// example, rows (PendingId 7, Qty 5), (0, 3), (9, 0) and (11, 2) give two entries: RNo 1
        /// for pending 7 with 5, and RNo 2 for pending 11 with 2.
        /// </summary>
        public XElement GetPendingSetoffDataXElementForStockTransfer()
        {
            XElement PSetoffXEle = new XElement("PendingSetoff");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                // Only rows linked to a pending that still have a positive quantity set it off,
                // and their setoff RNos are numbered consecutively among those rows only.
                if (data.PendingId > 0 && data.Qty > 0)
                {
                    rNo++;
                    XElement PSetoffDataXele = new XElement("PendingSetoffData",
                                                new XAttribute("PendingId", data.PendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", rNo),
                                                new XAttribute("PendingSetoffValue", data.Qty)
                                                );
                    PSetoffXEle.Add(PSetoffDataXele);
                }
            }
            return PSetoffXEle;
        }

        /// <summary>
        /// Returns one PendingData per row for a stock transfer, of the type passed in. Every row
        /// is included, even with zero quantity, and each row takes the next _pendingId, so
        /// starting from 10, three rows get ids 11, 12 and 13. PendingBranchId and PendingBaseId
        /// are both the source branch, PendingItemId is the product, and PendingToBranchId is the
        /// header ToBranch, which must be set.
        /// </summary>
        public XElement GetPendingDataXElementForSTO(PendingType pendingType)
        {

            XElement PendingXEle = new XElement("Pending");
            int rno = 0;
            foreach (var data in _bodyDataSource)
            {

                // rno follows grid position, not data.RNo, so numbering here restarts at 1 on
                // every call.
                rno++;
                // Each body row becomes its own pending line for the transfer, with its quantity
                // as the pending value and the target branch in PendingToBranchId.
                _pendingId++;

                XElement PendingDataXEle = new XElement("PendingData",
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", rno),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.Branch.Id),
                                            new XAttribute("PendingItemId", data.Product.Id),
                                            new XAttribute("PendingValue", data.Qty),
                                            new XAttribute("PendingToBranchId", _headerData.ToBranch.Id)
                                                );
                PendingXEle.Add(PendingDataXEle);
            }
            return PendingXEle;

        }


        /// <summary>
        /// Returns the Ledger element for a purchase. For each row it posts the CP value, one of
        /// VAT or CST, and Cess, each in the second amount column and each skipped when zero, then
        /// adds at most one round-off row. Rows use data.RNo, so GetProductsDataXElementRowWise
        /// must have run first. The foreign-currency amounts are the same numbers, since each is
        /// multiplied by decimal.One. For example, a row with CPValue 1000, VAT 50 and Cess 10
        /// gives three postings: 1000, 50 and 10.
        /// </summary>
        public XElement GetLedgerDataXElementRowWise()
        {
            // A fresh local helper is created for each call.
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement LedgerXEle = new XElement("Ledger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                // Each row posts its CP value, then either VAT or CST but never both, since VAT
                // takes precedence when it is nonzero, then Cess. A line tax with no account of
                // its own is posted to the row's contra account. Cess is posted in the same
                // column as the value and VAT.
                if (data.CPValue != decimal.Zero)
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, data.ContraAccount.Id, decimal.Zero, data.CPValue, data.Narration, 0, decimal.Zero, data.CPValue);

                // A row with VAT 18 and CST 5 posts only the 18; the 5 is not posted anywhere in
                // this ledger.
                if (data.VAT != decimal.Zero || data.CST != decimal.Zero)
                {
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;
                    long _accountId = 0;
                    if (data.VAT != decimal.Zero)
                    {
                        // A positive account id on the row overrides the contra account; zero or a
                        // negative id falls back to the row's contra account.
                        if (data.VATAccountId > 0)
                            _accountId = data.VATAccountId;
                        else
                            _accountId = data.ContraAccount.Id;
                        amount = data.VAT;
                        amountFC = data.VAT * decimal.One;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                            _accountId = data.CSTAccountId;
                        else
                            _accountId = data.ContraAccount.Id;
                        amount = data.CST;
                        amountFC = data.CST * decimal.One;
                    }
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, decimal.Zero, amount, data.Narration, 0, decimal.Zero, amountFC);
                }

                if (data.Cess != decimal.Zero)
                {
                    long _accountId = 0;
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;

                    if (data.CessAccountId > 0)
                        _accountId = data.CessAccountId;
                    else
                        _accountId = data.ContraAccount.Id;

                    amount = data.Cess;
                    amountFC = data.Cess * decimal.One;

                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, decimal.Zero, amount, data.Narration, 0, decimal.Zero, amountFC);
                }
            }


            // A negative roundoff goes into the first amount column and a positive one into the
            // second; the goods-return version below swaps these columns. For example, a roundoff
            // of -0.40 is posted as 0.40 in the first column. The round-off row uses RNo 0 so it
            // is not tied to any product line.
            if (_footerData.Roundoff != decimal.Zero)
            {
                decimal amount = decimal.Zero;
                decimal amountPositive = decimal.Zero;
                decimal amountFC = decimal.Zero;
                decimal amountPositiveFC = decimal.Zero;

                // Zero was excluded by the enclosing test, so exactly one of amount and
                // amountPositive ends up nonzero.
                if (_footerData.Roundoff < decimal.Zero)
                {
                    amount = Math.Abs(_footerData.Roundoff);
                    amountFC = Math.Abs(amount * decimal.One);
                }
                else
                {
                    amountPositive = _footerData.Roundoff;
                    amountPositiveFC = Math.Abs(amountPositive * decimal.One);
                }

                // The account is chosen afresh from the session settings, so a RoundoffAccount
                // loaded into the header from an edited voucher does not change where this posting
                // goes.
                long roundoffAccountId = 0;
                GeneralSettingsRoundoffSettingsData grsd = LoginUserSession._getGeneralSettingsData;
                if (grsd.DoNotPostToSaleAccount == 1)
                {
                    roundoffAccountId = grsd.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    roundoffAccountId = _headerData.ContraAccount.Id;
                }


                // Date, branch and party come from the header, and the narration is empty.
                vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, roundoffAccountId, amount, amountPositive, string.Empty, 0, amountFC, amountPositiveFC);


            }

            return LedgerXEle;
        }


        /// <summary>
        /// Returns the Ledger element for a goods return. It walks the rows exactly like
        /// GetLedgerDataXElementRowWise, with the same VAT-over-CST choice and account fallbacks,
        /// but puts the CP value, tax and cess in the first amount column. For example, a row with
        /// CPValue 200 posts 200 in the first column here, where a purchase posts it in the second.
        /// A roundoff of -0.40 is posted as 0.40 in the second column. Rows use data.RNo.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForGoodsReturns()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement LedgerXEle = new XElement("Ledger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                if (data.CPValue != decimal.Zero)
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, data.ContraAccount.Id, data.CPValue, decimal.Zero, data.Narration, 0, data.CPValue, decimal.Zero);

                if (data.VAT != decimal.Zero || data.CST != decimal.Zero)
                {
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;
                    long _accountId = 0;
                    if (data.VAT != decimal.Zero)
                    {
                        if (data.VATAccountId > 0)
                            _accountId = data.VATAccountId;
                        else
                            _accountId = data.ContraAccount.Id;
                        amount = data.VAT;
                        amountFC = data.VAT * decimal.One;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                            _accountId = data.CSTAccountId;
                        else
                            _accountId = data.ContraAccount.Id;
                        amount = data.CST;
                        amountFC = data.CST * decimal.One;
                    }
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, amount, decimal.Zero, data.Narration, 0, amountFC, decimal.Zero);
                }

                if (data.Cess != decimal.Zero)
                {
                    long _accountId = 0;
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;

                    if (data.CessAccountId > 0)
                        _accountId = data.CessAccountId;
                    else
                        _accountId = data.ContraAccount.Id;

                    amount = data.Cess;
                    amountFC = data.Cess * decimal.One;

                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, _accountId, amount, decimal.Zero, data.Narration, 0, amountFC, decimal.Zero);
                }
            }


            if (_footerData.Roundoff != decimal.Zero)
            {
                decimal amount = decimal.Zero;
                decimal amountPositive = decimal.Zero;
                decimal amountFC = decimal.Zero;
                decimal amountPositiveFC = decimal.Zero;

                if (_footerData.Roundoff < decimal.Zero)
                {
                    amount = Math.Abs(_footerData.Roundoff);
                    amountFC = Math.Abs(amount * decimal.One);
                }
                else
                {
                    amountPositive = _footerData.Roundoff;
                    amountPositiveFC = Math.Abs(amountPositive * decimal.One);
                }

                long roundoffAccountId = 0;
                GeneralSettingsRoundoffSettingsData grsd = LoginUserSession._getGeneralSettingsData;
                if (grsd.DoNotPostToSaleAccount == 1)
                {
                    roundoffAccountId = grsd.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    roundoffAccountId = _headerData.ContraAccount.Id;
                }


                // Compared with the purchase ledger, the two amount columns are swapped here, so
                // every posting in a goods return is the reverse of a purchase.
                vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Party.Id, roundoffAccountId, amountPositive, amount, string.Empty, 0, amountPositiveFC, amountFC);


            }


            return LedgerXEle;
        }

        /// <summary>
        /// Returns the StockLedger for a stock transfer out, numbering rows by grid position rather
        /// than data.RNo. Each row moves Qty at CPValue; FreeQty is not moved. Any IsTBDisable
        /// value other than 0 suppresses the transit-bin entry, so the stock only leaves. For
        /// example, 5 units with the transit bin enabled give 5 out of the header storage bin and 5
        /// into the header transit bin.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTO()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                // The outgoing entry leaves the source storage bin. While the transit bin is
                // enabled (IsTBDisable 0), a matching incoming entry is written to the transit bin
                // with the same row number.
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement StockLedgerXEleTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);
                    StockLedgerXEle.Add(StockLedgerXEleTo);
                }
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Returns the StockLedger for a stock transfer in, the mirror of the transfer-out version.
        /// The first entry brings Qty at CPValue into the header storage bin. While IsTBDisable is
        /// 0, a second entry takes the same quantity and value out of the source bin. For example,
        /// a pending row with Qty 5 and transit bin T gives 5 into the storage bin and 5 out of T.
        /// Rows are numbered by grid position.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTI()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    // Rows that came from a pending take their transit bin from the row itself;
                    // manually entered rows use the header's target storage bin.
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = _headerData.ToStorageBin.Id;
                    XElement StockLedgerXEleTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, 0, 0, toBin, 0, string.Empty, 0);
                    StockLedgerXEle.Add(StockLedgerXEleTo);
                }
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Returns one incoming StockLedger entry per row into the header storage bin, with no
        /// transit entry. A row with Qty 10 and FreeQty 2 brings in 12 at the row's CPValue.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput(bool editMode)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                // Purchases bring in quantity plus free quantity, and rows are numbered by
                // data.RNo, so GetProductsDataXElementRowWise must run first to assign it.
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty + data.FreeQty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Returns one outgoing StockLedger entry per row from the header storage bin, numbered by
        /// data.RNo. Only Qty leaves: a row with Qty 4 and FreeQty 1 moves 4 out, whereas the
        /// purchase version brings 5 in.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForGoodsReturns(bool editMode)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Valuation twin of the transfer-out stock ledger. The storage-bin record puts Qty,
        /// CPValue and an equal foreign value on the same side as the ledger's outgoing entry.
        /// While IsTBDisable is 0, the transit-bin record puts them on the incoming side. Currency
        /// comes from the header and the rate is fixed at one. Rows are numbered by grid position,
        /// as in the stock ledger, so the two sections line up row for row.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTO()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, data.CPValue * decimal.One, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement StockValutaionXEleTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.TransitBin.Id, data.Product.Id, data.Qty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                    StockValutaionXEle.Add(StockValutaionXEleTo);
                }
            }
            return StockValutaionXEle;
        }


        /// <summary>
        /// Valuation twin of the transfer-in stock ledger, with the same choice of source bin: the
        /// row's TransitBin for rows from a pending, otherwise the header ToStorageBin. The
        /// quantity is Qty only.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTI()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);

                if (_headerData.IsTBDisable.Equals(0))
                {
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = _headerData.ToStorageBin.Id;
                    XElement StockValutaionXEleTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, rNo, _headerData.DateAsString, toBin, data.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, data.CPValue * decimal.One, _headerData.Currency.Id, decimal.One, 0);
                    StockValutaionXEle.Add(StockValutaionXEleTo);
                }
            }
            return StockValutaionXEle;
        }

        /// <summary>
        /// Purchase valuation: one record per row into the header storage bin, with quantity Qty
        /// plus FreeQty but value CPValue only, so free units raise the quantity without adding
        /// value. For example, Qty 10, FreeQty 2 and CPValue 500 record 12 units worth 500. Records
        /// are numbered by data.RNo.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInput()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty + data.FreeQty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);
            }
            return StockValutaionXEle;
        }

        /// <summary>
        /// Goods-return valuation: one outgoing record per row from the header storage bin, with
        /// Qty only and CPValue, numbered by data.RNo.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForGoodsReturns()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, _headerData.DateAsString, _headerData.StorageBin.Id, data.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, data.CPValue * decimal.One, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);
            }
            return StockValutaionXEle;
        }

        /// <summary>
        /// Returns a Summary element from the footer as it stands, so UpdateSummaryData and
        /// UpdateChargedDeductionsSummary should be called first. Qty and QtyInBase both include
        /// free quantity, so 10 plus 2 free is written as 12. Gross, GrossMinusDisc and AssVal all
        /// carry CPValue, and Disc carries TotalDisc. Balance equals BillValue because Adjusted and
        /// Payment are written as zero.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement SummaryXEle = new XElement("Summary");
            XElement SummaryDataXEle =
                new XElement("SummaryData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Qty", _footerData.Qty + _footerData.FreeQty),
                    new XAttribute("QtyInBase", _footerData.Qty + _footerData.FreeQty),
                    new XAttribute("Gross", _footerData.CPValue),
                    new XAttribute("Disc", _footerData.TotalDisc),
                    new XAttribute("AddlDisc", decimal.Zero),
                    new XAttribute("GrossMinusDisc", _footerData.CPValue),
                    new XAttribute("AssVal", _footerData.CPValue),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCess", _footerData.Cess),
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

            SummaryXEle.Add(SummaryDataXEle);
            return SummaryXEle;
        }


        /// <summary>
        /// Returns one BodyTaxAccountsData per row with its VAT, CST and Cess account ids, numbered
        /// by data.RNo; ids of zero are written as they are.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            XElement BodyTaxAccountXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (var data in _bodyDataSource)
            {
                rNo++;
                XElement BodyTaxAccountsDataXEle = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", data.RNo),
                    new XAttribute("VATAccountId", data.VATAccountId),
                    new XAttribute("CSTAccountId", data.CSTAccountId),
                    new XAttribute("STAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", data.CessAccountId),
                    new XAttribute("SHEdCessAccountId", 0)
                    );

                BodyTaxAccountXEle.Add(BodyTaxAccountsDataXEle);
            }
            return BodyTaxAccountXEle;
        }

        /// <summary>
        /// Returns one AccountingBarcodes record per row for incoming stock. It puts Qty plus
        /// FreeQty in the incoming quantity position and carries the row's ENCode, PLU code,
        /// discount percentages, sales price, MRP, expiry and sales discount. Both row-number
        /// arguments get the grid position i, not data.RNo. Branch, location, storage bin, currency
        /// and exchange rate come from the header.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInput()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, (data.Qty+data.FreeQty), decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Builds the same records, with the same arguments, as
        /// GetProductsBarcodeDataXElementRowWiseForInput.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditMode()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, (data.Qty + data.FreeQty), decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Import variant over the given list. Row numbers restart at 1 for that list, and the
        /// header supplies branch, location and storage bin.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputImport(List<SMPurchaseBodyData> filterlist)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in filterlist)
            {
                i++;
                // Import barcode records leave both discount percentages at zero, while the grid
                // versions pass Disc1Percentage and Disc2Percentage.
                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, (data.Qty + data.FreeQty), decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Transfer-in barcode records. Only Qty is moved, not FreeQty, and the source bin follows
        /// the same pending rule as the stock ledger. For example, with the transit bin enabled, a
        /// row of 5 units gives two records in order, 5 out of the source bin and then 5 into the
        /// header storage bin, both numbered i.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputForSTI()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                // While the transit bin is enabled, an outgoing barcode record for the source bin
                // is added before the incoming one for the main storage bin.
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = _headerData.ToStorageBin.Id;
                    XElement AtoTemp = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, toBin, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero,data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AtoTemp);
                }

                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Builds the same records as GetProductsBarcodeDataXElementRowWiseForInputForSTI.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputEditModeForSTI()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = _headerData.ToStorageBin.Id;
                    XElement AtoTemp = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, toBin, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AtoTemp);
                }

                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Import variant of the transfer-in barcode records: same layout and source-bin rule, but
        /// both discount percentages are written as zero and row numbers restart at 1 for the given
        /// list.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForInputImportForSTI(List<SMPurchaseBodyData> filterlist)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in filterlist)
            {
                i++;

                if (_headerData.IsTBDisable.Equals(0))
                {

                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = _headerData.ToStorageBin.Id;

                    XElement AtoTemp = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, toBin, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AtoTemp);
                }

                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Returns one outgoing barcode record per row from the header storage bin, with Qty plus
        /// FreeQty in the outgoing quantity position. A row with Qty 4 and FreeQty 1 removes 5.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutput()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty + data.FreeQty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Builds the same records as GetProductsBarcodeDataXElementRowWiseForOutput.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditMode()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty + data.FreeQty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero,data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
            }
            return AccountingBarcodesTwoXEle;
        }

        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImport(List<SMPurchaseBodyData> filterlist)
        {
            return new XElement("AccountingBarcodes");
        }

        /// <summary>
        /// Transfer-out barcode records. A record taking Qty out of the header storage bin is
        /// always added first. While IsTBDisable is 0, it is followed by one putting the same Qty
        /// into the header TransitBin under the same row number. FreeQty is not moved.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputForSTO()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement LocalBarcode = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(LocalBarcode);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
                }
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Builds the same records as GetProductsBarcodeDataXElementRowWiseForOutputForSTO.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputEditModeForSTO()
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in _bodyDataSource)
            {
                i++;
                XElement LocalBarcode = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(LocalBarcode);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, data.Disc1Percentage, data.Disc2Percentage, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
                }
            }
            return AccountingBarcodesTwoXEle;
        }

        /// <summary>
        /// Import variant of the transfer-out barcode records, with both discount percentages
        /// written as zero and numbering restarted for the given list.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForOutputImportForSTO(List<SMPurchaseBodyData> filterlist)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement AccountingBarcodesTwoXEle = new XElement("AccountingBarcodes");
            int i = 0;
            foreach (var data in filterlist)
            {
                i++;
                XElement LocalBarcode = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, decimal.Zero, data.Qty, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                AccountingBarcodesTwoXEle.Add(LocalBarcode);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement AccountingBarcodesTwoXElement = vdh.GetAccountingBarcodesXelementData(_menuItemId, _transId, i, i, _headerData.Branch.Id, _headerData.Location.Id, _headerData.TransitBin.Id, data.ENCode, data.Product.Id, 0, 0, 0, 0, 0, decimal.Zero, data.Qty, decimal.Zero, decimal.Zero, string.Empty, data.PLUCode, decimal.Zero, decimal.Zero, decimal.Zero, data.SalesPrice, _headerData.Currency.Id, _headerData.ExchangeRate, data.ExpiryDateAsyyyyMMdd, data.MRP, 0, 0, 0, 0, decimal.Zero, data.SalesDiscount, 0, string.Empty, 0, decimal.Zero, decimal.Zero);
                    AccountingBarcodesTwoXEle.Add(AccountingBarcodesTwoXElement);
                }
            }
            return AccountingBarcodesTwoXEle;
        }


        #endregion

        #region ImportRowWise
        /// <summary>
        /// Builds the Header element for a row-wise import from one row. Date, party, contra
        /// account, reference bill number and date, and remarks come from the row. So do the target
        /// branch (TaxTypeId), the target location (DepartmentId) and the row's ToStorageBin, which
        /// goes into RouteId where the screen header writes TransitBin. Everything else, including
        /// branch, location, storage bin and barcode policy, comes from _headerData, and BeatId is
        /// written as 0 rather than _copyVNoNo.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(SMPurchaseBodyData data)
        {
            XElement HeaderXEle = new XElement("Header");

            XElement HeaderDataXEle =
                new XElement("HeaderData",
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

            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }

        /// <summary>
        /// Returns Products for an import list with the same attribute layout as
        /// GetProductsDataXElementRowWise. It always numbers 1 to n within the list, with no
        /// edit-mode or RMA handling.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForImportSave(List<SMPurchaseBodyData> filterList)
        {
            XElement ProductsXEle = new XElement("Products");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                // This writes RNo into the shared row objects. The import stock, valuation,
                // tax-account and ledger builders read data.RNo, so they must run after this.
                data.RNo = i;

                XElement ProductsData = new XElement("ProductsData",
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
                    new XAttribute("FreeQty", data.FreeQty),
                    new XAttribute("FreeCF", 1),
                    new XAttribute("MRP", data.MRP),
                    new XAttribute("MRPAmount", data.MRP * data.Qty),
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
                    new XAttribute("BeatId", 0),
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
                    new XAttribute("MarginRate", decimal.Zero),
                    new XAttribute("SDiscRate", data.SalesDiscount),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                        );

                ProductsXEle.Add(ProductsData);
            }
            return ProductsXEle;
        }

        /// <summary>
        /// For example, row nets of 100 and -30 sum to 70, giving one credit-based entry of 70.
        /// Nets of 40 and -40 sum to zero and give an empty Pending element. The branch comes from
        /// the header, not from the rows.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForImportSave(List<SMPurchaseBodyData> filterList)
        {

            XElement PendingXEle = new XElement("Pending");
            // This reads filterList[0] without a count check, so the import list must not be
            // empty. The pending value is the sum of Net over the rows; footer roundoff, charges
            // and deductions are not included.
            if (filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Cash)) || filterList[0].Party.TypeId.Equals(Convert.ToInt32(MstTypeId.Bank)))
            { }
            else
            {
                if (filterList.Sum(x => x.Net) != decimal.Zero)
                {
                    int pendingType = 0;
                    if (filterList.Sum(x => x.Net) > decimal.Zero)
                        pendingType = Convert.ToInt32(PendingType.CRBasedPurchaseBills);
                    else
                        pendingType = Convert.ToInt32(PendingType.DRBasedPurchaseBills);

                    this._pendingId++;

                    XElement PendingDataXEle = new XElement("PendingData",
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", "1"),
                                                new XAttribute("PendingTypeId", pendingType),
                                                new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                                new XAttribute("PendingBaseId", filterList[0].Party.Id),
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", Math.Abs(filterList.Sum(x => x.Net))),
                                                new XAttribute("PendingToBranchId", 0)
                                                );
                    PendingXEle.Add(PendingDataXEle);
                }
            }
            return PendingXEle;
        }

        /// <summary>
        /// Returns one incoming StockLedger entry per import row, using each row's own date and RNo
        /// and the header branch, location and storage bin. The quantity is Qty plus FreeQty.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement StockLedgerXEleFrom;
                StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, data.RNo, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty + data.FreeQty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);

            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Valuation twin of the import stock ledger: each row's date and RNo, with Qty plus
        /// FreeQty at CPValue, into the header storage bin.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, data.RNo, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty + data.FreeQty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);
            }
            return StockValutaionXEle;
        }


        /// <summary>
        /// Builds the same tax-account records as GetBodyTaxAccountsDataXElement, over the import
        /// list.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForImportSave(List<SMPurchaseBodyData> filterList)
        {
            XElement BodyTaxAccountXEle = new XElement("BodyTaxAccounts");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement BodyTaxAccountsDataXEle = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", data.RNo),
                    new XAttribute("VATAccountId", data.VATAccountId),
                    new XAttribute("CSTAccountId", data.CSTAccountId),
                    new XAttribute("STAccountId", 0),
                    new XAttribute("BEDAccountId", 0),
                    new XAttribute("EdCessAccountId", data.CessAccountId),
                    new XAttribute("SHEdCessAccountId", 0)
                    );

                BodyTaxAccountXEle.Add(BodyTaxAccountsDataXEle);
            }
            return BodyTaxAccountXEle;
        }

        /// <summary>
        /// Returns a Summary whose quantities, discounts, taxes and Net are computed from the
        /// import list rather than the footer, while Charges, Deductions and Roundoff still come
        /// from _footerData. BillValue and Balance are Net plus Charges minus Deductions plus
        /// Roundoff. For example, Net 1000, Charges 50, Deductions 20 and Roundoff -0.30 give
        /// 1029.70. Disc adds Disc1, Disc2 and CashDisc, the same formula UpdateSummaryData uses
        /// for TotalDisc.
        /// </summary>
        public XElement GetSummaryDataXElementForImportSave(List<SMPurchaseBodyData> filterList)
        {
            XElement SummaryXEle = new XElement("Summary");
            XElement SummaryDataXEle =
                new XElement("SummaryData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("Qty", filterList.Sum(x => x.Qty + x.FreeQty)),
                    new XAttribute("QtyInBase", filterList.Sum(x => x.Qty + x.FreeQty)),
                    new XAttribute("Gross", filterList.Sum(x => x.CPValue)),
                    new XAttribute("Disc", filterList.Sum(x => x.Disc1 + x.Disc2 + x.CashDisc)),
                    new XAttribute("AddlDisc", decimal.Zero),
                    new XAttribute("GrossMinusDisc", filterList.Sum(x => x.CPValue)),
                    new XAttribute("AssVal", filterList.Sum(x => x.CPValue)),
                    new XAttribute("ServiceTax", 0),
                    new XAttribute("BED", 0),
                    new XAttribute("EdCess", filterList.Sum(x => x.Cess)),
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

            SummaryXEle.Add(SummaryDataXEle);
            return SummaryXEle;
        }

        /// <summary>
        /// Import ledger: the same per-row CP value, VAT-or-CST and Cess postings as the purchase
        /// ledger, in the second amount column, but with each row's own date and party. When
        /// present, the round-off row takes the first row's date and party, so a nonzero footer
        /// Roundoff needs a non-empty list.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForImportSave(List<SMPurchaseBodyData> filterList,
            List<SMChargesAndDeductionsData> chargesDeductionsValidList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement LedgerXEle = new XElement("Ledger");
            int rNo = 0;
            foreach (var data in filterList)
            {
                rNo++;
                if (data.CPValue != decimal.Zero)
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, data.ContraAccount.Id, decimal.Zero, data.CPValue, data.Narration, 0, decimal.Zero, data.CPValue);

                if (data.VAT != decimal.Zero || data.CST != decimal.Zero)
                {
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;
                    long accountId = 0;
                    if (data.VAT != decimal.Zero)
                    {
                        if (data.VATAccountId > 0)
                            accountId = data.VATAccountId;
                        else
                            accountId = data.ContraAccount.Id;
                        amount = data.VAT;
                        amountFC = data.VAT * decimal.One;
                    }
                    else
                    {
                        if (data.CSTAccountId > 0)
                            accountId = data.CSTAccountId;
                        else
                            accountId = data.ContraAccount.Id;
                        amount = data.CST;
                        amountFC = data.CST * decimal.One;
                    }
                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, accountId, decimal.Zero, amount, data.Narration, 0, decimal.Zero, amountFC);
                }

                if (data.Cess != decimal.Zero)
                {
                    long accountId = 0;
                    decimal amount = decimal.Zero;
                    decimal amountFC = decimal.Zero;

                    if (data.CessAccountId > 0)
                        accountId = data.CessAccountId;
                    else
                        accountId = data.ContraAccount.Id;

                    amount = data.Cess;
                    amountFC = data.Cess * decimal.One;

                    vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, data.RNo, data.DateAsyyyyMMdd, _headerData.Branch.Id, data.Party.Id, accountId, decimal.Zero, amount, data.Narration, 0, decimal.Zero, amountFC);
                }
            }


            if (_footerData.Roundoff != decimal.Zero)
            {
                decimal amount = decimal.Zero;
                decimal amountPositive = decimal.Zero;
                decimal amountFC = decimal.Zero;
                decimal amountPositiveFC = decimal.Zero;

                if (_footerData.Roundoff < decimal.Zero)
                {
                    amount = Math.Abs(_footerData.Roundoff);
                    amountFC = Math.Abs(amount * decimal.One);
                }
                else
                {
                    amountPositive = _footerData.Roundoff;
                    amountPositiveFC = Math.Abs(amountPositive * decimal.One);
                }
                long roundoffAccountId = 0;
                // The import ledger uses the header round-off account when one is set, and
                // otherwise the first imported row's contra account. The non-import versions
                // choose the account from the general settings instead.
                if (_headerData.RoundoffAccount.Id > 0)
                {
                    roundoffAccountId = _headerData.RoundoffAccount.Id;
                }
                else
                {
                    roundoffAccountId = filterList[0].ContraAccount.Id;
                }


                vdh.AddLedgerDataXElement(LedgerXEle, _menuItemId, _transId, 0, filterList[0].DateAsyyyyMMdd, _headerData.Branch.Id, filterList[0].Party.Id, roundoffAccountId, amount, amountPositive, string.Empty, 0, amountFC, amountPositiveFC);


            }

            return LedgerXEle;
        }


        /// <summary>
        /// Transfer-in stock ledger for an import list, numbered by position within the list. The
        /// first entry uses the header branch, location and storage bin. The second, written while
        /// IsTBDisable is 0, uses the row's ToBranch and ToLocation. Its bin is the row's
        /// TransitBin for pending rows and otherwise the row's ToStorageBin, not the header's.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTIForImport(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            
            foreach (var data in filterList)
            {
                i++;
                
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = data.ToStorageBin.Id;
                    // On import, the incoming entry uses the branch and location from each row
                    // rather than from the header.
                    XElement StockLedgerXEleTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, data.ToBranch.Id, data.ToLocation.Id, data.Product.Id, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, 0, 0, toBin, 0, string.Empty, 0);
                    StockLedgerXEle.Add(StockLedgerXEleTo);
                }
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Valuation twin of the import transfer-in ledger. Valuation records carry no branch or
        /// location, so only the second record's bin follows the row, by the same pending rule.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTIForImport(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id, data.Qty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);

                if (_headerData.IsTBDisable.Equals(0))
                {
                    long toBin = 0;
                    if (data.PendingId > 0)
                        toBin = data.TransitBin.Id;
                    else
                        toBin = data.ToStorageBin.Id;
                    XElement StockValutaionXEleTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, toBin, data.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, data.CPValue * decimal.One, _headerData.Currency.Id, decimal.One, 0);
                    StockValutaionXEle.Add(StockValutaionXEleTo);
                }
            }
            return StockValutaionXEle;
        }


        /// <summary>
        /// Transfer-out stock ledger for an import list. It matches the non-import version except
        /// that it uses each row's date and restarts numbering for the list. Branch, location,
        /// storage bin and transit bin all come from the header.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForSTOForImport(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockLedgerXEle = new XElement("StockLedger");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement StockLedgerXEleFrom = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, 0, 0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                StockLedgerXEle.Add(StockLedgerXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement StockLedgerXEleTo = vdh.GetStockLedgerDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.Branch.Id, _headerData.Location.Id, data.Product.Id, data.Qty, data.CPValue, decimal.Zero, decimal.Zero, 0, 0, _headerData.TransitBin.Id, 0, string.Empty, 0);
                    StockLedgerXEle.Add(StockLedgerXEleTo);
                }
            }
            return StockLedgerXEle;
        }


        /// <summary>
        /// Valuation twin of the import transfer-out ledger, using row dates and the header storage
        /// and transit bins.
        /// </summary>
        public XElement GetStockValuationDataXElementRowWiseForSTOForImport(List<SMPurchaseBodyData> filterList)
        {
            VoucherDataHelper vdh = new VoucherDataHelper();
            XElement StockValutaionXEle = new XElement("StockValuation");
            int i = 0;
            foreach (var data in filterList)
            {
                i++;
                XElement StockValutaionXEleFrom = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.StorageBin.Id, data.Product.Id, decimal.Zero, decimal.Zero, decimal.Zero, data.Qty, data.CPValue, data.CPValue * decimal.One, _headerData.Currency.Id, decimal.One, 0);
                StockValutaionXEle.Add(StockValutaionXEleFrom);
                if (_headerData.IsTBDisable.Equals(0))
                {
                    XElement StockValutaionXEleTo = vdh.GetStockValuationDataXElement(_menuItemId, _transId, i, data.DateAsString, _headerData.TransitBin.Id, data.Product.Id, data.Qty, data.CPValue, data.CPValue * decimal.One, decimal.Zero, decimal.Zero, decimal.Zero, _headerData.Currency.Id, decimal.One, 0);
                    StockValutaionXEle.Add(StockValutaionXEleTo);
                }
            }
            return StockValutaionXEle;
        }
        #endregion

        #region Validation Logic

        /// <summary>
        /// For example, a grid with one complete row and a trailing blank row whose product is null
        /// returns true. A row with Qty 0 and FreeQty 0 makes the whole check return false at once,
        /// and a row with neither barcode nor PLU code still passes if it has an ENCode.
        /// </summary>
        public bool ImportBodyValidation()
        {
            bool flag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Party != null && data.Product != null && data.ContraAccount != null)
                    {
                        // An import row needs a party, product and contra account with positive
                        // ids and a nonzero total quantity. It also needs either a barcode or PLU
                        // code, or an ENCode. Rows with a null party, product or contra account
                        // are skipped rather than rejected. Because flag starts false, a grid
                        // whose rows are all skipped, or an empty grid, fails the check.
                        if (data.Party.Id > 0 && data.Product.Id > 0 && data.ContraAccount.Id > 0 && ((data.Qty + data.FreeQty) != decimal.Zero) && (!(string.IsNullOrEmpty(data.Barcode) && string.IsNullOrEmpty(data.PLUCode)) || !string.IsNullOrEmpty(data.ENCode)))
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
        /// Checks only that branch, location and storage bin are chosen with positive ids. Only
        /// Branch is tested for null, so Location and StorageBin must be non-null whenever Branch
        /// is set. Party and contra account are not checked here; import rows supply their own
        /// through GetHeaderDataXElementForImportSave.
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
        /// Requires a non-empty date string, and a branch, party, contra account, location and
        /// storage bin that are non-null with positive ids. The date text is only tested for being
        /// non-empty; it is not parsed.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// Rows with a null product or contra account are skipped, which lets the blank entry row
        /// through. A passing row needs positive product and contra ids, a Qty plus FreeQty other
        /// than zero (so a total of -2 passes), and a barcode or PLU code. Unlike the import check,
        /// an ENCode alone is not enough.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool flag = false;
            // Returns false on the first row that fails, and returns true only if at least one row
            // was checked and none failed.
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ContraAccount != null)
                    {
                        if (data.Product.Id > 0 && data.ContraAccount.Id > 0 && (data.Qty+data.FreeQty) != decimal.Zero && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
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
        /// Transfer-out body check. Rows with a null product are skipped. A row needs a positive
        /// product id, a nonzero Qty and a barcode or PLU code; FreeQty and the contra account are
        /// not checked. It shares the empty-grid and first-failure behaviour of
        /// DoBodyTransactionValidation.
        /// </summary>
        public bool DoBodyTransactionValidationForSTO()
        {
            bool flag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Product != null)
                    {
                        if (data.Product.Id > 0 && data.Qty != decimal.Zero && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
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
        /// Import variant of the transfer-out check. A row is tested only when product, ToBranch
        /// and ToLocation are all non-null, and then it also needs positive ToBranch and ToLocation
        /// ids.
        /// </summary>
        public bool DoBodyTransactionValidationForSTOForImport()
        {
            bool flag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ToBranch != null && data.ToLocation != null)
                    {
                        if (data.Product.Id > 0 && data.ToBranch.Id > 0 && data.ToLocation.Id > 0 && data.Qty != decimal.Zero && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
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
        /// Rows with a null product are skipped. An empty grid, or one whose rows are all skipped,
        /// returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForSTI()
        {
            bool flag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Product != null)
                    {
                        // The stock transfer-in check accepts a row only when FreeQty is above
                        // zero; Qty is not tested here, and rows filled from pendings get FreeQty
                        // equal to Qty.
                        if (data.Product.Id > 0 &&  data.FreeQty > decimal.Zero && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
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
        /// Import transfer-in check. A row is tested only when product, ToBranch, ToLocation and
        /// ToStorageBin are all non-null. It then needs positive ids for all four, Qty strictly
        /// above zero (so a negative quantity fails), and a barcode or PLU code.
        /// </summary>
        public bool DoBodyTransactionValidationForSTIForImport()
        {
            bool flag = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.ToBranch != null && data.ToLocation != null && data.ToStorageBin != null)
                    {
                        if (data.Product.Id > 0 && data.Qty > decimal.Zero  && data.ToBranch.Id > 0 && data.ToLocation.Id > 0 && data.ToStorageBin.Id > 0 && (!string.IsNullOrEmpty(data.Barcode) || !string.IsNullOrEmpty(data.PLUCode)))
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
        #endregion

        #region UPDATE

        /// <summary>
        /// For example, two rows with Disc1 5 and 0, Disc2 2 and 1, and CashDisc 0 and 3 give
        /// FixedDisc 8 and TotalDisc 11. Roundoff, Charges, Deductions and BillValue are not
        /// touched here.
        /// </summary>
        public void UpdateSummaryData()
        {
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                // Totals are recalculated only when there is at least one row; an empty grid
                // leaves the previous footer values in place. TotalDisc adds CashDisc to Disc1 and
                // Disc2, while FixedDisc covers Disc1 and Disc2 only.
                _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
                _footerData.FreeQty = _bodyDataSource.Sum(x => x.FreeQty);
                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                _footerData.Disc1 = _bodyDataSource.Sum(x => x.Disc1);
                _footerData.Disc2 = _bodyDataSource.Sum(x => x.Disc2);
                _footerData.FixedDisc = _bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2);
                _footerData.TotalDisc = _bodyDataSource.Sum(x => x.Disc1) + _bodyDataSource.Sum(x => x.Disc2) + _bodyDataSource.Sum(x => x.CashDisc);

                _footerData.CPValue = _bodyDataSource.Sum(x => x.CPValue);
                _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
                _footerData.CST = _bodyDataSource.Sum(x => x.CST);
                _footerData.Cess = _bodyDataSource.Sum(x => x.Cess);
                _footerData.Net = _bodyDataSource.Sum(x => x.Net);
                _footerData.TotalRows = _bodyDataSource.Count;
            }
        }

        /// <summary>
        /// Sums every charges row, including the blank entry row that
        /// ChargesDeductionsFillingValues appends. An empty list gives zero for both.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }
        #endregion

        #region Checking barcode and ENcode duplication

        /// <summary>
        /// Returns false if any row was marked. Each row is also compared with itself, so a row
        /// whose own Barcode equals its ENCode, ignoring case, is flagged by the first check. For
        /// example, row A with Barcode "AB1" and ENCode "E1" and row B with Barcode "e1" are both
        /// marked, A by the first check and B by the second. Every row also needs a non-null
        /// Product.
        /// </summary>
        public bool BarcodeENcodeRepetationValidation()
        {
            bool flag = true;
            foreach (var data in _bodyDataSource)
            {
                // A row is marked duplicate when another row's barcode equals its ENCode or the
                // reverse, when one barcode is used for different products, when a barcode and
                // ENCode pair differs in product, MRP, sales price or expiry date, or when one
                // ENCode appears with a different product or barcode. The comparisons ignore case.
                // Flags are only set here and never cleared, so they must be reset before the next
                // run.
                if(_bodyDataSource.Where(x=>!string.IsNullOrEmpty(x.Barcode)&& !string.IsNullOrEmpty(data.ENCode) && x.Barcode.ToLower().Equals(data.ENCode.ToLower())).ToList().Count>0)
                {
                    // Only the current row is marked here; a matching row is marked when the loop
                    // reaches it, if a test holds for it then.
                    data.IsDuplicate = true;
                    flag = false;
                }

                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.ENCode) && x.ENCode.ToLower().Equals(data.Barcode.ToLower())).ToList().Count > 0)
                {
                    data.IsDuplicate = true;
                    flag = false;
                }

                // These checks call ToLower on Barcode and ENCode without null checks, so every
                // row needs both values as non-null strings.
                if (_bodyDataSource.Where(x => x.Barcode.ToLower().Equals(data.Barcode.ToLower()) && x.Product.Id != data.Product.Id).ToList().Count>0)
                {
                    data.IsDuplicate = true;
                    flag = false;
                }

                // Expiry dates are compared by their Date part, so two rows that differ only in
                // time of day still count as agreeing.
                if (_bodyDataSource.Where(x => x.Barcode.ToLower().Equals(data.Barcode.ToLower()) && x.ENCode.ToLower().Equals(data.ENCode.ToLower()) && (x.Product.Id != data.Product.Id || x.MRP!=data.MRP || x.SalesPrice!=data.SalesPrice || x.ExpiryDate.Date!=data.ExpiryDate.Date)).ToList().Count > 0)
                {
                    data.IsDuplicate = true;
                    flag = false;
                }

                if (_bodyDataSource.Where(x => !string.IsNullOrEmpty(x.ENCode) && x.ENCode.ToLower().Equals(data.ENCode.ToLower()) && (x.Product.Id!=data.Product.Id || x.Barcode.ToLower()!=data.Barcode.ToLower())).ToList().Count > 0)
                {
                    data.IsDuplicate = true;
                    flag = false;
                }
             }
            return flag;
        }


        #endregion

        #region Filling for pending process

        /// <summary>
        /// Loads pending lines from a Products element into new grid rows. ProductId, UnitId, RNo,
        /// PendingId, Rate, Qty and LineInfo are read without a null check, so a missing one
        /// throws; the other values are optional. Contra account, narration and PLU code are not
        /// loaded, and no blank row is added at the end. When clearingRequired is false the grid
        /// must hold at least one row, because RemoveAt on an empty collection throws.
        /// </summary>
        public void BodyFillingValuesForPendingsFillingAtServer(XElement productsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                // When not clearing, the last grid row is dropped before the filled rows are
                // appended, so the last row must be the blank entry row.
                _bodyDataSource.Clear();
            }
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);


            foreach (XElement childXEle in productsXEle.Elements())
            {
                // Children other than ProductsData are ignored.
                if (childXEle.Name.ToString() == "ProductsData")
                {
                    SMPurchaseBodyData data = new SMPurchaseBodyData(this);

                    // The product comes from a database lookup by master id, while the unit and
                    // transit bin go through GetCommonMstData.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(childXEle.Attribute("ProductId").Value);

                    data.Unit = lh.GetCommonMstData(childXEle.Attribute("UnitId").Value);
                    data.RNo = Convert.ToInt32(childXEle.Attribute("RNo").Value);
                    data.PendingId = Convert.ToInt64(childXEle.Attribute("PendingId").Value);

                    if (childXEle.Attribute("Narration2") != null)
                        data.ENCode = childXEle.Attribute("Narration2").Value;

                    data.BasicCost = Convert.ToDecimal(childXEle.Attribute("Rate").Value);
                    if (childXEle.Attribute("BEDRate") != null)
                        data.CostPrice = Convert.ToDecimal(childXEle.Attribute("BEDRate").Value);
                    if (childXEle.Attribute("MRP") != null)
                        data.MRP = Convert.ToDecimal(childXEle.Attribute("MRP").Value);
                    if (childXEle.Attribute("SDiscRate") != null)
                        data.SalesDiscount = Convert.ToDecimal(childXEle.Attribute("SDiscRate").Value);
                    if (childXEle.Attribute("CustomsDutyRate") != null)
                        data.SalesPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDutyRate").Value);
                    // Convert.ToDateTime and Convert.ToDecimal parse with the current culture, so
                    // the XML text must be in a format that culture accepts.
                    if (childXEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(childXEle.Attribute("Date1").Value);
                    if (childXEle.Attribute("CustomsDuty") != null)
                        data.WSPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDuty").Value);
                    data.Qty = Convert.ToDecimal(childXEle.Attribute("Qty").Value);
                    // FreeQty is filled from the Qty attribute, not from a FreeQty attribute, so
                    // each loaded pending line carries its quantity in both fields;
                    // DoBodyTransactionValidationForSTI tests FreeQty > 0.
                    data.FreeQty = Convert.ToDecimal(childXEle.Attribute("Qty").Value);
                    if (childXEle.Attribute("AssVal") != null)
                        data.CPValue = Convert.ToDecimal(childXEle.Attribute("AssVal").Value);
                    if (childXEle.Attribute("DiscRate") != null)
                        data.Disc1Percentage = Convert.ToDecimal(childXEle.Attribute("DiscRate").Value);
                    if (childXEle.Attribute("AddlDiscRate") != null)
                        data.Disc2Percentage = Convert.ToDecimal(childXEle.Attribute("AddlDiscRate").Value);
                    if (childXEle.Attribute("Disc") != null)
                        data.Disc1 = Convert.ToDecimal(childXEle.Attribute("Disc").Value);
                    if (childXEle.Attribute("AddlDisc") != null)
                        data.Disc2 = Convert.ToDecimal(childXEle.Attribute("AddlDisc").Value);
                    if (childXEle.Attribute("AddlDuty") != null)
                        data.CashDisc = Convert.ToDecimal(childXEle.Attribute("AddlDuty").Value);
                    if (childXEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(childXEle.Attribute("VATRate").Value);
                    if (childXEle.Attribute("VAT") != null)
                        data.VAT = Convert.ToDecimal(childXEle.Attribute("VAT").Value);
                    if (childXEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(childXEle.Attribute("CSTRate").Value);
                    if (childXEle.Attribute("CST") != null)
                        data.CST = Convert.ToDecimal(childXEle.Attribute("CST").Value);
                    if (childXEle.Attribute("Net") != null)
                        data.Net = Convert.ToDecimal(childXEle.Attribute("Net").Value);
                    data.Barcode = childXEle.Attribute("LineInfo").Value;

                    // The transit bin is set only when the element carries a TransitBinId
                    // attribute; otherwise the row keeps its initial value.
                    // GetStockLedgerDataXElementRowWiseForSTI reads it for rows with a PendingId.
                    if (childXEle.Attribute("TransitBinId") != null)
                    {
                        data.TransitBin = lh.GetCommonMstData(childXEle.Attribute("TransitBinId").Value);
                    }

                    MstBaseUnitData productBaseUnitData = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);

                    _bodyDataSource.Add(data);
                }
            }



        }

        #endregion



        #region Filling Logic For CopyVNo XElement

        /// <summary>
        /// Entry point for copying a voucher; it only forwards to FillingValuesForServerForCopyVNo.
        /// </summary>
        public void FillValuesOfTheTransactionForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServerForCopyVNo(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks the grandchildren of the given element. A Header is applied only when
        /// requiredClear is true, and a Products element replaces the rows and refreshes the footer
        /// totals. Unlike FillingValuesForServer, there is no try-catch, so a bad attribute throws
        /// to the caller, and charges and deductions are not loaded.
        /// </summary>
        public void FillingValuesForServerForCopyVNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            XElement DataXEle = new XElement("Data");
            string LocalJsonXML = string.Empty;
            foreach (XElement ObjectXEle in editedDataXEle.Elements().Elements())
            {
                if (ObjectXEle.Name.ToString() == "Header")
                {
                    if (requiredClear)
                    {
                        HeaderFillingValuesAtEditModeForSTBB(ObjectXEle, editMode);
                    }
                }
                else if (ObjectXEle.Name.ToString() == "Products")
                {
                    BodyFillingValuesForStockTransferBetweenBins(ObjectXEle, DataXEle, requiredClear);
                    UpdateSummaryData();
                }
                else if (ObjectXEle.Name.ToString() == "StockTransferBetweenBins")
                { DataXEle = ObjectXEle; }
            }

        }
        /// <summary>
        /// Besides resetting the date to now, this reads BranchId, LocationId, BinId, CurrencyId,
        /// ExecutiveId, RefBillNo, RefBillDate and Remarks without null checks, so those must be
        /// present. The remaining ids are applied only when present. Branch and party are matched
        /// against BranchList and PartyList.
        /// </summary>
        public void HeaderFillingValuesAtEditModeForSTBB(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                _transId = 0;
                // On a copy the source voucher's TransId is kept in _copyVNoNo and _transId is
                // reset to zero, so saving creates a new voucher; GetHeaderDataXElement writes
                // _copyVNoNo back out as BeatId, and HeaderFillingValues reads BeatId back into
                // _copyVNoNo.
                _copyVNoNo = Convert.ToInt64(headerDataXEle.Attribute("TransId").Value);
                _headerData.Date = DateTime.Now;

                if (headerDataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerDataXEle.Attribute("TransactedUser").Value;
                }

                _headerData.Branch = lh.ValidateWithGivenIdAndList(lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value), BranchList);
                _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);

                _headerData.Executive = lh.GetCommonMstData(headerDataXEle.Attribute("ExecutiveId").Value);
                _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;

                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(tempData, PartyList);
                }

                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    _headerData.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                }

                if (headerDataXEle.Attribute("PriceListId") != null)
                {
                    _headerData.PriceList = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("PriceListId").Value);
                }

                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TaxClassId").Value);
                }


                if (headerDataXEle.Attribute("ExecutiveId") != null)
                {
                    _headerData.Executive = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);
                }
                if (headerDataXEle.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AgentId").Value);
                }
                if (headerDataXEle.Attribute("TransporterId") != null)
                {
                    _headerData.Transporter = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("TransporterId").Value);
                }
                if (headerDataXEle.Attribute("VoucherTypeId") != null)
                {
                    _headerData.VoucherType = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VoucherTypeId").Value);
                }


            }
        }

        /// <summary>
        /// Copy version of the body fill. RNo, ProductId, UnitId, Qty, LineInfo, Narration1,
        /// Narration2 and Date1 are required attributes, and the rest are optional. Contra account,
        /// PLU code, Cess values and PendingId are not loaded, so copied rows keep the values a new
        /// row starts with.
        /// </summary>
        public void BodyFillingValuesForStockTransferBetweenBins(XElement productsXEle, XElement stockTransferBetweenBinsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            foreach (XElement childXEle in productsXEle.Elements())
            {
                if (childXEle.Name.ToString() == "ProductsData")
                {
                    SMPurchaseBodyData data = new SMPurchaseBodyData(this);

                    data.RNo = Convert.ToInt32(childXEle.Attribute("RNo").Value);
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(childXEle.Attribute("ProductId").Value);

                    data.Unit = lh.GetCommonMstData(childXEle.Attribute("UnitId").Value);

                    data.Qty = Convert.ToDecimal(childXEle.Attribute("Qty").Value);

                    if (childXEle.Attribute("FreeQty") != null)
                        data.FreeQty = Convert.ToDecimal(childXEle.Attribute("FreeQty").Value);
                    if (childXEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(childXEle.Attribute("MRP").Value);
                    }
                    if (childXEle.Attribute("Rate") != null)
                        data.BasicCost = Convert.ToDecimal(childXEle.Attribute("Rate").Value);
                    if (childXEle.Attribute("DiscRate") != null)
                        data.Disc1Percentage = Convert.ToDecimal(childXEle.Attribute("DiscRate").Value);
                    if (childXEle.Attribute("Disc") != null)
                        data.Disc1 = Convert.ToDecimal(childXEle.Attribute("Disc").Value);
                    if (childXEle.Attribute("AddlDiscRate") != null)
                        data.Disc2Percentage = Convert.ToDecimal(childXEle.Attribute("AddlDiscRate").Value);
                    if (childXEle.Attribute("AddlDisc") != null)
                        data.Disc2 = Convert.ToDecimal(childXEle.Attribute("AddlDisc").Value);
                    if (childXEle.Attribute("AssVal") != null)
                        data.CPValue = Convert.ToDecimal(childXEle.Attribute("AssVal").Value);
                    if (childXEle.Attribute("BEDRate") != null)
                    {
                        data.CostPrice = Convert.ToDecimal(childXEle.Attribute("BEDRate").Value);
                    }

                    if (childXEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(childXEle.Attribute("CSTRate").Value);
                    }
                    if (childXEle.Attribute("CST") != null)
                    {
                        data.CST = Convert.ToDecimal(childXEle.Attribute("CST").Value);
                    }

                    if (childXEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(childXEle.Attribute("VATRate").Value);
                    }
                    if (childXEle.Attribute("VAT") != null)
                    {
                        data.VAT = Convert.ToDecimal(childXEle.Attribute("VAT").Value);
                    }
                    if (childXEle.Attribute("Net") != null)
                    {
                        data.Net = Convert.ToDecimal(childXEle.Attribute("Net").Value);
                    }
                    data.Barcode = childXEle.Attribute("LineInfo").Value;
                    data.Narration = childXEle.Attribute("Narration1").Value;
                    data.ENCode = childXEle.Attribute("Narration2").Value;
                    data.ExpiryDate = Convert.ToDateTime(childXEle.Attribute("Date1").Value);


                    if (childXEle.Attribute("CustomsDutyRate") != null)
                    {
                        data.SalesPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDutyRate").Value);
                    }
                    if (childXEle.Attribute("CustomsDuty") != null)
                    {
                        data.WSPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDuty").Value);
                    }
                    if (childXEle.Attribute("AddlDutyRate") != null)
                    {
                        data.CDPercentage = Convert.ToDecimal(childXEle.Attribute("AddlDutyRate").Value);
                    }
                    if (childXEle.Attribute("AddlDuty") != null)
                    {
                        data.CashDisc = Convert.ToDecimal(childXEle.Attribute("AddlDuty").Value);
                    }
                    if (childXEle.Attribute("SDiscRate") != null)
                    {
                        data.SalesDiscount = Convert.ToDecimal(childXEle.Attribute("SDiscRate").Value);
                    }
                    _bodyDataSource.Add(data);
                }
            }

        }
        #endregion

        #region Filling Logic For EditedVoucher XElemnet

        /// <summary>
        /// Entry point for loading a saved voucher; it only forwards to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Iterates each child of the root and, within it, each section. Header is applied only
        /// when requiredClear is true. Products replaces the rows and refreshes footer totals, and
        /// ChargesDeductions replaces the charges rows and refreshes Charges and Deductions.
        /// Sections with other names are skipped.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Errors during fill are swallowed, so a malformed attribute can leave the voucher
            // partly loaded without any notice.
            try
            {
                foreach (XElement docElements in editedDataXEle.Elements())
                {
                    XElement DataXEle = new XElement("Data");

                    foreach (XElement ObjectXEle in docElements.Elements())
                    {
                        if (ObjectXEle.Name.ToString() == "Header")
                        {
                            if (requiredClear)
                            {
                                HeaderFillingValues(ObjectXEle, editMode);
                            }
                        }
                        else if (ObjectXEle.Name.ToString() == "Products")
                        {
                            BodyFillingValues(ObjectXEle, DataXEle, requiredClear, default(PendingType));
                            UpdateSummaryData();
                        }
                        else if (ObjectXEle.Name.ToString() == "ChargesDeductions")
                        {
                            ChargesDeductionsFillingValues(ObjectXEle);
                            UpdateChargedDeductionsSummary();
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Applies saved header values. In edit mode, TransId and Date are required attributes and
        /// are kept; otherwise _transId becomes 0 and the date is set to now. Every other attribute
        /// is optional and leaves the current value when it is missing. Branch, party and contra
        /// account are matched against BranchList, PartyList and ContraAccountList. Several
        /// attribute names carry other meanings, as laid out at GetHeaderDataXElement.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child of the Header is applied in turn, so if there is more than one child,
            // later values overwrite earlier ones.
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (editMode)
                {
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
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(tempData, BranchList);
                }
                if (headerDataXEle.Attribute("LocationId") != null)
                {
                    _headerData.Location = lh.GetCommonMstData(headerDataXEle.Attribute("LocationId").Value);
                }
                if (headerDataXEle.Attribute("WarehouseId") != null)
                {
                }
                if (headerDataXEle.Attribute("AccountId") != null)
                {
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    _headerData.Party = lh.ValidateWithGivenIdAndList(tempData, PartyList);
                }
                if (headerDataXEle.Attribute("ContraAccountId") != null)
                {
                    CommonMstData tempData = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(tempData, ContraAccountList);
                }

                if (headerDataXEle.Attribute("VATAccountId") != null)
                {
                    _headerData.VATAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("VATAccountId").Value);
                }
                if (headerDataXEle.Attribute("RoundoffAccountId") != null)
                {
                    _headerData.RoundoffAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("RoundoffAccountId").Value);
                }
                if (headerDataXEle.Attribute("TaxTypeId") != null)
                {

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


                if (headerDataXEle.Attribute("BeatId") != null)
                {
                    _copyVNoNo = Convert.ToInt64(headerDataXEle.Attribute("BeatId").Value);

                }
                if (headerDataXEle.Attribute("RouteId") != null)
                {
                    _headerData.TransitBin = lh.GetCommonMstData(headerDataXEle.Attribute("RouteId").Value);
                }
                if (headerDataXEle.Attribute("OrderVNoId") != null)
                {
                    // The value is written as 0 or 1, and any nonzero number is read back as true.
                    _headerData.Inclusive = Convert.ToBoolean(Convert.ToInt32(headerDataXEle.Attribute("OrderVNoId").Value));
                }
                if (headerDataXEle.Attribute("RefBillNo") != null)
                {
                    _headerData.RefBillNo = headerDataXEle.Attribute("RefBillNo").Value;
                }
                if (headerDataXEle.Attribute("RefBillDate") != null)
                {
                    _headerData.RefBillDate = Convert.ToDateTime(headerDataXEle.Attribute("RefBillDate").Value);
                }

                if (headerDataXEle.Attribute("Remarks") != null)
                {
                    _headerData.Remarks = headerDataXEle.Attribute("Remarks").Value;
                }

                if (headerDataXEle.Attribute("CSTAccountId") != null)
                {
                    _headerData.CSTAccount = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("CSTAccountId").Value);
                }

                if (headerDataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(headerDataXEle.Attribute("TaxClassId").Value);
                }

                if (headerDataXEle.Attribute("BEDAccountId") != null)
                {
                    // The id is parsed inside the lambda for each policy in the list. If no policy
                    // matches, BarcodePolicyData keeps its previous value.
                    List<BarcodePolicyMstData> tempList= BarCodePolicyList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(headerDataXEle.Attribute("BEDAccountId").Value))).ToList();
                    if(tempList!=null && tempList.Count>0)
                    {
                        _headerData.BarcodePolicyData = tempList[0];
                    }
                }

                if (headerDataXEle.Attribute("CurrencyId") != null)
                {
                    _headerData.Currency = lh.GetCommonMstData(headerDataXEle.Attribute("CurrencyId").Value);
                }

                if (headerDataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerDataXEle.Attribute("BinId").Value);
                }

            }


        }

        /// <summary>
        /// Loads saved product rows with every attribute optional; a missing attribute leaves the
        /// value a new row starts with. Unlike the pending and copy fills, it restores Cess, PLU
        /// code and contra account, but not PendingId. The rule of clearing or dropping the last
        /// row is the same as in BodyFillingValuesForPendingsFillingAtServer.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool clearingRequired, PendingType pendingType)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);

            foreach (XElement childXEle in productsXEle.Elements())
            {
                if (childXEle.Name.ToString() == "ProductsData")
                {


                    SMPurchaseBodyData data = new SMPurchaseBodyData(this);

                    if (childXEle.Attribute("RNo") != null)
                        data.RNo = Convert.ToInt32(childXEle.Attribute("RNo").Value);
                    if (childXEle.Attribute("ProductId") != null)
                        data.Product = lh.GetMasterDataFromDataBaseUsingMstId(childXEle.Attribute("ProductId").Value);

                    if (childXEle.Attribute("ContraAccountId") != null)
                    {
                        data.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(childXEle.Attribute("ContraAccountId").Value);
                    }
                    if (childXEle.Attribute("UnitId") != null)
                        data.Unit = lh.GetCommonMstData(childXEle.Attribute("UnitId").Value);
                    if (childXEle.Attribute("Qty") != null)
                    {
                        data.Qty = Convert.ToDecimal(childXEle.Attribute("Qty").Value);
                    }

                    if (childXEle.Attribute("FreeQty") != null)
                    {
                        data.FreeQty = Convert.ToDecimal(childXEle.Attribute("FreeQty").Value);
                    }
                    if (childXEle.Attribute("MRP") != null)
                    {
                        data.MRP = Convert.ToDecimal(childXEle.Attribute("MRP").Value);
                    }
                    if (childXEle.Attribute("Rate") != null)
                        data.BasicCost = Convert.ToDecimal(childXEle.Attribute("Rate").Value);
                    if (childXEle.Attribute("DiscRate") != null)
                        data.Disc1Percentage = Convert.ToDecimal(childXEle.Attribute("DiscRate").Value);
                    if (childXEle.Attribute("Disc") != null)
                        data.Disc1 = Convert.ToDecimal(childXEle.Attribute("Disc").Value);
                    if (childXEle.Attribute("AddlDiscRate") != null)
                        data.Disc2Percentage = Convert.ToDecimal(childXEle.Attribute("AddlDiscRate").Value);
                    if (childXEle.Attribute("AddlDisc") != null)
                        data.Disc2 = Convert.ToDecimal(childXEle.Attribute("AddlDisc").Value);
                    if (childXEle.Attribute("AssVal") != null)
                        data.CPValue = Convert.ToDecimal(childXEle.Attribute("AssVal").Value);
                    if (childXEle.Attribute("BEDRate") != null)
                    {
                        data.CostPrice = Convert.ToDecimal(childXEle.Attribute("BEDRate").Value);
                    }

                    if (childXEle.Attribute("CSTRate") != null)
                    {
                        data.CSTRate = Convert.ToDecimal(childXEle.Attribute("CSTRate").Value);
                    }
                    if (childXEle.Attribute("CST") != null)
                    {
                        data.CST = Convert.ToDecimal(childXEle.Attribute("CST").Value);
                    }

                    if (childXEle.Attribute("VATRate") != null)
                    {
                        data.VATRate = Convert.ToDecimal(childXEle.Attribute("VATRate").Value);
                    }
                    if (childXEle.Attribute("VAT") != null)
                    {
                        data.VAT = Convert.ToDecimal(childXEle.Attribute("VAT").Value);
                    }
                    if (childXEle.Attribute("EdCessRate") != null)
                    {
                        data.CessRate = Convert.ToDecimal(childXEle.Attribute("EdCessRate").Value);
                    }
                    if (childXEle.Attribute("EdCess") != null)
                    {
                        data.Cess = Convert.ToDecimal(childXEle.Attribute("EdCess").Value);
                    }

                    if (childXEle.Attribute("Net") != null)
                    {
                        data.Net = Convert.ToDecimal(childXEle.Attribute("Net").Value);
                    }
                    if (childXEle.Attribute("LineInfo") != null)
                    {
                        data.Barcode = childXEle.Attribute("LineInfo").Value;
                    }
                    if (childXEle.Attribute("Narration1") != null)
                    {
                        data.Narration = childXEle.Attribute("Narration1").Value;
                    }
                    if (childXEle.Attribute("Narration2") != null)
                    {
                        data.ENCode = childXEle.Attribute("Narration2").Value;
                    }
                    if (childXEle.Attribute("Narration3") != null)
                    {
                        data.PLUCode = childXEle.Attribute("Narration3").Value;
                    }
                    if (childXEle.Attribute("Date1") != null)
                        data.ExpiryDate = Convert.ToDateTime(childXEle.Attribute("Date1").Value);
                    if (childXEle.Attribute("CustomsDutyRate") != null)
                    {
                        data.SalesPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDutyRate").Value);
                    }
                    if (childXEle.Attribute("CustomsDuty") != null)
                    {
                        data.WSPrice = Convert.ToDecimal(childXEle.Attribute("CustomsDuty").Value);
                    }
                    if (childXEle.Attribute("AddlDutyRate") != null)
                    {
                        data.CDPercentage = Convert.ToDecimal(childXEle.Attribute("AddlDutyRate").Value);
                    }
                    if (childXEle.Attribute("AddlDuty") != null)
                    {
                        data.CashDisc = Convert.ToDecimal(childXEle.Attribute("AddlDuty").Value);
                    }

                    if (childXEle.Attribute("SDiscRate") != null)
                    {
                        data.SalesDiscount = Convert.ToDecimal(childXEle.Attribute("SDiscRate").Value);
                    }
                    _bodyDataSource.Add(data);
                }
            }

        }

        /// <summary>
        /// Replaces the charges rows. Each ChargesDeductionsData child becomes a row created with
        /// the header date, a rate of one, the header tax class and "1", and AccountId, Charges,
        /// Deductions and LineInfo are required attributes. The header date and tax class are read
        /// at this moment, so they are the loaded values only if the Header section was processed
        /// earlier.
        /// </summary>
        private void ChargesDeductionsFillingValues(XElement headerXEle)
        {
            // Clearing comes first, so loading twice does not duplicate rows, and any blank row
            // already present is removed before a fresh one is appended at the end.
            _chargesDeductionDataSource.Clear();
            foreach (XElement headerDataXEle in headerXEle.Elements())
            {
                if (headerDataXEle.Name.ToString() == "ChargesDeductionsData")
                {
                    SMChargesAndDeductionsData data = new SMChargesAndDeductionsData(_headerData.Date, decimal.One, _headerData.TaxClass, "1");

                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("AccountId").Value);
                    data.Charges = Convert.ToDecimal(headerDataXEle.Attribute("Charges").Value);
                    data.Deductions = Convert.ToDecimal(headerDataXEle.Attribute("Deductions").Value);
                    if (headerDataXEle.Attribute("VATRate") != null)
                        data.VATRate = Convert.ToDecimal(headerDataXEle.Attribute("VATRate").Value);
                    if (headerDataXEle.Attribute("CSTRate") != null)
                        data.CSTRate = Convert.ToDecimal(headerDataXEle.Attribute("CSTRate").Value);
                    if (headerDataXEle.Attribute("EdCessRate") != null)

                        data.CessRate = Convert.ToDecimal(headerDataXEle.Attribute("EdCessRate").Value);

                    if (headerDataXEle.Attribute("ExecutiveId") != null)
                        data.Executive = lh.GetMasterDataFromDataBaseUsingMstId(headerDataXEle.Attribute("ExecutiveId").Value);

                    data.LineInfo = headerDataXEle.Attribute("LineInfo").Value;

                    _chargesDeductionDataSource.Add(data);
                }
            }
            // A blank charges row is appended at the end so the grid always ends with an empty row
            // for entry.
            _chargesDeductionDataSource.Add(new SMChargesAndDeductionsData(_headerData.Date, decimal.One, _headerData.TaxClass, "1"));

        }
        #endregion

        #region Clear
        /// <summary>
        /// Empties the body and charges rows without adding blank rows and without touching the
        /// footer. Because UpdateSummaryData leaves totals unchanged on an empty grid, the old
        /// totals remain until rows are added and recalculated.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            _chargesDeductionDataSource.Clear();
        }

        #endregion

        #region Setting Tax Rates

        /// <summary>
        /// Sets the row's VATRate and CSTRate from the product's tax entries for the header tax
        /// class and date. With no tax class chosen (id 0 or less), both rates become zero. Both
        /// TaxClass and the row's Product must be non-null, and CessRate is not touched.
        /// </summary>
        public void SetTaxRates(SMPurchaseBodyData data)
        {
            DateTime headerDate = _headerData.Date;
            CommonMstData taxClass = _headerData.TaxClass;

            if (taxClass.Id > 0)
            {
                // The product's own entries are tried first; the fallback lookup uses
                // Product.ParentId, and only one level up is tried.
                List<ItemTaxesData> taxesDataSource = _mph.GetMstTaxesDataByGivenId(data.Product.Id);
                if (taxesDataSource != null && taxesDataSource.Count > 0)
                {
                    SetProductTaxes(headerDate, taxClass, taxesDataSource, data);
                }
                else
                {
                    // When the product itself has no taxes and group-wise taxes are enabled, the
                    // taxes of the product's parent are used.
                    if (LoginUserOptions.CalculateProductGroupWiseTaxes)
                    {
                        taxesDataSource = _mph.GetMstTaxesDataByGivenId(data.Product.ParentId);
                        if (taxesDataSource != null && taxesDataSource.Count > 0)
                        {
                            SetProductTaxes(headerDate, taxClass, taxesDataSource, data);
                        }
                        else
                        {
                            data.VATRate = decimal.Zero; data.CSTRate = decimal.Zero;
                        }
                    }
                    else
                    {
                        data.VATRate = decimal.Zero; data.CSTRate = decimal.Zero;
                    }
                }
            }
            else
            {
                data.VATRate = decimal.Zero; data.CSTRate = decimal.Zero;
            }
        }

        /// <summary>
        /// For example, two entries for the voucher's tax class, one effective before the voucher
        /// date and one after it, leave only the earlier one. Among entries with the same
        /// EffectiveFrom, the one earlier in the source list wins, because OrderByDescending keeps
        /// the original order for equal keys.
        /// </summary>
        private void SetProductTaxes(DateTime headerDate, CommonMstData taxClass, List<ItemTaxesData> taxesDataSource, SMPurchaseBodyData data)
        {
            // Picks the latest tax entry for the header's tax class that is effective on or before
            // the voucher date, then looks up its rates in the session list. If there is no match
            // at any step, both rates are set to zero.
            var taxes = taxesDataSource.OrderByDescending(vd => vd.EffectiveFrom)
            .Where(vd => vd.EffectiveFrom <= headerDate).Where(vd => vd.TaxClass.Id.Equals(taxClass.Id));

            List<ItemTaxesData> taxList = taxes.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // The chosen entry's TaxRates id is matched against BaseData.Id in the session
                // list, and only the first match is used.
                List<TalleTor.DataModel.TaxRatesData> taxRateList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (taxRateList.Count > 0)
                {
                    TalleTor.DataModel.TaxRatesData taxRatesData = taxRateList[0];
                    data.VATRate = taxRatesData.VATRate;
                    data.CSTRate = taxRatesData.CSTRate;
                }
                else
                {
                    data.VATRate = decimal.Zero; data.CSTRate = decimal.Zero;
                }
            }
            else
            {
                data.VATRate = decimal.Zero; data.CSTRate = decimal.Zero;
            }
        }
        #endregion


        #region Checking For Duplicate Products In DataGrid
        /// <summary>
        /// Every row needs a non-null product. For example, products P1, P2 and P1 get RNo 1, 2 and
        /// 3, and the result is false. When the option is off, rows are not renumbered and the
        /// result is true.
        /// </summary>
        public bool DoNotAllowDuplicateProducts()
        {
            bool flag = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInPurchase)
            {
                int Rno = 0;
                foreach (SMPurchaseBodyData data in _bodyDataSource)
                {
                    Rno++;
                    // This check also renumbers every row in grid order. It returns false if any
                    // product appears in more than one row, and only while the option is turned
                    // on.
                    data.RNo = Rno;
                    List<SMPurchaseBodyData> _tempbodyDataSource = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (_tempbodyDataSource != null && _tempbodyDataSource.Count() > 1)
                    {
                        for (int i = 0; i < _tempbodyDataSource.Count(); i++)
                        {
                            if (i == 0)
                            { }
                            else
                            { }
                        }

                        flag = false;
                    }
                    else { }
                }
                return flag;
            }
            else
                return flag;
        }
        #endregion
     }

}
