/*
 * Backs a purchase voucher entry screen by holding its header, body rows, footer totals, charges,
 * costs, bill adjustments and payments, plus the master lists that feed its pick lists. The
 * constructor builds every collection, loads the master lists through ListHelper, sets the
 * round-off account and finds the screen's menu item settings, in that order. The screen then
 * calls the validation methods before saving. Every body-row check treats the last row of
 * _bodyDataSource as the blank entry row, so it checks only the rows above it.
 * GetBillsAdjustmentDataXElement turns the settled bills into XML for the save step.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using PrivoLia.TransactionsModel;

namespace PrivoLia.HospitalManagementModel
{
    public partial class HSPMedicinesPurchaseVouchersViewModel
    {
        private DataConnHelper dch;
        public MedicinesPurchaseVouchersHeaderData _headerData;
        public MedicinesPurchaseVouchersBodyData _barcodePrpertiesData;
        public OpeningStockAdvanceProductDetailsData _productDetailsData;
        /// <summary>
        /// Always ends with a blank entry row, since the constructor seeds one; the body validation
        /// methods skip that last row or require it to be empty.
        /// </summary>
        public ObservableCollection<MedicinesPurchaseVouchersBodyData> _bodyDataSource;
        public MedicinesPurchaseVouchersSummaryData _footerData;
        public OtherCostsData _otherCostsHeaderData;
        /// <summary>
        /// Holds the same object as _footerData, so footer totals read through either name stay in
        /// step.
        /// </summary>
        public ObservableCollection<MedicinesPurchaseVouchersSummaryData> _footerDataSource;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public ObservableCollection<OtherCostsData> _otherCostsDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<AllocatedCostData> _allocatedCostsDataSource;
        public ObservableCollection<ImportCostData> _importCostsDataSource;
        public AllocatedCostsSummaryData _allocatedCostsSummaryData;
        public ObservableCollection<RMAData> _deletingDataSource;
        public List<MedicinesPurchaseVouchersBodyData> _accountingBarcodeModifiedDataList;
        public List<MedicinesPurchaseVouchersBodyData> _editedBodyDataList;
        /// <summary>
        /// Unlike the lists below, this starts as null and gets a value only in
        /// FillHeaderMasterDataByLoginSession.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> ToBranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasCodeList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> WSMProductList = new List<CommonMstData>();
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
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        /// <summary>
        /// Selects the menu item entry in GetCurrentFMData and is written as MenuItemId on every
        /// bill adjustment row.
        /// </summary>
        public int _menuItemId;
        public int _basemenuItemId;
        public long _transId;
        public long _pendingId;

        //RateConversion

        public List<XElement> RateConversionList;

        public ListHelper lh;
        public TrailVersionHelper tvH;
        public BarcodesValidationHelper bvh;

        private VoucherDataHelper vdh;

        private MasterPropertiesHelper _mph;

        private CommonHelper cmh;

        /// <summary>
        /// Starts as an empty item so it is never null, even when GetCurrentFMData finds no
        /// matching menu item.
        /// </summary>
        public LandevelMenuItemData fmdata = new LandevelMenuItemData();

        public List<CommonMstData> RacksLIst = new List<CommonMstData>();

        /// <summary>
        /// The order of steps matters: header, body and footer objects must exist before the master
        /// lists load, and the round-off account is set from _headerData, so _headerData has to be
        /// built first.
        /// </summary>
        public HSPMedicinesPurchaseVouchersViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            dch = new DataConnHelper();
            lh = new ListHelper();
            tvH = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            vdh = new VoucherDataHelper();
            cmh = new CommonHelper();
            bvh=new BarcodesValidationHelper();
            ProductGroupList = new List<MstType>();
            _headerData = new MedicinesPurchaseVouchersHeaderData(this);
            _barcodePrpertiesData = new MedicinesPurchaseVouchersBodyData(this);
            _productDetailsData = new OpeningStockAdvanceProductDetailsData();
            _documentAttachmentsData = new DocumentAttachment();
            // The single blank row is the entry row the validation methods treat as the last,
            // unchecked row.
            _bodyDataSource = new ObservableCollection<MedicinesPurchaseVouchersBodyData>()
            {
                new MedicinesPurchaseVouchersBodyData(this)
            };
            _footerData = new MedicinesPurchaseVouchersSummaryData(this);
            _footerDataSource = new ObservableCollection<MedicinesPurchaseVouchersSummaryData>() { _footerData };
            _otherCostsHeaderData = new OtherCostsData();
            // Takes the header's date, exchange rate and tax class as they stand right after the
            // header is created, not any values chosen later.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate,_headerData.TaxClass, "1");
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
            // Runs after the header exists because it reads and writes _headerData fields.
            SetRoundoffAccountByLoginUserSession();
            _accountingBarcodeModifiedDataList = new List<MedicinesPurchaseVouchersBodyData>();
            _editedBodyDataList=new List<MedicinesPurchaseVouchersBodyData>();
            RateConversionList = new List<XElement>();
            // Runs last, so fmdata keeps its empty default until the lookup is done.
            GetCurrentFMData();
        }

        /// <summary>
        /// Loads the rate conversion rows from the database into RateConversionList. When the
        /// result is empty or has no elements, the list keeps its earlier contents.
        /// </summary>
        public void RateConversion()
        {
            XElement part1;

            part1 = new XElement("Data");
            string strsp = dch.GetResultFromDataBase(SPName.GetRateConversion.ToString(), part1, TransType.Master.ToString());

            if (!string.IsNullOrEmpty(strsp))
            {
                XElement dd = cmh.ConvertStringToXElement(strsp);

                if (dd != null && dd.HasElements)
                {
                    // Walks exactly three levels below the root and looks for elements named
                    // RateConversion at the third level; elements at any other depth are ignored.
                    foreach (var element4 in dd.Elements())
                    {
                        foreach (var element in element4.Elements())
                        {
                            foreach (var element2 in element.Elements())
                            {
                                if (element2.Name.ToString().Equals("RateConversion"))
                                {
                                    // Each match replaces the list rather than adding to it, so
                                    // when several RateConversion elements exist, only the
                                    // children of the last one found are kept.
                                    RateConversionList = element2.Elements().ToList();
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Takes the first session menu item whose MenuItemId or BaseMenuItemId equals _menuItemId.
        /// When none match, fmdata is left unchanged.
        /// </summary>
        private void GetCurrentFMData()
        {
            List<LandevelMenuItemData> _tempFmData = LoginUserSession._LandevelMenuItemDataList.Where(x => x.MenuItemId.Equals(_menuItemId) || x.BaseMenuItemId.Equals(_menuItemId)).ToList();

            if (_tempFmData != null && _tempFmData.Count > 0)
            {
                fmdata = _tempFmData[0];
            }
        }
        /// <summary>
        /// Chooses the round-off account from the session's general settings. It reads the header's
        /// contra account at the moment of the call, so a contra account picked later is reflected
        /// only if this runs again.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData _RSAccData = LoginUserSession._getGeneralSettingsData;
            // A value of 1 uses the dedicated purchase round-off account from settings; any other
            // value falls back to the header's contra account.
            if (_RSAccData.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = _RSAccData.PurchaseRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount; 
            }
        }

        /// <summary>
        /// Fetches up to fifty parties for the party pick list, either from the single party master
        /// type or from the wider parties group, depending on the supplier-only option.
        /// </summary>
        public List<CommonMstData> GetPartyListBasedOnBranch()
        {
            List<CommonMstData> partyList = new List<CommonMstData>();

            if (LoginUserOptions.ShowOnlySuppliersInPurchase)
            {
                partyList = lh.GetTop50MastersFromDataBase(MstTypeId.Party, MasterType.Master);

                // With branch-wise financial accounts on, no branch (null or Id 0) means an empty
                // list, even though the parties were already fetched above.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (_headerData.Branch == null || _headerData.Branch.Id == 0)
                    {
                        partyList = new List<CommonMstData>();
                    }
                }
            }
            else
            {
                partyList.AddRange(
                    lh.GetTop50MastersFromDataBase(
                        new MstTypeGroup().PartiesGroup,
                        MasterType.Master)
                );

                // Same branch rule as in the supplier-only path, so the list is empty until a
                // branch is picked.
                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    if (_headerData.Branch == null || _headerData.Branch.Id == 0)
                    {
                        partyList = new List<CommonMstData>();
                    }
                }
            }

            return partyList;
        }

        /// <summary>
        /// Fills the header and body pick lists from the master data. Each list is replaced
        /// wholesale, so a second call reloads them all.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            PriceListList   = lh.GetCommonMstDataList(MstTypeId.PriceLists);
            LocationList = lh.GetCommonMstDataList(MstTypeId.Locations);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Tranporters);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypes);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executives);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClasses);
            // Starts empty here rather than being loaded from the master data.
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currencies);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypes);
            BranchZoneList = lh.GetCommonMstDataList(MstTypeId.BranchZones);
            ProductCategoryList = lh.GetCommonMstDataList(MstTypeId.Categories);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBins);
            StorageBinTypeList = lh.GetCommonMstDataList(MstTypeId.StorageBinTypes);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.Reasons);
            // Unlike the other lists, this one is limited to fifty branch masters fetched from the
            // database.
            ToBranchList = lh.GetTop50MastersFromDataBase(MstTypeId.Branches, MasterType.Branch);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brands);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Categories);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategories);
            TypeList = lh.GetCommonMstDataList(MstTypeId.Types);
            SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubTypes);
            StyleList = lh.GetCommonMstDataList(MstTypeId.Styles);
            VariantList = lh.GetCommonMstDataList(MstTypeId.Variants);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.Rack);
        }

        /// <summary>
        /// Checks the full purchase voucher header. Null checks come first so the Id reads below
        /// cannot hit a null reference; an Id above zero means a real master was picked.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.ContraAccount != null
                && _headerData.Location != null
                && _headerData.StorageBin != null
                )
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.ContraAccount.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0
                    )
                {
                    // An IsBSD value of 1 also needs a transit bin with a positive Id. Without
                    // one, control falls through to the final return false.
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
        /// <summary>
        /// A lighter header check that needs only the date, branch, party and contra account, with
        /// no location or bin.
        /// </summary>
        public bool DoHeaderTransactionValidationForPurchaseVouchersAgainstMR()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.ContraAccount != null
                )
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.ContraAccount.Id > 0
                    )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same fields as the check above, plus a currency whose Id must be above zero.
        /// </summary>
        public bool DoHeaderTransactionValidationForPReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.ContraAccount != null
                )
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.ContraAccount.Id > 0
                    && _headerData.Currency.Id > 0
                    )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks every body row except the last. It returns false at the first bad row; otherwise
        /// the result is true when at least one row passed. Rows whose product or contra account is
        /// null are passed over without changing the result. A list holding only the blank entry
        /// row yields false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool result = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
                {
                    count++;

                    // True for every row except the last; the last row is handled in the else-if
                    // below.
                    if (count < _bodyDataSource.Count)
                    {
                        // Base unit data is looked up only when item.Product is set. The
                        // IsSerialNoProduct flag it returns decides which barcode or RMA rule
                        // applies to this row.
                        MstBaseUnitData _mst = item.Product != null ? new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(item.Product.Id) : null;

                        // IsFQ 0 marks a normal row, which needs a nonzero Qty. Any other value
                        // marks a free-quantity row, which needs a nonzero FreeQty instead.
                        if (item.IsFQ == 0)
                        {
                            if (item.Product != null && item.ContraAccount != null)
                            {
                                if (item.Product.Id > 0  && item.ContraAccount.Id > 0    && item.Qty != 0)
                                {
                                    // Serial or RMA entries are checked only when RMA is enabled
                                    // and the product's barcode type qualifies; otherwise a row
                                    // with a product, contra account and quantity passes.
                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(_mst.IsSerialNoProduct))
                                    {
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(_mst.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                        {
                                            // For unique serial or manual barcodes, one RMA entry
                                            // is needed per unit, paid and free. Example: Qty 5
                                            // and FreeQty 1 need exactly 6 RMA entries.
                                            if (item.Qty + item.FreeQty == item.RMADataSource.Count)
                                            {
                                                result = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                        else
                                        {
                                            // Any other qualifying barcode type needs exactly one
                                            // RMA entry, whatever the quantity.
                                            if (item.RMADataSource.Count == 1)
                                            {
                                                result = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    // Reached after the RMA checks pass or are skipped, so the row
                                    // counts as valid.
                                    result = true;
                                }
                                else
                                    return false;
                            }
                        }
                        else
                        {
                            if (item.Product != null  && item.ContraAccount != null)
                            {
                                if (item.Product.Id > 0 && item.ContraAccount.Id > 0  && item.FreeQty != 0)
                                {
                                    if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(_mst.IsSerialNoProduct))
                                    {
                                        if (bvh.ValidationForSerialAndManualBarcodeTypes(_mst.IsSerialNoProduct) && item.IsUnique.Equals(1))
                                        {
                                            // A free-quantity row with unique serial or manual
                                            // barcodes needs one RMA entry per free unit. Other
                                            // barcode types have no count rule here.
                                            if (item.FreeQty == item.RMADataSource.Count)
                                            {
                                                result = true;
                                            }
                                            else
                                            {
                                                return false;
                                            }
                                        }
                                    }
                                    result = true;
                                }
                                else
                                    return false;
                            }

                        }
                    }
                    else if (_bodyDataSource.Count > 1 && count == _bodyDataSource.Count)
                    {
                        // The && binds before the ||, so the trailing row fails when it has a
                        // product with Id above zero, or when its Qty is nonzero even without a
                        // product.
                        if (item.Product != null && item.Product.Id > 0 || item.Qty != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// With the reversal-of-PO-transit-bin option off, any non-empty body passes. With it on,
        /// each row except the last that came from a purchase order must be taken in full.
        /// </summary>
        public bool DoBodyTransactionValidationForPurchaseOrdersAdvPendingSetoff()
        {
            bool result = false;
            if (_bodyDataSource.Count > 0)
            {
                if (LoginUserOptions.EnableReversleOfPOTransitBinStockPostingInPV)
                {
                    int count = 0;
                    foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
                    {
                        count++;

                        if (count < _bodyDataSource.Count)
                        {
                            // The PendingTypeId > 0 test guards against the purchase-order enum
                            // value being zero; rows from other sources pass without a quantity
                            // check.
                            if (item.PendingTypeId == Convert.ToInt32(PendingType.PurchaseOrders) && item.PendingTypeId > 0)
                            {
                                // Partial pick-up is rejected. Example: PendingQty 10 with Qty 8
                                // returns false.
                                if (item.Qty == item.PendingQty)
                                {
                                    result = true;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                            else
                            {
                                result = true;
                            }
                        }
                    }
                }
                else
                    result = true;
            }
            return result;
        }
        /// <summary>
        /// Like DoBodyTransactionValidation but without the free-quantity or RMA rules, and with no
        /// check on the trailing entry row.
        /// </summary>
        public bool DoBodyTransactionValidationForPReturns()
        {
            bool result = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
                {
                    count++;

                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product != null && item.ContraAccount != null)
                        {
                            if (item.Product.Id > 0
                                && item.ContraAccount.Id > 0
                                && item.Qty != 0)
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
        /// Requires a positive bill value, except when the header's AFQZBV flag is set and every
        /// row above the entry row is a free-quantity row.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_headerData.AFQZBV)
            {
                // Read before the null test on the next line, so that test never guards this
                // count.
                int billAmountTotalRecords = _bodyDataSource.Count;

                if (_bodyDataSource != null && billAmountTotalRecords > 0)
                {
                    // Counts the free-quantity rows other than the last row, then adds one for the
                    // entry row. Example: 3 rows with the top two IsFQ = 1 gives 2 + 1 = 3, so the
                    // check passes even with a zero bill value.
                    if (billAmountTotalRecords == _bodyDataSource.Where(x => x != _bodyDataSource[billAmountTotalRecords - 1] && x.IsFQ == 1).ToList().Count + 1)
                    {
                        return true;
                    }
                    else if (_footerData.BillValue > 0)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
            else
            {
                // Without the flag, only a positive bill value passes; zero or negative fails.
                if (_footerData.BillValue > 0)
                {
                    return true;
                }
                else
                    return false;
            }
            return false;
        }

        /// <summary>
        /// Adjustments across all bills may not exceed the footer balance plus the amount already
        /// adjusted. Example: Balance 700 and Adjusted 300 allow adjustments of 600 and 400 (total
        /// 1000) but not 1001.
        /// </summary>
        public bool AmountValidation()
        {
            if (_footerData.Balance + _footerData.Adjusted >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Same rule as AmountValidation, but with the bill value instead of the balance as the
        /// base.
        /// </summary>
        public bool AmountValidationForPRAgainestRejectedStock()
        {
            if (_footerData.BillValue + _footerData.Adjusted >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else
                return false;

        }
        /// <summary>
        /// Needs only the date, a branch and a product category, each picked with an Id above zero.
        /// </summary>
        public bool DoHeaderTransactionValidationForDefineInventoryLevels()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.ProductCategory != null
                )
            {
                if (_headerData.Branch.Id > 0 && _headerData.ProductCategory.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Passes when the reorder levels of all rows, the entry row included, sum to more than
        /// zero. One positive row is enough.
        /// </summary>
        public bool DoBodyTransactionValidationForDefineInventoryLevelsBody()
        {
            if (_bodyDataSource.Sum(x => x.ReOrderLevel) > 0)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Material receipts need both an accepted bin and a rejected bin, but no contra account.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReceipts()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.Location != null
                && _headerData.AcceptedBin != null
                && _headerData.RejectedBin != null
                )
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.RejectedBin.Id > 0
                    && _headerData.AcceptedBin.Id > 0
                    )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Material returns need a location and a storage bin, but no contra account.
        /// </summary>
        public bool DoHeaderTransactionValidationForMaterialReturns()
        {
            if (!string.IsNullOrEmpty(_headerData.DateAsString)
                && _headerData.Branch != null
                && _headerData.Party != null
                && _headerData.Location != null
                && _headerData.StorageBin != null
                )
            {
                if (_headerData.Branch.Id > 0
                    && _headerData.Party.Id > 0
                    && _headerData.Location.Id > 0
                    && _headerData.StorageBin.Id > 0
                    )
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Checks each row above the entry row: rows with a product need an Id above zero, a
        /// nonzero Qty and a passing RMABodyValidation. Rows with a null product are passed over.
        /// The trailing row must be empty, as in DoBodyTransactionValidation.
        /// </summary>
        public bool DoBodyTransactionValidationForMaterialReturns()
        {
            bool result = false;
            if (_bodyDataSource.Count > 0)
            {
                int count = 0;
                foreach (MedicinesPurchaseVouchersBodyData item in _bodyDataSource)
                {
                    count++;

                    if (count < _bodyDataSource.Count)
                    {
                        if (item.Product != null)
                        {
                            if (item.Product.Id > 0 && item.Qty != 0)
                            {
                                // The first row that fails the RMA check makes the whole body
                                // invalid.
                                if (RMABodyValidation(item))
                                {
                                    result = true;
                                }
                                else
                                    return false;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                    else if (_bodyDataSource.Count > 1 && count == _bodyDataSource.Count)
                    {
                        // The && binds before the ||, so the trailing row fails when it has a
                        // chosen product or any nonzero Qty.
                        if (item.Product != null && item.Product.Id > 0 || item.Qty != 0)
                        {
                            return false;
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// A row for each pending bill that the voucher settles (a positive adjustment), as the
        /// point of sale's view model writes them.
        /// </summary>
        public XElement GetBillsAdjustmentDataXElement()
        {
            XElement billsXEle = new XElement("BillsAdjusment");
            // RNo counts only the rows written, from 1 upward, so rows left out because of a zero
            // adjustment leave no gaps. Example: adjustments of 0, 250 and 100 give rows numbered
            // 1 and 2.
            int rowNo = 0;
            foreach (BillsAdjustmentsData data in _billsAdjustmentsDataSource.Where(x => x.Adjustments > 0.00M))
            {
                rowNo++;
                // PendingSetoffValue and AmountAdjust both carry the same adjustment amount, and
                // TabId is always written as 0.
                billsXEle.Add(new XElement("BillsAdjusmentData",
                    new XAttribute("MenuItemId", _menuItemId),
                    new XAttribute("TransId", _transId),
                    new XAttribute("RNo", rowNo),
                    new XAttribute("PendingSetoffValue", data.Adjustments),
                    new XAttribute("PendingId", data.PendingId),
                    new XAttribute("Date", data.Date),
                    new XAttribute("VoucherNo", data.VoucherNo),
                    new XAttribute("AgainstTransId", data.AgainstTransId),
                    new XAttribute("PendingRaised", data.PendingRaised),
                    new XAttribute("Balance", data.Balance),
                    new XAttribute("AmountAdjust", data.Adjustments),
                    new XAttribute("TabId", 0)));
            }
            return billsXEle;
        }
    }
}
