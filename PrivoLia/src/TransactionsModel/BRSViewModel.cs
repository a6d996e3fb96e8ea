/*
 * Holds the screen state for a bank reconciliation voucher and turns it to and from XML. Incoming
 * XML fills the header, the current rows (_bodyDataSource), the earlier rows
 * (_previousBodyDataSource) and the document attachments. Master records are looked up through a
 * ListHelper as each element is read. The Get…XElement methods then write that state back out as
 * Header, BRS, GoldFinance, LinkedTransId and VoucherDocuments elements. The row exporters number
 * and emit only rows whose Status is non-empty, and every element is stamped with _transId. The
 * branch, bank account and executive lists are loaded in the constructor, and header loading later
 * resolves branch and bank account against them.
 */
namespace PrivoLia.TransactionsModel
{
    #region NameSpaces

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.LandevelEnums;
    using TalleTor.Helpers;

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;

    #endregion NameSpaces

    /// <summary>
    /// View model for one reconciliation screen; its state is exposed through public fields that
    /// the screen and the XML methods below read and write directly.
    /// </summary>
    public class BRSViewModel
    {
        #region Fields

        /// <summary>
        /// Stays 0 until an edit-mode header load sets it, and HeaderFillingValues puts it back to
        /// 0 outside edit mode; every exported element carries this value as TransId.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Created empty in the constructor; no method here reads or writes it afterwards.
        /// </summary>
        public BRSBalanceCalculationData _summaryData;
        /// <summary>
        /// Holds three slots of attachment paths. DocumentPath1..3 are absolute on the way in and
        /// cut back to relative when exported.
        /// </summary>
        public DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Source of the date, branch, bank account, executive, remarks and currency written by the
        /// header exporters; Branch, BankAccount and Executive must be set before those exporters
        /// run.
        /// </summary>
        public BRSHeaderData _headerData;
        /// <summary>
        /// Current reconciliation rows. BodyFillingProcess and BodyFillingProcessForFileSystem
        /// append to it, and BodyFillingValues clears it or drops its last row before refilling.
        /// </summary>
        public ObservableCollection<BRSBodyData> _bodyDataSource;
        /// <summary>
        /// Earlier rows, rebuilt from scratch by PreviousBodyFillingProcess; both
        /// GetBRSDataXElementRowWise overloads emit them after the main rows, continuing the same
        /// RNo count.
        /// </summary>
        public ObservableCollection<BRSBodyData> _previousBodyDataSource;
        /// <summary>
        /// Loaded once in the constructor; HeaderFillingValues resolves BranchId against this list
        /// rather than doing a general lookup.
        /// </summary>
        public List<PartyMstData> BranchList;
        /// <summary>
        /// Loaded once in the constructor; HeaderFillingValues resolves AccountId against this
        /// list.
        /// </summary>
        public List<PartyMstData> BankAccountList;
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Shared lookup helper used by every filling method to turn id strings from XML into
        /// master records.
        /// </summary>
        private ListHelper lh;
        /// <summary>
        /// Set once at construction and written as MenuItemId on the header, document and linked-id
        /// elements. The BRS and GoldFinance rows use the fixed MenuItemId.BRSModule value.
        /// </summary>
        private int _menuItemId;

        #endregion Fields

        #region Constructors and Destructor

        /// <summary>
        /// Creates empty header, attachment, summary and row containers, then loads the combo box
        /// lists. The lists load last, and they have to be in place before HeaderFillingValues
        /// resolves branch and bank account ids.
        /// </summary>
        public BRSViewModel(int menuItemId)
        {
            this._menuItemId = menuItemId;
            this._headerData = new BRSHeaderData();
            this._documentAttachmentsData = new DocumentAttachment();
            this._summaryData = new BRSBalanceCalculationData();
            this._bodyDataSource = new ObservableCollection<BRSBodyData>();
            this._previousBodyDataSource = new ObservableCollection<BRSBodyData>();
            this.lh = new ListHelper();
            this.AssignDataToComboBoxItemsSourceList();
        }

        #endregion Constructors and Destructor

        #region Private Methods

        /// <summary>
        /// Fills the three combo box lists through the helper: branches and bank accounts as party
        /// records from their account groups, and executives as common master records.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            this.BranchList = this.lh.GetTop50PartyMstDataList(MstTypeId.SalesTransporterOrShippingAgencyAccountsGroup);
            this.BankAccountList = this.lh.GetTop50PartyMstDataListForFinance(new MstTypeGroup().BankODAssetsAccountsGroup);
            this.ExecutiveList = this.lh.GetCommonMstDataList(MstTypeId.ExecutivesMst);
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Appends one row per child element of dataXEle and never clears existing rows. Date,
        /// VoucherNo, TransId, ContraAccountId, Debit, DebitInCC, Credit and CreditInCC must be
        /// present, since a missing one makes .Value throw. The other attributes are optional and
        /// are skipped when absent. Numbers and dates go through Convert, so they are parsed with
        /// the current culture. This method does not assign Status, so the Status-filtered
        /// exporters include these rows only after something else sets it.
        /// </summary>
        public void BodyFillingProcess(XElement dataXEle)
        {
            foreach (var xele in dataXEle.Elements())
            {
                var data = new BRSBodyData(this);
                // Date is kept as the raw string, and ClearDate is then seeded by parsing that
                // same attribute.
                data.Date = xele.Attribute("Date").Value;
                data.ClearDate = Convert.ToDateTime(xele.Attribute("Date").Value);
                data.VoucherNo = xele.Attribute("VoucherNo").Value;
                if (xele.Attribute("BranchId") != null)
                    data.Branch = this.lh.GetPartyMstData(xele.Attribute("BranchId").Value);
                if (xele.Attribute("CurrencyId") != null)
                    data.Currency = this.lh.GetCommonMstData(xele.Attribute("CurrencyId").Value);
                if (xele.Attribute("ExchangeRateTypeId") != null)
                    data.ExchangeRateType = this.lh.GetCommonMstData(xele.Attribute("ExchangeRateTypeId").Value);
                if (xele.Attribute("ExchangeRate") != null)
                    data.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);

                // The TransId of the source voucher becomes AgainestTransId, which the linked-id
                // exporters and the bounce matching read later.
                data.AgainestTransId = Convert.ToInt64(xele.Attribute("TransId").Value);
                if (xele.Attribute("RNo") != null)
                {
                    data.AgainestRNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                }

                // The contra account is resolved as a common master record and stored in
                // Party.BaseData, where the exporters read Party.BaseData.Id as ContraAccountId or
                // MemberId.
                CommonMstData contraAccountData =
                    this.lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ContraAccountId").Value);
                data.Party.BaseData = contraAccountData;

                data.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                data.DebitInCC = Convert.ToDecimal(xele.Attribute("DebitInCC").Value);
                data.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                data.CreditInCC = Convert.ToDecimal(xele.Attribute("CreditInCC").Value);
                // Instrument fields stay unassigned when their attribute is missing, so XML
                // without cheque details still loads.
                if (xele.Attribute("InstrumentNo") != null)
                {
                    data.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                }

                if (xele.Attribute("InstrumentDate") != null)
                {
                    data.InstrumentDate = xele.Attribute("InstrumentDate").Value;
                }

                if (xele.Attribute("InstrumentDetails") != null)
                {
                    data.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
                }

                if (xele.Attribute("InstrumentType") != null)
                {
                    data.InstrumentType = xele.Attribute("InstrumentType").Value;
                }

                // Rows are appended in source element order, which later sets their RNo order on
                // export.
                this._bodyDataSource.Add(data);
            }
        }

        /// <summary>
        /// Rebuilds the earlier rows from scratch: the collection is cleared first, so calling this
        /// twice leaves only the second set. Unlike BodyFillingProcess it stores the contra account
        /// directly as Party through GetPartyMstData and skips the currency-converted amounts and
        /// branch or currency data.
        /// </summary>
        public void PreviousBodyFillingProcess(XElement dataXEle)
        {
            this._previousBodyDataSource.Clear();
            foreach (var xele in dataXEle.Elements())
            {
                var data = new BRSBodyData(this);
                data.Date = xele.Attribute("Date").Value;
                data.VoucherNo = xele.Attribute("VoucherNo").Value;
                data.Party = this.lh.GetPartyMstData(xele.Attribute("ContraAccountId").Value);
                data.AgainestTransId = Convert.ToInt64(xele.Attribute("TransId").Value);
                if (xele.Attribute("RNo") != null)
                    data.AgainestRNo = Convert.ToInt32(xele.Attribute("RNo").Value);
                data.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                data.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                if (xele.Attribute("InstrumentNo") != null)
                    data.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                if (xele.Attribute("InstrumentDate") != null)
                    data.InstrumentDate = xele.Attribute("InstrumentDate").Value;
                if (xele.Attribute("InstrumentDetails") != null)
                    data.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
                if (xele.Attribute("InstrumentType") != null)
                    data.InstrumentType = xele.Attribute("InstrumentType").Value;

                this._previousBodyDataSource.Add(data);
            }
        }

        /// <summary>
        /// Builds a Header element holding a single HeaderData child for the whole voucher. Branch,
        /// bank account and executive come from _headerData, so all three must be set or the Id
        /// reads throw. DueDate, RefBillDate and LRDate are today's date as yyyy-MM-dd.
        /// BRSClearDate is the session default date, and the other attributes are fixed zeros or
        /// empty strings.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            var docXele1 = new XElement("Header");

            XElement hdeEle1 = new XElement("HeaderData",
            new XAttribute("MenuItemId", this._menuItemId),
            new XAttribute("TransId", this._transId),
            new XAttribute("Date", this._headerData.DateAsString),
            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
            new XAttribute("LocationId", 0),
            new XAttribute("AccountId", this._headerData.BankAccount.BaseData.Id),
            new XAttribute("ContraAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", 0),
            new XAttribute("ExecutiveId", this._headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", 0),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", string.Empty),
            new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", this._headerData.Remarks),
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
            new XAttribute("CurrencyId", 0),
            new XAttribute("ExchangeRateTypeId", 0),
            new XAttribute("ExchangeRate", 0m),
            new XAttribute("BinId", 0),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate",LoginUserSession._defaultDate));

            // The HeaderData element is wrapped in a Header container, the same shape the edit
            // loader walks through in HeaderFillingValues.
            docXele1.Add(hdeEle1);

            return docXele1;
        }

        /// <summary>
        /// Same layout as GetHeaderDataXElement, but BranchId, CurrencyId, ExchangeRateTypeId and
        /// ExchangeRate come from the given row instead of fixed values. The row's Branch, Currency
        /// and ExchangeRateType must therefore be non-null. One call per branch row gives one
        /// header per branch.
        /// </summary>
        public XElement GetHeaderDataXElementForMultiBranch(BRSBodyData data)
        {
            var docXele1 = new XElement("Header");

            XElement hdeEle1 = new XElement("HeaderData",
            new XAttribute("MenuItemId", this._menuItemId),
            new XAttribute("TransId", this._transId),
            new XAttribute("Date", this._headerData.DateAsString),
            new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("BranchId", data.Branch.BaseData.Id),
            new XAttribute("LocationId", 0),
            new XAttribute("AccountId", this._headerData.BankAccount.BaseData.Id),
            new XAttribute("ContraAccountId", 0),
            new XAttribute("VATAccountId", 0),
            new XAttribute("RoundoffAccountId", 0),
            new XAttribute("VoucherTypeId", 0),
            new XAttribute("ExecutiveId", this._headerData.Executive.Id),
            new XAttribute("DepartmentId", 0),
            new XAttribute("DivisionId", 0),
            new XAttribute("ProjectId", 0),
            new XAttribute("ProfitCentreId", 0),
            new XAttribute("CostCentreId", 0),
            new XAttribute("WarehouseId", 0),
            new XAttribute("AreaId", 0),
            new XAttribute("BeatId", 0),
            new XAttribute("RouteId", 0),
            new XAttribute("TaxTypeId", 0),
            new XAttribute("PriceListId", 0),
            new XAttribute("AgentId", 0),
            new XAttribute("TransporterId", 0),
            new XAttribute("OrderVNoId", 0),
            new XAttribute("MRVNoId", 0),
            new XAttribute("RefBillNo", string.Empty),
            new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("LRNo", string.Empty),
            new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
            new XAttribute("Remarks", this._headerData.Remarks),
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
            new XAttribute("CurrencyId", data.Currency.Id),
            new XAttribute("ExchangeRateTypeId", data.ExchangeRateType.Id),
            new XAttribute("ExchangeRate", data.ExchangeRate),
            new XAttribute("BinId", 0),
            new XAttribute("BRSStatus", string.Empty),
            new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            docXele1.Add(hdeEle1);

            return docXele1;
        }

        /// <summary>
        /// Delegates the financial header to VoucherDataHelper, passing trans id, date, branch,
        /// bank account, executive, today's date and remarks positionally with zeros and an empty
        /// string for the rest; the argument order must match that helper's signature.
        /// </summary>
        public XElement GetFHeaderDataXElement()
        {
            var vdh = new VoucherDataHelper();

            return vdh.GetFHeaderXElement(this._transId,
                this._headerData.DateAsString,
                this._headerData.Branch.BaseData.Id,
                this._headerData.BankAccount.BaseData.Id,
                0,
                0,
                this._headerData.Executive.Id,
                string.Empty,
                DateTime.Now.ToString("yyyy-MM-dd"),
                0,
                this._headerData.Remarks);
        }

        /// <summary>
        /// Builds the BRS element from _bodyDataSource and then _previousBodyDataSource, skipping
        /// any row whose Status is null or empty. RNo is a single running counter across both
        /// collections. For example, three current rows with two statused give RNo 1 and 2, and the
        /// next statused earlier row gets 3. An empty result is a BRS element with no children.
        /// </summary>
        public XElement GetBRSDataXElementRowWise()
        {
            XElement eleBRS = new XElement("BRS");
            int m = 0;
            foreach (var data in this._bodyDataSource)
            {
                // Only rows the user has given a status are exported; unmarked rows are left out
                // and do not use up an RNo.
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleBRSData = new XElement("BRSData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", m),
                        new XAttribute("Date", data.Date),
                        new XAttribute("VoucherNo", data.VoucherNo),
                        new XAttribute("ContraAccountId", data.Party.BaseData.Id),
                        new XAttribute("Debit", data.Debit),
                        new XAttribute("Credit", data.Credit),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDate),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("Cleared", data.Cleared),
                        new XAttribute("ClearDate", data.ClearDate),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("BRSId", data.BrsId),
                        new XAttribute("Status", data.Status),
                        new XAttribute("AgainestTransId", data.AgainestTransId),
                        new XAttribute("AgainestRNo", data.AgainestRNo),
                        new XAttribute("InstrumentType", data.InstrumentType)
                        );

                    eleBRS.Add(eleBRSData);
                }
            }

            // The earlier rows keep counting from where the current rows stopped, so RNo stays
            // unique within one BRS element.
            foreach (var data in this._previousBodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleBRSData = new XElement("BRSData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", m),
                        new XAttribute("Date", data.Date),
                        new XAttribute("VoucherNo", data.VoucherNo),
                        new XAttribute("ContraAccountId", data.Party.BaseData.Id),
                        new XAttribute("Debit", data.Debit),
                        new XAttribute("Credit", data.Credit),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDate),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("Cleared", data.Cleared),
                        new XAttribute("ClearDate", data.ClearDate),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("BRSId", data.BrsId),
                        new XAttribute("Status", data.Status),
                        new XAttribute("AgainestTransId", data.AgainestTransId),
                        new XAttribute("AgainestRNo", data.AgainestRNo),
                        new XAttribute("InstrumentType", data.InstrumentType)
                        );

                    eleBRS.Add(eleBRSData);
                }
            }


            return eleBRS;
        }

        /// <summary>
        /// Emits one GoldFinanceData per statused row of _bodyDataSource only; earlier rows are not
        /// included. MemberId is the row's party id, TotalAmount is DebitInCC and Interest is
        /// CreditInCC. FinanceDate is the header date and FinanceDueDate the session default date.
        /// Age carries the running row counter m, so the first statused row has Age 1, the second
        /// 2, and so on.
        /// </summary>
        public XElement GetGoldFinanceAgreementsHeaderRowWise()
        {
            XElement eleGoldFin = new XElement("GoldFinance");
            int m = 0;
            foreach (var data in this._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleGoldFinData = new XElement("GoldFinanceData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("AgreementNo", 0),
                        new XAttribute("MemberId", data.Party.BaseData.Id),
                        new XAttribute("Age", m),
                        new XAttribute("Father", string.Empty),
                        new XAttribute("BusinessType", string.Empty),
                        new XAttribute("TotalAmount", data.DebitInCC),
                        new XAttribute("InterestRate", 0m),
                        new XAttribute("Interest", data.CreditInCC),
                        new XAttribute("FinanceAccountId", 0),
                        new XAttribute("FinanceDate", this._headerData.Date),
                        new XAttribute("TotalInterest", 0m),
                        new XAttribute("FinanceDueDate", LoginUserSession._defaultDate)

                        );

                    eleGoldFin.Add(eleGoldFinData);
                }
            }


            return eleGoldFin;
        }

        /// <summary>
        /// Same output as the parameterless overload, except the caller's list replaces
        /// _bodyDataSource as the first source; _previousBodyDataSource is still appended after it
        /// with the RNo count continuing.
        /// </summary>
        public XElement GetBRSDataXElementRowWise(ObservableCollection<BRSBodyData> bodyDataList)
        {
            XElement eleBRS = new XElement("BRS");
            int m = 0;
            foreach (var data in bodyDataList)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleBRSData = new XElement("BRSData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", m),
                        new XAttribute("Date", data.Date),
                        new XAttribute("VoucherNo", data.VoucherNo),
                        new XAttribute("ContraAccountId", data.Party.BaseData.Id),
                        new XAttribute("Debit", data.Debit),
                        new XAttribute("Credit", data.Credit),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDate),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("Cleared", data.Cleared),
                        new XAttribute("ClearDate", data.ClearDate),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("BRSId", data.BrsId),
                        new XAttribute("Status", data.Status),
                        new XAttribute("AgainestTransId", data.AgainestTransId),
                        new XAttribute("AgainestRNo", data.AgainestRNo),
                        new XAttribute("InstrumentType", data.InstrumentType)
                        );

                    eleBRS.Add(eleBRSData);
                }
            }

            foreach (var data in this._previousBodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleBRSData = new XElement("BRSData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", m),
                        new XAttribute("Date", data.Date),
                        new XAttribute("VoucherNo", data.VoucherNo),
                        new XAttribute("ContraAccountId", data.Party.BaseData.Id),
                        new XAttribute("Debit", data.Debit),
                        new XAttribute("Credit", data.Credit),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDate),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("Cleared", data.Cleared),
                        new XAttribute("ClearDate", data.ClearDate),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("BRSId", data.BrsId),
                        new XAttribute("Status", data.Status),
                        new XAttribute("AgainestTransId", data.AgainestTransId),
                        new XAttribute("AgainestRNo", data.AgainestRNo),
                        new XAttribute("InstrumentType", data.InstrumentType)
                        );

                    eleBRS.Add(eleBRSData);
                }
            }
            return eleBRS;
        }

        /// <summary>
        /// Emits statused rows from the given list only, with RNo restarting at 1. Earlier rows are
        /// never added here, so a caller splitting rows by branch gets one self-contained BRS
        /// element per subset.
        /// </summary>
        public XElement GetBRSDataXElementRowWiseForMultiBranch(List<BRSBodyData> filterList)
        {
            XElement eleBRS = new XElement("BRS");
            int m = 0;
            foreach (var data in filterList)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleBRSData = new XElement("BRSData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("RNo", m),
                        new XAttribute("Date", data.Date),
                        new XAttribute("VoucherNo", data.VoucherNo),
                        new XAttribute("ContraAccountId", data.Party.BaseData.Id),
                        new XAttribute("Debit", data.Debit),
                        new XAttribute("Credit", data.Credit),
                        new XAttribute("InstrumentNo", data.InstrumentNo),
                        new XAttribute("InstrumentDate", data.InstrumentDate),
                        new XAttribute("InstrumentDetails", data.InstrumentDetails),
                        new XAttribute("Cleared", data.Cleared),
                        new XAttribute("ClearDate", data.ClearDate),
                        new XAttribute("LineInfo", data.LineInfo),
                        new XAttribute("BRSId", data.BrsId),
                        new XAttribute("Status", data.Status),
                        new XAttribute("AgainestTransId", data.AgainestTransId),
                        new XAttribute("AgainestRNo", data.AgainestRNo),
                        new XAttribute("InstrumentType", data.InstrumentType)
                        );

                    eleBRS.Add(eleBRSData);
                }
            }
            return eleBRS;

        }

        /// <summary>
        /// Per-subset form of GetGoldFinanceAgreementsHeaderRowWise: the same field mapping over
        /// the given list, with Age counting from 1 within that list.
        /// </summary>
        public XElement GetGoldFinanceAgreementsHeaderRowWiseForMultiBranch(List<BRSBodyData> filterList)
        {
            XElement eleGoldFin = new XElement("GoldFinance");
            int m = 0;
            foreach (var data in filterList)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleGoldFinData = new XElement("GoldFinanceData",
                        new XAttribute("MenuItemId", Convert.ToInt32(MenuItemId.BRSModule)),
                        new XAttribute("TransId", this._transId),
                        new XAttribute("AgreementNo", 0),
                        new XAttribute("MemberId", data.Party.BaseData.Id),
                        new XAttribute("Age", m),
                        new XAttribute("Father", string.Empty),
                        new XAttribute("BusinessType", string.Empty),
                        new XAttribute("TotalAmount", data.DebitInCC),
                        new XAttribute("InterestRate", 0m),
                        new XAttribute("Interest", data.CreditInCC),
                        new XAttribute("FinanceAccountId", 0),
                        new XAttribute("FinanceDate", this._headerData.Date),
                        new XAttribute("TotalInterest", 0m),
                        new XAttribute("FinanceDueDate", LoginUserSession._defaultDate)

                        );

                    eleGoldFin.Add(eleGoldFinData);
                }
            }


            return eleGoldFin;
        }

        /// <summary>
        /// Returns an empty VoucherDocuments element when all three paths are empty, otherwise a
        /// single VoucherDocumentsData child. Each non-empty path has its first
        /// BaseDirectory.Length characters removed. This turns the absolute path set by
        /// DocumentAttachmentFillingProcess back into a relative one, so each path must begin with
        /// the application base directory, or be at least that long, for Remove to succeed.
        /// </summary>
        public XElement GetDocumentAttachmentsDataXElement()
        {
            XElement eleCrdt = new XElement("VoucherDocuments");
            if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1) ||
                !string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2) ||
                !string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
            {
                // The application base directory is the prefix that
                // DocumentAttachmentFillingProcess adds, so cutting exactly its length restores
                // the stored relative path.
                var fullPath = AppDomain.CurrentDomain.BaseDirectory;

                string doc1 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath1))
                {
                    doc1 = this._documentAttachmentsData.DocumentPath1.Remove(0, fullPath.Length);
                }

                string doc2 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath2))
                {
                    doc2 = this._documentAttachmentsData.DocumentPath2.Remove(0, fullPath.Length);
                }

                string doc3 = string.Empty;
                if (!string.IsNullOrEmpty(this._documentAttachmentsData.DocumentPath3))
                {
                    doc3 = this._documentAttachmentsData.DocumentPath3.Remove(0, fullPath.Length);
                }

                // Empty slots are written as empty strings so all three path attributes are always
                // present, and the photo attributes are always empty.
                XElement eleCrdtData = new XElement("VoucherDocumentsData",
                    new XAttribute("MenuItemId", this._menuItemId),
                    new XAttribute("TransId", this._transId),
                    new XAttribute("DocumentPath1", doc1),
                    new XAttribute("DocumentPhoto1", ""),
                    new XAttribute("DocumentPath2", doc2),
                    new XAttribute("DocumentPhoto2", ""),
                    new XAttribute("DocumentPath3", doc3),
                    new XAttribute("DocumentPhoto3", ""));

                eleCrdt.Add(eleCrdtData);
            }

            return eleCrdt;

        }

        /// <summary>
        /// Links the voucher to each source transaction: one LinkedTransIdData per statused row of
        /// _bodyDataSource, holding that row's AgainestTransId. Rows that share a source
        /// transaction each produce their own element.
        /// </summary>
        public XElement GetLinkedTransIdDataXElement()
        {
            XElement eleCrdt = new XElement("LinkedTransId");
            int m = 0;
            foreach (var data in this._bodyDataSource)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleCrdtData = new XElement("LinkedTransIdData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("LinkedTransId", data.AgainestTransId)
                        );

                    eleCrdt.Add(eleCrdtData);
                }
            }

            return eleCrdt;

        }

        /// <summary>
        /// Per-subset form of GetLinkedTransIdDataXElement, reading the given list instead of
        /// _bodyDataSource.
        /// </summary>
        public XElement GetLinkedTransIdDataXElementForMultiBranch(List<BRSBodyData> filterList)
        {
            XElement eleCrdt = new XElement("LinkedTransId");
            int m = 0;
            foreach (var data in filterList)
            {
                if (!string.IsNullOrEmpty(data.Status))
                {
                    m++;
                    XElement eleCrdtData = new XElement("LinkedTransIdData",
                            new XAttribute("MenuItemId", this._menuItemId),
                            new XAttribute("TransId", this._transId),
                            new XAttribute("LinkedTransId", data.AgainestTransId)
                        );

                    eleCrdt.Add(eleCrdtData);
                }
            }

            return eleCrdt;

        }

        /// <summary>
        /// Walks a two-level structure: each child of editedDataXEle is a container, and its
        /// children are dispatched by name in document order. Header is applied only when
        /// requiredClear is true. BRSBody is always loaded and gets requiredClear as its clearing
        /// flag. Because order follows the XML, ChequesReturnToCustomer marks only rows already
        /// loaded by an earlier BRSBody. Unknown names are ignored.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (var dataXEle in editedDataXEle.Elements())
            {
                foreach (var xele in dataXEle.Elements())
                {
                    if (xele.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            this.HeaderFillingValues(xele, editMode);
                        }
                    }
                    else if (xele.Name.ToString() == "BRSBody")
                    {
                        this.BodyFillingValues(xele, requiredClear);
                    }
                    else if (xele.Name.ToString() == "ChequesReturnToCustomer")
                    {
                        this.ChequesReturnToCustomerFillingValues(xele);
                    }
                    else if (xele.Name.ToString() == "VoucherDocuments")
                    {
                        // Attachments are cleared before refilling so that slots missing from the
                        // new XML do not keep paths from a previously loaded voucher.
                        this.DocumentAttachmentClearProcess();
                        this.DocumentAttachmentFillingProcess(xele);
                    }
                }
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Copies every HeaderData child onto _headerData; when there are several, the last value
        /// for each attribute wins. Apart from TransId and Date, attributes are optional and leave
        /// the existing value when absent.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var headerDataEle in headerXEle.Elements())
            {

                // In edit mode the stored TransId and Date are kept. Otherwise TransId becomes 0
                // and the date becomes now, so the loaded data is exported under a zero TransId
                // with the current date.
                if (editMode)
                {
                    this._transId = Convert.ToInt64(headerDataEle.Attribute("TransId").Value);
                    this._headerData.Date = Convert.ToDateTime(headerDataEle.Attribute("Date").Value);
                }
                else
                {
                    this._transId = 0;
                    this._headerData.Date = DateTime.Now;
                }

                if (headerDataEle.Attribute("FromDate") != null)
                    this._headerData.FromDate = Convert.ToDateTime(headerDataEle.Attribute("FromDate").Value);

                if (headerDataEle.Attribute("ToDate") != null)
                    this._headerData.ToDate = Convert.ToDateTime(headerDataEle.Attribute("ToDate").Value);

                if (headerDataEle.Attribute("IsChecked") != null)
                    this._headerData.IsChecked = Convert.ToInt32(headerDataEle.Attribute("IsChecked").Value);

                if (headerDataEle.Attribute("AsAtDate") != null)
                    this._headerData.AsAtDate = Convert.ToDateTime(headerDataEle.Attribute("AsAtDate").Value);

                // Branch and bank account are found only within the lists loaded by the
                // constructor. Executive, currency and exchange rate type go through the general
                // lookup instead.
                if (headerDataEle.Attribute("BranchId") != null)
                    this._headerData.Branch = this.lh.GetPartyMstDataByGivenList(headerDataEle.Attribute("BranchId").Value, this.BranchList);

                if (headerDataEle.Attribute("AccountId") != null)
                    this._headerData.BankAccount = this.lh.GetPartyMstDataByGivenList(headerDataEle.Attribute("AccountId").Value, this.BankAccountList);

                if (headerDataEle.Attribute("ExecutiveId") != null)
                    this._headerData.Executive = this.lh.GetCommonMstData(headerDataEle.Attribute("ExecutiveId").Value);

                if (headerDataEle.Attribute("CurrencyId") != null)
                    this._headerData.Currency = this.lh.GetCommonMstData(headerDataEle.Attribute("CurrencyId").Value);

                if (headerDataEle.Attribute("ExchangeRateTypeId") != null)
                    this._headerData.ExchangeRateType = this.lh.GetCommonMstData(headerDataEle.Attribute("ExchangeRateTypeId").Value);

                if (headerDataEle.Attribute("ExchangeRate") != null)
                    this._headerData.ExchangeRate = Convert.ToDecimal(headerDataEle.Attribute("ExchangeRate").Value);

                if (headerDataEle.Attribute("Remarks") != null)
                    this._headerData.Remarks = headerDataEle.Attribute("Remarks").Value;

            }
        }

        /// <summary>
        /// Loads BRSBodyData children into _bodyDataSource, ignoring children with any other name.
        /// With clearingRequired true the collection is emptied first. Otherwise only its last row
        /// is removed before appending, so the collection must hold at least one row or
        /// RemoveAt(-1) throws. Every attribute is optional here.
        /// </summary>
        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                this._bodyDataSource.Clear();
            }
            else
            {
                this._bodyDataSource.RemoveAt(this._bodyDataSource.Count - 1);
            }

            foreach (var accXele in accountsXEle.Elements())
            {
                if (accXele.Name.ToString() == "BRSBodyData")
                {
                    var bdd = new BRSBodyData(this);

                    if (accXele.Attribute("Date") != null)
                        bdd.Date = accXele.Attribute("Date").Value;

                    if (accXele.Attribute("VoucherNo") != null)
                        bdd.VoucherNo = accXele.Attribute("VoucherNo").Value;

                    if (accXele.Attribute("ContraAccountId") != null)
                        bdd.Party = this.lh.GetPartyMstData(accXele.Attribute("ContraAccountId").Value);

                    // Currency, exchange rate type and rate are copied from the header rather than
                    // read per row, so the header has to be loaded first when these matter.
                    // Outside requiredClear they keep whatever the header already held.
                    bdd.Currency = this._headerData.Currency;

                    bdd.ExchangeRateType = this._headerData.ExchangeRateType;

                    bdd.ExchangeRate = this._headerData.ExchangeRate;

                    if (accXele.Attribute("Debit") != null)
                        bdd.Debit = Convert.ToDecimal(accXele.Attribute("Debit").Value);

                    if (accXele.Attribute("Credit") != null)
                        bdd.Credit = Convert.ToDecimal(accXele.Attribute("Credit").Value);

                    if (accXele.Attribute("DebitInCC") != null)
                        bdd.DebitInCC = Convert.ToDecimal(accXele.Attribute("DebitInCC").Value);

                    if (accXele.Attribute("CreditInCC") != null)
                        bdd.CreditInCC = Convert.ToDecimal(accXele.Attribute("CreditInCC").Value);

                    if (accXele.Attribute("InstrumentNo") != null)
                        bdd.InstrumentNo = accXele.Attribute("InstrumentNo").Value;

                    if (accXele.Attribute("InstrumentDate") != null)
                        bdd.InstrumentDate = accXele.Attribute("InstrumentDate").Value;

                    if (accXele.Attribute("InstrumentDetails") != null)
                        bdd.InstrumentDetails = accXele.Attribute("InstrumentDetails").Value;

                    if (accXele.Attribute("Cleared") != null)
                        bdd.Cleared = Convert.ToInt32(accXele.Attribute("Cleared").Value);

                    if (accXele.Attribute("ClearDate") != null)
                        bdd.ClearDate = Convert.ToDateTime(accXele.Attribute("ClearDate").Value);

                    if (accXele.Attribute("LineInfo") != null)
                        bdd.LineInfo = accXele.Attribute("LineInfo").Value;

                    // The incoming attribute is spelled BrsId here, while the exporters write
                    // BRSId; a BRSId attribute is not read by this method.
                    if (accXele.Attribute("BrsId") != null)
                        bdd.BrsId = Convert.ToInt32(accXele.Attribute("BrsId").Value);

                    // Status loaded here decides whether the row appears in later exports and
                    // whether it can be marked as returned.
                    if (accXele.Attribute("Status") != null)
                        bdd.Status = accXele.Attribute("Status").Value;

                    if (accXele.Attribute("AgainestTransId") != null)
                        bdd.AgainestTransId = Convert.ToInt64(accXele.Attribute("AgainestTransId").Value);

                    if (accXele.Attribute("AgainestRNo") != null)
                        bdd.AgainestRNo = Convert.ToInt32(accXele.Attribute("AgainestRNo").Value);

                    if (accXele.Attribute("InstrumentType") != null)
                        bdd.InstrumentType = accXele.Attribute("InstrumentType").Value;

                    this._bodyDataSource.Add(bdd);
                }
            }
        }

        /// <summary>
        /// Sets Returned to 1 on rows with Status "Bounce" that match a ChequesReturnToCustomerData
        /// element on three keys. The element's AgainestTransId must equal this voucher's _transId,
        /// ContraAccountId must equal the row's party id, and AgainestAccountTransId must equal the
        /// row's AgainestTransId. Elements missing any of the three attributes are skipped. Rows
        /// that do not match are left as they are, never reset to 0.
        /// </summary>
        private void ChequesReturnToCustomerFillingValues(XElement accountsXEle)
        {
            foreach (var accXele in accountsXEle.Elements())
            {
                if (accXele.Name.ToString() == "ChequesReturnToCustomerData")
                {
                    foreach (var bdd in this._bodyDataSource)
                    {
                        if (bdd.Status == "Bounce")
                        {
                            // All three attributes are checked before parsing so a partial element
                            // is skipped instead of throwing.
                            if (accXele.Attribute("AgainestTransId") != null && accXele.Attribute("ContraAccountId") != null && accXele.Attribute("AgainestAccountTransId") != null)
                            {
                                if (this._transId == Convert.ToInt64(accXele.Attribute("AgainestTransId").Value) &&
                                    bdd.Party.BaseData.Id == Convert.ToInt64(accXele.Attribute("ContraAccountId").Value) &&
                                    bdd.AgainestTransId == Convert.ToInt64(accXele.Attribute("AgainestAccountTransId").Value))
                                {
                                    bdd.Returned = 1;
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Resets all twelve path properties, covering the absolute paths, destination paths, image
        /// paths and display names, to empty strings, so no slot keeps data from an earlier load.
        /// </summary>
        private void DocumentAttachmentClearProcess()
        {
            this._documentAttachmentsData.DocumentPath1 = string.Empty;
            this._documentAttachmentsData.DocumentPath2 = string.Empty;
            this._documentAttachmentsData.DocumentPath3 = string.Empty;

            this._documentAttachmentsData.DestinationPath1 = string.Empty;
            this._documentAttachmentsData.DestinationPath2 = string.Empty;
            this._documentAttachmentsData.DestinationPath3 = string.Empty;

            this._documentAttachmentsData.ImagePath1 = string.Empty;
            this._documentAttachmentsData.ImagePath2 = string.Empty;
            this._documentAttachmentsData.ImagePath3 = string.Empty;

            this._documentAttachmentsData.DocPath1 = string.Empty;
            this._documentAttachmentsData.DocPath2 = string.Empty;
            this._documentAttachmentsData.DocPath3 = string.Empty;
        }

        /// <summary>
        /// Fills the attachment slots from each child element; with several children, later ones
        /// overwrite earlier slots. All three DocumentPath attributes must be present, since .Value
        /// on a missing one throws, but empty values leave that slot as cleared.
        /// </summary>
        private void DocumentAttachmentFillingProcess(XElement XEle)
        {
            foreach (var xele in XEle.Elements())
            {
                var fullPath = AppDomain.CurrentDomain.BaseDirectory;
                // Makes sure the application base directory exists before any path is built on it.
                System.IO.DirectoryInfo root = new System.IO.DirectoryInfo(fullPath);
                if (!root.Exists)
                    root.Create();

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath1").Value))
                {
                    this._documentAttachmentsData.DocPath1 = xele.Attribute("DocumentPath1").Value;
                    // DocPath drops its first ten characters, the length of the literal Documents\
                    // prefix. The check only asks whether that text occurs anywhere, but the cut
                    // is always from the start. For example, Documents\scan.pdf becomes scan.pdf.
                    if (this._documentAttachmentsData.DocPath1.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath1 = this._documentAttachmentsData.DocPath1.Remove(0, 10);
                    // DocumentPath is the base directory plus the relative stored path, the
                    // inverse of the prefix removal in GetDocumentAttachmentsDataXElement.
                    this._documentAttachmentsData.DocumentPath1 = fullPath + xele.Attribute("DocumentPath1").Value;
                }

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath2").Value))
                {
                    this._documentAttachmentsData.DocPath2 = xele.Attribute("DocumentPath2").Value;
                    if (this._documentAttachmentsData.DocPath2.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath2 = this._documentAttachmentsData.DocPath2.Remove(0, 10);
                    this._documentAttachmentsData.DocumentPath2 = fullPath + xele.Attribute("DocumentPath2").Value;
                }

                if (!string.IsNullOrEmpty(xele.Attribute("DocumentPath3").Value))
                {
                    this._documentAttachmentsData.DocPath3 = xele.Attribute("DocumentPath3").Value;
                    if (this._documentAttachmentsData.DocPath3.Contains("Documents\\"))
                        this._documentAttachmentsData.DocPath3 = this._documentAttachmentsData.DocPath3.Remove(0, 10);
                    this._documentAttachmentsData.DocumentPath3 = fullPath + xele.Attribute("DocumentPath3").Value;
                }
            }
        }

        /// <summary>
        /// Builds rows from file-system XML and appends them without clearing. Each entry in
        /// dataXEleList is paired with the voucherXEle child that has the same MenuItemId and
        /// TransId. The voucher number is its VS and VN attributes joined with a space.
        /// Reconciliation state comes from the brsXEleList entries sharing the row's BRSId. With no
        /// such entry the row is Uncleared with Cleared 0.
        /// </summary>
        public void BodyFillingProcessForFileSystem(List<XElement> dataXEleList, List<XElement> brsXEleList, XElement voucherXEle)
        {
            foreach (var xele in dataXEleList)
            {
                int menuItemId = Convert.ToInt32(xele.Attribute("MenuItemId").Value);
                long trasnId = Convert.ToInt64(xele.Attribute("TransId").Value);
                // Indexing [0] requires at least one matching voucher element; with none, this
                // throws, and with several only the first is used.
                var voucherData = voucherXEle.Elements().Where(x => Convert.ToInt32(x.Attribute("MenuItemId").Value).Equals(menuItemId) &&
                Convert.ToInt64(x.Attribute("TransId").Value).Equals(trasnId)).ToList()[0];
                var data = new BRSBodyData(this);
                // Date and InstrumentDate are parsed and re-emitted as short date strings, so
                // their format follows the current culture.
                data.Date = Convert.ToDateTime(xele.Attribute("Date").Value).ToShortDateString();
                data.VoucherNo = voucherData.Attribute("VS").Value + " " + voucherData.Attribute("VN").Value;
                data.BrsId = Convert.ToInt32(xele.Attribute("BRSId").Value);
                data.Party = this.lh.GetPartyMstData(xele.Attribute("ContraAccountId").Value);
                data.Debit = Convert.ToDecimal(xele.Attribute("Debit").Value);
                data.Credit = Convert.ToDecimal(xele.Attribute("Credit").Value);
                data.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                data.InstrumentDate = Convert.ToDateTime(xele.Attribute("InstrumentDate").Value).ToShortDateString();
                data.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;

                // ToList never returns null, so in practice only the count decides the branch
                // below.
                var listOfBrsData = brsXEleList.Where(x => Convert.ToInt32(x.Attribute("BRSId").Value).Equals(Convert.ToInt32(xele.Attribute("BRSId").Value))).ToList();
                if(listOfBrsData != null && listOfBrsData.Count>0)
                {
                    // With several matching entries each overwrites the previous one, so the last
                    // entry's Cleared, ClearDate and Status win.
                    foreach(var brsXEle in listOfBrsData)
                    {
                        if (brsXEle.Attribute("Cleared") != null)
                        {
                            data.Cleared = Convert.ToInt32(brsXEle.Attribute("Cleared").Value);
                        }
                        if (brsXEle.Attribute("ClearDate") != null)
                        {
                            data.ClearDate = Convert.ToDateTime(brsXEle.Attribute("ClearDate").Value);
                        }
                        // A missing or empty Status becomes Uncleared, so every row built here
                        // carries a non-empty Status and is picked up by the Status-filtered
                        // exporters.
                        if(brsXEle.Attribute("Status") != null)
                        {
                            data.Status = brsXEle.Attribute("Status").Value;
                            if(string.IsNullOrEmpty(data.Status))
                            {
                                data.Status = "Uncleared";
                            }
                        }
                        else
                        {
                            data.Status = "Uncleared";
                        }
                    }
                }
                else
                {
                    data.Cleared = 0;
                    data.Status = "Uncleared";
                }
                this._bodyDataSource.Add(data);
            }
        }

        #endregion Private Methods
    }
}
