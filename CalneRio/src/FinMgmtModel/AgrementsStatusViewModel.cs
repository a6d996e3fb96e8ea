/*
 * Holds the state of a finance agreement status screen (header values, receipt rows and lookup
 * lists) and converts between that state and XML. The constructor loads payment accounts, branches
 * and active executives from ListHelper and the login session. Loading runs through the Filling
 * methods, which parse XML into _headerData and append rows to _bodyReceiptsDataSource. Saving
 * runs the other way through the XElement builders, which read those same fields and stamp every
 * element with the menu item and transaction ids. The edit-time receipt loader recomputes the paid
 * count, totals and balance from all rows, so it has to run after the header fields AmountGiven
 * and Interest are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using TalleTor.Helpers;
using TalleTor;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
namespace CalneRio.FinMgmtModel
{
   /// <summary>
   /// Keeps one agreement's header and receipt rows in public fields that the Filling methods write
   /// and the XElement builders read, so the two directions share state through this instance.
   /// </summary>
   public class AgrementsStatusViewModel
    {
        #region Declarations

        /// <summary>
        /// The Filling methods populate this object and the header builders read it back. The
        /// builders dereference Branch, HirerName and Executive, so those must be set before
        /// saving.
        /// </summary>
        public AgrementsStatusHeaderData _headerData;
        public PreClosureData _preClosureData;

        /// <summary>
        /// BranchList
        /// </summary>
        public List<PartyMstData> BranchList;

        /// <summary>
        /// ExecutiveList
        /// </summary>
        public List<CommonMstData> ExecutiveList;

        /// <summary>
        /// PaymentaccountList
        /// </summary>
        public List<PartyMstData> PaymentAccountList;

        /// <summary>
        /// BodyReceiptsDataSource
        /// </summary>
        public ObservableCollection<AgreementsPenaltiesChargesReceiptsData> _bodyReceiptsDataSource;

        /// <summary>
        /// BodyPenaltiesDataSource
        /// </summary>
        public ObservableCollection<AgreementsPenaltiesChargesBodyData> _bodyPenaltiesDataSource;

        /// <summary>
        /// ListHelper
        /// </summary>
       private ListHelper lh;

        /// <summary>
        /// Written as the MenuItemId attribute on every element built here, together with _transId.
        /// </summary>
        int _menuItemId;
        /// <summary>
        /// Declared long, while the constructor receives an int, so the assignment widens the value
        /// implicitly.
        /// </summary>
        public long _transId;
        string _vs;
        long _userId;

        public List<string> AgreementNosList;
        /// <summary>
        /// Starts empty. AgreementStatusDetailsFilling resolves status ids against this list, so
        /// until it holds entries, such as those GetAgreementStatusList builds, every agreement
        /// falls back to the New status.
        /// </summary>
        public List<MstType> AgreementsStatusList;
        #endregion
        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="menuItemId"></param>
        /// <param name="transId"></param>
        /// <param name="vs"></param>
        /// <param name="userId"></param>
        public AgrementsStatusViewModel(int menuItemId, int transId, string vs, long userId)
        {
            // Only _menuItemId and _transId reach the generated XML. The other constructor
            // arguments are just stored.
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;

            lh = new ListHelper();

            _bodyReceiptsDataSource = new ObservableCollection<AgreementsPenaltiesChargesReceiptsData>();
            _bodyPenaltiesDataSource = new ObservableCollection<AgreementsPenaltiesChargesBodyData>();
            _headerData = new AgrementsStatusHeaderData();
            _preClosureData = new PreClosureData();

            BranchList = new List<PartyMstData>();
            ExecutiveList = new List<CommonMstData>();
            PaymentAccountList = new List<PartyMstData>();
            AgreementNosList = new List<string>();
            AgreementsStatusList = new List<MstType>();

            // Appends the list for each account group, so PaymentAccountList accumulates the
            // records of all groups in the order the groups are enumerated.
            foreach (int accountGroup in new MstTypeGroup().AccountsGroup)
            {
                List<PartyMstData> DataList = lh.GetTop50PartyMstDataList(accountGroup);

                PaymentAccountList.AddRange(DataList);
            }

            // Replaces the empty list assigned above with the branch master records fetched by
            // type id.
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.BRN));

            // Keeps session master records of executive type, excluding group 1 and any record
            // whose Inactive flag is 1. Records with other Inactive values stay in the list.
            ExecutiveList = (from x in LoginUserSession._LoginMstDataList where (x.TypeId.Equals(Convert.ToInt32(MstTypeId.EXE)) && x.GroupId != 1 && x.Inactive != 1)
                             select x).ToList();
        }

        /// <summary>
        /// GetAgreementStatusList
        /// </summary>
        public List<MstType> GetAgreementStatusList()
        {
            List<MstType> AgreementStatusList = new List<MstType>();
            // Builds one MstType per AgreementStatus value, in the order Enum.GetValues returns
            // them. Each takes the enum's integer as its Id and its description as its name. The
            // result is returned and not stored in AgreementsStatusList.
            foreach (AgreementStatus enumValue in Enum.GetValues(typeof(AgreementStatus)))
            {
                int TypeId = Convert.ToInt32(enumValue);
                MstType mData = new MstType(TypeId,
                      LoginUserSession.GetEnumDescription(enumValue));
                AgreementStatusList.Add(mData);
            }
           return AgreementStatusList;
        }


        /// <summary>
        /// GetHeaderDataXElementForAgreementsStatus
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForAgreementsStatus()
        {
            // Wraps a single HeaderData element in a Header element. Most ids are written as fixed
            // zeros; only the date, branch, hirer (as ContraAccountId), executive and remarks come
            // from _headerData. A null Remarks fails because XAttribute rejects null values.
            XElement dataHeaderEle = new XElement("Header");

            // DueDate, RefBillDate and LRDate are always today's date formatted as yyyy-MM-dd.
            // BRSClearDate takes the session default date.
            XElement addHeaderDataXEle = new XElement(
                                "HeaderData",
                                new XAttribute("MenuItemId", _menuItemId),
                                 new XAttribute("TransId", _transId),
                                new XAttribute("Date", _headerData.DateAsString),
                                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                new XAttribute("LocationId", 0),
                                new XAttribute("AccountId", 0),
                                new XAttribute("ContraAccountId", _headerData.HirerName.BaseData.Id),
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
                                new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")),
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
            dataHeaderEle.Add(addHeaderDataXEle);

            return dataHeaderEle;
        }


        public XElement GetAgreementsStatusHeaderDataXEle()
        {
            // Produces AgreementsHeader containing one AgreementsHeaderData element. FinanceTypeId
            // carries the selected agreement status id, HypothecatedCompanyId carries
            // AgreementTransId, and FinanceDate and FinalPaymentDate are set to today.
            XElement dataXEle = new XElement("AgreementDetailsData");
            XElement AddBodyXEle = new XElement("AgreementsHeader");
            XElement AgreementsHeaderXEle = new XElement(
                                              "AgreementsHeaderData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("AgreementNo", string.Empty),
                                                new XAttribute("HirerNameId", _headerData.HirerName.BaseData.Id),
                                                new XAttribute("AmountGiven", _headerData.AmountGiven),
                                                new XAttribute("InterestRate", _headerData.InterestRate),
                                                new XAttribute("Installments", _headerData.Installments),
                                                new XAttribute("InterestAccountId", 0),
                                                new XAttribute("FinanceTypeId", _headerData.AgreementStatus.Id),
                                                new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                new XAttribute("Interest", _headerData.Interest),
                                                new XAttribute("Remarks", string.Empty),
                                                new XAttribute("HypothecatedCompanyId", _headerData.AgreementTransId),
                                                new XAttribute("FinalPaymentDate", DateTime.Now.ToString("yyyy-MM-dd"))
                                                );

            // An empty AgreementDetailsData element is nested inside AgreementsHeaderData, not
            // beside it, before the header is wrapped.
            AgreementsHeaderXEle.Add(dataXEle);
            AddBodyXEle.Add(AgreementsHeaderXEle);

            return AddBodyXEle;
        }

        /// <summary>
        /// GetAgreementsStatusBodyDataXElement  
        /// </summary>
        /// <returns></returns>
        public XElement GetAgreementsStatusBodyDataXElement()
        {
            XElement AgreementsStatusXEle = new XElement("AgreementsStatus");

            //foreach grid here
            int i = 0;

            // Emits one AgreementsStatusData element per receipt row in collection order. An empty
            // collection yields a bare AgreementsStatus element.
            foreach (AgreementsPenaltiesChargesReceiptsData ptcData in _bodyReceiptsDataSource)
            {
                i = i + 1;
                // Renumbers the rows themselves as well as the XML, so after saving the first row
                // has RNo 1, the second RNo 2, and so on, whatever values they held before.
                ptcData.RNo = i;
                // The InstallmentAmount attribute is written from PenaltiesAndChargesPaid, and
                // AgreementsStatusReceiptsBodyFillingatEdit reads it back into that same property.
                // InstrumentDate uses today when ReceivedDate is null or empty. Otherwise it
                // parses ReceivedDate with the current culture and reformats it as yyyy-MM-dd.
                XElement AddBodyXEle = new XElement(
                                              "AgreementsStatusData",
                                                new XAttribute("MenuItemId", _menuItemId),
                                                new XAttribute("TransId", _transId),
                                                new XAttribute("RNo", i),

                                                new XAttribute("AgreementNo", string.Empty),
                                                new XAttribute("FinanceTypeId", 0),
                                                new XAttribute("HirerNameId", 0),
                                                new XAttribute("InstallmentNo", ptcData.InstallmentNo),
                                                new XAttribute("InstallmentDate", ptcData.InstallmentDate),
                                                new XAttribute("InstallmentAmount", ptcData.PenaltiesAndChargesPaid),
                                                new XAttribute("PrincipalAmount", ptcData.PrincipalAmount),
                                                new XAttribute("InterestAmount", ptcData.InterestAmount),
                                                new XAttribute("AmountPaid", ptcData.ReceivedAmount),
                                                new XAttribute("PaymentAccountId", 0),
                                                new XAttribute("PrincipalPaid", ptcData.PrincipalPaid),
                                                new XAttribute("InterestPaid", ptcData.InterestPaid),
                                                new XAttribute("InstrumentNo", ptcData.InstrumentNo),
                                                new XAttribute("InstrumentDate", string.IsNullOrEmpty(ptcData.ReceivedDate) ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(ptcData.ReceivedDate).ToString("yyyy-MM-dd")),
                                                new XAttribute("InstrumentDetails", ptcData.InstrumentDetails),
                                                new XAttribute("AgreementTransId", 0),
                                                new XAttribute("PenaltiesAndCharges", ptcData.PenaltiesOrCharges),
                                                new XAttribute("LineInfo", ptcData.LineInfo)
                                                );

                AgreementsStatusXEle.Add(AddBodyXEle);
            }

            return AgreementsStatusXEle;
        }

        /// <summary>
        /// AgreementsStatusHeaderFilling
        /// </summary>
        /// <param name="dataXEle"></param>
        public void AgreementsStatusHeaderFilling(XElement dataXEle)
        {
            // Reads only children named AgreementsStatusHeaderData. If several match, the last
            // one's values win. Each listed attribute must exist and parse, or the method throws
            // partway and leaves earlier fields already updated.
            foreach (XElement selctedEle in dataXEle.Elements())
            {
                if (selctedEle.Name.ToString() == "AgreementsStatusHeaderData")
                {
                    _headerData.HirerName = lh.GetPartyMstData(Convert.ToInt64(selctedEle.Attribute("HirerName").Value));
                    _headerData.FinanceDate = selctedEle.Attribute("FinanceDate").Value;
                    _headerData.FinalPaymentDate = selctedEle.Attribute("FinalPaymentDate").Value;
                    _headerData.AmountGiven = Convert.ToDecimal(selctedEle.Attribute("AmountGiven").Value);
                    _headerData.InterestRate = Convert.ToDecimal(selctedEle.Attribute("InterestRate").Value);
                    _headerData.Installments = Convert.ToInt32(selctedEle.Attribute("Installments").Value);
                    _headerData.Interest = Convert.ToDecimal(selctedEle.Attribute("Interest").Value);
                    _headerData.PenaltiesOrCharges = Convert.ToDecimal(selctedEle.Attribute("PenaltiesAndCharges").Value);
                    _headerData.NoOfEmiPaid = Convert.ToInt32(selctedEle.Attribute("NoofEMIsPaid").Value);
                    _headerData.EMI = Convert.ToDecimal(selctedEle.Attribute("InstallmentAmount").Value);
                    _headerData.AmountPaid = Convert.ToDecimal(selctedEle.Attribute("AmountPaid").Value);
                    // Clamps the balance at zero. With TotalAmount 1000 and AmountPaid 400 the
                    // balance is 600; with AmountPaid 1200 it is 0 rather than -200.
                    if (_headerData.TotalAmount - _headerData.AmountPaid > decimal.Zero)
                        _headerData.BalanceAmount = _headerData.TotalAmount - _headerData.AmountPaid;
                    else
                        _headerData.BalanceAmount = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// AgreementsStatusReceiptsBodyFilling
        /// </summary>
        /// <param name="dataXEle"></param>
        public void AgreementsStatusReceiptsBodyFilling(XElement dataXEle)
        {
            // Appends one receipt row per child element without clearing the collection, so
            // calling it twice duplicates every row.
            foreach (XElement selctedEle in dataXEle.Elements())
            {
                AgreementsPenaltiesChargesReceiptsData dataMst = new AgreementsPenaltiesChargesReceiptsData();
                dataMst.InstallmentNo = selctedEle.Attribute("InstallmentNo").Value;
                dataMst.InstallmentDate = selctedEle.Attribute("InstallmentDate").Value;
                dataMst.PrincipalAmount = Convert.ToDecimal(selctedEle.Attribute("PrincipalAmount").Value);
                dataMst.InterestAmount = Convert.ToDecimal(selctedEle.Attribute("InterestAmount").Value);
                dataMst.InstallmentAmount = Convert.ToDecimal(selctedEle.Attribute("InstallmentAmount").Value);
                dataMst.PenaltiesOrCharges = Convert.ToDecimal(selctedEle.Attribute("PenaltiesAndCharges").Value);
                dataMst.ReceivedAmount = Convert.ToDecimal(selctedEle.Attribute("AmountPaid").Value);
                // Reads the PrinciplePaid attribute, a different name from the PrincipalPaid
                // attribute that the edit-time loader and the body builder use.
                dataMst.PrincipalPaid = Convert.ToDecimal(selctedEle.Attribute("PrinciplePaid").Value);
                dataMst.InterestPaid = Convert.ToDecimal(selctedEle.Attribute("InterestPaid").Value);
                dataMst.PenaltiesAndChargesPaid = Convert.ToDecimal(selctedEle.Attribute("PenaltiesAndChargesPaid").Value);
                // The balance is not clamped here: installment 1000 plus charges 50 minus received
                // 600 gives 450, and a receipt of 1100 on a 1000 installment gives -100.
                dataMst.BalanceAmount = (dataMst.InstallmentAmount + dataMst.PenaltiesOrCharges) - dataMst.ReceivedAmount;
                // ReceivedDate is optional. When it is absent the row keeps whatever default its
                // class gives it.
                if (selctedEle.Attribute("ReceivedDate") != null)
                {
                    dataMst.ReceivedDate = selctedEle.Attribute("ReceivedDate").Value;
                }
                _bodyReceiptsDataSource.Add(dataMst);

            }
        }

        /// <summary>
        /// AgreementsStatusReceiptsBodyFillingatEdit
        /// </summary>
        /// <param name="dataXEle"></param>
        public void AgreementsStatusReceiptsBodyFillingatEdit(XElement dataXEle)
        {
            // Like the plain receipt loader it appends rows without clearing. Afterwards it
            // recomputes the header totals over the whole collection, so rows added by earlier
            // calls are counted too.
            foreach (XElement selctedEle in dataXEle.Elements())
            {
                AgreementsPenaltiesChargesReceiptsData dataMst = new AgreementsPenaltiesChargesReceiptsData();
                dataMst.InstallmentNo = selctedEle.Attribute("InstallmentNo").Value;
                dataMst.InstallmentDate = selctedEle.Attribute("InstallmentDate").Value;
                dataMst.PrincipalAmount = Convert.ToDecimal(selctedEle.Attribute("PrincipalAmount").Value);
                dataMst.InterestAmount = Convert.ToDecimal(selctedEle.Attribute("InterestAmount").Value);
                // Derives the installment from its parts instead of reading an attribute:
                // principal 800 plus interest 200 gives 1000.
                dataMst.InstallmentAmount = Convert.ToDecimal(dataMst.PrincipalAmount + dataMst.InterestAmount);
                dataMst.PenaltiesOrCharges = Convert.ToDecimal(selctedEle.Attribute("PenaltiesAndCharges").Value);
                dataMst.ReceivedAmount = Convert.ToDecimal(selctedEle.Attribute("AmountPaid").Value);

                dataMst.PrincipalPaid = Convert.ToDecimal(selctedEle.Attribute("PrincipalPaid").Value);
                dataMst.InterestPaid = Convert.ToDecimal(selctedEle.Attribute("InterestPaid").Value);
                // Takes the InstallmentAmount attribute because
                // GetAgreementsStatusBodyDataXElement writes PenaltiesAndChargesPaid under that
                // name.
                dataMst.PenaltiesAndChargesPaid = Convert.ToDecimal(selctedEle.Attribute("InstallmentAmount").Value);
                
                if (selctedEle.Attribute("InstrumentDate") != null)
                {
                    // Parses InstrumentDate and stores it as a culture-dependent short date
                    // string. GetAgreementsStatusBodyDataXElement later parses that string again
                    // as ReceivedDate.
                    dataMst.ReceivedDate = Convert.ToDateTime(selctedEle.Attribute("InstrumentDate").Value).ToShortDateString();
                }
                dataMst.InstrumentNo = selctedEle.Attribute("InstrumentNo").Value;
                dataMst.InstrumentDetails = selctedEle.Attribute("InstrumentDetails").Value;
                dataMst.LineInfo = selctedEle.Attribute("LineInfo").Value;
                _bodyReceiptsDataSource.Add(dataMst);
            }

            // Counts an installment as paid only on an exact match. A row of 1000 plus 50 charges
            // with 1050 received counts; 1000 or 1100 received does not.
            var paidinstallments = _bodyReceiptsDataSource.Where(x => (x.InstallmentAmount + x.PenaltiesOrCharges).Equals(Convert.ToDecimal(x.ReceivedAmount))).ToList();
            _headerData.NoOfEmiPaid = paidinstallments.Count;

            // Charges and amount paid are totals over all rows, replacing any values
            // AgreementsStatusHeaderFilling set.
            _headerData.PenaltiesOrCharges = _bodyReceiptsDataSource.Sum(x => (Convert.ToDecimal(x.PenaltiesOrCharges)));
            _headerData.AmountPaid = _bodyReceiptsDataSource.Sum(x=>(Convert.ToDecimal(x.ReceivedAmount)));
            // Unlike the header loader this balance is not clamped. For example, AmountGiven
            // 10000, Interest 2000 and charges 150 with 4000 paid gives 8150, and overpayment
            // gives a negative value.
            _headerData.BalanceAmount = (_headerData.AmountGiven + _headerData.Interest + _headerData.PenaltiesOrCharges) -_headerData.AmountPaid;
        }

        /// <summary>
        /// AgreementsStatusPenaltyBodyFilling
        /// </summary>
        /// <param name="dataXEle"></param>
        public void AgreementsStatusPenaltyBodyFilling(XElement dataXEle)
        {
        }

        /// <summary>
        /// AgreementStatusDetailsFilling
        /// </summary>
        /// <param name="statusXele"></param>
        public void AgreementStatusDetailsFilling(XElement statusXele)
        {
            // Processes every child in turn, so the last child's status, remarks and insurance
            // details overwrite those of earlier ones.
            foreach (XElement xele in statusXele.Elements())
            {
                // A missing or empty AgreementStatusId, or an id with no match in
                // AgreementsStatusList, falls back to a new MstType for AgreementStatus.New. A
                // non-numeric id throws in Convert.ToInt64.
                if (xele.Attribute("AgreementStatusId") != null && !string.IsNullOrEmpty(xele.Attribute("AgreementStatusId").Value))
                {
                 var status = AgreementsStatusList.Where(x => x.Id.Equals(Convert.ToInt64(xele.Attribute("AgreementStatusId").Value))).ToList();
                    if (status != null && status.Count > 0)
                    {
                        _headerData.AgreementStatus = status[0];                    
                    }
                    else
                        _headerData.AgreementStatus = new MstType(Convert.ToInt64(AgreementStatus.New), LoginUserSession.GetEnumDescription(AgreementStatus.New));
                }
                else
                    _headerData.AgreementStatus = new MstType(Convert.ToInt64(AgreementStatus.New), LoginUserSession.GetEnumDescription(AgreementStatus.New));
                // Remarks is required on every child. A missing attribute throws a
                // NullReferenceException.
                _headerData.Remarks = xele.Attribute("Remarks").Value;
                if (xele.HasElements)
                {
                    // Searches exactly three levels below the child for InsuranceDetailsData
                    // elements and ignores matches at any other depth.
                    // _headerData.InsuranceDetailsData must already refer to an object for the
                    // assignments to succeed.
                    foreach (XElement subEle in xele.Elements().Elements().Elements())
                    {
                        if (subEle.Name.ToString() == "InsuranceDetailsData")
                        {
                            _headerData.InsuranceDetailsData.InsuranceCompany = subEle.Attribute("InsuranceCompany").Value;
                            _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(subEle.Attribute("InsurancePremium").Value);
                            _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(subEle.Attribute("InsuranceExpiryDate").Value);
                        }                        
                    }
                }
            }
        }
    }
}
