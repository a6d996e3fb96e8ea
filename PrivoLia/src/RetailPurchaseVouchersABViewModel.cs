/*
 * Holds the state of a retail purchase voucher screen and turns its header into XML. The
 * constructor builds the header, body, article and footer objects, seeds the grid collections and
 * loads master lists through ListHelper. It then picks the roundoff account from the login
 * session's general settings. GetHeaderDataXElement reads the current header fields and returns a
 * Header/HeaderData element. GetHeaderDataXElementForImportSave does the same, but takes the date,
 * voucher type, reference bill and remarks from one imported row.
 */
using TalleTor.Constants;
using TalleTor.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace PrivoLia
{
    public partial class RetailPurchaseVouchersABViewModel
    {
        /// <summary>
        /// Starts empty and is not touched by the code here.
        /// </summary>
        public List<string> _articleUserDefinedRequiredList = new List<string>();
        public int _menuItemId;
        /// <summary>
        /// Stays 0 until set elsewhere; both XML builders write it as the TransId attribute.
        /// </summary>
        public long _transId;
        public long _tempTransId;

        public RetailPurchaseVouchersABHeaderData _headerData;
        public RetailPurchaseVouchersABBodyData _bodyData;
        public RetailModel.RetailPurchaseVouchersArticleData _articlesData;
        public TransactionsModel.RPVSummaryData _footerData;
        public TransactionsModel.RPVSummaryData _summaryFooterData;

        public ObservableCollection<TransactionsModel.RPVSummaryData> _footerDataSource;
        public ObservableCollection<TransactionsModel.RPVSummaryData> _summaryFooterDataSource;
        public ObservableCollection<RetailPurchaseVouchersABBodyData> _bodyDataSource;
        public ObservableCollection<RPVDetailsData> _debodyDataSource;
        public ObservableCollection<RPVDetailsData> _summaryDataSource;
        public ObservableCollection<RetailPurchaseVouchersBodyData> _retailPurchaseVouchersSummaryBodyDataSource;
        public ObservableCollection<RetailPurchaseVouchersBodyData> _retailPurchaseVouchersProductsBodyDataSource;
        public ObservableCollection<RetailPurchaseVouchersBodyData> _editedRetailPurchaseVouchersSummaryBodyDataSource;
        public ObservableCollection<RetailPurchaseVouchersBodyData> _editedRetailPurchaseVouchersProductBodyDataSource;
        public ObservableCollection<RPVDetailsData> _editSummaryDataSource;
        public ObservableCollection<RPVDetailsData> _editedBodyDataSource;
        public ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData> _chargesDeductionDataSource;
        public ObservableCollection<TransactionsModel.PaymentsData> _paymentsDataSource;

        public long _pendingId;
        public PartyMstData _configurationParty;
        private ListHelper lh;
        public List<RetailPurchaseVouchersBodyData> beforeEditingList;
        public List<RetailPurchaseVouchersABBodyData> beforeEditingListForBST;
        public List<RPVDetailsData> _beforeEditingList;
      
        /// <summary>
        /// These initial empty lists are replaced during construction: the first three by fresh
        /// empty lists, the others by ListHelper lookups in FillHeaderMasterDataByLoginSession.
        /// </summary>
        public List<PartyMstData> BranchList = new List<PartyMstData>();
        public List<PartyMstData> TBranchList = new List<PartyMstData>();
        public List<PartyMstData> PartyList = new List<PartyMstData>();
        public List<PartyMstData> ContraAccountList = new List<PartyMstData>();
        public List<PartyMstData> VATAccountList = new List<PartyMstData>();
        public List<PartyMstData> RoundoffAccountList = new List<PartyMstData>();
        public List<CommonMstData> VoucherTypeList = new List<CommonMstData>();
        public List<CommonMstData> TaxClassList = new List<CommonMstData>();
        public List<CommonMstData> PriceListList = new List<CommonMstData>();
        public List<CommonMstData> SalesPriceListList = new List<CommonMstData>();
        public List<CommonMstData> LocationList = new List<CommonMstData>();
        public List<CommonMstData> ExecutiveList = new List<CommonMstData>();
        public List<ItemMstData> ProductList = new List<ItemMstData>();
        public List<CommonMstData> ColorList = new List<CommonMstData>();
        public List<CommonMstData> SizeSetList = new List<CommonMstData>();
        public List<CommonMstData> UnitList = new List<CommonMstData>();
        public List<CommonMstData> BrandList = new List<CommonMstData>();
        public List<CommonMstData> CategoryList = new List<CommonMstData>();
        public List<CommonMstData> TypeList = new List<CommonMstData>();
        public List<CommonMstData> VariantList = new List<CommonMstData>();
        public List<CommonMstData> StyleList = new List<CommonMstData>();
        public List<CommonMstData> SubcategoryList = new List<CommonMstData>();
        public List<CommonMstData> SubTypeList = new List<CommonMstData>();
        public List<CommonMstData> BarcodePolicyList = new List<CommonMstData>();
        public List<CommonMstData> StorageBinList = new List<CommonMstData>();
        /// <summary>
        /// Has no initializer; the constructor assigns an empty list.
        /// </summary>
        public List<SizeSetMstDataNew> SizeSetListNew;
        /// <summary>
        /// Has no initializer; it is filled from the itemSticodeset master type during
        /// construction.
        /// </summary>
        public List<CommonMstData> SizeList;
      
        public List<PrivoLia.BarcodePolicyMstData> BarcodePolicyDataList = new List<PrivoLia.BarcodePolicyMstData>();
        public List<MstType> roundoffTypeList = new List<MstType>();
        /// <summary>
        /// Has no initializer; the constructor creates it just before GetBarcodeSpecificationData
        /// runs.
        /// </summary>
        public Dictionary<string, string> bCodeSpecificationList;
        public bool isPartyEnabled = false;

        private DataConnHelper dch;

        /// <summary>
        /// The order of steps matters. _headerData must exist before
        /// SetRoundoffAccountByLoginUserSession writes to it. lh must be created before
        /// FillHeaderMasterDataByLoginSession, which calls it; otherwise the load throws
        /// NullReferenceException.
        /// </summary>
        public RetailPurchaseVouchersABViewModel(int menuItemId)
        {
            _menuItemId = menuItemId;
            dch = new DataConnHelper();
            _headerData = new RetailPurchaseVouchersABHeaderData(this);
            _bodyData = new RetailPurchaseVouchersABBodyData(this);
            _articlesData = new RetailModel.RetailPurchaseVouchersArticleData(this);
            _bodyDataSource = new ObservableCollection<RetailPurchaseVouchersABBodyData>();
            _footerDataSource = new ObservableCollection<TransactionsModel.RPVSummaryData>();
            _footerData = new TransactionsModel.RPVSummaryData();
            // The footer collection is seeded with _footerData as its one row.
            _footerDataSource.Add(_footerData);
            _summaryFooterData = new TransactionsModel.RPVSummaryData();
            _summaryFooterDataSource = new ObservableCollection<TransactionsModel.RPVSummaryData>();
            // The summary footer collection is seeded the same way, with _summaryFooterData.
            _summaryFooterDataSource.Add(_summaryFooterData); 
            // The body grid starts with one new blank row, a second instance and not _bodyData.
            _bodyDataSource.Add(new RetailPurchaseVouchersABBodyData(this));
            _debodyDataSource = new ObservableCollection<RPVDetailsData>();
            _summaryDataSource = new ObservableCollection<RPVDetailsData>();
            _editSummaryDataSource = new ObservableCollection<RPVDetailsData>();
            _chargesDeductionDataSource = new ObservableCollection<PrivoLia.TransactionsModel.ChargesDeductionData>();
            _paymentsDataSource = new ObservableCollection<TransactionsModel.PaymentsData>();
            beforeEditingList = new List<RetailPurchaseVouchersBodyData>();
            beforeEditingListForBST = new List<RetailPurchaseVouchersABBodyData>();
            _beforeEditingList = new List<RPVDetailsData>();
            SizeSetListNew = new List<SizeSetMstDataNew>();
            // Assigned here so the master-data load on the next line has a helper to call.
            lh = new ListHelper();
            FillHeaderMasterDataByLoginSession();
            SetRoundoffAccountByLoginUserSession();

            bCodeSpecificationList = new Dictionary<string, string>();
            GetBarcodeSpecificationData();

            // _configurationParty and the four collections below are assigned only after the
            // loading calls above, so they are still null while those calls run.
            _configurationParty = new PartyMstData();

            _retailPurchaseVouchersSummaryBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
            _retailPurchaseVouchersProductsBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
            _editedRetailPurchaseVouchersSummaryBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
            _editedRetailPurchaseVouchersProductBodyDataSource = new ObservableCollection<RetailPurchaseVouchersBodyData>();
        }
        /// <summary>
        /// Only the value 1 of DoNotPostToPurchaseAccount selects the purchase roundoff account
        /// from general settings. Any other value, such as 0, copies the header's contra account
        /// instead. During construction this runs right after the header object is built, so it
        /// takes the ContraAccount that object holds at that moment.
        /// </summary>
        public void SetRoundoffAccountByLoginUserSession()
        {
            var data = LoginUserSession._getGeneralSettingsData;
            if (data.DoNotPostToPurchaseAccount == 1)
            {
                _headerData.RoundoffAccount = data.PurchaseRoundoffAccount;
            }
            else
            {
                _headerData.RoundoffAccount = _headerData.ContraAccount;
            }
           
        }
        /// <summary>
        /// Each master list is fetched from ListHelper by its MstTypeId. Results replace the field
        /// values, so whatever the helper returns, including an empty list, becomes the list the
        /// screen uses.
        /// </summary>
        private void FillHeaderMasterDataByLoginSession()
        {
            // Branch, transfer branch and party lists are reset to empty here and are not loaded
            // by this method.
            BranchList = new List<PartyMstData>();
            TBranchList = new List<PartyMstData>();
            PartyList = new List<PartyMstData>();
            LocationList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Location);
            VoucherTypeList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.VoucherType);
            ExecutiveList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Executive);
            TaxClassList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.TaxClass);
            PriceListList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.PriceList);
            // Filled from the same PriceList master type as PriceListList on the line above.
            SalesPriceListList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.PriceList);
            UnitList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Unit);
            BrandList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Brand);
            CategoryList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Category);
            TypeList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.ItemType);
            VariantList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Variant);
            StyleList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Style);
            BarcodePolicyList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.BarcodePolicy);
            ColorList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.Color);
            SizeSetList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.SizeSet);
            SizeList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.itemSticodeset);
            SubcategoryList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.SubCategory);
            SubTypeList = lh.GetCommonMstDataList((int)TalleTor.LandevelEnums.MstTypeId.SubType);

            // Products come from a separate helper call on the Article master type, not from
            // GetCommonMstDataList.
            ProductList = lh.GetTop50ItemMstDataList(TalleTor.LandevelEnums.MstTypeId.Article);
        }      

        /// <summary>
        /// Returns a Header element with a single HeaderData child whose attributes hold the
        /// current header values. Every attribute reads through a header sub-object such as
        /// Branch.BaseData or Location, so any of those being null throws NullReferenceException.
        /// An XAttribute built with a null value throws ArgumentNullException, which matters for
        /// string fields such as RefBillNo and Remarks. Many ids are written as the fixed value 0
        /// and ExchangeRate as 1. Several values go under attribute names that differ from their
        /// property names. For example, WarehouseId takes Excess, AreaId takes AgainstInvNo,
        /// TaxTypeId takes ToBranch, MRVNoId takes SalesPriceList and BEDAccountId takes
        /// BarcodePolicyData.
        /// </summary>
        public XElement GetHeaderDataXElement()
        {
            XElement _header = new XElement("Header");
            XElement _headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", this._headerData.DateAsyyyyMMdd),
                new XAttribute("DueDate", this._headerData.DueDateAsString),
                new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", this._headerData.Location.Id),
                new XAttribute("WarehouseId", this._headerData.Excess),
                new XAttribute("AccountId", this._headerData.Party.BaseData.Id),
                new XAttribute("ContraAccountId", this._headerData.ContraAccount.BaseData.Id),
                new XAttribute("VATAccountId", this._headerData.VATAccount.BaseData.Id),
                new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.BaseData.Id),
                new XAttribute("TaxTypeId", this._headerData.ToBranch.BaseData.Id),
                new XAttribute("PriceListId", this._headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", this._headerData.VoucherType.Id),
                new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", this._headerData.AgainstInvNo),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)),
                new XAttribute("MRVNoId", this._headerData.SalesPriceList.Id),
                new XAttribute("RefBillNo", this._headerData.RefBillNo),
                new XAttribute("RefBillDate", this._headerData.RefBillDateAsString),
                new XAttribute("LRNo", _articlesData.InvNo),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", this._headerData.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", Convert.ToString(this._headerData.BillMargin)),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("CurrencyId", this._headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", this._headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // The two-level shape is built here: HeaderData is nested inside Header and not
            // returned on its own.
            _header.Add(_headerData);
            return _header;
        }
        /// <summary>
        /// Mirrors GetHeaderDataXElement but draws the date, voucher type, reference bill number
        /// and date, and remarks from the passed row. A null data argument throws
        /// NullReferenceException. WarehouseId is written as 0 here instead of the header's Excess
        /// value. The date comes from DateAsString rather than DateAsyyyyMMdd. LRDate still uses
        /// today's date from the local clock in yyyy-MM-dd form, and LRNo still uses
        /// _articlesData.InvNo. Every other value comes from the shared header, so all rows saved
        /// this way share the same branch, party, accounts and _transId.
        /// </summary>
        public XElement GetHeaderDataXElementForImportSave(RetailPurchaseVouchersBodyData data)
        {
            XElement _header = new XElement("Header");
            XElement _headerData = new XElement("HeaderData",
                new XAttribute("MenuItemId", _menuItemId),
                new XAttribute("TransId", _transId),
                new XAttribute("Date", data.DateAsString),
                new XAttribute("DueDate", this._headerData.DueDateAsString),
                new XAttribute("BranchId", this._headerData.Branch.BaseData.Id),
                new XAttribute("LocationId", this._headerData.Location.Id),
                new XAttribute("WarehouseId", 0),
                new XAttribute("AccountId", this._headerData.Party.BaseData.Id),
                new XAttribute("ContraAccountId", this._headerData.ContraAccount.BaseData.Id),
                new XAttribute("VATAccountId", this._headerData.VATAccount.BaseData.Id),
                new XAttribute("RoundoffAccountId", this._headerData.RoundoffAccount.BaseData.Id),
                new XAttribute("TaxTypeId", this._headerData.ToBranch.BaseData.Id),
                new XAttribute("PriceListId", this._headerData.PriceList.Id),
                new XAttribute("AgentId", 0),
                new XAttribute("TransporterId", 0),
                new XAttribute("VoucherTypeId", data.VoucherType.Id),
                new XAttribute("ExecutiveId", this._headerData.Executive.Id),
                new XAttribute("DepartmentId", 0),
                new XAttribute("DivisionId", 0),
                new XAttribute("ProjectId", 0),
                new XAttribute("ProfitCentreId", 0),
                new XAttribute("CostCentreId", 0),
                new XAttribute("AreaId", this._headerData.AgainstInvNo),
                new XAttribute("BeatId", 0),
                new XAttribute("RouteId", 0),
                new XAttribute("OrderVNoId", Convert.ToInt32(this._headerData.Inclusive)),
                new XAttribute("MRVNoId", this._headerData.SalesPriceList.Id),
                new XAttribute("RefBillNo", data.RefBillNo),
                new XAttribute("RefBillDate", data.RefBillDateAsString),
                new XAttribute("LRNo", _articlesData.InvNo),
                new XAttribute("LRDate", DateTime.Now.ToString("yyyy-MM-dd")),
                new XAttribute("Remarks", data.Remarks),
                new XAttribute("CSTAccountId", 0),
                new XAttribute("TaxClassId", this._headerData.TaxClass.Id),
                new XAttribute("ServiceTaxAccountId", 0),
                new XAttribute("BEDAccountId", this._headerData.BarcodePolicyData.BaseData.Id),
                new XAttribute("EdCessAccountId", 0),
                new XAttribute("Broker", string.Empty),
                new XAttribute("Waybill", Convert.ToString(this._headerData.BillMargin)),
                new XAttribute("Vehicle", string.Empty),
                new XAttribute("Driver", string.Empty),
                new XAttribute("SHEdCessAccountId", 0),
                new XAttribute("CurrencyId", this._headerData.Currency.Id),
                new XAttribute("ExchangeRateTypeId", 0),
                new XAttribute("ExchangeRate", 1),
                new XAttribute("BinId", this._headerData.StorageBin.Id),
                new XAttribute("BRSStatus", string.Empty),
                new XAttribute("BRSClearDate", LoginUserSession._defaultDate));
            // Returns the same Header/HeaderData shape as the non-import builder, so both results
            // can be handled the same way.
            _header.Add(_headerData);
            return _header;
        }
    }
}
