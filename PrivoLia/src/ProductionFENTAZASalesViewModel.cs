/*
 * Holds the state behind a production sales voucher screen: a header object, a grid of body rows,
 * footer totals, charges, payments, bill adjustment rows, return and damaged grids, and the master
 * lists that fill its drop-downs. The constructor builds every collection, seeds the body, return
 * and damaged grids with one blank row each, loads the header master lists and picks the round-off
 * account from the general settings. Pending production data arrives as XML and is turned into
 * body rows, one per distinct RefRNo value, each carrying per-size child rows. Validation methods,
 * one set per screen variant, then check header fields, body rows and footer amounts, and every
 * body check skips the last grid row.
 */
using TalleTor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using System.Xml.Linq;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System.Linq.Expressions;

namespace PrivoLia
{
    public partial class ProductionFENTAZASalesViewModel
    {
        /// <summary>
        /// Created first in the constructor with a back-reference to this view model, because the
        /// master-list loading and the round-off account choice both read its fields.
        /// </summary>
        public ProductionFENTAZASalesHeaderData _headerData;
        public ProductionFENTAZASalesBodyData _bodyData;
        /// <summary>
        /// Body grid rows. Every body validation treats the last element as the blank entry row and
        /// never checks it, so code that fills this collection should keep a blank row at the end,
        /// as the XML filler does through AddNewRowToTheDataGridWithHeaderMstValues.
        /// </summary>
        public ObservableCollection<ProductionFENTAZASalesBodyData> _bodyDataSource;
        /// <summary>
        /// This same object is the only element placed in _footerDataSource, so edits made through
        /// the grid and reads made by the validation methods reach one instance.
        /// </summary>
        public ProductionFENTAZASalesSummaryData _footerData;
        public ObservableCollection<ProductionFENTAZASalesSummaryData> _footerDataSource;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        /// <summary>
        /// The header and summary adjustment objects each get their own BillsAdjustmentsViewModel.
        /// BillsAdjustmentsAmountValidation reads only the summary's Adjustments, while
        /// AmountValidation sums the rows in _billsAdjustmentsDataSource.
        /// </summary>
        public BillsAdjustmentsData _billsAdjustmentsHeaderData;
        public BillsAdjustmentsData _billsAdjustmentsSummaryData;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        /// <summary>
        /// Return and damaged grids each start with one blank row in the constructor, matching the
        /// body grid's trailing-row layout.
        /// </summary>
        public ObservableCollection<ProductionFENTAZASalesBodyData> _returnDataSource;
        public ObservableCollection<ProductionFENTAZASalesBodyData> _damagedDataSource;
        /// <summary>
        /// Unlike the other grids, this one starts with no rows.
        /// </summary>
        public ObservableCollection<ProductionFENTAZASalesBodyData> _salesInvoiceMultipleSummaryBodyDataSource;
        public AccountingPOSSearchPanelData _searchPanelData;
        public List<ProductionFENTAZASalesBodyData> _searchPanelList;

        public long _pendingId = 0;
        public bool _editMode = false;
        public bool _editModeFilling = false;
        public int _menuItemId;
        public long _transId;
        public List<CommonMstData> DiscStructureList;
        TrailVersionHelper tvH;
        public List<string> validBarcodesList;
        public List<CommonMstData> CostCentresList;
        //Master DataSource
        public List<CommonMstData> BranchList = new List<CommonMstData>();
        public List<CommonMstData> PartyAliasList = new List<CommonMstData>();
        /// <summary>
        /// PartyList and PartyGroupList are replaced with new empty lists by
        /// FillHeaderMasterDataByLoginSession, so they hold nothing after construction until filled
        /// elsewhere; LocationList, ColorList, ProductList and StorageBinList are also left empty
        /// there.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxAndRoundoffAccountList = new List<CommonMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxTypeList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> RejectedBinList = new List<CommonMstData>();
        public List<CommonMstData> ReturnBinList = new List<CommonMstData>();
        public List<CommonMstData> DamagedBinList = new List<CommonMstData>();
        public List<CommonMstData> TransitBinList = new List<CommonMstData>();
        public List<CommonMstData> DivisionList = new List<CommonMstData>();
        public List<CommonMstData> ProductAliasList = new List<CommonMstData>();
        public List<CommonMstData> ProductList = new List<CommonMstData>();
        public List<CommonMstData> WSProductList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<CommonMstData> ExchangeRateTypeList = new List<CommonMstData>();
        public List<CommonMstData> ReasonList = new List<CommonMstData>();
        public List<CommonMstData> SizeSetList = new List<CommonMstData>();
        public List<CommonMstData> PartyGroupList = new List<CommonMstData>();
        TalleTor.Helpers.ListHelper lh = new TalleTor.Helpers.ListHelper();
        public List<MstType> roundoffTypeList = new List<MstType>(); //List For Showing In Round Off Dropdown List
        public bool isAT = false;
        public List<CommonMstData> BrandList = new List<CommonMstData>();

        /// <summary>
        /// Builds all collections in a fixed order: the header must exist before
        /// FillHeaderMasterDataByLoginSession and SetRoundoffAccountByLoginUserSession run, since
        /// both read header fields. The int transId is widened into the long _transId field.
        /// </summary>
        public ProductionFENTAZASalesViewModel(int menuItemId, int transId)
        {
            _menuItemId = menuItemId;
            _transId = transId;
            tvH = new TrailVersionHelper();
            vdh = new VoucherDataHelper();
            _headerData = new ProductionFENTAZASalesHeaderData(this);
            _bodyData = new ProductionFENTAZASalesBodyData(this);
            _bodyDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData>();
            // Seeds the body grid with one blank row so a new voucher starts with an entry row
            // that the body validations will skip.
            _bodyDataSource.Add(new ProductionFENTAZASalesBodyData(this));
            _footerData = new ProductionFENTAZASalesSummaryData(this);
            _footerDataSource = new ObservableCollection<ProductionFENTAZASalesSummaryData>();
            _footerDataSource.Add(_footerData);

            // Runs after _headerData is created because the branch-wise contra account lookup
            // reads _headerData.Branch at this point.
            FillHeaderMasterDataByLoginSession();
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _billsAdjustmentsHeaderData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsSummaryData = new BillsAdjustmentsData(new BillsAdjustmentsViewModel());
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentsData = new DocumentAttachment();
            _returnDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData>();
            _returnDataSource.Add(new ProductionFENTAZASalesBodyData(this));
            _damagedDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData>();
            _damagedDataSource.Add(new ProductionFENTAZASalesBodyData(this));
            _salesInvoiceMultipleSummaryBodyDataSource = new ObservableCollection<ProductionFENTAZASalesBodyData>();

             // Runs after the master lists are loaded; when settings do not ask for a separate
             // round-off account it copies whatever ContraAccount the header holds at this moment.
             SetRoundoffAccountByLoginUserSession();
            // A new voucher starts with an exchange rate of 1.
            _headerData.ExchangeRate = 1;
            validBarcodesList = new List<string>();
            _searchPanelData = new AccountingPOSSearchPanelData();
            _searchPanelList = new List<ProductionFENTAZASalesBodyData>();
        }
        
        /// <summary>
        /// Rebuilds the body grid from pending XML: child elements are grouped by their RefRNo
        /// attribute, each group yields one body row whose product-level fields come from the
        /// group's first element, and every element in the group becomes a size row.
        /// ClearingRequired and fromPendingsbtn are not read here. Balance lookup uses the header's
        /// Branch, Location and StorageBin, so these must be set before calling.
        /// </summary>
        public void BodyFillingValuesForMRFromProduction(XElement productsXEle, bool ClearingRequired, TalleTor.LandevelEnums.PendingType pendingType, bool fromPendingsbtn)
        {
            // The grid is cleared first, including its blank trailing row. If productsXEle is null
            // the method ends here and leaves the grid with no rows at all.
            _bodyDataSource.Clear();
            if (productsXEle != null)
            {
                if (productsXEle != null && productsXEle.HasElements)
                {
                    // Collects the distinct RefRNo values; elements without that attribute are
                    // ignored. Example: five children with RefRNo 1, 1, 2, 2, 2 give two body
                    // rows, the first with two size entries and the second with three.
                    List<string> allProductIds = (from x in productsXEle.Elements()
                                      where x.Attribute("RefRNo") != null
                                      select x.Attribute("RefRNo").Value).Distinct().ToList();

                    if (allProductIds != null && allProductIds.Count > 0)
                    {
                        foreach (string productId in allProductIds)
                        {
                            // Each RefRNo rescans all children, keeping document order, so
                            // productXEle[0] is the first element carrying that value.
                            List<XElement> productXEle = (from x in productsXEle.Elements() where x.Attribute("RefRNo") != null && x.Attribute("RefRNo").Value.Equals(productId) select x).ToList();
                            if (productXEle != null && productXEle.Count > 0)
                            {
                                ProductionFENTAZASalesBodyData newCellData = new ProductionFENTAZASalesBodyData(this);
                                // ProductId, CF, UnitId, Rate and LineInfo are read without a null
                                // check, so each must exist on the first element of a group; a
                                // missing one makes .Value throw NullReferenceException, and
                                // non-numeric text makes Convert throw FormatException. The header
                                // product is overwritten for every group and ends up as the last
                                // group's product.
                                newCellData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productXEle[0].Attribute("ProductId").Value);
                                _headerData.Product = lh.GetMasterDataFromDataBaseUsingMstId(productXEle[0].Attribute("ProductId").Value);
                                // Dereferences _headerData.Branch, Location and StorageBin, so any
                                // of them being null throws here.
                                newCellData.Balance = newCellData.GetBalanceByBranchAndLocation(_headerData.Branch.Id, _headerData.Location.Id, _headerData.StorageBin.Id, newCellData.Product);

                                if (productXEle[0].Attribute("ColorId") != null)
                                    newCellData.Color = lh.GetCommonMstData(productXEle[0].Attribute("ColorId").Value);
                                if (productXEle[0].Attribute("RouteId") != null)
                                    newCellData.SizeSet = lh.GetCommonMstData(productXEle[0].Attribute("RouteId").Value);
                                newCellData.PendingTypeId = Convert.ToInt32(pendingType);
                                newCellData.CF = Convert.ToDecimal(productXEle[0].Attribute("CF").Value);
                                if (productXEle[0].Attribute("SalesOrderTransId") != null)
                                {
                                    newCellData.SalesOrderTransId= Convert.ToInt64(productXEle[0].Attribute("SalesOrderTransId").Value);
                                }
                                if (productXEle[0].Attribute("IsPacksWiseOrder") != null)
                                {
                                    newCellData.IsPacksWiseOrder = Convert.ToInt64(productXEle[0].Attribute("IsPacksWiseOrder").Value);
                                }
                                if (productXEle[0].Attribute("PendingVNo") != null)
                                {
                                    newCellData.PendingVNo = productXEle[0].Attribute("PendingVNo").Value;
                                }
                                if (productXEle[0].Attribute("PendingVDate") != null)
                                {
                                    newCellData.PendingDate = productXEle[0].Attribute("PendingVDate").Value;
                                }
                                newCellData.Unit = lh.GetCommonMstData(productXEle[0].Attribute("UnitId").Value);
                                // NoofPacks fills both PendingPacks and NoofPacks with the same
                                // value.
                                if (productXEle[0].Attribute("NoofPacks") != null)
                                {
                                    newCellData.PendingPacks = Convert.ToDecimal(productXEle[0].Attribute("NoofPacks").Value);
                                    newCellData.NoofPacks = Convert.ToDecimal(productXEle[0].Attribute("NoofPacks").Value);
                                }
                                if (productXEle[0].Attribute("PendingId") != null)
                                {
                                    newCellData.PendingId = Convert.ToInt64(productXEle[0].Attribute("PendingId").Value);
                                }
                                // Removes whatever size rows the new body row starts with, so only
                                // sizes built from the XML remain.
                                newCellData.SizesDataSource.Clear();
                                // Every element of the group, including the first, becomes a
                                // candidate size row.
                                foreach (XElement sizesEle in productXEle)
                                {
                                    ProductsSizeWiseQtyData sizeCellData = new ProductsSizeWiseQtyData(new ProductsSizeWiseQtyViewModel());
                                    if (sizesEle.Attribute("PendingVNo") != null)
                                        sizeCellData.PlanningVNo = sizesEle.Attribute("PendingVNo").Value;
                                    if (sizesEle.Attribute("PendingId") != null)
                                        sizeCellData.PendingId = Convert.ToInt64(sizesEle.Attribute("PendingId").Value);
                                    if (sizesEle.Attribute("PendingQty") != null)
                                        sizeCellData.PendingQty = Convert.ToDecimal(sizesEle.Attribute("PendingQty").Value);
                                    //Deliveries Concept

                                    if (sizesEle.Attribute("RejectedQty") != null)
                                        sizeCellData.ReceivedQty = Convert.ToDecimal(sizesEle.Attribute("RejectedQty").Value);
                                    if (sizesEle.Attribute("PendingBalanceQty") != null)
                                    {
                                        sizeCellData.PendingBalQty = Convert.ToDecimal(sizesEle.Attribute("PendingBalanceQty").Value);
                                        // The size row's Qty defaults to its pending balance, so a
                                        // freshly loaded row asks for the full outstanding
                                        // quantity.
                                        sizeCellData.Qty = sizeCellData.PendingBalQty;
                                    }
                                    if (sizesEle.Attribute("OriginalOrderPendingQty") != null)
                                        sizeCellData.OriginalOrderPendingQty = Convert.ToDecimal(sizesEle.Attribute("OriginalOrderPendingQty").Value);
                                    if (sizesEle.Attribute("SizeId") != null)
                                        sizeCellData.Size = lh.GetCommonMstData(sizesEle.Attribute("SizeId").Value);
                                    if (sizesEle.Attribute("RNo") != null)
                                        sizeCellData.AgainstRNo = Convert.ToInt32(sizesEle.Attribute("RNo").Value);
                                    // Sizes whose PendingBalQty is not positive are dropped, so
                                    // fully settled sizes never appear in the grid.
                                    if (sizeCellData.PendingBalQty > 0)
                                        newCellData.SizesDataSource.Add(sizeCellData);
                                }

                                // Parent totals taken from the first element win over the sums of
                                // sizes whenever ParentPendingBalQty is present and non-zero.
                                if (productXEle[0].Attribute("ParentPendingQty") != null)
                                    newCellData.PendingQty = Convert.ToDecimal(productXEle[0].Attribute("ParentPendingQty").Value);
                                if (productXEle[0].Attribute("ParentPendingBalQty") != null)
                                    newCellData.PendingBalanceQty = Convert.ToDecimal(productXEle[0].Attribute("ParentPendingBalQty").Value);
                                
                                // Falls back to the size totals when no parent balance was given
                                // or it is zero. Example: kept sizes with PendingBalQty 4 and 6
                                // give PendingBalanceQty 10. The date here is read from
                                // PendingVNoDate, not from PendingVDate as above.
                                if (newCellData.PendingBalanceQty == 0)
                                {
                                    newCellData.PendingQty = newCellData.SizesDataSource.Sum(x => x.PendingQty);
                                    newCellData.PendingBalanceQty = newCellData.SizesDataSource.Sum(x => x.PendingBalQty);
                                    if (productXEle[0].Attribute("PendingVNo") != null)
                                    {
                                        newCellData.PendingVNo = productXEle[0].Attribute("PendingVNo").Value;
                                    }
                                    if (productXEle[0].Attribute("PendingVNoDate") != null)
                                    {
                                        newCellData.PendingDate = productXEle[0].Attribute("PendingVNoDate").Value;
                                    }
                                }
                                // Quantity starts at the pending balance; QtyInBase multiplies it
                                // by CF. Example: balance 10 and CF 12 give Qty 10 and QtyInBase
                                // 120.
                                newCellData.Qty = newCellData.PendingBalanceQty;
                                newCellData.QtyInBase = newCellData.PendingBalanceQty * newCellData.CF;
                                newCellData.Rate = Convert.ToDecimal(productXEle[0].Attribute("Rate").Value);
                                newCellData.Narration1 = productXEle[0].Attribute("LineInfo").Value;
                                _bodyDataSource.Add(newCellData);
                            }
                        }
                    }
                }
                // Appends the blank trailing row after the loaded rows, even when the XML has no
                // child elements, restoring the layout the validations expect.
                AddNewRowToTheDataGridWithHeaderMstValues();
            }
        }

        #region To Set Round Off Account Depend On Session
        /// <summary>
        /// Chooses the header round-off account from the general settings: when
        /// DoNotPostToSaleAccount equals 1 it uses the configured sales round-off account; any
        /// other value makes it the same as the header's contra account.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            GeneralSettingsRoundoffSettingsData _roundoffSettingsData = TalleTor.Constants.LoginUserSession._getGeneralSettingsData;
            if (_roundoffSettingsData.DoNotPostToSaleAccount == 1)
            {
                _headerData.RoundoffAccount = _roundoffSettingsData.SalesRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }
        /// <summary>
        /// Builds the party drop-down source. The choice depends only on the
        /// ShowOnlyCustomersInSales option, not on a branch: either the top customer ledgers or the
        /// top ledgers of each type in the parties group.
        /// </summary>
        public List<CommonMstData> GetPartyListBasedOnBranch()
        {
            List<CommonMstData> partiesList = new List<CommonMstData>();
            if (TalleTor.Constants.LoginUserOptions.ShowOnlyCustomersInSales)
            {
                partiesList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Customers, LandevelEnums.MasterType.Ledger);
            }
            else
            {
                // Results for each type are appended in group order, with no removal of duplicates
                // across types.
                foreach (int id in new MstTypeGroup().PartiesGroup)
                {
                    partiesList.AddRange(lh.GetTop50MastersFromDataBase(id, LandevelEnums.MasterType.Ledger));
                }
            }
            return partiesList;
        }
        public List<CommonMstData> GetPartyGroupDataList()
        {
            return new List<CommonMstData>();
        }
        #endregion
        #region Fill Header Master Data By Login Session
        /// <summary>
        /// Loads the header drop-down sources once, in the constructor. Lists that depend on a
        /// chosen branch, party or product are set to empty here and filled later, as the existing
        /// inline comments note.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            PartyList = new List<CommonMstData>();
            PartyGroupList = new List<CommonMstData>();
            // With branch-wise financial accounts on, cash and bank accounts are fetched for the
            // header's current branch; otherwise the top cash or bank ledgers are fetched without
            // a branch filter.
            if (TalleTor.Constants.LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                ContraAccountList = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(LandevelEnums.MstTypeId.CashOrBankAccounts, LandevelEnums.MasterType.Ledger, _headerData.Branch);
            }
            else
            {
                ContraAccountList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.CashOrBankAccounts, LandevelEnums.MasterType.Ledger);
            }
            TaxTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TAXTYPE);
            PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceList);
            VoucherTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.VoucherTypes);
            LocationList = new List<CommonMstData>(); //List Will Filled Wrt TO Branch Or Party
            AgentList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.AGENT);
            TransporterList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TRANSPORT);
            ExecutiveList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.EXEC);
            DivisionList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.DIVISION);
            UnitList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.UNITS);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SIZE);
            ColorList = new List<CommonMstData>(); //Filled Wrt Product On Event - Product Leave
            TaxClassList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.TaxClass);
            ProductList = new List<CommonMstData>();
            CurrencyList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.CURRENCY);
            ExchangeRateTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.ExchangeRateType);
            StorageBinList = new List<CommonMstData>();
            ReasonList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Reasons);
            DiscStructureList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.DISCOUNTSTRUCTURE);
            CostCentresList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.CostCenters);
            SizeSetList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SIZESET);
            BrandList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Brand);


        }
        #endregion
        #region Validations
        /// <summary>
        /// Header check for the standard voucher, done in two stages: first Branch, Party,
        /// ContraAccount, Location and StorageBin must all be non-null, so the Id checks cannot
        /// throw; then the date string must be non-empty and each Id positive. Any failure returns
        /// false.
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
                    return true;
                }
                else return false;
            }
            else return false;
        }
        /// <summary>
        /// Body check for the standard voucher. Each row before the last must have a positive
        /// Product, ContraAccount and SizeSet Id and a non-zero Qty, and its quantity must match
        /// its breakdown; the first failing row returns false at once. Product, ContraAccount and
        /// SizeSet are dereferenced directly, so they must not be null on checked rows.
        /// </summary>
        public bool DoBodyTransactionValidation()
        {
            bool flag = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionFENTAZASalesBodyData productData in _bodyDataSource)
                {
                    i++;
                    // i runs from 1 to Count, so the last row is never checked. Example: with
                    // three rows only the first two are examined.
                    if (i < _bodyDataSource.Count)
                    {
                        if (productData.Product.Id > 0 &&
                            productData.ContraAccount.Id > 0 &&
                            productData.Qty != 0 && productData.SizeSet.Id > 0)
                        {
                            // Packs-wise rows must have NoofPacks equal to the total AllocatedQty
                            // of their pack allocations. Example: 5 packs with allocations 2 and 3
                            // pass; 2 and 2 fail.
                            if (productData.IsPacksWiseOrder == 1)
                            {
                                decimal allocatedQty = productData.PacksWiseAllocationDataSource.Sum(x => x.AllocatedQty);
                                if (productData.NoofPacks == allocatedQty)
                                {
                                    flag = true;
                                }
                                else return false;
                            }
                            else
                            {
                                // Other rows must have Qty equal to the sum of their size
                                // quantities. Example: Qty 10 with sizes 4 and 6 passes, while
                                // sizes 4 and 5 fail.
                                decimal Qty = productData.SizesDataSource.Sum(x => x.Qty);
                                if (productData.Qty == Qty)
                                {
                                    flag = true;
                                }
                                else return false;
                            }
                        }
                        else return false;
                    }
                }
            }
            // Stays false when no row was checked, so a grid holding only the blank row fails
            // validation.
            return flag;
        }
        /// <summary>
        /// Body check for vouchers raised against an invoice: for each row before the last with a
        /// positive Product and ContraAccount Id and a non-zero Qty, the quantity may not exceed
        /// what remains of the invoice. Rows that do not meet those three conditions are passed
        /// over, and the result is true only if at least one row was checked and none failed.
        /// </summary>
        public bool DoBodyTransactionValidationForAgainstInvoice()
        {
            bool flag = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionFENTAZASalesBodyData productData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (productData.Product.Id > 0 &&
                            productData.ContraAccount.Id > 0 &&
                            productData.Qty != 0)
                        {
                            // Remaining quantity is InvQty minus ReturnQty. Example: InvQty 20 and
                            // ReturnQty 5 allow Qty up to 15; 16 returns false.
                            decimal InvQty = productData.InvQty - productData.ReturnQty;
                            if (InvQty >= productData.Qty)
                                flag = true;
                            else
                                return false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Body check for the production process variant: every row before the last needs a
        /// positive Product and ContraAccount Id and a non-zero Qty, with no size or pack totals
        /// compared. An empty grid or one holding only the blank row returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForProductionProcess()
        {
            bool flag = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionFENTAZASalesBodyData productData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (productData.Product.Id > 0 &&
                            productData.ContraAccount.Id > 0 &&
                            productData.Qty != 0)
                        {
                            flag = true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return flag;
        }

        /// <summary>
        /// Passes only when the footer bill value is above zero; zero or negative totals fail.
        /// </summary>
        public bool BillValueValidation()
        {
            if (_footerData.BillValue > 0)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Passes when the footer balance covers the summary's adjustment total. Example: balance
        /// 500 and adjustments 500 pass; adjustments 501 fail.
        /// </summary>
        public bool BillsAdjustmentsAmountValidation()
        {
            if (_footerData.Balance >= _billsAdjustmentsSummaryData.Adjustments)
            {
                return true;
            }
            else return false;
        }
        /// <summary>
        /// Compares the footer balance plus the amount already adjusted against the sum of
        /// Adjustments over all adjustment rows. Example: balance 500 and adjusted 200 allow up to
        /// 700; rows of 300 and 350 (650) pass. An empty row list sums to 0.
        /// </summary>
        public bool AmountValidation()
        {
            if ((_footerData.Balance + _footerData.Adjusted) >= _billsAdjustmentsDataSource.Sum(x => x.Adjustments))
            {
                return true;
            }
            else return false;
        }
        #endregion Validations

        #region Validations For Sales Orders
        /// <summary>
        /// Header check for sales orders: the same two-stage pattern as the standard check, but
        /// ContraAccount and Location are not required; Branch, Party and StorageBin must be set
        /// with positive Ids and the date non-empty.
        /// </summary>
        public bool DoHeaderTransactionValidationForSalesOrders()
        {
            if (_headerData.Branch != null &&
                _headerData.Party != null &&
                _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                    _headerData.Branch.Id > 0 &&
                    _headerData.Party.Id > 0 &&
                    _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        #endregion Validations For Sales Orders
        #region Validation For Deliveries
        /// <summary>
        /// Header check for deliveries: ContraAccount is not required, while RejectedBin is added
        /// to Branch, Party, Location and StorageBin; all must be non-null with positive Ids, and
        /// the date must be non-empty.
        /// </summary>
        public bool DoHeaderTransactionValidationForDeliveries()
        {
            if (_headerData.Branch != null &&
                _headerData.Party != null &&
                _headerData.Location != null &&
                _headerData.StorageBin != null &&
                _headerData.RejectedBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                    _headerData.Branch.Id > 0 &&
                    _headerData.Party.Id > 0 &&
                    _headerData.Location.Id > 0 &&
                    _headerData.StorageBin.Id > 0 &&
                    _headerData.RejectedBin.Id > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        #endregion Validation For Deliveries

        /// <summary>
        /// Header check for the load sheet: no Party or ContraAccount is needed, only Branch,
        /// Location and StorageBin with positive Ids and a non-empty date.
        /// </summary>
        public bool DoHeaderTransactionValidationForLoadSheet()
        {
            if (_headerData.Branch != null &&
                _headerData.Location != null &&
                _headerData.StorageBin != null)
            {
                if (!string.IsNullOrEmpty(_headerData.DateAsyyyyMMdd) &&
                    _headerData.Branch.Id > 0 &&
                    _headerData.Location.Id > 0 &&
                    _headerData.StorageBin.Id > 0)
                {
                    return true;
                }
                else return false;
            }
            else return false;
        }
        #region Validation For Deliveries
        /// <summary>
        /// Body check for deliveries: each row before the last needs only a positive Product Id and
        /// a non-zero Qty; the first failing row returns false. As with the other body checks, a
        /// grid with only the blank row returns false.
        /// </summary>
        public bool DoBodyTransactionValidationForDeliveries()
        {
            bool flag = false;
            int i = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (ProductionFENTAZASalesBodyData productData in _bodyDataSource)
                {
                    i++;
                    if (i < _bodyDataSource.Count)
                    {
                        if (productData.Product.Id > 0 &&
                            productData.Qty != 0)
                        {
                            flag = true;
                        }
                        else return false;
                    }
                }
            }
            return flag;
        }
        #endregion Validation For Deliveries
    }

}
