/*
 * Holds the working state of a purchase voucher screen: the header, the body rows, a footer
 * summary, collections for costs, charges, bill adjustments, payments and RMA rows, and the
 * master-data lists the screen offers for selection. The constructor builds the helpers, seeds the
 * body with one blank entry row and puts the footer object into its collection, then loads the
 * lookup lists, sets the round-off account and picks the menu item data for `_menuItemId`. The
 * Do…Validation methods check header and body state before a voucher is saved, and most body
 * checks treat the last grid row as the blank entry row rather than as data. The XML builders turn
 * the bill adjustments and the filled body rows into elements for the stored-procedure layer,
 * using the same menu item and transaction ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Controls;
using PrivoLia;
using BrivaVio;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using TalleTor.DataModel;
using TalleTor.Constants;

namespace PrivoLia.TransactionsModel
{
    public partial class PurchaseVouchersViewModel
    {
        /// <summary>
        /// Header of the voucher; it is built with a reference to this view model. The header
        /// validations read its Branch, Party, ContraAccount, Location, bin and Currency
        /// selections.
        /// </summary>
        public PurchaseVouchersHeaderData _headerData;
        public PurchaseVouchersBodyData _barcodePrpertiesData;
        public OpeningStockAdvanceProductDetailsData _productDetailsData;

        /// <summary>
        /// Grid rows. The constructor seeds one row, and the body validations treat the row at the
        /// end as the blank entry row: it is skipped as data and, where the grid has more than one
        /// row, it must stay empty.
        /// </summary>
        public ObservableCollection<PurchaseVouchersBodyData> _bodyDataSource;
        /// <summary>
        /// The same object is the only element of _footerDataSource, so values set on _footerData
        /// show in the bound collection. BillValue, Balance and Adjusted feed the bill-value and
        /// amount validations.
        /// </summary>
        public PurchaseVouchersSummaryData _footerData;
        public OtherCostsData _otherCostsHeaderData;
        public ObservableCollection<PurchaseVouchersSummaryData> _footerDataSource;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        public ObservableCollection<OtherCostsData> _otherCostsDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        /// <summary>
        /// Adjustment rows against pending bills. AmountValidation sums their Adjustments over
        /// every row, while GetBillsAdjustmentDataXElement writes only the rows with a positive
        /// adjustment.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;

        public DocumentAttachment _documentAttachmentsData;

        public ObservableCollection<AllocatedCostData> _allocatedCostsDataSource;
        public ObservableCollection<ImportCostData> _importCostsDataSource;
        public AllocatedCostsSummaryData _allocatedCostsSummaryData;

        public ObservableCollection<RMAData> _deletingDataSource;
        /// <summary>
        /// This list and the next one are created in the constructor after the lookup lists are
        /// loaded, so both start empty for every new view model.
        /// </summary>
        public List<PurchaseVouchersBodyData> _accountingBarcodeModifiedDataList;
        public List<PurchaseVouchersBodyData> _editedBodyDataList;

        /// <summary>
        /// Lookup lists start as empty lists so bindings never see null.
        /// FillHeaderMasterDataByLoginSession replaces most of them; BranchList and the party and
        /// product alias lists are not assigned by it and stay empty until set.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasCodeList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> RRPPriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> TCSAccList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();

        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> BranchZoneList = new List<CommonMstData>();
        public List<CommonMstData> ProductCategoryList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> AcceptedBinList = new List<CommonMstData>();
        public List<CommonMstData> RejectedBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> PDProductList = new List<CommonMstData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        /// <summary>
        /// Both counters start at 0 for a new view model.
        /// </summary>
        public int _maxRNo = 0, _maxBarcodeRNo = 0;

        public int _menuItemId;
        public int _basemenuItemId;
        public long _transId;
        public long _pendingId;

        private DataConnHelper dch;
        /// <summary>
        /// Unlike the lists around it this one has no initializer; it is null until
        /// FillHeaderMasterDataByLoginSession runs, which the constructor does.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        public ListHelper lh;
        public TrailVersionHelper tvH;
        private VoucherDataHelper vdh;
        private MasterPropertiesHelper _mph;
        public FusilMenuItemData fmdata = new FusilMenuItemData();


        /// <summary>
        /// Empty until RateConversion runs; that method replaces the whole list rather than adding
        /// to it.
        /// </summary>
        public List<XElement> RateConversionList;
        public BarcodesValidationHelper bvh;

        private CommonHelper cmh;
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();

        /// <summary>
        /// The order of steps matters: the helpers exist before FillHeaderMasterDataByLoginSession
        /// uses lh, _headerData exists before the charges header reads its date, exchange rate and
        /// tax class, and SetRoundoffAccountByLoginUserSession writes into the header. The int
        /// transId is widened into the long field.
        /// </summary>
        public PurchaseVouchersViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            vdh = new VoucherDataHelper();
            cmh = new CommonHelper();
            bvh = new BarcodesValidationHelper();

            ProductGroupList = new List<MstType>();

            _headerData = new PurchaseVouchersHeaderData(this);
            _barcodePrpertiesData = new PurchaseVouchersBodyData(this);
            _productDetailsData = new OpeningStockAdvanceProductDetailsData();
            _documentAttachmentsData = new DocumentAttachment();
            _bodyDataSource = new ObservableCollection<PurchaseVouchersBodyData>();
            // The single seeded row is the blank entry row the body validations expect at the end
            // of the grid.
            _bodyDataSource.Add(new PurchaseVouchersBodyData(this));

            _footerData = new PurchaseVouchersSummaryData(this);
            _footerDataSource = new ObservableCollection<PurchaseVouchersSummaryData>();
            _footerDataSource.Add(_footerData);

            _otherCostsHeaderData = new OtherCostsData();
            // The charges header takes the header's Date, ExchangeRate and TaxClass as they are at
            // construction time, before the user has edited the header.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _otherCostsDataSource = new ObservableCollection<OtherCostsData>();
            _allocatedCostsDataSource = new ObservableCollection<AllocatedCostData>();
            _importCostsDataSource = new ObservableCollection<ImportCostData>();

            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();

            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _deletingDataSource = new ObservableCollection<RMAData>();
            _allocatedCostsSummaryData = new AllocatedCostsSummaryData();

            FillHeaderMasterDataByLoginSession();
            // Runs after the header is built, so in the non-posting case it takes whatever
            // ContraAccount the new header holds at this point.
            SetRoundoffAccountByLoginUserSession();

            _accountingBarcodeModifiedDataList = new List<PurchaseVouchersBodyData>();
            _editedBodyDataList = new List<PurchaseVouchersBodyData>();
            RateConversionList = new List<XElement>();
            // Done last. When no menu item matches, fmdata keeps the empty instance created by its
            // initializer.
            GetCurrentFMData();
        }

        /// <summary>
        /// Asks the USPGetBizInfo procedure with an empty Data element and searches exactly three
        /// levels below the returned root for elements named RateConversion. An empty result, an
        /// unparseable one or a root with no children leaves RateConversionList unchanged.
        /// </summary>
        public void RateConversion()
        {
            XElement xinput = new XElement("Data");
            string result = dch.GetResultFromDataBase(SPName.USPGetBizInfo.ToString(), xinput, TransType.None.ToString());
            if (!string.IsNullOrEmpty(result))
            {
                var xresult = cmh.ConvertStringToXElement(result);
                if (xresult != null)
                {
                    if (xresult.HasElements)
                    {
                        foreach (XElement xResultChildElement in xresult.Elements())
                        {
                            foreach (XElement xResultChildchildElement in xResultChildElement.Elements())
                            {
                                foreach (XElement xResultElement in xResultChildchildElement.Elements())
                                {
                                    if (xResultElement.Name.ToString().Equals("RateConversion"))
                                    {
                                        // When more than one RateConversion element exists at that
                                        // depth, the one visited last wins, because each match
                                        // replaces the list.
                                        RateConversionList = xResultElement.Elements().ToList();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void GetCurrentFMData()
        {
            // Matches on either the menu item id or the base menu item id, so a screen opened
            // under a derived menu item can still find its entry. The first match in session order
            // is used.
            var currentFm = LoginUserSession._FusilMenuItemDataList.Where(x => x.MenuItemId.Equals(_menuItemId) || x.BaseMenuItemId.Equals(_menuItemId)).ToList();
            if (currentFm != null && currentFm.Count > 0)
            {
                fmdata = currentFm[0];
            }
        }

        #region Set ROUNDOFF POISITION
        /// <summary>
        /// Chooses where the voucher's round-off goes. With DoNotPostToPurchaseAccount equal to 1
        /// it uses the configured purchase round-off account's BaseData; otherwise it assigns
        /// whatever ContraAccount the header holds when called, so it must be called again for the
        /// round-off to follow a later contra account change.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var generalSettingsData = LoginUserSession._getGeneralSettingsData;
            if (generalSettingsData.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = generalSettingsData.PurchaseRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }
        #endregion

        #region Party List Methods
        /// <summary>
        /// Loads up to fifty parties: suppliers only when ShowOnlySuppliersInPurchase is set, else
        /// the whole parties group. With branch-wise financial accounts enabled and no branch
        /// chosen (null or Id 0), the fetched list is thrown away and an empty list is returned, so
        /// no party can be picked before a branch.
        /// </summary>
        public List<CommonMstData> GetPartyListBasedOnBranch()
        {
            List<CommonMstData> list = new List<CommonMstData>();
            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                list = lh.GetTop50MastersFromDataBase(MstTypeId.UspGetMstTypeIdFiForSupplier, MasterType.None);
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (_headerData.Branch == null || _headerData.Branch.Id == 0)
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }
            else
            {
                list.AddRange(lh.GetTop50MastersFromDataBase(new MstTypeGroup().PartiesGroup, MasterType.None));
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (_headerData.Branch == null || _headerData.Branch.Id == 0)
                    {
                        list = new List<CommonMstData>();
                    }
                }
            }
            return list;
        }
        #endregion

        #region FillStocklevelVMHeaderMasterData From LoginSession

        /// <summary>
        /// Fills the selection lists from the master data through ListHelper. PriceListList and
        /// RRPPriceListList come from the same price type, CategoryList and ProductCategoryList
        /// from the same category type, ProductList is reset to empty, and ToBranchList is limited
        /// to fifty branches.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            PriceListList = lh.GetCommonMstDataList(MstTypeId.CommonPriceMstData);
            RRPPriceListList = lh.GetCommonMstDataList(MstTypeId.CommonPriceMstData);
            LocationList = lh.GetCommonMstDataList(MstTypeId.CommonLocationMstData);
            AgentList = lh.GetCommonMstDataList(MstTypeId.CommonAgentMstData);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.CommonTransporterMstData);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.CommonVoucherTypeMasterData);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.CommonExecutiveMstData);
            UnitList = lh.GetCommonMstDataList(MstTypeId.CommonUnitMstData);
            ColorList = lh.GetCommonMstDataList(MstTypeId.CommonColorMstData);
            SizeList = lh.GetCommonMstDataList(MstTypeId.CommonSizeMstData);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.CommonTaxClassMstData);
            
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.CommonCurrencyMstData);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.CommonExchangeRateTypeMasterData);
            BranchZoneList = lh.GetCommonMstDataList(MstTypeId.CommonBranchZoneMstData);
            ProductCategoryList = lh.GetCommonMstDataList(MstTypeId.CommonProductCategoryMstData);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.CommonStorageBinMstData);
            StorageBinTypeList = lh.GetCommonMstDataList(MstTypeId.CommonStorageBinTypeMstData);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.CommonReasonMstData);
            ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.CommonBranchmstd, MasterType.Branch);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CommonCostcentreMstData);
            BrandList = lh.GetCommonMstDataList(MstTypeId.CommonBrandMstData);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.CommonProductCategoryMstData);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.CommonSubCategoryMstData);
            TypeList = lh.GetCommonMstDataList(MstTypeId.CommonTypeMstData);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.CommonSubTypeMstData);
            StyleList = lh.GetCommonMstDataList(MstTypeId.CommonStyleMstData);
            VariantList = lh.GetCommonMstDataList(MstTypeId.CommonVariantMstData);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.CommonRacksData);
        }
        #endregion

        #region HeaderTransactionValidation
        /// <summary>
        /// Header is complete only when the date string is set and branch, party, contra account,
        /// location and storage bin are all non-null with Id greater than 0. When IsBSD is 1 a
        /// TransitBin with Id greater than 0 is required as well; for example IsBSD 1 with no
        /// transit bin returns false.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    if (_headerData.IsBSD == 1)
                    {
                        if (_headerData.TransitBin != null && _headerData.TransitBin.Id > 0)
                        {
                            return true;
                        }
                    }
                    else
                        return true;
                }
            }
            return false;
        }
        #endregion

        #region TCSValidation
        /// <summary>
        /// With TCS enabled the header's TCSAccount must have an Id greater than 0; with it
        /// disabled the check always passes.
        /// </summary>
        public bool DoTCSTransactionValidation()
        {
            if (LoginUserOptions.EnableTCS)
            {
                if (_headerData.TCSAccount.Id > 0) return true;
                else return false;
            }
            else
                return true;
        }
        #endregion

        #region HeaderTransactionValidationForPurchaseVouchersAgainstMR
        /// <summary>
        /// A lighter header check than DoHeaderTransactionValidation: only the date, branch, party
        /// and contra account are required, with no location, bin or transit bin.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region HeaderTransactionValidationForPReturns
        /// <summary>
        /// Same as the check above, with one addition: the currency Id must be greater than 0.
        /// </summary>
        public bool DoHeaderTransactionValidationForPReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.ContraAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.ContraAccount.Id > 0 && _headerData.Currency.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region BodyTransactionValidation
        /// <summary>
        /// Checks every row except the last; a row with a null product or null contra account is
        /// skipped without failing. A normal row (IsFQ 0) needs product and contra account Ids
        /// above 0 and a non-zero Qty, a free-quantity row (IsFQ 1) a non-zero FreeQty. The result
        /// is true only if at least one data row passed and the trailing row is empty, so a grid
        /// holding just the entry row returns false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool val = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var item in _bodyDataSource)
                {
                    ++i;
                    if (i < _bodyDataSource.Count)
                    {
                        // Base unit data is looked up by product Id only when a product is set;
                        // the RMA checks below read IsSerialNoProduct from it.
                        MstBaseUnitData mstBaseUnitData = item.Product != null ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id) : null;
                        if (item.IsFQ == 0)
                        {
                            if (item.Product != null && item.ContraAccount != null)
                            {
                                if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                                {
                                    // With RMA enabled and the product's barcode type accepted by
                                    // ValidationForAllBarcodeTypes, the row's RMA entries must fit
                                    // its quantity before it can pass.
                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                    {
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                        {
                                            // Serial or manual barcode products marked unique need
                                            // one RMA entry per unit, paid and free alike: Qty 3
                                            // and FreeQty 1 need exactly 4 entries.
                                            if (item.Qty + item.FreeQty == item.RMADataSource.Count)
                                            {
                                                val = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Other barcode types, or rows not marked unique, need
                                            // exactly one RMA entry for the row.
                                            if (item.RMADataSource.Count == 1)
                                            {
                                                val = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    val = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            if (item.Product != null && item.ContraAccount != null)
                            {
                                if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.FreeQty != 0)
                                {
                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(mstBaseUnitData.IsSerialNoProduct))
                                    {
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseUnitData.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                        {
                                            // Free-quantity rows compare only FreeQty with the RMA
                                            // count, and have no single-entry rule for other
                                            // barcode types.
                                            if (item.FreeQty == item.RMADataSource.Count)
                                            {
                                                val = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    val = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        // Fails when a product with Id above 0 is chosen or Qty is non-zero; for
                        // example a row with product Id 0 and Qty 0 passes.
                        if (!(item.Product == null || item.Product.Id <= 0) || item.Qty != 0)
                        {
                            return false;
                            
                        }
                    }
                }
            }
            return val;
        }
        #endregion

        #region BodyTransactionValidationForPurchaseOrdersAdvPendingSetoff
        /// <summary>
        /// Method to Validate the Qty and Pending Qty
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrdersAdvPendingSetoff()
        {
            // With EnableReversleOfPOTransitBinStockPostingInPV on, each row before the last whose
            // PendingTypeId is AdvancesReceived must have Qty equal to PendingQty, and other rows
            // pass. With the option off the check passes for any non-empty grid. An empty grid, or
            // with the option on only the entry row, gives false.
            bool val = false;
            if (_bodyDataSource.Count > 0)
            {
                if (LoginUserOptions.EnableReversleOfPOTransitBinStockPostingInPV)
                {
                    int i = 0;
                    foreach (var item in _bodyDataSource)
                    {
                        ++i;
                        if (i < _bodyDataSource.Count)
                        {
                            if (item.PendingTypeId == Convert.ToInt32(PendingType.AdvancesReceived) && item.PendingTypeId > 0)
                            {
                                if (item.Qty == item.PendingQty)
                                {
                                    val = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                val = true;
                            }
                        }
                    }
                }
                else
                    val = true;
            }
            return val;
        }
        #endregion

        #region BodyTransactionValidationForPReturns
        /// <summary>
        /// Like DoBodyTransactionValidation without the free-quantity and RMA rules: rows before
        /// the last need product and contra account Ids above 0 and a non-zero Qty. Rows with a
        /// null product or contra account are skipped, and the trailing row is not checked.
        /// </summary>
        public bool DoBodyTransactionValidationForPReturns()
        {
            bool val = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var item in _bodyDataSource)
                {
                    ++i;
                    if (i < _bodyDataSource.Count)
                    {
                        if (item.Product != null && item.ContraAccount != null)
                        {
                            if (item.Product.Id > 0 && item.ContraAccount.Id > 0 && item.Qty != 0)
                            {
                                val = true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }
            }
            return val;
        }
        #endregion

        #region BillValueValidationAndAmountValidationAndTransactionValidation

        /// <summary>
        /// With the header's AFQZBV flag set, a grid whose rows before the last all have IsFQ 1
        /// passes whatever the bill value; for example three rows with the first two free gives 3
        /// == 2 + 1 and returns true. Any other grid, and every grid without the flag, needs a
        /// BillValue above 0. With the flag set and an empty grid the result is false.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_headerData.AFQZBV)
            {
                var count = _bodyDataSource.Count;
                if (_bodyDataSource != null && count > 0)
                {
                    // Counts the free-quantity rows other than the last row and adds one for the
                    // last row.
                    if (count == (_bodyDataSource.Where(x => x != _bodyDataSource[(count - 1)] && x.IsFQ == 1).ToList().Count + 1))
                    {
                        return true;
                    }
                    else
                    {
                        if (_footerData.BillValue > 0)
                        {
                            return true;
                        }
                        return false;
                    }
                }
            }
            else
            {
                if (_footerData.BillValue > 0)
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// The adjustments may not exceed what is payable: Balance plus Adjusted must be at least
        /// the sum of all Adjustments. For example Balance 800 and Adjusted 200 against adjustments
        /// of 600 and 300 gives 1000 &gt;= 900, so it passes.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same rule as AmountValidation, but uses BillValue instead of Balance as the base.
        /// </summary>
        public bool AmountValidationForPRAgainestRejectedStock()
        {
            if ((_footerData.BillValue + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            return false;
        }
        #endregion

        #region DefineInventoryLevelsValidation

        /// <summary>
        /// Inventory-level headers need only the date, a branch and a product category, each with
        /// Id above 0.
        /// </summary>
        public bool DoHeaderTransactionValidationForDefineInventoryLevels()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.ProductCategory != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.ProductCategory.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sums ReOrderLevel over every row, the trailing entry row included, and passes when the
        /// total is above 0. One row at 5 with the rest at 0 passes; positive and negative levels
        /// offset each other in the sum.
        /// </summary>
        public bool DoBodyTransactionValidationForDefineInventoryLevelsBody()
        {
            if (_bodyDataSource.Sum(x => x.ReOrderLevel) > 0M)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region material Receipts Validation
        /// <summary>
        /// Material receipts need both an accepted and a rejected bin in place of a single storage
        /// bin, and no contra account.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReceipts()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.AcceptedBin != null && _headerData.RejectedBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0 && _headerData.RejectedBin.Id > 0 && _headerData.AcceptedBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Purchase Returns | Material returns Validation
        /// <summary>
        /// Material returns need location and storage bin but, unlike
        /// DoHeaderTransactionValidation, no contra account.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString) && _headerData.Branch != null && _headerData.Party != null && _headerData.Location != null && _headerData.StorageBin != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Party.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region BodyTransactionValidationForMaterialReturns
        /// <summary>
        /// Rows before the last need a product Id above 0 and a non-zero Qty, and must also pass
        /// RMABodyValidation; rows with no product are skipped. No contra account is needed. As in
        /// DoBodyTransactionValidation, the trailing row must be empty when the grid has more than
        /// one row, and a grid holding just the entry row returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForMaterialReturns()
        {
            bool val = false;
            if (_bodyDataSource.Count > 0)
            {
                int i = 0;
                foreach (var item in _bodyDataSource)
                {
                    ++i;
                    if (i < _bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                if(RMABodyValidation(item))
                                {
                                    val = true;
                                }
                                else return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                    {
                        if (!(item.Product == null || item.Product.Id <= 0) || item.Qty != 0)
                        {
                            return false;

                        }
                    }
                }
            }
            return val;
        }
        #endregion

        /// <summary>
        /// The bills adjusted against this voucher, as the retail purchase voucher writes them:
        /// only positive adjustments, numbered 1..n.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsAdjustmentXEle = new XElement("BillsAdjusment");
            // The index rises only for rows written, so adjustments of 0, 50, 0 and 20 give rows
            // with RNo 1 and 2.
            int index = 0;
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource.Where(x => x.Adjustments > 0))
            {
                index++;
                // PendingSetoffValue and AmountAdjust both carry the row's Adjustments value, and
                // TabId is always 0. MenuItemId and TransId come from this view model, so every
                // row carries the current voucher's ids.
                billsAdjustmentXEle.Add(new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId), new XAttribute("TransId", _transId), new XAttribute("RNo", index),
                    new XAttribute("PendingSetoffValue", data.Adjustments), new XAttribute("PendingId", data.PendingId),
                    new XAttribute("Date", data.Date), new XAttribute("VoucherNo", data.VoucherNo),
                    new XAttribute("AgainstTransId", data.AgainstTransId), new XAttribute("PendingRaised", data.PendingRaised),
                    new XAttribute("Balance", data.Balance), new XAttribute("AmountAdjust", data.Adjustments), new XAttribute("TabId", 0)));
            }
            // With no positive adjustment the element is returned with no children.
            return billsAdjustmentXEle;
        }

        /// <summary>The stock the screen's filled rows take out, as the import writes it for a group of rows.</summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            // Keeping only rows with a product Id above 0 drops the blank entry row and any row
            // without a product, and passes a list of these rows to the import variant.
            return GetStockLedgerDataXElementRowWiseForOutputForImport(_bodyDataSource.Where(x => x.Product.Id > 0).ToList());
        }

        /// <summary>The valuation of the stock the screen's filled rows take out.</summary>
        public XElement GetStockValuationDataXElementRowWiseForOutput()
        {
            // Uses the same row filter as GetStockLedgerDataXElementRowWiseForOutput, so the
            // ledger and valuation output cover the same rows.
            return GetStockValuationDataXElementRowWiseForOutputForImport(_bodyDataSource.Where(x => x.Product.Id > 0).ToList());
        }
    }
}
