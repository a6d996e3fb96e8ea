/*
 * Turns a grid of receipt rows into XML voucher data and loads such data back into the grid. Each
 * row carries card, cash and cheque amounts. The header chooses the branch, the party and the
 * three contra accounts. The body grid always ends with one spare entry row, which the validation
 * and the plain export methods skip. There are two ways to export: header-level methods post every
 * row under the header's party and date, and the ...ForImport methods take a caller-filtered list
 * and use each row's own party, date and references. Loading goes the other way:
 * FillingValuesForServer passes Header and Accounts elements to HeaderFillingValues and
 * BodyFillingValues, then recomputes the footer totals.
 */
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Holds the header, the body rows and the footer for one receipt voucher. It also holds the
    /// master lists that the header pickers and the lookup checks use.
    /// </summary>
    public class ImportAutoServiceReportsViewModel
    {
        /// <summary>
        /// Looks up master data: it fills the pick lists and resolves ids read back from XML.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Builds one AccountsData element per exported row.
        /// </summary>
        VoucherDataHelper vdh;
        /// <summary>
        /// Written as MenuItemId into every header, accounts and ledger element this class builds.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// Zero for a new voucher. In edit mode HeaderFillingValues replaces it with the TransId
        /// read from the loaded XML, so later exports carry that id.
        /// </summary>
        public long _transId = 0;
        public ImportAutoServiceReceiptsHeaderData _headerData;
        /// <summary>
        /// Rows bound to the body grid. The last row is the empty entry row: the constructor,
        /// ClearBody and BodyFillingValues each finish by appending one.
        /// </summary>
        public ObservableCollection<ImportAutoServiceReportsBodyData> _bodyDataSource;
        /// <summary>
        /// Single totals object; it is also the only item of _footerDataSource, so updating it
        /// updates the bound footer.
        /// </summary>
        public ImportAutoServiceReportsSummaryData _footerData;
        public ObservableCollection<ImportAutoServiceReportsSummaryData> _footerDataSource;

        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> CashAccountList = new List<CommonMstData>();
        public List<CommonMstData> CardAccountList = new List<CommonMstData>();
        public List<CommonMstData> ChequeAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        /// <summary>
        /// Unlike the other lists this starts as null and is set only when
        /// FillHeaderMasterDataByLoginSession runs in the constructor.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> CostCentreList = new List<CommonMstData>();
        public List<string> InstrumentTypesList = new List<string>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();

        /// <summary>
        /// Sets up empty header, body and footer state, then loads every master list. Each body row
        /// gets a reference back to this view model. The transId argument is an int widened into
        /// the long field.
        /// </summary>
        public ImportAutoServiceReportsViewModel(int menuItemId, int transId)
        {
            this._menuItemId = menuItemId;
            this._transId = transId;
            lh = new ListHelper();
            vdh = new VoucherDataHelper();
            _headerData = new ImportAutoServiceReceiptsHeaderData();
            _bodyDataSource = new ObservableCollection<ImportAutoServiceReportsBodyData>();
            // Seeds the grid with its trailing entry row, so the skip-last-row logic in validation
            // and export starts with a consistent body.
            _bodyDataSource.Add(new ImportAutoServiceReportsBodyData(this));
            _footerData = new ImportAutoServiceReportsSummaryData();
            _footerDataSource = new ObservableCollection<ImportAutoServiceReportsSummaryData>();
            _footerDataSource.Add(_footerData);
            FillHeaderMasterDataByLoginSession();
        }

        /// <summary>
        /// Loads each header pick list from the master tables once per view model. Branch and
        /// cheque accounts come from a top-50 query on a master group; the rest are full lists by
        /// master type.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Accounts_Head_Branch, MasterType.BranchGroup);
            TaxTypeList = lh.GetCommonMstDataList(MstTypeId.TaxTypes);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.SalesVoucherTypes);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.SEDivisions);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.VATClasses);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Divisions);
            CostCentreList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            CashAccountList = lh.GetCommonMstDataList(MstTypeId.AccountCashes);
            CardAccountList = lh.GetCommonMstDataList(MstTypeId.AccountCardss);
            // Cheque accounts are drawn from the cash, bank and overdraft head-of-accounts group
            // rather than from a single master type.
            ChequeAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CashBankODAccountsGroup, MasterType.HeadOfAccounts);
            InstrumentTypesList = lh.GetInstrumentTypeList();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currencies);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);
        }

        /// <summary>
        /// Returns true only when the date string is non-empty and branch, party, cash, card and
        /// cheque accounts are all set with ids above zero. The null checks come first so the Id
        /// reads on the next line cannot throw.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null && _headerData.Party != null && _headerData.CashAccount != null && _headerData.CardAccount != null && _headerData.ChequeAccount != null)
            {
                if (!String.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) && _headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0 && _headerData.ChequeAccount.Id > 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Checks every row except the last, spare entry row. Each checked row must have cash +
        /// card + cheque above zero; the first row that fails returns false at once. Example with
        /// three rows: rows 1 and 2 are checked and row 3 is skipped. A grid holding only the entry
        /// row returns false, because no row is ever checked.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isValidFlag = false;
            int count = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ImportAutoServiceReportsBodyData data in _bodyDataSource)
                {
                    count++;
                    // count reaches _bodyDataSource.Count only on the final row, so this test
                    // excludes exactly the trailing entry row.
                    if (count < _bodyDataSource.Count)
                    {
                        if ((data.CashAmount + data.CardAmount + data.ChequeAmount) > 0)
                        {
                            isValidFlag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return isValidFlag;
        }

        /// <summary>
        /// Totals each amount column over every row, the entry row included. Example: cash of 100
        /// and 50 plus an empty entry row gives a footer cash of 150. Call it after any change to
        /// the body amounts; FillingValuesForServer does this after loading rows.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.CashAmount = _bodyDataSource.Sum(x => x.CashAmount);
            _footerData.CardAmount = _bodyDataSource.Sum(x => x.CardAmount);
            _footerData.ChequeAmount = _bodyDataSource.Sum(x => x.ChequeAmount);
        }

        /// <summary>
        /// Resets the free-text references, the voucher number and the Import value, and sets the
        /// three dates to now. Branch, party, account and other master selections are left as they
        /// are.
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
            _headerData.Date = DateTime.Now;
            _headerData.LRDate = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Empties the grid and leaves exactly one fresh entry row, which keeps the trailing-row
        /// rule intact.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ImportAutoServiceReportsBodyData data = new ImportAutoServiceReportsBodyData(this);
            _bodyDataSource.Add(data);
        }

        /// <summary>
        /// Builds a single HeaderData element wrapped in Header. The ids come from the header
        /// selections, and fields this screen does not use are written as zero or empty. Branch,
        /// Party, the three accounts, Agent, Transporter, VoucherType, Executive, Division,
        /// CostCentre, TaxClass and Currency are read without a null check, so all of them must be
        /// set first. ExchangeRateType alone falls back to 0 when unset.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement header = new XElement("Header");
            XElement hData = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                        new XAttribute("DueDate", string.Empty),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AccountId", _headerData.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.CashAccount.Id),
                        new XAttribute("VATAccountId", _headerData.CardAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.ChequeAccount.Id),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", _headerData.Agent.Id),
                        new XAttribute("TransporterId", _headerData.Transporter.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", _headerData.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", _headerData.Division.Id),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("OrderVNoId", 0),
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
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker", _headerData.Broker),
                        new XAttribute("Waybill", _headerData.Waybill),
                        new XAttribute("Vehicle", _headerData.Vehicle),
                        new XAttribute("Driver", _headerData.Driver),
                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType != null ? _headerData.ExchangeRateType.Id : 0),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                        );
            // Cash, card and cheque accounts go out as ContraAccountId, VATAccountId and
            // RoundoffAccountId. HeaderFillingValues reads these same attributes back into the
            // same three fields.
            header.Add(hData);
            return header;
        }
        
        /// <summary>
        /// Emits one AccountsData element per row except the trailing entry row. Every row uses the
        /// header's party and accounts, and only the amounts, executive, line info and instrument
        /// fields come from the row.
        /// </summary>
        public XElement GetAccountsDataXElementRowWise()
        {
            XElement accounts = new XElement("Accounts");
            int count = 0;
            foreach (ImportAutoServiceReportsBodyData data in _bodyDataSource)
            {
                // The limit is Count - 1, so the final row is skipped. count advances only inside
                // this branch, so the numbering runs 1 to Count - 1 with no gaps.
                if (count < _bodyDataSource.Count - 1)
                {
                    count++;
                    // Each exported row is stamped with its 1-based row number; the same value is
                    // passed as the row index to GetAccountsDataXElement.
                    data.RNo = count;
                    // The three amounts are passed in the Amount, Disc and VAT positions as card,
                    // cheque and cash. BodyFillingValues relies on this order to map them back.
                    XElement accData = vdh.GetAccountsDataXElement(_menuItemId, _transId, count, _headerData.Party.Id, _headerData.CardAccount.Id, data.CardAmount, 0
                        , data.ChequeAmount, 0, data.CashAmount, 0, data.Executive.Id, _headerData.CashAccount.Id, _headerData.ChequeAccount.Id, 0, 0, 0
                        , 0, 0, 0, 0, 0, data.LineInfo, string.Empty, 0, data.InstrumentType, data.InstrumentNo, data.InstrumentDate, data.InstrumentDetails
                        , 0, 0, 0, 0, 0);
                    accounts.Add(accData);
                }
            }
            return accounts;
        }

        /// <summary>
        /// Adds one ledger entry for each positive amount in each row except the entry row. Every
        /// entry posts the header's party against the matching card, cash or cheque account on the
        /// header date. Amounts of zero or less produce no entry.
        /// </summary>
        public XElement GetLedgerDataXElementForPartyReceipts()
        {
            XElement ledger = new XElement("Ledger");
            int count = 0;
            // count numbers the ledger entries, while rowCount only counts rows so that the last
            // row can be skipped.
            int rowCount = 0;
            foreach (ImportAutoServiceReportsBodyData data in _bodyDataSource)
            {
                if (rowCount < _bodyDataSource.Count - 1)
                {
                    rowCount++;

                    #region Card

                    if (data.CardAmount > 0)
                    {
                        // The entry number runs across the whole ledger. Example: row 1 with card
                        // 100 and cash 50, then row 2 with cheque 20, gives entries 1, 2 and 3.
                        count++;
                        // The amount is passed twice, at the amount position and at the last
                        // position. Each entry creates its own VoucherDataHelper instead of
                        // reusing vdh.
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, _headerData.DateAsString
                        , _headerData.Branch.Id, _headerData.Party.Id, _headerData.CardAccount.Id, 0, data.CardAmount, data.LineInfo, 0, 0, data.CardAmount);
                    }

                    #endregion Card

                    #region Cash

                    if (data.CashAmount > 0)
                    {
                        count++;
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, _headerData.DateAsString
                        , _headerData.Branch.Id, _headerData.Party.Id, _headerData.CashAccount.Id, 0, data.CashAmount, data.LineInfo, 0, 0, data.CashAmount);
                    }

                    #endregion Cash

                    #region Cheque

                    if (data.ChequeAmount > 0)
                    {
                        count++;
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, _headerData.DateAsString
                        , _headerData.Branch.Id, _headerData.Party.Id, _headerData.ChequeAccount.Id, 0, data.ChequeAmount, data.LineInfo, 0, 0, data.ChequeAmount);
                    }

                    #endregion Cheque
                }
            }
            return ledger;
        }
        
        /// <summary>
        /// Builds the header for importing one row as a voucher of its own. The date, party,
        /// executive, cost centre, agent, transporter and reference fields come from the given row.
        /// Branch, accounts, voucher type and currency come from the screen header. DueDate is
        /// always today's date as yyyy-MM-dd. ExchangeRateType is read directly here, so it must be
        /// set before this is called.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(ImportAutoServiceReportsBodyData data)
        {
            XElement header = new XElement("Header");
            XElement hData = new XElement("HeaderData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("Date", data.DateAsString),
                        new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                        new XAttribute("BranchId", _headerData.Branch.Id),
                        new XAttribute("LocationId", 0),
                        new XAttribute("AccountId", data.Party.Id),
                        new XAttribute("ContraAccountId", _headerData.CashAccount.Id),
                        new XAttribute("VATAccountId", _headerData.CardAccount.Id),
                        new XAttribute("RoundoffAccountId", _headerData.ChequeAccount.Id),
                        new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                        new XAttribute("ExecutiveId", data.Executive.Id),
                        new XAttribute("DepartmentId", 0),
                        new XAttribute("DivisionId", 0),
                        new XAttribute("ProjectId", 0),
                        new XAttribute("ProfitCentreId", 0),
                        new XAttribute("CostCentreId", data.CostCentre.Id),
                        new XAttribute("WarehouseId", 0),
                        new XAttribute("AreaId", 0),
                        new XAttribute("BeatId", 0),
                        new XAttribute("RouteId", 0),
                        new XAttribute("TaxTypeId", 0),
                        new XAttribute("PriceListId", 0),
                        new XAttribute("AgentId", data.Agent.Id),
                        new XAttribute("TransporterId", data.Transporter.Id),
                        new XAttribute("OrderVNoId", 0),
                        new XAttribute("MRVNoId", 0),
                        new XAttribute("RefBillNo", data.RefBillNo),
                        new XAttribute("RefBillDate", data.RefBillDateAsString),
                        new XAttribute("LRNo", data.LRNo),
                        new XAttribute("LRDate", data.LRDate.ToString("yyyy-MM-dd")),
                        new XAttribute("Remarks", data.Remarks),
                        new XAttribute("CSTAccountId", 0),
                        new XAttribute("TaxClassId", 0),
                        new XAttribute("ServiceTaxAccountId", 0),
                        new XAttribute("BEDAccountId", 0),
                        new XAttribute("EdCessAccountId", 0),
                        new XAttribute("SHEdCessAccountId", 0),
                        new XAttribute("Broker",data.Broker),
                        new XAttribute("Waybill", data.Waybill),
                        new XAttribute("Vehicle", data.Vehicle),
                        new XAttribute("Driver", data.Driver),
                        new XAttribute("CurrencyId", _headerData.Currency.Id),
                        new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                        new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                        new XAttribute("BinId", 0),
                        new XAttribute("BRSStatus", string.Empty),
                        new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            header.Add(hData);
            return header;
        }

        /// <summary>
        /// Emits one AccountsData element for every row in filterlist, with no trailing row
        /// skipped. The caller decides which rows are included. The party comes from each row,
        /// while the card, cash and cheque accounts come from the header.
        /// </summary>
        public XElement GetAccountsDataXElementRowWiseForImport(List<ImportAutoServiceReportsBodyData> filterlist)
        {
            XElement accounts = new XElement("Accounts");
            int count = 0;
            foreach (ImportAutoServiceReportsBodyData data in filterlist)
            {
                count++;
                // Renumbers the given rows 1..n, overwriting any RNo they had, so the numbering
                // follows the filtered list rather than the grid.
                data.RNo = count;
                XElement accData = vdh.GetAccountsDataXElement(_menuItemId, _transId, count, data.Party.Id, _headerData.CardAccount.Id, data.CardAmount, 0
                    , data.ChequeAmount, 0, data.CashAmount, 0, data.Executive.Id, _headerData.CashAccount.Id, _headerData.ChequeAccount.Id, 0, 0, 0
                    , 0, 0, 0, 0, 0, data.LineInfo, string.Empty, 0, data.InstrumentType, data.InstrumentNo, data.InstrumentDate, data.InstrumentDetails
                    , 0, 0, 0, 0, 0);
                accounts.Add(accData);
            }
            return accounts;
        }

        /// <summary>
        /// Adds ledger entries for each positive card, cash or cheque amount in filterlist. It uses
        /// each row's party and date with the header's branch and accounts.
        /// </summary>
        public XElement GetLedgerDataXElementForPartyReceiptsForImport(List<ImportAutoServiceReportsBodyData> filterlist)
        {
            XElement ledger = new XElement("Ledger");
            int count = 0;
            foreach (ImportAutoServiceReportsBodyData data in filterlist)
            {
                // count advances once per row, before the amount checks. All entries from one row
                // therefore share one number. Example: a row with card 100 and cash 50 gives two
                // entries numbered 1.
                count++;
                #region Card

                // The posting date is the row's own date, the same one that
                // GetHeaderDataXElementForImport uses.
                if (data.CardAmount > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, data.DateAsString
                    , _headerData.Branch.Id, data.Party.Id, _headerData.CardAccount.Id, 0, data.CardAmount, data.LineInfo, 0, 0, data.CardAmount);
                }

                #endregion Card

                #region Cash

                if (data.CashAmount > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, data.DateAsString
                    , _headerData.Branch.Id, data.Party.Id, _headerData.CashAccount.Id, 0, data.CashAmount, data.LineInfo, 0, 0, data.CashAmount);
                }

                #endregion Cash

                #region Cheque

                if (data.ChequeAmount > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId, _transId, count, data.DateAsString
                    , _headerData.Branch.Id, data.Party.Id, _headerData.ChequeAccount.Id, 0, data.ChequeAmount, data.LineInfo, 0, 0, data.ChequeAmount);
                }

                #endregion Cheque
            }
            return ledger;
        }
        
        /// <summary>
        /// Entry point used when a saved voucher is opened again; it forwards to
        /// FillingValuesForServer unchanged.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks two levels below the root and acts only on children named Header or Accounts;
        /// anything else is ignored. The header is loaded only when requiredClear is true. Accounts
        /// are always loaded, and the footer totals are recomputed right after.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement dataXEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle in dataXEle.Elements())
                {
                    if (XEle.Name.ToString() == "Header")
                    {
                        if (requiredClear) HeaderFillingValues(XEle, editMode);
                    }
                    else if (XEle.Name.ToString() == "Accounts")
                    {
                        BodyFillingValues(XEle, requiredClear);
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Copies each HeaderData child into _headerData. If there are several children, the last
        /// one wins. With editMode the TransId and Date are taken from the XML so that a later save
        /// updates the same voucher. Without it the data is loaded as a new voucher with id 0 and
        /// today's date. Attributes read without a null check must be present, or .Value throws a
        /// NullReferenceException.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HXEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(HXEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(HXEle.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch, party and the three accounts are fetched by id and then passed to
                // ValidateWithGivenIdAndList along with the matching list loaded in the
                // constructor.
                CommonMstData data = lh.GetMasterDataFromDataBaseUsingMstId(HXEle.Attribute("BranchId").Value);
                _headerData.Branch = lh.ValidateWithGivenIdAndList(data, BranchList);

                data = lh.GetMasterDataFromDataBaseUsingMstId(HXEle.Attribute("AccountId").Value);
                _headerData.Party = lh.ValidateWithGivenIdAndList(data, PartyList);

                data = lh.GetMasterDataFromDataBaseUsingMstId(HXEle.Attribute("ContraAccountId").Value);
                _headerData.CashAccount = lh.ValidateWithGivenIdAndList(data, CashAccountList);

                data = lh.GetMasterDataFromDataBaseUsingMstId(HXEle.Attribute("VATAccountId").Value);
                _headerData.CardAccount = lh.ValidateWithGivenIdAndList(data, CardAccountList);

                data = lh.GetMasterDataFromDataBaseUsingMstId(HXEle.Attribute("RoundoffAccountId").Value);
                _headerData.ChequeAccount = lh.ValidateWithGivenIdAndList(data, ChequeAccountList);

                _headerData.Executive = lh.GetCommonMstData(HXEle.Attribute("ExecutiveId").Value);
                if (HXEle.Attribute("DivisionId") != null) _headerData.Division = lh.GetCommonMstData(HXEle.Attribute("DivisionId").Value);
                if (HXEle.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(HXEle.Attribute("CostCentreId").Value);
                _headerData.RefBillNo = HXEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(HXEle.Attribute("RefBillDate").Value);
                _headerData.LRNo = HXEle.Attribute("LRNo").Value;
                _headerData.LRDate = Convert.ToDateTime(HXEle.Attribute("LRDate").Value);
                // These attributes are optional. When one is missing, the header keeps its current
                // value rather than being cleared.
                if (HXEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = HXEle.Attribute("TransactedUser").Value;
                }
                if (HXEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = HXEle.Attribute("Broker").Value;
                }
                if (HXEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = HXEle.Attribute("Waybill").Value;
                }
                if (HXEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = HXEle.Attribute("Vehicle").Value;
                }
                if (HXEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = HXEle.Attribute("Driver").Value;
                }
                _headerData.Currency = lh.GetCommonMstData(HXEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(HXEle.Attribute("ExchangeRateTypeId").Value);
                // Convert.ToDecimal and Convert.ToDateTime parse using the current culture. Text
                // in another format throws FormatException.
                _headerData.ExchangeRate = Convert.ToDecimal(HXEle.Attribute("ExchangeRate").Value);
                _headerData.Remarks = HXEle.Attribute("Remarks").Value;
                _headerData.Agent = lh.GetCommonMstData(HXEle.Attribute("AgentId").Value);
                _headerData.Transporter = lh.GetCommonMstData(HXEle.Attribute("TransporterId").Value);
                _headerData.VoucherType = lh.GetCommonMstData(HXEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(HXEle.Attribute("ExecutiveId").Value);
                if (HXEle.Attribute("CostCentreId") != null) _headerData.CostCentre = lh.GetCommonMstData(HXEle.Attribute("CostCentreId").Value);
                if (HXEle.Attribute("DivisionId") != null) _headerData.Division = lh.GetCommonMstData(HXEle.Attribute("DivisionId").Value);
            }
        }

        /// <summary>
        /// Rebuilds the grid from AccountsData elements and ends with a new entry row. When
        /// clearingRequired is true, the grid is emptied first. Otherwise only the current last
        /// row, taken to be the entry row, is removed, and the loaded rows are appended after the
        /// existing ones. That branch throws if the grid is empty.
        /// </summary>
        private void BodyFillingValues(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach (XElement AXEle in accountsXEle.Elements())
            {
                if (AXEle.Name.ToString() == "AccountsData")
                {
                    ImportAutoServiceReportsBodyData data = new ImportAutoServiceReportsBodyData(this);
                    // Amount, VAT and Disc map back to card, cash and cheque, matching the
                    // positions used when the rows were exported.
                    data.CardAmount = Convert.ToDecimal(AXEle.Attribute("Amount").Value);
                    data.CashAmount = Convert.ToDecimal(AXEle.Attribute("VAT").Value);
                    data.ChequeAmount = Convert.ToDecimal(AXEle.Attribute("Disc").Value);
                    data.InstrumentType = AXEle.Attribute("InstrumentType").Value;
                    data.InstrumentNo = AXEle.Attribute("InstrumentNo").Value;
                    data.InstrumentDate = Convert.ToDateTime(AXEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = AXEle.Attribute("InstrumentDetails").Value;
                    data.Executive = lh.GetCommonMstData(AXEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = AXEle.Attribute("LineInfo").Value;

                    _bodyDataSource.Add(data);
                }
            }
            // Restores the trailing entry row that validation and export expect to skip.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }
    }
}
