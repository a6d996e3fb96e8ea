/*
 * Holds the state behind a production jobwork screen and turns its header into XML. The
 * constructor builds a header object and five body row collections, each starting with one blank
 * row. It pairs each with a summary object held in a one-item observable collection, adds a
 * charges-and-deductions holder, and fills the combo-box master lists through ListHelper.
 * SetRoundoffAccountByLoginUserSession picks the roundoff account from session settings. The two
 * header methods each return a "Header" element wrapping one "HeaderData" element; one maps many
 * header fields into the fixed attribute slots and the other sets most slots to zero or empty.
 */
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkViewModel
    {
        #region Data Members
        /// <summary>
        /// Created first in the constructor with a back-reference to this view model; both XML
        /// builders read its members.
        /// </summary>
        public ProductionJobworkheaderData _headerData;
        /// <summary>
        /// Main item rows; the constructor seeds it with one blank row, so it is never empty right
        /// after construction.
        /// </summary>
        public ObservableCollection<ProductionJobworkBodyData> _bodyDataSource;


        /// <summary>
        /// These four collections are built like _bodyDataSource, each starting with one blank row
        /// and each paired with its own summary field below.
        /// </summary>
        public ObservableCollection<ProductionJobworkBodyData> _bodyDataSourceForInvoicePending;
        public ObservableCollection<ProductionJobworkBodyData> _bodyDataSourceForBOMProducts;
        public ObservableCollection<ProductionJobworkBodyData> _bodyDataSourceForScrapProducts;
        public ObservableCollection<ProductionJobworkBodyData> _bodyDataSourceForAdhocProducts;

        /// <summary>
        /// The constructor adds this same instance as the only item of _summaryDataSource, so edits
        /// through either reference show in both.
        /// </summary>
        public ProductionJobworkSummaryData _summaryData;
        public ObservableCollection<ProductionJobworkSummaryData> _summaryDataSource;

        /// <summary>
        /// Each summary field here is likewise the single item of the observable collection
        /// declared right after it.
        /// </summary>
        public ProductionJobworkSummaryData _summaryDataForInvoicePending;
        public ObservableCollection<ProductionJobworkSummaryData> _summaryDataSourceForInvoicePending;
        public ProductionJobworkSummaryData _summaryDataForBOMProducts;
        public ObservableCollection<ProductionJobworkSummaryData> _summaryDataSourceForBOMProducts;
        public ProductionJobworkSummaryData _summaryDataForScrapProducts;
        public ObservableCollection<ProductionJobworkSummaryData> _summaryDataSourceForScrapProducts;
        public ProductionJobworkSummaryData _summaryDataForAdhocProducts;
        public ObservableCollection<ProductionJobworkSummaryData> _summaryDataSourceForAdhocProducts;

        /// <summary>
        /// Built from _headerData.Date as it stands just after the header is constructed, so it
        /// must be created after _headerData.
        /// </summary>
        public ChargesDeductionData _chargesDeductionHeaderData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;

        /// <summary>
        /// Lists without an initializer stay null until AssignDataToComboBoxItemsSourceList assigns
        /// them during construction.
        /// </summary>
        public List<CommonMstData> BranchList;
        public List<CommonMstData> TranseCurrencyList;
        public List<CommonMstData> ExchangeRateTypeList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> FinishedProductList;
        public List<CommonMstData> PriceList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> UnitList;
        /// <summary>
        /// These four bin lists start empty and are reset to new empty lists by
        /// AssignDataToComboBoxItemsSourceList; none of the code here fills them.
        /// </summary>
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        public List<CommonMstData> DamagedBinList = new List<CommonMstData>();
        public List<CommonMstData> ScrapBinList = new List<CommonMstData>();
        public List<CommonMstData> AdhocBinList = new List<CommonMstData>();

        public List<ProductionJobworkBodyData> sampleList = new List<ProductionJobworkBodyData>();
        /// <summary>
        /// Replaced by a new empty list during construction.
        /// </summary>
        public List<MstType> ProductGroupList = new List<MstType>();
        /// <summary>
        /// Replaced in the constructor by the product-grade list loaded after the other combo
        /// lists.
        /// </summary>
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();



        /// <summary>
        /// Loads master lists by type; it must exist before AssignDataToComboBoxItemsSourceList
        /// runs.
        /// </summary>
        private ListHelper lh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Set once from the constructor argument and written as the MenuItemId attribute by both
        /// XML builders.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Written as the TransId attribute by both XML builders.
        /// </summary>
        public long _transId;
        public long _pendingId = 0;

        public ObservableCollection<PrivoLia.TransactionsModel.PaymentsData> _paymentsDataSource;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public PrivoLia.TransactionsModel.DocumentAttachment _documentAttachmentsData;

        /// <summary>
        /// Of these, the list-loading step reloads TaxClassList, PriceListList, CurrencyList,
        /// AgentList, TransporterList, CostCentresList and SizeList. PartyList, ContraAccountList
        /// and roundoffTypeList keep their empty initial lists in this code.
        /// </summary>
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        private MasterPropertiesHelper _mph;

        #endregion



        #region Constructor

        /// <summary>
        /// Order matters: the helpers come first because the list loading uses lh, and the header
        /// comes before the charges holder because that holder reads the header's date.
        /// </summary>
        public ProductionJobworkViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();



            // Passing this gives the header access back to this view model and its lists.
            _headerData = new ProductionJobworkheaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionJobworkBodyData>();
            // Every body collection gets one new row bound to this view model, giving each grid an
            // initial editable line.
            _bodyDataSource.Add(new ProductionJobworkBodyData(this));
            _bodyDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkBodyData>();
            _bodyDataSourceForInvoicePending.Add(new ProductionJobworkBodyData(this));
            _bodyDataSourceForBOMProducts = new ObservableCollection<ProductionJobworkBodyData>();
            _bodyDataSourceForBOMProducts.Add(new ProductionJobworkBodyData(this));
            _bodyDataSourceForScrapProducts = new ObservableCollection<ProductionJobworkBodyData>();
            _bodyDataSourceForScrapProducts.Add(new ProductionJobworkBodyData(this));
            _bodyDataSourceForAdhocProducts = new ObservableCollection<ProductionJobworkBodyData>();
            _bodyDataSourceForAdhocProducts.Add(new ProductionJobworkBodyData(this));

            // Each summary is created with a reference to this view model and then wrapped in its
            // own single-item collection.
            _summaryData = new ProductionJobworkSummaryData(this);
            _summaryDataSource = new ObservableCollection<ProductionJobworkSummaryData>();
            _summaryDataSource.Add(_summaryData);

            // Uses the header's date as it is at this point; the charges collection itself starts
            // empty.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, 1, new CommonMstData(), "3");
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();

            _summaryDataForInvoicePending = new ProductionJobworkSummaryData(this);
            _summaryDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkSummaryData>();
            _summaryDataSourceForInvoicePending.Add(_summaryDataForInvoicePending);
            _summaryDataForBOMProducts = new ProductionJobworkSummaryData(this);
            _summaryDataSourceForBOMProducts = new ObservableCollection<ProductionJobworkSummaryData>();
            _summaryDataSourceForBOMProducts.Add(_summaryDataForBOMProducts);
            _summaryDataForScrapProducts = new ProductionJobworkSummaryData(this);
            _summaryDataSourceForScrapProducts = new ObservableCollection<ProductionJobworkSummaryData>();
            _summaryDataSourceForScrapProducts.Add(_summaryDataForScrapProducts);
            _summaryDataForAdhocProducts = new ProductionJobworkSummaryData(this);
            _summaryDataSourceForAdhocProducts = new ObservableCollection<ProductionJobworkSummaryData>();
            _summaryDataSourceForAdhocProducts.Add(_summaryDataForAdhocProducts);

            // Runs after lh is created; any exception it rethrows aborts construction.
            AssignDataToComboBoxItemsSourceList();

            // Loaded after the combo lists, replacing the empty GradeList from the field
            // initializer.
            GradeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ProductGrade);

            _paymentsDataSource = new ObservableCollection<PrivoLia.TransactionsModel.PaymentsData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentsData = new PrivoLia.TransactionsModel.DocumentAttachment();

        }
        #endregion

        /// <summary>
        /// Must run after the header's contra account is set, because any flag value other than 1
        /// copies ContraAccount. For example, a flag of 0 makes RoundoffAccount the same object as
        /// ContraAccount. A flag of 1 uses the BaseData of the purchase roundoff account from the
        /// general settings stored in LoginUserSession.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // Reads the cached general settings from the session; the code dereferences the result
            // without a null check.
            GeneralSettingsRoundoffSettingsData _tmpRoundoffSettings = LoginUserSession._getGeneralSettingsData;
            if (_tmpRoundoffSettings.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = _tmpRoundoffSettings.PurchaseRoundoffAccount.BaseData;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Resets the lists that are not loaded from master data, then loads each combo source by
        /// its master type id.
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                // These start empty on every call; nothing in this code fills them afterwards.
                BranchList = new List<CommonMstData>();
                FinishedProductList = new List<CommonMstData>();
                ProductList = new List<CommonMstData>();
                ProductGroupList = new List<MstType>();

                // TranseCurrencyList and CurrencyList both come from the Currency master type, and
                // PriceList and PriceListList both come from the PriceList master type, through
                // separate calls.
                TranseCurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.ExchangeRateType);
                LocationList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Location);
                PriceList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
                VoucherTypeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.VoucherType);
                ExecutiveList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.SalesExecutive);
                UnitList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Unit);
                ColorList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Color);
                TaxClassList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.TaxClass);
                PriceListList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.PriceList);
                CurrencyList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Currency);
                AgentList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Agent);
                TransporterList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Transporter);
                SizeList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.Size);
                CostCentresList = lh.GetCommonMstDataList(TalleTor.LandevelEnums.MstTypeId.CostCentre);

                // Overwrites the field-initialized bin lists with fresh empty ones.
                StorageBinList = new List<CommonMstData>();
                DamagedBinList = new List<CommonMstData>();
                ScrapBinList = new List<CommonMstData>();
                AdhocBinList = new List<CommonMstData>();
            }
            catch (Exception ex)
            {
                // Passes any loading failure up to the constructor instead of leaving the lists
                // partly filled.
                throw ex;
            }
        }

        /// <summary>
        /// Reads Branch, Location, Party, ContraAccount, FinishedProduct, PriceList, Transporter,
        /// VoucherType, Executive, TaxClass, the four bins, ToStorageBin, Currency and
        /// ExchangeRateType through .Id. Each of these must be non-null or building the element
        /// throws. Header values go into the fixed slots by position in the attribute list.
        /// ElecUnits goes into WarehouseId, RT into ProjectId, and AdhocBin, DamagedBin and
        /// ScrapBin into AreaId, BeatId and RouteId. ToStorageBin goes into ServiceTaxAccountId and
        /// FinishedProduct into VATAccountId. RoundoffAccountId is written as 0 whatever
        /// SetRoundoffAccountByLoginUserSession chose.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            // The outer element holds exactly one HeaderData child, added just before returning.
            XElement _objXElementHeader = new XElement("Header");

            // DueDate is the current time when this runs, not a header value, and XAttribute
            // writes it in XML date-time form. Date, RefBillDate and LRDate use the header's
            // preformatted strings.
            XElement _xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", _headerData.ElecUnits),
                new XAttribute("AccountId", _headerData.Party.Id),
                new XAttribute("ContraAccountId", _headerData.ContraAccount.Id),
                new XAttribute("VATAccountId", _headerData.FinishedProduct.Id),
                new XAttribute("RoundoffAccountId", 0),
                new XAttribute("TaxTypeId", 0),
                new XAttribute("PriceListId", _headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", _headerData.Transporter.Id),
                new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", _headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", _headerData.RT),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", _headerData.AdhocBin.Id),
                new XAttribute("BeatId", _headerData.DamagedBin.Id),
                new XAttribute("RouteId", _headerData.ScrapBin.Id),
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", _headerData.LRNo),
                new XAttribute("LRDate", _headerData.LRDateAsString),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", _headerData.ToStorageBin.Id),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", String.Empty),
                new XAttribute("Waybill",String.Empty),
                new XAttribute("Vehicle", _headerData.Vehicle),
                new XAttribute("Driver", String.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // The element is built fresh on every call, so repeated calls reflect the header's
            // current values.
            _objXElementHeader.Add(_xElementHeaderData);
            return _objXElementHeader;
        }

        /// <summary>
        /// Produces the same attribute set in the same order as GetHeaderDataXElement. It keeps
        /// branch, location, finished product, price list, voucher type, executive, currency,
        /// exchange rate, storage bin, reference bill and remarks. Accounts, the warehouse, the
        /// other bins, the transporter and the tax class are all written as 0. Only the header
        /// members that are read here through .Id need to be non-null.
        /// </summary>
        public XElement GetHeaderDataXElementForAssignStandardRatesToFinishedProducts()
        {
            XElement _objXElementHeader = new XElement("Header");

            // LRNo is always empty here, while LRDate carries the header's effective-from date
            // string rather than an LR date.
            XElement _xElementHeaderData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", _headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", DateTime.Now),
                new XAttribute("BranchId", _headerData.Branch.Id),
                new XAttribute("LocationId", _headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", 0),
                new XAttribute("ContraAccountId", 0),
                new XAttribute("VATAccountId", _headerData.FinishedProduct.Id),
                new XAttribute("RoundoffAccountId", 0),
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
                new XAttribute("OrderVNoId", 0),
                new XAttribute("MRVNoId", 0),
                new XAttribute("RefBillNo", _headerData.RefBillNo),
                new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                new XAttribute("LRNo", string.Empty),
                new XAttribute("LRDate", _headerData.EffectiveFromAsyyyyMMdd),
                new XAttribute("Remarks", _headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", 0),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", 0),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("Broker", String.Empty),
                new XAttribute("Waybill", String.Empty),
                new XAttribute("Vehicle", String.Empty),
                new XAttribute("Driver", String.Empty),
                new XAttribute("CurrencyId", _headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                new XAttribute("BinId", _headerData.StorageBin.Id),
                new XAttribute("BRSStatus", String.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                );
            // Wraps the single HeaderData child the same way as the other builder, so consumers
            // can read both shapes alike.
            _objXElementHeader.Add(_xElementHeaderData);
            return _objXElementHeader;
        }
    }
}
