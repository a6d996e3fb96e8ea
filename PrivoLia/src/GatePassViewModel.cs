/*
 * Holds the state of a voucher screen: one header object, an observable list of body rows and one
 * summary object. It can turn that state into XML fragments for saving, or fill it back from saved
 * XML. The constructor builds the header, the summary and a single blank body row, then loads the
 * master lists that later header lookups are checked against. Per-menu validation methods check
 * the header and the rows before the XElement builders emit Header, Products, Pending,
 * PendingSetoff, Ledger, Summary and StockLedger elements, and the loaders read the same attribute
 * names back. The Pending builders share one running counter, _pendingId, so the order in which
 * they are called decides the ids they emit.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Linq;

namespace PrivoLia
{
    /// <summary>
    /// Several methods treat the last entry of _bodyDataSource as a blank entry row rather than
    /// real data. The constructor and ClearBody add such a row. BodyValidationForGatePass and
    /// BodyValidationLoadingAndUnLoading require it to be incomplete, and
    /// GetProductsDataXElementRowWise and GetPendingDataXElementForGatePass leave it out. The LR,
    /// Transport and rake handling builders emit every row, so their callers decide whether a
    /// trailing row exists.
    /// </summary>
    public class GatePassViewModel
    {
        /// <summary>
        /// Created once in the constructor. The same lookup helper serves the master-list loads in
        /// GetCommonMstDataList and the id-to-master lookups done while loading saved XML in
        /// HeaderFillingValues and BodyFillingValues.
        /// </summary>
        ListHelper lh;

        /// <summary>
        /// Created in the constructor with a reference back to this view model. It must exist
        /// before GetCommonMstDataList runs, because the branch-wise contra list reads its Branch.
        /// The XML builders dereference many of its master objects without null checks.
        /// </summary>
        public GatePassHeaderData _headerData;
        /// <summary>
        /// Assigned only in the constructor, and the same instance is placed in _footerDataSource.
        /// Totals written here by UpdateFooterData, SummaryFillingValues or ClearingTextFields are
        /// therefore what the footer collection shows, with no copying needed.
        /// </summary>
        public GatePassSummaryData _footerData;
        /// <summary>
        /// The grid rows. Each new row is built with a reference to this view model, and rows get
        /// their RNo renumbered by several builders and by the duplicate check.
        /// </summary>
        public ObservableCollection<GatePassBodyData> _bodyDataSource;
        /// <summary>
        /// Holds exactly the one _footerData instance added in the constructor, so a single-row
        /// footer grid can bind to it.
        /// </summary>
        public ObservableCollection<GatePassSummaryData> _footerDataSource;
        /// <summary>
        /// Has no initializer. It stays null until GetCommonMstDataList assigns it from the tax
        /// class masters at the end of construction.
        /// </summary>
        public List<CommonMstData> TaxClassList;
        /// <summary>
        /// Chooses the menu-specific branches in ClearingTextFields, HeaderFillingValues,
        /// BodyFillingValues and SummaryFillingValues. It is also written into the MenuItemId
        /// attribute of every element these builders create directly, and passed to the helper for
        /// ledger and stock ledger entries.
        /// </summary>
        public int _menuItemId;
        /// <summary>
        /// The empty initializers keep these lists usable as lookup sources even before loading.
        /// GetCommonMstDataList replaces the branch and both party lists; FromPartyList and
        /// ToPartyList come from separate calls with identical arguments.
        /// </summary>
        public List<CommonMstData> BranchList = new List<CommonMstData>(), FromPartyList = new List<CommonMstData>(), ToPartyList = new List<CommonMstData>();     
        /// <summary>
        /// TransporterList is loaded with the same customer-group query as the party lists, and
        /// UnitList from the unit masters. ProductList is not assigned in this class, so it keeps
        /// its empty initializer unless it is set from outside. GetComboCheckBoxProductList and the
        /// header Product lookup both read it.
        /// </summary>
        public List<CommonMstData> TransporterList = new List<CommonMstData>(), ProductList = new List<CommonMstData>(), UnitList = new List<CommonMstData>();
        /// <summary>
        /// AgentList is loaded from the salesman masters. BrandList is not assigned in this class.
        /// </summary>
        public List<CommonMstData> BrandList = new List<CommonMstData>(), AgentList = new List<CommonMstData>();
        /// <summary>
        /// Filled by GetMonthsList with the twelve English month names. Those names are the only
        /// inputs, besides the default, that GetMonthId maps to distinct numbers.
        /// </summary>
        public List<string> monthsList = new List<string>();
        /// <summary>
        /// Filled by GetYearsList with the years 2010 to 2030 inclusive.
        /// </summary>
        public List<int> yearsList = new List<int>();
        /// <summary>
        /// Built up with AddRange across several income groups, so it must start as an empty list
        /// rather than null.
        /// </summary>
        public List<PartyMstData> IncomeAccountList = new List<PartyMstData>();
        /// <summary>
        /// Replaced in construction by the cash-group lookup. HeaderFillingValues resolves the
        /// saved DivisionId against it.
        /// </summary>
        public List<PartyMstData> CashAccountList = new List<PartyMstData>();
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductList = new List<ReportSelectionCommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> ExpensesAccountList = new List<CommonMstData>();
        public List<CommonMstData> CompanyAccountList = new List<CommonMstData>();
        /// <summary>
        /// Validates the Supplier header field, and also FromParty for the loading and rake
        /// handling menus, when saved vouchers are loaded. GetCommonMstDataList does not assign it.
        /// </summary>
        public List<CommonMstData> SupplierAccountList = new List<CommonMstData>();
        /// <summary>
        /// LocationList, StorageBinList and CurrencyList are each loaded from their own master type
        /// when the object is constructed.
        /// </summary>
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();

        /// <summary>
        /// Running counter for PendingId values. Each Pending builder increments it before creating
        /// an element, so with a start of 0 the first id is 1. Example:
        /// GetPendingDataXElementForGatePass over three rows, two filled plus the blank row, emits
        /// ids 1 and 2 and leaves the counter at 2. The next builder called then continues from 3.
        /// </summary>
        public long _pendingId = 0;
        /// <summary>
        /// Zero for a new voucher. HeaderFillingValues sets it from the saved TransId in edit mode
        /// and resets it to 0 otherwise. It is written into the TransId attribute of every emitted
        /// element.
        /// </summary>
        public long _transId = 0;

        /// <summary>
        /// The steps run in a fixed order: helper, then header and footer, then the body and footer
        /// collections, then the master lists. Moving GetCommonMstDataList earlier would make its
        /// branch-wise contra lookup read a null _headerData.
        /// </summary>
        public GatePassViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            
            lh = new ListHelper();

            _headerData = new GatePassHeaderData(this);
            _footerData = new GatePassSummaryData(this);

            _bodyDataSource = new ObservableCollection<GatePassBodyData>();
            // Starts the grid with one blank row. This is the trailing entry row that the GatePass
            // validation and export methods expect to find at the end.
            _bodyDataSource.Add(new GatePassBodyData(this));

            _footerDataSource = new ObservableCollection<GatePassSummaryData>();
            // Adds the existing _footerData object rather than a copy, so updates to _footerData
            // show up in the footer grid.
            _footerDataSource.Add(_footerData);
            
            // Runs last because the branch-wise contra account query reads _headerData.Branch.
            GetCommonMstDataList();
        }

        /// <summary>
        /// Called only from the constructor. It replaces most of the master lists through the
        /// lookup helper. IncomeAccountList is the exception: it is appended to, so a second call
        /// on the same instance would add each income account again.
        /// </summary>
        private void GetCommonMstDataList()
        {
            BranchList = lh.GetTop50MastersFromDataBase(MstTypeId.ErpBranches, MasterType.Branch);
            // FromPartyList, ToPartyList, TransporterList and, further down, CompanyAccountList
            // are all requested with the customer accounts group and the Party master type. Each
            // comes from its own call.
            FromPartyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, MasterType.Party);
            ToPartyList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, MasterType.Party);
            TransporterList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, MasterType.Party);
            UnitList = lh.GetCommonMstDataList(MstTypeId.ErpItemUnits);
            AgentList = lh.GetCommonMstDataList(MstTypeId.ErpSalesman);
            monthsList = GetMonthsList();
            yearsList = GetYearsList();

  
            // Walks every type id in the income accounts group and appends that type's top-50
            // party list. Example: a group with two type ids returning 3 and 5 accounts gives an
            // IncomeAccountList of 8 entries, in group order.
            foreach (int incomeMstTypeId in new MstTypeGroup().IncomesAccountsGroup)
            {
                List<PartyMstData> p = lh.GetTop50PartyMstDataList(incomeMstTypeId);
                IncomeAccountList.AddRange(p);
            }

            CashAccountList = lh.GetTop50PartyMstDataList(new MstTypeGroup().CashAccountsGroup);

            // With branch-wise financial accounts enabled, the contra list is narrowed by the
            // header's Branch as it stands at construction time. This list is not reloaded here if
            // the branch changes later.
            if (LoginUserOptions.EnableBranchWiseFinancialAccounts)
            {
                ContraAccountList = lh.GetPartyListWithCashAndBankAccountsBasedOnBranch(MstTypeId.ErpCashBankAccounts, MasterType.Party, _headerData.Branch);
            }
            else
            {
                ContraAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.ErpCashBankAccounts, MasterType.Party);
            }

            ExpensesAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.ErpExpensesAccounts, MasterType.Party);
            CompanyAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().CustomerAccountsGroup, MasterType.Party);
            LocationList = lh.GetCommonMstDataList(MstTypeId.ErpLocations);
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.ErpStorageBin);
            CurrencyList = lh.GetCommonMstDataList(MstTypeId.ErpCurrency);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.ErpTaxClass);
        }

        /// <summary>
        /// Returns a new list of the twelve month names, January to December. The index of a name
        /// plus one equals the number GetMonthId returns for it.
        /// </summary>
        private List<string> GetMonthsList()
        {
            List<string> list = new List<string>();
            list.Add("January"); list.Add("February"); list.Add("March"); list.Add("April"); list.Add("May");
            list.Add("June"); list.Add("July"); list.Add("August"); list.Add("September"); list.Add("October");
            list.Add("November"); list.Add("December");
            return list;
        }

        /// <summary>
        /// Builds the years 2010 to 2030 inclusive, 21 entries, in ascending order.
        /// </summary>
        private List<int> GetYearsList()
        {
            List<int> list = new List<int>();
            for (int i = 2010; i <= 2030; i++)
            {
                list.Add(i);
            }
            return list;
        }

        /// <summary>
        /// Returns a fresh list with an "All" entry of id 0 first, followed by one entry per
        /// ProductList item carrying the same Id and Name. Example: two products with ids 5 and 9
        /// give ids 0, 5, 9. An empty ProductList still yields the single "All" entry.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductList()
        {
            List<ReportSelectionCommonMstData> commonMstDataList = new List<ReportSelectionCommonMstData>();
            commonMstDataList.Add(new ReportSelectionCommonMstData(0, "All"));
            foreach (CommonMstData data in ProductList)
            {
                ReportSelectionCommonMstData cData = new ReportSelectionCommonMstData(data.Id, data.Name);
                commonMstDataList.Add(cData);
            }

            return commonMstDataList;
        }

        /// <summary>
        /// Recomputes eleven footer totals (Bags, MT, KM, Rate, Amount, ST, VAT, CST, Cess, AssVal,
        /// Gross) by summing that column over every row in _bodyDataSource, the trailing row
        /// included. Example: Bags of 10, 15 and a blank row's 0 give a footer Bags of 25.
        /// FillingValuesForServer calls it right after loading products.
        /// </summary>
        public void UpdateFooterData()
        {
            _footerData.Bags = (_bodyDataSource.Sum(x => x.Bags));
            _footerData.MT = (_bodyDataSource.Sum(x => x.MT));
            _footerData.KM = (_bodyDataSource.Sum(x => x.KM));
            _footerData.Rate = (_bodyDataSource.Sum(x => x.Rate));
            _footerData.Amount = (_bodyDataSource.Sum(x => x.Amount));
            _footerData.ST = (_bodyDataSource.Sum(x => x.ST));
            _footerData.VAT = (_bodyDataSource.Sum(x => x.VAT));
            _footerData.CST = (_bodyDataSource.Sum(x => x.CST));
            _footerData.Cess = (_bodyDataSource.Sum(x => x.Cess));
            _footerData.AssVal = (_bodyDataSource.Sum(x => x.AssVal));
            _footerData.Gross = (_bodyDataSource.Sum(x => x.Gross));
        }
        /// <summary>
        /// True only when Branch, FromParty and ToParty are all set and each has an Id above 0. The
        /// null checks come first so the Id comparisons cannot dereference null.
        /// </summary>
        public bool HeaderValidationForGatePass()
        {
            if (_headerData.Branch != null && _headerData.FromParty != null && _headerData.ToParty != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.FromParty.Id > 0 && _headerData.ToParty.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same rule as the gate pass header check, extended to Location and StorageBin: all five
        /// must be non-null with an Id above 0.
        /// </summary>
        public bool HeaderValidationForLR()
        {
            if (_headerData.Branch != null && _headerData.Location != null && _headerData.StorageBin != null && _headerData.FromParty != null && _headerData.ToParty != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.Location.Id > 0 && _headerData.StorageBin.Id > 0 && _headerData.FromParty.Id > 0 && _headerData.ToParty.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Every row except the last must have a product with Id above 0 and non-zero Bags. When
        /// there are two or more rows, the last one must fail that same test, which is the blank
        /// entry row. Example with three rows: filled, filled, blank returns true, and filled,
        /// filled, filled returns false. A single row reaches neither branch, since index 1 is not
        /// below a count of 1, so Result stays false. An empty grid also returns false.
        /// </summary>
        public bool BodyValidationForGatePass()
        {
            bool Result = false;
                        int index = 0;
            if(_bodyDataSource.Count > 0)
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    index++;
                    // index counts rows from 1, so this branch covers every row before the last
                    // one.
                    if (index < _bodyDataSource.Count)
                    {
                        if (data.Product != null && data.Product.Id > 0 && data.Bags != 0)
                        {
                            Result = true;
                        }
                        else return false;
                    }
                    else if (_bodyDataSource.Count > 1 && index == _bodyDataSource.Count)
                    {
                        if (data.Product != null && data.Product.Id > 0 && data.Bags != 0)
                        {
                            return false;
                        }
                        else Result = true;
                    }   
                }
            }
            
            return Result;
        }

        /// <summary>
        /// Unlike the gate pass check, every row including the last must have a product with Id
        /// above 0 and non-zero Bags. The first row that fails returns false at once. An empty grid
        /// returns false because Result starts false.
        /// </summary>
        public bool BodyValidationForLR()
        {
            bool Result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.Bags != 0)
                    {
                        Result = true;
                    }
                    else return false;
                }
            }

            return Result;
        }

        /// <summary>
        /// Every row must have a product with Id above 0 and non-zero Bags, KM and Rate. Example: a
        /// row with KM 120 and Rate 0 makes the method return false. An empty grid returns false.
        /// </summary>
        public bool BodyValidationForTransportContract()
        {
            bool Result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    if (data.Product != null && data.Product.Id > 0 && data.Bags != 0 && data.KM != 0 && data.Rate != 0)
                    {
                        Result = true;
                    }
                    else return false;
                }
            }

            return Result;
        }

        /// <summary>
        /// When the duplicate-product option is off, it returns true without touching any row.
        /// Otherwise it renumbers RNo from 1 in grid order and, for each row, collects every row
        /// with the same product id. All but the first of those get "*" and a tooltip naming the
        /// first row's number. Any duplicate makes the result false.
        /// </summary>
        public bool DoNotAllowDuplicateProductsInSales()
        {
            bool result = true;
            if (LoginUserOptions.DoNotAllowDuplicateProductInSales)
            {
                int index = 0;
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    index++;
                    data.RNo = index;
                    // The match list keeps collection order, so its first entry is the earliest
                    // row with this product. That row's RNo has already been renumbered in this
                    // pass, either on an earlier iteration or on this one, so the tooltip cites
                    // the current number.
                    List<GatePassBodyData> dataList = _bodyDataSource.Where(x => x.Product.Id.Equals(data.Product.Id)).ToList();
                    if (dataList != null && dataList.Count() > 1)
                    {
                        for (int i = 0; i < dataList.Count(); i++)
                        {
                            // The earliest occurrence has its marker cleared, so only the later
                            // copies are flagged. Example: the same product in rows 1 and 3 leaves
                            // row 1 clear and row 3 marked as already given in row 1.
                            if (i == 0)
                            {
                                dataList[i].ErrorLabel = string.Empty;
                                dataList[i].ToolTip = string.Empty;
                            }
                            else
                            {
                                dataList[i].ErrorLabel = "*";
                                dataList[i].ToolTip = "This Product already given in rowNo " + dataList[0].RNo.ToString();
                            }
                        }

                        result = false;
                    }
                    else
                    {
                        // A row whose product occurs once has any earlier marker removed. Flags
                        // left from a previous run clear once the duplicate goes away.
                        data.ErrorLabel = string.Empty;
                        data.ToolTip = string.Empty;
                    }
                }
                return result;
            }
            else
                return result;
        }

        /// <summary>
        /// Requires Branch, FromParty, Location, StorageBin, Product and IncomeAccount to be set.
        /// IncomeAccount is checked through its BaseData.Id, while the other five are checked
        /// through Id, and every one must be above 0.
        /// </summary>
        public bool HeaderValidationForRakHandling()
        {
            if (_headerData.Branch != null && _headerData.FromParty != null && 
                _headerData.Location != null && _headerData.StorageBin != null && _headerData.Product != null && _headerData.IncomeAccount != null)
            {
                if (_headerData.Branch.Id > 0 && _headerData.FromParty.Id > 0 && 
                    _headerData.Location.Id > 0  && _headerData.StorageBin.Id > 0 && _headerData.Product.Id > 0 
                    && _headerData.IncomeAccount.BaseData.Id > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each row must have a non-empty Particulers text. The first blank one returns false, and
        /// an empty grid returns false. No product or amount is checked here.
        /// </summary>
        public bool BodyValidationForRakHandling()
        {
            bool Result = false;
            if (_bodyDataSource.Count > 0)
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    if (!string.IsNullOrEmpty(data.Particulers))
                    {
                        Result = true;
                    }
                    else return false;
                }
            }

            return Result;
        }

        /// <summary>
        /// Follows the same trailing-row rule as BodyValidationForGatePass, but tests Amount where
        /// that method tests Bags. Every row before the last needs a product and a non-zero Amount,
        /// and with two or more rows the last must lack them. Example: rows (product, 500),
        /// (product, 300), blank return true.
        /// </summary>
        public bool BodyValidationLoadingAndUnLoading()
        {
            bool Result = false;
            int index = 0;
            if (_bodyDataSource.Count > 0)
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    index++;
                    if (index < _bodyDataSource.Count)
                    {
                        if (data.Product != null && data.Product.Id > 0 && data.Amount != 0)
                        {
                            Result = true;
                        }
                        else return false;
                    }
                    else if (_bodyDataSource.Count > 1 && index == _bodyDataSource.Count)
                    {
                        if (data.Product != null && data.Product.Id > 0 && data.Amount != 0)
                        {
                            return false;
                        }
                        else Result = true;
                    }
                }
            }

            return Result;
        }


        #region GetXElementData
        /// <summary>
        /// Builds one Header/HeaderData element from the header object. Several attributes carry
        /// fields other than their names suggest. WarehouseId holds ToParty, AccountId FromParty,
        /// DepartmentId the expenses account, DivisionId the cash account, ProjectId the company
        /// account, ProfitCentreId the income account, AreaId the supplier and BeatId the header
        /// product. BEDAccountId holds the Year, BRSStatus the Month name and OrderVNoId the
        /// Inclusive flag as 1 or 0. HeaderFillingValues reads the same attributes back, so the two
        /// must be changed together. Every header master object dereferenced here must be non-null.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement root = new XElement("Header");
            XElement actdata = new XElement("HeaderData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
				 new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                 new XAttribute("DueDate", LoginUserSession._defaultDate),
                 new XAttribute("BranchId", _headerData.Branch.Id),
                 new XAttribute("LocationId", _headerData.Location.Id),
                 new XAttribute("WarehouseId", _headerData.ToParty.Id),
                 new XAttribute("AccountId", _headerData.FromParty.Id),
                 new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                 new XAttribute("VATAccountId", 0),
                 new XAttribute("RoundoffAccountId", 0),
                 new XAttribute("TaxTypeId", 0),
                 new XAttribute("PriceListId", 0),
                 new XAttribute("AgentId", _headerData.Agent.Id),
                 new XAttribute("TransporterId", _headerData.Transporter.Id),
                 new XAttribute("VoucherTypeId", 0),
                 new XAttribute("ExecutiveId", 0),
                 new XAttribute("DepartmentId", _headerData.ExpensesAccount.Id),
                 new XAttribute("DivisionId", _headerData.CashAccount.BaseData.Id),
                 new XAttribute("ProjectId", _headerData.CompanyAccount.Id),
                 new XAttribute("ProfitCentreId", _headerData.IncomeAccount.BaseData.Id),
                 new XAttribute("CostCentreId", 0),
                 new XAttribute("AreaId", _headerData.Supplier.Id),
                 new XAttribute("BeatId", _headerData.Product.Id),
                 new XAttribute("RouteId", 0),
                 new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                 new XAttribute("MRVNoId", 0),
                 new XAttribute("RefBillNo", _headerData.RefBillNo),
                 new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                 new XAttribute("LRNo", string.Empty),
                 new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                 new XAttribute("Remarks", _headerData.Remarks),               
                 new XAttribute("CSTAccountId", 0),
                 new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                 new XAttribute("ServiceTaxAccountId", 0),
                 new XAttribute("BEDAccountId", _headerData.Year),
                 new XAttribute("EdCessAccountId", 0),
                 new XAttribute("SHEdCessAccountId", 0),
                 new XAttribute("Broker", _headerData.Broker),
                 new XAttribute("Waybill", _headerData.Waybill),
                 new XAttribute("Vehicle", _headerData.Vehicle),
                 new XAttribute("Driver", _headerData.Driver),
                 new XAttribute("CurrencyId", _headerData.Currency.Id),
                 new XAttribute("ExchangeRateTypeId", 0 ),
                 new XAttribute("ExchangeRate", 0),
                 new XAttribute("BinId", _headerData.StorageBin.Id),
                 new XAttribute("BRSStatus", _headerData.Month),
                 new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                 );
            root.Add(actdata);
            return root;
        }

        /// <summary>
        /// Emits one ProductsData element per body row except the last, which is treated as the
        /// blank entry row. Example: three rows give RNo 1 and 2, and the third row is neither
        /// numbered nor written. Qty carries Bags and FreeQty carries MT. The row's RNo is
        /// overwritten with the emitted number, and agent and transporter come from the header
        /// rather than the row.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            XElement root = new XElement("Products");
            int RNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                // RNo counts rows already emitted, so this check is true for every row before the
                // last. The final row is the one left out.
                if (RNo < _bodyDataSource.Count - 1)
                {
                    RNo++;
                    data.RNo = RNo;
                    XElement actdata = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo),
                         new XAttribute("PendingId", 0),
                         new XAttribute("ProductId", data.Product.Id),
                         new XAttribute("ContraAccountId", 0),
                         new XAttribute("UnitId", data.Unit.Id),
                         new XAttribute("Qty", data.Bags),
                         new XAttribute("CF", data.CF),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", data.MT),
                         new XAttribute("MRP", 0),
                         new XAttribute("MRPAmount", 0),
                         new XAttribute("Rate", data.Rate),
                         new XAttribute("Gross", data.Gross),
                         new XAttribute("DiscRate", 0),
                         new XAttribute("Disc", 0),
                         new XAttribute("AddlDiscRate", 0),
                         new XAttribute("AddlDisc", 0),
                         new XAttribute("GrossMinusDisc", 0),
                         new XAttribute("AssVal", data.AssVal),
                         new XAttribute("ServiceTaxRate", data.STRate),
                         new XAttribute("ServiceTax", data.ST),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", data.CessRate),
                         new XAttribute("EdCess", data.Cess),
                         new XAttribute("SHEdCessRate", 0),
                         new XAttribute("SHEdCess", 0),
                         new XAttribute("CSTRate", data.CSTRate),
                         new XAttribute("CST", data.CST),
                         new XAttribute("VATRate", data.VATRate),
                         new XAttribute("VAT", data.VAT),
                         new XAttribute("Net", data.Amount),
                         new XAttribute("LocationId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AgentId", _headerData.Agent.Id),
                         new XAttribute("TransporterId", _headerData.Transporter.Id),
                         new XAttribute("ExecutiveId", 0),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", data.ProductBrand.Id),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", data.LineInfo),
                         new XAttribute("SizeId", 0),
                         new XAttribute("ColorId", 0),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", data.Narration1),
                         new XAttribute("Narration2", string.Empty),
                         new XAttribute("Narration3", string.Empty),
                         new XAttribute("Narration4", string.Empty),
                         new XAttribute("Narration5", string.Empty),
                         new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", 0),
                         new XAttribute("CustomsDuty", 0),
                         new XAttribute("AddlDutyRate", 0),
                         new XAttribute("AddlDuty", 0),
                         new XAttribute("TypeId", 0),
                         new XAttribute("SubTypeId", 0),
                         new XAttribute("StyleId", 0),
                         new XAttribute("VariantId", 0),
                         new XAttribute("MarginRate", 0),
                         new XAttribute("SDiscRate", 0),
                         new XAttribute("RackId", 0),
                         new XAttribute("StyleNo", string.Empty),
                         new XAttribute("UPLUG", 0)
                        );
                    root.Add(actdata);
                }
            }
            return root;
        }

        //used in GatePass
        public XElement GetPendingDataXElementForGatePass()
        {
            // Writes one GatePass-type pending entry per body row except the trailing one. Each
            // entry takes the next _pendingId, is based on the header branch and FromParty, and
            // has the row's product as the item and its Bags as the value. Example: with
            // _pendingId at 0 and rows of 10 and 15 bags plus a blank row, it writes ids 1 and 2
            // with values 10 and 15.
            XElement root = new XElement("Pending");
            int RowNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                if (RowNo < _bodyDataSource.Count - 1)
                {
                    RowNo++;
                    _pendingId++;
                    XElement actPending = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", RowNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.GatePassId)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.FromParty.Id),
                        new XAttribute("PendingItemId", data.Product.Id),
                        new XAttribute("PendingValue", data.Bags),
                        new XAttribute("PendingToBranchId", 0)
                        );
                    root.Add(actPending);
                }
            }
            return root;
        }

        /// <summary>
        /// Emits every body row, renumbering RNo from 1, and zeroes all money and tax columns. It
        /// carries the row's PendingId and puts AgainestTransId in WarehouseId, which
        /// BodyFillingValues reads back into the same field.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForLR()
        {
            XElement root = new XElement("Products");
            int RNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                // RNo equals the number of rows already processed, so this guard holds for every
                // row and all rows are written, the last included.
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    data.RNo = RNo;
                    XElement actdata = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo),
                         new XAttribute("PendingId", data.PendingId),
                         new XAttribute("ProductId", data.Product.Id),
                         new XAttribute("ContraAccountId", 0),
                         new XAttribute("UnitId", data.Unit.Id),
                         new XAttribute("Qty", data.Bags),
                         new XAttribute("CF", data.CF),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", data.MT),
                         new XAttribute("MRP", 0),
                         new XAttribute("MRPAmount", 0),
                         new XAttribute("Rate", 0),
                         new XAttribute("Gross", 0),
                         new XAttribute("DiscRate", 0),
                         new XAttribute("Disc", 0),
                         new XAttribute("AddlDiscRate", 0),
                         new XAttribute("AddlDisc", 0),
                         new XAttribute("GrossMinusDisc", 0),
                         new XAttribute("AssVal", 0),
                         new XAttribute("ServiceTaxRate", 0),
                         new XAttribute("ServiceTax", 0),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", 0),
                         new XAttribute("EdCess", 0),
                         new XAttribute("SHEdCessRate", 0),
                         new XAttribute("SHEdCess", 0),
                         new XAttribute("CSTRate", 0),
                         new XAttribute("CST", 0),
                         new XAttribute("VATRate", 0),
                         new XAttribute("VAT", 0),
                         new XAttribute("Net", 0),
                         new XAttribute("LocationId", 0),
                         new XAttribute("WarehouseId", data.AgainestTransId),
                         new XAttribute("AgentId", _headerData.Agent.Id),
                         new XAttribute("TransporterId", _headerData.Transporter.Id),
                         new XAttribute("ExecutiveId", 0),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", data.ProductBrand.Id),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", data.LineInfo),
                         new XAttribute("SizeId", 0),
                         new XAttribute("ColorId", 0),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", data.Narration1),
                         new XAttribute("Narration2", string.Empty),
                         new XAttribute("Narration3", string.Empty),
                         new XAttribute("Narration4", string.Empty),
                         new XAttribute("Narration5", string.Empty),
                         new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", 0),
                         new XAttribute("CustomsDuty", 0),
                         new XAttribute("AddlDutyRate", 0),
                         new XAttribute("AddlDuty", 0),
                         new XAttribute("TypeId", 0),
                         new XAttribute("SubTypeId", 0),
                         new XAttribute("StyleId", 0),
                         new XAttribute("VariantId", 0),
                         new XAttribute("MarginRate", 0),
                         new XAttribute("SDiscRate", 0),
                         new XAttribute("RackId", 0),
                         new XAttribute("StyleNo", string.Empty),
                         new XAttribute("UPLUG", 0)
                        );
                    root.Add(actdata);
                }
            }
            return root;
        }

        //used in LR - CashBill
        public XElement GetPendingDataXElementForLR()
        {
            // Produces an empty Pending element unless the footer's CashBill equals 1. In that
            // case every row is written as an LR-type pending entry with the next _pendingId, the
            // row's product and its Bags as the value. The counter does not move when CashBill is
            // anything else.
            XElement root = new XElement("Pending");
            int RowNo = 0;
            if (_footerData.CashBill.Equals(1))
            {
                foreach (GatePassBodyData data in _bodyDataSource)
                {
                    if (RowNo < _bodyDataSource.Count)
                    {
                        RowNo++;
                        _pendingId++;
                        XElement actPending = new XElement("PendingData",
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("PendingId", _pendingId),
                        new XAttribute("RNo", RowNo),
                        new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.LRId)),
                        new XAttribute("PendingBranchId", _headerData.Branch.Id),
                        new XAttribute("PendingBaseId", _headerData.FromParty.Id),
                        new XAttribute("PendingItemId", data.Product.Id),
                        new XAttribute("PendingValue", data.Bags),
                        new XAttribute("PendingToBranchId", 0)
                        );
                        root.Add(actPending);
                    }
                }
            }
            return root;
        }

        /// <summary>
        /// Lists only rows that point at an earlier pending entry (PendingId above 0) and have
        /// positive Bags, with Bags as the set-off value. RNo counts only the rows written.
        /// Example: rows (PendingId 7, Bags 10), (0, 5), (9, 3) produce entries with RNo 1 and 2
        /// for pending ids 7 and 9.
        /// </summary>
        public XElement GetPendingSetoffDataXElement()
        {
            XElement root = new XElement("PendingSetoff");
            int index = 0;
            foreach (var data in _bodyDataSource)
            {
                if (data.PendingId > 0 && data.Bags > 0)
                {
                    index++;
                    XElement setoffElement = new XElement("PendingSetoffData",
                        new XAttribute("PendingId", data.PendingId),
                        new XAttribute("MenuItemId", _menuItemId),
                        new XAttribute("TransId", _transId),
                        new XAttribute("RNo", index),
                        new XAttribute("PendingSetoffValue", data.Bags)
                        );
                    root.Add(setoffElement);
                }
            }
            return root;
        }

        /// <summary>
        /// Builds up to two ledger entries, both with row number 0 and the header date and branch.
        /// The helper receives the Ledger root, which is then returned. When both totals are zero
        /// the result is an empty Ledger element.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForLR()
        {
            var Ledgerroot = new XElement("Ledger");

            // A non-zero TotalAmount pairs the header expenses account with the transporter for
            // that amount.
            if (_footerData.TotalAmount != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, 
                    _headerData.Branch.Id, _headerData.ExpensesAccount.Id, 
                    _headerData.Transporter.Id, _footerData.TotalAmount, 0, string.Empty, 0, 0, 0);
            }

            // A non-zero AdvancePaid pairs the transporter with the cash account, which is read
            // through BaseData.Id.
            if (_footerData.AdvancePaid != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0, _headerData.DateAsyyyyMMdd, 
                    _headerData.Branch.Id, _headerData.Transporter.Id, 
                    _headerData.CashAccount.BaseData.Id, _footerData.AdvancePaid, 0, string.Empty, 0, 0, 0);
            }

            return Ledgerroot;
        }
        /// <summary>
        /// Writes the summary used by the LR flow. Qty and QtyInBase carry the footer Bags and MT,
        /// BillValue the TotalAmount, Adjusted the AdvancePaid and Balance the footer Balance, with
        /// the remaining columns zeroed. SummaryFillingValues reads BillValue and Adjusted back
        /// into TotalAmount and AdvancePaid.
        /// </summary>
        public XElement GetSummaryDataXElement()
        {
            XElement root = new XElement("Summary");
            XElement actdata = new XElement("SummaryData",
                             new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                             new XAttribute("Qty", _footerData.Bags),
                             new XAttribute("QtyInBase", _footerData.MT),
                             new XAttribute("Gross", 0),
                             new XAttribute("Disc", 0),
                             new XAttribute("AddlDisc", 0),
                             new XAttribute("GrossMinusDisc", 0),
                             new XAttribute("AssVal", 0),
                             new XAttribute("ServiceTax", 0),
                             new XAttribute("BED", 0),
                             new XAttribute("EdCess", 0),
                             new XAttribute("SHEdCess", 0),
                             new XAttribute("CST", 0),
                             new XAttribute("VAT", 0),
                             new XAttribute("AddlVAT", 0),
                             new XAttribute("Net", 0),
                             new XAttribute("Charges", 0),
                             new XAttribute("Deductions", 0),
                             new XAttribute("RoundoffTypeId", 0),
                             new XAttribute("Roundoff", 0),
                             new XAttribute("BillValue", _footerData.TotalAmount),
                             new XAttribute("Adjusted", _footerData.AdvancePaid),
                             new XAttribute("Payment", 0),
                             new XAttribute("Balance", _footerData.Balance),
                             new XAttribute("BillDiscRate", 0),
                             new XAttribute("BillDisc", 0),
                             new XAttribute("TDS", 0),
                             new XAttribute("OtherCosts", 0)
                            );
            root.Add(actdata);
            return root;
        }

        /// <summary>
        /// Creates one stock ledger entry per body row, trailing row included, numbered from 1.
        /// Each entry uses the header date, branch, location and storage bin with the row's
        /// product, and the row's MT goes in a later argument slot than the one
        /// GetStockLedgerDataXElementRowWiseForInput uses for QtyMoved. A row with no product would
        /// throw on the Product.Id read.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForOutput()
        {
            var Ledgerroot = new XElement("StockLedger");
            int RowNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                if (RowNo < _bodyDataSource.Count)
                {
                    RowNo++;
                    XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, RowNo,
                        _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                        data.Product.Id, 0, 0, data.MT, 0, 0,
                        0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                    Ledgerroot.Add(stockLedger);
                }
            }

            return Ledgerroot;
        }

        /// <summary>
        /// Transport rows carry more per-row data than the other product builders. KM goes in
        /// MRPAmount, the row's FromParty and ToParty go in ProfitCentreId and CostCentreId, and
        /// agent and transporter come from the row. From, To, Vehicle and PendingVNo go in
        /// Narration2 to Narration5, and the pending voucher date goes in Date1. BodyFillingValues
        /// reads these same attributes back only when the menu is Transport.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForTransport()
        {
            XElement root = new XElement("Products");
            int RNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    data.RNo = RNo;
                    XElement actdata = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo),
                         new XAttribute("PendingId", data.PendingId),
                         new XAttribute("ProductId", data.Product.Id),
                         new XAttribute("ContraAccountId", 0),
                         new XAttribute("UnitId", data.Unit.Id),
                         new XAttribute("Qty", data.Bags),
                         new XAttribute("CF", data.CF),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", data.MT),
                         new XAttribute("MRP", 0),
                         new XAttribute("MRPAmount", data.KM),
                         new XAttribute("Rate", data.Rate),
                         new XAttribute("Gross", data.Gross),
                         new XAttribute("DiscRate", 0),
                         new XAttribute("Disc", 0),
                         new XAttribute("AddlDiscRate", 0),
                         new XAttribute("AddlDisc", 0),
                         new XAttribute("GrossMinusDisc", 0),
                         new XAttribute("AssVal", data.AssVal),
                         new XAttribute("ServiceTaxRate", data.STRate),
                         new XAttribute("ServiceTax", data.ST),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", data.CessRate),
                         new XAttribute("EdCess", data.Cess),
                         new XAttribute("SHEdCessRate", 0),
                         new XAttribute("SHEdCess", 0),
                         new XAttribute("CSTRate", data.CSTRate),
                         new XAttribute("CST", data.CST),
                         new XAttribute("VATRate", data.VATRate),
                         new XAttribute("VAT", data.VAT),
                         new XAttribute("Net", data.Amount),
                         new XAttribute("LocationId", 0),
                         new XAttribute("WarehouseId", data.AgainestTransId),
                         new XAttribute("AgentId", data.Agent.Id),
                         new XAttribute("TransporterId", data.Transporter.Id),
                         new XAttribute("ExecutiveId", 0),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", data.ProductBrand.Id),
                         new XAttribute("ProfitCentreId", data.FromParty.Id),
                         new XAttribute("CostCentreId", data.ToParty.Id),
                         new XAttribute("BinId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", data.LineInfo),
                         new XAttribute("SizeId", 0),
                         new XAttribute("ColorId", 0),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", data.Narration1),
                         new XAttribute("Narration2", data.From),
                         new XAttribute("Narration3", data.To),
                         new XAttribute("Narration4", data.Vehicle),
                         new XAttribute("Narration5", data.PendingVNo),
                         new XAttribute("Date1", data.PendingVNoDateAsyyyyMMdd),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", 0),
                         new XAttribute("CustomsDuty", 0),
                         new XAttribute("AddlDutyRate", 0),
                         new XAttribute("AddlDuty", 0),
                         new XAttribute("TypeId", 0),
                         new XAttribute("SubTypeId", 0),
                         new XAttribute("StyleId", 0),
                         new XAttribute("VariantId", 0),
                         new XAttribute("MarginRate", 0),
                         new XAttribute("SDiscRate", 0),
                         new XAttribute("RackId", 0),
                         new XAttribute("StyleNo", string.Empty),
                         new XAttribute("UPLUG", 0)
                        );
                    root.Add(actdata);
                }
            }
            return root;
        }

        //used in Transport
        public XElement GetPendingBalanceDataXElementTransport()
        {
            // Writes a single TransportPayable pending entry against the header supplier, and only
            // when the footer Amount is non-zero. Math.Abs stores the size of the amount, so an
            // Amount of -500 gives a PendingValue of 500. With a zero Amount no id is used and the
            // Pending element stays empty.
            var Pendingroot = new XElement("Pending");
            if (_footerData.Amount != 0)
            {
                int pendingType = 0;

                pendingType = Convert.ToInt32(PendingType.TransportPayable);

                // Takes the next id from the shared counter. After
                // GetPendingDataXElementForGatePass has used ids 1 and 2 on the same instance,
                // this entry gets id 3.
                _pendingId++;
                XElement PendingData = new XElement("PendingData",
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", pendingType),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.Supplier.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingValue", Math.Abs(_footerData.Amount)),
                                            new XAttribute("PendingToBranchId", 0)
                                            );
                Pendingroot.Add(PendingData);

            }
            return Pendingroot;
        }

        /// <summary>
        /// For each body row, numbered from 1, it adds up to five ledger entries against the header
        /// supplier: AssVal, ST, Cess, VAT and CST, each only when non-zero. Assessable value
        /// always goes to the header contra account. Each tax goes to the row's own account when
        /// that id is above 0 and to the contra account otherwise. Example: a row with ST 18 and
        /// STAccountId 0 posts 18 against the contra account.
        /// </summary>
        public XElement GetLedgerDataXElementRowWiseForTransport()
        {
            var Ledgerroot = new XElement("Ledger");
            int RowNo = 0;
            foreach (GatePassBodyData data in _bodyDataSource)
            {
                if (RowNo < _bodyDataSource.Count)
                {
                    RowNo++;
                    if (data.AssVal != 0)
                    {
                        new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, RowNo, 
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Supplier.Id, 
                            _headerData.ContraAccount.Id, data.AssVal, 0, string.Empty, 0, data.AssVal, 0);
                    }

                    if (data.ST != 0)
                    {
                        long accountId = 0;
                        // The row-level account wins when it is set. The contra fallback keeps a
                        // row without a configured tax account from posting to account id 0.
                        if (data.STAccountId > 0)
                        {
                            accountId = data.STAccountId;
                        }
                        else
                        {
                            accountId = _headerData.ContraAccount.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, RowNo, 
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Supplier.Id, 
                            accountId, data.ST, 0, string.Empty, 0, data.ST, 0);
                    }

                    if (data.Cess != 0)
                    {
                        long accountId = 0;
                        if (data.CessAccountId > 0)
                        {
                            accountId = data.CessAccountId;
                        }
                        else
                        {
                            accountId = _headerData.ContraAccount.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, RowNo,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Supplier.Id, 
                            accountId, data.Cess, 0, string.Empty, 0, data.Cess, 0);
                    }

                    if (data.VAT != 0)
                    {
                        long accountId = 0;
                        if (data.VATAccountId > 0)
                        {
                            accountId = data.VATAccountId;
                        }
                        else
                        {
                            accountId = _headerData.ContraAccount.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, RowNo,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Supplier.Id,
                            accountId, data.VAT, 0, string.Empty, 0, data.VAT, 0);
                    }

                    if (data.CST != 0)
                    {
                        long accountId = 0;
                        if (data.CSTAccountId > 0)
                        {
                            accountId = data.CSTAccountId;
                        }
                        else
                        {
                            accountId = _headerData.ContraAccount.Id;
                        }
                        new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, RowNo,
                            _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Supplier.Id,
                            accountId, data.CST, 0, string.Empty, 0, data.CST, 0);
                    }
                }
            }

            return Ledgerroot;
        }

        
        /// <summary>
        /// The rake handling summary stores footer fields in reused columns. ServiceTax holds
        /// SCPerc, BED holds ServiceCharge, EdCess holds AddlSCRate and SHEdCess holds
        /// AddlServiceCharge. Gross holds Amount, Net holds BillValue, TDS holds the header TotalRH
        /// and OtherCosts holds QtyMoved. SummaryFillingValues maps each of these back when the
        /// menu is RakeHandling.
        /// </summary>
        public XElement GetSummaryDataXElementForRakeHandling()
        {
            XElement root = new XElement("Summary");
            XElement actdata = new XElement("SummaryData",
                             new XAttribute("MenuItemId", _menuItemId),
                             new XAttribute("TransId", _transId),
                             new XAttribute("Qty", 0),
                             new XAttribute("QtyInBase", _footerData.MT),
                             new XAttribute("Gross", _footerData.Amount),
                             new XAttribute("Disc", 0),
                             new XAttribute("AddlDisc", 0),
                             new XAttribute("GrossMinusDisc", 0),
                             new XAttribute("AssVal", 0),
                             new XAttribute("ServiceTax", _footerData.SCPerc),
                             new XAttribute("BED", _footerData.ServiceCharge),
                             new XAttribute("EdCess", _footerData.AddlSCRate),
                             new XAttribute("SHEdCess", _footerData.AddlServiceCharge),
                             new XAttribute("CST", 0),
                             new XAttribute("VAT", 0),
                             new XAttribute("AddlVAT", 0),
                             new XAttribute("Net", _footerData.BillValue),
                             new XAttribute("Charges", 0),
                             new XAttribute("Deductions", 0),
                             new XAttribute("RoundoffTypeId", 0),
                             new XAttribute("Roundoff", 0),
                             new XAttribute("BillValue", 0),
                             new XAttribute("Adjusted", 0),
                             new XAttribute("Payment", 0),
                             new XAttribute("Balance", 0),
                             new XAttribute("BillDiscRate", 0),
                             new XAttribute("BillDisc", 0),
                             new XAttribute("TDS", _headerData.TotalRH),
                             new XAttribute("OtherCosts", _headerData.QtyMoved)
                            );
            root.Add(actdata);
            return root;
        }

        /// <summary>
        /// Writes every row, renumbering RNo from 1. The product comes from the header rather than
        /// the row, unit and quantity are zeroed, and MT goes in FreeQty. The row's Particulers
        /// goes in Narration3, where BodyFillingValues reads it back for the rake handling and
        /// loading menus.
        /// </summary>
        public XElement GetProductsDataXElementRowWiseForRakeHandling()
        {
            XElement root = new XElement("Products");
            int RNo = 0;
            foreach (var data in _bodyDataSource)
            {
                if (RNo < _bodyDataSource.Count)
                {
                    RNo++;
                    data.RNo = RNo;
                    XElement actdata = new XElement("ProductsData",
                         new XAttribute("MenuItemId", _menuItemId),
                         new XAttribute("TransId", _transId),
                         new XAttribute("RNo", RNo),
                         new XAttribute("PendingId", 0),
                         new XAttribute("ProductId", _headerData.Product.Id),
                         new XAttribute("ContraAccountId", 0),
                         new XAttribute("UnitId", 0),
                         new XAttribute("Qty", 0),
                         new XAttribute("CF", 0),
                         new XAttribute("FreeUnitId", 0),
                         new XAttribute("FreeCF", 0),
                         new XAttribute("FreeQty", data.MT),
                         new XAttribute("MRP", 0),
                         new XAttribute("MRPAmount", 0),
                         new XAttribute("Rate", data.Rate),
                         new XAttribute("Gross", data.Gross),
                         new XAttribute("DiscRate", 0),
                         new XAttribute("Disc", 0),
                         new XAttribute("AddlDiscRate", 0),
                         new XAttribute("AddlDisc", 0),
                         new XAttribute("GrossMinusDisc", 0),
                         new XAttribute("AssVal", data.AssVal),
                         new XAttribute("ServiceTaxRate", data.STRate),
                         new XAttribute("ServiceTax", data.ST),
                         new XAttribute("BEDRate", 0),
                         new XAttribute("BED", 0),
                         new XAttribute("EdCessRate", data.CessRate),
                         new XAttribute("EdCess", data.Cess),
                         new XAttribute("SHEdCessRate", 0),
                         new XAttribute("SHEdCess", 0),
                         new XAttribute("CSTRate", data.CSTRate),
                         new XAttribute("CST", data.CST),
                         new XAttribute("VATRate", data.VATRate),
                         new XAttribute("VAT", data.VAT),
                         new XAttribute("Net", data.Amount),
                         new XAttribute("LocationId", 0),
                         new XAttribute("WarehouseId", 0),
                         new XAttribute("AgentId", 0),
                         new XAttribute("TransporterId", 0),
                         new XAttribute("ExecutiveId", 0),
                         new XAttribute("DepartmentId", 0),
                         new XAttribute("DivisionId", 0),
                         new XAttribute("ProjectId", 0),
                         new XAttribute("ProfitCentreId", 0),
                         new XAttribute("CostCentreId", 0),
                         new XAttribute("BinId", 0),
                         new XAttribute("AreaId", 0),
                         new XAttribute("BeatId", 0),
                         new XAttribute("RouteId", 0),
                         new XAttribute("LineInfo", data.LineInfo),
                         new XAttribute("SizeId", 0),
                         new XAttribute("ColorId", 0),
                         new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Narration1", data.Narration1),
                         new XAttribute("Narration2", string.Empty),
                         new XAttribute("Narration3", data.Particulers),
                         new XAttribute("Narration4", string.Empty),
                         new XAttribute("Narration5", string.Empty),
                         new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                         new XAttribute("CustomsDutyRate", 0),
                         new XAttribute("CustomsDuty", 0),
                         new XAttribute("AddlDutyRate", 0),
                         new XAttribute("AddlDuty", 0),
                         new XAttribute("TypeId", 0),
                         new XAttribute("SubTypeId", 0),
                         new XAttribute("StyleId", 0),
                         new XAttribute("VariantId", 0),
                         new XAttribute("MarginRate", 0),
                         new XAttribute("SDiscRate", 0),
                         new XAttribute("RackId", 0),
                         new XAttribute("StyleNo", string.Empty),
                         new XAttribute("UPLUG", 0)
                        );
                    root.Add(actdata);
                }
            }
            return root;
        }
        
        /// <summary>
        /// Produces at most one stock entry, with row number 1. The header product and location get
        /// QtyMoved in the quantity slot, and nothing is added when QtyMoved is zero. Example:
        /// QtyMoved of 250 yields one entry carrying 250, while 0 yields an empty StockLedger
        /// element.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            var Ledgerroot = new XElement("StockLedger");
            if (_headerData.QtyMoved != 0)
            {
                // For Input
                XElement stockLedger = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, 1,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.Location.Id,
                    _headerData.Product.Id, _headerData.QtyMoved, 0, 0, 0, 0,
                    0, _headerData.StorageBin.Id, 0, string.Empty, 0);
                Ledgerroot.Add(stockLedger);
            }
            
            return Ledgerroot;
        }

        /// <summary>
        /// Adds one payable pending entry against the header FromParty when BillValue is non-zero,
        /// storing its absolute value. Example: BillValue 1180 gives PendingValue 1180 with the
        /// next _pendingId.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForRakeHandling()
        {
            var Pendingroot = new XElement("Pending");
            if (_footerData.BillValue != 0)
            {
                _pendingId++;
                XElement PendingData = new XElement("PendingData",
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PayableId)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.FromParty.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingValue", Math.Abs(_footerData.BillValue)),
                                            new XAttribute("PendingToBranchId", 0)
                                            );
                Pendingroot.Add(PendingData);
            }
            return Pendingroot;
        }

        /// <summary>
        /// Resolves which tax accounts to post to, then writes footer-level ledger entries with row
        /// number 0 against FromParty. Non-zero AssVal, ST, Cess, VAT, CST, ServiceCharge and
        /// AddlServiceCharge each produce one entry. AssVal and the two service charges go to the
        /// income account. Each tax goes to its configured sales account when the resolved rate
        /// says it does not post to the sales account and that account id is non-zero; otherwise it
        /// goes to the income account.
        /// </summary>
        public XElement GetLedgerDataXElementForRakeHandling()
        {
            var Ledgerroot = new XElement("Ledger");
            TalleTor.DataModel.TaxRatesData rateData = new TalleTor.DataModel.TaxRatesData();
            List<ItemTaxesData> taxData = new List<ItemTaxesData>();
            // Tax data is fetched only when a tax class is chosen, and it is looked up by the
            // income account's id. With no class the list stays empty and the default rate object
            // is used.
            if (_headerData.TaxClass.Id > 0)
            {
                taxData = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(_headerData.IncomeAccount.BaseData.Id);
            }

            // Orders the tax records by EffectiveFrom, newest first, and keeps those in force on
            // the voucher date for the chosen class, so taxList[0] is the latest applicable
            // record. Example: records effective from earlier and later dates, with the voucher
            // date between them, leave only the earlier record.
            var taxQuerable = taxData.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= _headerData.Date).Where(vd => vd.TaxClass.Id.Equals(_headerData.TaxClass.Id));
            List<ItemTaxesData> taxList = taxQuerable.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                // Matches the chosen tax record's TaxRates id against the session's rate list.
                // When there is no match, rateData stays the freshly constructed object created
                // above.
                List<TalleTor.DataModel.TaxRatesData> ratesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (ratesList != null && ratesList.Count > 0)
                {
                    rateData = ratesList[0];
                }
            }

            if (_footerData.AssVal != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id, 
                    _headerData.IncomeAccount.BaseData.Id, _footerData.AssVal, 0, string.Empty, 0, _footerData.AssVal, 0);
            }
            if (_footerData.ST != 0)
            {
                long accountId = 0;
                // Uses the dedicated sales tax account when the rate is set to bypass the sales
                // account. The zero check that follows falls back to the income account in two
                // cases: when that flag is off, and when the dedicated account is 0. Example: flag
                // on with ServiceTaxAccountIdForSales 0 still posts ST to the income account.
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.ServiceTaxAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id, 
                    accountId, _footerData.ST, 0, string.Empty, 0, _footerData.ST, 0);
            }
            if (_footerData.Cess != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.EdCessAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id, 
                    accountId, _footerData.Cess, 0, string.Empty, 0, _footerData.Cess, 0);
            }
            if (_footerData.VAT != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.VATAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id, 
                    accountId, _footerData.VAT, 0, string.Empty, 0, _footerData.VAT, 0);
            }
            if (_footerData.CST != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.CSTAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    accountId, _footerData.CST, 0, string.Empty, 0, _footerData.CST, 0);
            }
            // Service charge and additional service charge are not looked up through the tax rate
            // and go straight to the income account.
            if (_footerData.ServiceCharge != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    _headerData.IncomeAccount.BaseData.Id, _footerData.ServiceCharge, 0, string.Empty, 0, _footerData.ServiceCharge, 0);
            }
            if (_footerData.AddlServiceCharge != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    _headerData.IncomeAccount.BaseData.Id, _footerData.AddlServiceCharge, 0, string.Empty, 0, _footerData.AddlServiceCharge, 0);
            }

            return Ledgerroot;
        }


        /// <summary>
        /// Same shape as the rake handling pending entry, but it is driven by the footer Amount
        /// rather than BillValue. A non-zero Amount yields one payable entry against FromParty
        /// holding its absolute value and the next _pendingId.
        /// </summary>
        public XElement GetPendingBalanceDataXElementForLoadingAndUnloadnig()
        {
            var Pendingroot = new XElement("Pending");
            if (_footerData.Amount != 0)
            {
                _pendingId++;
                XElement PendingData = new XElement("PendingData",
                                            new XAttribute("PendingId", _pendingId),
                                            new XAttribute("MenuItemId", _menuItemId),
                                            new XAttribute("TransId", _transId),
                                            new XAttribute("RNo", 1),
                                            new XAttribute("PendingTypeId", Convert.ToInt32(PendingType.PayableId)),
                                            new XAttribute("PendingBranchId", _headerData.Branch.Id),
                                            new XAttribute("PendingBaseId", _headerData.FromParty.Id),
                                            new XAttribute("PendingItemId", 0),
                                            new XAttribute("PendingValue", Math.Abs(_footerData.Amount)),
                                            new XAttribute("PendingToBranchId", 0)
                                            );
                Pendingroot.Add(PendingData);
            }
            return Pendingroot;
        }

        /// <summary>
        /// Uses the same tax-account resolution as GetLedgerDataXElementForRakeHandling: the latest
        /// record for the class in force on the voucher date, then the matching session rate. It
        /// posts AssVal, ST, Cess, VAT and CST from the footer against FromParty. Unlike the rake
        /// handling version it writes no service charge entries.
        /// </summary>
        public XElement GetLedgerDataXElementForLoadingAndUnLoading()
        {
            var Ledgerroot = new XElement("Ledger");
            TalleTor.DataModel.TaxRatesData rateData = new TalleTor.DataModel.TaxRatesData();
            List<ItemTaxesData> taxData = new List<ItemTaxesData>();
            if (_headerData.TaxClass.Id > 0)
            {
                taxData = new MasterPropertiesHelper().GetMstTaxesDataByGivenId(_headerData.IncomeAccount.BaseData.Id);
            }

            var taxQuerable = taxData.OrderByDescending(vd => vd.EffectiveFrom).Where(vd => vd.EffectiveFrom <= _headerData.Date).Where(vd => vd.TaxClass.Id.Equals(_headerData.TaxClass.Id));
            List<ItemTaxesData> taxList = taxQuerable.ToList();
            if (taxList != null && taxList.Count > 0 && LoginUserSession._taxRatesDataList.Count > 0)
            {
                List<TalleTor.DataModel.TaxRatesData> ratesList = LoginUserSession._taxRatesDataList.Where(x => x.BaseData.Id.Equals(taxList[0].TaxRates.Id)).ToList();
                if (ratesList != null && ratesList.Count > 0)
                {
                    rateData = ratesList[0];
                }
            }

            if (_footerData.AssVal != 0)
            {
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                                    _headerData.IncomeAccount.BaseData.Id, _footerData.AssVal, 0, string.Empty, 0, _footerData.AssVal, 0);
            }
            if (_footerData.ST != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.ServiceTaxAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    accountId, _footerData.ST, 0, string.Empty, 0, _footerData.ST, 0);
            }
            if (_footerData.Cess != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.EdCessAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    accountId, _footerData.Cess, 0, string.Empty, 0, _footerData.Cess, 0);
            }
            if (_footerData.VAT != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.VATAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    accountId, _footerData.VAT, 0, string.Empty, 0, _footerData.VAT, 0);
            }
            if (_footerData.CST != 0)
            {
                long accountId = 0;
                if (rateData.DoesNotPostToSalesAccount)
                {
                    accountId = rateData.CSTAccountIdForSales;
                }
                if (accountId == 0)
                {
                    accountId = _headerData.IncomeAccount.BaseData.Id;
                }
                new VoucherDataHelper().AddLedgerDataXElement(Ledgerroot, _menuItemId, _transId, 0,
                    _headerData.DateAsyyyyMMdd, _headerData.Branch.Id, _headerData.FromParty.Id,
                    accountId, _footerData.CST, 0, string.Empty, 0, _footerData.CST, 0);
            }

            return Ledgerroot;
        }
        #endregion

        /// <summary>
        /// Resets the header and footer for a new voucher without touching the body rows or the
        /// master lists. The date and reference bill date are set to now and the text fields to
        /// empty. Rates and units go back to their configured defaults rather than to zero.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks= string.Empty;
            _headerData.Date = DateTime.Now;
            _headerData.RefBillDate = DateTime.Now;
            _headerData.ManualVoucher = 0;
            _headerData.VoucherSeries = string.Empty;
            _headerData.VoucherNo = 0;
            _headerData.Vehicle = string.Empty;
            _headerData.Driver = string.Empty;
            _headerData.Broker = string.Empty;
            _headerData.Waybill = string.Empty;
            // For the transport contract menu only, the destination party, transporter and agent
            // are replaced with new empty masters. The contract totals are also cleared here; on
            // other menus they are left as they were.
            if (_menuItemId == Convert.ToInt32(MenuItemId.TransportContract))
            {
                _headerData.ToParty = new CommonMstData(); _headerData.ToParty.Name = string.Empty;
                _headerData.ToPartyAddress3 = string.Empty;
                _headerData.Transporter = new CommonMstData(); _headerData.Transporter.Name = string.Empty;
                _headerData.TransporterAddress3 = string.Empty;
                _headerData.Agent = new CommonMstData(); _headerData.Agent.Name = string.Empty;

                _footerData.TotalAmount = 0;
                _footerData.AdvancePaid = 0;  
            }
            _footerData.Amount = 0;
            // SCPerc and AddlSCRate are restored from their configured values, while the computed
            // charges and bill value go to 0.
            _footerData.SCPerc = _footerData.SCPercForConfiguration;
            _footerData.ServiceCharge = 0;
            _footerData.AddlSCRate = _footerData.AddlSCRateForConfiguration;
            _footerData.AddlServiceCharge = 0;
            _footerData.BillValue = 0;
            _headerData.TotalRH = 0;
            _headerData.QtyMoved = 0;
            _headerData.QtyReceived = 0;

            // Currency and Unit are restored only when a configured master with an Id above 0
            // exists; otherwise the current selection is kept. UOM is copied from its configured
            // value unconditionally.
            if (_headerData.CurrencyForConfiguration != null && _headerData.CurrencyForConfiguration.Id > 0) _headerData.Currency = _headerData.CurrencyForConfiguration;
            _headerData.UOM = _headerData.UOMForConfiguration;
            if (_headerData.UnitForConfiguration != null && _headerData.UnitForConfiguration.Id > 0)
                _headerData.Unit = _headerData.UnitForConfiguration;
            _footerData.CashBill = 0;
            _footerData.CreditBill = 0;
        }

        /// <summary>
        /// Removes all rows and then adds one blank row. This restores the single trailing entry
        /// row that the gate pass validation and export expect.
        /// </summary>
        public void ClearBody()
        {
            _bodyDataSource.Clear();
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Appends a new blank row built against this view model. Despite the method's name, no
        /// header values are copied into the row here.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            GatePassBodyData gatePassBodyData = new GatePassBodyData(this);
            _bodyDataSource.Add(gatePassBodyData);
        }

        /// <summary>
        /// Passes its arguments unchanged to FillingValuesForServer.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);
        }

        /// <summary>
        /// Walks each transaction element of the loaded document and dispatches its children by
        /// name. Header is applied only when requiredClear is true. Products replaces the rows and
        /// then recomputes the footer. Summary overwrites the footer fields it carries. A new empty
        /// Data element is made for each transaction and passed to BodyFillingValues, along with a
        /// pending type of 0 and fillQty true.
        /// </summary>
        public void FillingValuesForServer(XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            foreach (XElement trnasXele in editedDataXEle.Elements())
            {
                XElement invoiceMemoXEle = new XElement("Data");
                foreach (XElement ele in trnasXele.Elements())
                {
                    if (ele.Name.ToString() == "Header")
                    {
                        if (requiredClear)
                            HeaderFillingValues(ele, editMode); 
                    }
                    else if (ele.Name.ToString() == "Products")
                    {
                        // UpdateFooterData runs right after the rows are loaded, so the summed
                        // totals reflect the saved rows. For rake handling, a Summary that appears
                        // after Products then overwrites Amount with the saved Gross. If Summary
                        // came first, its Amount would be replaced by this recalculation.
                        BodyFillingValues(ele, invoiceMemoXEle, requiredClear,0, true);
                        UpdateFooterData();
                    }
                    else if (ele.Name.ToString() == "Summary")
                    {
                        SummaryFillingValues(ele);
                    }
                }
            }
        }

        /// <summary>
        /// Applies each HeaderData element's attributes to the header. Attributes that are absent
        /// leave the current value in place. Most master ids are looked up through the helper and
        /// then checked against the matching master list. The reused attribute names match
        /// GetHeaderDataXElement, for example BEDAccountId to Year and BRSStatus to Month.
        /// </summary>
        public void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            foreach (var data in headerXEle.Elements())
            {
                // In edit mode the saved TransId and Date are kept, so saving updates the same
                // transaction. Otherwise the voucher is treated as new, with TransId 0 and today's
                // date, even though the other fields are copied from the saved one.
                if (editMode)
                {
                    if (data.Attribute("TransId") != null)
                        _transId = Convert.ToInt64(data.Attribute("TransId").Value);

                    if (data.Attribute("Date") != null)
                        _headerData.Date = Convert.ToDateTime(data.Attribute("Date").Value);
                }
                else
                {
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }
                if (data.Attribute("BranchId") != null)
                {
                    CommonMstData tempBranch = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("BranchId").Value);
                    _headerData.Branch = lh.ValidateWithGivenIdAndList(tempBranch, BranchList);
                }
                if (data.Attribute("LocationId") != null)
                    _headerData.Location = lh.GetCommonMstData(data.Attribute("LocationId").Value);
                if (data.Attribute("BinId") != null)
                    _headerData.StorageBin = lh.GetCommonMstData(data.Attribute("BinId").Value);
                if (data.Attribute("AccountId") != null)
                {
                    CommonMstData tempFromParty = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("AccountId").Value);
                    _headerData.FromParty = lh.ValidateWithGivenIdAndList(tempFromParty, FromPartyList);
                }
                if (data.Attribute("WarehouseId") != null)
                {
                    CommonMstData tempToParty = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("WarehouseId").Value);
                    _headerData.ToParty = lh.ValidateWithGivenIdAndList(tempToParty, ToPartyList);
                }
                if (data.Attribute("TransporterId") != null)
                {
                    CommonMstData tempTtransporter = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("TransporterId").Value);
                    _headerData.Transporter = lh.ValidateWithGivenIdAndList(tempTtransporter, TransporterList);
                }
                if (data.Attribute("AgentId") != null)
                {
                    _headerData.Agent = lh.GetCommonMstData(data.Attribute("AgentId").Value);
                }
                if (data.Attribute("RefBillNo") != null)
                    _headerData.RefBillNo = data.Attribute("RefBillNo").Value;
                if (data.Attribute("RefBillDate") != null)
                    _headerData.RefBillDate = Convert.ToDateTime(data.Attribute("RefBillDate").Value);
                if (data.Attribute("Vehicle") != null)
                    _headerData.Vehicle = data.Attribute("Vehicle").Value;
                if (data.Attribute("Driver") != null)
                    _headerData.Driver = data.Attribute("Driver").Value;
                if (data.Attribute("Remarks") != null)
                    _headerData.Remarks = data.Attribute("Remarks").Value;
                if (data.Attribute("Broker") != null)
                    _headerData.Broker = data.Attribute("Broker").Value;
                if (data.Attribute("Waybill") != null)
                    _headerData.Waybill = data.Attribute("Waybill").Value;
                if (data.Attribute("DepartmentId") != null)
                {
                    CommonMstData tempExpenseAccount = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("DepartmentId").Value);
                    _headerData.ExpensesAccount = lh.ValidateWithGivenIdAndList(tempExpenseAccount, ExpensesAccountList);
                }
                if (data.Attribute("DivisionId") != null)
                    _headerData.CashAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(data.Attribute("DivisionId").Value), CashAccountList);
                // ContraAccountId and CurrencyId are applied only when above 0. A saved 0 does not
                // clear a contra account or currency that is already chosen. Convert.ToInt64
                // throws if the value is not numeric.
                if (data.Attribute("ContraAccountId") != null && Convert.ToInt64(data.Attribute("ContraAccountId").Value) > 0)
                {
                    CommonMstData tempContraAccount = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("ContraAccountId").Value);
                    _headerData.ContraAccount = lh.ValidateWithGivenIdAndList(tempContraAccount, ContraAccountList);
                }
                // Month is taken as the raw stored text, which GetMonthId can turn into a number.
                // Year is parsed as an int from BEDAccountId.
                if (data.Attribute("BRSStatus") != null)
                    _headerData.Month = data.Attribute("BRSStatus").Value;
                if (data.Attribute("BEDAccountId") != null)
                    _headerData.Year = Convert.ToInt32(data.Attribute("BEDAccountId").Value);
                if (data.Attribute("ProjectId") != null)
                {
                    CommonMstData tempCompanyAccount = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("ProjectId").Value);
                    _headerData.CompanyAccount = lh.ValidateWithGivenIdAndList(tempCompanyAccount, CompanyAccountList);
                }
                if (data.Attribute("AreaId") != null)
                {
                    CommonMstData tempSupplierAccount = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("AreaId").Value);
                    _headerData.Supplier = lh.ValidateWithGivenIdAndList(tempSupplierAccount, SupplierAccountList);
                }
                if (data.Attribute("BeatId") != null)
                {
                    CommonMstData tempProduct = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("BeatId").Value);
                    _headerData.Product = lh.ValidateWithGivenIdAndList(tempProduct, ProductList);
                }
                if (data.Attribute("CurrencyId") != null && Convert.ToInt64(data.Attribute("CurrencyId").Value) > 0)
                    _headerData.Currency = lh.GetCommonMstData(data.Attribute("CurrencyId").Value);

                // For the loading and rake handling menus, FromParty is set a second time from
                // AccountId, this time checked against SupplierAccountList. This assignment
                // replaces the one made from FromPartyList above.
                if (_menuItemId == Convert.ToInt32(MenuItemId.LoadingAndUnLoding) || _menuItemId == Convert.ToInt32(MenuItemId.RakeHandling))
                {
                    if (data.Attribute("AccountId") != null)
                    {
                        CommonMstData tempFromParty = lh.GetMasterDataFromDataBaseUsingMstId(data.Attribute("AccountId").Value);
                        _headerData.FromParty = lh.ValidateWithGivenIdAndList(tempFromParty, SupplierAccountList);
                    }
                }
                if (data.Attribute("ProfitCentreId") != null)
                    _headerData.IncomeAccount = lh.GetPartyMstDataByGivenList(Convert.ToInt64(data.Attribute("ProfitCentreId").Value), IncomeAccountList);

                if (data.Attribute("TaxClassId") != null && Convert.ToInt64(data.Attribute("TaxClassId").Value) > 0)
                {
                    _headerData.TaxClass = lh.GetCommonMstData(data.Attribute("TaxClassId").Value);
                }
                // Any value above 0 sets Inclusive to true, and 0 or below sets it to false. This
                // mirrors the writer, which stores the flag as 1 or 0.
                if (data.Attribute("OrderVNoId") != null)
                {
                    if (Convert.ToInt64(data.Attribute("OrderVNoId").Value) > 0)
                    {
                        _headerData.Inclusive = true;
                    }
                    else
                    {
                        _headerData.Inclusive = false;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the grid rows from ProductsData elements, one new row per element in document
        /// order. Other element names are skipped, though they still advance the RNo counter.
        /// Values present in every menu are read first, then the menu-specific ones, then the tax
        /// rates, AssVal and Gross. No blank row is appended after the loaded rows here.
        /// </summary>
        public void BodyFillingValues(XElement productsXEle, XElement acceptedRejectedXele, bool ClearingRequired, PendingType pendingType, bool fillQty)
        {
            if (ClearingRequired)
            {
                _bodyDataSource.Clear();
            }
            else
            {
                // When clearing is not requested, only the current last row, the blank entry row,
                // is removed and the loaded rows are appended after the existing ones. This path
                // needs at least one row, since RemoveAt(-1) on an empty collection throws.
                _bodyDataSource.RemoveAt(_bodyDataSource.Count - 1);
            }

            int RNo = 0;
            foreach (XElement ele in productsXEle.Elements())
            {
                RNo++;
                if (ele.Name.ToString() == "ProductsData")
                {
                    GatePassBodyData bd = new GatePassBodyData(this);

                    if (ele.Attribute("ProductId") != null)
                        bd.Product = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProductId").Value);
                    if (ele.Attribute("ProjectId") != null)
                        bd.ProductBrand = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProjectId").Value);
                    if (ele.Attribute("UnitId") != null)
                        bd.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);
                    if (ele.Attribute("CF") != null)
                        bd.CF = Convert.ToDecimal(ele.Attribute("CF").Value);
                    if (ele.Attribute("Qty") != null)
                        bd.Bags = Convert.ToDecimal(ele.Attribute("Qty").Value);
                    if (ele.Attribute("FreeQty") != null)
                        bd.MT = Convert.ToDecimal(ele.Attribute("FreeQty").Value);
                    if (ele.Attribute("LineInfo") != null)
                        bd.LineInfo = ele.Attribute("LineInfo").Value;
                    if (ele.Attribute("Narration1") != null)
                        bd.Narration1 = ele.Attribute("Narration1").Value;
                    if (ele.Attribute("PendingId") != null)
                        bd.PendingId = Convert.ToInt64(ele.Attribute("PendingId").Value);
                    if (ele.Attribute("WarehouseId") != null)
                        bd.AgainestTransId = Convert.ToInt64(ele.Attribute("WarehouseId").Value);

                    // Only the transport menu reads the per-row party, agent, transporter, KM,
                    // rate, vehicle and pending voucher fields. These mirror the attribute reuse
                    // in GetProductsDataXElementRowWiseForTransport, for example MRPAmount back to
                    // KM and Narration5 to PendingVNo.
                    if (_menuItemId == Convert.ToInt32(MenuItemId.Transport))
                    {
                        if (ele.Attribute("AgentId") != null)
                        {
                            bd.Agent = lh.GetCommonMstData(ele.Attribute("AgentId").Value);
                        }
                        if (ele.Attribute("ProfitCentreId") != null)
                        {
                            CommonMstData tempPartyData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("ProfitCentreId").Value);
                            bd.FromParty = lh.ValidateWithGivenIdAndList(tempPartyData, FromPartyList);
                        }
                        if (ele.Attribute("CostCentreId") != null)
                        {
                            CommonMstData tempPartyData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("CostCentreId").Value);
                            bd.ToParty = lh.ValidateWithGivenIdAndList(tempPartyData, ToPartyList);
                        }
                        if (ele.Attribute("TransporterId") != null)
                        {
                            CommonMstData tempPartyData = lh.GetMasterDataFromDataBaseUsingMstId(ele.Attribute("TransporterId").Value);
                            bd.Transporter = lh.ValidateWithGivenIdAndList(tempPartyData, TransporterList);
                        }
                        if (ele.Attribute("Date1") != null)
                            bd.PendingVNoDate = Convert.ToDateTime(ele.Attribute("Date1").Value);
                        if (ele.Attribute("Narration4") != null)
                            bd.Vehicle = ele.Attribute("Narration4").Value;
                        if (ele.Attribute("MRPAmount") != null)
                            bd.KM = Convert.ToDecimal(ele.Attribute("MRPAmount").Value);
                        if (ele.Attribute("Rate") != null)
                            bd.Rate = Convert.ToDecimal(ele.Attribute("Rate").Value);
                        if (ele.Attribute("Narration5") != null)
                            bd.PendingVNo = ele.Attribute("Narration5").Value;
                        if (ele.Attribute("Narration2") != null)
                            bd.From = ele.Attribute("Narration2").Value;
                        if (ele.Attribute("Narration3") != null)
                            bd.To = ele.Attribute("Narration3").Value;
                    }

                    // For the loading and rake handling menus, Narration3 supplies Particulers and
                    // Net supplies the row Amount, which BodyValidationLoadingAndUnLoading and the
                    // footer totals depend on.
                    if (_menuItemId == Convert.ToInt32(MenuItemId.LoadingAndUnLoding) || _menuItemId == Convert.ToInt32(MenuItemId.RakeHandling))
                    {
                        if (ele.Attribute("Narration3") != null)
                            bd.Particulers = ele.Attribute("Narration3").Value;
                        if (ele.Attribute("Rate") != null)
                            bd.Rate = Convert.ToDecimal(ele.Attribute("Rate").Value);

                        if (ele.Attribute("Net") != null)
                            bd.Amount = Convert.ToDecimal(ele.Attribute("Net").Value);
                        
                    }

                    if (ele.Attribute("ServiceTaxRate") != null)
                    {
                        bd.STRate = Convert.ToDecimal(ele.Attribute("ServiceTaxRate").Value);
                    }
                    if (ele.Attribute("EdCessRate") != null)
                    {
                        bd.CessRate = Convert.ToDecimal(ele.Attribute("EdCessRate").Value);
                    }
                    if (ele.Attribute("VATRate") != null)
                    {
                        bd.VATRate = Convert.ToDecimal(ele.Attribute("VATRate").Value);
                    }
                    if (ele.Attribute("CSTRate") != null)
                    {
                        bd.CSTRate = Convert.ToDecimal(ele.Attribute("CSTRate").Value);
                    }
                    if (ele.Attribute("AssVal") != null)
                    {
                        bd.AssVal = Convert.ToDecimal(ele.Attribute("AssVal").Value);
                    }
                    if (ele.Attribute("Gross") != null)
                    {
                        bd.Gross = Convert.ToDecimal(ele.Attribute("Gross").Value); 
                    }

                    _bodyDataSource.Add(bd);
                }
            }

        }

        /// <summary>
        /// Reads the SummaryData child. BillValue and Adjusted become TotalAmount and AdvancePaid
        /// for every menu. The rake handling fields stored in reused columns are mapped back only
        /// when the menu is RakeHandling, matching GetSummaryDataXElementForRakeHandling.
        /// </summary>
        private void SummaryFillingValues(XElement headerXEle)
        {
            foreach (var data in headerXEle.Elements())
            {
                if (data.Name.ToString() == "SummaryData")
                {
                    if (data.Attribute("BillValue") != null)
                        _footerData.TotalAmount = Convert.ToDecimal(data.Attribute("BillValue").Value);
                    if (data.Attribute("Adjusted") != null)
                        _footerData.AdvancePaid = Convert.ToDecimal(data.Attribute("Adjusted").Value);
                    if (_menuItemId == Convert.ToInt32(MenuItemId.RakeHandling))
                    {
                        if (data.Attribute("TDS") != null)
                            _headerData.TotalRH = Convert.ToDecimal(data.Attribute("TDS").Value);
                        if (data.Attribute("OtherCosts") != null)
                            _headerData.QtyMoved = Convert.ToDecimal(data.Attribute("OtherCosts").Value);
                        if (data.Attribute("Gross") != null)
                            _footerData.Amount = Convert.ToDecimal(data.Attribute("Gross").Value);
                        if (data.Attribute("ServiceTax") != null)
                            _footerData.SCPerc = Convert.ToDecimal(data.Attribute("ServiceTax").Value);
                        if (data.Attribute("BED") != null)
                            _footerData.ServiceCharge = Convert.ToDecimal(data.Attribute("BED").Value);
                        if (data.Attribute("EdCess") != null)
                            _footerData.AddlSCRate = Convert.ToDecimal(data.Attribute("EdCess").Value);
                        if (data.Attribute("SHEdCess") != null)
                            _footerData.AddlServiceCharge = Convert.ToDecimal(data.Attribute("SHEdCess").Value);
                        if (data.Attribute("Net") != null)
                            _footerData.BillValue = Convert.ToDecimal(data.Attribute("Net").Value);
                    }
                }
            }
        }


        /// <summary>
        /// Maps an English month name to 1 through 12 using an exact, case-sensitive match. Any
        /// other input, including a null or lower-case name, falls to the default and returns 1.
        /// Example: "March" gives 3, "march" gives 1.
        /// </summary>
        public int GetMonthId(string month)
        {
            switch (month)
            {
                case "January": return 1;
                case "February": return 2;
                case "March": return 3;
                case "April": return 4;
                case "May": return 5;
                case "June": return 6;
                case "July": return 7;
                case "August": return 8;
                case "September": return 9;
                case "October": return 10;
                case "November": return 11;
                case "December": return 12;
                default: return 1;
            }
        }
    }
}
