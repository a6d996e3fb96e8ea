/*
 * Holds the screen state for a retail purchase voucher and for a physical stock check, and turns
 * that state into XML sections. The constructor loads master lists from the login session and the
 * list helper, then reads a digit-to-code map used to show purchase rates as coded text. For a
 * voucher, rows in _debodyDataSource are either rebuilt from saved XML by
 * FillValuesOfTheTransactionForTheEditedVoucherNo or filled by the screen, and the Get...XElement
 * builders walk that same list to emit header, product, ledger, stock ledger, barcode and margin
 * elements that share MenuItemId, TransId and a row number. For a stock check, scanned rows go
 * into the physical list and expected rows into the system list, and
 * ProductFillingValuesForDifferenceStockCheck writes signed difference lines into
 * _debodyDataSource for the PSC builders and the physical stock ledger builder to emit. Several
 * PSC builders change row quantities in place, so the order in which callers invoke them decides
 * what each one emits.
 */
namespace PrivoLia
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Drawing;
    using System.IO;

    using TalleTor.Constants;
    using TalleTor.DataModel;
    using TalleTor.Helpers;
    using TalleTor.LandevelEnums;
    using PrivoLia.TransactionsModel;
    using System.Xml.Linq;

    /// <summary>
    /// All state is held in public fields, and the body grids bind to ObservableCollection
    /// instances so that rows added here show up without a rebind. The footer collections each wrap
    /// one summary object that is updated in place, so the footer grid always sees a single row.
    /// </summary>
    public class RetailPurchaseVouchersMBViewModel
    {

        /// <summary>
        /// Set only in the constructor, and written as the MenuItemId attribute on every element
        /// that the XML builders emit.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Starts at 0. HeaderFillingValues sets it from the saved TransId in edit mode and resets
        /// it to 0 otherwise, and every builder stamps it on its rows as TransId.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Built in the constructor with a back reference to this instance. The validation methods
        /// and every XML builder read branch, location, accounts and date from here.
        /// </summary>
        public RPVHeaderData _headerData;
        public RPVBodyData _ProductsData;

        /// <summary>
        /// The body rows that all row builders walk in list order. For a voucher it holds product
        /// lines, and after a stock check it holds the signed difference lines. The row number each
        /// builder writes is the row's position in this list, counted from 1.
        /// </summary>
        public ObservableCollection<RPVDetailsDataForSuppliersBarcode> _debodyDataSource;
        /// <summary>
        /// Rows from scanning. ProductFillingValuesForPhysicalStockCheck merges repeated scans
        /// here, so each barcode, product, size and color combination normally appears once.
        /// </summary>
        public ObservableCollection<RPVDetailsDataForSuppliersBarcode> _physicalStockDataSource;
        /// <summary>
        /// Expected stock rows, added one per element by ProductFillingValuesForSystemStockCheck
        /// without merging.
        /// </summary>
        public ObservableCollection<RPVDetailsDataForSuppliersBarcode> _systemStockDataSource;
        public ObservableCollection<RPVDetailsDataForSuppliersBarcode> _differenceDataSource;
        /// <summary>
        /// Each footer source below holds exactly one summary object, added in the constructor, and
        /// its values are overwritten by UpdateSummaryData or UpdatePhysicalStockCheckSummaryData
        /// rather than being replaced.
        /// </summary>
        public ObservableCollection<RPVSummaryData> _footerDataSource;
        public RPVSummaryData _footerData;
        public RPVSummaryData _physicalFooterData;
        public RPVSummaryData _systemFooterData;
        public RPVSummaryData _differenceFooterData;
        public ObservableCollection<RPVSummaryData> _physicalFooterDataSource;
        public ObservableCollection<RPVSummaryData> _systemFooterDataSource;
        public ObservableCollection<RPVSummaryData> _differenceFooterDataSource;

        /// <summary>
        /// Created empty in the constructor.
        /// </summary>
        public List<SizeSetMstDataNew> SizeSetListNew;

        /// <summary>
        /// The party and account lists are searched by HeaderFillingValues when a saved voucher is
        /// reloaded. Their initializers here are replaced by FillHeaderMasterDataByLoginSession
        /// during construction.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        public List<PartyMstData> SalesAccountList = new List<PartyMstData>();
        public List<PartyMstData> VATAccountList = new List<PartyMstData>();
        public List<PartyMstData> RoundoffAccountList = new List<PartyMstData>();

        /// <summary>
        /// The common master lists below are filled from the login session list or from the list
        /// helper. The lists the session guard skips keep the empty list from their initializer.
        /// </summary>
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> SalesPriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();

        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        /// <summary>
        /// Has no initializer. It is assigned during construction and then queried by both stock
        /// check fill methods when they resolve a size id.
        /// </summary>
        public List<CommonMstData> SizeList;
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubCategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> AllProductsList = new List<CommonMstData>();

        /// <summary>
        /// Created first in the constructor, because the master data load and every id lookup in
        /// the reload methods go through it.
        /// </summary>
        ListHelper lh;
        /// <summary>
        /// Maps a single digit character to its code text. Once loading has finished, keys and
        /// values are each unique, so a coded rate can be mapped back digit by digit.
        /// </summary>
        public Dictionary<string, string> bCodeSpecificationList;
        
        /// <summary>
        /// The order matters: the header and body objects get a back reference to this instance
        /// before the lists are filled, and the round-off account is set after the master data is
        /// loaded.
        /// </summary>
        public RetailPurchaseVouchersMBViewModel(int menuItemId)
        {
            // This has to come before FillHeaderMasterDataByLoginSession, which calls lh for
            // several lists.
            this.lh = new ListHelper();
            this._menuItemId = menuItemId;
            this._headerData = new RPVHeaderData(this);
            this._ProductsData = new RPVBodyData(this);
            this._footerData = new RPVSummaryData();
            this._physicalFooterData = new RPVSummaryData();
            this._systemFooterData = new RPVSummaryData();
            this._differenceFooterData = new RPVSummaryData();
            this._debodyDataSource = new ObservableCollection<RPVDetailsDataForSuppliersBarcode>();
            this._physicalStockDataSource = new ObservableCollection<RPVDetailsDataForSuppliersBarcode>();
            this._systemStockDataSource = new ObservableCollection<RPVDetailsDataForSuppliersBarcode>();
            this._differenceDataSource = new ObservableCollection<RPVDetailsDataForSuppliersBarcode>();
            this._footerDataSource = new ObservableCollection<RPVSummaryData>();
            // The footer grid binds to _footerDataSource and shows _footerData as its only row.
            // UpdateSummaryData changes that object's values without replacing it, so the grid
            // keeps showing the same row.
            this._footerDataSource.Add(_footerData);
            this._physicalFooterDataSource = new ObservableCollection<RPVSummaryData>();
            this._systemFooterDataSource = new ObservableCollection<RPVSummaryData>();
            this._differenceFooterDataSource = new ObservableCollection<RPVSummaryData>();
            // The three stock check footers follow the same one-object pattern, and
            // UpdatePhysicalStockCheckSummaryData writes only their Qty.
            this._physicalFooterDataSource.Add(_physicalFooterData);
            this._systemFooterDataSource.Add(_systemFooterData);
            this._differenceFooterDataSource.Add(_differenceFooterData);

            this.SizeSetListNew = new List<SizeSetMstDataNew>();          
            // Master lists are loaded before the round-off account is set, because the general
            // settings read there are independent of them while the header lookups later depend on
            // these lists.
            this.FillHeaderMasterDataByLoginSession();
            this.SetRoundoffAccountByLoginUserSession();
            // The map must exist before GetBarcodeSpecificationData runs, because that method
            // reads it for duplicate checks and adds to it. It stays empty if the specification
            // file is absent, which makes every coded rate text empty.
            this.bCodeSpecificationList = new Dictionary<string, string>();
            this.GetBarcodeSpecificationData();
        }

        /// <summary>
        /// Picks the round-off account from the general settings. When DoNotPostToSaleAccount is 1
        /// it uses the configured sales round-off account, and otherwise it uses the header contra
        /// account. The constructor calls this before any contra account is chosen.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // The general settings object is read directly, so it must already be loaded in the
            // login session before this view model is built.
            var genSetData = LoginUserSession._getGeneralSettingsData;

            if (genSetData.DoNotPostToSaleAccount == 1)
            {
                // With DoNotPostToSaleAccount at 1 the configured sales round-off account is used.
                // For example, a settings value of 0 falls through to the contra account branch
                // below.
                this._headerData.RoundoffAccount = genSetData.SalesRoundoffAccount;
            }
            else
            {
                this._headerData.RoundoffAccount = this._headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Party, branch and account lists are reset to empty here and are never filled in this
        /// class. Brand and the lists after it are queried even when the session list is empty,
        /// which would throw if that list were null.
        /// </summary>
        void FillHeaderMasterDataByLoginSession()
        {
            this.BranchList = new List<PartyMstData>();
            this.PartyList = new List<PartyMstData>();
            this.ContraAccountList = new List<PartyMstData>();
            this.SalesAccountList = new List<PartyMstData>();
            this.VATAccountList = new List<PartyMstData>();
            this.RoundoffAccountList = new List<PartyMstData>();

            // Only this group of lists is guarded by the null and count check. When the guard
            // fails they keep the empty lists from their field initializers.
            if (LoginUserSession._LoginMstDataList != null && LoginUserSession._LoginMstDataList.Count > 0)
            {
                // Each session list query keeps only rows of the requested type whose Inactive and
                // GroupId are both 0.
                this.LocationList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Location)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                this.VoucherTypeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.VoucherType)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                this.ExecutiveList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Executive)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                this.TaxClassList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.TaxClass)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                this.PriceListList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.PriceList)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                // Uses the same PriceList type filter as PriceListList, so both lists hold the
                // same entries. The header chooses one as PriceList and one as SalesPriceList, and
                // GetHeaderDataXElement writes the latter as MRVNoId.
                this.SalesPriceListList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.PriceList)) && x.Inactive == 0 && x.GroupId == 0).ToList();
                this.UnitList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Uom)) && x.Inactive == 0 && x.GroupId == 0).ToList();
            }

            this.BrandList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Brand)) && x.Inactive == 0 && x.GroupId == 0).ToList();
            this.CategoryList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Category)) && x.Inactive == 0 && x.GroupId == 0).ToList();
            // These five lists come from the list helper by type rather than from the session
            // list, so no Inactive or GroupId filter is applied here.
            this.SubCategoryList = lh.GetCommonMstDataList(MstTypeId.SubCategory);
            this.TypeList = lh.GetCommonMstDataList(MstTypeId.Type);
            this.SubTypeList = lh.GetCommonMstDataList(MstTypeId.SubType);
            this.StyleList = lh.GetCommonMstDataList(MstTypeId.Style);
            this.VariantList = lh.GetCommonMstDataList(MstTypeId.Variant);
            this.ColorList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Color)) && x.Inactive == 0 && x.GroupId == 0).ToList();
            // Sizes use != 1 rather than == 0, so rows with other Inactive or GroupId values are
            // also kept.
            this.SizeList = LoginUserSession._LoginMstDataList.Where(x => x.TypeId.Equals(Convert.ToInt32(MstTypeId.Size)) && x.Inactive != 1 && x.GroupId != 1).ToList();
            // Only the first 50 products and masters are loaded up front.
            this.ProductList = lh.GetTop50ItemMstDataList(MstTypeId.Product);
            // AllProductsList is also capped at 50 by the helper call, with the UnblockedBoth
            // master type passed through.
            this.AllProductsList = lh.GetTop50MastersFromDataBase(MstTypeId.Product, MasterType.UnblockedBoth);
        }

      

        /// <summary>
        /// A purchase header needs branch, party, contra account and location to be set with
        /// positive ids, plus a date. This does not cover every field that GetHeaderDataXElement
        /// reads.
        /// </summary>
        public bool HeaderValidation()
        {
            // The null checks come first so the Id reads below are never made on a null reference.
            // The && operator stops at the first null.
            if (this._headerData.Branch != null && this._headerData.Party != null && this._headerData.ContraAccount != null && this._headerData.Location != null)
            {
                // Branch, party and contra account are party masters, read through BaseData.Id,
                // while location is a common master read through Id. An id of 0 fails the check,
                // so a placeholder selection with id 0 still counts as not chosen.
                if (!string.IsNullOrEmpty(this._headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0 && this._headerData.Party.BaseData.Id > 0
                && this._headerData.ContraAccount.BaseData.Id > 0 && this._headerData.Location.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An opening stock header needs only branch, location and date.
        /// </summary>
        public bool OpeningStockHeaderValidation()
        {
            // Party and contra account are not needed here. For example, a header with branch id
            // 3, location id 7 and a date passes even with no party selected.
            if (this._headerData.Branch != null && this._headerData.Location != null)
            {
                if (!string.IsNullOrEmpty(this._headerData.DateAsyyyyMMdd) && _headerData.Branch.BaseData.Id > 0
                    && this._headerData.Location.Id > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true once at least one row exists. The contents of the rows are not checked, so
        /// a single blank row passes.
        /// </summary>
        public bool BodyValidation()
        {
            if (this._debodyDataSource.Count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Every reference on the header is dereferenced without a check. VATAccount,
        /// RoundoffAccount, PriceList, SalesPriceList, VoucherType, Executive, TaxClass and
        /// StorageBin must all be set, and HeaderValidation checks none of them.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The output is a Header element with one HeaderData child. HeaderFillingValues walks
            // the children of Header and reads the attributes of each one, which matches this
            // shape.
            var headerXEle = new XElement("Header");
            // Many ids are fixed at 0 and ExchangeRate at 1. Inclusive goes out under OrderVNoId,
            // the sales price list id under MRVNoId and BillMargin under Waybill, and
            // HeaderFillingValues reads MRVNoId and Waybill back into the same header fields.
            // LRDate is written as the current time.
            var headerData = new XElement("HeaderData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("Date", _headerData.DateAsyyyyMMdd),
               new XAttribute("DueDate", _headerData.DueDateAsString),
               new XAttribute("BranchId", _headerData.Branch.BaseData.Id),
               new XAttribute("LocationId", _headerData.Location.Id),
               new XAttribute("WarehouseId", 0),
               new XAttribute("AccountId", _headerData.Party.BaseData.Id),
               new XAttribute("ContraAccountId", _headerData.ContraAccount.BaseData.Id),
               new XAttribute("VATAccountId", _headerData.VATAccount.BaseData.Id),
               new XAttribute("RoundoffAccountId", _headerData.RoundoffAccount.BaseData.Id),
               new XAttribute("TaxTypeId", 0),
               new XAttribute("PriceListId", _headerData.PriceList.Id),
               new XAttribute("AgentId", 0),
               new XAttribute("TransporterId", 0),
               new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
               new XAttribute("ExecutiveId", _headerData.Executive.Id),
               new XAttribute("DepartmentId", 0),
               new XAttribute("DivisionId", 0),
               new XAttribute("ProjectId", 0),
               new XAttribute("ProfitCentreId", 0),
               new XAttribute("CostCentreId", 0),
               new XAttribute("AreaId", 0),
               new XAttribute("BeatId", 0),
               new XAttribute("RouteId", 0),
               new XAttribute("OrderVNoId", Convert.ToInt32(_headerData.Inclusive)),
               new XAttribute("MRVNoId", _headerData.SalesPriceList.Id),
               new XAttribute("RefBillNo", _headerData.RefBillNo),
               new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
               new XAttribute("LRNo", string.Empty),
               new XAttribute("LRDate", DateTime.Now),
               new XAttribute("Remarks", _headerData.Remarks),
               new XAttribute("CSTAccountId", 0),
              new XAttribute("TaxClassId", _headerData.TaxClass.Id),
               new XAttribute("ServiceTaxAccountId", 0),
               new XAttribute("BEDAccountId", 0),
               new XAttribute("EdCessAccountId", 0),
               new XAttribute("SHEdCessAccountId", 0),
               new XAttribute("Broker", string.Empty),
               new XAttribute("Waybill", Convert.ToString(_headerData.BillMargin)),
               new XAttribute("Vehicle", string.Empty),
               new XAttribute("Driver", string.Empty),
               new XAttribute("CurrencyId", 0),
               new XAttribute("ExchangeRateTypeId", 0),
               new XAttribute("ExchangeRate", 1),
               new XAttribute("BinId", _headerData.StorageBin.Id),
               new XAttribute("BRSStatus", string.Empty),
               new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
               );

            // Single child only. Any extra HeaderData child would make HeaderFillingValues apply
            // both, with the later child's values remaining.
            headerXEle.Add(headerData);
            return headerXEle;
        }

        /// <summary>
        /// RNo numbers the rows from 1 in body order. The ledger, stock ledger, barcode and margin
        /// builders number them the same way, so the body list must not change between these calls.
        /// </summary>
        public XElement GetProductsDataXElementRowWise()
        {
            // productIndex is local to each builder, so every call restarts numbering at 1.
            var productsXEle = new XElement("Products");
            var productIndex = 0;

            foreach (var data in this._debodyDataSource)
            {
                // The counter is raised before the element is built, so the first row gets RNo 1
                // and the nth row gets RNo n.
                productIndex = productIndex + 1;

                // Each row needs Product with a base unit, ContraAccount, SizeCommonMstData and
                // Color set, because they are read directly. UnitId comes from the product's base
                // unit rather than the row's Unit, the bin comes from the header, and the due date
                // and date fields are today's date in yyyy-MM-dd.
                var productsDataXEle = new XElement("ProductsData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", productIndex),
                new XAttribute("PendingId", 0),
                new XAttribute("ProductId", data.Product.BaseData.Id),
                new XAttribute("ContraAccountId", data.ContraAccount.BaseData.Id),
                new XAttribute("UnitId", data.Product.BaseUnit.Id),
                new XAttribute("Qty", data.Qty),
                new XAttribute("CF", data.CF),
                new XAttribute("FreeUnitId", 0),
                new XAttribute("FreeCF", 0),
                new XAttribute("FreeQty", 0),
                new XAttribute("MRP", data.MRP),
                new XAttribute("MRPAmount", data.MRP),
                new XAttribute("Rate", data.Rate),
                new XAttribute("Gross", data.Gross),
                new XAttribute("DiscRate", data.DiscRate),
                new XAttribute("Disc", data.Disc),
                new XAttribute("AddlDiscRate", data.SDiscRate),
                new XAttribute("AddlDisc", data.SalesRate),
                new XAttribute("GrossMinusDisc", data.GrossMinusDisc),
                new XAttribute("AssVal", data.AssVal),
                new XAttribute("ServiceTaxRate", data.STRate),
                new XAttribute("ServiceTax", data.ST),
                new XAttribute("BEDRate", 0),
                new XAttribute("BED", 0),
                new XAttribute("EdCessRate", data.EdCessRate),
                new XAttribute("EdCess", data.EdCess),
                new XAttribute("SHEdCessRate", data.SHEdCessRate),
                new XAttribute("SHEdCess", data.SHEdCess),
                new XAttribute("CSTRate", data.CSTRate),
                new XAttribute("CST", data.CST),
                new XAttribute("VATRate", data.VATRate),
                new XAttribute("VAT", data.VAT),
                new XAttribute("Net", data.Net),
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
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("AreaId", 0),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("LineInfo", data.BarcodeNumber),
                new XAttribute("SizeId", data.SizeCommonMstData.Id),
                new XAttribute("ColorId", data.Color.Id),
                new XAttribute("DueDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Narration1", string.Empty),
                new XAttribute("Narration2", string.Empty),
                new XAttribute("Narration3", string.Empty),
                new XAttribute("Narration4", string.Empty),
                new XAttribute("Narration5", string.Empty),
                new XAttribute("Date1", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Date2", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Date3", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("CustomsDutyRate", decimal.Zero),
                new XAttribute("CustomsDuty", decimal.Zero),
                new XAttribute("AddlDutyRate", decimal.Zero),
                new XAttribute("AddlDuty", decimal.Zero),
                new XAttribute("TypeId", 0),
                new XAttribute("SubTypeId", 0),
                new XAttribute("StyleId", 0),
                new XAttribute("VariantId", 0),
                new XAttribute("MarginRate", decimal.Zero),
                new XAttribute("SDiscRate", decimal.Zero),
                new XAttribute("RackId", 0),
                new XAttribute("StyleNo", string.Empty),
                new XAttribute("UPLUG", 0)
                );
                // Rows are added in body order, so the RNo values in the output run from 1 to the
                // row count without gaps.
                productsXEle.Add(productsDataXEle);
            }
            return productsXEle;
        }

        public XElement GetLedgerDataXElementRowWise()
        {
            // Unlike the product builder, this one can emit several elements for one row, or none
            // at all, all carrying that row's productIndex.
            var ledgerXEle = new XElement("Ledger");
            var productIndex = 0;
            foreach (var productsData in this._debodyDataSource)
            {
                // The counter advances for every row, even one that posts nothing, so ledger row
                // numbers stay in step with the product rows. For example, if row 2 has all
                // amounts at zero, the next posting still uses 3.
                productIndex = productIndex + 1;

                // Posts up to five ledger lines per row, and each amount is posted only when it is
                // non-zero. The tax lines use the row's own account id when it is positive and
                // otherwise fall back to the header contra account.
                if (productsData.AssVal != decimal.Zero)
                {
                    // The assessable value is always posted to the header contra account, with
                    // header branch, party and date.
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, productIndex, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, _headerData.ContraAccount.BaseData.Id, 0, productsData.AssVal, productsData.LineInfo, 0, decimal.Zero, decimal.Zero);
                }
                if (productsData.ST != decimal.Zero)
                {
                    // Starts at 0 and is always replaced by one branch or the other, so the
                    // posting never uses 0 unless the header contra id is 0.
                    long stAccountId = 0;
                    if (productsData.STAccountId > 0)
                    {
                        stAccountId = productsData.STAccountId;
                    }
                    else
                    {
                        stAccountId = this._headerData.ContraAccount.BaseData.Id;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, productIndex, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, stAccountId, 0, productsData.ST, productsData.LineInfo, 0, decimal.Zero, decimal.Zero);
                }

                if (productsData.EdCess != decimal.Zero)
                {
                    long edCessAccountId = 0;
                    if (productsData.EdCessAccountId > 0)
                    {
                        edCessAccountId = productsData.EdCessAccountId;
                    }
                    else
                    {
                        edCessAccountId = this._headerData.ContraAccount.BaseData.Id;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, productIndex, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, edCessAccountId, 0, productsData.EdCess, productsData.LineInfo, 0, decimal.Zero, decimal.Zero);
                }
       
                if (productsData.SHEdCess != decimal.Zero)
                {
                    long shEdCessAccountId = 0;
                    if (productsData.SHEdCessAccountId > 0)
                    {
                        shEdCessAccountId = productsData.SHEdCessAccountId;
                    }
                    else
                    {
                        shEdCessAccountId = this._headerData.ContraAccount.BaseData.Id;
                    }
                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, productIndex, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, shEdCessAccountId, 0, productsData.SHEdCess, productsData.LineInfo, 0, decimal.Zero, decimal.Zero);
                }

                // VAT and CST share one posting. When both are non-zero, only VAT is posted and
                // the CST amount is not.
                if (productsData.VAT != decimal.Zero || productsData.CST != decimal.Zero)
                {
                    // For example, a row with VAT 0 and CST 4 and a CSTAccountId of 0 posts 4
                    // against the header contra account, while a row with VAT 18 and VATAccountId
                    // 55 posts 18 against account 55.
                    decimal amount = default(decimal);
                    long vatAccountId = 0;
                    if (productsData.VAT != decimal.Zero)
                    {
                        if (productsData.VATAccountId > 0)
                        {
                            vatAccountId = productsData.VATAccountId;
                        }
                        else
                        {
                            vatAccountId = this._headerData.ContraAccount.BaseData.Id;
                        }
                        amount = productsData.VAT;
                    }
                    else
                    {
                        if (productsData.CSTAccountId > 0)
                        {
                            vatAccountId = productsData.CSTAccountId;
                        }
                        else
                        {
                            vatAccountId = this._headerData.ContraAccount.BaseData.Id;
                        }
                        amount = productsData.CST;
                    }


                    new VoucherDataHelper().AddLedgerDataXElement(ledgerXEle, _menuItemId, _transId, productIndex, _headerData.DateAsyyyyMMdd, _headerData.Branch.BaseData.Id, _headerData.Party.BaseData.Id, vatAccountId, 0, amount, productsData.LineInfo, 0, decimal.Zero, decimal.Zero);
                }

            }

            return ledgerXEle;
        }

        public XElement GetStockLedgerDataXElementRowWiseForInput()
        {
            // One stock ledger element is emitted per body row, numbered like the product rows.
            var stockLedgerXEle = new XElement("StockLedger");
            var productIndex = 0;
            foreach (var productsData in this._debodyDataSource)
            {
                // The numbering matches GetProductsDataXElementRowWise as long as the body is
                // unchanged between the two calls.
                productIndex = productIndex + 1;

                // The stock ledger posts QtyInBase and uses Gross as the value, not the quantity
                // shown on screen.
                XElement stockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, productIndex, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                    _headerData.Location.Id, productsData.Product.BaseData.Id, productsData.QtyInBase, productsData.Gross, 0, 0, productsData.SizeCommonMstData.Id, productsData.Color.Id, 0, 0, productsData.BarcodeNumber, 0);

                stockLedgerXEle.Add(stockLedgerDataXEle);
            }
            return stockLedgerXEle;
        }

        public XElement GetProductsBarcodeDataXElementRowWise()
        {
            // One element per body row. Brand, Category, SubCategory, Type, SubType, Style and
            // Variant must all be set on each row, because their Id is read directly.
            var productsBarcodeXEle = new XElement("ProductsBarcode");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                // RNo here is the body position, while RefRowNo carries the row's own ReferenceRNo
                // value.
                productIndex = productIndex + 1;

                var productsBarcodeDataXEle = new XElement("ProductsBarcodeData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("RNo", productIndex),
                new XAttribute("RefRowNo", data.ReferenceRNo),
                new XAttribute("Barcode", data.BarcodeNumber),
                new XAttribute("PendingId", 0),
                new XAttribute("ProductId", data.Product.BaseData.Id),
                new XAttribute("BatchId", 0),
                new XAttribute("ColorId", data.Color.Id),
                new XAttribute("SizeId", data.SizeCommonMstData.Id),
                new XAttribute("BrandId", data.Brand.Id),
                new XAttribute("CategoryId", data.Category.Id),
                new XAttribute("SubCategoryId", data.SubCategory.Id),
                new XAttribute("TypeId", data.Type.Id),
                new XAttribute("SubTypeId", data.SubType.Id),
                new XAttribute("StyleId", data.Style.Id),
                new XAttribute("VariantId", data.Variant.Id),
                new XAttribute("Qty", data.Qty),
                new XAttribute("Rate", data.Rate),
                new XAttribute("Margin", data.Margin),
                new XAttribute("StyleNo", data.StyleNo),
                new XAttribute("SalesRate", data.SalesRate),
                new XAttribute("SDiscRate", decimal.Zero)
                );
                productsBarcodeXEle.Add(productsBarcodeDataXEle);
            }
            return productsBarcodeXEle;
        }

        public XElement GetHeaderValidationData()
        {
            // The attribute names differ from the header field names: TotalQty holds
            // TotalValidationQty, and AddValue and LessValue hold Add and Less.
            // HeaderValidDataFillingValues reverses this mapping on reload.
            var headerValidationXEle = new XElement("HeaderValidation");
            var headerValidationData = new XElement("HeaderValidationData",
               new XAttribute("MenuItemId", _menuItemId),
               new XAttribute("TransId", _transId),
               new XAttribute("TotalQty", _headerData.TotalValidationQty),
               new XAttribute("TotalDisc", _headerData.TotalDisc),
               new XAttribute("AddValue", _headerData.Add),
               new XAttribute("LessValue", _headerData.Less)
               );
            headerValidationXEle.Add(headerValidationData);
            return headerValidationXEle;
        }

        public XElement GetProductMarginXElementRowWise()
        {
            // One margin element per body row, carrying the row's margin figures as they are, with
            // no calculation here.
            var productMarginXEle = new XElement("ProductMargin");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                // Numbered the same way as the product and barcode builders, so RNo ties a margin
                // row to its product row.
                productIndex = productIndex + 1;
                var productMarginDataXEle = new XElement("ProductMarginData",
                new XAttribute("MenuItemId", this._menuItemId),
                new XAttribute("TransId", this._transId),
                new XAttribute("RNo", productIndex),
                new XAttribute("Barcode", data.BarcodeNumber),
                new XAttribute("PendingId", 0),
                new XAttribute("ProductId", data.Product.BaseData.Id),
                new XAttribute("Qty", data.Qty),
                new XAttribute("Rate", data.Rate),
                new XAttribute("Margin", data.Margin),
                new XAttribute("MarginAmt", data.MarginAmount),
                new XAttribute("Add", data.Add),
                new XAttribute("Less", data.Less),
                new XAttribute("NetMarginAmt", data.NetMarginAmount),
                new XAttribute("NetMargin", data.NetMargin),
                new XAttribute("SalesRate", data.SalesRate)
                );
                productMarginXEle.Add(productMarginDataXEle);
            }
            return productMarginXEle;
        }

        /// <summary>
        /// This mutates the source rows: negative quantities are flipped to positive for good. Any
        /// builder that runs after this one and relies on the sign will see only positive
        /// quantities, so the call order matters.
        /// </summary>
        public XElement GetStockLedgerAttributesXElementRowWiseForPSC()
        {
            // Every body row is emitted here, so row numbering follows body position as in the
            // voucher builders.
            var stockLedgerAttributesXEle = new XElement("SLAttributes");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                if (data.Qty < decimal.Zero)
                {
                    data.Qty = -data.Qty;
                }
                // RNo counts every row here. The PB and PBSales builders count only the rows they
                // emit, so the same row can have different numbers across these outputs.
                productIndex = productIndex + 1;
                var stockLedgerAttributesDataXEle = new XElement("SLAttributesData",
                 new XAttribute("MenuItemId", _menuItemId),
                 new XAttribute("TransId", _transId),
                 new XAttribute("RNo", productIndex),
                 new XAttribute("RefRowNo", data.ReferenceRNo),
                 new XAttribute("Barcode", data.BarcodeNumber),
                 new XAttribute("PendingId", 0),
                 new XAttribute("ProductId", data.Product.BaseData.Id),
                 new XAttribute("BatchId", 0),
                 new XAttribute("ColorId", data.Color.Id),
                 new XAttribute("SizeId", data.SizeCommonMstData.Id),
                 new XAttribute("BrandId", data.Brand.Id),
                 new XAttribute("CategoryId", data.Category.Id),
                 new XAttribute("SubCategoryId", data.SubCategory.Id),
                 new XAttribute("TypeId", data.Type.Id),
                 new XAttribute("SubTypeId", data.SubType.Id),
                 new XAttribute("StyleId", data.Style.Id),
                 new XAttribute("VariantId", data.Variant.Id),
                 new XAttribute("Qty", data.Qty),
                 new XAttribute("Rate", data.Rate),
                 new XAttribute("Margin", decimal.Zero),
                 new XAttribute("StyleNo", data.StyleNo),
                 new XAttribute("SalesRate", data.SalesRate),
                 new XAttribute("PartNo2", string.Empty)
                );
                stockLedgerAttributesXEle.Add(stockLedgerAttributesDataXEle);
            }
            return stockLedgerAttributesXEle;
        }

      

        /// <summary>
        /// Only negative-quantity lines, which are stock shortages, are written here as sales-side
        /// rows, and each is flipped positive as it goes. RNo counts only the rows that are
        /// emitted. If GetStockLedgerAttributesXElementRowWiseForPSC has already run, no quantity
        /// is negative and this returns an empty element.
        /// </summary>
        public XElement GetProductsBarcodeSalesDataXElementRowWiseForPSC()
        {
            // Emits only shortage rows, each marked with the header location.
            var productsBarcodeSalesXEle = new XElement("PBSales");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                // Zero-quantity rows fail both this test and the PB builder's test, so they appear
                // only in the attribute and stock ledger outputs.
                if (data.Qty < decimal.Zero)
                {
                    // The flip is made on the shared row before numbering, so the value written as
                    // Qty is the positive size of the shortage.
                    data.Qty = -data.Qty;

                    // For example, with rows of quantity -2, 3 and -1 and no earlier flip, this
                    // emits two elements with RNo 1 and 2 for quantities 2 and 1.
                    productIndex = productIndex + 1;

                    var productsBarcodeSalesDataXEle = new XElement("PBSalesData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", productIndex),
                     new XAttribute("RefRowNo", data.ReferenceRNo),
                     new XAttribute("Barcode", data.BarcodeNumber),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", data.Product.BaseData.Id),
                     new XAttribute("BatchId", 0),
                     new XAttribute("ColorId", data.Color.Id),
                     new XAttribute("SizeId", data.SizeCommonMstData.Id),
                     new XAttribute("BrandId", data.Brand.Id),
                     new XAttribute("CategoryId", data.Category.Id),
                     new XAttribute("SubCategoryId", data.SubCategory.Id),
                     new XAttribute("TypeId", data.Type.Id),
                     new XAttribute("SubTypeId", data.SubType.Id),
                     new XAttribute("StyleId", data.Style.Id),
                     new XAttribute("VariantId", data.Variant.Id),
                     new XAttribute("Qty", data.Qty),

                     new XAttribute("Rate", data.Rate),
                     new XAttribute("DiscRate", data.SDiscRate),
                     new XAttribute("Margin", decimal.Zero),
                     new XAttribute("StyleNo", data.StyleNo),
                     new XAttribute("LocationId", _headerData.Location.Id),
                     new XAttribute("SalesRate", data.SalesRate),
                     new XAttribute("PartNo2", string.Empty),
                     new XAttribute("MRP", decimal.Zero)
                    );
                    productsBarcodeSalesXEle.Add(productsBarcodeSalesDataXEle);
                }
            }
            return productsBarcodeSalesXEle;
        }

        /// <summary>
        /// Only positive-quantity lines, which are surpluses, are emitted, with RNo numbered among
        /// those rows alone. Rows made positive by the attribute or sales builders are also
        /// included, which shows how much the call order matters.
        /// </summary>
        public XElement GetProductsBarcodeDataXElementRowWiseForPSC()
        {
            // Emits surplus rows, each marked with the header location.
            var productsBarcodeXEle = new XElement("PB");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                // For example, with rows of quantity -2 and 3 and no earlier flip, only the 3 row
                // is emitted, as RNo 1. If the sales builder ran first, both rows are positive by
                // then, so both are emitted as RNo 1 and 2.
                if (data.Qty > decimal.Zero)
                {
                    productIndex = productIndex + 1;

                    var productsBarcodeSalesDataXEle = new XElement("PBData",
                     new XAttribute("MenuItemId", _menuItemId),
                     new XAttribute("TransId", _transId),
                     new XAttribute("RNo", productIndex),
                     new XAttribute("RefRowNo", data.ReferenceRNo),
                     new XAttribute("Barcode", data.BarcodeNumber),
                     new XAttribute("PendingId", 0),
                     new XAttribute("ProductId", data.Product.BaseData.Id),
                     new XAttribute("BatchId", 0),
                     new XAttribute("ColorId", data.Color.Id),
                     new XAttribute("SizeId", data.SizeCommonMstData.Id),
                     new XAttribute("BrandId", data.Brand.Id),
                     new XAttribute("CategoryId", data.Category.Id),
                     new XAttribute("SubCategoryId", data.SubCategory.Id),
                     new XAttribute("TypeId", data.Type.Id),
                     new XAttribute("SubTypeId", data.SubType.Id),
                     new XAttribute("StyleId", data.Style.Id),
                     new XAttribute("VariantId", data.Variant.Id),
                     new XAttribute("Qty", data.Qty),
                     new XAttribute("Rate", data.Rate),
                     new XAttribute("DiscRate", data.SDiscRate),
                     new XAttribute("Margin", data.Margin),
                     new XAttribute("StyleNo", data.StyleNo),
                     new XAttribute("SalesRate", data.SalesRate),
                     new XAttribute("LocationId", _headerData.Location.Id),
                     new XAttribute("SDiscRate", data.SDiscRate),
                     new XAttribute("AddlCommissionRate", decimal.Zero),
                     new XAttribute("PartNo2", string.Empty),
                     new XAttribute("MRP", decimal.Zero)
                    );
                    productsBarcodeXEle.Add(productsBarcodeSalesDataXEle);
                }
            }
            return productsBarcodeXEle;
        }

        /// <summary>
        /// Rebuilds the screen from a saved voucher. "Products" must come before
        /// "ProductBarcodeSales" within each transaction, because the return rows are given the
        /// products element seen last. Rows are appended to the body without clearing it first.
        /// </summary>
        public void FillValuesOfTheTransactionForTheEditedVoucherNo(XElement editedDataXEle, bool editMode)
        {
            // Each child of the edited data is one transaction, and its child elements are handled
            // by name.
            foreach (var transXEle in editedDataXEle.Elements())
            {
                // productXEle starts as an empty element. A ProductBarcodeSales element met before
                // any Products element therefore finds no ProductsData rows, and its rows are
                // added without Unit or Gross.
                var productXEle = new XElement("Trans");
                foreach (var ele in transXEle.Elements())
                {
                    // Names are compared as plain strings, and elements with any other name are
                    // skipped.
                    if (ele.Name.ToString() == "Header")
                    {
                        this.HeaderFillingValues(ele, editMode);
                    }
                    else if (ele.Name.ToString() == "HeaderValidation")
                    {
                        this.HeaderValidDataFillingValues(ele);
                    }
                    else if (ele.Name.ToString() == "Products")
                    {
                        this.ProductBarcodesFillingValues(ele);
                        productXEle = ele;
                    }
                    else if (ele.Name.ToString() == "ProductBarcodeSales")
                    {
                        this.ProductBarcodesFillingValuesForPurChaseReturn(ele, productXEle);
                    }
                }
            }
            // Totals are recomputed once after all transactions are read, over every row now in
            // the body, including rows that were already there.
            this.UpdateSummaryData();
        }

        /// <summary>
        /// When editMode is false, _transId is reset to 0 so that saving creates a new voucher
        /// instead of overwriting the loaded one. Party, branch and contra lookups search lists
        /// that the constructor leaves empty.
        /// </summary>
        void HeaderFillingValues(XElement headerXEle, bool editMode)
        {
            // Each child of Header overwrites the same header fields, so with several children the
            // last one's values remain.
            foreach (var ele in headerXEle.Elements())
            {
                if (editMode)
                {
                    // Every attribute read here except BinId must be present, because Attribute
                    // returns null for an absent name and reading Value from it throws.
                    this._transId = Convert.ToInt64(ele.Attribute("TransId").Value);
                }
                else
                {
                    this._transId = 0;
                }


                this._headerData.Date = Convert.ToDateTime(ele.Attribute("Date").Value);
                // Branch, location and bin are resolved from this instance's lists by id, so an id
                // that is not in the list gives whatever the helper returns for no match.
                this._headerData.Branch = lh.GetPartyMstDataByGivenList(ele.Attribute("BranchId").Value, BranchList);
                this._headerData.Location = lh.GetCommonMstDataByGivenList(ele.Attribute("LocationId").Value, LocationList);
                // BinId is optional on reload, and the current bin stays when it is absent.
                if(ele.Attribute("BinId") != null)
                this._headerData.StorageBin = lh.GetCommonMstDataByGivenList(ele.Attribute("BinId").Value, StorageBinList);
                this._headerData.DueDate = Convert.ToDateTime(ele.Attribute("DueDate").Value);
                this._headerData.ContraAccount = lh.GetPartyMstDataByGivenList(ele.Attribute("ContraAccountId").Value, ContraAccountList);
                this._headerData.Party = lh.GetPartyMstDataByGivenList(ele.Attribute("AccountId").Value, PartyList);
                // These five are resolved by id through the helper rather than from the loaded
                // lists, so inactive entries can still be resolved.
                this._headerData.TaxClass = lh.GetCommonMstData(ele.Attribute("TaxClassId").Value);
                this._headerData.PriceList = lh.GetCommonMstData(ele.Attribute("PriceListId").Value);
                this._headerData.SalesPriceList = lh.GetCommonMstData(ele.Attribute("MRVNoId").Value);
                this._headerData.VoucherType = lh.GetCommonMstData(ele.Attribute("VoucherTypeId").Value);
                this._headerData.Executive = lh.GetCommonMstData(ele.Attribute("ExecutiveId").Value);
                this._headerData.RefBillNo = ele.Attribute("RefBillNo").Value;
                this._headerData.RefBillDate = Convert.ToDateTime(ele.Attribute("RefBillDate").Value);
                // An empty Waybill leaves BillMargin at its current value. Otherwise the text must
                // parse as a decimal, since GetHeaderDataXElement wrote it with Convert.ToString.
                if (ele.Attribute("Waybill").Value != string.Empty)
                {
                    this._headerData.BillMargin = Convert.ToDecimal(ele.Attribute("Waybill").Value);
                }

                this._headerData.Remarks = ele.Attribute("Remarks").Value;
            }
        }

        void HeaderValidDataFillingValues(XElement headerXEle)
        {
            // Like the header, each child overwrites the same four fields, so the last child wins.
            foreach (var ele in headerXEle.Elements())
            {
                this._headerData.TotalValidationQty = Convert.ToDecimal(ele.Attribute("TotalQty").Value);
                this._headerData.TotalDisc = Convert.ToDecimal(ele.Attribute("TotalDisc").Value);
                this._headerData.Add = Convert.ToDecimal(ele.Attribute("AddValue").Value);
                this._headerData.Less = Convert.ToDecimal(ele.Attribute("LessValue").Value);
            }
        }

        /// <summary>
        /// Each ProductsData child becomes one new body row. Children with other names are ignored.
        /// </summary>
        void ProductBarcodesFillingValues(XElement headerXEle)
        {
            foreach (var ele in headerXEle.Elements())
            {
                if (ele.Name.ToString() == "ProductsData")
                {
                    // Each row gets a back reference to this view model.
                    var data = new RPVDetailsDataForSuppliersBarcode(this);
                    data.Product = lh.GetItemMstData(ele.Attribute("ProductId").Value);
                    // Unit comes from UnitId, which GetProductsDataXElementRowWise writes from the
                    // product's base unit. Qty and Rate are not read from ProductsData but from
                    // the nested barcode data below.
                    data.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);
                    data.Gross = Convert.ToDecimal(ele.Attribute("Gross").Value);
                    data.DiscRate = Convert.ToDecimal(ele.Attribute("DiscRate").Value);
                    data.Disc = Convert.ToDecimal(ele.Attribute("Disc").Value);
                    data.VATRate = Convert.ToDecimal(ele.Attribute("VATRate").Value);
                    data.VAT = Convert.ToDecimal(ele.Attribute("VAT").Value);
                    data.Net = Convert.ToDecimal(ele.Attribute("Net").Value);

                    // The barcode and margin data sit two levels below each ProductsData element.
                    // When there are several barcode children, the last one wins.
                    foreach (var batchXEle in ele.Elements().Elements())
                    {
                        if (batchXEle.Name.ToString() == "ProductsBarcodesData")
                        {
                            data.BarcodeNumber = batchXEle.Attribute("Barcode").Value;
                            data.Color = lh.GetCommonMstData(batchXEle.Attribute("ColorId").Value);
                            data.Brand = lh.GetCommonMstData(batchXEle.Attribute("BrandId").Value);
                            data.SizeCommonMstData = lh.GetCommonMstData(batchXEle.Attribute("SizeId").Value);
                            data.Category = lh.GetCommonMstData(batchXEle.Attribute("CategoryId").Value);
                            data.SubCategory = lh.GetCommonMstData(batchXEle.Attribute("SubCategoryId").Value);
                            data.Type = lh.GetCommonMstData(batchXEle.Attribute("TypeId").Value);
                            data.SubType = lh.GetCommonMstData(batchXEle.Attribute("SubTypeId").Value);
                            data.Style = lh.GetCommonMstData(batchXEle.Attribute("StyleId").Value);
                            if (batchXEle.Attribute("StyleNo") != null)
                            {
                                data.StyleNo = batchXEle.Attribute("StyleNo").Value;
                            }
                            data.Variant = lh.GetCommonMstData(batchXEle.Attribute("VariantId").Value);
                            data.Qty = Convert.ToDecimal(batchXEle.Attribute("Qty").Value);
                            data.Rate = Convert.ToDecimal(batchXEle.Attribute("Rate").Value);
                            // The coded text is derived from the reloaded rate, so it follows the
                            // current specification file and not the one in use when the voucher
                            // was saved.
                            data.PurchaseRateText = this.GetPurchaseRateTextByRate(data.Rate);
                            data.Margin = Convert.ToDecimal(batchXEle.Attribute("Margin").Value);

                            data.SalesRate = Convert.ToDecimal(batchXEle.Attribute("SalesRate").Value);
                        }

                        // This inner loop runs for every grandchild, whatever its name, and looks
                        // two levels further down for ProductMarginData. When several margin
                        // elements are found, the last one's values remain.
                        foreach (var marginXEle in batchXEle.Elements().Elements())
                        {
                            if (marginXEle.Name.ToString() == "ProductMarginData")
                            {
                                data.MarginAmount = Convert.ToDecimal(marginXEle.Attribute("MarginAmt").Value);
                                data.Add = Convert.ToDecimal(marginXEle.Attribute("Add").Value);
                                data.Less = Convert.ToDecimal(marginXEle.Attribute("Less").Value);
                                data.NetMarginAmount = Convert.ToDecimal(marginXEle.Attribute("NetMarginAmt").Value);
                            }
                        }
                    }
                    // The row is added even when no ProductsBarcodesData was found, in which case
                    // its barcode, size, color, quantity and rate keep their default values.
                    this._debodyDataSource.Add(data);
                }
            }
        }


        /// <summary>
        /// Adds one body row per ProductsBarcodesSalesData child, taking attributes from the
        /// barcode sales element and then unit and gross from the matching product rows.
        /// </summary>
        void ProductBarcodesFillingValuesForPurChaseReturn(XElement headerXEle, XElement productXEle)
        {
            foreach (var batchXEle in headerXEle.Elements())
            {
                if (batchXEle.Name.ToString() == "ProductsBarcodesSalesData")
                {
                    var defr = new RPVDetailsDataForSuppliersBarcode(this);
                    defr.Product = lh.GetItemMstData(batchXEle.Attribute("ProductId").Value);
                    defr.BarcodeNumber = batchXEle.Attribute("Barcode").Value;
                    defr.Color = lh.GetCommonMstData(batchXEle.Attribute("ColorId").Value);
                    defr.Brand = lh.GetCommonMstData(batchXEle.Attribute("BrandId").Value);
                    defr.SizeCommonMstData = lh.GetCommonMstData(batchXEle.Attribute("SizeId").Value);
                    defr.Category = lh.GetCommonMstData(batchXEle.Attribute("CategoryId").Value);
                    defr.SubCategory = lh.GetCommonMstData(batchXEle.Attribute("SubCategoryId").Value);
                    defr.Type = lh.GetCommonMstData(batchXEle.Attribute("TypeId").Value);
                    defr.SubType = lh.GetCommonMstData(batchXEle.Attribute("SubTypeId").Value);
                    defr.Style = lh.GetCommonMstData(batchXEle.Attribute("StyleId").Value);
                    // Unlike the purchase path, StyleNo is required here and an absent attribute
                    // throws.
                    defr.StyleNo = batchXEle.Attribute("StyleNo").Value;
                    defr.Variant = lh.GetCommonMstData(batchXEle.Attribute("VariantId").Value);
                    defr.Qty = Convert.ToDecimal(batchXEle.Attribute("Qty").Value);
                    defr.Rate = Convert.ToDecimal(batchXEle.Attribute("Rate").Value);

                    foreach (var ele in productXEle.Elements())
                    {
                        // Unit and Gross are taken from the "ProductsData" rows of productXEle
                        // for the same product, and when there are several such rows the last
                        // one wins.
                        if (ele.Name.ToString() == "ProductsData" && ele.Attribute("ProductId").Value == batchXEle.Attribute("ProductId").Value)
                        {
                            defr.Unit = lh.GetCommonMstData(ele.Attribute("UnitId").Value);
                            defr.Gross = Convert.ToDecimal(ele.Attribute("Gross").Value);
                        }
                    }
                    // These rows are appended after any rows that ProductBarcodesFillingValues
                    // added for the same transaction.
                    this._debodyDataSource.Add(defr);
                }
            }
        }

        /// <summary>
        /// Each child element counts as one scanned unit, so Qty starts at 1. A repeat of the same
        /// barcode, product, size and color raises the existing row's quantity instead of adding a
        /// new row. Color and size are taken only from the in-memory lists, so ids not in those
        /// lists stay at whatever the new row object defaults to.
        /// </summary>
        public void ProductFillingValuesForPhysicalStockCheck(XElement productXEle)
        {
            // Each child element is one scan, and every child must carry ProductId, Barcode,
            // ColorId, SizeId and the other attributes read below. ColorId and SizeId must parse
            // as whole numbers.
            foreach (var productsDataXEle in productXEle.Elements())
            {
                // count holds how many existing rows matched this scan, and it is reset for each
                // scanned element.
                int count = 0;
                var prcsd = new RPVDetailsDataForSuppliersBarcode(this);
                prcsd.Product = lh.GetItemMstData(productsDataXEle.Attribute("ProductId").Value);
                prcsd.Qty = 1;

                prcsd.BarcodeNumber = productsDataXEle.Attribute("Barcode").Value;
                // Only the first color with the given id is used. If none matches, the new row
                // keeps its default color, and the merge test below compares that default.
                var color = this.ColorList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ColorId").Value))).ToList();
                if (color != null && color.Count > 0)
                {
                    prcsd.Color = color[0];
                }
                prcsd.Brand = lh.GetCommonMstData(productsDataXEle.Attribute("BrandId").Value);
                var size = this.SizeList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("SizeId").Value))).ToList();
                if (size != null && size.Count > 0)
                {
                    prcsd.SizeCommonMstData = size[0];
                }
                prcsd.Category = lh.GetCommonMstData(productsDataXEle.Attribute("CategoryId").Value);
                prcsd.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("SubCategoryId").Value);
                prcsd.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                prcsd.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                prcsd.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                prcsd.StyleNo = productsDataXEle.Attribute("StyleNo").Value;
                prcsd.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);

                // The first scan always skips this block and is added as a new row.
                if (_physicalStockDataSource != null && _physicalStockDataSource.Count > 0)
                {

                    foreach (var data in _physicalStockDataSource)
                    {
                        // Every matching row is incremented, and any match at all suppresses the
                        // add below.
                        if (data.Barcode.Equals(prcsd.Barcode) && data.Product.Equals(prcsd.Product) && data.SizeCommonMstData.Equals(prcsd.SizeCommonMstData) && data.Color.Equals(prcsd.Color))
                            
                        {
                            count++;
                            // prcsd.Qty is always 1 here, so each repeat scan adds one. For
                            // example, three scans of the same barcode, product, size and color
                            // give one row with Qty 3.
                            data.Qty = data.Qty + prcsd.Qty;
                        }
                    }

                }
                // Only a scan that matched nothing becomes a new row. The unused prcsd object is
                // otherwise dropped.
                if (count == 0)
                {
                    _physicalStockDataSource.Add(prcsd);
                }
                
            }
        }

        /// <summary>
        /// System stock rows are added as they arrive, without merging, taking the quantity from
        /// the data. SalesRate and SDiscRate are optional and are read only when they are present.
        /// </summary>
        public void ProductFillingValuesForSystemStockCheck(XElement productXEle)
        {
            // Each child is one expected stock line whose quantity is given directly and may be
            // negative, which the difference builder later handles.
            foreach (var productsDataXEle in productXEle.Elements())
            {
                var prcsd = new RPVDetailsDataForSuppliersBarcode(this);
                prcsd.Product = lh.GetItemMstData(productsDataXEle.Attribute("ProductId").Value);
                // Qty must parse as a decimal. Convert.ToDecimal throws on text that is not a
                // number.
                prcsd.Qty = Convert.ToDecimal(productsDataXEle.Attribute("Qty").Value);

                prcsd.BarcodeNumber = productsDataXEle.Attribute("Barcode").Value;
                var color = this.ColorList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("ColorId").Value))).ToList();
                if (color != null && color.Count > 0)
                {
                    prcsd.Color = color[0];
                }
                var size = this.SizeList.Where(x => x.Id.Equals(Convert.ToInt64(productsDataXEle.Attribute("SizeId").Value))).ToList();
                if (size != null && size.Count > 0)
                {
                    prcsd.SizeCommonMstData = size[0];
                }
                prcsd.Brand = lh.GetCommonMstData(productsDataXEle.Attribute("BrandId").Value);
                prcsd.Category = lh.GetCommonMstData(productsDataXEle.Attribute("CategoryId").Value);
                prcsd.SubCategory = lh.GetCommonMstData(productsDataXEle.Attribute("SubCategoryId").Value);
                prcsd.Type = lh.GetCommonMstData(productsDataXEle.Attribute("TypeId").Value);
                prcsd.SubType = lh.GetCommonMstData(productsDataXEle.Attribute("SubTypeId").Value);
                prcsd.Style = lh.GetCommonMstData(productsDataXEle.Attribute("StyleId").Value);
                prcsd.StyleNo = productsDataXEle.Attribute("StyleNo").Value;
                prcsd.Variant = lh.GetCommonMstData(productsDataXEle.Attribute("VariantId").Value);
                // Without these attributes, SalesRate and SDiscRate keep the row's defaults, and
                // these then flow into the difference lines built from this row.
                if (productsDataXEle.Attribute("SalesRate") != null)
                    prcsd.SalesRate = Convert.ToDecimal(productsDataXEle.Attribute("SalesRate").Value);
                if (productsDataXEle.Attribute("SDiscRate") != null)
                    prcsd.SDiscRate = Convert.ToDecimal(productsDataXEle.Attribute("SDiscRate").Value);

                // Repeated system lines are kept as separate rows, so the difference builder's
                // first pass sees only the first of them for a given barcode and size.
                _systemStockDataSource.Add(prcsd);
            }
        }

        /// <summary>
        /// The difference footer sums _debodyDataSource, so it is only right after
        /// ProductFillingValuesForDifferenceStockCheck has filled that list. Surpluses and
        /// shortages net off against each other in this total.
        /// </summary>
        public void UpdatePhysicalStockCheckSummaryData()
        {
            // For example, physical rows totalling 10 and system rows totalling 12, with
            // difference lines of +1 and -3, give footers of 10, 12 and -2.
            this._systemFooterData.Qty = this._systemStockDataSource.Sum(x => x.Qty);
            this._physicalFooterData.Qty = this._physicalStockDataSource.Sum(x => x.Qty);
            this._differenceFooterData.Qty = this._debodyDataSource.Sum(x => x.Qty);
        }

        /// <summary>
        /// Builds the difference lines in _debodyDataSource from the physical and system stock
        /// lists. The first pass takes each physical row: if the system has the same barcode and
        /// size, it adds physical minus system when the two differ, and if the system has no match,
        /// it adds the physical quantity as a positive line. The second pass adds system rows with
        /// no physical match as negative lines. Rows whose quantities are equal produce no line.
        /// Existing body rows are not cleared, so calling this twice appends the lines again.
        /// </summary>
        public void ProductFillingValuesForDifferenceStockCheck()
        {
            // row is reused across both passes and always holds the latest lookup result, which
            // the count test after each lookup relies on.
            var row = new List<RPVDetailsDataForSuppliersBarcode>();
            foreach (var data in this._physicalStockDataSource)
            {
                // A fresh row object is made for each physical row, but it is added to the body
                // only in the branches below.
                var defrd = new RPVDetailsDataForSuppliersBarcode(this);
                 // Matching uses only barcode and size. Color and product are not compared here,
                 // although the physical grouping compares them too.
                 row = this._systemStockDataSource.Where(x => x.BarcodeNumber.Equals(data.BarcodeNumber) && x.SizeCommonMstData.Equals(data.SizeCommonMstData)).ToList();
                // Only row[0] is used, so when the system has several rows with the same barcode
                // and size, the others do not affect this physical row.
                if (row != null && row.Count > 0)
                {
                    // Descriptive fields and rates for a matched pair come from the system row,
                    // while the physical row supplies only its quantity.
                    defrd.Product = row[0].Product;
                    defrd.BarcodeNumber = row[0].BarcodeNumber;
                    defrd.SizeCommonMstData = row[0].SizeCommonMstData;
                    defrd.Color = row[0].Color;
                    defrd.Brand = row[0].Brand;
                    defrd.Category = row[0].Category;
                    defrd.SubCategory = row[0].SubCategory;
                    defrd.Type = row[0].Type;
                    defrd.SubType = row[0].SubType;
                    defrd.Style = row[0].Style;
                    defrd.Variant = row[0].Variant;
                    defrd.StyleNo = row[0].StyleNo;
                    defrd.Rate = row[0].Rate;
                    defrd.SDiscRate = row[0].SDiscRate;
                    // Surplus case. When the system quantity is negative, -(sys - phys) equals
                    // phys - sys, so both branches give the same value. For example, physical 5
                    // against system -2 gives 7.
                    if (data.Qty > row[0].Qty)
                    {
                        if (row[0].Qty < decimal.Zero)
                        {
                            defrd.Qty = -(row[0].Qty - data.Qty);
                        }
                        else
                        {
                            defrd.Qty = data.Qty - row[0].Qty;
                        }
                        // For example, physical 8 against system 5 adds a line of +3 with the
                        // system row's sales rate.
                        defrd.SalesRate = row[0].SalesRate;
                        this._debodyDataSource.Add(defrd);
                    }
                    else if (data.Qty < row[0].Qty)
                    {
                        if (row[0].Qty < decimal.Zero)
                        {
                            defrd.Qty = data.Qty - (-row[0].Qty);
                        }
                        else
                        {
                            // For example, physical 2 against system 5 adds a line of -3. Equal
                            // quantities reach neither branch and add nothing.
                            defrd.Qty = data.Qty - row[0].Qty;
                        }
                        defrd.SalesRate = row[0].SalesRate;
                        this._debodyDataSource.Add(defrd);
                    }
                }
                // row still holds the result of this iteration's lookup, so a count of zero means
                // the physical item has no system counterpart.
                if (row.Count == 0)
                {
                    // data comes from an ObservableCollection of rows added by the fill methods,
                    // and the check leaves non-null rows unaffected.
                    if (data != null)
                    {
                        // Rows without a product id or a barcode are skipped, so blank scan rows
                        // never become difference lines.
                        if (data.Product.BaseData.Id > 0 && data.BarcodeNumber != string.Empty)
                        {
                            defrd.Product = data.Product;
                            defrd.BarcodeNumber = data.BarcodeNumber;
                            defrd.SizeCommonMstData = data.SizeCommonMstData;
                            defrd.Color = data.Color;
                            defrd.Brand = data.Brand;
                            defrd.Category = data.Category;
                            defrd.SubCategory = data.SubCategory;
                            defrd.Type = data.Type;
                            defrd.SubType = data.SubType;
                            defrd.Style = data.Style;
                            defrd.Variant = data.Variant;
                            defrd.StyleNo = data.StyleNo;
                            defrd.Rate = data.Rate;
                            defrd.SDiscRate = data.SDiscRate;
                            // A negative physical quantity is turned positive, so an unmatched
                            // physical row always yields a surplus line.
                            if (data.Qty < decimal.Zero)
                            {
                                defrd.Qty = -(data.Qty);
                            }
                            else
                            {
                                defrd.Qty = data.Qty;
                            }
                            defrd.SalesRate = data.SalesRate;
                            this._debodyDataSource.Add(defrd);
                        }
                     }
                }
            }

            // The second pass looks only for system rows that have no physical row with the same
            // barcode and size. Matched pairs were settled in the first pass.
            foreach (var data in this._systemStockDataSource)
            {
                var defrd = new RPVDetailsDataForSuppliersBarcode(this);
                // Barcode and size are again the only keys, mirroring the first pass, so a pair
                // matched there is not counted again here.
                row = this._physicalStockDataSource.Where(x => x.BarcodeNumber.Equals(data.BarcodeNumber) && x.SizeCommonMstData.Equals(data.SizeCommonMstData)).ToList();
                if (row.Count == 0)
                {

                    if (data != null)
                    {
                        // The same guard as the first pass keeps system rows without a product id
                        // or barcode out of the difference lines.
                        if (data.Product.BaseData.Id > 0 && data.BarcodeNumber != string.Empty)
                        {
                            defrd.Product = data.Product;
                            defrd.BarcodeNumber = data.BarcodeNumber;
                            defrd.SizeCommonMstData = data.SizeCommonMstData;
                            defrd.Color = data.Color;
                            defrd.Brand = data.Brand;
                            defrd.Category = data.Category;
                            defrd.SubCategory = data.SubCategory;
                            defrd.Type = data.Type;
                            defrd.SubType = data.SubType;
                            defrd.Style = data.Style;
                            defrd.Variant = data.Variant;
                            defrd.StyleNo = data.StyleNo;
                            defrd.Rate = data.Rate;
                            defrd.SDiscRate = data.SDiscRate;
                            // Stock the system expects but nobody counted is written off in full
                            // as a negative quantity.
                            defrd.Qty = -data.Qty;
                            defrd.SalesRate = data.SalesRate;
                            this._debodyDataSource.Add(defrd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Splits each signed difference into separate in and out quantities. Positive lines go to
        /// the first quantity argument, negative lines go to the third as a positive value, and
        /// zero lines post nothing on either side.
        /// </summary>
        public XElement GetStockLedgerDataXElementRowWiseForPhysicalStock()
        {
            // One element per difference line, numbered by body position, using the header date,
            // branch, location and bin.
            var stockLedgerXEle = new XElement("StockLedger");
            var productIndex = 0;
            foreach (var data in this._debodyDataSource)
            {
                // Both quantities are reset for each row, so a value from one row never carries
                // into the next.
                decimal qtyInBase = 0;
                decimal qtyInBaseNeg = 0; 
                productIndex = productIndex + 1;

                // For example, a line of -3 posts 0 in and 3 out, a line of +2 posts 2 in and 0
                // out, and a line of 0 posts 0 on both sides.
                if (data.Qty  < decimal.Zero)
                {
                    qtyInBaseNeg = -data.Qty;
                   
                }
                else if (data.Qty  > decimal.Zero)
                {
                    qtyInBase = data.Qty;
                   
                }

                // The value arguments next to each quantity are passed as zero, so this posting
                // carries quantities only.
                XElement stockLedgerDataXEle = new VoucherDataHelper().GetStockLedgerDataXElement(_menuItemId, _transId, productIndex, _headerData.DateAsString, _headerData.Branch.BaseData.Id,
                   _headerData.Location.Id, data.Product.BaseData.Id, qtyInBase, decimal.Zero, qtyInBaseNeg, decimal.Zero, data.SizeCommonMstData.Id, data.Color.Id, _headerData.StorageBin.Id, 0, data.BarcodeNumber, 0);

                stockLedgerXEle.Add(stockLedgerDataXEle);
            }
            return stockLedgerXEle;
        }

        /// <summary>
        /// Recomputes every footer total from the body rows, and an empty body gives zeros
        /// throughout.
        /// </summary>
        public void UpdateSummaryData()
        {
            // Each total is a fresh Sum over the current body rows, so the order of these
            // assignments does not matter.
            this._footerData.Qty = this._debodyDataSource.Sum(x => x.Qty);
            this._footerData.Gross = this._debodyDataSource.Sum(x => x.Gross);
            // Gross is also copied to the header as TotalGross, so the header total tracks the
            // footer after every recompute.
            this._headerData.TotalGross = this._debodyDataSource.Sum(x => x.Gross);
            this._footerData.Disc = this._debodyDataSource.Sum(x => x.Disc);
            this._footerData.GrossMinusDisc = this._debodyDataSource.Sum(x => x.GrossMinusDisc);
            this._footerData.AssVal = this._debodyDataSource.Sum(x => x.AssVal);
            this._footerData.VAT = this._debodyDataSource.Sum(x => x.VAT);
            this._footerData.CST = this._debodyDataSource.Sum(x => x.CST);
            this._footerData.ST = this._debodyDataSource.Sum(x => x.ST);
            this._footerData.EdCess = this._debodyDataSource.Sum(x => x.EdCess);
            this._footerData.SHEdCess = this._debodyDataSource.Sum(x => x.SHEdCess);
            this._footerData.Net = this._debodyDataSource.Sum(x => x.Net);
            this._footerData.Add = this._debodyDataSource.Sum(x => x.Add);
            this._footerData.Less = this._debodyDataSource.Sum(x => x.Less);
            this._footerData.MarginAmount = this._debodyDataSource.Sum(x => x.MarginAmount);
        }

        /// <summary>
        /// Loads the digit-to-code map from PurchaseRateSpecification.xml in the application
        /// folder. Every child element needs Key and Value attributes. If any key or any value
        /// repeats, the whole map is discarded, so coded rates stay one-to-one and can be read
        /// back. An absent file or a file with no children leaves the map empty, and then no rate
        /// text is produced.
        /// </summary>
        void GetBarcodeSpecificationData()
        {
            // The file is looked up beside the running application, so each installation can use
            // its own map.
            string xmlPath = AppDomain.CurrentDomain.BaseDirectory + "PurchaseRateSpecification.xml";
            if (File.Exists(xmlPath))
            {
                // XElement.Load throws if the file is not well-formed XML. Only an absent file is
                // handled quietly.
                XElement xele = XElement.Load(xmlPath);
                if (xele != null && xele.HasElements)
                {
                    foreach (var barcodeXele in xele.Elements())
                    {
                        // Both checks look only at entries added so far, so the first occurrence
                        // of a key or value is accepted and a later repeat triggers the reset. An
                        // element without Key or Value throws when its Value is read.
                        var keyCheck = this.bCodeSpecificationList.ToList().Where(x => x.Key.Equals(barcodeXele.Attribute("Key").Value)).ToList();
                        var valueCheck = this.bCodeSpecificationList.ToList().Where(x => x.Value.Equals(barcodeXele.Attribute("Value").Value)).ToList();

                        if ((keyCheck != null && keyCheck.Count > 0) || (valueCheck != null && valueCheck.Count > 0))
                        {
                            // A duplicate means the map cannot be decoded without ambiguity, so it
                            // is reset to empty rather than kept partly filled.
                            this.bCodeSpecificationList = new Dictionary<string, string>();
                            // Reading stops at the first duplicate. For example, entries 1→A, 2→B,
                            // 3→A fail on the third, the map ends empty, and every rate then codes
                            // to an empty string.
                            break;
                        }
                        else
                        {
                            // Because neither the key nor the value is already present, this Add
                            // cannot throw for a duplicate key.
                            this.bCodeSpecificationList.Add(barcodeXele.Attribute("Key").Value, barcodeXele.Attribute("Value").Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns a purchase rate into coded text, one mapped character per digit of the rounded
        /// whole rate. Convert.ToInt32 rounds half to even, so 12.5 becomes "12" and 13.5 becomes
        /// "14" before mapping. Digits with no key in the map are dropped, and zero, negative rates
        /// or an empty map give an empty string.
        /// </summary>
        string GetPurchaseRateTextByRate(decimal rate)
        {
            // The result starts empty and stays empty unless both guards below pass.
            string purchaseRateText = string.Empty;

            // A rate of zero or below is never coded, so a row whose rate is not yet entered shows
            // no coded text.
            if (rate > decimal.Zero)
            {
                if (this.bCodeSpecificationList != null && this.bCodeSpecificationList.Count > 0)
                {
                    // Fractional paise are lost here, so only the integer part of the rate is ever
                    // coded.
                    int purchaseRateInNumeric = Convert.ToInt32(rate);
                    // The rate is positive here, so the string holds only digit characters, with
                    // no minus sign.
                    string purchaseRateInString = purchaseRateInNumeric.ToString();

                    foreach (var ch in purchaseRateInString)
                    {
                        // Keys are single characters, so each digit character is looked up as a
                        // one-character string. With a map of "1"→"A" and "2"→"B", a rate of 121
                        // gives "ABA".
                        var temp = this.bCodeSpecificationList.Where(x => x.Key.Equals(Convert.ToString(ch))).Select(x => x.Value).ToList();
                        if (temp != null && temp.Count > 0)
                        {
                            // Keys are unique, so at most one value matches. Digits are appended
                            // left to right, keeping the digit order of the rate.
                            purchaseRateText = purchaseRateText + temp[0];
                        }
                    }
                }
            }
            return purchaseRateText;
        }


        /// <summary>
        /// Overwrites Rate with SalesRate on the given element. Both attributes must exist whenever
        /// the element has any attributes.
        /// </summary>
        public void SettingSalesAndDiscRate(XElement xele)
        {
            // A null element or one with no attributes is left unchanged.
            if (xele != null && xele.HasAttributes)
            {
                // For example, Rate "100" with SalesRate "150" becomes Rate "150". The text is
                // copied as it is, with no parsing, and an absent Rate or SalesRate throws.
                xele.Attribute("Rate").Value = xele.Attribute("SalesRate").Value;
            }
        }
        
    }

}
