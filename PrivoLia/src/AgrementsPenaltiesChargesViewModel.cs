/*
 * Holds the state of a penalties-and-charges entry for one agreement: a header record, an editable
 * grid of charge rows kept ending in one blank row, and a list of installment receipts. The
 * constructor loads the lookup lists that the XML readers later use to turn stored ids back into
 * branch, executive, voucher type, penalty and account items. Agreement details and receipts
 * arrive through the two Filling methods, and a saved voucher is reloaded through
 * FillValuesOfTheTransactionForTheEditedVoucherNo. HeaderValidation and BodyValidation check the
 * members that GetHeaderDataXElement and GetBodyDataXEle then read to build the Header and
 * PenaltyCharges elements.
 */
using BrivaVio;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    public class AgrementsPenaltiesChargesViewModel
    {
        #region Fields...

        private int _menuItemId;
        /// <summary>
        /// Zero for a new voucher; set from the stored TransId when a voucher is reloaded in edit
        /// mode, and written into the header element and every body row element.
        /// </summary>
        public long _transId;
        private string _vs;
        private long _userId;

        /// <summary>
        /// Shared helper for the id-to-item lookups against the lists below and for loading the
        /// branch and account lists.
        /// </summary>
        ListHelper lh;
        public AgrementsPenaltiesChargesData _headerData;
        public AgreementsPenaltiesChargesBodyData _bodyData;
        public AgreementsPenaltiesChargesBodyData _summaryData;
        /// <summary>
        /// Grid rows; the last entry is a blank entry row that GetBodyDataXEle and BodyValidation
        /// skip, and APCBodyFillingValues replaces.
        /// </summary>
        public ObservableCollection<AgreementsPenaltiesChargesBodyData> _bodyDataSource;
        /// <summary>
        /// Filled only by AgreementsPenaltiesBodyFilling, which appends without clearing, so
        /// repeated calls add the same receipts again.
        /// </summary>
        public ObservableCollection<AgreementsPenaltiesChargesReceiptsData> _bodyReceiptsDataSource;

        /// <summary>
        /// Built in the constructor by appending, in group order, the list returned for each
        /// cash/bank group id.
        /// </summary>
        public List<PartyMstData> AccountList = new List<PartyMstData>();
        public List<PartyMstData> BranchList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> PenaltyList;
        public List<CommonMstData> HirerNameList;
        public List<string> agreementNoList;

        public List<int> InstallmentNoList;
        #endregion Fields...

        public AgrementsPenaltiesChargesViewModel(int menuItemId, long transId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            _vs = vs;
            _userId = userId;

            lh = new ListHelper();
            _headerData = new AgrementsPenaltiesChargesData();
            _summaryData = new AgreementsPenaltiesChargesBodyData();
            _bodyDataSource = new ObservableCollection<AgreementsPenaltiesChargesBodyData>();
            _bodyReceiptsDataSource = new ObservableCollection<AgreementsPenaltiesChargesReceiptsData>();
            _bodyData = new AgreementsPenaltiesChargesBodyData();
            // Adding this empty row gives the grid its trailing blank row before any data is
            // loaded.
            _bodyDataSource.Add(_bodyData);

            agreementNoList = new List<string>();

            BranchList = lh.GetTop50PartyMstDataList(Convert.ToInt32(MstTypeId.Branches));
            // Each list keeps only session master entries of its own type whose GroupId is not 1
            // and whose Inactive flag is not 1.
            ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executives)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            VoucherTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.VoucherTypes)) && x.GroupId != 1 && x.Inactive != 1).ToList();
            PenaltyList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.ProductCategories)) && x.GroupId != 1 && x.Inactive != 1).ToList();

            MstTypeGroup mstTypeGroup = new MstTypeGroup();
            // Each group's list is appended in turn, so an account present in two groups appears
            // twice.
            foreach (int groupId in mstTypeGroup.CashBankAccountsGroup)
            {
                List<PartyMstData> partyMstDataList = lh.GetTop50PartyMstDataList(groupId);
                AccountList.AddRange(partyMstDataList);
            }

            InstallmentNoList = new List<int>();
        }

        #region Xml...

        /// <summary>
        /// Reads agreement details three levels below dataXEle: each child supplies AmountPaid, and
        /// its grandchildren named AgreementsData or AgreementsInstallmentsData fill the agreement
        /// fields and the EMI. Other grandchild names are ignored.
        /// </summary>
        public void AgreementsPenaltiesHeaderFilling(XElement dataXEle)
        {
            foreach(XElement element in dataXEle.Elements())
            {
                // Set once per top-level child, so with several children the last one's AmountPaid
                // stays.
                _headerData.AmountPaid = Convert.ToDecimal(element.Attribute("AmountPaid").Value);
                foreach (XElement subElement in element.Elements())
                {
                    foreach(XElement subEle in subElement.Elements())
                    {
                        if(subEle.Name.ToString()=="AgreementsData")
                        {
                            _headerData.HirerName = lh.GetCommonMstDataByGivenList(Convert.ToInt64(subEle.Attribute("HirerNameId").Value),HirerNameList);
                            _headerData.FinanceDate = subEle.Attribute("FinanceDate").Value;
                            _headerData.FinalPaymentDate = subEle.Attribute("FinalPaymentDate").Value;
                            _headerData.AmountGiven = Convert.ToDecimal(subEle.Attribute("AmountGiven").Value);
                            _headerData.InterestRate = Convert.ToDecimal(subEle.Attribute("InterestRate").Value);
                            _headerData.Installments = Convert.ToInt32(subEle.Attribute("Installments").Value);
                            _headerData.Interest = Convert.ToDecimal(subEle.Attribute("Interest").Value);
                        }
                        else if(subEle.Name.ToString()=="AgreementsInstallmentsData")
                        {
                            // Each AgreementsInstallmentsData element overwrites EMI, so the last
                            // one read wins.
                            _headerData.EMI = Convert.ToDecimal(subEle.Attribute("InstallmentAmount").Value);
                            // Uses AmountGiven and Interest already stored, so AgreementsData must
                            // come before AgreementsInstallmentsData. Example: given 10000,
                            // interest 2000, paid 3000 gives a balance of 9000.
                            _headerData.BalanceAmount = _headerData.AmountGiven + _headerData.Interest - _headerData.AmountPaid;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns each child of dataXEle into one receipt row; every attribute read must exist or
        /// Value throws on the null attribute.
        /// </summary>
        public void AgreementsPenaltiesBodyFilling(XElement dataXEle)
        {
            foreach (XElement element in dataXEle.Elements())
            {
                AgreementsPenaltiesChargesReceiptsData _bodyReceiptsData = new AgreementsPenaltiesChargesReceiptsData();
                _bodyReceiptsData.InstallmentNo = element.Attribute("InstallmentNo").Value;
                _bodyReceiptsData.InstallmentDate = element.Attribute("InstallmentDate").Value;
                _bodyReceiptsData.InstallmentAmount = Convert.ToDecimal(element.Attribute("InstallmentAmount").Value);
                _bodyReceiptsData.ReceivedAmount = Convert.ToDecimal(element.Attribute("ReceivedAmount").Value);
                _bodyReceiptsData.PenaltiesOrCharges = Convert.ToDecimal(element.Attribute("PenaltiesOrCharges").Value);
                _bodyReceiptsDataSource.Add(_bodyReceiptsData);
            }
        }

        /// <summary>
        /// Builds the Header element with one HeaderData child; Branch, VoucherType and Executive
        /// must be non-null, which HeaderValidation checks. Most ids are fixed at 0, DueDate and
        /// LRDate take today's date as yyyy-MM-dd, and the agreement number travels in LRNo.
        /// Remarks must not be null, since XAttribute rejects a null value.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement voucherTransactionsXEle = new XElement("Header");
            XElement headerDataXEle = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Date", _headerData.DateAsString),
               new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
               new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
               new XAttribute("LocationId", 0),
               new XAttribute("AccountId", 0),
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
               new XAttribute("RefBillNo", ""),
               new XAttribute("RefBillDate", ""),
               new XAttribute("LRNo", _headerData.AgreementNo),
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
               new XAttribute("BRSStatus", ""),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );

            voucherTransactionsXEle.Add(headerDataXEle);

            return voucherTransactionsXEle;
        }

        /// <summary>
        /// Emits one PenaltyChargesData element per grid row except the trailing blank row, and
        /// only for rows with a positive Amount. RNo counts every row, skipped ones too, so amounts
        /// 500, 0, 300 and a blank row give RNo 1 and 3.
        /// </summary>
        public XElement GetBodyDataXEle()
        {
            int rNo = 0;

            XElement _bodyDataXEle = new XElement("PenaltyCharges");

            foreach(AgreementsPenaltiesChargesBodyData bodyData in _bodyDataSource)
            {
                rNo++;
                // The last row is the blank entry row and is never written.
                if (rNo < _bodyDataSource.Count)
                {
                    if(bodyData.Amount > 0)
                    {
                        XElement BodyDataXEle = new XElement("PenaltyChargesData",
                                       new XAttribute("MenuItemId", _menuItemId),
                                       new XAttribute("TransId", _transId),
                                       new XAttribute("RNo", rNo),
                                       new XAttribute("AgreementNo", _headerData.AgreementNo),
                                       new XAttribute("InstallmentNo", bodyData.InstallmentNo),
                                       new XAttribute("PenaltyChargeTypeId", bodyData.Penalty.Id),
                                       new XAttribute("AccountId", bodyData.Account.BaseData.Id),
                                       new XAttribute("Amount", bodyData.Amount),
                                       new XAttribute("LineInfo", bodyData.LineInfo)
                           );

                        _bodyDataXEle.Add(BodyDataXEle);
                    }
                }
            }
            return _bodyDataXEle;
        }

        /// <summary>
        /// The header is valid when it has a date, an agreement number, an executive, a voucher
        /// type and a branch with an Id above 0.
        /// </summary>
        public Boolean HeaderValidation()
        {
            Boolean result = false;

            // Branch is tested for null here before its Id is read below.
            if (!String.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && !String.IsNullOrEmpty(_headerData.AgreementNo) && _headerData.Executive != null && _headerData.VoucherType != null)
            {
                if (_headerData.Branch.BaseData.Id > 0)
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Walks the grandchildren of editedDataXEle and hands each to GetSubElements. With
        /// editMode false the header loader sets _transId to 0 instead of the stored value.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            foreach (XElement element in editedDataXEle.Elements())
            {
                foreach (XElement subEle in element.Elements())
                {
                    GetSubElements(subEle, editMode);
                }
            }
        }

        /// <summary>
        /// Elements named other than Header or PenaltyCharges are ignored.
        /// </summary>
        private void GetSubElements(XElement XEle, bool editMode)
        {
            if (XEle.Name.ToString() == "Header")
            {
                APCHeaderFillingValues(XEle, editMode);
            }
            else if (XEle.Name.ToString() == "PenaltyCharges")
            {
                APCBodyFillingValues(XEle);
            }
        }

        /// <summary>
        /// Each child of Header overwrites the header fields, so with several children the last one
        /// wins. Ids become items only if present in the lists loaded by the constructor.
        /// </summary>
        private void APCHeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (XElement element in headerXEle.Elements())
            {
                if (editMode)
                { _transId = Convert.ToInt64(element.Attribute("TransId").Value); }
                else
                { _transId = 0; }
                // Convert.ToDateTime parses with the current culture.
                _headerData.Date = Convert.ToDateTime(element.Attribute("Date").Value);
                _headerData.Branch = lh.GetPartyMstDataByGivenList(Convert.ToInt64(element.Attribute("BranchId").Value), BranchList);
                _headerData.Executive = lh.GetCommonMstDataByGivenList(Convert.ToInt64(element.Attribute("ExecutiveId").Value), ExecutiveList);
                _headerData.VoucherType = lh.GetCommonMstDataByGivenList(Convert.ToInt64(element.Attribute("VoucherTypeId").Value),VoucherTypeList);
                _headerData.AgreementNo = element.Attribute("AgrementNo").Value;
            }
        }

        /// <summary>
        /// Removes the trailing blank row, appends the loaded rows after whatever else is in the
        /// grid, then adds a new blank row to end the list.
        /// </summary>
        private void APCBodyFillingValues(XElement bodyXEle)
        {
            // With an empty grid nothing is removed before the loaded rows are added.
            if (_bodyDataSource.Count > 0)
            {
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }
            foreach(XElement element in bodyXEle.Elements())
            {
                AgreementsPenaltiesChargesBodyData bodyData = new AgreementsPenaltiesChargesBodyData();

                bodyData.Account = lh.GetPartyMstDataByGivenList(Convert.ToInt64(element.Attribute("AccountId").Value), AccountList);
                bodyData.Penalty = lh.GetCommonMstDataByGivenList(Convert.ToInt64(element.Attribute("PenaltyChargeTypeId").Value),PenaltyList);
                bodyData.InstallmentNo = Convert.ToInt32(element.Attribute("InstallmentNo").Value);
                bodyData.Amount = Convert.ToDecimal(element.Attribute("Amount").Value);
                bodyData.LineInfo = element.Attribute("LineInfo").Value;
                _bodyDataSource.Add(bodyData);
            }
            _bodyDataSource.Add(new AgreementsPenaltiesChargesBodyData());
        }

        /// <summary>
        /// Returns true only when the grid has at least one row besides the trailing blank row and
        /// each such row has an account id, Amount and InstallmentNo above 0. The first failing row
        /// returns false at once; a grid holding only the blank row keeps result false.
        /// </summary>
        public Boolean BodyValidation()
        {
            Boolean result = false;

            if (_bodyDataSource != null && _bodyDataSource.Count > 0)
            {
                int rNo = 0;
                foreach (AgreementsPenaltiesChargesBodyData bodyData in _bodyDataSource)
                {
                    rNo++;
                    // The last row is the blank entry row and is not checked.
                    if (rNo < _bodyDataSource.Count)
                    {
                        if (bodyData.Account.BaseData.Id > 0 && bodyData.Amount > 0 && bodyData.InstallmentNo > 0)
                        {
                            result = true;
                        }
                        else
                        { return false; }
                    }
                }
            }
            return result;
        }
        #endregion Xml...
    }
}
