/*
 * Holds the data behind a finance receipt settlement: the constructor loads lookup lists for
 * branches, executives, voucher types, hirers and cash or bank accounts, and the other methods
 * read or write the shared _headerData record. GetHeaderDataXElement and
 * GetFinanceReceiptsHeaderDataXElement turn _headerData into two XML blocks, the first mostly
 * fixed zeros around a few chosen IDs. FillValuesOfTheTransactionForTheEditedVoucherNo walks a
 * loaded transaction and hands its Header and Settlements elements to private fillers. Those
 * fillers match IDs against the lookup lists, so the lists must be loaded first, as the
 * constructor does. FinanceReceiptsSettlementsHeaderFilling reads agreement totals and derives the
 * balance.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// DataViewModel For Finance Receipts Settlements
    /// </summary>
    public class FinanceReceiptsSettlementsViewModel
    {
        public int _menuItemId;
        /// <summary>
        /// TransId is written into both XML blocks. HeaderFillingValues sets it from the loaded
        /// data in edit mode and back to 0 otherwise.
        /// </summary>
        public long _transId = 0;
        /// <summary>
        /// The one record that both XML builders read and every filling method overwrites.
        /// </summary>
        public FinanceReceiptsSettlementsData _headerData;
        public FinanceReceiptsSettlementsData _summaryData;
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        /// <summary>
        /// Filled only by AddRange in ComboBoxesList, unlike the other lists, which are replaced. A
        /// second call to ComboBoxesList therefore appends the same accounts again.
        /// </summary>
        public List<PartyMstData> InterestAccountList = new List<PartyMstData>();
        public List<CommonMstData> HirerNameList = new List<CommonMstData>();
        /// <summary>
        /// Collects each distinct AgreementNo seen in loaded settlement rows, in first-seen order.
        /// </summary>
        public List<string> AgreementNosList = new List<string>();

        ListHelper lh;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="menuItemId"></param>
        public FinanceReceiptsSettlementsViewModel(int menuItemId)
        {
            // lh must be assigned before ComboBoxesList runs, because that method calls it for
            // every list except executives and voucher types.
            lh = new ListHelper();
            _menuItemId = menuItemId;
            _headerData = new FinanceReceiptsSettlementsData();
            _summaryData = new FinanceReceiptsSettlementsData();
            ComboBoxesList();
        }

        /// <summary>
        /// ComboBoxesList
        /// </summary>
        public void ComboBoxesList()
        {
            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branches));
            // Executives and voucher types come from the session's cached master list rather than
            // from ListHelper. Entries are kept only when TypeId matches, GroupId is not 1 and
            // Inactive is not 1.
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            VoucherTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.VoucherTypes)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            HirerNameList = lh.GetCommonMstDataList(MstTypeId.ChitFundMemberInfo);

            MstTypeGroup mstTypeGroup = new MstTypeGroup();

            // Each group id in CashBankAccountsGroup adds its accounts from the helper.
            // InterestAccountList thus mixes accounts from every group, and the fillers search it
            // for both the payment and interest accounts.
            foreach (int intX in mstTypeGroup.CashBankAccountsGroup)
            {
                var accounts = lh.GetTop50PartyMstDataList(intX);
                InterestAccountList.AddRange(accounts);
            }
        }


        /// <summary>
        /// get Header Data For Xml Element
        /// </summary>
        /// <returns>XElement</returns>
        public XElement GetHeaderDataXElement()
        {
            // Produces Header > HeaderData. Branch, PaymentAccount, VoucherType, Executive and
            // InterestAccount must all be non-null, or reading their Id throws
            // NullReferenceException. A null Remarks makes the XAttribute constructor throw.
            XElement element = new XElement("Header");

            XElement headerHdr = new XElement("HeaderData",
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

            element.Add(headerHdr);

            return element;
        }

        public XElement GetFinanceReceiptsHeaderDataXElement()
        {
            // AgreementNo is always written empty, while AgreementTransId carries _headerData's
            // value. Several attribute names differ from the property they read: TotalBalance
            // comes from BalanceAmount, and Principal, Interest and PenaltyOrCharges come from the
            // "Paid" properties.
            XElement element = new XElement("FinanceReceiptsSettlementsHeader");

            XElement headerHdr = new XElement("FinanceReceiptsSettlementsHeaderData",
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

            element.Add(headerHdr);

            return element;
        }


        /// <summary>
        /// Fill the values  of the Transaction For the Edited VoucherNo
        /// </summary>
        /// <param name="editedDataXEle">XElement type</param>
        /// <param name="editMode">bool</param>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // Only two levels under the root are examined: each child of the root, then its
            // children. Among those, only elements named Header or Settlements are handled, and
            // any other name is ignored.
            foreach (var tranHdr in editedDataXEle.Elements())
            {
                foreach (var xElement in tranHdr.Elements())
                {
                    switch (xElement.Name.ToString())
                    {
                        case "Header":
                            HeaderFillingValues(xElement, editMode);
                            break;
                        case "Settlements":
                            SettlementsFillingValues(xElement, editMode);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Header Data Filling
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        private void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Every child element overwrites the same fields, so with several children the last
            // one wins. A missing attribute throws NullReferenceException at .Value, and a
            // non-numeric id throws FormatException.
            foreach (XElement xEle in headerXEle.Elements())
            {
                // Outside edit mode the TransId is reset to 0 while the other values are still
                // copied, so later XML carries TransId 0 with the loaded data.
                if (editMode)
                    _transId = Convert.ToInt64(xEle.Attribute("TransId").Value);
                else
                    _transId = 0;

                _headerData.Date = Convert.ToDateTime(xEle.Attribute("Date").Value);

                // If no branch in BranchList has this id, Branch keeps whatever value it had
                // before.
                List<PartyMstData> branchIdList = BranchList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("BranchId").Value))).ToList();
                if (branchIdList != null && branchIdList.Count > 0)
                {
                    _headerData.Branch = branchIdList[0];
                }

                // Executive and voucher type are resolved through ListHelper against the filtered
                // lists built in ComboBoxesList.
                _headerData.Executive = lh.GetCommonMstDataByGivenList(xEle.Attribute("ExecutiveId").Value, ExecutiveList);
                _headerData.VoucherType = lh.GetCommonMstDataByGivenList(xEle.Attribute("VoucherTypeId").Value, VoucherTypeList);

                _headerData.Remarks = xEle.Attribute("Remarks").Value;

                // AccountId fills PaymentAccount and BEDAccountId fills InterestAccount. Both are
                // looked up in InterestAccountList, and a missing match leaves the previous value.
                List<PartyMstData> accountIdList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("AccountId").Value))).ToList();
                if (accountIdList != null && accountIdList.Count > 0)
                {
                    _headerData.PaymentAccount = accountIdList[0];
                }

                List<PartyMstData> BEDAccountIdList = InterestAccountList.Where(x => x.BaseData.Id.Equals(Convert.ToInt64(xEle.Attribute("BEDAccountId").Value))).ToList();
                if (BEDAccountIdList != null && BEDAccountIdList.Count > 0)
                {
                    _headerData.InterestAccount = BEDAccountIdList[0];
                }



            }
        }

        /// <summary>
        /// Settlements Data Filling
        /// </summary>
        /// <param name="headerXEle"></param>
        /// <param name="editMode"></param>
        private void SettlementsFillingValues(XElement headerXEle, bool editMode)
        {
            // Each settlement row adds its AgreementNo to AgreementNosList only if it is not
            // already there. All other values overwrite _headerData, so with several rows the last
            // row's values remain.
            foreach (XElement xEle in headerXEle.Elements())
            {
                if (!AgreementNosList.Contains(xEle.Attribute("AgreementNo").Value))
                {
                    AgreementNosList.Add(xEle.Attribute("AgreementNo").Value);
                }
                _headerData.AgreementNo = xEle.Attribute("AgreementNo").Value;
                _headerData.AgreementTransId = Convert.ToInt64(xEle.Attribute("AgreementTransId").Value);
                // HirerNameId is passed to GetCommonMstData as the raw string here.
                // FinanceReceiptsSettlementsHeaderFilling converts it to long first.
                _headerData.HirerName = lh.GetCommonMstData(xEle.Attribute("HirerNameId").Value);
                _headerData.FinanceDate = xEle.Attribute("FinanceDate").Value;
                _headerData.FinalPaymentDate = xEle.Attribute("FinalPaymentDate").Value;
                _headerData.AmountGiven = Convert.ToDecimal(xEle.Attribute("AmountGiven").Value);
                _headerData.LoanInterest = Convert.ToDecimal(xEle.Attribute("Interest").Value);
                _headerData.InterestRate = Convert.ToDecimal(xEle.Attribute("InterestRate").Value);
                _headerData.Installments = Convert.ToInt32(xEle.Attribute("Installments").Value);
                _headerData.PenaltiesAndCharges = Convert.ToDecimal(xEle.Attribute("PenaltyOrCharges").Value);
                _headerData.AmountPaid = Convert.ToDecimal(xEle.Attribute("AmountPaid").Value);

                _headerData.PrincipalBalance = Convert.ToDecimal(xEle.Attribute("PrincipalBalance").Value);
                _headerData.InterestBalance = Convert.ToDecimal(xEle.Attribute("InterestBalance").Value);
                _headerData.PenaltiesAndChargesBalance = Convert.ToDecimal(xEle.Attribute("PenaltyOrChargesBalance").Value);
                _headerData.SettlementAmount = Convert.ToDecimal(xEle.Attribute("SettlementAmount").Value);
                _headerData.PaymentAmount = Convert.ToDecimal(xEle.Attribute("PaymentAmount").Value);
                _headerData.PrincipalPayment = Convert.ToDecimal(xEle.Attribute("PrincipalPayment").Value);
                _headerData.InterestPayment = Convert.ToDecimal(xEle.Attribute("InterestPayment").Value);
                _headerData.PenaltiesAndChargesPayment = Convert.ToDecimal(xEle.Attribute("PenaltyOrChargesPayment").Value);
                _headerData.InstrumentNo = xEle.Attribute("InstrumentNo").Value;
                _headerData.InstrumentDate = Convert.ToDateTime(xEle.Attribute("InstrumentDate").Value);
                _headerData.InstrumentDetails = xEle.Attribute("InstrumentDetails").Value;

                // VehicleDetails and InsuranceDetails elements are looked for exactly four levels
                // below the row; elements at any other depth are not visited. Inside each one,
                // every child overwrites the same VehicleDetailsData or InsuranceDetailsData
                // fields, so the last child wins.
                if (xEle.HasElements)
                {
                    foreach (XElement xEle1 in xEle.Elements().Elements().Elements().Elements())
                    {
                        if (xEle1.Name.ToString() == "VehicleDetails")
                        {
                            foreach (XElement xEle2 in xEle1.Elements())
                            {
                                _headerData.VehicleDetailsData.VehicleNo = xEle2.Attribute("VehicleNo").Value;
                                _headerData.VehicleDetailsData.ChassisNo = xEle2.Attribute("ChassisNo").Value;
                                _headerData.VehicleDetailsData.EngNo = xEle2.Attribute("EngNo").Value;
                                // The date is parsed with the current culture, and a value it
                                // cannot parse throws FormatException.
                                _headerData.VehicleDetailsData.MfgDate = Convert.ToDateTime(xEle2.Attribute("ManufacturingDate").Value);
                                _headerData.VehicleDetailsData.Model = lh.GetCommonMstData(xEle2.Attribute("ModelId").Value);
                                _headerData.VehicleDetailsData.Color = lh.GetCommonMstData(xEle2.Attribute("ColorId").Value);
                            }
                        }
                        else if (xEle1.Name.ToString() == "InsuranceDetails")
                        {
                            foreach (XElement xEle2 in xEle1.Elements())
                            {
                                _headerData.InsuranceDetailsData.InsuranceCompany = xEle2.Attribute("InsuranceCompany").Value;
                                _headerData.InsuranceDetailsData.InsurancePremium = Convert.ToDecimal(xEle2.Attribute("InsurancePremium").Value);
                                _headerData.InsuranceDetailsData.InsuranceExpiryDate = Convert.ToDateTime(xEle2.Attribute("InsuranceExpiryDate").Value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filling the Finance Receipts Settlements Header 
        /// </summary>
        /// <param name="dataXEle">XEle</param>
        public void FinanceReceiptsSettlementsHeaderFilling(XElement dataXEle)
        {
            // AmountPaid is read from every child element whatever its name, so each child must
            // carry that attribute. The remaining fields are read only from elements named
            // FinanceReceiptsSettlementData.
            foreach (var mHdr in dataXEle.Elements())
            {
                _headerData.AmountPaid = Convert.ToDecimal(mHdr.Attribute("AmountPaid").Value);

                if (mHdr.Name.ToString() == "FinanceReceiptsSettlementData")
                {

                    // Here the hirer id is converted to long before lookup, unlike in
                    // SettlementsFillingValues.
                    _headerData.HirerName = lh.GetCommonMstData(Convert.ToInt64(mHdr.Attribute("HirerName").Value));
                    _headerData.FinanceDate = mHdr.Attribute("FinanceDate").Value;
                    _headerData.FinalPaymentDate = mHdr.Attribute("FinalPaymentDate").Value;
                    _headerData.AmountGiven = Convert.ToDecimal(mHdr.Attribute("AmountGiven").Value);
                    _headerData.InterestRate = Convert.ToDecimal(mHdr.Attribute("InterestRate").Value);
                    _headerData.Installments = Convert.ToInt32(mHdr.Attribute("Installments").Value);
                    // PenaltiesAndCharges is not read from this element. The balance below uses
                    // whatever value _headerData already holds for it.
                    _headerData.LoanInterest = Convert.ToDecimal(mHdr.Attribute("Interest").Value);
                    // The balance is amount given plus LoanInterest plus PenaltiesAndCharges
                    // minus AmountPaid. LoanInterest is the interest read just above. For example,
                    // 10000 + 1200 + 0 - 4000 gives 7200.
                    _headerData.BalanceAmount = _headerData.AmountGiven + _headerData.LoanInterest + _headerData.PenaltiesAndCharges - _headerData.AmountPaid;
                    // InstallmentAmount is read after the balance and takes no part in it.
                    _headerData.InstallmentAmount = Convert.ToDecimal(mHdr.Attribute("InstallmentAmount").Value);
                }
            }
        }

    }
}
