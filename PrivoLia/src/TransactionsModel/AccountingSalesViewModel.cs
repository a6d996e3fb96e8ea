/*
 * Holds the working state of one sales voucher editor: header, body rows, footer totals, side
 * collections such as charges, payments, buy back, bill adjustments, TCS and root plan rows, plus
 * the master lists behind its combo boxes. Both constructors store the menu and transaction ids
 * and then run SetIntialization, which creates the helpers, the header, one blank body row and the
 * shared footer, loads the master lists and creates the remaining collections. The validation
 * methods read this shared state and return either a pass or fail flag or a list of products short
 * of stock. The body and stock checks treat the last body row as the blank entry row.
 */
using PrivoLia.Helpers;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.FusilEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;
using VoucherDataHelper = TalleTor.Helpers.VoucherDataHelper;

namespace PrivoLia.TransactionsModel
{
    public partial class AccountingSalesViewModel
    {
        // Root Header Data
        public AccountingSalesHeaderData _headerData;
        /// <summary>
        /// Created in SetIntialization as its own instance; it is not added to _bodyDataSource.
        /// </summary>
        public AccountingSalesBodyData _bodyData;
        /// <summary>
        /// Seeded with one blank row. DoBodyTransactionValidation and
        /// DoNotAllowNegativeStockValidation treat the last row in this collection as the entry
        /// row, not as a real line.
        /// </summary>
        public ObservableCollection<AccountingSalesBodyData> _bodyDataSource;

        /// <summary>
        /// The same instance is the single item of _footerDataSource, so a change made through
        /// either reference shows in both; BillValueValidation and AmountValidation read it
        /// directly.
        /// </summary>
        public AccountingSalesSummaryData _footerData;
        public ObservableCollection<AccountingSalesSummaryData> _footerDataSource;

        // Charges And Deductions Datasource
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        // Payments DataSource
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<PaymentsData> _paymentsDataSource;

        // Buy Back Datasource
        public ObservableCollection<BuyBackData> _bbDataSource;

        // Bills And Adjusments
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        /// <summary>
        /// AmountValidation sums the Adjustments of every entry here against the footer balance.
        /// </summary>
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;

        // Pending Tab Source
        public List<AccountingSalesBodyData> _searchPanelList;
        public long _pendingId = 0;

        public AccountingPOSSearchPanelData _searchPanelData;
        public LoyalityPointsData _loyalityPointsDefData;

        // TCS Data
        public TCSData _tcsHeaderData;
        public ObservableCollection<TCSBodyData> _tcsBodyDataSource;

        /// <summary>
        /// _baseMenuItemId is only set by the three-argument constructor; the two-argument one
        /// leaves it at 0.
        /// </summary>
        public int _menuItemId;
        public long _transId;
        public int _baseMenuItemId;

        // Header Master Combo Lists
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        /// <summary>
        /// Stays null until FillHeaderMasterDataByLoginSession replaces it with an empty list.
        /// </summary>
        public List<CommonMstData> LoyalityAccountList;
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        // Body Master Combo Lists
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();

        // Combo Box List Collection
        public List<CommonMstData> CashBillAccountsList = new List<CommonMstData>();

        // Structure and Tax Master List
        public List<CommonMstData> TaxClassList;
        /// <summary>
        /// TaxClassList and DiscStructureList are assigned only in
        /// FillHeaderMasterDataByLoginSession, which both constructors reach through
        /// SetIntialization.
        /// </summary>
        public List<CommonMstData> DiscStructureList;

        // TCS Master List
        public List<CommonMstData> TCSAccList = new List<CommonMstData>();

        // Round Off List
        public List<MstType> roundoffTypeList = new List<MstType>();

        // Invoice Mode List
        public List<MstType> InvoiceModeList = new List<MstType>();

        // PaymentMode List
        public List<MstType> PaymentModeList = new List<MstType>();

        // List Helper
        private ListHelper lh = new ListHelper();

        // IsAT Check
        public bool isAT = false;

        public bool isAuth = false;

        // Trail Version Helper
        private TrailVersionHelper tvH;

        public List<XElement> FormulaEle = new List<XElement>();

        /// <summary>
        /// Null until SetIntialization assigns an empty list.
        /// </summary>
        public List<String> validBarcodesList;

        public List<ColumnTypeConverter> ColumnTypeList = new List<ColumnTypeConverter>();

        /// <summary>
        /// Assigned only in FillHeaderMasterDataByLoginSession, together with the other master
        /// lists.
        /// </summary>
        public List<CommonMstData> CostCentresList;

        // DataConn Helper
        private DataConnHelper dch;

        // Voucher Data Helper
        private VoucherDataHelper vdh;

        // PendingVoucherDataSource
        public ObservableCollection<PendingsData> _rootPlanVouchersDataSource;

        // Root Plan Datasource
        public ObservableCollection<AccountingSalesBodyData> _rootPlanProductsDataSource;
        public AccountingSalesSummaryData _rootPlanFooterData;
        public ObservableCollection<AccountingSalesSummaryData> _rootPlanProductsSummaryDataSource;

        // Barcode Validation Helper
        public BarcodesValidationHelper bvh;

        // Multiple Copy VNo Datasource
        public ObservableCollection<MultipleCopyVNoBodyData> _copyVNoDataSource;
        public List<long> productTypeList;

        /// <summary>
        /// Stores the ids and builds all state. The int transId is widened into the long field, and
        /// the base menu id stays 0.
        /// </summary>
        public AccountingSalesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;

            SetIntialization();
        }

        /// <summary>
        /// A baseMenuItemId of 0 falls back to menuItemId. For example, (0, 15, 7) gives
        /// _baseMenuItemId 15, while (3, 15, 7) keeps 3.
        /// </summary>
        public AccountingSalesViewModel(int baseMenuItemId, int menuItemId, int transId)
        {
            if(baseMenuItemId == 0)
                _baseMenuItemId = menuItemId;
            else
                _baseMenuItemId = baseMenuItemId;

            _menuItemId = menuItemId;
            _transId = transId;

            SetIntialization();
        }

        /// <summary>
        /// The order matters: _headerData must exist before FillHeaderMasterDataByLoginSession
        /// runs, because with branch-wise accounts that method reads _headerData.Branch. It sees
        /// whatever branch the fresh header object holds at that moment.
        /// </summary>
        private void SetIntialization()
        {
            // Trail Version Helper
            tvH = new TrailVersionHelper();

            // DataConn Helper
            dch = new DataConnHelper();

            // VoucherData Helper
            vdh = new VoucherDataHelper();

            // BarcodeValidation Helper
            bvh = new BarcodesValidationHelper();

            // Header Details
            _headerData = new AccountingSalesHeaderData(this);

            // Body Details
            _bodyData = new AccountingSalesBodyData(this);
            _bbDataSource = new ObservableCollection<BuyBackData>();
            _bodyDataSource = new ObservableCollection<AccountingSalesBodyData>();
            _rootPlanVouchersDataSource = new ObservableCollection<PendingsData>();
            _rootPlanProductsDataSource = new ObservableCollection<AccountingSalesBodyData>();
            // With only this row, DoBodyTransactionValidation returns false: the row is both first
            // and last, the non-last branch never runs, and the count > 1 test also fails.
            _bodyDataSource.Add(new AccountingSalesBodyData(this));

            // Footer Details
            _footerData = new AccountingSalesSummaryData(this);
            _footerDataSource = new ObservableCollection<AccountingSalesSummaryData>();
            // Adds the shared footer instance rather than a copy, so the grid and the validations
            // work on one object.
            _footerDataSource.Add(_footerData);

            // RootPlan Footer Details
            _rootPlanFooterData = new AccountingSalesSummaryData(this);
            _rootPlanProductsSummaryDataSource = new ObservableCollection<AccountingSalesSummaryData>();
            _rootPlanProductsSummaryDataSource.Add(_rootPlanFooterData);

            // Header combo box binding list
            FillHeaderMasterDataByLoginSession();

            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentsData = new DocumentAttachment();
            // Sets the exchange rate after the master lists are loaded, giving a new voucher a
            // ratio of 1.
            _headerData.ExchangeRate = 1M;
            validBarcodesList = new List<string>();

            // PartyTab DataSource Initialization
            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<AccountingSalesBodyData>();

            // Multiple Copy VNO Row DataSource
            _copyVNoDataSource = new ObservableCollection<MultipleCopyVNoBodyData>();

            // Loyality Points Definition
            _loyalityPointsDefData = new LoyalityPointsData();

            //TCS 
            _tcsHeaderData = new TCSData();
            _tcsBodyDataSource = new ObservableCollection<TCSBodyData>();
        }

        /// <summary>
        /// Builds the party choices from one of two sources: customers only when
        /// ShowOnlyCustomersInSales is on, otherwise the results for every group in PartiesGroup
        /// appended in turn, with no de-duplication across groups. With branch-wise accounts on,
        /// parties are then filtered by the header branch; if no branch is chosen (null or Id &lt;=
        /// 0), the result is an empty list.
        /// </summary>
        public List<PartyMstData> GetPartyListBasedOnBranch()
        {
            List<PartyMstData> partyDataSource = new List<PartyMstData>();

            if (LoginUserOptions.ShowOnlyCustomersInSales)
            {
                partyDataSource = lh.GetTop50PartyMstDataList(MstTypeId.Customer);

                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    // Keeps a party only if one of its applicable branches has the header branch
                    // id. For example, with branch 4, a party open to branches 2 and 4 stays, and
                    // one open only to 2 is dropped.
                    if (_headerData.Branch != null && _headerData.Branch.Id > 0)
                        partyDataSource = partyDataSource.Where(x => x.ApplicableBranchesDataSource.Where(y => y.Branch.Id.Equals(_headerData.Branch.Id)).Count() > 0).ToList();
                    else
                        partyDataSource = new List<PartyMstData>();
                }
            }
            else
            {
                MstTypeGroup mstTypeGrpObj = new MstTypeGroup();
                foreach (int mstGrp in mstTypeGrpObj.PartiesGroup)
                {
                    partyDataSource.AddRange(lh.GetTop50PartyMstDataList(mstGrp));
                }

                if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
                {
                    // Same branch filter as the customer-only path, applied to the combined group
                    // list.
                    if (_headerData.Branch != null && _headerData.Branch.Id > 0)
                        partyDataSource = partyDataSource.Where(x => x.ApplicableBranchesDataSource.Where(y => y.Branch.Id.Equals(_headerData.Branch.Id)).Count() > 0).ToList();
                    else
                        partyDataSource = new List<PartyMstData>();
                }
            }
            return partyDataSource;
        }

        /// <summary>
        /// Reloads the header and body combo lists. PartyList, LocationList, ProductList,
        /// StorageBinList and LoyalityAccountList are reset to empty lists here rather than loaded.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            PartyList = new List<CommonMstData>();

            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                // Contra accounts depend on the current header branch when branch-wise accounts
                // are on, so this call needs _headerData to exist already.
                ContraAccountList = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.AllParties, MasterType.Account, _headerData.Branch);
            }
            else
            {
                ContraAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.AllParties, MasterType.Account);
            }

            PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
            LocationList = new List<CommonMstData>();
            AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
            TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
            ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);

            DivisionList = lh.GetCommonMstDataList(MstTypeId.Division);
            UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
            SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
            ColorList = lh.GetCommonMstDataList(MstTypeId.Color);

            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
            ProductList = new List<CommonMstData>();

            CurrencyList = lh.GetCommonMstDataList(MstTypeId.Currency);
            ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);

            StorageBinList = new List<CommonMstData>();

            DiscStructureList = lh.GetCommonMstDataList(MstTypeId.DiscountStructure);

            CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentre);

            LoyalityAccountList = new List<CommonMstData>();
        }

        /// <summary>
        /// The header passes only if branch, party, contra account, location and storage bin are
        /// all set with positive ids and the date string is not empty. The null checks come first
        /// so the Id reads below cannot dereference a missing selection. A cash bill also needs a
        /// cash bill account with a positive id.
        /// </summary>
        public bool DoHeaderTransactionValidation()
        {
            if (_headerData.Branch != null &&
                _headerData.Party != null &&
                _headerData.ContraAccount != null &&
                _headerData.Location != null &&
                _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                    _headerData.Branch.Id > 0 &&
                    _headerData.Party.Id > 0 &&
                    _headerData.ContraAccount.Id > 0 &&
                    _headerData.Location.Id > 0 &&
                    _headerData.StorageBin.Id > 0)
                {
                    // Only 0 counts as a non-cash bill; any other value requires CashBillAccount.
                    if (_headerData.IsCashBill == 0)
                    {
                        return true;
                    }
                    else
                    {
                        if (_headerData.CashBillAccount != null && _headerData.CashBillAccount.Id > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Always passes when TCS is disabled. When TCS is enabled, it passes only if the header
        /// TCS account has a positive id.
        /// </summary>
        public bool DoTCSTransactionValidation()
        {
            if (TalleTor.Constants.LoginUserOptions.EnableTCS)
            {
                if (_headerData.TCSAccount.Id > 0)
                    return true;
                else
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Walks the rows with a 1-based counter i. Every row before the last must pass the
        /// product, contra and quantity checks, and the first failure returns false at once. When
        /// there is more than one row, the last row must be blank. For example, [product A with Qty
        /// 2, blank row] gives true, while an empty collection or a single row leaves isSuccess
        /// false.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool isSuccess = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (AccountingSalesBodyData data in _bodyDataSource)
                {
                    i++;

                    if (i < _bodyDataSource.Count)
                    {
                        // IsFQ 0 rows need a non-zero Qty and IsFQ 1 rows need a non-zero FreeQty;
                        // a row with any other IsFQ value fails. Negative quantities pass, since
                        // only zero is rejected.
                        if (data.Product.Id > 0 && data.ContraAccount.Id > 0 &&
                            ((data.IsFQ == 0 && data.Qty != 0) || (data.IsFQ == 1 && data.FreeQty != 0)))
                        {
                            // Loads the product's base unit data to learn whether it is a
                            // serial-number product, which decides the barcode rule below.
                            MstBaseUnitData mstBaseObj = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                            if (LoginUserOptions.EnableRMA &&
                                (LoginUserOptions.EnableRowWiseMultipleBarcodes ||
                                LoginUserOptions.EnableRowWiseSingleBarcode) &&
                                bvh.ValidationForAllBarcodeTypes(mstBaseObj.IsSerialNoProduct))
                            {
                                if(bvh.ValidationForSerialAndManualBarcodeTypes(mstBaseObj.IsSerialNoProduct) && data.IsUnique.Equals(1))
                                {
                                    // Unique serial or manual barcode rows need one RMA entry per
                                    // unit, free units included. For example, Qty 3 and FreeQty 1
                                    // require exactly 4 entries.
                                    if(data.Qty + data.FreeQty == data.RMADataSource.Count)
                                    {
                                        isSuccess = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                                else
                                {
                                    // Every other barcode row must carry exactly one RMA entry.
                                    if(data.RMADataSource.Count == 1)
                                    {
                                        isSuccess = true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }
                            }

                            // Reached whenever the row passed; the RMA block above only matters
                            // through its early false returns.
                            isSuccess = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        // Handles the last row. Since i equals the count here, this runs only when
                        // there are at least two rows.
                        if (_bodyDataSource.Count > 1 && i == _bodyDataSource.Count)
                        {
                            // Fails if the entry row has a product selected or a non-zero Qty, so
                            // a half-filled entry row blocks saving.
                            if (!(data.Product == null ||
                            data.Product.Id <= 0) ||
                            data.Qty != 0)
                            {
                                return false;
                            }
                            else
                            {
                                isSuccess = true;
                            }
                        }
                    }
                }
            }
            // Still false for an empty collection or a single row, because isSuccess is only set
            // inside the row checks.
            return isSuccess;
        }

        /// <summary>
        /// Normally requires a positive footer BillValue. When AFQZBV is set, a zero bill also
        /// passes if every row except the last is a free-quantity row. For example, with 3 rows
        /// whose first two have IsFQ 1, the test is 3 == 2 + 1, which is true. With only the entry
        /// row, 1 == 0 + 1, which also returns true. A null body collection under AFQZBV returns
        /// false.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_headerData.AFQZBV)
            {
                if (_bodyDataSource != null)
                {
                    int count = _bodyDataSource.Count;
                    // The filter excludes the last row by reference, then adds 1 back so the count
                    // compares against all rows.
                    if (count > 0 && count == _bodyDataSource.Where(x => x != _bodyDataSource[count - 1] && x.IsFQ == 1).ToList().Count + 1)
                        return true;
                    if (_footerData.BillValue > 0)
                        return true;
                    return false;
                }
            }
            else
            {
                if (_footerData.BillValue > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Passes when Balance plus Adjusted covers the total of all bill adjustments; an empty
        /// adjustments list sums to 0. For example, Balance 700 and Adjusted 300 against
        /// adjustments of 400 and 500 gives 1000 &gt;= 900, which passes.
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
        /// Runs only when negative stock warnings or the no-negative-stock option is on; otherwise
        /// it returns an empty list. It skips the last row and order-pending rows, then checks
        /// unique barcode rows serial by serial and all other rows against the stored product
        /// balance. Each shortage adds the product name and description to the result.
        /// </summary>
        public List<NegativeBalancesData> DoNotAllowNegativeStockValidation()
        {
            List<NegativeBalancesData> negativeStockDataSource = new List<NegativeBalancesData>();
            if (LoginUserOptions.EnableNegativeStockWarnings ||
                LoginUserOptions.DoNotAllowNegativeStock)
            {
                int i = 0;
                foreach (AccountingSalesBodyData data in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (!data.PendingTypeId.Equals(Convert.ToInt32(PendingType.OrderPending)))
                        {
                            if (LoginUserOptions.EnableRMA &&
                                (LoginUserOptions.EnableRowWiseMultipleBarcodes ||
                                LoginUserOptions.EnableRowWiseSingleBarcode) &&
                                bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct) &&
                                data.IsUnique.Equals(1))
                            {
                                foreach (RMAData rmaObj in data.RMADataSource)
                                {
                                    // Computed per RMA serial number, so each barcode on a unique
                                    // row is judged on its own.
                                    decimal barcodeAvlQty = GetBarcodeAvlQty(data, rmaObj.SerialNo);
                                    decimal rmaQty = GetRMAQty(data.IsUnique, data.Qty, data.Product);
                                    if (data.IsUnique.Equals(1))
                                    {
                                        // Each unique serial must have at least one unit available
                                        // once the barcode and RMA quantities are added together.
                                        if (barcodeAvlQty + rmaQty < 1)
                                        {
                                            if (negativeStockDataSource != null)
                                            {
                                                // Adds a product only once, matching on product
                                                // name.
                                                if (negativeStockDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                                {
                                                    NegativeBalancesData negBalObj = new NegativeBalancesData();
                                                    negBalObj.Product = data.Product.Name;
                                                    negBalObj.Description = data.Product.Description;
                                                    negativeStockDataSource.Add(negBalObj);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (barcodeAvlQty + rmaQty < data.Qty)
                                        {
                                            if (negativeStockDataSource != null)
                                            {
                                                if (negativeStockDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                                {
                                                    NegativeBalancesData negBalObj = new NegativeBalancesData();
                                                    negBalObj.Product = data.Product.Name;
                                                    negBalObj.Description = data.Product.Description;
                                                    negativeStockDataSource.Add(negBalObj);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reads the stored balance for the header branch, location and
                                // bin. This requires those header selections to be non-null.
                                decimal productBalance = data.GetBarcodeProductBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);
                                decimal pendingRaisedQty = 0;
                                decimal totalQty = 0;
                                // Barcode products under RMA are checked row by row. Other
                                // products add up Qty and PendingRaisedQty across all rows with
                                // the same product id, so split lines are checked together. For
                                // example, rows of 4 and 3 against a balance of 6 give a total of
                                // 7, which is flagged.
                                if (LoginUserOptions.EnableRMA && bvh.ValidationForAllBarcodeTypes(data.IsSerialNoProduct))
                                {
                                    totalQty = data.Qty;
                                    pendingRaisedQty = data.PendingRaisedQty;
                                }
                                else
                                {
                                    totalQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.Qty);
                                    pendingRaisedQty = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).Sum(x => x.PendingRaisedQty);
                                }


                                // Temporary Balance variable
                                data.Balance = productBalance;
                                if (_headerData.StorageBin != null)
                                {
                                    // When the chosen bin equals EditBinId, PendingRaisedQty is
                                    // added back: the row's own value goes onto data.Balance and
                                    // the aggregated value onto productBalance.
                                    if (_headerData.StorageBin.Id == _headerData.EditBinId)
                                    {
                                        data.Balance += data.PendingRaisedQty;
                                        productBalance += pendingRaisedQty;
                                    }
                                }

                                // ResQty is refreshed only when CRS is 1, so the check below uses
                                // reserved quantities only in that mode.
                                if (_headerData.CRS == 1)
                                    data.ResQty = data.GetResQtyByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, data.Product);

                                // Available stock here is balance minus reserved plus pending
                                // balance, compared with the row's Qty. For example, balance 10,
                                // reserved 4, pending 0 and Qty 7 give 6 < 7, so the product is
                                // flagged. This branch adds without the name check used elsewhere.
                                if (!data.IsNonInventory && (_headerData.CRS == 1 &&
                                    ((productBalance - data.ResQty + data.PendingBalanceQty < 0) || (productBalance - data.ResQty + data.PendingBalanceQty < data.Qty))))
                                {
                                    NegativeBalancesData negBalObj = new NegativeBalancesData();
                                    negBalObj.Product = data.Product.Name;
                                    negBalObj.Description = data.Product.Description;
                                    negativeStockDataSource.Add(negBalObj);
                                }
                                else if (!data.IsNonInventory && (productBalance < 0 || productBalance < totalQty))
                                {
                                    if (negativeStockDataSource != null)
                                    {
                                        if (negativeStockDataSource.Where(x => x.Product.Equals(data.Product.Name)).Count() == 0)
                                        {
                                            NegativeBalancesData negBalObj = new NegativeBalancesData();
                                            negBalObj.Product = data.Product.Name;
                                            negBalObj.Description = data.Product.Description;
                                            negativeStockDataSource.Add(negBalObj);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The list is empty when both options are off or no row falls short.
            return negativeStockDataSource;
        }
    }
}
