/*
 * Backs a non-inventory accounting sales voucher screen. It holds one header, a grid of body rows
 * and a footer, and loads the master lists for the combo boxes when it is built. It turns that
 * state into Header, Products, Ledger, Summary and BodyTaxAccounts XML, either for the on-screen
 * voucher or for one invoice of a multi-invoice import, and it builds account-master import XML.
 * It reloads a saved voucher from XML and validates the header and grid before saving. The
 * constructor, ClearBody and BodyFillingValues leave the grid ending in an empty entry row, and
 * the single-voucher builders and body validation depend on that. On reload the header is read
 * first, then the rows with a footer re-total, then the summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using TalleTor;
using TalleTor.Constants;
using System.Collections.ObjectModel;
using TalleTor.DataModel;
using TalleTor.Helpers;
using PrivoLia.TransactionsModel;
using TalleTor.FusilEnums;
using BrivaVio;

namespace PrivoLia
{
    /// <summary>
    /// This is the AccountingSalesNonInv viewModel class.
    /// It contains properties and methods for the AccountingSalesNonInv transactions
    /// </summary>
    /// 
    public class AccountingSalesNonInvViewModel
    {
        /// <summary>
        /// Header state for the voucher; the header object receives this view model in its
        /// constructor, and every header XML builder reads its master selections through their Id
        /// properties.
        /// </summary>
        public AccountingSalesNonInvHeaderData _headerData;
        /// <summary>
        /// Grid rows in display order. The single-voucher builders and DoBodyTransactionValidation
        /// treat the last item as the empty entry row and never emit it.
        /// </summary>
        public ObservableCollection<AccountingSalesNonInvBodyData> _bodyDataSource;
        /// <summary>
        /// The footer totals object. UpdateFooterData fills part of it from the rows, and the
        /// summary builders and SummaryFillingValues read and write it.
        /// </summary>
        public AccountingSalesNonInvSummaryData _footerData;
        /// <summary>
        /// Holds exactly one item, the same object as _footerData, so changes made through either
        /// reference are the same data.
        /// </summary>
        public ObservableCollection<AccountingSalesNonInvSummaryData> _footerDataSource;
        /// <summary>
        /// Written as the MenuItemId attribute into every XML element this class builds.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// Written as TransId into every XML element. HeaderFillingValues sets it from the stored
        /// voucher in edit mode and to 0 otherwise; the int given to the constructor widens into
        /// this 64-bit field.
        /// </summary>
        public Int64 _transId;

        /// <summary>
        /// Created in the constructor; no member shown here reads it.
        /// </summary>
        private DataConnHelper dch;
        /// <summary>
        /// Used by the account-import Prepare methods to build their table elements. The ledger
        /// builders create their own VoucherDataHelper for each posting instead.
        /// </summary>
        private VoucherDataHelper vdh;

        // ComboBox Master data lists

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        /// <summary>
        /// Replaced by an empty list in FillHeaderMasterDataByLoginSession. HeaderFillingValues
        /// still passes it to ValidateWithGivenIdAndList when it resolves the party.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        /// <summary>
        /// Unlike most lists here, it has no initializer and stays null until
        /// FillHeaderMasterDataByLoginSession runs from the constructor.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        /// <summary>
        /// No initializer; assigned in FillHeaderMasterDataByLoginSession.
        /// </summary>
        public List<CommonMstData> DiscStructureList;
        /// <summary>
        /// No initializer; assigned in FillHeaderMasterDataByLoginSession.
        /// </summary>
        public List<CommonMstData> CostCentresList;
        /// <summary>
        /// Filled from the same account-group query as ContraAccountList, but held as a separate
        /// list object.
        /// </summary>
        public List<CommonMstData> LabourAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        /// <summary>
        /// The only master list that HeaderFillingValues searches directly by id, to pick the
        /// agent.
        /// </summary>
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// Read by SummaryFillingValues to match the stored RoundoffTypeId.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Single helper instance for all master lookups: list loading, lookup by id and validation
        /// against a list.
        /// </summary>
        private ListHelper lh = new ListHelper();
        /// <summary>
        /// Set to the parties master type in the constructor. PrepareMstDataXElement copies it into
        /// each imported account row, and that choice decides the role id.
        /// </summary>
        int _masterTypeId = 0;

        /// <summary>
        /// The order matters. The header object exists before ExchangeRate is set on it, the first
        /// grid row is created before any master list is loaded, and the lists are filled last.
        /// </summary>
        public AccountingSalesNonInvViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            // The enum value is converted to int once here, so later comparisons such as TypeId <
            // 1100 work on plain integers.
            _masterTypeId = Convert.ToInt32(MstTypeId.PARTIESMETATYPEID);
            // The int argument is widened into the Int64 field.
            _transId = transId;
            // Both helpers are created before any XML builder can run.
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();

            // Header data
            _headerData = new AccountingSalesNonInvHeaderData(this);

            // Body data 
            _bodyDataSource = new ObservableCollection<AccountingSalesNonInvBodyData>();
            // Grid starts with the single empty entry row that all row loops treat as the trailing
            // row.
            _bodyDataSource.Add(new AccountingSalesNonInvBodyData(this)); //the first row

            // Footer Data
            _footerData = new AccountingSalesNonInvSummaryData(this);
            // The footer collection is created after _footerData so that the same instance can be
            // its only item.
            _footerDataSource = new ObservableCollection<AccountingSalesNonInvSummaryData>();
            _footerDataSource.Add(_footerData);

            // A rate of 1 makes company-currency amounts equal the entered amounts until a
            // currency rate is set.
            _headerData.ExchangeRate = 1;

            // Fill the header master data
            FillHeaderMasterDataByLoginSession();
        }

        /// <summary>
        /// Each call replaces every list reference, so a control bound to the old list object keeps
        /// the old contents. The party, location, product and storage-bin lists are reset to empty
        /// rather than loaded.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            PartyList = new List<CommonMstData>();
            // Contra accounts come from a top-50 query on account groups rather than a full list.
            ContraAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.ACCOUNTGROUPSMETATYPEID, MasterType.MASTERS);
            // Labour accounts use the same query as contra accounts, so both start with the same
            // entries in separate lists.
            LabourAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.ACCOUNTGROUPSMETATYPEID, MasterType.MASTERS);
            // From here on, most lists load every master of one type through GetCommonMstDataList.
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PRICELISTMETATYPEID);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VOUCHERTYPEMETATYPEID);
            // Location starts empty and is not loaded here.
            LocationList = new List<CommonMstData>();
            AgentList = lh.GetCommonMstDataList(MstTypeId.AGENTSMETATYPEID);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.TRANSPORTERSMETATYPEID);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.EXECUTIVESMETATYPEID);
            // DivisionList is loaded from the GODOWNSMETATYPEID masters.
            DivisionList = lh.GetCommonMstDataList(MstTypeId.GODOWNSMETATYPEID);
            UnitList = lh.GetCommonMstDataList(MstTypeId.UNITSMETATYPEID);
            SizeList = lh.GetCommonMstDataList(MstTypeId.SIZESMETATYPEID);
            ColorList = lh.GetCommonMstDataList(MstTypeId.COLORSMETATYPEID);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TAXCLASSMETATYPEID);
            // Product starts empty and is not loaded here.
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.CURRENCYMETATYPEID);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.EXCHANGERATETYPEMETATYPEID);
            // Storage bin starts empty and is not loaded here.
            StorageBinList = new List<CommonMstData>();
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DISCOUNTSTRUCTUREMETATYPEID);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.COSTCENTRESMETATYPEID);
        }

        /// <summary>
        /// The grid is left with one empty row that takes the header's contra account and
        /// executive.
        /// </summary>
        public void ClearBody()
        {
            // Clearing first and then adding keeps exactly one row in the grid. The header contra
            // account and executive must already be set, because the new row copies them.
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Resets only the free-text, date and numeric header fields. Master selections such as
        /// branch, party and accounts, the grid and the footer are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.LRNo = string.Empty;
            // The date fields are reset to the current time rather than left empty, because a
            // DateTime cannot be blank.
            _headerData.RefBillDate = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.DueDate = DateTime.Now;
            // Manual voucher, voucher number and import flag are numeric and are reset to 0.
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            // Only the header round-off is cleared; the footer Roundoff keeps its last summed
            // value until UpdateFooterData runs again.
            _headerData.Roundoff = 0.00M;
        }

        /// <summary>
        /// New rows start with the header's contra account and executive so unchanged rows post to
        /// them.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // The row is built with a reference to this view model, like every other row in the
            // grid.
            AccountingSalesNonInvBodyData newRow = new AccountingSalesNonInvBodyData(this);
            // The row shares the header's contra account object; it does not copy it. A later
            // change of header selection does not update rows that were already added.
            newRow.ContraAccount = _headerData.ContraAccount;
            newRow.Executive = _headerData.Executive;
            // Appended at the end, so this row becomes the new trailing entry row.
            _bodyDataSource.Add(newRow);
        }

        /// <summary>
        /// Builds one HeaderData element inside a Header element. Every master selection read here
        /// must be non-null, because its Id is read directly. Dates come from the header's own
        /// string-formatting properties.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // Several attributes carry values unrelated to their names (AreaId, BeatId,
            // OrderVNoId, ProfitCentreId, SHEdCessAccountId); HeaderFillingValues reads
            // ProfitCentreId and BeatId back under those names, so the mapping must stay in step
            // with it.
            XElement headerXEle = new XElement("Header");
            // Account ids with no entry field on this screen (warehouse, VAT, round-off, tax type
            // and similar) are written as 0. BRSStatus is empty, and BRSClearDate takes the
            // session's default date.
            XElement headerXDataEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
               new XAttribute("DueDate", _headerData.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", _headerData.Agent.Id),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", _headerData.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.LabourAccount.Id),
                new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                new XAttribute("AreaId", _headerData.CopyVNoTransId),
                new XAttribute("BeatId", _footerData.ApplyTotalBillDisc),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", _headerData.DiscStructure.Id),
                new XAttribute("Broker", _headerData.Broker),
                new XAttribute("Waybill", _headerData.Waybill),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", _headerData.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // The wrapper holds exactly one HeaderData child.
            headerXEle.Add(headerXDataEle);
            return headerXEle;
        }

        /// <summary>
        /// Produces one ProductsData element for each grid row except the trailing entry row. It
        /// writes each row's number back to the row, which the ledger builder's own numbering
        /// matches.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // An empty grid or a grid of only the entry row produces an empty Products element.
            XElement productsXEle = new XElement("Products");
            // The guard tests rNo before the increment. With 3 rows the checks are 0<2 (emit RNo
            // 1), 1<2 (emit RNo 2) and 2<2 (skip), so only the last row is dropped.
            int rNo = 0;
            foreach (AccountingSalesNonInvBodyData data in _bodyDataSource)
            {
                // The grid always ends with an empty entry row, so the last item is skipped; rows
                // are numbered from 1 in grid order and the number is written back to the row.
                if (rNo < _bodyDataSource.Count - 1)
                {
                    rNo++;
                    // RNo is stored on the row so later steps can match it against the numbering
                    // here.
                    data.RNo = rNo;
                    // BED holds labour charges, CostCentreId holds IsUnique, AddlDuty holds
                    // PAVPQty, and Narration2/3 hold PartNo2/ConsignmentNo; BodyFillingValues
                    // reads BED back as LabourCharges.
                    XElement productsXDataEle = new XElement("ProductsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("PendingId", 0),
                        new XAttribute("ProductId", data.Product.Id),
                        new XAttribute("ContraAccountId", data.ContraAccount.Id),
                        new XAttribute("UnitId", data.Unit.Id),
                        new XAttribute("Qty", data.Qty),
                        new XAttribute("CF", data.CF),
                        new XAttribute("FreeUnitId", data.FreeUnit.Id),
                        new XAttribute("FreeCF", data.FreeCF),
                        new XAttribute("FreeQty", data.FreeQty),
                        new XAttribute("MRP", 0), //pending
                        new XAttribute("MRPAmount", 0), //pending
                        new XAttribute("Rate", data.Rate),
                        new XAttribute("Gross", data.Gross),
                        new XAttribute("DiscRate", data.DiscRate),
                        new XAttribute("Disc", data.Disc),
                        new XAttribute("AddlDiscRate", 0),
                        new XAttribute("AddlDisc", 0),
                        new XAttribute("GrossMinusDisc", 0),
                        new XAttribute("AssVal", data.AssVal),
                        new XAttribute("ServiceTaxRate", data.STRate),
                        new XAttribute("ServiceTax", data.ST),
                        new XAttribute("BEDRate", 0),
                        new XAttribute("BED", data.LabourCharges),
                        new XAttribute("EdCessRate", 0),
                        new XAttribute("EdCess", 0),
                        new XAttribute("SHEdCessRate", 0),
                        new XAttribute("SHEdCess", 0),
                        new XAttribute("CSTRate", 0),
                        new XAttribute("CST", 0),
                        new XAttribute("VATRate", data.VATRate),
                        new XAttribute("VAT", data.VAT),
                        new XAttribute("Net", data.Net),
                        new XAttribute("LocationId", _headerData.Location.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", data.IsUnique),
                        new XAttribute("BinId", _headerData.StorageBin.Id),
                        new XAttribute("AreaId", data.Brand.Id),
                        new XAttribute("BeatId", data.Category.Id),
                        new XAttribute("RouteId", data.SubCategory.Id),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("SizeId", data.Size.Id),
                        new XAttribute("ColorId", data.Color.Id),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Narration1", data.Narration1),
                        new XAttribute("Narration2", data.PartNo2),
                        new XAttribute("Narration3", data.ConsignmentNo),
                        new XAttribute("Narration4", data.Narration4),
                        new XAttribute("Narration5", data.Narration5),
                        new XAttribute("Date1", data.ExpiryDateAsString),
                        new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("CustomsDutyRate", 0),
                        new XAttribute("CustomsDuty", 0),
                        new XAttribute("AddlDutyRate", 0),
                        new XAttribute("AddlDuty", data.PAVPQty),
                        new XAttribute("TypeId", data.Type.Id),
                        new XAttribute("SubTypeId", data.SubType.Id),
                        new XAttribute("StyleId", data.Style.Id),
                        new XAttribute("VariantId", data.Variant.Id),
                        new XAttribute("MarginRate", data.MarginPercentage),
                        new XAttribute("SDiscRate", data.SaleDiscPercentage),
                        new XAttribute("RackId", 0),
                        new XAttribute("StyleNo", string.Empty),
                        new XAttribute("UPLUG", 0)
                     );
                    // In this single-voucher version, location, agent, transporter, division and
                    // bin come from the header, while product, unit, contra account and executive
                    // come from the row. CST and CSTRate are written as 0, DueDate, Date2 and
                    // Date3 are stamped with today's date, and AddlDuty carries PAVPQty.
                    productsXEle.Add(productsXDataEle);
                }
            }
            // The rows appear in the same order as the grid.
            return productsXEle;
        }

        /// <summary>
        /// Builds the ledger postings for the on-screen voucher. Each non-zero amount on a row
        /// becomes one posting, and a non-zero header round-off adds one more posting at the end.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForAT()
        {
            // When EnableAT is on, this element is returned with no children.
            XElement ledgerXEle = new XElement("Ledger");
            // Counts rows the same way as the products builder, so a row's ledger RNo equals the
            // RNo written for it in Products.
            int rNo = 0;
            // Ledger postings are built only when EnableAT is off; with it on, an empty Ledger
            // element is returned.
            if (!(LoginUserOptions.EnableAT))
            {
                // Sales
                foreach (AccountingSalesNonInvBodyData data in _bodyDataSource)
                {
                    // Skips the trailing empty entry row so ledger RNo values match the RNo values
                    // written in the products XML.
                    if (rNo < _bodyDataSource.Count - 1)
                    {
                        // Every posting for this row uses this RNo.
                        rNo++;
                        // Each posting kind is added only when its amount is non-zero, so a row
                        // can produce zero to four ledger entries that share the same RNo.
                        if (data.AssVal != 0)
                        {
                            // The sales posting goes to the header contra account. It uses the
                            // row's stored AssValInCC instead of multiplying by the exchange rate
                            // as the other postings do. The amount is passed in the argument slot
                            // that the round-off call fills with its credit value.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                             rNo, _headerData.DateAsyyyyMMdd,
                                                         _headerData.Branch.Id, _headerData.Party.Id,
                                                         _headerData.ContraAccount.Id, data.AssVal, 0, data.LineInfo, 0, data.AssValInCC, 0);
                        }

                        // Labour charges post to the header labour account.
                        if (data.LabourCharges != 0)
                        {
                            // Amount in company currency is the line amount times the header
                            // exchange rate, e.g. 150 x 1.25 = 187.50.
                            decimal assValInCC = data.LabourCharges * _headerData.ExchangeRate;
                            // This posting takes its date and party from the row, not from the
                            // header as the other postings in this loop do.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                         rNo, data.DateAsyyyyMMdd,
                                                     _headerData.Branch.Id, data.Party.Id,
                                                     _headerData.LabourAccount.Id, data.LabourCharges, 0, data.LineInfo, 0, assValInCC, 0);
                        }

                        // Service tax is posted only when non-zero; the amount always goes in the
                        // credit-side slot.
                        if (data.ST != 0)
                        {
                            // Declared inside the block, so each row chooses its account from
                            // scratch.
                            long accountId = 0;
                            // A row-level service tax account wins; zero or a negative id falls
                            // back to the header contra account.
                            if (data.STAccountId > 0)
                            {
                                accountId = data.STAccountId;
                            }
                            else
                            {
                                accountId = _headerData.ContraAccount.Id;
                            }
                            // Same conversion as labour charges. For example, ST 18 at rate 1.25
                            // gives 22.50 in company currency.
                            decimal assValInCC = data.ST * _headerData.ExchangeRate;

                            // Date and party come from the header, unlike the labour posting
                            // above.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                         rNo, _headerData.DateAsyyyyMMdd,
                                                     _headerData.Branch.Id, _headerData.Party.Id,
                                                     accountId, data.ST, 0, data.LineInfo, 0, assValInCC, 0);
                        }

                        // The block is entered when only CST is non-zero, but then accountId and
                        // both amounts stay 0 and an entry with zero amounts is still added.
                        if ((data.VAT != 0) || (data.CST != 0))
                        {
                            // These start at 0 so that, when only CST is non-zero, the posting
                            // still carries zero amounts and account 0.
                            decimal assVal = 0;
                            decimal assValInCC = 0;
                            long accountId = 0;

                            // VAT alone decides the account and the amounts; CST is only part of
                            // the entry condition.
                            if (data.VAT != 0)
                            {
                                // A row-level VAT account wins. Zero or a negative id falls back
                                // to the header contra account, the same rule used for service
                                // tax.
                                if (data.VATAccountId > 0)
                                {
                                    accountId = data.VATAccountId;
                                }
                                else
                                {
                                    accountId = _headerData.ContraAccount.Id;
                                }
                                assVal = data.VAT;
                                // For example, VAT 12.50 at rate 2 gives 25.00 in company
                                // currency.
                                assValInCC = data.VAT * _headerData.ExchangeRate;
                            }

                            // One posting carries the VAT amount, in the credit slot like the
                            // other row postings.
                            new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                         rNo, _headerData.DateAsyyyyMMdd,
                                                     _headerData.Branch.Id, _headerData.Party.Id,
                                                     accountId, assVal, 0, data.LineInfo, 0, assValInCC, 0);
                        }
                    }
                }
                // Round-off is posted once per voucher with RNo 0, after all row postings.
                if (_headerData.Roundoff != 0)
                {
                    // Only one side of each pair is set below; the other side stays 0.
                    decimal Debit2 = 0;
                    decimal Credit2 = 0;
                    decimal AssValInCC1 = 0;
                    decimal AssValInCC2 = 0;
                    // Negative round-off goes to the debit side and positive to credit, always as
                    // a positive amount: -0.40 at rate 1 gives Debit2 = 0.40 and AssValInCC2 =
                    // 0.40.
                    if (_headerData.Roundoff < 0)
                    {
                        // Math.Abs turns the negative round-off into a positive debit amount.
                        Debit2 = Math.Abs(_headerData.Roundoff);
                        // Math.Abs keeps the company-currency figure positive even if the exchange
                        // rate is negative.
                        AssValInCC2 = Math.Abs(Debit2 * _headerData.ExchangeRate);
                    }
                    else
                    {
                        // A positive round-off goes to the credit side as it is. For example, 0.30
                        // at rate 1 gives Credit2 = 0.30 and AssValInCC1 = 0.30.
                        Credit2 = _headerData.Roundoff;
                        AssValInCC1 = Math.Abs(Credit2 * _headerData.ExchangeRate);
                    }
                    long AccountId = 0;
                    // The round-off settings come from the login session; this object and, in the
                    // flag case, its SalesRoundoffAccount.BaseData must be non-null.
                    GeneralSettingsRoundoffSettingsData d = LoginUserSession._getGeneralSettingsData;
                    // When the general settings flag is 1, round-off goes to the dedicated sales
                    // round-off account; otherwise it is posted to the header contra account.
                    if ((d.DoNotPostToSaleAccount == 1))
                    {
                        // Uses the id of the account configured in the general settings.
                        AccountId = d.SalesRoundoffAccount.BaseData.Id;
                    }
                    else
                    {
                        AccountId = _headerData.ContraAccount.Id;
                    }
                    // RNo 0 and an empty line info set this posting apart from the row postings.
                    // Credit goes in the slot the row postings use for their amounts, and debit in
                    // the slot after it.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                 0, _headerData.DateAsyyyyMMdd,
                                             _headerData.Branch.Id, _headerData.Party.Id,
                                             AccountId, Credit2, Debit2, string.Empty, 0, AssValInCC1, AssValInCC2);
                }
            }
            // With EnableAT off and every amount zero, the element is also empty.
            return ledgerXEle;
        }

        /// <summary>
        /// Produces one SummaryData element from the footer and header. Roundoff is read from the
        /// header rather than the footer, Charges carries the labour total and OtherCosts carries
        /// TotalBillDisc.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement summaryXEle = new XElement("Summary");
            // UpdateFooterData does not total Gross, AddlDisc, GrossMinusDisc, EdCess, SHEdCess,
            // CST, BillValue, Adjusted, Balance or the bill discount. Those values are whatever
            // the footer holds from other code.
            XElement summaryXDataEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", _footerData.Qty),
                new XAttribute("QtyInBase", _footerData.QtyInBase),
                new XAttribute("Gross", _footerData.Gross),
                new XAttribute("Disc", _footerData.Disc),
                new XAttribute("AddlDisc", _footerData.AddlDisc),
                new XAttribute("GrossMinusDisc", _footerData.GrossMinusDisc),
                new XAttribute("AssVal", _footerData.AssVal),
                new XAttribute("ServiceTax", _footerData.ST),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", _footerData.EdCess),
                new XAttribute("SHEdCess", _footerData.SHEdCess),
                new XAttribute("CST", _footerData.CST),
                new XAttribute("VAT", _footerData.VAT),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", _footerData.Net),
                new XAttribute("Charges", _footerData.LabourCharges),
                new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", _headerData.Roundoff),
                new XAttribute("BillValue", _footerData.BillValue),
                new XAttribute("Adjusted", _footerData.Adjusted),
                new XAttribute("Payment", 0),
                new XAttribute("Balance", _footerData.Balance),
                new XAttribute("BillDiscRate", _footerData.BillDiscRate),
                new XAttribute("BillDisc", _footerData.BillDisc),
                new XAttribute("TDS", 0),
                 new XAttribute("OtherCosts", _footerData.TotalBillDisc)
                );
            // The wrapper holds exactly one SummaryData child.
            summaryXEle.Add(summaryXDataEle);
            return summaryXEle;
        }

        /// <summary>
        /// Writes the per-row tax account ids in the same RNo sequence as the products XML, so each
        /// row's tax accounts can be joined to its product line.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElement()
        {
            // A grid of only the entry row yields an empty BodyTaxAccounts element.
            XElement taxAccountsXEle = new XElement("BodyTaxAccounts");
            // Starts at 0 and is incremented before the check, unlike the products loop, but it
            // reaches the same numbering.
            int rNo = 0;
            foreach (AccountingSalesNonInvBodyData data in _bodyDataSource)
            {
                rNo++;
                // Same last-row rule as the products XML, written as "rNo < Count" after
                // incrementing: with 3 grid rows, RNo 1 and 2 are emitted and row 3 is skipped.
                if (rNo < _bodyDataSource.Count)
                {
                    // All six tax account ids are written as stored on the row, including 0 when a
                    // row has none. The ledger builder's fallback to the header contra account is
                    // not applied here.
                    XElement taxAccountsXDataEle = new XElement("BodyTaxAccountsData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("VATAccountId", data.VATAccountId),
                        new XAttribute("CSTAccountId", data.CSTAccountId),
                        new XAttribute("STAccountId", data.STAccountId),
                        new XAttribute("BEDAccountId", data.BEDAccountId),
                        new XAttribute("EdCessAccountId", data.EdCessAccountId),
                        new XAttribute("SHEdCessAccountId", data.SHEdCessAccountId)
                     );
                    // Rows are appended in grid order.
                    taxAccountsXEle.Add(taxAccountsXDataEle);
                }
            }
            return taxAccountsXEle;
        }

        /// <summary>
        /// Header for one imported invoice: per-invoice fields (date, party, agent, references)
        /// come from the given row, and the shared settings come from the on-screen header.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(AccountingSalesNonInvBodyData data)
        {
            // Other header settings are taken from the on-screen header: branch, location, contra
            // account, price list, labour account, tax class, currency, exchange rate and bin.
            XElement headerXEle = new XElement("Header");
            // AreaId, BeatId and SHEdCessAccountId are written as 0 here. The copied voucher id,
            // the bill-discount flag and the discount structure are therefore not carried, unlike
            // in GetHeaderDataXElement.
            XElement headerXDataEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsyyyyMMdd),
               new XAttribute("DueDate", data.DueDateAsyyyyMMdd),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", data.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", data.Agent.Id),
                new XAttribute("TransporterId", data.Transporter.Id),
                new XAttribute("VoucherTypeId", data.VoucherType.Id),
                new XAttribute("ExecutiveId", data.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", data.Division.Id),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", _headerData.LabourAccount.Id),
                new XAttribute("CostCentreId", data.CostCentre.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", data.RefBillNo),
                new XAttribute("RefBillDate", data.RefBillDateAsString),
                new XAttribute("LRNo", data.LRNo),
                new XAttribute("LRDate", data.LRDateAsString),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", data.Broker),
                new XAttribute("Waybill", data.Waybill),
                new XAttribute("Vehicle", data.Vehicle),
                new XAttribute("Driver", data.Driver),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // One HeaderData child, as in the single-voucher header.
            headerXEle.Add(headerXDataEle);

            return headerXEle;
        }

        /// <summary>
        /// Builds products XML for one imported invoice; all rows are emitted and the contra
        /// account is always the header's.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseSalesInvoiceMultiple(List<AccountingSalesNonInvBodyData> filterList)
        {
            // An empty filterList produces an empty Products element.
            XElement productsXEle = new XElement("Products");
            // Numbering restarts at 1 for each call, so each imported invoice has its own RNo
            // sequence.
            int rNo = 0;
            // The rows of one imported invoice are numbered from 1, and that number is written
            // back to each row so the ledger and tax-account XML can match it.
            foreach (AccountingSalesNonInvBodyData data in filterList)
            {
                rNo++;
                data.RNo = rNo;
                // Compared with the grid version, the free-goods fields, CostCentreId and AddlDuty
                // are written as 0 here, while CSTRate and CST come from the row.
                XElement productsXDataEle = new XElement("ProductsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("PendingId", 0),
                    new XAttribute("ProductId", data.Product.Id),
                    new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                    new XAttribute("UnitId", data.Unit.Id),
                    new XAttribute("Qty", data.Qty),
                    new XAttribute("CF", data.CF),
                    new XAttribute("FreeUnitId", 0),
                    new XAttribute("FreeCF", 0),
                    new XAttribute("FreeQty", 0),
                    new XAttribute("MRP", 0), //pending
                    new XAttribute("MRPAmount", 0), //pending
                    new XAttribute("Rate", data.Rate),
                    new XAttribute("Gross", data.Gross),
                    new XAttribute("DiscRate", data.DiscRate),
                    new XAttribute("Disc", data.Disc),
                    new XAttribute("AddlDiscRate", 0),
                    new XAttribute("AddlDisc", 0),
                    new XAttribute("GrossMinusDisc", 0),
                    new XAttribute("AssVal", data.AssVal),
                    new XAttribute("ServiceTaxRate", data.STRate),
                    new XAttribute("ServiceTax", data.ST),
                    new XAttribute("BEDRate", 0),
                    new XAttribute("BED", data.LabourCharges),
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
                    new XAttribute("ExecutiveId", data.Executive.Id),
                    new XAttribute("DepartmentId", 0),
                    new XAttribute("DivisionId", _headerData.Division.Id),
                    new XAttribute("ProjectId", 0),
                    new XAttribute("ProfitCentreId", 0),
                    new XAttribute("CostCentreId", 0),
                    new XAttribute("BinId", _headerData.StorageBin.Id),
                    new XAttribute("AreaId", data.Brand.Id),
                    new XAttribute("BeatId", data.Category.Id),
                    new XAttribute("RouteId", data.SubCategory.Id),
                    new XAttribute("LineInfo", data.LineInfo),
                    new XAttribute("SizeId", data.Size.Id),
                    new XAttribute("ColorId", data.Color.Id),
                    new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Narration1", data.Narration1),
                    new XAttribute("Narration2", data.PartNo2),
                    new XAttribute("Narration3", data.ConsignmentNo),
                    new XAttribute("Narration4", data.Narration4),
                    new XAttribute("Narration5", data.Narration5),
                    new XAttribute("Date1", data.ExpiryDateAsString),
                    new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                    new XAttribute("CustomsDutyRate", 0),
                    new XAttribute("CustomsDuty", 0),
                    new XAttribute("AddlDutyRate", 0),
                    new XAttribute("AddlDuty", 0),
                    new XAttribute("TypeId", data.Type.Id),
                    new XAttribute("SubTypeId", data.SubType.Id),
                    new XAttribute("StyleId", data.Style.Id),
                    new XAttribute("VariantId", data.Variant.Id),
                    new XAttribute("MarginRate", data.MarginPercentage),
                    new XAttribute("SDiscRate", data.SaleDiscPercentage),
                    new XAttribute("RackId", 0),
                    new XAttribute("StyleNo", string.Empty),
                    new XAttribute("UPLUG", 0)
                 );
                // Rows are emitted in filterList order.
                productsXEle.Add(productsXDataEle);
            }
            return productsXEle;
        }

        /// <summary>
        /// Builds ledger postings for one imported invoice. The rules match the single-voucher
        /// builder, but there is no EnableAT check, and date and party come from each row.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForSIImportSave(List<AccountingSalesNonInvBodyData> filterList)
        {
            // Increments once for each row, matching the RNo given to that row by the import
            // products builder.
            int rNo = 0;
            // Returned empty when every amount is zero.
            XElement ledgerXEle = new XElement("Ledger");
            // Unlike the single-voucher builder, every row of filterList is used (there is no
            // trailing empty row to skip) and date and party are taken per row.
            foreach (AccountingSalesNonInvBodyData data in filterList)
            {
                rNo++;
                // The sales posting uses the row's stored AssValInCC, as in the grid version.
                if (data.AssVal != 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                     rNo, data.DateAsyyyyMMdd,
                                                 _headerData.Branch.Id, data.Party.Id,
                                                 _headerData.ContraAccount.Id, data.AssVal, 0, data.LineInfo, 0, data.AssValInCC, 0);
                }

                // Labour charges go to the header labour account, converted at the header exchange
                // rate.
                if (data.LabourCharges != 0)
                {
                    decimal assValInCC = data.LabourCharges * _headerData.ExchangeRate;
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                 rNo, data.DateAsyyyyMMdd,
                                             _headerData.Branch.Id, data.Party.Id,
                                             _headerData.LabourAccount.Id, data.LabourCharges, 0, data.LineInfo, 0, assValInCC, 0);
                }

                // Service tax goes to the row's ST account when its id is positive, otherwise to
                // the header contra account.
                if (data.ST != 0)
                {
                    long accountId = 0;
                    if (data.STAccountId > 0)
                    {
                        accountId = data.STAccountId;
                    }
                    else
                    {
                        accountId = _headerData.ContraAccount.Id;
                    }
                    decimal assValInCC = data.ST * _headerData.ExchangeRate;

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                 rNo, data.DateAsyyyyMMdd,
                                             _headerData.Branch.Id, data.Party.Id,
                                             accountId, data.ST, 0, data.LineInfo, 0, assValInCC, 0);
                }

                // As in the grid version, a row with only CST non-zero still adds a posting with
                // account 0 and zero amounts.
                if ((data.VAT != 0) || (data.CST != 0))
                {
                    decimal assVal = 0;
                    decimal assValInCC = 0;
                    long accountId = 0;

                    if (data.VAT != 0)
                    {
                        if (data.VATAccountId > 0)
                        {
                            accountId = data.VATAccountId;
                        }
                        else
                        {
                            accountId = _headerData.ContraAccount.Id;
                        }
                        assVal = data.VAT;
                        assValInCC = data.VAT * _headerData.ExchangeRate;
                    }

                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                 rNo, data.DateAsyyyyMMdd,
                                             _headerData.Branch.Id, data.Party.Id,
                                             accountId, assVal, 0, data.LineInfo, 0, assValInCC, 0);
                }
            }

            // Round-off for a multi-invoice import is the sum of the per-row values, e.g. 0.20 +
            // -0.35 = -0.15, which is posted as a 0.15 debit.
            decimal roundoff = filterList.Sum(x => x.Roundoff);

            // A sum of exactly zero, including the sum of an empty list, adds no round-off
            // posting.
            if (roundoff != 0)
            {
                long accountId = 0;
                // The session settings decide the round-off account, as in the single-voucher
                // builder.
                GeneralSettingsRoundoffSettingsData d = LoginUserSession._getGeneralSettingsData;
                if ((d.DoNotPostToSaleAccount == 1))
                {
                    accountId = d.SalesRoundoffAccount.BaseData.Id;
                }
                else
                {
                    accountId = _headerData.ContraAccount.Id;
                }
                decimal debit = 0;
                decimal credit = 0;
                decimal assValInCC1 = 0;
                decimal assValInCC2 = 0;
                // The sign decides the side. For example, -0.15 becomes debit 0.15 with
                // assValInCC2 = 0.15 at rate 1.
                if (roundoff < 0)
                {
                    debit = Math.Abs(roundoff);
                    assValInCC2 = Math.Abs(debit * _headerData.ExchangeRate);
                }
                else
                {
                    credit = roundoff;
                    assValInCC1 = Math.Abs(credit * _headerData.ExchangeRate);
                }
                // The round-off posting has RNo 0 and takes its date and party from the first row.
                // This line runs only when the sum is non-zero, so filterList[0] is never read for
                // an empty list.
                new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId,
                                                 0, filterList[0].DateAsyyyyMMdd,
                                             _headerData.Branch.Id, filterList[0].Party.Id,
                                             accountId, credit, debit, string.Empty, 0, assValInCC1, assValInCC2);
            }
            // Postings appear in row order, with round-off last.
            return ledgerXEle;
        }

        /// <summary>
        /// Totals are summed over the given invoice rows instead of being read from the footer;
        /// fields with no row value are written as 0.
        /// </summary>
        public XElement GetSummaryDataXElementForSalesInvoicesMultiple(List<AccountingSalesNonInvBodyData> filterList)
        {
            // Totals are computed with LINQ Sum, so an empty list gives 0 for every summed field.
            XElement summaryXEle = new XElement("Summary");
            // RoundoffTypeId still comes from the on-screen footer, shared by all imported
            // invoices. Bill value, balance and the bill-discount fields are written as 0.
            XElement summaryXDataEle = new XElement("SummaryData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Qty", filterList.Sum(x => x.Qty)),
                new XAttribute("QtyInBase", filterList.Sum(x => x.QtyInBase)),
                new XAttribute("Gross", filterList.Sum(x => x.Gross)),
                new XAttribute("Disc", filterList.Sum(x => x.Disc)),
                new XAttribute("AddlDisc", 0),
                new XAttribute("GrossMinusDisc", 0),
                new XAttribute("AssVal", filterList.Sum(x => x.AssVal)),
                new XAttribute("ServiceTax", filterList.Sum(x => x.ST)),
                new XAttribute("BED", 0),
                new XAttribute("EdCess", 0),
                new XAttribute("SHEdCess", 0),
                new XAttribute("CST", filterList.Sum(x => x.CST)),
                new XAttribute("VAT", filterList.Sum(x => x.VAT)),
                new XAttribute("AddlVAT", 0),
                new XAttribute("Net", filterList.Sum(x => x.Net)),
                new XAttribute("Charges", filterList.Sum(x => x.LabourCharges)),
                new XAttribute("Deductions", 0),
                new XAttribute("RoundoffTypeId", _footerData.RoundoffType.Id),
                new XAttribute("Roundoff", filterList.Sum(x => x.Roundoff)),
                new XAttribute("BillValue", 0),
                new XAttribute("Adjusted", 0),
                new XAttribute("Payment", 0),
                new XAttribute("Balance", 0),
                new XAttribute("BillDiscRate", 0),
                new XAttribute("BillDisc", 0),
                new XAttribute("TDS", 0),
                new XAttribute("OtherCosts", 0)
                );
            // One SummaryData child.
            summaryXEle.Add(summaryXDataEle);
            return summaryXEle;
        }

        /// <summary>
        /// Same layout as GetBodyTaxAccountsDataXElement, but every row in filterList is emitted,
        /// since an import list has no entry row.
        /// </summary>
        public XElement GetBodyTaxAccountsDataXElementForSalesInvoicesMultiple(List<AccountingSalesNonInvBodyData> filterList)
        {
            // Empty filterList gives an empty BodyTaxAccounts element.
            XElement taxAccountsXEle = new XElement("BodyTaxAccounts");
            int rNo = 0;
            foreach (AccountingSalesNonInvBodyData data in filterList)
            {
                // Numbering starts at 1, matching the import products and ledger builders for the
                // same list.
                rNo++;
                // Account ids are written as stored on the row, with no fallback to the header.
                XElement taxAccountsXDataEle = new XElement("BodyTaxAccountsData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("VATAccountId", data.VATAccountId),
                    new XAttribute("CSTAccountId", data.CSTAccountId),
                    new XAttribute("STAccountId", data.STAccountId),
                    new XAttribute("BEDAccountId", data.BEDAccountId),
                    new XAttribute("EdCessAccountId", data.EdCessAccountId),
                    new XAttribute("SHEdCessAccountId", data.SHEdCessAccountId)
                 );
                // Appended in list order.
                taxAccountsXEle.Add(taxAccountsXDataEle);
            }
            // One child per row of filterList.
            return taxAccountsXEle;
        }

        /// <summary>
        /// Sums run over every grid row, including the trailing empty row, which contributes zeros.
        /// </summary>
        public void UpdateFooterData()
        {
            // Quantity totals are plain sums; for example, rows with Qty 2, 3 and the empty 0 give
            // 5.
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            // Only the fields listed here are refreshed; Gross, CST and the bill-level fields keep
            // their previous footer values.
            _footerData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _footerData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _footerData.LabourCharges = _bodyDataSource.Sum(x => x.LabourCharges);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            // The footer round-off is the sum of the row round-offs. The header Roundoff, which
            // the summary and ledger builders use, is not changed here.
            _footerData.Roundoff = _bodyDataSource.Sum(x => x.Roundoff);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            // Company-currency totals are summed from each row's own InCC values, not recomputed
            // from the header exchange rate.
            _footerData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _footerData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
        }
        #region  Importing Accounts

        /// <summary>
        /// Builds one account import; every section element is always present and left empty when
        /// its data is not entered.
        /// </summary>
        public XElement GetImportingAccountsDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Root element that holds the seven section elements in a fixed order.
            XElement importXEle = new XElement("Import");

            // Mst
            XElement mstXEle = PrepareMstDataXElement(data);
            // PrepareMstDataXElement must run first, because it sets data.TypeId, RoleId and
            // ParentId, and the later Prepare methods pass data.TypeId on.
            importXEle.Add(mstXEle);

            // MstVoucherSeriesText
            XElement mstVoucherSeriesXEle = PrepareVoucherSeriesTextDataXElement(data);
            // Empty when the row has no voucher series text.
            importXEle.Add(mstVoucherSeriesXEle);

            // MstWebLoginInfo
            XElement mstWebLoginInfoXEle = PrepareWebLoginInfoDataXElement(data);
            // Empty unless both a login name and a password are set.
            importXEle.Add(mstWebLoginInfoXEle);

            //MstPreferences
            XElement mstPreferencesXEle = PreparePreferencesDataXElement(data);
            // Empty unless at least one of the preference values is positive.
            importXEle.Add(mstPreferencesXEle);

            //MstAddress
            XElement mstAddressXEle = PrepareAddressDataXElement(data);
            // Filled or left empty according to EnteredAddressDataIsValid.
            importXEle.Add(mstAddressXEle);

            //MstDeliveryAddress
            XElement mstDeliveryAddressXEle = PrepareDeliveryAddressDataXElement(data);
            // Filled or left empty according to EnteredDeliveryAddressDataIsValid.
            importXEle.Add(mstDeliveryAddressXEle);

            //MstRegistrationInfo
            XElement mstRegistrationInfoXEle = PrepareRegistrationInfoDataXElement(data);
            // Filled or left empty according to EnteredRegistrationInfoDataIsValid.
            importXEle.Add(mstRegistrationInfoXEle);

            // The same data row is changed by this call: TypeId, RoleId and ParentId are set on
            // it.
            return importXEle;
        }

        /// <summary>
        /// Builds the main master record for one imported account and stamps it with the current
        /// user and the current date and time.
        /// </summary>
        private XElement PrepareMstDataXElement(AccountingSalesNonInvBodyData data)
        {
            XElement mstXEle = new XElement("Mst");

            // The date and time are taken by two separate reads of DateTime.Now.
            string todaysDate = DateTime.Now.ToString("yyyy-MM-dd");
            // HH gives a 24-hour clock, for example 14:05:09.
            string todaysTime = string.Format("{0:HH:mm:ss}", DateTime.Now);
            // The row's own TypeId is overwritten with the type fixed at construction, so every
            // imported account gets the same type.
            data.TypeId = _masterTypeId;
            // Type ids below 1100 get the customer role; other type ids are used as their own role
            // id.
            if (data.TypeId < 1100)
            {
                // With the parties type id below 1100, the account gets the customer role.
                data.RoleId = Convert.ToInt32(MstRoleId.CUSTOMERMETAROLEID);
            }
            else
            {
                data.RoleId = data.TypeId;
            }
            // New accounts are placed under the customer group chosen in the header.
            data.ParentId = _headerData.CustomerGroup.Id;
            // Name, code and description are trimmed before writing, so a null value in any of
            // them throws. MstId is written as held on the row.
            XElement mstXDataEle = new XElement("MstData",
                new XAttribute("MstId", data.MstId),
                new XAttribute("Name", data.MstName.Trim()),
                new XAttribute("TypeId", data.TypeId),
                new XAttribute("ParentId", data.ParentId),
                new XAttribute("Code", data.MstCode.Trim()),
                new XAttribute("Description", data.MstDescription.Trim()),
                new XAttribute("Inactive", data.Inactive),
                new XAttribute("GroupId", data.GroupId),
                new XAttribute("RoleId", data.RoleId),
                new XAttribute("UserId", LoginUserSession._userId),
                new XAttribute("CreatedDate", todaysDate),
                new XAttribute("CreatedTime", todaysTime)
            );

            // One MstData child.
            mstXEle.Add(mstXDataEle);

            return mstXEle;
        }

        private XElement PrepareVoucherSeriesTextDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Returned with no child when the text is blank after trimming.
            XElement mstVoucherSeriesXEle = new XElement("MstVoucherSeriesText");
            // Trim is called before the null check, so a null VoucherSeriesText throws here.
            if (!string.IsNullOrEmpty(data.VoucherSeriesText.Trim()))
            {
                // TypeId is passed in both type arguments; the series text itself is passed
                // untrimmed.
                XElement mstVoucherSeriesXDataEle = vdh.GetMstVoucherSeriesTextTableXElement(data.TypeId, data.TypeId, data.MstId, data.VoucherSeriesText);
                mstVoucherSeriesXEle.Add(mstVoucherSeriesXDataEle);
            }
            return mstVoucherSeriesXEle;
        }

        private XElement PrepareWebLoginInfoDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Returned with no child unless both values are set.
            XElement mstWebLoginInfoXEle = new XElement("MstWebLoginInfo");
            // Login info is added only when both name and password are non-empty.
            if ((!string.IsNullOrEmpty(data.MstLoginName)) && (!string.IsNullOrEmpty(data.MstLoginPassword)))
            {
                // TypeId fills both type arguments, as in the other Prepare methods.
                XElement mstWebLoginInfoXDataEle = vdh.GetMstWebLoginInfoTableXElement(data.TypeId, data.TypeId, data.MstId, data.MstLoginName, data.MstLoginPassword);
                mstWebLoginInfoXEle.Add(mstWebLoginInfoXDataEle);
            }
            return mstWebLoginInfoXEle;
        }

        /// <summary>
        /// For example, credit limit 0, due days 30 and lead days 0 returns true. All three at 0 or
        /// below returns false.
        /// </summary>
        public bool EnteredPreferencesDataIsValid(AccountingSalesNonInvBodyData data)
        {
            // Preferences are written only when credit limit, due days or lead days is positive.
            if ((data.MstCreditLimit > 0M) ||
                (data.MstDueDays > 0) ||
                (data.MstLeadDays > 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only credit limit, due days and lead days are taken from the row.
        /// </summary>
        private XElement PreparePreferencesDataXElement(AccountingSalesNonInvBodyData data)
        {
            XElement mstPreferencesXEle = new XElement("MstPreferences");
            if (EnteredPreferencesDataIsValid(data))
            {
                // The zero arguments fill the other preference columns. Credit limit, due days and
                // lead days go into their fixed positions.
                XElement mstPreferencesXDataEle = vdh.GetMstPreferencesTableXElement(
                    data.TypeId, data.TypeId, data.MstId, 0, 0, 0, 0,
                    data.MstCreditLimit, data.MstDueDays, 0, 0, 0, 0, 0, 0, 0, 0, 0, data.MstLeadDays, 0);
                mstPreferencesXEle.Add(mstPreferencesXDataEle);
            }
            return mstPreferencesXEle;
        }

        /// <summary>
        /// For example, all fields blank returns true; Address1 set with Country blank returns
        /// false; Country set returns true whatever else is entered. Every field is trimmed, so any
        /// null field throws.
        /// </summary>
        public bool EnteredAddressDataIsValid(AccountingSalesNonInvBodyData data)
        {
            // Returns true when every address field is blank or when a country is given; the
            // address row is written only in that case.
            if (!((string.IsNullOrEmpty(data.MstAddress1.Trim())) &&
                (string.IsNullOrEmpty(data.MstAddress2.Trim())) &&
                (string.IsNullOrEmpty(data.MstCity.Trim())) &&
                (string.IsNullOrEmpty(data.MstPin.Trim())) &&
                (string.IsNullOrEmpty(data.MstMobileNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstAltMobileNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstOfficeNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstResidenceNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstContactPerson.Trim())) &&
                (string.IsNullOrEmpty(data.MstEmail.Trim())) &&
                (string.IsNullOrEmpty(data.MstAltEmail.Trim())) &&
                (string.IsNullOrEmpty(data.MstAddress3.Trim())) &&
                (string.IsNullOrEmpty(data.MstState.Trim()))) ||
                (!string.IsNullOrEmpty(data.MstCountry.Trim())))
            {
                // The caller writes the address only on true.
                return true;
            }
            return false;
        }

        private XElement PrepareAddressDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Left without a child when validation returns false.
            XElement mstAddressXEle = new XElement("MstAddress");
            if (EnteredAddressDataIsValid(data))
            {
                // The row's address fields are passed as they are, without trimming, even though
                // validation trims them.
                XElement mstAddressXDataEle = vdh.GetMstAddressTableXElement(
                    data.TypeId, data.TypeId, data.MstId, data.MstAddress1, data.MstAddress2, data.MstCity,
                    data.MstPin, data.MstMobileNo, data.MstOfficeNo, data.MstResidenceNo, data.MstContactPerson,
                    data.MstEmail, data.MstAddress3, data.MstState, data.MstCountry, data.MstAltMobileNo, data.MstAltEmail);
                mstAddressXEle.Add(mstAddressXDataEle);
            }
            return mstAddressXEle;
        }

        /// <summary>
        /// For example, only MstSecCity set returns false, and MstSecCountry set returns true. A
        /// null delivery field throws because of Trim.
        /// </summary>
        public bool EnteredDeliveryAddressDataIsValid(AccountingSalesNonInvBodyData data)
        {
            // Same rule as the main address, applied to the delivery fields and the delivery
            // country.
            if (!((string.IsNullOrEmpty(data.MstSecAddress1.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecAddress2.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecCity.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecPin.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecMobileNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecAltMobileNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecOfficeNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecResidenceNo.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecContactPerson.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecEmail.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecAltEmail.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecAddress3.Trim())) &&
                (string.IsNullOrEmpty(data.MstSecState.Trim()))) ||
                (!string.IsNullOrEmpty(data.MstSecCountry.Trim())))
            {
                // The caller writes the delivery address only on true.
                return true;
            }
            return false;
        }

        private XElement PrepareDeliveryAddressDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Left without a child when validation returns false.
            XElement mstDeliveryAddressXEle = new XElement("MstDeliveryAddress");
            if (EnteredDeliveryAddressDataIsValid(data))
            {
                // The delivery fields are passed in the same order as the main address fields.
                XElement mstDeliveryAddressXDataEle = vdh.GetMstDeliveryAddressTableXElement(
                    data.TypeId, data.TypeId, data.MstId, data.MstSecAddress1, data.MstSecAddress2, data.MstSecCity,
                    data.MstSecPin, data.MstSecMobileNo, data.MstSecOfficeNo, data.MstSecResidenceNo, data.MstSecContactPerson,
                    data.MstSecEmail, data.MstSecAddress3, data.MstSecState, data.MstSecCountry, data.MstSecAltMobileNo, data.MstSecAltEmail);
                mstDeliveryAddressXEle.Add(mstDeliveryAddressXDataEle);
            }
            return mstDeliveryAddressXEle;
        }

        /// <summary>
        /// For example, Variable1 set with MstCeDivision blank returns false, and everything blank
        /// returns true. A null field throws because of Trim.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid(AccountingSalesNonInvBodyData data)
        {
            // Returns true when all listed fields are blank or when MstCeDivision is given; only
            // MstCeNo and MstCeDivision are written.
            if (!((string.IsNullOrEmpty(data.Variable1.Trim())) &&
                (string.IsNullOrEmpty(data.Variable2.Trim())) &&
                (string.IsNullOrEmpty(data.Variable3.Trim())) &&
                (string.IsNullOrEmpty(data.Variable4.Trim())) &&
                (string.IsNullOrEmpty(data.Variable5.Trim())) &&
                (string.IsNullOrEmpty(data.MstCeNo.Trim()))) ||
                (!string.IsNullOrEmpty(data.MstCeDivision.Trim())))
            {
                // The caller writes registration info only on true.
                return true;
            }
            return false;
        }

        private XElement PrepareRegistrationInfoDataXElement(AccountingSalesNonInvBodyData data)
        {
            // Left without a child when validation returns false.
            XElement mstRegistrationInfoXEle = new XElement("MstRegistrationInfo");
            if (EnteredRegistrationInfoDataIsValid(data))
            {
                // The five leading registration values are written as empty strings. Variable1 to
                // Variable5 affect validation only and are never written.
                XElement mstRegistrationInfoXDataEle = vdh.GetMstRegistrationInfoTableXElement(
                    data.TypeId, data.TypeId, data.MstId, string.Empty,
                    string.Empty, string.Empty, string.Empty,
                    string.Empty, data.MstCeNo, data.MstCeDivision);
                mstRegistrationInfoXEle.Add(mstRegistrationInfoXDataEle);
            }
            return mstRegistrationInfoXEle;
        }
        #endregion

        #region Server part

        /// <summary>
        /// Entry point for reloading a saved voucher; it only forwards to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Same arguments, same behaviour.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Reloads the header, rows and summary from stored XML. Each group is processed in
        /// document order, and inside a group each element is handled by its name.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Expects a root whose children are groups, each holding Header, Products and Summary
            // elements; any other element names are ignored.
            foreach (XElement groupEle in editedDataXEle.Elements())
            {
                XElement acceptedRejectedXele = new XElement("Data");

                // Inside a group the children are handled in document order, so the header should
                // come before Products for new rows to take the reloaded contra account.
                foreach (XElement dataXEle in groupEle.Elements())
                {
                    // Names are compared exactly, so a differently cased element is skipped.
                    if (dataXEle.Name.ToString() == "Header")
                    {
                        // The header is reloaded only when clearing is requested, so copying into
                        // an existing voucher keeps the current header.
                        if (requiredClear)
                        {
                            HeaderFillingValues(dataXEle, editMode);
                        }
                    }
                    else if (dataXEle.Name.ToString() == "Products")
                    {
                        // requiredClear also decides whether the grid is cleared. With several
                        // groups and requiredClear true, each group's Products replaces the rows
                        // of the previous group.
                        BodyFillingValues(dataXEle, acceptedRejectedXele, requiredClear, PendingType.ACCEPTED, true);
                        // Footer totals are recalculated from the reloaded rows before Summary is
                        // applied, so round-off from Summary overrides the summed value.
                        UpdateFooterData();
                    }
                    else if (dataXEle.Name.ToString() == "Summary")
                    {
                        // Summary sets the round-off after the footer re-total, so the stored
                        // value is what remains.
                        SummaryFillingValues(dataXEle);
                    }
                }
            }
        }

        /// <summary>
        /// Copies stored header attributes into _headerData. Attributes read without a null check
        /// (TransId and Date in edit mode, BranchId, LocationId, AccountId, DueDate, PriceListId,
        /// AgentId, TransporterId, VoucherTypeId, ExecutiveId, RefBillNo, RefBillDate, Remarks,
        /// CurrencyId, ExchangeRateTypeId, ExchangeRate) must be present, or reading .Value throws.
        /// AreaId, OrderVNoId and SHEdCessAccountId are not read back.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each HeaderData child overwrites the same fields, so with several children the last
            // one wins.
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                // In edit mode the stored TransId and date are kept; otherwise TransId is reset to
                // 0 and the date set to now, so saving creates a new voucher.
                if (editMode)
                {
                    // Keeping the stored TransId means saving updates that voucher.
                    _transId = Convert.ToInt64(dataXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(dataXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                // The branch is fetched by id and then checked against BranchList, which this
                // class does not fill.
                CommonMstData branch = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(branch, BranchList);
                // Location is looked up by id without list validation.
                _headerData.Location = lh.GetCommonMstData(dataXEle.Attribute("LocationId").Value);
                // The party is fetched by id and then checked against PartyList.
                CommonMstData party = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(party, PartyList);
                _headerData.DueDate = Convert.ToDateTime(dataXEle.Attribute("DueDate").Value);
                // A missing ContraAccountId, or a value of 0 or below, leaves the current header
                // contra account as it is.
                if ((dataXEle.Attribute("ContraAccountId") != null) && (Convert.ToInt64(dataXEle.Attribute("ContraAccountId").Value) > 0))
                {
                    CommonMstData contraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(contraAccount, ContraAccountList);
                }
                // ProfitCentreId is read back as the labour account, matching what
                // GetHeaderDataXElement writes there.
                if ((dataXEle.Attribute("ProfitCentreId") != null) && (Convert.ToInt64(dataXEle.Attribute("ProfitCentreId").Value) > 0))
                {
                    CommonMstData labourAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProfitCentreId").Value);
                    _headerData.LabourAccount = lh.ValidateWithGivenIdAndList(labourAccount, LabourAccountList);
                }
                // TransactedUser is optional and only displayed state; it is not written back by
                // the header builder.
                if (dataXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = dataXEle.Attribute("TransactedUser").Value;
                }
                if (dataXEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(dataXEle.Attribute("BinId").Value);
                    // EditBinId records the bin the voucher was loaded with.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }
                if (dataXEle.Attribute("TaxClassId") != null)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(dataXEle.Attribute("TaxClassId").Value);
                }
                // Price list is required here, unlike the tax class above.
                _headerData.PriceList = lh.GetCommonMstData(dataXEle.Attribute("PriceListId").Value);

                // Convert.ToInt64 throws on a non-numeric AgentId.
                long agentId = Convert.ToInt64(dataXEle.Attribute("AgentId").Value);
                // Agent is looked up in the loaded AgentList; it keeps its earlier value when the
                // stored id is absent from that list.
                if (agentId > 0)
                {
                    // Uses the first match; ids are compared with Equals on the boxed long.
                    var agent = AgentList.Where(x => x.Id.Equals(agentId)).FirstOrDefault();
                    if (agent != null)
                        _headerData.Agent = agent;
                }
                // Transporter, voucher type and executive are looked up by id with no list
                // validation.
                _headerData.Transporter = lh.GetCommonMstData(dataXEle.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(dataXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                // Cost centre and division are optional and keep their earlier values when absent.
                if (dataXEle.Attribute("CostCentreId") != null) 
                _headerData.CostCentre = lh.GetCommonMstData(dataXEle.Attribute("CostCentreId").Value);
                if (dataXEle.Attribute("DivisionId") != null) _headerData.Division = lh.GetCommonMstData(dataXEle.Attribute("DivisionId").Value);
                // RefBillNo and RefBillDate are required; a RefBillDate that cannot be parsed
                // throws.
                _headerData.RefBillNo = dataXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(dataXEle.Attribute("RefBillDate").Value);
                // The LR and transport text fields are optional and keep their earlier values when
                // absent.
                if (dataXEle.Attribute("LRNo") != null)
                {
                    _headerData.LRNo = dataXEle.Attribute("LRNo").Value;
                }
                if (dataXEle.Attribute("LRDate") != null)
                {
                    _headerData.LRDate = Convert.ToDateTime(dataXEle.Attribute("LRDate").Value);
                }
                if (dataXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = dataXEle.Attribute("Broker").Value;
                }
                if (dataXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = dataXEle.Attribute("Waybill").Value;
                }
                if (dataXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = dataXEle.Attribute("Vehicle").Value;
                }
                if (dataXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = dataXEle.Attribute("Driver").Value;
                }
                _headerData.Remarks = dataXEle.Attribute("Remarks").Value;
                _headerData.Currency = lh.GetCommonMstData(dataXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(dataXEle.Attribute("ExchangeRateTypeId").Value);
                // Parsed with Convert.ToDecimal, so the stored text must match the current
                // culture's number format.
                _headerData.ExchangeRate = Convert.ToDecimal(dataXEle.Attribute("ExchangeRate").Value);
                // The stored MRVNoId text goes into MrVNo as it is.
                if (dataXEle.Attribute("MRVNoId") != null)
                {
                    _headerData.MrVNo = dataXEle.Attribute("MRVNoId").Value;
                }
                if (dataXEle.Attribute("BeatId") != null)
                {
                    int result = 0;
                    // BeatId is read back as the ApplyTotalBillDisc flag, matching how
                    // GetHeaderDataXElement writes it; non-numeric values are ignored.
                    if (Int32.TryParse(dataXEle.Attribute("BeatId").Value, out result))
                        _footerData.ApplyTotalBillDisc = Convert.ToInt32(dataXEle.Attribute("BeatId").Value);
                }
            }
        }

        /// <summary>
        /// Turns ProductsData elements into grid rows. Every row except ones with missing optional
        /// attributes gets all its values from the XML. Elements with any other name are skipped.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired,
                                         PendingType pendingType, bool notCopyVNo)
        {
            // This is used for server part
            if (ClearingRequired)
            {
                // Without clearing, only the trailing empty row is removed, so the loaded rows are
                // appended after the existing ones and a fresh empty row is added at the end.
                _bodyDataSource.Clear();
            }
            else
            {
                // This assumes the grid is not empty; with zero rows, RemoveAt(-1) throws.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            int i = 0;


            // Rows are added in document order after any kept rows.
            foreach (XElement dataXEle in productsXEle.Elements())
            {
                i++;
                // Only ProductsData children become rows.
                if (dataXEle.Name.ToString() == "ProductsData")
                {
                    // Each row is bound to this view model, like rows created on screen.
                    AccountingSalesNonInvBodyData newRow = new AccountingSalesNonInvBodyData(this);
                    // The product is read by id. Its Description and Group are copied, so the
                    // product and its group must be non-null.
                    newRow.Product = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ProductId").Value);
                    newRow.Description = newRow.Product.Description;
                    newRow.ProductGroup = newRow.Product.Group.Name;
                    newRow.Color = lh.GetCommonMstData(dataXEle.Attribute("ColorId").Value);
                    newRow.Size = lh.GetCommonMstData(dataXEle.Attribute("SizeId").Value);
                    // AreaId is read back as the brand, matching the products builder.
                    newRow.Brand = lh.GetCommonMstData(dataXEle.Attribute("AreaId").Value);
                    // BeatId and RouteId are read back as category and subcategory when present.
                    if (dataXEle.Attribute("BeatId") != null)
                    {
                        newRow.Category = lh.GetCommonMstData(dataXEle.Attribute("BeatId").Value);
                    }
                    if (dataXEle.Attribute("RouteId") != null)
                    {
                        newRow.SubCategory = lh.GetCommonMstData(dataXEle.Attribute("RouteId").Value);
                    }
                    // The optional attributes leave the row's default value in place when absent.
                    if (dataXEle.Attribute("TypeId") != null) newRow.Type = lh.GetCommonMstData(dataXEle.Attribute("TypeId").Value);
                    if (dataXEle.Attribute("SubTypeId") != null) newRow.SubType = lh.GetCommonMstData(dataXEle.Attribute("SubTypeId").Value);
                    if (dataXEle.Attribute("StyleId") != null) newRow.Style = lh.GetCommonMstData(dataXEle.Attribute("StyleId").Value);
                    if (dataXEle.Attribute("VariantId") != null) newRow.Variant = lh.GetCommonMstData(dataXEle.Attribute("VariantId").Value);
                    if (dataXEle.Attribute("MarginRate") != null) newRow.MarginPercentage = Convert.ToDecimal(dataXEle.Attribute("MarginRate").Value);
                    if (dataXEle.Attribute("SDiscRate") != null) newRow.SaleDiscPercentage = Convert.ToDecimal(dataXEle.Attribute("SDiscRate").Value);
                    // BED is read back as LabourCharges, matching the products builder.
                    if (dataXEle.Attribute("BED") != null)
                    {
                        newRow.LabourCharges = Convert.ToDecimal(dataXEle.Attribute("BED").Value);
                    }
                    // ServiceTaxRate and ServiceTax are required attributes.
                    newRow.STRate = Convert.ToDecimal(dataXEle.Attribute("ServiceTaxRate").Value);
                    newRow.ST = Convert.ToDecimal(dataXEle.Attribute("ServiceTax").Value);
                    if (dataXEle.Attribute("Date1") != null)
                    {
                        newRow.ExpiryDate = Convert.ToDateTime(dataXEle.Attribute("Date1").Value);
                        // The display string is refreshed from the parsed expiry date.
                        newRow.ExpiryDateString = newRow.ExpiryDateAsddMMyyyy;
                    }
                    // The contra account is looked up by id before the inherit check below.
                    newRow.ContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(dataXEle.Attribute("ContraAccountId").Value);
                    // Id 0 means the row had no contra account of its own, so it inherits the
                    // header account.
                    if (newRow.ContraAccount.Id == 0)
                    {
                        newRow.ContraAccount = _headerData.ContraAccount;
                    }
                    // These numeric attributes, including QtyInBase, are required; a missing one
                    // throws when .Value is read on null.
                    newRow.CF = Convert.ToDecimal(dataXEle.Attribute("CF").Value);
                    newRow.Unit = lh.GetCommonMstData(dataXEle.Attribute("UnitId").Value);
                    newRow.Qty = Convert.ToDecimal(dataXEle.Attribute("Qty").Value);
                    newRow.QtyInBase = Convert.ToDecimal(dataXEle.Attribute("QtyInBase").Value);
                    newRow.Rate = Convert.ToDecimal(dataXEle.Attribute("Rate").Value);
                    newRow.DiscRate = Convert.ToDecimal(dataXEle.Attribute("DiscRate").Value);
                    newRow.Disc = Convert.ToDecimal(dataXEle.Attribute("Disc").Value);
                    newRow.AssVal = Convert.ToDecimal(dataXEle.Attribute("AssVal").Value);
                    newRow.VATRate = Convert.ToDecimal(dataXEle.Attribute("VATRate").Value);
                    newRow.VAT = Convert.ToDecimal(dataXEle.Attribute("VAT").Value);
                    newRow.Net = Convert.ToDecimal(dataXEle.Attribute("Net").Value);
                    // Executive is read per row, so a row can differ from the header executive.
                    newRow.Executive = lh.GetCommonMstData(dataXEle.Attribute("ExecutiveId").Value);
                    // LineInfo is required. Narration2, Narration3, AddlDuty and the products
                    // CostCentreId attribute are not read back here.
                    newRow.LineInfo = dataXEle.Attribute("LineInfo").Value;
                    if (dataXEle.Attribute("Narration1") != null) newRow.Narration1 = dataXEle.Attribute("Narration1").Value;
                    if (dataXEle.Attribute("Narration4") != null) newRow.Narration4 = dataXEle.Attribute("Narration4").Value;
                    if (dataXEle.Attribute("Narration5") != null) newRow.Narration5 = dataXEle.Attribute("Narration5").Value;
                    // The row is added with its stored values and nothing is recalculated.
                    _bodyDataSource.Add(newRow);
                }
            }
            // Restores the trailing empty entry row that the XML builders and validation expect.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Applies the stored round-off type and round-off amount. Only SummaryData children are
        /// handled.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            // With several SummaryData children the last one wins.
            foreach (XElement dataXEle in headerXEle.Elements())
            {
                if (dataXEle.Name.ToString() == "SummaryData")
                {
                    // roundoffTypeList is created empty and is not filled in this class, so a
                    // match is found only if another caller fills it.
                    List<MstType> rt = roundoffTypeList.Where(x => x.Id.Equals(Convert.ToInt64(dataXEle.Attribute("RoundoffTypeId").Value))).ToList();
                    // ToList never returns null, so the effective test is the count.
                    if (rt != null && rt.Count > 0)
                    {
                        _footerData.RoundoffType = rt[0];
                    }
                    // Round-off is optional. When present it sets both the header and footer
                    // values, so the ledger and summary builders use the stored figure.
                    if (dataXEle.Attribute("Roundoff") != null)
                    {
                        _headerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                        _footerData.Roundoff = Convert.ToDecimal(dataXEle.Attribute("Roundoff").Value);
                    }

                }
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// Only branch, party, contra account, location, storage bin and the date are checked.
        /// Other masters read by the XML builders are not.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // Null checks come first so the Id checks below cannot throw; every required master
            // needs an id greater than 0.
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null &&
               _headerData.Location != null && _headerData.StorageBin != null)
            {
                // The date counts as valid when its yyyyMMdd string is not empty.
                if ((!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd)) &&
                   (_headerData.Branch.Id > 0) && (_headerData.Party.Id > 0) &&
                   (_headerData.ContraAccount.Id > 0) && (_headerData.Location.Id > 0) && (_headerData.StorageBin.Id > 0))
                {
                    return true;
                }
            }
            // A null master or any id of 0 or below returns false.
            return false;
        }

        /// <summary>
        /// Returns true only for a grid of at least two rows whose rows before the last all have a
        /// product and a non-zero quantity, and whose last row is empty. For example, 3 rows with
        /// rows 1 and 2 filled and row 3 empty gives true.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            // Starts false, so an empty grid or a grid of only the entry row returns false.
            bool validationStatus = false;
            int i = 0;
            // An empty grid skips the loop and returns false.
            if (_bodyDataSource.Count > 0)
            {
                foreach (AccountingSalesNonInvBodyData data in _bodyDataSource)
                {
                    // i counts rows from 1, so the last row has i == Count.
                    i++;
                    // Every row before the last must have a product and a non-zero quantity; a
                    // zero rate is allowed.
                    if (i < _bodyDataSource.Count)
                    {
                        // Product is not null-checked here, unlike in the last-row check, so a
                        // data row with a null Product throws.
                        if (data.Product.Id > 0 && data.Qty != 0)
                        {
                            // and Rate - Rate can be zero
                            MstBaseUnitData baseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            // One valid row is enough to set true, and a later invalid row still
                            // returns false at once.
                            validationStatus = true;
                        }
                        else
                        {
                            // The first invalid data row stops the check.
                            return false;
                        }
                    }
                    else
                    {
                        // The last row must stay empty when there are other rows; a single-row
                        // grid is never valid because validationStatus stays false.
                        if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                        {
                            // A partly filled entry row, with a product or a quantity, makes the
                            // whole grid invalid.
                            if ((data.Product != null && data.Product.Id > 0) || (data.Qty != 0))
                            {
                                return false;
                            }
                            else
                            {
                                // Reached only for the last row of a grid with more than one row.
                                validationStatus = true;
                            }
                        }
                    }
                }
            }
            // True only if every row before the last passed and the last row is empty.
            return validationStatus;
        }
        #endregion
    }
}
