/*
 * Holds the data behind a finance receipt and settlement screen: lookup lists loaded at
 * construction, one shared _headerData record, and builders that turn that record into XML. The
 * constructor loads the lists first, and the XML fillers depend on that because they resolve
 * branch, executive, voucher type and account ids by searching those lists.
 * FillValuesOfTheTransactionForTheEditedVoucherNo walks a saved transaction and passes its Header
 * and Settlements parts to private fillers, and FinanceReceiptsSettlementsHeaderFilling loads
 * agreement figures and computes the balance. GetHeaderDataXElement and
 * GetFinanceReceiptsHeaderDataXElement then read _transId and _headerData back out, with most
 * header attributes written as fixed zeros or empty strings.
 */
using TalleTor;
using TalleTor.LandevelEnums;
using TalleTor.Constants;
using System.Collections.Generic;
using TalleTor.Helpers;
using System;
using System.Linq;
using System.Xml.Linq;

namespace CalneRio.FinMgmtModel
{
    public class FinanceReceiptsSettlementsViewModel
    {
        public int _menuItemId;
        /// <summary>
        /// Stays 0 unless HeaderFillingValues runs in edit mode and copies the saved TransId. Both
        /// XML builders write it as their TransId attribute.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// Shared record that the fillers overwrite and the builders read. GetHeaderDataXElement
        /// dereferences its Branch, PaymentAccount, VoucherType, Executive and InterestAccount, so
        /// each must be set before that call or it throws NullReferenceException.
        /// </summary>
        public FinanceReceiptsSettlementsData _headerData;
        public FinanceReceiptsSettlementsData _summaryData;
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        /// <summary>
        /// Filled by appending one list per account group id in ComboBoxesList. HeaderFillingValues
        /// also searches it for the payment account, not only for the interest account.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<CommonMstData> HirerNameList = new List<CommonMstData>();
        /// <summary>
        /// Gathers each distinct AgreementNo seen in Settlements elements. Nothing in this class
        /// clears it, so repeated fills keep adding new numbers.
        /// </summary>
        public List<string> AgreementNosList = new List<String>();
        ListHelper lh;

        public FinanceReceiptsSettlementsViewModel(int menuItemId)
        {
            // Must be created before ComboBoxesList runs, because every list load goes through it.
            lh = new ListHelper();

            _menuItemId = menuItemId;
            _headerData = new FinanceReceiptsSettlementsData();
            _summaryData = new FinanceReceiptsSettlementsData();

            // Loading the lists here lets the fillers match ids from XML against them later.
            ComboBoxesList();
        }

        /// <summary>
        /// Branch, executive, voucher type and hirer lists are replaced on each call.
        /// InterestAccountList is appended to instead, so a second call adds the same accounts
        /// again.
        /// </summary>
        public void ComboBoxesList() 
        {
            //Get the List of Branches from PartyMst
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.BranchesMst));

            //Get the combo box values for employee
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.EmployeesMst)) && x.GroupId != 1 && x.Inactive != 1).ToList();

            //Get the combo box values for voucher types
            VoucherTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.VoucherTypesMst)) && x.GroupId != 1 && x.Inactive != 1).ToList();

            // Unlike the executive and voucher type lists, this one is not filtered on GroupId or
            // Inactive here.
            HirerNameList = lh.GetCommonMstDataList(MstTypeId.HirersMst);

            //Get the List of Interest Accounts from PartyMst
            foreach (int AccountsId in new MstTypeGroup().CashBankODAccountsGroup)
            {
                // Each group id gives its own list, and AddRange concatenates them in the group's
                // order. Duplicate ids across groups are not removed.
                List<PartyMstData> tempInterestAccountList = lh.GetTop50PartyMstDataList(AccountsId);
                InterestAccountList.AddRange(tempInterestAccountList);
            }
        }

        /// <summary>
        /// Builds a Header element with one HeaderData child. DueDate and LRDate are today's date
        /// as yyyy-MM-dd, not values from _headerData. The interest account id goes out under
        /// BEDAccountId, and HeaderFillingValues reads it back from that same name, so the two must
        /// change together.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement HdrDataEle = new XElement("Header");

            //Creating inner element
            XElement InnerHdrDataEle = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),

                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsString),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", 0),
                new XAttribute("AccountId", _headerData.PaymentAccount.BaseData.Id),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", 0),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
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
                new XAttribute("BEDAccountId", _headerData.InterestAccount.BaseData.Id),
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
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));

            HdrDataEle.Add(InnerHdrDataEle);

            return HdrDataEle;
        }

        /// <summary>
        /// Builds the settlement header from the figures in _headerData. AgreementNo is always
        /// written empty, so only AgreementTransId links the row to its agreement. TotalBalance is
        /// the BalanceAmount computed in FinanceReceiptsSettlementsHeaderFilling. The paid columns
        /// come from the PrincipalPaid, InterestPaid and PenaltiesAndChargesPaid properties, not
        /// the *Payment properties that SettlementsFillingValues sets.
        /// </summary>
        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            XElement HdrDataEle = new XElement("FinanceReceiptsSettlementsHeader");

            //Creating inner element
            XElement InnerHdrDataEle = new XElement("FinanceReceiptsSettlementsHeaderData",
                new XAttribute("MenuItemId", _menuItemId),

                new XAttribute("TransId", _transId),
                new XAttribute("AgreementNo", string.Empty),
                new XAttribute("TotalBalance", _headerData.BalanceAmount),
                new XAttribute("PrincipalBalance", _headerData.PrincipalBalance),
                new XAttribute("InterestBalance", _headerData.InterestBalance),
                new XAttribute("PenaltyOrChargesBalance", _headerData.PenaltiesAndChargesBalance),
                new XAttribute("SettlementAmount", _headerData.SettlementAmount),
                new XAttribute("PaymentAmount", _headerData.PaymentAmount),
                new XAttribute("Principal", _headerData.PrincipalPaid),
                new XAttribute("Interest", _headerData.InterestPaid),
                new XAttribute("PenaltyOrCharges", _headerData.PenaltiesAndChargesPaid),
                new XAttribute("InstrumentNo", _headerData.InstrumentNo),
                new XAttribute("InstrumentDate", _headerData.InstrumentDateAsString),
                new XAttribute("InstrumentDetails", _headerData.InstrumentDetails),
                new XAttribute("AgreementTransId", _headerData.AgreementTransId));

            HdrDataEle.Add(InnerHdrDataEle);

            return HdrDataEle;
        }

        /// <summary>
        /// Expects a root whose children each contain Header and/or Settlements elements, two
        /// levels down. Any other element names are ignored, and matches are handled in document
        /// order.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            //The TransactionsSingleItemXEle is subset of the TransactionsXEle element
            foreach (XElement TransactionsSingleItemXEle in editedDataXEle.Elements())
            {
                foreach (XElement innerSingleItemXEle in TransactionsSingleItemXEle.Elements())
                {
                    if (innerSingleItemXEle.Name.ToString() == "Header")
                    {
                        HeaderFillingValues(innerSingleItemXEle, editMode);
                    }
                    else if (innerSingleItemXEle.Name.ToString() == "Settlements")
                    {
                        SettlementsFillingValues(innerSingleItemXEle, editMode);
                    }
                }
            }
        }

        /// <summary>
        /// Each child of the Header element is one HeaderData record. If there are several, each
        /// one overwrites _headerData and the last one wins.
        /// </summary>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HeaderInnerXEle in headerXEle.Elements())
            {
                // In edit mode the saved TransId is kept. Otherwise it is reset to 0, the same
                // value a fresh view model starts with.
                if (editMode == true)
                {
                    _transId = Convert.ToInt64(HeaderInnerXEle.Attribute("TransId").Value);
                }
                else
                {
                    _transId = 0;
                }
                _headerData.Date = Convert.ToDateTime(HeaderInnerXEle.Attribute("Date").Value);
                // Uses the first branch whose id matches. If none matches, Branch keeps its
                // previous value instead of being cleared.
                List<PartyMstData> tempBranchList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(HeaderInnerXEle.Attribute("BranchId").Value))).ToList();
                if (tempBranchList != null && tempBranchList.Count > 0)
                {
                    _headerData.Branch = tempBranchList[0];
                }
                // Executive and voucher type are resolved from the id string against the filtered
                // lists loaded in ComboBoxesList.
                _headerData.Executive = lh.GetCommonMstDataByGivenList(HeaderInnerXEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.VoucherType = lh.GetCommonMstDataByGivenList(HeaderInnerXEle.Attribute("VoucherTypeId").Value, VoucherTypeList);
                _headerData.Remarks = HeaderInnerXEle.Attribute("Remarks").Value;

                // The payment account is looked up in InterestAccountList, because no separate
                // payment account list exists. It is left unchanged when no id matches.
                List<PartyMstData> tempAccountsList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(HeaderInnerXEle.Attribute("AccountId").Value))).ToList();
                if (tempAccountsList != null && tempAccountsList.Count > 0)
                {
                    _headerData.PaymentAccount = tempAccountsList[0];
                }

                // Reads the interest account back from BEDAccountId, the attribute
                // GetHeaderDataXElement writes it to.
                List<PartyMstData> tempInterestAccountsList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(HeaderInnerXEle.Attribute("BEDAccountId").Value))).ToList();
                if (tempInterestAccountsList != null && tempInterestAccountsList.Count > 0)
                {
                    _headerData.InterestAccount = tempInterestAccountsList[0];
                }
            }
        }

        /// <summary>
        /// Each settlement child overwrites the agreement fields in _headerData, so the last child
        /// wins, but every distinct AgreementNo is kept in AgreementNosList. A missing attribute
        /// makes Attribute return null and .Value throw. An empty numeric or date string makes the
        /// Convert call throw FormatException.
        /// </summary>
        private void SettlementsFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement HeaderInnerXEle in headerXEle.Elements())
            {
                // Linear Contains check, so a repeated agreement number is listed only once.
                if(AgreementNosList.Contains(HeaderInnerXEle.Attribute("AgreementNo").Value) == false)
                {
                    AgreementNosList.Add(HeaderInnerXEle.Attribute("AgreementNo").Value);
                }
                // Unlike the list, the current agreement number is always replaced, even when it
                // was already seen.
                _headerData.AgreementNo = HeaderInnerXEle.Attribute("AgreementNo").Value;
                _headerData.AgreementTransId = Convert.ToInt64(HeaderInnerXEle.Attribute("AgreementTransId").Value);
                // HirerNameId is passed as a string here, while
                // FinanceReceiptsSettlementsHeaderFilling converts HirerName to Int64 first.
                _headerData.HirerName = lh.GetCommonMstData(HeaderInnerXEle.Attribute("HirerNameId").Value);
                _headerData.FinanceDate = HeaderInnerXEle.Attribute("FinanceDate").Value;
                _headerData.FinalPaymentDate = HeaderInnerXEle.Attribute("FinalPaymentDate").Value;
                _headerData.AmountGiven = Convert.ToDecimal(HeaderInnerXEle.Attribute("AmountGiven").Value);
                _headerData.LoanInterest = Convert.ToDecimal(HeaderInnerXEle.Attribute("Interest").Value);
                _headerData.InterestRate = Convert.ToDecimal(HeaderInnerXEle.Attribute("InterestRate").Value);
                _headerData.Installments = Convert.ToInt32(HeaderInnerXEle.Attribute("Installments").Value);
                _headerData.PenaltiesAndCharges = Convert.ToDecimal(HeaderInnerXEle.Attribute("PenaltyOrCharges").Value);
                _headerData.AmountPaid = Convert.ToDecimal(HeaderInnerXEle.Attribute("AmountPaid").Value);
                _headerData.PrincipalBalance = Convert.ToDecimal(HeaderInnerXEle.Attribute("PrincipalBalance").Value);
                _headerData.InterestBalance = Convert.ToDecimal(HeaderInnerXEle.Attribute("InterestBalance").Value);
                _headerData.PenaltiesAndChargesBalance = Convert.ToDecimal(HeaderInnerXEle.Attribute("PenaltyOrChargesBalance").Value);
                _headerData.SettlementAmount = Convert.ToDecimal(HeaderInnerXEle.Attribute("SettlementAmount").Value);
                _headerData.PaymentAmount = Convert.ToDecimal(HeaderInnerXEle.Attribute("PaymentAmount").Value);
                _headerData.PrincipalPayment = Convert.ToDecimal(HeaderInnerXEle.Attribute("PrincipalPayment").Value);
                _headerData.InterestPayment = Convert.ToDecimal(HeaderInnerXEle.Attribute("InterestPayment").Value);
                _headerData.PenaltiesAndChargesPayment = Convert.ToDecimal(HeaderInnerXEle.Attribute("PenaltyOrChargesPayment").Value);
                _headerData.InstrumentNo = HeaderInnerXEle.Attribute("InstrumentNo").Value;
                _headerData.InstrumentDate = Convert.ToDateTime(HeaderInnerXEle.Attribute("InstrumentDate").Value);
                _headerData.InstrumentDetails = HeaderInnerXEle.Attribute("InstrumentDetails").Value;

                // Child elements are optional. Without them, the vehicle and insurance data keep
                // whatever they held before.
                if (HeaderInnerXEle.HasElements)
                {
                    // Descends four levels below the settlement record, to its
                    // great-great-grandchildren, and only VehicleDetails and InsuranceDetails at
                    // that depth are read.
                    foreach (XElement innerElement in HeaderInnerXEle.Elements().Elements().Elements().Elements())
                    {
                        if (innerElement.Name.ToString() == "VehicleDetails")
                        {
                            foreach (XElement vehicleInnerXEle in innerElement.Elements())
                            {
                                // Each child of VehicleDetails overwrites the same fields, so only
                                // the last vehicle's values remain.
                                _headerData.VehicleDetailsData.VehicleNo = vehicleInnerXEle.Attribute("VehicleNo").Value;
                                _headerData.VehicleDetailsData.ChassisNo = vehicleInnerXEle.Attribute("ChassisNo").Value;
                                _headerData.VehicleDetailsData.EngNo = vehicleInnerXEle.Attribute("EngNo").Value;
                                _headerData.VehicleDetailsData.MfgDate = Convert.ToDateTime(vehicleInnerXEle.Attribute("ManufacturingDate").Value);
                                _headerData.VehicleDetailsData.Model = lh.GetCommonMstData(vehicleInnerXEle.Attribute("ModelId").Value);
                                _headerData.VehicleDetailsData.Color = lh.GetCommonMstData(vehicleInnerXEle.Attribute("ColorId").Value);
                            }
                        }
                        else if (innerElement.Name.ToString() == "InsuranceDetails")
                        {
                            foreach (XElement insuranceXEle in innerElement.Elements())
                            {
                                // As with vehicles, the last insurance child overwrites any
                                // earlier ones.
                                _headerData.InsuranceDetailsData.InsuranceCompany = insuranceXEle.Attribute("InsuranceCompany").Value;
                                _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(insuranceXEle.Attribute("InsurancePremium").Value);
                                _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(insuranceXEle.Attribute("InsuranceExpiryDate").Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads AmountPaid from every child before checking the element name. Every child,
        /// including AgreementsInstallmentsData, must therefore carry that attribute, and the last
        /// child's value is the one kept.
        /// </summary>
        public void FinanceReceiptsSettlementsHeaderFilling(XElement dataXEle)
        {
            foreach (XElement innerSingleItemXEle in dataXEle.Elements())
            {
                _headerData.AmountPaid = Convert.ToDecimal(innerSingleItemXEle.Attribute("AmountPaid").Value);
                if (innerSingleItemXEle.Name.ToString() == "FinanceReceiptsSettlementData")
                {
                    // HirerName must hold a numeric id, since Convert.ToInt64 throws on anything
                    // else.
                    _headerData.HirerName = lh.GetCommonMstData(Convert.ToInt64(innerSingleItemXEle.Attribute("HirerName").Value));
                    _headerData.FinanceDate = innerSingleItemXEle.Attribute("FinanceDate").Value;
                    _headerData.FinalPaymentDate = innerSingleItemXEle.Attribute("FinalPaymentDate").Value;
                    _headerData.AmountGiven = Convert.ToDecimal(innerSingleItemXEle.Attribute("AmountGiven").Value);
                    _headerData.InterestRate = Convert.ToDecimal(innerSingleItemXEle.Attribute("InterestRate").Value);
                    _headerData.Installments = Convert.ToInt32(innerSingleItemXEle.Attribute("Installments").Value);
                    _headerData.LoanInterest = Convert.ToDecimal(innerSingleItemXEle.Attribute("Interest").Value);
                    // BalanceAmount adds the LoanInterest read just above and PenaltiesAndCharges
                    // as it stands before this call, since it is not read from this element.
                    _headerData.BalanceAmount = _headerData.AmountGiven + _headerData.LoanInterest + _headerData.PenaltiesAndCharges - _headerData.AmountPaid;
                    // Read after the balance is computed and plays no part in it. For example,
                    // AmountGiven 100000, Interest 20000, PenaltiesAndCharges 500 and AmountPaid
                    // 30000 give BalanceAmount 90500.
                    _headerData.InstallmentAmount = Convert.ToDecimal(innerSingleItemXEle.Attribute("InstallmentAmount").Value);
                }
                else if (innerSingleItemXEle.Name.ToString() == "AgreementsInstallmentsData")
                {
                }
            }
        }
    }
}
