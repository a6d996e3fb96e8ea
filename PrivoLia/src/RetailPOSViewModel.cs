/*
 * Holds the state of one retail point-of-sale transaction: a header, the item rows, a single
 * summary record, and side collections for coupons, cards, exchanges, credit vouchers, gift
 * vouchers, deliveries and charges or deductions. The constructor builds these, loads the dropdown
 * master lists through ListHelper and picks the round-off account from the general settings.
 * Callers keep the summary current by calling the Update methods after a collection changes, since
 * each one re-sums its source from scratch. ClearingTheTransactionValues resets everything for the
 * next bill. ApplyQtyBaseDiscSchemes reads the quantity-scheme XML in qtyBaseDiscSchemeData and
 * writes discounts onto matching rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;
using TalleTor;
using TalleTor.DataModel;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;

namespace PrivoLia
{
    public partial class RetailPOSViewModel
    {
        public int _menuItemId;
        public long _transId = 0;
        public long _pendingId = 0;

        /// <summary>
        /// Used only by SetRateAndMRPByChangeOfProductOrUnit to run the barcode checks.
        /// </summary>
        public BarcodesValidationHelper bvh;
        /// <summary>
        /// Source of every master list loaded in FillHeaderMasterDataByLoginSession, so it must
        /// exist before that method runs.
        /// </summary>
        private TalleTor.Helpers.ListHelper lh;

        /// <summary>
        /// Built with a reference back to this view model, so the header can reach the other fields
        /// of the transaction.
        /// </summary>
        public RetailPOSHeaderData _headerData;
        public ObservableCollection<RetailPOSBodyData> _bodyDataSource;
        /// <summary>
        /// This same object is the only element of _summaryDataSource, so changes made here show
        /// through that collection; assigning a new object to this field would break that link.
        /// </summary>
        public RetailPOSSummaryData _summaryData;
        public ObservableCollection<RetailPOSSummaryData> _summaryDataSource;
        public LoyalityPointsData _loyalityPointsDefData;
        /// <summary>
        /// Plain lists, unlike the observable collections around them, so adding or clearing here
        /// raises no change notification.
        /// </summary>
        public List<CouponsBodyData> _couponsDataSource;
        public List<RetailPOSCardWindowData> _cardsDataSource;
        public ObservableCollection<AccountingExchangeData> _exchangebodyDataSource;
        public ObservableCollection<AccountingPOSMCPVNOBodyData> _mCPVNObodyDataSource;
        public ObservableCollection<AccountingCreditVoucherData> _creditVoucherDataSource;
        public ObservableCollection<MultipleCopyVNoBodyData> _copyVNoDataSource;
        public ObservableCollection<GiftVouchersIssueHeaderData> _giftVouchersDataSource;
        public ObservableCollection<AccountingPOSMCPVNOBodyData> _multipleDeliveriesDataSource;
        /// <summary>
        /// After a clear it always holds exactly one freshly seeded row.
        /// </summary>
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        #region For Dropdown

        /// <summary>
        /// Fields without an initializer stay null until FillHeaderMasterDataByLoginSession assigns
        /// them during construction.
        /// </summary>
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        /// <summary>
        /// The constructor's fill step does not reload roundoffTypeList or CurrencyList, so after
        /// construction they are the empty lists created here.
        /// </summary>
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> AgentList;
        public List<CommonMstData> TransporterList;
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> CardAccountList;
        public List<CommonMstData> LoyalityAccountList;
        public List<CommonMstData> CouponsAccountList;
        public List<CommonMstData> TaxTypeList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> UnitList;
        #endregion

        /// <summary>
        /// Scheme XML kept as text; an empty string makes ApplyQtyBaseDiscSchemes do nothing.
        /// </summary>
        public string qtyBaseDiscSchemeData = string.Empty;
        public string discSchemeData = string.Empty;
        public string comboSchemeDataNew = string.Empty;
        public List<long> ConfigCardAccountParentsList = new List<long>();

        /// <summary>
        /// The order matters: the helpers must exist before the fill step uses lh, and _headerData
        /// must exist before the round-off step writes to it. The header and summary objects
        /// receive this before the body and the other collections are created.
        /// </summary>
        public RetailPOSViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;

            bvh = new BarcodesValidationHelper();
            lh = new TalleTor.Helpers.ListHelper();

            _headerData = new RetailPOSHeaderData(this);
            _bodyDataSource = new ObservableCollection<RetailPOSBodyData>();
            _summaryData = new RetailPOSSummaryData(this);
            _summaryDataSource = new ObservableCollection<RetailPOSSummaryData>();
            // Seeds the summary collection with the one shared summary record.
            _summaryDataSource.Add(_summaryData);
            _loyalityPointsDefData = new LoyalityPointsData();
            _couponsDataSource = new List<CouponsBodyData>();
            _cardsDataSource = new List<RetailPOSCardWindowData>();
            _exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();
            _mCPVNObodyDataSource = new ObservableCollection<AccountingPOSMCPVNOBodyData>();
            _creditVoucherDataSource = new ObservableCollection<AccountingCreditVoucherData>();
            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();
            _giftVouchersDataSource = new ObservableCollection<GiftVouchersIssueHeaderData>();
            _multipleDeliveriesDataSource = new ObservableCollection<AccountingPOSMCPVNOBodyData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();

            // Runs before the round-off step. The fill step leaves SalesAccountList empty, and the
            // round-off step reads whatever SalesAccount the header holds at that moment.
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();
        }

        /// <summary>
        /// Lists that depend on a chosen party or product (party, storage bin, sales, cash,
        /// product, loyalty) start empty here, while the fixed master types are loaded by type id.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            BranchList = new List<CommonMstData>();

            ExecutiveList = lh.GetCommonMstDataList((int)MstTypeId.Executive);
            VoucherTypeList = lh.GetCommonMstDataList((int)MstTypeId.Transaction);
            AgentList = lh.GetCommonMstDataList((int)MstTypeId.Agent);
            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);
            TransporterList = lh.GetCommonMstDataList((int)MstTypeId.Transporter);
            UnitList = lh.GetCommonMstDataList((int)MstTypeId.BaseUnit);

            PartyList = new List<CommonMstData>();
            StorageBinList = new List<CommonMstData>();
            SalesAccountList = new List<CommonMstData>();
            CashAccountList = new List<CommonMstData>();
            TaxTypeList = lh.GetCommonMstDataList((int)MstTypeId.TaxType);
            PriceListList = lh.GetCommonMstDataList((int)MstTypeId.PriceListType);
            LocationList = lh.GetCommonMstDataList((int)MstTypeId.Location);
            TaxClassList = lh.GetCommonMstDataList((int)MstTypeId.TaxClass);
            ProductList = new List<CommonMstData>();
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeId);

            LoyalityAccountList = new List<CommonMstData>();
            CouponsAccountList = lh.GetCommonMstDataList(MstTypeId.CouponsAccount);
        }

        /// <summary>
        /// Only the value 1 for DoNotPostToSaleAccount routes round-off to the configured sales
        /// round-off account. Any other value, such as 0 or 2, copies the header's current
        /// SalesAccount. It is public so it can be called again after SalesAccount changes to bring
        /// the two back in line.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var generalSettingsData = LoginUserSession._getGeneralSettingsData;
            if (generalSettingsData.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = generalSettingsData.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.SalesAccount;
            }
        }

        /// <summary>
        /// Each total is a fresh sum over every body row, so repeated calls give the same result
        /// and an empty body gives zeros. For example, rows with Qty 2 and 3 give Qty 5.
        /// RowBillDiscSum takes the rows' BillDisc, while the summary's own BillDisc field is left
        /// untouched. Coupons, exchange, charges and deductions are set by their own Update
        /// methods.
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
            _summaryData.RowBillDiscSum = _bodyDataSource.Sum(x => x.BillDisc);
            _summaryData.TotalDisc = _bodyDataSource.Sum(x => x.TotalDisc);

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

        public void UpdateCouponsData()
        {
            _summaryData.CouponsAmount = _couponsDataSource.Sum(x => x.Total);
        }

        public void UpdateExchangeSummaryData()
        {
            // Rounds to whole units with midpoints moved away from zero: 12.5 becomes 13, -12.5
            // becomes -13, and 12.49 becomes 12.
            _summaryData.ExchangeAmount = Math.Round(_exchangebodyDataSource.Sum(x => x.FinalNet), 0, MidpointRounding.AwayFromZero);
        }

        public void UpdateChargesDeductionsData()
        {
            // Charges and deductions are summed separately over the same rows, so one row may
            // carry both.
            _summaryData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _summaryData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// Returns false only when barcode-wise rates are enabled and the barcode validation
        /// returns true for the product's serial-number flag. In every other case it returns true.
        /// The productId is used to look up the base-unit record.
        /// </summary>
        public bool SetRateAndMRPByChangeOfProductOrUnit(long productId)
        {
            if (LoginUserOptions.EnableBarcodeWiseRates)
            {
                MstBaseUnitData baseUnit = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(productId);
                if (bvh.ValidationForAllBarcodeTypes(baseUnit.IsSerialNoProduct))
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return true;
        }

        /// <summary>
        /// Summary and header are cleared before charges because the seeded charges row reads
        /// _headerData.Date and TaxClass, which ClearingHeaderValues does not reset.
        /// _summaryDataSource is not cleared, so it keeps the shared summary record. Line totals
        /// such as Qty and Net are not reset by ClearingSummaryValues; after the body is cleared, a
        /// call to UpdateSummaryData brings them to zero.
        /// </summary>
        public void ClearingTheTransactionValues()
        {
            ClearingSummaryValues();

            ClearingHeaderValues();

            ClearingChargesDeductionsValues();

            _bodyDataSource.Clear();

            _exchangebodyDataSource.Clear();

            _couponsDataSource.Clear();

            _cardsDataSource.Clear();

            _creditVoucherDataSource.Clear();

            _copyVNoDataSource.Clear();

            _giftVouchersDataSource.Clear();

            _multipleDeliveriesDataSource.Clear();
        }

        /// <summary>
        /// Resets the tender and settlement fields: payments, vouchers, loyalty, round-off and bill
        /// discount.
        /// </summary>
        private void ClearingSummaryValues()
        {
            _summaryData.Card = 0;
            _summaryData.Charges = 0;
            _summaryData.Deductions = 0;
            _summaryData.CreditVoucherAmount = 0;
            _summaryData.Roundoff = 0;
            _summaryData.AfterRoundoff = 0;
            _summaryData.BillValue = 0;
            _summaryData.Refund = 0;
            _summaryData.ExchangeAmount = 0;
            _summaryData.CreditVoucherNo = string.Empty;
            _summaryData.Cash = 0;
            _summaryData.RedimLoyalityPoints = 0;
            _summaryData.AvailableLoyalityPoints = 0;
            _summaryData.RedimValue = 0;
            _summaryData.CouponsAmount = 0;
            _summaryData.GiftVoucherAmount = 0;
            _summaryData.BillDiscAfterNet = 0;
            _summaryData.BillDiscAfterNetInCC = 0;
            _summaryData.BillDiscRate = 0;
            _summaryData.BillDisc = 0;
            _summaryData.FinalNet = 0;
            _summaryData.FinalNetInCC = 0;
        }

        /// <summary>
        /// Customer is first blanked and then set to CustomerForConfiguration, so its final value
        /// is the configured customer. Party is restored only when the configured party is non-null
        /// with a positive Id; otherwise the previous Party stays. The date fields are set to the
        /// current time rather than cleared.
        /// </summary>
        private void ClearingHeaderValues()
        {
            _headerData.CardNo = string.Empty;
            _headerData.Customer = string.Empty;
            _headerData.MobileNo = string.Empty;
            _headerData.Code = string.Empty;
            _headerData.Description = string.Empty;
            _headerData.Address1 = string.Empty;
            _headerData.Address2 = string.Empty;
            _headerData.Address3 = string.Empty;
            _headerData.Email = string.Empty;
            _headerData.DOB = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.Remarks = string.Empty;
            _headerData.DiscPercentage = 0;
            _headerData.LRNo = string.Empty;
            _headerData.LRDate = DateTime.Now;
            _headerData.DiscAmount = 0;

            if (_headerData.PartyForConfiguration != null && _headerData.PartyForConfiguration.Id>0)
                _headerData.Party = _headerData.PartyForConfiguration;

            _headerData.Customer = _headerData.CustomerForConfiguration;

            _headerData.Product = string.Empty;
            _headerData.ProductRate = 0;
            _headerData.ImagePath = string.Empty;
        }

        private void ClearingChargesDeductionsValues()
        {
            // Leaves exactly one default row so the charges grid is never empty after a reset.
            _chargesDeductionDataSource.Clear();
            _chargesDeductionDataSource.Add(new ChargesDeductionData(_headerData.Date, 1, _headerData.TaxClass, "2"));
        }

        /// <summary>
        /// The XML is read as root, then a grouping level, then scheme nodes whose child elements
        /// are details. A detail applies when its ProductId equals the edited row's product and it
        /// passes the barcode check. The discount is then spread over every matching row, not only
        /// the edited one. Any exception is swallowed, including a missing attribute, bad XML or a
        /// scheme Qty of zero (decimal division by zero throws). Rows already updated keep their
        /// new discount, and the remaining schemes are skipped.
        /// </summary>
        public void ApplyQtyBaseDiscSchemes(RetailPOSBodyData data)
        {
            if (LoginUserOptions.EnableProductWiseSchemes && data != null)
            {
                try
                {
                    if (!string.IsNullOrEmpty(qtyBaseDiscSchemeData) && data.Product.Id > 0)
                    {
                        XElement Root = XElement.Parse(qtyBaseDiscSchemeData);
                        foreach (var RootNode in Root.Elements().Elements())
                        {
                            // SelectAll=1 applies the scheme to every branch. Otherwise branch
                            // checking runs detail by detail.
                            int selectAll = 0;
                            bool slctALl = false;
                            if (RootNode.Attribute("SelectAll") != null)
                                selectAll = Convert.ToInt32(RootNode.Attribute("SelectAll").Value);

                            if (selectAll == 1)
                                slctALl = true;

                            // Counts matching details within the current scheme node only; it
                            // restarts at zero for each scheme.
                            int noOfTimesApplied = 0;
                            foreach (var detail in RootNode.Elements())
                            {
                                // Once a detail passes the branch check, the flag stays true for
                                // the rest of that scheme's details. Because only an element named
                                // Branch can pass, details that come before the Branch element in
                                // document order are skipped.
                                if (!slctALl)
                                    slctALl = BranchValidationForSchemesAndOffers(RootNode, detail);

                                if (slctALl)
                                {
                                    if (detail.Attribute("ProductId") != null && detail.Attribute("Qty") != null && detail.Attribute("DiscPercentage") != null)
                                    {
                                        if (data.Product.Id.Equals(Convert.ToInt64(detail.Attribute("ProductId").Value)) && ValidationForApplyDiscSchemes(detail, data))
                                        {
                                            // A row that already has free quantity does not
                                            // trigger the scheme.
                                            if (!data.FreeQtyGiven)
                                            {
                                                noOfTimesApplied += 1;
                                                bool isBarcodeWise = false;
                                                string barcode = string.Empty;
                                                // Also returns whether the scheme is barcode-wise
                                                // and which barcode it uses, so the row loop below
                                                // filters rows the same way.
                                                decimal availQty = GetAvailbleQtyForQtyBaseScheme(detail, out barcode, out isBarcodeWise);
                                                decimal schemeQty = Convert.ToDecimal(detail.Attribute("Qty").Value);
                                                decimal discPercentage = 0;
                                                decimal discAmount = 0;
                                                if (detail.Attribute("DiscPercentage") != null) { decimal.TryParse(detail.Attribute("DiscPercentage").Value, out discPercentage); }
                                                if (detail.Attribute("Discount") != null) { decimal.TryParse(detail.Attribute("Discount").Value, out discAmount); }

                                                int noOfTimes = 0;
                                                // Takes the integer part of availQty / schemeQty.
                                                // InvariantCulture keeps '.' as the separator
                                                // whatever the machine's locale. For example, 7 / 3
                                                // = 2.333… gives 2, and 6 / 3 gives "2" with no dot.
                                                string[] _noOfTimes = (availQty / schemeQty).ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                                                if (_noOfTimes != null) int.TryParse(_noOfTimes[0], out noOfTimes);

                                                int freeQty = 0;
                                                // Finds the largest whole number not above availQty
                                                // that is a multiple of schemeQty. This is the
                                                // quantity eligible for the discount, used as a
                                                // budget below. Convert.ToInt32 rounds to the
                                                // nearest integer with ties to even. With availQty 7
                                                // and schemeQty 3 the loop tests 7 and then 6, so
                                                // the result is 6. If availQty is 0 or less, it
                                                // stays 0.
                                                for (int i = Convert.ToInt32(availQty); i > 0; i--)
                                                {
                                                    if (i % schemeQty == 0)
                                                    {
                                                        freeQty = i;
                                                        break;
                                                    }
                                                }

                                                foreach (RetailPOSBodyData row in _bodyDataSource)
                                                {
                                                    // In barcode-wise schemes only lines with the same
                                                    // barcode, compared without case, receive the
                                                    // discount. Otherwise every line of the product
                                                    // without a free quantity does.
                                                    if (!row.FreeQtyGiven && ((isBarcodeWise) ?
                                                               row.Product.Id.Equals(Convert.ToInt64(detail.Attribute("ProductId").Value)) && row.Barcode.ToLower().Equals(barcode.ToLower()) :
                                                               row.Product.Id.Equals(Convert.ToInt64(detail.Attribute("ProductId").Value))))
                                                    {

                                                        if (discPercentage > 0)
                                                        {
                                                            // When a row holds less than the total available,
                                                            // the quantity is shared across rows. Rows then use
                                                            // up the budget in collection order, and once it
                                                            // goes negative the remaining rows get no discount.
                                                            // For example, with a budget of 6, rows of 4 then 3,
                                                            // rate 100 and 10%: the first row leaves 2 and gets
                                                            // 40.00, and the second leaves -1 and gets 0.
                                                            if (row.Qty < availQty)
                                                            {
                                                                freeQty -= Convert.ToInt32(row.Qty);
                                                                if (freeQty >= 0)
                                                                    row.Disc = Math.Round(row.Qty * row.Rate * discPercentage / 100, 2);
                                                                else { row.Disc = 0; }
                                                            }
                                                            else
                                                            {
                                                                // A single row holding all of the quantity is
                                                                // discounted on whole multiples only. For example,
                                                                // Qty 7, schemeQty 3, rate 100 and 10% give 2 × 3 ×
                                                                // 100 × 10 / 100 = 60.00. When below one multiple,
                                                                // the discount is cleared only on the first matching
                                                                // detail of the scheme, so a later detail for the
                                                                // same product does not wipe it.
                                                                if (noOfTimes > 0)
                                                                    row.Disc = Math.Round(noOfTimes * schemeQty * row.Rate * discPercentage / 100, 2);
                                                                else if (noOfTimesApplied <= 1) { row.Disc = 0; }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // A flat discount per unit is used when
                                                            // DiscPercentage is 0 or less. The Discount
                                                            // attribute gives the amount, and a missing or
                                                            // unparsable value leaves it 0.
                                                            if (row.Qty < availQty)
                                                            {
                                                                freeQty -= Convert.ToInt32(row.Qty);
                                                                if (freeQty >= 0)
                                                                    row.Disc = row.Qty * discAmount;
                                                                else { row.Disc = 0; }
                                                            }
                                                            else
                                                            {
                                                                // A flat discount is given once per whole multiple.
                                                                // For example, noOfTimes 2 with Discount 15 gives
                                                                // 30.
                                                                if (noOfTimes > 0)
                                                                    row.Disc = noOfTimes * discAmount;
                                                                else if (noOfTimesApplied <= 1) { row.Disc = 0; }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// A barcode-wise detail matches only when its EANCode equals the row barcode without
        /// regard to case. A missing EANCode becomes an empty string and so matches only rows with
        /// an empty barcode. Details that are not barcode-wise always pass.
        /// </summary>
        private bool ValidationForApplyDiscSchemes(XElement xele, RetailPOSBodyData data)
        {
            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string barcode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    barcode = xele.Attribute("EANCode").Value;

                if (barcode.ToLower().Equals(data.Barcode.ToLower()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Returns true when the scheme has no Branch child. When it has one, only the detail
        /// element named Branch can return true. It does so when one of its children has a BranchId
        /// equal to the header branch, or when it has no children at all. Children without BranchId
        /// are ignored, and every detail with another name returns false.
        /// </summary>
        private bool BranchValidationForSchemesAndOffers(XElement dataXele, XElement xele)
        {
            bool returnValue = false;
            if (dataXele.Element("Branch") != null)
            {
                if (xele.Name.ToString() == "Branch")
                {
                    if (xele != null && xele.HasElements)
                    {
                        foreach (XElement branches in xele.Elements())
                        {
                            if (branches.Attribute("BranchId") != null)
                            {
                                if (_headerData.Branch.Id.Equals(Convert.ToInt64(branches.Attribute("BranchId").Value)))
                                {
                                    returnValue = true;
                                    break;
                                }
                                else { returnValue = false; }
                            }
                        }
                    }
                    else { returnValue = true; }
                }
            }
            else { returnValue = true; }
            return returnValue;
        }

        /// <summary>
        /// Sums Qty minus GivenFreeQty over rows of the detail's product that have no free
        /// quantity, filtered by EANCode when the detail is barcode-wise. For example, rows of 5
        /// with 1 given free and 3 with none give 7. The out values tell the caller how to filter
        /// its own row loop the same way.
        /// </summary>
        private decimal GetAvailbleQtyForQtyBaseScheme(XElement xele, out string barcode, out bool isBarcodeWise)
        {
            decimal availQty = 0;
            barcode = string.Empty;
            isBarcodeWise = false;
            Int64 productId = 0;

            productId = Convert.ToInt64(xele.Attribute("ProductId").Value);

            if (xele.Attribute("IsBarcodeWise") != null && xele.Attribute("IsBarcodeWise").Value == "1")
            {
                string eanCode = string.Empty;
                if (xele.Attribute("EANCode") != null)
                    eanCode = xele.Attribute("EANCode").Value;

                // The barcode comparison ignores case, matching the check in
                // ValidationForApplyDiscSchemes.
                availQty = _bodyDataSource
                                    .Where(x => x.Product.Id.Equals(productId) && x.Barcode.ToLower().Equals(eanCode.ToLower()) && !x.FreeQtyGiven)
                                    .Sum(x => x.Qty-x.GivenFreeQty);
                isBarcodeWise = true;
                barcode = eanCode;
            }
            else
            {
                availQty = _bodyDataSource
                                    .Where(x => x.Product.Id.Equals(productId) && !x.FreeQtyGiven)
                                    .Sum(x => x.Qty-x.GivenFreeQty);
            }
            return availQty;
        }
    }
}
