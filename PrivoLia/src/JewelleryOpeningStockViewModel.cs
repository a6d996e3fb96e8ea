/*
 * Holds the state behind a jewellery opening stock entry: one header object, an observable grid of
 * body rows, and a single summary record, plus side collections for charges and deductions, bills
 * adjustments and payments. The constructor builds all of these, seeds the grid with one blank row
 * bound back to this view model, and then loads the lookup lists. The Update methods sum the row
 * collections into the shared summary object, so they must be called again after rows change. The
 * clearing methods empty collections and put back a starting row so the grid is not left empty.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using RalbeFen.Jewellery;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia
{
    public partial class JewelleryOpeningStockViewModel
    {
        #region VariableInitalizations                

        public JewelleryOpeningStockHeaderData _headerData;
        public ObservableCollection<JewelleryOpeningStockBodyData> _bodyDataSource;
        /// <summary>
        /// The one summary object. The constructor adds this same instance to _summaryDataSource,
        /// so values written here by the Update methods show in the summary grid without re-adding
        /// it.
        /// </summary>
        public JewelleryOpeningStockSummaryData _footerData;
        public ObservableCollection<JewelleryOpeningStockSummaryData> _summaryDataSource;

        private MasterPropertiesHelper _mph = new MasterPropertiesHelper();
        public BarcodesValidationHelper bvh = new BarcodesValidationHelper();
        public CommonHelper cmh = new CommonHelper();

        #region Master List Declarations
        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        /// <summary>
        /// Lists with an initializer start empty; the others stay null until
        /// AssignDataToComboBoxItemsSourceList assigns them.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList;
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList;
        public List<CommonMstData> RacksLIst = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public int _maxRNo = 0;
        public int _maxBarcodeRNo = 0;
        public ListHelper lh = new ListHelper();

        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<BarcodePolicyMstData> BarCodePolicyList = new List<BarcodePolicyMstData>();

        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> AccountList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> SupplierAccountList = new List<CommonMstData>();

        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        /// <summary>
        /// Both edit-tracking lists are created empty in the constructor, so they are not null
        /// after construction.
        /// </summary>
        public List<JewelleryOpeningStockBodyData> _editedBodyDataList;
        public List<JewelleryOpeningStockBodyData> beforeEditingList;

        #endregion

        /// <summary>
        /// Set once from the constructor argument; _transId keeps its default of 0 here.
        /// </summary>
        public int _menuItemId;
        public long _transId;

        public List<StoneDeatilsData> stonesDataSource;

        public ChargesDeductionData _chargesDeductionHeaderData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ObservableCollection<PaymentsData> _paymentsDataSource;

        private VoucherDataHelper vdh = new VoucherDataHelper();
        private DataConnHelper dch = new DataConnHelper();
        public long _pendingId;

        #endregion

        /// <summary>
        /// Header and body rows receive this instance so they can reach the view model's lists and
        /// helpers. The lookup lists are loaded last, after every collection exists.
        /// </summary>
        public JewelleryOpeningStockViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;

            _mph = new MasterPropertiesHelper();
            bvh = new BarcodesValidationHelper();
            cmh = new CommonHelper();
            vdh = new VoucherDataHelper();
            dch = new DataConnHelper();
            _editedBodyDataList = new List<JewelleryOpeningStockBodyData>();

            _headerData = new JewelleryOpeningStockHeaderData(this);
            _bodyDataSource = new ObservableCollection<JewelleryOpeningStockBodyData>();

            // One blank row is added so the grid opens with an editable line instead of an empty
            // table.
            _bodyDataSource.Add(new JewelleryOpeningStockBodyData(this));
            _footerData = new JewelleryOpeningStockSummaryData();
            beforeEditingList = new List<JewelleryOpeningStockBodyData>();

            _summaryDataSource = new ObservableCollection<JewelleryOpeningStockSummaryData>();
            // Adds _footerData itself rather than a copy, which is why later updates to
            // _footerData appear here.
            _summaryDataSource.Add(_footerData);
            stonesDataSource = new List<StoneDeatilsData>();

            // Takes the header's date, exchange rate and tax class as they are right after the
            // header is constructed. Later header edits are not pushed into this object by the
            // shown code.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, _headerData.ExchangeRate, _headerData.TaxClass, "1");
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();

            AssignDataToComboBoxItemsSourceList();
        }

        /// <summary>
        /// Each call replaces the whole list with a fresh one from ListHelper. ProductList is reset
        /// to an empty list rather than loaded.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {           
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.DataCurrencyMstType);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateTypeMstType);
            LocationList = lh.GetCommonMstDataList(MstTypeId.LocationMstType);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherTypeMstType);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PricesListMstType);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.ExecutivesMstType);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Units);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Sizes);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Colors);
            RacksLIst = lh.GetCommonMstDataList(MstTypeId.Racks);
            ProductList = new List<CommonMstData>();
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.StorageBins);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentres);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClassMstType);
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agents);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporters);
            BrandList = lh.GetCommonMstDataList(MstTypeId.Brands);
            CategoryList = lh.GetCommonMstDataList(MstTypeId.Categories);
            SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategories);
        }

        /// <summary>
        /// Each total is a plain Sum over every row, including any blank row. On an empty grid
        /// every total becomes 0. Percentages are summed like amounts: rows with WastagePercentage
        /// 2 and 3 give a footer value of 5, not an average. Note that StonesCharge is filled from
        /// the row property StonesCharges.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Qty = _bodyDataSource.Sum(x => x.Qty);
            _footerData.RawWeight = _bodyDataSource.Sum(x => x.RawWeight);
            _footerData.GrossWeight = _bodyDataSource.Sum(x => x.GrossWeight);
            _footerData.Gold = _bodyDataSource.Sum(x => x.Gold);
            _footerData.GoldAmount = _bodyDataSource.Sum(x => x.GoldAmount);
            _footerData.ActualWeight = _bodyDataSource.Sum(x => x.ActualWeight);
            _footerData.WastagePercentage = _bodyDataSource.Sum(x => x.WastagePercentage);
            _footerData.WastageGrams = _bodyDataSource.Sum(x => x.WastageGrams);
            _footerData.WastageAmount = _bodyDataSource.Sum(x => x.WastageAmount);
            _footerData.AmountPlusWastageAmount = _bodyDataSource.Sum(x => x.AmountPlusWastageAmount);
            _footerData.MakingCharges = _bodyDataSource.Sum(x => x.MakingCharges);
            _footerData.StonesWeight = _bodyDataSource.Sum(x => x.StonesWeight);
            _footerData.StonesCharge = _bodyDataSource.Sum(x => x.StonesCharges);
            _footerData.GrossPlusWstWeight = _bodyDataSource.Sum(x => x.GrossPlusWstWeight);
            _footerData.TotalAmount = _bodyDataSource.Sum(x => x.TotalAmount);
            _footerData.UnitWeight = _bodyDataSource.Sum(x => x.UnitWeight);
            _footerData.TotalWeight = _bodyDataSource.Sum(x => x.TotalWeight);
            _footerData.QtyInBase = _bodyDataSource.Sum(x => x.QtyInBase);
            _footerData.ST = _bodyDataSource.Sum(x => x.ST);
            _footerData.VAT = _bodyDataSource.Sum(x => x.VAT);
            _footerData.CST = _bodyDataSource.Sum(x => x.CST);
            _footerData.EdCess = _bodyDataSource.Sum(x => x.EdCess);
            _footerData.Net = _bodyDataSource.Sum(x => x.Net);
            _footerData.VATInCC = _bodyDataSource.Sum(x => x.VATInCC);
            _footerData.NetInCC = _bodyDataSource.Sum(x => x.NetInCC);
        }

        /// <summary>
        /// Covers only the side collections. Product totals from the grid are not recomputed here
        /// and need UpdateFooterData.
        /// </summary>
        public void UpdateSummaryValues()
        {
            UpdateBillsAdjustmentsSummary();
            UpdateChargedDeductionsSummary();
            UpdatePaymentsSummary();
        }

        /// <summary>
        /// Sums the charges rows into the charges and deduction fields of the shared footer. For
        /// example, two rows with Charges 100 and 50 give a footer Charges value of 150.
        /// </summary>
        public void UpdateChargedDeductionsSummary()
        {
            _footerData.Charges = _chargesDeductionDataSource.Sum(x => x.Charges);
            _footerData.ChargesVAT = _chargesDeductionDataSource.Sum(x => x.VAT);
            _footerData.ChargesCST = _chargesDeductionDataSource.Sum(x => x.CST);
            _footerData.TotalCharges = _chargesDeductionDataSource.Sum(x => x.TotalCharges);
            _footerData.Deductions = _chargesDeductionDataSource.Sum(x => x.Deductions);
        }

        /// <summary>
        /// Payments becomes the sum of every payment row's Amount, or 0 when there are no payments.
        /// </summary>
        public void UpdatePaymentsSummary()
        {
            _footerData.Payments = _paymentsDataSource.Sum(x => x.Amount);
        }

        /// <summary>
        /// Adjusted, BAPendingValue and BAPendingBalalnce come from each row's Adjustments,
        /// PendingRaised and Balance respectively.
        /// </summary>
        public void UpdateBillsAdjustmentsSummary()
        {
            _footerData.Adjusted = _billsAdjustmentsDataSource.Sum(x => x.Adjustments);
            _footerData.BAPendingValue = _billsAdjustmentsDataSource.Sum(x => x.PendingRaised);
            _footerData.BAPendingBalalnce = _billsAdjustmentsDataSource.Sum(x => x.Balance);
        }


        /// <summary>
        /// Resets only the free-text header fields, the series, VoucherNo and Import. The date,
        /// accounts and other header selections keep their values.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }

        /// <summary>
        /// Clearing is followed at once by adding a row, so the grid always keeps at least one line
        /// to type into.
        /// </summary>
        public void ClearingProductsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Also empties the charges, bills adjustments and payments collections. The footer totals
        /// are not recalculated here, so call UpdateFooterData and UpdateSummaryValues afterward to
        /// bring the summary back to zero.
        /// </summary>
        public void ClearingAccountsBodyValues()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
            _billsAdjustmentsDataSource.Clear();
            _chargesDeductionDataSource.Clear();
            _paymentsDataSource.Clear();
        }

        /// <summary>
        /// Appends a row that takes the header's current Executive. The row receives the same
        /// object reference, so the Name assignment writes the name back onto itself. If the header
        /// has no Executive, reading executive.Name throws a NullReferenceException.
        /// </summary>
        public void DependencyDataBindingProcess()
        {
            JewelleryOpeningStockBodyData _bodyData;
            _bodyData = new JewelleryOpeningStockBodyData(this);
            var executive = _headerData.Executive;
            _bodyData.Executive = executive;
            _bodyData.Executive.Name = executive.Name;
            _bodyDataSource.Add(_bodyData);
        }

        /// <summary>
        /// Picks the round-off account from the logged-in session's general settings. When
        /// DoNotPostToPurchaseAccount is exactly 1, the settings' purchase round-off account is
        /// used. Any other value makes the header's contra account serve as the round-off account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData data = LoginUserSession._getGeneralSettingsData;
            if (data.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = data.PurchaseRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }
    }
}
