/*
 * Holds the editing state for a production job-work-in voucher: one header object, five body-row
 * collections, and five summary objects, each also wrapped in its own one-item collection. It also
 * keeps charge, payment, bill-adjustment and attachment holders and a set of master-data lists.
 * The constructor builds these in a fixed order and then loads the lists, so a new instance starts
 * with one blank row in each body collection. Header, body and summary objects receive this
 * instance when they are constructed. Two methods turn the current header into a Header element
 * with one HeaderData child, and one method copies a roundoff account into the header from session
 * settings.
 */
using PrivoLia.TransactionsModel;
using TalleTor.Constants;
using TalleTor.DataModel;
using TalleTor.LandevelEnums;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia.ProductionModels
{
    public partial class ProductionJobworkInViewModel
    {
        #region General Private and Public Members

        private ListHelper lh;
        private TrailVersionHelper tvh;
        /// <summary>
        /// Fixed at construction and written as the MenuItemId attribute by both XML methods.
        /// </summary>
        private int _menuItemId;
        /// <summary>
        /// Stays 0 until a caller sets it; both XML methods write it unchanged as TransId.
        /// </summary>
        public long _transId;
        /// <summary>
        /// Created once in the constructor and not replaced in this file; the charges header, the
        /// roundoff method and both XML methods all read it.
        /// </summary>
        public ProductionJobworkInHeaderData _headerData;
        /// <summary>
        /// Starts with one blank row, as do the four collections below; each is a separate
        /// collection, so rows added to one do not appear in the others.
        /// </summary>
        public ObservableCollection<ProductionJobworkInBodyData> _bodyDataSource;
        public ObservableCollection<ProductionJobworkInBodyData> _bodyDataSourceForInvoicePending;
        public ObservableCollection<ProductionJobworkInBodyData> _bodyDataSourceForBOMProducts;
        public ObservableCollection<ProductionJobworkInBodyData> _bodyDataSourceForScrapProducts;
        public ObservableCollection<ProductionJobworkInBodyData> _bodyDataSourceForAdhocProducts;
        /// <summary>
        /// Same object as the only item of _summaryDataSource, so an edit through either reference
        /// shows through both; the other four summary pairs are linked the same way.
        /// </summary>
        public ProductionJobworkInSummaryData _summaryData;
        public ObservableCollection<ProductionJobworkInSummaryData> _summaryDataSource;
        public ProductionJobworkInSummaryData _summaryDataForInvoicePending;
        public ObservableCollection<ProductionJobworkInSummaryData> _summaryDataSourceForInvoicePending;
        public ProductionJobworkInSummaryData _summaryDataForBOMProducts;
        public ObservableCollection<ProductionJobworkInSummaryData> _summaryDataSourceForBOMProducts;
        public ProductionJobworkInSummaryData _summaryDataForScrapProducts;
        public ObservableCollection<ProductionJobworkInSummaryData> _summaryDataSourceForScrapProducts;
        public ProductionJobworkInSummaryData _summaryDataForAdhocProducts;
        public ObservableCollection<ProductionJobworkInSummaryData> _summaryDataSourceForAdhocProducts;
        public ObservableCollection<PaymentsData> _paymentsDataSource;
        public ObservableCollection<BillsAdjustmentsData> _billsAdjustmentsDataSource;
        public ChargesDeductionData _chargesDeductionHeaderData;
        public DocumentAttachment _documentAttachmentsData;
        public ObservableCollection<ChargesDeductionData> _chargesDeductionDataSource;
        /// <summary>
        /// Reset to an empty list by AssignDataToComboBoxItemsSourceList and not loaded by it;
        /// FinishedProductList and ProductList are treated the same way.
        /// </summary>
        public List<CommonMstData> BranchList;
        /// <summary>
        /// Loaded by the same call as CurrencyList, just as PriceList and PriceListList share one
        /// MstTypeId, so each pair is filled from identical requests.
        /// </summary>
        public List<CommonMstData> TranseCurrencyList;
        public List<CommonMstData> ExchangeRateTypeList;
        public List<CommonMstData> LocationList;
        public List<CommonMstData> FinishedProductList;
        public List<CommonMstData> PriceList;
        public List<CommonMstData> VoucherTypeList;
        public List<CommonMstData> ExecutiveList;
        public List<CommonMstData> ProductList;
        public List<CommonMstData> UnitList;

        #endregion

        #region Product Details
        private MasterPropertiesHelper _mph;
        /// Product Details - Start
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        /// <summary>
        /// This initial list is replaced by a new empty one in AssignDataToComboBoxItemsSourceList,
        /// so the instance left after construction is the one made there; the other bin lists
        /// behave the same.
        /// </summary>
        public List<CommonMstData> DamagedBinList = new List<CommonMstData>();
        public List<CommonMstData> ScrapBinList = new List<CommonMstData>();
        public List<CommonMstData> AdhocBinList = new List<CommonMstData>();
        public List<ProductionJobworkInBodyData> sampleList = new List<ProductionJobworkInBodyData>();
        public List<MstType> ProductGroupList = new List<MstType>();
        public List<CommonMstData> GradeList = new List<CommonMstData>();
        /// Invoice Pending View Data - Start
        public long _pendingId = 0;
        /// Invoice Pending View Data - End
        /// Product Details - End
        /// Party Details - Start
        public List<CommonMstData> PartyList = new List<CommonMstData>();
        /// <summary>
        /// Not touched by the constructor, so it stays empty until a caller fills it; PartyList,
        /// roundoffTypeList and GroupBasedProductList behave the same.
        /// </summary>
        public List<CommonMstData> ContraAccountList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> CurrencyList = new List<CommonMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        public List<CommonMstData> GroupBasedProductList = new List<CommonMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        /// Party Details - End
    
        public List<CommonMstData> AgentList = new List<CommonMstData>();
        /// Transport Details - Start
        public List<CommonMstData> TransporterList = new List<CommonMstData>();
        /// Transport Details - End
        public List<CommonMstData> CostCentresList = new List<CommonMstData>();
        public List<CommonMstData> SizeList = new List<CommonMstData>();
        #endregion

        #region Constructor
        public ProductionJobworkInViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            lh = new ListHelper();
            tvh = new TrailVersionHelper();
            _mph = new MasterPropertiesHelper();
            // Must be built before the charges header below, which takes its date from
            // _headerData.Date.
            _headerData = new ProductionJobworkInHeaderData(this);
            _bodyDataSource = new ObservableCollection<ProductionJobworkInBodyData>();
            _bodyDataSource.Add(new ProductionJobworkInBodyData(this));
            _bodyDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkInBodyData>();
            _bodyDataSourceForInvoicePending.Add(new ProductionJobworkInBodyData(this));
            _bodyDataSourceForBOMProducts = new ObservableCollection<ProductionJobworkInBodyData>();
            _bodyDataSourceForBOMProducts.Add(new ProductionJobworkInBodyData(this));
            _bodyDataSourceForScrapProducts = new ObservableCollection<ProductionJobworkInBodyData>();
            _bodyDataSourceForScrapProducts.Add(new ProductionJobworkInBodyData(this));
            _bodyDataSourceForAdhocProducts = new ObservableCollection<ProductionJobworkInBodyData>();
            _bodyDataSourceForAdhocProducts.Add(new ProductionJobworkInBodyData(this));
            _summaryData = new ProductionJobworkInSummaryData(this);
            _summaryDataSource = new ObservableCollection<ProductionJobworkInSummaryData>();
            // The summary object itself is added, not a copy, which keeps the field and the
            // collection item in step.
            _summaryDataSource.Add(_summaryData);
            // Passes the header date as it stands at construction, the decimal 1, an empty
            // CommonMstData and the string "3"; a later change to the header date is not passed on
            // by this code.
            _chargesDeductionHeaderData = new ChargesDeductionData(_headerData.Date, 1m, new CommonMstData(), "3");
            // Starts empty, unlike the body collections, which each start with one row.
            _chargesDeductionDataSource = new ObservableCollection<ChargesDeductionData>();
            _summaryDataForInvoicePending = new ProductionJobworkInSummaryData(this);
            _summaryDataSourceForInvoicePending = new ObservableCollection<ProductionJobworkInSummaryData>();
            _summaryDataSourceForInvoicePending.Add(_summaryDataForInvoicePending);
            _summaryDataForBOMProducts = new ProductionJobworkInSummaryData(this);
            _summaryDataSourceForBOMProducts = new ObservableCollection<ProductionJobworkInSummaryData>();
            _summaryDataSourceForBOMProducts.Add(_summaryDataForBOMProducts);
            _summaryDataForScrapProducts = new ProductionJobworkInSummaryData(this);
            _summaryDataSourceForScrapProducts = new ObservableCollection<ProductionJobworkInSummaryData>();
            _summaryDataSourceForScrapProducts.Add(_summaryDataForScrapProducts);
            _summaryDataForAdhocProducts = new ProductionJobworkInSummaryData(this);
            _summaryDataSourceForAdhocProducts = new ObservableCollection<ProductionJobworkInSummaryData>();
            _summaryDataSourceForAdhocProducts.Add(_summaryDataForAdhocProducts);
            // Runs only after the header, body and summary objects are built, so during their
            // construction lists set here, such as BranchList or UnitList, are still null, and
            // field-initialized lists are still empty.
            AssignDataToComboBoxItemsSourceList();
            // Grade is loaded here rather than inside the list method, after all other lists.
            GradeList = lh.GetCommonMstDataList(MstTypeId.Grade);
            // Payments, bill adjustments and attachments are created last and start empty.
            _paymentsDataSource = new ObservableCollection<PaymentsData>();
            _billsAdjustmentsDataSource = new ObservableCollection<BillsAdjustmentsData>();
            _documentAttachmentsData = new DocumentAttachment();
        }

        /// <summary>
        /// Set Roundoff Account by Login User Session
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            // Read from the session on each call, so a settings change is picked up the next time
            // this runs.
            GeneralSettingsRoundoffSettingsData glrs = LoginUserSession._getGeneralSettingsData;
            // Only the value 1 selects the purchase roundoff account; any other value, including
            // 0, falls back to the header's contra account.
            if (glrs.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = glrs.PurchaseRoundoffAccount.BaseData;
            }
            else
            {
                // Copies whatever reference ContraAccount holds at this moment, so set the contra
                // account first; assigning a different contra account later does not update
                // RoundoffAccount.
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
        }

        /// <summary>
        /// Assign Data To ComboBox Items Source List
        /// </summary>
        private void AssignDataToComboBoxItemsSourceList()
        {
            try
            {
                // Branch, finished product, product and product group lists are only reset to
                // empty here and are not loaded by this method.
                BranchList = new List<CommonMstData>();
                FinishedProductList = new List<CommonMstData>();
                ProductList = new List<CommonMstData>();
                ProductGroupList = new List<MstType>();
                // The remaining lists are loaded one after another by MstTypeId; if a call throws,
                // the lists after it keep their earlier values and the exception reaches the
                // constructor.
                TranseCurrencyList = lh.GetCommonMstDataList(MstTypeId.TranseCurrency);
                ExchangeRateTypeList = lh.GetCommonMstDataList(MstTypeId.ExchangeRateType);
                LocationList = lh.GetCommonMstDataList(MstTypeId.Location);
                PriceList = lh.GetCommonMstDataList(MstTypeId.PriceList);
                VoucherTypeList = lh.GetCommonMstDataList(MstTypeId.VoucherType);
                ExecutiveList = lh.GetCommonMstDataList(MstTypeId.Executive);
                UnitList = lh.GetCommonMstDataList(MstTypeId.Unit);
                ColorList = lh.GetCommonMstDataList(MstTypeId.Color);
                TaxClassList = lh.GetCommonMstDataList(MstTypeId.TaxClass);
                PriceListList = lh.GetCommonMstDataList(MstTypeId.PriceList);
                CurrencyList = lh.GetCommonMstDataList(MstTypeId.TranseCurrency);
                AgentList = lh.GetCommonMstDataList(MstTypeId.Agent);
                TransporterList = lh.GetCommonMstDataList(MstTypeId.Transporter);
                SizeList = lh.GetCommonMstDataList(MstTypeId.Size);
                CostCentresList = lh.GetCommonMstDataList(MstTypeId.CostCentre);
                // The four bin lists are replaced with new empty lists, discarding the instances
                // created by the field initializers.
                StorageBinList = new List<CommonMstData>();
                DamagedBinList = new List<CommonMstData>();
                ScrapBinList = new List<CommonMstData>();
                AdhocBinList = new List<CommonMstData>();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Header Data to XElement Methods

        /// <summary>
        /// Get Header Data XElement
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElement()
        {
            // DueDate is the clock time at the moment of the call, not a header field, and
            // RoundoffAccountId is written as 0 even after SetRoundoffAccountByLoginUserSession
            // has filled RoundoffAccount.
            XElement headerXElementData = new XElement("Header");
            // Branch, Location, Party, ContraAccount, FinishedProduct, PriceList, VoucherType,
            // Executive, AdhocBin, DamagedBin, ScrapBin, TaxClass, ToStorageBin, Currency,
            // ExchangeRateType and StorageBin must all be non-null, or reading .Id throws. Several
            // attributes carry fields under other names: WarehouseId takes ElecUnits, VATAccountId
            // the finished product, AreaId, BeatId and RouteId the adhoc, damaged and scrap bins,
            // ServiceTaxAccountId the to-storage bin, LRNo the finished product quantity and
            // LRDate the effective-from date.
            XElement headerXElement = new XElement("HeaderData",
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
                            new XAttribute("TransporterId", 0),
                            new XAttribute("VoucherTypeId", _headerData.VoucherType.Id),
                            new XAttribute("ExecutiveId", _headerData.Executive.Id),
                            new XAttribute("DepartmentId", 0),
                            new XAttribute("DivisionId", 0),
                            new XAttribute("ProjectId", 0),
                            new XAttribute("ProfitCentreId", 0),
                            new XAttribute("CostCentreId", 0),
                            new XAttribute("AreaId", _headerData.AdhocBin.Id),
                            new XAttribute("BeatId", _headerData.DamagedBin.Id),
                            new XAttribute("RouteId", _headerData.ScrapBin.Id),
                            new XAttribute("OrderVNoId", 0),
                            new XAttribute("MRVNoId", 0),
                            new XAttribute("RefBillNo", _headerData.RefBillNo),
                            new XAttribute("RefBillDate", _headerData.RefBillDateAsString),
                            new XAttribute("LRNo", _headerData.FinishedProductQty),
                            new XAttribute("LRDate", _headerData.EffectiveFromAsyyyyMMdd),
                            new XAttribute("Remarks", _headerData.Remarks),
                            new XAttribute("CSTAccountId", 0),
                            new XAttribute("TaxClassId", _headerData.TaxClass.Id),
                            new XAttribute("ServiceTaxAccountId", _headerData.ToStorageBin.Id),
                            new XAttribute("BEDAccountId", 0),
                            new XAttribute("EdCessAccountId", 0),
                            new XAttribute("SHEdCessAccountId",0),
                            new XAttribute("Broker", string.Empty),
                            new XAttribute("Waybill", string.Empty),
                            new XAttribute("Vehicle", string.Empty),
                            new XAttribute("Driver", string.Empty),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                        );
            headerXElementData.Add(headerXElement);
            // Returns the outer Header element, so a reader finds the values one level down on
            // HeaderData.
            return headerXElementData;
        }

        /// <summary>
        /// Get Header Data XElement For AssignStandardRates for FinishedProducts.
        /// </summary>
        /// <returns></returns>
        public XElement GetHeaderDataXElementForAssignStandardRatesToFinishedProducts()
        {
            // Same element names and attribute order as GetHeaderDataXElement, but the warehouse,
            // party, contra account, tax class and bin-backed slots other than BinId are written
            // as 0, and LRNo as an empty string.
            XElement headerXElementData = new XElement("Header");
            // Only Branch, Location, FinishedProduct, PriceList, VoucherType, Executive, Currency,
            // ExchangeRateType and StorageBin are dereferenced, so this can run before a party,
            // contra account, tax class or the other bins are chosen, but those nine must be
            // non-null.
            XElement headerXElement = new XElement("HeaderData",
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
                            new XAttribute("Broker", string.Empty),
                            new XAttribute("Waybill", string.Empty),
                            new XAttribute("Vehicle", string.Empty),
                            new XAttribute("Driver", string.Empty),
                            new XAttribute("CurrencyId", _headerData.Currency.Id),
                            new XAttribute("ExchangeRateTypeId", _headerData.ExchangeRateType.Id),
                            new XAttribute("ExchangeRate", _headerData.ExchangeRate),
                            new XAttribute("BinId", _headerData.StorageBin.Id),
                            new XAttribute("BRSStatus", string.Empty),
                            new XAttribute("BRSClearDate", LoginUserSession._defaultDate)
                        );
            headerXElementData.Add(headerXElement);
            // The result has the same shape as the full header, so code that reads either one
            // finds the same attributes with zeros in the cleared slots.
            return headerXElementData;
        }
        #endregion
    }
}
