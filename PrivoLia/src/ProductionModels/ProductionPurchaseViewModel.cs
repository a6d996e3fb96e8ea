/*
 * Holds the state behind a purchase and production voucher screen: a header, grids of body rows,
 * footer summaries, taxable charges, other costs, bill adjustments, payments and attachments, plus
 * lookup lists that feed the pickers. The constructor builds every collection, seeds the body and
 * vendor grids with one row each, loads lookup lists through the list helper, and then picks a
 * roundoff account from the logged-in session's general settings. The Do...Validation methods only
 * read _headerData, _bodyDataSource and the footer; each variant checks the fields one voucher
 * kind needs. Header checks treat a null reference or a non-positive Id as missing. Most body
 * checks walk the rows with a counter that leaves out the final row, stop at the first failing
 * row, and return true only when at least one checked row passed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using TalleTor.Helpers;
using TalleTor.Constants;
using TalleTor.LandevelEnums;
using System.Windows;
using TalleTor.DataModel;
using PrivoLia.TransactionsModel;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionPurchaseViewModel
    {
        #region MASTER LIST OBJECTS
        /// <summary>
        /// Lookup lists for the screen's pickers, all starting as empty lists. Those assigned in
        /// FillHeaderMasterDataByLoginSession are replaced with fresh lists each time it runs.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        /// <summary>
        /// Filled from several account groups at once, so it can hold accounts from more than one
        /// group side by side.
        /// </summary>
        public List<CommonMstData> TaxAndRoundoffAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        /// <summary>
        /// Holds plain strings rather than CommonMstData entries, unlike most lists here.
        /// </summary>
        public List<string> EnquiryNosList = new List<string>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> BranchZoneList = new List<CommonMstData>();
        public List<CommonMstData> ProductCategoryList = new List<CommonMstData>();
        public List<PartyMstData> VendorList = new List<PartyMstData>();
        public List<CommonMstData> StorageBinTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> AcceptedBinList = new List<CommonMstData>();
        public List<CommonMstData> RejectedBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        /// <summary>
        /// Holds body-row objects of the same type as _bodyDataSource.
        /// </summary>
        public List<ProductioPurchaseBodyData> sampleList = new List<ProductioPurchaseBodyData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();

        #endregion

        #region MODEL OBJECTS

        /// <summary>
        /// The header and each row or summary object built in the constructor receive this view
        /// model, which lets them reach back to it.
        /// </summary>
        public ProductionPurchaseHeaderData _headerData;
        public ObservableCollection<ProductionPurchaseHeaderData> vendorDataSource;
        public ObservableCollection<ProductioPurchaseBodyData> _bodyDataSource;
        public ObservableCollection<ProductioPurchaseBodyData> _bodyDataSourceForPayments;
        /// <summary>
        /// The constructor adds this same instance as the single item of _footerDataSource, so a
        /// change made through either one shows in both. The payments pair below is set up the same
        /// way.
        /// </summary>
        public ProductionPurchaseSummaryData _footerData;
        public ProductionPurchaseSummaryData _footerDataForPayments;
        public OtherCostsData _otherCostsHeaderData;
        public ObservableCollection<ProductionPurchaseSummaryData> _footerDataSource;
        public ObservableCollection<ProductionPurchaseSummaryData> _footerDataSourceForPayments;
        public TaxableChargesData _taxableChargesHeaderData;
        public ObservableCollection<TaxableChargesData> _taxableChargesDataSource;
        public ObservableCollection<OtherCostsData> _otherCostsDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public BillsAdjustmentsData _billsAdjustmentsSummaryData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public DocumentAttachment _documentAttachmentsData;

        #endregion
        /// <summary>
        /// Stored as passed to the constructor. The int transId widens to long without loss.
        /// </summary>
        public int _menuItemId;
        public long _transId;
        /// <summary>
        /// Not assigned in this constructor, so it holds 0 until set.
        /// </summary>
        public long _pendingId;
        TrailVersionHelper tvH;
        /// <summary>
        /// Has no initializer, so it is null until something assigns it.
        /// </summary>
        public List<string> InstrumentTypesList;
        MasterPropertiesHelper _mph;
        /// <summary>
        /// Builds the helpers first and then _headerData, because the taxable-charges object and
        /// SetRoundoffAccountByLoginUserSession both read the header. The master lists load before
        /// the roundoff account is chosen.
        /// </summary>
        public ProductionPurchaseViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            // The helper assigned to lh is the one every lookup load and raw-material check in
            // this class goes through, so it must exist before FillHeaderMasterDataByLoginSession
            // runs.
            lh = new TalleTor.Helpers.ListHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            _headerData = new ProductionPurchaseHeaderData(this);
            vendorDataSource = new ObservableCollection<ProductionPurchaseHeaderData>();
            // Seeds one vendor row so the vendor grid never starts empty.
            vendorDataSource.Add(new ProductionPurchaseHeaderData(this));
            _bodyDataSource = new ObservableCollection<ProductioPurchaseBodyData>();
            // Seeds one body row. With only this row, the counter-based body checks examine
            // nothing and return false.
            _bodyDataSource.Add(new ProductioPurchaseBodyData(this));
            _bodyDataSourceForPayments = new ObservableCollection<ProductioPurchaseBodyData>();
            // The payments body grid gets its own separate seed row, not a shared one.
            _bodyDataSourceForPayments.Add(new ProductioPurchaseBodyData(this));
            _footerData = new ProductionPurchaseSummaryData(this);
            _footerDataSource = new ObservableCollection<ProductionPurchaseSummaryData>();
            // Adds the same object held in _footerData, not a copy.
            _footerDataSource.Add(this._footerData);
            _footerDataForPayments = new ProductionPurchaseSummaryData(this);
            _footerDataSourceForPayments = new ObservableCollection<ProductionPurchaseSummaryData>();
            _footerDataSourceForPayments.Add(_footerDataForPayments);
            _otherCostsHeaderData = new OtherCostsData();
            // Reads the header's Date, ExchangeRate and TaxClass once, at construction. Later
            // edits to the header do not reach this object through this call.
            _taxableChargesHeaderData = new TaxableChargesData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
            _taxableChargesDataSource = new ObservableCollection<TaxableChargesData>();
            _otherCostsDataSource = new ObservableCollection<OtherCostsData>();
            // Each bills-adjustment object gets its own new BillsAdjustmentsViewModel, so the
            // header and summary objects do not share one.
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsSummaryData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _documentAttachmentsData = new DocumentAttachment();
            // Lookup lists load before the roundoff account is set.
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();
        }
        /// <summary>
        /// Chooses the header's roundoff account from the session's general settings. The value is
        /// assigned once per call, so a later change to ContraAccount is not carried over unless
        /// this method runs again.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData gsData = LoginUserSession._getGeneralSettingsData;
            // A flag of exactly 1 selects the configured purchase roundoff account. Any other
            // value, 0 included, falls through to the contra account.
            if (gsData.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = gsData.PurchaseRoundoffAccount.BaseData;               
            }
            else
            {
                // Copies whatever ContraAccount holds at this moment, which may still be its
                // initial value when this runs from the constructor.
                _headerData.RoundoffAccount = _headerData.ContraAccount;    
            }
        }
        /// <summary>
        /// Reloads the header-side lookup lists from the list helper. Every assignment replaces the
        /// old list, so calling this again refreshes the lists rather than appending to them.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            // Reset before the loop so that repeated calls do not keep adding to the previous
            // contents.
            TaxAndRoundoffAccountList = new List<CommonMstData>();
            foreach (var item in new MstTypeGroup().TaxAccountsGroup)
            {
                // Results for each group in TaxAccountsGroup are appended in order. An account
                // returned by more than one group appears more than once.
                TaxAndRoundoffAccountList.AddRange(lh.GetTop50MastersFromDataBase(item,MasterType.Account));
            }

            TaxTypeList = lh.GetCommonMstDataList(MstTypeId.TaxTypeMst);

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceListMst);

            LocationList = lh.GetCommonMstDataList(MstTypeId.LocationsMst);

            AgentList = lh.GetCommonMstDataList(MstTypeId.AgentMst);

            TransporterList = lh.GetCommonMstDataList(MstTypeId.TransportersMst);

            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VOUCHERTYPEMST);

            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.ExecutivesMst);

            UnitList = lh.GetCommonMstDataList(MstTypeId.UnitsChildMst);

            ColorList = lh.GetCommonMstDataList(MstTypeId.ColorsMst);

            SizeList = lh.GetCommonMstDataList(MstTypeId.SIZEMST);

            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassMst);

            CurrencyList = lh.GetCommonMstDataList(MstTypeId.CurrenciesMst);

            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMst);

            BranchZoneList = lh.GetCommonMstDataList(MstTypeId.BranchZoneMst);

            ProductCategoryList = lh.GetCommonMstDataList(MstTypeId.ProductCategoryMst);

            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBinsMst);

            StorageBinTypeList = lh.GetCommonMstDataList(MstTypeId.StorageBinTypeMst);

            ReasonList = lh.GetCommonMstDataList(MstTypeId.TransactionCodesMst);

            // Both lists are set to empty lists here rather than loaded.
            ToBranchList = new List<CommonMstData>();

            ProductGroupList = new List<MstType>();

            GradeList = lh.GetCommonMstDataList(MstTypeId.GradeMst);
        }

        /// <summary>
        /// Standard header check: a date string, plus Branch, Party, ContraAccount, Location and
        /// StorageBin each present with a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            // Null checks come first, in a separate stage, so the Id reads in the inner condition
            // never touch a null reference.
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.ContraAccount != null && this._headerData.Location != null && this._headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.ContraAccount.Id > 0 && this._headerData.Location.Id > 0 && this._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Requires the date, Branch, Party, ContraAccount and every one of the thirteen discount
        /// and bonus party slots to be set with positive Ids. Location is not needed, unlike the
        /// next variant.
        /// </summary>
        public bool DoHeaderTransactionValidationForAdditionalDiscReceipts()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null &&
                this._headerData.QtyDiscParty != null && this._headerData.MouQtrlyParty != null && this._headerData.MouYearlyParty != null && this._headerData.ULBParty != null
                && this._headerData.RegionalParty != null && this._headerData.SpecialParty != null && this._headerData.MonthlyParty != null && this._headerData.QuaterlyParty != null
                && this._headerData.YearlyParty != null && this._headerData.LoyaltyBonusParty != null && this._headerData.AddTradeParty != null && this._headerData.OtherParty != null
                && this._headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.QtyDiscParty.Id > 0 && this._headerData.MouQtrlyParty.Id > 0 &&
                    this._headerData.MouYearlyParty.Id > 0 && this._headerData.ULBParty.Id > 0 && this._headerData.RegionalParty.Id > 0 && this._headerData.SpecialParty.Id > 0 && this._headerData.MonthlyParty.Id > 0
                    && this._headerData.QuaterlyParty.Id > 0 && this._headerData.YearlyParty.Id > 0 && this._headerData.LoyaltyBonusParty.Id > 0 && this._headerData.AddTradeParty.Id > 0 && this._headerData.OtherParty.Id > 0
                    && this._headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same as the receipts variant above, plus a required Location with a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidationForAdditionalDisc()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.QtyDiscParty != null
                && this._headerData.MouQtrlyParty != null && this._headerData.MouYearlyParty != null && this._headerData.ULBParty != null && this._headerData.RegionalParty != null && this._headerData.SpecialParty != null
                && this._headerData.MonthlyParty != null && this._headerData.QuaterlyParty != null && this._headerData.YearlyParty != null && this._headerData.LoyaltyBonusParty != null && this._headerData.AddTradeParty != null && this._headerData.OtherParty != null
                && this._headerData.ContraAccount != null && this._headerData.Location != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.QtyDiscParty.Id > 0 && this._headerData.MouQtrlyParty.Id > 0 &&
                    this._headerData.MouYearlyParty.Id > 0 && this._headerData.ULBParty.Id > 0 && this._headerData.RegionalParty.Id > 0 && this._headerData.SpecialParty.Id > 0 && this._headerData.MonthlyParty.Id > 0
                    && this._headerData.QuaterlyParty.Id > 0 && this._headerData.YearlyParty.Id > 0 && this._headerData.LoyaltyBonusParty.Id > 0 && this._headerData.AddTradeParty.Id > 0 && this._headerData.OtherParty.Id > 0
                    && this._headerData.ContraAccount.Id > 0 && this._headerData.Location.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Only needs the date, Branch, Party and ContraAccount.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null
                && this._headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same fields as the variant above, plus a Currency with a positive Id. Currency is
        /// checked only in the inner Id stage.
        /// </summary>
        public bool DoHeaderTransactionValidationForPReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.ContraAccount.Id > 0 && this._headerData.Currency.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Main body check. Each examined row with both Product and ContraAccount set needs
        /// positive Ids and a non-zero Qty. A raw-material product also needs a positive Grade Id.
        /// For example, with three rows only rows 1 and 2 are examined. If row 1 passes and row 2
        /// has Qty 0, the result is false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    // The counter leaves out the final row. With Count 1, i becomes 1 and 1 < 1 is
                    // false, so nothing is checked and the result stays false.
                    if (i < _bodyDataSource.Count)
                    {
                        // Rows missing Product or ContraAccount are skipped without failing. A
                        // grid made only of such rows returns false because result never becomes
                        // true.
                        if ((item.Product != null) && (item.ContraAccount != null))
                        {
                            if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                            {
                                // A zero from the raw-material lookup means no grade is needed.
                                // Any other value means the row's Grade must carry a positive Id.
                                if(lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if(item.Grade.Id > 0)
                                    {
                                        result = true;  
                                    }                                
                                    else
                                    {
                                        return false;
                                    }
                                }
                                
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Checks that every manually entered tax on a body row has a matching tax account.
        /// </summary>
        public bool DoBodyTransactionValidationForManualTaxes()
        {
            var result = false;
            // When ManualTaxes is anything but 1, the check passes without looking at any rows.
            if (_headerData.ManualTaxes == 1)
            {
                if (_bodyDataSource.Count > 0)
                {
                    var i = 0;
                    foreach (var item in _bodyDataSource)
                    {
                        i++;
                        // The final row is left out here too, so with manual taxes on and a single
                        // row the result is false.
                        if (i < _bodyDataSource.Count)
                        {
                            // Rows with all six taxes at zero pass outright.
                            if (item.BED != 0 || item.EdCess != 0 || item.SHEdCess != 0 || item.AddlDuty != 0 || item.CST != 0 || item.VAT != 0)
                            {
                                // A row passes only if every non-zero tax has its account. For
                                // example, BED 5 with a BED account and VAT 3 with no VAT account
                                // fails, because the conditions are AND-ed together.
                                if ((item.BED == 0 || item.BEDAccountId > 0) &&
                                (item.EdCess == 0 || item.EdCessAccountId > 0) &&
                                (item.SHEdCess == 0 || item.SHEdCessAccountId > 0) &&
                                (item.AddlDuty == 0 || item.AddlDutyAccountId > 0) &&
                                (item.VAT == 0 || item.VATAccountId > 0) &&
                                (item.CST == 0 || item.CSTAccountId > 0))
                                {
                                    result = true;
                                }
                                else
                                    return false;
                            }
                            else
                            {
                                result = true;
                            }
                        }
                    }
                }
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Quotation check. Unlike the main check, every row is examined, the final one included,
        /// and neither Qty nor ContraAccount is required. Rows with a null Product are skipped, and
        /// a row whose Product Id is not positive fails the whole check.
        /// </summary>
        public bool DoBodyTransactionValidationForProductionPurchaseQuotation()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    if ((item.Product != null))
                    {
                        if (item.Product.Id > 0)
                        {
                            if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                            {
                                result = true;
                            }
                            else
                            {
                                if (item.Grade.Id > 0)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                            return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the main body check minus the raw-material grade rule. The final row is left
        /// out, rows without Product or ContraAccount are skipped, and others need positive Ids and
        /// a non-zero Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForPReturns()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if ((item.Product != null) && (item.ContraAccount != null))
                        {
                            if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                            {
                                result = true;
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The bill value must be strictly positive. Zero or a negative value fails.
        /// </summary>
        public bool BillValueValidation()
        {
            if(_footerData.BillValue > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The sum of Balance and Adjusted must cover the total of all adjustments. For example,
        /// Balance 700 plus Adjusted 300 gives 1000, which covers adjustments of 400 and 500 (900).
        /// An empty adjustments grid sums to 0.
        /// </summary>
        public bool AmountValidation()
        {
            if((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs the date, Branch and a ProductCategory with a positive Id. Party is not required
        /// here.
        /// </summary>
        public bool DoHeaderTransactionValidationForDefineInventoryLevels()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.ProductCategory != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.ProductCategory.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Looks only at the total reorder level across all rows, the final one included. For
        /// example, levels of 5 and -3 sum to 2 and pass, while an all-zero grid fails.
        /// </summary>
        public bool DoBodyTransactionValidationForDefineInventoryLevelsBody()
        {
            if (_bodyDataSource.Sum(x => x.ReOrderLevel) > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs only the date, Branch and Party.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseOrders()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The final row is left out. Examined rows with a Product need a positive Product Id and a
        /// non-zero Qty. ContraAccount and Grade are not checked.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrders()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if ((item.Product != null))
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                result = true;
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Needs the date, Branch, Party, Location and both the accepted and rejected bins with
        /// positive Ids.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReceipts()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.Location != null && _headerData.AcceptedBin != null && _headerData.RejectedBin != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.Location.Id > 0 && this._headerData.RejectedBin.Id > 0 && this._headerData.AcceptedBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The same as the material-receipts header check without the two bins.
        /// </summary>
        public bool DoHeaderTransactionValidationForAccMaterialReceipts()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.Location != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.Location.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Needs the date, Branch, Party, Location and StorageBin. ContraAccount is not required.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null && this._headerData.Location != null && this._headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0 && this._headerData.Location.Id > 0 && this._headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Like the purchase-order body check, plus the raw-material grade rule. The final row is
        /// left out and rows without a Product are skipped.
        /// </summary>
        public bool DoBodyTransactionValidationForMaterialReturns()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if ((item.Product != null))
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if (item.Grade.Id > 0)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Adds a quantity split rule to the material-returns body check: each examined row's
        /// accepted and rejected quantities must add up to its Qty before the grade rule is
        /// applied.
        /// </summary>
        public bool DoBodyTransactionValidationForMaterialReceipts()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if ((item.Product != null))
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                // An exact equality test. For example, Qty 10 with 7 accepted and
                                // 3 rejected passes, while 7 and 2 fails the whole check.
                                if (item.AcceptedQty + item.RejectedQty == item.Qty)
                                {
                                    if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        if (item.Grade.Id > 0)
                                        {
                                            result = true;
                                        }
                                        else
                                        {
                                            return false;
                                        }
                                    }                                    
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// The conditions are the same as DoHeaderTransactionValidationForPurchaseOrders: the date,
        /// Branch and Party.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.Party != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.Party.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Needs only the date and a Branch with a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseCompareQuotations()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The purchase-order body rules plus the raw-material grade rule, leaving out the final
        /// row.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrdersProformaPurchaseAndPurchaseOrderCancellation()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                var i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if ((item.Product != null))
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                if (lh.CheckIsItRawMaterialOrNot(item.Product.Id) == 0)
                                {
                                    result = true;
                                }
                                else
                                {
                                    if (item.Grade.Id > 0)
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                
                            }
                            else
                                return false;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Every row is examined here, the final one included. Rows with a Product need a positive
        /// Id and a non-zero Qty.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseRequisitionCancellation()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    if ((item.Product != null))
                    {
                        if (item.Product.Id > 0 && item.Qty != 0)
                        {
                            result = true;
                        }
                        else
                            return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Needs at least one row marked with ConfirmOrder 1, and every row that has a Product
        /// needs a positive Id and a non-zero Qty. All rows are examined.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseCompareQuotation()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (var item in _bodyDataSource)
                {
                    if ((item.Product != null))
                    {
                        // The confirmed-row list is rebuilt for each row that has a Product. If no
                        // row is confirmed, the first such row returns false. A grid with no
                        // Product rows returns false without reaching this test.
                        var _listConfirm = _bodyDataSource.Where(x => x.ConfirmOrder.Equals(1)).ToList();
                        if (_listConfirm.Count == 0)
                        {
                            return false;
                        }
                        if (item.Product.Id > 0 && item.Qty != 0)
                        {
                            result = true;
                        }
                        else
                            return false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Needs the date, a Branch and a Currency with a positive Id. Currency is checked only in
        /// the inner stage.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseRequisition()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Currency.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Every row with a Product must have a pending date no later than the header date. All
        /// rows are examined, the final one included.
        /// </summary>
        public bool DoValidationForPendingAndPendingSetOff()
        {
            var result = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var item in _bodyDataSource)
                {
                    i++;
                    if (item.Product != null)
                    {
                        // Only calendar dates are compared, because .Date drops the time. For
                        // example, with a header date of the 10th, a pending date of the 9th or
                        // the 10th passes and the 11th fails.
                        if (item.PendingVDate.Date <= _headerData.Date.Date)
                        {
                            result = true;
                        }
                        else
                            return false;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Needs the date, the receiving Branch and the source FromBranch, each with a positive Id.
        /// </summary>
        public bool DoHeaderTransactionValidationForRejectedStockReceivedFromBranches()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && this._headerData.FromBranch != null)
            {
                if (_headerData.Branch.Id > 0 && this._headerData.FromBranch.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
