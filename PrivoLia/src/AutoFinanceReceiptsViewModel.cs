/*
 * Holds the state behind a finance receipts screen and converts it to and from XML. Loaded
 * transactions arrive as XElement trees. The fill methods walk these trees to set the shared
 * header object and rebuild one of two row collections: one for receipts spread over many
 * agreements, and one for receipts on a single agreement number. The footer is then recomputed as
 * column sums over that collection. The Get...XElement methods read the same header and rows into
 * Header, FinanceReceiptsHeader, FinanceReceiptsBody and Ledger elements, and the validation
 * methods check the header fields and rows those builders read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using BrivaVio;
using PrivoLia.Helpers;
using PrivoLia.FinMgmtModel;

namespace PrivoLia
{
    /// <summary>
    /// A single instance owns the header, both row collections and the footer. The header, every
    /// row and the footer are constructed with a reference back to this instance.
    /// </summary>
    public class AutoFinanceReceiptsViewModel
    {
        /// <summary>
        /// Shared by every builder and fill method. Its fields feed all the header XML and both
        /// ledger entries, and the fill methods overwrite them from loaded XML.
        /// </summary>
        public AutoFinanceAgrementData _headerData;

        /// <summary>
        /// Rows for the multi-agreement receipt. The constructor, ClearBodyValues and
        /// InstallmentsFillingValues each end this collection with a blank row, and BodyValidation
        /// leaves the last row out of its check.
        /// </summary>
        public ObservableCollection<AutoFinanceReceiptsBodyData> _bodyDataSource;
        public FinanceReceiptsSummaryData _footerData;
        public List<CommonMstData> FinanceTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> HirerNameList;
        /// <summary>
        /// _footerData is also the only item of this collection. Totals written to _footerData by
        /// either footer update are therefore seen through this collection on the same object.
        /// </summary>
        public ObservableCollection<FinanceReceiptsSummaryData> _footerDataSource;
        /// <summary>
        /// Rows for a receipt on one agreement number. It starts with one blank row, and
        /// FillValuesOfTheAgNOTransactionForTheEditedVoucherNo appends to it without clearing.
        /// </summary>
        public ObservableCollection<AutoFinanceReceiptsOnAgNoBodyData> _financeReceiptsOnAgNoBodyDataSource;
        public List<AutoFinanceReceiptsBodyData> _remainingBodyDataSourse;

        /// <summary>
        /// Distinct agreement numbers met while loading on-agreement installments.
        /// FROnAgNoInstallmentsFillingValues adds each number only if it is not already present.
        /// </summary>
        public List<string> AgreementNosList;
        ListHelper lh;
        DataConnHelper dch;

        public List<PartyMstData> BranchList;
        /// <summary>
        /// The initializers of PaymentAccountList and HirerAccountList are replaced in
        /// FillMasterDataByLoginSession, which points both at this same list instance.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<PartyMstData> PaymentAccountList = new List<PartyMstData>();
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<PartyMstData> HirerAccountList = new List<PartyMstData>();

        /// <summary>
        /// _transId is written into every XML element the builders produce. It stays 0 unless an
        /// edited transaction is loaded in edit mode.
        /// </summary>
        public int _menuItemId = 0;
        public long _transId = 0;

        /// <summary>
        /// Order matters here: lh is created before FillMasterDataByLoginSession, which calls it.
        /// Each row collection starts with exactly one new row, and the footer object is created
        /// once and reused by both footer updates.
        /// </summary>
        public AutoFinanceReceiptsViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            dch = new DataConnHelper();
            _headerData = new AutoFinanceAgrementData(this);

            _bodyDataSource = new ObservableCollection<AutoFinanceReceiptsBodyData>();
            _financeReceiptsOnAgNoBodyDataSource = new ObservableCollection<AutoFinanceReceiptsOnAgNoBodyData>();
            _financeReceiptsOnAgNoBodyDataSource.Add(new AutoFinanceReceiptsOnAgNoBodyData(this));

            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
            _footerData = new FinanceReceiptsSummaryData(this);
            _footerDataSource = new ObservableCollection<FinanceReceiptsSummaryData>();
            _footerDataSource.Add(_footerData);
            _remainingBodyDataSourse = new List<AutoFinanceReceiptsBodyData>();

            AgreementNosList = new List<string>();
            FillMasterDataByLoginSession();
        }

        /// <summary>
        /// Each account list gathers up to 50 records for every master type in its group, so
        /// InterestAccountList holds at most 50 times the number of types in AccountsGroup.
        /// PaymentAccountList and HirerAccountList are then set to the same list object. All three
        /// therefore share their contents, and an item added through one appears in the others.
        /// </summary>
        private void FillMasterDataByLoginSession()
        {
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branches));
            // A new MstTypeGroup is created for each loop. Only its AccountsGroup and
            // CashBankAccountsGroup sequences are used.
            foreach (int mstTypeId in new MstTypeGroup().AccountsGroup)
            {
                var partyMstDataInEachAccountGroup = lh.GetTop50PartyMstDataList(mstTypeId);
                InterestAccountList.AddRange(partyMstDataInEachAccountGroup);
            }
            PaymentAccountList = InterestAccountList;
            HirerAccountList = InterestAccountList;
            foreach (int mstTypeId in new MstTypeGroup().CashBankAccountsGroup)
            {
                var partyMstDataInEachAccountGroup = lh.GetTop50PartyMstDataList(mstTypeId);
                CashAccountList.AddRange(partyMstDataInEachAccountGroup);
            }

            // Finance types and executives come from the master data cached in the login session,
            // not from lh. Only records of the matching type are kept, and of those only the ones
            // whose GroupId is not 1 and whose Inactive flag is not 1.
            FinanceTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.EduMgmtAdmissionTypes))
                                                                        && x.GroupId != 1 && x.Inactive != 1).ToList();
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives))
                                                                        && x.GroupId != 1 && x.Inactive != 1).ToList();
        }

        /// <summary>
        /// Reads seven attributes by name. A missing attribute makes .Value throw
        /// NullReferenceException. Numbers are parsed with Convert under the current culture, so
        /// the decimal separator must match that culture, or FormatException is thrown.
        /// </summary>
        public InstallmentsData GetInstallmentsData(XElement xele)
        {
            return new InstallmentsData { InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value),
                InstallmentDate = xele.Attribute("InstallmentDate").Value,
                InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value),
                PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value),
                InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value),
                BalanceAmount = Convert.ToDecimal(xele.Attribute("BalanceAmount").Value),
                PaidAmount = Convert.ToDecimal(xele.Attribute("PaidAmount").Value) };
        }

        /// <summary>
        /// Builds one HeaderData element under a Header root. Only six values come from the header
        /// object: date, branch, interest account (written as AccountId), payment account (written
        /// as ContraAccountId), executive and remarks. DueDate and LRDate take today's date as
        /// yyyy-MM-dd, and every other attribute is a fixed 0 or empty string. Branch, both
        /// accounts and the executive are dereferenced without null checks. HeaderValidation checks
        /// the branch and the two accounts.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement rootXml = new XElement("Header");

            XElement bodyXml = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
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
            rootXml.Add(bodyXml);
            return rootXml;
        }

        /// <summary>
        /// Date is the session default date and BranchId is 0 here, unlike in
        /// GetHeaderDataXElement. ExecutiveId takes _headerData.AP. Penality and Multiple are
        /// copied from the header as they stand.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            XElement rootXml = new XElement("FinanceReceiptsHeader");

            XElement bodyXml = new XElement("FinanceReceiptsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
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
            rootXml.Add(bodyXml);
            return rootXml;
        }
        
        /// <summary>
        /// Identical to GetFinanceReceiptsHeaderDataXElement except for ExecutiveId. Here it comes
        /// from APOnAgNo, which FROnAgNoHeaderFillingValues sets from the loaded AP attribute.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElementForFRonAgNo()
        {
            XElement rootXml = new XElement("FinanceReceiptsHeader");

            XElement bodyXml = new XElement("FinanceReceiptsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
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
            rootXml.Add(bodyXml);
            return rootXml;
        }

        /// <summary>
        /// Writes every row in _bodyDataSource with no AmountPaid filter, a trailing blank row too
        /// when present. RNo counts from 1 in collection order but, unlike
        /// GetFinanceReceiptsBodyDataXElement, is not stored back on the rows. FinanceType,
        /// HirerName and PaymentAccount have their members read directly, so each row must have
        /// them set.
        /// </summary>
        public XElement GetFinanceReceiptsMultipleBodyDataXElement()
        {
            XElement rootXml = new XElement("FinanceReceiptsBody");
            int rNo = 0;
            foreach (AutoFinanceReceiptsBodyData body in _bodyDataSource)
            {
                rNo++;
                XElement bodyXml = new XElement("FinanceReceiptsBodyData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rNo),
                    new XAttribute("AgreementNo", string.Empty),
                    new XAttribute("FinanceTypeId", body.FinanceType.Id),
                    new XAttribute("HirerNameId", body.HirerName.Id),
                    new XAttribute("InstallmentNo", body.InstallmentNo),
                    new XAttribute("InstallmentDate", body.InstallmentDate),
                    new XAttribute("InstallmentAmount", body.InstallmentAmount),
                    new XAttribute("PrincipalAmount", body.PrincipalAmount),
                    new XAttribute("InterestAmount", body.InterestAmount),
                    new XAttribute("AmountPaid", body.AmountPaid),
                    new XAttribute("PaymentAccountId", body.PaymentAccount.BaseData.Id),
                    new XAttribute("PrincipalPaid", body.PrincipalPaid),
                    new XAttribute("InterestPaid", body.InterestPaid),
                    new XAttribute("InstrumentNo", body.InstrumentNo),
                    new XAttribute("InstrumentDate", body.InstrumentDateAsyyyyMMdd),
                    new XAttribute("InstrumentDetails", body.InstrumentDetails),
                    new XAttribute("AgreementTransId", body.AgreementTransId),
                    new XAttribute("PenaltiesAndCharges", body.PenaltiesAndCharges),
                    new XAttribute("LineInfo", body.LineInfo)
                );
                rootXml.Add(bodyXml);
            }
            return rootXml;
        }

        /// <summary>
        /// RNo is assigned to every row before the AmountPaid filter, so written rows keep their
        /// collection position. With three rows where the second pays 0, the XML holds RNo 1 and 3,
        /// and the second row is still given RNo 2.
        /// </summary>
        public XElement GetFinanceReceiptsBodyDataXElement()
        {
            XElement rootXml = new XElement("FinanceReceiptsBody");
            int rNo = 0;
            foreach (AutoFinanceReceiptsBodyData body in _bodyDataSource)
            {
                rNo++;
                body.RNo = rNo;
                // A row with AmountPaid of 0 or less is left out, which also drops any blank row
                // whose AmountPaid is 0. The InstallmentAmount attribute carries
                // PenaltiesAndChargesPaid, and InstallmentsFillingValues reads that attribute back
                // into PenaltiesAndChargesPaid, so the value round-trips.
                if (body.AmountPaid > 0)
                {
                    XElement bodyXml = new XElement("FinanceReceiptsBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("AgreementNo", string.Empty),
                        new XAttribute("FinanceTypeId", 0),
                        new XAttribute("HirerNameId", 0),
                        new XAttribute("InstallmentNo", body.InstallmentNo),
                        new XAttribute("InstallmentDate", string.Empty),
                        new XAttribute("InstallmentAmount", body.PenaltiesAndChargesPaid),
                        new XAttribute("PrincipalAmount", 0),
                        new XAttribute("InterestAmount", 0),
                        new XAttribute("AmountPaid", body.AmountPaid),
                        new XAttribute("PaymentAccountId", body.PaymentAccount.BaseData.Id),
                        new XAttribute("PrincipalPaid", body.PrincipalPaid),
                        new XAttribute("InterestPaid", body.InterestPaid),
                        new XAttribute("InstrumentNo", body.InstrumentNo),
                        new XAttribute("InstrumentDate", body.InstrumentDateAsyyyyMMdd),
                        new XAttribute("InstrumentDetails", body.InstrumentDetails),
                        new XAttribute("AgreementTransId", body.AgreementTransId),
                        new XAttribute("PenaltiesAndCharges", body.PenaltiesAndCharges),
                        new XAttribute("LineInfo", body.LineInfo)
                    );
                    rootXml.Add(bodyXml);
                }
            }
            return rootXml;
        }

        /// <summary>
        /// Same numbering and filter as GetFinanceReceiptsBodyDataXElement, applied to the
        /// on-agreement rows. The one row-level difference is that AgreementNo is taken from each
        /// row instead of being empty. FROnAgNoInstallmentsFillingValues puts the loaded agreement
        /// number on the header, not on these rows.
        /// </summary>
        public XElement GetFinanceReceiptsOnAgNoBodyDataXElement()
        {
            XElement rootXml = new XElement("FinanceReceiptsBody");
            int rNo = 0;
            foreach (AutoFinanceReceiptsOnAgNoBodyData body in _financeReceiptsOnAgNoBodyDataSource)
            {
                rNo++;
                body.RNo = rNo;
                if (body.AmountPaid > 0)
                {
                    XElement bodyXml = new XElement("FinanceReceiptsBodyData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", rNo),
                        new XAttribute("AgreementNo", body.AgreementNo),
                        new XAttribute("FinanceTypeId", 0),
                        new XAttribute("HirerNameId", 0),
                        new XAttribute("InstallmentNo", body.InstallmentNo),
                        new XAttribute("InstallmentDate", string.Empty),
                        new XAttribute("InstallmentAmount", body.PenaltiesAndChargesPaid),
                        new XAttribute("PrincipalAmount", 0),
                        new XAttribute("InterestAmount", 0),
                        new XAttribute("AmountPaid", body.AmountPaid),
                        new XAttribute("PaymentAccountId", body.PaymentAccount.BaseData.Id),
                        new XAttribute("PrincipalPaid", body.PrincipalPaid),
                        new XAttribute("InterestPaid", body.InterestPaid),
                        new XAttribute("InstrumentNo", body.InstrumentNo),
                        new XAttribute("InstrumentDate", body.InstrumentDateAsyyyyMMdd),
                        new XAttribute("InstrumentDetails", body.InstrumentDetails),
                        new XAttribute("AgreementTransId", body.AgreementTransId),
                        new XAttribute("PenaltiesAndCharges", body.PenaltiesAndCharges),
                        new XAttribute("LineInfo", body.LineInfo)
                    );
                    rootXml.Add(bodyXml);
                }
            }
            return rootXml;
        }

        
        /// <summary>
        /// Appends two ledger entries through VoucherDataHelper, both dated and branched from the
        /// header. The first passes the payment account and hirer ids with _headerData.Payment in
        /// two amount positions. The second passes the hirer and interest account ids with
        /// _headerData.Penality. HirerName is passed by its Id, so it must be set before this runs.
        /// </summary>
        public XElement GetLedgerDataXElement()
        {
            XElement rootXml = new XElement("Ledger");
            VoucherDataHelper vdh = new VoucherDataHelper();
            vdh.AddLedgerDataXElement(rootXml, _menuItemId, _transId, 0, _headerData.DateAsString,
                            _headerData.Branch.BaseData.Id, _headerData.PaymentAccount.BaseData.Id,
                            _headerData.HirerName.Id,
                            _headerData.Payment, 0, _headerData.Remarks, 0, _headerData.Payment, 0);
            vdh.AddLedgerDataXElement(rootXml, _menuItemId, _transId, 0, _headerData.DateAsString,
                            _headerData.Branch.BaseData.Id, _headerData.HirerName.Id,
                            _headerData.InterestAccount.BaseData.Id,
                            0, _headerData.Penality, _headerData.Remarks, 0, 0, _headerData.Penality);
            return rootXml;
        }
        
        /// <summary>
        /// Builds a row from an installment element, appends it to _bodyDataSource and also returns
        /// it, so calling twice for one element adds two rows. AmountPaid starts as what remains of
        /// the installment: an InstallmentAmount of 1000 with AmountPaid 400 in the XML gives 600.
        /// Hirer and finance type are looked up in HirerNameList and FinanceTypeList, and the row
        /// takes the header's current payment account.
        /// </summary>
        public AutoFinanceReceiptsBodyData GetInstallmentsBodyData(XElement xele)
        {
            AutoFinanceReceiptsBodyData bodyData = new AutoFinanceReceiptsBodyData(this);
            bodyData.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("HirerNameId").Value), HirerNameList);
            bodyData.FinanceType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(xele.Attribute("FinanceTypeId").Value), FinanceTypeList);
            bodyData.AgreementNo = xele.Attribute("AgreementNo").Value;
            bodyData.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
            bodyData.InstallmentAmount = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
            bodyData.AmountPaid = bodyData.InstallmentAmount - Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
            bodyData.InstallmentDate = xele.Attribute("InstallmentDate").Value;
            bodyData.PrincipalAmount = Convert.ToDecimal(xele.Attribute("PrincipalAmount").Value);
            bodyData.InterestAmount = Convert.ToDecimal(xele.Attribute("InterestAmount").Value);
            bodyData.PaymentAccount = _headerData.PaymentAccount;
            _bodyDataSource.Add(bodyData);
            return bodyData;
        }


        /// <summary>
        /// Returns true only when five conditions hold: the date and installment date strings are
        /// non-empty; Branch.BaseData, PaymentAccount and InterestAccount are non-null; and the
        /// branch, payment account and interest account ids are all positive. Because &amp;&amp;
        /// short-circuits, the outer null checks run before any Id is read.
        /// </summary>
        public bool HeaderValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch.BaseData != null
                && !string.IsNullOrEmpty(_headerData.InstallmentDateAsyyyyMMdd) && _headerData.PaymentAccount != null && _headerData.InterestAccount != null)
                if (_headerData.Branch.BaseData.Id > 0 && _headerData.PaymentAccount.BaseData.Id > 0 && _headerData.InterestAccount.BaseData.Id > 0
                    )
                    return true;
                else
                    return false;
            else
                return false;
        }
        public bool BodyValidation()
        {
            // Rows are checked in order. The first checked row with a positive amount that is
            // incomplete returns false at once. Rows paying nothing are skipped, as the XML builder
            // skips them; at least one complete paying row is needed.
            bool goodToSave = false;
            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (AutoFinanceReceiptsBodyData bodyData in _bodyDataSource)
                {
                    count++;
                    // count < Count leaves out the last row. The constructor, ClearBodyValues and
                    // InstallmentsFillingValues each end the collection with a blank row. With a
                    // single row nothing is checked, goodToSave stays false and the method returns
                    // false.
                    if (count < _bodyDataSource.Count)
                    {
                        if (!string.IsNullOrEmpty(bodyData.AgreementNo) && bodyData.InstallmentNo > 0 && bodyData.AmountPaid > 0)
                            goodToSave = true;
                        else if (bodyData.AmountPaid > 0)
                            return false;
                    }
                }
            }
            return goodToSave;
        }
        
        /// <summary>
        /// True when at least one row pays a positive amount through a payment account with a
        /// positive id. Other rows, incomplete ones included, do not change the result: rows
        /// [AmountPaid 0] and [AmountPaid 500, account 7] give true. An empty collection gives
        /// false.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsAgNo()
        {
            bool goodToSave = false;
            if (_financeReceiptsOnAgNoBodyDataSource != null && _financeReceiptsOnAgNoBodyDataSource.Count > 0)
            {
                     var list = _financeReceiptsOnAgNoBodyDataSource.Where(x => x.AmountPaid > 0 && x.PaymentAccount!=null && x.PaymentAccount.BaseData.Id>0).ToList();
                     if (list != null && list.Count > 0)
                     {
                         goodToSave = true;
                     }
                     else
                         goodToSave = false;
                     
                
            }
            return goodToSave;
        }
        
        /// <summary>
        /// Every row must have a payment account with a positive id. The first row without one
        /// returns false, and an empty collection also returns false. Unlike BodyValidation, no row
        /// is skipped and amounts are not examined.
        /// </summary>
        public bool BodyValidationForFinanceReceiptsMultiple()
        {
            bool goodToSave = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AutoFinanceReceiptsBodyData bodyData in _bodyDataSource)
                {
                    if (bodyData.PaymentAccount != null && bodyData.PaymentAccount.BaseData.Id > 0)
                    {
                        goodToSave = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return goodToSave;
        }
        
        /// <summary>
        /// Expects the element's children to hold FRHeader and Installments elements one level
        /// further down. Names are compared as full XName strings, so a name in a namespace would
        /// not match. Elements are handled in document order, and the footer totals are rebuilt
        /// from _bodyDataSource once all of them are read.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement xe1 in editedDataXEle.Elements())
            {
                foreach (XElement xele in xe1.Elements())
                {
                    if (xele.Name.ToString() == "FRHeader")
                    {
                        FRHeaderFillingValues(xele, editMode);
                    }

                    else if (xele.Name.ToString() == "Installments")
                    {
                        InstallmentsFillingValues(xele);
                    }

                }
            }
            UpdateFooterDataFoFinanceReceipts();
        }

        /// <summary>
        /// Each child of FRHeader overwrites the whole header, so with several children the last
        /// one wins. Outside edit mode _transId is reset to 0, so the builders write TransId 0
        /// instead of the loaded transaction's id. Branch, executive and accounts are resolved by
        /// id against the lists filled at construction.
        /// </summary>
        private void FRHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(headerEle.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerEle.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(headerEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = headerEle.Attribute("Remarks").Value;
                _headerData.Installmentdate = Convert.ToDateTime(headerEle.Attribute("InstallmentDate").Value);
                _headerData.AP = Convert.ToInt32(headerEle.Attribute("AP").Value);
                _headerData.InterestAccount = lh.GetPartyMstDataByGivenList(headerEle.Attribute("InterestAccountId").Value, InterestAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(headerEle.Attribute("PaymentAccountId").Value, PaymentAccountList);
            }
        }

        /// <summary>
        /// Replaces all rows: the collection is cleared, one row is built for each InstallmentsData
        /// child, and other child names are ignored.
        /// </summary>
        private void InstallmentsFillingValues(XElement XEle)
        {
            string newAgreementNo = string.Empty;
            _bodyDataSource.Clear();
            foreach (XElement xele in XEle.Elements())
            {
                if (xele.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceReceiptsBodyData newBodyData = new AutoFinanceReceiptsBodyData(this);
                    newBodyData.AgreementTransId = Convert.ToInt64(xele.Attribute("AgreementTransId").Value);
                    newBodyData.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
                    // Agreement details and earlier payment totals come from optional nested
                    // AgreementNo and FRPaid elements. Within each of these, every child
                    // overwrites the one before, so the last counts. Without them, those fields
                    // keep the new row's defaults.
                    if (xele.HasElements)
                    {
                        foreach (XElement xe in xele.Elements())
                        {
                            if (xe.Name.ToString() == "AgreementNo")
                            {
                                foreach (XElement ye in xe.Elements())
                                {
                                    XElement ele = ye;
                                    newBodyData.AgreementNo = ele.Attribute("AgreementNo").Value;
                                    newBodyData.FinanceType = lh.GetCommonMstData(ele.Attribute("FinanceTypeId").Value);
                                    newBodyData.HirerName = lh.GetCommonMstData(ele.Attribute("HirerNameId").Value);
                                    newBodyData.InstallmentDate = ele.Attribute("InstallmentDate").Value;
                                    newBodyData.InstallmentAmount = Convert.ToDecimal(ele.Attribute("InstallmentAmount").Value);
                                    newBodyData.PrincipalAmount = Convert.ToDecimal(ele.Attribute("PrincipalAmount").Value);
                                    newBodyData.InterestAmount = Convert.ToDecimal(ele.Attribute("InterestAmount").Value);
                                }
                            }

                            if (xe.Name.ToString() == "FRPaid")
                            {
                                foreach (XElement ye in xe.Elements())
                                {
                                    XElement ele = ye; 
                                    newBodyData.OldPenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("OldPenaltiesAndCharges").Value);
                                    newBodyData.PaidAmount = Convert.ToDecimal(ele.Attribute("PaidAmount").Value);
                                    newBodyData.PaidPrincipal = Convert.ToDecimal(ele.Attribute("PaidPrincipal").Value);
                                    newBodyData.PaidInterest = Convert.ToDecimal(ele.Attribute("PaidInterest").Value);
                                    newBodyData.PaidPenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("PaidPenaltiesAndCharges").Value);
                                }
                            }

                        }
                    }
                    // PenaltiesAndChargesPaid is read from the InstallmentAmount attribute, the
                    // same attribute the body XML builders fill from PenaltiesAndChargesPaid.
                    newBodyData.PenaltiesAndCharges = Convert.ToDecimal(xele.Attribute("PenaltiesAndCharges").Value);
                    newBodyData.AmountPaid = Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
                    newBodyData.PrincipalPaid = Convert.ToDecimal(xele.Attribute("PrincipalPaid").Value);
                    newBodyData.InterestPaid = Convert.ToDecimal(xele.Attribute("InterestPaid").Value);
                    newBodyData.PenaltiesAndChargesPaid = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
                    // PaymentAccountId is optional. Without it the row keeps whatever
                    // PaymentAccount it had after construction. The remaining attributes in this
                    // block are required, and a missing one throws on .Value.
                    if (xele.Attribute("PaymentAccountId") != null)
                    {
                        newBodyData.PaymentAccount = lh.GetPartyMstData(xele.Attribute("PaymentAccountId").Value);
                    }
                    newBodyData.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                    newBodyData.InstrumentDate = Convert.ToDateTime(xele.Attribute("InstrumentDate").Value);
                    newBodyData.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
                    newBodyData.LineInfo = xele.Attribute("LineInfo").Value;
                    _bodyDataSource.Add(newBodyData);
                }
            }

            // The blank row goes last, which is the row BodyValidation leaves out of its check.
            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
             
        }

        /// <summary>
        /// Uses the same two-level walk as FillValuesOfTheTransactionForTheEditedVoucherNo, plus an
        /// FRAGHeader element. Rows are appended to _financeReceiptsOnAgNoBodyDataSource without
        /// clearing it, so the constructor's blank row and any earlier rows stay in front, and a
        /// second call adds its rows again. The footer is then summed over that collection.
        /// </summary>
        public void FillValuesOfTheAgNOTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement xe1 in editedDataXEle.Elements())
            {
                foreach (XElement xele in xe1.Elements())
                {
                    if (xele.Name.ToString() == "FRHeader")
                    {
                        FROnAgNoHeaderFillingValues(xele, editMode);
                    }
                    else if (xele.Name.ToString() == "FRAGHeader")
                    {
                        // The FRAGHeader handler adds AmountGiven and Interest, which the FRHeader
                        // handler sets. FRHeader must therefore come earlier in the document for
                        // TotalAmount to use the loaded values rather than earlier ones.
                        FROnAgNoHeaderFillingValuesforAGNO(xele, editMode);
                    }
                    else if (xele.Name.ToString() == "Installments")
                    {
                        FROnAgNoInstallmentsFillingValues(xele);
                    }

                }
            }
            UpdateFooterData();
        }
        /// <summary>
        /// Outside edit mode _transId becomes 0. Two attributes land under other names: Penality
        /// goes to BillValue, and AP goes to APOnAgNo, the value
        /// GetFinanceReceiptsHeaderDataXElementForFRonAgNo writes as ExecutiveId. With several
        /// children the last one wins.
        /// </summary>
        private void FROnAgNoHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    _transId = Convert.ToInt64(headerEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }

                _headerData.AmountGiven = Convert.ToDecimal(headerEle.Attribute("AmountGiven").Value);
                _headerData.Interest = Convert.ToDecimal(headerEle.Attribute("Interest").Value);
                _headerData.Date = Convert.ToDateTime(headerEle.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerEle.Attribute("BranchId").Value, BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(headerEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.Remarks = headerEle.Attribute("Remarks").Value;
                _headerData.Installmentdate = Convert.ToDateTime(headerEle.Attribute("InstallmentDate").Value);
                _headerData.BillValue = Convert.ToDecimal(headerEle.Attribute("Penality").Value);
                _headerData.APOnAgNo = Convert.ToInt32(headerEle.Attribute("AP").Value);
                _headerData.InterestAccount = lh.GetPartyMstDataByGivenList(headerEle.Attribute("InterestAccountId").Value, InterestAccountList);
                _headerData.PaymentAccount = lh.GetPartyMstDataByGivenList(headerEle.Attribute("PaymentAccountId").Value, PaymentAccountList);
            }
        }


        /// <summary>
        /// Derives the header totals: TotalAmount = Penality + AmountGiven + Interest, and
        /// BalanceAmount = TotalAmount minus the AmountPaid attribute. For example, Penality 50,
        /// AmountGiven 10000 and Interest 1200 give TotalAmount 11250, and with 4000 paid the
        /// balance is 7250. Convert.ToDecimal on a decimal returns it unchanged.
        /// </summary>
        private void FROnAgNoHeaderFillingValuesforAGNO(XElement headerXEle, bool editMode)
        {
            foreach (XElement headerEle in headerXEle.Elements())
            {
                _headerData.Penality = Convert.ToDecimal(headerEle.Attribute("PenaltiesAndCharges").Value);
                _headerData.TotalAmount = Convert.ToDecimal(_headerData.Penality + _headerData.AmountGiven + _headerData.Interest);
                _headerData.TotalInstallmentAmountPaid = Convert.ToDecimal(headerEle.Attribute("AmountPaid").Value);
                _headerData.BalanceAmount = Convert.ToDecimal(_headerData.TotalAmount - _headerData.TotalInstallmentAmountPaid);
            }
        }
        
        /// <summary>
        /// Builds one on-agreement row per InstallmentsData child. Unlike
        /// InstallmentsFillingValues, the agreement number, finance type and hirer go to the shared
        /// header rather than the row. After loading, these hold the values from the last nested
        /// AgreementNo element read.
        /// </summary>
        private void FROnAgNoInstallmentsFillingValues(XElement XEle)
        {
            foreach (XElement xele in XEle.Elements())
            {
                if (xele.Name.ToString() == "InstallmentsData")
                {
                    AutoFinanceReceiptsOnAgNoBodyData newBodyData = new AutoFinanceReceiptsOnAgNoBodyData(this);
                    newBodyData.AgreementTransId = Convert.ToInt64(xele.Attribute("AgreementTransId").Value);
                    newBodyData.InstallmentNo = Convert.ToInt32(xele.Attribute("InstallmentNo").Value);
                    if (xele.HasElements)
                    {
                        foreach (XElement xe in xele.Elements())
                        {
                            if (xe.Name.ToString() == "AgreementNo")
                            {
                                foreach (XElement ye in xe.Elements())
                                {
                                    XElement ele = ye;
                                    // The Contains check keeps AgreementNosList free of
                                    // duplicates, so three installments of one agreement add its
                                    // number once. Both branches set the header's AgreementNo to
                                    // the value just read.
                                    if (ele.Attribute("AgreementNo") != null)
                                    {
                                        if (AgreementNosList.Contains(ele.Attribute("AgreementNo").Value))
                                            _headerData.AgreementNo = ele.Attribute("AgreementNo").Value;
                                        else
                                        {
                                            AgreementNosList.Add(ele.Attribute("AgreementNo").Value);
                                            _headerData.AgreementNo = ele.Attribute("AgreementNo").Value;
                                        }
                                    }
                                    // Only the AgreementNo attribute may be absent here.
                                    // FinanceTypeId, HirerNameId, InstallmentDate and the amounts
                                    // are read with .Value directly and must be present.
                                    _headerData.FinanceType = lh.GetCommonMstData(ele.Attribute("FinanceTypeId").Value);
                                    _headerData.HirerName = lh.GetCommonMstData(ele.Attribute("HirerNameId").Value);
                                    newBodyData.InstallmentDate = ele.Attribute("InstallmentDate").Value;
                                    newBodyData.InstallmentAmount = Convert.ToDecimal(ele.Attribute("InstallmentAmount").Value);
                                    newBodyData.PrincipalAmount = Convert.ToDecimal(ele.Attribute("PrincipalAmount").Value);
                                    newBodyData.InterestAmount = Convert.ToDecimal(ele.Attribute("InterestAmount").Value);
                                }
                            }

                            if (xe.Name.ToString() == "FRPaid")
                            {
                                foreach (XElement ye in xe.Elements())
                                {
                                    XElement ele = ye;
                                    newBodyData.OldPenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("OldPenaltiesAndCharges").Value);
                                    newBodyData.PaidAmount = Convert.ToDecimal(ele.Attribute("PaidAmount").Value);
                                    newBodyData.PaidPrincipal = Convert.ToDecimal(ele.Attribute("PaidPrincipal").Value);
                                    newBodyData.PaidInterest = Convert.ToDecimal(ele.Attribute("PaidInterest").Value);
                                    newBodyData.PaidPenaltiesAndCharges = Convert.ToDecimal(ele.Attribute("PaidPenaltiesAndCharges").Value);
                                }
                            }

                        }
                    }
                    newBodyData.PenaltiesAndCharges = Convert.ToDecimal(xele.Attribute("PenaltiesAndCharges").Value);
                    newBodyData.AmountPaid = Convert.ToDecimal(xele.Attribute("AmountPaid").Value);
                    newBodyData.PrincipalPaid = Convert.ToDecimal(xele.Attribute("PrincipalPaid").Value);
                    newBodyData.InterestPaid = Convert.ToDecimal(xele.Attribute("InterestPaid").Value);
                    // PaymentAccountId is optional, as in InstallmentsFillingValues.
                    // PenaltiesAndChargesPaid again comes from the InstallmentAmount attribute.
                    if (xele.Attribute("PaymentAccountId") != null)
                    {
                        newBodyData.PaymentAccount = lh.GetPartyMstData(xele.Attribute("PaymentAccountId").Value);
                    }
                    newBodyData.PenaltiesAndChargesPaid = Convert.ToDecimal(xele.Attribute("InstallmentAmount").Value);
                    newBodyData.InstrumentNo = xele.Attribute("InstrumentNo").Value;
                    newBodyData.InstrumentDate = Convert.ToDateTime(xele.Attribute("InstrumentDate").Value);
                    newBodyData.InstrumentDetails = xele.Attribute("InstrumentDetails").Value;
                    newBodyData.LineInfo = xele.Attribute("LineInfo").Value;
                    _financeReceiptsOnAgNoBodyDataSource.Add(newBodyData);
                }
            }

        }

        /// <summary>
        /// Recomputes each footer total as a column sum over the on-agreement rows, blank ones
        /// included. An empty collection gives 0 for each total. The footer changes only when this
        /// or UpdateFooterDataFoFinanceReceipts runs.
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
        
        /// <summary>
        /// Same sums as UpdateFooterData, but over _bodyDataSource. Both methods write into the one
        /// _footerData object, so whichever ran last decides the footer.
        /// </summary>
        public void UpdateFooterDataFoFinanceReceipts()
        {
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
        /// Returns the rows to their constructor state of one blank row. The footer totals are not
        /// recomputed and keep their previous values.
        /// </summary>
        public void ClearBodyValues()
        {
            _bodyDataSource.Clear();
            _bodyDataSource.Add(new AutoFinanceReceiptsBodyData(this));
        }
    }
}
