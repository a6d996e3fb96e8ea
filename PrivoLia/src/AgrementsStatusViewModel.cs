/*
 * Backs an agreement status screen: it loads branch, executive and payment-account lookups when
 * built, turns agreement XML into a header object and an observable list of receipt rows, and
 * turns that state back into XML. Data comes in through the filling methods, which write into
 * _headerData and append to _bodyReceiptsDataSource without clearing it. It goes out through the
 * three XElement builders, which read the same two objects. AgreementsStatusList must be filled
 * before AgreementStatusDetailsFilling runs, and the header's AmountGiven and Interest should be
 * loaded before AgreementsStatusReceiptsBodyFillingatEdit, which derives header totals from them.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using BrivaVio;
using System.Windows.Interop;
using System.Drawing.Imaging;

namespace PrivoLia
{
    public class AgrementsStatusViewModel
	{
        /// <summary>
        /// One header object is shared by every filling method and XML builder. The builders
        /// dereference its Branch, HirerName and Executive, so those must be set before any XML is
        /// built.
        /// </summary>
        public AgrementsStatusHeaderData _headerData;
        public PreClosureData _preClosureData;
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<PartyMstData> PaymentAccountList;
        /// <summary>
        /// Receipt rows for the grid. Being an ObservableCollection, each Add made by the filling
        /// methods raises a change notification, and the row order here decides the RNo numbers
        /// written out.
        /// </summary>
        public ObservableCollection<AgreementsPenaltiesChargesReceiptsData> _bodyReceiptsDataSource;
        public ObservableCollection<AgreementsPenaltiesChargesBodyData> _bodyPenaltiesDataSource;
        private ListHelper lh;
        private Int32 _menuItemId;
        public Int64 _transId;
        private string _vs;
        private Int64 _userId;
        public List<string> AgreementNosList;
        /// <summary>
        /// Used by AgreementStatusDetailsFilling to resolve status ids. The constructor leaves it
        /// empty, so ids only resolve after a caller fills it, for example with the result of
        /// GetAgreementStatusList.
        /// </summary>
        public List<MstType> AgreementsStatusList;

        public AgrementsStatusViewModel(Int32 menuItemId, Int32 transId, string vs, Int64 userId)
        {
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
            MstTypeGroup mstTypeGrpMdl = new MstTypeGroup();

            List<PartyMstData> LstPM = new List<PartyMstData>();
            // The list returned for each account group id is appended in the order AccountsGroup
            // yields the ids. AddRange does not merge duplicates, so a party returned for two
            // groups appears twice.
            foreach (Int32 _Accounts in mstTypeGrpMdl.AccountsGroup)
            {
                LstPM = lh.GetTop50PartyMstDataList(_Accounts);
                PaymentAccountList.AddRange(LstPM);
            }       
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branches));
            // Executives come from the session's master list rather than from a ListHelper query.
            // Records with GroupId 1 or Inactive 1 are dropped.
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.GroupId != 1 && x.Inactive != 1).ToList();
        }

        /// <summary>
        /// Builds a fresh list, pairing each AgreementStatus value's integer with its description,
        /// in the order Enum.GetValues returns them. The result is only returned; it is not stored
        /// in AgreementsStatusList.
        /// </summary>
        public List<MstType> GetAgreementStatusList()
        {
            List<MstType> AgreementStStatusList = new List<MstType>();
            foreach (AgreementStatus _ADetails in Enum.GetValues(typeof(AgreementStatus)))
			{
			    Int32 key = Convert.ToInt32(_ADetails);
	            MstType dst = new MstType(key, LoginUserSession.GetEnumDescription(_ADetails));
                AgreementStStatusList.Add(dst);
	        }
		    return AgreementStStatusList;
        }

        public XElement GetHeaderDataXElementForAgreementsStatus()
        {
            // Produces Header wrapping one HeaderData element. Only Date, BranchId,
            // ContraAccountId (the hirer's party id), ExecutiveId and Remarks come from
            // _headerData. The due, reference and LR dates are today as yyyy-MM-dd, BRSClearDate
            // is the session default date, and every other id is 0 or empty. A null Remarks makes
            // the XAttribute constructor throw ArgumentNullException.
            XElement xHeaders = new XElement("Header");
            XElement xHeaderData = new XElement("HeaderData", new XAttribute("MenuItemId",_menuItemId), new XAttribute("TransId", _transId),
                                new XAttribute("Date",_headerData.DateAsString ), new XAttribute("DueDate",DateTime.Now.ToString("yyyy-MM-dd") ), new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                new XAttribute("LocationId",0 ), new XAttribute("AccountId", 0), new XAttribute("ContraAccountId", _headerData.HirerName.BaseData.Id),
                                new XAttribute("VATAccountId",0 ), new XAttribute("RoundoffAccountId", 0), new XAttribute("VoucherTypeId",0 ), new XAttribute("ExecutiveId", _headerData.Executive.Id),
                                new XAttribute("DepartmentId",0 ), new XAttribute("DivisionId",0 ), new XAttribute("ProjectId",0 ), new XAttribute("ProfitCentreId", 0),
                                new XAttribute("CostCentreId", 0), new XAttribute("WarehouseId",0 ), new XAttribute("AreaId",0 ), new XAttribute("BeatId",0 ), new XAttribute("RouteId",0 ), new XAttribute("TaxTypeId",0 ),
                                new XAttribute("PriceListId",0 ), new XAttribute("AgentId",0 ), new XAttribute("TransporterId", 0), new XAttribute("OrderVNoId", 0), new XAttribute("MRVNoId", 0),
                                new XAttribute("RefBillNo", string.Empty), new XAttribute("RefBillDate", DateTime.Now.ToString("yyyy-MM-dd")), new XAttribute("LRNo", string.Empty), 
                                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),new XAttribute("Remarks", _headerData.Remarks),new XAttribute("CSTAccountId",0 ),
                                new XAttribute("TaxClassId",0 ),new XAttribute("ServiceTaxAccountId",0 ), new XAttribute("BEDAccountId",0 ),new XAttribute("EdCessAccountId",0 ),
                                new XAttribute("SHEdCessAccountId",0 ),new XAttribute("Broker",0 ),new XAttribute("Waybill",0 ), new XAttribute("Vehicle",0 ),new XAttribute("Driver",0 ),
                                new XAttribute("CurrencyId",0 ), new XAttribute("ExchangeRateTypeId",0 ), new XAttribute("ExchangeRate",0 ), new XAttribute("BinId",0 ),
                                new XAttribute("BRSStatus",string.Empty ),new XAttribute("BRSClearDate",LoginUserSession._defaultDate));
            xHeaders.Add(xHeaderData);
            return xHeaders;
        }

        public XElement GetAgreementsStatusHeaderDataXEle()
        {
            // The result nests as AgreementsHeader, then AgreementsHeaderData holding the
            // attributes, then an empty AgreementDetailsData child. The element returned is the
            // outer AgreementsHeader, not the AgreementDetailsData created first.
            XElement xHeaders = new XElement("AgreementDetailsData");
            XElement xHeadersData = new XElement("AgreementsHeader");
            // FinanceTypeId carries the selected status id and HypothecatedCompanyId carries
            // AgreementTransId. AgreementNo and Remarks are written empty, and both dates are
            // today.
            XElement xAgreementsStatusHeaderData = new XElement("AgreementsHeaderData", new XAttribute("MenuItemId", _menuItemId),
                                    new XAttribute("TransId", _transId),new XAttribute("AgreementNo", string.Empty), new XAttribute("HirerNameId", _headerData.HirerName.BaseData.Id),
                                    new XAttribute("AmountGiven", _headerData.AmountGiven), new XAttribute("InterestRate", _headerData.InterestRate), new XAttribute("Installments", _headerData.Installments),
                                    new XAttribute("InterestAccountId", 0), new XAttribute("FinanceTypeId", _headerData.AgreementStatus.Id), new XAttribute("FinanceDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                    new XAttribute("Interest", _headerData.Interest), new XAttribute("Remarks", string.Empty),new XAttribute("HypothecatedCompanyId",_headerData.AgreementTransId),
                                    new XAttribute("FinalPaymentDate", DateTime.Now.ToString("yyyy-MM-dd")));
            xAgreementsStatusHeaderData.Add(xHeaders);
            xHeadersData.Add(xAgreementsStatusHeaderData);
            return xHeadersData;
        }

        public XElement GetAgreementsStatusBodyDataXElement()
        {
            XElement xBody = new XElement("AgreementsStatus");
            // Rows are numbered from 1 in collection order, and each number is stored back into
            // the row's RNo, so calling this changes the bound rows. An empty collection yields an
            // empty AgreementsStatus element.
            Int32 _RNo = 0;
            foreach (AgreementsPenaltiesChargesReceiptsData _ARDetails in _bodyReceiptsDataSource)
            {
                _RNo++;
                _ARDetails.RNo = _RNo;
                // The instrument date is written from the received date shown in the row, or as today when the row has none.
                XElement xAgreementsStatusData = new XElement("AgreementsStatusData", new XAttribute("MenuItemId", _menuItemId),new XAttribute("TransId",_transId),
                                            new XAttribute("RNo",_RNo), new XAttribute("AgreementNo", string.Empty), new XAttribute("FinanceTypeId", 0), new XAttribute("HirerNameId", 0),
                                            new XAttribute("InstallmentNo", _ARDetails.InstallmentNo), new XAttribute("InstallmentDate", _ARDetails.InstallmentDate), new XAttribute("InstallmentAmount", _ARDetails.PenaltiesAndChargesPaid),
                                            new XAttribute("PrincipalAmount", _ARDetails.PrincipalAmount), new XAttribute("InterestAmount", _ARDetails.InterestAmount),new XAttribute("AmountPaid", _ARDetails.ReceivedAmount),
                                            new XAttribute("PaymentAccountId", 0), new XAttribute("PrincipalPaid", _ARDetails.PrincipalPaid),new XAttribute("InterestPaid", _ARDetails.InterestPaid),
                                            new XAttribute("InstrumentNo", _ARDetails.InstrumentNo), new XAttribute("InstrumentDate", string.IsNullOrEmpty(_ARDetails.ReceivedDate) ? DateTime.Now.ToString("yyyy-MM-dd") : Convert.ToDateTime(_ARDetails.ReceivedDate).ToString("yyyy-MM-dd")),
                                            new XAttribute("InstrumentDetails", _ARDetails.InstrumentDetails),new XAttribute("AgreementTransId", 0), new XAttribute("PenaltiesAndCharges", _ARDetails.PenaltiesOrCharges),
                                            new XAttribute("LineInfo",_ARDetails.LineInfo ));
                // The InstallmentAmount attribute is filled from PenaltiesAndChargesPaid and
                // AmountPaid from ReceivedAmount. AgreementsStatusReceiptsBodyFillingatEdit reads
                // both back into the same properties. A non-empty ReceivedDate that
                // Convert.ToDateTime cannot parse throws FormatException.
                xBody.Add(xAgreementsStatusData);
            }
            return xBody;
        }

        public void AgreementsStatusHeaderFilling(XElement dataXEle)
        {
            // Only children named AgreementsStatusHeaderData are read, and each match overwrites
            // the header, so with several the last one wins. A missing attribute makes .Value
            // throw NullReferenceException, and a non-numeric value makes the Convert call throw
            // FormatException. HirerName holds an id that ListHelper resolves to a party.
            foreach (XElement xHeaderData in dataXEle.Elements())
            {
                if (xHeaderData.Name.ToString() == "AgreementsStatusHeaderData")
                {
                    _headerData.HirerName = lh.GetPartyMstData(Convert.ToInt64(xHeaderData.Attribute("HirerName").Value));
                    _headerData.FinanceDate = xHeaderData.Attribute("FinanceDate").Value;
                    _headerData.FinalPaymentDate = xHeaderData.Attribute("FinalPaymentDate").Value;
                    _headerData.AmountGiven = Convert.ToDecimal(xHeaderData.Attribute("AmountGiven").Value);
                    _headerData.InterestRate = Convert.ToDecimal(xHeaderData.Attribute("InterestRate").Value);
                    _headerData.Installments = Convert.ToInt32(xHeaderData.Attribute("Installments").Value);
                    _headerData.Interest = Convert.ToDecimal(xHeaderData.Attribute("Interest").Value);
                    _headerData.PenaltiesOrCharges = Convert.ToDecimal(xHeaderData.Attribute("PenaltiesAndCharges").Value);
                    _headerData.NoOfEmiPaid = Convert.ToInt32(xHeaderData.Attribute("NoofEMIsPaid").Value);
                    _headerData.EMI = Convert.ToDecimal(xHeaderData.Attribute("InstallmentAmount").Value);
                    _headerData.AmountPaid = Convert.ToDecimal(xHeaderData.Attribute("AmountPaid").Value);
                    // The balance is clamped at zero. With TotalAmount 12000, an AmountPaid of
                    // 5000 gives 7000, while 12500 gives 0 rather than -500.
                    if ((_headerData.TotalAmount - _headerData.AmountPaid) > 0)
                        _headerData.BalanceAmount =  _headerData.TotalAmount- _headerData.AmountPaid;
                    else
                        _headerData.BalanceAmount = 0;
                }
            }
        }

        public void AgreementsStatusReceiptsBodyFilling(XElement dataXEle)
        {
            // Each child becomes one row appended after any existing rows; nothing is cleared, so
            // calling this twice doubles the rows. ReceivedDate is the only optional attribute.
            foreach (XElement xBodyData in dataXEle.Elements())
            {
                AgreementsPenaltiesChargesReceiptsData _APDetails = new AgreementsPenaltiesChargesReceiptsData();
                _APDetails.InstallmentNo = xBodyData.Attribute("InstallmentNo").Value;
                _APDetails.InstallmentDate = xBodyData.Attribute("InstallmentDate").Value;
                _APDetails.PrincipalAmount = Convert.ToDecimal(xBodyData.Attribute("PrincipalAmount").Value);
                _APDetails.InterestAmount = Convert.ToDecimal(xBodyData.Attribute("InterestAmount").Value);
                _APDetails.InstallmentAmount = Convert.ToDecimal(xBodyData.Attribute("InstallmentAmount").Value);
                _APDetails.PenaltiesOrCharges = Convert.ToDecimal(xBodyData.Attribute("PenaltiesAndCharges").Value);
                _APDetails.ReceivedAmount = Convert.ToDecimal(xBodyData.Attribute("AmountPaid").Value);
                // Here paid principal is read from an attribute named PrinciplePaid, whereas the
                // edit loader reads PrincipalPaid.
                _APDetails.PrincipalPaid = Convert.ToDecimal(xBodyData.Attribute("PrinciplePaid").Value);
                _APDetails.InterestPaid = Convert.ToDecimal(xBodyData.Attribute("InterestPaid").Value);
                _APDetails.PenaltiesAndChargesPaid = Convert.ToDecimal(xBodyData.Attribute("PenaltiesAndChargesPaid").Value);
                // The row balance is installment plus penalties minus received, and it is not
                // clamped. For example, 1000 + 50 − 800 gives 250, and a receipt of 1100 gives
                // −50.
                _APDetails.BalanceAmount = _APDetails.InstallmentAmount + _APDetails.PenaltiesOrCharges - _APDetails.ReceivedAmount;
                if (xBodyData.Attribute("ReceivedDate") != null)
                {
                    _APDetails.ReceivedDate = xBodyData.Attribute("ReceivedDate").Value;
                }
                _bodyReceiptsDataSource.Add(_APDetails);
            }
        }

         public void AgreementsStatusReceiptsBodyFillingatEdit(XElement dataXEle)
        {
            // Reads rows in the layout that GetAgreementsStatusBodyDataXElement writes and appends
            // them to any existing rows.
            foreach (XElement xBodyData in dataXEle.Elements())
            {
                AgreementsPenaltiesChargesReceiptsData _APDetails = new AgreementsPenaltiesChargesReceiptsData();
                _APDetails.InstallmentNo = xBodyData.Attribute("InstallmentNo").Value;
                _APDetails.InstallmentDate = xBodyData.Attribute("InstallmentDate").Value;
                _APDetails.PrincipalAmount = Convert.ToDecimal(xBodyData.Attribute("PrincipalAmount").Value);
                _APDetails.InterestAmount = Convert.ToDecimal(xBodyData.Attribute("InterestAmount").Value);
                // The installment is rebuilt from principal plus interest rather than read. In
                // this layout the InstallmentAmount attribute holds the penalties-and-charges paid
                // value, which goes to PenaltiesAndChargesPaid below.
                _APDetails.InstallmentAmount = Convert.ToDecimal(_APDetails.PrincipalAmount + _APDetails.InterestAmount);
                _APDetails.PenaltiesOrCharges = Convert.ToDecimal(xBodyData.Attribute("PenaltiesAndCharges").Value);
                _APDetails.ReceivedAmount = Convert.ToDecimal(xBodyData.Attribute("AmountPaid").Value);
                _APDetails.PrincipalPaid = Convert.ToDecimal(xBodyData.Attribute("PrincipalPaid").Value);
                _APDetails.InterestPaid = Convert.ToDecimal(xBodyData.Attribute("InterestPaid").Value);
                _APDetails.PenaltiesAndChargesPaid = Convert.ToDecimal(xBodyData.Attribute("InstallmentAmount").Value);
                // When present, the instrument date becomes ReceivedDate in the current culture's
                // short date format. The XML writer later parses that string with
                // Convert.ToDateTime. InstrumentNo, InstrumentDetails and LineInfo are required.
                if (xBodyData.Attribute("InstrumentDate") != null)
                {
                    _APDetails.ReceivedDate = Convert.ToDateTime(xBodyData.Attribute("InstrumentDate").Value).ToShortDateString();
                }
                _APDetails.InstrumentNo = xBodyData.Attribute("InstrumentNo").Value;
                _APDetails.InstrumentDetails = xBodyData.Attribute("InstrumentDetails").Value;
                _APDetails.LineInfo = xBodyData.Attribute("LineInfo").Value;
                _bodyReceiptsDataSource.Add(_APDetails);
            }
            // Header totals are computed over the whole collection, including rows that were
            // present before this call. A row counts as a paid EMI only when installment plus
            // penalties equals the received amount exactly: 1000 + 50 with 1050 received counts,
            // but 1049 or 1100 does not.
            List<AgreementsPenaltiesChargesReceiptsData> _PenAndChrData = _bodyReceiptsDataSource.Where(x => (x.InstallmentAmount+x.PenaltiesOrCharges).Equals(Convert.ToDecimal(x.ReceivedAmount))).ToList();
            _headerData.NoOfEmiPaid = _PenAndChrData.Count;
            _headerData.PenaltiesOrCharges = _bodyReceiptsDataSource.Sum(x => Convert.ToDecimal(x.PenaltiesOrCharges));
            _headerData.AmountPaid = _bodyReceiptsDataSource.Sum(x => Convert.ToDecimal(x.ReceivedAmount));
            // Unlike AgreementsStatusHeaderFilling, this balance is not clamped, and it relies on
            // AmountGiven and Interest already being set. For example, 10000 + 2000 + 150 − 4000
            // gives 8150.
            _headerData.BalanceAmount = (_headerData.AmountGiven + _headerData.Interest + _headerData.PenaltiesOrCharges) - _headerData.AmountPaid;
        }

        public void AgreementsStatusPenaltyBodyFilling(XElement dataXEle)
        {
        }

        public void AgreementStatusDetailsFilling(XElement statusXele)
        {

            // Each child sets the status and remarks, so with several children the last one
            // decides. A missing or empty AgreementStatusId, or an id not found in
            // AgreementsStatusList, falls back to the EMI status; a non-numeric id throws in
            // Convert.ToInt64.
            foreach (XElement xele in statusXele.Elements())
            {
                if (xele.Attribute("AgreementStatusId") != null && !string.IsNullOrEmpty(xele.Attribute("AgreementStatusId").Value))
                {
                    List<MstType> FinancestatusList = (from x in AgreementsStatusList where x.Id.Equals(Convert.ToInt64(xele.Attribute("AgreementStatusId").Value)) select x).ToList<MstType>();
                    if (FinancestatusList != null && FinancestatusList.Count > 0)
                    { _headerData.AgreementStatus = FinancestatusList[0]; }
                    else
                        _headerData.AgreementStatus = new MstType(Convert.ToInt64(AgreementStatus.EMI), LoginUserSession.GetEnumDescription(AgreementStatus.EMI));
                }
                else
                    _headerData.AgreementStatus = new MstType(Convert.ToInt64(AgreementStatus.EMI), LoginUserSession.GetEnumDescription(AgreementStatus.EMI));
                
                // Remarks is required; a child without it throws NullReferenceException.
                _headerData.Remarks = xele.Attribute("Remarks").Value;
                if (xele.HasElements)
                {

                    // Insurance data is searched three levels below the child, among the children
                    // of its grandchildren. Any InsuranceDetailsData found there overwrites
                    // company, premium and expiry date, and each of those attributes must be
                    // present and parseable.
                    foreach (XElement insXele in xele.Elements().Elements().Elements())
                    {
                        if (insXele.Name.ToString() == "InsuranceDetailsData")
                        {
                            _headerData.InsuranceDetailsData.InsuranceCompany = insXele.Attribute("InsuranceCompany").Value;
                            _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(insXele.Attribute("InsurancePremium").Value);
                            _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(insXele.Attribute("InsuranceExpiryDate").Value);
                        }

                    }
                }
            }
        }
  }
}
