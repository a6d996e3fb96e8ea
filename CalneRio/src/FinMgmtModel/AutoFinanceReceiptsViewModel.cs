/*
 * Holds the state behind an auto-finance receipts screen and converts it to and from XML. The
 * constructor gives each grid collection one blank row and loads the branch, account, finance-type
 * and executive lists. The loaders rebuild the header and one of two row collections from a
 * transaction's XML, then recompute the shared footer totals. Installment-wise rows live in
 * _bodyDataSource and agreement-number rows in _financeReceiptsOnAgNoBodyDataSource, and each has
 * its own validator, body writer and footer summer. The Get...XElement methods read the same
 * header, rows and _transId back out as Header, FinanceReceiptsHeader, FinanceReceiptsBody and
 * Ledger elements.
 */
namespace CalneRio.FinMgmtModel
{
    using TalleTor;
    using TalleTor.Constants;
    using TalleTor.Helpers;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// Passes itself to every header, row and footer object it creates, so they all receive the
    /// same instance.
    /// </summary>
    public class AutoFinanceReceiptsViewModel
    {
        /// <summary>
        /// Written as the MenuItemId attribute of every header, body and ledger element built here.
        /// </summary>
        public int _menuItemId = 0;
        /// <summary>
        /// Stays 0 until an edit-mode load copies TransId from the loaded header. A non-edit load
        /// sets it back to 0. Every element written by this class carries it as TransId.
        /// </summary>
        public long _transId = 0;

        public AutoFinanceAgrementData _headerData;
        /// <summary>
        /// Installment-wise rows. The constructor, ClearBodyValues and InstallmentsFillingValues
        /// each leave a blank row at the end, and BodyValidation relies on that by skipping the
        /// last row.
        /// </summary>
        public ObservableCollection<AutoFinanceReceiptsBodyData> _bodyDataSource;
        /// <summary>
        /// _footerData is the single item placed in _footerDataSource, so totals the Update methods
        /// write to _footerData are what that collection holds.
        /// </summary>
        public FinanceReceiptsSummaryData _footerData;
        public ObservableCollection<FinanceReceiptsSummaryData> _footerDataSource;
        /// <summary>
        /// Rows for receipts by agreement number. This collection starts with one blank row, and
        /// FROnAgNoInstallmentsFillingValues appends to it rather than replacing its contents.
        /// </summary>
        public ObservableCollection<AutoFinanceReceiptsOnAgNoBodyData> _financeReceiptsOnAgNoBodyDataSource;
        public List<AutoFinanceReceiptsBodyData> _remainingBodyDataSourse;
        
        public List<PartyMstData> BranchList;
        /// <summary>
        /// After FillMasterDataByLoginSession, this list, PaymentAccountList and HirerAccountList
        /// are one list object, so adding to any of them changes all three.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<PartyMstData> PaymentAccountList = new List<PartyMstData>();
        /// <summary>
        /// Filled from the cash, bank and OD account groups, separately from the three account
        /// lists above.
        /// </summary>
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> HirerAccountList = new List<PartyMstData>();
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> HirerNameList;

        /// <summary>
        /// Performs every master-data lookup in this class, both while filling the lists and while
        /// resolving ids during loads.
        /// </summary>
        private ListHelper lh;
        
        private DataConnHelper dch;

        /// <summary>
        /// Agreement numbers met by the agreement-number loader. Each number is added only once.
        /// </summary>
        public List<string> AgreementNosList;

        public AutoFinanceReceiptsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            // lh must exist before FillMasterDataByLoginSession runs, because that method makes
            // all of its lookups through it.
            lh = new ListHelper();
            dch = new DataConnHelper();
            _headerData = new AutoFinanceAgrementData(this);
            _bodyDataSource = new ObservableCollection<AutoFinanceReceiptsBodyData>();
            _financeReceiptsOnAgNoBodyDataSource = new ObservableCollection<AutoFinanceReceiptsOnAgNoBodyData>();
            // Each grid begins with exactly one blank row, which is the same state ClearBodyValues
            // restores for the installment grid.
            _financeReceiptsOnAgNoBodyDataSource.Add(new AutoFinanceReceiptsOnAgNoBodyData(this));
            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
            _footerData = new FinanceReceiptsSummaryData(this);
            _footerDataSource = new ObservableCollection<FinanceReceiptsSummaryData>();
            // Adding the same _footerData instance means later total updates reach the collection
            // without replacing its item.
            _footerDataSource.Add(_footerData);
            _remainingBodyDataSourse = new List<AutoFinanceReceiptsBodyData>();
            AgreementNosList = new List<string>();
            FillMasterDataByLoginSession();
        }

        /// <summary>
        /// Branches come from a single type id. The account lists are built by appending the result
        /// for each type id in a group, in the group's order, with no de-duplication.
        /// </summary>
        private void FillMasterDataByLoginSession()
        {
            BranchList = lh.GetTop50PartyMstDataList((int)LandevelEnums.MstTypeId.Branch);
            foreach (int i in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> lpmd = lh.GetTop50PartyMstDataList(i);
                InterestAccountList.AddRange(lpmd);
            }
            // Assigns the same reference, not a copy, so PaymentAccountList and HirerAccountList
            // share InterestAccountList's entries.
            PaymentAccountList = InterestAccountList;
            HirerAccountList = InterestAccountList;
            foreach (int i in new MstTypeGroup().CashBankODAccountsGroup)
            {
                List<PartyMstData> cashBankOdAccs = lh.GetTop50PartyMstDataList(i);
                CashAccountList.AddRange(cashBankOdAccs);
            }
            // Finance types and executives are filtered from the session's cached master list
            // instead of a lookup call. Entries with GroupId 1 or Inactive 1 are excluded.
            FinanceTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.FinanceType)) && x.GroupId != 1).Where(x => x.Inactive != 1).ToList();
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(LandevelEnums.MstTypeId.Executive)) && x.GroupId != 1).Where(x => x.Inactive != 1).ToList();
        }

        /// <summary>
        /// Copies seven attributes into an InstallmentsData and keeps InstallmentDate as the raw
        /// string. A missing attribute makes Attribute return null, so .Value throws. Numbers are
        /// parsed in the current culture's format.
        /// </summary>
        public InstallmentsData GetInstallmentsData(XElement xele)
        {
            InstallmentsData id = new InstallmentsData();
            id.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
            id.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            id.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            id.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            id.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            id.BalanceAmount = Convert.ToDecimal(xele.Attribute("BalanceAmount").Value);
            id.PaidAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value);

            return id;
        }

        /// <summary>
        /// Builds the general voucher header. Only Date, Branch, the two accounts, Executive and
        /// Remarks come from _headerData. DueDate and LRDate are today's date as yyyy-MM-dd,
        /// BRSClearDate is the session default date, and every other attribute is a constant 0 or
        /// empty string. InterestAccount is written as AccountId and PaymentAccount as
        /// ContraAccountId. Their Id values are read directly, so Branch, both accounts and
        /// Executive must already be set.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement hE = new XElement("Header");
            XElement dE = new XElement("HeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.InterestAccount.BaseData.Id),
                new XAttribute("ContraAccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", 0),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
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
                new XAttribute("RefBillDate", string.Empty),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", 0),
                new XAttribute("Waybill", 0),
                new XAttribute("Vehicle", 0),
                new XAttribute("Driver", 0),
                new XAttribute("CurrencyId", 0),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 0),
                new XAttribute("BinId", 0),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            // The data element is wrapped in a Header parent, so callers receive a single root
            // element.
            hE.Add(dE);
            return hE;
        }

        /// <summary>
        /// Finance-specific header for installment-wise receipts. Date comes from the session
        /// default date rather than the header date, BranchId is 0 and Remarks is empty. Penality
        /// and Multiple are copied from the header as they stand.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            XElement hE = new XElement("FinanceReceiptsHeader");
            XElement dE = new XElement("FinanceReceiptsHeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("Date", LoginUserSession._defaultDate),
                new XAttribute("BranchId", 0),
                new XAttribute("ExecutiveId", _headerData.AP),
                new XAttribute("InterestAccountId", _headerData.InterestAccount.BaseData.Id),
                new XAttribute("PaymentAccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstallmentDate", _headerData.InstallmentDateAsyyyyMMdd),
                new XAttribute("Remarks", string.Empty),
                new XAttribute("Penality", _headerData.Penality),
                new XAttribute("Multiple", _headerData.Multiple)
                );

            hE.Add(dE);
            return hE;
        }
        /// <summary>
        /// Identical to the previous element except that ExecutiveId comes from APOnAgNo instead of
        /// AP. FROnAgNoHeaderFillingValues loads APOnAgNo from the AP attribute.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElementForFRonAgNo()
        {
            XElement hE = new XElement("FinanceReceiptsHeader");
            XElement dE = new XElement("FinanceReceiptsHeaderData", new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId),
                new XAttribute("Date", LoginUserSession._defaultDate),
                new XAttribute("BranchId", 0),
                new XAttribute("ExecutiveId", _headerData.APOnAgNo),
                new XAttribute("InterestAccountId", _headerData.InterestAccount.BaseData.Id),
                new XAttribute("PaymentAccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("InstallmentDate", _headerData.InstallmentDateAsyyyyMMdd),
                new XAttribute("Remarks", string.Empty),
                new XAttribute("Penality", _headerData.Penality),
                new XAttribute("Multiple", _headerData.Multiple)
                );

            hE.Add(dE);
            return hE;
        }

        /// <summary>
        /// Writes every row of _bodyDataSource with no AmountPaid filter, using each row's own
        /// finance type, hirer, installment date and amounts. RNo counts from 1 in grid order, and
        /// AgreementNo is always empty. FinanceType, HirerName and PaymentAccount are dereferenced
        /// for their Id on every row.
        /// </summary>
        public XElement GetFinanceReceiptsMultipleBodyDataXElement()
        {
            XElement btE = new XElement("FinanceReceiptsBody");
            int i = 0;
            foreach (AutoFinanceReceiptsBodyData fbd in _bodyDataSource)
            {
                i++;
                XElement bdE = new XElement("FinanceReceiptsBodyData",
                            new XAttribute("MenuItemId", _menuItemId),
                            new XAttribute("TransId", _transId),
                            new XAttribute("RNo", i),
                            new XAttribute("AgreementNo", string.Empty),
                            new XAttribute("FinanceTypeId", fbd.FinanceType.Id),
                            new XAttribute("HirerNameId", fbd.HirerName.Id),
                            new XAttribute("InstallmentNo", fbd.InstallmentNo),
                            new XAttribute("InstallmentDate", fbd.InstallmentDate),
                            new XAttribute("InstallmentAmount", fbd.InstallmentAmount),
                            new XAttribute("PrincipalAmount", fbd.PrincipalAmount),
                            new XAttribute("InterestAmount", fbd.InterestAmount),
                            new XAttribute("AmountPaid", fbd.AmountPaid),
                            new XAttribute("PaymentAccountId", fbd.PaymentAccount.BaseData.Id),
                            new XAttribute("PrincipalPaid", fbd.PrincipalPaid),
                            new XAttribute("InterestPaid", fbd.InterestPaid),
                            new XAttribute("InstrumentNo", fbd.InstrumentNo),
                            new XAttribute("InstrumentDate", fbd.InstrumentDateAsyyyyMMdd),
                            new XAttribute("InstrumentDetails", fbd.InstrumentDetails),
                            new XAttribute("AgreementTransId", fbd.AgreementTransId),
                            new XAttribute("PenaltiesAndCharges", fbd.PenaltiesAndCharges),
                            new XAttribute("LineInfo", fbd.LineInfo)
                            );
                btE.Add(bdE);
            }
            return btE;
        }

        /// <summary>
        /// Writes only rows with AmountPaid above zero, but numbers every row first. The output can
        /// therefore have gaps: with three rows where the second pays 0, the elements carry RNo 1
        /// and 3. FinanceTypeId, HirerNameId and the installment figures are written as 0 or empty,
        /// and the InstallmentAmount attribute carries PenaltiesAndChargesPaid.
        /// </summary>
        public XElement GetFinanceReceiptsBodyDataXElement()
        {
            XElement btE = new XElement("FinanceReceiptsBody");
            int i = 0;
            foreach (AutoFinanceReceiptsBodyData fbd in _bodyDataSource)
            {
                i++;
                // The row keeps its number even when it is left out of the output, so RNo on the
                // rows always matches grid position.
                fbd.RNo = i;
                if (fbd.AmountPaid > 0)
                {
                    XElement bdE = new XElement("FinanceReceiptsBodyData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", i),
                                new XAttribute("AgreementNo", string.Empty),
                                new XAttribute("FinanceTypeId", 0),
                                new XAttribute("HirerNameId", 0),
                                new XAttribute("InstallmentNo", fbd.InstallmentNo),
                                new XAttribute("InstallmentDate", string.Empty),
                                new XAttribute("InstallmentAmount", fbd.PenaltiesAndChargesPaid),
                                new XAttribute("PrincipalAmount", 0),
                                new XAttribute("InterestAmount", 0),
                                new XAttribute("AmountPaid", fbd.AmountPaid),
                                new XAttribute("PaymentAccountId", fbd.PaymentAccount.BaseData.Id),
                                new XAttribute("PrincipalPaid", fbd.PrincipalPaid),
                                new XAttribute("InterestPaid", fbd.InterestPaid),
                                new XAttribute("InstrumentNo", fbd.InstrumentNo),
                                new XAttribute("InstrumentDate", fbd.InstrumentDateAsyyyyMMdd),
                                new XAttribute("InstrumentDetails", fbd.InstrumentDetails),
                                new XAttribute("AgreementTransId", fbd.AgreementTransId),
                                new XAttribute("PenaltiesAndCharges", fbd.PenaltiesAndCharges),
                                new XAttribute("LineInfo", fbd.LineInfo)
                                );
                    btE.Add(bdE);
                }
            }
            return btE;
        }

        /// <summary>
        /// Same filtering and numbering as GetFinanceReceiptsBodyDataXElement, applied to the
        /// agreement-number rows. Each row's own AgreementNo is written instead of an empty string.
        /// </summary>
        public XElement GetFinanceReceiptsOnAgNoBodyDataXElement()
        {
            XElement btE = new XElement("FinanceReceiptsBody");
            int i = 0;
            foreach (AutoFinanceReceiptsOnAgNoBodyData fbd in _financeReceiptsOnAgNoBodyDataSource)
            {
                i++;
                fbd.RNo = i;
                if (fbd.AmountPaid > 0)
                {
                    XElement bdE = new XElement("FinanceReceiptsBodyData",
                                new XAttribute("MenuItemId", _menuItemId),
                                new XAttribute("TransId", _transId),
                                new XAttribute("RNo", i),
                                new XAttribute("AgreementNo", fbd.AgreementNo),
                                new XAttribute("FinanceTypeId", 0),
                                new XAttribute("HirerNameId", 0),
                                new XAttribute("InstallmentNo", fbd.InstallmentNo),
                                new XAttribute("InstallmentDate", string.Empty),
                                new XAttribute("InstallmentAmount", fbd.PenaltiesAndChargesPaid),
                                new XAttribute("PrincipalAmount", 0),
                                new XAttribute("InterestAmount", 0),
                                new XAttribute("AmountPaid", fbd.AmountPaid),
                                new XAttribute("PaymentAccountId", fbd.PaymentAccount.BaseData.Id),
                                new XAttribute("PrincipalPaid", fbd.PrincipalPaid),
                                new XAttribute("InterestPaid", fbd.InterestPaid),
                                new XAttribute("InstrumentNo", fbd.InstrumentNo),
                                new XAttribute("InstrumentDate", fbd.InstrumentDateAsyyyyMMdd),
                                new XAttribute("InstrumentDetails", fbd.InstrumentDetails),
                                new XAttribute("AgreementTransId", fbd.AgreementTransId),
                                new XAttribute("PenaltiesAndCharges", fbd.PenaltiesAndCharges),
                                new XAttribute("LineInfo", fbd.LineInfo)
                                );
                    btE.Add(bdE);
                }
            }
            return btE;
        }
        /// <summary>
        /// Adds two ledger entries through VoucherDataHelper, both dated and branched from the
        /// header. The first pairs PaymentAccount with HirerName and passes Payment as its first
        /// amount and again as the second-to-last argument. The second puts the hirer first, pairs
        /// it with InterestAccount, and passes Penality as its second amount and as the last
        /// argument.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement ldE = new XElement("Ledger");
            VoucherDataHelper vh = new VoucherDataHelper();

            vh.AddLedgerDataXElement(ldE, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id, _headerData.HirerName.Id,
                _headerData.Payment, 0m, _headerData.Remarks, 0, _headerData.Payment, 0m);
            vh.AddLedgerDataXElement(ldE, _menuItemId, _transId, 0, _headerData.DateAsString,
                _headerData.Branch.BaseData.Id, _headerData.HirerName.Id, _headerData.InterestAccount.BaseData.Id,
                 0m, _headerData.Penality, _headerData.Remarks, 0, 0m, _headerData.Penality);

            return ldE;
        }

        /// <summary>
        /// Builds a row from an installment element and appends it to _bodyDataSource before
        /// returning it, so each call also grows the grid. AmountPaid starts as the amount still
        /// owed: an InstallmentAmount of 1000 with AmountPaid 400 in the XML gives 600. Hirer and
        /// finance type are resolved against HirerNameList and FinanceTypeList.
        /// </summary>
        public AutoFinanceReceiptsBodyData GetInstallmentsBodyData(XElement xele) 
        {
            AutoFinanceReceiptsBodyData id = new AutoFinanceReceiptsBodyData(this);
            id.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("HirerNameId").Value), HirerNameList);
            id.FinanceType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("FinanceTypeId").Value), FinanceTypeList);
            id.AgreementNo = xele.Attribute("AgreementNo").Value;
            id.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
            id.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            id.AmountPaid = id.InstallmentAmount - Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
            id.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            id.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            id.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            // The row shares the header's PaymentAccount object rather than getting its own.
            id.PaymentAccount = _headerData.PaymentAccount;
            _bodyDataSource.Add(id);
            return id;
        }

        /// <summary>
        /// Checks in two stages so that the Id properties are read only after their objects have
        /// passed the null checks. The first stage needs both date strings non-empty and branch,
        /// payment and interest accounts present. The second needs all three ids to be positive.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch.BaseData != null && !string.IsNullOrEmpty(_headerData.InstallmentDateAsyyyyMMdd)
                && _headerData.PaymentAccount != null && _headerData.InterestAccount != null
                )
            {
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.PaymentAccount.BaseData.Id > 0
                    && _headerData.InterestAccount.BaseData.Id > 0
                    )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Skips the last row, which is the empty entry row kept at the end of the grid. A checked
        /// row with a positive amount that is incomplete returns false at once; rows paying nothing
        /// are skipped. With only the empty row, the answer is false.
        /// </summary>
        public bool BodyValidation()
        {
            bool flag = false;
            if (_bodyDataSource != null)
            {
                if (_bodyDataSource.Count > 0)
                {
                    int i = 0;
                    foreach (AutoFinanceReceiptsBodyData fbd in _bodyDataSource)
                    {
                        i++;
                        // The last row, the blank entry row, is never examined, so a grid holding
                        // only that row returns false.
                        if (i < _bodyDataSource.Count)
                        {
                            // A paying row counts as complete with a non-empty agreement number
                            // and an installment number above zero. A complete row sets the result
                            // to true, but the later rows are still checked.
                            if (!string.IsNullOrEmpty(fbd.AgreementNo) && fbd.InstallmentNo > 0 && fbd.AmountPaid > 0)
                                flag = true;
                            else if (fbd.AmountPaid > 0)
                                return false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Accepts the grid when at least one row pays more than zero into an account with a
        /// positive id. Rows that fail the test do not cause a rejection. A null or empty
        /// collection gives false.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsAgNo()
        {
            bool flag = false;
            if (_financeReceiptsOnAgNoBodyDataSource != null)
            {
                if (_financeReceiptsOnAgNoBodyDataSource.Count > 0)
                {
                    // A row with no PaymentAccount is excluded by the null test before its
                    // BaseData is read.
                    List<AutoFinanceReceiptsOnAgNoBodyData> lfrb = _financeReceiptsOnAgNoBodyDataSource.Where(x =>
                    x.AmountPaid > 0 && x.PaymentAccount != null && x.PaymentAccount.BaseData.Id > 0).ToList();

                    if (lfrb != null && lfrb.Count > 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Stricter than the agreement-number check: every row, including the trailing blank row,
        /// needs a payment account with a positive id, and the first row without one returns false.
        /// An empty collection gives false.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsMultiple()
        {
            bool flag = false;

            if (_bodyDataSource.Count > 0)
            {
                foreach (AutoFinanceReceiptsBodyData afrb in _bodyDataSource)
                {
                    if (afrb.PaymentAccount != null && afrb.PaymentAccount.BaseData.Id > 0)
                    {
                        flag = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Walks two levels, each child of the root and then each of its children. Children named
        /// FRHeader or Installments are dispatched by name, and any other name is ignored. Footer
        /// totals are recomputed from _bodyDataSource once every part has been loaded.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle,bool editMode)
        {
            foreach (XElement partsXEle in editedDataXEle.Elements())
            {
                foreach (XElement modeXEle in partsXEle.Elements())
                {
                    if (modeXEle.Name.ToString() == "FRHeader")
                    {
                        FRHeaderFillingValues(modeXEle, editMode);
                    }
                    else if (modeXEle.Name.ToString() == "Installments")
                    {
                        InstallmentsFillingValues(modeXEle);
                    }
                }
            }
            UpdateFooterDataFoFinanceReceipts();
        }

        /// <summary>
        /// Every child element overwrites the whole header, so if there are several children the
        /// last one wins. Branch, executive and accounts are looked up in the lists filled at
        /// construction.
        /// </summary>
        private void FRHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                }
                else
                {
                    // Outside edit mode the loaded values are later written with TransId 0 rather
                    // than the source transaction's id.
                    _transId = 0;
                }

                _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(ele.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(ele.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = ele.Attribute("Remarks").Value;
                _headerData.Installmentdate = Convert.ToDateTime(ele.Attribute("InstallmentDate").Value);
                // AP here feeds the ExecutiveId attribute of GetFinanceReceiptsHeaderDataXElement.
                _headerData.AP = Convert.ToInt32(ele.Attribute("AP").Value);
                _headerData.InterestAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("InterestAccountId").Value, InterestAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("PaymentAccountId").Value, PaymentAccountList);
            }
        }

        /// <summary>
        /// Replaces every row. The grid is cleared, one row is built for each InstallmentsData
        /// child, and a fresh blank row is appended last, so the grid ends the same way it does
        /// after construction.
        /// </summary>
        private void InstallmentsFillingValues(XElement XEle)
        {
            _bodyDataSource.Clear();

            foreach (XElement ele in XEle.Elements())
            {
                if (ele.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceReceiptsBodyData afrbd = new AutoFinanceReceiptsBodyData(this);
                    afrbd.AgreementTransId = Convert.ToInt64(ele.Attribute("AgreementTransId").Value);
                    afrbd.InstallmentNo = Convert.ToInt32(ele.Attribute("InstallmentNo").Value);
                    // Agreement details and earlier payments sit in optional AgreementNo and
                    // FRPaid child elements. If such a child has several elements, the values from
                    // the last one remain.
                    if (ele.HasElements)
                    {
                        foreach (XElement ele2 in ele.Elements())
                        {
                            if (ele2.Name.ToString() == "AgreementNo")
                            {
                                foreach (XElement ele3 in ele2.Elements())
                                {
                                    afrbd.AgreementNo = ele3.Attribute("AgreementNo").Value;
                                    // Unlike GetInstallmentsBodyData, finance type and hirer are
                                    // resolved with a general lookup rather than against
                                    // FinanceTypeList and HirerNameList.
                                    afrbd.FinanceType = lh.GetCommonMstData(ele3.Attribute("FinanceTypeId").Value);
                                    afrbd.HirerName = lh.GetCommonMstData(ele3.Attribute("HirerNameId").Value);
                                    afrbd.InstallmentDate = ele3.Attribute("InstallmentDate").Value;
                                    afrbd.InstallmentAmount = Convert.ToDecimal(ele3.Attribute("InstallmentAmount").Value);
                                    afrbd.PrincipalAmount = Convert.ToDecimal(ele3.Attribute("PrincipalAmount").Value);
                                    afrbd.InterestAmount = Convert.ToDecimal(ele3.Attribute("InterestAmount").Value);
                                }
                            }
                            if (ele2.Name.ToString() == "FRPaid")
                            {
                                foreach (XElement ele3 in ele2.Elements())
                                {
                                    // These amounts describe what was already paid on the
                                    // installment before this receipt. The footer sums them
                                    // separately from the receipt's own amounts.
                                    afrbd.OldPenaltiesAndCharges = Convert.ToDecimal(ele3.Attribute("OldPenaltiesAndCharges").Value);
                                    afrbd.PaidAmount = Convert.ToDecimal(ele3.Attribute("PaidAmount").Value);
                                    afrbd.PaidPrincipal = Convert.ToDecimal(ele3.Attribute("PaidPrincipal").Value);
                                    afrbd.PaidInterest = Convert.ToDecimal(ele3.Attribute("PaidInterest").Value);
                                    afrbd.PaidPenaltiesAndCharges = Convert.ToDecimal(ele3.Attribute("PaidPenaltiesAndCharges").Value);
                                }
                            }
                        }
                    }
                    // The receipt's own amounts are direct attributes of InstallmentsData.
                    afrbd.PenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("PenaltiesAndCharges").Value);
                    afrbd.AmountPaid = Convert.ToDecimal(ele.Attribute("AmountPaid").Value);
                    afrbd.PrincipalPaid = Convert.ToDecimal(ele.Attribute("PrincipalPaid").Value);
                    afrbd.InterestPaid = Convert.ToDecimal(ele.Attribute("InterestPaid").Value);
                    // The InstallmentAmount attribute is read into PenaltiesAndChargesPaid, the
                    // same property the body writers put into that attribute.
                    afrbd.PenaltiesAndChargesPaid = Convert.ToDecimal(ele.Attribute("InstallmentAmount").Value);
                    // PaymentAccountId is the only attribute here checked for presence. Without
                    // it, the row keeps whatever PaymentAccount it had after construction.
                    if (ele.Attribute("PaymentAccountId") != null)
                    {
                        afrbd.PaymentAccount = lh.GetPartyMstData(ele.Attribute("PaymentAccountId").Value);

                    }
                    afrbd.InstrumentNo = ele.Attribute("InstrumentNo").Value;
                    // InstrumentDate must hold a parsable date. An empty string makes
                    // Convert.ToDateTime throw.
                    afrbd.InstrumentDate = Convert.ToDateTime(ele.Attribute("InstrumentDate").Value);
                    afrbd.InstrumentDetails = ele.Attribute("InstrumentDetails").Value;
                    afrbd.LineInfo = ele.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(afrbd);


                }

            }
            // BodyValidation skips this trailing blank row.
            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
        }

        /// <summary>
        /// Agreement-number counterpart of the loader above, with a third part, FRAGHeader, for the
        /// agreement totals. FRAGHeader uses the AmountGiven and Interest set by FRHeader, so
        /// FRHeader must come first in the XML for TotalAmount to include the loaded values. Footer
        /// totals are then summed over _financeReceiptsOnAgNoBodyDataSource.
        /// </summary>
        public void FillValuesOfTheAgNOTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement partsXEle in editedDataXEle.Elements())
            {
                foreach (XElement modeXEle in partsXEle.Elements())
                {
                    if (modeXEle.Name.ToString() == "FRHeader")
                    {
                        FROnAgNoHeaderFillingValues(modeXEle, editMode);
                    }
                    else if (modeXEle.Name.ToString() == "FRAGHeader")
                    {
                        FROnAgNoHeaderFillingValuesforAGNO(modeXEle, editMode);
                    }
                    else if (modeXEle.Name.ToString() == "Installments")
                    {
                        FROnAgNoInstallmentsFillingValues(modeXEle);
                    }
                }
            }
            UpdateFooterData();
        }

        /// <summary>
        /// Besides the common header fields, this loads AmountGiven and Interest for the totals.
        /// The Penality attribute goes into BillValue and the AP attribute into APOnAgNo. The
        /// header's Penality itself is set afterwards from FRAGHeader.
        /// </summary>
        private void FROnAgNoHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.AmountGiven = Convert.ToDecimal(ele.Attribute("AmountGiven").Value);
                _headerData.Interest = Convert.ToDecimal(ele.Attribute("Interest").Value);
                _headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(ele.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(ele.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = ele.Attribute("Remarks").Value;
                _headerData.Installmentdate = Convert.ToDateTime(ele.Attribute("InstallmentDate").Value);
                _headerData.BillValue = Convert.ToDecimal(ele.Attribute("Penality").Value);
                _headerData.APOnAgNo = Convert.ToInt32(ele.Attribute("AP").Value);
                _headerData.InterestAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("InterestAccountId").Value, InterestAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("PaymentAccountId").Value, PaymentAccountList);


            }
        }
        /// <summary>
        /// Derives the agreement totals from fields already on the header. For example,
        /// PenaltiesAndCharges 50 with AmountGiven 10000 and Interest 1200 gives TotalAmount 11250,
        /// and AmountPaid 4000 then leaves BalanceAmount 7250.
        /// </summary>
        private void FROnAgNoHeaderFillingValuesforAGNO(XElement headerXEle, bool editMode)
        {

            foreach (XElement ele in headerXEle.Elements())
            {
                _headerData.Penality = Convert.ToDecimal(ele.Attribute("PenaltiesAndCharges").Value);
                _headerData.TotalAmount = Convert.ToDecimal(_headerData.Penality + _headerData.AmountGiven + _headerData.Interest);
                _headerData.TotalInstallmentAmountPaid = Convert.ToDecimal(ele.Attribute("AmountPaid").Value);
                _headerData.BalanceAmount = Convert.ToDecimal(_headerData.TotalAmount - _headerData.TotalInstallmentAmountPaid);


            }
        }

        /// <summary>
        /// Appends one row for each InstallmentsData child without clearing the collection first,
        /// so rows already present, such as the constructor's blank row, stay in front of the
        /// loaded ones.
        /// </summary>
        private void FROnAgNoInstallmentsFillingValues(XElement XEle)
        {
            foreach (XElement ele in XEle.Elements())
            {
                if (ele.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceReceiptsOnAgNoBodyData afrbd = new AutoFinanceReceiptsOnAgNoBodyData(this);
                    afrbd.AgreementTransId = Convert.ToInt64(ele.Attribute("AgreementTransId").Value);
                    afrbd.InstallmentNo = Convert.ToInt32(ele.Attribute("InstallmentNo").Value);
                    if (ele.HasElements)
                    {
                        foreach (XElement ele2 in ele.Elements())
                        {

                            if (ele2.Name.ToString() == "AgreementNo")
                            {
                                foreach (XElement ele3 in ele2.Elements())
                                {
                                    // Each agreement number enters AgreementNosList only once, and
                                    // both branches set the header's AgreementNo to it.
                                    if (ele3.Attribute("AgreementNo") != null)
                                    {
                                        if (AgreementNosList.Contains(ele3.Attribute("AgreementNo").Value))
                                            _headerData.AgreementNo = ele3.Attribute("AgreementNo").Value;
                                        else
                                        {
                                            AgreementNosList.Add(ele3.Attribute("AgreementNo").Value);
                                            _headerData.AgreementNo = ele3.Attribute("AgreementNo").Value;
                                        }
                                    }
                                    // Finance type and hirer go to the shared header rather than
                                    // the row, so the last installment element read decides them.
                                    _headerData.FinanceType = lh.GetCommonMstData(ele3.Attribute("FinanceTypeId").Value);
                                    _headerData.HirerName = lh.GetCommonMstData(ele3.Attribute("HirerNameId").Value);
                                    afrbd.InstallmentDate = ele3.Attribute("InstallmentDate").Value;
                                    afrbd.InstallmentAmount = Convert.ToDecimal(ele3.Attribute("InstallmentAmount").Value);
                                    afrbd.PrincipalAmount = Convert.ToDecimal(ele3.Attribute("PrincipalAmount").Value);
                                    afrbd.InterestAmount = Convert.ToDecimal(ele3.Attribute("InterestAmount").Value);
                                }
                            }
                            if (ele2.Name.ToString() == "FRPaid")
                            {
                                foreach (XElement ele3 in ele2.Elements())
                                {
                                    afrbd.OldPenaltiesAndCharges = Convert.ToDecimal(ele3.Attribute("OldPenaltiesAndCharges").Value);
                                    afrbd.PaidAmount = Convert.ToDecimal(ele3.Attribute("PaidAmount").Value);
                                    afrbd.PaidPrincipal = Convert.ToDecimal(ele3.Attribute("PaidPrincipal").Value);
                                    afrbd.PaidInterest = Convert.ToDecimal(ele3.Attribute("PaidInterest").Value);
                                    afrbd.PaidPenaltiesAndCharges = Convert.ToDecimal(ele3.Attribute("PaidPenaltiesAndCharges").Value);
                                }
                            }
                        }
                    }
                    afrbd.PenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("PenaltiesAndCharges").Value);
                    afrbd.AmountPaid = Convert.ToDecimal(ele.Attribute("AmountPaid").Value);
                    afrbd.PrincipalPaid = Convert.ToDecimal(ele.Attribute("PrincipalPaid").Value);
                    afrbd.InterestPaid = Convert.ToDecimal(ele.Attribute("InterestPaid").Value);
                    if (ele.Attribute("PaymentAccountId") != null)
                    {
                        afrbd.PaymentAccount = lh.GetPartyMstData(ele.Attribute("PaymentAccountId").Value);
                    }
                    // As in the installment-wise loader, the InstallmentAmount attribute becomes
                    // PenaltiesAndChargesPaid.
                    afrbd.PenaltiesAndChargesPaid = Convert.ToDecimal(ele.Attribute("InstallmentAmount").Value);
                    afrbd.InstrumentNo = ele.Attribute("InstrumentNo").Value;
                    afrbd.InstrumentDate = Convert.ToDateTime(ele.Attribute("InstrumentDate").Value);
                    afrbd.InstrumentDetails = ele.Attribute("InstrumentDetails").Value;
                    afrbd.LineInfo = ele.Attribute("LineInfo").Value;
                    _financeReceiptsOnAgNoBodyDataSource.Add(afrbd);

                }

            }
        }
        /// <summary>
        /// Recomputes all fourteen footer totals by summing the agreement-number rows, with zero
        /// for each total when the collection is empty. Each total is overwritten rather than
        /// adjusted, so calling it again after row edits yields fresh sums.
        /// </summary>
        public void UpdateFooterData()
        {

            _footerData.InstallmentAmount = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.InstallmentAmount);
            _footerData.PrincipalAmount = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PrincipalAmount);
            _footerData.InterestAmount = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.InterestAmount);
            _footerData.OldPenaltiesAndCharges = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.OldPenaltiesAndCharges);
            _footerData.PaidAmount = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PaidAmount);
            _footerData.PaidPrincipal = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PaidPrincipal);
            _footerData.PaidInterest = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PaidInterest);
            _footerData.PaidPenaltiesAndCharges = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PaidPenaltiesAndCharges);
            _footerData.PenaltiesAndCharges = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PenaltiesAndCharges);
            _footerData.AmountPaid = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.AmountPaid);
            _footerData.PrincipalPaid = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PrincipalPaid);
            _footerData.InterestPaid = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.InterestPaid);
            _footerData.PenaltiesAndChargesPaid = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.PenaltiesAndChargesPaid);
            _footerData.BalanceAmount = _financeReceiptsOnAgNoBodyDataSource.Sum(x => x.BalanceAmount);
        }

        //Footer
        public void UpdateFooterDataFoFinanceReceipts()
        {
            // Same fourteen totals, summed over every row of _bodyDataSource including the
            // trailing blank row.
            _footerData.InstallmentAmount = _bodyDataSource.Sum(x => x.InstallmentAmount);
            _footerData.PrincipalAmount = _bodyDataSource.Sum(x => x.PrincipalAmount);
            _footerData.InterestAmount = _bodyDataSource.Sum(x => x.InterestAmount);
            _footerData.OldPenaltiesAndCharges = _bodyDataSource.Sum(x => x.OldPenaltiesAndCharges);
            _footerData.PaidAmount = _bodyDataSource.Sum(x => x.PaidAmount);
            _footerData.PaidPrincipal = _bodyDataSource.Sum(x => x.PaidPrincipal);
            _footerData.PaidInterest = _bodyDataSource.Sum(x => x.PaidInterest);
            _footerData.PaidPenaltiesAndCharges = _bodyDataSource.Sum(x => x.PaidPenaltiesAndCharges);
            _footerData.PenaltiesAndCharges = _bodyDataSource.Sum(x => x.PenaltiesAndCharges);
            _footerData.AmountPaid = _bodyDataSource.Sum(x => x.AmountPaid);
            _footerData.PrincipalPaid = _bodyDataSource.Sum(x => x.PrincipalPaid);
            _footerData.InterestPaid = _bodyDataSource.Sum(x => x.InterestPaid);
            _footerData.PenaltiesAndChargesPaid = _bodyDataSource.Sum(x => x.PenaltiesAndChargesPaid);
            _footerData.BalanceAmount = _bodyDataSource.Sum(x => x.BalanceAmount);
        }

        /// <summary>
        /// Returns the installment grid to the single blank row the constructor leaves. Footer
        /// totals are not recomputed here.
        /// </summary>
        public void ClearBodyValues()
        {
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
        }
    }
}
