/*
 * Holds the state behind a point-of-sale accounting screen: header selections, item rows,
 * exchange, charges, coupon, bill-adjustment and voucher collections, plus master lookup lists.
 * The constructor builds the header, loads lookups through the list helper, creates empty
 * collections and picks the round-off account from general settings. The Update methods total the
 * row collections into one shared summary object. The validation methods read that summary and the
 * header to decide whether a bill may be saved. The collection, gift-voucher and amount checks
 * read only summary totals, so the Update methods must run first or those checks see stale
 * figures.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Linq;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using PrivoLia.TransactionsModel;
using TalleTor.Helpers;
using TalleTor.DataModel;

namespace PrivoLia
{
    public partial class AccountingPOSViewModelNew
    {
        /// <summary>
        /// Built in the constructor with a reference back to this view model, before any other step
        /// that touches the header.
        /// </summary>
        public AccountingPOSHeaderDataNew _headerData;
        public ObservableCollection<AccountingPOSBodyDataNew> _bodyDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public List<CouponsBodyData> _couponsDataSource;
        /// <summary>
        /// The single summary object that every Update method writes into and every amount
        /// validation reads from.
        /// </summary>
        public AccountingPOSSummaryDataNew _summaryData;
        public AccountingPOSSearchPanelData _searchPanelData;
        /// <summary>
        /// After construction this holds one item, the same object as _summaryData, so totals
        /// written into _summaryData also appear through this collection.
        /// </summary>
        public ObservableCollection<AccountingPOSSummaryDataNew> _summaryDataSource;
        public ObservableCollection<AccountingExchangeData> _exchangebodyDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<AccountingPOSMCPVNOBodyData> _mCPVNObodyDataSource;
        public int _baseMenuItemId;
        public int _menuItemId;
        long _userId;
        string _vs;


        /// <summary>
        /// Lookup lists for the header and rows; FillHeaderMasterDataByLoginSession loads some from
        /// the list helper by master type and sets the rest to new empty lists.
        /// </summary>
        public List<CommonMstData> ExecutiveList, VoucherTypeList, AgentList, TransporterList, ColorList,
            SizeList, BranchList, LocationList, StorageBinList, PartyList, SalesAccountList,
            CashAccountList, CardAccountList, LoyalityAccountList, CouponsAccountList, TaxTypeList,
            PriceListList, ProductList, TaxClassList, SchemesList, UnitList, WSProductList, ItemsList;

        public List<string> _userDefinedRequiredList = new List<string>();

        ObservableCollection<AccountingPOSBodyDataNew> _tempDataSource;
        public List<AccountingPOSBodyDataNew> beforeEditingList;
        public List<AccountingExchangeData> beforeEditingExchangeList;
        /// <summary>
        /// Stays 0 unless assigned elsewhere; the constructor does not set it.
        /// </summary>
        public long _transId = 0;
        public long _pendingId = 0;

        public LoyalityPointsData _loyalityPointsDefData;
        public CommonMstData _configurationParty;
        public List<AccountingPOSBodyDataNew> _searchPanelList;
        public List<CommonMstData> DiscStructureList;
        public List<MstType> SchemeTypeList;
        public List<XElement> ResultBillwiseApplicableSchemeList = new List<XElement>();
        MasterPropertiesHelper _mph;
        public MultipleCopyVNoBodyData _copyVnoData;
        public ObservableCollection<AccountingCreditVoucherData> _creditVoucherDataSource;
        public ObservableCollection<MultipleCopyVNoBodyData> _copyVNoDataSource;
        public ObservableCollection<GiftVouchersIssueHeaderData> _giftVouchersDataSource;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<AccountingPOSBodyDataNew> PrintableBCList = new List<AccountingPOSBodyDataNew>();
        public long _dayEndTransId = 0;


        /// <summary>
        /// The order of steps matters: the header and list helper must exist before lookups are
        /// loaded, and the header must exist before the round-off account is set on it.
        /// </summary>
        public AccountingPOSViewModelNew(int baseMenuItemId, int menuItemId, string vs, long userId)
        {
            _baseMenuItemId = baseMenuItemId;
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;

            _headerData = new AccountingPOSHeaderDataNew(this);
            // Must be assigned before FillHeaderMasterDataByLoginSession, which calls lh for every
            // loaded lookup list.
            lh = new ListHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            _configurationParty = new CommonMstData();
            FillHeaderMasterDataByLoginSession();

            _bodyDataSource = new ObservableCollection<AccountingPOSBodyDataNew>();
            _mCPVNObodyDataSource = new ObservableCollection<AccountingPOSMCPVNOBodyData>();
            _loyalityPointsDefData = new LoyalityPointsData();
            _exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _couponsDataSource = new List<CouponsBodyData>();
            _copyVnoData = new MultipleCopyVNoBodyData();

            _searchPanelData = new AccountingPOSSearchPanelData();
            _summaryData = new AccountingPOSSummaryDataNew(this);
            _summaryDataSource = new ObservableCollection<AccountingPOSSummaryDataNew>();
            // Puts the shared summary object into the collection, so it is the first element as
            // well as the field.
            _summaryDataSource.Add(_summaryData);

            _searchPanelList = new List<AccountingPOSBodyDataNew>();
            beforeEditingList = new List<AccountingPOSBodyDataNew>();
            beforeEditingExchangeList = new List<AccountingExchangeData>();

            // Runs after the header exists; in the non-posting case it copies whatever
            // SalesAccount the header holds at this moment.
            SetRoundoffAccountByLoginUserSession();

            _tempDataSource = new ObservableCollection<AccountingPOSBodyDataNew>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _creditVoucherDataSource = new ObservableCollection<AccountingCreditVoucherData>();
            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();
            _giftVouchersDataSource = new ObservableCollection<GiftVouchersIssueHeaderData>();
        }


        /// <summary>
        /// Makes one MstType for each SchemeType enum value, pairing its integer value with the
        /// description that LoginUserSession returns for it; the local list shadows the field,
        /// which FillHeaderMasterDataByLoginSession assigns from this result.
        /// </summary>
        public List<MstType> GetSchemeTypeList()
        {
            List<MstType> SchemeTypeList = new List<MstType>();
            foreach (var item in Enum.GetValues(typeof(SchemeType)))
            {
                // Gives the enum member's underlying integer value, which is used as the MstType
                // id.
                int intItem = Convert.ToInt32(item);
                MstType sch = new MstType(intItem, LoginUserSession.GetEnumDescription((Enum)item));
                SchemeTypeList.Add(sch);
            }
            return SchemeTypeList;
        }

        /// <summary>
        /// When general settings flag DoNotPostToSaleAccount as 1, round-off goes to the configured
        /// sales round-off account; any other value makes it share the header's sales account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var GeneralSettingRoundoffSettingsData = LoginUserSession._getGeneralSettingsData;

            if (GeneralSettingRoundoffSettingsData.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = GeneralSettingRoundoffSettingsData.SalesRoundoffAccount.BaseData;

            }
            else
            {
                // Assigns a reference, so a SalesAccount object chosen later is not picked up
                // unless this method runs again.
                _headerData.RoundoffAccount = _headerData.SalesAccount;

            }
        }


        /// <summary>
        /// Loads the header lookup lists; BranchList, PartyList, StorageBinList, SalesAccountList,
        /// CashAccountList, ProductList, WSProductList, ItemsList, SchemesList and
        /// LoyalityAccountList start empty here.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<CommonMstData>();
            SchemeTypeList = GetSchemeTypeList();

            ExecutiveList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPEEXECUTIVE));
            VoucherTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPEVOUCHERTYPES));
            AgentList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPEAGENT));
            DivisionList = lh.GetCommonMstDataList(MstTypeId.MSTTYPEDIVISION);
            TransporterList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPETRANSPORTER));
            ColorList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPECOLOR));
            SizeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPESIZE));
            UnitList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPEUNIT));
            PartyList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            TaxTypeList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPETAXTYPE));
            PriceListList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPEPRICELIST));
            LocationList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPELOCATION));
            TaxClassList = lh.GetCommonMstDataList(Convert.ToInt32(MstTypeId.MSTTYPETAXCLASS));
            ProductList = new List<CommonMstData>();
            WSProductList = new List<CommonMstData>();
            ItemsList = new List<CommonMstData>();
            SchemesList = new List<CommonMstData>();
            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.MSTTYPDISCOUNTSTRUCTURE);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.MSTTYPECURRENCY);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.MSTTYPEEXCHANGERATETYPE);
            LoyalityAccountList = new List<CommonMstData>();
            CouponsAccountList = lh.GetCommonMstDataList(MstTypeId.MSTTYPECOUPON);
        }


        /// <summary>
        /// A save needs a date string and all eight header selections; the null checks run first so
        /// the Id checks never read a missing object. For example, a header with every account
        /// chosen but a Location Id of 0 returns false.
        /// </summary>
        public bool TransactionValidForSaveInAccountingPOS()
        {
            if (
                    !string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null &&
                    _headerData.Location != null && _headerData.StorageBin != null && _headerData.Party != null && _headerData.SalesAccount != null &&
                    _headerData.CashAccount != null && _headerData.CardAccount != null && _headerData.ExSalesAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.Party.Id > 0 && _headerData.SalesAccount.Id > 0 &&
                _headerData.CashAccount.Id > 0 && _headerData.CardAccount.Id > 0 && _headerData.ExSalesAccount.Id > 0)
                    return true;
            }

            return false;
        }



        /// <summary>
        /// Returns false for an empty grid and stops at the first row whose product Id or quantity
        /// is not positive; true only when every row passes.
        /// </summary>
        public bool BodyValidation()
        {

            bool bodyValidation = false;

            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    if (item.Product.Id > 0 && item.Qty > 0)
                    {
                        bodyValidation = true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return bodyValidation;
        }

        /// <summary>
        /// For a non-credit bill the tenders must cover the bill; for a credit bill only a positive
        /// balance is required.
        /// </summary>
        public bool CollectionValidationForPOS()
        {
            if (_summaryData.CreditBill == 0)
            {
                // Example: BillValue 1000 with Cash 600, Card 300 and ExchangeAmount 100 sums to
                // 1000, which passes because equality counts.
                if ((_summaryData.Cash + _summaryData.Card + _summaryData.ExchangeAmount + _summaryData.CreditVoucherAmount + _summaryData.RedimValue + _summaryData.CouponsAmount
                + _summaryData.Adjusted + _summaryData.GiftVoucherAmount) >= _summaryData.BillValue) return true;
                else return false;           
            }
            else
            {
                // A credit bill with BalanceTotal 0 or less fails.
                if (_summaryData.BalanceTotal > 0)
                {
                    return true;
                }
                else return false;
            }
        }

        /// <summary>
        /// A gift-voucher amount of 0 or less always passes; a positive amount fails only when it
        /// exceeds BillValue, e.g. 1200 against a bill of 1000.
        /// </summary>
        public bool GiftVouchersAmountValidationForPOS()
        {

           if (_summaryData.GiftVoucherAmount > 0)
            {              
                    if (_summaryData.GiftVoucherAmount <= _summaryData.BillValue) return true;
                    else return false;               
            }
            else return true;
        }

        /// <summary>
        /// Example: BalanceTotal 200 and Adjusted 300 give 500, so bill-adjustment rows totalling
        /// 300 pass, while rows totalling 600 fail.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_summaryData.BalanceTotal + _summaryData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            { return true; }
            else return false;

        }


        /// <summary>
        /// Recomputes each total from scratch by summing the item rows; an empty grid sets all of
        /// them to 0.
        /// </summary>
        public void UpdateSummaryData()
        {
            _summaryData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _summaryData.MRPAmount = _bodyDataSource.Sum(x => x.MRPAmount);
            _summaryData.Gross = _bodyDataSource.Sum(x => x.Gross);
            _summaryData.InclGross = _bodyDataSource.Sum(x => x.InclGross);

            _summaryData.GrossInCC = _bodyDataSource.Sum(x => x.GrossInCC);
            _summaryData.Disc = _bodyDataSource.Sum(x => x.Disc);
            _summaryData.DiscInCC = _bodyDataSource.Sum(x => x.DiscInCC);
            _summaryData.AddlDisc = _bodyDataSource.Sum(x => x.AddlDisc);
         

            // Row-level bill discounts are summed into RowBillDiscSum rather than any summary
            // bill-discount field.
            _summaryData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _summaryData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);
            // The summary GMD is the sum of each row's GrossMinusDisc.
            _summaryData.GMD = _bodyDataSource.Sum(x => x.GrossMinusDisc);
            _summaryData.GMDInCC = _bodyDataSource.Sum(x => x.GMDInCC);

            _summaryData.AssVal = _bodyDataSource.Sum(x => x.AssVal);
            _summaryData.AssValInCC = _bodyDataSource.Sum(x => x.AssValInCC);

            _summaryData.ST = _bodyDataSource.Sum(x => x.ST);

            _summaryData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _summaryData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);

            _summaryData.CST = _bodyDataSource.Sum(x => x.CST);
            _summaryData.CSTInCC = _bodyDataSource.Sum(x => x.CSTInCC);

            _summaryData.Net = _bodyDataSource.Sum(x => x.Net);
            _summaryData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);

            _summaryData.BillDiscAfterNet = _bodyDataSource.Sum(x => x.BillDiscAfterNet);
            _summaryData.BillDiscAfterNetInCC = _bodyDataSource.Sum(x => x.BillDiscAfterNetInCC);

            _summaryData.FinalNet = _bodyDataSource.Sum(x => x.FinalNet);
            _summaryData.FinalNetInCC = _bodyDataSource.Sum(x => x.FinalNetInCC);

            _summaryData.Cess = _bodyDataSource.Sum(x => x.Cess);
            _summaryData.AmountSaved = _bodyDataSource.Sum(x => x.AmountSaved);
        }

        /// <summary>
        /// Replaces the summary charges and deductions with sums over the charges/deductions rows.
        /// </summary>
        public void UpdateChargesDeductionsData()
        {
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        public void UpdateCouponsData()
        {
            // The coupon total is the sum of each coupon row's Total.
            _summaryData.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
        }

        public void UpdateExchangeSummaryData()
        {
            // Rounds the exchange total to whole units, with halves going away from zero: 249.5
            // becomes 250 and -249.5 becomes -250.
            _summaryData.ExchangeAmount = Math.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Sums three separate columns of the bill-adjustment rows; AmountValidation compares the
        /// Adjustments total against the summary balance.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _summaryData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _summaryData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _summaryData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);

        }

        /// <summary>
        /// A view model with nothing loaded, for a field that is set before its owner takes the
        /// caller's view model (the SM value-based scheme window).
        /// </summary>
        public AccountingPOSViewModelNew()
        {
        }



    }
}
