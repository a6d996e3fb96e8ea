/*
 * Builds and reloads the XML for a party receipts voucher screen, and for importing receipt rows
 * together with new party master records. The constructor loads the combo-box source lists and
 * creates the header object, one body row and the single footer summary object that the footer
 * collection wraps. The ForCustomerReceipts methods serialize the header selections, every body
 * row but the last, the ledger postings and one pending record. The ForImport methods do the same
 * per row from a supplied list, and take only branch and currency settings from the header.
 * FillingValuesForServerForCustomerReceipts walks saved XML back into the header and body, then
 * recomputes the footer totals. GetImportingAccountsDataXElement assembles the master sections for
 * one imported row, and its first step sets the type id that the later steps use.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

using System.Windows;

using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

using BrivaVio;
using System.ComponentModel;
using PrivoLia.TransactionsModel;
using MessageType = BrivaVio.MessageType;

namespace PrivoLia
{
    /// <summary>
    /// Holds the screen state in public fields and passes itself to the header object and to each
    /// body row it creates.
    /// </summary>
    public class ImportPartyReceiptsViewModel
    {
        #region Fields
        /// <summary>
        /// Feed the screen's combo boxes. AssignDataToComboBoxItemsSourceList replaces most of
        /// them, so these initial empty lists remain only if that method throws before reaching
        /// them.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> InterAcList = new List<PartyMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> PayModesList = new List<CommonMstData>();
        public List<MstType> CustomerGroupList = new List<MstType>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<PartyMstData> FinancerAccountList = new List<PartyMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        /// <summary>
        /// pdcAccount starts as an empty PartyMstData object, not null.
        /// </summary>
        public PartyMstData pdcAccount = new PartyMstData();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ChargesAccountList = new List<CommonMstData>();
        /// <summary>
        /// Type id stamped on every imported master record by PrepareMstDataXElement. The
        /// constructor sets it to the Customers type.
        /// </summary>
        int _masterTypeId = 0;

        int _menuItemId;
        /// <summary>
        /// Written into every XML section built here. HeaderFillingValuesForCustomerReceipts
        /// overwrites it from saved XML in edit mode and sets it to 0 otherwise.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Incremented before each pending record is built and never reset here, so on a fresh
        /// instance the first pending record gets id 1 and each later call gets the next number.
        /// </summary>
        public long _pendingId;

        public ImportPartyReceiptsHeaderData _headerData;
        public TransactionsModel.DocumentAttachment _documentAttachmentsData;
        /// <summary>
        /// Grid rows. The code here always ends the collection with a row appended by
        /// AddNewRowToTheDataGridWithHeaderMstValues, and the customer-receipt serializers leave
        /// that last row out.
        /// </summary>
        public ObservableCollection<ImportPartyReceiptsBodyData> _bodyDataSource;
        public ImportPartyReceiptsSummaryData _footerData;
        /// <summary>
        /// Wraps the single _footerData object, so totals written by UpdateFooterData show through
        /// this collection without its item being replaced.
        /// </summary>
        public ObservableCollection<ImportPartyReceiptsSummaryData> _footerDataSource;

        /// <summary>
        /// These three lists have no initializer and stay null until
        /// AssignDataToComboBoxItemsSourceList reaches them.
        /// </summary>
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> CostCentresList;

        ListHelper lh;
        TrailVersionHelper tvH;
        /// <summary>
        /// Null until InstrumentTypeList runs at the end of the list loading.
        /// </summary>
        public List<string> InstrumentTypesList;
        DataConnHelper dch;
        VoucherDataHelper vdh;

        #endregion

        /// <summary>
        /// transId arrives as an int and is stored widened to long. The header must be created
        /// before the first body row, because that row takes the header's ExchangeRate when it is
        /// constructed.
        /// </summary>
        public ImportPartyReceiptsViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _masterTypeId = Convert.ToInt32(MstTypeId.Customers);
            _transId = transId;

            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            dch = new DataConnHelper();
            vdh = new VoucherDataHelper();

            _headerData = new ImportPartyReceiptsHeaderData(this);
            _documentAttachmentsData = new TransactionsModel.DocumentAttachment();
            // Starts the grid with one row. The customer-receipt serializers treat it as the last
            // row and skip it, so a fresh screen serializes no accounts.
            _bodyDataSource = new ObservableCollection<ImportPartyReceiptsBodyData>
            {
                new ImportPartyReceiptsBodyData(this, _headerData.ExchangeRate)
            };
            // The footer object is created once and then shared with the footer collection, so
            // both always refer to the same totals.
            _footerData = new ImportPartyReceiptsSummaryData();
            _footerDataSource = new ObservableCollection<ImportPartyReceiptsSummaryData>
            {
                _footerData
            };

            // Runs last. Any failure inside it is shown in a dialog and does not stop
            // construction.
            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// Each assignment is made in turn. If one throws, the catch shows the message and every
        /// later list keeps its earlier value. For example, a failure on the currency call leaves
        /// CurrencyList, ExchangeRateTypeList, DivisionList and the later lists as the empty lists
        /// from the field initializers, and leaves CostCentresList and InstrumentTypesList null.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Cashiers);
                // BranchList, ContraAccountList and ChargesAccountList are set to empty lists here
                // rather than loaded. Being public, they can be filled before any XML is read
                // back.
                BranchList = new List<PartyMstData>();
                // PartyList and FinancerAccountList come from identical calls with the same group
                // argument.
                PartyList = lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup);
                FinancerAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().PartiesGroup);
                ContraAccountList = new List<CommonMstData>();
                ChargesAccountList = new List<CommonMstData>();
                CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);
                DivisionList = lh.GetCommonMstDataList(MstTypeId.Divisions);
                CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
                ReasonList = lh.GetCommonMstDataList(MstTypeId.ReasonCategories);
                AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
                TransporterList = lh.GetCommonMstDataList(MstTypeId.Transports);
                VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.Vouchers);
                PayModesList = lh.GetCommonMstDataList(MstTypeId.PaymentThrough);
                // Last step inside the try, so InstrumentTypesList stays null if any earlier call
                // throws.
                InstrumentTypeList();
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox box = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                box.ShowDialog();
            }
        }

        /// <summary>
        /// Three fixed choices in this order. Nothing here checks a row's InstrumentType against
        /// them.
        /// </summary>
        private void InstrumentTypeList()
        {
            InstrumentTypesList = new List<string>();
            InstrumentTypesList.Add("Cash");
            InstrumentTypesList.Add("Cheque");
            InstrumentTypesList.Add("RTGS");
        }

        /// <summary>
        /// Serializes the screen header into one HeaderData element under Header. Every selection
        /// read here must be non-null, or building the element throws NullReferenceException:
        /// Branch, Party, VoucherType, Executive, Division, Reason, CostCentre, IBAccount,
        /// FinancerAccount, Agent, Transporter, Currency and ExchangeRateType. Some slots carry
        /// other values: ProjectId holds the Reason id, AreaId the IBAccount id and TaxTypeId the
        /// financer account id, and HeaderFillingValuesForCustomerReceipts reads them back from the
        /// same slots. DueDate is always today's date as yyyy-MM-dd, whatever the voucher Date is,
        /// and the unused slots are written as 0.
        /// </summary>
        public XElement GetHeaderDataXElementForCustomerReceipts()
        {
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Date", _headerData.DateAsString),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                               new XAttribute("LocationId", 0),
                                               new XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("VATAccountId", 0),
                                               new XAttribute("RoundoffAccountId", 0),
                                               new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                               new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", _headerData.Division.Id),
                                               new XAttribute("ProjectId", _headerData.Reason.Id),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", _headerData.CostCentre.Id),
                                               new XAttribute("WarehouseId", 0),
                                               new XAttribute("AreaId", _headerData.IBAccount.BaseData.Id),
                                               new XAttribute("BeatId", 0),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("TaxTypeId", _headerData.FinancerAccount.BaseData.Id),//Financer Account
                                               new XAttribute("PriceListId", 0),
                                               new XAttribute("AgentId", _headerData.Agent.Id),
                                               new XAttribute("TransporterId", _headerData.Transporter.Id),
                                               new XAttribute("OrderVNoId", 0),
                                               new XAttribute("MRVNoId", 0),
                                               new XAttribute("RefBillNo", _headerData.RefBillNo),
                                               new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                               new XAttribute("LRNo", _headerData.LRNo),
                                               new XAttribute("LRDate", _headerData.LRDateAsString),
                                               new XAttribute("Remarks", _headerData.Remarks),
                                               new XAttribute("CSTAccountId", 0),
                                               new XAttribute("TaxClassId", 0),
                                               new XAttribute("ServiceTaxAccountId", 0),
                                               new XAttribute("BEDAccountId", 0),
                                               new XAttribute("EdCessAccountId", 0),
                                               new XAttribute("SHEdCessAccountId", 0),
                                               new XAttribute("Broker", _headerData.Broker),
                                               new XAttribute("Waybill", _headerData.Waybill),
                                               new XAttribute("Vehicle", _headerData.Vehicle),
                                               new XAttribute("Driver", _headerData.Driver),
                                               new XAttribute("CurrencyId", _headerData.Currency.Id),
                                               new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                                               new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                               new XAttribute("BinId", 0),
                                               new XAttribute("BRSStatus", string.Empty),
                                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                               );
            header.Add(headerData);
            return header;


        }

        /// <summary>
        /// Emits one AccountsData element per body row except the last, numbering the rows from 1
        /// and writing each number back into the row's RNo. Trace with 4 rows: rows one to three
        /// get RNo 1, 2 and 3 and the fourth is skipped. With a single row nothing is emitted and
        /// the Accounts element is empty.
        /// </summary>
        public XElement GetAccountsDataXElementRowWiseForCustomerReceipts()
        {
            XElement accounts = new XElement("Accounts");
            int j = 0;
            foreach (ImportPartyReceiptsBodyData data in _bodyDataSource)
            {
                // j counts rows already emitted, so this test fails only on the final row, where j
                // equals Count - 1.
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;
                    // Changes the row itself, so the grid's row numbers follow the serialized
                    // order.
                    data.RNo = j;
                    // The header party goes in as the base account for every row, while the
                    // account, amount, executive, pay mode, branch, instrument and charges values
                    // come from the row. The arguments are positional, so their order must follow
                    // GetAccountsDataXElement's parameter list.
                    XElement accountData = vdh.GetAccountsDataXElement(_menuItemId, _transId, j,
                                                                       _headerData.Party.BaseData.Id,
                                                                       data.Account.Id,
                                                                       data.Amount,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       data.Executive.Id,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       0,
                                                                       data.PayMode.Id,
                                                                       data.Branch.BaseData.Id,
                                                                       0,
                                                                       0,
                                                                       data.LineInfo,
                                                                       string.Empty,
                                                                       0,
                                                                       data.InstrumentType,
                                                                       data.InstrumentNo,
                                                                       data.InstrumentDate,
                                                                       data.InstrumentDetails,
                                                                       0,
                                                                       0,
                                                                       data.AmountInCC,
                                                                       data.ChargesAccount.Id,
                                                                       data.Charges);
                    accounts.Add(accountData);
                }
            }
            return accounts;
        }

        /// <summary>
        /// For each row but the last, adds a posting numbered j with the header party and the row
        /// account in the two account positions, valued at Amount and AmountInCC. When the row's
        /// Charges is above 0, a second posting with the same j pairs the row account with the
        /// charges account. Example: rows (Amount 500, Charges 10), (Amount 200, Charges 0) and the
        /// last row give the postings 1: party, account1, 500; 1: account1, charges account, 10; 2:
        /// party, account2, 200.
        /// </summary>
        public XElement GetLedgerDataXElementForCustomerReceipts()
        {
            XElement ledger = new XElement("Ledger");
            int j = 0;
            foreach (ImportPartyReceiptsBodyData data in _bodyDataSource)
            {
                // Same last-row rule as the accounts serializer, so ledger row numbers line up
                // with the AccountsData RNo values.
                if (j < _bodyDataSource.Count - 1)
                {
                    j++;
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId,
                                                                    _transId,
                                                                    j,
                                                                    _headerData.DateAsString,
                                                                    _headerData.Branch.BaseData.Id,
                                                                    _headerData.Party.BaseData.Id,
                                                                    data.Account.Id,
                                                                    0,
                                                                    data.Amount,
                                                                    data.LineInfo, 0, 0, data.AmountInCC);
                    // A row with Charges of 0 or less produces no charges posting.
                    if (data.Charges > 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId,
                                                                    _transId,
                                                                    j,
                                                                    _headerData.DateAsString,
                                                                    _headerData.Branch.BaseData.Id,
                                                                    data.Account.Id,
                                                                    data.ChargesAccount.Id,
                                                                    0,
                                                                    data.Charges,
                                                                    data.LineInfo,0,0 ,data.ChargesInCC);
                    }
                }
            }
            return ledger;
        }

        /// <summary>
        /// Builds one PendingData element for the whole voucher, valued at the footer Amount.
        /// UpdateFooterData must therefore have run after the last body change for the value to
        /// match the rows. RNo is always 1, and the header branch and party identify the pending
        /// entry.
        /// </summary>
        public XElement GetPendingDataXElementForCustomerReceipts(PendingType pendingType)
        {
            XElement pending = new XElement("Pending");
            // Incremented before use, so the first record on a fresh instance gets PendingId 1 and
            // a second call gets 2.
            _pendingId++;
            XElement pendingData = new XElement("PendingData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", _footerData.Amount),
                                                new XAttribute("PendingToBranchId", 0)
                                                );

            pending.Add(pendingData);
            return pending;
        }

        /// <summary>
        /// Empties the grid and then restores a single last row, so the collection is never left
        /// empty for the serializers or for the RemoveAt in BodyFillingValuesForCustomerReceipts.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// A new row takes the header's exchange rate and executive at the moment it is created.
        /// Changing the header later does not update existing rows from here.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            ImportPartyReceiptsBodyData newData = new ImportPartyReceiptsBodyData(this,
                                                                        _headerData.ExchangeRate);
            newData.Executive = _headerData.Executive;
            _bodyDataSource.Add(newData);
        }

        /// <summary>
        /// Sums every row, the last one included, so values typed into that row already count
        /// toward the totals. An empty collection gives 0 for each sum.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Amount = _bodyDataSource.Sum(x => x.Amount);
            _footerData.AmountInCC = _bodyDataSource.Sum(x => x.AmountInCC);
            _footerData.Charges = _bodyDataSource.Sum(x => x.Charges);
        }

        /// <summary>
        /// Resets the free-text fields, sets the voucher date and RefBillDate to the current
        /// moment, and clears the voucher numbering to an empty series and 0. Header selections and
        /// body rows are left as they are.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;

            _headerData.Date = DateTime.Now;

            _headerData.RefBillDate = DateTime.Now;

            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Edit entry point. Calling it has the same effect as calling
        /// FillingValuesForServerForCustomerReceipts directly.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNoForCustomerReceipts(XElement editedDataXEle,
                                                                                    bool requiredClear, bool editMode)
        {
            FillingValuesForServerForCustomerReceipts(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Expects three levels: a root, its section children, and under those the Header and
        /// Accounts elements. The names of the first two levels are not checked. Sections are
        /// handled in document order, so a Header that comes before Accounts sets the exchange rate
        /// the new body rows then use. With requiredClear false, every Header is skipped and
        /// Accounts rows are added after the existing rows, in place of the last row.
        /// </summary>
        public void FillingValuesForServerForCustomerReceipts(XElement editedDataXEle,
                                                           bool requiredClear, bool editMode)
        {
            foreach (XElement masterXEle in editedDataXEle.Elements())
            {
                foreach (XElement XEle in masterXEle.Elements())
                {
                    if (XEle.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                        {
                            HeaderFillingValuesForCustomerReceipts(XEle, editMode);
                            // Cleared after each header load, whatever values were loaded.
                            _headerData.CalculateTDS = false;
                        }
                    }
                    else if (XEle.Name.ToString() == "Accounts")
                    {
                        // requiredClear also serves as the body clear flag: true replaces all
                        // rows, and false keeps them and drops only the last row.
                        BodyFillingValuesForCustomerReceipts(XEle, requiredClear);
                        // Totals are recomputed after each Accounts section because its rows have
                        // just changed.
                        UpdateFooterData();
                    }
                }
            }
        }

        /// <summary>
        /// Applies each child of the Header element in turn, so with several children the last
        /// one's values remain. Attributes read without a null test must be present, or a
        /// NullReferenceException is thrown: BranchId, AccountId, ExecutiveId, AreaId, RefBillNo,
        /// RefBillDate, LRNo, LRDate, CurrencyId, ExchangeRateTypeId, ExchangeRate and Remarks,
        /// plus TransId and Date in edit mode. Optional attributes that are absent leave the
        /// current header value unchanged.
        /// </summary>
        private void HeaderFillingValuesForCustomerReceipts(XElement headerXEle, bool editMode)
        {
            foreach (XElement XEle in headerXEle.Elements())
            {
                // Edit mode keeps the saved transaction id and date. Otherwise the data is loaded
                // as a new voucher with id 0, dated now.
                if (editMode)
                {
                    _transId = Convert.ToInt64(XEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(XEle.Attribute("Date").Value);
                }
                else{
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // Branch and party ids are matched within BranchList and PartyList rather than
                // fetched on their own.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(XEle.Attribute("BranchId").Value, BranchList);
                _headerData.Party = lh.GetPartyMstDataByGivenList(XEle.Attribute("AccountId").Value, PartyList);
                // TaxTypeId carries the financer account, matching the slot the header writers
                // use.
                if (XEle.Attribute("TaxTypeId") != null)
                {
                    _headerData.FinancerAccount = lh.GetPartyMstDataByGivenList(XEle.Attribute("TaxTypeId").Value, FinancerAccountList);
                }
                _headerData.Executive = lh.GetCommonMstData(XEle.Attribute("ExecutiveId").Value);

                if (XEle.Attribute("DivisionId") != null)
                    _headerData.Division = lh.GetCommonMstData(XEle.Attribute("DivisionId").Value);
                if (XEle.Attribute("ProjectId") != null)
                    _headerData.Reason = lh.GetCommonMstData(XEle.Attribute("ProjectId").Value);
                if (XEle.Attribute("CostCentreId") != null)
                    _headerData.CostCentre = lh.GetCommonMstData(XEle.Attribute("CostCentreId").Value);
                if (XEle.Attribute("AgentId") != null)
                    _headerData.Agent = lh.GetCommonMstData(XEle.Attribute("AgentId").Value);
                if (XEle.Attribute("TransporterId") != null)
                    _headerData.Transporter = lh.GetCommonMstData(XEle.Attribute("TransporterId").Value);
                if (XEle.Attribute("VoucherTypeId") != null)
                    _headerData.VoucherType = lh.GetCommonMstData(XEle.Attribute("VoucherTypeId").Value);

                // AreaId carries the inter-account selection and is matched within InterAcList.
                _headerData.IBAccount = lh.GetPartyMstDataByGivenList(XEle.Attribute("AreaId").Value, InterAcList);

                _headerData.RefBillNo = XEle.Attribute("RefBillNo").Value;

                // Convert.ToDateTime parses with the current culture, so the saved dates must be
                // in a form that culture reads.
                _headerData.RefBillDate = Convert.ToDateTime(XEle.Attribute("RefBillDate").Value);

                _headerData.LRNo = XEle.Attribute("LRNo").Value;

                _headerData.LRDate = Convert.ToDateTime(XEle.Attribute("LRDate").Value);


                if (XEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = XEle.Attribute("TransactedUser").Value;
                }

                if (XEle.Attribute("Broker") != null)
                {
                    _headerData.Broker = XEle.Attribute("Broker").Value;
                }
                if (XEle.Attribute("Waybill") != null)
                {
                    _headerData.Waybill = XEle.Attribute("Waybill").Value;
                }
                if (XEle.Attribute("Vehicle") != null)
                {
                    _headerData.Vehicle = XEle.Attribute("Vehicle").Value;
                }
                if (XEle.Attribute("Driver") != null)
                {
                    _headerData.Driver = XEle.Attribute("Driver").Value;
                }
                _headerData.Currency = lh.GetCommonMstData(XEle.Attribute("CurrencyId").Value);
                _headerData.ExchangeRateType = lh.GetCommonMstData(XEle.Attribute("ExchangeRateTypeId").Value);
                // Parsed with the current culture, like the dates. Body rows loaded after this
                // header use this rate for AmountInCC.
                _headerData.ExchangeRate = Convert.ToDecimal(XEle.Attribute("ExchangeRate").Value);
                _headerData.Remarks = XEle.Attribute("Remarks").Value;
            }
        }

        /// <summary>
        /// With clearingRequired true all rows are cleared. With false only the last row is
        /// removed, which needs at least one row: on an empty collection RemoveAt(-1) throws
        /// ArgumentOutOfRangeException. Each AccountsData child becomes a new row and other child
        /// names are ignored. A fresh last row is appended at the end, so the grid keeps the layout
        /// the serializers expect.
        /// </summary>
        private void BodyFillingValuesForCustomerReceipts(XElement accountsXEle, bool clearingRequired)
        {
            if (clearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            foreach (XElement XEle in accountsXEle.Elements())
            {
                if (XEle.Name.ToString() == "AccountsData")
                {
                    ImportPartyReceiptsBodyData data = new ImportPartyReceiptsBodyData(this, _headerData.ExchangeRate);
                    // WarehouseId carries the pay mode id back in and is matched within
                    // PayModesList. The account itself is fetched by master id rather than from a
                    // list.
                    if (XEle.Attribute("WarehouseId") != null)
                        data.PayMode = lh.GetCommonMstDataByGivenList(XEle.Attribute("WarehouseId").Value, PayModesList);
                    data.Account = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ContraAccountId").Value);
                    if (XEle.Attribute("AreaId") != null)
                        data.Branch = lh.GetPartyMstDataByGivenList(XEle.Attribute("AreaId").Value, BranchList);
                    data.Amount = Convert.ToDecimal(XEle.Attribute("Amount").Value);
                    // AmountInCC is recomputed from the header rate, not read from the XML: Amount
                    // 100 at ExchangeRate 3.5 gives 350.
                    data.AmountInCC = data.Amount * _headerData.ExchangeRate;
                    data.InstrumentType = XEle.Attribute("InstrumentType").Value;
                    data.InstrumentNo = XEle.Attribute("InstrumentNo").Value;
                    data.InstrumentDate = Convert.ToDateTime(XEle.Attribute("InstrumentDate").Value);
                    data.InstrumentDetails = XEle.Attribute("InstrumentDetails").Value;
                    if (XEle.Attribute("ChargesAccountId") != null)
                        data.ChargesAccount = lh.GetMasterDataFromDataBaseUsingMstId(XEle.Attribute("ChargesAccountId").Value);
                    // When Charges is absent, the row keeps whatever value its constructor set.
                    if(XEle.Attribute("Charges")!=null)
                    data.Charges = Convert.ToDecimal(XEle.Attribute("Charges").Value);
                    // ExecutiveId, LineInfo and the four instrument attributes read above have no
                    // null test, so they must be present on every AccountsData element.
                    data.Executive =  lh.GetCommonMstData(XEle.Attribute("ExecutiveId").Value);
                    data.LineInfo = XEle.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(data);
                }
            }

            // Restores the last row after loading.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Works like the customer-receipt header, but each per-voucher field comes from the given
        /// row. Those fields are its date, party, voucher type, executive, division, reason, cost
        /// centre, financer account, agent, transporter, references, remarks and transport details.
        /// Branch, currency, exchange rate type and rate still come from the screen header, and
        /// AreaId is always 0 here. Each of those row and header selections must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForImport(ImportPartyReceiptsBodyData data)
        {
            XElement header = new XElement("Header");
            XElement headerData = new XElement("HeaderData",
                                               new XAttribute("MenuItemId", _menuItemId),
                                               new XAttribute("TransId", _transId),
                                               new XAttribute("Date", data.DateAsString),
                                               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                               new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                               new XAttribute("LocationId", 0),
                                               new XAttribute("AccountId", data.Party.BaseData.Id),
                                               new XAttribute("ContraAccountId", 0),
                                               new XAttribute("VATAccountId", 0),
                                               new XAttribute("RoundoffAccountId", 0),
                                               new XAttribute("VoucherTypeId", data.VoucherType.Id),
                                               new XAttribute("ExecutiveId", data.Executive.Id),
                                               new XAttribute("DepartmentId", 0),
                                               new XAttribute("DivisionId", data.Division.Id),
                                               new XAttribute("ProjectId", data.Reason.Id),
                                               new XAttribute("ProfitCentreId", 0),
                                               new XAttribute("CostCentreId", data.CostCentre.Id),
                                               new XAttribute("WarehouseId", 0),
                                               new XAttribute("AreaId", 0),
                                               new XAttribute("BeatId", 0),
                                               new XAttribute("RouteId", 0),
                                               new XAttribute("TaxTypeId", data.FinancerAccount.BaseData.Id),//Financer Account
                                               new XAttribute("PriceListId", 0),
                                               new XAttribute("AgentId", data.Agent.Id),
                                               new XAttribute("TransporterId", data.Transporter.Id),
                                               new XAttribute("OrderVNoId", 0),
                                               new XAttribute("MRVNoId", 0),
                                               new XAttribute("RefBillNo", data.RefBillNo),
                                               new XAttribute("RefBillDate", data.RefBillDateAsString),
                                               new XAttribute("LRNo", data.LRNo),
                                               new XAttribute("LRDate", data.LRDateAsString),
                                               new XAttribute("Remarks", data.Remarks),
                                               new XAttribute("CSTAccountId", 0),
                                               new XAttribute("TaxClassId", 0),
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
                                               new XAttribute("BinId", 0),
                                               new XAttribute("BRSStatus", string.Empty),
                                               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                               );
            header.Add(headerData);
            return header;


        }

        /// <summary>
        /// Serializes every row of filterlist with none skipped, numbering them 1 to n and writing
        /// each number back into the row's RNo. Unlike the customer-receipt version, each row
        /// supplies its own party, and the branch slot is 0. An empty list yields an empty Accounts
        /// element.
        /// </summary>
        public XElement GetAccountsDataXElementRowWiseForImport(List<ImportPartyReceiptsBodyData> filterlist)
        {
            XElement accounts = new XElement("Accounts");
            int j = 0;
            foreach (ImportPartyReceiptsBodyData data in filterlist)
            {
                j++;
                data.RNo = j;
                XElement accountData = vdh.GetAccountsDataXElement(_menuItemId, _transId, j,
                                                                   data.Party.BaseData.Id,
                                                                   data.Account.Id,
                                                                   data.Amount,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   data.Executive.Id,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   data.PayMode.Id,
                                                                   0,
                                                                   0,
                                                                   0,
                                                                   data.LineInfo,
                                                                   string.Empty,
                                                                   0,
                                                                   data.InstrumentType,
                                                                   data.InstrumentNo,
                                                                   data.InstrumentDate,
                                                                   data.InstrumentDetails,
                                                                   0,
                                                                   0,
                                                                   data.AmountInCC,
                                                                   data.ChargesAccount.Id,
                                                                   data.Charges);
                accounts.Add(accountData);
            }
            return accounts;
        }

        /// <summary>
        /// Makes the same postings as the customer-receipt ledger, one amount posting per row plus
        /// a charges posting when Charges is above 0. It covers every row of filterlist and uses
        /// each row's own date and party, while the branch still comes from the screen header.
        /// </summary>
        public XElement GetLedgerDataXElementForPartyReceiptsForImport(List<ImportPartyReceiptsBodyData> filterlist)
        {
            XElement ledger = new XElement("Ledger");
            int j = 0;
            foreach (ImportPartyReceiptsBodyData data in filterlist)
            {
                j++;
                new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId,
                                                                _transId,
                                                                j,
                                                                data.DateAsString,
                                                                _headerData.Branch.BaseData.Id,
                                                                data.Party.BaseData.Id,
                                                                data.Account.Id,
                                                                0,
                                                                data.Amount,
                                                                data.LineInfo, 0, 0, data.AmountInCC);
                if (data.Charges > 0)
                {
                    new VoucherDataHelper().AddLedgerDataXElement(ledger, _menuItemId,
                                                                _transId,
                                                                j,
                                                                data.DateAsString,
                                                                _headerData.Branch.BaseData.Id,
                                                                data.Account.Id,
                                                                data.ChargesAccount.Id,
                                                                0,
                                                                data.Charges,
                                                                data.LineInfo,0,0 ,data.ChargesInCC);
                }
            }
            return ledger;
        }

        /// <summary>
        /// filterList must not be empty, because its first row supplies the party. An empty list
        /// throws ArgumentOutOfRangeException at filterList[0]. PendingValue sums Amount over all
        /// rows whatever their party, so rows of 120 and 80 give 200, and only the first row's
        /// party is recorded.
        /// </summary>
        public XElement GetPendingDataXElementForImport(PendingType pendingType,List<ImportPartyReceiptsBodyData>filterList)
        {
            XElement pending = new XElement("Pending");
            // Shares the counter with the customer-receipt pending method, so ids keep rising
            // across both.
            _pendingId++;
            XElement pendingData = new XElement("PendingData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("PendingId", _pendingId),
                                                new XAttribute("RNo", 1),
                                                new XAttribute("PendingTypeId", Convert.ToInt32(pendingType)),
                                                new XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                new XAttribute("PendingBaseId", filterList[0].Party.BaseData.Id),
                                                new XAttribute("PendingItemId", 0),
                                                new XAttribute("PendingValue", filterList.Sum(x => x.Amount)),
                                                new XAttribute("PendingToBranchId",0)
                                                );

            pending.Add(pendingData);
            return pending;
        }

        /// <summary>
        /// PrepareMstDataXElement must run first, because it sets data.TypeId, which every later
        /// section passes on. The seven sections are always added in this order. A section whose
        /// data counts as blank is added as an empty element, not left out.
        /// </summary>
        public XElement GetImportingAccountsDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement importData = new XElement("Import");
            XElement mstData = PrepareMstDataXElement(data);
            importData.Add(mstData);
            XElement voucherSeries = PrepareVoucherSeriesTextDataXElement(data);
            importData.Add(voucherSeries);
            XElement webLoginData = PrepareWebLoginInfoDataXElement(data);
            importData.Add(webLoginData);
            XElement preferncesData = PreparePreferencesDataXElement(data);
            importData.Add(preferncesData);
            XElement addressData = PrepareAddressDataXElement(data);
            importData.Add(addressData);
            XElement deliveryAddressData = PrepareDeliveryAddressDataXElement(data);
            importData.Add(deliveryAddressData);
            XElement regsitrationData = PrepareRegistrationInfoDataXElement(data);
            importData.Add(regsitrationData);

            return importData;
        }

        /// <summary>
        /// Changes the row: it sets TypeId from _masterTypeId, then RoleId and ParentId. A type id
        /// below 1100 gets the SundryDebtors role, and any other id becomes its own role id.
        /// ParentId is the header's customer group, which must be set. Name, Code and Description
        /// are trimmed and must be non-null. CreatedDate and CreatedTime come from the current
        /// clock, formatted as yyyy-MM-dd and HH:mm:ss.
        /// </summary>
        private XElement PrepareMstDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstData = new XElement("Mst");
            string date = DateTime.Now.ToString("yyyy-MM-dd");
            string time = string.Format("{0:HH:mm:ss}", DateTime.Now);

            data.TypeId = _masterTypeId;
            if (data.TypeId < 1100)
            {
                data.RoleId = Convert.ToInt32(MstRoleId.SundryDebtors);
            }
            else
            {
                data.RoleId = data.TypeId;
            }
             
            data.ParentId = _headerData.CustomerGroup.Id;

            XElement mstDataEle = new XElement("MstData",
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
                                               new XAttribute("CreatedDate", date),
                                               new XAttribute("CreatedTime", time)
                                               );

            mstData.Add(mstDataEle);

            return mstData;
        }

        /// <summary>
        /// Adds the series text entry only when the text is non-blank after trimming.
        /// VoucherSeriesText must not be null, since Trim is called on it. The type id is passed
        /// twice, the second time widened to long.
        /// </summary>
        private XElement PrepareVoucherSeriesTextDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstVoucherSeriesText = new XElement("MstVoucherSeriesText");
            if (!string.IsNullOrEmpty(data.VoucherSeriesText.Trim()))
            {
                XElement voucherText = vdh.GetMstVoucherSeriesTextTableXElement(data.TypeId, (long)data.TypeId,
                                                                                data.MstId, data.VoucherSeriesText);
                mstVoucherSeriesText.Add(voucherText);
            }
            return mstVoucherSeriesText;
        }

        /// <summary>
        /// Both the login name and the password must be non-null and non-empty. They are not
        /// trimmed, unlike the other checks, so a single space counts as entered.
        /// </summary>
        private XElement PrepareWebLoginInfoDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstWebLoginInfo = new XElement("MstWebLoginInfo");
            if (!string.IsNullOrEmpty(data.MstLoginName) && !string.IsNullOrEmpty(data.MstLoginPassword))
            {
                XElement weLoginData = vdh.GetMstWebLoginInfoTableXElement(data.TypeId, (long)data.TypeId,
                                                                                data.MstId, data.MstLoginName,data.MstLoginPassword);
                mstWebLoginInfo.Add(weLoginData);
            }
            return mstWebLoginInfo;
        }

        /// <summary>
        /// True when any of credit limit, due days or lead days is positive. Zero and negative
        /// values count as not entered, so credit 0, due 0 and lead 7 gives true.
        /// </summary>
        public bool EnteredPreferencesDataIsValid(ImportPartyReceiptsBodyData data)
        {
            if (data.MstCreditLimit > 0 || data.MstDueDays > 0 || data. MstLeadDays > 0)
            {
               return true;
            }
            return false;
        }

        /// <summary>
        /// Of the positional arguments, only credit limit, due days and lead days carry row values.
        /// The rest are 0.
        /// </summary>
        private XElement PreparePreferencesDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstPreferences = new XElement("MstPreferences");

            if (EnteredPreferencesDataIsValid(data))
            {
                XElement preferansesData = vdh.GetMstPreferencesTableXElement(data.TypeId, (long)data.TypeId,
                                                                          data.MstId, 0, 0, 0,
                                                                          0, data.MstCreditLimit, data.MstDueDays,
                                                                          0, 0, 0, 0, 0, 0, 0, 0, 0, data.MstLeadDays,0);
                mstPreferences.Add(preferansesData);
            }
            return mstPreferences;
        }

        /// <summary>
        /// True when at least one of the thirteen trimmed fields inside the negation is non-empty,
        /// or when the country is non-empty. For example, everything blank except MstCity gives
        /// true, and everything blank including the country gives false. The &amp;&amp; chain stops
        /// at the first non-blank field, and the country is read only when all the others are
        /// blank. A null field throws only if Trim reaches it.
        /// </summary>
        public bool EnteredAddressDataIsValid(ImportPartyReceiptsBodyData data)
        {
            if (!(string.IsNullOrEmpty(data.MstAddress1.Trim()) && string.IsNullOrEmpty(data.MstAddress2.Trim()) &&
                 string.IsNullOrEmpty(data.MstCity.Trim()) && string.IsNullOrEmpty(data.MstPin.Trim()) &&
                 string.IsNullOrEmpty(data.MstMobileNo.Trim()) && string.IsNullOrEmpty(data.MstAltMobileNo.Trim()) && 
                 string.IsNullOrEmpty(data.MstOfficeNo.Trim()) && string.IsNullOrEmpty(data.MstResidenceNo.Trim()) &&
                 string.IsNullOrEmpty(data.MstContactPerson.Trim()) && string.IsNullOrEmpty(data.MstEmail.Trim()) &&
                 string.IsNullOrEmpty(data.MstAltEmail.Trim()) && string.IsNullOrEmpty(data.MstAddress3.Trim()) &&
                 string.IsNullOrEmpty(data.MstState.Trim())) || !string.IsNullOrEmpty(data.MstCountry.Trim()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The address section gets one row entry when EnteredAddressDataIsValid holds. The address
        /// fields are passed positionally, in an order that differs from the order of the check
        /// above.
        /// </summary>
        private XElement PrepareAddressDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstAddress = new XElement("MstAddress");
            if (EnteredAddressDataIsValid(data))
            {
                XElement addressData = vdh.GetMstAddressTableXElement(data.TypeId, (long)data.TypeId, data.MstId,
                                                                   data.MstAddress1, data.MstAddress2, data.MstCity,
                                                                   data.MstPin, data.MstMobileNo, data.MstOfficeNo,
                                                                   data.MstResidenceNo, data.MstContactPerson,
                                                                   data.MstEmail, data.MstAddress3, data.MstState,
                                                                   data.MstCountry, data.MstAltMobileNo, data.MstAltEmail);
                mstAddress.Add(addressData);
            }
            return mstAddress;
        }

        /// <summary>
        /// Uses the same rule as the main address check, applied to the delivery (Sec) fields, with
        /// MstSecCountry alone enough to make it true.
        /// </summary>
        public bool EnteredDeliveryAddressDataIsValid(ImportPartyReceiptsBodyData data)
        {
            if (!(string.IsNullOrEmpty(data.MstSecAddress1.Trim()) && string.IsNullOrEmpty(data.MstSecAddress2.Trim()) &&
                 string.IsNullOrEmpty(data.MstSecCity.Trim()) && string.IsNullOrEmpty(data.MstSecPin.Trim()) &&
                 string.IsNullOrEmpty(data.MstSecMobileNo.Trim()) && string.IsNullOrEmpty(data.MstSecAltMobileNo.Trim()) && 
                 string.IsNullOrEmpty(data.MstSecOfficeNo.Trim()) && string.IsNullOrEmpty(data.MstSecResidenceNo.Trim()) &&
                 string.IsNullOrEmpty(data.MstSecContactPerson.Trim()) && string.IsNullOrEmpty(data.MstSecEmail.Trim()) &&
                 string.IsNullOrEmpty(data.MstSecAltEmail.Trim()) && string.IsNullOrEmpty(data.MstSecAddress3.Trim()) &&
                 string.IsNullOrEmpty(data.MstSecState.Trim())) || !string.IsNullOrEmpty(data.MstSecCountry.Trim()))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The element is named MstDeliveryAddress even though the local variable reuses the name
        /// mstAddress.
        /// </summary>
        private XElement PrepareDeliveryAddressDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstAddress = new XElement("MstDeliveryAddress");
            if (EnteredDeliveryAddressDataIsValid(data))
            {
                XElement deliveryAddressData = vdh.GetMstDeliveryAddressTableXElement(data.TypeId, (long)data.TypeId, data.MstId,
                                                                   data.MstSecAddress1, data.MstSecAddress2, data.MstSecCity,
                                                                   data.MstSecPin, data.MstSecMobileNo, data.MstSecOfficeNo,
                                                                   data.MstSecResidenceNo, data.MstSecContactPerson,
                                                                   data.MstSecEmail, data.MstSecAddress3, data.MstSecState,
                                                                   data.MstSecCountry, data.MstSecAltMobileNo, data.MstSecAltEmail);
                mstAddress.Add(deliveryAddressData);
            }
            return mstAddress;
        }

        /// <summary>
        /// Uses the same rule over Variable1 to Variable5 and MstCeNo, with a non-blank
        /// MstCeDivision alone enough to make it true. Each of these fields that Trim reaches must
        /// be non-null.
        /// </summary>
        public bool EnteredRegistrationInfoDataIsValid(ImportPartyReceiptsBodyData data)
        {
            if (!(string.IsNullOrEmpty(data.Variable1.Trim()) && string.IsNullOrEmpty(data.Variable2.Trim()) &&
                 string.IsNullOrEmpty(data.Variable3.Trim()) && string.IsNullOrEmpty(data.Variable4.Trim()) &&
                 string.IsNullOrEmpty(data.Variable5.Trim()) && string.IsNullOrEmpty(data.MstCeNo.Trim())) || !string.IsNullOrEmpty(data.MstCeDivision.Trim()))
            {
                return true;
            }
            return false;
        }

        private XElement PrepareRegistrationInfoDataXElement(ImportPartyReceiptsBodyData data)
        {
            XElement mstRegistrationInfo = new XElement("MstRegistrationInfo");
            if (EnteredRegistrationInfoDataIsValid(data))
            {
                XElement registrationInfoData = vdh.GetMstRegistrationInfoTableXElement(data.TypeId, (long)data.TypeId, data.MstId,
                                                                                        data.Variable1, data.Variable2,
                                                                                        data.Variable3, data.Variable4, 
                                                                                        data.Variable5, data.MstCeNo, data.MstCeDivision);
                mstRegistrationInfo.Add(registrationInfoData);
            }
            return mstRegistrationInfo;
        }

        /// <summary>
        /// Refreshes PartyBalance only for a selected party with a positive id. Otherwise the
        /// previous balance stays. Party.BaseData must be non-null whenever Party is.
        /// </summary>
        public void SetPartyBalance()
        {
            if (_headerData.Party!=null && _headerData.Party.BaseData.Id>0)
            {
                _headerData.PartyBalance = new MasterPropertiesHelper().GetAccountBalanceData(_headerData.Party.BaseData.Id);
            }           
        }
    }
}
