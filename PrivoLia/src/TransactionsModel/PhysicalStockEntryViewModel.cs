/*
 * Holds the state of a physical stock entry screen and converts it to and from voucher XML. The
 * state is a header object, a grid of body rows and a footer whose Qty is the signed total of
 * those rows. The save side walks _physicalStockDataSource in grid order and numbers rows from 1.
 * From the same rows it builds the Header, Products, StockLedger, AccountingBarcodes,
 * ProductsMarginDetails and Pending sections. The reload side, FillingValuesForServer, reads a
 * saved document back into the header and rows, then recomputes the footer. A separate set of
 * import-save builders works on a list the caller passes in rather than on the grid. _transId,
 * _pendingId, _headerData and the master lists loaded through lh are shared by all of these
 * methods.
 */
using BrivaVio;
using TalleTor;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrivoLia.TransactionsModel
{
    /// <summary>
    /// All state lives in public fields, so callers can read and replace it directly. The header
    /// and each body row are created with a reference to this instance. The class itself implements
    /// no change notification, so replacing a field such as _physicalStockDataSource is not
    /// signalled to anything bound to the old object.
    /// </summary>
    public class PhysicalStockEntryViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set once by the constructor and written as MenuItemId on the header, product, ledger,
        /// barcode, margin and pending lines. The only exceptions are the two hold builders, which
        /// stamp the id they are given instead.
        /// </summary>
        private int _menuItemId;

        #endregion

        #region Public Variables

        /// <summary>
        /// Written as TransId on every element built here. Within this class only
        /// HeaderFillingValues assigns it: it keeps the saved id in edit mode and sets 0 otherwise.
        /// For a voucher that is not reloaded, its value is whatever the caller set, or 0 by
        /// default.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Counter used by GetPendingDataXElementForPSE. It is raised by one before each use for a
        /// footer without its own pending id, so starting from 0 the first such line gets 1 and the
        /// next gets 2.
        /// </summary>
        public long _pendingId;
        /// <summary>
        /// Used by both the lookup loading and the reload path. The reload path turns id text from
        /// XML back into master objects through it, for example lh.GetCommonMstData for a
        /// LocationId attribute.
        /// </summary>
        public TalleTor.Helpers.ListHelper lh;

        /// <summary>
        /// Read by every header builder and by the row builders for the storage bin. Branch, Party,
        /// ContraAccount, VATAccount and RoundoffAccount are reached through BaseData.Id, and
        /// Location, PriceList and the others through Id. Each of them must be set before building,
        /// or a NullReferenceException is raised.
        /// </summary>
        public PhysicalStockEntryHeaderData _headerData;
        /// <summary>
        /// Grid rows in display order. Every grid builder walks this order and gives the first row
        /// RNo 1, so reordering rows renumbers them in the XML. After a reload it ends with one
        /// blank row.
        /// </summary>
        public ObservableCollection<PhysicalStockEntryBodyData> _physicalStockDataSource;
        /// <summary>
        /// Totals object. Qty is overwritten by UpdatePhysicalStockEntrySummaryData and read by
        /// GetPendingDataXElementForPSE, where FooterPendingId also decides whether a new pending
        /// id is drawn.
        /// </summary>
        public PhysicalStockEntrySummaryData _physicalFooterData;
        /// <summary>
        /// Holds exactly the one footer instance created in the constructor. If _physicalFooterData
        /// is later replaced, this collection still holds the old object until it is updated as
        /// well.
        /// </summary>
        public ObservableCollection<PhysicalStockEntrySummaryData> _physicalFooterDataSource;
        /// <summary>
        /// Replaced on every FillHeaderMasterDataByLoginSession call. It is the source of
        /// GetComboCheckBoxProductGroupList, whose foreach throws if this is null.
        /// </summary>
        public List<CommonMstData> ProductGroupList;
        /// <summary>
        /// Item master records rather than CommonMstData. GetComboCheckBoxProductList copies only
        /// Id and Name from each one.
        /// </summary>
        public List<ItemMstData> ProductList;
        /// <summary>
        /// Only the top brands returned by GetTop50MastersFromDataBase. GetComboCheckBoxBrandList
        /// is built from this list, not from the full BrandList.
        /// </summary>
        public List<CommonMstData> BrandListTop50;
        /// <summary>
        /// Only the top categories. GetComboCheckBoxCategoryList is built from this list, not from
        /// the full CategoryList.
        /// </summary>
        public List<CommonMstData> CategoryListTop50;
        /// <summary>
        /// Full size list from GetCommonMstDataList. Unlike the lists declared below it has no
        /// initializer, so it is null until FillHeaderMasterDataByLoginSession runs in the
        /// constructor.
        /// </summary>
        public List<CommonMstData> SizeList;
        /// <summary>
        /// Reset to a new empty list by FillHeaderMasterDataByLoginSession. The GetComboCheckBox
        /// methods return new lists and leave these four fields as they are.
        /// </summary>
        public List<ReportSelectionCommonMstData> ComboCheckBoxProductGroupList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxproductList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxBrandList;
        public List<ReportSelectionCommonMstData> ComboCheckBoxCategoryList;

        /// <summary>
        /// Created as an empty dictionary as the last constructor step, after the master lists are
        /// loaded.
        /// </summary>
        public Dictionary<string, string> bCodeSpecificationList;
        /// <summary>
        /// Checked once per row in GetAccountingBarcodesDataXElement with the product's
        /// serial-number flag. Only rows that pass the check get an AccountingBarcodes line.
        /// </summary>
        public BarcodesValidationHelper bvh;

        /// <summary>
        /// HeaderFillingValues resolves the saved BranchId against this list rather than the
        /// database. Whatever the list holds at reload time decides the branch that is restored.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();

        /// <summary>
        /// PartyList, LocationList, StorageBinList and SupplierList are not assigned by
        /// FillHeaderMasterDataByLoginSession. They stay as these empty lists unless something else
        /// assigns or fills them.
        /// </summary>
        public List<PartyMstData> PartyList = new List<PartyMstData>();

        public List<CommonMstData> LocationList = new List<CommonMstData>();

        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        /// <summary>
        /// This initial empty list is replaced when the constructor calls
        /// FillHeaderMasterDataByLoginSession. The same holds for every list that method loads.
        /// </summary>
        public List<CommonMstData> ColorList = new List<CommonMstData>();

        public List<CommonMstData> BrandList = new List<CommonMstData>();

        public List<CommonMstData> CategoryList = new List<CommonMstData>();

        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();

        public List<CommonMstData> TypeList = new List<CommonMstData>();

        public List<CommonMstData> SubTypeList = new List<CommonMstData>();

        public List<CommonMstData> StyleList = new List<CommonMstData>();

        public List<CommonMstData> VariantList = new List<CommonMstData>();

        /// <summary>
        /// The Top50 lists each come from GetTop50MastersFromDataBase with their own master type
        /// and CommonMaster. They are reloaded on each FillHeaderMasterDataByLoginSession call, so
        /// references taken earlier keep the old lists.
        /// </summary>
        public List<CommonMstData> SubCategoryListTop50 = new List<CommonMstData>();

        public List<CommonMstData> TypeListTop50 = new List<CommonMstData>();

        public List<CommonMstData> SubTypeListTop50 = new List<CommonMstData>();

        public List<CommonMstData> StyleListTop50 = new List<CommonMstData>();

        public List<CommonMstData> VariantListTop50 = new List<CommonMstData>();

        public List<CommonMstData> ColorListTop50 = new List<CommonMstData>();

        public List<CommonMstData> SizeListTop50 = new List<CommonMstData>();

        /// <summary>
        /// Top items in CommonMstData form, loaded by a different call from ProductList, which
        /// holds ItemMstData.
        /// </summary>
        public List<CommonMstData> AllProductsList = new List<CommonMstData>();

        public List<CommonMstData> SupplierList = new List<CommonMstData>();

        /// <summary>
        /// Loaded through GetWithOutSerialNoProductListCommonMstFormat with false as its argument.
        /// </summary>
        public List<CommonMstData> PSProductList = new List<CommonMstData>();

        /// <summary>
        /// No initializer, so it is null until FillHeaderMasterDataByLoginSession assigns it.
        /// </summary>
        public List<CommonMstData> PriceListList;
        #endregion

        #region Public PhysicalStockEntryViewModel

        /// <summary>
        /// Order matters here. lh must exist before FillHeaderMasterDataByLoginSession uses it, and
        /// the footer object is added to its collection so that summary updates show through that
        /// collection.
        /// </summary>
        public PhysicalStockEntryViewModel(int menuItemId)
        {
            // Stored first so that the id is in place before the header object and lookup loads
            // that follow, and so the XML builders can stamp it later.
            _menuItemId = menuItemId;

            //Get ListHelper Object
            lh = new TalleTor.Helpers.ListHelper();

            //Get BarcodesValidationHelper Object
            bvh = new BarcodesValidationHelper();

            //Initialize HeaderData
            _headerData = new PhysicalStockEntryHeaderData(this);

            //Physical Entry DataSource
            _physicalStockDataSource = new ObservableCollection<PhysicalStockEntryBodyData>();

            //Initialize Footer
            _physicalFooterData = new PhysicalStockEntrySummaryData();

            //Filling the values for the footer
            _physicalFooterDataSource = new ObservableCollection<PhysicalStockEntrySummaryData>();
            // The collection holds the same footer instance that
            // UpdatePhysicalStockEntrySummaryData writes to.
            _physicalFooterDataSource.Add(_physicalFooterData);

            //Fill Header Master Data According To Login Session
            FillHeaderMasterDataByLoginSession();

            //Get Bar codes Specifications List
            bCodeSpecificationList = new Dictionary<string, string>();
        }

        #endregion

        #region Public Methods

        #region Fill Header MasterData

        /// <summary>
        /// Loads every lookup list again each time it is called, replacing the lists already held.
        /// The four check-box lists start out empty.
        /// </summary>
        public void FillHeaderMasterDataByLoginSession()
        {
            ////Getting the Price List from the master
            PriceListList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.PriceList);

            // Cleared before the lookups run, so if any lookup below throws, these four are
            // already empty while the lists not yet reached keep their earlier values.
            ComboCheckBoxProductGroupList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxproductList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxBrandList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxCategoryList = new List<ReportSelectionCommonMstData>();

            //Get search items from Database by Login Session
            ProductGroupList = lh.GetTop50GroupsList(LandevelEnums.MstTypeId.Item);
            // ProductList is the only search list loaded as ItemMstData. The group, brand,
            // category and other top lists are CommonMstData.
            ProductList = lh.GetTop50ItemMstDataList(LandevelEnums.MstTypeId.Item);
            // Each Top50 list pairs a master type with CommonMaster. Every call of this method
            // queries lh again once for each list, with no caching here.
            BrandListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Brand, LandevelEnums.MasterType.CommonMaster);
            CategoryListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Category, LandevelEnums.MasterType.CommonMaster);
            SubCategoryListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.SubCategory, LandevelEnums.MasterType.CommonMaster);
            TypeListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Type, LandevelEnums.MasterType.CommonMaster);
            SubTypeListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.SubType, LandevelEnums.MasterType.CommonMaster);
            StyleListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Style, LandevelEnums.MasterType.CommonMaster);
            VariantListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Variant, LandevelEnums.MasterType.CommonMaster);
            ColorListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Color, LandevelEnums.MasterType.CommonMaster);
            SizeListTop50 = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Size, LandevelEnums.MasterType.CommonMaster);
            
            // Full lists of the same master types as the Top50 lists above. Each one replaces the
            // field's previous list object rather than refilling it.
            BrandList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Category);
            SubCategoryList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubCategory);
            TypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Type);
            SubTypeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.SubType);
            StyleList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Style);
            VariantList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Variant);
            ColorList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Color);
            SizeList = lh.GetCommonMstDataList(LandevelEnums.MstTypeId.Size);
            // AllProductsList is also a top-items list, taken from the common-master form of the
            // item master rather than the item list behind ProductList.
            AllProductsList = lh.GetTop50MastersFromDataBase(LandevelEnums.MstTypeId.Item, LandevelEnums.MasterType.CommonMaster);
            PSProductList =  lh.GetWithOutSerialNoProductListCommonMstFormat(false);

        }
        #endregion

        #region Get ComboProductGroupList for CheckBox for Product Group

        /// <summary>
        /// Returns a new list with an "All" entry of id 0 first, followed by the top product
        /// groups. The field of the same name is not changed.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductGroupList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxProductGroupList = new List<ReportSelectionCommonMstData>();
            // Id 0 is reserved for the All entry, and the real entries follow in the order of
            // ProductGroupList. For example, groups with ids 5 and 9 give a list of three items: 0
            // All, 5 and 9.
            ComboCheckBoxProductGroupList.Add(new ReportSelectionCommonMstData(0, "All"));
            // Iterating a null ProductGroupList throws a NullReferenceException. An empty
            // ProductGroupList gives a list holding only the All entry.
            foreach (CommonMstData x in ProductGroupList)
            {

                // Only Id and Name are carried into the check-box item; nothing else from the
                // group record is kept.
                ReportSelectionCommonMstData a = new ReportSelectionCommonMstData(x.Id, x.Name);

                ComboCheckBoxProductGroupList.Add(a);
            }
            return ComboCheckBoxProductGroupList;
        }
        #endregion

        #region Get ComboProductList for CheckBox for Product Master

        /// <summary>
        /// Same shape as the group list, built from ProductList.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxProductList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxproductList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxproductList.Add(new ReportSelectionCommonMstData(0, "All"));

            // ProductList holds ItemMstData, but the loop still copies only Id and Name, so the
            // result has the same item type as the other check-box lists.
            foreach (ItemMstData x in ProductList)
            {

                ReportSelectionCommonMstData a = new ReportSelectionCommonMstData(x.Id, x.Name);

                ComboCheckBoxproductList.Add(a);
            }
            return ComboCheckBoxproductList;
        }
        #endregion

        #region Get ComboBrandList for CheckBox for Brand Master

        /// <summary>
        /// Built from BrandListTop50, so brands outside the top list never appear here even though
        /// BrandList holds them. The All entry with id 0 comes first.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxBrandList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxBrandList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxBrandList.Add(new ReportSelectionCommonMstData(0, "All"));

            // An empty BrandListTop50 gives a list containing only the All entry.
            foreach (CommonMstData x in BrandListTop50)
            {

                ReportSelectionCommonMstData a = new ReportSelectionCommonMstData(x.Id, x.Name);

                ComboCheckBoxBrandList.Add(a);
            }
            return ComboCheckBoxBrandList;
        }
        #endregion

        #region Get ComboCategoryList for CheckBox for Category Master

        /// <summary>
        /// Built from CategoryListTop50, not CategoryList, with All at id 0 first and the
        /// categories after it in list order.
        /// </summary>
        public List<ReportSelectionCommonMstData> GetComboCheckBoxCategoryList()
        {
            List<ReportSelectionCommonMstData> ComboCheckBoxCategoryList = new List<ReportSelectionCommonMstData>();
            ComboCheckBoxCategoryList.Add(new ReportSelectionCommonMstData(0, "All"));

            foreach (CommonMstData x in CategoryListTop50)
            {

                ReportSelectionCommonMstData a = new ReportSelectionCommonMstData(x.Id, x.Name);

                ComboCheckBoxCategoryList.Add(a);
            }
            return ComboCheckBoxCategoryList;
        }
        #endregion


        #region Physical Stock Entry Footer Summary

        /// <summary>
        /// Recomputes the total from scratch instead of adjusting it, so it is right after any add,
        /// remove or edit, provided it is called afterwards. For example, rows of 5, -2 and a blank
        /// 0 give 3, and an empty grid gives 0.
        /// </summary>
        public void UpdatePhysicalStockEntrySummaryData()
        {
            // The total is a signed sum over every row, so negative counts lower it, and the
            // trailing blank row counts toward it.
            _physicalFooterData.Qty = _physicalStockDataSource.Sum(x => x.Qty);
        }

        #endregion

        #region Clearing Part of Clear Button and New Button

        #region Clear Entry Fields

        /// <summary>
        /// Leaves no rows at all, not even the blank entry row, and does not touch the footer. Call
        /// UpdatePhysicalStockEntrySummaryData to bring Qty to 0, and
        /// AddNewRowToTheDataGridWithHeaderMstValues to restore the trailing blank row.
        /// </summary>
        public void ClearBody()
        {
            //Clear All the body lines
            _physicalStockDataSource.Clear();
        }

        #endregion

        #region Clear TextFields

        /// <summary>
        /// Resets the header's text and number fields only. Dates, branch and other selections are
        /// kept.
        /// </summary>
        public void ClearingTextFields()
        {
            _headerData.RefBillNo = string.Empty;
            _headerData.Remarks = string.Empty;
            _headerData.VoucherSeries = string.Empty;
            // VoucherNo and Import are set to 0. Neither is written by the header builders in this
            // class.
            _headerData.VoucherNo = 0;
            _headerData.Import = 0;
        }
        #endregion
        #endregion

        #region Get Header,Product and Pending XML Methods

        #region Get Header DataSet XElement

        /// <summary>
        /// Builds the single HeaderData element. Several columns carry screen values under other
        /// names: OrderVNoId holds Inclusive as 0 or 1, MRVNoId holds the sales price list, and
        /// Waybill holds BillMargin as text.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElement()
        {
            // Every header reference is read through Id or BaseData.Id, so each must be set before
            // this call. An unset Branch, Party or account throws a NullReferenceException.
            System.Xml.Linq.XElement HeaderXEle = new System.Xml.Linq.XElement("Header");

            // Ids the screen does not supply are written as literal 0, and texts as empty strings,
            // so every attribute is always present. Date comes from DateAsyyyyMMdd. LRDate is the
            // current DateTime, which XAttribute writes in XML date-time form. BRSClearDate is the
            // session's default date.
            System.Xml.Linq.XElement HeaderDataXEle = new System.Xml.Linq.XElement("HeaderData",
                                                        new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                        new System.Xml.Linq.XAttribute("TransId", _transId),
                                                        new System.Xml.Linq.XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                        new System.Xml.Linq.XAttribute("DueDate", _headerData.DueDateAsString),
                                                        new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("LocationId", _headerData.Location.Id),
                                                        new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                        new System.Xml.Linq.XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("TaxTypeId", 0),
                                                        new System.Xml.Linq.XAttribute("PriceListId", _headerData.PriceList.Id),
                                                        new System.Xml.Linq.XAttribute("AgentId", 0),
                                                        new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                        new System.Xml.Linq.XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                        new System.Xml.Linq.XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                        new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                        new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                        new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                        new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("AreaId", 0),
                                                        new System.Xml.Linq.XAttribute("BeatId", 0),
                                                        new System.Xml.Linq.XAttribute("RouteId", 0),
                                                        new System.Xml.Linq.XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                        new System.Xml.Linq.XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
                                                        new System.Xml.Linq.XAttribute("RefBillNo", _headerData.RefBillNo),
                                                        new System.Xml.Linq.XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                        new System.Xml.Linq.XAttribute("LRNo", string.Empty),
                                                        new System.Xml.Linq.XAttribute("LRDate", DateTime.Now),
                                                        new System.Xml.Linq.XAttribute("Remarks", _headerData.Remarks),
                                                        new System.Xml.Linq.XAttribute("CSTAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                        new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("BEDAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("Broker", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)),
                                                        new System.Xml.Linq.XAttribute("Vehicle", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Driver", string.Empty),
                                                        new System.Xml.Linq.XAttribute("CurrencyId", _headerData.Currency.Id),
                                                        new System.Xml.Linq.XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                                                        new System.Xml.Linq.XAttribute("BRSStatus", string.Empty),
                                                        new System.Xml.Linq.XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                        );
            // The result always has exactly one HeaderData child. HeaderFillingValues reads every
            // child of Header, so this single element is what it restores.
            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }
        #endregion

        #region Get Product DataSet XElement From DataSource

        /// <summary>
        /// One ProductsData element per row, with RNo starting at 1 in grid order. The blank
        /// trailing row is included if it is still in the collection.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWise()
        {
            // An empty grid gives a Products element with no children.
            System.Xml.Linq.XElement ProductsXEle = new System.Xml.Linq.XElement("Products");

            // The counter is raised before each row is written, so the first row gets RNo 1.
            int RNo = 0;
            // Each row's Product, Unit, Brand, Category, SubCategory, Size, Color, Type, SubType,
            // Style, Variant and Rack are read for Id. The header's StorageBin is read for every
            // row.
            foreach (PhysicalStockEntryBodyData psd in _physicalStockDataSource)
            {
                RNo++;

                // Rate is PRate. Gross, GrossMinusDisc, AssVal and Net all equal Qty times PRate,
                // so Qty -3 at PRate 40 gives -120 in each. Brand, Category and SubCategory go to
                // AreaId, BeatId and RouteId, and the barcode to LineInfo. PQty, Qty and DQty are
                // also written under BED, EdCess and SHEdCess. The element has no child elements,
                // so on reload BodyFillingValues takes no PRate, SalesRate or CurrencyId from it.
                System.Xml.Linq.XElement ProductsDataXEle = new System.Xml.Linq.XElement("ProductsData",
                                                             new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                             new System.Xml.Linq.XAttribute("TransId", _transId),
                                                             new System.Xml.Linq.XAttribute("RNo", RNo),
                                                             new System.Xml.Linq.XAttribute("PendingId", 0),
                                                             new System.Xml.Linq.XAttribute("ProductId", psd.Product.Id),
                                                             new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                                                             new System.Xml.Linq.XAttribute("UnitId", psd.Unit.Id),
                                                             new System.Xml.Linq.XAttribute("Qty", psd.Qty),
                                                                                                        new System.Xml.Linq.XAttribute("CF", psd.CF),
                                                             new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                                                             new System.Xml.Linq.XAttribute("FreeCF", 0),
                                                             new System.Xml.Linq.XAttribute("FreeQty", 0),
                                                             new System.Xml.Linq.XAttribute("MRP", psd.MRP),
                                                             new System.Xml.Linq.XAttribute("MRPAmount", 0),
                                                             new System.Xml.Linq.XAttribute("Rate", psd.PRate),
                                                             new System.Xml.Linq.XAttribute("Gross", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("DiscRate", 0),
                                                             new System.Xml.Linq.XAttribute("Disc", 0),
                                                             new System.Xml.Linq.XAttribute("AddlDiscRate", 0),
                                                             new System.Xml.Linq.XAttribute("AddlDisc", 0),
                                                             new System.Xml.Linq.XAttribute("GrossMinusDisc", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("AssVal", psd.Qty * psd.PRate),
                                                             new System.Xml.Linq.XAttribute("ServiceTaxRate", 0),
                                                             new System.Xml.Linq.XAttribute("ServiceTax", 0),
                                                                                                        new System.Xml.Linq.XAttribute("BEDRate", 0),
                                                             new System.Xml.Linq.XAttribute("BED", psd.PQty),
                                                             new System.Xml.Linq.XAttribute("EdCessRate", 0),
                                                             new System.Xml.Linq.XAttribute("EdCess", psd.Qty),
                                                                                                        new System.Xml.Linq.XAttribute("SHEdCessRate", 0),
                                                             new System.Xml.Linq.XAttribute("SHEdCess", psd.DQty),
                                                             new System.Xml.Linq.XAttribute("CSTRate", 0),
                                                             new System.Xml.Linq.XAttribute("CST", 0),
                                                             new System.Xml.Linq.XAttribute("VATRate", 0),
                                                             new System.Xml.Linq.XAttribute("VAT", 0),
                                                             new System.Xml.Linq.XAttribute("Net", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("LocationId", 0),
                                                             new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                             new System.Xml.Linq.XAttribute("AgentId", 0),
                                                             new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                             new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                                                             new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                             new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                             new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                             new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                             new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                                                                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                                                             new System.Xml.Linq.XAttribute("AreaId", psd.Brand.Id),
                                                             new System.Xml.Linq.XAttribute("BeatId", psd.Category.Id),
                                                             new System.Xml.Linq.XAttribute("RouteId", psd.SubCategory.Id),
                                                             new System.Xml.Linq.XAttribute("LineInfo", psd.BarcodeNumber),
                                                                                                        new System.Xml.Linq.XAttribute("SizeId", psd.Size.Id),
                                                             new System.Xml.Linq.XAttribute("ColorId", psd.Color.Id),
                                                                                                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Narration1", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Narration2", psd.PartNo2),
                                                             new System.Xml.Linq.XAttribute("Narration3", psd.ConsignmentNo),
                                                             new System.Xml.Linq.XAttribute("Narration4", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Narration5", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("CustomsDutyRate", 0M),
                                                             new System.Xml.Linq.XAttribute("CustomsDuty", 0M),
                                                             new System.Xml.Linq.XAttribute("AddlDutyRate", 0M),
                                                             new System.Xml.Linq.XAttribute("AddlDuty", 0M),
                                                             new System.Xml.Linq.XAttribute("TypeId", psd.Type.Id),
                                                             new System.Xml.Linq.XAttribute("SubTypeId", psd.SubType.Id),
                                                             new System.Xml.Linq.XAttribute("StyleId", psd.Style.Id),
                                                             new System.Xml.Linq.XAttribute("VariantId", psd.Variant.Id),
                                                             new System.Xml.Linq.XAttribute("MarginRate", psd.MarginRate),
                                                             new System.Xml.Linq.XAttribute("SDiscRate", psd.SDiscRate),
                                                             new System.Xml.Linq.XAttribute("RackId", psd.Rack.Id),
                                                             new System.Xml.Linq.XAttribute("StyleNo", psd.StyleNo),
                                                             new System.Xml.Linq.XAttribute("UPLUG", 0)
                                                             );
                // Rows are added in grid order, which is why RNo here matches a row's position in
                // _physicalStockDataSource.
                ProductsXEle.Add(ProductsDataXEle);
            }
            return ProductsXEle;
        }
        #endregion

        #region Get Stock Ledger DataSet XElement for physical stock for Final Save and /or HoldBill

        /// <summary>
        /// Splits each row's signed Qty into the ledger's inward and outward columns. For example,
        /// -3 gives Outwards 3 and Inwards 0, 4 gives Inwards 4, and 0 leaves both at 0.
        /// </summary>
        public System.Xml.Linq.XElement GetStockLedgerDataXElementRowWiseForPhysicalStock()
        {
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockLedger");

            // Numbered the same way as GetProductsDataXElementRowWise over the same collection, so
            // the ledger line with RNo 2 and the product line with RNo 2 describe the same row.
            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in _physicalStockDataSource)
            {
                // Both sides are reset for each row, so a row with Qty 0 still writes a ledger
                // line with both quantities 0 rather than being skipped.
                decimal Inwards = 0;
                decimal Outwards = 0;
                RNo++;

                // Only one side is ever nonzero for a row, and both are nonnegative.
                if (psd.Qty < 0)
                {
                    Outwards = -psd.Qty;
                }
                else if (psd.Qty > 0)
                {
                    Inwards = psd.Qty;
                }

                // The date passed here is DateAsString, while the header XML uses DateAsyyyyMMdd.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                               _transId, RNo,
                                                               _headerData.DateAsString,
                                                               _headerData.Branch.BaseData.Id,
                                                               _headerData.Location.Id,
                                                               psd.Product.Id, Inwards, 0, Outwards, 0,//Stock
                                                               psd.Size.Id, psd.Color.Id, _headerData.StorageBin.Id,
                                                               0, psd.BarcodeNumber, 0//0 for Entry
                                                               );

                // A new VoucherDataHelper is created for each row above, and its result is
                // appended in grid order.
                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }
        #endregion

        #region Get Accounting Barcodes DataSet XElement

        /// <summary>
        /// RNo advances for every row, including rows that fail barcode validation, so each barcode
        /// line keeps the position of its body row.
        /// </summary>
        public System.Xml.Linq.XElement GetAccountingBarcodesDataXElement()
        {
            // A single helper is reused for every row in this method.
            VoucherDataHelper vdh = new VoucherDataHelper();
            System.Xml.Linq.XElement AccountingBarcodesXEle = new System.Xml.Linq.XElement("AccountingBarcodes");
            // Counts every row, whether or not a barcode line is written for it. With three rows
            // where only the second passes validation, one line is written, with RNo 2.
            int RNo = 0;
            foreach (PhysicalStockEntryBodyData data in _physicalStockDataSource)
            {
                if (RNo < _physicalStockDataSource.Count)
                {
                    RNo++;

                    // The serial-number flag is looked up by product id for each row, including
                    // repeated rows of the same product.
                    MstBaseUnitData mbud = new MasterPropertiesHelper().GetMstBaseUnitDataByGivenId(data.Product.Id);
                    // Only products that pass the barcode check for their serial-number setting
                    // get a barcode line.
                    if (bvh.ValidationForAllBarcodeTypes(mbud.IsSerialNoProduct))
                    {
                        // The signed split is the same as in the stock ledger builder. For
                        // example, Qty -2 gives Outwards 2.
                        decimal Inwards = 0;
                        decimal Outwards = 0;

                        if (data.Qty < 0)
                        {
                            Outwards = -data.Qty;
                        }
                        else if (data.Qty > 0)
                        {
                            Inwards = data.Qty;
                        }

                        // RNo is passed in two argument positions, and PRate in two. ExpiryDate is
                        // parsed with Convert.ToDateTime and written as yyyy-MM-dd. A null
                        // ExpiryDate becomes DateTime.MinValue and is written as 0001-01-01, while
                        // an empty or unparsable string throws a FormatException.
                        System.Xml.Linq.XElement AccountingBarcodesXeleData = vdh.GetAccountingBarcodesXelementData(
                            _menuItemId, _transId, RNo, RNo,
                            _headerData.Branch.BaseData.Id, _headerData.Location.Id, _headerData.StorageBin.Id,
                            data.BarcodeNumber, data.Product.Id, data.Color.Id, data.Size.Id,
                            data.Brand.Id, data.Category.Id, data.SubCategory.Id, 0, Inwards, Outwards, data.PRate,
                            data.ConsignmentNo, data.PartNo2,
                            data.PRate, 0, 0, data.SalesRate,
                            _headerData.Currency.Id, _headerData.ExchangeRate, Convert.ToDateTime(data.ExpiryDate).ToString("yyyy-MM-dd"), data.MRP,//Expiry Date
                            data.Type.Id, data.SubType.Id, data.Style.Id, data.Variant.Id, data.MarginRate, data.SDiscRate,
                            data.Rack.Id, data.StyleNo, 0, 0, 0
                            );
                        // Lines keep grid order, and any RNo values skipped belong to rows that
                        // failed validation.
                        AccountingBarcodesXEle.Add(AccountingBarcodesXeleData);
                    }
                }
            }
            return AccountingBarcodesXEle;
        }
        #endregion

        #region Get Products Margin DataSet XElement

        /// <summary>
        /// Writes one margin line per body row with the purchase and sales rates. RNo is the row
        /// position that BodyFillingMarginDetailsValues matches on when the voucher is reloaded.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsMarginDetailsDataXElement()
        {
            // One helper is shared by all rows.
            VoucherDataHelper vdh = new VoucherDataHelper();
            System.Xml.Linq.XElement ProductsMarginXEle = new System.Xml.Linq.XElement("ProductsMarginDetails");
            // Counted the same way as GetProductsDataXElementRowWise, so margin line N lines up
            // with product line N when the document is reloaded.
            int RNo = 0;
            foreach (PhysicalStockEntryBodyData data in _physicalStockDataSource)
            {
                if (RNo < _physicalStockDataSource.Count)
                {
                    RNo++;

                    // PRate is passed once and SalesRate twice. The other numeric arguments are 0
                    // and the text argument is empty.
                    System.Xml.Linq.XElement ProductsMarginXEleData = vdh.GetProductMarginsXelementData(
                        _menuItemId, _transId, RNo, string.Empty,
                        0, 0, data.PRate, data.SalesRate,
                        0, data.SalesRate, 0, 0, 0, 0
                        );
                    // Each row, including the trailing blank row if present, gives one margin
                    // line.
                    ProductsMarginXEle.Add(ProductsMarginXEleData);
                }
            }
            return ProductsMarginXEle;
        }
        #endregion

        #region Get Pending DataSet XElement For Purchase


        /// <summary>
        /// A pending line is written only when the footer total is nonzero. A zero total gives an
        /// empty Pending element.
        /// </summary>
        public System.Xml.Linq.XElement GetPendingDataXElementForPSE()
        {
            // An empty Pending element is still returned when no line is written, so the section
            // is always present.
            System.Xml.Linq.XElement PendingXEle = new System.Xml.Linq.XElement("Pending");
            PartyMstData pmd = lh.GetPartyMstData(_headerData.Party.BaseData.Id);

            // Uses the footer total as last computed; this method does not recompute it. Call
            // UpdatePhysicalStockEntrySummaryData first, or a stale total decides whether a line
            // is written and what PendingValue holds.
            if (_physicalFooterData.Qty != 0)
            {
                int PendingType = 0;

                // The PhysicalStock pending type is set only for a positive total. A negative
                // total keeps type 0, and its size goes into PendingValue as a positive number.
                // For example, a total of -5 gives type 0 and value 5.
                if (_physicalFooterData.Qty > 0)
                {
                    PendingType = Convert.ToInt32(LandevelEnums.PendingType.PhysicalStock);
                }

                // Chosen before the element is built and written as PendingId.
                long PendingId = 0;
                // A footer with no pending id takes the next number from _pendingId, which
                // advances on every such call. A footer that already has an id keeps it.
                if (_physicalFooterData.FooterPendingId == 0)
                {
                    // The counter changes even if the caller discards the result. Building this
                    // twice for a footer without an id uses two numbers. The id drawn is not
                    // stored back into FooterPendingId.
                    _pendingId++;
                    PendingId = _pendingId;
                }
                else
                    PendingId = _physicalFooterData.FooterPendingId;

                // RNo is fixed at 1 and PendingItemId at 0 because the line covers the footer
                // total, not a single row. PendingBaseId is the party id and PendingBranchId the
                // header branch.
                System.Xml.Linq.XElement PendingDataXEle = new System.Xml.Linq.XElement("PendingData",
                                                            new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                            new System.Xml.Linq.XAttribute("TransId", _transId),
                                                            new System.Xml.Linq.XAttribute("PendingId", PendingId),
                                                            new System.Xml.Linq.XAttribute("RNo", 1),//For Footer 
                                                            new System.Xml.Linq.XAttribute("PendingTypeId", PendingType),
                                                            new System.Xml.Linq.XAttribute("PendingBranchId", _headerData.Branch.BaseData.Id),
                                                            new System.Xml.Linq.XAttribute("PendingBaseId", _headerData.Party.BaseData.Id),
                                                            new System.Xml.Linq.XAttribute("PendingItemId", 0),
                                                            new System.Xml.Linq.XAttribute("PendingValue", Math.Abs(_physicalFooterData.Qty)),
                                                            new System.Xml.Linq.XAttribute("PendingToBranchId", 0)
                                                            );
                PendingXEle.Add(PendingDataXEle);
            }

            // The element holds at most one PendingData child.
            return PendingXEle;
        }
        #endregion

        #region Get Hold Xml For PhysicalStockEntryBill

        /// <summary>
        /// Same header as GetHeaderDataXElement except that MenuItemId is the hold menu's id. Keep
        /// the two in step when attributes change.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElementForHold(int HoldmenuItemId)
        {
            // Carries the same voucher id, _transId, as a normal save; only the menu id differs.
            System.Xml.Linq.XElement HeaderXEle = new System.Xml.Linq.XElement("Header");

            // As in GetHeaderDataXElement, every header reference must be set. Date, LRDate and
            // BRSClearDate come from the same sources as in the normal header.
            System.Xml.Linq.XElement HeaderDataXEle = new System.Xml.Linq.XElement("HeaderData",
                                                        new System.Xml.Linq.XAttribute("MenuItemId", HoldmenuItemId),
                                                        new System.Xml.Linq.XAttribute("TransId", _transId),
                                                        new System.Xml.Linq.XAttribute("Date", _headerData.DateAsyyyyMMdd),
                                                        new System.Xml.Linq.XAttribute("DueDate", _headerData.DueDateAsString),
                                                        new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("LocationId", _headerData.Location.Id),
                                                        new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                        new System.Xml.Linq.XAttribute("AccountId", _headerData.Party.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("TaxTypeId", 0),
                                                        new System.Xml.Linq.XAttribute("PriceListId", _headerData.PriceList.Id),
                                                        new System.Xml.Linq.XAttribute("AgentId", 0),
                                                        new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                        new System.Xml.Linq.XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                                                        new System.Xml.Linq.XAttribute("ExecutiveId", _headerData.Executive.Id),
                                                        new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                        new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                        new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                        new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("AreaId", 0),
                                                        new System.Xml.Linq.XAttribute("BeatId", 0),
                                                        new System.Xml.Linq.XAttribute("RouteId", 0),
                                                        new System.Xml.Linq.XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
                                                        new System.Xml.Linq.XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
                                                        new System.Xml.Linq.XAttribute("RefBillNo", _headerData.RefBillNo),
                                                        new System.Xml.Linq.XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                                                        new System.Xml.Linq.XAttribute("LRNo", string.Empty),
                                                        new System.Xml.Linq.XAttribute("LRDate", DateTime.Now),
                                                        new System.Xml.Linq.XAttribute("Remarks", _headerData.Remarks),
                                                        new System.Xml.Linq.XAttribute("CSTAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("TaxClassId", _headerData.TaxClass.Id),
                                                        new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("BEDAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("Broker", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)),
                                                        new System.Xml.Linq.XAttribute("Vehicle", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Driver", string.Empty),
                                                        new System.Xml.Linq.XAttribute("CurrencyId", _headerData.Currency.Id),
                                                        new System.Xml.Linq.XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                                                        new System.Xml.Linq.XAttribute("BRSStatus", string.Empty),
                                                        new System.Xml.Linq.XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                        );
            HeaderXEle.Add(HeaderDataXEle);

            return HeaderXEle;
        }
        #endregion

        #region Get Products XML For PhysicalStockEntryBill Hold

        /// <summary>
        /// Same rows as GetProductsDataXElementRowWise except that MenuItemId is the hold menu's
        /// id. Keep the two in step.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWiseForHold(int HoldmenuItemId)
        {
            // An empty grid gives an empty Products element, exactly as in the normal builder.
            System.Xml.Linq.XElement ProductsXEle = new System.Xml.Linq.XElement("Products");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in _physicalStockDataSource)
            {
                // Numbered from 1 in grid order, like the normal builder, so a held voucher
                // reloads through BodyFillingValues and the margin matching the same way.
                RNo++;

                // Every attribute except MenuItemId matches the normal row builder, including Qty
                // times PRate for Gross, GrossMinusDisc, AssVal and Net, and today's date for
                // DueDate and Date1 to Date3.
                System.Xml.Linq.XElement ProductsDataXEle = new System.Xml.Linq.XElement("ProductsData",
                                                             new System.Xml.Linq.XAttribute("MenuItemId", HoldmenuItemId),
                                                             new System.Xml.Linq.XAttribute("TransId", _transId),
                                                             new System.Xml.Linq.XAttribute("RNo", RNo),
                                                             new System.Xml.Linq.XAttribute("PendingId", 0),
                                                             new System.Xml.Linq.XAttribute("ProductId", psd.Product.Id),
                                                             new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                                                             new System.Xml.Linq.XAttribute("UnitId", psd.Unit.Id),
                                                             new System.Xml.Linq.XAttribute("Qty", psd.Qty),
                                                                                                        new System.Xml.Linq.XAttribute("CF", psd.CF),
                                                             new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                                                             new System.Xml.Linq.XAttribute("FreeCF", 0),
                                                             new System.Xml.Linq.XAttribute("FreeQty", 0),
                                                             new System.Xml.Linq.XAttribute("MRP", psd.MRP),
                                                             new System.Xml.Linq.XAttribute("MRPAmount", 0),
                                                             new System.Xml.Linq.XAttribute("Rate", psd.PRate),
                                                             new System.Xml.Linq.XAttribute("Gross", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("DiscRate", 0),
                                                             new System.Xml.Linq.XAttribute("Disc", 0),
                                                             new System.Xml.Linq.XAttribute("AddlDiscRate", 0),
                                                             new System.Xml.Linq.XAttribute("AddlDisc", 0),
                                                             new System.Xml.Linq.XAttribute("GrossMinusDisc", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("AssVal", psd.Qty * psd.PRate),
                                                             new System.Xml.Linq.XAttribute("ServiceTaxRate", 0),
                                                             new System.Xml.Linq.XAttribute("ServiceTax", 0),
                                                                                                        new System.Xml.Linq.XAttribute("BEDRate", 0),
                                                             new System.Xml.Linq.XAttribute("BED", psd.PQty),
                                                             new System.Xml.Linq.XAttribute("EdCessRate", 0),
                                                             new System.Xml.Linq.XAttribute("EdCess", psd.Qty),
                                                                                                        new System.Xml.Linq.XAttribute("SHEdCessRate", 0),
                                                             new System.Xml.Linq.XAttribute("SHEdCess", psd.DQty),
                                                             new System.Xml.Linq.XAttribute("CSTRate", 0),
                                                             new System.Xml.Linq.XAttribute("CST", 0),
                                                             new System.Xml.Linq.XAttribute("VATRate", 0),
                                                             new System.Xml.Linq.XAttribute("VAT", 0),
                                                             new System.Xml.Linq.XAttribute("Net", psd.Qty * psd.PRate),
                                                                                                        new System.Xml.Linq.XAttribute("LocationId", 0),
                                                             new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                             new System.Xml.Linq.XAttribute("AgentId", 0),
                                                             new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                             new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                                                             new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                             new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                             new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                             new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                             new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                                                                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                                                             new System.Xml.Linq.XAttribute("AreaId", psd.Brand.Id),
                                                             new System.Xml.Linq.XAttribute("BeatId", psd.Category.Id),
                                                             new System.Xml.Linq.XAttribute("RouteId", psd.SubCategory.Id),
                                                             new System.Xml.Linq.XAttribute("LineInfo", psd.BarcodeNumber),
                                                                                                        new System.Xml.Linq.XAttribute("SizeId", psd.Size.Id),
                                                             new System.Xml.Linq.XAttribute("ColorId", psd.Color.Id),
                                                                                                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Narration1", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Narration2", psd.PartNo2),
                                                             new System.Xml.Linq.XAttribute("Narration3", psd.ConsignmentNo),
                                                             new System.Xml.Linq.XAttribute("Narration4", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Narration5", string.Empty),
                                                             new System.Xml.Linq.XAttribute("Date1", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                             new System.Xml.Linq.XAttribute("CustomsDutyRate", 0M),
                                                             new System.Xml.Linq.XAttribute("CustomsDuty", 0M),
                                                             new System.Xml.Linq.XAttribute("AddlDutyRate", 0M),
                                                             new System.Xml.Linq.XAttribute("AddlDuty", 0M),
                                                             new System.Xml.Linq.XAttribute("TypeId", psd.Type.Id),
                                                             new System.Xml.Linq.XAttribute("SubTypeId", psd.SubType.Id),
                                                             new System.Xml.Linq.XAttribute("StyleId", psd.Style.Id),
                                                             new System.Xml.Linq.XAttribute("VariantId", psd.Variant.Id),
                                                             new System.Xml.Linq.XAttribute("MarginRate", psd.MarginRate),
                                                             new System.Xml.Linq.XAttribute("SDiscRate", psd.SDiscRate),
                                                             new System.Xml.Linq.XAttribute("RackId", psd.Rack.Id),
                                                             new System.Xml.Linq.XAttribute("StyleNo", psd.StyleNo),
                                                             new System.Xml.Linq.XAttribute("UPLUG", 0)
                                                             );
                // Added in grid order, so RNo still equals the row's position.
                ProductsXEle.Add(ProductsDataXEle);
            }
            return ProductsXEle;
        }
        #endregion

        #endregion

        #region Filling Values
        /// <summary>
        /// Entry point used when a saved or held voucher is reopened. It passes straight through to
        /// FillingValuesForServer with the same flags.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(System.Xml.Linq.XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            #region FillingForServer

            // The two flags act independently. requiredClear decides whether the header is applied
            // and the body replaced, and editMode decides whether the saved TransId and Date are
            // kept. With requiredClear false the header is skipped, so editMode has no effect.
            FillingValuesForServer(editedDataXEle, requiredClear, editMode);

            #endregion
        }

        #region FillingValuesForServer
        /// <summary>
        /// Walks the document two levels down, root then its child elements then their sections,
        /// and acts on sections by name. Sections with any other name are ignored.
        /// </summary>
        public void FillingValuesForServer(System.Xml.Linq.XElement editedDataXEle, bool requiredClear, bool editMode)
        {
            // Sections are looked for two levels below the document root. Header, Products or
            // ProductsMarginDetails placed directly under the root are never seen.
            foreach (System.Xml.Linq.XElement HeaderXEleInFile in editedDataXEle.Elements())
            {
                // Sections are handled in document order, which is why Products must come before
                // ProductsMarginDetails.
                foreach (System.Xml.Linq.XElement HeaderXEleInHeader in HeaderXEleInFile.Elements())
                {

                    // XName.ToString includes any namespace in braces, so a section in a namespace
                    // does not equal the plain name and is ignored.
                    if (HeaderXEleInHeader.Name.ToString() == "Header")
                    {
                        // The header is applied only when requiredClear is set, so adding lines
                        // from another voucher keeps the current header.
                        if (requiredClear)
                        {
                            HeaderFillingValues(HeaderXEleInHeader, editMode);
                        }
                    }
                    else if (HeaderXEleInHeader.Name.ToString() == "Products")
                    {
                        // Products has to come before ProductsMarginDetails in the document. The
                        // margin pass matches on the RNo of rows already loaded, so if it ran
                        // first no row would match.
                        BodyFillingValues(HeaderXEleInHeader, requiredClear);

                        //Physical Stock Entry Footer Summary

                        UpdatePhysicalStockEntrySummaryData();
                    }
                    else if (HeaderXEleInHeader.Name.ToString() == "ProductsMarginDetails")
                    {
                        // Runs once for each ProductsMarginDetails section. Each section updates
                        // only the rows loaded by Products sections processed before it.
                        BodyFillingMarginDetailsValues(HeaderXEleInHeader);

                        //Physical Stock Entry Footer Summary

                        UpdatePhysicalStockEntrySummaryData();
                    }
                }
            }
        }
        #endregion

        #region HeaderFillingValues
        /// <summary>
        /// In edit mode the saved TransId and Date are kept, so the save updates the same voucher.
        /// Otherwise TransId 0 and today's date make it a new voucher that copies the old one.
        /// </summary>
        private void HeaderFillingValues(System.Xml.Linq.XElement headerXEle, bool editMode)
        {
            // Reads every child of Header with no check of its name. If there are several, each
            // overwrites the fields set by the one before, so the last one wins.
            foreach (var headerEle in headerXEle.Elements())
            {
                if (editMode)
                {
                    // In edit mode TransId and Date must be present. Reading Value from a missing
                    // attribute throws a NullReferenceException, and bad text throws a
                    // FormatException.
                    _transId = Convert.ToInt64(headerEle.Attribute("TransId").Value);
                    _headerData.Date = Convert.ToDateTime(headerEle.Attribute("Date").Value);
                }
                else
                {
                    // A zero TransId together with today's date gives the copy a fresh identity
                    // while every other header field comes from the saved voucher.
                    _transId = 0;
                    _headerData.Date = DateTime.Now;
                }

                // The branch is looked up in BranchList, not read from the database, so the result
                // depends on what that list holds at the time of the call.
                _headerData.Branch = lh.GetPartyMstDataByGivenList(headerEle.Attribute("BranchId").Value, BranchList);
                // Location and Currency are looked up from the attribute text as it stands. A
                // missing LocationId or CurrencyId attribute throws before the lookup.
                _headerData.Location = lh.GetCommonMstData(headerEle.Attribute("LocationId").Value);
                _headerData.Currency = lh.GetCommonMstData(headerEle.Attribute("CurrencyId").Value);
                // ExchangeRate is required and is read with Convert.ToDecimal. CurrencyId and
                // ExchangeRate are restored together here, so the save builders write both back
                // from the header.
                _headerData.ExchangeRate = Convert.ToDecimal(headerEle.Attribute("ExchangeRate").Value);

                // BinId may be absent. When it is, the current storage bin and EditBinId stay as
                // they are.
                if (headerEle.Attribute("BinId") != null)
                {
                    _headerData.StorageBin = lh.GetCommonMstData(headerEle.Attribute("BinId").Value);
                    // After this EditBinId matches StorageBin.Id until StorageBin is replaced.
                    // Without a BinId attribute both keep whatever they held before the reload.
                    _headerData.EditBinId = _headerData.StorageBin.Id;
                }

                // TransactedUser is optional; without it the header keeps its previous value.
                if (headerEle.Attribute("TransactedUser") != null)
                {
                    _headerData.TransactedUser = headerEle.Attribute("TransactedUser").Value;
                }

                #region With Ids

                // These two lookups are held only in locals and are not assigned to the header.
                CommonMstData accountDataById = lh.GetMasterDataFromDataBaseUsingMstId(headerEle.Attribute("AccountId").Value);
                CommonMstData contraAccountDataById = lh.GetMasterDataFromDataBaseUsingMstId(headerEle.Attribute("ContraAccountId").Value);
                // PriceList, VoucherType and Executive are required attributes resolved through
                // lh.GetCommonMstData. The Party and account references are not restored in this
                // method.
                _headerData.PriceList = lh.GetCommonMstData(headerEle.Attribute("PriceListId").Value);

                _headerData.VoucherType = lh.GetCommonMstData(headerEle.Attribute("VoucherTypeId").Value);
                _headerData.Executive = lh.GetCommonMstData(headerEle.Attribute("ExecutiveId").Value);

                // RefBillNo, RefBillDate and Remarks are required. RefBillDate goes through
                // Convert.ToDateTime, so empty text throws a FormatException.
                _headerData.RefBillNo = headerEle.Attribute("RefBillNo").Value;
                _headerData.RefBillDate = Convert.ToDateTime(headerEle.Attribute("RefBillDate").Value);
                _headerData.Remarks = headerEle.Attribute("Remarks").Value;
                #endregion
            }
        }
        #endregion

        #region Fill Products To Grid.

        /// <summary>
        /// Every call leaves the grid ending in one blank row, because
        /// AddNewRowToTheDataGridWithHeaderMstValues runs at the end.
        /// </summary>
        private void BodyFillingValues(System.Xml.Linq.XElement productsXEle, bool clearingRequired)
        {
            //Body Clear or Last Row Remove When ExecutedOn Add
            if (clearingRequired)
            {
                // The clearing branch drops every row. The other branch removes only the last row,
                // which should be the blank entry row. On an empty grid that removal throws
                // ArgumentOutOfRangeException, and if a real row is last, that row is lost.
                _physicalStockDataSource.Clear();
            }
            else
            {
                //Removed Default Added Blank Last Row
                _physicalStockDataSource.RemoveAt(_physicalStockDataSource.Count - 1);
            }

            // Only ProductsData children become rows; any other element under Products is skipped.
            foreach (System.Xml.Linq.XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsData")
                {
                    // Built the same way as the blank entry row, then filled from attributes, so
                    // any value not read below keeps the constructor default.
                    PhysicalStockEntryBodyData data = new PhysicalStockEntryBodyData(this);
                    // RNo is kept from the saved line so that BodyFillingMarginDetailsValues can
                    // find this row again.
                    data.RNo = Convert.ToInt32(productsDataXEle.Attribute("RNo").Value);
                    // Product is resolved by master id. Narration3 and Narration2 are read back
                    // into ConsignmentNo and PartNo2, the reverse of how the row builders write
                    // them.
                    data.Product = lh.GetMasterDataFromDataBaseUsingMstId(productsDataXEle.Attribute("ProductId").Value);
                    data.ConsignmentNo = productsDataXEle.Attribute("Narration3").Value;
                    data.PartNo2 = productsDataXEle.Attribute("Narration2").Value;
                    // AreaId, BeatId and RouteId hold Brand, Category and SubCategory, the same
                    // mapping the products XML builders write. Both sides must change together.
                    data.Brand = lh.GetCommonMstData(productsDataXEle.Attribute("AreaId").Value);
                    data.Category = lh.GetCommonMstData(productsDataXEle.Attribute("BeatId").Value);
                    data.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("RouteId").Value);
                    // TypeId, SubTypeId, StyleId and VariantId may be absent. When they are, the
                    // row keeps the values its constructor gave it.
                    if (productsDataXEle.Attribute("TypeId") != null)
                        data.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                    if (productsDataXEle.Attribute("SubTypeId") != null)
                        data.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                    if (productsDataXEle.Attribute("StyleId") != null)
                        data.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                    if (productsDataXEle.Attribute("VariantId") != null)
                        data.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);
                    // ColorId, SizeId, UnitId, CF, Qty, Rate and LineInfo are read without a
                    // presence check. A line missing any of them throws a NullReferenceException.
                    data.Color = lh.GetCommonMstData(productsDataXEle.Attribute("ColorId").Value);
                    data.Size = lh.GetCommonMstData(productsDataXEle.Attribute("SizeId").Value);

                    data.Unit = lh.GetCommonMstData(productsDataXEle.Attribute("UnitId").Value);
                    // CF is read before Qty because QtyInBase below multiplies the two.
                    data.CF = Convert.ToDecimal(productsDataXEle.Attribute("CF").Value);


                    // Date1 is optional. When present, its text is stored as ExpiryDate without
                    // parsing. The barcode builder parses it later with Convert.ToDateTime.
                    if (productsDataXEle.Attribute("Date1") != null)
                        data.ExpiryDate = productsDataXEle.Attribute("Date1").Value;

                    // PRate, SalesRate and CurrencyId are read only from the first child element
                    // of the line. A line with no child elements keeps the defaults for these
                    // three.
                    System.Xml.Linq.XElement VariantDetails = productsDataXEle.Elements().ToList() != null && productsDataXEle.Elements().ToList().Count > 0 ? productsDataXEle.Elements().ToList()[0] : null;
                    if (VariantDetails != null && VariantDetails.Attribute("CurrencyId") != null)
                        data.CurrencyId = Convert.ToInt64(productsDataXEle.Elements().ToList()[0].Attribute("CurrencyId").Value);

                    // Qty keeps its sign, so a loaded -3 lowers the footer total and goes to the
                    // Outwards side when the voucher is saved again.
                    data.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);
                    // Quantity in base units is Qty times CF. For example, 2 boxes with a CF of 12
                    // give 24.
                    data.QtyInBase = data.Qty * data.CF;
                    // The saved Rate is loaded into Rate, not PRate. PRate comes from the first
                    // child element here, or later from ProductsMarginDetails.
                    data.Rate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                    // MRP is optional; without it the row keeps its default MRP.
                    if (productsDataXEle.Attribute("MRP") != null)
                    {

                        data.MRP = Convert.ToDecimal(productsDataXEle.Attribute("MRP").Value);
                    }

                    // PRate and SalesRate are each taken only when the first child carries that
                    // attribute, so a child with only PRate leaves SalesRate at its default.
                    if (VariantDetails != null && VariantDetails.Attribute("PRate") != null)
                    { data.PRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("PRate").Value); }
                    if (VariantDetails != null && VariantDetails.Attribute("SalesRate") != null)
                    { data.SalesRate = Convert.ToDecimal(productsDataXEle.Elements().ToList()[0].Attribute("SalesRate").Value); }

                    // The barcode was saved under LineInfo, so it comes back here into LineInfo
                    // and not into BarcodeNumber.
                    data.LineInfo = productsDataXEle.Attribute("LineInfo").Value;

                    // Rows are appended in document order. Their RNo values come from the
                    // document, so they can repeat or skip numbers.
                    _physicalStockDataSource.Add(data);
                }
            }
            // Runs even when no ProductsData element was found, so the grid never ends this method
            // without a trailing blank row.
            AddNewRowToTheDataGridWithHeaderMstValues();
        }

        /// <summary>
        /// Appends an empty row for the next entry. The new row is built only with a reference to
        /// this view model.
        /// </summary>
        public void AddNewRowToTheDataGridWithHeaderMstValues()
        {
            // Created with only this view model, like the rows made during reload, so its fields
            // hold the body class defaults.
            PhysicalStockEntryBodyData data = new PhysicalStockEntryBodyData(this);
            // Appended last. BodyFillingValues relies on this position when it removes the last
            // row before adding lines from another voucher.
            _physicalStockDataSource.Add(data);
        }


        /// <summary>
        /// Applies the saved rate, Add and sales rate to the loaded row with the same RNo. Only the
        /// last match, the most recently loaded, is updated, and a margin line with no matching RNo
        /// is skipped.
        /// </summary>
        private void BodyFillingMarginDetailsValues(System.Xml.Linq.XElement productsXEle)
        {
            // Only ProductsMarginDetailsData children are applied; other element names are
            // skipped.
            foreach (System.Xml.Linq.XElement productsDataXEle in productsXEle.Elements())
            {
                if (productsDataXEle.Name.ToString() == "ProductsMarginDetailsData")
                {
                    // With an empty grid every margin line is skipped without reading its RNo.
                    if (_physicalStockDataSource.Count > 0)
                    {
                        //Getting data for particular RNo, then updating to that production
                        List<PhysicalStockEntryBodyData> psdList = (from item in _physicalStockDataSource.Where(x => x.RNo.Equals(Convert.ToInt32(productsDataXEle.Attribute("RNo").Value))) select item).Reverse().ToList();
                        // No loaded row with that RNo means the line is skipped. A missing RNo
                        // attribute throws while the rows are searched.
                        if (psdList.Count > 0)
                        {
                            // Each value is applied only when its attribute exists. For example,
                            // if rows with RNo 1 and 2 are followed by an added batch that also
                            // starts at RNo 1, a margin line with RNo 1 updates only the later
                            // row.
                            if (productsDataXEle.Attribute("Rate") != null) psdList[0].PRate = Convert.ToDecimal(productsDataXEle.Attribute("Rate").Value);
                            // The Add attribute is loaded into RatioWithVAT.
                            if (productsDataXEle.Attribute("Add") != null) psdList[0].RatioWithVAT = Convert.ToDecimal(productsDataXEle.Attribute("Add").Value);
                            if (productsDataXEle.Attribute("SalesRate") != null)
                            {
                                // The sales rate set here replaces any value that came from the
                                // first child element in BodyFillingValues.
                                psdList[0].SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Import Save


        /// <summary>
        /// Header for one imported voucher. The date, account and remarks come from the given row,
        /// and the rest comes from the current header.
        /// </summary>
        public System.Xml.Linq.XElement GetHeaderDataXElementForImportSave(PhysicalStockEntryBodyData data)
        {
            // One header is built for each imported row passed in. data.Account must be set, as
            // must the current header's Branch, Location, ContraAccount, PriceList, Currency and
            // StorageBin.
            System.Xml.Linq.XElement HeaderXEle = new System.Xml.Linq.XElement("Header");

            // Fields the normal header takes from the screen are fixed here. The VAT account,
            // round-off account, voucher type, executive and tax class are 0, RefBillNo is 0, and
            // RefBillDate and Waybill are empty. Date is the row's DateAsString and DueDate is
            // today as yyyy-MM-dd.
            System.Xml.Linq.XElement HeaderDataXEle = new System.Xml.Linq.XElement("HeaderData",
                                                        new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                        new System.Xml.Linq.XAttribute("TransId", _transId),
                                                        new System.Xml.Linq.XAttribute("Date", data.DateAsString),
                                                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                                                        new System.Xml.Linq.XAttribute("BranchId", _headerData.Branch.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("LocationId", _headerData.Location.Id),
                                                        new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                        new System.Xml.Linq.XAttribute("AccountId", data.Account.Id),
                                                        new System.Xml.Linq.XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
                                                        new System.Xml.Linq.XAttribute("VATAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("RoundoffAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("VoucherTypeId", 0),
                                                        new System.Xml.Linq.XAttribute("ExecutiveId", 0),
                                                        new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                        new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                        new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                        new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                        new System.Xml.Linq.XAttribute("AreaId", 0),
                                                        new System.Xml.Linq.XAttribute("BeatId", 0),
                                                        new System.Xml.Linq.XAttribute("RouteId", 0),
                                                        new System.Xml.Linq.XAttribute("TaxTypeId", 0),
                                                        new System.Xml.Linq.XAttribute("PriceListId", _headerData.PriceList.Id),
                                                        new System.Xml.Linq.XAttribute("AgentId", 0),
                                                        new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                        new System.Xml.Linq.XAttribute("OrderVNoId", 0),
                                                        new System.Xml.Linq.XAttribute("MRVNoId", 0),
                                                        new System.Xml.Linq.XAttribute("RefBillNo", 0),
                                                        new System.Xml.Linq.XAttribute("RefBillDate", string.Empty),
                                                        new System.Xml.Linq.XAttribute("LRNo", string.Empty),
                                                        new System.Xml.Linq.XAttribute("LRDate", DateTime.Now),
                                                        new System.Xml.Linq.XAttribute("Remarks", data.Remarks),
                                                        new System.Xml.Linq.XAttribute("CSTAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("TaxClassId", 0),
                                                        new System.Xml.Linq.XAttribute("ServiceTaxAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("BEDAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("EdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("SHEdCessAccountId", 0),
                                                        new System.Xml.Linq.XAttribute("Broker", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Waybill", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Vehicle", string.Empty),
                                                        new System.Xml.Linq.XAttribute("Driver", string.Empty),
                                                        new System.Xml.Linq.XAttribute("CurrencyId", _headerData.Currency.Id),
                                                        new System.Xml.Linq.XAttribute("ExchangeRateTypeId", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("ExchangeRate", _headerData.ExchangeRate),
                                                        new System.Xml.Linq.XAttribute("BinId", _headerData.StorageBin.Id),
                                                        new System.Xml.Linq.XAttribute("BRSStatus", string.Empty),
                                                        new System.Xml.Linq.XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                                                        );
            HeaderXEle.Add(HeaderDataXEle);

            // Returned as Header holding a single HeaderData, the same shape as the other header
            // builders.
            return HeaderXEle;
        }

        /// <summary>
        /// Builds rows from the given list rather than the grid, using each row's own Rate, Gross,
        /// MRPAmount, Executive, StorageBin and UPLUG. The grid builder instead derives Gross from
        /// Qty times PRate and takes the bin from the header.
        /// </summary>
        public System.Xml.Linq.XElement GetProductsDataXElementRowWiseForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            System.Xml.Linq.XElement ProductsXEle = new System.Xml.Linq.XElement("Products");

            // Counted over filterList, so the numbers restart at 1 for each list passed in,
            // regardless of where the rows sit in the grid.
            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                RNo++;

                // Overwrites the row's RNo with its position in filterList.
                // GetStockValuationDataXElementRowWiseForInputForImportSave reads psd.RNo, so this
                // method must run before it.
                psd.RNo = RNo;

                // Net equals Gross, and the discount and tax columns are double 0.00, which
                // XAttribute writes as 0. TypeId, SubTypeId, StyleId, VariantId, MarginRate and
                // SDiscRate are 0 whatever the row holds. DueDate is a DateTime value rather than
                // a yyyy-MM-dd string, and Date1 is the row's ExpiryDate text.
                System.Xml.Linq.XElement ProductsDataXEle = new System.Xml.Linq.XElement("ProductsData",
                                                                new System.Xml.Linq.XAttribute("MenuItemId", _menuItemId),
                                                                new System.Xml.Linq.XAttribute("TransId", _transId),
                                                                new System.Xml.Linq.XAttribute("RNo", RNo),
                                                                new System.Xml.Linq.XAttribute("PendingId", 0),
                                                                new System.Xml.Linq.XAttribute("ProductId", psd.Product.Id),
                                                                new System.Xml.Linq.XAttribute("ContraAccountId", 0),
                                                                new System.Xml.Linq.XAttribute("UnitId", psd.Unit.Id),
                                                                new System.Xml.Linq.XAttribute("Qty", psd.Qty),
                                                                                                        new System.Xml.Linq.XAttribute("CF", psd.CF),
                                                                new System.Xml.Linq.XAttribute("FreeUnitId", 0),
                                                                new System.Xml.Linq.XAttribute("FreeQty", 0),
                                                                new System.Xml.Linq.XAttribute("FreeCF", 0),
                                                                new System.Xml.Linq.XAttribute("MRP", psd.MRP),
                                                                new System.Xml.Linq.XAttribute("MRPAmount", psd.MRPAmount),
                                                                new System.Xml.Linq.XAttribute("Rate", psd.Rate),
                                                                new System.Xml.Linq.XAttribute("Gross", psd.Gross),
                                                                                                        new System.Xml.Linq.XAttribute("DiscRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("Disc", 0.00),
                                                                new System.Xml.Linq.XAttribute("AddlDiscRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("AddlDisc", 0.00),
                                                                new System.Xml.Linq.XAttribute("GrossMinusDisc", 0.00),
                                                                                                        new System.Xml.Linq.XAttribute("AssVal", 0.00),
                                                                new System.Xml.Linq.XAttribute("ServiceTaxRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("ServiceTax", 0.00),
                                                                                                        new System.Xml.Linq.XAttribute("BEDRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("BED", 0.00),
                                                                new System.Xml.Linq.XAttribute("EdCessRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("EdCess", 0.00),
                                                                                                        new System.Xml.Linq.XAttribute("SHEdCessRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("SHEdCess", 0.00),
                                                                new System.Xml.Linq.XAttribute("CSTRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("CST", 0.00),
                                                                new System.Xml.Linq.XAttribute("VATRate", 0.00),
                                                                new System.Xml.Linq.XAttribute("VAT", 0.00),
                                                                new System.Xml.Linq.XAttribute("Net", psd.Gross),
                                                                                                        new System.Xml.Linq.XAttribute("ExecutiveId", psd.Executive.Id),
                                                                new System.Xml.Linq.XAttribute("DepartmentId", 0),
                                                                new System.Xml.Linq.XAttribute("DivisionId", 0),
                                                                new System.Xml.Linq.XAttribute("ProjectId", 0),
                                                                new System.Xml.Linq.XAttribute("ProfitCentreId", 0),
                                                                new System.Xml.Linq.XAttribute("CostCentreId", 0),
                                                                                                        new System.Xml.Linq.XAttribute("BinId", psd.StorageBin.Id),
                                                                new System.Xml.Linq.XAttribute("WarehouseId", 0),
                                                                new System.Xml.Linq.XAttribute("AreaId", psd.Brand.Id),
                                                                new System.Xml.Linq.XAttribute("BeatId", psd.Category.Id),
                                                                new System.Xml.Linq.XAttribute("RouteId", psd.SubCategory.Id),
                                                                new System.Xml.Linq.XAttribute("LocationId", 0),
                                                                                                        new System.Xml.Linq.XAttribute("AgentId", 0),
                                                                new System.Xml.Linq.XAttribute("TransporterId", 0),
                                                            new System.Xml.Linq.XAttribute("LineInfo", psd.LineInfo),
                                                                                                        new System.Xml.Linq.XAttribute("SizeId", psd.Size.Id),
                                                                new System.Xml.Linq.XAttribute("ColorId", psd.Color.Id),
                                                                                                        new System.Xml.Linq.XAttribute("DueDate", DateTime.Now),
                                                                new System.Xml.Linq.XAttribute("Narration1", string.Empty),
                                                                new System.Xml.Linq.XAttribute("Narration2", psd.PartNo2),
                                                                                                        new System.Xml.Linq.XAttribute("Narration3", psd.ConsignmentNo),
                                                                new System.Xml.Linq.XAttribute("Narration4", string.Empty),
                                                                new System.Xml.Linq.XAttribute("Narration5", string.Empty),
                                                                new System.Xml.Linq.XAttribute("Date1", psd.ExpiryDate),
                                                                                                        new System.Xml.Linq.XAttribute("Date2", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                                                                        new System.Xml.Linq.XAttribute("Date3", DateTime.Now.ToString(("yyyy-MM-dd"))),
                                                                                                        new System.Xml.Linq.XAttribute("CustomsDutyRate", 0M),
                                                                new System.Xml.Linq.XAttribute("CustomsDuty", 0M),
                                                                new System.Xml.Linq.XAttribute("AddlDutyRate", 0M),
                                                                new System.Xml.Linq.XAttribute("AddlDuty", 0M),
                                                                new System.Xml.Linq.XAttribute("TypeId", 0),
                                                                new System.Xml.Linq.XAttribute("SubTypeId", 0),
                                                                new System.Xml.Linq.XAttribute("StyleId", 0),
                                                                new System.Xml.Linq.XAttribute("VariantId", 0),
                                                                new System.Xml.Linq.XAttribute("MarginRate", 0M),
                                                                new System.Xml.Linq.XAttribute("SDiscRate", 0M),
                                                                new System.Xml.Linq.XAttribute("RackId", psd.Rack.Id),
                                                                new System.Xml.Linq.XAttribute("StyleNo", psd.StyleNo),
                                                                new System.Xml.Linq.XAttribute("UPLUG", psd.UPLUG));
                // The products are in filterList order, which is the order the later ledger and
                // valuation builders also follow for the same list.
                ProductsXEle.Add(ProductsDataXEle);
            }
            return ProductsXEle;
        }


        /// <summary>
        /// Inward stock only, using QtyInBase and Gross, all dated at the header's AsAtDate rather
        /// than each row's date.
        /// </summary>
        public System.Xml.Linq.XElement GetStockLedgerDataXElementRowWiseForInputForOSForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            // An empty filterList gives an empty StockLedger element.
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockLedger");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                // Restarts at 1 for each call, so it matches the products RNo only when the same
                // list is passed to both.
                RNo++;

                // Quantity is QtyInBase and value is Gross, both on the inward side, with the
                // outward pair 0 and an empty barcode. For example, 2 boxes at CF 12 with Gross
                // 480 give inward 24 and 480.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                _transId, RNo,
                                                                _headerData.AsAtDateAsString,//Date
                                                                _headerData.Branch.BaseData.Id,
                                                                _headerData.Location.Id,
                                                                psd.Product.Id, psd.QtyInBase, psd.Gross, 0, 0,//Stock
                                                                psd.Size.Id, psd.Color.Id, _headerData.StorageBin.Id,
                                                                0, string.Empty, 0//0 for Entry
                                                                );

                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Value in base currency is Gross times the header exchange rate. For example, 100 at a
        /// rate of 1.5 gives 150.
        /// </summary>
        public System.Xml.Linq.XElement GetStockValuationDataXElementRowWiseForInputForOSForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockValuation");

            // Numbered from 1 over filterList, like the matching ledger builder.
            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                RNo++;

                // Dated at the header's AsAtDate like the OS ledger lines. The line carries the
                // header currency and exchange rate along with the converted value.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                    _transId, RNo,
                                                                    _headerData.AsAtDateAsString,//Date
                                                                    _headerData.StorageBin.Id,
                                                                    psd.Product.Id, psd.QtyInBase, psd.Gross, psd.Gross * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0
                                                                    );

                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }


        /// <summary>
        /// Inward stock dated by each row's own date.
        /// </summary>
        public System.Xml.Linq.XElement GetStockLedgerDataXElementRowWiseForInputForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            // Same shape as the OS ledger builder, but each line is dated by its row's own
            // DateAsString.
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockLedger");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                RNo++;

                // The inward pair is QtyInBase and Gross, the outward pair is 0, and the barcode
                // is empty. A row dated on a different day from the others gets its own date here.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                _transId, RNo,
                                                                psd.DateAsString,//Date
                                                                _headerData.Branch.BaseData.Id,
                                                                _headerData.Location.Id,
                                                                psd.Product.Id, psd.QtyInBase, psd.Gross, 0, 0,//Stock
                                                                psd.Size.Id, psd.Color.Id, _headerData.StorageBin.Id,
                                                                0, string.Empty, 0//0 for Entry
                                                                );

                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }
        /// <summary>
        /// Inward valuation dated by each row's own date. The base value is Gross times the header
        /// exchange rate, for example 80 at rate 2 gives 160.
        /// </summary>
        public System.Xml.Linq.XElement GetStockValuationDataXElementRowWiseForInputForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockValuation");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                // If GetProductsDataXElementRowWiseForImportSave ran on the same list first,
                // psd.RNo equals this counter. Otherwise psd.RNo holds whatever the row carried.
                RNo++;

                // Uses psd.RNo, which GetProductsDataXElementRowWiseForImportSave set, instead of
                // the local counter.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                _transId, psd.RNo, psd.DateAsString,//Date
                                                                _headerData.StorageBin.Id,
                                                                psd.Product.Id, psd.QtyInBase, psd.Gross, psd.Gross * _headerData.ExchangeRate, 0, 0, 0, _headerData.Currency.Id, _headerData.ExchangeRate, 0
                                                                );
                // Lines keep filterList order even when psd.RNo values are out of sequence.
                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Outward stock. The quantity and value go into the outward pair, and the inward pair is
        /// 0.
        /// </summary>
        public System.Xml.Linq.XElement GetStockLedgerDataXElementRowWiseForOutputForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            // An empty filterList gives an empty StockLedger element.
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockLedger");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                RNo++;

                // The inward pair is 0 and the outward pair is QtyInBase and Gross. For example,
                // QtyInBase 6 and Gross 150 give outward 6 and 150.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId,
                                                                _transId, RNo,
                                                                psd.DateAsString,//Date
                                                                _headerData.Branch.BaseData.Id,
                                                                _headerData.Location.Id,
                                                                psd.Product.Id, 0, 0, psd.QtyInBase, psd.Gross,//Stock
                                                                psd.Size.Id, psd.Color.Id, _headerData.StorageBin.Id,
                                                                0, string.Empty, 0//0 for Entry
                                                                );

                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }

        /// <summary>
        /// Outward valuation puts QtyInBase, Gross and Gross times the exchange rate in the outward
        /// columns.
        /// </summary>
        public System.Xml.Linq.XElement GetStockValuationDataXElementRowWiseForOutputForImportSave(List<PhysicalStockEntryBodyData> filterList)
        {
            // Numbered from 1 over filterList with the local counter, like the output ledger
            // builder.
            System.Xml.Linq.XElement StockLedgerXEle = new System.Xml.Linq.XElement("StockValuation");

            int RNo = 0;
            foreach (PhysicalStockEntryBodyData psd in filterList)
            {
                RNo++;

                // Outward values are QtyInBase, Gross and Gross times the header exchange rate,
                // and the inward three are 0. For example, Gross 200 at rate 2 gives 400 in base
                // currency.
                System.Xml.Linq.XElement StockLedgerDataXEle = new VoucherDataHelper().GetStockValuationDataXElement(_menuItemId,
                                                                    _transId, RNo,
                                                                    psd.DateAsString,
                                                                    _headerData.StorageBin.Id,
                                                                    psd.Product.Id, 0, 0, 0, psd.QtyInBase, psd.Gross, psd.Gross * _headerData.ExchangeRate, _headerData.Currency.Id, _headerData.ExchangeRate, 0
                                                                    );

                // Lines follow filterList order, one for each row.
                StockLedgerXEle.Add(StockLedgerDataXEle);
            }
            return StockLedgerXEle;
        }
        #endregion
        #endregion
        #endregion
    }
}
