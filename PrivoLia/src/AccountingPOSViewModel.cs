/*
 * Holds the state of a point-of-sale bill and turns scanned or picked items into bill lines. Both
 * constructors build the header, article-entry and summary objects and empty line collections,
 * load header masters from the login session, then choose the round-off account.
 * AddRMADatatoDataGrid and AddProductDatatoDataGrid look up an item, then either raise the
 * quantity of a matching row in _bodyDataSource or append a new row. Both read branch, location,
 * storage bin, price list and date from _headerData to get stock balance and rate, so the header
 * must be filled before items are added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Xml.Linq;

using PrivoLia;
using TalleTor;
using TalleTor.Constants;
using BrivaVio;
using TalleTor.Helpers;
using TalleTor.DataModel;
using System.Windows;
using SData = PrivoLia.TransactionsModel.AccountingCreditVoucherData;
using TPOSModelM = PrivoLia.TransactionsModel.AccountingPOSMCPVNOBodyData;
using SOH = PrivoLia.Helpers.SchemesAndOffersHelper;
namespace PrivoLia
{
    public partial class AccountingPOSViewModel
    {
        /// <summary>
        /// Article-entry panel state; the add methods read the chosen product from it and clear its
        /// Barcode or Product once a line is handled.
        /// </summary>
        public AccountingPOSArticlesData _articlesData;
        public AccountingPOSHeaderData _headerData;
        /// <summary>
        /// A second articles object built the same way as _articlesData, so scheme input is kept
        /// apart from normal article entry.
        /// </summary>
        public AccountingPOSArticlesData _billschemesData;
        /// <summary>
        /// Bill lines shown in the grid; both add methods search it for a matching row before
        /// appending, so each product and unit pair normally has one row.
        /// </summary>
        public ObservableCollection<AccountingPOSBodyData> _bodyDataSource;
        public ObservableCollection<TPOSModelM> _mCPVNObodyDataSource;
        public List<string> _userDefinedRequiredList = new List<string>();
        public List<string> _articleUserDefinedRequiredList = new List<string>();
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public List<CouponsBodyData> _couponsDataSource;
        public AccountingPOSSummaryData _summaryData;
        public TransactionsModel.AccountingPOSSearchPanelData _searchPanelData;
        /// <summary>
        /// Created holding the single _summaryData instance, so a grid bound to it shows one
        /// summary row.
        /// </summary>
        public ObservableCollection<AccountingPOSSummaryData> _summaryDataSource;
        public ObservableCollection<AccountingExchangeData> _exchangebodyDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// _baseMenuItemId is set only by the four-argument constructor; the other constructor
        /// leaves it at 0.
        /// </summary>
        public int _baseMenuItemId, _menuItemId;
        public List<CommonMstData> ExecutiveList, HeaderExecutiveList, VoucherTypeList, AgentList, TransporterList, ColorList, SizeList, BranchList, LocationList, StorageBinList,
                                        PartyList, SalesAccountList, ExSalesAccountList, CashAccountList, CardAccountList,UPIAccountList, LoyalityAccountList, CouponsAccountList, 
                                        TaxTypeList, PriceListList, ProductList, TaxClassList, SchemesList, UnitList,WSProductList,ItemsList;
        DataConnHelper dch;

        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();

        public List<MstType> roundoffTypeList = new List<MstType>();
        
        public List<MstType> InvoiceModeList = new List<MstType>();
        public List<MstType> PaymentModeList = new List<MstType>();
        private ObservableCollection<AccountingPOSBodyData> _tempDataSource;        
        /// <summary>
        /// Created empty by both constructors; nothing in this part fills it.
        /// </summary>
        public List<AccountingPOSBodyData> beforeEditingList;
        public List<AccountingExchangeData> beforeEditingExchangeList;
        private SOH SOH = new SOH();
        public LoyalityPointsData _loyalityPointsDefData;
        public CommonMstData _configurationParty;
        public bool isPartyEnabled = false;

        public List<AccountingPOSBodyData> _searchPanelList;

        public List<CommonMstData> DiscStructureList;
        public List<MstType> SchemeTypeList;

        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();

        public MultipleCopyVNoBodyData _copyVnoData;

        public ObservableCollection<MultipleCopyVNoBodyData> _copyVNoDataSource;
        public ObservableCollection<GiftVouchersIssueHeaderData> _giftVouchersDataSource;
        public ObservableCollection<TPOSModelM> _multipleDeliveriesDataSource;
        
        /// <summary>
        /// Start at 0 and are not assigned in this part of the class.
        /// </summary>
        public long _transId = 0;
        public long _pendingId = 0;
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        
        public List<AccountingPOSBodyData> PrintableBCList = new List<AccountingPOSBodyData>();
        private long _userId;
        private string _vs;

        public long _dayEndTransId = 0;
        public bool IsDiscRate = false;

        public int firstRow = 0;

        public bool isMultipleCopyVNo = false;

        /// <summary>
        /// Scheme data strings start empty rather than null, so string checks on them do not need a
        /// null guard.
        /// </summary>
        public string qtyBaseDiscSchemeData = string.Empty;
        public string discSchemeData = string.Empty;
        public string comboSchemeDataNew = string.Empty;
        public string lMRPSchemeData = string.Empty;
        public string fixedRateSchemeData = string.Empty;
        public string billValueSchemeData = string.Empty;
        public List<XElement> FormulaEle = new List<XElement>();
        public List<XElement> ResultBillwiseApplicableSchemeList = new List<XElement>();
        #region AccountingPOSViewModel
        /// <summary>
        /// Leaves _baseMenuItemId at its default 0; otherwise it matches the four-argument
        /// constructor step for step.
        /// </summary>
        public AccountingPOSViewModel(int menuItemId, string vs, long userId)
        {
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;
            _articlesData = new AccountingPOSArticlesData(this);
            // The header must exist before SetRoundoffAccountByLoginUserSession runs below,
            // because that method writes the header's RoundoffAccount.
            _headerData = new AccountingPOSHeaderData(this);
            _billschemesData = new AccountingPOSArticlesData(this);
            lh = new ListHelper();
            dch = new DataConnHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            _configurationParty = new CommonMstData();
            // Runs after the list and master helpers are built and before the line collections, so
            // it can use the helpers but should not expect those collections yet.
            FillHeaderMasterDataByLoginSession();
            _bodyDataSource = new ObservableCollection<AccountingPOSBodyData>();
            _mCPVNObodyDataSource = new ObservableCollection<TPOSModelM>();
            _loyalityPointsDefData = new LoyalityPointsData();
            _exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _couponsDataSource = new List<CouponsBodyData>();
            _copyVnoData = new MultipleCopyVNoBodyData();
            _searchPanelData = new TransactionsModel.AccountingPOSSearchPanelData();
            _summaryData = new AccountingPOSSummaryData(this);
            _summaryDataSource = new ObservableCollection<AccountingPOSSummaryData>();
            // The summary collection is seeded with the same object held in _summaryData, so edits
            // made through either one show in both.
            _summaryDataSource.Add(_summaryData);
            _searchPanelList = new List<AccountingPOSBodyData>();
            beforeEditingList = new List<AccountingPOSBodyData>();
            beforeEditingExchangeList = new List<AccountingExchangeData>();
            // Runs after FillHeaderMasterDataByLoginSession, so in the fallback case it copies the
            // header's SalesAccount as that call left it.
            SetRoundoffAccountByLoginUserSession();
            _tempDataSource = new ObservableCollection<AccountingPOSBodyData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _creditVoucherDataSource = new ObservableCollection<SData>();
            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();

            _giftVouchersDataSource = new ObservableCollection<GiftVouchersIssueHeaderData>();
            _multipleDeliveriesDataSource = new ObservableCollection<TPOSModelM>();
        }

        public AccountingPOSViewModel(int baseMenuItemId, int menuItemId, string vs, long userId)
        {
            // A base menu id of 0 means none was given, so the menu id is used for both; for
            // example (0, 45, ...) gives _baseMenuItemId 45 and _menuItemId 45.
            if (baseMenuItemId == 0) _baseMenuItemId = menuItemId; else _baseMenuItemId = baseMenuItemId;
            _menuItemId = menuItemId;
            _vs = vs;
            _userId = userId;
            _articlesData = new AccountingPOSArticlesData(this);
            _headerData = new AccountingPOSHeaderData(this);
            _billschemesData = new AccountingPOSArticlesData(this);
            lh = new ListHelper();
            dch = new DataConnHelper();
            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            _configurationParty = new CommonMstData();
            FillHeaderMasterDataByLoginSession();
            _bodyDataSource = new ObservableCollection<AccountingPOSBodyData>();
            _mCPVNObodyDataSource = new ObservableCollection<TPOSModelM>();
            _loyalityPointsDefData = new LoyalityPointsData();
            _exchangebodyDataSource = new ObservableCollection<AccountingExchangeData>();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _couponsDataSource = new List<CouponsBodyData>();
            _copyVnoData = new MultipleCopyVNoBodyData();
            _searchPanelData = new TransactionsModel.AccountingPOSSearchPanelData();
            _summaryData = new AccountingPOSSummaryData(this);
            _summaryDataSource = new ObservableCollection<AccountingPOSSummaryData>();
            _summaryDataSource.Add(_summaryData);
            _searchPanelList = new List<AccountingPOSBodyData>();
            beforeEditingList = new List<AccountingPOSBodyData>();
            beforeEditingExchangeList = new List<AccountingExchangeData>();
            SetRoundoffAccountByLoginUserSession();
            _tempDataSource = new ObservableCollection<AccountingPOSBodyData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _creditVoucherDataSource = new ObservableCollection<SData>();
            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();

            _giftVouchersDataSource = new ObservableCollection<GiftVouchersIssueHeaderData>();
            _multipleDeliveriesDataSource = new ObservableCollection<TPOSModelM>();
        }

        /// <summary>
        /// Builds or updates a bill line from an item element. Attributes that are absent keep the
        /// row defaults, and any exception is shown in an error message, so a bad element adds
        /// nothing.
        /// </summary>
        public void AddRMADatatoDataGrid(XElement xele, bool editMode)
        {
            try
            {
                // A fresh row is built for every call, but it is only added to the grid in the
                // new-line branch below.
                AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(this);
                if (_bodyData != null)
                {
                    CommonMstData currentProduct = new CommonMstData();
                    CommonMstData currentUnit = new CommonMstData();
                    decimal qty = 0;

                    // When both ProductId and Product are present, the name lookup runs second and
                    // wins; the unit lookups below follow the same rule.
                    if (xele.Attribute("ProductId") != null) currentProduct = lh.GetMasterDataFromDataBaseUsingMstId(xele.Attribute("ProductId").Value);
                    if (xele.Attribute("Product") != null) currentProduct = lh.GetMasterDataFromDataBaseUsingName(xele.Attribute("Product").Value, Convert.ToInt32(TalleTor.LandevelEnums.MstTypeId.Product));

                    if (xele.Attribute("UnitId") != null) currentUnit = lh.GetCommonMstData(xele.Attribute("UnitId").Value);
                    if (xele.Attribute("Unit") != null) currentUnit = lh.GetCommonMstDataByMstName(xele.Attribute("Unit").Value);

                    // Qty is only the cap used when an existing row is matched; a new row always
                    // starts at 1 whatever this attribute says.
                    if (xele.Attribute("Qty") != null) qty = Convert.ToDecimal(xele.Attribute("Qty").Value);
                    // A product that resolves to Id 0 makes the call end without adding a row or
                    // showing a message.
                    if (currentProduct.Id > 0)
                    {
                        // With no unit in the element, the product's base unit is used, so
                        // matching and rate lookup always have a unit.
                        if (currentUnit.Id == 0)
                        {
                            MstBaseUnitData unitsFactors = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(currentProduct.Id);
                            currentUnit = unitsFactors.BaseUnit;
                        }
                        // A scanned line matches an existing row only when product, unit and line
                        // info (compared case-insensitively to the Barcode attribute) all agree;
                        // the Barcode attribute is read here without a null check, so an element
                        // without it throws and the outer catch drops the scan with an error
                        // message.
                        var isUnitExist = _bodyDataSource.Where(x => x.Product.Id.Equals(currentProduct.Id) && x.Unit.Id.Equals(currentUnit.Id) && x.LineInfo.ToLower().Equals(xele.Attribute("Barcode").Value.ToLower())).ToList();
                        if (isUnitExist != null && isUnitExist.Count > 0)
                        {
                            // In edit mode the cap is raised by the quantity already pending on
                            // that row; for example Qty 2 with PendingRaisedQty 1 gives a cap of
                            // 3.
                            if (editMode) qty += isUnitExist[0].PendingRaisedQty;
                            //Serial No products
                            MstBaseUnitData unitsFactorsNew = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(isUnitExist[0].Product.Id);
                            // For a non-serial product, a row whose Qty has reached the cap is
                            // left unchanged and only a message is shown. With a cap of 3, a row
                            // at 3 is refused and a row at 2 goes to 3. Serial-barcode products
                            // skip this check and are always incremented.
                            if (!unitsFactorsNew.IsSerialNoProduct.Equals(Convert.ToInt64(PrivoLia.BarcodeTypeId.SerialBarcode)) && isUnitExist[0].Qty >= qty)
                            {
                                DataLibCustomMessageBox existingImp = new DataLibCustomMessageBox(MessageType.Info, "Already scanned or Qty exceeded.");
                                existingImp.ShowDialog();
                            }
                            else { 
                            isUnitExist[0].Qty += 1;
                            // When the bill's bin is the bin being edited, the row's pending
                            // raised quantity is added to the fetched balance, so stock already on
                            // this bill counts as available again.
                            if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                isUnitExist[0].Balance = isUnitExist[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, isUnitExist[0].Product) + isUnitExist[0].PendingRaisedQty;
                            else
                                isUnitExist[0].Balance = isUnitExist[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, isUnitExist[0].Product);

                                List<ItemRatesData> ir = new MasterPropertiesHelper().GetMstRatesDataByGivenId(_bodyData.Product.Id);
                                if (ir.Count > 0)
                                {
                                    // Newest rate first, keeping only rates already in effect on
                                    // the bill date for the header price list and line unit. Rates
                                    // effective on day 1 and day 15, with the bill dated day 10,
                                    // leave only the day 1 rate, and rate[0] takes it.
                                    IEnumerable<ItemRatesData> _rate = ir
                                                                         .OrderByDescending(rd => rd.EffectiveFrom)
                                                                        .Where(rd => rd.EffectiveFrom <= _headerData.Date)
                                                                        .Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id))
                                                                        .Where(rd => rd.Unit.Id.Equals(currentUnit.Id));
                                    List<ItemRatesData> rate = _rate.ToList();
                                    if (rate.Count > 0)
                                    {
                                        _bodyData.Rate = rate[0].Rate;
                                    }
                                }
                            // The article barcode is cleared only after a successful increment;
                            // the refusal branch leaves it in place.
                            _articlesData.Barcode = string.Empty; }
                        }
                        else
                        {

                            // New line: product, unit and quantity 1 come first, and the optional
                            // attributes that follow only overwrite defaults when present.
                            _bodyData.Product = currentProduct;
                            if (currentUnit.Id > 0) _bodyData.Unit = currentUnit;
                            _bodyData.Qty = 1;
                            // The Barcode attribute becomes the new row's barcode; on later scans
                            // the match above compares it against the row's LineInfo.
                            if (xele.Attribute("Barcode") != null) _bodyData.Barcode = xele.Attribute("Barcode").Value;
                            if (xele.Attribute("ColorId") != null) _bodyData.Color = lh.GetCommonMstData(xele.Attribute("ColorId").Value);
                            if (xele.Attribute("SizeId") != null) _bodyData.Size = lh.GetCommonMstData(xele.Attribute("SizeId").Value);

                            if (xele.Attribute("BrandId") != null) _bodyData.Brand = lh.GetCommonMstData(xele.Attribute("BrandId").Value);
                            if (xele.Attribute("CategoryId") != null) _bodyData.Category = lh.GetCommonMstData(xele.Attribute("CategoryId").Value);
                            if (xele.Attribute("SubCategoryId") != null) _bodyData.SubCategory = lh.GetCommonMstData(xele.Attribute("SubCategoryId").Value);

                            if (xele.Attribute("TypeId") != null) _bodyData.Type = lh.GetCommonMstData(xele.Attribute("TypeId").Value);
                            if (xele.Attribute("SubTypeId") != null) _bodyData.SubType = lh.GetCommonMstData(xele.Attribute("SubTypeId").Value);
                            if (xele.Attribute("StyleId") != null) _bodyData.Style = lh.GetCommonMstData(xele.Attribute("StyleId").Value);
                            if (xele.Attribute("VariantId") != null) _bodyData.Variant = lh.GetCommonMstData(xele.Attribute("VariantId").Value);

                            if (xele.Attribute("MarginRate") != null) _bodyData.MarginPercentage = Convert.ToDecimal(xele.Attribute("MarginRate").Value);
                            if (xele.Attribute("SDiscRate") != null) _bodyData.SaleDiscPercentage = Convert.ToDecimal(xele.Attribute("SDiscRate").Value);

                            if (xele.Attribute("ConsignmentNo") != null) _bodyData.ConsignmentNo = xele.Attribute("ConsignmentNo").Value;
                            if (xele.Attribute("PartNo2") != null) _bodyData.PartNo2 = xele.Attribute("PartNo2").Value;

                            if (xele.Attribute("ExpiryDate") != null)
                            {
                                _bodyData.ExpiryDate = Convert.ToDateTime(xele.Attribute("ExpiryDate").Value);
                                // The display string is taken from the parsed date, so it always
                                // matches ExpiryDate.
                                _bodyData.ExpiryDateString = _bodyData.ExpiryDateAsddMMyyyy;
                            }

                            // The same rate choice as for an existing row: newest rate in effect
                            // on the bill date for the header price list and unit. It is skipped
                            // when the product has no rates at all.
                            List<ItemRatesData> ir = new MasterPropertiesHelper().GetMstRatesDataByGivenId(_bodyData.Product.Id);
                            if (ir.Count > 0)
                            {

                                IEnumerable<ItemRatesData> _rate = ir
                                                                     .OrderByDescending(rd => rd.EffectiveFrom)
                                                                    .Where(rd => rd.EffectiveFrom <= _headerData.Date)
                                                                    .Where(rd => rd.PriceList.Id.Equals(_headerData.PriceList.Id))
                                                                    .Where(rd => rd.Unit.Id.Equals(currentUnit.Id));
                                List<ItemRatesData> rate = _rate.ToList();
                                if (rate.Count > 0)
                                {
                                    _bodyData.Rate = rate[0].Rate;
                                }
                                // PRate is read only inside the rates branch, so a product with no
                                // rate records ignores this attribute.
                                if (xele.Attribute("PRate") != null) _bodyData.PRate = Convert.ToDecimal(xele.Attribute("PRate").Value);

                            }
                            if (xele.Attribute("MRP") != null)
                            {
                                _bodyData.MRP = Convert.ToDecimal(xele.Attribute("MRP").Value);

                            }
                            if (xele.Attribute("RatioWithVAT") != null) _bodyData.RatioWithVAT = Convert.ToDecimal(xele.Attribute("RatioWithVAT").Value);

                            if (xele.Attribute("SalesRate") != null) _bodyData.SalesRate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            // A SalesRate attribute sets both SalesRate and Rate, so it overrides
                            // any price-list rate chosen above.
                            if (xele.Attribute("SalesRate") != null) _bodyData.Rate = Convert.ToDecimal(xele.Attribute("SalesRate").Value);
                            if (xele.Attribute("RatioWithoutVAT") != null) _bodyData.RatioWithoutVAT = Convert.ToDecimal(xele.Attribute("RatioWithoutVAT").Value);
                            if (xele.Attribute("ExchangeRate") != null)
                            {
                                _bodyData.ExchangeRate = Convert.ToDecimal(xele.Attribute("ExchangeRate").Value);
                            }
                            // Balance is fetched for the header's branch, location and bin without
                            // the edit-bin adjustment used for existing rows.
                            _bodyData.Balance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product);
                            // The article barcode is cleared once the new row is in the grid.
                            _bodyDataSource.Add(_bodyData); _articlesData.Barcode = string.Empty;
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                DataLibCustomMessageBox errorBox = new DataLibCustomMessageBox(MessageType.Error, ex.Message);
                errorBox.ShowDialog();
            }
        }


        /// <summary>
        /// Adds a product picked in the articles panel. A row with the same product in that
        /// product's base unit gets its Qty raised by 1, otherwise a new row with Qty 1 is
        /// appended. There is no quantity cap or serial check here, unlike the scan path.
        /// </summary>
        public void AddProductDatatoDataGrid()
        {
            MstBaseUnitData unitsFactorsNew = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(_articlesData.Product.Id);
            // Matching always uses the product's base unit, so a row of the same product in
            // another unit is not merged and a new row is created.
            List<AccountingPOSBodyData> productALL = _bodyDataSource.Where(x => x.Product.Id.Equals(_articlesData.Product.Id) && x.Unit.Id.Equals(unitsFactorsNew.BaseUnit.Id)).ToList();
            if (productALL != null && productALL.Count > 0)
            {
                productALL[0].Qty += 1;
                // As in the scan path, editing the same bin adds the row's pending raised quantity
                // back into the balance.
                if (_headerData.StorageBin.Id == _headerData.EditBinId)
                    productALL[0].Balance = productALL[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productALL[0].Product) + productALL[0].PendingRaisedQty;
                else
                    productALL[0].Balance = productALL[0].GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, productALL[0].Product);
            }
            else
            {

                AccountingPOSBodyData _bodyData = new AccountingPOSBodyData(this);
                // The new row is added only when its Product, as set by the row constructor, is
                // not null; otherwise nothing is added, but the selection is still cleared below.
                if (_bodyData.Product != null)
                {
                    _bodyData.Product = _articlesData.Product;
                    _bodyData.Qty = 1;
                    _bodyData.Balance = _bodyData.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, _bodyData.Product);
                    _bodyDataSource.Add(_bodyData);
                }

            }

            // Clearing the selected product after either branch readies the panel for the next
            // pick.
            _articlesData.Product = null;
        }


        /// <summary>
        /// Builds one entry per SchemeType enum value, in enum order, with the value's integer as
        /// the id and its enum description as the name.
        /// </summary>
        public List<MstType> GetSchemeTypeList()
        {
            List<MstType> _list = new List<MstType>();
            foreach (TalleTor.LandevelEnums.SchemeType p in Enum.GetValues(typeof(TalleTor.LandevelEnums.SchemeType)))
            {
                int mstTypeId = Convert.ToInt32(p);
                MstType mst_Type = new MstType(mstTypeId, LoginUserSession.GetEnumDescription(p));
                _list.Add(mst_Type);
            }
            return _list;
        }
        #endregion


       
       



        #region SetRoundoffAccountByLoginUserSession

        /// <summary>
        /// A DoNotPostToSaleAccount value of exactly 1 sends round-off to the separate sales
        /// round-off account. Any other value posts it to the header's sales account, using the
        /// SalesAccount set on the header at the time of this call.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData mstGenRoundingData = LoginUserSession._getGeneralSettingsData;
            if (mstGenRoundingData.DoNotPostToSaleAccount == 1)
            {

                _headerData.RoundoffAccount = mstGenRoundingData.SalesRoundoffAccount.BaseData;

            }
            else
            {
                _headerData.RoundoffAccount = _headerData.SalesAccount;
            }
        }
        #endregion


    }
}
