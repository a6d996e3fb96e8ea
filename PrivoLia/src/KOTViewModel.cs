/*
 * Holds the working state of one KOT screen and the server calls behind it. The constructor builds
 * every header, body and bill-collection object, passing this view model to each, and fills the
 * master lists through ListHelper unless the screen is room check-in. GetCurrenciesData chains the
 * two private helpers: it reads the collection currencies from the general settings response, then
 * fetches an exchange rate per currency. CollectionValidation and CheckPendingsExecuted gate a
 * save, one locally and one through a database call. GetHeaderDataXElementForTableTransfer turns
 * the current header selections into the XML header sent for a table transfer.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml.Linq;
using System.Data;
using TalleTor.Constants;
using TalleTor.Helpers;
using TalleTor.LandevelEnums;
using TalleTor.DataModel;
using TalleTor;
using BrivaVio;

namespace PrivoLia
{
    public partial class  KOTViewModel
    {
        /// <summary>
        /// Header state built in the constructor with a back reference to this view model; most XML
        /// and validation below read their selections from it.
        /// </summary>
        public KOTHeaderData _headerData;
        public KotHeaderDataForView _headerDataForView; 
        public KOTBodyData _bodyData;
        public KOTProductSearchData _productSearchData;
        /// <summary>
        /// Body rows of the current ticket; CheckPendingsExecuted and SetMergeToRemarks both walk
        /// this collection in order.
        /// </summary>
        public ObservableCollection<KOTBodyData> _bodyDataSource;
        public ObservableCollection<KotBodyDataForView> _bodyDataSourceForView;

        public KOTBillCollectionData _summaryData;
        public KotBillCollectionDataForView _summaryDataForView;
        public ObservableCollection<KOTBillCollectionData> _summaryDataSource;
        public ObservableCollection<KotBillCollectionDataForView> _summaryDataSourceForView;

        /// <summary>
        /// The constructor adds this same instance as the only element of
        /// _KOTBillCollectionSummaryDataSource, so edits through the collection and through this
        /// field hit one object.
        /// </summary>
        public KOTBillCollectionSummaryData _KOTBillCollectionSummaryData;
        public ObservableCollection<KOTBillCollectionSummaryData> _KOTBillCollectionSummaryDataSource;

        public ObservableCollection<KOTBodyData> _kotSummaryBodyDataSource;
        public ObservableCollection<KotBodyDataForView> _kotSummaryBodyDataSourceForView;

        /// <summary>
        /// Seeded in the constructor with one blank KOTBodyData, so it is never empty after
        /// construction.
        /// </summary>
        public ObservableCollection<KOTBodyData> _kotSummaryFooterDataSource;

        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        public ObservableCollection<KOTBodyData> _kotSplitBodyDataSource;

        public RoomServicesHeaderData _serviceHeaderData;

        public List<CommonMstData> BranchList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> StorageBinList;
        public List<CommonMstData> TaxTypeList;
        public List<CommonMstData> PriceListList;
        public List<CommonMstData> UnitList;
        public List<ItemMstData> ProductList;
        public List<PartyMstData> SectionList;
        public List<PartyMstData> TableNoList;
        /// <summary>
        /// AllTableNoList and SectionList are reset to empty lists on every ListLoadingProcess call
        /// rather than loaded.
        /// </summary>
        public List<PartyMstData> AllTableNoList;
        public List<CommonMstData> WaiterList;
        public List<CommonMstData> CaptainList;
        public List<CommonMstData> DivisionList;
        public List<CommonMstData> ReasonList;
        public List<CommonMstData> CashAccountList;
        public List<CommonMstData> LoyalityAccountList;
        public List<CommonMstData> CardAccountList;
        /// <summary>
        /// After ListLoadingProcess, RoundoffAccountList, STAccountList, SHEdCessAccountList and
        /// EdCessAccountList point at this same list instance, so changing one changes all five.
        /// </summary>
        public List<CommonMstData> VATAccountList; //VAT
        public List<CommonMstData> STAccountList;
        public List<CommonMstData> RoundoffAccountList;
        public List<CommonMstData> SalesAccountList;
        public List<CommonMstData> PartyList;
        public List<CommonMstData> TaxClassList;
        public List<CommonMstData> RoomsList;
        public List<CommonMstData> KotBillRoomsList;
        public List<CommonMstData> IncomeAccountList;
        public List<CommonMstData> SHEdCessAccountList;
        public List<CommonMstData> EdCessAccountList;
        public List<CommonMstData> CostCentresList;
        public LoyalityPointsData _loyalityPointsDefData;
        public CommonMstData _configurationParty;
        public List<CommonMstData> SplitList;
        public List<PartyMstData> TableTransferNoList;

        /// <summary>
        /// These ids default to zero; _menuItemId and _transId are written into the table-transfer
        /// header XML.
        /// </summary>
        public int _menuItemId = 0;
        public long _transId = 0;
        public long _pendingId = 0;
        public long _roomCheckInTransId = 0;
        public bool _editMode = false;
        public bool isPartyEnabled = false;

        ListHelper lh;

        public List<CurrenciesData> _currenciesDataSource;

        public List<KOTTenderWindowData> _cardDataSource;
        public List<KOTTenderWindowData> _cashDataSource;
        public List<KOTTenderWindowData> _chequeDataSource;

        public List<MstType> roundoffTypeList = new List<MstType>();

        /// <summary>
        /// Creates all state objects first, because ListLoadingProcess and later methods
        /// dereference them; the menu id decides whether master lists are loaded.
        /// </summary>
        public KOTViewModel(int menuItemId)
        {
            
            _menuItemId = menuItemId;
            _headerData = new KOTHeaderData(this);
            _headerDataForView = new KotHeaderDataForView(this); 
            _loyalityPointsDefData = new LoyalityPointsData();      
            _bodyData = new KOTBodyData(this);
            _productSearchData = new KOTProductSearchData(this);
            _bodyDataSource = new ObservableCollection<KOTBodyData>();
            _bodyDataSourceForView = new ObservableCollection<KotBodyDataForView>();
            _summaryData = new KOTBillCollectionData(this);
            _summaryDataForView = new KotBillCollectionDataForView(this); 
            _summaryDataSourceForView = new ObservableCollection<KotBillCollectionDataForView>();
            // Builds a separate RoomServicesViewModel for the room-services menu with zero, an
            // empty string and the logged-in user id, only to back _serviceHeaderData.
            _serviceHeaderData = new RoomServicesHeaderData(new RoomServicesViewModel(Convert.ToInt32(MenuItemId.ROOM_SERVICES), 0, string.Empty, LoginUserSession._userId));
            _summaryDataSource = new ObservableCollection<KOTBillCollectionData>();
            _kotSummaryBodyDataSource = new ObservableCollection<KOTBodyData>();   
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();  
            _kotSummaryFooterDataSource = new ObservableCollection<KOTBodyData>();
            // The single footer row is created here and later code can rely on it being present.
            _kotSummaryFooterDataSource.Add(new KOTBodyData(this));
            _KOTBillCollectionSummaryDataSource = new ObservableCollection<KOTBillCollectionSummaryData>();
            _kotSummaryBodyDataSourceForView = new ObservableCollection<KotBodyDataForView>();
            _KOTBillCollectionSummaryData = new KOTBillCollectionSummaryData(this);
            // Shares the summary object with its collection; see the field comment.
            _KOTBillCollectionSummaryDataSource.Add(_KOTBillCollectionSummaryData);
            _kotSplitBodyDataSource = new ObservableCollection<KOTBodyData>();
            _cardDataSource = new List<KOTTenderWindowData>();
            _cashDataSource = new List<KOTTenderWindowData>();
            _chequeDataSource = new List<KOTTenderWindowData>();

            lh = new ListHelper();

            // Set here, before the menu check, so this list is non-null even on room check-in
            // where ListLoadingProcess is skipped and the other lists stay null.
            LoyalityAccountList = new List<CommonMstData>();
            _configurationParty = new CommonMstData();

            // Quantity starts at 1 so a newly picked product counts as one unit.
            _bodyData.Qty = 1;
            _productSearchData.Qty = 1;

            // On room check-in none of the master lists below are loaded; a caller must run the
            // public ListLoadingProcess before using them.
            if (_menuItemId != Convert.ToInt64(MenuItemId.ROOM_CHECK_IN))
                ListLoadingProcess();

            // Added after list loading, so _summaryDataSource holds exactly this one summary
            // object.
            _summaryDataSource.Add(_summaryData);

            // Starts empty; GetCurrenciesData builds and returns a new list and does not fill this
            // one.
            _currenciesDataSource = new List<CurrenciesData>();
        }
        /// <summary>
        /// Replaces every lookup list with a new instance from ListHelper, so calling it again
        /// discards any items added to the previous lists.
        /// </summary>
        public void ListLoadingProcess()
        {            
            AllTableNoList = new List<PartyMstData>();
            SectionList = new List<PartyMstData>();
            // TableNoList and TableTransferNoList come from two separate calls of the same query,
            // so they are different list objects.
            TableNoList = lh.GetTop50PartyMstDataList(MstTypeId.BANQUET_BOOKING);

            LocationList = lh.GetCommonMstDataList(MstTypeId.LOCATION);             
            DivisionList = lh.GetCommonMstDataList(MstTypeId.DIVISION);            
            StorageBinList = lh.GetCommonMstDataList(MstTypeId.STORAGE_BIN);            
            WaiterList = lh.GetCommonMstDataList(MstTypeId.WAITER);
            CaptainList = lh.GetCommonMstDataList(MstTypeId.CAPTAIN);
            PriceListList = lh.GetCommonMstDataList(MstTypeId.PRICE_LIST);
            UnitList = lh.GetCommonMstDataList(MstTypeId.UNIT);
            ReasonList = lh.GetCommonMstDataList(MstTypeId.REASON);
            // Products are not preloaded; the list starts empty.
            ProductList = new List<ItemMstData>();

            CashAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.CASH_AND_CASH_EQUIVALENTS, MasterType.METADATA);
            CardAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.BANK, MasterType.METADATA);
            SalesAccountList = lh.GetTop50MastersFromDataBase(MstTypeId.SALE_OF_PRODUCTS, MasterType.METADATA);
            LoyalityAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().AccountsGroup, MasterType.METADATA);
            TaxClassList = lh.GetCommonMstDataList(MstTypeId.TAX_CLASS);
            RoomsList = new List<CommonMstData>();
            KotBillRoomsList = new List<CommonMstData>();
            PartyList = new List<CommonMstData>();
            IncomeAccountList = new List<CommonMstData>();
            List<int> CustomerGroups = new MstTypeGroup().CustomerAccountsGroup;

            // PartyList is created empty above and filled here from the customer account groups.
            PartyList.AddRange(lh.GetTop50MastersFromDataBase(CustomerGroups, MasterType.METADATA));
            List<int> NonPartiesGroups = new MstTypeGroup().NonPartiesAccountsGroup;

            VATAccountList = lh.GetTop50MastersFromDataBase(NonPartiesGroups, MasterType.METADATA); 
            // Aliases, not copies: all four fields reference the VAT list fetched from the
            // non-party account groups.
            RoundoffAccountList = VATAccountList; 
            STAccountList = VATAccountList; 
            SHEdCessAccountList = VATAccountList; 
            EdCessAccountList = VATAccountList;
            IncomeAccountList = lh.GetTop50MastersFromDataBase(new MstTypeGroup().IncomesAccountsGroup, MasterType.METADATA);
            TableTransferNoList = lh.GetTop50PartyMstDataList(MstTypeId.BANQUET_BOOKING);
            CostCentresList = lh.GetCommonMstDataList(MstTypeId.COST_CENTRE);
        }

        /// <summary>
        /// For each currency element from general settings, looks up the currency master, takes the
        /// header's exchange rate type and date, fetches a rate, and sets CurrencyValue to the bill
        /// value in that currency rounded up. Example: BillValue 250 at rate 80 gives 3.125, stored
        /// as 4. Returns an empty list when settings hold no currencies.
        /// </summary>
        public List<CurrenciesData> GetCurrenciesData()
        {
            List<CurrenciesData> currenciesList = new List<CurrenciesData>();
            List<XElement> elemntsList = GetCurrenciesDataFromGeneralSettings();
            if (elemntsList != null && elemntsList.Count > 0)
            {
                foreach (XElement elem in elemntsList)
                {
                    CurrenciesData currencyData = new CurrenciesData();

                    // The currency master is looked up only when the element carries a CurrencyId
                    // attribute.
                    if (elem.Attribute("CurrencyId") != null)
                        currencyData.Currency = lh.GetCommonMstData(Convert.ToInt64(elem.Attribute("CurrencyId").Value));

                    currencyData.ExchangeRateType = _headerData.ExchangeRateType;
                    // One server round-trip per currency, using the header date.
                    currencyData.ExchangeRate = GetExchangeRate(currencyData.Currency.Id, currencyData.ExchangeRateType.Id, _headerData.Date);

                    // A rate of 0 comes back when the server response has no rows; the division is
                    // skipped and CurrencyValue keeps its default.
                    if(currencyData.ExchangeRate>0)
                    {
                        // Math.Ceiling rounds up to the next whole unit so the converted amount
                        // never falls short of the bill.
                        currencyData.CurrencyValue = Math.Ceiling(_KOTBillCollectionSummaryData.BillValue / currencyData.ExchangeRate);
                    }

                    currenciesList.Add(currencyData);
                }
            }
            return currenciesList;
        }

        /// <summary>
        /// Walks the settings response three levels down from the root to elements named General,
        /// then returns the children of GeneralCollectionCurrency. Returns an empty list when the
        /// response is null or empty.
        /// </summary>
        private List<XElement> GetCurrenciesDataFromGeneralSettings()
        {
            List<XElement> ElementList = new List<XElement>();

            XElement xElem = new XElement("RoundoffAccount");

            string xResult = new HostManager().GetResult(SPName.CLOUD_UI_GET_BILLCOLLECTION_COMPANYINFO.ToString(), xElem, TransType.BILLCOLLECTION_ROUNDOFFS.ToString());
            if (!string.IsNullOrEmpty(xResult))
            {
                XElement Root = XElement.Parse(xResult);
                if (Root != null)
                {
                    foreach (XElement XmlBodyData in Root.Elements())
                    {
                        foreach (XElement Child1 in XmlBodyData.Elements())
                        {
                            foreach (XElement Child2 in Child1.Elements())
                            {
                                if (Child2.Name.ToString().Equals("General"))
                                {
                                    if (Child2.Elements("GeneralCollectionCurrency") != null)
                                    {
                                        foreach (XElement element in Child2.Elements("GeneralCollectionCurrency"))
                                        {
                                            // Assignment, not append: if several
                                            // GeneralCollectionCurrency elements match, only the
                                            // children of the last one are returned.
                                            ElementList = element.Elements().ToList();
                                        }
                                    }
                                }                                
                            }
                        }
                    }
                }
            }            
            return ElementList;
        }

        /// <summary>
        /// Sends currency, rate type and date (formatted yyyy-MM-dd) and reads ExchangeRate from
        /// the response rows. An empty response yields 1; a non-empty response with no rows yields
        /// 0.
        /// </summary>
        private decimal GetExchangeRate(long currencyId,long exchangeRateTypeId, DateTime date)
        {
            decimal exchangeRate = new decimal();

            XElement xElem = new XElement("CompanyInfo",
                new XAttribute("CurrencyId", currencyId),
                new XAttribute("ExchangeRateTypeId", exchangeRateTypeId),
                new XAttribute("Date", date.ToString("yyyy-MM-dd")));

            string xResult = new HostManager().GetResult(LandevelEnums.SPName.CLOUD_UI_GET_GENERAL_SETTINGS.ToString(), xElem, TransType.COMPANYINFO_EXCHANGERATE.ToString());
            if(!string.IsNullOrEmpty(xResult))
            {
                XElement xRoot = XElement.Parse(xResult);
                foreach (XElement xElement in xRoot.Elements())
                {
                    // Each row overwrites the previous value, so the last row's rate wins; a row
                    // without ExchangeRate would throw here.
                    exchangeRate = Convert.ToDecimal(xElement.Attribute("ExchangeRate").Value);
                }
            }
            else
            {
                // With no response the rate defaults to 1, so GetCurrenciesData converts the bill
                // value unchanged.
                exchangeRate = 1;
            }
            return exchangeRate;
        }

        /// <summary>
        /// Two paths. A bill assigned to a room (room id above 0 and AssignBillToRoom == 1) only
        /// needs a location and storage bin. Otherwise a credit bill passes outright, and a
        /// non-credit bill needs both cash and card accounts plus Cash + Card + Cheque covering
        /// BillValue minus RedimValue. Example: bill 500, redeemed 50, cash 300, card 150: 450
        /// &lt;= 450, valid.
        /// </summary>
        public bool CollectionValidation()
        {
            if (_KOTBillCollectionSummaryData.Room != null && _KOTBillCollectionSummaryData.Room.Id > 0 && _KOTBillCollectionSummaryData.AssignBillToRoom == 1)
            {
                if (_headerData.Location != null && _headerData.Location.Id > 0 && _headerData.StorageBin != null && _headerData.StorageBin.Id > 0)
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
               
                if (_headerData.IsCreditBill == 0)
                {
                    // Both accounts must be chosen even when only one tender type is used.
                    if (_headerData.CashAccount != null && _headerData.CashAccount.Id > 0 && _headerData.CardAccount != null && _headerData.CardAccount.Id > 0)
                    {
                        decimal collectionSummary = _KOTBillCollectionSummaryData.Cash + _KOTBillCollectionSummaryData.Card + _KOTBillCollectionSummaryData.Cheque;
                        // Redeemed value is deducted first, so the collection only has to cover
                        // the remaining balance.
                        if ((_KOTBillCollectionSummaryData.BillValue - _KOTBillCollectionSummaryData.RedimValue) <= collectionSummary)
                        {
                            return true;
                        }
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

                // Reached only when both accounts are set but the collected amount is short of the
                // balance.
                return false;
            }
           
        }

        /// <summary>
        /// Sends one PendingSetoffData per body row with its PendingId and an amount chosen by
        /// from: 1 sends CancelQty, 2 sends Qty, 3 sends BillValue, any other value sends 0. The
        /// database answer "0" means valid. An empty answer, a non-numeric answer or any exception
        /// returns false.
        /// </summary>
        public bool CheckPendingsExecuted(int from)
        {
            try
            {
                XElement Pending = new XElement("PendingSetoff");
                int j = 0;
                foreach (KOTBodyData KD in _bodyDataSource)
                {
                    j++;
                    decimal Qty = 0;
                    if (from == 1)  Qty = KD.CancelQty;  else if (from == 2)  Qty = KD.Qty;   else if (from == 3) Qty = KD.BillValue;
                    XElement PendingData = new XElement("PendingSetoffData",
                                      new XAttribute("PendingId", KD.PendingId),
                                      new XAttribute("PendingSetoff", Qty));
                    Pending.Add(PendingData);
                }
                // Unlike the other server calls here, this one goes through DataConnHelper.
                string result = new DataConnHelper().GetResultFromDataBase(SPName.UI_CLOUD_EXEC_PENDINGS_KOT.ToString(), Pending, TransType.CHECKPENDINGSEXECUTED.ToString());
                if (!string.IsNullOrEmpty(result))
                {
                    // Convert.ToInt32 throws on a non-numeric answer; the catch below turns that
                    // into false.
                    if (Convert.ToInt32(result) == 0) //0 Valid Else Invalid
                        return true; //Valid
                    else
                        return false;
                }
            }
            catch { }
            return false;
        }
        /// <summary>
        /// Builds a Header element holding one HeaderData element with attribute values taken from
        /// the header selections. Every referenced header object (Branch, Location, Party, TableNo,
        /// TableTransferNo, Room, Currency and the accounts) must be non-null, or building the
        /// element throws. DueDate, RefBillDate and LRDate use today's clock date, while Date uses
        /// the header date.
        /// </summary>
        public XElement GetHeaderDataXElementForTableTransfer()
        {
            int DivisionId = 0; 
            // When the source table's PreferencesData.DueDays is 1, the multi-split value is sent
            // as DivisionId; otherwise the selected Split's id is sent.
            if (_headerData.TableNo.PreferencesData.DueDays == 1)
                DivisionId = _headerData.MultiSplit;
            else
                DivisionId = Convert.ToInt32(_headerData.Split.Id);
            int CostCentreId = 0;
            // Same choice for the target table: MultiSplitTransfer when its DueDays is 1, else the
            // SplitTransfer id, sent as CostCentreId.
            if (_headerData.TableTransferNo.PreferencesData.DueDays == 1)
                CostCentreId = _headerData.MultiSplitTransfer;
            else
                CostCentreId = Convert.ToInt32(_headerData.SplitTransfer.Id);
            // Wrapper element; the caller receives Header with the single HeaderData child added
            // below.
            XElement XmlHeaderData = new XElement("Header");
            XElement XmlHeader = new XElement("HeaderData",
                                     new XAttribute("MenuItemId", _menuItemId),
                                     new XAttribute("TransId", _transId),
                                     new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                     new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                     new XAttribute("BranchId", _headerData.Branch.Id),
                                     new XAttribute("LocationId", _headerData.Location.Id),
                                     new XAttribute("WarehouseId", 0),
                                     new XAttribute("AccountId", _headerData.Party.Id),
                                     new XAttribute("ContraAccountId", _headerData.SalesAccount.Id),
                                     new XAttribute("VATAccountId", _headerData.VATAccount.Id),
                                     new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.Id),
                                     new XAttribute("TaxTypeId", _headerData.TaxType.Id),
                                     new XAttribute("TowardsVNo", _headerData.ItemWiseST.ToString()),
                                     new XAttribute("SectionId", _headerData.Section.BaseData.Id),
                                     new XAttribute("TableNoId", _headerData.TableNo.BaseData.Id),
                                     new XAttribute("WaiterId", _headerData.Waiter.Id), 
                                     new XAttribute("CaptainId", _headerData.Captain.Id),
                                     new XAttribute("PriceListId", _headerData.PriceList.Id),
                                     new XAttribute("AgentId", 0),
                                     new XAttribute("TransporterId", 0),
                                     new XAttribute("VoucherTypeId", 0),
                                     new XAttribute("ExecutiveId", 0),
                                     new XAttribute("DepartmentId", 0),
                                     new XAttribute("DivisionId", DivisionId),
                                     new XAttribute("ProjectId",_headerData.TableNo.BaseData.Id),
                                     new XAttribute("ProfitCentreId", _headerData.TableTransferNo.BaseData.Id),
                                     new XAttribute("CostCentreId", CostCentreId),
                                     new XAttribute("AreaId", _headerData.Room.Id),
                                     new XAttribute("BeatId", _headerData.IsRoom),
                                     new XAttribute("RouteId", 0),
                                     new XAttribute("OrderVNoId", 0),
                                     new XAttribute("MRVNoId",0),
                                     new XAttribute("RefBillNo",_headerData.CustomerName),
                                     new XAttribute("RefBillDate",DateTime.Now.ToString("yyyy-MM-dd")),
                                     new XAttribute("LRNo",_headerData.Mobile), 
                                     new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")), 
                                     new XAttribute("Remarks", _headerData.Remarks), 
                                     new XAttribute("CSTAccountId", 0),
                                     new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                     new XAttribute("ServiceTaxAccountId", _headerData.STAccount.Id), 
                                     new XAttribute("BEDAccountId", 0), 
                                     new XAttribute("EdCessAccountId", _headerData.EdCessAccount.Id), 
                                     new XAttribute("SHEdCessAccountId", _headerData.SHEdCessAccount.Id), 
                                     new XAttribute("Broker", _headerData.AgainsetTransIds), 
                                     new XAttribute("Waybill", string.Empty),
                                     new XAttribute("Vehicle", string.Empty),
                                     new XAttribute("Driver", string.Empty),
                                     new XAttribute("CurrencyId", _headerData.Currency.Id),
                                     new XAttribute("ExchangeRateTypeId", 0),
                                     new XAttribute("ExchangeRate", 1),
                                     new XAttribute("BinId", _headerData.StorageBin.Id),
                                     new XAttribute("BRSStatus", string.Empty),
                                     new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                     );
            // ProjectId carries the source table id and ProfitCentreId the target table id.
            // RefBillNo carries the customer name, LRNo the mobile number and Broker
            // AgainsetTransIds. The exchange rate is fixed at 1.
            XmlHeaderData.Add(XmlHeader);
            return XmlHeaderData;
        }

          /// <summary>
          /// Joins the distinct table names of the body rows with commas. Example: rows at tables
          /// T1, T2 and T1 give the two names joined by a single comma. With no rows it returns an
          /// empty string.
          /// </summary>
          private string SetMergeToRemarks()
        {
            int j = 0;
            string remarks = string.Empty;
            // Each row's TableNo and its BaseData must be non-null; Distinct ensures each table
            // name appears once.
            List<string> listString = _bodyDataSource.Select(x => x.TableNo.BaseData.Name).Distinct().ToList();
            foreach (string str in listString)
            {
                j++;
                // The first name is taken as is, so the result has no leading comma.
                if (j == 1)
                {
                    remarks = str;
                }
                else
                {
                    remarks = remarks + "," + str;
                }                
            }
            return remarks;
        }
    }
}
